/*
 * Rotates a camera target around its local vertical axis while an on-screen GUITexture arrow is
 * held, and otherwise pulls it back toward the rotation it had at Start. The texture is drawn
 * faint each frame and brighter while pressed.
 */
using UnityEngine;
[System.Serializable]
public class CameraControl : MonoBehaviour
{
    public Transform cameraTarget;
    public Directions direction;
    public Quaternion startRotation;
    public CameraControl()
    {
    }
    public virtual void Start()
    {
        // Captured once; the return branch in Update always aims for this rotation.
        this.startRotation = this.cameraTarget.localRotation;
    }
    public virtual void Update()
    {
        // Alpha is reset to 0.2 every frame and is raised to 0.35 below only when a press hits the
        // texture.
        var color = this.guiTexture.color;
        color.a = 0.2f;
        this.guiTexture.color = color;
        // Any touch, or a held left button on desktop, takes this branch even when it misses the
        // texture, so the return to startRotation pauses while the screen is touched anywhere.
        if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) && Input.touches.Length > 0)
        {
            for (var n = 0; n < Input.touches.Length; n++)
            {
                // Every finger on the arrow adds its own rotation, so two fingers turn the target
                // at 180 degrees per second.
                if (this.guiTexture.HitTest(Input.touches[n].position))
                {
                    color = this.guiTexture.color;
                    color.a = 0.35f;
                    this.guiTexture.color = color;
                    if (this.direction == Directions.izquierda)
                    {
                        this.cameraTarget.Rotate(0, 90 * Time.deltaTime, 0);
                    }
                    if (this.direction == Directions.derecha)
                    {
                        this.cameraTarget.Rotate(0, 90 * Time.deltaTime * -1, 0);
                    }
                }
            }
        }
        else if (Input.GetMouseButton(0))
        {
            if (this.guiTexture.HitTest(Input.mousePosition))
            {
                color = this.guiTexture.color;
                color.a = 0.35f;
                this.guiTexture.color = color;
                if (this.direction == Directions.izquierda)
                {
                    this.cameraTarget.Rotate(0, 90 * Time.deltaTime, 0);
                }
                if (this.direction == Directions.derecha)
                {
                    this.cameraTarget.Rotate(0, 90 * Time.deltaTime * -1, 0);
                }
            }
        }
        else
        {
            // Reached with no finger on the screen of a phone, or on desktop with no mouse button
            // held. The Slerp factor grows with Time.time, so after 10 seconds of play it is 1 and
            // the rotation snaps straight to startRotation.
            this.cameraTarget.localRotation = Quaternion.Slerp(this.cameraTarget.localRotation, this.startRotation, Time.time * 0.1f);
        }
    }
    public virtual void Main()
    {
    }
}
