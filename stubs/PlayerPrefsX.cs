// Stand-in for the PlayerPrefsX array helper: int, float and bool arrays kept in
// UnityEngine.PlayerPrefs as one comma-separated string per key (bools as 1/0, floats in the
// invariant culture). A missing key reads as an empty array.
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetIntArray (string key, int[] intArray)
	{
		return Save (key, intArray, v => v.ToString (CultureInfo.InvariantCulture));
	}

	public static int[] GetIntArray (string key)
	{
		return Load (key, s => int.Parse (s, CultureInfo.InvariantCulture));
	}

	public static bool SetFloatArray (string key, float[] floatArray)
	{
		return Save (key, floatArray, v => v.ToString ("R", CultureInfo.InvariantCulture));
	}

	public static float[] GetFloatArray (string key)
	{
		return Load (key, s => float.Parse (s, CultureInfo.InvariantCulture));
	}

	public static bool SetBoolArray (string key, bool[] boolArray)
	{
		return Save (key, boolArray, v => v ? "1" : "0");
	}

	public static bool[] GetBoolArray (string key)
	{
		return Load (key, s => s == "1");
	}

	static bool Save<T> (string key, T[] values, Func<T, string> format)
	{
		if (values == null) {
			return false;
		}
		string[] parts = new string[values.Length];
		for (int i = 0; i < values.Length; i++) {
			parts[i] = format (values[i]);
		}
		PlayerPrefs.SetString (key, string.Join (",", parts));
		return true;
	}

	static T[] Load<T> (string key, Func<string, T> parse)
	{
		string stored = PlayerPrefs.GetString (key, "");
		if (string.IsNullOrEmpty (stored)) {
			return new T[0];
		}
		string[] parts = stored.Split (',');
		T[] values = new T[parts.Length];
		for (int i = 0; i < parts.Length; i++) {
			values[i] = parse (parts[i]);
		}
		return values;
	}
}
