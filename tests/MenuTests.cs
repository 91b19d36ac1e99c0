/*
 * Checks MenuController the way a player would use it: each test starts a fresh MenuScene, sends
 * it commands, and then reads the shown objects, saved prefs, static fields and printed lines.
 * Prefs live in a file, so a second Started() in the same test sees what the first one saved.
 * SceneTest resets that file and the static flags before each test.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>
	/// A new scene clears the object list, runs the controller's Start and then runs one frame.
	/// </summary>
	static MenuScene Started()
	{
		MenuScene scene = new MenuScene();
		scene.Start();
		return scene;
	}

	/// <summary>
	/// Reads only the child's own flag, so a child of a hidden parent still counts as shown.
	/// </summary>
	static bool Shown(GameObject parent, string child)
	{
		return parent.transform.FindChild(child).gameObject.activeSelf;
	}

	/// <summary>
	/// Returns the indices of the shown objects; for example, if only Mission3Window is shown among
	/// the windows, the result is [2].
	/// </summary>
	static int[] ShownAt(GameObject[] objects)
	{
		return Enumerable.Range(0, objects.Length).Where(i => objects[i].activeSelf).ToArray();
	}

	static string Message(MenuController menu)
	{
		return menu.purchasePopUp.transform.FindChild("PurchasingTextMessage").GetComponent<Text>().text;
	}

	[Fact]
	public void StartUpShowsSavedUnlocksTurnsSoundAndMusicOnAndAsksForABanner()
	{
		// Prefs are saved before Start, so Start reads them. Unlocked mission 3 takes sprite index
		// 1 because the sprites begin at mission 2, while mission 2 keeps its lock.
		PlayerPrefs.SetInt("Mission3ActivationStatus", 1);
		MenuController menu = Started().menu;

		Assert.False(Shown(menu.missionBtns[2], "LockBtnM3"));
		Assert.Same(menu.missionBtnsUnlockedSprites[1], menu.missionBtns[2].GetComponent<Image>().sprite);
		Assert.True(Shown(menu.missionBtns[1], "LockBtnM2"));
		Assert.Equal(1, PlayerPrefs.GetInt("soundstatus"));
		Assert.Equal(1, PlayerPrefs.GetInt("musicstatus"));
		Assert.True(menu.soundONbtn.activeSelf && menu.musicONbtn.activeSelf);
		Assert.True(menu.audio.isPlaying);
		Assert.Contains("ad: banner shown", Output);
	}

	[Fact]
	public void StartUpKeepsSavedSettingsShowsNoAdsWithRemoveAdsAndOpensTheStoreWhenAsked()
	{
		// With the first-install key present, the unset sound and music keys read as 0, so both
		// start off. The test expects no ad line when RemoveAds is stored as 0.
		PlayerPrefs.SetInt("frsttymgameisntallation", 1);
		PlayerPrefs.SetInt("RemoveAds", 0);
		GamePlayManager.isShop = true;
		MenuController menu = Started().menu;

		Assert.True(menu.soundOFFbtn.activeSelf && menu.musicOFFbtn.activeSelf);
		Assert.False(menu.audio.isPlaying);
		Assert.DoesNotContain("ad:", Output);
		Assert.True(menu.StorePanel.activeSelf);
	}

	[Fact]
	public void EachFrameShowsCoinsBoughtWeaponsAndRemovedAds()
	{
		MenuScene scene = Started();
		MenuController menu = scene.menu;
		Assert.True(Shown(menu.weaponBtns[0], "AK47Lock"));

		// Prefs changed after Start show up after one more frame, so Update reads the coins,
		// unlocks and RemoveAds on each frame.
		PlayerPrefs.SetInt("totalCoins", 1234);
		PlayerPrefs.SetInt("AK47unlocked", 1);
		PlayerPrefs.SetInt("RemoveAds", 1);
		scene.Command("");

		Assert.Equal("1234", menu.coinsBarText.GetComponent<Text>().text);
		Assert.False(Shown(menu.weaponBtns[0], "AK47Lock"));
		Assert.True(Shown(menu.weaponBtns[1], "M4Lock"));
		Assert.False(menu.MainPanel[3].GetComponent<Button>().interactable);
	}

	[Fact]
	public void SoundAndMusicTurnOffAndOnAndAreSaved()
	{
		MenuScene scene = Started();
		MenuController menu = scene.menu;

		// While sound is off, none of these three clicks is heard. The count of 2 further down
		// comes from the two clicks that turn sound and music back on.
		scene.Command("onSoundONBtnClick");
		scene.Command("onMusicONBtnClick");
		scene.Command("onMoreBtnClick");
		Assert.Equal(0, PlayerPrefs.GetInt("soundstatus"));
		Assert.Equal(0, PlayerPrefs.GetInt("musicstatus"));
		Assert.True(menu.soundOFFbtn.activeSelf && menu.musicOFFbtn.activeSelf);
		Assert.False(menu.soundONbtn.activeSelf || menu.musicONbtn.activeSelf);
		Assert.False(menu.audio.isPlaying);
		Assert.DoesNotContain("sound: ", Output);

		scene.Command("onSoundOFFBtnClick");
		scene.Command("onMusicOFFBtnClick");
		Assert.Equal(1, PlayerPrefs.GetInt("soundstatus"));
		Assert.Equal(1, PlayerPrefs.GetInt("musicstatus"));
		Assert.True(menu.soundONbtn.activeSelf && menu.musicONbtn.activeSelf);
		Assert.True(menu.audio.isPlaying);
		Assert.Equal(2, Regex.Matches(Output, "sound: ButtonClick").Count);
	}

	[Fact]
	public void LockedWeaponOpensThePopupWithItsPriceAndBlocksTheOtherWeaponsUntilClosed()
	{
		MenuScene scene = Started();
		MenuController menu = scene.menu;
		// StartMissionBtn opens the store. With no coins, locked AK47 opens the popup at price
		// 4000 and hides the select button.
		scene.Command("StartMissionBtn");
		scene.Command("onAK47btnClick");
		Assert.True(menu.purchasePopUp.activeInHierarchy);
		Assert.Equal("4000", menu.purchasePopUp.transform.FindChild("CoinsText").GetComponent<Text>().text);
		Assert.False(menu.selectBtn.activeSelf);

		// While the popup is open, other weapon clicks change nothing: AK47 stays shown, and its
		// accuracy stays at 60%.
		scene.Command("onM1911btnClick");
		scene.Command("onM4btnClick");
		Assert.Equal("60%", menu.accuracyGunsText.text);
		Assert.True(menu.shopItems[1].activeSelf);

		// After the popup closes, M1911 is unlocked with no purchase. It shows its stats and
		// Select and becomes weapon 1.
		scene.Command("onPurchasePopUpCrossBtnClick");
		scene.Command("onM1911btnClick");
		Assert.False(menu.purchasePopUp.activeSelf);
		Assert.Equal(new[] { "50%", "10", "10" }, new[] { menu.accuracyGunsText.text, menu.magzineGunsText.text, menu.relaodGunsText.text });
		Assert.True(menu.shopItems[0].activeSelf && !menu.shopItems[1].activeSelf);
		Assert.True(menu.selectBtn.activeSelf);
		Assert.Equal(1, MenuController.selectedWeapon);
	}

	[Fact]
	public void PurchaseTakesThePriceOnceAndOnlyWithEnoughCoins()
	{
		// With 3999 coins, one short of 4000, the purchase is refused, and neither the coins nor
		// the unlock key are saved.
		PlayerPrefs.SetInt("totalCoins", 3999);
		MenuScene scene = Started();
		MenuController menu = scene.menu;
		scene.Command("StartMissionBtn");
		scene.Command("onAK47btnClick");
		scene.Command("onPurchasePopUpBuyBtnClick");
		Assert.Equal("NOT ENOUGH COINS", Message(menu));
		Assert.Equal(3999, PlayerPrefs.GetInt("totalCoins"));
		Assert.False(PlayerPrefs.HasKey("AK47unlocked"));

		// 4500 − 4000 leaves 500. A second buy is refused with no charge, and Back goes from the
		// store to the missions.
		PlayerPrefs.SetInt("totalCoins", 4500);
		scene.Command("onPurchasePopUpBuyBtnClick");
		Assert.Equal("SUCCESSFULL", Message(menu));
		Assert.Equal("500", menu.coinsBarText.GetComponent<Text>().text);
		Assert.Equal(1, PlayerPrefs.GetInt("AK47unlocked"));
		Assert.Equal(2, MenuController.selectedWeapon);
		Assert.True(menu.selectBtn.activeSelf);

		scene.Command("onPurchasePopUpBuyBtnClick");
		Assert.Equal("ALREADY EQUIPPED", Message(menu));
		Assert.Equal(500, PlayerPrefs.GetInt("totalCoins"));

		scene.Command("onBackFrmStorePanelClick");
		Assert.False(menu.purchasePopUp.activeSelf || menu.StorePanel.activeSelf);
		Assert.True(menu.MissionPanel.activeSelf);

		// The restarted scene reads the saved unlock from the file, so AK47 opens no popup.
		scene = Started();
		scene.Command("StartMissionBtn");
		scene.Command("onAK47btnClick");
		Assert.False(scene.menu.purchasePopUp.activeSelf);
		Assert.Equal(2, MenuController.selectedWeapon);
	}

	[Fact]
	public void LinksOpenTheirUrlsAndShareTheStoreLink()
	{
		// Sound is on from the first start, so each of the four link clicks plays one ButtonClick.
		MenuScene scene = Started();
		scene.Command("onMoreBtnClick");
		scene.Command("onFbBtnClick");
		scene.Command("onShareBtnClick");
		scene.Command("onRemoveADSBtnClick");

		Assert.Contains("open URL: https://play.google.com/store/apps/dev?id=", Output);
		Assert.Contains("open URL: https://www.facebook.com/examplestudio", Output);
		Assert.Matches("share: .* https://play.google.com/store/apps/details\\?id=", Output);
		Assert.Equal(4, Regex.Matches(Output, "sound: ButtonClick").Count);
	}

	[Fact]
	public void PlayOpensTheMissionsAndBackReturnsWithTheMissionWindowsCleared()
	{
		MenuScene scene = Started();
		MenuController menu = scene.menu;
		scene.Command("onPlayBtnClick");
		Assert.True(menu.MissionPanel.activeSelf);
		Assert.Empty(ShownAt(menu.MainPanel));

		// Back must also hide the opened window, its objectives and the start button, not just the
		// panel.
		scene.Command("OnMission1BtnClick");
		scene.Command("BackBtnFromMissionPanel");
		Assert.False(menu.MissionPanel.activeSelf);
		Assert.Equal(4, ShownAt(menu.MainPanel).Length);
		Assert.Empty(ShownAt(menu.missionWindows.Concat(menu.missionObjectives).ToArray()));
		Assert.False(menu.startMissionBtn.activeSelf);
	}

	[Fact]
	public void SettingsOpenWithTheLargeNativeAdAndTheCrossClosesThem()
	{
		MenuScene scene = Started();
		MenuController menu = scene.menu;
		scene.Command("onSettingsBtnClick");
		Assert.True(menu.SettingsPanel.activeSelf);
		Assert.Empty(ShownAt(menu.MainPanel));
		Assert.Contains("ad: large native ad shown", Output);

		scene.Command("onSettingsCrossBtnClick");
		Assert.False(menu.SettingsPanel.activeSelf);
		Assert.Equal(4, ShownAt(menu.MainPanel).Length);
		Assert.Contains("ad: large native ad hidden", Output);
	}

	[Fact]
	public void MissionButtonShowsItsWindowAndWeaponAndTheStartButtonOnlyWhenUnlocked()
	{
		// Mission 3 is locked, so its window (index 2) and weapon (index 3) show with no start
		// button. Unlocked mission 2 gets one, and so does mission 1 with no key.
		PlayerPrefs.SetInt("Mission2ActivationStatus", 1);
		MenuScene scene = Started();
		MenuController menu = scene.menu;
		scene.Command("onPlayBtnClick");

		scene.Command("OnMission3BtnClick");
		Assert.Equal(new[] { 2 }, ShownAt(menu.missionWindows));
		Assert.Equal(new[] { 2 }, ShownAt(menu.missionObjectives));
		Assert.Equal(new[] { 3 }, ShownAt(menu.recommendedWeapon));
		Assert.False(menu.startMissionBtn.activeSelf);

		scene.Command("OnMission2BtnClick");
		Assert.Equal(new[] { 1 }, ShownAt(menu.missionWindows));
		Assert.Equal(new[] { 2 }, ShownAt(menu.recommendedWeapon));
		Assert.True(menu.startMissionBtn.activeSelf);

		scene.Command("OnMission8BtnClick");
		Assert.False(menu.startMissionBtn.activeSelf);
		scene.Command("OnMission1BtnClick");
		Assert.True(menu.startMissionBtn.activeSelf);
		Assert.Equal(1, MenuController.CurrentLevel);
	}

	[Fact]
	public void SelectShowsTheLoadingScreenAndAsksForTheNextSceneOnce()
	{
		// The requested scene is the mission number plus one: mission 3 asks for scene 4 and
		// mission 7 for scene 8.
		PlayerPrefs.SetInt("Mission3ActivationStatus", 1);
		MenuScene scene = Started();
		MenuController menu = scene.menu;
		scene.Command("onPlayBtnClick");
		scene.Command("OnMission3BtnClick");
		scene.Command("StartMissionBtn");
		Assert.True(menu.StorePanel.activeSelf);
		scene.Command("SelectMissionBtn");

		Assert.False(menu.StorePanel.activeSelf);
		Assert.True(menu.loadingscreen.activeSelf && menu.loadingText.gameObject.activeSelf && menu.loadingWindowSlider.gameObject.activeSelf);
		Assert.Contains("load scene 4", Output);
		Assert.Contains("ad: banner hidden", Output);
		// The slider follows the load's progress, which grows with game time, so one more frame
		// raises it and changes the text.
		float progress = menu.loadingWindowSlider.value;
		string text = menu.loadingText.text;
		scene.Command("");
		Assert.True(menu.loadingWindowSlider.value > progress);
		Assert.NotEqual(text, menu.loadingText.text);

		// Selecting again in the same scene asks for no second load, so three selects give two
		// loads and two interstitials.
		scene.Command("SelectMissionBtn");
		scene = Started();
		scene.Command("OnMission7BtnClick");
		scene.Command("SelectMissionBtn");
		Assert.Contains("load scene 8", Output);
		Assert.Equal(2, Regex.Matches(Output, "load scene").Count);
		Assert.Equal(2, Regex.Matches(Output, "ad: interstitial shown").Count);
	}

	[Fact]
	public void BackFromAMissionWithNextMissionOpensTheNextMissionsWindow()
	{
		PlayerPrefs.SetInt("Mission3ActivationStatus", 1);
		// Coming back with isNextMission set moves level 2 to 3 and opens mission 3's window at
		// index 2.
		MenuController.CurrentLevel = 2;
		GamePlayManager.isNextMission = true;
		MenuController menu = Started().menu;

		Assert.Equal(3, MenuController.CurrentLevel);
		Assert.True(menu.MissionPanel.activeSelf);
		Assert.Equal(new[] { 2 }, ShownAt(menu.missionWindows));
		Assert.True(menu.startMissionBtn.activeSelf);
		Assert.Contains("ad: banner shown", Output);
	}

	[Fact]
	public void EscapeDoesOneThingAFrame()
	{
		MenuScene scene = Started();
		MenuController menu = scene.menu;
		scene.Command("Escape");
		Assert.True(menu.QuitPanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.False(menu.audio.isPlaying);
		Assert.Empty(ShownAt(menu.MainPanel));
		scene.Command("Escape");
		Assert.False(menu.QuitPanel.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.True(menu.audio.isPlaying);
		Assert.Equal(4, ShownAt(menu.MainPanel).Length);

		scene.Command("onSettingsBtnClick");
		scene.Command("Escape");
		Assert.False(menu.SettingsPanel.activeSelf || menu.QuitPanel.activeSelf);
		scene.Command("onPlayBtnClick");
		scene.Command("Escape");
		Assert.False(menu.MissionPanel.activeSelf || menu.QuitPanel.activeSelf);
		Assert.Equal(4, ShownAt(menu.MainPanel).Length);

		scene.Command("StartMissionBtn");
		scene.Command("onAK47btnClick");
		scene.Command("Escape");
		Assert.False(menu.purchasePopUp.activeSelf);
		Assert.True(menu.StorePanel.activeSelf);
		scene.Command("Escape");
		Assert.False(menu.StorePanel.activeSelf);
		Assert.True(menu.MissionPanel.activeSelf);
	}

	[Fact]
	public void QuitYesQuitsAndNoResumesTheMenu()
	{
		MenuScene scene = Started();
		MenuController menu = scene.menu;
		scene.Command("Escape");
		// Yes only prints the quit line; No afterwards still closes the panel and restores time
		// and music.
		scene.Command("onQuitYesBtnClick");
		Assert.Contains("application quit", Output);

		scene.Command("onQuitNoBtnClick");
		Assert.False(menu.QuitPanel.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.True(menu.audio.isPlaying);
		Assert.Equal(4, ShownAt(menu.MainPanel).Length);
	}
}
