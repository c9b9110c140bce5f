/*
 * Applies the grid formation's position rotations while a battle grid exists, then continues at
 * next. For each non-null combatant whose group is in a grid formation, UsePositionRotations is
 * called either with no argument (wholeFormation) or with that combatant alone. Without a battle
 * grid, no combatants are resolved and the event simply moves on.
 */
namespace MivoDor.Events.Steps
{
    #pragma warning disable 219
    #pragma warning disable 649
    [ORKEditorHelp("Use Grid Formation Rotation", "Uses the rotations on the grid formation positions " +
                                                  "(e.g. using leader's rotation).\n" +
                                                  "Changes the rotation of combatants that are on their formation " +
                                                  "position cells.\n" +
                                                  "Only used in grid battles and when the combatant's group is using a" +
                                                  " grid formation.", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Battle/Grid Formation")]
    public class UseGridFormationRotationStep : BaseEventStep
    {
        [ORKEditorInfo(labelText="Combatant")]
        public EventObjectSetting usedObject = new EventObjectSetting();

        /// <summary>
        /// Chooses between the parameterless overload and the overload that takes only the listed
        /// combatant.
        /// </summary>
        [ORKEditorHelp("Whole Formation", "All combatants that are part of the formation (and on their formation " +
                                          "position cells) will use the rotation.\n" +
                                          "If disabled, only the user will rotate.", "")]
        [ORKEditorInfo(separator=true)]
        public bool wholeFormation = true;

        #region Constructors
        
        public UseGridFormationRotationStep()
        {

        }
        
        #endregion
        
        #region Functions
        
        public override void Execute(BaseEvent baseEvent)
        {
            if(ORK.Battle.Grid != null)
            {
                var list = this.usedObject.GetCombatant(baseEvent);

                for(int i = 0; i < list.Count; ++i)
                {
                    // Combatants whose group is not in a grid formation are skipped, so
                    // GridFormation is only read for groups that are in one.
                    if(list[i] != null && list[i].Group.InGridFormation)
                    {
                        if(this.wholeFormation)
                        {
                            // The call happens once per listed combatant. If two listed combatants
                            // share a group, the whole-formation rotation runs twice.
                            list[i].Group.GridFormation.UsePositionRotations();
                        }
                        else
                        {
                            list[i].Group.GridFormation.UsePositionRotations(list[i]);
                        }
                    }
                }
            }
            
            baseEvent.StepFinished(this.next);
        }

        public override string GetNodeDetails()
        {
            // The suffix only appears when wholeFormation is on.
            return this.usedObject.GetInfoText() + (this.wholeFormation ? ": Whole Formation" : "");
        }
        #endregion
    }
}
