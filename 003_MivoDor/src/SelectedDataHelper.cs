using System.Collections.Generic;
using MivoDor.Behaviours;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Selected data helper class.
	/// </summary>
	public static class SelectedDataHelper
	{
		/// <summary>
		/// The action constant.
		/// </summary>
		public static string Action = "action";

		/// <summary>
		/// Creates the selected data.
		/// </summary>
		/// <returns>The selected data.</returns>
		/// <param name="key">Key.</param>
		/// <param name="data">Data.</param>
		public static SelectedDataHandler CreateSelectedData(string key, object data)
		{
			// For null data this returns null rather than an empty handler, so callers must check
			// the result.
			if (data != null)
			{
				return new SelectedDataHandler(key, data);
			}

			return null;
		}


		/// <summary>
		/// Getting the first data of type T.
		/// </summary>
		/// <returns>The first data of type T.</returns>
		/// <param name="data">Data.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static T GetFirst<T>(List<object> data)
		{
			if (data != null)
			{
				for (int i = 0; i < data.Count; ++i)
				{
					// The direct type test comes before the action test. When T matches BaseAction
					// itself, for example T = object, the action is returned rather than its
					// shortcut.
					if (data[i] is T)
					{
						return (T) data[i];
					}
					else if (data[i] is BaseAction)
					{
						var action = (BaseAction) data[i];
						// If an action's shortcut is not a T, the loop moves on instead of
						// stopping at the action.
						if (action.Shortcut is T)
						{
							return (T) action.Shortcut;
						}
					}
				}
			}

			// For value types this is zero or an empty struct, so a stored default value cannot be
			// told apart from no match.
			return default(T);
		}

		/// <summary>
		/// Getting all data of type T as list.
		/// </summary>
		/// <returns>The result as list.</returns>
		/// <param name="data">Data.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static List<T> Get<T>(List<object> data)
		{
			var dataList = new List<T>();
			// This starts from a fresh list, so the result holds only matches from data. It is
			// empty, not null, when data is null.
			Get(data, ref dataList);

			return dataList;
		}

		/// <summary>
		/// Getting all data of type T as list.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="dataList">Data list.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static void Get<T>(List<object> data, ref List<T> dataList)
		{
			// This appends to dataList without clearing it, so repeated calls add up and
			// duplicates are kept. dataList must not be null, or Add throws.
			if (data != null)
			{
				for (int i = 0; i < data.Count; ++i)
				{
					if (data[i] is T)
					{
						dataList.Add((T) data[i]);
					}
					else if (data[i] is BaseAction)
					{
						var action = data[i] as BaseAction;
						if (action.Shortcut is T)
						{
							dataList.Add((T) action.Shortcut);
						}
					}
				}
			}
		}


		/// <summary>
		/// Getting the first class that has been specified.
		/// </summary>
		/// <returns>The first class that has been specified.</returns>
		/// <param name="data">Data.</param>
		/// <param name="className">The name of the class.</param>
		public static object GetFirstClass(List<object> data, string className)
		{
			if (data != null)
			{
				// An unknown class name resolves to null and yields null here, the same as finding
				// no match.
				var type = ORK.Core.TypeHandler.GetType(className);
				if (type != null)
				{
					for (int i = 0; i < data.Count; ++i)
					{
						if (data[i] != null)
						{
							// Subclasses and implementing types also match. Unlike GetFirst,
							// entries inside actions are not checked.
							if (type.IsAssignableFrom(data[i].GetType()))
							{
								return data[i];
							}
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Gets all of the classes that has been specified as result.
		/// </summary>
		/// <returns>The matching classes.</returns>
		/// <param name="data">Data.</param>
		/// <param name="className">The name of the class.</param>
		public static List<object> GetClass(List<object> data, string className)
		{
			var dataList = new List<object>();
			GetClass(data, ref dataList, className);

			return dataList;
		}

		/// <summary>
		/// Gets all of the classes that has been specified as result.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="dataList">Data list.</param>
		/// <param name="className">The name of the class.</param>
		public static void GetClass(List<object> data, ref List<object> dataList, string className)
		{
			if (data != null)
			{
				// An unknown class name leaves dataList unchanged. Matches are appended to
				// whatever it already holds.
				var type = ORK.Core.TypeHandler.GetType(className);
				if (type != null)
				{
					for (int i = 0; i < data.Count; ++i)
					{
						if (data[i] != null)
						{
							if (type.IsAssignableFrom(data[i].GetType()))
							{
								dataList.Add(data[i]);
							}
						}
					}
				}
			}
		}


		/// <summary>
		/// Gets the first variable handler.
		/// </summary>
		/// <returns>The first variable handler.</returns>
		/// <param name="data">Data.</param>
		public static VariableHandler GetFirstVariableHandler(List<object> data)
		{
			if (data != null)
			{
				for (int i = 0; i < data.Count; ++i)
				{
					if (data[i] is VariableHandler)
					{
						return (VariableHandler) data[i];
					}
					else if (data[i] is GameObject)
					{
						// A game object with no variables component in its children is skipped,
						// and the search goes on to the next entry.
						var handler = ObjectVariablesComponent.GetInChildren((GameObject) data[i]);
						if (handler != null)
						{
							return handler;
						}
					}
					else if (data[i] is IVariableSource)
					{
						// This branch returns Variables even when it is null, so an
						// IVariableSource entry always ends the search and later entries are never
						// looked at.
						return ((IVariableSource) data[i]).Variables;
					}
					else if (data[i] is BaseAction)
					{
						// Any action ends the search, whether or not it holds a handler. An action
						// that is itself an IVariableSource was already taken by the branch above.
						var action = data[i] as BaseAction;
						if (action.Shortcut is IVariableSource)
						{
							return ((IVariableSource) action.Shortcut).Variables;
						}
						else
						{
							// This falls back to the action's own variables when its shortcut has
							// none. The value is returned even if null.
							return action.Variables;
						}
					}
					
				}
			}

			return null;
		}

		/// <summary>
		/// Gets all variable handlers as data list.
		/// </summary>
		/// <returns>The data list.</returns>
		/// <param name="data">Data.</param>
		public static List<VariableHandler> GetVariableHandlers(List<object> data)
		{
			var handlers = new List<VariableHandler>();
			GetVariableHandlers(data, ref handlers);

			return handlers;
		}

		/// <summary>
		/// Gets all variable handlers.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="handlers">Handlers.</param>
		public static void GetVariableHandlers(List<object> data, ref List<VariableHandler> handlers)
		{
			if (data != null)
			{
				for (int i = 0; i < data.Count; ++i)
				{
					if (data[i] is VariableHandler)
					{
						// Results are appended to handlers, so the caller must pass a non-null
						// list and clear it if needed.
						handlers.Add((VariableHandler) data[i]);
					}
					else if (data[i] is UnityEngine.GameObject)
					{
						var handler = ObjectVariablesComponent.GetInChildren((GameObject) data[i]);
						if (handler != null)
						{
							handlers.Add(handler);
						}
					}
					else if (data[i] is IVariableSource)
					{
						// Unlike the game object branch above, this adds Variables without a null
						// check, so the list can hold null entries.
						handlers.Add(((IVariableSource) data[i]).Variables);
					}
					else if (data[i] is BaseAction)
					{
						var action = data[i] as BaseAction;
						if (action.Shortcut is IVariableSource)
						{
							handlers.Add(((IVariableSource) action.Shortcut).Variables);
						}
						else
						{
							// Every action adds exactly one entry, either its shortcut's variables
							// or its own, which may be null.
							handlers.Add(action.Variables);
						}
					}
				}
			}
		}


		/// <summary>
		/// Gets all of the game objects that has been stored.
		/// </summary>
		/// <returns>The game objects.</returns>
		/// <param name="data">Data.</param>
		public static List<GameObject> GetGameObjects(List<object> data)
		{
			var gameObjects = new List<GameObject>();
			GetGameObjects(data, ref gameObjects);

			return gameObjects;
		}

		/// <summary>
		/// Gets all of the game objects that has been stored.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="gameObjects">Game objects.</param>
		public static void GetGameObjects(List<object> data, ref List<GameObject> gameObjects)
		{
			if (data != null)
			{
				for (int i = 0; i < data.Count; ++i)
				{
					if (data[i] is GameObject)
					{
						gameObjects.Add((GameObject) data[i]);
					}
					else if (data[i] is Combatant)
					{
						var combatant = (Combatant) data[i];

						// A combatant without a game object adds nothing. Actions are not searched
						// here.
						if (combatant.GameObject != null)
						{
							gameObjects.Add(combatant.GameObject);
						}
					}
				}
			}
		}


		/// <summary>
		/// Getting the first combatant that has been stored.
		/// </summary>
		/// <returns>The combatant.</returns>
		/// <param name="data">Data.</param>
		public static Combatant GetFirstCombatant(List<object> data)
		{
			if (data != null)
			{
				for (int i = 0; i < data.Count; ++i)
				{
					if (data[i] is Combatant)
					{
						return (Combatant) data[i];
					}
					else if (data[i] is GameObject)
					{
						// A game object with no combatant is skipped, and the search goes on.
						var combatant = ComponentHelper.GetCombatant((UnityEngine.GameObject) data[i]);
						if (combatant != null)
						{
							return combatant;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Gets all of the combatants that has been stored.
		/// </summary>
		/// <returns>The combatants.</returns>
		/// <param name="data">Data.</param>
		public static List<Combatant> GetCombatants(List<object> data)
		{
			var combatants = new List<Combatant>();
			GetCombatants(data, ref combatants);

			return combatants;
		}

		/// <summary>
		/// Gets all of the combatants that has been stored.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="combatants">Combatants.</param>
		public static void GetCombatants(List<object> data, ref List<Combatant> combatants)
		{
			if (data != null)
			{
				for (int i = 0; i < data.Count; ++i)
				{
					if (data[i] is Combatant)
					{
						combatants.Add((Combatant) data[i]);
					}
					else if (data[i] is UnityEngine.GameObject)
					{
						// Only game objects that resolve to a combatant are added, so the result
						// can be shorter than the input.
						var combatant = ComponentHelper.GetCombatant((UnityEngine.GameObject) data[i]);
						if (combatant != null)
						{
							combatants.Add(combatant);
						}
					}
				}
			}
		}


		/// <summary>
		/// Getting the first shortcut that has been stored.
		/// </summary>
		/// <returns>The shortcut.</returns>
		/// <param name="data">Data.</param>
		public static IShortcut GetFirstShortcut(List<object> data)
		{
			if (data != null)
			{
				for (int i = 0; i < data.Count; ++i)
				{
					if (data[i] is IShortcut)
					{
						return (IShortcut) data[i];
					}
					else if (data[i] is BaseAction)
					{
						var action = (BaseAction) data[i];
						// An action without a shortcut is skipped rather than ending the search.
						if (action.Shortcut != null)
						{
							return action.Shortcut;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Gets all of the shortcuts that has been stored.
		/// </summary>
		/// <returns>The shortcuts.</returns>
		/// <param name="data">Data.</param>
		public static List<IShortcut> GetShortcuts(List<object> data)
		{
			var shortcuts = new List<IShortcut>();
			GetShortcuts(data, ref shortcuts);

			return shortcuts;
		}

		/// <summary>
		/// Gets all of the shortcuts that has been stored.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="shortcuts">Shortcuts.</param>
		public static void GetShortcuts(List<object> data, ref List<IShortcut> shortcuts)
		{
			if (data != null)
			{
				for (int i = 0; i < data.Count; ++i)
				{
					if (data[i] is IShortcut)
					{
						shortcuts.Add((IShortcut) data[i]);
					}
					else if (data[i] is BaseAction)
					{
						var action = (BaseAction) data[i];
						if (action.Shortcut != null)
						{
							shortcuts.Add(action.Shortcut);
						}
					}
				}
			}
		}


		/// <summary>
		/// Gets all of the ability shortcuts that has been stored.
		/// </summary>
		/// <returns>The ability shortcuts.</returns>
		/// <param name="data">Data.</param>
		public static List<AbilityShortcut> GetAbilities(List<object> data)
		{
			var abilities = new List<AbilityShortcut>();
			GetAbilities(data, ref abilities);

			return abilities;
		}

		/// <summary>
		/// Gets all of the ability shortcuts that has been stored.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="abilities">Abilities.</param>
		public static void GetAbilities(List<object> data, ref List<AbilityShortcut> abilities)
		{
			if (data != null)
			{
				for (int i = 0; i < data.Count; ++i)
				{
					if (data[i] is AbilityShortcut)
					{
						abilities.Add((AbilityShortcut) data[i]);
					}
					else if (data[i] is BaseAction)
					{
						var action = (BaseAction) data[i];
						if (action.Shortcut is AbilityShortcut)
						{
							abilities.Add((AbilityShortcut) action.Shortcut);
						}
					}
				}
			}
		}


		/// <summary>
		/// Getting the first equipment shortcut that has been stored.
		/// </summary>
		/// <returns>The equipment shortcut.</returns>
		/// <param name="data">Data.</param>
		public static EquipShortcut GetFirstEquipment(List<object> data)
		{
			if (data != null)
			{
				for (int i = 0; i < data.Count; ++i)
				{
					// Only equipment stored directly counts. Equipment held by an action is not
					// found here.
					if (data[i] is EquipShortcut)
					{
						return (EquipShortcut) data[i];
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Gets all of the equipment shortcuts that has been stored.
		/// </summary>
		/// <returns>The equipment shortcuts.</returns>
		/// <param name="data">Data.</param>
		public static List<EquipShortcut> GetEquipment(List<object> data)
		{
			var equipment = new List<EquipShortcut>();
			GetEquipment(data, ref equipment);

			return equipment;
		}

		/// <summary>
		/// Gets all of the equipment shortcuts that has been stored.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="equipment">Equipment.</param>
		public static void GetEquipment(List<object> data, ref List<EquipShortcut> equipment)
		{
			if (data != null)
			{
				for (int i = 0; i < data.Count; ++i)
				{
					// As in GetFirstEquipment, shortcuts inside actions are not collected.
					if (data[i] is EquipShortcut)
					{
						equipment.Add((EquipShortcut) data[i]);
					}
				}
			}
		}


		/// <summary>
		/// Gets all of the item shortcuts that has been stored.
		/// </summary>
		/// <returns>The item shortcuts.</returns>
		/// <param name="data">Data.</param>
		public static List<ItemShortcut> GetItems(List<object> data)
		{
			var items = new List<ItemShortcut>();
			GetItems(data, ref items);

			return items;
		}

		/// <summary>
		/// Gets all of the item shortcuts that has been stored.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="items">Items.</param>
		public static void GetItems(List<object> data, ref List<ItemShortcut> items)
		{
			if (data != null)
			{
				for (int i = 0; i < data.Count; ++i)
				{
					if (data[i] is ItemShortcut)
					{
						items.Add((ItemShortcut) data[i]);
					}
					else if (data[i] is BaseAction)
					{
						var action = (BaseAction) data[i];
						// Actions holding other shortcut kinds are ignored.
						if (action.Shortcut is ItemShortcut)
						{
							items.Add((ItemShortcut) action.Shortcut);
						}
					}
				}
			}
		}
	}
}
