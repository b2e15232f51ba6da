// SceneLoadingGameMode and SceneLoadingGarage: the loading screens whose LoadScene shows the banner,
// plays the intro loop and asks for SceneGarage. Both scenes hold the same objects.
using UnityEngine;

public static class SceneLoadingGameMode
{
	public static void Build()
	{
		B.Obj<LoadScene>("LoadScene");
	}
}

public static class SceneLoadingGarage
{
	public static void Build() { SceneLoadingGameMode.Build(); }
}
