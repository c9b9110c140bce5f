/*
 * Holds the options of a battle HUD that displays one combatant, with filters for the combatant's
 * relation to the player group and for status requirements. It creates a CombatantHUDContent for
 * drawing and a LatestTurnHUDInstance, and both receive this object, so these fields are shared by
 * all three. IsVisible requires a running battle. CheckCombatant joins the relation filter from
 * CheckFaction with the status requirement check to decide whether a given combatant matches.
 * GetTitle fills name placeholders first and faction text codes after them.
 */
using System;

namespace MivoDor.UI
{
	/// <summary>
	/// HUD Setting of HUD Type: 'Latest Turn'
	/// </summary>
	public class LatestTurnHUDSetting : BaseHUDSetting
	{
		[ORKEditorHelp("Display Empty Elements", "Empty HUD elements will be displayed.\nIf disabled, empty HUD elements will be hidden.", "")]
		[ORKEditorInfo("Combatant Settings", "Define the settings for this 'Combatant' HUD.", "")]
		public bool emptyElements = false;
		[ORKEditorHelp("Hide Empty HUD", "Hide this HUD if it doesn't have anything to display.", "")]
		public bool hideEmptyHUD = false;

		[ORKEditorHelp("Ignore Flash", "This HUD wont be flashed by status value changes.\nIf disabled, the HUD will flash according to the status value refresh/damage notifications.", "")]
		public bool noFlash = false;
		[ORKEditorHelp("Enable Drop", "This HUD will receive drag and drop actions.\nDropping a drag (e.g. an ability or item) will use the action on the combatant the HUD belongs to.\n'Shortcut' HUD elements don't require this option to be enabled to change shortcuts using drag+drop.", "")]
		public bool enableDrop = false;

		[ORKEditorHelp("Min. Update Timeout (s)", "The time in seconds that'll at least be between 2 HUD udpates.\nUse this setting to improve performance when a HUD is often udpated, e.g. use 0.1 when displaying running reuse times in 'Shortcut' elements with the '%r1' text code.", "")]
		[ORKEditorLimit(0, false)]
		public float minUpdateTimeout = 0f;

		[ORKEditorLayout("useLayout", true, endCheckGroup = true, autoInit = true)]
		public GUILayoutSelection layout;
		[ORKEditorHelp("Use GUI Layout", "Uses a defined GUI layout to place the GUI box, ignores the position and anchor of the used GUI box.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useLayout = false;

		/// <summary>
		/// Each of these flags is read by CheckFaction for one relation to the active player group.
		/// All three default to false, so no combatant passes CheckFaction until at least one of
		/// them is set.
		/// </summary>
		[ORKEditorHelp("Player", "Members of the active player group will be displayed.", "")]
		[ORKEditorInfo(separator = true, labelText = "Displayed Groups")]
		public bool player = false;
		[ORKEditorHelp("Ally", "Members of ally groups will be displayed.", "")]
		public bool ally = false;
		[ORKEditorHelp("Enemy", "Members of enemy groups will be displayed.", "")]
		public bool enemy = false;
		[ORKEditorHelp("Keep Last Match", "Keep the last combatant that matched the displayed groups.\nIf disabled, the HUD will be removed when a combatant of a non-displayed group gets the turn.", "")]
		public bool keepLastMatch = true;

		[ORKEditorHelp("Show Portrait", "Show a portrait of the combatant.", "")]
		[ORKEditorInfo(separator = true, labelText = "Portrait Settings")]
		public bool showPortrait = false;
		/// <summary>
		/// Shown only while showPortrait is on; it holds the ID of a portrait type picked from the
		/// editor's portrait type list.
		/// </summary>
		[ORKEditorHelp("Portrait Type", "Select the portrait type that will be dispalyed.\nThe combatant needs to have a portrait with this type.", "")]
		[ORKEditorInfo(ORKDataType.PortraitType)]
		[ORKEditorLayout("showPortrait", true)]
		public int portraitTypeID = 0;
		[ORKEditorHelp("Own Position", "Overrides the default, GUI box and combatant portrait position settings.", "")]
		[ORKEditorInfo(separator = true, labelText = "Portrait Position")]
		public bool ownPortraitPosition = false;
		/// <summary>
		/// Shown only while ownPortraitPosition is on; this attribute also closes two editor
		/// groups.
		/// </summary>
		[ORKEditorLayout("ownPortraitPosition", true, endCheckGroup = true, autoInit = true, endGroups = 2)]
		public PortraitPosition portraitPosition;

		[ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorInfo(endFoldout = true, expandWidth = true, label = new string[] { "%n = name, %sn = short name, %d == description, %i = icon", "%ft0% = faction text 0, %ft1% = faction text 1, ..." })]
		[ORKEditorHelp("Title", "The title of the HUD.", "")]
		public string[] title;
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitle = false;

		/// <summary>
		/// needed tells StatusRequirement.Check whether all entries of statusRequirement must hold
		/// or only one of them. CheckCombatant passes the two together.
		/// </summary>
		[ORKEditorHelp("Needed", "Either all or only one status requirement must be met.", "")]
		[ORKEditorInfo(
			"Display Conditions", "Set when this HUD will be displayed.", "",
			"Status Requirements", "Check for status requirements and other combatant related conditions.", "",
			isEnumToolbar = true,
			toolbarWidth = 75)]
		public Needed needed = Needed.All;
		/// <summary>
		/// With an empty array the requirement check is still called by CheckCombatant, and the
		/// combatant is then judged only by StatusRequirement.Check's handling of no entries.
		/// </summary>
		[ORKEditorArray(false,
			"Add Status Requirement",
			"Add a status requirement.\nThe HUD will only be displayed for combatants that meet the requirements.", "",
			"Remove",
			"Remove the status requirement", "",
			isCopy = true,
			isMove = true,
			foldout = true,
			foldoutText = new string[] { "Status Requirement", "Define the status requirement that must be valid.", "" })]
		[ORKEditorInfo(endFoldout = true)]
		public StatusRequirement[] statusRequirement = new StatusRequirement[0];
		[ORKEditorInfo(
			"Variable Conditions", "Check for defined variable conditions.", "",
			endFoldout = true,
			endFolds = 2)]
		public VariableCondition variableCondition = new VariableCondition();

		public HUDImageSettings image = new HUDImageSettings();

		[ORKEditorArray(false,
			"Add Status Element",
			"Adds a status element to this HUD.", "",
			"Remove",
			"Removes this status element.", "",
			foldout = true,
			isMove = true,
			isCopy = true,
			foldoutText = new string[]
			{
				"Status Element",
				"Set the position, size, content and background image of this element.\nThe coordinates X=0, Y=0 are located at the upper left corner of the GUI box this HUD uses.",
				""})]
		public HUDStatus[] element = new HUDStatus[0];


		public LatestTurnHUDSetting()
		{

		}

		#region Data / Types

		/// <summary>
		/// This class has no SetData of its own, so the call runs the inherited version.
		/// </summary>
		public LatestTurnHUDSetting(DataObject data)
		{
			this.SetData(data);
		}

		public override bool IsType(HUDType type)
		{
			return HUDType.LatestTurn == type;
		}

		#endregion
		#region Layout / Content / Instance

		public override GUIBaseLayout GetLayout()
		{
			if (this.useLayout)
			{
				return this.layout.GetScreen();
			}

			return null;
		}

		public override GUIBoxContent CreateContent(HUDSetting hud)
		{
			return new CombatantHUDContent(hud, this);
		}

		public override HUDInstance CreateInstance(HUDSetting settings)
		{
			return new LatestTurnHUDInstance(settings, this);
		}

		/// <summary>
		/// After the shared placeholders, faction codes such as %ft0% are handled. Content that is
		/// a Combatant uses its own faction's texts. Any other content, and the no-content case,
		/// goes through FactionSetting.ReplaceFactionTextsEmpty instead.
		/// </summary>
		public override string GetTitle(IContentSimple content)
		{
			if (this.useTitle)
			{
				if (content != null)
				{
					string title = this.title[ORK.Game.Language]
						.Replace("%n", content.GetName())
						.Replace("%sn", content.GetShortName())
						.Replace("%d", content.GetDescription())
						.Replace("%i", content.GetIconTextCode());
					if(content is Combatant)
						return ((Combatant)content).Faction.ReplaceFactionTexts(title);
					else
						return FactionSetting.ReplaceFactionTextsEmpty(title);
				}
				return FactionSetting.ReplaceFactionTextsEmpty(this.title[ORK.Game.Language]
						.Replace("%n", "")
						.Replace("%sn", "")
						.Replace("%d", "")
						.Replace("%i", ""));
			}

			return "";
		}

		/// <summary>
		/// Visibility needs a running game, a running battle and passing variable conditions,
		/// checked in that order. The instance argument is not read.
		/// </summary>
		public override bool IsVisible(HUDInstance instance)
		{
			return ORK.Game.Running
				&& ORK.Battle.IsBattleRunning()
				&& this.variableCondition.CheckVariables();
		}

		public override bool HideEmptyHUD()
		{
			return this.hideEmptyHUD;
		}

		#endregion
		#region Checks

		/// <summary>
		/// Evaluates left to right and stops at the first failure. A null combatant returns false
		/// before Group is touched, and status requirements are checked only after the faction
		/// passes.
		/// </summary>
		public bool CheckCombatant(Combatant combatant)
		{
			return combatant != null
				&& CheckFaction(combatant.Group.FactionID)
				&& StatusRequirement.Check(combatant, this.statusRequirement, this.needed);
		}

		/// <summary>
		/// The relation is decided in a fixed order against the active player group's faction. The
		/// same faction returns player; otherwise an enemy relation returns enemy, and every
		/// remaining faction counts as ally. For example, if the player group is in faction 0, a
		/// combatant in faction 0 gets the player flag without the enemy check running.
		/// </summary>
		public bool CheckFaction(int factionID)
		{
			if (factionID == ORK.Game.ActiveGroup.FactionID)
			{
				return this.player;
			}
			else if (ORK.Game.Faction.IsEnemy(factionID, ORK.Game.ActiveGroup.FactionID))
			{
				return this.enemy;
			}
			else
			{
				return ally;
			}
		}
		#endregion
	}
}
