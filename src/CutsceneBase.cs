/*
 * Asset listing cutscene pages in order, each a text block and an image that CutsceneManager shows
 * one at a time.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Cutscene", menuName = "Cutscene")]
public class CutsceneBase : ScriptableObject
{


    [System.Serializable]
    public class Info
    {
        [TextArea(2, 6)]
        public string myText;
        public Sprite myImage;
    }


    public Info[] cutscene;

}
