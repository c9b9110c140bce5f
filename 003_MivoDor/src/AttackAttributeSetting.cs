/*
 * Holds the editor-configured settings for one attack attribute: its value range, trait display
 * thresholds, number format, preview replacement texts, shared immunity flying texts and its list
 * of sub-attributes. SetData loads the base data and can rebuild the immunity flying texts from a
 * single stored settings object. Assigning RealID pushes that ID into every sub-attribute, so each
 * one knows its own index and its parent. At runtime, ShowImmunityFlyingText picks either a
 * sub-attribute's own flying texts or the shared ones, and Limit and FormatValue clamp and format
 * values using the range and format settings.
 */
using System;
using UnityEngine;

namespace MivoDor
{
	
	/// <summary>
	/// %Attack attribute setting.
	/// Handles all attributes used for attacking.
	/// </summary>
	public class AttackAttributeSetting : BaseLanguageData
	{
		/// <summary>
		/// Per-language text that the editor shows only while previewUseNoChangeValueText is
		/// enabled, so it only matters when that flag and previewOwnNoChangeValueText are both set.
		/// </summary>
		[ORKEditorHelpAttribute("No Change Value Text", 
		                        "This text replaces the current value of this attack attribute when displaying a preview that doesn't change this attack attribute."
		                        + "\nThis will replace the '%' text code in 'Attack Attribute' HUD elements.", "")]
		[ORKEditorInfo(endFoldout = true, 
		               isTextArea = true, 
		               label = new string[]{ "% = current value"})]
		[ORKEditorArray(ORKDataType.Language)]
		[ORKEditorLayout("previewUseNoChangeValueText", true, 
		                 endCheckGroup = true, endGroups = 2, autoInit = true, autoLangSize = true)]
		public string[] previewNoChangeValueText;

		/// <summary>
		/// Per-language counterpart of previewNoChangeValueText for the change value, shown in the
		/// editor only while previewUseNoChangeChangeText is enabled.
		/// </summary>
		[ORKEditorHelpAttribute("No Change Change Text", 
		                        "This text replaces the change value of this attack attribute when displaying a preview that doesn't change this attack attribute."
		                        + "\nThis will replace the '%c' text code in 'Attack Attribute' HUD elements.", "")]
		[ORKEditorInfo(endFoldout = true, 
		               endFolds = 2, 
		               isTextArea = true, 
		               label = new string[]{ "% = change value"})]
		[ORKEditorArray(ORKDataType.Language)]
		[ORKEditorLayout("previewUseNoChangeChangeText", true, 
		                 endCheckGroup = true, endGroups = 2, autoInit = true, autoLangSize = true)]
		public string[] previewNoChangeChangeText;

		/// <summary>
		/// Minimum value.
		/// </summary>
		[ORKEditorHelpAttribute ("Minimum Value", 
		                         "The minimum value possible for this attack attribute's sub-attributes.", "")]
		[ORKEditorInfo ("Base Settings",
		                "Base settings for this attack attribute.", "")]
		[ORKEditorLimit ("maxValue", true)]
		public float minValue = -500;

		/// <summary>
		/// Maximum value.
		/// </summary>
		[ORKEditorHelpAttribute ("Maximum Value", 
		                         "The maximum value possible for this attack attribute's sub-attributes", "")]
		[ORKEditorLimit ("minValue", false)]
		public float maxValue = 500;
		
		/// <summary>
		/// Strength display.
		/// </summary>
		[ORKEditorHelpAttribute("Strength Display (0-100)", 
		                        "Define the value this attack attribute's sub-attribute must be below to be recognized as a strength."
		                        + "\nStrengths can be displayed in HUDs and must be between 0 and 100, i.e. damage received will be below 100 % (but above 0 %).", "")]
		[ORKEditorInfo (separator = true, labelText = "Traits Display Settings")]
		[ORKEditorLimit(0f, 100f)]
		public float strengthDisplay = 100;

		/// <summary>
		/// Weakness display.
		/// </summary>
		[ORKEditorHelpAttribute("Weakness Display (>100)", 
		                        "Define the value this attack attribute's sub-attribute must be above to be recognized as a weakness."
		                        + "\nWeaknesses can be displayed in HUDs and must be above 100, i.e. damage received will be above 100 %.", "")]
		[ORKEditorLimit(100f, false)]
		public float weaknessDisplay = 100;

		/// <summary>
		/// Recovery display.
		/// </summary>
		[ORKEditorHelpAttribute("Recovery Display (<0)", 
		                        "Define the value this attack attribute's sub-attribute must be below to be recognized as a recovery."
		                        + "\nRecoveries can be displayed in HUDs and must be below 0, i.e. damage received will be negative, healing instead of damaging.", "")]
		[ORKEditorLimit(0f, true)]
		public float recoveryDisplay = 0;
		
		/// <summary>
		/// The own value format.
		/// </summary>
		[ORKEditorHelpAttribute("Own Number Format", 
		                        "This attack attribute overrides the default number format defined in the text display settings.", "")]
		[ORKEditorInfo (separator = true)]
		public bool ownValueFormat = false;
		
		/// <summary>
		/// The value format.
		/// </summary>
		[ORKEditorHelpAttribute ("Attack Attribute Format",
		                         "The format used to display the values of this attack attribute.", "")]
		[ORKEditorInfo (expandWidth = true, endFoldout = true)]
		[ORKEditorLayout("ownValueFormat", true, endCheckGroup = true)]
		public string valueFormat = "0";
		
		/// <summary>
		/// Shared fallback used by ShowImmunityFlyingText for sub-attributes whose
		/// ownImmunityFlyingText is false. It starts empty, so nothing is shown until at least one
		/// group is added.
		/// </summary>
		[ORKEditorInfo ("Immunity Flying Text", 
		                "The flying text is displayed when a combatant is immunte to damage due to this attribute being 0 (target's attribute value)."
		                + "\n'%' will display the sub-attribute's name.", "", endFoldout = true)]
		[ORKEditorArray(false, "Add Flying Text", "Add flying text settings.", "", 
		                "Remove", "Remove this flying text settings.", "", 
		                isCopy = true, isMove = true, foldout = true, 
		                foldoutText = new string[]{ "Flying Text", 
				"Define the flying texts that will be displayed and for which group they're used.", ""})]
		public FlyingTextGroup<FlyingTextSettings>[] immunityFlyingText = new FlyingTextGroup<FlyingTextSettings>[0];
		
		/// <summary>
		/// The own preview no change value text.
		/// </summary>
		[ORKEditorHelpAttribute("Own No Change Value Text", 
		                        "This attack attribute overrides the default 'No Change Value Text' defined in the preview settings in 'Menus > Menu Settings'.", "")]
		[ORKEditorInfo ("Preview Settings", 
		                "Settings for displaying previews for this attack attribute.", "",
		                "No Change Value Text", 
		                "Optionally use a text to replace the current value of this attack attribute when displaying a preview that doesn't change this attack attribute."
		                + "\nThis will replace the '%' text code in 'Attack Attribute' HUD elements.", "")]
		public bool previewOwnNoChangeValueText = false;
		
		/// <summary>
		/// Visible in the editor only while previewOwnNoChangeValueText is true, and it decides
		/// whether previewNoChangeValueText is used at all.
		/// </summary>
		[ORKEditorHelpAttribute("No Change Value Text", 
		                        "Use a text to replace the current value of this attack attribute when displaying a preview that doesn't change this attack attribute."
		                        + "\nThis will replace the '%' text code in 'Attack Attribute' HUD elements.", "")]
		[ORKEditorLayout("previewOwnNoChangeValueText", true)]
		public bool previewUseNoChangeValueText = false;
		
		/// <summary>
		/// The own preview no change change text.
		/// </summary>
		[ORKEditorHelpAttribute("Own No Change Change Text", 
		                        "This attack attribute overrides the default 'No Change Change Text' defined in the preview settings in 'Menus > Menu Settings'.", "")]
		[ORKEditorInfo ("No Change Change Text", 
		                "Optionally use a text to replace the change value of this attack attribute when displaying a preview that doesn't change this attack attribute."
		                + "\nThis will replace the '%c' text code in 'Attack Attribute' HUD elements.", "")]
		public bool previewOwnNoChangeChangeText = false;
		
		/// <summary>
		/// Visible in the editor only while previewOwnNoChangeChangeText is true, and it gates
		/// previewNoChangeChangeText.
		/// </summary>
		[ORKEditorHelpAttribute("No Change Change Text", 
		                        "Use a text to replace the change value of this attack attribute when displaying a preview that doesn't change this attack attribute."
		                        + "\nThis will replace the '%c' text code in 'Attack Attribute' HUD elements.", "")]
		[ORKEditorLayout("previewOwnNoChangeChangeText", true)]
		public bool previewUseNoChangeChangeText = false;
		
		/// <summary>
		/// The attribute.
		/// </summary>
		[ORKEditorArray(false, "Add Sub-Attribute", "Adds a new sub-attribute.", "", 
		                "Remove", "Removes this sub-attribute.", "", 
		                foldout = true, 
		                foldoutText = new string[]{ "Sub-Attribute", "Set the name, icon and description of the sub-attribute.", "" },
		                callbackAdd = "attribute:added", callbackRemove = "attribute:removed", noRemoveCount = 1)]
		public AttackSubAttribute[] attribute = new AttackSubAttribute[]{ new AttackSubAttribute("New") };
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.AttackAttributeSetting"/> class.
		/// </summary>
		public AttackAttributeSetting()
		{}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.AttackAttributeSetting"/> class.
		/// </summary>
		/// <param name="name">The name of the attack attribute.</param>
		public AttackAttributeSetting(string name) : base(name)
		{}
		
		public override void SetData(DataObject data)
		{
			// Base data must be loaded first, because the check below may overwrite the
			// immunityFlyingText array that it filled.
			base.SetData(data);
			// When the data holds an 'immunityTextSettings' object, any configured groups are
			// discarded and replaced by exactly one group built from that object.
			if(data.Contains<DataObject>("immunityTextSettings"))
			{
				this.immunityFlyingText = new FlyingTextGroup<FlyingTextSettings>[1];
				// Only the group's settings are read from the data, so its other fields keep the
				// values from its default constructor.
				this.immunityFlyingText[0] = new FlyingTextGroup<FlyingTextSettings>();
				this.immunityFlyingText[0].settings.SetData(
					data.GetFile("immunityTextSettings"));
			}
		}
		
		/// <summary>
		/// Gets or sets the real ID of this attribute.
		/// </summary>
		/// <value>The real ID.</value>
		public override int RealID
		{
			get
			{
				return this.realID;
			}
			set
			{
				// realID has to be assigned before SetSubIDs runs, because SetSubIDs copies
				// this.realID into each sub-attribute's TypeID.
				this.realID = value;
				this.SetSubIDs();
			}
		}
		
		/// <summary>
		/// Gives each sub-attribute its array index as ID and this attribute's realID as TypeID.
		/// For example, realID 3 with three sub-attributes yields (0,3), (1,3), (2,3). If it is not
		/// rerun after the array changes, the stored IDs no longer match the sub-attributes'
		/// positions.
		/// </summary>
		public void SetSubIDs()
		{
			for(int i=0; i<this.attribute.Length; i++)
			{
				this.attribute[i].ID = i;
				this.attribute[i].TypeID = this.realID;
			}
		}
		
		public void ShowImmunityFlyingText(Combatant combatant, GameObject flyingTextTargetObject,
		                                   int attributeID)
		{
			// Shows nothing when no combatant is given or when the combatant's setting blocks
			// attribute immunity flying texts.
			if(combatant != null && !combatant.Setting.blockFlyingTextsAttributeImmunity)
			{
				// An out-of-range sub-attribute index is ignored silently instead of throwing.
				if(attributeID >= 0 && attributeID < this.attribute.Length)
				{
					// A sub-attribute with its own flying texts uses them and passes this attack
					// attribute's name as the text. Otherwise the shared list is used and the
					// sub-attribute's name is passed.
					if(this.attribute[attributeID].ownImmunityFlyingText)
					{
						// The combatant's group is worked out once, and each flying text group is
						// then tested against it in array order.
						int group = FlyingTextGroup<FlyingTextSettings>.GetGroup(combatant);
						for(int i=0; i<this.attribute[attributeID].immunityFlyingText.Length; i++)
						{
							if(this.attribute[attributeID].immunityFlyingText[i].CheckCombatant(group))
							{
								this.attribute[attributeID].immunityFlyingText[i].settings.ShowText
									(this.GetName(), combatant, flyingTextTargetObject,
									 this.attribute[attributeID]);
								// Stopping at the first matching group means at most one immunity
								// text appears per call.
								break;
							}
						}
					}
					else
					{
						int group = FlyingTextGroup<FlyingTextSettings>.GetGroup(combatant);
						// With an empty shared array this loop does not run, so no text is shown.
						for(int i=0; i<this.immunityFlyingText.Length; i++)
						{
							if(this.immunityFlyingText[i].CheckCombatant(group))
							{
								this.immunityFlyingText[i].settings.ShowText
									(this.attribute[attributeID].GetName(), combatant, flyingTextTargetObject,
									 this.attribute[attributeID]);
								// The first match wins here as well, so group order in the editor
								// sets the priority.
								break;
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Limits the given value to the min/max values.
		/// </summary>
		/// <param name="value">Value.</param>
		public void Limit(ref float value)
		{
			// Clamps in place against this attribute's range. With the defaults -500 and 500, 620
			// becomes 500, -700 becomes -500, and 20 stays 20.
			if(value < this.minValue)
			{
				value = this.minValue;
			}
			else if(value > this.maxValue)
			{
				value = this.maxValue;
			}
		}
		
		/// <summary>
		/// Gets the icon text code.
		/// </summary>
		/// <returns>The icon text code.</returns>
		public override string GetIconTextCode()
		{
			// Builds the attack attribute icon code from the prefix, the realID and a closing '#';
			// realID 2 gives the prefix followed by "2#".
			return TextCode.AttackAttributeIcon + this.realID + "#";
		}
		
		/// <summary>
		/// Formats the given value.
		/// </summary>
		/// <returns>The value.</returns>
		/// <param name="value">Value.</param>
		public string FormatValue (float value)
		{
			// An own format overrides the global attack attribute format from the text display
			// settings. With the default "0", a value of 12.6 formats as "13".
			if(this.ownValueFormat)
			{
				return value.ToString(this.valueFormat);
			}
			// Used whenever ownValueFormat is false, so every attack attribute without its own
			// format shares this global format string.
			return value.ToString(ORK.TextDisplaySettings.numberFormatting.attackAttributeFormat);
		}
	}
}
