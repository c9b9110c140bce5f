namespace MivoDor.Events
{
	using System;
	using System.Collections.Generic;
	
	using UnityEngine;

	using MivoDor;
	using MivoDor.Behaviours;

	/// <summary>
	/// Event selected data.
	/// </summary>
	public class EventSelectedDataOrigin : BaseData
	{
		/// <summary>
		/// The object.
		/// </summary>
		[ORKEditorInfo(labelText = "Object",indent = true)]
		[ORKEditorLayout("origin", SelectedDataOrigin.Object,
			endCheckGroup=true,autoInit=true)]
		public EventObjectSetting fromObject;

		/// <summary>
		/// The Object ID.
		/// </summary>
		[ORKEditorInfo(labelText = "Object ID",indent = true)]
		[ORKEditorLayout("origin", SelectedDataOrigin.ObjectID,
			endCheckGroup = true, autoInit = true)]
		public EventString objectID;

		/// <summary>
		/// The origin of the data.
		/// </summary>
		[ORKEditorHelp("Data Origin", "Select the origin of the selected" +
			" data:" +
			"\n- Local: Local data is only used in a running event and" +
			" don't interfere with global data. The data will be gone once" +
			" the event ends." +
			"\n- Global: Global data is persistent and available everywhere," +
			" everytime." +
			"\n- Object: Object data is bound to objects in the scene by an" +
			" object ID (using an 'Object Variables' component)." +
			"\n- Object ID: Object data is bound to objects in the scene by" +
			" an object ID (using a defined object ID)." +
			"\n\nSelected data is not saved in save games.",
			"")]
		public SelectedDataOrigin origin = SelectedDataOrigin.Local;
		
		
		/// <summary>
		/// Creates a new instance of the 
		/// <see cref="EventSelectedDataOrigin"/> class.
		/// </summary>
		public EventSelectedDataOrigin()
		{}
		
		
		/// <summary>
		/// Gets the info text.
		/// </summary>
		/// <returns>
		/// The info text.
		/// </returns>
		public string GetInfoText()
		{
			return this.origin.ToString();
		}

		/// <summary>
		/// Gets the selected data handlers from the event.
		/// </summary>
		/// <param name="baseEvent">The base event.</param>
		/// <returns>
		/// The selected data handlers instance, if exist.
		/// </returns>
		public List<SelectedDataHandler> Get(BaseEvent baseEvent)
		{
			// A new list is built on every call, so changing it never affects another caller's
			// result.
			List<SelectedDataHandler> list = new List<SelectedDataHandler>();
			this.Get(baseEvent, list);
			return list;
		}


		/// <summary>
		/// Gets the selected data handlers from the event.
		/// </summary>
		/// <param name="baseEvent">The base event.</param>
		/// <param name="handlers">The list the handlers are added to.</param>
		public void Get(BaseEvent baseEvent, List<SelectedDataHandler> handlers)
		{
			// event data
			if (this.origin == SelectedDataOrigin.Local)
			{
				// Each Contains check keeps a handler from being added twice, even across calls
				// that share the list. This way counts and changes never hit one handler twice.
				if (!handlers.Contains(baseEvent.SelectedData))
				{
					handlers.Add(baseEvent.SelectedData);
				}
			}
			// variable instance (global)
			else if (SelectedDataOrigin.Global == this.origin)
			{
				if (!handlers.Contains(ORK.Game.SelectedData))
				{
					handlers.Add(ORK.Game.SelectedData);
				}
			}
			// variables of a game object
			else if (SelectedDataOrigin.Object == this.origin)
			{
				// The Object origin collects handlers from every Object Variables component on
				// each found object and its children, then from each found combatant. Null objects
				// and null combatants are skipped.
				List<GameObject> gameObjects = this.fromObject.GetObject(
					baseEvent);
				for (int i = 0; i < gameObjects.Count; i++)
				{
					if (gameObjects[i] != null)
					{
						ObjectVariablesComponent[] ovs =
							gameObjects[i].
								GetComponentsInChildren<
										ObjectVariablesComponent>();
						for (int k = 0; k < ovs.Length; k++)
						{
							SelectedDataHandler handler =
								ovs[k].SelectedData;
							if (!handlers.Contains(handler))
							{
								handlers.Add(handler);
							}
						}
					}
				}
				List<Combatant> combatants =
					this.fromObject.GetCombatant(baseEvent);
				for (int i = 0; i < combatants.Count; i++)
				{
					if (combatants[i] != null &&
						!handlers.Contains(combatants[i].SelectedData))
					{
						handlers.Add(combatants[i].SelectedData);
					}
				}
			}
			// variables with a given object ID (object id)
			else if (SelectedDataOrigin.ObjectID == this.origin)
			{
				// If the scene returns null for this ID, that null is added once. The aggregate
				// methods below skip null entries.
				SelectedDataHandler temp =
					ORK.Game.Scene.GetObjectSelectedData(
						this.objectID.GetValue(baseEvent));
				if (!handlers.Contains(temp))
				{
					handlers.Add(temp);
				}
			}
		}

		/// <summary>
		/// Gets the first item.
		/// </summary>
		/// <param name="baseEvent">The base event.</param>
		/// <returns></returns>
		public SelectedDataHandler GetFirst(BaseEvent baseEvent)
		{
			// event data
			if (this.origin == SelectedDataOrigin.Local)
			{
				return baseEvent.SelectedData;
			}
			// variable instance (global)
			else if (SelectedDataOrigin.Global == this.origin)
			{
				return ORK.Game.SelectedData;
			}
			// variables of a game object
			else if (SelectedDataOrigin.Object == this.origin)
			{
				// Objects are searched in order and combatants only when no object yields a
				// handler. The first non-null combatant's data is returned even if later objects
				// or combatants exist.
				List<GameObject> gameObjects = this.fromObject.GetObject(
					baseEvent);
				for (int i = 0; i < gameObjects.Count; i++)
				{
					if (gameObjects[i] != null)
					{
						SelectedDataHandler temp=
							ObjectVariablesComponent.
								GetSelectedDataInChildren(
									gameObjects[i]);
						if (temp != null)
						{
							return temp;
						}
					}
				}
				List<Combatant> combatants =
					this.fromObject.GetCombatant(baseEvent);
				for (int i = 0; i < combatants.Count; i++)
				{
					if (combatants[i] != null)
					{
						return combatants[i].SelectedData;
					}
				}
			}
			// variables with a given object ID (object id)
			else if (SelectedDataOrigin.ObjectID == this.origin)
			{
				return ORK.Game.Scene.GetObjectSelectedData(
					this.objectID.GetValue(baseEvent));
			}
			// Null is returned when the Object origin finds nothing, and for any origin not
			// handled above.
			return null;
		}

		/// <summary>
		/// Removes all selected data.
		/// </summary>
		/// <param name="baseEvent">The event instance.</param>
		public void Clear(BaseEvent baseEvent)
		{
			// event data
			if (this.origin == SelectedDataOrigin.Local)
			{
				baseEvent.SelectedData.Clear();
			}
			// variable instance (global)
			else if (SelectedDataOrigin.Global == this.origin)
			{
				ORK.Game.SelectedData.Clear();
			}
			// variables of a game object
			else if (SelectedDataOrigin.Object == this.origin)
			{
				List<GameObject> gameObjects = this.fromObject.GetObject(
					baseEvent);
				for (int i = 0; i < gameObjects.Count; i++)
				{
					if (gameObjects[i] != null)
					{
						ObjectVariablesComponent[] ovs =
							gameObjects[i].
								GetComponentsInChildren<
										ObjectVariablesComponent>();
						for (int k = 0; k < ovs.Length; k++)
						{
							ovs[k].SelectedData.Clear();
						}
					}
				}
				List<Combatant> combatants =
					this.fromObject.GetCombatant(baseEvent);
				for (int i = 0; i < combatants.Count; i++)
				{
					// Combatants without selected data are skipped instead of having their
					// SelectedData accessed.
					if (combatants[i] != null &&
						combatants[i].HasSelectedData)
					{
						combatants[i].SelectedData.Clear();
					}
				}
			}
			// selected data with a given object ID (object id)
			else if (SelectedDataOrigin.ObjectID == this.origin)
			{
				string id = this.objectID.GetValue(baseEvent);
				// The existence check comes first, so an unknown ID clears nothing instead of
				// going through GetObjectSelectedData.
				if (ORK.Game.Scene.ObjectSelectedDataExist(id))
				{
					ORK.Game.Scene.GetObjectSelectedData(id).Clear();
				}
			}
		}

		/// <summary>
		/// Clears the selected data with the given key.
		/// </summary>
		/// <param name="baseEvent">The base event.</param>
		/// <param name="selectedKey">The selected key.</param>
		public void Clear(BaseEvent baseEvent, string selectedKey)
		{
			// Unlike the overload without a key, this clears only the given key, on every resolved
			// handler.
			List<SelectedDataHandler> listHandler = this.Get(baseEvent);
			for (int i = 0; i < listHandler.Count; i++)
			{
				if (listHandler[i] != null)
				{
					listHandler[i].Change(selectedKey, null,
						ListChangeType.Clear);
				}
			}
		}
		
		/// <summary>
		/// Gets the count of selected data.
		/// </summary>
		/// <param name="baseEvent">The base event.</param>
		/// <param name="selectedKey">The data key.</param>
		/// <returns>
		/// The count of selected data.
		/// </returns>
		public int GetCount(BaseEvent baseEvent, string selectedKey)
		{
			// Counts from all handlers are summed. For example, two handlers holding 2 and 3 items
			// under the key give 5.
			int count = 0;
			List<SelectedDataHandler> listHandler = this.Get(baseEvent);
			for (int i = 0; i < listHandler.Count; i++)
			{
				if (listHandler[i] != null)
				{
					count += listHandler[i].GetCount(selectedKey);
				}
			}
			return count;
		}
		
		/// <summary>
		/// Gets the selected data.
		/// </summary>
		/// <param name="baseEvent">The base event.</param>
		/// <param name="selectedKey">The data key.</param>
		/// <returns>
		/// The selected data list.
		/// </returns>
		public List<object> GetSelectedData(BaseEvent baseEvent,
			string selectedKey)
		{
			List<object> data=new List<object>();
			List<SelectedDataHandler> listHandler = this.Get(baseEvent);
			for (int i = 0; i < listHandler.Count; i++)
			{
				if (listHandler[i] != null)
				{
					// Handlers returning null for the key are skipped. With nothing found, the
					// result is an empty list rather than null.
					List<object> temp=listHandler[i].Get(selectedKey);
					if(temp!=null)
					{
						data.AddRange(temp);
					}
				}
			}
			return data;
		}
		
		/// <summary>
		/// Change the selected data list.
		/// </summary>
		/// <param name="baseEvent">The base event.</param>
		/// <param name="selectedKey">The data key.</param>
		/// <param name="data">The data.</param>
		/// <param name="changeType">The change type.</param>
		public void Change(BaseEvent baseEvent, string selectedKey, object data,
			ListChangeType changeType)
		{
			// The same change is applied to every resolved handler. An Add with the Object origin
			// therefore adds the data to each component and combatant found.
			List<SelectedDataHandler> listHandler = this.Get(baseEvent);
			for (int i = 0; i < listHandler.Count; i++)
			{
				if (listHandler[i] != null)
				{
					listHandler[i].Change(selectedKey, data, changeType);
				}
			}
		}
	}
}
