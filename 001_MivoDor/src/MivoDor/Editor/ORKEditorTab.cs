using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEditor;

using MivoDor.Menu;

namespace MivoDor.Editor
{
	/// <summary>
	/// Editor: ORK Tab.
	/// </summary>
	public abstract class ORKEditorTab : BaseEditor
	{
		/// <summary>
		/// The filtered list.
		/// </summary>
		protected sealed class FilteredList
		{
			/// <summary>
			/// The use filter array.
			/// </summary>
			public bool[] useFilter;
			/// <summary>
			/// The ID array of the filter items.
			/// </summary>
			public int[] filterID;
			
			/// <summary>
			/// The search string.
			/// </summary>
			public string search = "";

			/// <summary>
			/// These three arrays run in parallel: position i in the shown list maps to data id
			/// realID[i] and its editable flag.
			/// </summary>
			private string[] nameList = new string[0];
			private int[] realID = new int[0];
			private bool[] editable = new bool[0];
			
			/// <summary>
			/// Initializes a new instance of the <see cref="MivoDor.Editor.ORKEditorTab+FilteredList"/> class.
			/// </summary>
			/// <param name="size">Size.</param>
			public FilteredList(int size)
			{
				this.useFilter = new bool[size];
				this.filterID = new int[size];
			}
			
			/// <summary>
			/// Deactivate this instance.
			/// </summary>
			public void Deactivate()
			{
				for(int i = 0; i < this.useFilter.Length; i++)
				{
					this.useFilter[i] = false;
				}
			}
			
			/// <summary>
			/// Creates the filter list.
			/// </summary>
			/// <param name="data">Data.</param>
			/// <param name="tab">Tab.</param>
			public void CreateFilterList(string[] data, ORKEditorTab tab)
			{
				List<string> list = new List<string>();
				List<int> l = new List<int>();
				List<bool> e = new List<bool>();
				for(int i = 0; i < data.Length; i++)
				{
					// Search is case-insensitive substring matching; an empty search keeps every
					// entry the subclass filter accepts.
					if((this.search == "" || data[i].ToLower().Contains(this.search.ToLower())) && tab.CheckFilterCondition(i))
					{
						list.Add(data[i]);
						l.Add(i);
						// Entries whose id is at or beyond the edition limit are listed but marked
						// not editable.
						e.Add(i < tab.Window.Security.GetLimit(tab.type));
					}
				}
				this.nameList = list.ToArray();
				this.realID = l.ToArray();
				this.editable = e.ToArray();
			}
			
			/// <summary>
			/// Shows the list.
			/// </summary>
			/// <returns><c>true</c>, if list was shown, <c>false</c> otherwise.</returns>
			/// <param name="index">Index.</param>
			public bool ShowList(ref int index)
			{
				bool ret = false;
				if(this.nameList.Length > 0)
				{
					// Remembers the selection so focus only moves when the user picks a different
					// entry.
					int prev = index;
					// Defaults to the first shown entry when the current id is filtered out.
					int ii = 0;
					for(int i = 0; i < this.realID.Length; i++)
					{
						if(this.realID[i] == index)
						{
							ii = i;
							ret = this.editable[i];
							break;
						}
					}
					GUI.SetNextControlName("ListID");
					ORKEditor.SelectionGrid(ref ii, this.nameList);
					// A grid result outside the list clears the selection to -1 and disables
					// editing.
					if(ii < this.realID.Length)
					{
						index = this.realID[ii];
						ret = this.editable[ii];
					}
					else
					{
						index = -1;
						ret = false;
					}
					// Focus is not taken while the user is typing in the search field, otherwise
					// typing would be interrupted.
					if(prev != index && (GUI.GetNameOfFocusedControl() != "Search List"))
					{
						GUI.FocusControl("ListID");
					}
				}
				return(ret);
			}
		}
		
		#region Abstract Methods
		/// <summary>
		/// Shows the tab.
		/// </summary>
		public abstract void ShowTab();
		/// <summary>
		/// Shows the settings.
		/// Should be called after the SettingCallbacks and the actual data depending on the type of the tab.
		/// </summary>
		public abstract void ShowSettings();
		#endregion
		
		#region Virtual Methods
		/// <summary>
		/// Callback for a reloaded project.
		/// </summary>
		public virtual void Reloaded()
		{
			
		}
		#endregion
		
		
		/// <summary>
		/// The current data id (tab-list).
		/// </summary>
		public int index = 0;
		
		/// <summary>
		/// the editor parent window.
		/// </summary>
		protected ORKEditorWindow window;
		
		/// <summary>
		/// The last amount of elements.
		/// </summary>
		protected int lastCount = 0;

		/// <summary>
		/// Value indicating whether the filter is shown.
		/// </summary>
		protected bool filterFoldout = false;

		/// <summary>
		/// The db data type (limit).
		/// </summary>
		protected ORKDataType type = default(ORKDataType);
		
		/// <summary>
		/// The last amount of element that can't be removed.
		/// </summary>
		protected int noRemoveCount = 1;
		
		/// <summary>
		/// Value indicating whether the element can be changed.
		/// </summary>
		protected bool editable = true;
		
		/// <summary>
		/// The list tab scroll.
		/// </summary>
		public Vector2 listScroll = Vector2.zero;
		/// <summary>
		/// The setting tab scroll.
		/// </summary>
		public Vector2 settingsScroll = Vector2.zero;
		
		/// <summary>
		/// The filtered list for the items in this tab.
		/// </summary>
		protected ORKEditorTab.FilteredList filter;

		/// <summary>
		/// Gets the editor window.
		/// </summary>
		/// <value>The window.</value>
		public ORKEditorWindow Window
		{
			get
			{
				// Resolved lazily, so the window is found on first use.
				if(this.window == null)
					this.window = ORKWindow.Instance();
				return(this.window);
			}
		}

		/// <summary>
		/// Gets the data type of the tab's list (the window finds the tab of a data type by it).
		/// </summary>
		public ORKDataType DataType
		{
			get { return this.type; }
		}

		private EditorGridShapeMaskControl maskControl;
		
		
		/// <summary>
		/// Shows the list.
		/// </summary>
		/// <param name="settings">Settings.</param>
		protected void ShowList(BaseSettings settings)
		{
			EditorGUILayout.BeginVertical(GUILayout.Width(this.Window.tabListDrag.value));
			
			this.ShowListButtons(settings);
			
			string[] names = settings.GetNames(true);
			// A change in entry count means ids may have shifted, so filter selections are
			// cleared.
			if(names.Length != this.lastCount)
			{
				this.lastCount = names.Length;
				this.filter.Deactivate();
			}
			
			if(ORKEditor.BeginFoldoutSlim(ref this.filterFoldout, "Search/Filter", "Search and filter the data list of this tab.", ""))
			{
				// Rebuilding here only when the search text changed keeps the list in step with
				// the field.
				if(this.ShowSearchList())
				{
					this.filter.CreateFilterList(names, this);
				}
				this.ShowFilter();
			}
			ORKEditor.EndFoldout();
			
			// Rebuilt every draw so added, copied or removed entries show up at once.
			this.filter.CreateFilterList(names, this);
			
			this.listScroll = EditorGUILayout.BeginScrollView(this.listScroll);
			
			// After a removal the index may point past the end; it is pulled back to the last
			// entry, or -1 when empty.
			if(this.index >= settings.Count)
			{
				this.index = settings.Count-1;
			}
			
			// The editable flag of the selected entry decides whether its settings can be changed.
			this.editable = this.filter.ShowList(ref this.index);
			
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
			
			EditorGUILayout.EndVertical();
		}
		
		/// <summary>
		/// Shows the filter settings.
		/// </summary>
		public virtual void ShowFilter()
		{
			
		}
		
		/// <summary>
		/// Shows the list buttons.
		/// </summary>
		/// <param name="settings">Settings.</param>
		protected void ShowListButtons(BaseSettings settings)
		{
			EditorGUILayout.BeginVertical(EditorContent.Instance.BoxSlimStyle);
			
			// Add stays disabled once the count reaches the type's limit; this group also wraps
			// Copy, so Copy obeys the same cap.
			EditorGUI.BeginDisabledGroup(settings.Count >= this.Window.Security.GetLimit(this.type));
			GUI.SetNextControlName("AddList");
			if(ORKEditor.Button(EditorContent.Instance.AddContent))
			{
				GUI.FocusControl("AddList");
				settings.Add();
				// New and copied entries are appended, so selection moves to the last index.
				this.index = settings.Count-1;
				this.filter.Deactivate();
			}
			
			// Copy needs a valid selection in addition to being under the limit.
			EditorGUI.BeginDisabledGroup(settings.Count == 0 || this.index < 0 || this.index >= settings.Count);
			GUI.SetNextControlName("CopyList");
			if(ORKEditor.Button(EditorContent.Instance.CopyContent))
			{
				GUI.FocusControl("CopyList");
				settings.Copy(this.index);
				this.index = settings.Count-1;
				this.filter.Deactivate();
			}
			EditorGUI.EndDisabledGroup();
			EditorGUI.EndDisabledGroup();
			// The first noRemoveCount entries are kept; with the default of 1, the last entry can
			// never be removed.
			EditorGUI.BeginDisabledGroup(settings.Count <= this.noRemoveCount);
			GUI.SetNextControlName("RemoveList");
			if(ORKEditor.Button(EditorContent.Instance.RemoveContent))
			{
				GUI.FocusControl("RemoveList");
				settings.Remove(this.index);
				this.filter.Deactivate();
			}
			EditorGUI.EndDisabledGroup();
			
			EditorGUILayout.Separator();
			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Data Limit: "+settings.Count+" of "+this.Window.Security.GetLimit(this.type));
			
			EditorGUILayout.EndVertical();
		}
		
		/// <summary>
		/// The instance callback.
		/// </summary>
		/// <param name="info">Info.</param>
		/// <param name="instance">Instance.</param>
		public override void InstanceCallback(string info, object instance)
		{
			// Each branch draws a shortcut button that turns inline settings into a reusable data
			// entry and links it back to the owner.
			if(info == "button:CombatantPageToCombatantHUD")
			{
				if(instance is CombatantPage)
				{
					EditorGUILayout.Separator();
					// Disabled when the HUD limit for this edition is reached.
					EditorGUI.BeginDisabledGroup(ORK.HUDs.Count >= this.Window.Security.GetLimit(ORKDataType.HUDs));
					if(ORKEditor.Button(new GUIContent("Create HUD", EditorContent.Instance.AddIcon), "Creates a new 'Combatant' HUD using the defined HUD elements and uses it for the combatant page.", ""))
					{
						CombatantPage page = instance as CombatantPage;
						// The new HUD takes its element from the page and noDisplay is set, so it
						// is only shown through this page.
						page.hudID = ORK.HUDs.Add();
						HUDSetting setting = ORK.HUDs.Get(page.hudID);
						setting.type = HUDType.Combatant;
						UI.CombatantHUDSetting hid = new UI.CombatantHUDSetting();
						hid.element = page.statusElement;
						setting.settings = hid;
						setting.noDisplay = true;
						page.useHUD = true;
					}
					EditorGUI.EndDisabledGroup();
				}
			}
			else if(info == "button:InformationPageToInformationHUD")
			{
				if(instance is InformationPage)
				{
					EditorGUILayout.Separator();
					EditorGUI.BeginDisabledGroup(ORK.HUDs.Count >= this.Window.Security.GetLimit(ORKDataType.HUDs));
					if(ORKEditor.Button(new GUIContent("Create HUD", EditorContent.Instance.AddIcon), "Creates a new 'Information' HUD using the defined HUD elements and uses it for the information page.", ""))
					{
						InformationPage page = instance as InformationPage;
						page.hudID = ORK.HUDs.Add();
						HUDSetting setting = ORK.HUDs.Get(page.hudID);
						setting.type = HUDType.Information;
						UI.InformationHUDSetting hid = new UI.InformationHUDSetting();
						hid.element = page.informationElement;
						setting.settings = hid;
						setting.noDisplay = true;
						page.useHUD = true;
					}
					EditorGUI.EndDisabledGroup();
				}
			}
			else if(info == "button:CombatantChoiceLayoutToCombatantHUD")
			{
				if(instance is CombatantChoiceLayout)
				{
					EditorGUILayout.Separator();
					EditorGUI.BeginDisabledGroup(ORK.HUDs.Count >= this.Window.Security.GetLimit(ORKDataType.HUDs));
					if(ORKEditor.Button(new GUIContent("Create HUD", EditorContent.Instance.AddIcon), "Creates a new 'Combatant' HUD using the defined HUD elements and uses it for the combatant choice layout.", ""))
					{
						CombatantChoiceLayout page = instance as CombatantChoiceLayout;
						page.hudID = ORK.HUDs.Add();
						HUDSetting setting = ORK.HUDs.Get(page.hudID);
						setting.type = HUDType.Combatant;
						UI.CombatantHUDSetting hid = new UI.CombatantHUDSetting();
						hid.element = page.informationElement;
						setting.settings = hid;
						setting.noDisplay = true;
						page.useHUD = true;
					}
					EditorGUI.EndDisabledGroup();
				}
			}
			else if(info == "button:AbilityLearnToAbilityDevelopment")
			{
				if(instance is LearnAbilitySetting)
				{
					LearnAbilitySetting lasetting = instance as LearnAbilitySetting;
					// The button only appears when there are abilities to move.
					if(lasetting.atLevel.Length > 0)
					{
						EditorGUILayout.Separator();
						EditorGUI.BeginDisabledGroup(ORK.AbilityDevelopments.Count >= this.Window.Security.GetLimit(ORKDataType.AbilityDevelopments));
						if(ORKEditor.Button(new GUIContent("Create Ability Development", EditorContent.Instance.AddIcon), "Creates a new ability development using the defined abilities and adds it to the combatant's ability development list.", ""))
						{
							// The learned abilities move into the new development and the inline
							// list is emptied, so they are not defined twice.
							int id = ORK.AbilityDevelopments.Add();
							ArrayHelper.Add(ref lasetting.abilityDevelopmentID, id);
							ORK.AbilityDevelopments.Get(id).atLevel = lasetting.atLevel;
							lasetting.atLevel = new LearnAbility[0];
						}
						EditorGUI.EndDisabledGroup();
					}
				}
			}
			else if(info == "button:CustomBattleRangeToTemplate")
			{
				if(instance is UseRange)
				{
					EditorGUILayout.Separator();
					EditorGUI.BeginDisabledGroup(ORK.BattleRangeTemplates.Count >= this.Window.Security.GetLimit(ORKDataType.BattleRangeTemplates));
					if(ORKEditor.Button(new GUIContent("Create Battle Range Template", EditorContent.Instance.AddIcon), "Creates a new battle range template using the defined range settings.", ""))
					{
						UseRange setting = instance as UseRange;
						// Custom range is moved into a new template and the setting switches to
						// use that template.
						setting.templateID = ORK.BattleRangeTemplates.Add();
						ORK.BattleRangeTemplates.Get(setting.templateID).range = setting.custom;
						setting.type = BattleRangeType.Template;
					}
					EditorGUI.EndDisabledGroup();
				}
			}
			else if(info == "editor:GridShapeMask")
			{
				if(instance is GridRangeSetting)
				{
					GridRangeSetting rse = instance as GridRangeSetting;
					if(GridShapeType.Mask == rse.gridShapeType)
					{
						if(this.BeginFoldout("Grid Mask", "Select the cells that will be used.", "", true))
						{
							if(ORKEditor.Button("Create Mask", "Creates the mask using the defined range.", ""))
							{
								// Creating a mask replaces any existing mask with one built from
								// the current range.
								GridRange range = rse.gridRange;
								rse.gridShapeMask = new GridShapeMask(range);
							}
							// One mask editor is created lazily and reused across draws.
							if(this.maskControl == null)
							{
								this.maskControl = new EditorGridShapeMaskControl();
							}
							this.maskControl.Edit(rse.gridShapeMask);
						}
						this.EndFoldout();
					}
				}
			}
			else
			{
				// Unhandled callbacks go to the base editor.
				base.InstanceCallback(info, instance);
			}
		}

		/// <summary>
		/// Shows the search list text field.
		/// </summary>
		/// <returns><c>true</c> if the content was changed, <c>false</c> otherwise.</returns>
		public virtual bool ShowSearchList()
		{
			string prev = this.filter.search;
			ORKEditor.SearchFieldList("Search List", ref this.filter.search, "Search the data list in this tab.", "");
			// Reports a change so the caller can rebuild the filtered list.
			return(prev != this.filter.search);
		}
		
		/// <summary>
		/// Shows the search settings text field.
		/// </summary>
		public virtual void ShowSearchSettings()
		{
			int button = ORKEditor.SearchFieldTab("Search Settings", ref this.searchSettings, "Search settings in this tab.", "");
			// Button 1 collapses all foldouts and button 2 expands them.
			if(button == 1)
			{
				for(int i = 0; i < this.foldout.Count; i++)
				{
					this.foldout[i] = false;
				}
			}
			else if(button == 2)
			{
				for(int i = 0; i < this.foldout.Count; i++)
				{
					this.foldout[i] = true;
				}
			}
		}

		/// <summary>
		/// Callback: check if the item at the given id should be shown.
		/// </summary>
		/// <returns><c>true</c>, if the condition was met, <c>false</c> otherwise.</returns>
		/// <param name="index">Index.</param>
		protected virtual bool CheckFilterCondition(int index)
		{
			// Default accepts all entries; subclasses narrow the list by data id.
			return(true);
		}
	}
}
