/*
 * Checks each frame whether the car is parked in this spot by counting objects tagged "carsensor"
 * whose positions lie inside this object's collider bounds, and tells Game the level is won once
 * enough are inside and the car is nearly still.
 */
using UnityEngine;

public class CarParkingSpot : MonoBehaviour {
	
	bool parked;
		
	Game gameScript;
	
	void  Start ()
	{
		gameScript = GameObject.FindGameObjectWithTag ("game").GetComponent<Game> ();
			
	}
	
	// Update is called once per frame
	void  Update ()
	{
		int counter = 0;
		Bounds spotBounds;
		float carSpeed;
		
	
		
		GameObject carObject = GameObject.FindGameObjectWithTag ("car");
		if (carObject) {
		
			spotBounds = gameObject.collider.bounds;
		
			GameObject[] sensors = GameObject.FindGameObjectsWithTag ("carsensor");
			
			foreach (GameObject sensor in sensors)
			{
				if (spotBounds.Contains (sensor.transform.position))
				{									
					counter++;
				}
			}
				
			if (counter >= 4)
			{
				// Velocity in m/s times 3.6 gives km/h, so under 1 km/h (about 0.28 m/s) counts as
				// stopped; NextLevel is then called on every frame this holds.
				carSpeed = carObject.rigidbody.velocity.magnitude * 3.6f;
				if (carSpeed < 1)
				{
					gameScript.carParked = true;
					gameScript.NextLevel ();
				}
				else
					gameScript.carParked = false;
			}
			else
				gameScript.carParked = false;
		
		}
	}
}
