/*
 * Defines a defence attribute and its sub-attributes: value range, display thresholds for
 * strength, weakness and recovery, number formatting, immunity flying texts and preview text
 * overrides. DefenceAttributeSetting owns an array of DefenceSubAttribute; setting RealID stamps
 * each sub-attribute with its array index as ID and the parent's realID as TypeID, and the
 * sub-attribute uses these to find its parent and build its icon text code. SetData on both
 * classes loads the base data and, when a single 'immunityTextSettings' entry is present, turns it
 * into a one-element flying text group array. ShowImmunityFlyingText picks the sub-attribute's own
 * texts or the parent's, and Limit clamps values into the minValue to maxValue range.
 */
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Defence Attribute setting.
	/// </summary>
	public class DefenceAttributeSetting : BaseLanguageData
	{
		#region Variables

		/// <summary>
		/// One text per language; the editor shows it only while previewUseNoChangeValueText is
		/// true, and '%' in the text stands for the current value.
		/// </summary>
		[ORKEditorInfo(endFoldout = true, isTextArea = true, label = new string[] { "% = current value" })]
		[ORKEditorArray(dataType = ORKDataType.Text)]
		[ORKEditorHelp("No Change Value Text", "This text replaces the current value of this defence attribute when displaying a preview that doesn't change this defence attribute.\n" +
					   "This will replace the '%' text code in 'Defence Attribute' HUD elements.", "")]
		[ORKEditorLayout("previewUseNoChangeValueText", true, endCheckGroup = true, endGroups = 2, autoInit = true, autoLangSize = true)]
		public string[] previewNoChangeValueText;

		/// <summary>
		/// One text per language, shown only while previewUseNoChangeChangeText is true; '%' in the
		/// text stands for the change value.
		/// </summary>
		[ORKEditorInfo(endFoldout = true, endFolds = 2, isTextArea = true, label = new string[] { "% = change value" })]
		[ORKEditorArray(dataType = ORKDataType.Text)]
		[ORKEditorHelp("No Change Change Text", "This text replaces the change value of this defence attribute when displaying a preview that doesn't change this defence attribute.\n" +
					   "This will replace the '%c' text code in 'Defence Attribute' HUD elements.", "")]
		[ORKEditorLayout("previewUseNoChangeChangeText", true, endCheckGroup = true, endGroups = 2, autoInit = true, autoLangSize = true)]
		public string[] previewNoChangeChangeText;
		
		// Base Settings
		[ORKEditorInfo("Base Settings", "Base settings for this defence attribute.")]
		[ORKEditorLimit("maxValue", true)]
		[ORKEditorHelp("Minimum Value", "The minimum value possible for this defence attribute's sub-attributes.", "")]
		public float minValue = -500f;
		/// <summary>
		/// minValue and maxValue limit each other in the editor. Limit clamps into this range, so
		/// with the defaults 620 becomes 500 and -800 becomes -500.
		/// </summary>
		[ORKEditorLimit("minValue", false)]
		[ORKEditorHelp("Maximum Value", "The maximum value possible for this defence attribute's sub-attributes", "")]
		public float maxValue = 500f;

		// Traits
		[ORKEditorInfo(separator = true, labelText = "Traits Display Settings")]
		[ORKEditorLimit(100f, false)]
		[ORKEditorHelp("Strength Display (>100)", "Define the value this defence attribute's sub-attribute must be above to be recognized as a strength.\n" +
													"Strengths can be displayed in HUDs and must be above 100, i.e. damage given will be above 100 %.", "")]
		public float strengthDisplay = 100f;

		/// <summary>
		/// Restricted to 0 to 100 in the editor. Per the help texts, with the defaults a
		/// sub-attribute at 80 counts as a weakness (below 100) and one at 120 as a strength (above
		/// strengthDisplay 100).
		/// </summary>
		[ORKEditorLimit(0f, 100f)]
		[ORKEditorHelp("Weakness Display (0-100)", "Define the value this defence attribute's sub-attribute must be below to be recognized as a weakness.\n" +
													"Weaknesses can be displayed in HUDs and must be between 0 and 100, i.e. damage given will be below 100 % (but above 0 %).", "")]
		public float weaknessDisplay = 100f;

		/// <summary>
		/// Restricted to at most 0 in the editor; only values below it count as a recovery.
		/// </summary>
		[ORKEditorLimit(0f, true)]
		[ORKEditorHelp("Recovery Display (<0)", "Define the value this defence attribute's sub-attribute must be below to be recognized as a recovery.\n" +
													"Recoveries can be displayed in HUDs and must be below 0, i.e. damage given will be negative, healing instead of damaging.", "")]
		public float recoveryDisplay = 0f;

		// Value formatting
		[ORKEditorInfo(separator = true)]
		[ORKEditorHelp("Own Number Format", "This defence attribute overrides the default number format defined in the text display settings.", "")]
		public bool ownValueFormat = false;

		/// <summary>
		/// A .NET numeric format string handed to float.ToString by Format, used only while
		/// ownValueFormat is true.
		/// </summary>
		[ORKEditorInfo(expandWidth = true, endFoldout = true)]
		[ORKEditorLayout("ownValueFormat", true, endCheckGroup = true)]
		[ORKEditorHelp("Defence Attribute Format", "The format used to display the values of this defence attribute.", "")]
		public string valueFormat = "0";

		// Immunity Flying Text
		[ORKEditorInfo("Immunity Flying Text", "The flying text is displayed when a combatant is immunte to damage due to this attribute being 0 (attacker's attribute value).\n"
												+ "'%' will display the sub-attribute's name.", "", endFoldout = true)]
		[ORKEditorArray(false, "Add Flying Text",
			"Add flying text settings.", "",
			"Remove",
			"Remove this flying text settings.", "",
			isCopy = true, isMove = true, foldout = true, foldoutText = new string[] {
			"Flying Text",
			"Define the flying texts that will be displayed and for which group they're used.",
			""
													})]
		public FlyingTextGroup<FlyingTextSettings>[] immunityFlyingText = new FlyingTextGroup<FlyingTextSettings>[0];

		// preview text
		[ORKEditorInfo(new string[] {
			"Preview Settings",
			"Settings for displaying previews for this defence attribute.",
			"",
			"No Change Value Text",
			"Optionally use a text to replace the current value of this defence attribute when displaying a preview that doesn't change this defence attribute.\n" +
			"This will replace the '%' text code in 'Defence Attribute' HUD elements.",
			""
		})]
		[ORKEditorHelp("Own No Change Value Text", "This defence attribute overrides the default 'No Change Value Text' defined in the preview settings in 'Menus > Menu Settings'.", "")]
		public bool previewOwnNoChangeValueText = false;
		/// <summary>
		/// Shown only when previewOwnNoChangeValueText is set; it then enables the per-language
		/// previewNoChangeValueText.
		/// </summary>
		[ORKEditorHelp("No Change Value Text", "Use a text to replace the current value of this defence attribute when displaying a preview that doesn't change this defence attribute.\n" +
					   "This will replace the '%' text code in 'Defence Attribute' HUD elements.", "")]
		[ORKEditorLayout("previewOwnNoChangeValueText", true)]
		public bool previewUseNoChangeValueText = false;

		/// <summary>
		/// Counterpart of the value text settings for the '%c' change value code.
		/// </summary>
		[ORKEditorInfo("No Change Change Text", "Optionally use a text to replace the change value of this defence attribute when displaying a preview that doesn't change this defence attribute.\n" +
													"This will replace the '%c' text code in 'Defence Attribute' HUD elements.", "")]
		[ORKEditorHelp("Own No Change Change Text", "This defence attribute overrides the default 'No Change Change Text' defined in the preview settings in 'Menus > Menu Settings'.", "")]
		public bool previewOwnNoChangeChangeText = false;
		/// <summary>
		/// Shown only when previewOwnNoChangeChangeText is set; it then enables the per-language
		/// previewNoChangeChangeText.
		/// </summary>
		[ORKEditorHelp("No Change Change Text", "Use a text to replace the change value of this defence attribute when displaying a preview that doesn't change this defence attribute." +
					   "\nThis will replace the '%c' text code in 'Defence Attribute' HUD elements.", "")]
		[ORKEditorLayout("previewOwnNoChangeChangeText", true)]
		public bool previewUseNoChangeChangeText = false;

		// Defence Attribute
		[ORKEditorArray(false, "Add Sub-Attribute",
			"Adds a new sub-attribute.", "",
			"Remove",
			"Removes this sub-attribute.", "",
			noRemoveCount = 1,
			callbackAdd = "attribute:added",
			callbackRemove = "attribute:removed",
			isCopy = true, isMove = true, foldout = true, foldoutText = new string[] {
			"Sub-Attribute",
			"Set the name, icon and description of the sub-attribute.",
			""
													})]
		public DefenceSubAttribute[] attribute = new DefenceSubAttribute[] { new DefenceSubAttribute("New") };

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.DefenceAttributeSetting"/> class.
		/// </summary>
		public DefenceAttributeSetting()
			: base()
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.DefenceAttributeSetting"/> class.
		/// </summary>
		/// <param name="name">Name.</param>
		public DefenceAttributeSetting(string name)
			: base(name)
		{ }

		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			// The base fields are loaded first; the block below then replaces immunityFlyingText
			// with data from one stored entry, overriding whatever the base load set.
			base.SetData(data);

			// immunity
			if (data.Contains<DataObject>("immunityTextSettings"))
			{
				// The array is rebuilt with exactly one group: the group keeps its default
				// constructor values and only its settings are filled from the stored data.
				this.immunityFlyingText = new FlyingTextGroup<FlyingTextSettings>[1];
				this.immunityFlyingText[0] = new FlyingTextGroup<FlyingTextSettings>();
				this.immunityFlyingText[0].settings.SetData(data.GetFile("immunityTextSettings"));
			}
		}

		/// <summary>
		/// Gets or sets the real identifier.
		/// </summary>
		/// <value>The real identifier.</value>
		public override int RealID
		{
			get
			{
				return this.realID;
			}
			set
			{
				// realID must be assigned before SetSubIDs, because SetSubIDs copies this.realID
				// into the TypeID of every sub-attribute.
				this.realID = value;
				this.SetSubIDs();
			}
		}

		/// <summary>
		/// Sets the sub identifiers for the attributes.
		/// </summary>
		public void SetSubIDs()
		{
			// Example: realID 3 with three sub-attributes gives them ID 0, 1 and 2, each with
			// TypeID 3. IDs are array positions, so after sub-attributes are added, removed or
			// moved they match the positions again only once this runs.
			for (int i = 0; i < this.attribute.Length; i++)
			{
				this.attribute[i].ID = i;
				this.attribute[i].TypeID = this.realID;
			}
		}

		/// <summary>
		/// Shows the immunity flying text.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="flyingTextTargetObject">Flying text target object.</param>
		/// <param name="attributeID">Attribute identifier.</param>
		public void ShowImmunityFlyingText(Combatant combatant, GameObject flyingTextTargetObject, int attributeID)
		{
			// Nothing is shown when the combatant's setting blocks attribute immunity texts, or
			// when attributeID falls outside the sub-attribute array.
			if (combatant.Setting.blockFlyingTextsAttributeImmunity == false)
			{
				if (attributeID >= 0 && attributeID < this.attribute.Length)
				{
					// With own texts, the sub-attribute's groups are searched and the parent's
					// name is passed to ShowText. Otherwise the parent's groups are searched and
					// the sub-attribute's name is passed instead.
					if (this.attribute[attributeID].ownImmunityFlyingText)
					{
						// own attribute flying text
						int group = FlyingTextGroup<FlyingTextSettings>.GetGroup(combatant);
						// Only the first group whose CheckCombatant accepts the combatant's group
						// shows its text, and break skips any later matches; if no group matches,
						// nothing appears.
						for (int i = 0; i < this.attribute[attributeID].immunityFlyingText.Length; i++)
						{
							if (this.attribute[attributeID].immunityFlyingText[i].CheckCombatant(group))
							{
								this.attribute[attributeID].immunityFlyingText[i].settings.ShowText(this.GetName(), combatant, flyingTextTargetObject, this.attribute[attributeID]);
								break;
							}
						}
					}
					else
					{
						// main flying text
						int group = FlyingTextGroup<FlyingTextSettings>.GetGroup(combatant);
						for (int i = 0; i < this.immunityFlyingText.Length; i++)
						{
							if (this.immunityFlyingText[i].CheckCombatant(group))
							{
								this.immunityFlyingText[i].settings.ShowText(
									this.attribute[attributeID].GetName(), combatant, flyingTextTargetObject, this.attribute[attributeID]);
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Limit the specified value based on the min/max values.
		/// </summary>
		/// <param name="value">Value.</param>
		public void Limit(ref float value)
		{
			// Clamps in place. With the default range of -500 to 500: 620 becomes 500, -800
			// becomes -500, and 40 is left as it is.
			if (value < this.minValue)
			{
				value = this.minValue;
			}
			else if (value > this.maxValue)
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
			// The code is the DefenceAttributeIcon prefix, the realID and a closing '#'.
			// DefenceSubAttribute.GetIconTextCode extends the same pattern with the sub-attribute
			// ID.
			return TextCode.DefenceAttributeIcon + realID + "#";
		}

		/// <summary>
		/// Format the specified value with the defined format.
		/// </summary>
		/// <param name="value">Value.</param>
		public string Format(float value)
		{
			// The attribute's own format applies only while ownValueFormat is set; otherwise the
			// global defence attribute format is used. Example: with format "0", 87.6 is shown as
			// "88".
			return value.ToString(this.ownValueFormat ? this.valueFormat : ORK.TextDisplaySettings.numberFormatting.defenceAttributeFormat);
		}
	}

	/// <summary>
	/// Defence Sub-Attribute setting.
	/// </summary>
	public class DefenceSubAttribute : BaseData, IContent, IContentSimple
	{
		#region Variables

		/// <summary>
		/// The default value of the sub-attribute before class or combatant overrides.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Value Settings")]
		[ORKEditorHelp("Start Value", "The start value of this sub-attribute.\n" +
						"Can be overridden by classes and combatants.", "")]
		public float startValue = 100;

		/// <summary>
		/// This field has no initializer, so it stays null unless the editor or SetData fills it.
		/// ShowImmunityFlyingText reads it only while ownImmunityFlyingText is true.
		/// </summary>
		[ORKEditorInfo(separator = true, endFoldout = true)]
		[ORKEditorArray(false, "Add Flying Text",
			"Add flying text settings.", "",
			"Remove",
			"Remove this flying text settings.", "",
			isCopy = true, isMove = true, foldout = true, foldoutText = new string[] {
			"Flying Text",
			"Define the flying texts that will be displayed and for which group they're used.",
			""
													})]
		[ORKEditorLayout("ownImmunityFlyingText", true, endCheckGroup = true, autoInit = true)]
		public FlyingTextGroup<FlyingTextSettings>[] immunityFlyingText;

		/// <summary>
		/// Chooses which texts ShowImmunityFlyingText uses: true uses this sub-attribute's
		/// immunityFlyingText, false uses the parent's.
		/// </summary>
		[ORKEditorInfo("Immunity Flying Text", "The flying text is displayed when a combatant is immunte to damage due to this attribute being 0 (attacker's attribute value).", "")]
		[ORKEditorHelp("Own Flying Text", "Override the defence attribute's immunity flying text.", "")]
		public bool ownImmunityFlyingText = false;

		// languages
		[ORKEditorArray(foldout = true, languageFoldout = true, dataType = ORKDataType.Text)]
		public LanguageContent[] languageInfo = ArrayHelper.CreateArray<LanguageContent>(ORK.Languages.Count);
		
		// IDs
		private int realID = 0;
		/// <summary>
		/// realID holds this sub-attribute's position in the parent's array and baseID the parent's
		/// ID. Both are set by DefenceAttributeSetting.SetSubIDs through ID and TypeID, and both
		/// feed GetIconTextCode.
		/// </summary>
		private int baseID = 0;

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.DefenceSubAttribute"/> class.
		/// </summary>
		public DefenceSubAttribute()
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.DefenceSubAttribute"/> class.
		/// </summary>
		/// <param name="name">Name.</param>
		public DefenceSubAttribute(string name)
		{
			// Creates one LanguageContent per configured language, all with the same name, so
			// every language index read by the getters below has an entry.
			this.languageInfo = new LanguageContent[ORK.Languages.Count];
			for (int j = 0; j < this.languageInfo.Length; j++)
			{
				this.languageInfo[j] = new LanguageContent(name);
			}
		}

		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// The stored 'ownImmunityNotification' value, when present, sets
			// ownImmunityFlyingText. It must be read before the next check, which builds the text
			// array only when that flag is true.
			if (data.Contains<bool>("ownImmunityNotification"))
			{
				data.Get("ownImmunityNotification", ref this.ownImmunityFlyingText);
			}

			// immunity
			if (this.ownImmunityFlyingText && data.Contains<DataObject>("immunityTextSettings"))
			{
				// As in the parent, a single stored entry becomes a one-element group array,
				// replacing any groups loaded before.
				this.immunityFlyingText = new FlyingTextGroup<FlyingTextSettings>[1];
				this.immunityFlyingText[0] = new FlyingTextGroup<FlyingTextSettings>();
				this.immunityFlyingText[0].settings.SetData(data.GetFile("immunityTextSettings"));
			}
		}

		/// <summary>
		/// Gets or sets the sub-ID (real ID).
		/// </summary>
		/// <value>The ID.</value>
		public int ID
		{
			get
			{
				return this.realID;
			}
			set
			{
				this.realID = value;
			}
		}

		/// <summary>
		/// Gets or sets the type identifier (defence attribute ID).
		/// </summary>
		/// <value>The type identifier.</value>
		public int TypeID
		{
			get
			{
				return this.baseID;
			}
			set
			{
				this.baseID = value;
			}
		}

		/// <summary>
		/// Gets the main setting (defence attribute).
		/// </summary>
		/// <returns>The type content.</returns>
		public IContentSimple GetTypeContent()
		{
			// Looks up the parent defence attribute by baseID, so it returns the right parent only
			// once SetSubIDs has set TypeID.
			return ORK.DefenceAttributes.Get(this.baseID);
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			// Reads the entry for the current game language; languageInfo needs an entry at that
			// index, as the named constructor provides.
			return this.languageInfo[ORK.Game.Language].GetName();
		}

		/// <summary>
		/// Gets the short name.
		/// </summary>
		/// <returns>The short name.</returns>
		public string GetShortName()
		{
			return this.languageInfo[ORK.Game.Language].GetShortName();
		}

		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <returns>The description.</returns>
		public string GetDescription()
		{
			return this.languageInfo[ORK.Game.Language].GetDescription();
		}

		/// <summary>
		/// Gets the icon text code.
		/// </summary>
		/// <returns>The icon text code.</returns>
		public string GetIconTextCode()
		{
			// Example: a sub-attribute with TypeID 3 and ID 1 gives the DefenceAttributeSubIcon
			// prefix followed by 3#1#.
			return TextCode.DefenceAttributeSubIcon + "" + this.baseID + "#"
				+ "" + this.realID + "#";
		}

		/// <summary>
		/// Gets the icon.
		/// </summary>
		/// <returns>The icon.</returns>
		public Texture GetIcon()
		{
			return this.languageInfo[ORK.Game.Language].GetIcon();
		}

		/// <summary>
		/// Gets the content.
		/// </summary>
		/// <returns>The content.</returns>
		public GUIContent GetContent()
		{
			return this.languageInfo[ORK.Game.Language].GetContent();
		}

		/// <summary>
		/// Gets the information text for the sub-attribute.
		/// </summary>
		/// <returns>The info.</returns>
		/// <param name="c">Combatant.</param>
		public string GetInfo(Combatant c)
		{
			// Returns an empty string whatever the combatant.
			return "";
		}
	}
}
