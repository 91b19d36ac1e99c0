/*
 * Runs the main menu scene: the sound and music toggles, the quit dialog, mission selection, the
 * weapon store with coin purchases, and the asynchronous load of the chosen mission scene. Lasting
 * state lives in PlayerPrefs keys (sound and music flags, mission and weapon unlocks, totalCoins,
 * RemoveAds) and in the static fields CurrentLevel and selectedWeapon, which survive scene loads.
 * Start rebuilds the UI from those keys and from the GamePlayManager flags isNextMission and
 * isShop. Update refreshes lock icons and the coin count every frame and routes the Escape key,
 * and the public methods are UI button handlers. The usual path is Play, a mission button,
 * StartMissionBtn into the store, a weapon button with an optional purchase popup, then
 * SelectMissionBtn to load the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour 
{

	public GameObject SettingsPanel;
	public GameObject QuitPanel;
	public GameObject MissionPanel;
	public GameObject StorePanel;
	public GameObject loadingscreen;
	/// <summary>
	/// Main menu widgets that are hidden whenever a full-screen panel opens and shown again when it
	/// closes; Update also reads a Button from MainPanel[3], so the array needs at least four
	/// entries.
	/// </summary>
	public GameObject[] MainPanel;

	public GameObject soundONbtn;
	public GameObject soundOFFbtn;
	public GameObject musicONbtn;
	public GameObject musicOFFbtn;
	/// <summary>
	/// Entry k is the button for mission k+1; Start touches entries 1 to 5, so at least six are
	/// needed.
	/// </summary>
	public GameObject[] missionBtns;
	/// <summary>
	/// missionWindows and missionObjectives are parallel arrays, and the loops index
	/// missionObjectives with missionWindows.Length, so missionObjectives must be at least as long.
	/// </summary>
	public GameObject[] missionWindows;
	public GameObject[] missionObjectives;
	/// <summary>
	/// Preview objects in the order 0 M1911, 1 AK47, 2 M4, 3 MP5, 4 Shotgun, 5 sniper gun; each
	/// weapon handler shows exactly one of them.
	/// </summary>
	public GameObject[] shopItems;
	/// <summary>
	/// Lock buttons in the order 0 AK47, 1 M4, 2 MP5, 3 Shotgun, 4 sniper gun, which matches
	/// neither shopItems nor weaponIndex.
	/// </summary>
	public GameObject[] weaponBtns;
	/// <summary>
	/// Indexed by mission number 1 to 8, so it needs at least nine entries; the mission handlers
	/// never touch element 0.
	/// </summary>
	public GameObject[] recommendedWeapon;
	/// <summary>
	/// Entry n-2 is the unlocked sprite for mission n, so mission 3 uses index 1.
	/// </summary>
	public Sprite[] missionBtnsUnlockedSprites;
	public GameObject startMissionBtn;
	/// <summary>
	/// Mission number from 1 to 8; it is static so that it keeps its value across the scene load
	/// and Start can advance it after a mission.
	/// </summary>
	public static int CurrentLevel;
	public static int selectedWeapon = 1;			//1=Revolver     2=AK 47     3=M4      4=MP5      5=Shotgun      6==Sinpper Gun
	
	public Text relaodGunsText;
	public Text magzineGunsText;
	public Text accuracyGunsText;
	public GameObject selectBtn;
	public AudioClip btnClickSound;
	/// <summary>
	/// Stays null until SelectMissionBtn starts a load; Update drives the loading bar and text only
	/// while it is non-null.
	/// </summary>
	private AsyncOperation asyncLoadingOperation;
	public Text loadingText;
	private string[] loadingTextArr = new string[]{"Loading","Loading.","Loading..","Loading...","Loading...."};
	public GameObject purchasePopUp;
	/// <summary>
	/// Purchase code read by onPurchasePopUpBuyBtnClick, numbered apart from selectedWeapon: 0
	/// M1911 (nothing to buy), 1 AK47, 2 M4, 3 sniper gun, 4 MP5, 5 Shotgun.
	/// </summary>
	private int weaponIndex;
	public GameObject coinsBarText;
	/// <summary>
	/// True while the purchase popup that a locked weapon opened is showing; every weapon button
	/// except M1911 does nothing until onPurchasePopUpCrossBtnClick clears it.
	/// </summary>
	private bool isWeaponBtnsLock=false;
	public Slider loadingWindowSlider;
	/// <summary>
	/// Position in loadingTextArr, cycling 0 to 4.
	/// </summary>
	private int loadingIndex;
	private bool isshopmenu=false;
	/// <summary>
	/// Allows one mission load per instance of this menu; Start resets it.
	/// </summary>
	private bool isSelectBtnPress;
	private static bool isStartUpAd=false;//===Ads variable
	void Start() 
	{
		// Time.timeScale is global and keeps its value across scene loads, and the quit dialog
		// sets it to 0, so the menu resets it here.
		Time.timeScale = 1;
		isSelectBtnPress=false;
		///Mission Buttons
		if(PlayerPrefs.GetInt("Mission2ActivationStatus")==1)
		{
			missionBtns[1].transform.FindChild("LockBtnM2").gameObject.SetActive(false);
			missionBtns[1].GetComponent<Image>().sprite=missionBtnsUnlockedSprites[0];
		}
		
		if(PlayerPrefs.GetInt("Mission3ActivationStatus")==1)
		{
			missionBtns[2].transform.FindChild("LockBtnM3").gameObject.SetActive(false);
			missionBtns[2].GetComponent<Image>().sprite=missionBtnsUnlockedSprites[1];
		}
		
		if(PlayerPrefs.GetInt("Mission4ActivationStatus")==1)
		{
			missionBtns[3].transform.FindChild("LockBtnM4").gameObject.SetActive(false);
			missionBtns[3].GetComponent<Image>().sprite=missionBtnsUnlockedSprites[2];
		}
		
		if(PlayerPrefs.GetInt("Mission5ActivationStatus")==1)
		{
			missionBtns[4].transform.FindChild("LockBtnM5").gameObject.SetActive(false);
			missionBtns[4].GetComponent<Image>().sprite=missionBtnsUnlockedSprites[3];
		}
		
		if(PlayerPrefs.GetInt("Mission6ActivationStatus")==1)
		{
			missionBtns[5].transform.FindChild("LockBtnM6").gameObject.SetActive(false);
			missionBtns[5].GetComponent<Image>().sprite=missionBtnsUnlockedSprites[4];
		}
		
		// The flag reads 0 until it has been written, so only the first launch defaults sound and
		// music to on; after that the player's saved choices are kept.
		if(PlayerPrefs.GetInt("frsttymgameisntallation")==0)
		{
			PlayerPrefs.SetInt("soundstatus",1);
			PlayerPrefs.SetInt("musicstatus",1);
			PlayerPrefs.SetInt("frsttymgameisntallation",1);
		}
		loadingscreen.SetActive(false);
		// The weapon choice is reset on every menu load, so the player picks again before each
		// mission.
		selectedWeapon = 1;
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			soundONbtn.SetActive(true);
			soundOFFbtn.SetActive(false);
		}
		else
		{
			soundONbtn.SetActive(false);
			soundOFFbtn.SetActive(true);
		}
		
		if(PlayerPrefs.GetInt("musicstatus") == 1)
		{
			musicONbtn.SetActive(true);
			musicOFFbtn.SetActive(false);
			// Starting only when the track is not already playing keeps it from restarting.
			if(!audio.isPlaying)
			{
				GetComponent<AudioSource>().Play();
			}
		}
		else
		{
			musicONbtn.SetActive(false);
			musicOFFbtn.SetActive(true);
			audio.Stop();
		}
		
		// Returning from a finished mission moves to the next one. For example, after mission 3
		// CurrentLevel becomes 4 and OnMission4BtnClick opens its window; the values 7 and 8 have
		// no branch here, so the panel opens with no mission window chosen.
		if(GamePlayManager.isNextMission)
		{
			MissionPanel.SetActive(true);
			
			CurrentLevel++;
			
			if(CurrentLevel==2)
			{
				OnMission2BtnClick();
			}
			else if(CurrentLevel==3)
			{
				OnMission3BtnClick();
			}
			else if(CurrentLevel==4)
			{
				OnMission4BtnClick();
			}
			else if(CurrentLevel==5)
			{
				OnMission5BtnClick();
			}
			else if(CurrentLevel==6)
			{
				OnMission6BtnClick();
			}
		}
		else if (!GamePlayManager.isShop)
		{
			// A plain launch starts at mission 1; when isShop is set, CurrentLevel is kept so that
			// the next load goes to the same mission.
			CurrentLevel=1;
		}
		
		
		
		// The flag isshopmenu stops the store from being forced open a second time in the
		// same scene.
		if (GamePlayManager.isShop && !isshopmenu)
		{
			StorePanel.SetActive(true);
			MissionPanel.SetActive(false);
			isshopmenu = true;
		}


		// The presence of the RemoveAds key turns ads off whatever its value; the same test guards
		// every ad call in this class.
		if( !PlayerPrefs.HasKey( "RemoveAds" ) )
		{
			AdsManager.Instance.showBanner();
		}
		
	}

    void Update() 
	{
		// MainPanel[3] is disabled once the RemoveAds key exists.
		if (PlayerPrefs.HasKey("RemoveAds"))
        {
            MainPanel[3].GetComponent<Button>().interactable = false;
        }
		
		///Unlocked weapons
		if (PlayerPrefs.HasKey("AK47unlocked") ) 
		{
			weaponBtns[0].transform.FindChild("AK47Lock").gameObject.SetActive(false);
		}
		if (PlayerPrefs.HasKey("M4unlocked") ) 
		{
			weaponBtns[1].transform.FindChild("M4Lock").gameObject.SetActive(false);
		}
		if (PlayerPrefs.HasKey("SnipperGununlocked") ) 
		{
			weaponBtns[4].transform.FindChild("SnipperGunLock").gameObject.SetActive(false);
		}
		if (PlayerPrefs.HasKey("MP5unlocked") ) 
		{
			weaponBtns[2].transform.FindChild("MP5Lock").gameObject.SetActive(false);
		}
		if (PlayerPrefs.HasKey("ShotGununlocked") ) 
		{
			weaponBtns[3].transform.FindChild("ShotGunLock").gameObject.SetActive(false);
		}

		// The coin count is rewritten every frame, so purchases update it without an explicit
		// refresh.
		coinsBarText.GetComponent<Text>().text = PlayerPrefs.GetInt("totalCoins").ToString();

		// The text advances one step per frame while the load runs: index 0 becomes 1 and shows
		// "Loading.", and so on, until index 4 wraps back to 0 and shows "Loading".
		if(asyncLoadingOperation!=null)
		{
			loadingWindowSlider.value=asyncLoadingOperation.progress;
			if(loadingIndex!=4)
			{
				loadingIndex++;
				loadingText.text=loadingTextArr[loadingIndex];
			}
			else
			{
				loadingIndex=0;
				loadingText.text=loadingTextArr[loadingIndex];
			}
		}
		// The Escape branches form one else-if chain, so at most one panel reacts per key press,
		// and their order matters: settings closes before the mission panel, the store closes only
		// when no popup is open, and an open popup is closed before the quit dialog can open.
		if(SettingsPanel.activeInHierarchy   && Input.GetKeyDown(KeyCode.Escape))
		{
			SettingsPanel.SetActive (false);
			if( !PlayerPrefs.HasKey( "RemoveAds" ) )
				{
					AdsManager.Instance.hideLargeNativeAd();
				}
			for(int i=0; i<MainPanel.Length;i++)
			{
				MainPanel[i].SetActive(true);
			}
		}
		
		else if(MissionPanel.activeInHierarchy   && Input.GetKeyDown(KeyCode.Escape))
		{
			MissionPanel.SetActive (false);
			for(int i=0; i<MainPanel.Length;i++)
			{
				MainPanel[i].SetActive(true);
			}
		}
		
		else if(StorePanel.activeInHierarchy  && Input.GetKeyDown(KeyCode.Escape) && !purchasePopUp.activeInHierarchy)
		{
			StorePanel.SetActive (false);
			MissionPanel.SetActive(true);
		}
		
		else if(purchasePopUp.activeInHierarchy   && Input.GetKeyDown(KeyCode.Escape))
		{
			onPurchasePopUpCrossBtnClick();
		}
		
		else if(!SettingsPanel.activeInHierarchy && !QuitPanel.activeInHierarchy && !MissionPanel.activeInHierarchy && !StorePanel.activeInHierarchy && Input.GetKeyDown(KeyCode.Escape))
		{
			Time.timeScale = 0;
			audio.Pause();
			QuitPanel.SetActive(true);
			if( !PlayerPrefs.HasKey( "RemoveAds" ) )
				{
					AdsManager.Instance.showNativeAds("large");
					AdsManager.Instance.QuitAD();
				}
			for(int i=0; i<MainPanel.Length;i++)
			{
				MainPanel[i].SetActive(false);
			}
		}
		
		else if(!SettingsPanel.activeInHierarchy && !MissionPanel.activeInHierarchy && QuitPanel.activeInHierarchy && Input.GetKeyDown(KeyCode.Escape))
		{
			Time.timeScale = 1;
			QuitPanel.SetActive (false);
			if(PlayerPrefs.GetInt("musicstatus") == 1)
			{
				if(!audio.isPlaying)
				{
					GetComponent<AudioSource>().Play();
				}
			}
			if( !PlayerPrefs.HasKey( "RemoveAds" ) )
				{
					AdsManager.Instance.hideLargeNativeAd();
				}
			for(int i=0; i<MainPanel.Length;i++)
			{
				MainPanel[i].SetActive(true);
			}
		}
    }
	
	/// <summary>
	/// Returns from the store to the mission panel; it also calls the popup cross handler, which
	/// hides the popup and clears isWeaponBtnsLock so the weapon buttons respond next time.
	/// </summary>
	public void onBackFrmStorePanelClick()
	{
		StorePanel.SetActive(false);
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			// Every handler plays the click only when soundstatus is 1, at a volume scale of 2.
			audio.PlayOneShot(btnClickSound,2);
		}
		MissionPanel.SetActive(true);
		onPurchasePopUpCrossBtnClick();

	}
	
	
	
	public void onSettingsBtnClick()
	{
		// Opening settings hides the main widgets and, unless ads are removed, shows the large
		// native ad; onSettingsCrossBtnClick undoes each of these steps.
		SettingsPanel.SetActive (true);
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		if( !PlayerPrefs.HasKey( "RemoveAds" ) )
		{
			AdsManager.Instance.showNativeAds("large");
		}
		for(int i=0; i<MainPanel.Length;i++)
		{
			MainPanel[i].SetActive(false);
		}
	}
	
	public void onSettingsCrossBtnClick()
	{
		SettingsPanel.SetActive (false);
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		if( !PlayerPrefs.HasKey( "RemoveAds" ) )
			{
				AdsManager.Instance.hideLargeNativeAd();
			}
		for(int i=0; i<MainPanel.Length;i++)
		{
			MainPanel[i].SetActive(true);
		}
	}
	
	/// <summary>
	/// Play leaves the main menu for the mission panel.
	/// </summary>
	public void onPlayBtnClick()
	{
		MissionPanel.SetActive(true);
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}

		for(int i=0; i<MainPanel.Length;i++)
		{
			MainPanel[i].SetActive(false);
		}
		
		// isStartUpAd is static, so once set it stays true for the rest of the process.
		if(!isStartUpAd)
		{
			isStartUpAd=true;
		}
	}

	public void onMoreBtnClick()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		
	}
	
	public void onShareBtnClick()
	{
		SocialNetworks.ShareURL("Urban Commando Shooting","https://play.google.com/store/apps/details?id=com.example.urban.commando.shooting");
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		
	}
	
	public void onRemoveADSBtnClick()
	{
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}

	}
	
	public void onFbBtnClick()
	{
		Application.OpenURL("https://www.facebook.com/examplestudio");
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		
	}
	
	///SETTING
	public void onSoundONBtnClick()
	{
		// The ON button is visible while sound is on, so pressing it turns sound off; no click
		// plays because sound is now off.
		soundONbtn.SetActive(false);
		soundOFFbtn.SetActive(true);
		PlayerPrefs.SetInt("soundstatus",0);
	}
	public void onSoundOFFBtnClick()
	{
		soundONbtn.SetActive(true);
		soundOFFbtn.SetActive(false);
		PlayerPrefs.SetInt("soundstatus",1);
		// The click plays without checking soundstatus because sound has just been turned on.
		audio.PlayOneShot(btnClickSound,2);
	}
	
	public void onMusicONBtnClick()
	{
		// Pressing the ON button turns music off, stores 0 and stops the AudioSource at once.
		musicONbtn.SetActive(false);
		musicOFFbtn.SetActive(true);
		PlayerPrefs.SetInt("musicstatus",0);
		audio.Stop();
	}
	public void onMusicOFFBtnClick()
	{
		// Turning music on starts the track only if it is not already playing.
		musicONbtn.SetActive(true);
		musicOFFbtn.SetActive(false);
		PlayerPrefs.SetInt("musicstatus",1);
		if(!audio.isPlaying)
		{
			GetComponent<AudioSource>().Play();
		}
		
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
	}
	
	///QUIT PANEL
	public void onQuitYesBtnClick()
	{
		// Application.Quit is called before the click sound.
		Application.Quit();
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
	}
	
	public void onQuitNoBtnClick()
	{
		// Restores time, music and the main widgets the same way as the Escape branch in Update,
		// and also plays the click.
		Time.timeScale = 1;
		QuitPanel.SetActive (false);
		if(PlayerPrefs.GetInt("musicstatus") == 1)
		{
			if(!audio.isPlaying)
			{
				GetComponent<AudioSource>().Play();
			}
		}
		for(int i=0; i<MainPanel.Length;i++)
		{
			MainPanel[i].SetActive(true);
		}
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		if( !PlayerPrefs.HasKey( "RemoveAds" ) )
			{
				AdsManager.Instance.hideLargeNativeAd();
			}
	}
	
	///MISSION PANEL
	public void BackBtnFromMissionPanel()
	{
		

		
		// Leaving the mission panel hides every mission window, its objectives and the start
		// button, and enables the Animator on the first mission button again.
		MissionPanel.SetActive (false);
		
		if(PlayerPrefs.GetInt("soundstatus") == 1)
			{
				audio.PlayOneShot(btnClickSound,2);
			}
		for(int i=0; i<MainPanel.Length;i++)
		{
			MainPanel[i].SetActive(true);
		}
		for(int i=0;i<missionWindows.Length;i++)
		{
			missionWindows[i].SetActive(false);
			missionObjectives[i].SetActive(false);
		}
		startMissionBtn.SetActive(false);
		missionBtns[0].GetComponent<Animator>().enabled=true;
	}
	
	
	public void SelectMissionBtn()
	{
		// Guards against a second load from the same menu instance.
		if(!isSelectBtnPress)
		{
		// When GamePlayManager.isShop is set, the loading screen is not shown, but the load below
		// still starts.
		if(!GamePlayManager.isShop)
		{
			StorePanel.SetActive(false);
			loadingscreen.SetActive(true);
			loadingText.gameObject.SetActive(true);
			loadingWindowSlider.gameObject.SetActive(true);
		}
		// Scene index is CurrentLevel + 1, for example mission 3 loads scene 4.
		if(CurrentLevel==1)
		{
			// A CurrentLevel outside 1 to 8 matches no branch and leaves asyncLoadingOperation as
			// it was, yet isSelectBtnPress is still set below.
			asyncLoadingOperation = Application.LoadLevelAsync(2);
		}
		else if(CurrentLevel==2)
		{
			asyncLoadingOperation = Application.LoadLevelAsync(3);
		}
		else if(CurrentLevel==3)
		{
			asyncLoadingOperation = Application.LoadLevelAsync(4);
		}
		else if(CurrentLevel==4)
		{
			asyncLoadingOperation = Application.LoadLevelAsync(5);
		}
		else if(CurrentLevel==5)
		{
			asyncLoadingOperation = Application.LoadLevelAsync(6);
		}
		else if(CurrentLevel==6)
		{
			asyncLoadingOperation = Application.LoadLevelAsync(7);
		}
		else if(CurrentLevel==7)
		{
			asyncLoadingOperation = Application.LoadLevelAsync(8);
		}
		else if(CurrentLevel==8)
		{
			asyncLoadingOperation = Application.LoadLevelAsync(9);
		}
		if(PlayerPrefs.GetInt("soundstatus") == 1)
			{
				audio.PlayOneShot(btnClickSound,2);
			}
		// Set after the load has started, so later presses are ignored until Start runs again.
		isSelectBtnPress=true;
			if( !PlayerPrefs.HasKey( "RemoveAds" ) )
		{
			// Hides the banner and shows an interstitial as the mission load starts.
			AdsManager.Instance.hideBanner();
			AdsManager.Instance.ShowInterstitail();
		}
		if(!GamePlayManager.isShop)
		{
		// Shows the main widgets again unless GamePlayManager.isShop is set.
		for(int i=0; i<MainPanel.Length;i++)
		{
			MainPanel[i].SetActive(true);
		}
		}
	}

}
	
	/// <summary>
	/// Moves from the mission panel into the store, where SelectMissionBtn later starts the load.
	/// </summary>
	public void StartMissionBtn()
	{
		StorePanel.SetActive(true);
		MissionPanel.SetActive(false);
		
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
	}
	
	
	
	public void OnMission1BtnClick()
	{
		// Mission 1 always shows the start button; the other mission handlers show it only when
		// the mission's unlock key is 1.
		startMissionBtn.SetActive(true);
		CurrentLevel=1;
		// Shows the recommended weapon for this mission only and hides the ones for missions 1 to
		// 8 that differ from it.
		for(int i=1;i<=8;i++)
		{
			if(i==CurrentLevel)
			{
				recommendedWeapon[i].SetActive(true);
			}
			else
			{
				recommendedWeapon[i].SetActive(false);
			}
		}
		
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		// Shows the window and objectives at index CurrentLevel - 1 and hides all the others.
		for(int i=0;i<missionWindows.Length;i++)
		{
			if(i==0)
			{
				missionWindows[i].SetActive(true);
				missionObjectives[i].SetActive(true);
			}
			else
			{
				missionWindows[i].SetActive(false);
				missionObjectives[i].SetActive(false);
			}
		}
	}
	
	public void OnMission2BtnClick()
	{
		CurrentLevel=2;
		// Unlike mission 1, the start button depends on Mission2ActivationStatus; missions 3 to 6
		// follow the same pattern with their own keys.
		if(PlayerPrefs.GetInt("Mission2ActivationStatus")==1)
		{
			startMissionBtn.SetActive(true);
		}
		else
		{
			startMissionBtn.SetActive(false);
		}
		for(int i=1;i<=8;i++)
		{
			if(i==CurrentLevel)
			{
				recommendedWeapon[CurrentLevel].SetActive(true);
			}
			else
			{
				recommendedWeapon[i].SetActive(false);
			}
		}
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		for(int i=0;i<missionWindows.Length;i++)
		{
			if(i==1)
			{
				missionWindows[i].SetActive(true);
				missionObjectives[i].SetActive(true);
			}
			else
			{
				missionWindows[i].SetActive(false);
				missionObjectives[i].SetActive(false);
			}
		}
	}
	
	public void OnMission3BtnClick()
	{
		CurrentLevel=3;
		for(int i=1;i<=8;i++)
		{
			if(i==CurrentLevel)
			{
				recommendedWeapon[i].SetActive(true);
			}
			else
			{
				recommendedWeapon[i].SetActive(false);
			}
		}
		
		if(PlayerPrefs.GetInt("Mission3ActivationStatus")==1)
		{
			startMissionBtn.SetActive(true);
		}
		else
		{
			startMissionBtn.SetActive(false);
		}
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		for(int i=0;i<missionWindows.Length;i++)
		{
			if(i==2)
			{
				missionWindows[i].SetActive(true);
				missionObjectives[i].SetActive(true);
			}
			else
			{
				missionWindows[i].SetActive(false);
				missionObjectives[i].SetActive(false);
			}
		}
	}
	public void OnMission4BtnClick()
	{
		CurrentLevel=4;
		for(int i=1;i<=8;i++)
		{
			if(i==CurrentLevel)
			{
				recommendedWeapon[i].SetActive(true);
			}
			else
			{
				recommendedWeapon[i].SetActive(false);
			}
		}
		
		if(PlayerPrefs.GetInt("Mission4ActivationStatus")==1)
		{
			startMissionBtn.SetActive(true);
		}
		else
		{
			startMissionBtn.SetActive(false);
		}
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		for(int i=0;i<missionWindows.Length;i++)
		{
			if(i==3)
			{
				missionWindows[i].SetActive(true);
				missionObjectives[i].SetActive(true);
			}
			else
			{
				missionWindows[i].SetActive(false);
				missionObjectives[i].SetActive(false);
			}
		}
	}
	public void OnMission5BtnClick()
	{
		CurrentLevel=5;
		for(int i=1;i<=8;i++)
		{
			if(i==CurrentLevel)
			{
				recommendedWeapon[i].SetActive(true);
			}
			else
			{
				recommendedWeapon[i].SetActive(false);
			}
		}
		
		if(PlayerPrefs.GetInt("Mission5ActivationStatus")==1)
		{
			startMissionBtn.SetActive(true);
		}
		else
		{
			startMissionBtn.SetActive(false);
		}
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		for(int i=0;i<missionWindows.Length;i++)
		{
			if(i==4)
			{
				missionWindows[i].SetActive(true);
				missionObjectives[i].SetActive(true);
			}
			else
			{
				missionWindows[i].SetActive(false);
				missionObjectives[i].SetActive(false);
			}
		}
	}
	public void OnMission6BtnClick()
	{
		CurrentLevel=6;
		for(int i=1;i<=8;i++)
		{
			if(i==CurrentLevel)
			{
				recommendedWeapon[i].SetActive(true);
			}
			else
			{
				recommendedWeapon[i].SetActive(false);
			}
		}
		
		if(PlayerPrefs.GetInt("Mission6ActivationStatus")==1)
		{
			startMissionBtn.SetActive(true);
		}
		else
		{
			startMissionBtn.SetActive(false);
		}
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		for(int i=0;i<missionWindows.Length;i++)
		{
			if(i==5)
			{
				missionWindows[i].SetActive(true);
				missionObjectives[i].SetActive(true);
			}
			else
			{
				missionWindows[i].SetActive(false);
				missionObjectives[i].SetActive(false);
			}
		}
	}
	public void OnMission7BtnClick()
	{
		CurrentLevel=7;
		for(int i=1;i<=8;i++)
		{
			if(i==CurrentLevel)
			{
				recommendedWeapon[i].SetActive(true);
			}
			else
			{
				recommendedWeapon[i].SetActive(false);
			}
		}
		
		// Missions 7 and 8 read the keys mission7status and mission8status, and Start has no lock
		// handling for their buttons.
		if(PlayerPrefs.GetInt("mission7status")==1)
		{
			startMissionBtn.SetActive(true);
		}
		else
		{
			startMissionBtn.SetActive(false);
		}
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		for(int i=0;i<missionWindows.Length;i++)
		{
			if(i==6)
			{
				missionWindows[i].SetActive(true);
				missionObjectives[i].SetActive(true);
			}
			else
			{
				missionWindows[i].SetActive(false);
				missionObjectives[i].SetActive(false);
			}
		}
	}
	
	public void OnMission8BtnClick()
	{
		CurrentLevel=8;
		for(int i=1;i<=8;i++)
		{
			if(i==CurrentLevel)
			{
				recommendedWeapon[i].SetActive(true);
			}
			else
			{
				recommendedWeapon[i].SetActive(false);
			}
		}
		
		if(PlayerPrefs.GetInt("mission8status")==1)
		{
			startMissionBtn.SetActive(true);
		}
		else
		{
			startMissionBtn.SetActive(false);
		}
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		for(int i=0;i<missionWindows.Length;i++)
		{
			if(i==7)
			{
				missionWindows[i].SetActive(true);
				missionObjectives[i].SetActive(true);
			}
			else
			{
				missionWindows[i].SetActive(false);
				missionObjectives[i].SetActive(false);
			}
		}
	}
	
	///shop buttons
	public void onM1911btnClick()
	{
		// The M1911 is always owned, so it never opens the popup. It still honours
		// isWeaponBtnsLock, and weaponIndex 0 matches no branch of the buy handler.
		if(!isWeaponBtnsLock)
		{
		selectedWeapon =1;
		weaponIndex = 0;
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		for(int i=0;i<shopItems.Length;i++)
		{
			if(i==0)
			{
				shopItems[i].SetActive(true);
			}
			else
			{
				shopItems[i].SetActive(false);
			}
		}
		// The stat strings are fixed in each handler, not read from any data source.
		accuracyGunsText.text = "50%";
		magzineGunsText.text = "10";
		relaodGunsText.text = "10";
		selectBtn.SetActive(true);
		}
	}
	
	public void onAK47btnClick()
	{
		// While the popup is open, every weapon handler except onM1911btnClick is ignored.
		if(!isWeaponBtnsLock)
		{
			// Clears the message left by an earlier purchase attempt.
			purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text=string.Empty;
			weaponIndex = 1;
		// An owned AK47 is selected as code 2; a locked one hides the select button, locks the
		// weapon buttons and opens the popup with its price. In both cases the preview and stats
		// are shown, so a locked gun can be viewed but not chosen.
		if(PlayerPrefs.GetInt("AK47unlocked")==1)
		{
			selectBtn.SetActive(true);
			selectedWeapon =2;
		}
		else
		{
			isWeaponBtnsLock=true;
			selectBtn.SetActive(false);
			purchasePopUp.SetActive(true);
			// This price is only shown on screen; onPurchasePopUpBuyBtnClick checks its own
			// constant, so a price change must be made in both places.
			purchasePopUp.transform.FindChild("CoinsText").GetComponent<Text>().text = "4000";
		}
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		for(int i=0;i<shopItems.Length;i++)
		{
			if(i==1)
			{
				shopItems[i].SetActive(true);
			}
			else
			{
				shopItems[i].SetActive(false);
			}
		}
		accuracyGunsText.text = "60%";
		magzineGunsText.text = "4";
		relaodGunsText.text = "15";
		}
	}
	public void onMP5btnClick()
	{
		if(!isWeaponBtnsLock)
		{
			purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text=string.Empty;
			// MP5 uses purchase code 4, price 6000 and weapon code 4.
			weaponIndex = 4;
		if(PlayerPrefs.GetInt("MP5unlocked")==1)
		{
			selectBtn.SetActive(true);
			selectedWeapon = 4;
		}
		else
		{
			isWeaponBtnsLock=true;
			selectBtn.SetActive(false);
			purchasePopUp.SetActive(true);
			purchasePopUp.transform.FindChild("CoinsText").GetComponent<Text>().text = "6000";
		}
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		for(int i=0;i<shopItems.Length;i++)
		{
			if(i==3)
			{
				shopItems[i].SetActive(true);
			}
			else
			{
				shopItems[i].SetActive(false);
			}
		}
		accuracyGunsText.text = "80%";
		magzineGunsText.text = "5";
		relaodGunsText.text = "10";
		}
	}
	public void onShotGunbtnClick()
	{
		if(!isWeaponBtnsLock)
		{
			purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text=string.Empty;
			// Shotgun uses purchase code 5, price 10000 and weapon code 5.
			weaponIndex = 5;
		if(PlayerPrefs.GetInt("ShotGununlocked")==1)
		{
			selectBtn.SetActive(true);
			selectedWeapon = 5;
		}
		else
		{
			isWeaponBtnsLock=true;
			selectBtn.SetActive(false);
			purchasePopUp.SetActive(true);
			purchasePopUp.transform.FindChild("CoinsText").GetComponent<Text>().text = "10000";
		}
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		for(int i=0;i<shopItems.Length;i++)
		{
			if(i==4)
			{
				shopItems[i].SetActive(true);
			}
			else
			{
				shopItems[i].SetActive(false);
			}
		}
		accuracyGunsText.text = "90%";
		magzineGunsText.text = "4";
		relaodGunsText.text = "6";
		}
	}
	
	public void onSinpperGunbtnClick()
	{
		if(!isWeaponBtnsLock)
		{
			purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text=string.Empty;
			// The sniper gun uses purchase code 3, price 7000 and weapon code 6.
			weaponIndex = 3;
		if(PlayerPrefs.GetInt("SnipperGununlocked")==1)
		{
			selectBtn.SetActive(true);
			selectedWeapon = 6;
		}
		else
		{
			isWeaponBtnsLock=true;
			selectBtn.SetActive(false);
			purchasePopUp.SetActive(true);
			purchasePopUp.transform.FindChild("CoinsText").GetComponent<Text>().text = "7000";
		}
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		for(int i=0;i<shopItems.Length;i++)
		{
			if(i==5)
			{
				shopItems[i].SetActive(true);
			}
			else
			{
				shopItems[i].SetActive(false);
			}
		}
		accuracyGunsText.text = "100%";
		magzineGunsText.text = "3";
		relaodGunsText.text = "10";
		}
	}
	
	
	public void onM4btnClick()
	{
		if(!isWeaponBtnsLock)
		{
			// M4 uses purchase code 2, price 5000 and weapon code 3; it sets the lock after
			// opening the popup, which has the same effect as in the other handlers.
			weaponIndex = 2;
			purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text=string.Empty;
		if(PlayerPrefs.GetInt("M4unlocked")==1)
		{
			selectBtn.SetActive(true);
			selectedWeapon = 3;
		}
		else
		{
			selectBtn.SetActive(false);
			purchasePopUp.SetActive(true);
			purchasePopUp.transform.FindChild("CoinsText").GetComponent<Text>().text = "5000";
			isWeaponBtnsLock=true;
		}
		if(PlayerPrefs.GetInt("soundstatus") == 1)
		{
			audio.PlayOneShot(btnClickSound,2);
		}
		
		for(int i=0;i<shopItems.Length;i++)
		{
			if(i==2)
			{
				shopItems[i].SetActive(true);
			}
			else
			{
				shopItems[i].SetActive(false);
			}
		}
		
		accuracyGunsText.text = "70%";
		magzineGunsText.text = "5";
		relaodGunsText.text = "10";
		}
	}
	
	/// <summary>
	/// The only handler that clears isWeaponBtnsLock; onBackFrmStorePanelClick and the Escape key
	/// both reach it.
	/// </summary>
	public void onPurchasePopUpCrossBtnClick()
	{
		purchasePopUp.SetActive(false);
		purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text=string.Empty;
		isWeaponBtnsLock=false;
	}
	
	/// <summary>
	/// Chooses the weapon by weaponIndex. A weapon not yet bought with enough coins gets its unlock
	/// key written, its lock icon hidden, the select button shown, selectedWeapon set and the price
	/// taken off. For example, 4500 coins buying the AK47 leaves 500, while 3999 shows NOT ENOUGH
	/// COINS and changes nothing. The popup stays open and isWeaponBtnsLock stays true after a
	/// purchase.
	/// </summary>
	public void onPurchasePopUpBuyBtnClick()
	{
		//Purchase 1
		if(weaponIndex == 1)
		{
			// A weapon whose unlock key already exists shows ALREADY EQUIPPED and costs nothing.
			if( PlayerPrefs.HasKey( "AK47unlocked" ) == false )
			{
				if( PlayerPrefs.GetInt( "totalCoins" ) >= 4000 )
				{
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text = "SUCCESSFULL";
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().color=Color.green;
					weaponBtns[0].transform.FindChild("AK47Lock").gameObject.SetActive(false);
					PlayerPrefs.SetInt("AK47unlocked",1);
					selectBtn.SetActive(true);
					selectedWeapon =2;
					// totalCoins is read again when it is written back; the check above keeps the
					// result from going below zero.
					PlayerPrefs.SetInt( "totalCoins", PlayerPrefs.GetInt( "totalCoins" ) - 4000);
				}
				else
				{
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text = "NOT ENOUGH COINS";
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().color=Color.red;
				}
			}
			else
			{
                purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text = "ALREADY EQUIPPED";
                purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().color=Color.white;
			}
		}
		//Purchase 2
		else if(weaponIndex == 2)
		{
			if( PlayerPrefs.HasKey( "M4unlocked" ) == false )
			{
				if( PlayerPrefs.GetInt( "totalCoins" ) >= 5000 )
				{
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text = "SUCCESSFULL";
					weaponBtns[1].transform.FindChild("M4Lock").gameObject.SetActive(false);
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().color=Color.green;
					PlayerPrefs.SetInt("M4unlocked",1);
					selectBtn.SetActive(true);
					selectedWeapon = 3;
					PlayerPrefs.SetInt( "totalCoins", PlayerPrefs.GetInt( "totalCoins" ) - 5000);
				}
				else
				{
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text = "NOT ENOUGH COINS";
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().color=Color.red;
				}
			}
			else
			{
                purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text = "ALREADY EQUIPPED";
                purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().color=Color.white;
			}
		}
		
		//Purchase 3
		else if(weaponIndex == 3)
		{
			if( PlayerPrefs.HasKey( "SnipperGununlocked" ) == false )
			{
				if( PlayerPrefs.GetInt( "totalCoins" ) >= 7000 )
				{
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text = "SUCCESSFULL";
					weaponBtns[4].transform.FindChild("SnipperGunLock").gameObject.SetActive(false);
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().color=Color.green;
					PlayerPrefs.SetInt("SnipperGununlocked",1);
					selectBtn.SetActive(true);
					selectedWeapon = 6;
					PlayerPrefs.SetInt( "totalCoins", PlayerPrefs.GetInt( "totalCoins" ) - 7000);
				}
				else
				{
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text = "NOT ENOUGH COINS";
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().color=Color.red;
				}
			}
			else
			{
                purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text = "ALREADY EQUIPPED";
                purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().color=Color.white;
			}
		}
		//Purchase 4
		else if(weaponIndex == 4)
		{
			if( PlayerPrefs.HasKey( "MP5unlocked" ) == false )
			{
				if( PlayerPrefs.GetInt( "totalCoins" ) >= 6000 )
				{
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text = "SUCCESSFULL";
					weaponBtns[2].transform.FindChild("MP5Lock").gameObject.SetActive(false);
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().color=Color.green;
					PlayerPrefs.SetInt("MP5unlocked",1);
					selectBtn.SetActive(true);
					selectedWeapon = 4;
					PlayerPrefs.SetInt( "totalCoins", PlayerPrefs.GetInt( "totalCoins" ) - 6000);
				}
				else
				{
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text = "NOT ENOUGH COINS";
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().color=Color.red;
				}
			}
			else
			{
                purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text = "ALREADY EQUIPPED";
                purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().color=Color.white;
			}
		}
		//Purchase 5
		else if(weaponIndex == 5)
		{
			if( PlayerPrefs.HasKey( "ShotGununlocked" ) == false )
			{
				if( PlayerPrefs.GetInt( "totalCoins" ) >= 10000 )
				{
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text = "SUCCESSFULL";
					weaponBtns[3].transform.FindChild("ShotGunLock").gameObject.SetActive(false);
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().color=Color.green;
					PlayerPrefs.SetInt("ShotGununlocked",1);
					selectBtn.SetActive(true);
					selectedWeapon = 5;
					PlayerPrefs.SetInt( "totalCoins", PlayerPrefs.GetInt( "totalCoins" ) - 10000);
				}
				else
				{
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text = "NOT ENOUGH COINS";
					purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().color=Color.red;
				}
			}
			else
			{
                purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text = "ALREADY EQUIPPED";
                purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().color=Color.white;
			}
		}
	}
	
	public void onCashBtnClick()
	{
	}
}
