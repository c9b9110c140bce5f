using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	using MivoDor.Behaviours;
	
	/// <summary>
	/// Class for component-functions.
	/// </summary>
	public static class ComponentHelper
	{
		/// <summary>
		/// Determines whether an object exists.
		/// </summary>
		/// <param name="obj">An object that could be a unity object (prefabs could be destroyed).</param>
		/// <returns>Is the object alive?</returns>
		public static bool IsAlive(object obj)
		{
			// A destroyed Unity object compares equal to null only through Unity's overloaded
			// operator, so the cast is needed before the null check.
			if (obj is UnityEngine.Object)
			{
				return (UnityEngine.Object)obj != null;
			}
			else
			{
				return obj != null;
			}
		}
		
		/// <summary>
		/// Plays an audio clip on an SoundChannelComponent attached to this GameObject.
		/// </summary>
		/// <param name="gameObject">GameObject.</param>
		/// <param name="clip">Audio Clip.</param>
		/// <param name="volume">Volume.</param>
		/// <returns>Returns true, if an SoundChannelComponent or a simple audio source was found.</returns>
		public static bool PlayOneShot(GameObject gameObject, AudioClip clip, float volume)
		{
			if (gameObject != null)
			{
				SoundChannelComponent component = gameObject.GetComponent<SoundChannelComponent>();
				if (component != null)
				{
					// A sound channel takes precedence and its own result is returned; the plain
					// audio source is only tried when no channel exists.
					return component.PlayOneShot(clip, volume);
				}
				AudioSource source = gameObject.GetComponent<AudioSource>();
				if (source != null)
				{
					// The plain audio source path scales the volume by the global sound volume.
					source.PlayOneShot(clip, volume * ORK.Audio.SoundVolume);
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Get the component on this object, or add a new one.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="gameObject">GameObject.</param>
		/// <returns>The found or added component.</returns>
		public static T Get<T>(GameObject gameObject)
			where T : Component
		{
			if (gameObject != null)
			{
				T component = gameObject.GetComponent<T>();
				if (component == null)
				{
					// Adds the component only when none exists, so repeated calls never create
					// duplicates.
					component = gameObject.AddComponent<T>();
				}
				return component;
			}
			return null;
		}
		
		/// <summary>
		/// Get the Component on any gameobject on the list.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="list">List of gameobjects.</param>
		/// <returns>First found Component in list.</returns>
		public static T Get<T>(List<GameObject> list)
			where T : Component
		{
			if (list != null)
			{
				for (int i = 0; i < list.Count; ++i)
				{
					if (list[i] != null)
					{
						T component = list[i].GetComponent<T>();
						if (component != null)
						{
							return component;
						}
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Get all component on all gameobjects, excluding the components on childs.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="list">List of gameobjects.</param>
		/// <returns>All components from the list.</returns>
		public static List<T> GetAll<T>(List<GameObject> list)
			where T : Component
		{
			List<T> returnList = new List<T>();
			if (list != null)
			{
				for (int i = 0; i < list.Count; ++i)
				{
					if (list[i] != null)
					{
						T component = list[i].GetComponent<T>();
						if (component != null)
						{
							returnList.Add(component);
						}
					}
				}
			}
			return returnList;
		}
		
		/// <summary>
		/// Gets all components in the children of the gameobjects.
		/// </summary>
		/// <returns>The all in children.</returns>
		/// <param name="list">List.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static List<T> GetAllInChildren<T>(List<GameObject> list)
			where T : Component
		{
			List<T> returnList = new List<T>();
			if (list != null)
			{
				for (int i = 0; i < list.Count; ++i)
				{
					if (list[i] != null)
					{
						// Results are appended to the shared list, so results from all objects
						// accumulate in list order.
						returnList.AddRange(list[i].GetComponentsInChildren<T>());
					}
				}
			}
			return returnList;
		}
		
		/// <summary>
		/// Get component in children or gameobject.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="gameObject">GameObject.</param>
		/// <returns>Found component.</returns>
		public static T GetInChildren<T>(GameObject gameObject)
			where T : Component
		{
			if (gameObject != null)
			{
				return gameObject.GetComponentInChildren<T>();
			}
			return null;
		}
		
		/// <summary>
		/// Get the component in children or gameobject on any object on the list.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="list">List of gameobjects.</param>
		/// <returns>First found component in list.</returns>
		public static T GetInChildren<T>(List<GameObject> list)
			where T : Component
		{
			if (list != null)
			{
				for (int i = 0; i < list.Count; ++i)
				{
					if (list[i] != null)
					{
						T component = list[i].GetComponentInChildren<T>();
						if (component != null)
						{
							return component;
						}
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Get a component on a gameobject with a component name.
		/// </summary>
		/// <param name="gameObject">Object.</param>
		/// <param name="componentName">Component-name.</param>
		/// <returns>Found component, null if not found.</returns>
		public static UnityEngine.Component Get(GameObject gameObject, string componentName)
		{
			if (gameObject != null)
			{
				// The name is resolved to a type that must derive from Component; an unknown name
				// gives null.
				System.Type type = ORK.Core.TypeHandler.GetType(componentName, typeof(UnityEngine.Component));
				if (type != null)
				{
					return gameObject.GetComponent(type);
				}
			}
			return null;
		}
		
		/// <summary>
		/// Get the component with the component name in children of the gameobject.
		/// </summary>
		/// <param name="gameObject">GameObject.</param>
		/// <param name="componentName">Component name.</param>
		/// <returns>The found component, null if not found.</returns>
		public static UnityEngine.Component GetInChildren(GameObject gameObject, string componentName)
		{
			Component component = null;
			if (gameObject != null)
			{
				System.Type type = ORK.Core.TypeHandler.GetType(componentName, typeof(UnityEngine.Component));
				if (type != null)
				{
					component = gameObject.GetComponentInChildren(type);
				}
			}
			return component;
		}
		
		/// <summary>
		/// Gets all components in children with the component name.
		/// </summary>
		/// <returns>List of found components.</returns>
		/// <param name="gameObject">GameObject</param>
		/// <param name="componentName">Component name.</param>
		public static UnityEngine.Component[] GetAllInChildren(GameObject gameObject, string componentName)
		{
			if (gameObject != null)
			{
				System.Type type = ORK.Core.TypeHandler.GetType(componentName, typeof(UnityEngine.Component));
				if (type != null)
				{
					return gameObject.GetComponentsInChildren(type);
				}
			}
			// Returns null, not an empty array, when the object or type is missing.
			return null;
		}
		
		/// <summary>
		/// Add a component by component name on an gameobject.
		/// </summary>
		/// <param name="gameObject">Object.</param>
		/// <param name="componentName">Component-name.</param>
		/// <returns>The added component, otherwise null.</returns>
		public static UnityEngine.Component Add(GameObject gameObject, string componentName)
		{
			if (gameObject != null)
			{
				System.Type type = ORK.Core.TypeHandler.GetType(componentName, typeof(UnityEngine.Component));
				if (type != null)
				{
					return gameObject.AddComponent(type);
				}
			}
			return null;
		}
		
		/// <summary>
		/// Get a component by type in the GameObject or in it's parents.
		/// </summary>
		/// <param name="gameObject">GameObject.</param>
		/// <param name="componentName">Component-name.</param>
		/// <returns>Found component.</returns>
		public static UnityEngine.Component GetInParent(GameObject gameObject, string componentName)
		{
			Component component = null;
			if (gameObject != null)
			{
				System.Type type = ORK.Core.TypeHandler.GetType(componentName, typeof(UnityEngine.Component));
				if (type != null)
				{
					component = gameObject.GetComponentInParent(type);
				}
			}
			return component;
		}
		
		/// <summary>
		/// Get the nearest component of a certain type in the scene.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="position">Position to check distance.</param>
		/// <returns>The nearest found component.</returns>
		public static T GetNearest<T>(Vector3 position)
			where T : UnityEngine.MonoBehaviour
		{
			// Searches the whole scene on every call, so the cost grows with the number of
			// instances.
			T[] array = UnityEngine.Object.FindObjectsOfType<T>();
			
			T returnComponent = default(T);
			float distance = Mathf.Infinity;
			for (int i = 0; i < array.Length; ++i)
			{
				// Disabled components and inactive objects are skipped.
				if (array[i] != null && array[i].enabled &&
				    array[i].gameObject.activeInHierarchy)
				{
					float d = Vector3.Distance(position, array[i].transform.position);
					// A strict comparison keeps the first found instance when distances are equal.
					if (d < distance)
					{
						returnComponent = array[i];
						distance = d;
					}
				}
			}
			return returnComponent;
		}
		
		/// <summary>
		/// Get the nearest component of a certain type that is within a certain radius in the scene.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="position">Position to check distance.</param>
		/// <param name="maxDistance">Max distance.</param>
		/// <returns>The nearest found component.</returns>
		public static T GetNearest<T>(Vector3 position, float maxDistance)
			where T : UnityEngine.MonoBehaviour
		{
			T[] array = UnityEngine.Object.FindObjectsOfType<T>();
			
			T returnComponent = default(T);
			float distance = Mathf.Infinity;
			for (int i = 0; i < array.Length; ++i)
			{
				if (array[i] != null && array[i].enabled &&
				    array[i].gameObject.activeInHierarchy)
				{
					float d = Vector3.Distance(position, array[i].transform.position);
					// Returns null when nothing lies within maxDistance, even if farther instances
					// exist.
					if (d < distance && d <= maxDistance)
					{
						returnComponent = array[i];
						distance = d;
					}
				}
			}
			return returnComponent;
		}
		
		/// <summary>
		/// Get a combatant-component on a gameobject.
		/// Does also search in children and parent.
		/// </summary>
		/// <param name="gameObject">GameObject.</param>
		/// <returns>Found combatant-component, otherwise null.</returns>
		public static Combatant GetCombatant(GameObject gameObject)
		{
			if (gameObject != null)
			{
				// Search order is self, then children, then parents; the first match wins.
				CombatantComponent comp = gameObject.GetComponent<CombatantComponent>();
				if (comp == null)
				{
					comp = gameObject.GetComponentInChildren<CombatantComponent>();
					if (comp == null)
					{
						comp = gameObject.GetComponentInParent<CombatantComponent>();
					}
				}
				if (comp != null)
				{
					return comp.combatant;
				}
				// The grid cell is only checked on the object itself, and only when no combatant
				// component was found.
				BattleGridCellComponent bgc = gameObject.GetComponent<BattleGridCellComponent>();
				if (bgc != null)
				{
					if (bgc.Combatant != null)
					{
						return bgc.Combatant;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Get a list of combatants of gameobjects in a list.
		/// </summary>
		/// <param name="gameObjects">List of GameObjects.</param>
		/// <returns></returns>
		public static List<Combatant> GetCombatants(List<GameObject> gameObjects)
		{
			List<Combatant> combatants = new List<Combatant>();
			if (gameObjects != null)
			{
				for (int i = 0; i < gameObjects.Count; i++)
				{
					if (gameObjects[i] != null)
					{
						CombatantComponent component = gameObjects[i].GetComponentInChildren<CombatantComponent>();
						if (component == null)
						{
							// Falls back to the whole hierarchy under the root, so a child object
							// of a combatant also resolves.
							component = gameObjects[i].transform.root.GetComponentInChildren<CombatantComponent>();
						}
						if (component != null)
						{
							combatants.Add(component.combatant);
						}
						else
						{
							BattleGridCellComponent bgc = gameObjects[i].GetComponent<BattleGridCellComponent>();
							if (bgc != null && !bgc.IsEmpty)
							{
								// A grid cell can add several combatants to the list.
								bgc.GetCombatants(ref combatants);
							}
						}
					}
				}
			}
			return combatants;
		}

		/// <summary>
		/// Get the first found combatant in a gameobject list.
		/// </summary>
		/// <returns>The first combatant.</returns>
		/// <param name="gameObjects">List of GameObjects.</param>
		public static Combatant GetFirstCombatant(List<GameObject> gameObjects)
		{
			if (gameObjects != null && gameObjects.Count > 0)
			{
				for (int i = 0; i < gameObjects.Count; i++)
				{
					if (gameObjects[i] != null)
					{
						CombatantComponent component = gameObjects[i].GetComponentInChildren<CombatantComponent>();
						if (component == null)
						{
							component = gameObjects[i].transform.root.GetComponentInChildren<CombatantComponent>();
						}
						// A combatant component with a null combatant falls through to the grid
						// cell check.
						if (component != null && component.combatant != null)
						{
							return component.combatant;
						}
						else
						{
							BattleGridCellComponent bgc = gameObjects[i].GetComponent<BattleGridCellComponent>();
							if (bgc != null && bgc.Combatant != null)
							{
								return bgc.Combatant;
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Get the IContent object attached to the combatant.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <returns></returns>
		public static IContent GetContent(Combatant combatant)
		{
			// Falls back to the combatant itself when it has no scene object; the combatant must
			// not be null.
			if (combatant.GameObject != null)
			{
				return GetContent(combatant.GameObject);
			}
			return combatant;
		}

		/// <summary>
		/// Get an IContent from a gameobject.
		/// </summary>
		/// <param name="gameObject">The gameobject.</param>
		/// <returns></returns>
		public static IContent GetContent(GameObject gameObject)
		{
			return GetContent(gameObject, true);
		}
		
		/// <summary>
		/// Gets an IContent from a gameobject.
		/// </summary>
		/// <param name="gameObject">The gameobject.</param>
		/// <param name="inChildren">Seach in children?</param>
		/// <returns></returns>
		public static IContent GetContent(GameObject gameObject, bool inChildren)
		{
			if (gameObject != null)
			{
				CombatantComponent comp = (inChildren ? gameObject.GetComponentInChildren<CombatantComponent>() : gameObject.GetComponent<CombatantComponent>());
				// The non-short-circuit & still evaluates both sides, which gives the same result
				// here since both are plain bools.
				if (comp == null & inChildren)
				{
					comp = gameObject.transform.root.GetComponentInChildren<CombatantComponent>();
				}
				if (comp != null)
				{
					return comp.combatant;
				}
				SceneObjectComponent[] comp2 = (inChildren ? gameObject.GetComponentsInChildren<SceneObjectComponent>() : gameObject.GetComponents<SceneObjectComponent>());
				// The array getters return an empty array rather than null, so this root fallback
				// is never reached for them.
				if (comp2 == null & inChildren)
				{
					comp2 = gameObject.transform.root.GetComponentsInChildren<SceneObjectComponent>();
				}
				if (comp2 != null)
				{
					for (int i = 0; i < comp2.Length; ++i)
					{
						if (comp2[i] != null && comp2[i].enabled)
						{
							// Components whose scene object is null are skipped so later
							// components can still match.
							IContent content = comp2[i].GetSceneObject();
							if (content != null)
							{
								return content;
							}
						}
					}
				}
				ItemCollector[] ic = (inChildren ? gameObject.GetComponentsInChildren<ItemCollector>() : gameObject.GetComponents<ItemCollector>());
				if (ic == null & inChildren)
				{
					ic = gameObject.transform.root.GetComponentsInChildren<ItemCollector>();
				}
				if (ic != null)
				{
					for (int i = 0; i < ic.Length; ++i)
					{
						// Box collectors are skipped; other collectors return their first item, so
						// ItemList must not be empty.
						if (ic[i] != null && ic[i].enabled && ic[i].collectionType != CollectionType.Box)
						{
							return ic[i].ItemList[0];
						}
					}
				}
				InteractionForwarder[] ib = (inChildren ? gameObject.GetComponentsInChildren<InteractionForwarder>() : gameObject.GetComponents<InteractionForwarder>());
				if (ib == null & inChildren)
				{
					ib = gameObject.transform.root.GetComponentsInChildren<InteractionForwarder>();
				}
				if (ib != null)
				{
					for (int i = 0; i < ib.Length; ++i)
					{
						if (ib[i] != null && ib[i].enabled)
						{
							// A forwarder counts only when its base interaction is a non-box item
							// collector.
							ItemCollector other = ib[i].baseInteraction as ItemCollector;
							if (other != null && other.collectionType != CollectionType.Box)
							{
								return other.ItemList[0];
							}
						}
					}
				}
				// Checked last, so combatants, scene objects and items take priority over an
				// occupied grid cell.
				BattleGridCellComponent bgc = (inChildren ? gameObject.GetComponentInChildren<BattleGridCellComponent>() : gameObject.GetComponent<BattleGridCellComponent>());
				if (bgc == null & inChildren)
				{
					bgc = gameObject.transform.root.GetComponentInChildren<BattleGridCellComponent>();
				}
				if (bgc != null)
				{
					if (bgc.Combatant != null)
					{
						return bgc.Combatant;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the first content of a gameobject list.
		/// </summary>
		/// <returns>The first content.</returns>
		/// <param name="list">List.</param>
		public static IContent GetFirstContent(List<GameObject> list)
		{
			// The list must not be null; null entries are handled by GetContent.
			for (int i = 0; i < list.Count; ++i)
			{
				IContent content = ComponentHelper.GetContent(list[i], true);
				if (content != null)
				{
					return content;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Gets an ICustomTextCodes from a gameobject.
		/// </summary>
		/// <param name="gameObject">The gameobject.</param>
		/// <param name="inChildren">Seach in children?</param>
		/// <returns></returns>
		public static ICustomTextCodes GetTextCodes(GameObject gameObject, bool inChildren)
		{
			if (gameObject != null)
			{
				CombatantComponent comp = (inChildren ? gameObject.GetComponentInChildren<CombatantComponent>() : gameObject.GetComponent<CombatantComponent>());
				if (comp == null & inChildren)
				{
					comp = gameObject.transform.root.GetComponentInChildren<CombatantComponent>();
				}
				if (comp != null)
				{
					return comp.combatant;
				}
				SceneObjectComponent[] comp2 = (inChildren ? gameObject.GetComponentsInChildren<SceneObjectComponent>() : gameObject.GetComponents<SceneObjectComponent>());
				if (comp2 == null & inChildren)
				{
					comp2 = gameObject.transform.root.GetComponentsInChildren<SceneObjectComponent>();
				}
				if (comp2 != null)
				{
					for (int i = 0; i < comp2.Length; ++i)
					{
						if (comp2[i] != null && comp2[i].enabled)
						{
							// Unlike GetContent, the scene object component itself is returned,
							// without checking its scene object.
							return comp2[i];
						}
					}
				}
				BattleGridCellComponent bgc = (inChildren ? gameObject.GetComponentInChildren<BattleGridCellComponent>() : gameObject.GetComponent<BattleGridCellComponent>());
				if (bgc == null & inChildren)
				{
					bgc = gameObject.transform.root.GetComponentInChildren<BattleGridCellComponent>();
				}
				if (bgc != null)
				{
					if (bgc.Combatant != null)
					{
						return bgc.Combatant;
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Gets the first content of a gameobject list.
		/// </summary>
		/// <returns>The first content.</returns>
		/// <param name="list">List.</param>
		public static ICustomTextCodes GetFirstTextCodes(List<GameObject> list)
		{
			for (int i = 0; i < list.Count; ++i)
			{
				ICustomTextCodes content = ComponentHelper.GetTextCodes(list[i], true);
				if (content != null)
				{
					return content;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the scene object component from an object.
		/// Only works ontop of the object, not in children or parents.
		/// </summary>
		/// <param name="instance">The instance.</param>
		/// <returns></returns>
		public static SceneObjectComponent GetSceneObjectComponent(object instance)
		{
			// Only combatants and game objects search children; any other type gives null.
			if (instance is SceneObjectComponent)
			{
				return (SceneObjectComponent)instance;
			}
			else if (instance is Combatant)
			{
				Combatant combatant = (Combatant)instance;
				if (combatant.GameObject != null)
				{
					SceneObjectComponent[] components = combatant.GameObject.GetComponentsInChildren<SceneObjectComponent>();
					if (components != null)
					{
						for (int i = 0; i < components.Length; ++i)
						{
							if (components[i] != null && components[i].enabled)
							{
								return components[i];
							}
						}
					}
				}
			}
			else if (instance is GameObject)
			{
				SceneObjectComponent[] components = ((GameObject)instance).GetComponentsInChildren<SceneObjectComponent>();
				if (components != null)
				{
					for (int i = 0; i < components.Length; ++i)
					{
						if (components[i] != null && components[i].enabled)
						{
							return components[i];
						}
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Start all particle emitter and systems.
		/// </summary>
		/// <param name="gameObject">Particle-GameObject.</param>
		/// <param name="emit">Emit Particles?</param>
		public static void EmitParticles(GameObject gameObject, bool emit)
		{
			if (gameObject != null)
			{
				ParticleEmitter[] pes = gameObject.GetComponentsInChildren<ParticleEmitter>();
				if (pes != null)
				{
					for (int i = 0; i < pes.Length; ++i)
					{
						// Legacy emitters are toggled by the emit flag, while particle systems are
						// played or stopped with their children.
						pes[i].emit = emit;
					}
				}
				ParticleSystem[] pss = gameObject.GetComponentsInChildren<ParticleSystem>();
				if (pss != null)
				{
					for (int i = 0; i < pss.Length; ++i)
					{
						if (emit)
						{
							pss[i].Play(true);
						}
						else
						{
							pss[i].Stop(true);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Start all particle emitter and systems after the specified delay-time.
		/// </summary>
		/// <param name="gameObject">Particle-GameObject.</param>
		/// <param name="emit">Emit Particles?</param>
		/// <param name="time">Delay-Time in seconds.</param>
		public static void EmitParticlesAfter(GameObject gameObject, bool emit, float time)
		{
			// The coroutine runs on the ORK host, so this call returns immediately.
			ORK.StartCoroutine(EmitParticlesAfter2(gameObject, emit, time));
		}
		
		/// <summary>
		/// Coroutine.
		/// </summary>
		/// <param name="gameObject">Particle-GameObject.</param>
		/// <param name="emit">Emit Particles?</param>
		/// <param name="time">Delay-Time in seconds.</param>
		private static IEnumerator EmitParticlesAfter2(GameObject gameObject, bool emit, float time)
		{
			if (gameObject != null)
			{
				// Negative delays are clamped to 0.
				yield return new WaitForSeconds((time > 0 ? time : 0));
				// Checked again after the wait because the object may have been destroyed
				// meanwhile.
				if (gameObject != null)
				{
					ParticleEmitter[] pes = gameObject.GetComponentsInChildren<ParticleEmitter>();
					if (pes != null)
					{
						for (int i = 0; i < pes.Length; ++i)
						{
							pes[i].emit = emit;
						}
					}
					ParticleSystem[] pss = gameObject.GetComponentsInChildren<ParticleSystem>();
					if (pss != null)
					{
						for (int i = 0; i < pss.Length; ++i)
						{
							if (emit)
							{
								pss[i].Play(true);
							}
							else
							{
								pss[i].Stop(true);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Start all particle emitter and systems and destroy after they are done.
		/// </summary>
		/// <param name="gameObject">Particle-GameObject.</param>
		/// <param name="emit">Emit Particles?</param>
		/// <param name="destroyTime">Delay-Time for the destruction in seconds.</param>
		public static void EmitParticles(GameObject gameObject, bool emit, float destroyTime)
		{
			if (gameObject != null)
			{
				ParticleEmitter[] pes = gameObject.GetComponentsInChildren<ParticleEmitter>();
				if (pes != null)
				{
					for (int i = 0; i < pes.Length; ++i)
					{
						pes[i].emit = emit;
					}
				}
				ParticleSystem[] pss = gameObject.GetComponentsInChildren<ParticleSystem>();
				if (pss != null)
				{
					for (int i = 0; i < pss.Length; ++i)
					{
						if (emit)
						{
							pss[i].Play(true);
						}
						else
						{
							pss[i].Stop(true);
						}
					}
				}
				// A destroy time of 0 or less destroys the object at once, so particles started
				// here may never be seen.
				if (destroyTime > 0)
				{
					UnityWrapper.Destroy(gameObject, destroyTime);
				}
				else
				{
					UnityWrapper.Destroy(gameObject);
				}
			}
		}
		
		/// <summary>
		/// Enable all components of type in children of gameObject.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="gameObject">GameObject.</param>
		/// <param name="enable">Enable?</param>
		public static void EnableComponentsInChildren<T>(GameObject gameObject, bool enable)
			where T : Behaviour
		{
			if (gameObject != null)
			{
				T[] components = gameObject.GetComponentsInChildren<T>();
				if (components != null)
				{
					for (int i = 0; i < components.Length; ++i)
					{
						components[i].enabled = enable;
					}
				}
			}
		}
		
		/// <summary>
		/// Enables all Collider-components in children of gameObject.
		/// </summary>
		/// <param name="gameObject">GameObject.</param>
		/// <param name="enable">Enable?</param>
		public static void EnableCollidersInChildren(GameObject gameObject, bool enable)
		{
			if (gameObject != null)
			{
				Collider[] components = gameObject.GetComponentsInChildren<Collider>();
				if (components != null)
				{
					for (int i = 0; i < components.Length; ++i)
					{
						components[i].enabled = enable;
					}
				}
			}
		}
		
		/// <summary>
		/// Enables a component with type.
		/// </summary>
		/// <param name="component">The component.</param>
		/// <param name="enable">Enable?</param>
		public static void EnableComponent(Component component, bool enable)
		{
			if (component != null)
			{
				// Each type is checked separately because enabled is not declared on Component
				// itself; other component types are left unchanged.
				if (component is Behaviour)
				{
					((Behaviour)component).enabled = enable;
				}
				else if (component is Collider)
				{
					((Collider)component).enabled = enable;
				}
				else if (component is Collider2D)
				{
					((Collider2D)component).enabled = enable;
				}
				else if (component is Renderer)
				{
					((Renderer)component).enabled = enable;
				}
				else if (component is ParticleEmitter)
				{
					((ParticleEmitter)component).enabled = enable;
				}
				else if (component is LODGroup)
				{
					((LODGroup)component).enabled = enable;
				}
			}
		}
	}
}
