using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Spawns a prefab of the event at game objects; the event keeps the spawned instances, which
	/// following steps use as 'Prefab' objects.
	/// </summary>
	[ORKEditorHelp("Spawn Prefab", "Spawns a prefab of the event at the position and rotation of game objects.\n" +
		"The event keeps track of the spawned instances of each prefab (the first has ID 0, the second ID 1, etc.), " +
		"they can be used by the following steps as 'Prefab' objects.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game Object/Prefab")]
	public class SpawnPrefabStep : BaseEventStep
	{
		[ORKEditorHelp("Prefab", "Select the prefab that will be spawned.", "")]
		[ORKEditorInfo(isTabPopup = true, tabPopupID = 2)]
		public int prefabID = 0;

		[ORKEditorInfo(separator = true, labelText = "Spawn At", callbackBefore = "info:spawnprefab")]
		public EventObjectSetting spawnAt = new EventObjectSetting();

		[ORKEditorHelp("Offset", "The offset added to the position of the game object.", "")]
		public Vector3 offset = Vector3.zero;


		/// <summary>
		/// Spawns the prefab at each of the game objects.
		/// </summary>
		/// <param name="baseEvent">The event that executes the step.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			List<GameObject> list = this.spawnAt.GetObject(baseEvent);
			for(int i = 0; i < list.Count; i++)
			{
				if(list[i] != null)
				{
					baseEvent.SpawnPrefab(this.prefabID, list[i].transform.position + this.offset,
						list[i].transform.rotation);
				}
			}
			baseEvent.StepFinished(this.next);
		}

		/// <summary>
		/// Gets the node details: the prefab and where it's spawned.
		/// </summary>
		public override string GetNodeDetails()
		{
			return "Prefab " + this.prefabID + " at " + this.spawnAt.GetInfoText();
		}
	}
}
