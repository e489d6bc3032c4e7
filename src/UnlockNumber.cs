/*
 * Holds an Inspector-set unlocknumber; its Start and Update are empty.
 */
using UnityEngine;

public class UnlockNumber : MonoBehaviour
{
	public int unlocknumber = 0;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
}
