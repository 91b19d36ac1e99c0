/*
 * Drives BulletScene frame by frame, first without a target to check its flight and one-second
 * lifetime, then with one to check what a hit does. A hit on the player or the camera sets the
 * static blood flag and sends ApplyDamage. A hit on any other tag clears the flag.
 */
using UnityEngine;
using Xunit;

public class BulletTests : SceneTest
{
	[Fact]
	public void FliesAtThePlayerStopsOnItAndIsDestroyedAfterOneSecond()
	{
		BulletScene scene = new BulletScene(30);
		float start = Time.time;
		scene.bullet.SendMessage("Start");

		Host.Frame(scene.bullet);
		// One frame moves the bullet 90 × 0.02 = 1.8 units toward the origin, so x goes from 30 to
		// 28.2 (to three decimals).
		Assert.Equal(30 - 90 * Host.step, scene.bullet.transform.position.x, 3);
		while (Time.time - start < 0.9f)
		{
			Host.Frame(scene.bullet);
			Assert.True(scene.bullet.transform.position.x >= 0);
		}
		Assert.Equal(new Vector3(0, 0, 0), scene.bullet.transform.position);
		Assert.True(scene.bullet);
		while (Time.time - start < 1.01f)
			Host.Frame(scene.bullet);
		Assert.False(scene.bullet);
	}

	/// <summary>
	/// With a null tag there is no obstacle, so the player is hit. A MainCamera object at x=15 is
	/// hit before the player. Finishing in under a second shows that the hit, not the lifetime,
	/// ended the bullet.
	/// </summary>
	[Theory]
	[InlineData(null, "Player")]
	[InlineData("MainCamera", "MainCamera")]
	public void HitOnThePlayerOrCameraSetsTheFlagAndSendsDamage(string tag, string hit)
	{
		BulletScene scene = new BulletScene(30, tag);
		float start = Time.time;
		scene.Run();

		Assert.True(MIniTanksBulletCollision.isDrawBloodTexture);
		Assert.Contains("message: ApplyDamage(5) to " + hit, Output);
		Assert.False(scene.bullet);
		Assert.True(Time.time - start < 1);
	}

	[Fact]
	public void HitOnAnythingElseClearsTheFlagAndFalsifyClearsIt()
	{
		MIniTanksBulletCollision.isDrawBloodTexture = true;
		BulletScene scene = new BulletScene(30, "Wall");
		float start = Time.time;
		scene.Run();

		Assert.False(MIniTanksBulletCollision.isDrawBloodTexture);
		Assert.DoesNotContain("ApplyDamage", Output);
		Assert.True(Time.time - start < 1);

		MIniTanksBulletCollision.isDrawBloodTexture = true;
		new BulletScene(30).bullet.SendMessage("falsify");
		Assert.False(MIniTanksBulletCollision.isDrawBloodTexture);
	}
}
