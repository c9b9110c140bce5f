/*
 * Holds the options for a HUD that shows console text, optionally split into one tab per console
 * type. SetData runs the base loading, then moves older background data into image and upgrades
 * the All Tab button. CreateContent builds an ordered list of console type IDs, with -1 standing
 * for the combined All tab, and hands it to ConsoleHUDContent together with tab buttons built in
 * the same order, so tab n and list entry n match. Visibility depends only on the game running
 * state and the variable conditions.
 */
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// "Console" HUD setting.
	/// </summary>
	public class ConsoleHUDSetting : BaseHUDSetting
	{
		[ORKEditorHelp("Invert Console", "The displayed console lines will be inverted, i.e." +
					" the newest line is the first" +
					" line.\nIf disabled, the newest line is the last line.", "")]
		[ORKEditorInfo("Console Settings", "Define the settings for this 'Console' HUD.", "")]
		public bool consoleInvert = false;
		/// <summary>
		/// The editor shows this only when the console is not inverted and sets it back to false
		/// otherwise.
		/// </summary>
		[ORKEditorHelp("Auto Scroll Down", "Automatically scroll down to new entries when" +
					" already fully scrolled down.\n" +
					"This will also automatically scroll down when first showing the console.",
					"")]
		[ORKEditorLayout("consoleInvert", false, endCheckGroup=true,
					setDefault=true, defaultValue=false)]
		public bool consoleAutoScrollDown = false;
		/// <summary>
		/// Shown only while auto scroll down is on.
		/// </summary>
		[ORKEditorHelp("Always Auto Scroll Down", "Automatically scroll down to new entries" +
					" when the console is updated, regardless of the current scroll position.",
					"")]
		[ORKEditorLayout("consoleAutoScrollDown", true, endCheckGroup=true)]
		public bool alwaysAutoScrollDown = false;
		
		
		/// <summary>
		/// When on, GetLayout returns this layout's screen; when off it returns null.
		/// </summary>
		[ORKEditorInfo(separator=true)]
		[ORKEditorHelp("Use GUI Layout", "Uses a defined GUI layout to place the GUI box,"
					+ " ignores the position and anchor of the used GUI box.", "")]
		public bool useLayout = false;
		[ORKEditorLayout("useLayout", true, endCheckGroup=true, autoInit=true)]
		public GUILayoutSelection layout;
		
		
		/// <summary>
		/// When on, CreateContent takes every index from 0 up to ORK.ConsoleTypes.Count - 1 and
		/// ignores consoleTypeID.
		/// </summary>
		[ORKEditorInfo(separator=true)]
		[ORKEditorHelp("All Console Types", "Display the text of all console types.\n" +
					"If disabled, you can select the console types that will be displayed.", "")]
		public bool allConsoleTypes = true;
		[ORKEditorHelp("Console Type", "Select the console type that will be displayed" +
					" in this HUD.", "")]
		[ORKEditorInfo(ORKDataType.ConsoleType, noAutoAdd=true)]
		[ORKEditorArray(false, "Add Console Type",
			"Adds a console type that will be displayed in this HUD.",
			"", "Remove", "Removes this console type.", "", isHorizontal=true,
			noRemoveCount=1)]
		[ORKEditorLayout("allConsoleTypes", false, autoInit=true, autoSize=1)]
		public int[] consoleTypeID;
		/// <summary>
		/// Tab buttons and the All tab entry are built only when this is on.
		/// </summary>
		[ORKEditorInfo(separator=true)]
		[ORKEditorHelp("Show Tabs", "Show the different console types in the tabs of the GUI" +
					" box.", "")]
		[ORKEditorLayout(setDefault=true, defaultValue=false)]
		public bool consoleTabs = false;
		
		[ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the mouse" +
					" position is over a console type tab.", "")]
		[ORKEditorLayout("consoleTabs", true)]
		public bool enableTypeTooltip = false;
			
		[ORKEditorInfo("Tab Content Layout",
					"Define the layout of the tab buttons.", "", endFoldout=true)]
		public ContentLayout consoleContentLayout = new ContentLayout(ContentLayoutType.Both,
			ContentLayoutInfoType.None);
		/// <summary>
		/// Takes effect only together with consoleTabs; it adds a -1 entry to the console ID list.
		/// </summary>
		[ORKEditorHelp("Add All Tab", "Add a combined tab for all selected console types.\n" +
					"If disabled, only the single console types are available.",
					"")]
		public bool consoleAllTab = false;
		[ORKEditorHelp("All Tab First", "The 'All Tab' will be displayed as the first tab.\n" +
					"If disabled, the 'All Tab' will be the last tab.",
					"")]
		[ORKEditorLayout("consoleAllTab", true)]
		public bool consoleAllTabFirst = true;
		/// <summary>
		/// Supplies the button content for the -1 entry when the tabs are built.
		/// </summary>
		[ORKEditorInfo("All Tab Button", "Define the tab button used for 'All Tab'.", "",
					endFoldout=true)]
		[ORKEditorLayout(endCheckGroup=true, endGroups=3, autoInit=true)]
		public ContentButton consoleAllButton;
		
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator=true, labelText="Title Settings")]
		public bool useTitle = false;
		[ORKEditorHelp("Title", "The title of the HUD.", "")]
		[ORKEditorInfo(endFoldout=true, expandWidth=true)]
		[ORKEditorLayout("useTitle", true, endCheckGroup=true, autoInit=true, autoLangSize=true)]
		[ORKEditorArray(ORKDataType.String)]
		public string[] title;
		
		[ORKEditorInfo(new string[] {"Display Conditions", "Set when this HUD will be displayed.", "",
					"Required Game State", "Check for defined game states, e.g. being in battle," +
					" player controls being enabled, etc.", ""},
					endFoldout=true)]
		public GameRunningState gameState = new GameRunningState(Consider.No);
		[ORKEditorInfo("Variable Conditions", "Check for defined variable conditions.", "",
				endFoldout=true, endFolds=2)]
		public VariableCondition variableCondition = new VariableCondition();
		
		
		public HUDImageSettings image = new HUDImageSettings();



		public ConsoleHUDSetting()
		{}
		public ConsoleHUDSetting(DataObject data)
		{
			this.SetData(data);
		}
		public override void SetData (DataObject data)
		{
			base.SetData(data);
			
			// The presence of the older showBackground key signals that background data must be
			// moved into image.
			if(data.Contains<bool>("showBackground"))
			{
				this.image.SetData(data);
			}
			// Older saves may still hold the All Tab button. It is only upgraded when the All Tab
			// is enabled, and it is read from the same "allTypeButton" key that is checked.
			if(this.consoleAllTab
					&& data.ContainsArray<DataObject>("allTypeButton"))
			{
				// A fresh button is created before the upgrade, so any previously loaded All Tab
				// button is replaced.
				this.consoleAllButton = new ContentButton();
				this.consoleAllButton.DataUpgrade(
					data.GetFileArray("allTypeButton"));
			}
		}
		
		/// <summary>
		/// Returns true, if the HUD is of a specific type.
		/// </summary>
		/// <returns><c>true</c>, if type, <c>false</c> otherwise.</returns>
		/// <param name="type">HUD type.</param>
		public override bool IsType(HUDType type)
		{
			return HUDType.Console == type;
		}
		/// <summary>
		/// Creates the HUD content.
		/// </summary>
		/// <returns>The content.</returns>
		public override GUIBoxContent CreateContent(HUDSetting hud)
		{
			// The list order sets both which console types the content shows and the order of the
			// tabs.
			System.Collections.Generic.List<int> consoleIDs =
					new System.Collections.Generic.List<int>();
			if(this.allConsoleTypes)
			{
				// Each console type is taken by its index, so the IDs here are positions in
				// ORK.ConsoleTypes.
				for(int n = 0; n < ORK.ConsoleTypes.Count; n++)
				{
					consoleIDs.Add(n);
				}
			}
			else
			{
				// The selected IDs are copied as they stand, in the order set in the editor.
				consoleIDs.AddRange(this.consoleTypeID);
			}
			// The -1 marker is only added when tabs are shown; for example 3 console types with
			// the All tab first give [-1, 0, 1, 2], or [0, 1, 2, -1] when it is last.
			if(this.consoleTabs
					&& this.consoleAllTab)
			{
				if(this.consoleAllTabFirst)
				{
					consoleIDs.Insert(0, -1);
				}
				else
				{
					consoleIDs.Add(-1);
				}
			}
			
			ConsoleHUDContent content = new ConsoleHUDContent(hud, this, consoleIDs);
			if(this.consoleTabs)
			{
				// One tab per list entry, so each tab index lines up with the ID at the same
				// position.
				ChoiceContent[] tabs = new ChoiceContent[consoleIDs.Count];
				for(int n = 0; n < tabs.Length; n++)
				{
					if(consoleIDs[n] == -1)
					{
						tabs[n] = this.consoleContentLayout.GetChoiceContent(this.consoleAllButton);
					}
					else
					{
						ConsoleType consoleType = ORK.ConsoleTypes.Get(consoleIDs[n]);
						tabs[n] = this.consoleContentLayout.GetChoiceContent(consoleType);
						if(this.enableTypeTooltip)
						{
							// The tooltip data wraps the console type, so hovering the tab can
							// show its tooltip HUD; the All tab gets no tooltip.
							tabs[n].isTooltip = true;
							tabs[n].Data = new TooltipHUDWrapper(consoleType, null);
						}
					}
				}
				content.SetTabs(tabs, 0);
			}
			return content;
		}
		/// <summary>
		/// Gets the layout.
		/// </summary>
		/// <returns>The layout.</returns>
		public override GUIBaseLayout GetLayout()
		{
			if(this.useLayout)
			{
				return this.layout.GetScreen();
			}
			return null;
		}
		/// <summary>
		/// Creates the HUD instance.
		/// </summary>
		/// <returns>The instance.</returns>
		public override HUDInstance CreateInstance(HUDSetting settings)
		{
			return new ConsoleHUDInstance(settings, this);
		}
		/// <summary>
		/// Gets the title of this HUD.
		/// </summary>
		/// <returns>The title.</returns>
		/// <param name="content">Target.</param>
		public override string GetTitle(IContentSimple content)
		{
			// The title ignores the content and has no codes replaced, but still requires an entry
			// for the current language.
			if(this.useTitle)
			{
				return this.title[ORK.Game.Language];
			}
			return "";
		}
		/// <summary>
		/// Returns whether the HUD is visible.
		/// </summary>
		/// <returns><c>true</c> if this instance is visible; otherwise, <c>false</c>.</returns>
		/// <param name="instance">Instance.</param>
		public override bool IsVisible(HUDInstance instance)
		{
			// Unlike the combatant HUD, there is no separate ORK.Game.Running check here; the
			// running state comes only from gameState.
			return this.gameState.Check() && this.variableCondition.CheckVariables();
		}
	}
}
