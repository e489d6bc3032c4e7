using UnityEngine;

/// <summary>
/// Its methods are empty, so the id field is not read here.
/// </summary>
public class UnityAdsInit : MonoBehaviour
{
	public string UnityAdsId;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	void Awake ()
	{
		
	}

}
