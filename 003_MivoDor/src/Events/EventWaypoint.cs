using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Events
{
	/// <summary>
	/// A waypoint of a game event: a position in the scene set by the starter or searched.
	/// </summary>
	public class EventWaypoint : BaseData
	{
		[ORKEditorHelp("Find Object", "The waypoint is searched in the scene when the event starts.\n" +
			"If disabled, the waypoint is set in the event interaction.", "")]
		public bool findObject = false;

		[ORKEditorLayout("findObject", true, endCheckGroup = true, autoInit = true)]
		public FindObjectSetting findObjectSetting;


		/// <summary>
		/// Gets the waypoint's game objects.
		/// </summary>
		/// <param name="gameEvent">The game event.</param>
		/// <param name="sceneObject">The object set for this waypoint by the starter.</param>
		public List<GameObject> GetObjects(GameEvent gameEvent, GameObject sceneObject)
		{
			List<GameObject> list = new List<GameObject>();
			if(this.findObject)
			{
				if(this.findObjectSetting != null)
				{
					list.AddRange(this.findObjectSetting.Find(gameEvent.EventObject));
				}
			}
			else if(sceneObject != null)
			{
				list.Add(sceneObject);
			}
			return list;
		}
	}
}
