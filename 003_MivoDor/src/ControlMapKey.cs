using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// A key of a control map: an input key that uses the combatant's base attack, an ability or an item.
	/// </summary>
	public class ControlMapKey : BaseData
	{
		/// <summary>
		/// The input key.
		/// </summary>
		[ORKEditorHelp("Input Key", "Select the input key that starts the action.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int inputKeyID = 0;

		/// <summary>
		/// The action that is used: the base attack, an ability or an item.
		/// </summary>
		[ORKEditorHelp("Action Type", "Select the action that is used:\n" +
			"- Attack: The combatant's current base attack.\n" +
			"- Ability: An ability the combatant can use.\n" +
			"- Item: An item of the combatant's inventory.", "")]
		public ShortcutType type = ShortcutType.Attack;

		/// <summary>
		/// The ability or item.
		/// </summary>
		[ORKEditorHelp("Ability/Item", "Select the ability or item that is used.", "")]
		[ORKEditorInfo(isPopup = true, itemFieldName = "type")]
		public int id = 0;

		/// <summary>
		/// Creates a control map key.
		/// </summary>
		public ControlMapKey()
		{
		}

		/// <summary>
		/// Uses the action when the input key was pressed.
		/// </summary>
		/// <returns><c>true</c> if the action was used.</returns>
		/// <param name="combatant">The combatant using the action.</param>
		public bool Tick(Combatant combatant)
		{
			if(ORK.InputKeys.Get(this.inputKeyID).GetButton())
			{
				IShortcut shortcut = null;
				if(ShortcutType.Attack == this.type)
				{
					shortcut = combatant.Abilities.GetCurrentBaseAttack();
				}
				else if(ShortcutType.Ability == this.type)
				{
					shortcut = combatant.Abilities.GetUseable(this.id);
				}
				else if(ShortcutType.Item == this.type)
				{
					ItemShortcut item = new ItemShortcut(this.id, 1);
					shortcut = combatant.Inventory.Has(item) ? item : null;
				}
				if(shortcut != null)
				{
					List<Combatant> targets = shortcut.GetPossibleTargets(combatant, null);
					if(shortcut is ITargetRange && ((ITargetRange)shortcut).IsSingleTarget() && targets.Count > 1)
					{
						targets = new List<Combatant>(new Combatant[] { targets[0] });
					}
					return shortcut.Use(combatant, targets, true);
				}
			}
			return false;
		}
	}
}
