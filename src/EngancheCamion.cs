/*
 * Tracks whether the truck's hitch trigger overlaps a trailer hitch and whether the trailer is
 * attached, and shows the hook/unhook button while hitching is possible. Attaching connects the
 * ConfigurableJoint to the engancheCamion rigidbody; detaching clears the joint's connected body.
 */
using UnityEngine;
[System.Serializable]
public class EngancheCamion : MonoBehaviour
{
    public bool permitirEnganchar;
    public bool enganchado;
    public GUITexture guiEnganche;
    public Texture2D texturaEnganchar;
    public Texture2D texturatDesenganchar;
    public ConfigurableJoint cfgJoint;
    public Rigidbody engancheCamion;
    public EngancheCamion()
    {
    }
    public virtual void Start()
    {
        this.guiEnganche.enabled = false;
    }
    public virtual void OnTriggerStay(Collider other)
    {
        // Both tags are checked so that only the truck hitch meeting a trailer hitch reacts. While
        // unhooked, this runs every physics step and keeps restoring the hook texture.
        if (this.collider.tag == "EngancheCamion" && other.tag == "EngancheAcoplado")
        {
            if (!this.enganchado)
            {
                this.guiEnganche.enabled = true;
                this.guiEnganche.texture = this.texturaEnganchar;
                this.permitirEnganchar = true;
            }
        }
    }
    public virtual void OnTriggerExit(Collider other)
    {
        if (this.collider.tag == "EngancheCamion" && other.tag == "EngancheAcoplado")
        {
            if (!this.enganchado)
            {
                // An attached trailer keeps its button visible, so it can still be released after
                // the triggers part.
                this.guiEnganche.enabled = false;
            }
            this.permitirEnganchar = false;
        }
    }
    public virtual void Enganchar()
    {
        this.enganchado = true;
        this.cfgJoint.connectedBody = this.engancheCamion;
        this.guiEnganche.texture = this.texturatDesenganchar;
    }
    public virtual void Desenganchar()
    {
        this.enganchado = false;
        this.cfgJoint.connectedBody = null;
    }
    public virtual void Main()
    {
    }
}
