/*
 * Keeps a visible wheel mesh on its WheelCollider each frame: it is placed by a downward raycast,
 * turned by the collider's steer angle and spun by its rpm, and a slip prefab is spawned on hard
 * sideways slip.
 */
using UnityEngine;

[System.Serializable]
public class WheelAlignment : MonoBehaviour
{
	public ConfigurableJoint cfgJoint;
	public bool acoplado = false;
	public EngancheCamion engancheAcoplado;
	public WheelCollider CorrespondingCollider;
	public WheelCollider CorrespondingColliderRotation;
	public GameObject SlipPrefab;
	public float RotationValue;
	
	void Start ()
	{
		if (acoplado != true)
		CorrespondingColliderRotation = CorrespondingCollider;
	}
	
	void Update ()
	{
		
		// get the collider's world pose
		RaycastHit hit = new RaycastHit();		
		// A hit within radius plus suspension distance puts the wheel center one radius above the
		// hit point; a miss leaves it at full suspension extension.
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint( CorrespondingCollider.center );
		
		// cast down by radius plus suspension distance
		if ( Physics.Raycast( ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, (CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius) ) )
		// fix mesh position and rotation; transform mesh down by the hit distance
		transform.position = hit.point + CorrespondingCollider.transform.up * CorrespondingCollider.radius;
		else
		// cast down for the max distance
		transform.position = ColliderCenterPoint - CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance;
		
		// Normal wheel transform
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0 );
		
		if (cfgJoint)
		{
			// When coupled and engaged, the joint's z motion is locked, the brake is released and
			// the spin is taken from CorrespondingColliderRotation; otherwise z moves freely and
			// the brake torque is 1000.
			if (acoplado && engancheAcoplado.enganchado)
			{
				// rpm times 360/60 gives degrees per second, hence the 6; at 100 rpm, a 0.02 s
				// frame adds 12 degrees.
				RotationValue += CorrespondingColliderRotation.rpm *6 *Time.deltaTime;
				cfgJoint.zMotion = ConfigurableJointMotion.Locked;
				CorrespondingCollider.brakeTorque = 0;
			}
			
			else
			{
				RotationValue += CorrespondingCollider.rpm *6 *Time.deltaTime;
				cfgJoint.zMotion = ConfigurableJointMotion.Free;
				CorrespondingCollider.brakeTorque = 1000;
			}
		}
			else RotationValue += CorrespondingCollider.rpm *6 *Time.deltaTime;
		
		// slip
		WheelHit hitGround = new WheelHit();     
		CorrespondingCollider.GetGroundHit(out hitGround);
		
		if (Mathf.Abs(hitGround.sidewaysSlip) > 1.5f && SlipPrefab)
			Instantiate(SlipPrefab, hitGround.point, Quaternion.identity);
	}
}
