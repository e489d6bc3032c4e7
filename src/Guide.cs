/*
 * Moves this body onto the object tagged "hook" and attaches it: MakeConnection freezes physics
 * and records the start and hook positions, ConnectTrailer eases the body toward the hook and then
 * parents it there, and DisconnectTrailer releases it.
 */
using UnityEngine;

public class Guide : MonoBehaviour {

	public float connectSpeed;
	Vector3 cPos;
	Vector3 hookPos;
	float timer;
	bool connect;
	GameObject hookObj;
	Game gameScript;
	void Start () 
	{
		gameScript = GameObject.FindGameObjectWithTag ("game").GetComponent<Game> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
	 	
	}
	
	void FixedUpdate () 
	{
	 	
	}
	
	public void MakeConnection () 
	{
	 
		rigidbody.isKinematic = true;
		cPos = transform.position;
		hookObj = GameObject.FindGameObjectWithTag ("hook");
		hookPos = hookObj.transform.position;
		connect = true;
		
		
	}
	
	public void DisconnectTrailer()
	{
		gameObject.transform.parent = null;
		rigidbody.isKinematic = false;
	}
	
	/// <summary>
	/// Each call advances timer by connectSpeed times deltaTime, so it must run every frame after
	/// MakeConnection; with connectSpeed 2 the move takes about half a second, re-reading the hook
	/// position each step.
	/// </summary>
	public void ConnectTrailer()
	{
		if (connect)
		{
				if (timer < 1)
				{
					timer += connectSpeed * Time.deltaTime;
					hookPos = hookObj.transform.position;
					transform.position = Vector3.Lerp (cPos, hookPos, timer);
			
				}
			else
				{
					transform.position = hookPos;
					connect = false;
					timer = 0;
				gameObject.transform.parent = hookObj.transform;
				}	
		}
		
	}
	
	
}
