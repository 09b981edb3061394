// Plain stand-in for the Unity engine (no physics simulation, no renderer): Time, Screen, Application, Debug, PlayerPrefs, Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		/// <summary>
		/// The frame time is a fixed 1/30 second times timeScale in this stub, unlike Unity, which
		/// measures the real frame; smoothDeltaTime gives the same value.
		/// </summary>
		public static float deltaTime { get { return (1f / 30f) * timeScale; } }
		public static float smoothDeltaTime { get { return (1f / 30f) * timeScale; } }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// This stub fixes the screen at 480 by 800, unlike Unity, which reports the real screen
		/// size.
		/// </summary>
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
	}

	public static class Application
	{
		public static void LoadLevel(int index)
		{
			Engine.RequestLoad(Engine.scenes.Find(s => s.index == index), index.ToString(), null);
		}

		public static void LoadLevel(string name)
		{
			Engine.RequestLoad(Engine.scenes.Find(s => s.name == name), name, null);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.RequestLoad(Engine.scenes.Find(s => s.name == name), name, op);
			return op;
		}

		// OnApplicationQuit to every live behaviour, then the prefs file is written.
		public static void Quit()
		{
			if (Engine.Quitting)
			{
				return;
			}
			foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
			{
				if (Engine.Runs(mb, false))
				{
					Engine.Call(mb, "OnApplicationQuit", null, false);
				}
			}
			PlayerPrefs.Save();
			Engine.Quitting = true;
		}
	}

	public static class Debug
	{
		/// <summary>
		/// This is always false here, unlike Unity, which gives true in the editor and in
		/// development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message)
		{
			// Log and LogWarning print only when ENGINE_DEBUG is set, unlike Unity, which always
			// records them.
			if (Environment.GetEnvironmentVariable("ENGINE_DEBUG") != null)
			{
				Console.Error.WriteLine(message);
			}
		}

		public static void LogWarning(object message)
		{
			Log(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	// Kept in memory, read from Engine.PrefsPath on first use, written by Save and on quit (one "key\ttype\tvalue" a line).
	public static class PlayerPrefs
	{
		private static Dictionary<string, KeyValuePair<string, string>> data;

		public static int GetInt(string key, int defaultValue = 0)
		{
			KeyValuePair<string, string> v;
			int n;
			return Data.TryGetValue(key, out v) && v.Key == "int" && int.TryParse(v.Value, out n) ? n : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Data[key] = new KeyValuePair<string, string>("int", value.ToString());
		}

		public static string GetString(string key, string defaultValue = "")
		{
			KeyValuePair<string, string> v;
			return Data.TryGetValue(key, out v) && v.Key == "string" ? v.Value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Data[key] = new KeyValuePair<string, string>("string", value ?? "");
		}

		public static bool HasKey(string key)
		{
			return Data.ContainsKey(key);
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, KeyValuePair<string, string>> e in Data)
			{
				lines.Add(Escape(e.Key) + "\t" + e.Value.Key + "\t" + Escape(e.Value.Value));
			}
			File.WriteAllLines(Engine.PrefsPath, lines);
		}

		internal static void Forget()
		{
			data = null;
		}

		private static Dictionary<string, KeyValuePair<string, string>> Data
		{
			get
			{
				if (data == null)
				{
					data = new Dictionary<string, KeyValuePair<string, string>>();
					if (File.Exists(Engine.PrefsPath))
					{
						foreach (string line in File.ReadAllLines(Engine.PrefsPath))
						{
							string[] p = line.Split('\t');
							if (p.Length == 3)
							{
								data[Unescape(p[0])] = new KeyValuePair<string, string>(p[1], Unescape(p[2]));
							}
						}
					}
				}
				return data;
			}
		}

		private static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string s)
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					i++;
					b.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
				}
				else
				{
					b.Append(s[i]);
				}
			}
			return b.ToString();
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// A blank placeholder of the asked type named by its path (Texture2D 64 x 64); the same one for the same path.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			Object o;
			if (!loaded.TryGetValue(key, out o))
			{
				if (systemTypeInstance.IsAssignableFrom(typeof(Texture2D)))
				{
					o = new Texture2D(64, 64);
				}
				else if (typeof(Object).IsAssignableFrom(systemTypeInstance) && !typeof(Component).IsAssignableFrom(systemTypeInstance) && systemTypeInstance != typeof(GameObject))
				{
					o = (Object)Activator.CreateInstance(systemTypeInstance);
				}
				else
				{
					return null;
				}
				o.name = path;
				loaded[key] = o;
			}
			return o;
		}
	}
}
