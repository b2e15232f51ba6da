// SceneChallenges: the truck challenges menu: four challenges, locked ones with their price, and the
// unlock and not-enough popups.
using UnityEngine;
using UnityEngine.UI;

public static class SceneChallenges
{
	public static void Build()
	{
		Transform canvas = B.Obj<Canvas>("Canvas").transform;
		ChallengesManager cm = B.Obj<ChallengesManager>("ChallengesManager");
		cm.labelTotCoins = new Text[2];
		cm.labelTotCoins[0] = B.Label("labelTotCoins0", canvas);
		int n = GameData.CHALLENGES_PRICE.Length;
		cm.EnviLocks = B.Objs("EnviLocks", n, canvas);
		cm.enviPrice = new Text[n];
		for (int i = 0; i < n; i++) cm.enviPrice[i] = B.Label("enviPrice" + i, cm.EnviLocks[i].transform);
		cm.PanelUnlockPopup = B.Panel("PanelUnlockPopup", canvas);
		cm.labelUnlockAmt = B.Label("labelUnlockAmt", cm.PanelUnlockPopup.transform);
		cm.PanelNotEnoughPopup = B.Panel("PanelNotEnoughPopup", canvas);
		cm.labelTotCoins[1] = B.Label("labelTotCoins1", cm.PanelNotEnoughPopup.transform);
	}
}
