// Stand-in for Unity's PlayerPrefs: ints and strings by key, kept in memory and written to
// a text file on Save, so a saved value outlives the run. The file (PlayerPrefs.txt beside the
// program unless the host names another) is read when the prefs are first used. One entry a line:
// type letter, key and value separated by tabs, with backslash, tab and line breaks escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
					Load();
				return values;
			}
		}

		/// <summary>The stored value, or the default when the key is missing or holds another type.</summary>
		public static int GetInt(string key, int defaultValue) => Values.GetValueOrDefault(key) is int v ? v : defaultValue;
		public static string GetString(string key, string defaultValue) => Values.GetValueOrDefault(key) is string v ? v : defaultValue;
		public static int GetInt(string key) => GetInt(key, 0);
		public static string GetString(string key) => GetString(key, "");

		public static void SetInt(string key, int value) => Values[key] = value;
		public static void SetString(string key, string value) => Values[key] = value ?? "";
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) => Values.Remove(key);

		/// <summary>Writes every value to the file.</summary>
		public static void Save()
		{
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				string type, value;
				if (pair.Value is int)
				{
					type = "i";
					value = ((int)pair.Value).ToString(CultureInfo.InvariantCulture);
				}
				else
				{
					type = "s";
					value = (string)pair.Value;
				}
				text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			string folder = Path.GetDirectoryName(Path.GetFullPath(path));
			if (!string.IsNullOrEmpty(folder))
				Directory.CreateDirectory(folder);
			File.WriteAllText(path, text.ToString());
		}

		/// <summary>Points the prefs at another file and reads it (a missing file means no values).</summary>
		internal static void UseFile(string file)
		{
			path = file;
			Load();
		}

		/// <summary>Forgets unsaved changes: the values are read again from the file.</summary>
		internal static void Load()
		{
			values = new Dictionary<string, object>();
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllText(path).Split('\n'))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Unescape(parts[1]);
				string value = Unescape(parts[2]);
				if (parts[0] == "i")
					values[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else if (parts[0] == "s")
					values[key] = value;
			}
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length)
				{
					b.Append(s[i]);
					continue;
				}
				char next = s[++i];
				b.Append(next == 't' ? '\t' : next == 'n' ? '\n' : next == 'r' ? '\r' : next);
			}
			return b.ToString();
		}
	}
}
