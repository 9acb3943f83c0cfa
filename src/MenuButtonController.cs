/*
 * Moves a vertical menu cursor with the Vertical input axis, wrapping between first and last, and
 * plays a tick on each move. The keyDown flag makes one push of the axis count as a single step
 * until the axis returns to zero. The horizontal fields are held for other scripts; this class
 * never changes them.
 */
using UnityEngine;

public class MenuButtonController : MonoBehaviour
{
    public int verticalIndex;
    public bool keyDown = false;
    public int maxVerticalIndex;
    public int HorizontalIndex;
    public int maxHorizontalIndex;
    
    public bool IsBattleMenuButtonController;

    // Update is called once per frame
    void Update()
    {
        // A battle menu's controller reads input only while the battle manager reports the pointer
        // inactive; any other menu always reads it.
        if (!IsBattleMenuButtonController || !BattleManager.MyInstance.IsPointerActive)
        {
            // Para moverse verticalmente
            if (Input.GetAxis("Vertical") != 0)
            {
                if (!keyDown)
                {
                    // Para bajar índice vertical
                    if (Input.GetAxis("Vertical") < 0)
                    {
                        // A negative axis (down) raises the index. With maxVerticalIndex 3, index
                        // 3 wraps to 0.
                        if (verticalIndex < maxVerticalIndex)
                        {
                            verticalIndex++;
                            SFXManager.MyInstance.sounds["tick"].Play();
                        }
                        else
                        {
                            verticalIndex = 0;
                            SFXManager.MyInstance.sounds["tick"].Play();
                        }
                    }
                    else if (Input.GetAxis("Vertical") > 0) // Para subir índice vertical
                    {
                        // A positive axis (up) lowers the index, and 0 wraps to maxVerticalIndex,
                        // so valid indexes run 0 to maxVerticalIndex inclusive.
                        if (verticalIndex > 0)
                        {
                            verticalIndex--;
                            SFXManager.MyInstance.sounds["tick"].Play();
                        }
                        else
                        {
                            verticalIndex = maxVerticalIndex;
                            SFXManager.MyInstance.sounds["tick"].Play();
                        }
                    }

                    // Holding the axis does not repeat steps until it is released.
                    keyDown = true;
                }
            }
            else
            {
                // The axis is back at zero, which re-arms the next step.
                keyDown = false;
            }
        }
    }
}
