/*
 * Editor tab for armors in ORK.Armors: ShowTab lays the entry list beside a scrolling settings
 * pane and calls ShowSettings for the selected index. ShowSettings draws the armor's automated
 * fields, lets the user add, copy, remove and pick equipment levels, then draws the chosen level.
 * Each redraw forces level points upward from zero and turns a Uses level-up type into None.
 */
using System;
using UnityEngine;
using UnityEditor;
using MivoDor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Armors tab.
	/// </summary>
	public sealed class ArmorsTab : ORKEditorTab
	{
		#region Fields

		/// <summary>
		/// Selected position in the current armor's level array; it is not reset when another armor
		/// is chosen, so CheckArrayIndex clamps it before use.
		/// </summary>
		private int	arrayIndex = 0;
		/// <summary>
		/// Grid labels counting from 1, one per level, rebuilt only when the count changes; after
		/// adding a fourth level they read "1","2","3","4".
		/// </summary>
		private string[]	sections = new string[]{ "1" };

		#endregion
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Editor.ArmorsTab"/> class.
		/// </summary>
		public ArmorsTab()
		{
			// Filter slot 0 holds the item type toggle and choice read by ShowFilter and
			// CheckFilterCondition.
			this.filter = new ORKEditorTab.FilteredList(1);
			this.type = ORKDataType.Armor;
		}

		#endregion
		#region Methods
		#region Show

		/// <summary>
		/// Shows the tab.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
			
			EditorGUILayout.BeginHorizontal();
			
			// show data list
			this.ShowList(ORK.Armors);
			
			// drag mouse over tab list
			ORKWindow.Instance().TabListDrag();
			
			EditorGUILayout.BeginVertical();
			
			// show search settings
			this.ShowSearchSettings();
			
			// scroll begin
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			
			// The settings pane is drawn disabled when the tab is not editable; every Begin call
			// in this method is closed by an End in reverse order.
			EditorGUI.BeginDisabledGroup(!this.editable);
			
			// show settings
			this.ShowSettings();
			
			EditorGUI.EndDisabledGroup();
			
			GUILayout.FlexibleSpace();
			
			// scroll end
			EditorGUILayout.EndScrollView();
			
			EditorGUILayout.EndVertical();
			
			EditorGUILayout.EndHorizontal();
		}

		#endregion
		#region ShowSettings

		/// <summary>
		/// Shows the settings.
		/// </summary>
		public override void ShowSettings()
		{
			if (this.index >= 0 && this.index < ORK.Armors.Count)
			{
				var data = ORK.Armors.Get(this.index);

				EditorAutomation.Automate(data, this);

				// Clamp before the buttons read level[arrayIndex], since it may still point past
				// the end of an armor with fewer levels.
				this.CheckArrayIndex(data.level.Length);
				
				EditorGUILayout.BeginVertical(EditorContent.Instance.BoxStyle);

				EditorGUILayout.BeginHorizontal();

				// add
				if (ORKEditor.SmallButton(
				    "Add Level", 
					"Adds a new equipment level.\nThe new level is a copy of the last equipment level.", 
					""))
				{
					// The copy of the last level becomes the selection at the last index.
					ArrayHelper.Add<EquipmentLevel>(ref data.level, 
						data.level[data.level.Length - 1].GetCopy());
					this.arrayIndex = data.level.Length - 1;
				}
				
				// copy
				if (ORKEditor.SmallButton(
				    "Copy Level", 
					"The selected equipment level will be copied.", 
					""))
				{
					ArrayHelper.Add<EquipmentLevel>(ref data.level, 
						data.level[this.arrayIndex].GetCopy());
					this.arrayIndex = data.level.Length - 1;
				}
				
				// delete
				if (data.level.Length > 1 && 
					ORKEditor.SmallButton(
				    "Remove Level", 
				    "The selected equipment level will be removed.", 
				    ""))
				{
					// The button only appears with more than one level, so it never empties the
					// array.
					ArrayHelper.RemoveAt<EquipmentLevel>(ref data.level, this.arrayIndex);
				}

				GUILayout.FlexibleSpace();
				
				EditorGUILayout.EndHorizontal();
				
				if (this.sections.Length != data.level.Length)
				{
					this.sections = new string[data.level.Length];
					for (int i = 0; i < this.sections.Length; ++i)
					{
						this.sections[i] = (i + 1).ToString();
					}
				}
				
				ORKEditor.SelectionGrid(ref this.arrayIndex, this.sections, 20);

				EditorGUILayout.EndVertical();
		
				// Second clamp covers removal: with three levels and index 2 removed, the index
				// drops to 1 before level[arrayIndex] is read.
				this.CheckArrayIndex(data.level.Length);

				EditorAutomation.Automate(data.level[this.arrayIndex], this);

				// Uses (level up by use) is not kept as a level-up type for armors. It is switched to
				// None on every redraw.
				if (LevelUpType.Uses == data.lvlType)
				{
					data.lvlType = LevelUpType.None;
				}

				// exp order fix
				data.level[0].lvlPoints = 0;
				// A level needing fewer points than the previous one is raised to the previous
				// plus one; equal values stay, so 0, 50, 30 becomes 0, 50, 51.
				for (int i = 1; i < data.level.Length; ++i)
				{
					if (data.level[i].lvlPoints < 
					    data.level[i - 1].lvlPoints)
					{
						data.level[i].lvlPoints = data.level[i - 1].lvlPoints + 1;
					}
				}
			}
		}
		/// <summary>
		/// Clamps into 0..max-1; with max 3, -1 becomes 0 and 5 becomes 2.
		/// </summary>
		private void				CheckArrayIndex(int max)
		{
			if (this.arrayIndex < 0)
			{
				this.arrayIndex = 0;
			}
			else if (this.arrayIndex >= max)
			{
				this.arrayIndex = max - 1;
			}
		}

		#endregion
		#region AutomationCallback

		/// <summary>
		/// Callback for automated editor output.
		/// </summary>
		/// <param name="info">Automation arguments.</param>
		public override void AutomationCallback(string info)
		{
			switch (info)
			{
				case "textcodes:name":
					ORKEditor.Label("% = current equipment level");
					break;
				case "textcodes:description":
					ORKEditor.Label("%bonus = bonuses\n%ed = equipment durability, %ed1 = durability format 0.0, %ed2 = durability format 0.00\n%md = max durability, %md1 = max durability format 0.0, %md2 = max durability format 0.00\n% = current equipment level");
					break;
				// Passes the selected armor's index to DataHelper when its equipment part field
				// reports a change.
				case "changed:equippart":
					// equipment part changed
					DataHelper.ArmorEPChanged(this.index);
					break;
				default:
					base.AutomationCallback(info);
					break;
			}
		}

		#endregion
		#region ShowFilter

		/// <summary>
		/// Shows the filter.
		/// </summary>
		public override void ShowFilter()
		{
			this.filter.useFilter[0] = EditorGUILayout.Toggle(
				"Item Type", this.filter.useFilter[0]);
			ORKEditor.CheckHelpText("Item Type", 
			                        "Filter the armor list by item type.", 
			                        "");
			if (this.filter.useFilter[0])
			{
				// The chosen popup position is stored as the filter ID and compared directly with
				// each armor's itemType.
				this.filter.filterID[0] = EditorGUILayout.Popup(
					this.filter.filterID[0], ORK.ItemTypes.GetNames(true));
				ORKEditor.CheckHelpText("Item Type", 
				                        "Select the item type the list will be filtered by.", 
				                        "");
			}
		}
		/// <summary>
		/// Check the filter for the entry.
		/// </summary>
		/// <param name="index">Entry index.</param>
		protected override bool CheckFilterCondition(int index)
		{
			// An armor is listed when the filter is off or its itemType equals the chosen ID.
			return (!this.filter.useFilter[0] || 
				this.filter.filterID[0] == ORK.Armors.Get(index).itemType);
		}
		#endregion
		#endregion
	}
}
