/*
 * Applies or previews a skill's effect on the turn order: removing the target's turn or shifting
 * its order by a computed value. Removing a turn takes precedence, so changeOrder is ignored while
 * removeTurnOrder is set, and the editor hides it then. Use acts through the battle system, and
 * only if one exists. Preview writes the same results into a StatusPreview without touching the
 * order. The target's status effects can block either change.
 */
using System;
using MivoDor;
using MivoDor.Behaviours;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor
{
	/// <summary>
	/// Class for turn based order changes of skills.
	/// </summary>
	[Serializable]
	public class TurnBasedOrderChanges : BaseData
	{
		[ORKEditorHelp("Remove Turn", "Removes the target from the turn order, resulting in the target skipping a turn.\nIf the target already performed" +
			" his turn, nothing happens.\nWhen using 'Multi Turns', the target's turn value will be reset to 0.", "")]
		public bool removeTurnOrder = false;
		[ORKEditorHelp("Change Turn Order", "The target's turn order will be changed by a defined value.", "")]
		[ORKEditorLayout("removeTurnOrder", false)]
		public bool changeOrder = false;
		[ORKEditorLayout("changeOrder", true, autoInit = true)]
		public FloatValue changeValue;
		[ORKEditorHelp("Result Rounding", "Rounds the result of the turn order change.\n- None: No rounding.\n" +
			"- Ceil: The value will be rounded up (e.g. 14.2 will become 15).\n- Floor: The value will be rounded down (e.g. 14.8 will become 14).\n- Round:" +
			" The value will be rounded to the nearest integer (e.g. 14.2 will become 14, 14.8 will become 15).", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75f)]
		[ORKEditorLayout(endCheckGroup = true, endGroups = 2)]
		public Rounding changeRounding = Rounding.None;

		public TurnBasedOrderChanges()
		{
		}

		public override void SetData(DataObject data)
		{
			// Base loading runs first, so the orderChange handling below can override what it
			// loaded.
			base.SetData(data);

			// An int entry named orderChange is turned into the change settings. Example: a value
			// of 3 sets changeOrder to true and changeValue to a FloatValue of 3. A value of 0
			// leaves the loaded settings as they are.
			if (data.Contains<int>("orderChange"))
			{
				int value = 0;
				data.Get("orderChange", ref value);

				if (value != 0)
				{
					this.changeOrder = true;
					this.changeValue = new FloatValue(value);
				}
			}
		}

		public void Use(Combatant user, Combatant target, VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			// With no battle system, Use does nothing at all.
			if (ORK.Battle.System != null)
			{
				if (this.removeTurnOrder)
				{
					// A blocked removal does not fall through to the order change, because the
					// branches are exclusive.
					if (!target.Status.Effects.NoTurnRemove)
					{
						ORK.Battle.System.RemoveFromOrder(target);
					}
				}
				else if (this.changeOrder)
				{
					if (!target.Status.Effects.NoTurnOrderChange)
					{
						// The value is computed for this user and target and then rounded.
						// Example: 14.2 with Ceil gives 15, and with Floor gives 14.
						ORK.Battle.System.OrderChange(target,
							ValueHelper.GetRounded(this.changeValue.GetValue(user, target, localVariables, selectedData), this.changeRounding));
					}
				}
			}
		}

		/// <summary>
		/// Unlike Use, Preview does not require a battle system. When a status effect blocks the
		/// change, it leaves the preview fields untouched.
		/// </summary>
		public void Preview(StatusPreview preview, Combatant user, Combatant target, VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			if (this.removeTurnOrder)
			{
				if (!target.Status.Effects.NoTurnRemove)
				{
					preview.removeTurn = true;
				}
			}
			else if (this.changeOrder && !target.Status.Effects.NoTurnOrderChange)
			{
				// Uses the same computation and rounding as Use, so the preview matches the change
				// actually applied.
				preview.turnValueChange = ValueHelper.GetRounded(this.changeValue.GetValue(user, target, localVariables, selectedData), this.changeRounding);
			}
		}
	}
}
