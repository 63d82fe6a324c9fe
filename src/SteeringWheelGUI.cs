/*
 * Turns a pointer or touch inside a square region at the screen's lower-left into a wheel angle,
 * then into a steering value from -1 to 1 that is sent each frame to the object named Trackor. In
 * Update, the lock state read from rotableGUIScript first relaxes or forces the angle, then input
 * inside the region overwrites it, and steerAngle is derived last.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SteeringWheelGUI : MonoBehaviour
{		
	//to inserted value get from RotableGui		
	public RotableGui rotableGUIScript;		

	//here we store calculated angle	
	public float angle;
	/// <summary>
	/// Sent out each frame: -1 or 1 while trabado is derecha or izquierda, otherwise angle/100
	/// clamped, so any angle of 100 degrees or more steers fully.
	/// </summary>
	public float steerAngle;

	//here we store pivot point
	Vector2 pivotPoint = new Vector2(80f,80f);
	
	//here we store finger id
	public Touch finger;
	
	//Multiplier for pivotPoint varible depending on screen size;
	public int sizeMultiplier1 = 160;
	public int sizeMultiplier2 = 80;

	public int wheelResetSpeed = 10;

	void Start()
	{		
		if (DetectDevice.theDisplayType==DisplayType.retinaIPhone)
		{
			pivotPoint = new Vector2(160,160);
			sizeMultiplier1 *= 2;
			sizeMultiplier2 *= 2;
		}
		
		if (DetectDevice.theDisplayType==DisplayType.retinaIpad)
		{
			pivotPoint = new Vector2(320,320);
			sizeMultiplier1 *= 4;
			sizeMultiplier2 *= 4;
		}
	}
	
	
	void Update()
	{
		//Rotate steering wheel
		if (string.IsNullOrEmpty(rotableGUIScript.trabado)) {
			// With no lock, the angle eases toward 0; at wheelResetSpeed 10 and a 0.02 s frame, t
			// is 0.2, so a 50 degree angle becomes 40.
			angle = Mathf.Lerp(angle, 0, wheelResetSpeed * Time.deltaTime);
		}
		else
		{
			if (rotableGUIScript.trabado == "derecha") {
				angle = Mathf.Lerp(-180, 0, wheelResetSpeed * Time.deltaTime);
			}
			else if (rotableGUIScript.trabado == "izquierda") {
				angle = Mathf.Lerp(180, 0, wheelResetSpeed * Time.deltaTime);
			}
		}
		 
		
		if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
		{			
				if (Input.mousePosition.x > 0)
				{
					if (Input.mousePosition.x < sizeMultiplier1)
					{
						if (Input.mousePosition.y > 0)
						{
							if (Input.mousePosition.y < sizeMultiplier1)
							{
								if (Input.mousePosition.x < sizeMultiplier2)
								{
									// Example: a pointer at (40, 80) with the pivot at (80, 80)
									// gives the vector (-40, 0), which is 90 degrees from up; it
									// becomes -90 because x is left of sizeMultiplier2, and
									// steerAngle then becomes -0.9.
									angle = (-Vector2.Angle(new Vector2(0,1),(Vector2)Input.mousePosition - pivotPoint));
								}
								else angle = (Vector2.Angle(new Vector2(0,1),(Vector2)Input.mousePosition - pivotPoint));
							}
						}
					}
				}
		}
		else
		{
			foreach (Touch touch in Input.touches)
			{			
				if (touch.position.x > 0)
				{
					if (touch.position.x < sizeMultiplier1)
					{
						if (touch.position.y > 0)
						{
							if (touch.position.y < sizeMultiplier1)
							{
								if (touch.position.x < sizeMultiplier2)
								{
									angle = (-Vector2.Angle(new Vector2(0,1),touch.position - pivotPoint));
								}
								else angle = (Vector2.Angle(new Vector2(0,1),touch.position - pivotPoint));
							}
						}
					}
				}
			}
		}
		
		//Restrain steeringWheel angle so the car don't run wild 		
		if (rotableGUIScript.trabado == "derecha") steerAngle = -1;
			else if (rotableGUIScript.trabado == "izquierda") steerAngle = 1;
				else steerAngle = (Mathf.Clamp(angle/100,-1,1));
		
		//Rotate the wheels depending of angle (rotableGUIScript.angle vs angle)
		GameObject.Find("Trackor").SendMessage("Steer",steerAngle);
	}
}
