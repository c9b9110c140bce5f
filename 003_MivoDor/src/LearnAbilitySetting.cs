using System.Collections.Generic;
using System.Text;

namespace MivoDor
{
	/// <summary>
	/// Base setting for learnable abilities and ability trees.
	/// </summary>
	public class LearnAbilitySetting : BaseData
	{
        public LearnAbilitySetting()
        {
            this.abilityDevelopmentID = new int[0];
            this.atLevel = new LearnAbility[0];
            this.abilityTree = new LearnAbilityTree[0];
            this.findTypesAbilityDevelopment = true;
            this.findTypesAbility = true;
            this.findTypesAbilityTree = true;
            this.abilityType = new int[0];
        }

        [ORKEditorHelp("Ability Development", "Select the abiltiy development the class/combatant will use.\nYou can add additional abilities through the 'Add Ability' button.", ""),
        ORKEditorArray(false, "Add Abilty Development", "Adds an ability development to this combatant.", "", "Remove",
            "Removes the ability development.", "", isHorizontal = true)]
        public int[] abilityDevelopmentID=new int[] { };
        

        // abilities to learn
        [ORKEditorInfo(endFoldout = true, separator=true, instanceCallback="button:AbilityLearnToAbilityDevelopment"),
        ORKEditorArray(false, "Add Ability", "Add an ability to the learn list.\nThe ability will be learned automatically when reaching the defined base or class level.", "",
            "Remove", "Remove this ability from the list.", "", isMove=true,
            isCopy = true, removeType=ORKDataType.Ability, removeCheckField="ability.abilityID",
            foldout = true, foldoutText = new string[] { "Learn Ability", "Define the ability and when to learn it.\nThe ability will be learned automatically when reaching the defined base or class level.", "" })]
        public LearnAbility[] atLevel = new LearnAbility[0];

        [ORKEditorInfo("Ability Trees", "Ability trees allow the player to select which abilities will be learned.\nThey can be learned automatically on base/class level ups.",
            "", endFoldout = true)]
        public LearnAbilityTree[] abilityTree = new LearnAbilityTree[0];



        [ORKEditorHelp("Use Ability Development", "Ability types are found based on the defined ability developments.", "")]
        [ORKEditorInfo("Menu Ability Types", "Menu screens and battle menus showing empty ability types can optionally be limited to ability types that will be available to the combatant.\nYou can define ability types that will be available in addition to the types that are found based on the combatant/class ability development and ability trees.", "")]
        public bool findTypesAbilityDevelopment = true;
        [ORKEditorHelp("Use Ability", "Ability types are found based on the defined abilities.", "")]
        public bool findTypesAbility = true;
        [ORKEditorHelp("Use Ability Tree", "Ability types are found based on the defined ability trees.", "")]
        public bool findTypesAbilityTree = true;
        [ORKEditorHelp("Ability Type", "Select the ability type that will be available in menus.", ""),
        ORKEditorArray(false, "Add Ability Type", "Adds an ability type.", "", "Remove",
            "Removes the ability type.", "", isHorizontal = true)]
        public int[] abilityType = new int[0];




        /// <summary>
        /// Initializes the learn status.
        /// <para>Called when a combatant changes their class or the group is initialized.</para>
        /// </summary>
        /// <param name="combatant">The combatant.</param>
        /// <param name="isClassChange">True, if the class has changed.</param>
        public void Init(Combatant combatant, bool isClassChange)
        {
            // Order is developments, then single abilities, then trees, and it is the same in
            // Forget and Learn.
            for (int i = 0; i < this.abilityDevelopmentID.Length; i++)
            {
                // The development ID is looked up without a null check. An ID that is not found
                // makes this call throw.
                ORK.AbilityDevelopments.Get(this.abilityDevelopmentID[i]).Init(combatant, isClassChange);
            }
            for (int i = 0; i < this.atLevel.Length; i++)
            {
				this.atLevel[i].Init(combatant, isClassChange);
            }
            for (int i = 0; i < this.abilityTree.Length; i++)
            {
                this.abilityTree[i].Init(combatant, isClassChange);
            }
        }
        /// <summary>
        /// Forgets learned abilities and trees from this setting.
        /// </summary>
        /// <param name="combatant">The combatant.</param>
        /// <param name="isClassChange">True, if the class has changed.</param>
        public void Forget(Combatant combatant, bool isClassChange)
        {
            for (int i = 0; i < this.abilityDevelopmentID.Length; i++)
            {
                ORK.AbilityDevelopments.Get(this.abilityDevelopmentID[i]).Forget(combatant, isClassChange);
            }
            for (int i = 0; i < this.atLevel.Length; i++)
            {
                this.atLevel[i].Forget(combatant, isClassChange);
            }
            for (int i = 0; i < this.abilityTree.Length; i++)
            {
                this.abilityTree[i].Forget(combatant, isClassChange);
            }
        }
        /// <summary>
        /// Learns the available abilities from the setting.
        /// </summary>
        /// <param name="combatant">The combatant.</param>
        /// <returns>Ability learning text.</returns>
        public string Learn(Combatant combatant)
        {
            // Each entry appends its own lines, and the result may be empty.
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < this.abilityDevelopmentID.Length; i++)
            {
                ORK.AbilityDevelopments.Get(this.abilityDevelopmentID[i]).Learn(combatant, ref stringBuilder);
            }
            for (int i = 0; i < this.atLevel.Length; i++)
            {
                this.atLevel[i].Learn(combatant, ref stringBuilder);
            }
            for (int i = 0; i < this.abilityTree.Length; i++)
            {
                this.abilityTree[i].Learn(combatant, ref stringBuilder);
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Adds the ability types of this setting to a list.
        /// <para>Editor and script use only.</para>
        /// </summary>
        /// <param name="parentType">Ability type to which the types will be added as sub types.</param>
        /// <param name="list">List of ability type IDs.</param>
        /// <param name="useIn">Defines where the ability is allowed to be used.</param>
        public void GetAbilityTypes(int parentType, ref List<int> list, UseableIn useIn)
        {
            for (int i = 0; i < this.abilityType.Length; i++)
            {
                // Types already in the list are skipped, so a shared list grows without duplicates
                // across settings.
                if (!list.Contains(this.abilityType[i]))
                {
                    // Hand-picked types are added first and do not depend on the find flags.
                    ORK.AbilityTypes.Get(this.abilityType[i]).AddTypeToList(parentType, ref list);
                }
            }
            if (this.findTypesAbilityDevelopment)
            {
                for (int i = 0; i < this.abilityDevelopmentID.Length; i++)
                {
                    // Each find flag only turns off its own source. The development, ability and
                    // tree sources are independent.
                    ORK.AbilityDevelopments.Get(this.abilityDevelopmentID[i]).GetAbilityTypes(parentType, ref list, useIn);
                }
            }
            if (this.findTypesAbility)
            {
                for (int i = 0; i < this.atLevel.Length; i++)
                {
					this.atLevel[i].GetAbilityType(parentType, ref list, useIn);
                }
            }
            if (this.findTypesAbilityTree)
            {
                for (int i = 0; i < this.abilityTree.Length; i++)
                {
                    this.abilityTree[i].GetAbilityTypes(parentType, ref list, useIn);
                }
            }
        }
    }

    /// <summary>
    /// Ability leaf setting.
    /// </summary>
    public class AbilityLeaf : DevelopmentLeaf
    {
        public AbilitySelection ability = new AbilitySelection();

        [ORKEditorHelp("Group Ability", "The ability will be learned by the group, i.e. all group members will have access to it.\nIf disabled, only one combatant learns the ability.", "")]
        public bool isGroupAbility = false;
        [ORKEditorHelp("Show Notification", "Learning the ability will display a notification.", "")]
        public bool showNotification = true;
        [ORKEditorHelp("Show Console", "Learning the ability will be displayed in the console.", "")]
        public bool showConsole = true;


        /// <summary>
        /// Sets the data.
        /// <para>Old data loading support.</para>
        /// </summary>
        /// <param name="data">Hardcoded data holding the information.</param>
        public override void SetData(DataObject data)
        {
            base.SetData(data);
            // Older data stored the ability fields flat. They are only read when that key is
            // present.
            if (data.Contains<int>("abilityID"))
            {
                ability.SetData(data);
            }
        }

        /// <summary>
        /// Learns the ability.
        /// </summary>
        /// <param name="combatant">The combatant.</param>
        public override void Learn(Combatant combatant)
        {
            // Costs are consumed only after CanLearn passes, and before the ability is learned.
            if (this.CanLearn(combatant))
            {
                this.ConsumeCosts(combatant);
                this.ability.Learn(combatant, this.isGroupAbility, this.showNotification, this.showConsole);
                // Marks the status for reset, so values that depend on learned abilities are
                // recalculated.
                combatant.Status.MarkResetStatus();
            }
        }

        /// <summary>
        /// Gets the shortcut.
        /// </summary>
        /// <param name="combatant">The combatant.</param>
        /// <param name="displayType">Upgradeable/learnable/learned.</param>
        /// <returns>The shortcut.</returns>
        public override IShortcut GetShortcut(Combatant combatant, UpgradeDisplayType displayType)
        {
            // A learned ability is returned as is, so callers can tell learned from not-learned by
            // the shortcut type.
            if (this.ability.HasLearned(combatant, this.isGroupAbility))
            {
                return this.ability.GetAbility(combatant);
            }
            return new AbilityLeafShortcut(this);
        }

        /// <summary>
        /// Gets the ability type used by this leaf.
        /// </summary>
        /// <param name="parentType">Ability type to assign the types to.</param>
        /// <param name="list">List of ability types.</param>
        /// <param name="useIn">Usage context.</param>
        public void GetAbilityType(int parentType, ref List<int> list, UseableIn useIn)
        {
            Ability a = ORK.Abilities.Get(this.ability.abilityID);
            // A missing ability is skipped. The type lookup itself has no null check.
            if (a != null && !list.Contains(a.abilityType) && a.IsUseable(useIn))
            {
                ORK.AbilityTypes.Get(a.abilityType).AddTypeToList(parentType, ref list);
            }
        }
    }

    /// <summary>
    /// Runtime ability tree setting.
    /// </summary>
    public class AbilityTree : BaseLanguageData, IContent
    {
        public AbilityTree()
        {
            this.isSubTree = false;
            this.parentTreeID = 0;
            this.ownConsoleLearning = false;
            this.ownConsoleForgetting = false;
            this.ability = new AbilityLeaf[0];
        }
        /// <summary>
        /// New instance.
        /// </summary>
        /// <param name="name">Name of the instance.</param>
        public AbilityTree(string name) : base(name)
        {
            this.isSubTree = false;
            this.parentTreeID = 0;
            this.ownConsoleLearning = false;
            this.ownConsoleForgetting = false;
            this.ability = new AbilityLeaf[0];
        }

        [ORKEditorHelp("Is Sub Tree", "This ability tree is a sub tree of another ability tree.", ""),
        ORKEditorInfo("Base Settings", "Define the base settings of this ability tree.", "")]
        public bool isSubTree = false;
        [ORKEditorHelp("Parent Ability Tree", "Select the ability tree that is the parent tree of this ability tree.\nSelecting the this ability tree as parent tree will result in this tree not being a sub tree.", ""),
        ORKEditorLayout("isSubTree", true, endCheckGroup = true)]
        public int parentTreeID = 0;
        
        
        [ORKEditorHelp("Own Learning Text", "This ability tree overrides the default console learning text.", ""),
        ORKEditorInfo("Console Texts", "An ability tree can override the default console texts.", "")]
        public bool ownConsoleLearning = false;
        [ORKEditorInfo("Learning Text", "The text displayed for learning this ability tree.", "", endFoldout = true),
        ORKEditorLayout("ownConsoleLearning", true, endCheckGroup = true, autoInit = true)]
        public ConsoleTextLearning consoleLearning;
        [ORKEditorHelp("Own Forgetting Text", "This ability tree overrides the default console forgetting text.", ""),
        ORKEditorInfo(separator = true)]
        public bool ownConsoleForgetting = false;
        [ORKEditorInfo("Forgetting Text", "The text displayed for forgetting this ability tree.", "", endFoldout=true, endFolds = 2),
        ORKEditorLayout("ownConsoleForgetting", true, endCheckGroup = true, autoInit = true)]
        public ConsoleTextLearning consoleForgetting;

        public AbilityLeaf[] ability;


        /// <summary>
        /// The type of a tree is its parent tree (-1 for a root tree).
        /// </summary>
        public int TypeID
        {
            get { return this.ParentTree; }
        }

        /// <summary>
        /// Gets the parent tree, <c>null</c> for a root tree.
        /// </summary>
        public IContentSimple GetTypeContent()
        {
            return this.ParentTree >= 0 ? ORK.AbilityTrees.Get(this.ParentTree) : null;
        }

        /// <summary>
        /// Gets the information text (empty for ability trees).
        /// </summary>
        public string GetInfo(Combatant combatant)
        {
            return "";
        }

        /// <summary>
        /// ID of the parent ability tree.
        /// </summary>
        public int ParentTree
        {
            get
            {
                // Pointing a tree at itself as parent means it is not a sub tree. Both that case
                // and a cleared isSubTree report -1.
                if (this.isSubTree && this.realID != this.parentTreeID)
                {
                    return this.parentTreeID;
                }
                // -1 is the "no parent" value that HasSubTrees, AddTreeToList and AddTreePath
                // compare against.
                return -1;
            }
        }
        /// <summary>
        /// Checks if this tree has sub trees.
        /// </summary>
        /// <returns>True, if the tree has sub trees.</returns>
        public bool HasSubTrees()
        {
            // Scans every tree, so the cost grows with the total tree count.
            for (int i = 0; i < ORK.AbilityTrees.Count; i++)
            {
                if (ORK.AbilityTrees.Get(i).ParentTree == this.realID)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Checks if this tree is a sub tree of a given ability tree.
        /// </summary>
        /// <param name="parentID">ID of the ability tree.</param>
        /// <returns>True, if this tree is a sub tree of the ability tree.</returns>
        public bool IsSubTreeOf(int parentID)
        {
            // Walks up the parent chain one tree at a time. The loop guard below this line only
            // stops a tree pointing at itself, so a longer cycle of parent trees would recurse
            // without end.
            if (this.isSubTree && this.parentTreeID != this.realID)
            {
                if (this.parentTreeID == parentID)
                {
                    return true;
                }
                else
                {
                    return ORK.AbilityTrees.Get(this.parentTreeID).IsSubTreeOf(parentID);
                }
            }
            return false;
        }
        /// <summary>
        /// Gets the parent tree that comes directly before a defined parent tree.
        /// </summary>
        /// <param name="parentID">Parent tree ID of the requested ID.</param>
        /// <returns>ID of the parent tree.</returns>
        public int GetParentTreeAfter(int parentID)
        {
            // Returns the ancestor, or this tree, whose direct parent is parentID. Passing -1
            // gives the root of this tree's chain. If parentID is not on the chain, the result is
            // -1.
            if (this.isSubTree && this.parentTreeID != this.realID)
            {
                if (this.ParentTree == parentID)
                {
                    return this.ID;
                }
                else
                {
                    return ORK.AbilityTrees.Get(this.ParentTree).GetParentTreeAfter(parentID);
                }
            }
            // A root tree is the answer only when the top of the chain was asked for, with
            // parentID -1.
            return (parentID == -1) ? this.ID : -1;
        }
        /// <summary>
        /// Adds trees after a defined parent tree. The trees before are already in the list.
        /// </summary>
        /// <param name="parentID">ID of the parent tree id.</param>
        /// <param name="list">List with added trees.</param>
        public void AddTreeToList(int parentID, ref List<int> list)
        {
            // -2 adds every tree as it is. Otherwise, the tree itself or a direct child of
            // parentID is added directly.
            if (parentID == -2 || this.ID == parentID || this.ParentTree == parentID)
            {
                if (!list.Contains(this.ID))
                {
                    list.Add(this.ID);
                }
            }
            else if (parentID == -1 || this.IsSubTreeOf(parentID))
            {
                int sub = this.GetParentTreeAfter(parentID);
                if (sub != -1 && !list.Contains(sub))
                {
                    list.Add(sub);
                }
            }
        }
        /// <summary>
        /// Gets a list of IDs of all parents for this tree, including tree
        /// </summary>
        /// <returns>List with IDs.</returns>
        public List<int> GetTreePath()
        {
            List<int> list = new List<int>();
            this.AddTreePath(ref list);
            return list;
        }
        private void AddTreePath(ref List<int> list)
        {
            // Inserting at the front leaves the root first and this tree last once recursion
            // finishes.
            list.Insert(0, this.realID);
            // The Contains check stops the walk once a parent is already in the path, so a parent
            // cycle ends here instead of recursing forever.
            if (this.ParentTree != -1 && !list.Contains(this.ParentTree))
            {
                ORK.AbilityTrees.Get(this.ParentTree).AddTreePath(ref list);
            }
        }
        /// <summary>
        /// Gets the abilities in this tree.
        /// </summary>
        /// <param name="combatant">The combatant.</param>
        /// <param name="onePerAbility">True, if each ability should only be returned once.</param>
        /// <param name="addLearned">True, if you want to add learned.</param>
        /// <param name="addLevelUp">True, if you want to add level up.</param>
        /// <param name="addLearnable">True, if you want to add learnable.</param>
        /// <param name="addNotLearnable">True, if you want to add not learnable.</param>
        /// <returns>The ability instances.</returns>
        public List<IShortcut> GetAbilities(Combatant combatant, bool onePerAbility, bool addLearned, bool addLevelUp, bool addLearnable, bool addNotLearnable)
        {
            List<IShortcut> list = new List<IShortcut>();
            this.GetAbilities(combatant, onePerAbility, addLearned, addLevelUp, addLearnable, addNotLearnable, ref list);
            return list;
        }
        /// <summary>
        /// Gets the abilities in this tree.
        /// </summary>
        /// <param name="combatant">The combatant.</param>
        /// <param name="onePerAbility">True, if each ability should only be returned once.</param>
        /// <param name="addLearned">True, if you want to add learned.</param>
        /// <param name="addLevelUp">True, if you want to add level up.</param>
        /// <param name="addLearnable">True, if you want to add learnable.</param>
        /// <param name="addNotLearnable">True, if you want to add not learnable.</param>
        /// <param name="list">The ability instances.</param>
        public void GetAbilities(Combatant combatant, bool onePerAbility, bool addLearned, bool addLevelUp, bool addLearnable, bool addNotLearnable, ref List<IShortcut> list)
        {
            // When onePerAbility is set, entries are keyed by shortcut ID. The later leaves below
            // may replace an earlier entry for the same ID.
            if (onePerAbility)
            {
                Dictionary<int, IShortcut> dictionary = new Dictionary<int, IShortcut>();
                for (int i = 0; i < this.ability.Length; i++)
                {
                    // If the ability is already learned, the shortcut is the learned ability.
                    // Otherwise it is a leaf shortcut that wraps this leaf.
                    IShortcut a = this.ability[i].GetShortcut(combatant, UpgradeDisplayType.Upgradeable);
                    IShortcut a2 = null;
                    if (!dictionary.TryGetValue(a.ID, out a2))
                    {
                        if (a is AbilityLeafShortcut)
                        {
                            if (((AbilityLeafShortcut)a).Setting.CanLearn(combatant))
                            {
                                if (addLearnable)
                                {
                                    dictionary.Add(a.ID, a);
                                }
                            }
                            else if(addNotLearnable)
                            {
                                dictionary.Add(a.ID, a);
                            }
                        }
                        else if (a is AbilityShortcut)
                        {
                            if (((AbilityShortcut)a).CanLevelUpSpend(combatant))
                            {
                                if (addLevelUp)
                                {
                                    dictionary.Add(a.ID, a);
                                }
                            }
                            else if(addLearned)
                            {
                                dictionary.Add(a.ID, a);
                            }
                        }
                    }
                    else
                    {
                        // A learnable or not-learnable leaf may replace a learned ability. A
                        // not-learnable leaf only does so when the learned one cannot level up or
                        // level-ups are not wanted.
                        if (a2 is AbilityShortcut && a is AbilityLeafShortcut)
                        {
                            if (((AbilityLeafShortcut)a).Setting.CanLearn(combatant))
                            {
                                if (addLearnable)
                                {
                                    dictionary[a.ID] = a;
                                }
                            }
                            else if (addNotLearnable && (!addLevelUp || !((AbilityShortcut)a2).CanLevelUpSpend(combatant)))
                            {
                                dictionary[a.ID] = a;
                            }
                        }
                        else if (a2 is AbilityLeafShortcut && a is AbilityLeafShortcut)
                        {
                            AbilityLeafShortcut als = a2 as AbilityLeafShortcut;
                            AbilityLeafShortcut ais = a as AbilityLeafShortcut;
                            // Between two leaves, a learnable one wins over an unlearnable one.
                            // Among learnable leaves the higher level wins.
                            if (addLearnable && ais.Setting.CanLearn(combatant) && (!als.Setting.CanLearn(combatant) || als.Shortcut.Level < ais.Shortcut.Level))
                            {
                                dictionary[a.ID] = a;
                            }
                            else if (addNotLearnable && !ais.Setting.CanLearn(combatant) && !als.Setting.CanLearn(combatant) && ais.Shortcut.Level < als.Shortcut.Level)
                            {
                                dictionary[a.ID] = a;
                            }
                        }
                    }
                }
                // The order follows Dictionary enumeration, not array order.
                list.AddRange(dictionary.Values);
            }
            else
            {
                for (int i = 0; i < this.ability.Length; i++)
                {
                    IShortcut a = this.ability[i].GetShortcut(combatant, UpgradeDisplayType.Upgradeable);
                    if (a is AbilityLeafShortcut)
                    {
                        if (((AbilityLeafShortcut)a).Setting.CanLearn(combatant))
                        {
                            if (addLearnable)
                            {
                                list.Add(a);
                            }
                        }
                        else if(addNotLearnable)
                        {
                            list.Add(a);
                        }
                    }
                    else if (a is AbilityShortcut && !list.Contains(a))
                    {
                        if (((AbilityShortcut)a).CanLevelUpSpend(combatant))
                        {
                            if (addLevelUp)
                            {
                                list.Add(a);
                            }
                        }
                        else if(addLearned)
                        {
                            list.Add(a);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Adds ability types.
        /// </summary>
        /// <param name="parentType">Ability type to add sub types to.</param>
        /// <param name="list">List to add to, if not already in it.</param>
        /// <param name="useIn">The usage context.</param>
        public void GetAbilityTypes(int parentType, ref List<int> list, UseableIn useIn)
        {
            for (int i = 0; i < this.ability.Length; i++)
            {
				this.ability[i].GetAbilityType(parentType, ref list, useIn);
            }
        }

        public override string GetIconTextCode()
        {
            // The tree is identified by realID, which ends with "#".
            return TextCode.AbilityTreeIcon + this.realID.ToString() + "#";
        }
    }

    /// <summary>
    /// Learn ability setting.
    /// </summary>
	public class LearnAbility : BaseData
	{
        [ORKEditorHelp("Learn at Level", "The level at which the ability will be learned.", ""),
        ORKEditorLimit(1,false)]
        public int atLevel = 1;
        [ORKEditorHelp("Class Level", "The level refers to the combatants class level, i.e. the ability will be learned on a class level up.", ""),
        ORKEditorLimit(1, false)]
        public bool classLevel = false;

        public AbilitySelection ability = new AbilitySelection();

        [ORKEditorHelp("Group Ability", "The ability will be learned by the group, i.e. all group members will have access to it.\nIf disabled, only one combatant learns the ability.", "")]
        public bool isGroupAbility = false;
        [ORKEditorHelp("Show Notification", "Learning this ability will display a notification.", "")]
        public bool showNotification = true;
        [ORKEditorHelp("Show Console", "Learning this ability will be displayed in the console.", "")]
        public bool showConsole = true;

        [ORKEditorHelp("Class Change Forget", "Forget this ability when changing class (using 'Forget Old Abilities').\nThis is only used by abilities learned from a class (i.e. class ability development).", ""),
        ORKEditorInfo(separator = true)]
        public bool classChangeForget = true;
        [ORKEditorHelp("Class Change Learn", "Learn this ability when changing class (using 'Learn Abilities').\nAbilities will be learned up to the current level and class level of the combatant.\nThis is only used by abilities learned from a class (i.e. class ability development).", "")]
        public bool classChangeLearn = true;

        /// <summary>
        /// Sets the data.
        /// <para>Old data loading support.</para>
        /// </summary>
        /// <param name="data">Hardcoded data holding the information.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			if (data.Contains<int>("abilityID"))
			{
                // Older data kept the ID and level directly. They are copied into the selection.
                data.Get("abilityID", ref this.ability.abilityID); 
                data.Get("abilityLevel", ref this.ability.level); 
			}
		}

        /// <summary>
        /// Initializes the learn status.
        /// <para>Called when a combatant changes their class or the group is initialized.</para>
        /// </summary>
        /// <param name="combatant">The combatant.</param>
        /// <param name="isClassChange">True, if the class has changed.</param>
        public void Init(Combatant combatant, bool isClassChange)
        {
            // During a class change, classChangeLearn must be set. Outside a class change, every
            // entry at or below the current level is learned, which catches up on all levels
            // passed.
            if ((!isClassChange || this.classChangeLearn)
                && ((this.classLevel && atLevel <= combatant.Class.Level)
                || (!this.classLevel && atLevel <= combatant.Status.Level)))
            {
                this.ability.Learn(combatant, this.isGroupAbility, this.showNotification, this.showConsole);
            }
        }
        /// <summary>
        /// Forgets learned abilities and trees from this setting.
        /// </summary>
        /// <param name="combatant">The combatant.</param>
        /// <param name="isClassChange">True, if the class has changed.</param>
        public void Forget(Combatant combatant, bool isClassChange)
        {
            // Uses the same level test as Init, so only entries that would have been learned up to
            // now are forgotten.
            if ((!isClassChange || this.classChangeForget)
                && ((this.classLevel && atLevel <= combatant.Class.Level)
                || (!this.classLevel && atLevel <= combatant.Status.Level)))
            {
                this.ability.Forget(combatant, this.isGroupAbility, this.showNotification, this.showConsole);
            }
        }

        /// <summary>
        /// Learns the ability.
        /// </summary>
        /// <param name="combatant">The combatant.</param>
        /// <param name="abilityText">Ability learning text.</param>
        public void Learn(Combatant combatant, ref StringBuilder abilityText)
		{
			// Uses exact level equality, so an entry fires only on the level-up that reaches it.
			// Skipped levels are covered only by Init.
			if ((this.classLevel && this.atLevel == combatant.Class.Level) || (!this.classLevel && this.atLevel == combatant.Status.Level))
			{
                bool learn = ORK.Access.Combatant.LearnAbility(combatant, this.isGroupAbility, this.ability.abilityID, this.ability.level, this.showNotification, this.showConsole);
                // Group abilities are read back from the group's learned list and use the group
                // text. Others are read from the combatant's own list.
                if (this.isGroupAbility)
                {
                    if (learn)
                    {
                        AbilityShortcut ability = combatant.Group.Abilities.GetLearned(this.ability.abilityID);
                        if (ability != null)
                        {
                            string result = ORK.BattleEnd.levelUp.GetGroupAbilityText(combatant, ability);
                            // An empty text adds no line, so the builder never gets blank lines.
                            if ("" != result)
                            {
                                abilityText.Append(result).Append("\n");
                            }
                        }
                    }
                }
                else if (learn)
				{
					AbilityShortcut ability = combatant.Abilities.GetLearned(this.ability.abilityID);
                    if (ability != null)
                    {
                        string result = ORK.BattleEnd.levelUp.GetAbilityText(combatant, ability);
                        if ("" != result)
                        {
                            abilityText.Append(result).Append("\n");
                        }
                    }
				}
			}
		}

        /// <summary>
        /// Gets the ability type used by this node.
        /// </summary>
        /// <param name="parentType">Ability type to assign the types to.</param>
        /// <param name="list">List of ability types.</param>
        /// <param name="useIn">Usage context.</param>
        public void GetAbilityType(int parentType, ref List<int> list, UseableIn useIn)
        {
            Ability a = ORK.Abilities.Get(this.ability.abilityID);
            if(a!=null && !list.Contains(a.abilityType) && a.IsUseable(useIn))
            {
                ORK.AbilityTypes.Get(a.abilityType).AddTypeToList(parentType, ref list);
            }
        }
    }


    /// <summary>
    /// Defines a learnable ability tree.
    /// </summary>
    public class LearnAbilityTree : BaseData
    {
        public LearnAbilityTree()
        {
            this.atLevel = 1;
            this.classLevel = false;
            this.abilityTreeID = 0;
            this.showConsole = true;
            this.classChangeForget = true;
            this.classChangeLearn = true;
        }

        [ORKEditorHelp("Learn at Level", "The level at which the ability will be learned.", ""),
        ORKEditorLimit(1, false)]
        public int atLevel;
        [ORKEditorHelp("Class Level", "The level refers to the combatants class level, i.e. the ability will be learned on a class level up.", ""),
        ORKEditorLimit(1, false)]
        public bool classLevel;

        [ORKEditorHelp("Ability Tree", "Select the ability tree that will be learned.", "")]
        public int abilityTreeID;

        [ORKEditorHelp("Show Console", "Learning the ability tree will be displayed in the console.", "")]
        public bool showConsole;

        [ORKEditorHelp("Class Change Forget", "Forget this ability tree when changing class (using 'Forget Old Abilities').\nThis is only used by ability trees learned from a class (i.e. class ability development).", ""),
        ORKEditorInfo(separator = true)]
        public bool classChangeForget;
        [ORKEditorHelp("Class Change Learn", "Learn this ability tree when changing class (using 'Learn Abilities').\nAbility trees will be learned up to the current level and class level of the combatant.\nThis is only used by ability trees learned from a class (i.e. class ability development).", "")]
        public bool classChangeLearn;

        /// <summary>
        /// Initializes the learn status.
        /// <para>Called when a combatant changes their class or the group is initialized.</para>
        /// </summary>
        /// <param name="c">The combatant.</param>
        /// <param name="isClassChange">True, if the class has changed.</param>
        public void Init(Combatant c, bool isClassChange)
        {
            if ((!isClassChange || this.classChangeLearn)
                && ((this.classLevel && this.atLevel <= c.Class.Level)
                || (!this.classLevel && this.atLevel <= c.Status.Level)))
            {
                c.Abilities.LearnTreeAccess(this.abilityTreeID, this.showConsole);
            }
        }
        /// <summary>
        /// Forgets the learned abilities and trees from this setting.
        /// </summary>
        /// <param name="c">The combatant.</param>
        /// <param name="isClassChange">True, if the class has changed.</param>
        public void Forget(Combatant c, bool isClassChange)
        {
            if ((!isClassChange || this.classChangeForget)
                && ((this.classLevel && this.atLevel <= c.Class.Level)
                || (!this.classLevel && this.atLevel <= c.Status.Level)))
            {
                c.Abilities.ForgetTreeAccess(this.abilityTreeID, this.showConsole);
            }
        }

        /// <summary>
        /// Learns the ability tree.
        /// </summary>
        /// <param name="c">The combatant.</param>
        /// <param name="abilityText">String builder that contains the level up text.</param>
        public void Learn(Combatant c, ref StringBuilder abilityText)
        {
            // Exact level match, the same rule as LearnAbility.Learn.
            if ((this.classLevel && this.atLevel == c.Class.Level) || (!this.classLevel && this.atLevel == c.Status.Level))
            {
                // Text is only added when LearnTreeAccess returns true.
                if (c.Abilities.LearnTreeAccess(this.abilityTreeID, this.showConsole))
                {
                    string result = ORK.BattleEnd.levelUp.GetAbilityTreeText(c, this.abilityTreeID);
                    if ("" != result)
                    {
                        abilityText.Append(result).Append("\n");
                    }
                }
            }
        }

        /// <summary>
        /// Adds ability types.
        /// </summary>
        /// <param name="parentType">Ability type to add sub types to.</param>
        /// <param name="list">List to add to, if not already in it.</param>
        /// <param name="useIn">The usage context.</param>
        public void GetAbilityTypes(int parentType, ref List<int> list, UseableIn useIn)
        {
            // A tree ID that is not found adds nothing, with no error.
            AbilityTree tree = ORK.AbilityTrees.Get(this.abilityTreeID);
            if (tree != null)
            {
                tree.GetAbilityTypes(parentType, ref list, useIn);
            }
        }
    }


    /// <summary>
    /// A status value and its development setting.
    /// </summary>
    public class LearnStatusValue : BaseData
    {
        public LearnStatusValue()
        {
            this.type = StatDevType.None;
            this.startValue = 1;
            this.formulaID = 0;
            this.initialValueFormula = 0;
            this.percentValue = 10f;
            this.percentRounding = Rounding.None;
        }
        /// <summary>
        /// New instance.
        /// </summary>
        /// <param name="size">Size of the shown level range of the development curve.</param>
        /// <param name="minValue">The start value.</param>
        /// <param name="maxValue">The value at the maximum size.</param>
        public LearnStatusValue(int size, int minValue, int maxValue)
            : this()
        {
            // The constructor builds the curve; see InitCurve for how the values are spread.
            this.levelValue = InitCurve(size, minValue, maxValue);
        }

        [ORKEditorHelp("Development Type", "Select the type of this status value's development:"+
        "- None: No development, only the initial value will be defined.\n"+
        "- Curve: Create a development curve or set the value for each level.\n"+
        "- Formula: A formula is used to calculate a value added at each level up.\n"+
        "- Percent: Uses a defined percent of the level's percent points.", ""),
        ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75f)]
        public StatDevType type;

        [ORKEditorHelp("Start Value", "The value the status value will have at the lowest level when a combatant is initialized.", "")]
        public int startValue;

        [ORKEditorHelp("Formula", "Select the formula used to calculate a value added at each level up.\nThe formula is calculated after the level has been increased, but before the status values change.", ""),
        ORKEditorLayout("type", StatDevType.Formula)]
        public int formulaID;
        [ORKEditorHelp("Initial Value (Formula)", "The initial value passed to the formula.\nThe formula will use the initial value as it's base and start the calculation with that value.", ""),
        ORKEditorLayout(endCheckGroup = true)]
        public float initialValueFormula;

        [ORKEditorHelp("Percent Value", "The percent of the level's percent points this status value will receive.\nYou can also distribute more than 100% of the percent points to your status values.", ""),
        ORKEditorLimit(0f, false),
        ORKEditorLayout("type", StatDevType.Percent)]
        public float percentValue;
        [ORKEditorHelp("Rounding", "Rounds the percent value result:\n"+
        "- None: No rounding.\n"+
        "- Ceil: The value will be rounded up (e.g. 14.2 will become 15).\n"+
        "- Floor: The value will be rounded down (e.g. 14.8 will become 14).\n"+
        "- Round: The value will be rounded to the nearest integer (e.g. 14.2 will become 14, 14.8 will become 15).", ""),
        ORKEditorLayout(endCheckGroup = true)]
        public Rounding percentRounding;


        [ORKEditorInfo(hide = true)]
        public int[] levelValue;
        

        /// <summary>
        /// Sets the data.
        /// <para>Old data loading support.</para>
        /// </summary>
        /// <param name="data">Hardcoded data holding the information.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// Reads the old start value key when present.
			if (data.Contains<int>("initValue"))
			{
                data.Get("initValue", ref this.startValue);
			}
		}

        /// <summary>
        /// Initiates a new development curve.
        /// </summary>
        /// <param name="size">Size of the development curve.</param>
        /// <param name="minValue">The lowest value of the generated exp.</param>
        /// <param name="maxValue">The maximum value of the generated exp.</param>
        public static int[] InitCurve(int size, int minValue, int maxValue)
        {
            // Worked example: size 5, min 10, max 30 gives dif 4 and [10, 18, 22, 26, 30]. Element
            // i-1 uses step i, so the second entry already holds two steps and the gap from the
            // first is doubled.
            int[] newValues = new int[size];
            // The difference is taken as float before dividing, so an uneven range still gives
            // fractional steps. The cast on each element truncates toward zero.
            float dif = maxValue - minValue;
            dif /= size;
            // Size must be at least 1, or this write throws. With size 1 the curve holds only
            // minValue and maxValue is never stored.
            newValues[0] = minValue;
            if (size > 1)
            {
                // The last entry is set to maxValue outright. The loop stops before index size-1,
                // so it never overwrites it.
                newValues[size - 1] = maxValue;
                for (int i = 2; i < size; i++)
                {
                    newValues[i - 1] = (int)(newValues[0] + (dif * i));
                }
            }
            return newValues;
        }

        /// <summary>
        /// Adds the specified value to the development curve array.
        /// </summary>
        /// <param name="add">Value to add.</param>
        public void Add(int add)
        {
            ArrayHelper.Add(ref this.levelValue, add);
        }
        /// <summary>
        /// Removes the specified item from the development array.
        /// </summary>
        /// <param name="index">Index of the item to remove.</param>
        public void Remove(int index)
        {
            ArrayHelper.RemoveAt(ref this.levelValue, index);
        }
        /// <summary>
        /// Copies the value at the specified index.
        /// </summary>
        /// <param name="index">Index of the value.</param>
        public void Copy(int index)
        {
            // Indexes out of range are ignored without an error.
            if (index >= 0 && index < this.levelValue.Length)
            {
                this.Add(this.levelValue[index]);
            }
        }

        /// <summary>
        /// Gets the percent value.
        /// </summary>
        /// <param name="points">Percent points of the level.</param>
        /// <returns>Percent value.</returns>
        public int GetPercentValue(int points)
        {
            // percentValue is a percent, not a factor. For example, 45 points at 10% gives 4.5,
            // which becomes 4, 5 or 4 or 5 depending on the rounding setting. The final cast
            // truncates whatever fraction is left after rounding.
            return (int)ValueHelper.GetRounded(points * (this.percentValue / 100f), this.percentRounding);
        }
    }
}
