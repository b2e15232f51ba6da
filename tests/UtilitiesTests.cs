// Utilities: SceneReset, TestRayCast, TestRigidbody, spark auto-destroy and the I2 coroutine helpers.
using System.Collections;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs each utility scene or helper through the player and checks what it leaves behind.
/// SceneReset empties the prefs and returns home, and the scripts in SceneGuns shoot, throw barrels
/// and clear sparks on timed schedules. The coroutine helpers run on hidden, persistent host
/// objects.
/// </summary>
public class UtilitiesTests : PlayerTest
{
	/// <summary>
	/// Static, so the test sets it to zero before Count runs.
	/// </summary>
	static int ran;

	[Fact]
	public void ResetClearsThePrefsAndReturnsHome()
	{
		PlayerPrefs.SetInt("TotalCoins", 5000);
		PlayerPrefs.SetString("PlayerName", "Bravo");
		Do("load SceneReset", "wait 0.1");
		Assert.Empty(PlayerPrefs.All);
		Assert.Equal("SceneReset", Engine.sceneName);
		Do("wait 3");
		Assert.Equal("SceneHome", Engine.sceneName);
	}

	[Fact]
	public void TestScriptsShootAtAndThrowBarrelsAtTheirTarget()
	{
		Do("load SceneGuns", "click TestRayCast ShootAtTarget");
		Assert.Contains("Target", Engine.log);
		Do("wait 0.45");
		Assert.False(Active("prefabBarrel(Clone)"));
		Do("wait 0.1");
		Rigidbody barrel = Find<Rigidbody>("prefabBarrel(Clone)");
		Assert.Equal(60, barrel.velocity.magnitude, 3);
		Assert.True(Vector3.Angle(barrel.velocity, new Vector3(-5, 0, 10)) < 0.1f);
		Do("wait 4.4");
		// At about 5 s one rigidbody remains, and a tenth of a second later a second one appears.
		Assert.Single(Object.FindObjectsOfType<Rigidbody>());
		Do("wait 0.1");
		Assert.Equal(2, Object.FindObjectsOfType<Rigidbody>().Length);
	}

	[Fact]
	public void SparksRemoveThemselves()
	{
		Do("load SceneGuns");
		Object.Instantiate(Resources.Load<InfRacer_Car4W>("MyBikes/MyBike1").CollisionSpark);
		Do("wait 0.18");
		Assert.True(Active("CollisionSpark(Clone)"));
		Do("wait 0.06");
		Assert.False(Active("CollisionSpark(Clone)"));
	}

	[Fact]
	public void CoroutineHelpersRunOnOneHiddenObjectEach()
	{
		ran = 0;
		I2.CoroutineManager.Start(Count());
		Do("load SceneGuns", "wait 0.5");
		// Both increments ran: the coroutine was started before the scene load and still finished
		// after 0.3 s.
		Assert.Equal(2, ran);
		GameObject host = GameObject.Find("_Coroutiner");
		Assert.Equal(HideFlags.HideAndDontSave, host.hideFlags & HideFlags.HideAndDontSave);
		I2.Loc.CoroutineManager shared = I2.Loc.CoroutineManager.pInstance;
		// Repeated reads of pInstance return the same object.
		Assert.Same(shared, I2.Loc.CoroutineManager.pInstance);
		Assert.Equal("GoogleTranslation", shared.name);
		Assert.Equal(HideFlags.HideAndDontSave, shared.gameObject.hideFlags);
	}

	static IEnumerator Count()
	{
		ran++;
		yield return new WaitForSeconds(0.3f);
		ran++;
	}
}
