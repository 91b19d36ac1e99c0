// The start: plays the engine's part for the game's scripts. It builds a scene's objects, calls Start
// and Update, presses keys, calls a button's handler by name and, for the bullet, the physics'
// OnCollisionEnter. Menu: typed commands, one a line. Bullet: bullet DIST [TAG].
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Bullet mode needs a distance: "bullet 30 Wall" puts the bullet at x=30 and a Wall object at
// x=15. "bullet" alone falls through to the menu.
if (args.Length > 1 && args[0] == "bullet")
{
	new BulletScene(float.Parse(args[1], CultureInfo.InvariantCulture), args.Length > 2 ? args[2] : null).Run();
	return;
}
// Each trimmed input line is one command and one frame. A blank line only advances a frame and
// reprints the screen, and end of input ends the program.
MenuScene scene = new MenuScene();
scene.Start();
string line;
while ((line = Console.ReadLine()) != null)
	scene.Command(line.Trim());

public static class Host
{
	public const float step = 0.02f;

	/// <summary>One frame: game time moves on, Update runs, the key pressed in it is let go.</summary>
	public static void Frame(GameObject host)
	{
		// Time moves before Update runs, so Update sees the new time. With timeScale 0, deltaTime
		// is 0 and time stands still while Update keeps running.
		Time.deltaTime = step * Time.timeScale;
		Time.time += Time.deltaTime;
		try
		{
			host.SendMessage("Update");
		}
		finally
		{
			// The key is cleared even when Update throws, so one Escape is seen by exactly one
			// frame and never carries into the next command.
			Input.pressed = KeyCode.None;
		}
	}

	/// <summary>As Unity logs an exception in a script and goes on.</summary>
	public static void Log(Action action)
	{
		try
		{
			action();
		}
		catch (Exception e) when (!(e is MissingMethodException))
		{
			// Takes the first stack frame outside the System namespaces, so the line points at
			// game or host code rather than at a reflection frame.
			string where = e.StackTrace.Split('\n').First(frame => !frame.Contains(" System.")).Trim();
			// Type names end in "Exception", so each logged line contains "Exception: ", which
			// SceneTest.Dispose counts as a failure.
			Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + where);
		}
	}
}

/// <summary>The menu scene: the objects that MenuController's fields point at; art is blank.</summary>
public class MenuScene
{
	public readonly GameObject menuObject;
	public readonly MenuController menu;
	readonly Transform canvas;

	public MenuScene()
	{
		// Clearing the list keeps FindGameObjectWithTag from returning an object of an earlier
		// scene built in the same process.
		GameObject.sceneObjects.Clear();
		menuObject = new GameObject("Menu");
		menuObject.AddComponent<AudioSource>();
		menu = menuObject.AddComponent<MenuController>();
		canvas = new GameObject("Canvas").transform;
		menu.btnClickSound = new AudioClip { name = "ButtonClick" };
		menu.coinsBarText = Add("CoinsBar", canvas);
		menu.coinsBarText.AddComponent<Text>();
		// Index 3, RemoveAdsBtn, is the only main button with a Button, so only it can print
		// "(disabled)".
		menu.MainPanel = new[] { "PlayBtn", "SettingsBtn", "MoreBtn", "RemoveAdsBtn" }.Select(name => Add(name, canvas)).ToArray();
		menu.MainPanel[3].AddComponent<Button>();

		menu.SettingsPanel = Hidden("SettingsPanel", canvas);
		menu.soundONbtn = Add("SoundOnBtn", menu.SettingsPanel.transform);
		menu.soundOFFbtn = Add("SoundOffBtn", menu.SettingsPanel.transform);
		menu.musicONbtn = Add("MusicOnBtn", menu.SettingsPanel.transform);
		menu.musicOFFbtn = Add("MusicOffBtn", menu.SettingsPanel.transform);
		menu.QuitPanel = Hidden("QuitPanel", canvas);

		menu.MissionPanel = Hidden("MissionPanel", canvas);
		Transform missions = menu.MissionPanel.transform;
		menu.missionBtns = Enumerable.Range(1, 8).Select(n => Add("Mission" + n + "Btn", missions)).ToArray();
		foreach (GameObject button in menu.missionBtns)
			button.AddComponent<Image>();
		// Only missions 2 to 6 get a lock child, for example LockBtnM3 under missionBtns[2].
		for (int n = 2; n <= 6; n++)
			Add("LockBtnM" + n, menu.missionBtns[n - 1].transform);
		menu.missionBtns[0].AddComponent<Animator>();
		menu.missionWindows = Enumerable.Range(1, 8).Select(n => Hidden("Mission" + n + "Window", missions)).ToArray();
		menu.missionObjectives = Enumerable.Range(1, 8).Select(n => Hidden("Mission" + n + "Objectives", missions)).ToArray();
		// There are nine entries against eight windows: mission n shows entry n, so mission 3
		// shows RecommendedWeapon3.
		menu.recommendedWeapon = Enumerable.Range(0, 9).Select(n => Hidden("RecommendedWeapon" + n, missions)).ToArray();
		// Sprites cover missions 2 to 6 only, so mission n's sprite sits at index n−2.
		menu.missionBtnsUnlockedSprites = Enumerable.Range(2, 5).Select(n => new Sprite { name = "Mission" + n + "Unlocked" }).ToArray();
		menu.startMissionBtn = Hidden("StartMissionBtn", missions);

		menu.StorePanel = Hidden("StorePanel", canvas);
		Transform store = menu.StorePanel.transform;
		// Items start at M1911 but buttons start at AK47, so shopItems[k+1] and weaponBtns[k] name
		// the same weapon. M1911 has no button and no lock.
		menu.shopItems = new[] { "M1911", "AK47", "M4", "MP5", "ShotGun", "SnipperGun" }.Select(name => Hidden(name + "Item", store)).ToArray();
		menu.weaponBtns = new[] { "AK47", "M4", "MP5", "ShotGun", "SnipperGun" }.Select(name => Add(name + "Btn", store)).ToArray();
		foreach (GameObject button in menu.weaponBtns)
			Add(button.name.Replace("Btn", "Lock"), button.transform);
		menu.selectBtn = Hidden("SelectBtn", store);
		menu.relaodGunsText = Add("Reload", store).AddComponent<Text>();
		menu.magzineGunsText = Add("Magazine", store).AddComponent<Text>();
		menu.accuracyGunsText = Add("Accuracy", store).AddComponent<Text>();
		menu.purchasePopUp = Hidden("PurchasePopUp", store);
		Add("PurchasingTextMessage", menu.purchasePopUp.transform).AddComponent<Text>();
		Add("CoinsText", menu.purchasePopUp.transform).AddComponent<Text>();

		menu.loadingscreen = Hidden("LoadingScreen", canvas);
		menu.loadingText = Hidden("LoadingText", menu.loadingscreen.transform).AddComponent<Text>();
		menu.loadingWindowSlider = Hidden("LoadingSlider", menu.loadingscreen.transform).AddComponent<Slider>();
	}

	static GameObject Add(string name, Transform parent)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		return gameObject;
	}

	/// <summary>
	/// Hiding clears only this object's flag, but Describe never descends into a hidden object, so
	/// its whole subtree goes unprinted.
	/// </summary>
	static GameObject Hidden(string name, Transform parent)
	{
		GameObject gameObject = Add(name, parent);
		gameObject.SetActive(false);
		return gameObject;
	}

	public void Start()
	{
		// Running Start through Log means an exception in it is printed and the menu still comes
		// up. Command("") then prints the first screen.
		Host.Log(() => menuObject.SendMessage("Start"));
		Command("");
	}

	/// <summary>A button's handler by name, Escape, or nothing; then one frame, and the screen.</summary>
	public void Command(string command)
	{
		try
		{
			// Escape sets a key for the coming frame's Update. Any other non-empty text is sent as
			// a method name, for example "onPlayBtnClick".
			if (command == "Escape")
				Input.pressed = KeyCode.Escape;
			else if (command != "")
				Host.Log(() => menuObject.SendMessage(command));
		}
		catch (MissingMethodException)
		{
			// Log's filter lets MissingMethodException through to this point, and the frame below
			// still runs.
			Console.WriteLine("unknown command: " + command);
		}
		// The frame runs after the command, so the screen shows both the handler's change and
		// Update's reaction to it.
		Host.Log(() => Host.Frame(menuObject));
		for (int i = 0; i < canvas.childCount; i++)
		{
			if (canvas.GetChild(i).gameObject.activeSelf)
				Console.WriteLine("| " + Describe(canvas.GetChild(i)));
		}
	}

	/// <summary>An object shown, its text, sprite or state, and the children shown in it.</summary>
	static string Describe(Transform transform)
	{
		GameObject gameObject = transform.gameObject;
		string shown = gameObject.name;
		Text text = gameObject.GetComponent<Text>();
		Image image = gameObject.GetComponent<Image>();
		Button button = gameObject.GetComponent<Button>();
		Slider slider = gameObject.GetComponent<Slider>();
		if (text)
			shown += " \"" + text.text + "\"";
		if (image && image.sprite)
			shown += " <" + image.sprite.name + ">";
		if (button && !button.interactable)
			shown += " (disabled)";
		if (slider)
			shown += " " + slider.value.ToString("0.00", CultureInfo.InvariantCulture);
		// Only shown children are described, recursively and in child order, as "Name [Child1,
		// Child2]".
		string[] children = Enumerable.Range(0, transform.childCount).Select(transform.GetChild)
			.Where(child => child.gameObject.activeSelf).Select(Describe).ToArray();
		return children.Length == 0 ? shown : shown + " [" + string.Join(", ", children) + "]";
	}
}

/// <summary>The player, tagged Player, at the origin and a bullet DIST away; a TAG object halfway.</summary>
public class BulletScene
{
	public readonly GameObject player;
	public readonly GameObject obstacle;
	public readonly GameObject bullet;

	public BulletScene(float distance, string tag = null)
	{
		GameObject.sceneObjects.Clear();
		player = new GameObject("Player") { tag = "Player" };
		if (tag != null)
		{
			// Named and tagged alike and placed at distance/2, the obstacle is met before the
			// player. A null tag leaves obstacle null.
			obstacle = new GameObject(tag) { tag = tag };
			obstacle.transform.position = new Vector3(distance / 2, 0, 0);
		}
		bullet = new GameObject("Bullet");
		bullet.transform.position = new Vector3(distance, 0, 0);
		bullet.AddComponent<MIniTanksBulletCollision>();
	}

	/// <summary>Frames until the bullet is destroyed; a touch (centres 1 unit apart) is a collision.</summary>
	public void Run()
	{
		bullet.SendMessage("Start");
		// Object's bool turns false once game time reaches the bullet's destroy time, and that
		// ends the loop.
		while (bullet)
		{
			Host.Frame(bullet);
			Console.WriteLine("t=" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " bullet at " + bullet.transform.position);
			// The obstacle is checked first, so it wins when both are within 1 unit. The o check
			// skips a null obstacle.
			GameObject hit = new[] { obstacle, player }.FirstOrDefault(o => o && Vector3.Distance(o.transform.position, bullet.transform.position) <= 1);
			// The bullet is tested again because this frame's time may have reached its destroy
			// time. A live bullet still touching gets a collision on each such frame.
			if (bullet && hit)
				bullet.SendMessage("OnCollisionEnter", new Collision { gameObject = hit });
		}
		Console.WriteLine("bullet destroyed; isDrawBloodTexture: " + MIniTanksBulletCollision.isDrawBloodTexture);
	}
}
