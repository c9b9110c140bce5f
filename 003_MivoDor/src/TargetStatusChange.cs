/*
 * A status change that first filters targets by faction standing and can swap the roles of user
 * and target before running the base status change.
 */
using UnityEngine;

namespace MivoDor
{
	public class TargetStatusChange : StatusChange
    {
        [ORKEditorHelp("Is Enemy", "Select if the targets are enemies of the user:\n- Yes: The targets are enemies.\n- No: The targets are allies.\n- Ignore: Ignores the faction standings.", ""), ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 50)]
        public Consider isEnemy = Consider.Ignore;
        [ORKEditorHelp("Switch User/Target", "Switch the user and target, letting the target change the user's status.", "")]
        public bool switchUserTarget = false;

        public TargetStatusChange()
        {
        }

        public virtual bool CanUse(Combatant user, Combatant target)
        {
            if (Consider.Ignore == this.isEnemy)
            {
                return true;
            }
            // Example: with isEnemy set to No, an allied target gives IsEnemy false, which equals
            // false, so the change can be used.
            return target.IsEnemy(user) == (this.isEnemy == Consider.Yes);
        }

        public override void Use(Combatant user, Combatant target, GameObject flyingTextTargetObject, float damageFactor, float damageMultiplier, IStatusValueChangeSource changeSource, ActionResults results, bool isCritical, DamageType damageType, VariableHandler localVariables, SelectedDataHandler selectedData)
        {
            // Only user and target swap; the flying text object and all other arguments are passed
            // unchanged. CanUse checks the standing before any swap.
            if (this.switchUserTarget)
            {
                base.Use(target, user, flyingTextTargetObject, damageFactor, damageMultiplier, changeSource, results, isCritical, damageType, localVariables, selectedData);
            }
            else
            {
                base.Use(user, target, flyingTextTargetObject, damageFactor, damageMultiplier, changeSource, results, isCritical, damageType, localVariables, selectedData);
            }
        }
    }
}
