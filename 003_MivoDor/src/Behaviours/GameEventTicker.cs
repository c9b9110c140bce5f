using UnityEngine;
using MivoDor.Events;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Starts game events from game event assets; each start runs a new game event.
	/// </summary>
	public class GameEventTicker : MonoBehaviour
	{
		/// <summary>
		/// Starts a game event.
		/// </summary>
		/// <param name="asset">The game event asset.</param>
		/// <param name="eventObject">The object the event runs on (game object, component or combatant).</param>
		/// <param name="startingObject">The object that started the event (game object, component or combatant).</param>
		public void StartEvent(ORKGameEvent asset, object eventObject, object startingObject)
		{
			this.StartEvent(asset, eventObject, startingObject, null, null, false, null);
		}

		/// <summary>
		/// Starts a game event with selected data.
		/// </summary>
		/// <param name="asset">The game event asset.</param>
		/// <param name="eventObject">The object the event runs on.</param>
		/// <param name="startingObject">The object that started the event.</param>
		/// <param name="selectedData">The selected data, null for new selected data.</param>
		/// <param name="inPause">Waiting times also pass while the game is paused.</param>
		public void StartEvent(ORKGameEvent asset, object eventObject, object startingObject,
			SelectedDataHandler selectedData, bool inPause)
		{
			this.StartEvent(asset, eventObject, startingObject, selectedData, null, inPause, null);
		}

		/// <summary>
		/// Starts a game event on an object that also starts it, calling back when it ended.
		/// </summary>
		/// <param name="asset">The game event asset.</param>
		/// <param name="eventObject">The object the event runs on and that starts it.</param>
		/// <param name="selectedData">The selected data, null for new selected data.</param>
		/// <param name="inPause">Waiting times also pass while the game is paused.</param>
		/// <param name="finishedCallback">Called when the event ended, can be null.</param>
		public void StartEvent(ORKGameEvent asset, object eventObject, SelectedDataHandler selectedData,
			bool inPause, Notify finishedCallback)
		{
			this.StartEvent(asset, eventObject, eventObject, selectedData, null, inPause, finishedCallback);
		}

		/// <summary>
		/// Starts a game event on this object for a starter that is told when the event ended.
		/// </summary>
		/// <param name="asset">The game event asset.</param>
		/// <param name="starter">The starter, notified when the event ended.</param>
		/// <param name="startingObject">The object that started the event.</param>
		/// <param name="selectedData">The selected data, null for new selected data.</param>
		/// <param name="inPause">Waiting times also pass while the game is paused.</param>
		public void StartEvent(ORKGameEvent asset, IEventStarter starter, GameObject startingObject,
			SelectedDataHandler selectedData, bool inPause)
		{
			GameEvent gameEvent = new GameEvent();
			gameEvent.LoadEvent(asset);
			gameEvent.StartEvent(starter, this.gameObject, startingObject, selectedData, null, inPause, null);
		}

		/// <summary>
		/// Starts a game event.
		/// </summary>
		/// <param name="asset">The game event asset.</param>
		/// <param name="eventObject">The object the event runs on.</param>
		/// <param name="startingObject">The object that started the event.</param>
		/// <param name="selectedData">The selected data, null for new selected data.</param>
		/// <param name="localVariables">The local variables, null for new local variables.</param>
		/// <param name="inPause">Waiting times also pass while the game is paused.</param>
		/// <param name="finishedCallback">Called when the event ended, can be null.</param>
		public void StartEvent(ORKGameEvent asset, object eventObject, object startingObject,
			SelectedDataHandler selectedData, VariableHandler localVariables, bool inPause, Notify finishedCallback)
		{
			GameEvent gameEvent = new GameEvent();
			gameEvent.LoadEvent(asset);
			gameEvent.StartEvent(null, eventObject, startingObject, selectedData, localVariables, inPause, finishedCallback);
		}
	}
}
