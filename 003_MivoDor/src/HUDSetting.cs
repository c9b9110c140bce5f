/*
 * Holds the editor-configured data for one HUD: its name, GUI box, type, display flags, toggle key
 * and a settings object whose class depends on the HUD type. When loading, SetData reads the base
 * data and then, if no nested "settings" entry exists, rebuilds the settings object to match the
 * type and has it read the same data object. EditorAutoSetup keeps the settings class matching the
 * type and passes the old settings' data to the new object. At runtime, blocked and toggleState
 * are plain flags, and the toggle state is set from the toggle key's start state before the key is
 * polled.
 */
using System;
using MivoDor.UI;

namespace MivoDor
{
	public class HUDSetting : BaseIndexData
	{
		[ORKEditorHelpAttribute("Name", "The name of the HUD.", "")]
		[ORKEditorInfoAttribute("HUD Settings", "Set the name and base settings of the HUD.", "", expandWidth = true)]
		public string name = "";
		[ORKEditorHelpAttribute("GUI Box", "Select the GUI box that will be used to display this HUD.", "")]
		[ORKEditorInfoAttribute(ORKDataType.GUIBox, separator = true)]
		public int guiBoxID = 0;
		[ORKEditorHelpAttribute("HUD Type", "Select the type of this HUD:\n- Information: Displays information, e.g. game time, variables, etc.\n- Interaction: Display available interactions (i.e. an interactable object is inside the trigger of the interaction controller of the player).\n- Combatant: Displays information about combatants.\n- Control: Displays control elements for click and touch input.\n- Navigation: Displays a navigation elements, e.g. cardinal directions, nearby interactions, etc.\n- Tooltip: Displays information when the mouse position is above a menu item (e.g. abilities, items, etc.).\n- Console: Displays the console. Please note that console HUDs don't have any HUD elements.\n- Turn Order: Displays the turn order of 'Turn Based' battles (i.e. the order in which combatants perform their actions). The HUD will only be displayed in running 'Turn Based' battles.\n- Quest: Displays a list of quests and their tasks.\n- Latest Turn: Displays the combatant that has the latest turn until the next combatant's turn comes up. The HUD will only be displayed in running battles.\n- Timebar: Displays a timebar with individual HUDs for each combatant, moving along the timebar to represent their current timebar value. The HUD will only be displayed in running 'Active Time' battles.\n- Object: Displays information at the position of a game object.", "")]
		[ORKEditorInfoAttribute(separator = true)]
		public HUDType type = HUDType.Information;
		[ORKEditorHelpAttribute("No Display", "This HUD wont be displayed in the game.\nUse this option for HUDs that are used as templates (e.g. for combatant pages in menu screens).\nIf disabled, the HUD will be displayed according to it's display conditions.", "")]
		public bool noDisplay = false;
		[ORKEditorHelpAttribute("Click To Foreground", "Clicking on the HUD will bring it to the foreground in the GUI layer of the used GUI box.\nPlease note that the focused GUI box (if in the same layer) will still be in front of this GUI box.", "")]
		public bool clickToForeground = false;
		[ORKEditorInfoAttribute(endFoldout = true, separator = true, labelText = "Toggle Key")]
		[ORKEditorLayout("noDisplay", false, endCheckGroup = true)]
		public ToggleKeySetting toggleKey = new ToggleKeySetting();
		
		/// <summary>
		/// Defaults to InformationHUDSetting to match the default type Information, so a new
		/// instance already passes the IsType check in EditorAutoSetup.
		/// </summary>
		[ORKEditorLayout(autoSetup = true)]
		public BaseHUDSetting settings = new InformationHUDSetting();
		
		private bool blocked = false;
		/// <summary>
		/// Starts as true, so the HUD counts as toggled on until SetInitialToggleState or
		/// CheckToggleKey changes it.
		/// </summary>
		private bool toggleState = true;
		
		public HUDSetting()
		{
			
		}
		
		public HUDSetting(string n)
		{
			this.name = n;
		}
		
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			
			// With no nested "settings" object, the settings values are read from the flat data.
			// This runs after base.SetData, so EditorAutoSetup sees whatever type the base load
			// set, and the rebuilt settings object then reads the same data.
			if(!data.Contains<DataObject>("settings")==true)
			{
				this.EditorAutoSetup("settings");
				this.settings.SetData(data);
			}
			
			// Without a "useKey" entry, the toggle key keeps its default values.
			if(data.Contains<bool>("useKey")==true)
			{
				this.toggleKey.SetData(data);
			}
		}
		
		/// <summary>
		/// fieldName is ignored; only the type decides. Settings are replaced only when their class
		/// doesn't match the type, and a type with no branch leaves them unchanged.
		/// </summary>
		public override void EditorAutoSetup(string fieldName)
		{
			if(this.settings.IsType(this.type)==false)
			{
				// The old settings' data is passed to the new settings class, so values the two
				// share can carry over when the type changes.
				DataObject so = this.settings.GetData();
				
				if(this.type==HUDType.Information)
				{
					this.settings = new InformationHUDSetting(so);
				}
				else if(HUDType.Interaction==this.type)
				{
					this.settings = new InteractionHUDSetting(so);
				}
				else if(HUDType.Combatant==this.type)
				{
					this.settings = new CombatantHUDSetting(so);
				}
				else if(HUDType.Control==this.type)
				{
					this.settings = new ControlHUDSetting(so);
				}
				else if(HUDType.Navigation==this.type)
				{
					this.settings = new NavigationHUDSetting(so);
				}
				else if(HUDType.Tooltip==this.type)
				{
					this.settings = new TooltipHUDSetting(so);
				}
				else if(HUDType.Console==this.type)
				{
					this.settings = new ConsoleHUDSetting(so);
				}
				else if(HUDType.TurnOrder==this.type)
				{
					this.settings = new TurnOrderHUDSetting(so);
				}
				else if(HUDType.Quest==this.type)
				{
					this.settings = new QuestHUDSetting(so);
				}
				else if(HUDType.LatestTurn==this.type)
				{
					this.settings = new LatestTurnHUDSetting(so);
				}
				else if(HUDType.Timebar==this.type)
				{
					this.settings = new TimebarHUDSetting(so);
				}
				else if(HUDType.Object==this.type)
				{
					this.settings = new ObjectHUDSetting(so);
				}
			}
		}
		
		/// <summary>
		/// Only stored here; nothing in this class reads it.
		/// </summary>
		public bool Blocked
		{
			get
			{
				return this.blocked;
			}
			set
			{
				this.blocked = value;
			}
		}
		public bool Toggle
		{
			get
			{
				return this.toggleState;
			}
			set
			{
				this.toggleState = value;
			}
		}
		
		/// <summary>
		/// Resets the state to the toggle key's configured start state, so call this before polling
		/// with CheckToggleKey.
		/// </summary>
		public void SetInitialToggleState()
		{
			this.toggleState = this.toggleKey.toggleStartState;
		}
		
		public void CheckToggleKey()
		{
			// Passed by reference so the toggle key can update the stored state in place.
			this.toggleKey.GetToggleState(ref this.toggleState);
		}
	}
}
