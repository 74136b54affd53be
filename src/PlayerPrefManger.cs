/*
 * Reads a stored integer preference, or returns defaultValue when the key has none.
 */
using UnityEngine;

public class PlayerPrefManger
{
	public static int GetIntPref(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}
}
