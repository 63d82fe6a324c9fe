/*
 * Turns this object about its local vertical axis at 90 degrees per second while Q or E is held,
 * with Q taking precedence when both are down; Start records the starting local rotation in
 * startRotation.
 */
using UnityEngine;
[System.Serializable]
public class RotateCamera : MonoBehaviour
{
    public Quaternion startRotation;
    public RotateCamera()
    {
    }
    public virtual void Start()
    {
        this.startRotation = this.transform.localRotation;
    }
    public virtual void Update()
    {
        if (Input.GetKey("q"))
        {
            this.transform.Rotate(0, 90 * Time.deltaTime, 0);
        }
        else if (Input.GetKey("e"))
        {
            this.transform.Rotate(0, -90 * Time.deltaTime, 0);
        }
    }
    public virtual void GoBack()
    {
    }
    public virtual void Main()
    {
    }
}
