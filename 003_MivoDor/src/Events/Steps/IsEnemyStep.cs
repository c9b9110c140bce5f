using System;
using System.Collections.Generic;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Event Step for checking if combatants are enemies.
	/// </summary>
	[ORKEditorHelp("Is Enemy", "Checks the a combatant is an enemy of another combatant.\n" +
		"If the combatant is an enemy of the other combatant, 'Enemy' will be executed, " +
		"otherwise 'Ally'.", "")]
	[ORKEventStep(typeof(Events.BaseEvent))]
	[ORKNodeInfo("Combatant/Faction", "Check/Combatant")]
	public class IsEnemyStep : BaseEventCheckStep
	{
		/// <summary>Specification of how many combatants need to meet the condition.</summary>
		[ORKEditorHelp("Needed", "Either all or only one of the combatants must be enemies.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75f)]
		public Needed needed = Needed.One;

		/// <summary>The user combatant.</summary>
		[ORKEditorInfo(separator = true, labelText = "User Combatant")]
		public EventObjectSetting userObject = new EventObjectSetting();

		/// <summary>The object.</summary>
		[ORKEditorInfo(separator = true, labelText = "Target Combatant")]
		public EventObjectSetting targetObject = new EventObjectSetting();


		/// <summary>
		/// Executes the Event Step.
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		public override void Execute(Events.BaseEvent baseEvent)
		{
			// A passed check continues with 'Enemy' (next), a failed one with 'Ally' (nextFail).
			if(this.Check(this.userObject.GetCombatant(baseEvent), this.targetObject.GetCombatant(baseEvent)))
				baseEvent.StepFinished(this.next);
			else
				baseEvent.StepFinished(this.nextFail);
		}

		/// <summary>
		/// Do the check.
		/// </summary>
		private bool Check(List<Combatant> user, List<Combatant> target)
		{
			// Every user is checked against every target; null entries are skipped.
			for(int a=0; a<user.Count; a++)
			{
				if(user[a] != null)
				{
					for(int b = 0; b < target.Count; b++)
					{
						if(target[b] != null)
						{
							// With One, the first hostile pair passes the check; with All, the
							// first non-hostile pair fails it.
							if(user[a].IsEnemy(target[b]))
							{
								if(Needed.One == this.needed)
									return true;
							}
							else
							{
								if(this.needed == Needed.All)
									return false;
							}
						}
					}
				}
			}
			// Reached only when no pair decided early: All passes when every pair was hostile, One
			// fails when none was. Empty lists or all-null entries thus pass All and fail One.
			return this.needed == Needed.All;
		}
			
		/// <summary>
		/// Gets the name of the next.
		/// </summary>
		/// <returns>The next name.</returns>
		/// <param name="index">Index.</param>
		public override string GetNextName(int index)
		{
			if(0 == index)
				return "Enemy";
			else if(1 == index)
				return "Ally";
			return "";
		}
			
		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			return this.userObject.GetInfoText() + ": " + this.targetObject.GetInfoText();
		}
	}
}
