/*
 * Defines the editor tabs for languages, log types, faction sympathy, crafting types and recipes,
 * scene object types, scene objects and loot. Apart from faction sympathy, each tab draws its data
 * list on the left with a drag handle, then search settings and a scroll view on the right. The
 * selected entry's fields are drawn there by EditorAutomation.Automate, which gets the tab itself
 * as the callback receiver. ClearShow runs first in every ShowTab, and every Begin layout call
 * must be matched by its End call for Unity's layout to stay valid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEditor;
using MivoDor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Languages tab.
	/// </summary>
	public sealed class LanguagesTab : ORKEditorTab
	{
		/// <summary>
		/// Tabs that override ShowFilter pass 1 here and read slot 0 of useFilter and filterID; the
		/// others pass 0.
		/// </summary>
		public LanguagesTab()
		{
			this.filter = new FilteredList(0);
			this.type = ORKDataType.Language;
		}
		
		
		/// <summary>
		/// The disabled group wraps only the settings, so the list and search stay usable when the
		/// tab is not editable. The flexible space pushes the settings to the top of the scroll
		/// view.
		/// </summary>
		public override void ShowTab()
		{
			ClearShow();
			EditorGUILayout.BeginHorizontal();
			ShowList(ORK.Languages);
			ORKWindow.Instance().TabListDrag();
			
			EditorGUILayout.BeginVertical();
			ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			EditorGUI.BeginDisabledGroup(!this.editable);
			ShowSettings();
			EditorGUI.EndDisabledGroup();
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
			EditorGUILayout.EndVertical();
			EditorGUILayout.EndHorizontal();
		}
		
		
		public override void ShowSettings()
		{
			// Passing this tab to Automate lets the automated fields report back through
			// AutomationCallback.
			EditorAutomation.Automate(ORK.Languages.Get(this.index), this);
		}
		
		/// <summary>
		/// Keeps at most one language flagged as initial. When the selected language is checked,
		/// every other language is cleared. For example, with three languages and index 1 checked,
		/// languages 0 and 2 become false. Unchecking the selected language changes nothing else,
		/// so no language may end up flagged. Any other info string goes to the base handler.
		/// </summary>
		public override void AutomationCallback(string info)
		{
			if(info == "check:initiallanguage")
			{
				if(ORK.Languages.Get(this.index).initialLanguage)
				{
					for(int i = 0; i < ORK.Languages.Count; i++)
					{
						if(i != this.index)
						{
							ORK.Languages.Get(i).initialLanguage = false;
						}
					}
				}
			}
			else
			{
				base.AutomationCallback(info);
			}
		}
	}
	
	
	/// <summary>
	/// Log types tab.
	/// </summary>
	public sealed class LogTypesTab : ORKEditorTab
	{
		public LogTypesTab()
		{
			this.filter = new FilteredList(0);
			this.type = ORKDataType.LogTypes;
		}
		
		
		public override void ShowTab()
		{
			ClearShow();
			EditorGUILayout.BeginHorizontal();
			ShowList(ORK.LogTypes);
			ORKWindow.Instance().TabListDrag();
			
			EditorGUILayout.BeginVertical();
			ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			EditorGUI.BeginDisabledGroup(!this.editable);
			ShowSettings();
			EditorGUI.EndDisabledGroup();
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
			EditorGUILayout.EndVertical();
			EditorGUILayout.EndHorizontal();
		}
		
		
		public override void ShowSettings()
		{
			// Skips drawing when the list is empty or the selected index is stale.
			if(index >= 0 && index < ORK.LogTypes.Count)
			{
				EditorAutomation.Automate(ORK.LogTypes.Get(this.index), this);
				//log list
				if(BeginFoldout("Log List", "Displays all logs assigned to this log type.", "", true))
				{
					// Adding is blocked once the log count reaches the window's security limit for
					// logs.
					EditorGUI.BeginDisabledGroup((
						ORK.Logs.Count >= this.Window.Security.GetLimit(ORKDataType.Logs)));
					if(ORKEditor.Button("Add Log", "Add a new log to this log type.", ""))
					{
						// Add returns the new log's index. Setting its logTypeID to this tab's
						// index makes it show up in GetLogs(index) on the next draw.
						int i = ORK.Logs.Add();
						ORK.Logs.Get(i).logTypeID = this.index;
					}
					EditorGUI.EndDisabledGroup();
					
					//logs
					List<int> loglist = ORK.Logs.GetLogs(index);
					for(int i = 0; i < loglist.Count; i++)
					{
						EditorGUILayout.BeginHorizontal();
						if(ORKEditor.MicroButton("Edit", "Edit this log.", ""))
						{
							this.Window.EditSetting(ORKDataType.Logs, loglist[i]);
						}
						EditorGUILayout.Separator();
						ORKEditor.Label(ORK.Logs.GetName(loglist[i]));
						GUILayout.FlexibleSpace();
						EditorGUILayout.EndHorizontal();
						EditorGUILayout.Separator();
					}
				}
				// EndFoldout runs whether or not the foldout is open, so it always pairs with
				// BeginFoldout.
				EndFoldout();
			}
		}
	}

	
	/// <summary>
	/// Faction sympathy tab.
	/// </summary>
	public sealed class FactionSympathyTab : ORKEditorTab
	{
		/// <summary>
		/// No filter or data type is set, because this tab edits one shared matrix object rather
		/// than a list of entries.
		/// </summary>
		public FactionSympathyTab()
		{
		}
		
		
		/// <summary>
		/// Without a list column there is no horizontal wrapper and no drag handle, only search and
		/// settings.
		/// </summary>
		public override void ShowTab()
		{
			ClearShow();
			ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			EditorGUI.BeginDisabledGroup(!this.editable);
			ShowSettings();
			EditorGUI.EndDisabledGroup();
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
		}
		
		
		public override void ShowSettings()
		{
			EditorAutomation.Automate(ORK.FactionSympathy, this);
			//sympathy matrix
			if(BeginFoldout("Sympathy Matrix", 
				"Edit the faction sympathy matrix.\n" +
				"The fields define the sympathy a faction will have for other factions at the start of a new game.\n" + 
				"The sympathy for the faction itself is always 0.", "", true))
			{
				// The grid puts faction names on the left and right, with one vertical column per
				// faction x in between.
				EditorGUILayout.BeginHorizontal();
				
				// left
				EditorGUILayout.BeginVertical();
				GUILayout.Label(" ", ORKEditor.WIDTH_150);
				for(int i = 0; i < ORK.Factions.Count; i++)
				{
					EditorGUILayout.LabelField(ORK.Factions.GetName(i), ORKEditor.WIDTH_150);
				}
				EditorGUILayout.EndVertical();
				
				//center
				for(int x = 0; x < ORK.FactionSympathy.data.Length; x++)
				{
					EditorGUILayout.BeginVertical();
					for(int y = 0; y < ORK.FactionSympathy.data[x].sympathy.Length; y++)
					{
						// The first and last rows of each column carry the column's faction name
						// as a header and footer.
						if(y == 0)
						{
							GUILayout.Label(ORK.Factions.GetName(x), ORKEditor.WIDTH_150);
						}
						if(x == y)
						{
							ORK.FactionSympathy.data[x].sympathy[y] = 0f;
							EditorGUI.BeginDisabledGroup(true);
							// The field is disabled, but its return value is still assigned. It
							// just writes back the value forced above.
							ORK.FactionSympathy.data[x].sympathy[y] = EditorGUILayout.FloatField(
								ORK.FactionSympathy.data[x].sympathy[y], 
								ORKEditor.WIDTH_150);
							EditorGUI.EndDisabledGroup();
						}
						else if(y < x)
						{
							ORK.FactionSympathy.data[x].sympathy[y] = 
								ORK.FactionSympathy.data[y].sympathy[x];
							EditorGUI.BeginDisabledGroup(true);
							ORK.FactionSympathy.data[x].sympathy[y] = EditorGUILayout.FloatField(
								ORK.FactionSympathy.data[x].sympathy[y], 
								ORKEditor.WIDTH_150);
							EditorGUI.EndDisabledGroup();
						}
						else
						{
							ORK.FactionSympathy.data[x].sympathy[y] = EditorGUILayout.FloatField(
								ORK.FactionSympathy.data[x].sympathy[y], 
								ORKEditor.WIDTH_150);
						}
						if(y == ORK.FactionSympathy.data[x].sympathy.Length-1)
						{
							GUILayout.Label(ORK.Factions.GetName(x), ORKEditor.WIDTH_150);
						}
					}
					EditorGUILayout.EndVertical();
				}
				
				//right
				EditorGUILayout.BeginVertical();
				// The right-hand names repeat the left ones so rows can be read from either side
				// of a wide matrix.
				GUILayout.Label(" ", ORKEditor.WIDTH_150);
				for(int i = 0; i < ORK.Factions.Count; i++)
				{
					EditorGUILayout.LabelField(ORK.Factions.GetName(i), ORKEditor.WIDTH_150);
				}
				EditorGUILayout.EndVertical();
				
				GUILayout.FlexibleSpace();
				EditorGUILayout.EndHorizontal();
				
				// CheckMatrix runs after each draw of the grid, following the edits made in this
				// pass.
				ORK.FactionSympathy.CheckMatrix();
				EditorGUILayout.Separator();
			}
			EndFoldout();
		}
	}
	
	
	/// <summary>
	/// Crafting types tab.
	/// </summary>
	public sealed class CraftingTypesTab : ORKEditorTab
	{
		public CraftingTypesTab()
		{
			this.filter = new FilteredList(0);
			this.type = ORKDataType.CraftingTypes;
		}
		
		
		public override void ShowTab()
		{
			ClearShow();
			EditorGUILayout.BeginHorizontal();
			ShowList(ORK.CraftingTypes);
			ORKWindow.Instance().TabListDrag();
			
			EditorGUILayout.BeginVertical();
			ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			EditorGUI.BeginDisabledGroup(!this.editable);
			ShowSettings();
			EditorGUI.EndDisabledGroup();
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
			EditorGUILayout.EndVertical();
			EditorGUILayout.EndHorizontal();
		}
		
		
		public override void ShowSettings()
		{
			// The bounds check avoids calling Get with an index outside the crafting type list.
			if(index >= 0 && index < ORK.CraftingTypes.Count)
			{
				EditorAutomation.Automate(ORK.CraftingTypes.Get(this.index), this);
			}
		}
	}
	
	
	/// <summary>
	/// Crafting recipes tab.
	/// </summary>
	public sealed class CraftingRecipesTab : ORKEditorTab
	{
		public CraftingRecipesTab()
		{
			// One filter slot is used, for the crafting type.
			this.filter = new FilteredList(1);
			this.type = ORKDataType.CraftingRecipes;
		}
		
		
		public override void ShowTab()
		{
			ClearShow();
			EditorGUILayout.BeginHorizontal();
			ShowList(ORK.CraftingRecipes);
			ORKWindow.Instance().TabListDrag();
			
			EditorGUILayout.BeginVertical();
			ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			EditorGUI.BeginDisabledGroup(!this.editable);
			ShowSettings();
			EditorGUI.EndDisabledGroup();
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
			EditorGUILayout.EndVertical();
			EditorGUILayout.EndHorizontal();
		}
		
		
		public override void ShowSettings()
		{
			if(index >= 0 && index < ORK.CraftingRecipes.Count)
			{
				CraftingRecipe craftingRecipe = ORK.CraftingRecipes.Get(this.index);
				EditorAutomation.Automate(craftingRecipe, this);
			}
		}
		
		
		/// <summary>
		/// The toggle turns the type filter on. The popup then stores the chosen entry's position
		/// in the GetNames(true) list in filterID[0].
		/// </summary>
		public override void ShowFilter()
		{
			//crafting type
			this.filter.useFilter[0] = EditorGUILayout.Toggle("Crafting Type", this.filter.useFilter[0]);
			ORKEditor.CheckHelpText("Crafting Type", 
				"Filter the crafting recipe list by crafting type.", "");
			if(this.filter.useFilter[0])
			{
				this.filter.filterID[0] = EditorGUILayout.Popup(this.filter.filterID[0], 
					ORK.CraftingTypes.GetNames(true));
				ORKEditor.CheckHelpText("Crafting Type", 
					"Select the crafting type the list will be filtered by.", "");
			}
		}
		
		/// <summary>
		/// Every recipe passes while the filter is off. Otherwise the stored popup index is
		/// compared directly with the recipe's typeID. For example, filterID[0] = 2 keeps only
		/// recipes whose typeID is 2.
		/// </summary>
		protected override bool CheckFilterCondition(int index)
		{
			return(!this.filter.useFilter[0] || 
				          (this.filter.filterID[0] == ORK.CraftingRecipes.Get(index).typeID));
		}
	}

	
	/// <summary>
	/// Scene object types tab.
	/// </summary>
	public sealed class SceneObjectTypesTab : ORKEditorTab
	{
		public SceneObjectTypesTab()
		{
			this.filter = new FilteredList(0);
			this.type = ORKDataType.SceneObjectTypes;
		}
		
		
		public override void ShowTab()
		{
			ClearShow();
			EditorGUILayout.BeginHorizontal();
			ShowList(ORK.SceneObjectTypes);
			ORKWindow.Instance().TabListDrag();
			
			EditorGUILayout.BeginVertical();
			ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			EditorGUI.BeginDisabledGroup(!this.editable);
			ShowSettings();
			EditorGUI.EndDisabledGroup();
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
			EditorGUILayout.EndVertical();
			EditorGUILayout.EndHorizontal();
		}
		
		
		public override void ShowSettings()
		{
			// The bounds check guards against an empty list or a stale selection.
			if(index >= 0 && index < ORK.SceneObjectTypes.Count)
			{
				EditorAutomation.Automate(ORK.SceneObjectTypes.Get(this.index), this);
			}
		}
	}
	
	
	/// <summary>
	/// Scene object tab.
	/// </summary>
	public sealed class SceneObjectsTab : ORKEditorTab
	{
		public SceneObjectsTab()
		{
			// One filter slot is used, for the scene object type.
			this.filter = new FilteredList(1);
			this.type = ORKDataType.SceneObject;
		}
		
		
		public override void ShowTab()
		{
			ClearShow();
			EditorGUILayout.BeginHorizontal();
			ShowList(ORK.SceneObjects);
			ORKWindow.Instance().TabListDrag();
			
			EditorGUILayout.BeginVertical();
			ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			EditorGUI.BeginDisabledGroup(!this.editable);
			ShowSettings();
			EditorGUI.EndDisabledGroup();
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
			EditorGUILayout.EndVertical();
			EditorGUILayout.EndHorizontal();
		}
		
		
		public override void ShowSettings()
		{
			if(index >= 0 && index < ORK.SceneObjects.Count)
			{
				SceneObject sceneObject = ORK.SceneObjects.Get(this.index);
				EditorAutomation.Automate(sceneObject, this);
			}
		}
		
		
		/// <summary>
		/// Same pattern as the recipe filter, using scene object type names for the popup.
		/// </summary>
		public override void ShowFilter()
		{
			//scene object type
			this.filter.useFilter[0] = EditorGUILayout.Toggle(
				"Scene Object Type", this.filter.useFilter[0]);
			ORKEditor.CheckHelpText("Scene Object Type", 
				"Filter the scene object list by scene object type.", "");
			if(this.filter.useFilter[0])
			{
				this.filter.filterID[0] = EditorGUILayout.Popup(this.filter.filterID[0], 
					ORK.SceneObjectTypes.GetNames(true));
				ORKEditor.CheckHelpText("Scene Object Type", 
					"Select the scene object type the list will be filtered by.", "");
			}
		}
		
		/// <summary>
		/// An entry passes when the filter is off or when its typeID equals the chosen popup index.
		/// </summary>
		protected override bool CheckFilterCondition(int index)
		{
			return(!this.filter.useFilter[0] || 
				          (this.filter.filterID[0] == ORK.SceneObjects.Get(index).typeID));
		}
	}
	
	
	/// <summary>
	/// Loot tab.
	/// </summary>
	public sealed class LootTab : ORKEditorTab
	{
		public LootTab()
		{
			this.filter = new FilteredList(0);
			this.type = ORKDataType.Loot;
		}
		
		
		public override void ShowTab()
		{
			ClearShow();
			EditorGUILayout.BeginHorizontal();
			ShowList(ORK.Loot);
			ORKWindow.Instance().TabListDrag();
			
			EditorGUILayout.BeginVertical();
			ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			EditorGUI.BeginDisabledGroup(!this.editable);
			ShowSettings();
			EditorGUI.EndDisabledGroup();
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
			EditorGUILayout.EndVertical();
			EditorGUILayout.EndHorizontal();
		}
		
		
		/// <summary>
		/// The loot entry is only drawn when the index points inside the loot list.
		/// </summary>
		public override void ShowSettings()
		{
			if(index >= 0 && index < ORK.Loot.Count)
			{
				Loot loot = ORK.Loot.Get(this.index);
				EditorAutomation.Automate(loot, this);
			}
		}
	}
}
