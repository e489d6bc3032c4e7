/*
 * Runs a fuel countdown: each frame subtracts the frame time from timeLeft, warns in the last five
 * seconds, and when fuel runs out shows the refuel dialog, slows time nearly to a stop and mutes
 * audio until ClickRefuel restores them.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelScript : MonoBehaviour
{
	public float timeLeft = 180f;
	public Text guiText;
	public Text videoAds;
	private string packageName;
	public GameObject dialogCanvas;
	public GameObject edyCanvas;
	public GameObject reward;

	void Start ()
	{
		AdmobAd.Instance ().LoadInterstitialAd (true);
	}
	
	void Awake ()
	{
		dialogCanvas.SetActive (false);
		reward.SetActive (false);
		if (PlayerPrefs.HasKey ("packagename")) {
			packageName = PlayerPrefs.GetString ("packagename");
		}
	}
	
	public void ClickRate ()
	{
		PlayerPrefs.SetInt ("RateDialog", 1);
		
		if (PlayerPrefs.HasKey ("packagename")) {
			Application.OpenURL ("market://details?id=" + packageName);
		} else {
			Application.OpenURL ("market://search?q=pub:Misavel Games");
		}
	}
	
	public void ClickRefuel ()
	{
		AdmobAd.Instance ().ShowInterstitialAd ();
		AdmobAd.Instance ().LoadInterstitialAd (true);
		Time.timeScale = 1;
		dialogCanvas.SetActive (false);
		edyCanvas.SetActive (true);
		timeLeft = 180f;
		AudioListener.volume = 1f;
	}
	
	public void ClickDouble ()
	{
	}
	
	void Update ()
	{
		timeLeft -= Time.deltaTime;	
		if (timeLeft <= 5f && timeLeft > 0.1f) {
			// The cast truncates, so 4.7 seconds left shows as 4.
			guiText.text = "Low fuel: " + (int)timeLeft + "...";
		}else if (timeLeft <= 0.1f) {
			dialogCanvas.SetActive (true);
			edyCanvas.SetActive (false);
			guiText.text = string.Empty;
			
			// Time.deltaTime is scaled by this, so timeLeft now falls about a thousand times
			// slower while the dialog is shown.
			Time.timeScale = 0.001f;
			AudioListener.volume = 0f;
		}else{
			guiText.text = string.Empty;
		}
	}
}
