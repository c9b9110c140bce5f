using System.Collections.Generic;

namespace MivoDor.Combatants
{
	/// <summary>
	/// Combatant's class, may be saved.
	/// </summary>
	public class CombatantClass : ISaveData
    {
        /// <summary>
        /// The combatant owning this class.
        /// </summary>
        private Combatant owner;
        /// <summary>
        /// Cached reference; The current class. Reset when ID changes.
        /// </summary>
        private Class currentClass;
        /// <summary>
        /// The handler for the LevelChanged event.
        /// </summary>
        private NotifyCombatantInt levelChangedHandler;
        /// <summary>
        /// The handler for the Changed event.
        /// </summary>
        private NotifyCombatantInt changedHandler;
		
		/// <summary>
		/// The current class id.
		/// </summary>
		private int currentClassID = 0;
		/// <summary>
		/// The class level by class id.
		/// </summary>
		private Dictionary<int, int> currentClassLevel = new Dictionary<int,int>();
		/// <summary>
		/// The class level exp by class id.
		/// </summary>
		private Dictionary<int, int> classLevelExp = new Dictionary<int,int>();
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Combatants.CombatantClass"/> class.
		/// </summary>
		/// <param name="owner">Owner.</param>
		public CombatantClass(Combatant owner)
		{
            this.owner = owner;
		}

        /// <summary>
        /// Clears the class data.
        /// </summary>
        public void Clear()
        {
            currentClassID = 0;
            currentClassLevel.Clear();
            classLevelExp.Clear();
        }

        /// <summary>
        /// Occurs when the class level is changed.
        /// </summary>
        public event NotifyCombatantInt LevelChanged
        {
            add { this.levelChangedHandler += value; }
            remove { this.levelChangedHandler -= value; }
        }

        /// <summary>
        /// Occurs when the class is changed.
        /// </summary>
        public event NotifyCombatantInt Changed
        {
            add { this.changedHandler += value; }
            remove { this.changedHandler -= value; }
        }

		
		/// <summary>
		/// Gets the current Class object.
		/// </summary>
		public Class Current
		{
			get
			{
				// Compares IDs as well as null, since currentClassID can change through Init,
				// Change or LoadGame without clearing the cache.
				if (this.currentClass == null || this.currentClass.ID != this.currentClassID)
				{
                    this.currentClass = ORK.Classes.Get(this.currentClassID);
				}
				return this.currentClass;
			}
		}
		/// <summary>
		/// Gets the current class ID.
		/// </summary>
		public int ID
		{
			get
			{
				return this.currentClassID;
			}
		}
        /// <summary>
		/// Gets the current level.
		/// </summary>
		public int Level
		{
			get
			{
                // Reading the level adds a start level entry for a class with none, so this getter
                // can grow currentClassLevel and affect what SaveGame writes.
                if (!this.currentClassLevel.ContainsKey(this.currentClassID))
				{
                    this.currentClassLevel.Add(this.currentClassID, owner.Setting.startClassLevel);
				}
                return this.currentClassLevel[this.currentClassID];
			}
		}
		/// <summary>
		/// Gets the formatted level text.
		/// </summary>
		public string LevelFormatted
		{
			get
			{
				return owner.Setting.FormatClassLevel(this.Level);
			}
		}
		
		/// <summary>
		/// Gets the class level by class id.
		/// </summary>
		/// <param name="classID">Class identifier.</param>
		public int GetLevel(
			int classID)
		{
			// Unlike Level, this never adds an entry; a class never held reports 0.
			if (this.currentClassLevel.ContainsKey(classID))
			{
				return this.currentClassLevel[classID];
			}
			return 0;
		}
		
		
		/// <summary>
		/// Gets the maximum level, by class development or by level itself.
		/// </summary>
		public int MaxLevel
		{
			get
			{
				// Without class levels the maximum equals the current level, so any level check
				// against it reports max reached.
				if (this.Current.useClassLevel)
				{
					return this.Current.Development.maxLevel;
				}
				return this.Level;
			}
		}
		
		
        /// <summary>
        /// Initializes the class with the specified level.
        /// </summary>
        /// <param name="classID">Class identifier.</param>
        /// <param name="classLevel">Class level.</param>
        public void Init(
            int classID,
            int classLevel)
        {
            this.currentClassID = classID;
            // Init sets the level without applying bonuses, abilities or events.
            if (this.currentClassLevel.ContainsKey(this.currentClassID))
            {
                this.currentClassLevel[this.currentClassID] = classLevel;
            }
            else
            {
                this.currentClassLevel.Add(this.currentClassID, classLevel);
            }
        }
		
		/// <summary>
		/// Changes the combatant's class.
		/// </summary>
		/// <param name="classID">Class identifier.</param>
		/// <param name="unequipAll">if set to <c>true</c> unequip all items.</param>
		/// <param name="forgetAbilities">if set to <c>true</c> forget abilities.</param>
		/// <param name="learnAbilities">if set to <c>true</c> learn abilities.</param>
		/// <param name="resetClassLevel">if set to <c>true</c> reset class level.</param>
        /// <param name="removeOldBonus">if set to <c>true</c> remove old class bonus.</param>
		/// <param name="statusBonus">if set to <c>true</c> add stats bonus from new class.</param>
        /// <param name="resetAtkAttrStart">if set to <c>true</c> resets attack attribute to start value.</param>
        /// <param name="resetDefAttrStart">if set to <c>true</c> resets defence attribute to start value.</param>
		public void Change(
			int classID, 
			bool unequipAll, 
			bool forgetAbilities,
			bool learnAbilities,
			bool resetClassLevel,
            bool removeOldBonus,
			bool statusBonus,
            bool resetAtkAttrStart,
            bool resetDefAttrStart)
		{
            owner.ClearControlMaps();

            if (unequipAll)
            {
                owner.Equipment.UnequipAllAccess(owner);
            }

            // save class level
            for (int i = 0; i < ORK.StatusValues.Count; i++)
			{
				// Class level status values hold the experience of the class being left; storing
				// it under the old ID lets a later switch back restore it instead of starting
				// over.
				if (owner.Status[i].IsClassLevel())
				{
					if (!this.classLevelExp.ContainsKey(this.currentClassID))
					{
						this.classLevelExp.Add(this.currentClassID, owner.Status[i].GetValue());
					}
					else
					{
						this.classLevelExp[this.currentClassID] = owner.Status[i].GetValue();
					}
				}
			}
			
			// remove old bonus
			StatusDevelopment currentClass = this.Current.Development;
            // Attack attribute start values are removed here and added back after the switch, so
            // both passes must use the same flag or base values drift by one start value per
            // change.
            if (resetAtkAttrStart)
            {
                for (int i = 0; i < ORK.AttackAttributes.Count; i++)
                {
                    var atkAttribute = owner.Status.GetAttackAttribute(i);
                    for (int j = 0; j < atkAttribute.Count; j++)
                    {
                        atkAttribute.AddBaseValue(j, -atkAttribute.GetStartValue(j));
                    }
                }
            }
            // Same pairing as attack attributes: this removal is undone by the matching loop after
            // the new class is set.
            if (resetDefAttrStart)
            {
                for (int i = 0; i < ORK.DefenceAttributes.Count; i++)
                {
                    var defAttribute = owner.Status.GetDefenceAttribute(i);
                    for (int j = 0; j < defAttribute.Count; j++)
                    {
                        defAttribute.AddBaseValue(j, -defAttribute.GetStartValue(j));
                    }
                }
            }

            if (forgetAbilities)
			{
				this.Current.abilityDevelopment.Forget(owner, true);
			}
            // The removed amount is looked up for the old ID and level before the ID changes, so
            // the bonus taken off matches what was added when this class was entered. A stored
            // bonus takes precedence; the development curve is only the fallback.
            if (removeOldBonus && currentClass != null)
            {
                for (int i = 0; i < ORK.StatusValues.Count; i++)
                {
                    if (owner.Status[i].IsNormal())
                    {
                        int amount = 0;
                        // Uses this.ID and this.Level, which still refer to the old class here
                        // because currentClassID has not been reassigned yet.
                        if (!owner.Status.GetClassDevelopmentBonus(ref amount, this.ID, this.Level, i))
                        {
                            amount = currentClass.GetValueAtLevel(owner, i, this.Level, false);
                        }
                        // Base value and current value are both lowered so the stat keeps its
                        // relation to the new maximum.
                        if (amount != 0)
                        {
                            owner.Status[i].AddBaseValueAccess(-amount);
                            owner.Status[i].AddValueAccess(-amount, false, true, true, false, false, false, null);
                        }
                    }
                }
            }

            // The old ID is captured before the switch so shortcuts can be moved from the previous
            // class to the new one further down.
            int oldClassID = this.currentClassID;
			
			// set new values
			this.currentClassID = classID;
			// Drops the cached class so Current resolves the new ID instead of returning the
			// previous class object.
			this.currentClass = null;
			// A class never held before starts at the combatant's start class level; an existing
			// entry keeps its level, so switching back resumes where it was.
			if (!this.currentClassLevel.ContainsKey(this.currentClassID))
			{
                this.currentClassLevel.Add(this.currentClassID, owner.Setting.startClassLevel);
			}
			
			// update ability
			owner.Abilities.UpdateClassAbility();
			
			// check parts
			owner.Equipment.CheckAvailableParts(false);
			
			// new class values
			StatusDevelopment newClass = this.Current.Development;
            if (resetAtkAttrStart)
            {
                for (int i = 0; i < ORK.AttackAttributes.Count; i++)
                {
                    var atkAttribute = owner.Status.GetAttackAttribute(i);
                    for (int j = 0; j < atkAttribute.Count; j++)
                    {
                        atkAttribute.AddBaseValue(j, atkAttribute.GetStartValue(j));
                    }
                }
            }
            if (resetDefAttrStart)
            {
                for (int i = 0; i < ORK.DefenceAttributes.Count; i++)
                {
                    var defAttribute = owner.Status.GetDefenceAttribute(i);
                    for (int j = 0; j < defAttribute.Count; j++)
                    {
                        defAttribute.AddBaseValue(j, defAttribute.GetStartValue(j));
                    }
                }
            }
			// Resetting only applies to classes using class levels; otherwise the stored level is
			// left as it is.
			if (resetClassLevel && this.Current.useClassLevel)
			{
                this.currentClassLevel[this.currentClassID] = owner.Setting.startClassLevel;
			}
			
			if (newClass != null)
			{
				// Status index -1 asks the development for the experience threshold of the current
				// level, stored below with the bonus so it can be compared later.
				int startExp = newClass.GetValueAtLevel(owner, -1, this.Level, false);
				
				int[] bonus = new int[ORK.StatusValues.Count];

				for (int i = 0; i < ORK.StatusValues.Count; i++)
				{
					if (owner.Status[i].IsClassLevel())
					{
						int value = 0;
						// Saved experience from an earlier stay in this class wins over the curve
						// value for the level.
						if (this.classLevelExp.ContainsKey(this.currentClassID))
						{
							value = this.classLevelExp[this.currentClassID];
						}
						else
						{
							value = newClass.GetValueAtLevel(owner, i, this.Level, false);
						}
						owner.Status[i].InitValue(value);
					}
					else if (owner.Status[i].IsNormal() && statusBonus)
					{
                        int amount = 0;
                        // These lookups now see the new ID and level; the amounts added are
                        // recorded in bonus so the same values can be removed on the next change.
                        if (!owner.Status.GetClassDevelopmentBonus(ref amount, this.ID, this.Level, i))
                        {
                            amount = newClass.GetValueAtLevel(owner, i, this.Level, false);
                        }
                        if (amount != 0)
                        {
                            bonus[i] = amount;
                            owner.Status[i].AddBaseValueAccess(amount);
                            owner.Status[i].AddValueAccess(amount, false, true, true, false, false, false, null);
                        }
					}
				}

                // bonus stays zero for indexes with no bonus or when statusBonus is false, so a
                // later removal finds nothing to subtract for them.
                owner.Status.SetClassDevelopmentAtLevel(this.ID, this.Level, startExp, bonus);
			}
			
			// Abilities are learned after level and stats are set, so learning sees the new class
			// state.
			if (learnAbilities)
			{
				this.Current.abilityDevelopment.Init(owner, true);
			}

            // check parts
            owner.Equipment.CheckAvailableParts(true);

            // change class parameters
            owner.Shortcuts.ChangeClass(oldClassID, this.Current);

            // Status is marked for reset only after all base values have been adjusted.
            owner.Status.MarkResetStatus();
			
			// event
			if (this.changedHandler != null)
			{
				this.changedHandler(owner, this.currentClassID);
			}
            owner.FireChanged();
		}
		
        /// <summary>
        /// Forces the combatant to try to level up, if not max level.
        /// Skipping the experience threshold.
        /// </summary>
        /// <returns>
        /// The level text, used inside a battle end level log.
        /// </returns>
        public string ForceLevelUp()
        {
            string text = "";
            if (owner.Setting.canLevelUpClass)
            {
                StatusDevelopment dev = this.Current.Development;
                if (dev != null
                    && this.Level < dev.maxLevel)
                {
                    for (int i = 0; i < ORK.StatusValues.Count; i++)
                    {
                        // Class level status values are set to the next level's threshold first,
                        // so experience matches the new level before LevelUp raises it.
                        if (owner.Status[i].IsClassLevel())
                        {
                            owner.Status[i].SetValueAccess(
                                dev.GetValueAtLevel(owner, i, this.Level + 1, false), 
                                false, false, false, false, null);
                        }
                    }
                    string levelUpText = this.LevelUp();
                    // Only a non empty text from LevelUp replaces the default, so a blocked level
                    // up returns "".
                    if ("" != levelUpText)
                    {
                        text = levelUpText;
                    }
                }
            }
            return text;
        }
		
		/// <summary>
		/// Level up the combatant's class, if not max level.
		/// </summary>
		/// <returns>
		/// The level text, used inside a battle end level log.
		/// </returns>
		public string LevelUp()
		{
			string text = "";
            if (owner.Setting.canLevelUpClass)
			{
				StatusDevelopment dev = this.Current.Development;
				// At maxLevel nothing changes and the empty text is returned.
				if (dev != null
					&& this.Level < dev.maxLevel)
				{
					// Level is read above, so the entry exists before this increment.
					this.currentClassLevel[this.currentClassID]++;
                    if (!owner.Setting.blockFlyingTextsLevelUp)
                    {
                        ORK.Access.Battle.ShowClassLevelUpFlyingText(this.LevelFormatted, owner, null);
                    }
					string title = ORK.BattleEnd.levelUp.GetClassLevelUpText(owner, this.currentClassID, this.Level);
					// Uses the already raised level, so stat increases are for the new level.
					string statusText = dev.IncreaseStatus(owner, this.Level, false);
					string abilityText = this.Current.abilityDevelopment.Learn(owner);
					text = ORK.BattleEnd.levelUp.GetLevelText(owner, title, statusText, abilityText);
					if (ORK.ConsoleSettings.displayLevelUp)
					{
						if (owner.Setting.ownConsoleLevelUpClass)
						{
							owner.Setting.consoleLevelUpClass.Print(owner, this.Current, this.LevelFormatted);
						}
						else
						{
							ORK.ConsoleSettings.levelUpClass.Print(owner, this.Current, this.LevelFormatted);
						}
					}
					if (this.Current.ownLvlUp)
					{
						this.Current.lvlUp.LevelUp(owner);
					}
					else
					{
						ORK.Battle.Settings.cLvlUp.LevelUp(owner);
					}
					if (this.levelChangedHandler != null)
					{
						this.levelChangedHandler(
							owner, this.currentClassLevel[this.currentClassID]);
					}
                    owner.FireChanged();
				}
			}
			return text;
		}
		
		#region ISaveData implementation
		/// <summary>
		/// Saves the class data to a new data object.
		/// </summary>
		/// <returns>The data object.</returns>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("currentClassID", this.currentClassID);
			
			DataObject clvls = new DataObject();
			foreach (var lvl in this.currentClassLevel)
			{
				clvls.Set(lvl.Key.ToString(), lvl.Value);
			}
			data.Set("clvl", clvls);
			
			DataObject clvexps = new DataObject();
			foreach (var clvexp in this.classLevelExp)
			{
				clvexps.Set(clvexp.Key.ToString(), clvexp.Value);
			}
			data.Set("clvlexp", clvexps);
			return data;
		}
		
		/// <summary>
		/// Load data from this data object.
		/// </summary>
		/// <param name="data">Data object.</param>
		public void LoadGame(
			DataObject data)
		{
            // Clears first so a missing or null data object leaves class ID 0 with empty level and
            // experience maps.
            this.Clear();
			if (data != null)
			{
				data.Get("currentClassID", ref this.currentClassID);
				
				DataObject clvls = data.GetFile("clvl");
				if (clvls != null)
				{
					Dictionary<string, int> clsLevels = clvls.GetData<int>(typeof(int));
					if (clsLevels != null
						&& clsLevels.Count > 0)
					{
						foreach (var lvl in clsLevels)
						{
							int classID = int.Parse(lvl.Key);
                            // Entries for class IDs outside the configured class list are dropped,
                            // so removed classes do not survive a load.
                            if (classID >= 0 && classID < ORK.Classes.Count)
							{
                                this.currentClassLevel.Add(classID, lvl.Value);
							}
						}
					}
				}
				
				DataObject clvexps = data.GetFile("clvlexp");
				if (clvexps != null)
				{
					Dictionary<string, int> clsLevelsExp = clvexps.GetData<int>(typeof(int));
					if (clsLevelsExp != null
						&& clsLevelsExp.Count > 0)
					{
						foreach (var clvexp in clsLevelsExp)
						{
							int classID = int.Parse(clvexp.Key);
                            if (classID >= 0 && classID < ORK.Classes.Count)
							{
                                this.classLevelExp.Add(classID, clvexp.Value);
							}
						}
					}
				}
			}
		}
		#endregion
	}
}
