namespace MivoDor
{
	/// <summary>
	/// Start equipment settings.
	/// </summary>
	public class StartEquipment : BaseData
	{
		/// <summary>
		/// The start level this start equipment setting is used.
		/// </summary>
		[ORKEditorHelp("Start Level", "The first level this start equipment will be used on.\nThe start equipment will be equipped when first adding a combatant to the game and his level is within the start and maximum level settings.", "")]
		public int startLevel;
		/// <summary>
		/// The max. level this start equipment setting is used.
		/// </summary>
		[ORKEditorHelp("Maximum Level", "The last level this start equipment will be used on.\nThe start equipment will be equipped when first adding a combatant to the game and his level is within the start and maximum level settings.", "")]
		public int maxLevel;

		/// <summary>
		/// There is one entry per equipment part, indexed by part ID; a null entry means the part
		/// isn't available.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public EquipGain[] equipment;

		/// <summary>
		/// Initializes a new instance of the <see cref="StartEquipment"/> class.
		/// </summary>
		public StartEquipment()
		{
			this.startLevel = 1;
			this.maxLevel = 10;
			// The array is sized to the part count at creation; CheckEquipment assumes it still
			// matches availEquip.equipPart.
			this.equipment = ArrayHelper.CreateArray<EquipGain>(ORK.EquipmentParts.Count);
		}

		/// <summary>
		/// Checks the equipment array.
		/// </summary>
		/// <param name="availEquip">The available equipment settings.</param>
		/// <param name="prevLvl">The level previous start equipment settings are defined.</param>
		public void CheckEquipment(AvailableEquipment availEquip, int prevLvl)
		{
			// Level ranges must climb and not overlap. For example, with the previous entry's
			// level at 10, a start level of 8 becomes 11.
			if(!(this.startLevel > prevLvl))
			{
				this.startLevel = prevLvl + 1;
			}
			// The maximum level is kept above the start level; 11 to 11 becomes 11 to 12.
			if(!(this.maxLevel > this.startLevel))
			{
				this.maxLevel = this.startLevel + 1;
			}
			for(int i = 0; i < this.equipment.Length; ++i)
			{
				// Entries follow the available parts: they are created for available parts and
				// removed for parts that aren't.
				if(availEquip.equipPart[i] && this.equipment[i] == null)
				{
					this.equipment[i] = new EquipGain();
				}
				else if(!availEquip.equipPart[i] && this.equipment[i] != null)
				{
					this.equipment[i] = null;
				}
				if(this.equipment[i] != null)
				{
					// A weapon or armor that can't go on this part, or isn't allowed for the
					// combatant, is reset to -1. Its type stays as it is.
					if(this.equipment[i].IsWeapon()
						&& (!ORK.Weapons.Get(this.equipment[i].equipID).IsEquipableOn(i)
							|| !availEquip.IsWeaponEquipable(this.equipment[i].equipID)))
					{
						this.equipment[i].equipID = -1;
					}
					else if(this.equipment[i].IsArmor()
						&& (!ORK.Armors.Get(this.equipment[i].equipID).IsEquipableOn(i)
						|| !availEquip.IsArmorEquipable(this.equipment[i].equipID)))
					{
						this.equipment[i].equipID = -1;
					}
				}
			}
		}

		/// <summary>
		/// Gets if the given level is within the level range of this start equipment.
		/// </summary>
		/// <returns><c>true</c>, if the level is within the range, <c>false</c> otherwise.</returns>
		/// <param name="lvl">The level to check.</param>
		public bool InLevelRange(int lvl)
		{
			return(lvl >= this.startLevel && lvl <= this.maxLevel);
		}

		//*******************************************************************************************

		/// <summary>
		/// Equips the start equipment.<br />
		/// </summary>
		/// <returns><c>true</c>, if the start equipment are equipped, <c>false</c> if the combatant level is outside of the level range.</returns>
		/// <param name="combatant">The combatant to equip the start equipment on.</param>
		public bool EquipOn(Combatant combatant)
		{
			// Both ends of the range are included, so level 10 is inside a range of 1 to 10.
			if(InLevelRange(combatant.Status.Level))
			{
				for(int i = 0; i < this.equipment.Length; ++i)
				{
					if(this.equipment[i] != null && !this.equipment[i].IsNone())
					{
						// Each part is equipped with a new shortcut of quantity 1. The null
						// argument means nothing is taken from an inventory.
						combatant.Equipment.EquipAccess(i, new EquipShortcut(this.equipment[i].type, this.equipment[i].equipID, this.equipment[i].level, 1), null, combatant, false);
					}
				}
				// The status is marked for a reset once after all parts are equipped, not once for
				// each part.
				combatant.Status.MarkResetStatus();
				return true;
			}
			return false;
		}
	}
}
