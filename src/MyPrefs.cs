/*
 * Wraps PlayerPrefs in static methods and adds bools, stored as the int 1 or 0.
 */
using UnityEngine;

public class MyPrefs : MonoBehaviour {

	public static void SetInt (string key = null, int value = 0) {
		PlayerPrefs.SetInt (key, value);
	}

	public static void SetString (string key = null, string value = null) {
		PlayerPrefs.SetString (key, value);
	}

	public static void SetBool (string key = null, bool value = false) {
		if (value) {
			PlayerPrefs.SetInt (key, 1);
		} else {
			PlayerPrefs.SetInt (key, 0);
		}
	}
		

	public static void SetFloat (string key = null, float value = 0) {
		PlayerPrefs.SetFloat (key, value);
	}


	/// <summary>
	/// A missing key returns PlayerPrefs' default: 0, 0f or an empty string.
	/// </summary>
	public static int GetInt (string key = null) {
		return PlayerPrefs.GetInt (key);
	}

	public static string GetString (string key = null) {
		return PlayerPrefs.GetString (key);
	}

	public static float GetFloat (string key = null) {
		return PlayerPrefs.GetFloat (key);
	}

	public static bool GetBool (string key = null) {
		int val = PlayerPrefs.GetInt(key);
		
		// Only a stored 1 counts as true; a missing key reads as 0, and any other int also gives
		// false.
		if (val == 1) {
			return true;
		}
		return false;
	}
}
