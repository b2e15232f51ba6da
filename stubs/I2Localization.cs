// Stand-in for the core of the I2 Localization package (I2.Loc: LocalizationManager,
// LanguageSource, Localize): a small working replacement. A LanguageSource holds languages and
// terms and registers itself with the LocalizationManager; the manager lists the languages, keeps
// the current one and translates terms; a Localize writes its term's translation to the Text on
// its GameObject on start and on every language change, running its callback in between.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		static readonly List<LanguageSource> sources = new List<LanguageSource> ();
		static readonly List<Localize> localizes = new List<Localize> ();
		static string currentLanguage;

		static LocalizationManager ()
		{
			// A reset engine stands for a fresh start of the app.
			Engine.Resetting += delegate { currentLanguage = null; };
		}

		/// <summary>
		/// The languages of every registered source, each once, in order.
		/// </summary>
		public static List<string> GetAllLanguages ()
		{
			List<string> languages = new List<string> ();
			foreach (LanguageSource source in Sources ()) {
				foreach (string language in source.Languages) {
					if (!languages.Contains (language)) {
						languages.Add (language);
					}
				}
			}
			return languages;
		}

		/// <summary>
		/// Whether a source has the language (case ignored); allowDiscardingRegion also matches
		/// "English (Canada)" or "en-CA" with "English" or "en". The sources register themselves,
		/// so `initialize` asks for nothing more.
		/// </summary>
		public static bool HasLanguage (string language, bool allowDiscardingRegion = true, bool initialize = true)
		{
			return FindLanguage (language, allowDiscardingRegion) != null;
		}

		/// <summary>
		/// The language set last, or the first language there is; setting a language no source
		/// has is ignored, and setting one re-localizes every active Localize.
		/// </summary>
		public static string CurrentLanguage {
			get {
				List<string> languages = GetAllLanguages ();
				if (currentLanguage != null && languages.Contains (currentLanguage)) {
					return currentLanguage;
				}
				return languages.Count > 0 ? languages[0] : string.Empty;
			}
			set {
				string language = FindLanguage (value, true);
				if (language == null) {
					return;
				}
				currentLanguage = language;
				localizes.RemoveAll (l => l == null);
				foreach (Localize localize in localizes.ToArray ()) {
					localize.OnLocalize ();
				}
			}
		}

		/// <summary>
		/// The term in the current language, from the first source that has it; null when none has.
		/// </summary>
		public static string GetTermTranslation (string term)
		{
			string language = CurrentLanguage;
			foreach (LanguageSource source in Sources ()) {
				string translation = source.GetTranslation (term, language);
				if (translation != null) {
					return translation;
				}
			}
			return null;
		}

		internal static void Register (LanguageSource source)
		{
			if (!sources.Contains (source)) {
				sources.Add (source);
			}
		}

		internal static void Unregister (LanguageSource source)
		{
			sources.Remove (source);
		}

		internal static void Register (Localize localize)
		{
			if (!localizes.Contains (localize)) {
				localizes.Add (localize);
			}
		}

		internal static void Unregister (Localize localize)
		{
			localizes.Remove (localize);
		}

		static List<LanguageSource> Sources ()
		{
			sources.RemoveAll (s => s == null);
			return sources;
		}

		static string FindLanguage (string language, bool allowDiscardingRegion)
		{
			if (string.IsNullOrEmpty (language)) {
				return null;
			}
			List<string> languages = GetAllLanguages ();
			foreach (string known in languages) {
				if (string.Equals (known, language, StringComparison.OrdinalIgnoreCase)) {
					return known;
				}
			}
			if (allowDiscardingRegion) {
				string wanted = WithoutRegion (language);
				foreach (string known in languages) {
					if (string.Equals (WithoutRegion (known), wanted, StringComparison.OrdinalIgnoreCase)) {
						return known;
					}
				}
			}
			return null;
		}

		static string WithoutRegion (string language)
		{
			int cut = language.IndexOfAny (new char[] { '(', '-', '_' });
			return (cut < 0 ? language : language.Substring (0, cut)).Trim ();
		}
	}

	/// <summary>
	/// Languages and terms: each term has one translation per language, in the Languages order.
	/// </summary>
	public class LanguageSource : MonoBehaviour
	{
		public List<string> Languages = new List<string> ();
		public Dictionary<string, string[]> Terms = new Dictionary<string, string[]> ();

		public void AddTerm (string term, params string[] translations)
		{
			Terms[term] = translations;
		}

		/// <summary>
		/// Null when the term or its translation in that language is missing.
		/// </summary>
		public string GetTranslation (string term, string language)
		{
			string[] translations;
			if (term == null || !Terms.TryGetValue (term, out translations)) {
				return null;
			}
			int index = Languages.IndexOf (language);
			if (index < 0 || index >= translations.Length) {
				return null;
			}
			return translations[index];
		}

		void Awake ()
		{
			LocalizationManager.Register (this);
		}

		void OnEnable ()
		{
			LocalizationManager.Register (this);
		}

		void OnDestroy ()
		{
			LocalizationManager.Unregister (this);
		}
	}

	/// <summary>
	/// Puts its Term's translation in the Text on its GameObject. In between it sets the static
	/// MainTranslation and runs Callback, which may change MainTranslation; the Text gets the
	/// result. A missing translation leaves the Text as it is.
	/// </summary>
	public class Localize : MonoBehaviour
	{
		public static string MainTranslation;

		public string Term;

		/// <summary>
		/// The project's I2.Loc.EventCallback (held as object: src/ is compiled after stubs/), or
		/// null; its Execute(sender) is called with this Localize.
		/// </summary>
		public object Callback;

		bool started;

		void Start ()
		{
			started = true;
			OnLocalize ();
		}

		void OnEnable ()
		{
			LocalizationManager.Register (this);
			if (started) {
				OnLocalize ();
			}
		}

		void OnDisable ()
		{
			LocalizationManager.Unregister (this);
		}

		void OnDestroy ()
		{
			LocalizationManager.Unregister (this);
		}

		internal void OnLocalize ()
		{
			MainTranslation = LocalizationManager.GetTermTranslation (Term);
			RunCallback ();
			Text target = GetComponent<Text> ();
			if (target != null && MainTranslation != null) {
				target.text = MainTranslation;
			}
		}

		void RunCallback ()
		{
			if (Callback == null) {
				return;
			}
			MethodInfo execute = Callback.GetType ().GetMethod ("Execute");
			if (execute == null) {
				Debug.LogError ("Localize callback " + Callback.GetType ().Name + " has no Execute method");
				return;
			}
			object[] args = execute.GetParameters ().Length == 0 ? new object[0] : new object[] { this };
			try {
				execute.Invoke (Callback, args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}
	}
}
