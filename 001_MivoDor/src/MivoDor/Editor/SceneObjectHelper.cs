using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Creates scene objects and adds components to the selected game objects in the editor's scene,
	/// and hands out the scene IDs of the components (their 'sceneID' field).
	/// </summary>
	public static class SceneObjectHelper
	{
		/// <summary>
		/// Places a new game object at the position of the selected game object (or the scene's origin).
		/// </summary>
		/// <param name="transform">The transform of the new game object.</param>
		public static void PlaceObject(Transform transform)
		{
			GameObject selected = Selection.activeObject as GameObject;
			transform.position = selected != null && selected.transform != transform ?
				selected.transform.position : Vector3.zero;
		}

		/// <summary>
		/// Creates a game object with a component, places and selects it; the component gets the next scene ID.
		/// </summary>
		/// <returns>The added component.</returns>
		/// <param name="name">The name of the game object.</param>
		public static T Create<T>(string name) where T : Component
		{
			GameObject gameObject = new GameObject(name);
			SceneObjectHelper.PlaceObject(gameObject.transform);
			T component = gameObject.AddComponent<T>();
			SceneObjectHelper.SetNextSceneID(component);
			Selection.objects = new Object[] { gameObject };
			return component;
		}

		/// <summary>
		/// Adds a component to the selected game objects; each added component gets the next scene ID.
		/// </summary>
		/// <returns>The added components.</returns>
		public static List<T> AddToSelection<T>() where T : Component
		{
			List<T> list = SceneObjectHelper.AddToSelectionNoSceneID<T>();
			for(int i = 0; i < list.Count; i++)
			{
				SceneObjectHelper.SetNextSceneID(list[i]);
			}
			return list;
		}

		/// <summary>
		/// Adds a component to the selected game objects.
		/// </summary>
		/// <returns>The added components.</returns>
		public static List<T> AddToSelectionNoSceneID<T>() where T : Component
		{
			List<T> list = new List<T>();
			Object[] selection = Selection.objects;
			for(int i = 0; i < selection.Length; i++)
			{
				GameObject gameObject = selection[i] as GameObject;
				if(gameObject != null)
				{
					Undo.RecordObject(gameObject, "Add " + typeof(T).Name);
					list.Add(gameObject.AddComponent<T>());
				}
			}
			return list;
		}

		/// <summary>
		/// Sets the scene ID of a component to the next free scene ID of the components of its type.
		/// </summary>
		/// <param name="target">The component.</param>
		public static void SetNextSceneID<T>(T target) where T : Component
		{
			FieldInfo field = SceneObjectHelper.GetSceneIDField(target.GetType());
			if(field != null)
			{
				int next = 0;
				T[] list = GameObject.FindObjectsOfType<T>();
				for(int i = 0; i < list.Length; i++)
				{
					FieldInfo other = SceneObjectHelper.GetSceneIDField(list[i].GetType());
					if(list[i] != target && other != null)
					{
						next = Mathf.Max(next, (int)other.GetValue(list[i]) + 1);
					}
				}
				field.SetValue(target, next);
				EditorUtility.SetDirty(target);
			}
		}

		/// <summary>
		/// Gives all components of a type new scene IDs, counting up from 0.
		/// </summary>
		public static void ResetAllSceneIDs<T>() where T : Component
		{
			T[] list = GameObject.FindObjectsOfType<T>();
			int next = 0;
			for(int i = 0; i < list.Length; i++)
			{
				FieldInfo field = SceneObjectHelper.GetSceneIDField(list[i].GetType());
				if(field != null)
				{
					Undo.RecordObject(list[i], "Reset Scene IDs");
					field.SetValue(list[i], next++);
					EditorUtility.SetDirty(list[i]);
				}
			}
		}

		private static FieldInfo GetSceneIDField(System.Type type)
		{
			FieldInfo field = type.GetField("sceneID", BindingFlags.Instance | BindingFlags.Public);
			return field != null && field.FieldType == typeof(int) ? field : null;
		}
	}
}
