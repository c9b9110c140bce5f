using System;

namespace MivoDor
{
	/// <summary>
	/// Quest enemy kill requirement to finish a task of a quest.
	/// </summary>
	public class QuestEnemyKillRequirement : BaseData
	{
        /// <summary>
        /// Is one of a special combatant type defined?
        /// </summary>
        [ORKEditorHelp("Use Combatant Type", "A combatant of a defined combatant type must be killed.\nIf disabled, a defined combatant must be killed.", "")]
        public bool useCombatantType = false;

        /// <summary>
        /// Can you kill all of the combatant types' sub types?
        /// </summary>
        [ORKEditorHelp("Allow Sub-Types", "Killing a combatant of a sub-type of the defined combatant type will also be counted.\nOtherwise only killing combatants of the defined type will be counted.", "")]
        public bool allowSubTypes = false;

        /// <summary>
        /// The combatant type id of the required kill.
        /// </summary>
        [ORKEditorHelp("Combatant Type", "Select the combatant type that must be killed.", "")]
        [ORKEditorInfo(ORKDataType.CombatantTypes)]
		[ORKEditorLayout("useCombatantType", true)]
		public int combatantTypeID = 0;

        /// <summary>
        /// The combatant id of the required kill.
        /// </summary>
        [ORKEditorHelp("Combatant", "Select the combatant that must be killed.", "")]
        [ORKEditorInfo(ORKDataType.Combatant)]
		[ORKEditorLayout(elseCheckGroup=true, endCheckGroup=true)]
		public int combatantID = 0;
		
		/// <summary>
		/// The quantity of the required kills.
		/// </summary>
        [ORKEditorHelp("Quantity", "The amount of combatants that must be killed.", "")]
        [ORKEditorLimit(1, false)]
		public int quantity = 1;

		/// <summary>
		/// Can more combatants be killed than the defined quantity?
		/// </summary>
        [ORKEditorHelp("Allow Overcount", "More than the defined quantity can be killed.\nIf disabled, the count stops at the defined quantity.", "")]
		public bool allowOvercount = false;
		
		/// <summary>
		/// Creates a new QuestEnemyKillRequirement instance.
		/// </summary>
		public QuestEnemyKillRequirement()
		{
		}
		
		/// <summary>
		/// Does this requirement match the given enemy?
		/// </summary>
		/// <param name="enemy">Combatant to check.</param>
		/// <returns>Returns if defined enemy is killed.</returns>
		public bool Check(Combatant enemy)
		{
            // A requirement matches either by combatant type or by a single combatant, never both.
            if (useCombatantType)
            {
                // With sub-types allowed, the enemy's own type is looked up and asked whether it
                // descends from combatantTypeID. Without them, only an exact type id matches.
                return allowSubTypes
                    ? ORK.CombatantTypes.Get(enemy.TypeID).IsSubTypeOf(combatantTypeID)
                    : combatantTypeID == enemy.TypeID;
            }
            else
            {
		    	// Matches only the one combatant id.
		    	return combatantID == enemy.ID;
            }
		}
	}
}
