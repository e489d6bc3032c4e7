/*
 * Each test clears the saved prefs and captures the console, then feeds commands to Program.Main
 * and checks what it printed. Every Run starts in the menu, because Main loads level 0 first.
 * Prefs, the time scale, Time.time and the last scene stay in place between Runs, so later
 * commands and lookups see what earlier ones left.
 */
using System;
using System.IO;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test starts the game as example/ does and reads what it and the stand-ins print.
public class SceneTests
{
	const string Play = "click MainMenu ClickPlayButton";
	/// <summary>
	/// Puts the car at rest at (0, 0, 30), which places all four sensors inside the parking spot's
	/// z 27..33, and then runs 6 frames.
	/// </summary>
	const string Park = "drive 0 30 0\ntick 0.1";

	/// <summary>
	/// Output accumulates over all Runs of one test, and Run returns only the part printed since it
	/// began.
	/// </summary>
	StringWriter printed = new StringWriter ();

	public SceneTests ()
	{
		// PlayerPrefs is static, so without clearing it, cars or levels saved by one test would
		// carry into the next.
		PlayerPrefs.DeleteAll ();
		Console.SetOut (printed);
	}

	// What the run printed.
	string Run (params string[] commands)
	{
		int start = printed.ToString ().Length;
		Console.SetIn (new StringReader (string.Join ("\n", commands)));
		Program.Main ();
		return printed.ToString ().Substring (start);
	}

	[Fact]
	public void MenuCountsCompletedLevelsAndShowsTheSavedCar ()
	{
		for (int i = 1; i <= 5; i++)
			MadLevelProfile.SetCompleted ("Level " + i, true);
		PlayerPrefs.SetInt ("Car", 1);
		string unlocked = Run (Play, "show");
		// 5 of the 27 levels are completed. Street (index 1) needs 5, so Continue shows; Muscle
		// (index 2) needs 10, so Locked shows.
		Assert.Contains ("Canvas/Stars \"Unlocked: 5/27\"", unlocked);
		// The surrounding newlines match a line with exactly this path and nothing after it.
		// Because show lists only active objects, a match means the object is active.
		Assert.Contains ("\nCars/Street\n", unlocked);
		Assert.DoesNotContain ("\nCars/Fiat\n", unlocked);
		Assert.Contains ("\nCanvas/PanelCar/Continue\n", unlocked);
		Assert.DoesNotContain ("\nCanvas/PanelCar/Locked\n", unlocked);

		PlayerPrefs.SetInt ("Car", 2);
		string locked = Run (Play, "show");
		Assert.Contains ("\nCanvas/PanelCar/Locked\n", locked);
		Assert.DoesNotContain ("\nCanvas/PanelCar/Continue\n", locked);
	}

	[Fact]
	public void NextAndPrevWrapAroundTheCarsAndTheLevelDrivesTheSavedOne ()
	{
		// Prev from the default car 0 wraps to the last index, 5, and Next from 5 wraps back to 0.
		Run ("click MainMenu ClickPrevButton", "load Level 1");
		Assert.Equal (5, PlayerPrefs.GetInt ("Car"));
		Assert.Equal ("Konigsegg", GameObject.FindGameObjectWithTag ("car").name);

		Assert.Contains ("\nCars/Fiat\n", Run ("click MainMenu ClickNextButton", "show"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Car"));
	}

	[Fact]
	public void LockedTellsHowManyLevelsTheCarNeeds ()
	{
		PlayerPrefs.SetInt ("Car", 3);
		// After the split, shows[0] is the output before the first show and shows[k] is the k-th
		// show. The 15 is Mustang's unlock number, 5 × 3.
		string[] shows = Run (Play, "click MainMenu ClickLockedButton", "show", "click MainMenu ClickLockedButton", "show").Split ("timeScale");
		Assert.Contains ("Canvas/UnlockInfo/Text \"You have to unlock 15 levels to use this car\"", shows[1]);
		Assert.DoesNotContain ("\nCanvas/PanelCar\n", shows[1]);
		Assert.DoesNotContain ("\nCanvas/UnlockInfo\n", shows[2]);
		Assert.Contains ("\nCanvas/PanelCar\n", shows[2]);
	}

	[Fact]
	public void MenuButtonsSwapThePanels ()
	{
		string[] shows = Run (Play, "show", "click MainMenu ClickContinueButton", "show", "click MainMenu ClickBackButton", "show", "click MainMenu LoadLoadingCanvas", "show").Split ("timeScale");
		Assert.Contains ("\nCanvas/PanelCar\n", shows[1]);
		Assert.DoesNotContain ("\nCanvas/PanelMenu\n", shows[1]);
		Assert.Contains ("\nCanvas/Levels\n", shows[2]);
		Assert.DoesNotContain ("\nCanvas/PanelCar\n", shows[2]);
		Assert.Contains ("\nCanvas/PanelMenu\n", shows[3]);
		Assert.DoesNotContain ("\nCanvas/Levels\n", shows[3]);
		Assert.Contains ("AdMob: show an interstitial", shows[3]);
		Assert.Contains ("\nCanvas/PanelLoading\n", shows[4]);
		Assert.DoesNotContain ("\nCanvas/PanelMenu\n", shows[4]);
	}

	[Fact]
	public void RateMoreAndExitOpenTheMarketAndQuit ()
	{
		string output = Run ("click MainMenu ClickRateButton", "click MainMenu ClickMoreButton", "click MainMenu ClickExitButton", "show");
		// Exit sets Application.quit, so the following "show" is never read and no "timeScale"
		// line appears.
		Assert.Contains ("OpenURL market://details?id=com.example.parking\nOpenURL market://search?q=pub:Example Games\nApplication.Quit\n", output);
		Assert.DoesNotContain ("timeScale", output);
	}

	[Fact]
	public void RateDialogYesStaysHiddenAndNoOnlyUntilTheMenuLoadsAgain ()
	{
		Assert.DoesNotContain ("\nCanvas/RateDialog\n", Run ("click Canvas/RateDialog ClickNo", "show"));
		// This new Run loads the menu again, which brings back a dialog that No had hidden.
		Assert.Contains ("\nCanvas/RateDialog\n", Run ("show"));

		string output = Run ("click Canvas/RateDialog ClickYes", "show");
		Assert.Contains ("OpenURL market://details?id=com.example.parking", output);
		Assert.DoesNotContain ("\nCanvas/RateDialog\n", output);
		// Once Yes is chosen, the dialog stays hidden across menu loads.
		Assert.DoesNotContain ("\nCanvas/RateDialog\n", Run ("show"));
	}

	[Fact]
	public void BackgroundScrollsWithTime ()
	{
		Run ("tick 2");
		Vector2 offset = GameObject.Find ("Background").renderer.material.GetTextureOffset ("_MainTex");
		Assert.NotEqual (0, offset.x);
		// Time.time is not reset between tests, so the offset is compared with 0.1 × Time.time
		// rather than 0.1 × 2.
		Assert.Equal (0.1f * Time.time, offset.x, 4);
	}

	[Fact]
	public void StarsFollowTheBestScore ()
	{
		// The best scores 9.9, 15 and 20 for level 4 give 0, 2 and 3 stars, and lit stars turn
		// yellow.
		MainMenu.StarsLevel level = new MainMenu.StarsLevel { levelNumber = 4, Star1 = new Image (), Star2 = new Image (), Star3 = new Image () };
		PlayerPrefs.SetFloat ("TMBestScore4", 9.9f);
		level.GetStars ();
		Assert.Equal (0, level.actualStars);
		Assert.Equal (Color.white, level.Star1.color);
		PlayerPrefs.SetFloat ("TMBestScore4", 15);
		level.GetStars ();
		Assert.Equal (2, level.actualStars);
		Assert.Equal (Color.yellow, level.Star2.color);
		Assert.Equal (Color.white, level.Star3.color);
		PlayerPrefs.SetFloat ("TMBestScore4", 20);
		level.GetStars ();
		Assert.Equal (3, level.actualStars);
		Assert.Equal (Color.yellow, level.Star3.color);
	}

	[Fact]
	public void ClockCountsDownThenRunsOutOfTime ()
	{
		// The ticks add up to 1.5 + 178 + 21 = 200.5 s, past the timeLeft of 200 that BuildLevel
		// sets.
		string output = Run ("load Level 1", "tick 1.5", "show", "tick 178", "click Fuel ClickRefuel", "tick 21", "show");
		Assert.Contains ("_TouchManagerUgui/TimeText \"03:18\"", output);
		Assert.Contains ("CanvasGame/FinishPanel/CompletedText \"Out Of Time\"", output);
		Assert.Contains ("CanvasGame/FinishPanel/Nextlevel " + Color.red, output);
	}

	[Fact]
	public void ObstaclesCrashTheCarButTheGroundDoesNot ()
	{
		// An object tagged "ground" ends nothing, while one tagged "cone" ends the level as
		// "Crashed".
		Assert.DoesNotContain ("FinishPanel", Run ("load Level 1", "hit ground", "tick 0.1", "show"));
		Assert.Contains ("CompletedText \"Crashed\"", Run ("load Level 1", "hit cone", "tick 0.1", "show"));
	}

	[Fact]
	public void LostCargoEndsTheLevel ()
	{
		// With prefs cleared, the driven car is Fiat, index 0.
		Assert.Contains ("CompletedText \"Cargo Lost\"", Run ("load Level 1", "click CarsGame/Fiat LostObject", "tick 0.1", "show"));
	}

	[Fact]
	public void ParkingCompletesTheLevelOnlyWithFourSensorsAtRest ()
	{
		// The first drive leaves Front at z 33.5, outside the spot. The second is inside but
		// moving at 1.1 / 3.6 ≈ 0.31 m/s, so neither finishes Level 1.
		Assert.DoesNotContain ("FinishPanel", Run ("load Level 1", "drive 0 31.5 0", "tick 0.1", "drive 0 30 1.1", "tick 0.1", "show"));
		string output = Run ("load Level 2", Park, "show", "press CanvasGame/FinishPanel/Menu", "show");
		Assert.Contains ("CompletedText \"Completed\" " + Color.green, output);
		Assert.Contains ("Nextlevel " + Color.white, output);
		Assert.Contains ("\"Unlocked: 1/27\"", output);
		Assert.True (MadLevelProfile.IsCompleted ("Level 2"));
	}

	[Fact]
	public void PauseAndResumeStopAndRestartTime ()
	{
		string[] shows = Run ("load Level 1", "press _TouchManagerUgui/Pause", "show", "press CanvasGame/PausePanel/Resume", "show").Split ("timeScale");
		// The text that follows "timeScale" gives the time scale and the volume.
		Assert.StartsWith (" 0, volume 0", shows[1]);
		Assert.Contains ("\nCanvasGame/PausePanel\n", shows[1]);
		Assert.DoesNotContain ("\n_TouchManagerUgui\n", shows[1]);
		Assert.StartsWith (" 1, volume 1", shows[2]);
		Assert.DoesNotContain ("\nCanvasGame/PausePanel\n", shows[2]);
		Assert.Contains ("\n_TouchManagerUgui\n", shows[2]);
	}

	[Fact]
	public void EveryThirdRestartShowsAnAd ()
	{
		// Run joins its commands with newlines, so this one string stands for two commands.
		string restart = "press _TouchManagerUgui/Pause\npress CanvasGame/PausePanel/Restart";
		// Two restarts show no ad. The count survives this Run's reload, so the single restart in
		// the next Run is the third and shows one.
		Assert.DoesNotContain ("show an interstitial", Run ("load Level 3", restart, restart));
		string third = Run ("load Level 3", "tick 1", restart, "show");
		Assert.Contains ("show an interstitial", third);
		Assert.Equal ("Level 3", Application.loadedLevelName);
		Assert.Contains ("timeScale 1, volume 1\n", third);
		Assert.Contains ("TimeText \"\"", third);
		Assert.DoesNotContain ("PausePanel", third);
	}

	[Fact]
	public void MainMenuButtonGoesBackWithTimeRunning ()
	{
		Run ("load Level 1", "press _TouchManagerUgui/Pause", "press CanvasGame/PausePanel/Menu");
		Assert.Equal ("startScene", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void NextLevelOnlyAfterCompletionAndWrapsAfterTheLast ()
	{
		// A crash finishes the level without completing it, so Nextlevel leaves Level 5 loaded.
		Run ("load Level 5", "hit wall", "tick 0.1", "press CanvasGame/FinishPanel/Nextlevel");
		Assert.Equal ("Level 5", Application.loadedLevelName);
		Assert.Contains ("show an interstitial", Run ("load Level 5", Park, "press CanvasGame/FinishPanel/Nextlevel"));
		Assert.Equal ("Level 6", Application.loadedLevelName);
		// Nextlevel on the last level, 27, goes back to the menu.
		Run ("load Level 27", Park, "press CanvasGame/FinishPanel/Nextlevel");
		Assert.Equal ("startScene", Application.loadedLevelName);
	}

	[Fact]
	public void FuelRunsLowThenRefuelBringsItBack ()
	{
		// At 176.5 s the fuel text warns. By 180.5 s the game is slowed to 0.001 with the sound
		// off and the dialog up; refuelling restores both and sets 180 s of fuel.
		string[] shows = Run ("load Level 1", "tick 176.5", "show", "tick 4", "show", "click Fuel ClickRefuel", "show", "click Fuel ClickRate").Split ("timeScale");
		Assert.Contains ("Fuel/FuelText \"Low fuel: 3...\"", shows[1]);
		Assert.StartsWith (" 0.001, volume 0", shows[2]);
		Assert.Contains ("\nRefuelDialog\n", shows[2]);
		Assert.DoesNotContain ("\nCarControls\n", shows[2]);
		Assert.StartsWith (" 1, volume 1", shows[3]);
		Assert.DoesNotContain ("\nRefuelDialog\n", shows[3]);
		Assert.Contains ("\nCarControls\n", shows[3]);
		Assert.Equal (180, GameObject.Find ("Fuel").GetComponent<FuelScript> ().timeLeft);
		Assert.Contains ("OpenURL market://details?id=com.example.parking", shows[3]);

		PlayerPrefs.DeleteAll ();
		// Program.Run is called directly, so the commands run in the level already loaded and
		// their output follows what was printed before.
		Program.Run ("load Level 1");
		Program.Run ("click Fuel ClickRate");
		// With prefs cleared after the level loaded, ClickRate opens a publisher search instead of
		// the details page that it opened earlier.
		Assert.EndsWith ("OpenURL market://search?q=pub:Misavel Games\n", printed.ToString ());
	}

	[Fact]
	public void TrailerHooksOnAndLetsGo ()
	{
		string connect = string.Join ("\n", Enumerable.Repeat ("click Trailer ConnectTrailer", 35));
		// After 35 ConnectTrailer calls the trailer sits under the car's hook. Disconnecting makes
		// it a root object again at the hook's position (0, 0, -3) and leaves it non-kinematic.
		string[] shows = Run ("load Level 1", "click Trailer MakeConnection", connect, "show", "click CarsGame/Fiat/Hook/Trailer DisconnectTrailer", "show").Split ("timeScale");
		Assert.Contains ("\nCarsGame/Fiat/Hook/Trailer\n", shows[1]);
		Assert.Contains ("\nTrailer\n", shows[2]);
		GameObject trailer = GameObject.Find ("Trailer");
		Assert.Equal (new Vector3 (0, 0, -3), trailer.transform.position);
		Assert.False (trailer.rigidbody.isKinematic);
	}
}
