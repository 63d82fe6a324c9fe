/*
 * Sets forward to 1 for every frame the accelerator is held and 0 otherwise, and brightens or dims
 * its GUITexture to show the press. CamionManejo multiplies engine torque by this value.
 */
using UnityEngine;
[System.Serializable]
public class PedalAcelerador : MonoBehaviour
{
    public int forward;
    public PedalAcelerador()
    {
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        // Cleared first each frame, so releasing the pedal drops torque on the next physics step.
        this.forward = 0;
        var color = this.guiTexture.color;
        color.a = 0.2f;
        this.guiTexture.color = color;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            for (var n = 0; n < Input.touches.Length; n++)
            {
                if (this.guiTexture.HitTest(Input.touches[n].position))
                {
                    color = this.guiTexture.color;
                    color.a = 0.35f;
                    this.guiTexture.color = color;
                    this.forward = 1;
                }
            }
        }
        else
        {
            if (Input.GetMouseButton(0) && this.guiTexture.HitTest(Input.mousePosition))
            {
                color = this.guiTexture.color;
                color.a = 0.35f;
                this.guiTexture.color = color;
                this.forward = 1;
            }
            // On desktop a held left mouse button accelerates wherever the pointer is, so the
            // hit-tested check above only repeats what this one already sets.
            if (Input.GetMouseButton(0))
            {
                color = this.guiTexture.color;
                color.a = 0.35f;
                this.guiTexture.color = color;
                this.forward = 1;
            }
            if (Input.GetKey("w") || Input.GetKey(KeyCode.UpArrow))
            {
                color = this.guiTexture.color;
                color.a = 0.35f;
                this.guiTexture.color = color;
                this.forward = 1;
            }
        }
        // When Globals.autoAccel is on, the pedal reads as pressed regardless of input.
        if (Globals.autoAccel)
        {
            this.forward = 1;
        }
    }
    public virtual void Main()
    {
    }
}
