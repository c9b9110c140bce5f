namespace MivoDor.Events
{
	using System;
	using System.Collections.Generic;

	using UnityEngine;
	
	/// <summary>
	/// Found object setting.
	/// </summary>
	public class FoundObjectSetting : BaseData
	{
		/// <summary>
		/// The object key.
		/// </summary>
		[ORKEditorInfo(labelText="Object Key")]
		public EventString objectKey = new EventString();
		
		/// <summary>
		/// The change type.
		/// </summary>
		[ORKEditorHelp("Change Type", "Select how the found objects will be" +
			" changed:\n- Add: The objects will be added to the found" +
			" objects.\n- Remove: The objects will be removed from the" +
			" found objects.\n- Clear: All found objects will be removed." +
			"\n- Set: The objects will be set as found objects, removing" +
			" previous objects.", "")]
		[ORKEditorInfo(separator=true)]
		public ListChangeType changeType = ListChangeType.Add;
		
		/// <summary>
		/// Use global objects or not.
		/// </summary>
		[ORKEditorHelp("Use Global Objects", "Change a 'Global Objects' list" +
			" instead of a 'Found Objects' list.\n" +
			"Global objects are available in all events, while" +
			" found objects are only available in this event.", "")]
		public bool globalObjects = false;
		

		/// <summary>
		/// Creates a new instance of <see cref="FoundObjectSetting"/>.
		/// </summary>
		public FoundObjectSetting()
		{}
		
		
		/// <summary>
		/// True, if clear.
		/// </summary>
		/// <param name="baseEvent">The base event.</param>
		/// <returns></returns>
		public bool IsClear(BaseEvent baseEvent)
		{
			// This method performs the clear as a side effect and returns true, but only for the
			// Clear change type. For any other type nothing is changed and false is returned.
			if (ListChangeType.Clear == this.changeType)
			{
				if (this.globalObjects)
				{
					ORK.Game.ChangeGlobalObjects(objectKey.GetValue(baseEvent),
						null, this.changeType);
				}
				else
				{
					baseEvent.ChangeFoundObjects(objectKey.GetValue(baseEvent),
						null, this.changeType);
				}
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// True, if clear and then store.
		/// </summary>
		/// <param name="list">The object list.</param>
		/// <param name="baseEvent">The base event.</param>
		/// <returns></returns>
		public bool IsClearAdd(List<GameObject> list, BaseEvent baseEvent)
		{
			// With Clear, the list is still stored: the key is emptied first and the objects are
			// added afterwards, which acts like a Set with this list. Swapping the two calls would
			// leave the key empty.
			if (ListChangeType.Clear == this.changeType)
			{
				if (this.globalObjects)
				{
					ORK.Game.ChangeGlobalObjects(objectKey.GetValue(baseEvent),
						null, this.changeType);
					ORK.Game.ChangeGlobalObjects(objectKey.GetValue(baseEvent),
						list, ListChangeType.Add);
				}
				else
				{
					baseEvent.ChangeFoundObjects(objectKey.GetValue(baseEvent),
						null, this.changeType);
					baseEvent.ChangeFoundObjects(objectKey.GetValue(baseEvent),
						list, ListChangeType.Add);
				}
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Store the specified gameObject.
		/// </summary>
		/// <param name="gameObject">The game object.</param>
		/// <param name="baseEvent">The base event.</param>
		public void Store(GameObject gameObject, BaseEvent baseEvent)
		{
			// A null game object is ignored instead of being stored as a one-item list.
			if (gameObject != null)
			{
				List<GameObject> list = new List<GameObject>();
				list.Add(gameObject);
				this.Store(list, baseEvent);
			}
		}
		
		/// <summary>
		/// Store the specified gameObject.
		/// </summary>
		/// <param name="list">The game object list.</param>
		/// <param name="baseEvent">The base event.</param>
		public void Store(List<GameObject> list, BaseEvent baseEvent)
		{
			// Global objects are shared by all events, while found objects belong to this event
			// only. The key is resolved again on every call.
			if (this.globalObjects)
			{
				ORK.Game.ChangeGlobalObjects(objectKey.GetValue(baseEvent), list,
					this.changeType);
			}
			else
			{
				baseEvent.ChangeFoundObjects(objectKey.GetValue(baseEvent), list,
					this.changeType);
			}
		}
		
		/// <summary>
		/// Gets the info text.
		/// </summary>
		/// <returns>
		/// The info text.
		/// </returns>
		public string GetInfoText()
		{
			// Gives text such as "Targets (Found Objects): Add".
			return this.objectKey.GetInfoText() +
					(this.globalObjects?" (Global Objects): ":
					" (Found Objects): ")+this.changeType.ToString();
		}
		
	}
}
