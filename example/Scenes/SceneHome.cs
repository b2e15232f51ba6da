// SceneHome: the home menu.
using UnityEngine;

public static partial class SceneHome
{
	public static void Build()
	{
		Transform canvas = B.Obj<Canvas>("Canvas").transform;
		Localization(canvas);
	}

	/// <summary>The localization objects (language source, buttons, toggle, localized text).</summary>
	static partial void Localization(Transform canvas);
}
