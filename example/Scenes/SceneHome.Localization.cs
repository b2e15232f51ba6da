// SceneHome's localization objects: the language source, the language buttons, the language
// toggle, a localized text whose callback puts in the player's colour, and the language popup.
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneHome
{
	static partial void Localization(Transform canvas)
	{
		LanguageSource source = B.Obj<LanguageSource>("Source");
		source.Languages.AddRange(new[] { "English", "Spanish", "French" });
		source.AddTerm("Color/Red", "Red", "Rojo", "Rouge");
		source.AddTerm("Home/Welcome", "Welcome, {PLAYER_COLOR} rider!", "Bienvenido, piloto {PLAYER_COLOR}!", "Bienvenue, pilote {PLAYER_COLOR} !");
		B.Obj<LanguagePopup>("LanguagePopup").Source = source;
		foreach (string language in source.Languages)
		{
			GameObject button = B.Obj("Button" + language, canvas);
			button.AddComponent<SimpleButton>();
			button.AddComponent<dfSetLanguage>().Language = language;
		}
		B.Obj<ToggleLanguage>("ToggleLanguage");

		Text welcome = B.Label("TextWelcome", canvas);
		Localize localize = welcome.gameObject.AddComponent<Localize>();
		localize.Term = "Home/Welcome";
		localize.Callback = new EventCallback { Target = welcome.gameObject.AddComponent<CallbackNotification>(), MethodName = "OnModifyLocalization" };
	}
}
