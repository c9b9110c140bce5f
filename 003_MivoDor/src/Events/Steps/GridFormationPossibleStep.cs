/*
 * Event step that checks whether a grid formation could be placed for the selected combatants,
 * then branches to success or failure. DoCheck tests each non-null combatant either against its
 * group's current grid formation or against the formation looked up by formationID. The needed
 * setting chooses whether one pass or all passes are required. An empty or all-null combatant list
 * fails in both modes.
 */
using System.Collections.Generic;
using MivoDor.Events;
using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Grid Formation Possible", "Checks if a combatant group's formation is possible or a defined grid formation is possible at a combatant's cell.\n" +
		"A formation isn't possible if one of the position cells is blocked or invalid (outside the grid).\n" +
		"If the check is valid, 'Success' will be executed, otherwise 'Failed'.\n" +
		"Only used in grid battles.", "")]
	[ORKEventStep(typeof(MivoDor.Events.BaseEvent))]
	[ORKNodeInfo("Battle/Grid Formation", "Check/Battle")]
	public class GridFormationPossibleStep : BaseEventCheckStep
	{
		[ORKEditorHelp("Use Current Formation", "Uses the combatant group's current formation for the check.\n" +
			"The check fails if the combatant's group isn't in formation.\n"+
			"If disabled, a defined grid formation is used.", "")]
		public bool useCurrentFormation = true;
		
		/// <summary>
		/// Used only when useCurrentFormation is off; it is the key passed to
		/// ORK.BattleGridFormations for both the check and the node label.
		/// </summary>
		[ORKEditorHelp("Grid Formation", "Select the grid formation that will be used.", "")]
		[ORKEditorInfo(ORKDataType.BattleGridFormations)]
		[ORKEditorLayout("useCurrentFormation", false, endCheckGroup = true)]
        public int formationID = 0;
		
        [ORKEditorInfo(separator = true, labelText = "Combatant")]
		public EventObjectSetting usedObject = new EventObjectSetting();

		[ORKEditorHelp("Needed", "Either all or only one of the combatants must be in position.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public Needed needed = Needed.All;
		
		public GridFormationPossibleStep()
		{

		}

		/// <summary>
		/// Executes the step.
		/// </summary>
		/// <param name="baseEvent">Used event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			if (this.DoCheck(baseEvent, this.usedObject.GetCombatant(baseEvent)))
			{
				baseEvent.StepFinished(this.next);
			}
			else
			{
				baseEvent.StepFinished(this.nextFail);
			}
		}

		/// <summary>
		/// Checks the combatants.
		/// </summary>
		/// <param name="baseEvent">Used event.</param>
		/// <param name="list">Combatants.</param>
		/// <returns><c>true</c>, if combatants are valid, <c>false</c> otherwise.</returns>
		private bool DoCheck(BaseEvent baseEvent, List<Combatant> list)
		{
			bool valid = false;
			for (int n = 0; n < list.Count; n++)
			{
				if (list[n] != null)
				{
					if (this.useCurrentFormation)
					{
						// A group that is not in a grid formation counts as a failure for that
						// combatant.
						if (list[n].Group.InGridFormation && list[n].Group.GridFormation.IsFormationPossible())
						{
							// Needed.One returns on the first success. Needed.All keeps going and
							// returns false on the first failure.
							if (Needed.One == this.needed)
							{
								return true;
							}
							valid = true;
						}
						else if (this.needed == Needed.All)
						{
							return false;
						}
					}
					else
					{
						// The defined formation is tested once per combatant by passing that
						// combatant in, so it can pass for one combatant and fail for another.
						if (ORK.BattleGridFormations.Get(this.formationID).IsFormationPossible(list[n]))
						{
							if (Needed.One == this.needed)
							{
								return true;
							}
							valid = true;
						}
						else if (this.needed == Needed.All)
						{
							return false;
						}
					}
				}
			}
			return valid;
		}

		public override string GetNodeDetails()
		{
			// Node label, e.g. the combatant text plus ": Current" or ": " and the formation's
			// name.
			return this.usedObject.GetInfoText() + (this.useCurrentFormation ? ": Current" : ": " + ORK.BattleGridFormations.GetName(this.formationID));
		}
	}
}
