// A plain stand-in for the AdMob plug-in: no network and no ads; each request prints one line
// that says what was asked.
using System;

public class AdmobAd
{
	static AdmobAd instance;

	public static AdmobAd Instance ()
	{
		if (instance == null)
			instance = new AdmobAd ();
		return instance;
	}

	public void LoadInterstitialAd (bool value)
	{
		Console.WriteLine ("AdMob: load an interstitial");
	}

	public void ShowInterstitialAd ()
	{
		Console.WriteLine ("AdMob: show an interstitial");
	}
}
