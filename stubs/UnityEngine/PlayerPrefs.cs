// Stand-in for UnityEngine.PlayerPrefs (Unity engine, not available here): a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null) Load();
				return values;
			}
		}

		// Each key is stored as [type, value]: ["int", "3"], ["float", "0.5"], ["string", "..."].
		static void Load()
		{
			values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			Dictionary<string, string[]> stored = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath));
			foreach (KeyValuePair<string, string[]> pair in stored)
			{
				if (pair.Value[0] == "int") values[pair.Key] = int.Parse(pair.Value[1], CultureInfo.InvariantCulture);
				else if (pair.Value[0] == "float") values[pair.Key] = float.Parse(pair.Value[1], CultureInfo.InvariantCulture);
				else values[pair.Key] = pair.Value[1];
			}
		}

		internal static void Unload()
		{
			values = null;
		}

		/// <summary>
		/// Only this call writes the JSON file. Unity also writes preferences to disk when the
		/// application quits, which this stub does not do by itself.
		/// </summary>
		public static void Save()
		{
			Dictionary<string, string[]> stored = new Dictionary<string, string[]>();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				if (pair.Value is int) stored[pair.Key] = new[] { "int", ((int)pair.Value).ToString(CultureInfo.InvariantCulture) };
				else if (pair.Value is float) stored[pair.Key] = new[] { "float", ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) };
				else stored[pair.Key] = new[] { "string", (string)pair.Value };
			}
			File.WriteAllText(FilePath, JsonSerializer.Serialize(stored));
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			Values[key] = value;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static int GetInt(string key)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static float GetFloat(string key)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is float ? (float)value : 0f;
		}

		public static string GetString(string key)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}
	}
}
