/*
 * Passes ints and strings straight to and from Unity's PlayerPrefs, with Init left empty and both
 * getters returning true in every case.
 */
using UnityEngine;

namespace EncryptedPlayerPrefs
{
	public class Prefs {
		
		public static void Init()
		{
		}

		/// <summary>
		/// A missing key yields PlayerPrefs' default of 0, still reported as true.
		/// </summary>
		public static bool GetInt(string key, out int value){
			value = PlayerPrefs.GetInt(key);
			return true;
		}

		public static void SetInt(string key, int value){
			PlayerPrefs.SetInt(key,value);
		}

		public static bool GetString(string key, out string value){
			value = PlayerPrefs.GetString(key);
			return true;
		}

		public static void Save(){
			PlayerPrefs.Save();
		}

		public static void SetString(string key, string value){
			PlayerPrefs.SetString(key,value);
		}
	}
}
