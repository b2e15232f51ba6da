// SceneLoading: the loading screen fading in, then the race (SceneHighway1).
using UnityEngine;

public static class SceneLoading
{
	public static void Build()
	{
		GameObject panel = B.Panel("PanelLoading", B.Obj<Canvas>("Canvas").transform, true);
		panel.AddComponent<CanvasGroup>();
		AlphaScript alpha = panel.AddComponent<AlphaScript>();
		alpha.LevelName = "SceneHighway1";
		alpha.isLoadScene = true;
	}
}
