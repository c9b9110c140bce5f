// Stand-in for the engine: scenes (known by name only; no scene files) and assertions.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

[assembly: InternalsVisibleTo("UnityEditor")]

namespace UnityEngine.Events
{
	/// <summary>A callback with two arguments.</summary>
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
	/// <summary>How a scene loads.</summary>
	public enum LoadSceneMode
	{
		Single = 0, Additive = 1
	}

	/// <summary>A scene, known by name and path.</summary>
	public struct Scene : IEquatable<Scene>
	{
		internal Scene(string name, string path)
		{
			this.name = name;
			this.path = path;
		}

		/// <summary>The name.</summary>
		public string name { get; private set; }

		/// <summary>The path of the scene file.</summary>
		public string path { get; private set; }

		/// <summary>True if the scene is loaded.</summary>
		public bool isLoaded { get { return SceneManager.loaded.Contains(this); } }

		/// <summary>Same path and name.</summary>
		public bool Equals(Scene other) { return this.name == other.name && this.path == other.path; }

		/// <summary>Same path and name.</summary>
		public override bool Equals(object other) { return other is Scene s && this.Equals(s); }

		/// <summary>Hash of the path.</summary>
		public override int GetHashCode() { return (this.path ?? "").GetHashCode(); }
	}

	/// <summary>Loads scenes by name: Single destroys what is not kept on load.</summary>
	public static class SceneManager
	{
		internal static List<Scene> loaded = new List<Scene>();

		private static Scene active;

		private static List<KeyValuePair<string, LoadSceneMode>> pending = new List<KeyValuePair<string, LoadSceneMode>>();

		static SceneManager()
		{
			Reset();
		}

		/// <summary>Called after a scene loaded.</summary>
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		/// <summary>The number of loaded scenes.</summary>
		public static int sceneCount { get { return loaded.Count; } }

		/// <summary>The active scene.</summary>
		public static Scene GetActiveScene()
		{
			return active;
		}

		/// <summary>The loaded scene at the index.</summary>
		public static Scene GetSceneAt(int index)
		{
			return loaded[index];
		}

		/// <summary>Loads a scene (at the end of the frame while one runs).</summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if(Host.InFrame)
			{
				pending.Add(new KeyValuePair<string, LoadSceneMode>(sceneName, mode));
			}
			else
			{
				Load(sceneName, mode);
			}
		}

		internal static void LoadPending()
		{
			KeyValuePair<string, LoadSceneMode>[] list = pending.ToArray();
			pending.Clear();
			foreach(KeyValuePair<string, LoadSceneMode> p in list)
			{
				Load(p.Key, p.Value);
			}
		}

		internal static Scene Load(string sceneName, LoadSceneMode mode)
		{
			string name = sceneName.Contains("/") ? sceneName.Substring(sceneName.LastIndexOf('/') + 1) : sceneName;
			if(name.EndsWith(".unity"))
			{
				name = name.Substring(0, name.Length - 6);
			}
			Scene scene = new Scene(name, sceneName.EndsWith(".unity") ? sceneName : "Assets/" + name + ".unity");
			if(mode == LoadSceneMode.Single)
			{
				foreach(Object o in Object.live.ToArray())
				{
					if(o is GameObject go && go.transform.parent == null && !go.dontDestroyOnLoad)
					{
						Object.DestroyImmediate(go);
					}
				}
				loaded.Clear();
				active = scene;
			}
			loaded.Add(scene);
			if(sceneLoaded != null)
			{
				sceneLoaded(scene, mode);
			}
			return scene;
		}

		internal static void Reset()
		{
			pending.Clear();
			loaded.Clear();
			active = new Scene("Main", "Assets/Main.unity");
			loaded.Add(active);
		}
	}
}

namespace UnityEngine.Assertions
{
	/// <summary>The assertions namespace that the parts name (they call no check).</summary>
	public static class Assert
	{
	}
}
