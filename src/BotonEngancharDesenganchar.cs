/*
 * Turns a GUITexture button into a hook/unhook toggle for the truck's trailer. A tap or left click
 * either detaches the joint through EngancheCamion or, when the hitch trigger currently allows it,
 * attaches it. Each change also updates CamionManejo.AttachedTrailer and flips the SmoothFollow
 * closeCamera flag, which is set while unhooked and cleared while hooked.
 */
using UnityEngine;
[System.Serializable]
public class BotonEngancharDesenganchar : MonoBehaviour
{
    public SmoothFollow smoothFollow;
    public CamionManejo truckScript;
    public EngancheCamion engancheAcopladoScript;
    private float newCameraPosition;
    private float newCameraPivotPosition;
    public BotonEngancharDesenganchar()
    {
    }
    public virtual void Start()
    {
        // Starts with closeCamera set, matching the unhooked state.
        this.NearCamera();
    }
    public virtual void Update()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Only touches in their Began phase count, so a held finger toggles once, while each
            // finger that lands on the button in the same frame toggles again.
            for (var n = 0; n < Input.touches.Length; n++)
            {
                if (this.guiTexture.HitTest(Input.touches[n].position) && Input.touches[n].phase == TouchPhase.Began)
                {
                    // Unhooking is checked first and the hook branch is an else, so one tap never
                    // both releases and re-attaches the trailer.
                    if (this.engancheAcopladoScript.enganchado)
                    {
                        this.truckScript.AttachedTrailer = false;
                        this.engancheAcopladoScript.Desenganchar();
                        this.NearCamera();
                    }
                    else if (this.engancheAcopladoScript.permitirEnganchar)
                    {
                        this.truckScript.AttachedTrailer = true;
                        this.engancheAcopladoScript.Enganchar();
                        this.FarCamera();
                    }
                }
            }
        }
        else if (Input.GetMouseButtonDown(0) && this.guiTexture.HitTest(Input.mousePosition))
        {
            if (this.engancheAcopladoScript.enganchado)
            {
                this.truckScript.AttachedTrailer = false;
                this.engancheAcopladoScript.Desenganchar();
                this.NearCamera();
            }
            else if (this.engancheAcopladoScript.permitirEnganchar)
            {
                this.truckScript.AttachedTrailer = true;
                this.engancheAcopladoScript.Enganchar();
                this.FarCamera();
            }
        }
    }
    public virtual void FarCamera()
    {
        this.smoothFollow.closeCamera = false;
    }
    public virtual void NearCamera()
    {
        this.smoothFollow.closeCamera = true;
    }
    public virtual void Main()
    {
    }
}
