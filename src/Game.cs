/*
 * Runs one level: Start picks the selected car from saved prefs, finds the HUD and panel objects,
 * wires pointer-down handlers onto the pause and finish buttons, then hides both panels. Each
 * frame Update counts the time limit down and shows it as mm:ss. Once Car, the parking spot or the
 * timer sets a crashed, out-of-time, cargo-lost or next-level flag, Update freezes time and audio
 * and shows the finish panel with the matching message. The buttons reload this scene, load the
 * next one, return to startScene, or pause and resume.
 */
using UnityEngine;

public class Game : MonoBehaviour {
	
	int AdmobCount;
	private GameObject time;
	private GameObject completed;
	bool restartLevel;
	bool nextLevel;
	bool runTimer = true;
	bool setTimer;
	float timer;
	public float timerDelay;
	public float timeLeft;
	
	private int min;
	private int sec;
	public GUISkin skin;
	bool  outOfTime ;
	bool  crashed ;
	bool cargoLost;
	GameObject carObject;
	public bool carParked ;
	public bool trailerParked;
	GameObject[] cars;
	Car carScript;
	GameObject FinishPanel;
	GameObject PausePanel;
	GameObject ControllGUI;
	GameObject GamePauseButton;
	GameObject PauseMainMenu;
	GameObject PauseResume;
	GameObject PauseRestart;
	GameObject FinishMainMenu;
	GameObject FinishRestart;
	GameObject FinishNextLevel;
	
	void Start ()
	{
		AdmobAd.Instance().LoadInterstitialAd(true);
				
		Resources.UnloadUnusedAssets();	
		AudioListener.volume = 1;
		// Time scale and volume are reset because pause and finish set them to zero, and both
		// settings persist across scene loads such as ButtonRestart's reload.
		Time.timeScale = 1;
		cars = new GameObject[6];
		cars[0] = GameObject.Find ("CarsGame/Fiat");
		cars[1] = GameObject.Find ("CarsGame/Street");
		cars[2] = GameObject.Find ("CarsGame/Muscle");
		cars[3] = GameObject.Find ("CarsGame/Mustang");
		cars[4] = GameObject.Find ("CarsGame/RangeRover");
		cars[5] = GameObject.Find ("CarsGame/Konigsegg");
		
		
		int carNumber;
		// The saved "Car" choice, 0 when absent, indexes the six-entry array, so it must be 0 to
		// 5, and that car needs a Car component.
		carNumber = PlayerPrefs.GetInt ("Car",0);
		carScript = cars[carNumber].GetComponent<Car> ();
		
		
		time = GameObject.Find ("/_TouchManagerUgui/TimeText");
		completed = GameObject.Find ("/CanvasGame/FinishPanel/CompletedText");
		ControllGUI = GameObject.Find ("/_TouchManagerUgui");

			FinishPanel = GameObject.Find ("CanvasGame/FinishPanel");
			PausePanel = GameObject.Find ("CanvasGame/PausePanel");
			GamePauseButton = GameObject.Find ("_TouchManagerUgui/Pause");
			PauseMainMenu = GameObject.Find ("CanvasGame/PausePanel/Menu");
			PauseResume = GameObject.Find ("CanvasGame/PausePanel/Resume");
			PauseRestart = GameObject.Find ("CanvasGame/PausePanel/Restart");
			FinishMainMenu = GameObject.Find ("CanvasGame/FinishPanel/Menu");
			FinishRestart = GameObject.Find ("CanvasGame/FinishPanel/Restart");
			FinishNextLevel = GameObject.Find ("CanvasGame/FinishPanel/Nextlevel");
			
			
			// Each entry runs its handler on pointer down rather than on a full click, and every
			// button object must already carry an EventTrigger component.
			UnityEngine.EventSystems.EventTrigger trigger = GamePauseButton.GetComponent<UnityEngine.EventSystems.EventTrigger>();
			UnityEngine.EventSystems.EventTrigger.Entry entry =  new UnityEngine.EventSystems.EventTrigger.Entry();
			entry.eventID = UnityEngine.EventSystems.EventTriggerType.PointerDown;
			entry.callback.AddListener((eventData) => { ButtonPause (); }) ;
			trigger.delegates.Add(entry);
			
			UnityEngine.EventSystems.EventTrigger trigger1 = PauseResume.GetComponent<UnityEngine.EventSystems.EventTrigger>();
			UnityEngine.EventSystems.EventTrigger.Entry entry1 =  new UnityEngine.EventSystems.EventTrigger.Entry();
			entry1.eventID = UnityEngine.EventSystems.EventTriggerType.PointerDown;
			entry1.callback.AddListener((eventData) => { ButtonResume (); }) ;
			trigger1.delegates.Add(entry1);
			
			UnityEngine.EventSystems.EventTrigger trigger2 = PauseMainMenu.GetComponent<UnityEngine.EventSystems.EventTrigger>();
			UnityEngine.EventSystems.EventTrigger.Entry entry2 =  new UnityEngine.EventSystems.EventTrigger.Entry();
			entry2.eventID = UnityEngine.EventSystems.EventTriggerType.PointerDown;
			entry2.callback.AddListener((eventData) => { ButtonMainMenu (); }) ;
			trigger2.delegates.Add(entry2);
			
			UnityEngine.EventSystems.EventTrigger trigger3 = PauseRestart.GetComponent<UnityEngine.EventSystems.EventTrigger>();
			UnityEngine.EventSystems.EventTrigger.Entry entry3 =  new UnityEngine.EventSystems.EventTrigger.Entry();
			entry3.eventID = UnityEngine.EventSystems.EventTriggerType.PointerDown;
			entry3.callback.AddListener((eventData) => { ButtonRestart (); }) ;
			trigger3.delegates.Add(entry3);
			
			UnityEngine.EventSystems.EventTrigger trigger4 = FinishMainMenu.GetComponent<UnityEngine.EventSystems.EventTrigger>();
			UnityEngine.EventSystems.EventTrigger.Entry entry4 =  new UnityEngine.EventSystems.EventTrigger.Entry();
			entry4.eventID = UnityEngine.EventSystems.EventTriggerType.PointerDown;
			entry4.callback.AddListener((eventData) => { ButtonMainMenu (); }) ;
			trigger4.delegates.Add(entry4);
			
			UnityEngine.EventSystems.EventTrigger trigger5 = FinishRestart.GetComponent<UnityEngine.EventSystems.EventTrigger>();
			UnityEngine.EventSystems.EventTrigger.Entry entry5 =  new UnityEngine.EventSystems.EventTrigger.Entry();
			entry5.eventID = UnityEngine.EventSystems.EventTriggerType.PointerDown;
			entry5.callback.AddListener((eventData) => { ButtonRestart (); }) ;
			trigger5.delegates.Add(entry5);
			
			UnityEngine.EventSystems.EventTrigger trigger6 = FinishNextLevel.GetComponent<UnityEngine.EventSystems.EventTrigger>();
			UnityEngine.EventSystems.EventTrigger.Entry entry6 =  new UnityEngine.EventSystems.EventTrigger.Entry();
			entry6.eventID = UnityEngine.EventSystems.EventTriggerType.PointerDown;
			entry6.callback.AddListener((eventData) => { ButtonNextLevel (); }) ;
			trigger6.delegates.Add(entry6);
			
				
			// Panels are hidden only after their children were found, because GameObject.Find does
			// not return inactive objects.
			FinishPanel.SetActive (false);
			PausePanel.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{	
		// The cast applies to timeLeft before dividing, so 125.7 seconds gives 125, min 2 and sec
		// 5; these use the value from before this frame's decrement.
		min = (int)timeLeft/60;
		sec = (int)timeLeft%60;
		
		if (runTimer)
		{
			// When the count reaches zero, OutOfTime clears runTimer, so it is called only once.
			if (timeLeft > 0 )
				timeLeft -= 1 * Time.deltaTime;
			else
			{
				timeLeft = 0;
				OutOfTime ();
			}
		}
		// Once any outcome sets setTimer, timer climbs to timerDelay and wraps back to zero,
		// repeating.
		if (setTimer)
		{
			if (timer < timerDelay)
				timer += 1* Time.deltaTime;
			else
			{
				timer = 0;
			}
		}
			time.GetComponent<UnityEngine.UI.Text>().text = FormatTime ();
		
		
		// The else-if chain shows one failure message, checked crash first, then time, then cargo;
		// the Next Level button is tinted red, and ButtonNextLevel ignores it unless nextLevel is
		// set.
		if (crashed)
		{
			AudioListener.volume = 0;
			Time.timeScale = 0;
			FinishPanel.SetActive (true);
			ControllGUI.SetActive (false);
			FinishNextLevel.GetComponent<UnityEngine.UI.Image>().color = Color.red;
			completed.GetComponent<UnityEngine.UI.Text>().text = "Crashed";
			
		}
		else if (outOfTime)
		{
			Time.timeScale = 0;
			AudioListener.volume = 0;
			FinishPanel.SetActive (true);
			ControllGUI.SetActive (false);
			FinishNextLevel.GetComponent<UnityEngine.UI.Image>().color = Color.red;
			completed.GetComponent<UnityEngine.UI.Text>().text = "Out Of Time";
		}
		else if (cargoLost)
		{
			AudioListener.volume = 0;
			Time.timeScale = 0;
			FinishPanel.SetActive (true);
			ControllGUI.SetActive (false);
			FinishNextLevel.GetComponent<UnityEngine.UI.Image>().color = Color.red;
			completed.GetComponent<UnityEngine.UI.Text>().text = "Cargo Lost";
		}
		
		// Checked after the failure branches, so if a failure flag and nextLevel are both set, the
		// Completed text and white button win.
		if (nextLevel)
		{
			AudioListener.volume = 0;
			Time.timeScale = 0;
			FinishPanel.SetActive (true);
			ControllGUI.SetActive (false);
			FinishNextLevel.GetComponent<UnityEngine.UI.Image>().color = Color.white;
			completed.GetComponent<UnityEngine.UI.Text>().text = "Completed";
			completed.GetComponent<UnityEngine.UI.Text>().color = Color.green;
						
		}
	}
	
	/// <summary>
	/// Like CargoLost and Crashed, this stops the countdown and starts the secondary timer; only
	/// this method and NextLevel also notify the Car.
	/// </summary>
	public void OutOfTime()
	{
		outOfTime = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
		carScript.OutOfTime ();
	}
	
	public void CargoLost()
	{
		cargoLost = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
	}
	public void Crashed()
	{
		crashed= true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
	}
	
	public void NextLevel()
	{
		// Saves completion for the current scene name before setting the flag Update reacts to.
		MarkLevelCompleted ();
		nextLevel = true;
		setTimer = true;
		runTimer = false;
		carScript.Clear ();	
		
	}
	
	/// <summary>
	/// Pads each part to two digits, so min 2 and sec 5 give "02:05"; a minute count of 100 or more
	/// prints in full.
	/// </summary>
	string FormatTime()
	{
		string myTime;
		
		if (min < 10)
			myTime = "0" +  min.ToString () + ":" ;
		else
			myTime = min.ToString () + ":" ;
		if ( sec < 10)
			myTime = myTime + "0" + sec.ToString();
		else
			myTime = myTime +  sec.ToString();
		
		return myTime;
	}
	
	void MarkLevelCompleted()
	{
		 MadLevelManager.MadLevelProfile.SetCompleted(Application.loadedLevelName, true);
	}
	
	public void ButtonRestart()
	{
		// Increments a restart count kept in PlayerPrefs (0 when absent); an interstitial is shown
		// when the count is a multiple of 3 and a new one is loaded at remainder 1, so counts 3
		// and 6 show while 4 and 7 load.
		AdmobCount = PlayerPrefs.GetInt("AdmobCount");
		AdmobCount = AdmobCount + 1;
		PlayerPrefs.SetInt("AdmobCount", AdmobCount);
		if (AdmobCount % 3 == 0)
		{
			AdmobAd.Instance().ShowInterstitialAd();
		}
		if (AdmobCount % 3 == 1)
		{
			AdmobAd.Instance().LoadInterstitialAd(true);
		}
		Application.LoadLevel (Application.loadedLevel);
	}
	
	
	public void ButtonNextLevel()
	{
		if (nextLevel)
		{
			// Scene index wraps, so after index 27 the next level is scene 0.
			int thisLevel =  Application.loadedLevel + 1;
			if (thisLevel == 28)
				thisLevel = 0;
			
			AdmobAd.Instance().ShowInterstitialAd();
			Application.LoadLevel (thisLevel);	
		}
	}
	
	 public void ButtonMainMenu()
	{
		// Restores normal time before loading startScene, since a paused or finished level leaves
		// it at zero.
		Time.timeScale = 1;
		Application.LoadLevel ("startScene");
		
	}
	
	 /// <summary>
	 /// Pause and resume mirror each other, toggling time, audio, the pause panel and the touch
	 /// controls.
	 /// </summary>
	 public void ButtonPause()
	{
		Time.timeScale = 0;
		AudioListener.volume = 0;
		PausePanel.SetActive (true);
		ControllGUI.SetActive (false);
	}
	
	 public void ButtonResume()
	{
		Time.timeScale = 1;
		AudioListener.volume = 1;
		PausePanel.SetActive (false);
		ControllGUI.SetActive (true);
	}
}
