/*
 * Runs a menu screen that switches among the menu, car-selection, level-selection and loading
 * panels. Start reads each level's best score from PlayerPrefs, turns it into stars and adds the
 * stars into one total. For the selected car, that total decides whether the continue button or
 * the locked button shows. Next and Prev cycle through the cars with wrap-around and save the
 * choice under "Car". A level click saves "Level" and loads the "TimeMode" scene. Start has to run
 * before ClickLockedButton, because it is what sets lockedInfoText.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	public string packageName;
	public string publisherName;
	public GameObject panelMenu;
	public GameObject panelCar;
	public GameObject panelLevel;
	public GameObject panelLoading;
	public GameObject continueButton;
	public GameObject lockedButton;
	public GameObject unlockInfoPanel;
	public Text starsNumber;
	public GameObject DownloadCanvas;

	/// <summary>
	/// True while the unlock info panel is open from a locked click; changing car or starting a
	/// level resets it, so the next locked click opens the panel again.
	/// </summary>
	bool lockedToggle;
	Text lockedInfoText;

	/// <summary>
	/// Index into cars, restored from PlayerPrefs "Car" in Start and wrapped by Next and Prev.
	/// </summary>
	int currentCar;
	public GameObject[] cars;
	public StarsLevel[] levels;
	/// <summary>
	/// Holds the total stars summed over all levels, which is compared against each car's
	/// unlockNumber; for example, levels with 3, 2 and 0 stars give 5, so a car needing 5 is
	/// unlocked and one needing 6 is locked.
	/// </summary>
	int unlockedLevelNumber;

	#region buttons
	public void ClickRateButton()
	{
		Application.OpenURL("market://details?id=" + this.packageName);
	}
	
	public void ClickMoreButton()
	{
		Application.OpenURL("market://search?q=pub:" + this.publisherName);
	}
	
	public void ClickExitButton()
	{
		Application.Quit();
	}
	
	public void ClickPlayButton()
	{
		panelMenu.SetActive(false);
		this.DownloadCanvas.SetActive(false);
		panelCar.SetActive(true);
		panelLevel.SetActive(false);
		panelLoading.SetActive(false);
		unlockInfoPanel.SetActive(false);
	}

	public void ClickContinueButton()
	{
		panelMenu.SetActive(false);
		panelCar.SetActive(false);
		panelLevel.SetActive(true);
		panelLoading.SetActive(false);
		unlockInfoPanel.SetActive(false);
	}

	public void ClickLockedButton()
	{
		// The text is rebuilt from the current car's unlockNumber on every click, and alternate
		// clicks open and close the panel.
		lockedToggle  = !lockedToggle;
		lockedInfoText.text = "Collect " + cars[currentCar].GetComponent<VehicleControl>().carSetting.unlockNumber  + " STARS\nto unlock this vehicle.";
		if (lockedToggle){
			unlockInfoPanel.SetActive(true);
		}else{
			unlockInfoPanel.SetActive(false);
		}
	}
	
	public void ClickLevelButton(int number)
	{
		panelMenu.SetActive(false);
		panelCar.SetActive(false);
		panelLevel.SetActive(false);
		panelLoading.SetActive(true);
		lockedToggle = false;
		unlockInfoPanel.SetActive(false);

		// Shows the interstitial that Start preloaded, before the scene load begins.
		AdmobAd.Instance().ShowInterstitialAd();
		
		// The chosen level reaches the TimeMode scene only through this PlayerPrefs key.
		PlayerPrefs.SetInt("Level", number);
		Application.LoadLevel("TimeMode");
	}

	public void ClickNextButton()
	{
		unlockInfoPanel.SetActive(false);
		lockedToggle = false;
	
		// Wraps forward: with 4 cars, index 3 goes to 0.
		if (currentCar == cars.Length -1)
		{
			currentCar = 0;
		}else{
			currentCar ++;
		}

		// Only the selected car stays active, and its unlockNumber against the star total picks
		// the continue or the locked button.
		for (int i = 0; i < cars.Length; i ++){
			if (i == currentCar){
				cars[i].SetActive(true);
				if (cars[i].GetComponent<VehicleControl>().carSetting.unlockNumber <= unlockedLevelNumber){
					continueButton.SetActive(true);
					lockedButton.SetActive(false);
				}else{
					continueButton.SetActive(false);
					lockedButton.SetActive(true);
				}
			}else{
				cars[i].SetActive(false);
			}
		}
		// Saved so that Start restores this car the next time the menu opens.
		PlayerPrefs.SetInt("Car", currentCar);
	}

	public void ClickPrevButton()
	{
		unlockInfoPanel.SetActive(false);
		lockedToggle = false;
		
		// Wraps backward: with 4 cars, index 0 goes to 3.
		if (currentCar == 0)
		{
			currentCar = cars.Length -1;
		}else{
			currentCar --;
		}
		
		for (int i = 0; i < cars.Length; i ++){
			if (i == currentCar){
				cars[i].SetActive(true);
				if (cars[i].GetComponent<VehicleControl>().carSetting.unlockNumber <= unlockedLevelNumber){
					continueButton.SetActive(true);
					lockedButton.SetActive(false);
				}else{
					continueButton.SetActive(false);
					lockedButton.SetActive(true);
				}
			}else{
				cars[i].SetActive(false);
			}
		}
		PlayerPrefs.SetInt("Car", currentCar);
	}

	public void ClickBackButton()
	{
		panelMenu.SetActive(true);
		panelCar.SetActive(false);
		panelLevel.SetActive(false);
		panelLoading.SetActive(false);
	}
	#endregion

	/// <summary>
	/// Serializable so the levels array, with its star images, can be filled in the inspector.
	/// </summary>
	[System.Serializable]
	public class StarsLevel
	{
		public int levelNumber;
		public Image Star1;
		public Image Star2;
		public Image Star3;
		public int actualStars;

		/// <summary>
		/// A best score of 20 or more gives 3 stars, 15 to under 20 gives 2, and 10 to under 15
		/// gives 1; for example, 17 turns Star1 and Star2 yellow and sets actualStars to 2. Below
		/// 10 nothing is assigned, so actualStars and the colors keep their existing values.
		/// </summary>
		public void GetStars()
		{
			// The key is "TMBestScore" followed by the level number, and it reads 0 when no score
			// was ever stored.
			float bestScore = PlayerPrefs.GetFloat("TMBestScore" + levelNumber, 0);
			if (bestScore >= 20){
				Star1.color = Color.yellow;
				Star2.color = Color.yellow;
				Star3.color = Color.yellow;
				actualStars = 3;
			}else if (bestScore < 20 && bestScore >= 15){
				Star1.color = Color.yellow;
				Star2.color = Color.yellow;
				actualStars = 2;
			}else if (bestScore < 15 && bestScore >= 10){
				Star1.color = Color.yellow;
				actualStars = 1;
			}

		}
	}

	
	void Start()
	{
		unlockedLevelNumber = 0;
		currentCar = PlayerPrefs.GetInt("Car", 0);

		// The star total must be complete before the car loop below, which compares against it.
		for (int i = 0; i < levels.Length; i ++){
			levels[i].GetStars();
			unlockedLevelNumber += levels[i].actualStars;
		}

		for (int j = 0; j < cars.Length; j ++){
			if (j == currentCar){
				cars[j].SetActive(true);
				if (cars[j].GetComponent<VehicleControl>().carSetting.unlockNumber <= unlockedLevelNumber){
					continueButton.SetActive(true);
					lockedButton.SetActive(false);
				}else{
					continueButton.SetActive(false);
					lockedButton.SetActive(true);
				}
			}else{
				cars[j].SetActive(false);
			}
		}

		// This is fetched before the panel is deactivated below, because GetComponentInChildren
		// without includeInactive skips inactive objects.
		lockedInfoText = unlockInfoPanel.GetComponentInChildren<Text>();
		panelMenu.SetActive(true);
		panelCar.SetActive(false);
		panelLevel.SetActive(false);
		panelLoading.SetActive(false);
		unlockInfoPanel.SetActive(false);
		lockedToggle = false;
		starsNumber.text = "Your Stars\n" + unlockedLevelNumber;

		// Preloads the interstitial that ClickLevelButton shows.
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
		
		
}
