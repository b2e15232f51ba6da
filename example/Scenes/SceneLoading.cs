// SceneLoading: the loading screen fading in, then the race (SceneHighway1).
using UnityEngine;

public static class SceneLoading
{
	public static void Build()
	{
		B.Fade("PanelLoading", "SceneHighway1");
	}
}
