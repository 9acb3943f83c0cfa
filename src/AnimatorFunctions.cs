/*
 * PlaySound plays nothing; it only resets disableOnce to false when it is true.
 */
using UnityEngine;

public class AnimatorFunctions : MonoBehaviour
{
   public MenuButtonController menuButtonController;
   public bool disableOnce;

   void PlaySound(AudioClip whichSound) 
   {
        if(disableOnce) 
        {
            disableOnce = false;
        }
   }
}
