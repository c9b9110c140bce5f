using System.Collections;
using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Changes variables (its variable changes) when the interaction starts.
	/// </summary>
	public class VariableEvent : BaseInteraction
	{
		/// <summary>
		/// The interaction can be used again (interact start type).
		/// </summary>
		public bool repeatExecution = false;

		/// <summary>
		/// The interaction is disabled after the variables were changed.
		/// </summary>
		public bool deactivateAfter = false;

		/// <summary>
		/// The time in seconds before the variables are changed.
		/// </summary>
		public float timeBefore = 0;

		/// <summary>
		/// The time in seconds after the change before the interaction can be used again.
		/// </summary>
		public float timeAfter = 0;


		// in-game
		private bool starting = false;

		private float reenableTime = 0;


		/// <summary>
		/// The type of the interaction.
		/// </summary>
		public override InteractionType Type
		{
			get { return InteractionType.VariableEvent; }
		}

		/// <summary>
		/// Checks if the variables can be changed (not waiting to be used again).
		/// </summary>
		/// <returns><c>true</c> if the interaction can be started.</returns>
		/// <param name="startingObject">The starting object.</param>
		public override bool CanInteract(GameObject startingObject)
		{
			return !this.starting && Time.time >= this.reenableTime && base.CanInteract(startingObject);
		}

		/// <summary>
		/// Changes the variables (after the time before).
		/// </summary>
		/// <returns><c>true</c> if the interaction started.</returns>
		/// <param name="startingObject">The starting object.</param>
		public override bool StartEvent(GameObject startingObject)
		{
			if(this.starting)
			{
				return false;
			}
			this.starting = true;
			if(this.timeBefore > 0)
			{
				this.StartCoroutine(this.StartAfter());
			}
			else
			{
				this.EventEnded();
			}
			return true;
		}

		private IEnumerator StartAfter()
		{
			yield return new WaitForSeconds(this.timeBefore);
			this.EventEnded();
		}

		/// <summary>
		/// Sets the variables, then deactivates or waits before the next use.
		/// </summary>
		public override void EventEnded()
		{
			this.starting = false;
			this.SetVariables();
			if(this.deactivateAfter &&
				(EventStartType.Interact != this.startType || !this.repeatExecution))
			{
				this.enabled = false;
			}
			else
			{
				this.reenableTime = Time.time + this.timeAfter;
			}
		}
	}
}
