using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty prefs and the game's static state, and reads what is printed; an
/// exception that the host logged fails it.
/// </summary>
public abstract class SceneTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected SceneTest()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "scene-test-playerprefs.txt");
		File.Delete(PlayerPrefs.path);
		GamePlayManager.isNextMission = false;
		GamePlayManager.isShop = false;
		MIniTanksBulletCollision.isDrawBloodTexture = false;
		Time.timeScale = 1;
		Console.SetOut(output);
	}

	protected string Output { get { return output.ToString(); } }

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.DoesNotContain("Exception: ", Output);
	}
}
