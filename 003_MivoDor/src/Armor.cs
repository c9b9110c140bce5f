/*
 * Armor equipment: the combatant's equipment settings decide whether it can be equipped, and its
 * description text gets its placeholder codes filled in. GetDescription starts from the base
 * description. Only when at least one level exists does it add bonus texts from the first level,
 * durability values from a dummy equip shortcut, and variable values from that same shortcut. The
 * shortcut is created on first use and kept in a field. The format methods choose between this
 * armor's own number formats and the global armor formats.
 */
using System;

namespace MivoDor
{
	/// <summary>
	/// Armor.
	/// </summary>
	public class Armor : Equipment, IContent, IContentSimple
	{
		#region Variables Declaration
		//-------------------------
		
		private EquipShortcut dummyShortcut;
		
		//-------------------------
		#endregion
		
		#region Constructors
		//-------------------------
		
		public Armor() : base()
		{
		}
		
		public Armor(string name) : base(name)
		{
		}
		
		//-------------------------
		#endregion
		
		#region Methods
		//-------------------------
		
		public override bool CanCombatantEquip(int eID, Combatant combatant)
		{
			// Delegates entirely to the combatant's equipment settings, using the passed ID rather
			// than this armor's own ID.
			return combatant.Equipment.Settings.IsArmorEquipable(eID);
		}
		
		/// <summary>
		/// Gets the type identifier.
		/// </summary>
		/// <value>The type identifier.</value>
		public int TypeID
		{
			get
			{
				return this.itemType;
			}
		}
		
		/// <summary>
		/// Gets the type content.
		/// </summary>
		/// <returns>The type content.</returns>
		public IContentSimple GetTypeContent()
		{
			return ORK.ItemTypes.Get(itemType);
		}
		
		#region IContent
		
		public override string GetDescription()
		{
			string content = base.GetDescription();
			if(this.level.Length > 0)
			{
				// The bonus preview is only built when the text actually asks for bonuses.
				if(content.Contains("%bonus"))
				{
					StatusPreviewInformation preview = new StatusPreviewInformation(null);
					this.level[0].bonus.GetBonus(ref preview);
					this.level[0].autoEffects.GetBonus(ref preview);
					content = preview.GetBonusTexts(content);
				}
				if(dummyShortcut == null)
				{
					dummyShortcut = new EquipShortcut(EquipSet.Armor, this.realID, 1, 1);
				}
				if(dummyShortcut.UseDurability)
				{
					// Longer codes are replaced first, since replacing "%md" earlier would also
					// consume the start of "%md2" and "%md1"; a value of 40 gives "40.00", "40.0"
					// and "40".
					content = content.Replace("%md2", dummyShortcut.MaxDurability.ToString("0.00"))
									.Replace("%md1", dummyShortcut.MaxDurability.ToString("0.0"))
									.Replace("%md", dummyShortcut.MaxDurability.ToString("0"))
									.Replace("%ed2", dummyShortcut.Durability.ToString("0.00"))
									.Replace("%ed1", dummyShortcut.Durability.ToString("0.0"))
									.Replace("%ed", dummyShortcut.Durability.ToString("0"));
				}
				else
				{
					// Without durability the same codes are still replaced, with zeros, so no raw
					// code remains in the text.
					content = content.Replace("%md2", "0.00")
									.Replace("%md1", "0.0")
									.Replace("%md", "0")
									.Replace("%ed2", "0.00")
									.Replace("%ed1", "0.0")
									.Replace("%ed", "0");
				}

				if(this.level[0].variableSettings.useVariableDescription)
				{
					// dummyShortcut is already set here, because it was created above inside the
					// same level check.
					TextHelper.ReplaceVariables(ref content, dummyShortcut.Variables);
				}
			}
			return content;
		}
		
		public override string GetIconTextCode()
		{
			return TextCode.ArmorIcon + realID + "#";
		}
		
		#endregion
		
		#region IContentSimple
		
		public string GetInfo(Combatant c)
		{
			return "";
		}
		
		#endregion
		
		#region Format
		
		public override string FormatLevel(int value)
		{
			// Uses levelFormat when ownNumberFormat is set, otherwise the global armor level
			// format; a value of 3 with a format of "00" gives "03".
			return value.ToString(ownNumberFormat ? levelFormat : ORK.TextDisplaySettings.numberFormatting.armorLevelFormat);
		}
		
		public override string FormatQuantity(int value)
		{
			return value.ToString(ownNumberFormat ? quantityFormat : ORK.TextDisplaySettings.numberFormatting.armorQuantityFormat);
		}
		
		#endregion
		
		//-------------------------
		#endregion
	}
}
