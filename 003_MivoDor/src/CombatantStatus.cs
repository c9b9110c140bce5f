using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The status of a combatant: status values, attack and defence attributes, status effects,
	/// bonuses, level, level ups and death.
	/// </summary>
	public class CombatantStatus : ISaveData
	{
		private Combatant owner;

		private int level = 1;

		private StatusValue[] statusValue = new StatusValue[0];

		private AttackAttribute[] attackAttribute = new AttackAttribute[0];

		private DefenceAttribute[] defenceAttribute = new DefenceAttribute[0];

		private DefAttrID[] defenceAttributeID = new DefAttrID[0];

		private CombatantEffects effects;

		private float[] chanceBonus = new float[14];

		private float[] positiveChange = new float[0];

		private float[] negativeChange = new float[0];

		private List<int> effectAuto = new List<int>();

		private List<int> effectImmunity = new List<int>();

		private bool resetStatus = false;

		private CombatantDeathState deathState = CombatantDeathState.Alive;

		private StatusPreview preview;

		private Dictionary<int, StatusDevelopmentRecord> baseDevelopment = new Dictionary<int, StatusDevelopmentRecord>();

		private Dictionary<int, Dictionary<int, StatusDevelopmentRecord>> classDevelopment = new Dictionary<int, Dictionary<int, StatusDevelopmentRecord>>();

		private NotifyCombatantInt levelChangedHandler;

		private NotifyCombatant deathStateChangedHandler;

		/// <summary>
		/// Occurs when the level changed.
		/// </summary>
		public event NotifyCombatantInt LevelChanged
		{
			add { this.levelChangedHandler += value; }
			remove { this.levelChangedHandler -= value; }
		}

		/// <summary>
		/// Occurs when the death state changed.
		/// </summary>
		public event NotifyCombatant DeathStateChanged
		{
			add { this.deathStateChangedHandler += value; }
			remove { this.deathStateChangedHandler -= value; }
		}

		/// <summary>
		/// Creates the status of the combatant.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public CombatantStatus(Combatant owner)
		{
			this.owner = owner;
			this.effects = new CombatantEffects(owner);
			this.statusValue = new StatusValue[ORK.StatusValues.Count];
			for(int i = 0; i < this.statusValue.Length; i++)
			{
				this.statusValue[i] = new StatusValue(i, ORK.StatusValues.Get(i), owner);
			}
		}

		/// <summary>
		/// Sets the level and the start values of the status values and attributes (the class has
		/// to be set up before).
		/// </summary>
		/// <param name="level">The level.</param>
		public void Init(int level)
		{
			this.level = Mathf.Max(1, level);
			this.CreateAttributes();
			StatusDevelopment classDev = this.owner.Class.Current != null ? this.owner.Class.Current.Development : null;
			for(int i = 0; i < this.statusValue.Length; i++)
			{
				int value = 0;
				if(this.statusValue[i].IsClassLevel())
				{
					value = classDev != null ?
						classDev.GetValueAtLevel(this.owner, i, this.owner.Class.Level, false) :
						this.GetValueAtLevel(i, this.level);
				}
				else if(this.statusValue[i].IsNormal() || this.statusValue[i].IsExperience())
				{
					value = this.GetValueAtLevel(i, this.level);
					if(classDev != null && this.statusValue[i].IsNormal())
					{
						value += classDev.GetValueAtLevel(this.owner, i, this.owner.Class.Level, false);
					}
				}
				this.statusValue[i].InitValue(value);
			}
			this.deathState = CombatantDeathState.Alive;
		}

		/// <summary>
		/// Sets the consumable status values to their start values (in percent of their maximum or
		/// as value), then checks the bounds of all status values.
		/// </summary>
		public void InitConsumables()
		{
			for(int i = 0; i < this.statusValue.Length; i++)
			{
				if(this.statusValue[i].IsConsumable())
				{
					StatusValueSetting setting = this.statusValue[i].Setting;
					this.statusValue[i].InitValue(ValueSetter.Percent == setting.startSetIn ?
						this.statusValue[i].GetMaxValue() * setting.startValue / 100 : setting.startValue);
				}
			}
			for(int i = 0; i < this.statusValue.Length; i++)
			{
				this.statusValue[i].CheckBounds(true, false);
			}
		}

		private void CreateAttributes()
		{
			this.attackAttribute = new AttackAttribute[ORK.AttackAttributes.Count];
			for(int i = 0; i < this.attackAttribute.Length; i++)
			{
				this.attackAttribute[i] = new AttackAttribute(ORK.AttackAttributes.Get(i), this.owner, 1);
			}
			this.defenceAttribute = new DefenceAttribute[ORK.DefenceAttributes.Count];
			this.defenceAttributeID = new DefAttrID[ORK.DefenceAttributes.Count];
			for(int i = 0; i < this.defenceAttribute.Length; i++)
			{
				this.defenceAttribute[i] = new DefenceAttribute(ORK.DefenceAttributes.Get(i), this.owner, 1);
				this.defenceAttributeID[i] = new DefAttrID(i, this.owner);
				if(i < this.owner.Setting.defAttrID.Length)
				{
					this.defenceAttributeID[i].InitID(this.owner.Setting.defAttrID[i]);
				}
			}
		}

		#region Status values
		/// <summary>
		/// Gets the status value with the ID.
		/// </summary>
		/// <param name="index">The status value ID.</param>
		public StatusValue this[int index]
		{
			get { return this.statusValue[index]; }
		}

		/// <summary>
		/// The number of status values.
		/// </summary>
		public int Count
		{
			get { return this.statusValue.Length; }
		}

		/// <summary>
		/// The status effects of the combatant.
		/// </summary>
		public CombatantEffects Effects
		{
			get { return this.effects; }
		}

		/// <summary>
		/// Checks the bounds of all status values (without death and level up checks).
		/// </summary>
		public void CheckStatusBounds()
		{
			for(int i = 0; i < this.statusValue.Length; i++)
			{
				this.statusValue[i].CheckBounds(false, false);
			}
		}

		/// <summary>
		/// Gets the value of a status value at a level of the combatant's status development.
		/// </summary>
		/// <param name="statusID">The status value ID (-1 for the percent points).</param>
		/// <param name="level">The level.</param>
		public int GetValueAtLevel(int statusID, int level)
		{
			StatusDevelopment dev = this.owner.Setting.Development;
			return dev != null ? dev.GetValueAtLevel(this.owner, statusID, level, true) : 0;
		}

		/// <summary>
		/// Gets the inventory space bonus of the combatant.
		/// </summary>
		public int GetInventorySpaceBonus()
		{
			return (int)this.chanceBonus[(int)ChanceType.ItemLimit];
		}

		/// <summary>
		/// The hit chance bonus.
		/// </summary>
		public float GetHitBonus()
		{
			return this.chanceBonus[(int)ChanceType.Hit];
		}

		/// <summary>
		/// The counter chance bonus.
		/// </summary>
		public float GetCounterBonus()
		{
			return this.chanceBonus[(int)ChanceType.Counter];
		}

		/// <summary>
		/// The critical chance bonus.
		/// </summary>
		public float GetCriticalBonus()
		{
			return this.chanceBonus[(int)ChanceType.Critical];
		}

		/// <summary>
		/// The chance to block an attack of a user.
		/// </summary>
		/// <param name="user">The attacking combatant.</param>
		public float GetBlockChance(Combatant user)
		{
			return this.chanceBonus[(int)ChanceType.Block];
		}

		/// <summary>
		/// The chance to escape from battle.
		/// </summary>
		public float GetEscapeChance()
		{
			return this.chanceBonus[(int)ChanceType.Escape];
		}

		/// <summary>
		/// The walk speed bonus.
		/// </summary>
		public float GetWalkBonus()
		{
			return this.chanceBonus[(int)ChanceType.Walk];
		}

		/// <summary>
		/// The run speed bonus.
		/// </summary>
		public float GetRunBonus()
		{
			return this.chanceBonus[(int)ChanceType.Run];
		}

		/// <summary>
		/// The sprint speed bonus.
		/// </summary>
		public float GetSprintBonus()
		{
			return this.chanceBonus[(int)ChanceType.Sprint];
		}

		/// <summary>
		/// The item steal chance bonus.
		/// </summary>
		public float GetItemStealBonus()
		{
			return this.chanceBonus[(int)ChanceType.ItemSteal];
		}

		/// <summary>
		/// The money steal chance bonus.
		/// </summary>
		public float GetMoneyStealBonus()
		{
			return this.chanceBonus[(int)ChanceType.MoneySteal];
		}

		/// <summary>
		/// The random battle chance bonus.
		/// </summary>
		public float GetRandomBattleBonus()
		{
			return this.chanceBonus[(int)ChanceType.RandomBattle];
		}

		/// <summary>
		/// The grid move range bonus.
		/// </summary>
		public float GetGridMoveRangeBonus()
		{
			return this.chanceBonus[(int)ChanceType.GridMoveRange];
		}

		/// <summary>
		/// The factor gained experience is multiplied with (1 plus the percent bonus).
		/// </summary>
		public float ExperienceFactor
		{
			get { return 1 + this.chanceBonus[(int)ChanceType.ExpFactor] / 100.0f; }
		}

		/// <summary>
		/// The percent of positive changes of a consumable status value that is used.
		/// </summary>
		/// <param name="statusID">The status value ID.</param>
		public float GetPositiveChange(int statusID)
		{
			return statusID < this.positiveChange.Length ? this.positiveChange[statusID] : 100;
		}

		/// <summary>
		/// The percent of negative changes of a consumable status value that is used.
		/// </summary>
		/// <param name="statusID">The status value ID.</param>
		public float GetNegativeChange(int statusID)
		{
			return statusID < this.negativeChange.Length ? this.negativeChange[statusID] : 100;
		}
		#endregion

		#region Attributes
		/// <summary>
		/// Gets an attack attribute.
		/// </summary>
		/// <param name="index">The attack attribute ID.</param>
		public AttackAttribute GetAttackAttribute(int index)
		{
			return this.attackAttribute[index];
		}

		/// <summary>
		/// Gets a defence attribute.
		/// </summary>
		/// <param name="index">The defence attribute ID.</param>
		public DefenceAttribute GetDefenceAttribute(int index)
		{
			return this.defenceAttribute[index];
		}

		/// <summary>
		/// Gets the selected sub attribute of a defence attribute.
		/// </summary>
		/// <param name="index">The defence attribute ID.</param>
		public DefAttrID GetDefenceAttributeID(int index)
		{
			return this.defenceAttributeID[index];
		}

		/// <summary>
		/// Gets the attack attributes of the combatant's attacks (the attack attributes set by
		/// status effects, -1 for none).
		/// </summary>
		public int[] GetAttackAttributes()
		{
			return this.effects.GetAttackAttributes();
		}

		/// <summary>
		/// Gets the selected sub attribute of each defence attribute.
		/// </summary>
		public int[] GetDefenceAttributeIDs()
		{
			int[] ids = new int[this.defenceAttributeID.Length];
			for(int i = 0; i < ids.Length; i++)
			{
				ids[i] = this.defenceAttributeID[i].GetID();
			}
			return ids;
		}
		#endregion

		#region Bonus
		/// <summary>
		/// Marks the status to be reset (bonuses calculated again) with the next tick.
		/// </summary>
		public void MarkResetStatus()
		{
			this.resetStatus = true;
		}

		/// <summary>
		/// Adds the bonuses of the combatant to the status preview information: combatant, class,
		/// equipment (the information's equipment if set), passive abilities, status effects and
		/// auto effects.
		/// </summary>
		/// <param name="info">The status preview information.</param>
		public void GetStatusChanges(ref StatusPreviewInformation info)
		{
			this.owner.Setting.bonus.GetBonus(ref info);
			this.owner.Setting.autoEffects.GetBonus(ref info);
			Class current = this.owner.Class.Current;
			if(current != null)
			{
				current.bonus.GetBonus(ref info);
				current.autoEffects.GetBonus(ref info);
			}
			EquipPartSlot[] parts = info.equipment != null ? info.equipment : this.owner.Equipment.Parts;
			for(int i = 0; i < parts.Length; i++)
			{
				if(parts[i] != null && parts[i].Equipped && parts[i].Contribute)
				{
					parts[i].Equipment.GetBonus(ref info);
				}
			}
			this.owner.Abilities.GetBonus(ref info);
			this.effects.GetBonus(ref info);
		}

		/// <summary>
		/// Gets the bonuses of the combatant with other equipment.
		/// </summary>
		/// <param name="equipment">The equipment parts.</param>
		public StatusPreviewInformation GetStatusChanges(EquipPartSlot[] equipment)
		{
			StatusPreviewInformation info = new StatusPreviewInformation(this.owner);
			info.equipment = equipment;
			this.GetStatusChanges(ref info);
			return info;
		}

		/// <summary>
		/// Creates the status preview of the combatant's values with the bonuses of the
		/// information instead of the current bonuses.
		/// </summary>
		/// <param name="info">The status preview information.</param>
		public StatusPreview GetPreviewChanges(StatusPreviewInformation info)
		{
			StatusPreview result = new StatusPreview(info);
			for(int i = 0; i < this.statusValue.Length; i++)
			{
				int value = this.statusValue[i].GetValue();
				if(this.statusValue[i].IsNormal() && !this.statusValue[i].IsCombined())
				{
					value = (int)((this.statusValue[i].GetBaseValue() + info.statusValue[i]) *
						info.GetTotalStatusValueModifier(i));
				}
				result.statusValue.minValue[i] = value;
				result.statusValue.maxValue[i] = value;
			}
			StatusPreview old = this.preview;
			this.preview = result;
			for(int i = 0; i < this.statusValue.Length; i++)
			{
				if(this.statusValue[i].IsCombined())
				{
					this.statusValue[i].FinalPreviewValue(info.GetTotalStatusValueModifier(i));
					result.statusValue.maxValue[i] = result.statusValue.minValue[i];
				}
			}
			this.preview = old;
			return result;
		}

		/// <summary>
		/// Calculates the combined status values of a preview from the preview's values.
		/// </summary>
		/// <param name="preview">The status preview.</param>
		public void PreviewCombinedStatusValues(StatusPreview preview)
		{
			StatusPreview old = this.preview;
			this.preview = preview;
			for(int i = 0; i < this.statusValue.Length; i++)
			{
				if(this.statusValue[i].IsCombined())
				{
					this.statusValue[i].FinalPreviewValue(1);
					preview.statusValue.maxValue[i] = preview.statusValue.minValue[i];
				}
			}
			this.preview = old;
		}

		/// <summary>
		/// Calculates the status values, attributes, chances and auto effects from the base values
		/// and the combatant's bonuses (with bounds check).
		/// </summary>
		public void ResetStatus()
		{
			this.ResetStatus(true);
		}

		/// <summary>
		/// Calculates the status values, attributes, chances and auto effects from the base values
		/// and the combatant's bonuses.
		/// </summary>
		/// <param name="checkBounds">If set to <c>true</c> the bounds (and death) are checked.</param>
		public void ResetStatus(bool checkBounds)
		{
			this.resetStatus = false;
			StatusPreviewInformation info = new StatusPreviewInformation(this.owner);
			this.GetStatusChanges(ref info);

			// normal status values
			for(int i = 0; i < this.statusValue.Length; i++)
			{
				if(this.statusValue[i].IsNormal() && !this.statusValue[i].IsCombined())
				{
					int value = (int)((this.statusValue[i].GetBaseValue() + info.statusValue[i]) *
						info.GetTotalStatusValueModifier(i));
					this.statusValue[i].ResetValue(value - this.statusValue[i].GetBaseValue(), false);
				}
			}
			this.effects.ResetChange(false);
			// combined status values use the other values
			for(int i = 0; i < this.statusValue.Length; i++)
			{
				if(this.statusValue[i].IsCombined())
				{
					this.statusValue[i].FinalValue(info.GetTotalStatusValueModifier(i));
				}
			}
			this.effects.ResetChange(true);

			// attributes
			for(int i = 0; i < this.attackAttribute.Length; i++)
			{
				this.attackAttribute[i].ResetValues(info.atkAttr[i].bonus);
			}
			for(int i = 0; i < this.defenceAttribute.Length; i++)
			{
				this.defenceAttribute[i].ResetValues(info.defAttr[i].bonus);
			}
			int[] defIDs = this.effects.GetDefenceAttributeIDs();
			for(int i = 0; i < this.defenceAttributeID.Length; i++)
			{
				if(defIDs[i] >= 0)
				{
					this.defenceAttributeID[i].SetID(defIDs[i]);
				}
				else
				{
					this.defenceAttributeID[i].ResetID();
				}
			}

			this.chanceBonus = info.chanceBonus;
			this.positiveChange = info.positiveChange;
			this.negativeChange = info.negativeChange;
			this.effectAuto = info.effectAuto;
			this.effectImmunity = info.effectImmunity;
			this.effects.SetAutoEffects(this.effectAuto);

			if(checkBounds)
			{
				for(int i = 0; i < this.statusValue.Length; i++)
				{
					this.statusValue[i].CheckBounds(true, false);
				}
			}
			this.owner.FireChanged(false);
		}

		/// <summary>
		/// True if the bonuses prevent the status effect from being applied (immunity).
		/// </summary>
		/// <param name="effectID">The status effect ID.</param>
		public bool IsEffectImmune(int effectID)
		{
			return this.effectImmunity.Contains(effectID);
		}

		/// <summary>
		/// True if the status effect is applied by the bonuses (auto effect).
		/// </summary>
		/// <param name="effectID">The status effect ID.</param>
		public bool IsAutoEffect(int effectID)
		{
			return this.effectAuto.Contains(effectID);
		}
		#endregion

		#region Preview
		/// <summary>
		/// The status preview shown for the selected shortcut, <c>null</c> if none.
		/// </summary>
		public StatusPreview Preview
		{
			get { return this.preview; }
		}

		/// <summary>
		/// True if a status preview is available.
		/// </summary>
		public bool PreviewAvailable
		{
			get { return this.preview != null; }
		}

		/// <summary>
		/// Called when the selected shortcut (preview) changed: creates the preview of using it on
		/// the combatant.
		/// </summary>
		/// <param name="shortcut">The selected shortcut, <c>null</c> if none.</param>
		public void SelectedShortcutChanged(PreviewSelection shortcut)
		{
			this.preview = shortcut != null && shortcut.Content != null ?
				shortcut.Content.GetPreview(this.owner, shortcut) : null;
			// a preview of the user's own values only (e.g. action costs) has no content
			if(shortcut != null && shortcut.Content == null && shortcut.User == this.owner && shortcut.UserValues != null)
			{
				this.preview = new StatusPreview(this.owner, shortcut);
				this.PreviewCombinedStatusValues(this.preview);
				this.preview.statusValue.CheckValues();
			}
			this.owner.FireChanged(false);
		}
		#endregion

		#region Level
		/// <summary>
		/// The combatant's level.
		/// </summary>
		public int Level
		{
			get { return this.level; }
		}

		/// <summary>
		/// The level formatted with the combatant's level format.
		/// </summary>
		public string LevelFormatted
		{
			get { return this.owner.Setting.FormatLevel(this.level); }
		}

		/// <summary>
		/// The maximum level of the combatant's status development.
		/// </summary>
		public int MaxLevel
		{
			get
			{
				StatusDevelopment dev = this.owner.Setting.Development;
				return dev != null ? dev.maxLevel : this.level;
			}
		}

		/// <summary>
		/// Checks if a level experience status value reached the next level and levels up (base
		/// and class level), as often as reached.
		/// </summary>
		/// <param name="text">The level up texts are added to this.</param>
		public bool CheckLevelUp(ref string text)
		{
			bool levelUp = false;
			for(int i = 0; i < this.statusValue.Length; i++)
			{
				if(this.statusValue[i].IsBaseLevel())
				{
					while(this.level < this.MaxLevel &&
						this.statusValue[i].GetValue() >= this.GetValueAtLevel(i, this.level + 1))
					{
						text += this.LevelUp();
						levelUp = true;
					}
				}
				else if(this.statusValue[i].IsClassLevel() && this.owner.Setting.canLevelUpClass)
				{
					StatusDevelopment dev = this.owner.Class.Current != null ? this.owner.Class.Current.Development : null;
					while(dev != null && this.owner.Class.Level < dev.maxLevel &&
						this.statusValue[i].GetValue() >= dev.GetValueAtLevel(this.owner, i, this.owner.Class.Level + 1, false))
					{
						text += this.owner.Class.LevelUp();
						levelUp = true;
					}
				}
			}
			return levelUp;
		}

		/// <summary>
		/// Raises the level by one (if not at the maximum level): increases the status values,
		/// learns abilities and uses the level up bonus.
		/// </summary>
		/// <returns>The level up text.</returns>
		public string LevelUp()
		{
			string text = "";
			StatusDevelopment dev = this.owner.Setting.Development;
			if(dev != null && this.level < dev.maxLevel)
			{
				this.level++;
				string statusText = dev.IncreaseStatus(this.owner, this.level, true);
				string abilityText = this.owner.Setting.abilityDevelopment.Learn(this.owner);
				Class current = this.owner.Class.Current;
				if(current != null)
				{
					abilityText += current.abilityDevelopment.Learn(this.owner);
				}
				text = ORK.BattleEnd.levelUp.GetLevelText(this.owner, this.owner.GetName() + " " + this.LevelFormatted,
					statusText, abilityText);
				this.owner.Setting.lvlUp.LevelUp(this.owner);
				this.MarkResetStatus();
				if(this.levelChangedHandler != null)
				{
					this.levelChangedHandler(this.owner, this.level);
				}
				this.owner.FireChanged();
			}
			return text;
		}
		#endregion

		#region Development records
		/// <summary>
		/// Gets the value of a status value recorded for a base level.
		/// </summary>
		/// <param name="value">Set to the recorded value.</param>
		/// <param name="level">The level.</param>
		/// <param name="statusID">The status value ID (-1 for the percent points).</param>
		public bool GetBaseDevelopmentAtLevel(ref int value, int level, int statusID)
		{
			StatusDevelopmentRecord record;
			return this.baseDevelopment.TryGetValue(level, out record) && record.GetValue(statusID, ref value);
		}

		/// <summary>
		/// Records the percent points and status value changes of a base level.
		/// </summary>
		/// <param name="level">The level.</param>
		/// <param name="percentPoints">The percent points.</param>
		/// <param name="statusValues">The status value changes.</param>
		public void SetBaseDevelopmentAtLevel(int level, int percentPoints, int[] statusValues)
		{
			this.baseDevelopment[level] = new StatusDevelopmentRecord(percentPoints, statusValues);
		}

		/// <summary>
		/// Gets the value of a status value recorded for a class level.
		/// </summary>
		/// <param name="value">Set to the recorded value.</param>
		/// <param name="classID">The class ID.</param>
		/// <param name="level">The class level.</param>
		/// <param name="statusID">The status value ID (-1 for the percent points).</param>
		public bool GetClassDevelopmentAtLevel(ref int value, int classID, int level, int statusID)
		{
			Dictionary<int, StatusDevelopmentRecord> records;
			StatusDevelopmentRecord record;
			return this.classDevelopment.TryGetValue(classID, out records) &&
				records.TryGetValue(level, out record) && record.GetValue(statusID, ref value);
		}

		/// <summary>
		/// Gets the class bonus of a status value recorded for a class level.
		/// </summary>
		/// <param name="amount">Set to the recorded bonus.</param>
		/// <param name="classID">The class ID.</param>
		/// <param name="level">The class level.</param>
		/// <param name="statusID">The status value ID.</param>
		public bool GetClassDevelopmentBonus(ref int amount, int classID, int level, int statusID)
		{
			return this.GetClassDevelopmentAtLevel(ref amount, classID, level, statusID);
		}

		/// <summary>
		/// Records the percent points and status value changes of a class level.
		/// </summary>
		/// <param name="classID">The class ID.</param>
		/// <param name="level">The class level.</param>
		/// <param name="percentPoints">The percent points.</param>
		/// <param name="statusValues">The status value changes.</param>
		public void SetClassDevelopmentAtLevel(int classID, int level, int percentPoints, int[] statusValues)
		{
			Dictionary<int, StatusDevelopmentRecord> records;
			if(!this.classDevelopment.TryGetValue(classID, out records))
			{
				records = new Dictionary<int, StatusDevelopmentRecord>();
				this.classDevelopment.Add(classID, records);
			}
			records[level] = new StatusDevelopmentRecord(percentPoints, statusValues);
		}
		#endregion

		#region Regenerate
		/// <summary>
		/// Sets the consumable status values to their maximum (a dead combatant only if revived),
		/// except those without regeneration.
		/// </summary>
		/// <param name="reviveDead">If set to <c>true</c> a dead combatant is revived.</param>
		public void Regenerate(bool reviveDead)
		{
			if(this.IsDead && !reviveDead)
			{
				return;
			}
			this.DeathState = CombatantDeathState.Alive;
			for(int i = 0; i < this.statusValue.Length; i++)
			{
				if(this.statusValue[i].IsConsumable() && !this.statusValue[i].Setting.noRegeneration)
				{
					this.statusValue[i].SetValue(this.statusValue[i].GetMaxValue(), false, true, false, false, null);
				}
			}
		}
		#endregion

		#region Death
		/// <summary>
		/// True if a consumable status value reached its death value (or the combatant is dying or
		/// dead).
		/// </summary>
		public bool IsDead
		{
			get
			{
				if(this.deathState != CombatantDeathState.Alive)
				{
					return true;
				}
				for(int i = 0; i < this.statusValue.Length; i++)
				{
					if(this.statusValue[i].IsDead())
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// The death state of the combatant.
		/// </summary>
		public CombatantDeathState DeathState
		{
			get { return this.deathState; }
			set
			{
				if(this.deathState != value)
				{
					this.deathState = value;
					if(this.deathStateChangedHandler != null)
					{
						this.deathStateChangedHandler(this.owner);
					}
					this.owner.FireChanged();
				}
			}
		}

		/// <summary>
		/// Checks if the combatant died.
		/// </summary>
		public void CheckDeath()
		{
			this.CheckDeath(null);
		}

		/// <summary>
		/// Checks if the combatant died (killed by a user): the combatant dies, its status effects
		/// that end on death are removed, the killer's faction loses sympathy, the bestiary learns
		/// and the battle is told.
		/// </summary>
		/// <param name="killedBy">The combatant that caused the death, or <c>null</c>.</param>
		public void CheckDeath(Combatant killedBy)
		{
			if(this.deathState == CombatantDeathState.Alive && this.IsDead)
			{
				this.DeathState = CombatantDeathState.Dead;
				this.effects.RemoveOnDeath();
				if(killedBy != null)
				{
					ORK.Game.Faction.MemberKilled(this.owner.Group.FactionID, killedBy.Group.FactionID, 0);
				}
				ORK.Game.Bestiary.Killed(this.owner);
				this.owner.Battle.Died(killedBy);
			}
		}
		#endregion

		/// <summary>
		/// Updates the status values, the effects and a marked status reset.
		/// </summary>
		/// <param name="time">The game time since the last tick.</param>
		/// <param name="battleTime">The battle time since the last tick.</param>
		public void Tick(float time, float battleTime)
		{
			for(int i = 0; i < this.statusValue.Length; i++)
			{
				this.statusValue[i].Tick(time);
			}
			this.effects.Tick(this.owner.Battle.InBattle ? battleTime : time);
			if(this.resetStatus)
			{
				this.ResetStatus(true);
			}
		}

		#region Save game
		/// <summary>
		/// Saves the status.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("level", this.level);
			data.Set("deathState", (int)this.deathState);
			DataObject[] values = new DataObject[this.statusValue.Length];
			for(int i = 0; i < values.Length; i++)
			{
				values[i] = this.statusValue[i].SaveGame();
			}
			data.Set("statusValues", values);
			DataObject[] atk = new DataObject[this.attackAttribute.Length];
			for(int i = 0; i < atk.Length; i++)
			{
				atk[i] = this.attackAttribute[i].SaveGame();
			}
			data.Set("attackAttributes", atk);
			DataObject[] def = new DataObject[this.defenceAttribute.Length];
			DataObject[] defID = new DataObject[this.defenceAttributeID.Length];
			for(int i = 0; i < def.Length; i++)
			{
				def[i] = this.defenceAttribute[i].SaveGame();
				defID[i] = this.defenceAttributeID[i].SaveGame();
			}
			data.Set("defenceAttributes", def);
			data.Set("defenceAttributeIDs", defID);
			data.Set("effects", this.effects.SaveGame());

			DataObject baseDev = new DataObject();
			foreach(KeyValuePair<int, StatusDevelopmentRecord> pair in this.baseDevelopment)
			{
				baseDev.Set(pair.Key.ToString(), pair.Value.SaveGame());
			}
			data.Set("baseDevelopment", baseDev);
			DataObject classDev = new DataObject();
			foreach(KeyValuePair<int, Dictionary<int, StatusDevelopmentRecord>> pair in this.classDevelopment)
			{
				DataObject records = new DataObject();
				foreach(KeyValuePair<int, StatusDevelopmentRecord> pair2 in pair.Value)
				{
					records.Set(pair2.Key.ToString(), pair2.Value.SaveGame());
				}
				classDev.Set(pair.Key.ToString(), records);
			}
			data.Set("classDevelopment", classDev);
			return data;
		}

		/// <summary>
		/// Loads the status (the class has to be loaded before).
		/// </summary>
		/// <param name="data">The save data.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				data.Get("level", ref this.level);
				int tmpDeath = 0;
				data.Get("deathState", ref tmpDeath);
				this.deathState = (CombatantDeathState)tmpDeath;
				this.CreateAttributes();
				DataObject[] values = data.GetFileArray("statusValues");
				if(values != null)
				{
					for(int i = 0; i < values.Length && i < this.statusValue.Length; i++)
					{
						this.statusValue[i].LoadGame(values[i]);
					}
				}
				DataObject[] atk = data.GetFileArray("attackAttributes");
				if(atk != null)
				{
					for(int i = 0; i < atk.Length && i < this.attackAttribute.Length; i++)
					{
						this.attackAttribute[i].LoadGame(atk[i]);
					}
				}
				DataObject[] def = data.GetFileArray("defenceAttributes");
				DataObject[] defID = data.GetFileArray("defenceAttributeIDs");
				for(int i = 0; i < this.defenceAttribute.Length; i++)
				{
					if(def != null && i < def.Length)
					{
						this.defenceAttribute[i].LoadGame(def[i]);
					}
					if(defID != null && i < defID.Length)
					{
						this.defenceAttributeID[i].LoadGame(defID[i]);
					}
				}
				this.effects.LoadGame(data.GetFile("effects"));

				this.baseDevelopment.Clear();
				DataObject baseDev = data.GetFile("baseDevelopment");
				if(baseDev != null)
				{
					foreach(KeyValuePair<string, DataObject> pair in baseDev.GetData<DataObject>(typeof(DataObject)))
					{
						this.baseDevelopment[int.Parse(pair.Key)] = new StatusDevelopmentRecord(pair.Value);
					}
				}
				this.classDevelopment.Clear();
				DataObject classDev = data.GetFile("classDevelopment");
				if(classDev != null)
				{
					foreach(KeyValuePair<string, DataObject> pair in classDev.GetData<DataObject>(typeof(DataObject)))
					{
						Dictionary<int, StatusDevelopmentRecord> records = new Dictionary<int, StatusDevelopmentRecord>();
						foreach(KeyValuePair<string, DataObject> pair2 in pair.Value.GetData<DataObject>(typeof(DataObject)))
						{
							records[int.Parse(pair2.Key)] = new StatusDevelopmentRecord(pair2.Value);
						}
						this.classDevelopment[int.Parse(pair.Key)] = records;
					}
				}
			}
		}
		#endregion
	}
}
