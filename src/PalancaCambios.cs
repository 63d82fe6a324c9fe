/*
 * Toggles the truck between forward and reverse when its GUITexture lever is tapped or clicked,
 * and swaps the lever's texture to match. CamionManejo reads palancaReversa every physics step to
 * pick the torque sign.
 */
using UnityEngine;
[System.Serializable]
public class PalancaCambios : MonoBehaviour
{
    public Texture2D texturaForward;
    public Texture2D texturaReverse;
    public GUITexture gTexture;
    public bool palancaReversa;
    public PalancaCambios()
    {
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            for (var n = 0; n < Input.touches.Length; n++)
            {
                // On touch screens the toggle fires when the finger lifts over the lever. Every
                // finger lifting in the same frame toggles again, so two simultaneous releases
                // leave the lever unchanged.
                if (this.gTexture.HitTest(Input.touches[n].position) && Input.touches[n].phase == TouchPhase.Ended)
                {
                    if (this.palancaReversa)
                    {
                        this.palancaReversa = false;
                        this.gTexture.texture = this.texturaForward;
                    }
                    else
                    {
                        this.palancaReversa = true;
                        this.gTexture.texture = this.texturaReverse;
                    }
                }
            }
        }
        else if (Input.GetMouseButtonDown(0) && this.gTexture.HitTest(Input.mousePosition))
        {
            if (this.palancaReversa)
            {
                this.palancaReversa = false;
                this.gTexture.texture = this.texturaForward;
            }
            else
            {
                this.palancaReversa = true;
                this.gTexture.texture = this.texturaReverse;
            }
        }
    }
    public virtual void Main()
    {
    }
}
