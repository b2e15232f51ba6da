// Localization in SceneHome: language buttons, the localized text's colour callback, the language toggle.
using I2.Loc;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests : PlayerTest
{
	/// <summary>
	/// The greeting built from the current language and the player's colour.
	/// </summary>
	static string Welcome { get { return Find<Text>("TextWelcome").text; } }

	[Fact]
	public void LanguageButtonsTranslateTheTextWithThePlayersColour()
	{
		Do("load SceneHome", "wait 0.1");
		Assert.Equal("Welcome, Red rider!", Welcome);
		// Releasing the button switches the language.
		Do("release ButtonSpanish");
		Assert.Equal("Bienvenido, piloto Rojo!", Welcome);
		// Calling the button's OnMouseUp switches the language the same way.
		Do("click ButtonFrench OnMouseUp");
		Assert.Equal("Bienvenue, pilote Rouge !", Welcome);
		Assert.Equal("French", LocalizationManager.CurrentLanguage);
	}

	[Fact]
	public void AnUnknownLanguageIsIgnored()
	{
		Do("load SceneHome", "wait 0.1", "release ButtonSpanish");
		// Points the French button at an unknown language.
		Find<dfSetLanguage>("ButtonFrench").Language = "Klingon";
		Do("release ButtonFrench");
		Assert.Equal("Spanish", LocalizationManager.CurrentLanguage);
		Assert.Equal("Bienvenido, piloto Rojo!", Welcome);
	}

	[Fact]
	public void TheToggleMovesOnEveryThreeSecondsAndWrapsRound()
	{
		// The toggle changes the language at 3 s intervals.
		Do("load SceneHome", "wait 2.9");
		Assert.Equal("English", LocalizationManager.CurrentLanguage);
		Do("wait 0.2");
		Assert.Equal("Bienvenido, piloto Rojo!", Welcome);
		Do("wait 3");
		// English, then Spanish, then French, then back to English.
		Assert.Equal("French", LocalizationManager.CurrentLanguage);
		Do("wait 3");
		Assert.Equal("Welcome, Red rider!", Welcome);
	}
}
