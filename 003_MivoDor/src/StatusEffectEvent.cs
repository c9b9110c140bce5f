using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Describes a status effect event.
	/// </summary>
	public class StatusEffectEvent : BaseData
	{
		/// <summary>
		/// The user is the event object and the target is the starting object, as the help text
		/// states.
		/// </summary>
		[ORKEditorHelp("Game Event", "Select the game event asset that will be used.\n" +
			"The user (combatant who applied the effect) will be used as event object, " +
			"the target (combatant with the applied effect) will be used as starting object.", "")]
		public AssetSource<ORKGameEvent> gameEvent = new AssetSource<ORKGameEvent>();
		[ORKEditorHelp("Use On", "Select when the game event will be used:\n" +
			"- Apply: When the status effect is applied.\n" +
			"- Remove: When the status effect is removed.\n" +
			"- Turn Start: At the start of every turn (while applied).\n" +
			"- Turn End: At the end of every turn (while applied).\n" +
			"- Time: Every defined seconds.", "")]
		public StatusConditionSetOn useOn = StatusConditionSetOn.Apply;
		[ORKEditorHelp("Initial Use", "The first use happens when the status effect is applied.\n" +
			"If disabled, the first use happens after the defined time.", "")]
		[ORKEditorLayout("useOn", StatusConditionSetOn.Time)]
		public bool timeInitialUse = true;
		[ORKEditorInfo("Use Every (s)", "The time between uses in seconds.", "", endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public FloatValue useEvery;
		[ORKEditorHelp("Only Once", "The game event will only be used once.", "")]
		public bool timeOnlyOnce = false;
		[ORKEditorHelp("Use Chance", "A chance is used to determine if the game event is used.", "")]
		[ORKEditorInfo("Chance (%)", "Optionally use a chance check to determine if the game event is used.\n" +
			"The game event will be performed if a random float number between two values " +
			"(default 0 and 100, you can change this in the game settings) is less or equal to this value", "")]
		public bool useChance = false;
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("useChance", true, endCheckGroup = true, autoInit = true)]
		public FloatValue chance;

		/// <summary>
		/// Gets a value indicating whether the condition is set OnApply.
		/// </summary>
		/// <returns><c>true</c> if the condition is set OnApply; otherwise, <c>false</c>.</returns>
		public bool OnApply()
		{
			// Each of these checks matches exactly one setting, so only one of them is ever true.
			return this.useOn == StatusConditionSetOn.Apply;
		}
		/// <summary>
		/// Gets a value indicating whether the condition is set OnRemove.
		/// </summary>
		/// <returns><c>true</c> if the condition is set OnRemove; otherwise, <c>false</c>.</returns>
		public bool OnRemove()
		{
			return StatusConditionSetOn.Remove == this.useOn;
		}
		/// <summary>
		/// Gets a value indicating whether the condition is set OnTurnStart.
		/// </summary>
		/// <returns><c>true</c> if the condition is set OnTurnStart; otherwise, <c>false</c>.</returns>
		public bool OnTurnStart()
		{
			return StatusConditionSetOn.TurnStart == this.useOn;
		}
		/// <summary>
		/// Gets a value indicating whether the condition is set OnTurnEnd.
		/// </summary>
		/// <returns><c>true</c> if the condition is set OnTurnEnd; otherwise, <c>false</c>.</returns>
		public bool OnTurnEnd()
		{
			return StatusConditionSetOn.TurnEnd == this.useOn;
		}
		/// <summary>
		/// Gets a value indicating whether the condition is set OnTime.
		/// </summary>
		/// <returns><c>true</c> if the condition is set OnTime; otherwise, <c>false</c>.</returns>
		public bool OnTime()
		{
			return StatusConditionSetOn.Time == this.useOn;
		}

		/// <summary>
		/// Gets the time.
		/// </summary>
		/// <returns>The time.</returns>
		/// <param name="user">The user (combatant who applied the effect), or null.</param>
		/// <param name="target">The target combatant (the combatant with the applied effect), or null.</param>
		/// <param name="castLocalVariables">The local variables to be used, or null.</param>
		/// <param name="castSelectedData">The selected data to be used, or null.</param>
		public float GetTime(
			Combatant user,
			Combatant target,
			VariableHandler castLocalVariables,
			SelectedDataHandler castSelectedData)
		{
			// Returns -1 for anything other than Time, which means there is no interval. Callers
			// have to treat a negative result as "not timed".
			if (this.OnTime())
			{
				return this.useEvery.GetValue(user, target, castLocalVariables, castSelectedData);
			}
			return -1f;
		}

		/// <summary>
		/// Offers the event to the game event system.
		/// </summary>
		/// <param name="user">The user (combatant who applied the effect), or null.</param>
		/// <param name="target">The target combatant (the combatant with the applied effect), or null.</param>
		/// <param name="castLocalVariables">The local variables to be used, or null.</param>
		/// <param name="castSelectedData">The selected data to be used, or null.</param>
		public void StartGameEvent(
			Combatant user,
			Combatant target,
			VariableHandler castLocalVariables,
			SelectedDataHandler castSelectedData)
		{
			// The chance is only checked when useChance is set. If it isn't, the event always
			// passes on to the null check below.
			if (!this.useChance
				|| ORK.GameSettings.CheckRandom(
					this.chance.GetValue(user, target, castLocalVariables, castSelectedData)))
			{
				ORKGameEvent evnt = this.gameEvent;
				// Game events are never started outside play mode, even when the chance check
				// passes.
				if (evnt != null && Application.isPlaying)
				{
					ORK.GameEventTicker.StartEvent(
						evnt,
						user,
						target,
						castSelectedData,
						castLocalVariables,
						true,
						null);
				}
			}
		}
	}
}
