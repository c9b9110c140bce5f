/*
 * Removes items from one item box chosen by its Box ID, or from every item box, and then continues
 * to the next step. The items come either from shortcuts held in selected data or from the
 * configured item entries whose chance roll succeeds. SetData builds the selected data setting
 * when selected data is in use and the stored data holds a 'selectedKey'.
 */
using System;
using System.Collections.Generic;
using MivoDor;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Remove From Item Box", "Removes items from an item box using its box ID." +
	               "\nThe box ID can be found in the item collector inspector of the item box in the scene." +
	               "\nRequires the item box content saving at least game-wide (i.e. not type 'None').", ""),
	 ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Game/Item Box")]
	public class RemoveFromItemBoxStep : BaseEventStep
	{
		/// <summary>
		/// Used only when useSelectedData is true. It is created here either by editor auto-init or
		/// in SetData.
		/// </summary>
		[ORKEditorLayout("useSelectedData", true, autoInit = true)]
		public EventSelectedData selectedData;
		
		[ORKEditorHelp("All Boxes", "Remove the items from all item boxes." +
		               "\nOnly affects item boxes which have their content stored.", "")]
		public bool all = false;
		[ORKEditorInfo(separator = true, labelText = "Box ID"),
		 ORKEditorLayout("all", false, endCheckGroup = true, autoInit = true)]
		public EventString name = new EventString();
		
		[ORKEditorHelp("Use Selected Data", "Use items stored in selected data.", ""),
		 ORKEditorInfo(separator = true)]
		public bool useSelectedData = false;
		[ORKEditorInfo(separator = true),
		 ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true),
		 ORKEditorArray(false, "Add Item", "Adds an item to the list.", "", "Remove",
		                "Removes this item from the list.", "", noRemoveCount = 1,
		                isCopy = true, isMove = true, foldout = true,
		                foldoutText = new string[]{"Item", "Define the item and quantity that will be removed" +
		                	" from the item box.", ""})]
		public EventItemGain[] item = new EventItemGain[]{new EventItemGain()};
		
		public RemoveFromItemBoxStep()
		{
		}
		
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			
			// Only this case replaces selectedData with a fresh instance and loads its key from
			// 'selectedKey'. Otherwise selectedData keeps whatever base loading gave it.
			if (this.useSelectedData && data.Contains<DataObject>("selectedKey"))
			{
				this.selectedData = new EventSelectedData();
			 	this.selectedData.key.SetData(data.GetFile("selectedKey"));
			}
		}
		
		public override void Execute(BaseEvent baseEvent)
		{
			var list = new List<IShortcut>();
			
			if (this.useSelectedData)
			{
				// Each non-null holder's entries under the key are turned into shortcuts and
				// appended to the same list.
				var selected = this.selectedData.Get(baseEvent);
				for (int i = 0; i < selected.Count; i++)
				{
					if (selected[i] != null)
					{
						SelectedDataHelper.GetShortcuts(selected[i].Get(this.selectedData.key.GetValue(baseEvent)),
						                                ref list);
					}
				}
			}
			else
			{
				// Each entry rolls its chance on its own, so one run may remove two entries' items
				// and the next run only one.
				for (int i = 0; i < this.item.Length; i++)
				{
					if (this.item[i].CheckChance(baseEvent))
					{
						list.Add(this.item[i].CreateShortcut(baseEvent));
					}
				}
			}
			
			// If nothing was collected, the scene's item boxes are not touched.
			if (list.Count > 0)
			{
				// When all is set, the Box ID value is never read.
				if (this.all)
				{
					ORK.Game.Scene.RemoveFromItemBox("", list);
				}
				else
				{
					ORK.Game.Scene.RemoveFromItemBox(this.name.GetValue(baseEvent), list);
				}
			}
			
			baseEvent.StepFinished(this.next);
		}
		
		public override string GetNodeDetails()
		{
			return this.all ? "All" : this.name.GetInfoText();
		}
	}
}
