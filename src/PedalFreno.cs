/*
 * Sets brake to 1 for every frame the brake is held and 0 otherwise, and shows the press through
 * its GUITexture alpha. CamionManejo scales BrakeTorque by this value, so a press applies the full
 * 1000.
 */
using UnityEngine;
[System.Serializable]
public class PedalFreno : MonoBehaviour
{
    public int brake;
    public PedalFreno()
    {
    }
    public virtual void Update()
    {
        // Reset each frame, so the value reflects only this frame's input.
        this.brake = 0;
        var color = this.guiTexture.color;
        color.a = 0.2f;
        this.guiTexture.color = color;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            for (var n = 0; n < Input.touches.Length; n++)
            {
                // Any finger on the pedal is enough, and more fingers still give 1.
                if (this.guiTexture.HitTest(Input.touches[n].position))
                {
                    color = this.guiTexture.color;
                    color.a = 0.35f;
                    this.guiTexture.color = color;
                    this.brake = 1;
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
                this.brake = 1;
            }
            // On desktop the right mouse button brakes from anywhere on screen, and S or the down
            // arrow do the same.
            if (Input.GetMouseButton(1))
            {
                color = this.guiTexture.color;
                color.a = 0.35f;
                this.guiTexture.color = color;
                this.brake = 1;
            }
            if (Input.GetKey("s") || Input.GetKey(KeyCode.DownArrow))
            {
                color = this.guiTexture.color;
                color.a = 0.35f;
                this.guiTexture.color = color;
                this.brake = 1;
            }
        }
    }
    public virtual void Main()
    {
    }
}
