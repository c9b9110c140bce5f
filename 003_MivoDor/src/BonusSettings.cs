/*
 * Collects difficulty-dependent bonuses and an optional custom bonus, then feeds them into a
 * status preview or into one status value total. GetBonus passes the same StatusPreviewInformation
 * by reference to every applicable setting, so status, chance, attack attribute, defence attribute
 * and consumable change values all land in the one structure the caller supplied.
 * GetStatusValueBonus instead adds up only the entries whose statusID matches into a ref int. Both
 * methods handle the custom bonus first, then each DifficultyBonus whose GetStatusBonus returns
 * non-null for the combatant.
 */
namespace MivoDor
{
	/// <summary>
	/// Bonus settings.
	/// </summary>
	public class BonusSettings : BaseData
	{
		#region Variables

		/// <summary>
		/// The custom bonus contributes only when this flag is true and custom is not null; the
		/// editor shows custom only while this is enabled.
		/// </summary>
		[ORKEditorInfo("Bonus Settings", "Add bonus settings.\n"
											+ "Bonuses can be given to chances, status values and attack/defence attributes.\n"
											+ "Each bonus setting can depend on the game's difficulty.", "")]
		[ORKEditorHelp("Custom Bonus", "Add a custom bonus setting.\n"
					   + "A custom bonus allows you to define status bonus settings directly in the bonus settings.", "")]
		public bool useCustomBonus = false;

		[ORKEditorLayout("useCustomBonus", true, endCheckGroup = true, autoInit = true)]
		[ORKEditorInfo("Custom Bonus", "Define the settings of the custom bonuses.", "", endFoldout = true)]
		public MivoDor.Bonus.StatusBonusSetting custom;

		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorArray(false, "Add Bonus Setting",
			"Adds a bonus setting.", "",
			"Remove",
			"Removes this bonus settings", "",
			isCopy = true, isMove = true, foldout = true, foldoutText = new string[] {
			"Bonus",
			"Add bonuses to chances, status values and attack/defence attributes.\n" +
			"A bonus setting can depend on the game's difficulty.", ""
																							})]
		public MivoDor.Bonus.DifficultyBonus[] bonuses = new MivoDor.Bonus.DifficultyBonus[0];

		#endregion

		/// <summary>
		/// Get the bonus values (bonus properties) of the status preview.
		/// </summary>
		/// <param name="info">Info.</param>
		public void GetBonus(ref StatusPreviewInformation info)
		{
			// The custom setting is applied before the difficulty bonuses, and every call writes
			// into the same info passed by reference.
			if (this.useCustomBonus && this.custom != null)
			{
				this.custom.GetStatusBonus(ref info);
				this.custom.GetChanceBonus(ref info.chanceBonus);
				this.custom.GetAttackAttributeBonus(ref info.atkAttr);
				this.custom.GetDefenceAttributeBonus(ref info.defAttr);
				this.custom.GetConsumableChangeModifiers(ref info.positiveChange, ref info.negativeChange);
			}
			if (this.bonuses.Length > 0)
			{
				// When either the combatant or the previewed equipment is missing, each bonus is
				// resolved against info.combatant as it is, which may itself be null on this path.
				if (info.combatant == null || info.equipment == null)
				{
					for (int i = 0; i < this.bonuses.Length; i++)
					{
						var bonus = this.bonuses[i].GetStatusBonus(info.combatant);
						if (bonus != null)
						{
							bonus.setting.GetStatusBonus(ref info);
							bonus.setting.GetChanceBonus(ref info.chanceBonus);
							bonus.setting.GetAttackAttributeBonus(ref info.atkAttr);
							bonus.setting.GetDefenceAttributeBonus(ref info.defAttr);
							bonus.setting.GetConsumableChangeModifiers(ref info.positiveChange, ref info.negativeChange);
						}
					}
				}
				else
				{
					// temporarily set equipment
					var parts = info.combatant.Equipment.Parts;
					// The combatant's equipment parts are swapped for the previewed equipment, so
					// each DifficultyBonus is evaluated as if that equipment were worn; the
					// original parts are restored after the loop.
					info.combatant.Equipment.Parts = info.equipment;
					for (int i = 0; i < this.bonuses.Length; i++)
					{
						var bonus = this.bonuses[i].GetStatusBonus(info.combatant);
						if (bonus != null)
						{
							bonus.setting.GetStatusBonus(ref info);
							bonus.setting.GetChanceBonus(ref info.chanceBonus);
							bonus.setting.GetAttackAttributeBonus(ref info.atkAttr);
							bonus.setting.GetDefenceAttributeBonus(ref info.defAttr);
							bonus.setting.GetConsumableChangeModifiers(ref info.positiveChange, ref info.negativeChange);
						}
					}
					// revert equipment
					info.combatant.Equipment.Parts = parts;
				}
			}
		}

		/// <summary>
		/// Get the bonus value for the specified status value of a combatant.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="statusValueID">Status value ID.</param>
		/// <param name="value">Value.</param>
		public void GetStatusValueBonus(Combatant user, int statusValueID, ref int value)
		{
			// Every matching entry is added, duplicates included. Example: custom entries
			// {statusID 2, bonus 5} and {statusID 2, bonus 3} with statusValueID 2 add 8 to value.
			if (this.useCustomBonus && this.custom != null)
			{
				for (int i = 0; i < this.custom.statusBonus.Length; i++)
				{
					if (this.custom.statusBonus[i].statusID == statusValueID)
					{
						value += this.custom.statusBonus[i].bonus;
					}
				}
			}
			// Unlike GetBonus, this resolves each bonus against user with its current equipment
			// and does no swap; an empty array leaves value unchanged.
			for (int i = 0; i < this.bonuses.Length; i++)
			{
				var b = this.bonuses[i].GetStatusBonus(user);
				if (b != null)
				{
					for (int j = 0; j < b.setting.statusBonus.Length; j++)
					{
						if (b.setting.statusBonus[j].statusID == statusValueID)
						{
							value += b.setting.statusBonus[j].bonus;
						}
					}
				}
			}
		}
	}
}
