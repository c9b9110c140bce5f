using UnityEngine;
namespace MivoDor
{
	/// <summary>
	/// Key event setting.
	/// </summary>
	public class KeyEventSetting : BaseData
	{
		/// <summary>
		/// The key of the event.
		/// </summary>
		[ORKEditorHelp("Event Key", "Define the key that identifies these events.\n" +
			"The events will be used by 'Custom Combatant Event' nodes using a matching key.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string eventKey = "";
		
		/// <summary>
		/// The game event asset.
		/// </summary>
		[ORKEditorHelp("Game Event", "Select the game event asset that will be used.\n" +
			"The ability/item/equipment is available as (local) selected data via the key 'action'.", "")]
		public AssetSource<ORKGameEvent> gameEvent = new AssetSource<ORKGameEvent>();
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.KeyEventSetting"/> class.
		/// </summary>
		public KeyEventSetting()
		{
		}
		
		/// <summary>
		/// Starts the event.
		/// </summary>
		/// <param name="eventObject">Event object.</param>
		/// <param name="startingObject">Starting object.</param>
		/// <param name="selectedData">Selected data.</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="finishedCallback">Finished callback.</param>
		public void StartEvent(object eventObject, object startingObject, SelectedDataHandler selectedData, VariableHandler localVariables, Notify finishedCallback)
		{
			// Records whether the callback went to the ticker, so it is either handed over there
			// or invoked below, never both.
			bool notified = false;
			if (Application.isPlaying)
			{
				// The asset source yields the game event asset, which is null when none is set.
				ORKGameEvent asset = this.gameEvent;
				if (asset != null)
				{
					notified = true;
					ORK.GameEventTicker.StartEvent(asset, eventObject, startingObject, selectedData, localVariables, false, finishedCallback);
				}
			}
			// Outside play mode or without an asset no event runs, so the callback fires at once
			// and the caller is not left waiting.
			if (notified == false && finishedCallback != null)
			{
				finishedCallback();
			}
		}
	}
}
