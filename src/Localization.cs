/*
 * Translates tokens by loading per-language key/value text assets from Resources into a static
 * cache, and loads per-language textures and sprites. The language is settled on first use from
 * the current culture or system language. It falls back to the default language when that
 * language's folder has no default file. Each file is loaded on its first lookup, stripped of
 * comments, parsed into quoted pairs and cached until the language changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class Localization
{
	private const string UNDEFINED = "none";
	private const string SEPARATOR = "=";
	private const string QUOTE = "\"";

	/// <summary>
	/// Maps file name to its token/text table and is shared by all callers. A failed load adds no
	/// entry.
	/// </summary>
	public static Dictionary<string,Dictionary<string,string>> files = new Dictionary<string,Dictionary<string,string>>();
	/// <summary>
	/// Stays "none" until the first load or getLanguageCode resolves it, or setLanguageCode sets
	/// it.
	/// </summary>
	private static string _langCode = UNDEFINED;

	public Localization ()
	{
	}

	/// <summary>
	/// Replaces any cached table for fileName with the parsed data, so lookups skip Resources until
	/// setLanguageCode clears the cache.
	/// </summary>
	public static void setFile(string fileName, string data)
	{
		parcePropertyFile (fileName, data);
	}

	public static string getLocalizedString (string token)
	{
		return getLocalizedString (LocalizationSettings.DEFAULT_LANG_FILE, token);
	}

	/// <summary>
	/// A missing file or token returns the token itself, so untranslated keys show as-is.
	/// </summary>
	public static string getLocalizedString (string file, string token)
	{
		chackForFile (file);

		if (files.ContainsKey (file) && files [file].ContainsKey (token)) {
			return files [file] [token];
		}

		return token;
	}

	public static void setLanguageCode (string code)
	{
		// The code is not checked here; the next load falls back to the default language if
		// needed. Clearing the cache makes each file reload from the new folder.
		_langCode = code;
		files.Clear ();
	}

	public static string getLanguageCode ()
	{
		if (_langCode.Equals (UNDEFINED)) {
			_langCode = converSystemLangToCode(Application.systemLanguage);
		}

		if (!isLangExists (_langCode)) {
			_langCode = LocalizationSettings.DEFAULT_LANGUAGE;
			Debug.LogWarning ("Language with code " + _langCode + " not found. Default Language will be used");
		}

		return _langCode;
	}

	/// <summary>
	/// The current culture is matched against nine codes first, and lang is mapped only when none
	/// match. For example, culture "de" with SystemLanguage.French gives "de".
	/// </summary>
	public static string converSystemLangToCode (SystemLanguage lang)
	{
		if(CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "fr")
		return "fr";
		
		if(CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "es")
		return "es";
		
		if(CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "de")
		return "de";
		
		if(CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "it")
		return "it";
		
		if(CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "pt")
		return "pt";
		
		if(CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "nl")
		return "nl";
		
		if(CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "hu")
		return "hu";
		
		if(CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "sv")
		return "sv";
		
		if(CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "no")
		return "no";
		
		switch(lang)
		{
			case SystemLanguage.Spanish :
				return "es";
			case SystemLanguage.French :
				return "fr";
			case SystemLanguage.German :
				return "de";
			case SystemLanguage.Italian :
				return "it";
			case SystemLanguage.Hungarian :
				return "hu";
			case SystemLanguage.Portuguese :
				return "pt";
			case SystemLanguage.Swedish :
				return "sv";
			case SystemLanguage.Norwegian :
				return "no";
			case SystemLanguage.Dutch :
				return "nl";
			default :
				return "en";
		}
	}

	public static Texture getLocalizedTexture (string textureName)
	{
		// The path is GENERAL_PATH + code + "/" + name, for example "Localization/en/logo". The
		// result is null when no Texture2D is there.
		return Resources.Load (LocalizationSettings.GENERAL_PATH + getLanguageCode () + "/" + textureName) as Texture2D;
	}

	public static Sprite getLocalizedSprite (string textureName)
	{
		return Resources.Load<Sprite> (LocalizationSettings.GENERAL_PATH + getLanguageCode () + "/" + textureName);
	}

	public static bool isLangExists (string code)
	{
		// A language counts as present only when its folder holds the default language file.
		TextAsset a = Resources.Load (LocalizationSettings.GENERAL_PATH + code + "/" + LocalizationSettings.DEFAULT_LANG_FILE) as TextAsset;
		
		if (a != null) {
			return true;
		}
		
		return false;
	}

	public static string langCode {
		// Can still read "none", since unlike getLanguageCode it resolves nothing.
		get { return _langCode; }	
	}

	private static void chackForFile (string file)
	{
		if (!files.ContainsKey (file)) {
			loadLocalizationFile (file);
		}	
	}

	private static void loadLocalizationFile (string file)
	{
		if (_langCode.Equals (UNDEFINED)) {
			_langCode = converSystemLangToCode(Application.systemLanguage);
		}

		if (!isLangExists (_langCode)) {
			_langCode = LocalizationSettings.DEFAULT_LANGUAGE;
			Debug.LogWarning ("Language with code " + _langCode + " not found. Default Language will be used");
		}

		TextAsset a = Resources.Load (LocalizationSettings.GENERAL_PATH + _langCode + "/" + file) as TextAsset;

		// With no cache entry added, each later lookup of this file tries loading again.
		if (a == null) {
			return;	
		}
		
		parcePropertyFile (file, a.text);
	}

	private static void parcePropertyFile (string file, string data)
	{
		// Starts from an empty table, so earlier pairs for this file are dropped.
		if (files.ContainsKey (file)) {
			files [file] = new Dictionary<string, string> ();
		} else {
			files.Add (file, new Dictionary<string, string> ());	
		}

		string line;
		string subData = deleteComents (data);

		// Parses one line per newline while an "=" remains. The last segment has no newline and is
		// handled below. For example, "\"a\"=\"b\"\n\"c\"=\"d\"" gives a=b in the loop, then c=d.
		while(subData.IndexOf("\n") != -1 && subData.IndexOf(SEPARATOR) != -1)
		{
		 	line = subData.Substring(0, subData.IndexOf("\n"));
		 	parcePair(file,line);
		 	int newlineIndex = subData.IndexOf("\n") + 1;
		 	int len = subData.Length -  newlineIndex;
		 	subData = subData.Substring(newlineIndex, len);
		}

		if (subData.IndexOf (SEPARATOR) != -1) {
			parcePair (file, subData);
		}
	}

	private static void parcePair (string file, string pair)
	{
		// Splits at the first "=", so a value may contain "=" but a key cannot.
		int mid = pair.IndexOf (SEPARATOR);

		if (mid == -1) {
			return;
		}

		string key = pair.Substring(0, mid);
		string value = pair.Substring (mid + 1, pair.Length - mid - 1);

		// The key is the text between its first and last double quote. A key or value without
		// two quotes leaves the line out.
		int start = key.IndexOf (QUOTE) + 1;
		int end = key.LastIndexOf (QUOTE);
		if (end < start) return;

		key = key.Substring (start, end - start);

		start = value.IndexOf (QUOTE) + 1;
		end = value.LastIndexOf (QUOTE);
		if (end < start) return;

		// A literal backslash-n becomes a real line break. Trim then also strips spaces just
		// inside the quotes.
		value = value.Substring (start, end - start).Replace ("\\n", "\n");

		// A key given twice in one file keeps its last value.
		files [file] [key.Trim ()] = value.Trim ();
	}

	private static string deleteComents(string text)
	{
		// Line comments go first; a "//" with no later newline cuts off the rest of the text. A
		// "//" inside a quoted value (such as a web address) is kept.
		text = deletePatern (text, "//", "\n");
		text = deletePatern (text, "/*", "*/");

		return text;
	}

	private static string deletePatern (string text, string startPatern, string endPatern)
	{
		// from moves past patterns kept inside values. After a removal, the search restarts at the
		// same position in the shorter text.
		int from = 0;
		while (text.IndexOf(startPatern, from) != -1) {
			int start = text.IndexOf (startPatern, from);
			int lineStart = text.LastIndexOf ("\n", start) + 1;
			// An odd count of quotes before it on its line puts the pattern inside a value.
			if (text.Substring (lineStart, start - lineStart).Split ('"').Length % 2 == 0) {
				from = start + startPatern.Length;
				continue;
			}
			
			string subData = text.Substring (0, start);
			
			string temp = text.Substring (start, text.Length - start);
			
			// Text from the end pattern on is kept, so a line comment leaves its newline.
			int end = temp.IndexOf (endPatern);
			
			if (end != -1) {
				subData += temp.Substring (end, temp.Length - end);
			}
			
			text = subData;
		}

		return text;
	}
}
