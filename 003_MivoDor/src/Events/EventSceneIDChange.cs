using MivoDor;
using MivoDor.Behaviours;
using UnityEngine;

namespace MivoDor.Events
{
	/// <summary>
	/// Event with scene ID change.
	/// </summary>
	public class EventSceneIDChange : BaseData
	{
		/// <summary>
		/// The type of the scene ID.
		/// </summary>
		[ORKEditorHelp("Scene ID Type", "Select the type of the scene ID that will be changed:\n- Item: The scene ID of an item collector.\n- Battle: The scene ID of a battle or combatant spawner.", "")]
		public SceneIDChangeType type = SceneIDChangeType.Item;
		/// <summary>
		/// The scene ID.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Scene ID")]
		public EventInteger sceneID = new EventInteger();
		/// <summary>
		/// Remove the scene ID.
		/// </summary>
		[ORKEditorHelp("Remove", "The scene ID will be removed, making the scene content available again.", "")]
		public bool remove = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Events.EventSceneIDChange"/> class.
		/// </summary>
		public EventSceneIDChange()
		{
		}

		/// <summary>
		/// Change the ID at the specified scene.
		/// </summary>
		/// <param name="sceneName">Scene name.</param>
		/// <param name="baseEvent">Base event.</param>
		public void Change(string sceneName, BaseEvent baseEvent)
		{
			// The flag passed on is the inverse of remove. With the default remove = false, the ID
			// is marked collected or finished. With remove = true, the mark is taken off so the
			// content is available again. A type other than Item or Battle does nothing.
			if (SceneIDChangeType.Item == this.type)
			{
				ORK.Game.Scene.ItemCollected(sceneName, this.sceneID.GetValue(baseEvent), !this.remove);
			}
			else if (SceneIDChangeType.Battle == this.type)
			{
				ORK.Game.Scene.BattleFinished(sceneName, this.sceneID.GetValue(baseEvent), !this.remove);
			}
		}
	}
}
