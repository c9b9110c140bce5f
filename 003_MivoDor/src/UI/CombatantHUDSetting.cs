/*
 * Holds the editor options for a HUD that shows combatant information and turns them into runtime
 * objects. SetData runs the base loading first, then maps older keys (titleName, showBackground,
 * combatantElement, comOff) onto the current fields. The scope decides the runtime shape:
 * CreateInstance builds a multi-combatant instance for Group scope and a single-combatant instance
 * otherwise, and GetLayout returns a screen layout only for Group scope. The public checks
 * (IsVisible, CheckCombatant, CheckTargetState, CheckFaction, CheckPlayerRangeStatus) compare
 * these options against global game state read through ORK.Game.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MivoDor.UI
{
	/// <summary>
	/// "Combatant" HUD setting.
	/// </summary>
	public class CombatantHUDSetting : BaseHUDSetting
	{
		[ORKEditorHelp("Display Empty Elements", "Empty HUD elements will be displayed.\n" +
							"If disabled, empty HUD elements will be hidden.", "")]
		[ORKEditorInfo("Combatant Settings",
					"Define the settings for this 'Combatant' HUD.", "")]
		public bool emptyElements = false;
		[ORKEditorHelp("Hide Empty HUD", "Hide this HUD if it doesn't have anything to display.", "")]
		public bool hideEmptyHUD = false;
		[ORKEditorHelp("Ignore Flash", "This HUD wont be flashed by status value changes.\n" +
							"If disabled, the HUD will flash according to the status value " +
							"refresh/damage notifications.", "")]
		public bool noFlash = false;
		
		[ORKEditorHelp("Enable Drop", "This HUD will receive drag and drop actions.\n" +
					"Dropping a drag (e.g. an ability or item) will use the action on the " +
					"combatant the HUD belongs to.\n" +
					"'Shortcut' HUD elements don't require this option to be enabled to change " +
					"shortcuts using drag+drop.", "")]
		public bool enableDrop = false;
		/// <summary>
		/// The editor keeps this at 0 or above; 0 puts no minimum gap between updates.
		/// </summary>
		[ORKEditorHelp("Min. Update Timeout (s)", "The time in seconds that'll at least be" +
						" between 2 HUD udpates.\n" +
						"Use this setting to improve performance when a HUD is often udpated," +
						" e.g. use 0.1 when displaying running reuse times in 'Shortcut' " +
						"elements with the '%r1' text code.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float minUpdateTimeout = 0.0f;
		
		/// <summary>
		/// Besides choosing what is displayed, this picks the instance class in CreateInstance,
		/// allows a layout from GetLayout only for Group, and is the only scope for which
		/// CheckPlayerRangeStatus applies the range limit.
		/// </summary>
		[ORKEditorHelp("Combatant Type", "Select which combatant(s) will be displayed:\n" +
					"- Group: A combatant group will be displayed.\n" +
					"- Individual: Displays information of a combatant at the location of the" +
					" combatant on screen.", "")]
		[ORKEditorInfo(isEnumToolbar=true, separator=true)]
		public CombatantScope comScope = CombatantScope.Group;
		
		[ORKEditorHelp("Invert Order", "Invert the order when displaying the combatants.\n" +
					"The last combatant will be displayed first, the first will be displayed" +
					" last.\n" +
					"If disabled, the combatants will be displayed in normal order.", "")]
		[ORKEditorLayout("comScope", CombatantScope.Group)]
		public bool invertGroup = false;
		[ORKEditorHelp("Only Leaders", "Only the leaders of the groups will be displayed.", "")]
		public bool onlyLeader = false;
		/// <summary>
		/// The editor limit keeps the offset at 0 or more, so it can only skip combatants from the
		/// start of the list.
		/// </summary>
		[ORKEditorHelp("Start Index Offset", "Define which combatant will be the first in the" +
					" list.\n" +
					"You can use this settings to skip a defined quantity of combatants at the" +
					" start of the list.", "")]
		[ORKEditorLimit(0, false)]
		public int groupStartOffset = 0;
		[ORKEditorHelp("Limit List Length", "Limit the quantity of displayed combatants in the" +
					" combatant list.\n" +
					"If disabled, all combatants will be displayed.", "")]
		public bool groupLimitDisplay = false;
		
		/// <summary>
		/// Shown only while groupLimitDisplay is on, and held at 1 or more so a limited list still
		/// shows at least one combatant.
		/// </summary>
		[ORKEditorHelp("Maximum Length", "The maximum displayed combatants in the combatant" +
					" list.", "")]
		[ORKEditorLayout("groupLimitDisplay", true, endCheckGroup=true)]
		[ORKEditorLimit(1, false)]
		public int groupMaximumLength = 3;
		
		
		
		/// <summary>
		/// GetLayout reads layout.layout from here for Group scope; SetData can also write an older
		/// offset, anchor and relative type into it.
		/// </summary>
		[ORKEditorInfo(separator=true)]
		public HUDLayoutSettings layout = new HUDLayoutSettings();
		/// <summary>
		/// The else check group places the cursor-over options under the non-Group branch of the
		/// scope check above.
		/// </summary>
		[ORKEditorHelp("Cursor Over", "The HUD is only displayed when the cursor is over the" +
					" combatant.", "")]
		[ORKEditorLayout(elseCheckGroup=true)]
		public bool curOver = false;
		[ORKEditorHelp("Reverse Cursor Over", "Reverses the cursor over behaviour, i.e. the HUD" +
					" is only displayed when the cursor is not over the combatant.", "")]
		[ORKEditorLayout("curOver", true)]
		public bool cursorOverReverse = false;
		[ORKEditorHelp("UI Blocks Cursor", "If a GUI box is between cursor and combatant, it'll" +
					" be treated as not cursor over.", "")]
		public bool cursorOverUIBlocks = false;
		[ORKEditorHelp("Cursor Over HUD", "The cursor being within the HUD's GUI box also" +
					" counts as being over the combatant.", "")]
		[ORKEditorLayout("cursorOverReverse", false, endCheckGroup=true)]
		public bool cursorOverHUD = false;
		[ORKEditorHelp("Cursor Over Cell", "The combatant's cell (during grid battles) will" +
					" also be counted as the cursor being over the combatant.", "")]
		[ORKEditorLayout(endCheckGroup=true)]
		public bool cursorOverCell = false;
		[ORKEditorHelp("Path to Child", "The HUD is positioned at a child object of the" +
					" combatant.\nLeave empty if no child object should be used.", "")]
		[ORKEditorInfo(expandWidth=true)]
		public string childName = "";
		[ORKEditorHelp("Offset", "Offset added to the HUD position.", "")]
		public Vector2 comPosOff = Vector2.zero;
		
		
		/// <summary>
		/// The range options are read only by CheckPlayerRangeStatus, and only for Individual
		/// scope.
		/// </summary>
		[ORKEditorHelp("Use Range Limit", "Only display the HUD if the combatant is within a" +
					" defined range of the player.", "")]
		[ORKEditorInfo(separator=true)]
		public bool useIndividualRangeLimit = false;
		[ORKEditorLayout("useIndividualRangeLimit", true)]
		[ORKEditorHelp("Invert Range Check", "Check for the combatant being out of range" +
					" instead of within range.", "")]
		public bool invertRange = false;
		[ORKEditorHelp("Distance To Camera", "Check the combatant's distance to the camera" +
					" instead of the player.", "")]
		public bool rangeToCamera = false;
		/// <summary>
		/// The range measured either from the player group leader or from the camera, depending on
		/// rangeToCamera.
		/// </summary>
		[ORKEditorLayout(endCheckGroup=true, endGroups=2, autoInit=true)]
		public Range individualRangeLimit;
		
		
		/// <summary>
		/// CheckFaction returns exactly one of player, enemy or ally for any faction ID, so these
		/// three flags together decide which groups are shown.
		/// </summary>
		[ORKEditorHelp("Player", "Members of the active player group will be displayed.", "")]
		[ORKEditorInfo(separator=true, labelText="Displayed Groups")]
		public bool player = false;
		[ORKEditorHelp("Only Battle Group", "Only display the player's battle group members.\n" +
				"If disabled, displays all members of the player's group.", "")]
		[ORKEditorInfo(indent=true)]
		public bool playerBattleGroup = true;
		[ORKEditorHelp("Ally", "Members of ally groups will be displayed.", "")]
		public bool ally = false;
		[ORKEditorHelp("Enemy", "Members of enemy groups will be displayed.", "")]
		public bool enemy = false;
		
		[ORKEditorHelp("Show Portrait", "Show a portrait of the combatant.", "")]
		[ORKEditorInfo(separator=true, labelText="Portrait Settings")]
		public bool showPortrait = false;
		[ORKEditorHelp("Portrait Type", "Select the portrait type that will be dispalyed.\n" +
					"The combatant needs to have a portrait with this type.",
					"")]
		[ORKEditorInfo(ORKDataType.PortraitType)]
		[ORKEditorLayout("showPortrait", true)]
		public int portraitTypeID = 0;
		[ORKEditorHelp("Own Position", "Overrides the default, GUI box and combatant portrait" +
					" position settings.", "")]
		[ORKEditorInfo(separator=true, labelText="Portrait Position")]
		public bool ownPortraitPosition = false;
		[ORKEditorLayout("ownPortraitPosition", true, endCheckGroup=true, autoInit=true, endGroups=2)]
		public PortraitPosition portraitPosition;
		
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator=true, labelText="Title Settings")]
		public bool useTitle = false;
		/// <summary>
		/// One text per language, indexed by ORK.Game.Language in GetTitle, so the array needs an
		/// entry for the current language; GetTitle replaces the codes %n, %sn, %d and %i and then
		/// the faction text codes.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the HUD.", "")]
		[ORKEditorInfo(endFoldout=true, expandWidth=true, label=new string[] {
			"%n = name, %short name, %d == description, %i = icon",
			"%ft0% = faction text 0, %ft1% = faction text 1, ..."})]
		[ORKEditorLayout("useTitle", true, endCheckGroup=true, autoInit=true, autoLangSize=true)]
		[ORKEditorArray(ORKDataType.String)]
		public string[] title;
		
		/// <summary>
		/// Checked in IsVisible, together with ORK.Game.Running and the variable conditions.
		/// </summary>
		[ORKEditorInfo(new string[] {"Display Conditions", "Set when this HUD will be displayed.", "",
					"Required Game State", "Check for defined game states, e.g. being in battle," +
					" player controls being enabled, etc.", ""},
					endFoldout=true)]
		public GameState gameState = new GameState(Consider.No);
		
		
		/// <summary>
		/// When this is off, CheckCombatant skips CheckTargetState entirely; when it is on and all
		/// three target kinds below are off, every combatant fails the check.
		/// </summary>
		[ORKEditorHelp("Is Targeted", "The combatant must be a selected target of the player.", "")]
		[ORKEditorInfo("Combatant Requirements", "Check for status requirements and other" +
					" combatant related conditions.", "")]
		public bool isTargeted = false;
		[ORKEditorHelp("Is Selected Target", "The combatant is currently highlighted/selected" +
					" by the regular target selection (e.g. via battle menu).", "")]
		[ORKEditorInfo(indent=true)]
		[ORKEditorLayout("isTargeted", true)]
		public bool isSelectedTarget = true;
		[ORKEditorHelp("Is Group Target", "The combatant is currently selected as a group" +
					" target of the player group.", "")]
		[ORKEditorInfo(indent=true)]
		public bool isGroupTarget = false;
		[ORKEditorHelp("Is Individual Target", "The combatant is currently selected as an" +
					" idividual target of the player combatant (i.e. player group " +
					"leader).", "")]
		[ORKEditorInfo(indent=true)]
		[ORKEditorLayout(endCheckGroup=true)]
		public bool isIndividualTarget = false;
		/// <summary>
		/// Passed to StatusRequirement.Check along with statusRequirement to decide whether all or
		/// just one requirement must hold.
		/// </summary>
		[ORKEditorHelp("Needed", "Either all or only one status requirement must be met.", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75.0f, separator=true,
					labelText="Status Requirements")]
		public Needed needed = Needed.All;
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorArray(false,
			"Add Status Requirement", "Add a status requirement.\n" +
			"The HUD will only be displayed for combatants that meet the requirements.", "",
			"Remove", "Remove the status requirement", "",
			foldout=true, foldoutText=new string[] {"Status Requirement",
			"Define the status requirement that must be valid.", ""}, isCopy=true, isMove=true)]
		public StatusRequirement[] statusRequirement = new StatusRequirement[0];
		
		[ORKEditorInfo("Variable Conditions", "Check for defined variable conditions.", "",
				endFoldout=true, endFolds=2)]
		public VariableCondition variableCondition = new VariableCondition();
		
		
		
		
		
		/// <summary>
		/// Besides its own saved data, SetData fills this from the top-level data when an older
		/// showBackground key is present.
		/// </summary>
		public HUDImageSettings image = new HUDImageSettings();
		
		
		[ORKEditorArray(false,
			"Add Status Element", "Adds a status element to this HUD.",
			"", "Remove", "Removes this status element.", "", isMove=true, isCopy=true,
			foldout=true, foldoutText=new string[] {"Status Element",
			"Set the position, size, content and background image of this element.\n" +
			"The coordinates X=0, Y=0 are located at the upper left corner of the GUI box" +
			" this HUD uses.", ""})]
		public HUDStatus[] element = new HUDStatus[0];





		public CombatantHUDSetting()
		{}
		/// <summary>
		/// Builds the setting straight from saved data through SetData.
		/// </summary>
		public CombatantHUDSetting(DataObject data)
		{
			this.SetData(data);
		}
		public override void SetData (DataObject data)
		{
			// The base loading runs first; the upgrade steps below then read fields such as
			// useTitle and overwrite title, image, element and layout values.
			base.SetData(data);
			
			if(this.useTitle)
			{
				// An older titleName flag turns the title into the name code: with 2 languages the
				// title becomes {"%n", "%n"}, replacing any loaded title text.
				bool titleName = false;
				data.Get("titleName", ref titleName);
				if(titleName)
				{
					this.title = new string[ORK.Languages.Count];
					for(int n = 0; n < this.title.Length; n++)
					{
						this.title[n] = "%n";
					}
				}
			}
			
			// The presence of the older showBackground key is the signal that background data sits
			// at the top level and must be moved into image.
			if(data.Contains<bool>("showBackground"))
			{
				this.image.SetData(data);
			}
			
			// Older data stored elements under "combatantElement"; each entry becomes a new
			// HUDStatus loaded from its own DataObject, replacing the current element array, while
			// a null array leaves element unchanged.
			if(data.ContainsArray<DataObject>("combatantElement"))
			{
				DataObject[] members = data.GetFileArray("combatantElement");
				if(members != null)
				{
					this.element = new HUDStatus[members.Length];
					for(int n = 0; n < this.element.Length; n++)
					{
						this.element[n] = new HUDStatus();
						this.element[n].SetData(members[n]);
					}
				}
			}
			
			// An older comOff array is moved into layout: the anchor is always read into
			// layout.relativeTo, the type becomes RelativeOffset only when isRelativeComOff is
			// true, and the float array becomes layout.offset.
			if(data.ContainsArray<float>("comOff"))
			{
				bool isRelativeComOff = false;
				data.Get("isRelativeComOff", ref isRelativeComOff);
				data.Get<TextAnchor>("comOffRelativeTo", ref this.layout.relativeTo);
				if(isRelativeComOff == true)
				{
					this.layout.type = HUDLayoutType.RelativeOffset;
				}
				float[] comOff;
				if(data.Get("comOff", out comOff))
				{
					this.layout.offset = ArrayHelper.GetVector2(comOff);
				}
			}
		}
		
		
		
		/// <summary>
		/// Returns true, if the HUD is of a specific type.
		/// </summary>
		/// <returns><c>true</c>, if type, <c>false</c> otherwise.</returns>
		/// <param name="type">HUD type.</param>
		public override bool IsType(HUDType type)
		{
			return HUDType.Combatant == type;
		}
		/// <summary>
		/// Gets the layout.
		/// </summary>
		/// <returns>The layout.</returns>
		public override GUIBaseLayout GetLayout()
		{
			// All three conditions must hold; the null check keeps GetScreen from being called on
			// an unset layout, and Individual scope always gets null.
			if(this.comScope == CombatantScope.Group
				&& HUDLayoutType.GUILayout == this.layout.type
				&& this.layout.layout != null)
			{
				return this.layout.layout.GetScreen();
			}
			return null;
		}
		/// <summary>
		/// Creates the HUD content.
		/// </summary>
		/// <returns>The content.</returns>
		public override GUIBoxContent CreateContent(HUDSetting hud)
		{
			return new CombatantHUDContent(hud, this);
		}
		/// <summary>
		/// Creates the HUD instance.
		/// </summary>
		/// <returns>The instance.</returns>
		public override HUDInstance CreateInstance(HUDSetting settings)
		{
			// Group scope gets an instance for several combatants, every other scope gets a
			// single-combatant instance; both receive this setting.
			if(this.comScope == CombatantScope.Group)
			{
				return new CombatantMultiHUDInstance(settings, this);
			}
			return new CombatantSingleHUDInstance(settings, this);
		}
		/// <summary>
		/// Gets the title of this HUD.
		/// </summary>
		/// <returns>The title.</returns>
		/// <param name="content">Target.</param>
		public override string GetTitle(IContentSimple content)
		{
			// With titles off the result is always empty; otherwise the current language's text is
			// used, which requires title to hold an entry for that index.
			if(this.useTitle)
			{
				if(content != null)
				{
					// Codes are replaced in this order; for example "%n (%sn)" with name "Aria"
					// and short name "A" becomes "Aria (A)".
					string title = 
						this.title[ORK.Game.Language]
							.Replace("%n", content.GetName())
							.Replace("%sn", content.GetShortName())
							.Replace("%d", content.GetDescription())
							.Replace("%i", content.GetIconTextCode());
					// Only a Combatant has its own faction to fill the faction text codes; any
					// other content goes through FactionSetting.ReplaceFactionTextsEmpty.
					if(content is Combatant)
					{
						return ((Combatant)content).Faction.ReplaceFactionTexts(title);
					}
					else
					{
						return FactionSetting.ReplaceFactionTextsEmpty(title);
					}
				}
				
				// Without content, every code is replaced with an empty string, so only the
				// literal parts of the title remain.
				return FactionSetting.ReplaceFactionTextsEmpty(
					this.title[ORK.Game.Language]
						.Replace("%n", "")
						.Replace("%sn", "")
						.Replace("%d", "")
						.Replace("%i", ""));
			}
			return "";
		}
		/// <summary>
		/// Gets a value indicating whether this instance is individual combatant HUD.
		/// </summary>
		/// <value><c>true</c> if this instance is individual; otherwise, <c>false</c>.</value>
		public override bool IsIndividual
		{
			get
			{
				return CombatantScope.Individual == this.comScope;
			}
		}
		/// <summary>
		/// Determines whether this HUD should be hided, if it is empty.
		/// </summary>
		/// <returns><c>true</c> if this HUD should be hided empty; otherwise, <c>false</c>.</returns>
		public override bool HideEmptyHUD()
		{
			return this.hideEmptyHUD;
		}
		/// <summary>
		/// Returns whether the HUD is visible.
		/// </summary>
		/// <returns><c>true</c> if this instance is visible; otherwise, <c>false</c>.</returns>
		/// <param name="instance">Instance.</param>
		public override bool IsVisible(HUDInstance instance)
		{
			// The HUD as a whole is visible only while the game runs and both the game state and
			// the variable conditions pass; per-combatant checks are separate.
			return ORK.Game.Running && this.gameState.Check()
				&& this.variableCondition.CheckVariables();
		}
		/// <summary>
		/// Checks the combatant's target display state.
		/// </summary>
		/// <returns><c>true</c> if this instance is show; otherwise, <c>false</c>.</returns>
		/// <param name="combatant">Combatant.</param>
		public bool CheckCombatant(Combatant combatant)
		{
			// A null combatant always fails; the target check applies only when isTargeted is on,
			// and the status requirements are always checked.
			return combatant != null
				&& (!this.isTargeted || this.CheckTargetState(combatant))
				&& StatusRequirement.Check(combatant, this.statusRequirement, this.needed);
		}
		/// <summary>
		/// Checks the target state of the combatant.
		/// </summary>
		/// <returns><c>true</c> if this instance is show; otherwise, <c>false</c>.</returns>
		/// <param name="combatant">Combatant.</param>
		public bool CheckTargetState(Combatant combatant)
		{
			// Any one enabled target kind that matches is enough; the group and individual checks
			// read the active player group and its leader.
			return (this.isSelectedTarget && TargetHelper.IsHighlighted(combatant))
				|| (this.isGroupTarget && ORK.Game.ActiveGroup.SelectedTargets.IsTarget(combatant))
				|| (this.isIndividualTarget
					&& ORK.Game.ActiveGroup.Leader.SelectedTargets.IsTarget(combatant));
		}
		/// <summary>
		/// Checks the faction.
		/// </summary>
		/// <returns><c>true</c>, if faction was checked, <c>false</c> otherwise.</returns>
		/// <param name="factionID">Faction identifier.</param>
		public bool CheckFaction(int factionID)
		{
			// The player's own faction is tested first, so it counts only through the player flag
			// and never as enemy or ally.
			if(factionID == ORK.Game.ActiveGroup.FactionID)
			{
				return this.player;
			}
			else if(ORK.Game.Faction.IsEnemy(factionID,
				ORK.Game.ActiveGroup.FactionID))
			{
				return this.enemy;
			}
			else
			{
				return this.ally;
			}
		}
		
		
		
		
		/// <summary>
		/// Checks the player range status.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="inRange">If set to <c>true</c> the combatant is in range.</param>
		public void CheckPlayerRangeStatus(Combatant combatant, ref bool inRange)
		{
			// inRange is changed only for Individual scope with the range limit on; in every other
			// case the caller's value stays as passed in.
			if(CombatantScope.Individual == this.comScope
					&& this.useIndividualRangeLimit)
			{
				if(this.rangeToCamera)
				{
					// Without a camera there is nothing to measure from, so the combatant counts
					// as out of range.
					if(ORK.Game.Camera != null)
					{
						this.individualRangeLimit.CheckInRangeStatus(
							ORK.Game.Camera.transform.position,
							combatant, this.invertRange, ref inRange);
					}
					else
					{
						inRange = false;
					}
				}
				else
				{
					// Measures from the active group's leader, with invertRange passed on so the
					// range test can be flipped.
					this.individualRangeLimit.CheckInRangeStatus(
						ORK.Game.ActiveGroup.Leader, combatant, this.invertRange,
						ref inRange);
				}
			}
		}
	}
}
