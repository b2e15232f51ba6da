// SceneHome: the home menu (HomeManager and its panels, rate-me and ads popups, special-user promo
// codes, credits, the plug-in controller and the coins label).
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneHome
{
	/// <summary>
	/// Builds the menu under one canvas: HomeManager's panels, the promo codes inside PanelRedeem,
	/// the rate-me manager, the plug-in controller and, last, the localization objects.
	/// </summary>
	public static void Build()
	{
		Transform canvas = B.Obj<Canvas>("Canvas").transform;
		HomeManager home = B.Obj<HomeManager>("HomeManager");
		home.PanelHome = B.Panel("PanelHome", canvas, true);
		home.buttonRemAds = B.Button("buttonRemAds", home.PanelHome.transform).gameObject;
		Text coins = B.Label("labelTotCoins", home.PanelHome.transform);
		// The coins label is also handed to an OnLoadGetPrefs on its own object.
		coins.gameObject.AddComponent<OnLoadGetPrefs>().labelTotCoins = coins;

		home.PanelSettings = B.Panel("PanelSettings", canvas);
		home.sfxVolumeSlider = B.Slider("sfxVolumeSlider", home.PanelSettings.transform);
		home.bgmVolumeSlider = B.Slider("bgmVolumeSlider", home.PanelSettings.transform);
		home.controlButtons = new[] { B.Button("controlButtons0", home.PanelSettings.transform), B.Button("controlButtons1", home.PanelSettings.transform) };

		home.PanelExit = B.Panel("PanelExit", canvas);
		home.PanelCredits = B.Panel("PanelCredits", canvas);
		// CreditsLoop is created with a RectTransform before the CreditsLoop component is added.
		B.Obj<RectTransform>("CreditsLoop", home.PanelCredits.transform).gameObject.AddComponent<CreditsLoop>();

		home.PanelLogin = B.Panel("PanelLogin", canvas);
		// The login panel gets user id and password fields plus a message label.
		home.ipUserId = B.Obj<InputField>("ipUserId", home.PanelLogin.transform);
		home.ipPassword = B.Obj<InputField>("ipPassword", home.PanelLogin.transform);
		home.textLoginMsg = B.Label("textLoginMsg", home.PanelLogin.transform);
		home.PanelRedeem = B.Panel("PanelRedeem", canvas);
		Redeem(home.PanelRedeem.transform);

		RateMeManager rate = B.Obj<RateMeManager>("RateMeManager");
		// The chained assignment gives RateMeManager and HomeManager the same PanelRate object.
		rate.PanelRate = home.PanelRate = B.Panel("PanelRate", canvas);
		rate.PanelAds = B.Panel("PanelAds", canvas);
		rate.PanelDailyBonus = B.Panel("PanelDailyBonus", canvas);
		rate.isShowAds = true;

		B.Obj<PluginController>("PluginController");
		Localization(canvas);
	}

	/// <summary>PromoManager: five redeem buttons with their claimed images and coins, and the code popup.</summary>
	static void Redeem(Transform panel)
	{
		PromoManager promo = B.Obj<PromoManager>("PromoManager", panel);
		// Rewards line up by index with redeemButtons and claimedImgs: slot 2 is redeemButtons2,
		// claimedImgs2 and 15000.
		promo.redeemCoins = new[] { 5000, 10000, 15000, 20000, 25000 };
		promo.redeemButtons = new GameObject[5];
		promo.claimedImgs = new GameObject[5];
		// The count 5 matches the three array lengths above; a different count would run past them
		// or leave nulls.
		for (int i = 0; i < 5; i++)
		{
			promo.redeemButtons[i] = B.Button("redeemButtons" + i, panel).gameObject;
			promo.claimedImgs[i] = B.Obj<Image>("claimedImgs" + i, panel, null, false).gameObject;
		}
		// The code popup, with its input field and error label, sits inside the redeem panel.
		promo.PanelRedeemPopup = B.Panel("PanelRedeemPopup", panel);
		promo.ipPromoCode = B.Obj<InputField>("ipPromoCode", promo.PanelRedeemPopup.transform);
		promo.textError = B.Label("textError", promo.PanelRedeemPopup.transform);
	}

	/// <summary>The localization objects (language source, buttons, toggle, localized text).</summary>
	static partial void Localization(Transform canvas);
}
