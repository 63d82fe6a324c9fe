using UnityEngine;
/// <summary>
/// Follow camera: keeps behind and above its target, eased towards that place each frame, near
/// while the trailer is unhitched and far while it is hitched, to see the trailer.
/// </summary>
[System.Serializable]
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public bool closeCamera;
    public float nearDistance;
    public float farDistance;
    public float height;
    public float damping;
    public SmoothFollow()
    {
        this.closeCamera = true;
        this.nearDistance = 10;
        this.farDistance = 20;
        this.height = 5;
        this.damping = 3;
    }
    public virtual void LateUpdate()
    {
        var distance = this.closeCamera ? this.nearDistance : this.farDistance;
        var wantedPosition = this.target.position - (this.target.forward * distance) + new Vector3(0, this.height, 0);
        this.transform.position = Vector3.Lerp(this.transform.position, wantedPosition, this.damping * Time.deltaTime);
        this.transform.LookAt(this.target);
    }
}
