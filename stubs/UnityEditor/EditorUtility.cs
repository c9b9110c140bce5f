// Stand-in for the engine's editor: editor utilities, undo, selection, scripts, scenes and build settings.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace UnityEditor
{
	/// <summary>Editor utilities; dialogs answer so that the action goes on.</summary>
	public static class EditorUtility
	{
		/// <summary>Marks an object as changed (saved assets are written by SaveAssets).</summary>
		public static void SetDirty(Object target)
		{
		}

		/// <summary>A dialog: answers ok (true).</summary>
		public static bool DisplayDialog(string title, string message, string ok, string cancel)
		{
			return true;
		}

		/// <summary>A save panel: answers a new path in Assets (the default name, else "New File").</summary>
		public static string SaveFilePanelInProject(string title, string defaultName, string extension, string message)
		{
			return SaveFilePanelInProject(title, defaultName, extension, message, "Assets");
		}

		/// <summary>A save panel: answers a new path in the folder (the default name, else "New File").</summary>
		public static string SaveFilePanelInProject(string title, string defaultName, string extension, string message, string path)
		{
			string folder = string.IsNullOrEmpty(path) ? "Assets" : path.TrimEnd('/');
			string name = string.IsNullOrEmpty(defaultName) ? "New File" : defaultName;
			return AssetDatabase.GenerateUniqueAssetPath(folder + "/" + name + "." + extension);
		}

		/// <summary>The live object with the instance id, or null.</summary>
		public static Object InstanceIDToObject(int instanceID)
		{
			return Object.live.Find(o => o.GetInstanceID() == instanceID);
		}

		/// <summary>Focuses the project window (nothing to do).</summary>
		public static void FocusProjectWindow()
		{
		}
	}

	/// <summary>Undo: records nothing, but can be called.</summary>
	public static class Undo
	{
		/// <summary>Records the object's state before a change.</summary>
		public static void RecordObject(Object objectToUndo, string name)
		{
		}

		/// <summary>Records the creation of an object.</summary>
		public static void RegisterCreatedObjectUndo(Object objectToUndo, string name)
		{
		}
	}

	/// <summary>The selected objects.</summary>
	public static class Selection
	{
		private static Object[] selected = new Object[0];

		/// <summary>All selected objects.</summary>
		public static Object[] objects
		{
			get { return Array.FindAll(selected, o => o != null); }
			set { selected = value ?? new Object[0]; }
		}

		/// <summary>The first selected object.</summary>
		public static Object activeObject
		{
			get
			{
				Object[] list = objects;
				return list.Length > 0 ? list[0] : null;
			}
			set { selected = value != null ? new Object[] { value } : new Object[0]; }
		}
	}

	/// <summary>The editor application.</summary>
	public static class EditorApplication
	{
		/// <summary>True in play mode; false in the editor.</summary>
		public static bool isPlaying { get; set; }
	}

	/// <summary>A script file: the class of a behaviour or scriptable object.</summary>
	public class MonoScript : Object
	{
		private Type type;

		internal MonoScript(Type type)
		{
			this.type = type;
			this.name = type.Name;
		}

		/// <summary>The class of the script.</summary>
		public Type GetClass()
		{
			return this.type;
		}
	}

	/// <summary>Script import settings: execution order kept in memory.</summary>
	public static class MonoImporter
	{
		private static Dictionary<Type, int> order = new Dictionary<Type, int>();

		private static MonoScript[] scripts;

		/// <summary>The scripts of all behaviours and scriptable objects outside the editor.</summary>
		public static MonoScript[] GetAllRuntimeMonoScripts()
		{
			if(scripts == null)
			{
				List<MonoScript> list = new List<MonoScript>();
				foreach(Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					if(assembly == typeof(Object).Assembly || assembly == typeof(Editor).Assembly)
					{
						continue;
					}
					foreach(Type type in Editor.LoadableTypes(assembly))
					{
						if(!type.IsAbstract && !type.IsGenericTypeDefinition &&
							(typeof(MonoBehaviour).IsAssignableFrom(type) || typeof(ScriptableObject).IsAssignableFrom(type)) &&
							!typeof(Editor).IsAssignableFrom(type) && !typeof(EditorWindow).IsAssignableFrom(type))
						{
							list.Add(new MonoScript(type));
						}
					}
				}
				scripts = list.ToArray();
			}
			return scripts;
		}

		/// <summary>The execution order of a script (0 by default).</summary>
		public static int GetExecutionOrder(MonoScript script)
		{
			int value;
			return order.TryGetValue(script.GetClass(), out value) ? value : 0;
		}

		/// <summary>Sets the execution order of a script.</summary>
		public static void SetExecutionOrder(MonoScript script, int order)
		{
			MonoImporter.order[script.GetClass()] = order;
		}
	}

	/// <summary>A scene of the build settings.</summary>
	public class EditorBuildSettingsScene
	{
		/// <summary>The scene file path.</summary>
		public string path { get; set; }

		/// <summary>The scene is in the build.</summary>
		public bool enabled { get; set; }
	}

	/// <summary>The build settings.</summary>
	public static class EditorBuildSettings
	{
		/// <summary>The scenes of the build.</summary>
		public static EditorBuildSettingsScene[] scenes { get; set; } = new EditorBuildSettingsScene[0];
	}
}

namespace UnityEditor.SceneManagement
{
	/// <summary>How a scene opens in the editor.</summary>
	public enum OpenSceneMode
	{
		Single = 0, Additive = 1, AdditiveWithoutLoading = 2
	}

	/// <summary>Opens and saves scenes in the editor (scenes are known by name only).</summary>
	public static class EditorSceneManager
	{
		/// <summary>Opens a scene by its path.</summary>
		public static Scene OpenScene(string scenePath, OpenSceneMode mode = OpenSceneMode.Single)
		{
			return SceneManager.Load(scenePath, mode == OpenSceneMode.Single ? LoadSceneMode.Single : LoadSceneMode.Additive);
		}

		/// <summary>Marks a scene as changed; true if it is loaded.</summary>
		public static bool MarkSceneDirty(Scene scene)
		{
			return scene.isLoaded;
		}

		/// <summary>Saves a scene; true if it is loaded (no scene files are written).</summary>
		public static bool SaveScene(Scene scene)
		{
			return scene.isLoaded;
		}
	}
}
