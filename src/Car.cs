/*
 * Collisions with objects tagged as any of eight obstacle kinds mark the car crashed and notify
 * the Game component found by the "game" tag; LostObject forwards cargo loss the same way, while
 * OutOfTime and Clear only set local flags.
 */
using UnityEngine;

public class Car : MonoBehaviour 
{
	
	bool lostObj;
	bool crashed;
	bool outOfTime;
	bool clear;
	Game gameScript;
	int carSpeed;
	void  Start ()
	{
		rigidbody.centerOfMass = new Vector3 (0.0f,-0.05f,0.0f);
		gameScript = GameObject.FindGameObjectWithTag ("game").GetComponent<Game> ();
		
	}
	

	
	/// <summary>
	/// Contacts with any other tag, or no tag, fall through the switch and are ignored.
	/// </summary>
	void  OnCollisionEnter ( Collision col )
	{
		switch (col.gameObject.tag)
		{
		case "cone":
			Crashed();
			break;
		case "baricade":
			Crashed();
			break;		
		case "crate":
			Crashed();
			break;		
		case "fence":
			Crashed();
			break;		
		case "pole":
			Crashed();
			break;
		case "wall":
			Crashed();
			break;
		case "block":
			Crashed();
			break;
		case "pipe":
			Crashed();
			break;
		}
		
	}
	public void Crashed()
	{
		crashed= true;
		gameScript.Crashed();
	}
	
	public void LostObject()
	{
		lostObj = true;
		gameScript.CargoLost();
	}
	
	public void OutOfTime()
	{
		outOfTime = true;
	} 
	
	public void Clear()
	{
		clear = true;
	}
}
