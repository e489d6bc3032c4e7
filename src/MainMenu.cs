/*
 * Drives the main menu by switching the menu, car, loading, info and level panels on and off, and
 * lets the player cycle through the car objects. Start counts completed levels into mennyi. Each
 * car is checked against that count to decide whether the continue or the locked button shows. The
 * selected car index is kept in PlayerPrefs under "Car". Awake asks the ad singleton to load an
 * interstitial, and LoadLoadingCanvas later shows it.
 */
using UnityEngine;
using MadLevelManager;
using UnityEngine.UI;


public class MainMenu : MonoBehaviour {

    public string packageName;
    public string publisherName;

    public GameObject panelMenu, panelCar, panelLoading, downloadCanvas, continueButton, lockedButton;
	void Start ()
    {
        mennyi = 0;
        // Checks "Level 1" through "Level 27", because the bound 28 is exclusive, which matches
        // the "/27" label.
        for (int i = 1; i < 28; i++)
        {
            if (MadLevelProfile.IsCompleted("Level " + i)) mennyi++;
        }
        currentCar = PlayerPrefs.GetInt("Car", 0);
        // Writing the value straight back stores the default 0 on the first run.
        PlayerPrefs.SetInt("Car", currentCar);
        // Only the car at the saved index is activated; if that index is not below cars.Length, no
        // car becomes active.
        for (int i = 0; i < cars.Length; i++)
        {
            if (i == currentCar)
            {
                cars[i].SetActive(true);
                // A car is usable once the number of completed levels reaches its unlocknumber;
                // for example, 5 completed levels against an unlocknumber of 6 shows the locked
                // button.
                if(mennyi >= cars[i].GetComponent<UnlockNumber>().unlocknumber)
                {
                    continueButton.SetActive(true);
                    lockedButton.SetActive(false);
                }
                else
                {
                    continueButton.SetActive(false);
                    lockedButton.SetActive(true);
                }
            }
            else cars[i].SetActive(false);
        }
        lockedInfoText = unlockInfoPanel.GetComponentInChildren<Text>();
        panelMenu.SetActive(true);
        panelCar.SetActive(false);
        panelLoading.SetActive(false);
        unlockInfoPanel.SetActive(false);
        // Starts closed, so the first locked-button click opens the info panel.
        lockedToggle = false;
        levels.SetActive(false);

        starsNumber.text = "Unlocked: " + mennyi + "/27";
	}

    public void ClickRateButton()
    {
        Application.OpenURL("market://details?id=" + packageName);
    }

    public void ClickMoreButton()
    {
        Application.OpenURL("market://search?q=pub:" + publisherName);
    }

    public void ClickExitButton()
    {
        Application.Quit();
    }

    public void ClickPlayButton()
    {
        panelMenu.SetActive(false);
        panelCar.SetActive(true);
        panelLoading.SetActive(false);
        unlockInfoPanel.SetActive(false);
        downloadCanvas.SetActive(false);
        levels.SetActive(false);
    }

    /// <summary>
    /// Leaves the panels in exactly the same state as ClickPlayButton.
    /// </summary>
    public void ClickInfoCanvasButton()
    {
        panelMenu.SetActive(false);
        panelCar.SetActive(true);
        panelLoading.SetActive(false);
        unlockInfoPanel.SetActive(false);
        downloadCanvas.SetActive(false);
        levels.SetActive(false);
    }

    public void LoadLoadingCanvas()
    {
        // Shows the interstitial that Awake started loading, then switches to the loading panel.
        AdmobAd.Instance().ShowInterstitialAd();
        panelMenu.SetActive(false);
        panelCar.SetActive(false);
        panelLoading.SetActive(true);
        unlockInfoPanel.SetActive(false);
        downloadCanvas.SetActive(false);
        levels.SetActive(false);
    }

    public void ClickContinueButton()
    {
        panelMenu.SetActive(false);
        panelCar.SetActive(false);
        panelLoading.SetActive(false);
        unlockInfoPanel.SetActive(false);
        // Unlike the other panel switches, this one leaves downloadCanvas as it is.
        levels.SetActive(true);
    }

    public void ClickLockedButton()
    {
        // The first click shows the info panel and hides the car panel. The second click hides
        // the info panel and brings the car panel back.
        lockedToggle = !lockedToggle;
        // The message is rebuilt from the current car each time, so it stays correct after Next or
        // Prev.
        UnlockText.text = "You have to unlock " + cars[currentCar].GetComponent<UnlockNumber>().unlocknumber + " levels to use this car";
        if (lockedToggle)
        {
            unlockInfoPanel.SetActive(true);
            panelCar.SetActive(false);
        }
        else
        {
            unlockInfoPanel.SetActive(false);
            panelCar.SetActive(true);
        }
    }

    public void ClickNextButton()
    {
        unlockInfoPanel.SetActive(false);
        // Closing the panel and resetting the toggle together keeps them in step for the next
        // locked click.
        lockedToggle = false;
        // Wraps forward; with 4 cars, index 3 goes to 0.
        if (currentCar == cars.Length - 1) currentCar = 0;
        else currentCar += 1;
        for(int i = 0; i < cars.Length; i++)
        {
            if(i == currentCar)
            {
                cars[i].SetActive(true);
                if (mennyi >= cars[i].GetComponent<UnlockNumber>().unlocknumber)
                {
                    continueButton.SetActive(true);
                    lockedButton.SetActive(false);
                }
                else
                {
                    continueButton.SetActive(false);
                    lockedButton.SetActive(true);
                }
            }
            else cars[i].SetActive(false);
        }
        // Saved so that Start selects the same car next time.
        PlayerPrefs.SetInt("Car" , currentCar);
    }

    public void ClickPrevButton()
    {
        unlockInfoPanel.SetActive(false);
        lockedToggle = false;
        // Wraps backward; with 4 cars, index 0 goes to 3.
        if (currentCar == 0) currentCar = cars.Length - 1;
        else currentCar -= 1;
        for (int i = 0; i < cars.Length; i++)
        {
            if (i == currentCar)
            {
                cars[i].SetActive(true);
                if (mennyi >= cars[i].GetComponent<UnlockNumber>().unlocknumber)
                {
                    continueButton.SetActive(true);
                    lockedButton.SetActive(false);
                }
                else
                {
                    continueButton.SetActive(false);
                    lockedButton.SetActive(true);
                }
            }
            else cars[i].SetActive(false);
        }
        PlayerPrefs.SetInt("Car", currentCar);
    }

    /// <summary>
    /// Leaves unlockInfoPanel and downloadCanvas untouched.
    /// </summary>
    public void ClickBackButton()
    {
        panelMenu.SetActive(true);
        panelCar.SetActive(false);
        panelLoading.SetActive(false);
        levels.SetActive(false);
    }

    private bool lockedToggle;
    private Text lockedInfoText;
    public Text starsNumber;
    void Awake()
    {
        // Awake runs before Start, so the interstitial begins loading before any button can be
        // pressed.
        AdmobAd.Instance().LoadInterstitialAd(true);
    }
    private int currentCar;
    public GameObject[] cars;
    public Text UnlockText;
    private int mennyi;
    public GameObject unlockInfoPanel, levels;


    /// <summary>
    /// Serializable, so instances can be set up in the Inspector with their star images and level
    /// number.
    /// </summary>
    [System.Serializable]    
    public class StarsLevel : System.Object
    {
        public int levelNumber;
        public Image Star1, Star2, Star3;
        public int actualStars;

        public void GetStars()
        {
            // The key is "TMBestScore" followed by the level number, and it reads 0 when no score
            // is stored.
            float tmpTime = PlayerPrefs.GetFloat("TMBestScore" + levelNumber, 0f);

            // A score of 20 or more gives 3 stars, 15 to under 20 gives 2, and 10 to under 15
            // gives 1; for example, 17.5 gives 2. Below 10, neither the colours nor actualStars
            // are changed.
            if(tmpTime >= 20f)
            {
                Star1.color = Color.yellow;
                Star2.color = Color.yellow;
                Star3.color = Color.yellow;
                actualStars = 3;
            }
            else if(tmpTime < 20f && tmpTime >= 15f)
            {
                Star1.color = Color.yellow;
                Star2.color = Color.yellow;
                actualStars = 2;
            }
            else if (tmpTime < 15f && tmpTime >= 10f)
            {
                Star1.color = Color.yellow;
                actualStars = 1;
            }
        }
    }
}
