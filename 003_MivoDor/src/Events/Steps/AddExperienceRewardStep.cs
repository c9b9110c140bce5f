/*
 * Adds experience to the current battle's gains, either to each combatant found by an object
 * setting or, with no combatant given, to the player group. Execute reads the experience, source
 * level and source class level from the event as floats and truncates them to ints. It passes them
 * with the chosen status value to ORK.Access.Battle.AddExperience. In group mode it can first
 * divide the amount by the whole group size or the battle group size, picked by the battle end
 * setting. Every run ends by calling StepFinished with the next node.
 */
namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Add experience step node.
	/// </summary>
	[ORKEditorHelp("Add Experience Reward", "Adds additional experience rewards to the battle's gains.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Gains")]
	public class AddExperienceRewardStep : BaseEventStep
	{
		/// <summary>
		/// Creates a new node.
		/// </summary>
		public AddExperienceRewardStep()
		{
			// Defaults target the group and create every value source, so a new node never holds
			// null fields.
			this.statusID = 0;
			this.forCombatant = false;
			this.usedObject = new EventObjectSetting();
			this.splitExp = false;
			this.experience = new EventFloat();
			this.level = new EventFloat();
			this.classLevel = new EventFloat();
		}

		/// <summary>
		/// The index of the experience status value; Execute passes it as the first argument to
		/// AddExperience, and GetNodeDetails looks up its name.
		/// </summary>
		[ORKEditorHelp("Experience Status Value", "Select the experience status value that will be used.", "")]
		public int statusID;

		[ORKEditorHelp("For Combatant", "The experience reward is for a defined combatant only.\nIf disabled, the experience reward will be for the whole player group.", "")]
		[ORKEditorInfo(separator = true, labelText = "Experience Reward Settings")]
		public bool forCombatant;

		[ORKEditorInfo(labelText = "Combatant")]
		[ORKEditorLayout("forCombatant", true, autoInit = true)]
		public EventObjectSetting usedObject;

		[ORKEditorHelp("Split Experience", "The experience will be split through the number of group members, i.e. every group member will only get a part of the experience.\nDependingon the 'Whole Group' setting in the 'Battle System > Battle End' settings, either the battle group or wohle group will be used.", "")]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public bool splitExp;

		/// <summary>
		/// Source of the experience amount; it is read once per run and cast to int.
		/// </summary>
		public EventFloat experience;

		[ORKEditorInfo(separator = true, labelText = "Source Level", label = new string[] {"The level used for level difference calculations."})]
		public EventFloat level;

		[ORKEditorInfo(separator = true, labelText = "Source Class Level", label = new string[] {"The class level used for level difference calculations."})]
		public EventFloat classLevel;

		/// <summary>
		/// Executes the node.
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// All three casts truncate toward zero, e.g. a value of 7.8 becomes 7.
			int exp = (int)this.experience.GetValue(baseEvent);
			int lvl = (int)this.level.GetValue(baseEvent);
			int clvl = (int)this.classLevel.GetValue(baseEvent);

			// The combatant branch gives each found combatant the full amount. The group branch
			// passes null as the combatant to reward the group, and only that branch can split the
			// amount.
			if(this.forCombatant == true)
			{
				// use combatant
				System.Collections.Generic.List<Combatant> combatantList =
					this.usedObject.GetCombatant(baseEvent);
				// Null entries in the returned list are skipped rather than rewarded.
				for(int i = 0; i < combatantList.Count; i++)
				{
					if(combatantList[i] != null)
					{
						// add experience for combatant
						ORK.Access.Battle.AddExperience(
							this.statusID, exp, lvl, clvl, combatantList[i]);
					}
				}
			}
			else
			{
				// use group
				if(this.splitExp == true)
				{
					// get split experience
					if(ORK.BattleEnd.wholePartyExp == true)
					{
						// Integer division drops the remainder, e.g. 100 experience for a group of
						// 3 gives each share 33.
						exp /= ORK.Game.ActiveGroup.Size;
					}
					else
					{
						// Used when the battle end setting does not count the whole party, so only
						// battle group members divide the amount.
						exp /= ORK.Game.ActiveGroup.BattleSize;
					}
				}

				// add experience for group
				ORK.Access.Battle.AddExperience(
					this.statusID, exp, lvl, clvl, null);
			}

			// finished
			baseEvent.StepFinished(this.next);
		}

		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			// Shows the status value's name, followed by the info texts of the experience, level
			// and class level sources.
			return ORK.StatusValues.GetName(this.statusID) + ": " +
				this.experience.GetInfoText() +
				", Lvl " + this.level.GetInfoText() +
				" Clvl " + this.classLevel.GetInfoText();
		}
	}
}
