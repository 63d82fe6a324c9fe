using UnityEngine;

[System.Serializable]
public class SteeringWheelRetina : MonoBehaviour
{	
	//to inserted value get from RotableGuiRetina		
	public RotableGuiRetina rotableGUIScript;		

	//here we store calculated angle	
	public float angle; //cuanto gira el volante en si
	public float steerAngle; 

	//here we store pivot point
	Vector2 pivotPoint = new Vector2(160f,160f);
	
	//here we store finger id
	public Touch finger;
	
	void Update()
	{
		//Rotate steering wheel
		if (string.IsNullOrEmpty(rotableGUIScript.trabado)) {
			// Eases back to 0 at a fixed rate of 2 per second; at 60 fps about 3% of the gap per
			// frame.
			angle = Mathf.Lerp(angle, 0, 2 * Time.deltaTime);
		}
		else
		{
			if (rotableGUIScript.trabado == "derecha") {
				// Lerp starts from ±180 each frame, so at 60 fps the wheel holds near ∓174.
				angle = Mathf.Lerp(-180, 0, 2 * Time.deltaTime);
			}
			else if (rotableGUIScript.trabado == "izquierda") {
				angle = Mathf.Lerp(180, 0, 2 * Time.deltaTime);
			}
		}
		
		if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
		{			
			// Desktop input counts only while some mouse button is held.
			if (Input.GetMouseButton(0) ||Input.GetMouseButton(1) || Input.GetMouseButton(2))
			{
				if (Input.mousePosition.x > 0)
				{
					if (Input.mousePosition.x < 320)
					{
						if (Input.mousePosition.y > 0)
						{
							if (Input.mousePosition.y < 320)
							{
								// Vector2.Angle is unsigned (0..180); the sign comes from which
								// side of the pivot (x = 160) the point lies.
								if (Input.mousePosition.x < 160)
								{
									angle = (-Vector2.Angle(new Vector2(0,1),(Vector2)Input.mousePosition - pivotPoint));
								}
								else angle = (Vector2.Angle(new Vector2(0,1),(Vector2)Input.mousePosition - pivotPoint));
							}
						}
					}
				}
			}
		}
		else
		{
			// The last touch inside the 320 px square sets angle.
			foreach (Touch touch in Input.touches)
			{			
				if (touch.position.x > 0)
				{
					if (touch.position.x < 320)
					{
						if (touch.position.y > 0)
						{
							if (touch.position.y < 320)
							{
								if (touch.position.x < 160)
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
	}	
}//END
