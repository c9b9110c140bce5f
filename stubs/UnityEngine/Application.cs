// Stand-in for the engine: application, platform, console log, player prefs, screen and resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>How the cursor is drawn.</summary>
	public enum CursorMode { Auto, ForceSoftware }

	/// <summary>The mouse cursor; nothing is drawn here.</summary>
	public static class Cursor
	{
		/// <summary>Sets the cursor texture (draws nothing).</summary>
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
	}

	/// <summary>The platforms the game runs on.</summary>
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
		Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
	}

	/// <summary>The running application.</summary>
	public static class Application
	{
		/// <summary>True while the game plays (the host decides; true by default).</summary>
		public static bool isPlaying { get { return Host.Playing; } }

		/// <summary>True when run in the editor (never here).</summary>
		public static bool isEditor { get { return false; } }

		/// <summary>The engine version this stand-in plays.</summary>
		public static string unityVersion { get { return "2019.4.40f1"; } }

		/// <summary>The platform the game runs on.</summary>
		public static RuntimePlatform platform
		{
			get
			{
				return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer :
					OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
			}
		}

		/// <summary>The game's data folder: "Assets" under the current directory.</summary>
		public static string dataPath
		{
			get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets").Replace('\\', '/'); }
		}

		/// <summary>The folder for data that stays between runs: "PersistentData" under the current directory.</summary>
		public static string persistentDataPath
		{
			get { return Path.Combine(Directory.GetCurrentDirectory(), "PersistentData").Replace('\\', '/'); }
		}

		/// <summary>Read-only data shipped with the game: "StreamingAssets" in the data folder.</summary>
		public static string streamingAssetsPath
		{
			get { return dataPath + "/StreamingAssets"; }
		}

		/// <summary>The folder for temporary data: "TemporaryCache" under the current directory.</summary>
		public static string temporaryCachePath
		{
			get { return Path.Combine(Directory.GetCurrentDirectory(), "TemporaryCache").Replace('\\', '/'); }
		}

		internal static bool quit;

		/// <summary>Ends the game: the host stops running frames (Host.QuitRequested).</summary>
		public static void Quit()
		{
			quit = true;
		}

		/// <summary>Opens a URL (only written to the console here).</summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("Open URL: " + url);
		}
	}

	/// <summary>Writes to the console.</summary>
	public static class Debug
	{
		/// <summary>Writes a message.</summary>
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		/// <summary>Writes a warning.</summary>
		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		/// <summary>Writes an error.</summary>
		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}
	}

	/// <summary>Small settings kept by key (in memory here).</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values = new Dictionary<string, object>();

		/// <summary>Stores an int.</summary>
		public static void SetInt(string key, int value) { values[key] = value; }

		/// <summary>The int of the key, or the default.</summary>
		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		/// <summary>The float of the key, or the default.</summary>
		public static float GetFloat(string key, float defaultValue = 0)
		{
			return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		}

		/// <summary>Stores a string.</summary>
		public static void SetString(string key, string value) { values[key] = value; }

		/// <summary>The string of the key, or the default.</summary>
		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		/// <summary>True if the key holds a value.</summary>
		public static bool HasKey(string key) { return values.ContainsKey(key); }

		/// <summary>Removes the key.</summary>
		public static void DeleteKey(string key) { values.Remove(key); }

		/// <summary>Removes all keys.</summary>
		public static void DeleteAll() { values.Clear(); }

		/// <summary>Writes to disk (nothing to do in memory).</summary>
		public static void Save() { }
	}

	/// <summary>The screen.</summary>
	public static class Screen
	{
		/// <summary>The width in pixels (1280 unless the host sets it).</summary>
		public static int width { get; internal set; } = 1280;

		/// <summary>The height in pixels (720 unless the host sets it).</summary>
		public static int height { get; internal set; } = 720;
	}

	/// <summary>A bundle file of assets; its assets are those the host added by name.</summary>
	public class AssetBundle : Object
	{
		/// <summary>The bundle of the file, or null if there is no file.</summary>
		public static AssetBundle LoadFromFile(string path)
		{
			if(!File.Exists(path))
			{
				return null;
			}
			AssetBundle bundle = new AssetBundle();
			bundle.name = Path.GetFileName(path);
			return bundle;
		}

		/// <summary>The asset of the name and type (added with Host.AddResource), or null.</summary>
		public T LoadAsset<T>(string name) where T : Object
		{
			return Host.GetResource(name) as T;
		}
	}

	/// <summary>Assets loaded by path: what the host added.</summary>
	public static class Resources
	{
		/// <summary>The asset at the path if it has the type, else null.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Host.GetResource(path);
			return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}

		/// <summary>The asset at the path if it has the type, else null.</summary>
		public static T Load<T>(string path) where T : Object
		{
			return Host.GetResource(path) as T;
		}
	}
}
