// The gun kit in SceneGuns: firing, reloading, switching, buying ammo, the fps keys and the touch pad.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NorvaVia;
using UnityEngine;
using Xunit;

public class GunsTests : PlayerTest
{
	static T Field<T>(object o, string name)
	{
		// Reads a private instance field by name through reflection. The cast throws if the
		// field's type is not T.
		return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
	}
	/// <summary>
	/// Index 1 of the controller's gun list is the rifle. Index 0 is the pistol that is shown on
	/// load.
	/// </summary>
	static Gun Rifle { get { return Field<List<Gun>>(Find<GunController>("gunController"), "guns")[1]; } }
	static string Rounds { get { return Find<UnityEngine.UI.Text>("roundsText").text; } }
	static string Ammo { get { return Find<UnityEngine.UI.Text>("ammoText").text; } }
	/// <summary>
	/// Counts every log line for an enemy hit since the player started.
	/// </summary>
	static int Hits { get { return Engine.log.Count(l => l.StartsWith("Hit Enemy")); } }

	[Fact]
	public void GunsFireReloadSwitchBuyAndTurn()
	{
		Do("load SceneGuns", "wait 1");
		// The pistol starts with 12 rounds in the magazine and 88 spare. The rifle holds 70 spare.
		Assert.Equal(new[] { "12", "88" }, new[] { Rounds, Ammo });
		Assert.Equal(70, Rifle.GetAmmo());
		RectTransform cross = Find<RectTransform>("crossHair");
		Do("click gunController TriggerPressed");
		Assert.True(Active("muzzleHolder") && cross.sizeDelta.x > 40);
		// The one press and the half-second hold together spend 3 rounds (12 becomes 9) and take
		// the enemy's health to 40.
		Do("click Trigger Pressed", "wait 0.5", "click Trigger Released", "wait 0.5");
		Assert.Equal(new[] { "9", "88" }, new[] { Rounds, Ammo });
		Assert.Equal(40, Find<Target>("Enemy").health);
		Assert.False(Active("muzzleHolder"));
		// After reloading and switching, the rifle shows a full magazine of 30 with 70 spare.
		Do("click Reload Pressed", "wait 2", "click SwitchGuns Pressed", "wait 1");
		Assert.True(Active("guns1") && !Active("guns0"));
		Assert.Equal(new[] { "30", "70" }, new[] { Rounds, Ammo });
		Do("click gunController BuyAmmo 20", "key B", "hold Mouse0", "wait 0.5", "unhold Mouse0");
		// The rifle fired 6 rounds (30 becomes 24). The spare went from 70 to 110 across BuyAmmo
		// 20 and the B key.
		Assert.Equal(new[] { "24", "110" }, new[] { Rounds, Ammo });
		Assert.False(Active("Enemy"));
		Do("wait 0.3", "key R", "wait 2", "key Tab", "wait 1");
		// Back on the pistol, the reload moves 3 rounds from spare (88 becomes 85) to refill 9 to
		// 12.
		Assert.Equal(new[] { "12", "85" }, new[] { Rounds, Ammo });
		// The rifle's spare is stored per gun: its reload took 6 (110 becomes 104).
		Assert.Equal(104, Rifle.GetAmmo());
		// A drag of 100 right and 50 down turns the camera to yaw 20 and pitch 10, which is 0.2
		// degrees per pixel.
		Do("drag touchPad 100 -50");
		Assert.Equal(new Vector3(10, 20, 0), Find<Camera>("MainCamera").transform.eulerAngles, new Near());
	}

	[Fact]
	public void AnEmptyMagazinePlaysTheAmmoOutClipAndHoldsTheGun()
	{
		// Holding fire for 2.9 s empties all 12 rounds and lands 5 hits.
		Do("load SceneGuns", "wait 1", "hold Mouse0", "wait 2.9", "unhold Mouse0", "wait 0.3");
		Assert.Equal("0", Rounds);
		Assert.Equal(5, Hits);
		Assert.Equal("fireClip", Find<AudioSource>("guns0").lastOneShot.name);
		// Pressing fire on an empty magazine plays the ammo-out clip and makes the gun unavailable
		// for less than 0.6 s.
		Do("key Mouse0");
		Assert.Equal("ammoOutClip", Find<AudioSource>("guns0").lastOneShot.name);
		Assert.False(Find<Gun>("guns0").IsAvailable);
		Do("wait 0.6");
		Assert.True(Find<Gun>("guns0").IsAvailable);
		Assert.Equal(new[] { "0", "88" }, new[] { Rounds, Ammo });
	}

	[Fact]
	public void ReloadWithNoSpareAmmoRefillsOnlyAnInfiniteGun()
	{
		// BuyAmmo −88 takes the pistol's spare to 0. One shot leaves 11, and the reload finds no
		// spare.
		Do("load SceneGuns", "wait 1", "click gunController BuyAmmo -88", "click Trigger Pressed", "click Trigger Released", "wait 0.3", "click Reload Pressed");
		// The pistol is infinite, so its spare refills to 100 instead of the reload failing.
		Assert.Equal(new[] { "11", "100" }, new[] { Rounds, Ammo });
		Assert.Equal(100, Find<Gun>("guns0").GetAmmo());
		Do("click Reload Pressed");
		Assert.Equal(new[] { "12", "99" }, new[] { Rounds, Ammo });
		// The rifle's spare is also emptied (70 − 70). One fire key spends 3 rounds, and a rifle
		// reload with no spare leaves 27 and 0.
		Do("wait 2", "key Tab", "wait 1", "click gunController BuyAmmo -70", "key Mouse0", "wait 0.3", "key R", "key R");
		Assert.Equal(new[] { "27", "0" }, new[] { Rounds, Ammo });
	}

	[Fact]
	public void SwitchingIsRefusedWhileTheGunIsBusy()
	{
		Do("load SceneGuns", "wait 0.1", "key Tab", "wait 1");
		Assert.True(Active("guns0") && !Active("guns1"));
		// The reload starts about 0.3 s after the shot. The switch is pressed 1 s into the reload
		// and is refused.
		Do("click gunController TriggerPressed", "wait 0.3", "click Reload Pressed", "wait 1", "click SwitchGuns Pressed", "wait 1");
		Assert.True(Active("guns0") && !Active("guns1"));
		Do("wait 0.5", "click SwitchGuns Pressed", "wait 1");
		Assert.True(Active("guns1") && !Active("guns0"));
	}

	[Fact]
	public void TheLastShotSpendsOnlyTheRoundsLeft()
	{
		// Spare 70 − 69 leaves 1. One fire key spends 3 (30 becomes 27), and the reload adds the
		// single spare round to make 28.
		Do("load SceneGuns", "wait 1", "key Tab", "wait 1", "click gunController BuyAmmo -69", "key Mouse0", "wait 0.3", "key R", "wait 2");
		Assert.Equal(new[] { "28", "0" }, new[] { Rounds, Ammo });
		// Holding fire spends 28 in bursts of 3. The last burst spends only the 1 round left, so
		// the count stops at 0 rather than going negative.
		Do("hold Mouse0", "wait 4", "unhold Mouse0");
		Assert.Equal("0", Rounds);
	}

	class Near : IEqualityComparer<Vector3>
	{
		/// <summary>
		/// Vectors count as equal within 0.01 units.
		/// </summary>
		public bool Equals(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.01f; }
		/// <summary>
		/// A constant hash sends every comparison through Equals.
		/// </summary>
		public int GetHashCode(Vector3 v) { return 0; }
	}
}
