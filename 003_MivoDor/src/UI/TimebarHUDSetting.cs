using UnityEngine;

using MivoDor;

namespace MivoDor.UI
{
	/// <summary>
	/// Timebar HUD.
	/// </summary>
	[System.Serializable]
	public class TimebarHUDSetting : BaseHUDSetting
	{
		/// <summary>
		/// The layout.
		/// </summary>
		[ORKEditorLayout("useLayout", true, autoInit = true, endCheckGroup = true)]
		public GUILayoutSelection layout;
		/// <summary>
		/// The title.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the HUD.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorArray(ORKDataType.Localization)]
		[ORKEditorLayout("useTitle", true, autoInit = true, endCheckGroup = true, autoLangSize = true)]
		public string[] title;
		/// <summary>
		/// If this HUD ignores flash notifications.
		/// If true, this HUD will not be flashed by status value changes.
		/// </summary>
		[ORKEditorHelp("Ignore Flash", "This HUD wont be flashed by status value changes.\n" +
						"If disabled, the HUD will flash according to the status value " +
						"refresh/damage notifications.", "")]
		[ORKEditorInfo("Timebar Settings", "Define the settings for this 'Timebar' HUD.", "")]
		public bool noFlash = false;
		/// <summary>
		/// If this will use the settings from a GUI Layout.
		/// </summary>
		[ORKEditorHelp("Use GUI Layout", "Uses a defined GUI layout to place the GUI box, " +
		                "ignores the position and anchor of the used GUI box.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useLayout = false;
		/// <summary>
		/// If this box displays a title.
		/// If true, a title is expected in the title container of the GUI box.
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitle = false;

		/// <summary>
		/// The bar image.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Timebar Settings")]
		public DisplayImage barImage = new DisplayImage();
		/// <summary>
		/// The empty timebar position.
		/// The position within the image representing an empty timebar.
		/// This will be used to place the combatant HUDs along the bar.
		/// </summary>
		[ORKEditorHelp("Empty Timebar Position", "The position within the image representing " +
						"an empty timebar.\n" +
						"This will be used to place the combatant HUDs along the bar.", "")]
		[ORKEditorInfo(separator = true)]
		public Vector2 emptyTimebarPosition = Vector2.zero;
		/// <summary>
		/// The max timebar position.
		/// The position within the image representing a full timebar (i.e. reached maximum timebar).
		/// This will be used to place the combatant HUDs along the bar.
		/// </summary>
		[ORKEditorHelp("Max Timebar Position", "The position within the image representing " +
		                "a full timebar (i.e. reached maximum timebar).\n" +
						"This will be used to place the combatant HUDs along the bar.", "")]
		public Vector2 maxTimebarPosition = Vector2.zero;
		/// <summary>
		/// The use menu border.
		/// </summary>
		[ORKEditorHelp("Use Menu Border", "Use an additional position for the menu border on the timbar.", "")]
		public bool useMenuBorder = false;
		/// <summary>
		/// The menu border position.
		/// The position within the image representing the menu border on the timebar.
		/// This will be used to place the combatant HUDs along the bar.
		/// </summary>
		[ORKEditorHelp("Menu Border Position", "The position within the image representing " +
						"the menu border on the timebar.\n" +
						"This will be used to place the combatant HUDs along the bar.", "")]
		[ORKEditorLayout("useMenuBorder", true, endCheckGroup = true)]
		public Vector2 menuBorderPosition = Vector2.zero;
		/// <summary>
		/// The use action border.
		/// </summary>
		[ORKEditorHelp("Use Action Border", "Use an additional position for the action border on the timbar.", "")]
		public bool useActionBorder = false;
		/// <summary>
		/// The action border position.
		/// The position within the image representing the action border on the timebar.
		/// This will be used to place the combatant HUDs along the bar.
		/// </summary>
		[ORKEditorHelp("Action Border Position", "The position within the image representing " +
						"the action border on the timebar.\n" +
						"This will be used to place the combatant HUDs along the bar.", "")]
		[ORKEditorLayout("useActionBorder", true, endCheckGroup = true)]
		public Vector2 actionBorderPosition = Vector2.zero;
		/// <summary>
		/// The use cast time.
		/// </summary>
		[ORKEditorHelp("Show Cast Time", "Show cast times with an additional bar, " + 
		                "placing combatants casting at that bar.", "")]
		[ORKEditorInfo(separator = true, labelText = "Cast Time Settings")]
		public bool showCastTime = false;
		/// <summary>
		/// The empty cast position.
		/// The position within the image representing an empty cast time bar (i.e. started casting).
		/// This will be used to position the combatant HUDs along the bar.
		/// </summary>
		[ORKEditorHelp("Empty Cast Position", "The position within the image representing " +
		                "an empty cast time bar (i.e. started casting).\n" +
		                "This will be used to position the combatant HUDs along the bar.", "")]
		[ORKEditorLayout("showCastTime", true)]
		public Vector2 emptyCastPosition = Vector2.zero;
		/// <summary>
		/// The full cast position.
		/// The position within the image representing a full cast time bar (i.e. finished casting).
		/// This will be used to position the combatant HUDs along the bar.
		/// </summary>
		[ORKEditorHelp("Full Cast Position", "The position within the image representing " +
		                "a full cast time bar (i.e. finished casting).\n" + 
		                "This will be used to position the combatant HUDs along the bar.", "")]
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public Vector2 fullCastPosition = Vector2.zero;

		/// <summary>
		/// The variable conditions.
		/// Variable conditions defining when this HUD is visible.
		/// This allows to dynamically setting GUI elements or disallowing to show an HUD at all at 
		/// this state of the game.
		/// </summary>
		[ORKEditorInfo("Display Conditions", "Set when this HUD will be displayed.", "", 
		                endFoldout = true, labelText = "Variable Conditions")]
		public VariableCondition variableCondition = new VariableCondition();
		/// <summary>
		/// The image settings.
		/// </summary>
		public HUDImageSettings image = new HUDImageSettings();
		/// <summary>
		/// The player combatant settings.
		/// </summary>
		[ORKEditorInfo("Player Combatants", "Define if player combatants are displayed and which HUD will be used.", "",
						endFoldout = true)]
		public TimebarCombatantSettings playerCombatants = new TimebarCombatantSettings();
		/// <summary>
		/// The ally combatant settings.
		/// </summary>
		[ORKEditorInfo("Ally Combatants", "Define if ally combatants are displayed and which HUD will be used.", "",
						endFoldout = true)]
		public TimebarCombatantSettings allyCombatants = new TimebarCombatantSettings();
		/// <summary>
		/// The enemy combatant settings.
		/// </summary>
		[ORKEditorInfo("Enemy Combatants", "Define if enemy combatants are displayed and which HUD will be used.", "",
						endFoldout = true)]
		public TimebarCombatantSettings enemyCombatants = new TimebarCombatantSettings();


		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.TimebarHUDSetting"/> class.
		/// </summary>
		public TimebarHUDSetting()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.TimebarHUDSetting"/> class.
		/// </summary>
		/// <param name="data">Data.</param>
		public TimebarHUDSetting(DataObject data)
		{
			// Loads the serialized settings into this instance right after construction.
			this.SetData(data);
		}


		/// <summary>
		/// Determines whether this instance is of the type.
		/// </summary>
		/// <param name="type">Type.</param>
		public override bool IsType(HUDType type)
		{
			// This setting only reports itself as a timebar HUD.
			return (HUDType.Timebar == type);
		}

		/// <summary>
		/// Gets the layout.
		/// </summary>
		public override GUIBaseLayout GetLayout()
		{
			// Returning null means no layout is used and the GUI box's own position and anchor
			// apply.
			if(this.useLayout == true)
			{
				// The layout field is only auto-initialized while useLayout is on, so it is only
				// read under this check.
				return this.layout.GetScreen();
			}
			return null;
		}

		/// <summary>
		/// Creates the content.
		/// </summary>
		/// <param name="hud">HUD.</param>
		public override GUIBoxContent CreateContent(HUDSetting hud)
		{
			// Each call creates a new content object bound to the given HUD and these settings.
			return new TimebarHUDContent(hud, this);
		}

		/// <summary>
		/// Creates the instance.
		/// </summary>
		/// <returns>The instance.</returns>
		/// <param name="settings">Settings.</param>
		public override HUDInstance CreateInstance(HUDSetting settings)
		{
			// Each call creates a new runtime instance for the given HUD.
			return new TimebarHUDInstance(settings, this);
		}

		/// <summary>
		/// Gets the title.
		/// </summary>
		/// <returns>The title.</returns>
		/// <param name="content">Content.</param>
		public override string GetTitle(IContentSimple content)
		{
			// The title array is only auto-initialized while useTitle is on; with it off an empty
			// string is returned instead of indexing it.
			if(this.useTitle == true)
			{
				// The array is indexed by the current language, so it must hold an entry for each
				// language.
				return this.title[ORK.Game.Language];
			}
			return "";
		}

		/// <summary>
		/// Determines whether this instance is visible.
		/// </summary>
		/// <returns><c>true</c> if this instance is visible; otherwise, <c>false</c>.</returns>
		/// <param name="instance">Instance.</param>
		public override bool IsVisible(HUDInstance instance)
		{
			// The bar is only shown in a running active time battle, and only when the variable
			// conditions also pass; the conditions are checked last.
			return (ORK.Game.Running == true &&
					ORK.Battle.IsActiveTime() == true &&
			        ORK.Battle.IsBattleRunning() == true &&
			        this.variableCondition.CheckVariables() == true);
		}

		/// <summary>
		/// Gets the HUD for the combatant.
		/// Returns null if no HUD is set for the combatant.
		/// </summary>
		/// <returns>The HUD for.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="offset">Offset.</param>
		public virtual HUDSetting GetHUDFor(Combatant combatant, ref Vector2 offset)
		{
			// Player control is tested before the enemy check, so a player controlled combatant
			// always uses the player settings.
			if(combatant.IsPlayerControlled() == true)
			{
				if(this.playerCombatants.enabled == true)
				{
					// The looked up HUD is only used if it is a combatant type HUD with settings;
					// any other HUD falls through to return null.
					HUDSetting hud = ORK.HUDs.Get(this.playerCombatants.hudID);
					if(HUDType.Combatant == hud.type && hud.settings != null)
					{
						// The offset is only written when a HUD is returned, so the caller's value
						// stays unchanged on null.
						offset = this.playerCombatants.offset;
						return hud;
					}
				}
			}
			else if(combatant.IsEnemy(ORK.Game.ActiveGroup.Leader) == true)
			{
				if(this.enemyCombatants.enabled == true)
				{
					HUDSetting hud = ORK.HUDs.Get(this.enemyCombatants.hudID);
					if(HUDType.Combatant == hud.type && hud.settings != null)
					{
						offset = this.enemyCombatants.offset;
						return hud;
					}
				}
			}
			else
			{
				if(this.allyCombatants.enabled == true)
				{
					HUDSetting hud = ORK.HUDs.Get(this.allyCombatants.hudID);
					if(HUDType.Combatant == hud.type && hud.settings != null)
					{
						offset = this.allyCombatants.offset;
						return hud;
					}
				}
			}
			// Null means this combatant is not displayed on the timebar.
			return null;
		}
	}
}
