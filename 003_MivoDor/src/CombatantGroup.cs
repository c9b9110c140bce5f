using UnityEngine;


namespace MivoDor
{
	/// <summary>
	/// Combatant group definition.
	/// </summary>
	public class CombatantGroup : BaseIndexData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.CombatantGroup"/> class.
		/// </summary>
		public CombatantGroup()
		{
			this.name = "";
			this.useFormation = false;
			this.formationID = 0;
			// Starts with one member so a new group has a leader, since the first member leads.
			this.member = new CombatantGroupMember[] { new CombatantGroupMember() };
			// The index is the currency ID, which Join passes to MoneyShortcut.
			this.money = new int[ORK.Currencies.Count];
			this.itemDrop = new ItemGain[0];
		}

		[ORKEditorHelpAttribute("Name",
			"The name of the group.", "")]
		[ORKEditorInfoAttribute("Group Settings",
			"Set the name and base settings of this combatant group.", "",
			expandWidth=true)]
		public string name;

		[ORKEditorHelpAttribute("Use Formation",
			"Use a formation for this group.\nFormations are used in the field and" +
			" battles to change the position a combatant" +
			" uses to follow the group's leader (using move AI)" +
			" and the placement of battle spots.", "")]
		[ORKEditorInfoAttribute(separator=true)]
		public bool useFormation;
		[ORKEditorHelpAttribute("Formation",
			"Select the formation that will be used.", "")]
		[ORKEditorLayoutAttribute("useFormation", true, endCheckGroup=true)]
		public int formationID;

		[ORKEditorInfoAttribute("Combatants", "Define the combatants that will be part of" +
			" this group.\nThe first combatant in the list will be the group leader.", "", endFoldout=true)]
		public CombatantGroupMember[] member;

		[ORKEditorHelpAttribute("Money",
			"Money added to the victory gains if the whole group has been defeated.", "")]
		[ORKEditorInfoAttribute("Group Battle Gains",
			"A combatant group can have additional victory gains beside the individual combatant's loot.", "")]
		[ORKEditorLimitAttribute(0, false)]
		public int[] money;

		[ORKEditorInfoAttribute(endFoldout=true)]
		[ORKEditorArrayAttribute(false, "Add Item Gain", "Adds an item to this groups victory gains." +
			"\nThe items are added to the victory gains if the whole group has been defeated.", "",
			"Remove", "Removes the item from this groups victory gains.", "",
			isCopy=true, isMove=true, foldout=true, foldoutText=new string[]
			{"Item", "Define the item, equipment or money, quantity and chance.", ""})]
		public ItemGain[] itemDrop;

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.CombatantGroup"/> class with the given name.
		/// </summary>
		/// <param name="n">The group name.</param>
		public CombatantGroup(string n)
		{
			// Uses the same defaults as the parameterless constructor before the given name
			// replaces the empty one.
			this.name = "";
			this.useFormation = false;
			this.formationID = 0;
			this.member = new CombatantGroupMember[] { new CombatantGroupMember() };
			this.money = new int[ORK.Currencies.Count];
			this.itemDrop = new ItemGain[0];

			this.name = n;
		}
		#endregion
		#region Create
		/// <summary>
		/// Creates an instance of the combatant group.
		/// </summary>
		/// <returns>The created group.</returns>
		/// <param name="factionID">Faction ID.</param>
		/// <param name="allowLevelZone">If set to <c>true</c> allow level zones.</param>
		/// <param name="position">The position of the combatants.</param>
		public Group CreateGroup(int factionID, bool allowLevelZone, Vector3 position)
		{
			Group group = new Group(factionID);
			this.Join(group, allowLevelZone, position);
			return group;
		}

		/// <summary>
		/// Joins the specified group by creating new combatants.
		/// </summary>
		/// <param name="group">The group that will be joined/updated.</param>
		/// <param name="allowLevelZone">If set to <c>true</c> allow level zones.</param>
		/// <param name="position">The position of the new combatants.</param>
		public void Join(Group group, bool allowLevelZone, Vector3 position)
		{
			// Members must be created before the item drops, which read group.Leader.
			for (int i = 0; i < this.member.Length; i++)
			{
				this.member[i].Create(group, allowLevelZone, position);
			}
			// add money
			for (int i = 0; i < this.money.Length; i++)
			{
				// Zero amounts add no loot entry.
				if (this.money[i] > 0)
				{
					group.Loot.Add(new MoneyShortcut(i, this.money[i]));
				}
			}
			// add items
			for (int i = 0; i < this.itemDrop.Length; i++)
			{
				// The drop chance is rolled against this group's leader and the active player
				// group's leader. A null result adds nothing.
				IShortcut shortcut = this.itemDrop[i].CreateShortcutChance(
					group.Leader, ORK.Game.ActiveGroup.Leader);
				if (shortcut != null)
				{
					group.Loot.Add(shortcut);
				}
			}
			// When formations are off, the group's formation is left unchanged.
			if (this.useFormation)
			{
				group.SetFormation(this.formationID);
			}
		}
		#endregion
	}
}
