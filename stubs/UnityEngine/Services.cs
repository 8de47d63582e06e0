// Stand-in for Unity's static services: Time, PlayerPrefs (one file under persistentDataPath),
// Resources (text files under the build output's Resources/ folder), Application, Debug, Screen,
// SystemInfo, Input (the keys a host holds, no touches) and Physics (no hits).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1;

		internal static void Advance(float dt)
		{
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
			frameCount++;
		}

		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = 0;
			frameCount = 0;
			timeScale = 1;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = new Dictionary<string, string>();
					if (File.Exists(loadedFrom))
					{
						foreach (string line in File.ReadAllLines(loadedFrom))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
						}
					}
				}
				return values;
			}
		}

		/// <summary>Host side: forgets what is in memory, so the next read comes from the file.</summary>
		public static void Reload() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static string GetString(string key) { return Values.TryGetValue(key, out string v) ? v : ""; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static int GetInt(string key) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0; }

		/// <summary>
		/// Only this writes the file, and Quit does not save, unlike Unity, which also writes
		/// PlayerPrefs when the application quits.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class AsyncOperation : YieldInstruction { }

	public static class Resources
	{
		static readonly string[] textEndings = { ".json", ".txt" };
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>
		/// Host side: puts an asset (a prefab built by the host, say) where Resources.Load finds it,
		/// as the editor's asset folders would; Engine.Reset forgets them.
		/// </summary>
		public static void Add(string path, Object asset) { assets[path] = asset; }
		internal static void Reset() { assets.Clear(); }

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path)
		{
			// Besides assets the host added, only .json and .txt files under Root load here, as
			// TextAssets, and any other file gives null, whereas Unity loads any asset type under
			// a Resources folder.
			if (assets.TryGetValue(path, out Object asset) && asset) return asset;
			foreach (string ending in textEndings)
			{
				string file = Path.Combine(Root, path + ending);
				if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			return null;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Load(path);
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		/// <summary>
		/// Lists only host-added assets whose key lies under path, so text files on disk are left
		/// out, unlike Unity's LoadAll.
		/// </summary>
		public static Object[] LoadAll(string path) { return assets.Where(a => a.Key.StartsWith(path + "/")).OrderBy(a => a.Key).Select(a => a.Value).ToArray(); }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public static class Application
	{
		internal static string pendingLevel;
		static string dataPath;

		public static string loadedLevelName { get; internal set; } = "";
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitRequested { get; private set; }

		/// <summary>The save folder; the environment variable UNITY_PERSISTENT_DATA_PATH overrides it (tests use a temporary folder).</summary>
		public static string persistentDataPath
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (!string.IsNullOrEmpty(env)) return env;
				return dataPath ?? (dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityPlayer"));
			}
		}

		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel " + name);
			pendingLevel = name;
		}

		public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Debug.Log("OpenURL " + url);
		}

		internal static void Reset()
		{
			pendingLevel = null;
			loadedLevelName = "";
			quitRequested = false;
			openedURLs.Clear();
		}
	}

	public static class Debug
	{
		public static bool quiet;
		public static void Log(object message) { if (!quiet) Console.WriteLine(message); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here, whereas Unity reports the real window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Gives the machine name, not the generated identifier that Unity returns.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		// The keys the host holds down, with the frame in which each went down.
		static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();

		/// <summary>Host side: holds a key down (true) or releases it (false); the next frame sees the change.</summary>
		public static void Hold(KeyCode key, bool down)
		{
			if (!down) held.Remove(key);
			else if (!held.ContainsKey(key)) held[key] = Time.frameCount + 1;
		}

		public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }
		public static bool GetKey(string name) { return GetKey((KeyCode)Enum.Parse(typeof(KeyCode), name, true)); }

		public static bool GetKeyDown(KeyCode key)
		{
			int frame;
			return held.TryGetValue(key, out frame) && frame == Time.frameCount;
		}

		// The touches the host puts on the screen; none unless it sets some.
		static Touch[] hostTouches = new Touch[0];

		/// <summary>Host side: the touches every following frame sees, until it sets others.</summary>
		public static void Touches(params Touch[] touches) { hostTouches = touches; }

		internal static void Reset() { held.Clear(); hostTouches = new Touch[0]; }
		public static int touchCount { get { return hostTouches.Length; } }
		public static Touch[] touches { get { return hostTouches; } }
	}

	public static class Physics
	{
		/// <summary>
		/// Never hits anything here and leaves hitInfo empty, unlike Unity, which tests the
		/// colliders in the scene.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public sealed class GUILayoutOption { }

	public static class GUILayout
	{
		public static void Box(string text, params GUILayoutOption[] options) { }
	}
}
