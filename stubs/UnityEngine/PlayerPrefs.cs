// Stand-in for Unity's PlayerPrefs: kept in PlayerPrefs.txt in the working folder, a key and its
// value a line, written on every Set (the game ends by killing its process, so nothing waits for a
// quit). Deleting that file is a fresh install.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FILE = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs
		{
			get
			{
				if(prefs == null)
				{
					prefs = File.Exists(FILE) ? File.ReadAllLines(FILE).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			return Prefs.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		public static void Save()
		{
			File.WriteAllLines(FILE, Prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}
}
