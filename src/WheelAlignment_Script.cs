/*
 * Drives a wheel mesh and a shared skid sound from a WheelCollider through two endless coroutines
 * started in Start: one applies spin and steer to the mesh, and the other checks sideways slip
 * every 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WheelAlignment_Script : MonoBehaviour {
	
	public WheelCollider CorrespondingCollider;
	public GameObject SlipPrefab;
	private float RotationValue;
	
	public GameObject skidSound;
	
	// Use this for initialization
	void Start ()
	{
    	StartCoroutine(WheelSlip());			
    	StartCoroutine(timer());
		skidSound = GameObject.Find("SkidSound");
	}
		
	public IEnumerator timer() {
    while(true) {
			yield return new WaitForSeconds(0.01f);
		
		RaycastHit hit = new RaycastHit();		
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint( CorrespondingCollider.center );
			
		// Normal wheel transform
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0 );
		
		// Adds rpm × 6 × frame time in degrees, and the new value is applied on the next pass.
		RotationValue += CorrespondingCollider.rpm *6 *Time.deltaTime;
		}
    }
	
	public IEnumerator WheelSlip() {
    while(true) {
		
		// slip
		WheelHit CorrespondingGroundHit = new WheelHit();     
		CorrespondingCollider.GetGroundHit(out CorrespondingGroundHit);
		if (Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) > 3f){
			if (skidSound.audio.isPlaying != true) {
				// Random.Range with ints excludes the upper bound, so a skid starts the sound one
				// time in three, at a pitch between 0.9 and 1.1.
				if (Random.Range(0,3) == 0)	skidSound.audio.Play();
				skidSound.audio.pitch = Random.Range(0.9f,1.1f);				
			}
		}
		yield return new WaitForSeconds(0.1f);
		}
	}
}
