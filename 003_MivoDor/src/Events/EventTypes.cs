/*
 * Declares event actor and object choices, a starter contract exposing its GameObject, and a step
 * contract ticked with a delta.
 */
using UnityEngine;

namespace MivoDor.Events
{
	public enum ActorType { Object, Player, Member, Camera, StartingObject, FoundObjects, GlobalObjects, SelectedData }

	public enum EventObjectType { Actor, Waypoint, Prefab, FoundObjects, GlobalObjects, SelectedData }

	public interface IEventStarter
	{
		void EventEnded();

		void DontDestroy();

		void OnSceneLoaded();

		GameObject GameObject
		{
			get;
		}
	}

	public interface IStepUpdate
	{
		/// <summary>
		/// nextStep is passed by ref, so Tick can overwrite the caller's step index.
		/// </summary>
		bool Tick(float delta, BaseEvent baseEvent, ref int nextStep);
	}

	public enum ValueInputType { Variable, Accept, Cancel }
}

namespace MivoDor.Events.Steps
{
	public enum CallMenuExchangeSource { User, Object, ItemBox }
}
