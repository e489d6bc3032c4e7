/*
 * Saves packageName under packagename for FuelScript.ClickRate and hides the dialog whenever the
 * RateDialog flag is 1, which either rate button sets.
 */
using UnityEngine;

public class RateDialog : MonoBehaviour
{
	public string packageName;

	void Awake ()
	{
		PlayerPrefs.SetString ("packagename", packageName);
		if (PlayerPrefs.GetInt ("RateDialog", 0) == 1) {
			gameObject.SetActive (false);
		}
	}
	
	public void ClickYes ()
	{
		PlayerPrefs.SetInt ("RateDialog", 1);
		Application.OpenURL ("market://details?id=" + packageName);
		gameObject.SetActive (false);
	}
	
	public void ClickNo ()
	{
		gameObject.SetActive (false);
	}
}
