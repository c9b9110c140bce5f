using UnityEngine;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// ORK Event Step: CheckMoveAIDetection
	/// Checks if combatants are detected by another combatant's move AI detection.
	/// </summary>
	[ORKEditorHelp("Check Move AI Detection", "Checks if combatants are detected by another combatant's move AI detection.\n" +
		"If the check is valid, 'Success' will be executed, otherwise 'Failed'."
		, "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Movement/Move AI", "Combatant/Move AI", "Check/Movement")]
	public class CheckMoveAIDetectionStep : BaseEventCheckStep
	{
		/// <summary>
		/// If all or only one of the objects must be detected.
		/// </summary>
		[ORKEditorHelp("Needed", "Either all or only one of the objects must be detected.", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75)]
		public Needed needed = Needed.One;
		/// <summary>
		/// The combatant looking for the target.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="User Object")]
		public EventObjectSetting userObject = new EventObjectSetting();
		/// <summary>
		/// The target to look for.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Target Object")]
		public EventObjectSetting targetObject = new EventObjectSetting();


		/// <summary>
		/// Invoked when the step is executed.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// Both settings resolve to lists of combatants. A true result continues with
			// 'Success', otherwise with 'Failed'.
			if (this.Check(this.userObject.GetCombatant(baseEvent), this.targetObject.GetCombatant(baseEvent)))
			{
				baseEvent.StepFinished(this.next);
			}
			else
			{
				baseEvent.StepFinished(this.nextFail);
			}
		}

		/// <summary>
		/// Performs the move detection check.
		/// </summary>
		/// <returns><c>true</c>, if check was successfull, <c>false</c> otherwise.</returns>
		/// <param name="user">The user list.</param>
		/// <param name="target">The target list.</param>
		private bool Check(System.Collections.Generic.List<Combatant> user, System.Collections.Generic.List<Combatant> target)
		{
			// All: every user must have a move AI using detection and must detect every non-null
			// target. One: the first detection by any user succeeds, and users without detection
			// are skipped.
			for (int u = 0; u < user.Count; u++)
			{
				if (user[u] != null && user[u].Object.MoveAI != null && user[u].Object.MoveAI.settings.useDetection)
				{
					for (int t = 0; t < target.Count; t++)
					{
						// Null targets are skipped in both modes and never count as a failure.
						if (target[t] != null)
						{
							if (user[u].Object.MoveAI.settings.Detect(user[u], target[t]))
							{
								if (Needed.One == this.needed)
								{
									return true;
								}
							}
							else
							{
								if (this.needed == Needed.All)
								{
									return false;
								}
							}
						}
					}
				}
				else
				{
					if (this.needed == Needed.All)
					{
						return false;
					}
				}
			}

			// Reached only without an early return. All succeeds here, even for empty user or
			// target lists, while One fails because no detection happened.
			return this.needed == Needed.All;
		}
		
		/// <summary>
		/// Gets the node details to show in the editor.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			return this.userObject.GetInfoText() + ": " +
				this.targetObject.GetInfoText();
		}
	}
}
