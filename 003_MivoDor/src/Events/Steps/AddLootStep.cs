/*
 * Adds loot to the current battle's gains from one of two sources. With selected data, shortcuts
 * are gathered from every selected data handler under a key. Otherwise, loot tables chosen by ID
 * are evaluated for the active group leader, then individually defined items pass a chance check.
 * SetData rebuilds the selected data setting from the stored "selectedKey" entry. Execute always
 * finishes by calling StepFinished with the next node.
 */
using System;
using System.Collections.Generic;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Add loot step node.
	/// </summary>
	[ORKEditorHelp("Add Loot", "Adds items, equipment, money or other loot to the battle's loot.\nCan use content from selected data, defined in loot tables or individual defined items.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Gains")]
	public class AddLootStep : BaseEventStep
	{
		/// <summary>
		/// Creates a new node.
		/// </summary>
		public AddLootStep()
		{
			this.useSelectedData = false;
			this.lootRandom = false;
			// Empty arrays by default, so the loot table and item loops run zero times on a new
			// node.
			this.lootID = new int[0];
			this.item = new EventItemGain[0];
		}

		[ORKEditorHelp("Use Selected Data", "Use items stored in selected data.", "")]
		public bool useSelectedData;

		/// <summary>
		/// The constructor does not create this; SetData builds it when selected data is used and a
		/// "selectedKey" entry exists.
		/// </summary>
		[ORKEditorLayout("useSelectedData", true, autoInit = true)]
		public EventSelectedData selectedData;

		[ORKEditorHelp("Get Random Loot", "One of the defined loot settings will be selected randomly.\nIf disabled, all loot settings are used.", "")]
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout(elseCheckGroup = true)]
		public bool lootRandom;

		[ORKEditorHelp("Loot", "Select the loot setting that will be used.\nThe player's level will be used to select the loot table.", "")]
		[ORKEditorArray(false, "Add Loot", "Adds a loot setting that will be used.\nThe player's level will be used to select the loot table.",
			"",
			"Remove", "Removes this loot setting.", "", isHorizontal = true)]
		public int[] lootID;

		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		[ORKEditorArray(false, "Add Item", "Adds an item to the list.", "", "Remove", "Removes this item from the list.", "",
			isCopy = true, isMove = true, foldout = true, foldoutText = new string[] { "Item", "Define the item.", "" })]
		public EventItemGain[] item;

		/// <summary>
		/// Sets the data of this node.
		/// </summary>
		/// <param name="data">The data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// Both checks are needed: the flag chooses the source, and the key entry must be
			// present to restore the key.
			if(this.useSelectedData == true &&
				data.Contains<DataObject>("selectedKey") == true)
			{
				this.selectedData = new EventSelectedData();
				this.selectedData.key.SetData(data.GetFile("selectedKey"));
			}
		}

		/// <summary>
		/// Executes the node.
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			if(this.useSelectedData == true)
			{
				// use selected data
				List<IShortcut> loot = new List<IShortcut>();
				List<SelectedDataHandler> sdhl =
					this.selectedData.Get(baseEvent);
				// Each handler appends its shortcuts for the same key into one shared list through
				// the ref parameter, so results from all handlers are combined.
				for(int i = 0; i < sdhl.Count; i++)
				{
					if(sdhl[i] != null)
					{
						SelectedDataHelper.GetShortcuts(
							sdhl[i].Get(this.selectedData.key.GetValue(baseEvent)),
							ref loot);
					}
				}
				if(loot != null && loot.Count > 0)
				{
					for(int i = 0; i < loot.Count; i++)
					{
						// Null shortcuts in the gathered list are skipped.
						if(loot[i] != null)
						{
							// add shortcut
							ORK.Access.Battle.AddLoot(loot[i]);
						}
					}
				}
			}
			else
			{
				// use loot settings
				List<IShortcut> loot = new List<IShortcut>();

				// Random mode evaluates the table at exactly one index chosen by
				// UnityWrapper.Range. Otherwise every listed table is evaluated.
				if(this.lootRandom == true)
				{
					// use one random loot setting
					ORK.Loot.Get(this.lootID[UnityWrapper.Range(0, this.lootID.Length)]).
						Get(ref loot, ORK.Game.ActiveGroup.Leader, ORK.Game.ActiveGroup.Leader, true);
				}
				else
				{
					// use all loot settings
					for(int i = 0; i < this.lootID.Length; i++)
					{
						// Each table appends to the same list, with the active group leader passed
						// for both combatant arguments.
						ORK.Loot.Get(this.lootID[i]).
							Get(ref loot, ORK.Game.ActiveGroup.Leader, ORK.Game.ActiveGroup.Leader, true);
					}
				}

				// add loot
				for(int i = 0; i < loot.Count; i++)
				{
					ORK.Access.Battle.AddLoot(loot[i]);
				}

				// add defined items
				for(int i = 0; i < this.item.Length; i++)
				{
					// Each defined item rolls its own chance, so any number of items, or none, can
					// be added.
					if(this.item[i].CheckChance(baseEvent) == true)
					{
						ORK.Access.Battle.AddLoot(
							this.item[i].CreateShortcut(baseEvent));
					}
				}
			}

			// finished
			baseEvent.StepFinished(this.next);
		}
	}
}
