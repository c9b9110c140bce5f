/*
 * Configures a turn-order HUD: list options such as invert, selecting-combatant-first, start
 * offset and a length limit, plus per-combatant status elements, portrait, title, image and a
 * variable condition. SetData loads the base data, then fills the image, the HUDStatus elements
 * and layout offset values from the keys comOff, isRelativeComOff and comOffRelativeTo when they
 * are present. CreateContent builds a CombatantHUDContent and CreateInstance a
 * TurnOrderHUDInstance, and both receive this setting. IsVisible needs a running game, a
 * turn-based battle system, a battle in progress and passing variable conditions.
 */
using MivoDor.AI;
using MivoDor.UI;
using UnityEngine;

namespace MivoDor.UI
{
	public class TurnOrderHUDSetting : BaseHUDSetting
	{
		#region Variables

		[ORKEditorHelp("Display Empty Elements",
			"Empty HUD elements will be displayed.\n" +
			"If disabled, empty HUD elements will be hidden."),
		 ORKEditorInfo("Turn Order Settings",
			"Define the settings for this 'Turn Order' HUD.")]
		public bool emptyElements = false;
		[ORKEditorHelp("Hide Empty HUD",
			"Hide this HUD if it doesn't have anything to display.")]
		public bool hideEmptyHUD = false;
		[ORKEditorHelp("Ignore Flash",
			"This HUD wont be flashed by status value changes.\n" +
			"If disabled, the HUD will flash according to the "+
			"status value refresh/damage notifications.")]
		public bool noFlash = false;
		[ORKEditorHelp("Enable Drop",
			"This HUD will receive drag and drop actions.\n" +
			"Dropping a drag (e.g. an ability or item) will use "+
			"the action on the combatant the HUD belongs to.\n" +
			"'Shortcut' HUD elements don't require this option " +
			"to be enabled to change shortcuts using drag+drop.")]
		public bool enableDrop = false;
		[ORKEditorHelp("Allow Preview",
			"Takes preview values into account when showing the turn order.")]
		public bool allowPreview = false;
		[ORKEditorHelp("Min. Update Timeout (s)",
			"The time in seconds that'll at least be between 2 HUD udpates.\n" +
			"Use this setting to improve performance when a HUD is often udpated, " +
			"e.g. use 0.1 when displaying running reuse times in 'Shortcut' elements"+
			" with the '%r1' text code."),
		 ORKEditorLimit(0f, false)]
		public float minUpdateTimeout = 0;

		[ORKEditorHelp("Invert Order",
			"Invert the order when displaying the combatants.\n" +
			"The last combatant will be displayed first, the first will be displayed last.\n" +
			"If disabled, the combatants will be displayed in normal order."),
		 ORKEditorInfo(separator = true, labelText = "Layout Settings")]
		public bool invertGroup = false;
		[ORKEditorHelp("Add Selecting Combatant",
			"Add the combatant currently selecting actions.\n" +
			"The selecting combatant will be the first in the list.")]
		public bool addSelectingCombatant = true;
		/// <summary>
		/// ORKEditorLimit keeps the offset at 0 or above in the editor.
		/// </summary>
		[ORKEditorLimit(0, false),
		 ORKEditorHelp("Start Index Offset",
			"Define which combatant will be the first in the list.\n" +
			"You can use this settings to skip a defined quantity " +
			"of combatants at the start of the list.")]
		public int startOffset = 0;
		[ORKEditorHelp("Limit List Length",
			"Limit the quantity of displayed combatants in the turn order list.\n" +
			"If disabled, all combatants in the turn order will be displayed.\n" +
			"When using 'Multi Turns', the unlimited list will be as long " +
			"as needed to display each combatant at least once.")]
		public bool limitTurnOrder = false;
		/// <summary>
		/// ORKEditorLimit keeps this at 1 or above. The field is shown only while limitTurnOrder is
		/// on.
		/// </summary>
		[ORKEditorLimit(1, false),
		 ORKEditorLayout("limitTurnOrder", true, endCheckGroup = true), 
		 ORKEditorHelp("Maximum Length",
			"The maximum displayed combatants in the turn order.\n" +
			"When using 'Multi Turns', the list will be filled up to this quantity."),
		 ORKEditorInfo(indent = true)]
		public int turnOrderLimit = 10;
		/// <summary>
		/// Its type decides what GetLayout returns, and SetData may overwrite its relativeTo, type
		/// and offset.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public HUDLayoutSettings layout = new HUDLayoutSettings();

		[ORKEditorHelp("Show Portrait",
			"Show a portrait of the combatant."),
		 ORKEditorInfo(separator = true, labelText = "Portrait Settings")]
		public bool showPortrait = false;

		[ORKEditorLayout("showPortrait", true),
		 ORKEditorHelp("Portrait Type",
			"Select the portrait type that will be dispalyed.\n"+
			"The combatant needs to have a portrait with this type."),
		 ORKEditorInfo(ORKDataType.PortraitType)]
		public int portraitTypeID = 0;

		[ORKEditorHelp("Own Position",
			"Overrides the default, GUI box and combatant portrait position settings."),
		 ORKEditorInfo(separator = true, labelText = "Portrait Position")]
		public bool ownPortraitPosition = false;

		[ORKEditorLayout("ownPortraitPosition", true,
			 endCheckGroup = true, autoInit = true, endGroups = 2)]
		public PortraitPosition portraitPosition;

		[ORKEditorHelp("Show Title",
			"Display a title in the name box of the used GUI box."),
		 ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitle = false;

		/// <summary>
		/// Besides the standard codes, GetTitle also resolves the faction text codes listed in the
		/// label.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the HUD."),
		 ORKEditorInfo(endFoldout = true, expandWidth = true,
			label = new string[] {"%n = name, %sn = short name, %d == description, %i = icon",
				"%ft0% = faction text 0, %ft1% = faction text 1, ..."}),
		 ORKEditorArray(ORKDataType.Language),
		 ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] title;

		/// <summary>
		/// The only configurable check in IsVisible; the other checks come from the game and battle
		/// state.
		/// </summary>
		[ORKEditorInfo("Display Conditions",
			"Set when this HUD will be displayed.",
			endFoldout = true, labelText = "Variable Conditions")]
		public VariableCondition variableCondition = new VariableCondition();
		public HUDImageSettings image = new HUDImageSettings();

		[ORKEditorArray(false, "Add Status Element", "Adds a status element to this HUD.", "",
			 "Remove", "Removes this status element.", "",
			 foldout = true, isMove = true, isCopy = true,
			 foldoutText = new string[]{"Status Element",
				"Set the position, size, content and background image of this element.\n"+
				"The coordinates X=0, Y=0 are located at the upper left corner of the GUI box this HUD uses.",
				""})]
		public HUDStatus[] element = new HUDStatus[0];

		#endregion

		/// <summary>
		/// Defaults come from the field initializers. Title and portraitPosition have no
		/// initializer and are not set here.
		/// </summary>
		public TurnOrderHUDSetting()
			: base()
		{
		}

		public TurnOrderHUDSetting(DataObject data)
			: this()
		{
			this.SetData(data);
		}

		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// As in the tooltip setting, image settings are read from the same top-level data when
			// a showBackground bool exists.
			if (data.Contains<bool>("showBackground") == true)
			{
				// fix old image
				this.image.SetData(data);
			}
			// A stored combatantElement array replaces element with one freshly loaded HUDStatus
			// per entry. A null result from GetFileArray keeps the current elements.
			if (data.ContainsArray<DataObject>("combatantElement") == true)
			{
				DataObject[] dom = data.GetFileArray("combatantElement");
				if (dom != null)
				{
					this.element = new HUDStatus[dom.Length];
					for (int i = 0; i < this.element.Length; ++i)
					{
						this.element[i] = new HUDStatus();
						this.element[i].SetData(dom[i]);
					}
				}
			}

			// old offset
			if (data.ContainsArray<float>("comOff") == true)
			{
				// Reads only if comOff exists. isRelativeComOff stays false when its key is
				// missing, and the type switches to RelativeOffset only when it is true, otherwise
				// keeping the value from base.SetData. relativeTo is written straight into the
				// layout.
				bool isRelativeComOff = false;
				data.Get("isRelativeComOff", ref isRelativeComOff);
				data.Get<TextAnchor>("comOffRelativeTo", ref this.layout.relativeTo);

				if (isRelativeComOff == true)
				{
					this.layout.type = HUDLayoutType.RelativeOffset;
				}

				float[] f;
				if (data.Get("comOff", out f) == true)
				{
					this.layout.offset = ArrayHelper.GetVector2(f);
				}
			}
		}

		public override bool IsType(HUDType type)
		{
			return (type == HUDType.TurnOrder);
		}

		/// <summary>
		/// Unlike the tooltip setting, this checks layout.layout for null, so a GUILayout type
		/// without an assigned layout yields null instead of throwing.
		/// </summary>
		public override GUIBaseLayout GetLayout()
		{
			if (this.layout.type == HUDLayoutType.GUILayout &&
				this.layout.layout != null)
			{
				return this.layout.layout.GetScreen();
			}
			return null;
		}

		public override GUIBoxContent CreateContent(HUDSetting hud)
		{
			return new CombatantHUDContent(hud, this);
		}

		/// <summary>
		/// The instance is built around this setting.
		/// </summary>
		public override HUDInstance CreateInstance(HUDSetting settings)
		{
			return new TurnOrderHUDInstance(settings, this);
		}

		/// <summary>
		/// Standard codes are replaced first, then faction text codes. A Combatant resolves the
		/// faction codes through its own Faction. Other content and null content go through
		/// FactionSetting.ReplaceFactionTextsEmpty instead, since they have no faction to read
		/// from.
		/// </summary>
		public override string GetTitle(IContentSimple content)
		{
			if (this.useTitle == true)
			{
				if (content != null)
				{
					string title =
						this.title[ORK.Game.Language]
						.Replace("%n", content.GetName())
						.Replace("%sn", content.GetShortName())
						.Replace("%d", content.GetDescription())
						.Replace("%i", content.GetIconTextCode());
					if (content is Combatant)
					{
						return ((Combatant)content).Faction.ReplaceFactionTexts(title);
					}
					else
					{
						return FactionSetting.ReplaceFactionTextsEmpty(title);
					}
				}
				else
				{
					return FactionSetting.ReplaceFactionTextsEmpty(
						this.title[ORK.Game.Language]
						.Replace("%n", "")
						.Replace("%sn", "")
						.Replace("%d", "")
						.Replace("%i", ""));
				}
			}
			return "";
		}

		#region Static

		/// <summary>
		/// The instance argument is not read. Thanks to short-circuiting, the variable conditions
		/// are checked only while a turn-based battle is running in a running game.
		/// </summary>
		public override bool IsVisible(HUDInstance instance)
		{
			return (ORK.Game.Running == true &&
				ORK.Battle.IsTurnBased() == true &&
				ORK.Battle.IsBattleRunning() == true &&
				this.variableCondition.CheckVariables() == true);
		}

		public override bool HideEmptyHUD()
		{
			return this.hideEmptyHUD;
		}

		#endregion
	}
}
