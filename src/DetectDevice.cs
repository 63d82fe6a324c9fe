/*
 * At Start, looks up the HiRes and LowRes objects by name and caps the frame rate at 30. It marks
 * the display as retinaIPhone when the screen reports more than 270 dpi, a static value that
 * RotableGui reads in its own Start to scale itself.
 */
using UnityEngine;
[System.Serializable]
public class DetectDevice : MonoBehaviour
{
    public GameObject hiResStuff;
    public GameObject lowResStuff;
    public GameObject camera;
    [System.NonSerialized]
    public static DisplayType theDisplayType;
    public DetectDevice()
    {
    }
    public virtual void Start()
    {
        var simpleIndex = 0;
        var goodIndex = 0;
        this.hiResStuff = GameObject.Find("HiRes");
        this.lowResStuff = GameObject.Find("LowRes");
        Application.targetFrameRate = 30;
        var names = QualitySettings.names;
        for (var i = 0; i < names.Length; i++)
        {
            // A later match overwrites an earlier one, and a missing name leaves its index at 0.
            if (names[i] == "Simple")
            {
                simpleIndex = i;
            }
            if (names[i] == "Good")
            {
                goodIndex = i;
            }
        }
        MonoBehaviour.print("Screen Size " + Screen.dpi);
        if (Screen.dpi > 270)
        {
            DetectDevice.theDisplayType = DisplayType.retinaIPhone;
        }
        MonoBehaviour.print("num lights" + QualitySettings.pixelLightCount);
    }
    public virtual void SetQuality(bool isHigh)
    {
        if (isHigh)
        {
        }
    }
    public virtual void Main()
    {
    }
}
