/*
 * Event step that checks whether the groups of the selected combatants have finished moving into
 * their grid formation positions, then branches to success or failure. Execute gathers combatants
 * through usedObject and hands them to DoCheck. DoCheck asks each group's formation whether its
 * positions are filled, passing the onlyFilled and checkRotation flags and an optional grid
 * distance. The needed setting decides whether one passing combatant is enough or every one must
 * pass.
 */
using System.Collections.Generic;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Grid Formation Finished", "Checks if all combatants reached their grid formation position.\n" +
		"If the check is valid, 'Success' will be executed, otherwise 'Failed'.\n" +
		"Only used in grid battles.", "")]
	[ORKEventStep(typeof(MivoDor.Events.BaseEvent))]
	[ORKNodeInfo("Battle/Grid Formation", "Check/Battle")]
	public class GridFormationFinishedStep : BaseEventCheckStep
	{
		/// <summary>
		/// Read only when checkGridDistance is on; its value is truncated to an int before use.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Distance")]
		[ORKEditorLayout("checkGridDistance", true, endCheckGroup = true, autoInit = true)]
        public EventFloat distance;

		[ORKEditorHelp("Only Filled Positions", "Only positions that have a combatant assigned will be checked.\nIf disabled, an empty position will result in failure.", "")]
		public bool onlyFilled = true;
		
		[ORKEditorHelp("Check Rotation", "Checks if the combatant's rotation matches the rotation defined by the position "+
			"(e.g. matching the leader's rotatin).\nIf disabled, rotations are ignored.", "")]
		public bool checkRotation = false;
		
		[ORKEditorHelp("Check Grid Distance", "Only positions where the combatant is a defined grid distance away from the cell will be checked.\n"+
			"If the combatant is farther away, the position will be ignored.", "")]
		public bool checkGridDistance = false;
		
        [ORKEditorInfo(separator = true, labelText = "Combatant")]
		public EventObjectSetting usedObject = new EventObjectSetting();

		[ORKEditorHelp("Needed", "Either all or only one of the combatants must be in position.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public Needed needed = Needed.All;
		
		public GridFormationFinishedStep()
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
			// Stays false for an empty or all-null list, so such a list fails under both needed
			// modes.
			bool valid = false;
			for (int n = 0; n < list.Count; n++)
			{
				if (list[n] != null)
				{
					// A group that is not in a grid formation counts as failing. When the distance
					// check is off, -1 is passed instead of a distance; when it is on, a value of
					// 2.7 becomes 2.
					if (list[n].Group.InGridFormation && list[n].Group.GridFormation.PositionsFilled(
							this.onlyFilled,
							this.checkRotation,
							this.checkGridDistance ? (int)this.distance.GetValue(baseEvent) : -1))
					{
						// With Needed.One, the first passing combatant ends the check with true.
						if (Needed.One == this.needed)
						{
							return true;
						}
						valid = true;
					}
					else if (this.needed == Needed.All)
					{
						// With Needed.All, the first failing combatant ends the check with false.
						return false;
					}
				}
			}
			return valid;
		}

		public override string GetNodeDetails()
		{
			return this.usedObject.GetInfoText();
		}
	}
}
