// SceneSplash: the splash fading in to SceneHome, and the managers kept across scenes.
using UnityEngine;

public static class SceneSplash
{
	/// <summary>
	/// Fades from the splash to SceneHome, then creates the sound and plug-in managers: bgm with
	/// five music clips, and sfx and vfx with their effect clips.
	/// </summary>
	public static void Build()
	{
		B.Fade("PanelSplash", "SceneHome");
		B.Obj<GPGS_Init>("GPGS_Init");

		// The managers' names repeat as the third argument, as GameM, SimulM and esfx do in the
		// other scenes.
		BGMManager bgm = B.Obj<BGMManager>("bgm", null, "bgm");
		B.Audio(bgm.gameObject);
		bgm.GameintroClip = B.Clip("GameintroClip", 15);
		bgm.GameintroLoopClip = B.Clip("GameintroLoopClip", 30);
		bgm.ChallengesLoopClip = B.Clip("ChallengesLoopClip", 30);
		bgm.InfRaceLoopClip = B.Clip("InfRaceLoopClip", 30);
		bgm.ResultClip = B.Clip("ResultClip", 5);

		SFXManager sfx = B.Obj<SFXManager>("sfx", null, "sfx");
		B.Audio(sfx.gameObject);
		sfx.buttonClip = B.Clip("buttonClip");
		sfx.coinsClip = B.Clip("coinsClip");
		sfx.explosionClip = B.Clip("explosionClip");
		// Two horn clips, hornClips0 and hornClips1.
		sfx.hornClips = new[] { B.Clip("hornClips0"), B.Clip("hornClips1") };
		sfx.stickHit = B.Clip("stickHit");
		sfx.vanExplosionClip = B.Clip("vanExplosionClip");
		sfx.gunFireClip = B.Clip("gunFireClip");
		sfx.healthCatchClip = B.Clip("healthCatchClip");

		VFXManager vfx = B.Obj<VFXManager>("vfx", null, "vfx");
		B.Audio(vfx.gameObject);
		// vfx asks for buttonClip and coinsClip by the same names sfx used.
		vfx.buttonClip = B.Clip("buttonClip");
		vfx.genPowerUpClip = B.Clip("genPowerUpClip");
		vfx.coinsClip = B.Clip("coinsClip");
		vfx.clockPartClip = B.Clip("clockPartClip");
		vfx.powerSourceClip = B.Clip("powerSourceClip");
		vfx.voiceYAIHaveComeClip = B.Clip("voiceYAIHaveComeClip");
		vfx.voiceOAIHaveComeClip = B.Clip("voiceOAIHaveComeClip");

		// plug gets no fields set.
		B.Obj<MyPluginManager>("plug", null, "plug");
	}
}
