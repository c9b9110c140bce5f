/*
 * Describes a weapon as equipment that can replace the wearer's base attacks, counter attack and
 * animation settings, each behind its own toggle. GetDescription starts from the base description
 * text and fills in placeholders. Bonus placeholders come from the first level's bonuses and auto
 * effects. Durability and variable placeholders come from a cached placeholder shortcut of this
 * weapon. Equip checks defer to the combatant's equipment settings. Level and quantity numbers use
 * either the weapon's own formats or the weapon formats from the text display settings.
 */
using System;
using UnityEngine;

namespace MivoDor
{
	public class Weapon : Equipment, IContent
	{
		#region Attributes
		[ORKEditorHelp("Override Attack", "The weapon overrides the wearers base attack settings.", "")]
		[ORKEditorInfo("Attack Settings", "A weapon can have its own base attacks, they overwrite the wearers base attack.\nUse this for special or elemental weapons.\nA weapon can have multiple base attacks to enable combo attacks - when using attacks, the combatant will circle through the different base attacks, starting by the first one.", "")]
		public bool ownAttack;
		/// <summary>
		/// Several entries form a combo; the editor text says combatants cycle through them
		/// starting with the first.
		/// </summary>
		[ORKEditorLayout("ownAttack", true, endCheckGroup = true, autoInit = true, autoSize = 1)]
		public ActiveAbilitySelection[] baseAttack;
		
		[ORKEditorHelp("Own Counter", "The weapon overrides the wearers base counter settings.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownCounter;
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("ownCounter", true, endCheckGroup = true, autoInit = true)]
		public ActiveAbilitySelection counterAttack;

		[ORKEditorHelp("Own Animations", "This weapon overrides a combatant's animations.", "")]
		[ORKEditorInfo("Animation Settings", "A weapon can change a combatant's animations.\nUse this to have different animations for e.g. swords and spears.\nOnly animations defined by the selected animation settings will be overridden.", "")]
		public bool ownAnims = false;
		[ORKEditorHelp("Animations", "Select the animation settings used to animate the combatant.\nOnly animations defined by the selected animation settings will be overridden.", "")]
		[ORKEditorLayout("ownAnims", true, endCheckGroup = true)]
		public int animationID = 0;

		[ORKEditorHelp("Own Animations (Battle)", "This weapon overrides a combatant's animations in battle.", "")]
		public bool ownAnimsBattle;
		[ORKEditorHelp("Animations (Battle)", "Select the animation settings used to animate the combatant in battle.\nOnly animations defined by the selected animation settings will be overridden.", "")]
		[ORKEditorLayout("ownAnimsBattle", true, endCheckGroup = true)]
		public int animationBattleID;
		#endregion

		#region Properties
		/// <summary>
		/// Created on the first GetDescription call and reused afterwards, so description
		/// durability and variables always come from this one shortcut built from realID.
		/// </summary>
		private EquipShortcut dummyShortcut;
		#endregion

		#region Constructors
		public Weapon()
			: base()
		{
			this.ownAttack = false;
			this.ownCounter = false;
			this.ownAnims = false;
			this.animationID = 0;
			this.ownAnimsBattle = false;
			this.animationBattleID = 0;
		}

		public Weapon(string name)
			: base(name)
		{
			this.ownAttack = false;
			this.ownCounter = false;
			this.ownAnims = false;
			this.animationID = 0;
			this.ownAnimsBattle = false;
			this.animationBattleID = 0;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Ignores the weapon's own data and only asks whether the combatant's equipment settings
		/// allow weapons in slot eID; combatant must not be null.
		/// </summary>
		public override bool CanCombatantEquip(int eID, Combatant combatant)
		{
			return combatant.Equipment.Settings.IsWeaponEquipable(eID);
		}
		#endregion

		#region IContent
		public int TypeID
		{
			get
			{
				return this.itemType;
			}
		}
		public IContentSimple GetTypeContent()
		{
			return ORK.ItemTypes.Get(this.itemType);
		}

		/// <summary>
		/// With no levels the base description is returned unchanged, placeholders included.
		/// </summary>
		public override string GetDescription()
		{
			string result = base.GetDescription();
			if (this.level.Length > 0)
			{
				if (result.Contains("%bonus"))
				{
					// The preview has no combatant; it gathers only level 0's bonus and auto
					// effects, and this happens only when "%bonus" appears in the text.
					StatusPreviewInformation info = new StatusPreviewInformation(null);
					this.level[0].bonus.GetBonus(ref info);
					this.level[0].autoEffects.GetBonus(ref info);
					result = info.GetBonusTexts(result);
				}
				if (this.dummyShortcut == null)
				{
					this.dummyShortcut = new EquipShortcut(EquipSet.Weapon, this.realID, 1, 1);
				}
				if (this.dummyShortcut.UseDurability)
				{
					// The two- and one-decimal codes are replaced before the bare code because
					// "%md" is a prefix of both; done the other way, "%md2" would become the value
					// followed by "2". A maximum of 12.34 gives "12.34", "12.3" and "12".
					result = result.Replace("%md2", this.dummyShortcut.MaxDurability.ToString("0.00")).Replace("%md1", this.dummyShortcut.MaxDurability.ToString("0.0")).Replace("%md", this.dummyShortcut.MaxDurability.ToString("0"));
					result = result.Replace("%ed2", this.dummyShortcut.Durability.ToString("0.00")).Replace("%ed1", this.dummyShortcut.Durability.ToString("0.0")).Replace("%ed", this.dummyShortcut.Durability.ToString("0"));
				}
				else
				{
					// Without durability, the codes are still replaced, with zeros, so no raw
					// placeholder is left in the text.
					result = result.Replace("%md2", "0.00").Replace("%md1", "0.0").Replace("%md", "0");
					result = result.Replace("%ed2", "0.00").Replace("%ed1", "0.0").Replace("%ed", "0");
				}
				if (this.level[0].variableSettings.useVariableDescription)
				{
					// Variable placeholders are filled from the placeholder shortcut's variables.
					TextHelper.ReplaceVariables(ref result, this.dummyShortcut.Variables);
				}
			}
			return result;
		}

		public override string GetIconTextCode()
		{
			// Same icon code pattern as other items, with the weapon icon prefix.
			return TextCode.WeaponIcon + this.realID + "#";
		}

		public string GetInfo(Combatant c)
		{
			return "";
		}
		#endregion
		
		public override string FormatLevel(int value)
		{
			// Uses the weapon's own level format only when ownNumberFormat is set, otherwise the
			// global weapon level format.
			return value.ToString(this.ownNumberFormat ? this.levelFormat : ORK.TextDisplaySettings.numberFormatting.weaponLevelFormat);
		}

		public override string FormatQuantity(int value)
		{
			return value.ToString(this.ownNumberFormat ? this.quantityFormat : ORK.TextDisplaySettings.numberFormatting.weaponQuantityFormat);
		}
	}
}
