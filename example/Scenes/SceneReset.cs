// SceneReset: deletes every pref, then fades back to SceneHome.
using UnityEngine;

public static class SceneReset
{
	public static void Build()
	{
		B.Obj<DeleteAll>("DeleteAll");
		B.Fade("PanelReset", "SceneHome");
	}
}
