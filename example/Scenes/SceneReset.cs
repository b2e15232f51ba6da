// SceneReset: deletes every pref, then fades back to SceneHome.
using UnityEngine;

public static class SceneReset
{
	public static void Build()
	{
		B.Obj<DeleteAll>("DeleteAll");
		GameObject panel = B.Panel("PanelReset", B.Obj<Canvas>("Canvas").transform, true);
		panel.AddComponent<CanvasGroup>();
		AlphaScript alpha = panel.AddComponent<AlphaScript>();
		alpha.LevelName = "SceneHome";
		alpha.isLoadScene = true;
	}
}
