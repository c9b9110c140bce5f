using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor
{
	/// <summary>
	/// Settings of displaying previews.
	/// </summary>
	public class PreviewSettings : BaseData
	{
		//
		// editor
		//
		/// <summary>
		/// The text to replace a current value with if a status value doesn't change.
		/// </summary>
		[ORKEditorHelp("No Change Value Text", "This text replaces the current value of a status value "
			+ "when displaying a preview that doesn't change the status value.\n"
			+ "This will replace the '%' text code in 'Status Value' HUD elements.", "")]
		[ORKEditorInfo(endFoldout=true, isTextArea=true,
			label=new string[]{"% = current value"})]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorLayout("svUseNoChangeValueText", true, endCheckGroup=true,
			autoInit=true, autoLangSize=true)]
		public string[] svNoChangeValueText;

		/// <summary>
		/// The text to replace a current value with if a status value doesn't change.
		/// </summary>
		[ORKEditorHelp("No Change Change Text", "This text replaces the change value of a status value "
			+ "when displaying a preview that doesn't change the status value.\n"
			+ "This will replace the '%c' text code in 'Status Value' HUD elements.", "")]
		[ORKEditorInfo(endFoldout=true, endFolds=2, isTextArea=true,
			label=new string[]{"% = change value"})]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorLayout("svUseNoChangeChangeText", true, endCheckGroup=true,
			autoInit=true, autoLangSize=true)]
		public string[] svNoChangeChangeText;

		/// <summary>
		/// The text to replace a current value with if an attack attribute doesn't change.
		/// </summary>
		[ORKEditorHelp("No Change Value Text", "This text replaces the current value of an attack attribute "
			+ "when displaying a preview that doesn't change the attack attribute.\n"
			+ "This will replace the '%' text code in 'Attack Attribute' HUD elements.", "")]
		[ORKEditorInfo(endFoldout=true, isTextArea=true,
			label=new string[]{"% = current value"})]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorLayout("atkAttrUseNoChangeValueText", true, endCheckGroup=true,
			autoInit=true, autoLangSize=true)]
		public string[] atkAttrNoChangeValueText;

		/// <summary>
		/// The text to replace a current value with if an attack attribute doesn't change.
		/// </summary>
		[ORKEditorHelp("No Change Change Text", "This text replaces the change value of an attack attribute "
			+ "when displaying a preview that doesn't change the attack attribute.\n"
			+ "This will replace the '%c' text code in 'Attack Attribute' HUD elements.", "")]
		[ORKEditorInfo(endFoldout=true, endFolds=2, isTextArea=true,
			label=new string[]{"% = change value"})]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorLayout("atkAttrUseNoChangeChangeText", true, endCheckGroup=true,
			autoInit=true, autoLangSize=true)]
		public string[] atkAttrNoChangeChangeText;

		/// <summary>
		/// The text to replace a current value with if a defence attribute doesn't change.
		/// </summary>
		[ORKEditorHelp("No Change Value Text", "This text replaces the current value of a defence attribute "
			+ "when displaying a preview that doesn't change the defence attribute.\n"
			+ "This will replace the '%' text code in 'Defence Attribute' HUD elements.", "")]
		[ORKEditorInfo(endFoldout=true, isTextArea=true,
			label=new string[]{"% = current value"})]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorLayout("defAttrUseNoChangeValueText", true, endCheckGroup=true,
			autoInit=true, autoLangSize=true)]
		public string[] defAttrNoChangeValueText;

		/// <summary>
		/// The text to replace a current value with if a defence attribute doesn't change.
		/// </summary>
		[ORKEditorHelp("No Change Change Text", "This text replaces the change value of a defence attribute "
			+ "when displaying a preview that doesn't change the defence attribute.\n"
			+ "This will replace the '%c' text code in 'Defence Attribute' HUD elements.", "")]
		[ORKEditorInfo(endFoldout=true, endFolds=2, isTextArea=true,
			label=new string[]{"% = change value"})]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorLayout("defAttrUseNoChangeChangeText", true, endCheckGroup=true,
			autoInit=true, autoLangSize=true)]
		public string[] defAttrNoChangeChangeText;
		
		/// <summary>
		/// Whether or not tooltips will display previews.
		/// </summary>
		[ORKEditorHelp("Tooltip Preview", "Hovering the cursor over a choice or shortcut "
			+ "that provides a tooltip will update the preview for combatants.", "")]
		public bool tooltipPreview = false;

		/// <summary>
		/// Whether or not preview sources should be shown.
		/// </summary>
		[ORKEditorHelp("Show Preview Tooltip", "Show the current preview source (e.g. an equipment or ability) "
			+ "as tooltips.\nActual tooltips will take precedence above preview tooltips.", "")]
		public bool showPreviewTooltip = false;

		/// <summary>
		/// Whether or not dragging a shortcut will display previews.
		/// </summary>
		[ORKEditorHelp("Drag Preview", "Dragging a choice or shortcut "
			+ "will update the preview for combatants.", "")]
		public bool dragPreview = false;

		/// <summary>
		/// Whether or not selecting an action in the battle menu will update the preview.
		/// </summary>
		[ORKEditorHelp("Action Selection Preview", "The action selection in the battle menu "
			+ "will update the preview for combatants.", "")]
		public bool actionSelectionPreview = false;
				
		/// <summary>
		/// Whether or not selecting targets will update the preview.
		/// </summary>
		[ORKEditorHelp("Target Selection Preview", "The target selection will update the preview for combatants.", "")]
		public bool targetSelectionPreview = false;
		
		/// <summary>
		/// Whether or not the selection preview can be overruled by other previews.
		/// </summary>
		[ORKEditorHelp("Overrule Selection Previews", "Selection previews (e.g. during target selection "
			+ "or grid move selection) can be overruled "
			+ "by other previews (e.g. from a tooltip when hovering over a shortcut bar).", "")]
		public bool overruleSelectionPreviews = false;

		/// <summary>
		/// Whether or not a preview is deactivated by hovering the cursor over a GUI box.
		/// </summary>
		[ORKEditorHelp("UI Hides Selection Previews", "Selection previews (e.g. during target selection"
			+ " or grid move selection) are hidden "
			+ "while the cursor is over a GUI box (e.g. a HUD).", "")]
		public bool uiHidesSelectionPreviews = false;
		
		/// <summary>
		/// Whether or not only the player group will have previews set up.
		/// </summary>
		[ORKEditorHelp("Only Player Group", "Only the player group will have status previews.\n"
			+ "If disabled, you can also have status previews for other combatants "
			+ "based on defined settings.\n"
			+ "Please note that the player group will always have status previews.", "")]
		[ORKEditorInfo(separator=true, labelText="Combatant Settings")]
		public bool onlyPlayerGroup = true;

		/// <summary>
		/// Whether or not the enemy combatants will have status previews.
		/// </summary>
		[ORKEditorHelp("Enemy Combatants", "Enemy combatants will have status previews:\n"
			+ "- Yes: Only enemy combatants.\n"
			+ "- No: Only allied combatants.\n"
			+ "- Ignore: All combatants.", "")]
		[ORKEditorLayout("onlyPlayerGroup", false)]
		public Consider isEnemy = Consider.Ignore;
		
		/// <summary>
		/// Whether or not dead combatants will have status previews.
		/// </summary>
		[ORKEditorHelp("Dead Combatants", "Dead combatants will have status previews:\n"
			+ "- Yes: Only dead combatants.\n"
			+ "- No: Only alive combatants.\n"
			+ "- Ignore: All combatants.", "")]
		public Consider isDead = Consider.No;

		/// <summary>
		/// Whether or not combatants in battle  will have status previews.
		/// </summary>
		[ORKEditorHelp("Combatants In Battle", "Combatants currently in battle will have status previews:\n"
			+ "- Yes: Only combatants in battle.\n"
			+ "- No: Only combatants out of battle.\n"
			+ "- Ignore: All combatants.", "")]
		public Consider inBattle = Consider.Ignore;

		/// <summary>
		/// Whether or not the ability will be previewed for other combatants.
		/// </summary>
		[ORKEditorHelp("Preview Abilities", "Ability previews are displayed for other combatants "
			+ "than the player group.", "")]
		public bool othersPreviewAbilities = true;

		/// <summary>
		/// Whether or not the items will be previewed for other combatants.
		/// </summary>
		[ORKEditorHelp("Preview Items", "Item previews are displayed for other combatants "
			+ "than the player group.", "")]
		public bool othersPreviewItems = true;
		
		/// <summary>
		/// Whether or not the equipment will be previewed for other combatants.
		/// </summary>
		[ORKEditorHelp("Preview Equipment", "Equipment previews are displayed for other combatants "
			+ "than the player group.", "")]
		[ORKEditorLayout(endCheckGroup=true)]
		public bool othersPreviewEquipment = true;

		/// <summary>
		/// Whether or not ability previewing shows the ability use costs.
		/// </summary>
		[ORKEditorHelp("Ability Use Costs", "The use costs of abilities will be displayed by the preview.", "")]
		[ORKEditorInfo(separator=true, labelText="Ability Previews")]
		public bool abilityUseCosts = true;
		/// <summary>
		/// Whether or not ability previewing shows the ability action costs.
		/// </summary>
		[ORKEditorHelp("Ability Action Cost", "The action cost changes (i.e. actions per turn in 'Turn Based' "
			+ "and 'Phase' battles) will be displayed by the preview.", "")]
		public bool abilityActionCost = false;
		/// <summary>
		/// Whether or not ability previewing shows the ability user changes.
		/// </summary>
		[ORKEditorHelp("Ability User Changes", "The user status changes of abilities "
			+ "will be displayed by the preview.", "")]
		public bool abilityUserChanges = true;
		/// <summary>
		/// Whether or not ability previewing shows the ability target changes.
		/// </summary>
		[ORKEditorHelp("Ability Target Changes", "The target status changes of abilities "
			+ "will be displayed by the preview.", "")]
		public bool abilityTargetChanges = true;
		/// <summary>
		/// Whether or not ability previewing shows the ability critical user/target changes.
		/// </summary>
		[ORKEditorHelp("Ability Critical Changes", "The critical user/target status changes "
			+ "of abilities will be displayed if the normal changes didn't change anything.", "")]
		public bool abilityCriticalChanges = false;
		
		/// <summary>
		/// Whether or not item previewing shows the item use costs.
		/// </summary>
		[ORKEditorHelp("Item Use Costs", "The use costs of items will be displayed by the preview.", "")]
		[ORKEditorInfo(separator=true, labelText="Item Previews")]
		public bool itemUseCosts = true;
		/// <summary>
		/// Whether or not item previewing shows the item action costs.
		/// </summary>
		[ORKEditorHelp("Item Action Cost", "The action cost changes (i.e. actions per turn in 'Turn Based' "
			+ "and 'Phase' battles) will be displayed by the preview.", "")]
		public bool itemActionCost = false;
		/// <summary>
		/// Whether or not item previewing shows the item user changes.
		/// </summary>
		[ORKEditorHelp("Item User Changes", "The user status changes of items "
			+ "will be displayed by the preview.", "")]
		public bool itemUserChanges = true;
		/// <summary>
		/// Whether or not item previewing shows the item target changes.
		/// </summary>
		[ORKEditorHelp("Item Target Changes", "The target status changes of items "
			+ "will be displayed by the preview.", "")]
		public bool itemTargetChanges = true;

		/// <summary>
		/// Whether or not defend action previewing shows the defend action costs.
		/// </summary>
		[ORKEditorHelp("Defend Action Cost", "The defend action cost changes (i.e. actions per turn in 'Turn Based' "
			+ "and 'Phase' battles) will be displayed by the preview.", "")]
		[ORKEditorInfo(separator=true, labelText="Other Action Previews")]
		public bool defendActionCost = false;

		/// <summary>
		/// Whether or not escape action previewing shows the escape action costs.
		/// </summary>
		[ORKEditorHelp("Escape Action Cost", "The escape action cost changes (i.e. actions per turn in 'Turn Based' "
			+ "and 'Phase' battles) will be displayed by the preview.", "")]
		public bool escapeActionCost = false;

		/// <summary>
		/// Whether or not none action previewing shows the none action costs.
		/// </summary>
		[ORKEditorHelp("None Action Cost", "The none (do nothing) action cost changes (i.e. actions per turn in 'Turn Based' "
			+ "and 'Phase' battles) will be displayed by the preview.", "")]
		public bool noneActionCost = false;

		/// <summary>
		/// Whether or not grid move action previewing shows the grid move action costs.
		/// </summary>
		[ORKEditorHelp("Grid Move Action Cost", "The grid move action cost changes (i.e. actions per turn in 'Turn Based' "
			+ "and 'Phase' battles) will be displayed by the preview.", "")]
		public bool gridMoveActionCost = false;
		
		/// <summary>
		/// Whether or not grid move action previewing shows the grid move costs.
		/// </summary>
		[ORKEditorHelp("Grid Move Move Cost", "The grid move move cost changes will be displayed by the preview.", "")]
		public bool gridMoveMoveCost = false;

		/// <summary>
		/// Whether or not change member action previewing shows the change member action costs.
		/// </summary>
		[ORKEditorHelp("Change Member Action Cost", "The change member action cost changes (i.e. actions per turn "
			+ "in 'Turn Based' and 'Phase' battles) will be displayed by the preview.", "")]
		public bool changeMemberActionCost = false;
		
		/// <summary>
		/// Whether or not previews are blinking.
		/// </summary>
		[ORKEditorHelp("Blink Preview", "Displayed preview values will blink between the actual value "
			+ "and the preview value in a defined amount of time.", "")]
		[ORKEditorInfo(separator=true, labelText="Preview Blinking")]
		public bool blinkPreview = false;

		/// <summary>
		/// The time until the displayed values switch in seconds.
		/// </summary>
		[ORKEditorHelp("Blink Time (s)", "The time in seconds before switching between actual value and preview value.", "")]
		[ORKEditorLayout("blinkPreview", true)]
		[ORKEditorLimit(0f, false)]
		public float blinkTime = 1f;
		/// <summary>
		/// Whether or not the blinking starts with the preview values.
		/// </summary>
		[ORKEditorHelp("Start With Preview", "Blinking starts with the preview values.\n"
			+ "If disabled, blinking starts with the current values.", "")]
		public bool blinkStartWithPreview = true;

		/// <summary>
		/// Whether or not hovering target cursor over will reset the blinking,
		/// so the start start with the current value.
		/// </summary>
		/// <remarks>Used if cursor over is used in any form, e.g. when using
		/// cursor over selection in target selections.</remarks>
		[ORKEditorHelp("Target Cursor Over Reset", "Hovering the cursor over a target in battle "
			+ "will reset blinking to start from the current value.\n"
			+ "Only used if cursor over is used in any form, e.g. when using cursor over selection "
			+ "in target selections.", "")]
		[ORKEditorLayout(endCheckGroup=true)]
		public bool blinkTargetCursorOverReset = false;

		/// <summary>
		/// The default text used for displaying min/max ranges.
		/// </summary>
		/// <remarks>%min is replaced by the minimum value.
		/// %max is replaced by the maximum value.</remarks>
		[ORKEditorHelp("Min/Max Range Text", "The default text used for displaying a preview "
			+ "with a minimum and maximum value.\n"
			+ "This is e.g. used for previewing abilities with random changes or using min/max formula display.", "")]
		[ORKEditorInfo("Default Min/Max Range Text", "The default text used for displaying a preview "
			+ "with a minimum and maximum value.\n"
			+ "This is e.g. used for previewing abilities with random changes or using min/max formula display.", "",
			endFoldout=true, isTextArea=true, label=new string[]{"%min = minimum value, %max = maximum value"})]
		[ORKEditorArray(ORKDataType.String)]
		public string[] minMaxRangeText = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "%min ~ %max");
		
		/// <summary>
		/// Whether or not a status value change text replaces the change value
		/// of unchanged status values in previews.
		/// </summary>
		/// <remarks>Each <see cref="MivoDor.StatusValue"/> can override this settings.</remarks>
		[ORKEditorHelp("No Change Value Text", "Use a text to replace the current value of a status value "
			+ "when displaying a preview that doesn't change the status value.\n"
			+ "This will replace the '%' text code in 'Status Value' HUD elements.", "")]
		[ORKEditorInfo(new string[]{
			"Status Value Settings", "Settings for displaying previews for status values.", "",
			"No Change Value Text", "Optionally use a text to replace the current value of a status value "
			+ "when displaying a preview that doesn't change the status value.\n"
			+ "This will replace the '%' text code in 'Status Value' HUD elements.\n"
			+ "Each status value can optionally override this text.", ""})]
		public bool svUseNoChangeValueText = false;

		/// <summary>
		/// Whether or not a status value change text replaces the change change value
		/// of unchanged status values in previews.
		/// </summary>
		/// <remarks>Each <see cref="MivoDor.StatusValue"/> can override this settings.</remarks>
		[ORKEditorHelp("No Change Change Text", "Use a text to replace the change value of a status value "
			+ "when displaying a preview that doesn't change the status value.\n"
			+ "This will replace the '%c' text code in 'Status Value' HUD elements.", "")]
		[ORKEditorInfo("No Change Change Value Text", "Optionally use a text to replace the change value of a status value "
			+ "when displaying a preview that doesn't change the status value.\n"
			+ "This will replace the '%c' text code in 'Status Value' HUD elements.\n"
			+ "Each status value can optionally override this text.", "")]
		public bool svUseNoChangeChangeText = false;

		/// <summary>
		/// Whether or not a attack attribute change text replaces the change value
		/// of unchanged attack attribute in previews.
		/// </summary>
		/// <remarks>Each <see cref="MivoDor.AttackAttribute"/> can override this settings.</remarks>
		[ORKEditorHelp("No Change Value Text", "Use a text to replace the current value of an attack attribute "
			+ "when displaying a preview that doesn't change the attack attribute.\n"
			+ "This will replace the '%' text code in 'Attack Attribute' HUD elements.", "")]
		[ORKEditorInfo(new string[]{
			"Attack Attribute Settings", "Settings for displaying previews for attack attributes.", "",
			"No Change Value Text", "Optionally use a text to replace the current value of an attack attribute "
			+ "when displaying a preview that doesn't change the attack attribute.\n"
			+ "This will replace the '%' text code in 'Attack Attribute' HUD elements.\n"
			+ "Each attack attribute can optionally override this text.", ""})]
		public bool atkAttrUseNoChangeValueText = false;
		
		/// <summary>
		/// Whether or not a attack attribute change text replaces the change change value
		/// of unchanged attack attribute in previews.
		/// </summary>
		/// <remarks>Each <see cref="MivoDor.AttackAttribute"/> can override this settings.</remarks>
		[ORKEditorHelp("No Change Change Text", "Use a text to replace the change value of an attack attribute "
			+ "when displaying a preview that doesn't change the attack attribute.\n"
			+ "This will replace the '%c' text code in 'Attack Attribute' HUD elements.", "")]
		[ORKEditorInfo("No Change Change Value Text", "Optionally use a text to replace the change value of an attack attribute "
			+ "when displaying a preview that doesn't change the attack attribute.\n"
			+ "This will replace the '%c' text code in 'Attack Attribute' HUD elements.\n"
			+ "Each attack attribute can optionally override this text.", "")]
		public bool atkAttrUseNoChangeChangeText = false;
		
		/// <summary>
		/// Whether or not a defence attribute change text replaces the change value
		/// of unchanged defence attribute in previews.
		/// </summary>
		/// <remarks>Each <see cref="MivoDor.DefenceAttribute"/> can override this settings.</remarks>
		[ORKEditorHelp("No Change Value Text", "Use a text to replace the current value of a defence attribute "
			+ "when displaying a preview that doesn't change the defence attribute.\n"
			+ "This will replace the '%' text code in 'Defence Attribute' HUD elements.", "")]
		[ORKEditorInfo(new string[]{
			"Defence Attribute Settings", "Settings for displaying previews for defence attributes.", "",
			"No Change Value Text", "Optionally use a text to replace the current value of a defence attribute "
			+ "when displaying a preview that doesn't change the defence attribute.\n"
			+ "This will replace the '%' text code in 'Defence Attribute' HUD elements.\n"
			+ "Each defence attribute can optionally override this text.", ""})]
		public bool defAttrUseNoChangeValueText = false;
		
		/// <summary>
		/// Whether or not a defence attribute change text replaces the change change value
		/// of unchanged defence attribute in previews.
		/// </summary>
		/// <remarks>Each <see cref="MivoDor.DefenceAttribute"/> can override this settings.</remarks>
		[ORKEditorHelp("No Change Change Text", "Use a text to replace the change value of a defence attribute "
			+ "when displaying a preview that doesn't change the defence attribute.\n"
			+ "This will replace the '%c' text code in 'Defence Attribute' HUD elements.", "")]
		[ORKEditorInfo("No Change Change Value Text", "Optionally use a text to replace the change value of a defence attribute "
			+ "when displaying a preview that doesn't change the defence attribute.\n"
			+ "This will replace the '%c' text code in 'Defence Attribute' HUD elements.\n"
			+ "Each defence attribute can optionally override this text.", "")]
		public bool defAttrUseNoChangeChangeText = false;

		/// <summary>
		/// Gets the texts that replace a value a preview doesn't change: the value's own texts if
		/// it overrides these settings, else these settings' texts; null if no text replaces it.
		/// </summary>
		/// <param name="own">The value overrides these settings.</param>
		/// <param name="ownUse">The value uses its own text.</param>
		/// <param name="ownText">The value's own text.</param>
		/// <param name="use">These settings use a text.</param>
		/// <param name="text">These settings' text.</param>
		public static string[] GetNoChangeText(bool own, bool ownUse, string[] ownText, bool use, string[] text)
		{
			return (own ? ownUse : use) ? (own ? ownText : text) : null;
		}
	}
}
