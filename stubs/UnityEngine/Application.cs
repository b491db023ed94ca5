// Stand-in for the Unity engine (UnityEngine): Application, Time, Input, Screen, Debug and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		// Done at the end of the frame: what DontDestroyOnLoad does not keep goes, and the host's
		// builder of that scene runs.
		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation op = new AsyncOperation();
			Host.loads.Add(new KeyValuePair<int, AsyncOperation>(index, op));
			return op;
		}

		public static bool CanStreamedLevelBeLoaded(int levelIndex)
		{
			return Host.scenes.ContainsKey(levelIndex);
		}

		public static void Quit()
		{
			Host.quit = true;
		}
	}

	public static class Time
	{
		public static float deltaTime
		{
			get { return Host.step; }
		}

		public static float time
		{
			get { return (float)Host.now; }
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key)
		{
			return Host.keyUp == key;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	// Kept in PlayerPrefs.txt in the working folder, so that a setting survives a restart.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file))
						{
							int i = line.IndexOf('=');
							if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
						}
				}
				return values;
			}
		}

		static void Set(string key, string value)
		{
			Values[key] = value.Replace('\n', ' ');
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(file, lines);
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			return Values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static string GetString(string key)
		{
			return Values.TryGetValue(key, out string v) ? v : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}

		// The host's part: forget every setting (between tests), or read the file again as a new start does.
		public static void DeleteAll()
		{
			File.Delete(file);
			values = null;
		}

		public static void Reload()
		{
			values = null;
		}
	}
}
