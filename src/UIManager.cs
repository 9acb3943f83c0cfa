/*
 * Ties the HUD's stamina slider to the player's running every frame, flashes that slider on
 * request and places an item tooltip at a given point. Update reads
 * PlayerController.MyInstance.running each frame, so a PlayerController must be in the scene
 * whenever this component is active. MyInstance finds the first UIManager in the scene on first
 * use and caches it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene singleton for the HUD: the running stamina slider and the item tooltip.
/// </summary>
public class UIManager : MonoBehaviour
{
    private static UIManager instance;

    [SerializeField] private Slider playerRunningSlider;
    /// <summary>
    /// Stamina points per second lost while running and regained otherwise.
    /// </summary>
    [SerializeField] private float drainSpeed = 20;
    /// <summary>
    /// Points per second regained while not running. With the defaults, 20 drained against 10
    /// regained, one second of running takes two seconds of rest to win back.
    /// </summary>
    [SerializeField] private float fillSpeed = 10;
    [SerializeField] private int flashTimes = 3;
    [SerializeField] private float flashTime = 0.1f;

    [SerializeField] private GameObject tooltip;
    [SerializeField] private Text tooltipText;

    public static UIManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<UIManager>();
            }

            return instance;
        }
    }

    public Slider MyPlayerRunningSlider
    {
        get { return playerRunningSlider; }
    }

    void Update()
    {
        // The slider clamps the value between its minimum and maximum.
        if (PlayerController.MyInstance.running)
        {
            playerRunningSlider.value -= drainSpeed * Time.deltaTime;
        }
        else
        {
            playerRunningSlider.value += fillSpeed * Time.deltaTime;
        }
    }

    public void StartFlashRunningSlider()
    {
        StartCoroutine(FlashRunningSlider());
    }

    /// <summary>
    /// Each pass hides the slider for flashTime and then shows it for flashTime, so it always ends
    /// visible; with the defaults, 3 passes of 0.1 seconds each way last 0.6 seconds.
    /// </summary>
    private IEnumerator FlashRunningSlider()
    {
        for (int i = 0; i < flashTimes; i++)
        {
            playerRunningSlider.gameObject.SetActive(false);
            yield return new WaitForSeconds(flashTime);
            playerRunningSlider.gameObject.SetActive(true);
            yield return new WaitForSeconds(flashTime);
        }
    }

    /// <summary>
    /// The pivot decides which point of the tooltip lands on position: (0, 0) puts its lower-left
    /// corner there and (1, 1) its upper-right. item must not be null, since its title is read.
    /// </summary>
    public void ShowTooltip(Vector2 pivot, Vector3 position, Item item)
    {
        tooltip.SetActive(true);
        tooltip.GetComponent<RectTransform>().pivot = pivot;
        tooltip.transform.position = position;
        tooltipText.text = item.MyTitle;
    }

    public void HideTooltip()
    {
        tooltip.SetActive(false);
    }
}
