/*
 * Draws an editor control for a formatted text field that switches between a read-only preview
 * (with Edit, Copy and Paste buttons) and an editing view (with Cancel, Ok, formatting buttons and
 * a text area). In the editing view, each button builds a text code string and passes it to
 * WrapText, InsertText or AddIconText. These splice the code into the text at the selection read
 * back from the text area's internal editor on the previous draw. The instance fields carry that
 * selection, the chosen toolbar page, the popup indices and the size values from one draw to the
 * next, and subMode, subData and subData2 are reused by all the data pages. The SubOption tables
 * drive SubDataSettings, which turns a popup index into a header, a text code and an entry number,
 * and AddIconText then appends an icon size suffix according to iconSizeMode.
 */
using System;
using System.Reflection;
using MivoDor;
using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/**
	 * The control of a text area.
	 */
	public class EditorTextAreaControl
	{
		/**
		 * Subscript structure.
		 */
		public class SubOption
		{
			/// <summary>
			/// Labels shown in the Data Type popup. The same index also reads textCode and isIcon,
			/// so the three arrays have the same length in every instance declared below, and
			/// SubDataSettings relies on that when it indexes them after clamping against this
			/// array only.
			/// </summary>
			public string[] option;
			/// <summary>
			/// Text code fragment placed between the caller's header and the entry number in
			/// SubDataSettings. For example, index 0 of subOptions gives the header, then
			/// TextCode.Name, then subData, then a closing #.
			/// </summary>
			public string[] textCode;
			/// <summary>
			/// True where the entry is an icon. SubDataSettings then draws the icon size controls
			/// and sends the code through AddIconText, so a size suffix can follow it, instead of
			/// through InsertText.
			/// </summary>
			public bool[] isIcon;

			/// <summary>
			/// Keeps the three given arrays as they are, without checking that their lengths match.
			/// </summary>
			public SubOption(string[] option, string[] textCode, bool[] isIcon)
			{
				this.option = option;
				this.textCode = textCode;
				this.isIcon = isIcon;
			}
		}

		/// <summary>
		/// Kinds of game data offered on the Data page. Edit matches dataMode against these in an
		/// if/else chain, so a value without a branch there shows only the popup and no Add
		/// controls. GameVariable gets a key field and type list instead of an entry popup.
		/// </summary>
		public enum TextAreaDataOptions
		{
			Ability,
			AbilityTree,
			AbilityType,
			AIBehaviour,
			AIRuleset,
			AIType,
			Area,
			AreaType,
			Armor,
			AttackAttribute,
			BattleGridCellType,
			Class,
			Combatant,
			CombatantType,
			ConsoleType,
			CraftingRecipe,
			CraftingType,
			Currency,
			DefenceAttribute,
			Difficulty,
			EquipmentPart,
			Faction,
			FactionBenefit,
			GameVariable,
			Item,
			ItemType,
			Language,
			Log,
			LogText,
			LogType,
			Quest,
			QuestTask,
			QuestType,
			ResearchType,
			ResearchTree,
			SceneObject,
			SceneObjectType,
			Shop,
			StatusEffect,
			StatusEffectType,
			StatusType,
			StatusValue,
			Teleport,
			Weapon,
		}

		/// <summary>
		/// Statistics offered on the Statistic page. Totals and battle counts insert a fixed code,
		/// per-entry statistics add a popup for subData, and Custom takes a typed index. Each value
		/// needs its own branch in Edit to get an Add button.
		/// </summary>
		public enum TextAreaStatisticOptions
		{
			BattlesEscaped,
			BattlesLost,
			BattlesTotal,
			BattlesWon,
			CreatedAIBehaviour,
			CreatedAIRuleset,
			CreatedArmor,
			CreatedCraftingRecipe,
			CreatedItem,
			CreatedTotal,
			CreatedWeapon,
			Custom,
			GainedAIBehaviour,
			GainedAIRuleset,
			GainedArmor,
			GainedCraftingRecipe,
			GainedItem,
			GainedTotal,
			GainedWeapon,
			Killed,
			KilledTotal,
			Used,
			UsedTotal,
		}

		/// <summary>
		/// Scroll offset of the text area while editing. It is passed into BeginScrollView and read
		/// back each draw, and its y is moved by Edit to keep the cursor in view after cursor moves
		/// or Return.
		/// </summary>
		public Vector2 scroll = Vector2.zero;

		/// <summary>
		/// Switches Edit between the preview and the editing view. The Edit Text button sets it;
		/// Cancel and Ok clear it.
		/// </summary>
		public bool editing = false;
		/// <summary>
		/// Snapshot of the text taken when editing starts. Cancel writes it back into the caller's
		/// string, and Ok empties it.
		/// </summary>
		public string originalText = "";

		/// <summary>
		/// Shows the second toolbar and the option page selected by buttonMode below the formatting
		/// buttons.
		/// </summary>
		public bool moreOptions = false;
		/// <summary>
		/// Index of the selected page in options or optionsActor: 0 is Colors through 10 Data, and
		/// 11 Actor exists only in the actor list used when optionType is 1.
		/// </summary>
		public int buttonMode = 0;
		/// <summary>
		/// Data kind chosen from the enum popup on the Data page. It picks which entry list and
		/// data type controls are drawn.
		/// </summary>
		public TextAreaDataOptions dataMode = TextAreaDataOptions.Ability;
		public TextAreaStatisticOptions statisticMode = TextAreaStatisticOptions.BattlesEscaped;
		/// <summary>
		/// Index of the data type popup. It is shared by the game variable, current area,
		/// attribute, faction and research tree pages and by SubDataSettings, so a value left by a
		/// longer list can exceed a shorter one. SubDataSettings clamps it for that reason.
		/// </summary>
		public int subMode = 0;
		/// <summary>
		/// Index of the selected color, combatant, item or other entry. It is shared by every page
		/// with an entry popup and written as the first number in most inserted codes.
		/// </summary>
		public int subData = 0;
		/// <summary>
		/// Second index for codes that need two numbers, such as a sub-attribute, a faction to
		/// compare with or a research item. It is written after subData and a # separator, and
		/// closed by another #.
		/// </summary>
		public int subData2 = 0;
		/// <summary>
		/// Key of the game variable to insert. The Add button for variables is only drawn while
		/// this is not empty.
		/// </summary>
		public string gvKey = "";
		/// <summary>
		/// Format string used by the Float with Format variable type. It is written after the key's
		/// closing # and closed with its own #.
		/// </summary>
		public string floatFormat = "00.0";
		/// <summary>
		/// Format string written into the local and UTC date codes, between the code prefix and #.
		/// </summary>
		public string dateFormat = "yyyy-MM-dd HH:mm:ss";
		/// <summary>
		/// Texture chosen for the resources icon code. Only its name goes into the text, and Edit
		/// reloads it by that name after each pick.
		/// </summary>
		public Texture resIcon;
		/// <summary>
		/// On the Area data page, selects the fixed current-area codes, which carry no area index,
		/// instead of an indexed area.
		/// </summary>
		public bool useCurrent = false;
		/// <summary>
		/// Font size written into the size code. Edit keeps it at 1 or more.
		/// </summary>
		public int fontSize = 20;
		/// <summary>
		/// Index of the custom statistic, typed by hand and kept at 0 or more.
		/// </summary>
		public int customStatistic = 0;
		/// <summary>
		/// Selection in the text area as character indices, normalised so that selectionStart is
		/// not after selectionEnd. It is read from the text area's internal editor after drawing
		/// and used by WrapText and InsertText on the following draw.
		/// </summary>
		public int selectionStart = 0;
		public int selectionEnd = 0;
		/// <summary>
		/// Set by WrapText and InsertText so the next focused draw moves the internal editor's
		/// cursor and selection to selectionStart and selectionEnd. It is cleared once applied.
		/// </summary>
		public bool updateSelections = false;
		/// <summary>
		/// Seconds written into the wait code. Edit keeps it at 0 or more.
		/// </summary>
		public float waitTime = 1.0f;
		/// <summary>
		/// Value written by both the X Position and X Offset buttons. yPosition serves the Y
		/// buttons the same way, so position and offset share one number per axis.
		/// </summary>
		public float xPosition = 0.0f;
		public float yPosition = 0.0f;
		/// <summary>
		/// Chooses which size suffix AddIconText appends. iconWidth and iconHeight are only drawn
		/// and used by the modes that need them, and IconSizeControls keeps both at 0 or more.
		/// </summary>
		public IconSizeType iconSizeMode = IconSizeType.OriginalSize;
		public int iconWidth = 100;
		public int iconHeight = 100;

		/// <summary>
		/// Toolbar labels for the default option type. The position of each label is the buttonMode
		/// value its page checks in Edit, for example 8 Statistic and 10 Data.
		/// </summary>
		public static string[] options = new string[]
		{
			"Colors", "Shadow", "Size", "Reset", "Last", "Special", "Icon", "Icon Size", "Statistic", "Custom", "Data"
		};
		/// <summary>
		/// The default labels plus Actor at index 11, shown when Edit gets optionType 1. It is the
		/// only way buttonMode can reach the actor page.
		/// </summary>
		public static string[] optionsActor = new string[]
		{
			"Colors", "Shadow", "Size", "Reset", "Last", "Special", "Icon", "Icon Size", "Statistic", "Custom",
			"Data", "Actor"
		};
		/// <summary>
		/// Labels for the game variable type. subMode 0 to 5 map in this order to the string, bool,
		/// float, float-as-int, formatted float and Vector3 variable codes.
		/// </summary>
		public static string[] variableOptions = new string[]
		{
			"String", "Bool", "Float", "Float as Int", "Float with Format", "Vector3"
		};
		/// <summary>
		/// Data types for attack and defence attributes. Entries 3 and 7 are the icons checked by
		/// CheckIconControls_2_3_4_Attribute_Currency_Quest, and entries from 3 on show the
		/// sub-attribute popup.
		/// </summary>
		public static string[] attributeOptions = new string[]
		{
			"Name", "Short Name", "Description", "Icon", "Sub Name", "Sub Short Name", "Sub Description", "Sub Icon"
		};
		/// <summary>
		/// Data types for research trees. Entries 3, 7 and 11 are the icons checked by
		/// CheckIconControls_Research, and entries from 6 on show the research item popup.
		/// </summary>
		public static string[] researchTreeOptions = new string[]
		{
			"Name", "Short Name", "Description", "Icon", "Type Name", "Type Short Name", "Type Description",
			"Type Icon", "Item Name", "Item Short Name", "Item Description", "Item Icon", "Item Quantity"
		};
		/// <summary>
		/// Data types for factions. Entries 3 and 9 are the icons checked by
		/// CheckIconControls_Faction, and entries from 3 on show a second faction popup.
		/// </summary>
		public static string[] factionOptions = new string[]
		{
			"Name", "Short Name", "Description", "Icon", "Sympathy (Float)", "Sympathy (Int)", "Benefit Name",
			"Benefit Short Name", "Benefit Description", "Benefit Icon"
		};

		/// <summary>
		/// Basic table of name, short name, description and icon, used by most type-like data such
		/// as area types, item types and classes.
		/// </summary>
		public static SubOption subOptions = new SubOption(
			new string[] {"Name", "Short Name", "Description", "Icon"},
			new string[] {TextCode.Name, TextCode.ShortName, TextCode.Description, TextCode.Icon},
			new bool[] {false, false, false, true});
		/// <summary>
		/// The basic table plus type name, short name, description and icon. Its icon entries at 3
		/// and 7 are why the current-area branch can reuse
		/// CheckIconControls_2_3_4_Attribute_Currency_Quest with these labels.
		/// </summary>
		public static SubOption subOptions2 = new SubOption(
			new string[] {"Name", "Short Name", "Description", "Icon", "Type Name", "Type Short Name",
				"Type Description", "Type Icon"},
			new string[] {TextCode.Name, TextCode.ShortName, TextCode.Description, TextCode.Icon,
			TextCode.TypeName, TextCode.TypeShortName, TextCode.TypeDescription, TextCode.TypeIcon},
			new bool[] {false, false, false, true, false, false, false, true});
		/// <summary>
		/// subOptions2 plus an In Inventory count at index 8; used for items.
		/// </summary>
		public static SubOption subOptions3 = new SubOption(
			new string[] {"Name", "Short Name", "Description", "Icon", "Type Name", "Type Short Name",
				"Type Description", "Type Icon",  "In Inventory"},
			new string[] {TextCode.Name, TextCode.ShortName, TextCode.Description, TextCode.Icon,
			TextCode.TypeName, TextCode.TypeShortName, TextCode.TypeDescription, TextCode.TypeIcon,
				TextCode.InInventory},
			new bool[] {false, false, false, true, false, false, false, true, false});
		/// <summary>
		/// subOptions3 plus an equipped state at index 9; used for weapons, armors, AI behaviours
		/// and AI rulesets.
		/// </summary>
		public static SubOption subOptions4 = new SubOption(
			new string[] {"Name", "Short Name", "Description", "Icon", "Type Name", "Type Short Name",
				"Type Description", "Type Icon",  "In Inventory", "Equipped"},
			new string[] {TextCode.Name, TextCode.ShortName, TextCode.Description, TextCode.Icon,
			TextCode.TypeName, TextCode.TypeShortName, TextCode.TypeDescription, TextCode.TypeIcon,
				TextCode.InInventory, TextCode.IsEquipped},
			new bool[] {false, false, false, true, false, false, false, true, false, false});

		/// <summary>
		/// Actor data table. The class and faction entries use literal text code fragments rather
		/// than TextCode constants, and the icons sit at 3, 7 and 11.
		/// </summary>
		public static SubOption actorOptions = new SubOption(
			new string[] {"Name", "Short Name", "Description", "Icon", "Class Name", "Class Short Name",
				"Class Description", "Class Icon", "Faction Name", "Faction Short Name",
				"Faction Description", "Faction Icon"},
			new string[] {TextCode.Name, TextCode.ShortName, TextCode.Description, TextCode.Icon,
			"class", "shortclass", "classdesc",
			"classicon", "faction", "shortfaction",
				"factiondesc", "factionicon"},
			new bool[] {false, false, false, true, false, false, false, true, false, false, false, true});

		/// <summary>
		/// subOptions3 plus an exchange rate entry whose code is a literal fragment; used for
		/// currencies.
		/// </summary>
		public static SubOption currencyOptions = new SubOption(
			new string[] {"Name", "Short Name", "Description", "Icon", "Type Name", "Type Short Name",
				"Type Description", "Type Icon",  "In Inventory", "Exchange Rate"},
			new string[] {TextCode.Name, TextCode.ShortName, TextCode.Description, TextCode.Icon,
			TextCode.TypeName, TextCode.TypeShortName, TextCode.TypeDescription, TextCode.TypeIcon,
				TextCode.InInventory, "rate"},
			new bool[] {false, false, false, true, false, false, false, true, false, false});

		/// <summary>
		/// subOptions2 plus a quest text entry whose code is a literal fragment; used for quests.
		/// </summary>
		public static SubOption questOptions = new SubOption(
			new string[] {"Name", "Short Name", "Description", "Icon", "Type Name", "Type Short Name",
				"Type Description", "Type Icon", "Text"},
			new string[] {TextCode.Name, TextCode.ShortName, TextCode.Description, TextCode.Icon,
			TextCode.TypeName, TextCode.TypeShortName, TextCode.TypeDescription, TextCode.TypeIcon,
				"text"},
			new bool[] {false, false, false, true, false, false, false, true, false});

		/// <summary>
		/// True when subMode points at an icon entry of a list with icons at 3 and 7, as in
		/// subOptions2 and attributeOptions. Callers use it to decide whether to draw the icon size
		/// controls before Add.
		/// </summary>
		private bool CheckIconControls_2_3_4_Attribute_Currency_Quest()
		{
			return subMode == 3 || subMode == 7;
		}

		/// <summary>
		/// Icon positions of researchTreeOptions: the tree icon, the type icon and the item icon.
		/// </summary>
		private bool CheckIconControls_Research()
		{
			return subMode == 3 || subMode == 7 || subMode == 11;
		}

		/// <summary>
		/// Icon positions of factionOptions: the faction icon and the benefit icon.
		/// </summary>
		private bool CheckIconControls_Faction()
		{
			return subMode == 3 || subMode == 9;
		}

		/// <summary>
		/// Puts begin before the selection and end after it, so a style, color, shadow or size code
		/// covers only the selected text. With no selection, only begin is inserted at the cursor
		/// and no closing code is added.
		/// </summary>
		private void WrapText(ref string text, string begin, string end)
		{
			// Clamps selectionStart to 0 through text.Length, because the stored selection can
			// come from an older or longer text, and string.Insert throws outside that range.
			if (selectionStart < 0)
			{
				selectionStart = 0;
			}
			else if(selectionStart > text.Length)
			{
				selectionStart = text.Length;
			}
			// A negative or reversed end collapses onto the start, and an end past the text is cut
			// to its length, so both indices are valid insert positions below.
			if (selectionEnd < selectionStart || selectionEnd < 0)
			{
				selectionEnd = selectionStart;
			}
			else if(selectionEnd > text.Length)
			{
				selectionEnd = text.Length;
			}
			// The end code goes in first so selectionStart still points at the same character.
			// Example: text abcdef, selection 1 to 4, begin of three characters: end goes in at 4,
			// then begin at 1, and the selection becomes 4 to 7, still covering bcd.
			if(selectionStart != selectionEnd)
			{
				text = text.Insert(selectionEnd, end);
			}
			text = text.Insert(selectionStart, begin);
			// Both indices move by begin's length so the selection keeps covering the original
			// text. The flag then pushes that selection into the text area on the next focused
			// draw.
			selectionStart += begin.Length;
			selectionEnd += begin.Length;
			updateSelections = true;
		}

		/// <summary>
		/// Inserts at selectionStart without removing the selected text. It uses the same clamps as
		/// WrapText so the insert index lies within the text.
		/// </summary>
		private void InsertText(ref string text, string insert)
		{
			if (selectionStart < 0)
			{
				selectionStart = 0;
			}
			else if(selectionStart > text.Length)
			{
				selectionStart = text.Length;
			}
			if (selectionEnd < selectionStart || selectionEnd < 0)
			{
				selectionEnd = selectionStart;
			}
			else if(selectionEnd > text.Length)
			{
				selectionEnd = text.Length;
			}
			// Example: text abc with selection 1 to 2 and insert XY gives aXYbc, and the selection
			// moves to 3 to 4, still on b.
			text = text.Insert(selectionStart, insert);
			selectionStart += insert.Length;
			selectionEnd += insert.Length;
			updateSelections = true;
		}

		/// <summary>
		/// Draws the data type popup and Add button for one SubOption table. The code is built from
		/// header, the chosen textCode, subData and a closing #. The caller draws the entry popup
		/// that sets subData before calling this.
		/// </summary>
		private void SubDataSettings(ref string text, string header, SubOption options)
		{
			// subMode is shared with other modes and can be out of range for this option list when
			// it comes from a longer list, so it is reset to the first entry in that case.
			if(subMode < 0 || subMode >= options.option.Length)
			{
				subMode = 0;
			}
			// The popup writes the chosen index into subMode, which then picks the icon flag and
			// text code below in the same draw.
			ORKEditor.NoTitlePopup("Data Type", ref subMode, options.option,
				"Select the type of the data that should be added.");
			// Icon entries show the size controls here, so the suffix AddIconText appends can be
			// set before pressing Add.
			if (options.isIcon[subMode])
			{
				IconSizeControls();
			}
			if (ORKEditor.MicroButton2("Add", "Add the selected data."))
			{
				if(options.isIcon[subMode])
				{
					// Example: with subOptions2, subMode 3 and subData 5, the code is header,
					// TextCode.Icon, 5 and #, followed by the size suffix from iconSizeMode.
					AddIconText(ref text, header + options.textCode[subMode] + subData + "#");
				}
				else
				{
					InsertText(ref text, header + options.textCode[subMode] + subData + "#");
				}
			}
		}

		/// <summary>
		/// Inserts the icon code followed by a size suffix chosen by iconSizeMode: nothing for the
		/// original size, a width or height attachment with its number, or both numbers. Each
		/// suffix ends with #. A mode not listed here inserts nothing.
		/// </summary>
		private void AddIconText(ref string text, string icon)
		{
			if(iconSizeMode == IconSizeType.OriginalSize)
			{
				InsertText(ref text, icon);
			}
			else if(iconSizeMode == IconSizeType.WidthScale)
			{
				InsertText(ref text, icon + TextCode.IconWidthAttach + iconWidth + "#");
			}
			else if(iconSizeMode == IconSizeType.HeightScale)
			{
				InsertText(ref text, icon + TextCode.IconHeightAttach + iconHeight + "#");
			}
			else if(iconSizeMode == IconSizeType.WidthAndHeight)
			{
				InsertText(ref text, icon + TextCode.IconWidthAttach + iconWidth + TextCode.IconHeight +
					iconHeight + "#");
			}
		}

		/// <summary>
		/// Draws the size mode popup and, only for modes that use them, the width and height
		/// fields. Each value is clamped to 0 or more. Callers draw this before their Add button so
		/// AddIconText reads current values.
		/// </summary>
		private void IconSizeControls()
		{
			ORKEditor.NoTitleEnumPopup("Icon Size", ref iconSizeMode,
				"Select the icon size definition that will be used.");
			if(IconSizeType.WidthScale == iconSizeMode || IconSizeType.WidthAndHeight == iconSizeMode)
			{
				ORKEditor.NoTitleField("Icon Width", ref iconWidth,
					"Select the font size that will be used.", "", ORKEditor.W_MICRO_BUTTON);
				if(iconWidth < 0)
				{
					iconWidth = 0;
				}
			}
			if(IconSizeType.HeightScale == iconSizeMode || IconSizeType.WidthAndHeight == iconSizeMode)
			{
				ORKEditor.NoTitleField("Icon Width", ref iconHeight,
					"Select the font size that will be used.", "", ORKEditor.W_MICRO_BUTTON);
				if(iconHeight < 0)
				{
					iconHeight = 0;
				}
			}
		}

		/**
		 * Edit ui displaying for a text.
		 *
		 * @param	name			Name of the text area, used to define the control identifier.
		 * @param	text			Text of the text area.
		 * @param	helpText		Help text displayed next to the title.
		 * @param	helpInfo		Help information displayed in the help box.
		 * @param	baseEditor		The editor base that is may getting the help url of and is getting dirty.
		 * @param	optionType		Option type: 0 = default, 1 = actor.
		 */
		public void Edit(string name, ref string text, string helpText, string helpInfo,
			BaseEditor baseEditor, int optionType)
		{
			// Draws either the editing view or the preview inside one vertical group. text is
			// passed by ref, so each button, edit, cancel or paste changes the caller's string
			// directly.
			EditorGUILayout.BeginVertical();
			
			EditorGUILayout.Separator();

			// While editing, every button is drawn before the text area, so the buttons act on the
			// selection stored from the previous draw, not this one.
			if(editing)
			{
				EditorGUILayout.BeginHorizontal();
				ORKEditor.BoldLabel(name);
				ORKEditor.CheckHelpText(name, helpText, helpInfo);
				if(ORKEditor.MicroButton2("Cancel", "Cancels editing the text and restores the previous text."))
				{
					editing = false;
					// Cancel puts back the text captured when editing started, dropping every
					// change made since.
					text = originalText;
				}
				if(ORKEditor.MicroButton2("Ok", "Accepts the changes and ends editing the text."))
				{
					editing = false;
					// Ok keeps the current text and only clears the snapshot.
					originalText = "";
				}
				GUILayout.FlexibleSpace();
				EditorGUILayout.EndHorizontal();

				/* controls start.
				 */
				EditorGUILayout.Separator();

				EditorGUILayout.BeginHorizontal();
				if(ORKEditor.MicroButton2("Normal", "Use 'Normal' font style."))
				{
					// Style buttons wrap the selection and close it with the last-style code, so
					// the style ends right after the selected text.
					WrapText(ref text, TextCode.TextStyle_Normal, TextCode.LastStyle);
				}
				if(ORKEditor.MicroButton2("Bold", "Use 'Bold' font style."))
				{
					WrapText(ref text, TextCode.TextStyle_Bold, TextCode.LastStyle);
				}
				if(ORKEditor.MicroButton2("Italic", "Use 'Italic' font style."))
				{
					WrapText(ref text, TextCode.TextStyle_Italic, TextCode.LastStyle);
				}
				if(ORKEditor.MicroButton2("B/I", "Use 'Bold and Italic' font style."))
				{
					WrapText(ref text, TextCode.TextStyle_BoldItalic, TextCode.LastStyle);
				}

				EditorGUILayout.Separator();

				// Alignment codes are only inserted at the cursor. No closing code is added here,
				// so they apply from that point on.
				if(ORKEditor.MicroButton2("Left", "Align the text left."))
				{
					InsertText(ref text, TextCode.TextAlign_Left);
				}
				if(ORKEditor.MicroButton2("Center", "Align the text center."))
				{
					InsertText(ref text, TextCode.TextAlign_Center);
				}
				if(ORKEditor.MicroButton2("Right", "Align the text right."))
				{
					InsertText(ref text, TextCode.TextAlign_Right);
				}

				EditorGUILayout.Separator();

				if(ORKEditor.MicroButton2("Top", "Align the text line at the top."))
				{
					InsertText(ref text, TextCode.TextAlign_Top);
				}
				if(ORKEditor.MicroButton2("Middle", "Align the text line in the middle."))
				{
					InsertText(ref text, TextCode.TextAlign_Middle);
				}
				if(ORKEditor.MicroButton2("Bottom", "Align the text at the bottom."))
				{
					InsertText(ref text, TextCode.TextAlign_Bottom);
				}

				EditorGUILayout.Separator();
				
				// Toggles moreOptions, which shows the option toolbar and the selected page below.
				ORKEditor.ToggleButton("More", ref moreOptions, "Display more text options.");
				
				GUILayout.FlexibleSpace();
				EditorGUILayout.EndHorizontal();

				if(moreOptions)
				{
					EditorGUILayout.Separator();

					EditorGUILayout.BeginHorizontal();
					// Picks the label set for the toolbar. The returned index is stored in
					// buttonMode and selects the page drawn below.
					if(optionType == 1)
					{
						buttonMode = GUILayout.Toolbar(buttonMode, optionsActor);
					}
					else
					{
						buttonMode = GUILayout.Toolbar(buttonMode, options);
					}
					GUILayout.FlexibleSpace();
					EditorGUILayout.EndHorizontal();

					EditorGUILayout.Separator();

					EditorGUILayout.BeginHorizontal();
					if(buttonMode == 0) /**< Colors */
					{
						// Colors and Shadow share subData as the color index from the color list.
						// The color code carries that index and #, and the selection is closed
						// with the matching last code.
						ORKEditor.NoTitlePopup("Text Color", ref subData,
							ORK.Colors.GetNames(true),
							"Select the text color that should be used.");
						if(ORKEditor.MicroButton2("Add", "Use the selected text color."))
						{
							WrapText(ref text, TextCode.TextColor + subData + "#", TextCode.LastColor);
						}
					}
					else if (buttonMode == 1) /**< Shadow */
					{
						ORKEditor.NoTitlePopup("Shadow Color", ref subData,
							ORK.Colors.GetNames(true),
							"Select the shadow color that should be used.");
						if(ORKEditor.MicroButton2("Add", "Use the selected shadow color."))
						{
							WrapText(ref text, TextCode.TextShadow + subData + "#", TextCode.LastShadow);
						}
					}
					else if (buttonMode == 2) /**< Size */
					{
						ORKEditor.NoTitleField("Font Size", ref fontSize, 
							"Select the font size that will be used.", "", ORKEditor.W_MICRO_BUTTON);
						// The size is raised to 1 when set lower, before it can be written into
						// the size code.
						if(fontSize < 1)
						{
							fontSize = 1;
						}
						if(ORKEditor.MicroButton2("Add", "Use the selected font size."))
						{
							WrapText(ref text, TextCode.TextSize + fontSize + "#", TextCode.LastSize);
						}
					}
					else if (buttonMode == 3) /**< Reset */
					{
						// The Reset page inserts fixed codes at the cursor that return one or all
						// format aspects to their defaults.
						if(ORKEditor.MicroButton2("All", "Reset to the default text format."))
						{
							InsertText(ref text, TextCode.ResetFormat);
						}
						if(ORKEditor.MicroButton2("Color", "Reset to the default text color."))
						{
							InsertText(ref text, TextCode.ResetColor);
						}
						if(ORKEditor.MicroButton2("Shadow", "Reset to the default shadow color."))
						{
							InsertText(ref text, TextCode.ResetShadow);
						}
						if(ORKEditor.MicroButton2("Size", "Reset to the default font size."))
						{
							InsertText(ref text, TextCode.ResetSize);
						}
						if(ORKEditor.MicroButton2("Style", "Reset to the default font style."))
						{
							InsertText(ref text, TextCode.ResetStyle);
						}
						if(ORKEditor.MicroButton2("Align", "Reset to the default text alignment (horizontal)."))
						{
							InsertText(ref text, TextCode.ResetAlignment);
						}
						if(ORKEditor.MicroButton2("VAlign", "Reset to the default text line alignment (vertical)."))
						{
							InsertText(ref text, TextCode.ResetVAlignment);
						}
					}
					else if (buttonMode == 4) /**< Last */
					{
						// The Last page inserts fixed codes at the cursor that switch back to the
						// previously used format, color, shadow, size, style or alignment.
						if(ORKEditor.MicroButton2("All", "Use the last used text format."))
						{
							InsertText(ref text, TextCode.LastFormat);
						}
						if(ORKEditor.MicroButton2("Color", "Use the last used text color."))
						{
							InsertText(ref text, TextCode.LastColor);
						}
						if(ORKEditor.MicroButton2("Shadow", "Use the last used shadow color."))
						{
							InsertText(ref text, TextCode.LastShadow);
						}
						if(ORKEditor.MicroButton2("Size", "Use the last used font size."))
						{
							InsertText(ref text, TextCode.LastSize);
						}
						if(ORKEditor.MicroButton2("Style", "Use the last used font style."))
						{
							InsertText(ref text, TextCode.LastStyle);
						}
						if(ORKEditor.MicroButton2("Align", "Use the last used text alignment (horizontal)."))
						{
							InsertText(ref text, TextCode.LastAlignment);
						}
						if(ORKEditor.MicroButton2("VAlign", "Use the last used text line alignment (vertical)."))
						{
							InsertText(ref text, TextCode.LastVAlignment);
						}
					}
					else if (buttonMode == 5) /**< Special */
					{
						// The Special page has fixed codes laid out in several rows. Each row
						// break ends one horizontal group and opens another, so the single
						// EndHorizontal after the pages still closes the last row.
						if(ORKEditor.MicroButton2("Time", "Add the current game time to the text."))
						{
							InsertText(ref text, TextCode.GameTime);
						}
						if(ORKEditor.MicroButton2("#", "Add a # to the text."))
						{
							InsertText(ref text, TextCode.Sharp);
						}
						if(ORKEditor.MicroButton2("%", "Add a % to the text."))
						{
							InsertText(ref text, TextCode.Percent);
						}
						if(ORKEditor.SmallButton2("Page End", "Add a page end."))
						{
							InsertText(ref text, TextCode.NextPage);
						}
						if(ORKEditor.SmallButton2("Turn",
							"Add the current turn/phase of a running battle.\nThe turn will only be changed in 'Turn Based' and 'Phase' type battles."
						))
						{
							InsertText(ref text, TextCode.BattleTurn);
						}
						EditorGUILayout.EndHorizontal();
						EditorGUILayout.BeginHorizontal();

						if(ORKEditor.SmallButton2("Inventory",
							"Add the quantity of a selected item, weapon or armor in the player inventory."))
						{
							InsertText(ref text, TextCode.Inventory);
						}
						if(ORKEditor.SmallButton2("Equipped",
							"Add the quantity of a selected weapon or armor currently equipped by the player group."))
						{
							InsertText(ref text, TextCode.Equipped);
						}
						if(ORKEditor.SmallButton2("Buy Price",
							"Add the buy price of a selected item, weapon or armor."))
						{
							InsertText(ref text, TextCode.BuyPrice);
						}
						if(ORKEditor.SmallButton2("Sell Price",
							"Add the sell price of a selected item, weapon or armor."))
						{
							InsertText(ref text, TextCode.SellPrice);
						}
						if(ORKEditor.SmallButton2("Sort Name",
							"Add the name of the current sorting option of a focused menu screen or shop."))
						{
							InsertText(ref text, TextCode.CurrentSortingName);
						}
						if(ORKEditor.SmallButton2("Sort Desc",
							"Add the description of the current sorting option of a focused menu screen or shop."))
						{
							InsertText(ref text, TextCode.CurrentSortingDescription);
						}
						EditorGUILayout.EndHorizontal();
						EditorGUILayout.BeginHorizontal();

						if(ORKEditor.SmallButton2("Player Size",
							"Add the number of combatants in the player group."))
						{
							InsertText(ref text, TextCode.PlayerGroupSize);
						}
						if(ORKEditor.SmallButton2("Battle Size",
							"Add the number of combatants in the player's battle group."))
						{
							InsertText(ref text, TextCode.PlayerGroupBattleSize);
						}
						if(ORKEditor.SmallButton2("Max Battle Size",
							"Add the maximum size of the player's battle group."))
						{
							InsertText(ref text, TextCode.PlayerGroupMaxBattleSize);
						}
						if(ORKEditor.SmallButton2("Reserve Size",
							"Add the number of combatants in the player's battle reserve."))
						{
							InsertText(ref text, TextCode.PlayerGroupReserveSize);
						}
						if(ORKEditor.SmallButton2("Max Reserve Size",
							"Add the maximum size of the player's battle reserve."))
						{
							InsertText(ref text, TextCode.PlayerGroupMaxReserveSize);
						}
						EditorGUILayout.EndHorizontal();
						EditorGUILayout.BeginHorizontal();

						if(ORKEditor.SmallButton2("Wait (s)", "Add a wait when displaying a text using text typing."))
						{
							// The wait code writes waitTime as text followed by #. The field after
							// the button sets the value for the next press.
							InsertText(ref text, TextCode.Wait + waitTime + "#");
						}
						ORKEditor.NoTitleField("Wait Time (s)", ref waitTime,
							"Set the time in seconds that will be waited.", "", ORKEditor.W_MICRO_BUTTON);
						// Negative waits are raised to 0.
						if(waitTime < 0.0f)
						{
							waitTime = 0.0f;
						}

						// X Position and X Offset both write xPosition and differ only in the code
						// prefix. The same pairing holds for the Y buttons with yPosition.
						if(ORKEditor.SmallButton2("X Position",
							"Define the X position (horizontal position) of the following text."))
						{
							InsertText(ref text, TextCode.X + xPosition + "#");
						}
						if(ORKEditor.SmallButton2("X Offset",
							"Define the X offset (horizontal offset) of the following text to the current text."))
						{
							InsertText(ref text, TextCode.OffsetX + xPosition + "#");
						}
						ORKEditor.NoTitleField("X Positon/Offset", ref xPosition,
							"Define the X position/offset (horizontal position/offset) of the following text.", "",
							ORKEditor.W_MICRO_BUTTON);

						if(ORKEditor.SmallButton2("Y Position",
							"Define the Y position (vertical position) of the following text."))
						{
							InsertText(ref text, TextCode.Y + yPosition + "#");
						}
						if(ORKEditor.SmallButton2("Y Offset",
							"Define the Y offset (vertical offset) of the following text to the current text."))
						{
							InsertText(ref text, TextCode.OffsetY + yPosition + "#");
						}
						ORKEditor.NoTitleField("Y Positon/Offset", ref yPosition,
							"Define the Y position/offset (vertical position/offset) of the following text.", "",
							ORKEditor.W_MICRO_BUTTON);

						GUILayout.FlexibleSpace();
						EditorGUILayout.EndHorizontal();
						EditorGUILayout.BeginHorizontal();

						// The date format is written into the code as typed, between the local or
						// UTC date prefix and #, using the .NET custom date and time format
						// strings.
						dateFormat = EditorGUILayout.TextField("Date Format", dateFormat, ORKEditor.WIDTH);
						if(ORKEditor.SmallButton2("Add Date",
							"Add the current real date and time of the current locale to the text using the defined format.\nE.g.: yyyy-MM-dd H:mm:ss formats to 2017-01-22 17:05:01.\nSee the C# date and time format options for details."
						))
						{
							InsertText(ref text, TextCode.DateLocal + dateFormat + "#");
						}
						if(ORKEditor.SmallButton2("Add Date UTC",
							"Add the current real date and time in UTC to the text using the defined format.\nE.g.: yyyy-MM-dd H:mm:ss formats to 2017-01-22 17:05:01.\nSee the C# date and time format options for details."
						))
						{
							InsertText(ref text, TextCode.DateUTC + dateFormat + "#");
						}
					}
					else if(buttonMode == 6) /**< Icon */
					{
						// Picks a texture, then reloads it through Resources.Load by name only. A
						// texture that cannot be found that way comes back null, which disables
						// the size controls and Add Icon below.
						ORKEditor.Field("Resources Icon", ref resIcon,
							"Select an icon located in a resources folder (no sub-folder).", "",
							null, baseEditor);
						if(resIcon != null)
						{
							resIcon = Resources.Load(resIcon.name, typeof(Texture)) as Texture;
						}
						EditorGUI.BeginDisabledGroup(resIcon == null);
						IconSizeControls();
						if(ORKEditor.SmallButton2("Add Icon", "Adds the icon to the text."))
						{
							// Only the texture name goes into the code, closed by # and followed
							// by the icon size suffix from AddIconText.
							AddIconText(ref text, TextCode.ResourcesIcon + resIcon.name + "#");
						}
						EditorGUI.EndDisabledGroup();
					}
					else if(buttonMode == 7) /**< Icon Size */
					{
						// Icon Size inserts a default size code that applies to icons from this
						// position on, with the same suffix rules as single icons.
						IconSizeControls();
						if(ORKEditor.SmallButton2("Add Icon Size",
							"Adds the default icon size for all icons from this text position forward."))
						{
							AddIconText(ref text, TextCode.IconSize + "#");
						}
					}
					else if (buttonMode == 8) /**< Statistic */
					{
						// Statistic page: totals and battle counts insert a fixed code. Per-entry
						// statistics show a popup that sets subData and add that index followed by
						// #.
						statisticMode = (TextAreaStatisticOptions)EditorGUILayout.EnumPopup(statisticMode,
							ORKEditor.WIDTH_150);
						if(TextAreaStatisticOptions.KilledTotal == statisticMode)
						{
							if(ORKEditor.MicroButton2("Add", "Add the quantity of total killed enemies."))
							{
								InsertText(ref text, TextCode.Statistic_KilledTotal);
							}
						}
						else if(TextAreaStatisticOptions.Killed == statisticMode)
						{
							// Killed statistics pick the combatant from the combatant list; item,
							// weapon, armor, AI and recipe statistics below each use their own
							// list in the same way.
							ORKEditor.NoTitlePopup("Combatant", ref subData, ORK.Combatants.GetNames(true),
								"Select the combatant that will be used.");
							if(ORKEditor.MicroButton2("Add",
								"Add the quantity of killed enemies of the selected combatant."))
							{
								InsertText(ref text, TextCode.Statistic_KilledEnemy + subData + "#");
							}
						}
						else if(TextAreaStatisticOptions.UsedTotal == statisticMode)
						{
							if(ORKEditor.MicroButton2("Add", "Add the quantity of total used items."))
							{
								InsertText(ref text, TextCode.Statistic_UsedTotal);
							}
						}
						else if(TextAreaStatisticOptions.Used == statisticMode)
						{
							ORKEditor.NoTitlePopup("Item", ref subData, ORK.Items.GetNames(true),
								"Select the item that will be used.");
							if(ORKEditor.MicroButton2("Add",
								"Add the quantity of used items of the selected item."))
							{
								InsertText(ref text, TextCode.Statistic_UsedItem + subData + "#");
							}
						}
						else if(TextAreaStatisticOptions.CreatedTotal == statisticMode)
						{
							if(ORKEditor.MicroButton2("Add", "Add the quantity of total created items."))
							{
								InsertText(ref text, TextCode.Statistic_CreatedTotal);
							}
						}
						else if(TextAreaStatisticOptions.CreatedItem == statisticMode)
						{
							ORKEditor.NoTitlePopup("Item", ref subData, ORK.Items.GetNames(true),
								"Select the item that will be used.");
							if(ORKEditor.MicroButton2("Add",
								"Add the quantity of created items of the selected item."))
							{
								InsertText(ref text, TextCode.Statistic_CreatedItem + subData + "#");
							}
						}
						else if(TextAreaStatisticOptions.CreatedWeapon == statisticMode)
						{
							ORKEditor.NoTitlePopup("Weapon", ref subData, ORK.Weapons.GetNames(true),
								"Select the weapon that will be used.");
							if(ORKEditor.MicroButton2("Add",
								"Add the quantity of created weapons of the selected weapon."))
							{
								InsertText(ref text, TextCode.Statistic_CreatedWeapon + subData + "#");
							}
						}
						else if(TextAreaStatisticOptions.CreatedArmor == statisticMode)
						{
							ORKEditor.NoTitlePopup("Armor", ref subData, ORK.Armors.GetNames(true),
								"Select the armor that will be used.");
							if(ORKEditor.MicroButton2("Add",
								"Add the quantity of created armors of the selected armor."))
							{
								InsertText(ref text, TextCode.Statistic_CreatedArmor + subData + "#");
							}
						}
						else if(TextAreaStatisticOptions.CreatedAIBehaviour == statisticMode)
						{
							ORKEditor.NoTitlePopup("AI Behaviour", ref subData, ORK.AIBehaviours.GetNames(true),
								"Select the AI behaviour that will be used.");
							if(ORKEditor.MicroButton2("Add",
								"Add the quantity of created AI behaviours of the selected AI behaviour."))
							{
								InsertText(ref text, TextCode.Statistic_CreatedAIBehaviour + subData + "#");
							}
						}
						else if(TextAreaStatisticOptions.CreatedAIRuleset == statisticMode)
						{
							ORKEditor.NoTitlePopup("AI Ruleset", ref subData, ORK.AIRulesets.GetNames(true),
								"Select the AI ruleset that will be used.");
							if(ORKEditor.MicroButton2("Add",
								"Add the quantity of created AI rulesets of the selected AI ruleset."))
							{
								InsertText(ref text, TextCode.Statistic_CreatedAIRuleset + subData + "#");
							}
						}
						else if(TextAreaStatisticOptions.CreatedCraftingRecipe == statisticMode)
						{
							ORKEditor.NoTitlePopup("Crafting Recipe", ref subData, ORK.CraftingRecipes.GetNames(true),
								"Select the crafting recipe that will be used.");
							if(ORKEditor.MicroButton2("Add",
								"Add the quantity of created crafting recipes of the selected recipe."))
							{
								InsertText(ref text, TextCode.Statistic_CreatedCraftingRecipe + subData + "#");
							}
						}
						else if(TextAreaStatisticOptions.GainedTotal == statisticMode)
						{
							if(ORKEditor.MicroButton2("Add", "Add the quantity of total gained items."))
							{
								InsertText(ref text, TextCode.Statistic_GainedTotal);
							}
						}
						else if(TextAreaStatisticOptions.GainedItem == statisticMode)
						{
							ORKEditor.NoTitlePopup("Item", ref subData, ORK.Items.GetNames(true),
								"Select the item that will be used.");
							if(ORKEditor.MicroButton2("Add",
								"Add the quantity of gained items of the selected item."))
							{
								InsertText(ref text, TextCode.Statistic_GainedItem + subData + "#");
							}
						}
						else if(TextAreaStatisticOptions.GainedWeapon == statisticMode)
						{
							ORKEditor.NoTitlePopup("Weapon", ref subData, ORK.Weapons.GetNames(true),
								"Select the weapon that will be used.");
							if(ORKEditor.MicroButton2("Add",
								"Add the quantity of gained weapons of the selected weapon."))
							{
								InsertText(ref text, TextCode.Statistic_GainedWeapon + subData + "#");
							}
						}
						else if(TextAreaStatisticOptions.GainedArmor == statisticMode)
						{
							ORKEditor.NoTitlePopup("Armor", ref subData, ORK.Armors.GetNames(true),
								"Select the armor that will be used.");
							if(ORKEditor.MicroButton2("Add",
								"Add the quantity of gained armors of the selected armor."))
							{
								InsertText(ref text, TextCode.Statistic_GainedArmor + subData + "#");
							}
						}
						else if(TextAreaStatisticOptions.GainedAIBehaviour == statisticMode)
						{
							ORKEditor.NoTitlePopup("AI Behaviour", ref subData, ORK.AIBehaviours.GetNames(true),
								"Select the AI behaviour that will be used.");
							if(ORKEditor.MicroButton2("Add",
								"Add the quantity of gained AI behaviours of the selected AI behaviour."))
							{
								InsertText(ref text, TextCode.Statistic_GainedAIBehaviour + subData + "#");
							}
						}
						else if(TextAreaStatisticOptions.GainedAIRuleset == statisticMode)
						{
							ORKEditor.NoTitlePopup("AI Ruleset", ref subData, ORK.AIRulesets.GetNames(true),
								"Select the AI ruleset that will be used.");
							if(ORKEditor.MicroButton2("Add",
								"Add the quantity of gained AI rulesets of the selected AI ruleset."))
							{
								InsertText(ref text, TextCode.Statistic_GainedAIRuleset + subData + "#");
							}
						}
						else if(TextAreaStatisticOptions.GainedCraftingRecipe == statisticMode)
						{
							ORKEditor.NoTitlePopup("Crafting Recipe", ref subData, ORK.CraftingRecipes.GetNames(true),
								"Select the crafting recipe that will be used.");
							if(ORKEditor.MicroButton2("Add",
								"Add the quantity of gained crafting recipes of the selected recipe."))
							{
								InsertText(ref text, TextCode.Statistic_GainedCraftingRecipe + subData + "#");
							}
						}
						else if(TextAreaStatisticOptions.BattlesTotal == statisticMode)
						{
							if(ORKEditor.MicroButton2("Add", "Add the quantity of total battles fought."))
							{
								InsertText(ref text, TextCode.Statistic_BattlesTotal);
							}
						}
						else if(TextAreaStatisticOptions.BattlesWon == statisticMode)
						{
							if(ORKEditor.MicroButton2("Add", "Add the quantity of total battles won."))
							{
								InsertText(ref text, TextCode.Statistic_BattlesWon);
							}
						}
						else if(TextAreaStatisticOptions.BattlesLost == statisticMode)
						{
							if(ORKEditor.MicroButton2("Add", "Add the quantity of total battles lost."))
							{
								InsertText(ref text, TextCode.Statistic_BattlesLost);
							}
						}
						else if(TextAreaStatisticOptions.BattlesEscaped == statisticMode)
						{
							if(ORKEditor.MicroButton2("Add", "Add the quantity of total battles escaped."))
							{
								InsertText(ref text, TextCode.Statistic_BattlesEscaped);
							}
						}
						else if(TextAreaStatisticOptions.Custom == statisticMode)
						{
							ORKEditor.NoTitleField("Custom Statistic", ref customStatistic,
								"Select the index of the custom statistic that will be used.", "",
								ORKEditor.W_MICRO_BUTTON);
							// The custom statistic index is typed rather than picked and is kept
							// at 0 or more.
							if(customStatistic < 0)
							{
								customStatistic = 0;
							}
							if(ORKEditor.MicroButton2("Add", "Add the defined custom statistic."))
							{
								InsertText(ref text, TextCode.Statistic_Custom + customStatistic + "#");
							}
						}
					}
					else if (buttonMode == 9) /**< Custom */
					{
						// Custom text codes come from the project's text code settings. subData is
						// reset to 0 when out of range for this list, since it may hold an index
						// from another page. With an empty list nothing is drawn.
						string[] textCodes = ORK.TextCodes.GetTextCodes();
						if(textCodes.Length > 0)
						{
							if(subData < 0 || subData >= textCodes.Length)
							{
								subData = 0;
							}
							ORKEditor.NoTitlePopup("Custom Text Code", ref subData, textCodes,
								"Select the custom text code that should be added.");
							if(ORKEditor.MicroButton2("Add", "Add the text code."))
							{
								// The custom code is inserted as it is stored, without an index or
								// #.
								InsertText(ref text, textCodes[subData]);
							}
						}
					}
					else if (buttonMode == 10) /**< Data */
					{
						// Data page: dataMode picks the branch below. Most branches draw an entry
						// popup into subData and then call SubDataSettings; attributes, factions
						// and research trees use their own data type lists.
						dataMode = (TextAreaDataOptions)EditorGUILayout.EnumPopup(dataMode,
							ORKEditor.WIDTH_150);
						/**< game variable */
						if(TextAreaDataOptions.GameVariable == dataMode)
						{
							// Variable codes are built from a type-specific prefix, the key and #.
							// The type popup reuses subMode, so its index maps onto
							// variableOptions.
							ORKEditor.NoTitlePopup("Variable Type", ref subMode,
								variableOptions,
								"Select the type of the variable that should be added.\n" +
								"Use the next field to input the variable key.");
							gvKey = EditorGUILayout.TextField(gvKey, ORKEditor.WIDTH_150);
							if(subMode == 4)
							{
								// The format field appears only for Float with Format, the one
								// type whose code carries it.
								floatFormat = EditorGUILayout.TextField("Format", floatFormat, ORKEditor.WIDTH);
							}
							// The && stops before drawing, so the Add button does not appear while
							// the key is empty.
							if(gvKey != "" && ORKEditor.MicroButton2("Add", "Add the selected variable."))
							{
								if(subMode == 0)
								{
									InsertText(ref text, TextCode.VariableString + gvKey + "#");
								}
								else if(subMode == 1)
								{
									InsertText(ref text, TextCode.VariableBool + gvKey + "#");
								}
								else if(subMode == 2)
								{
									InsertText(ref text, TextCode.VariableFloat + gvKey + "#");
								}
								else if(subMode == 3)
								{
									InsertText(ref text, TextCode.VariableIFloat + gvKey + "#");
								}
								else if(subMode == 4)
								{
									// Formatted floats carry two #-terminated parts: the key, then
									// the format.
									InsertText(ref text, TextCode.VariableCFloat + gvKey + "#" + floatFormat + "#");
								}
								else if(subMode == 5)
								{
									InsertText(ref text, TextCode.VariableVector3 + gvKey + "#");
								}
							}
						}
						else
						{
							if(TextAreaDataOptions.Area == dataMode)
							{
								// With Current on, the area codes have no index and refer to the
								// area the player is in. With it off, an area is picked and
								// handled by SubDataSettings.
								ORKEditor.ToggleButton("Current", ref useCurrent,
									"Use the area the player is currently located at.\n" +
									"If disabled, you need to select an area.");
								if(useCurrent)
								{
									// Shows subOptions2 labels but maps subMode to the
									// current-area codes itself. The icon entries 3 and 7 go
									// through AddIconText so they get a size suffix.
									ORKEditor.NoTitlePopup("Data Type", ref subMode, subOptions2.option,
										"Select the type of the data that should be added.");
									if(CheckIconControls_2_3_4_Attribute_Currency_Quest())
									{
										IconSizeControls();
									}
									if(ORKEditor.MicroButton2("Add", "Add the selected data."))
									{
										if(subMode == 0)
										{
											InsertText(ref text, TextCode.AreaCurrentName);
										}
										else if(subMode == 1)
										{
											InsertText(ref text, TextCode.AreaCurrentShortName);
										}
										else if(subMode == 2)
										{
											InsertText(ref text, TextCode.AreaCurrentDescription);
										}
										else if(subMode == 3)
										{
											AddIconText(ref text, TextCode.AreaCurrentIcon);
										}
										else if(subMode == 4)
										{
											InsertText(ref text, TextCode.AreaCurrent_TypeName);
										}
										else if(subMode == 5)
										{
											InsertText(ref text, TextCode.AreaCurrent_TypeShortName);
										}
										else if(subMode == 6)
										{
											InsertText(ref text, TextCode.AreaCurrent_TypeDescription);
										}
										else if(subMode == 7)
										{
											AddIconText(ref text, TextCode.AreaCurrent_TypeIcon);
										}
									}
								}
								else
								{
									ORKEditor.NoTitlePopup("Area", ref subData, ORK.Areas.GetNames(true),
										"Select the area that will be used.");
									// Indexed area data uses TextCode.Area as header with the
									// chosen area index.
									SubDataSettings(ref text, TextCode.Area, subOptions2);
								}
							}
							else if(TextAreaDataOptions.AreaType == dataMode)
							{
								ORKEditor.NoTitlePopup("Area Type", ref subData, ORK.AreaTypes.GetNames(true),
									"Select the area type that will be used.");
								// Area types, languages and difficulties only need the basic four
								// data types, so they pass subOptions.
								SubDataSettings(ref text, TextCode.AreaType, subOptions);
							}
							else if(TextAreaDataOptions.Language == dataMode)
							{
								ORKEditor.NoTitlePopup("Language", ref subData, ORK.Languages.GetNames(true),
									"Select the language that will be used.");
								SubDataSettings(ref text, TextCode.Language, subOptions);
							}
							else if(TextAreaDataOptions.Difficulty == dataMode)
							{
								ORKEditor.NoTitlePopup("Difficulty", ref subData, ORK.Difficulties.GetNames(true),
									"Select the difficulty that will be used.");
								SubDataSettings(ref text, TextCode.Difficulty, subOptions);
							}
							else if(TextAreaDataOptions.Teleport == dataMode)
							{
								ORKEditor.NoTitlePopup("Teleport", ref subData, ORK.Teleports.GetNames(true),
									"Select the teleport that will be used.");
								SubDataSettings(ref text, TextCode.Teleport, subOptions2);
							}
							else if(TextAreaDataOptions.Currency == dataMode)
							{
								ORKEditor.NoTitlePopup("Currency", ref subData, ORK.Currencies.GetNames(true),
									"Select the currency that will be used.");
								// Currencies use currencyOptions so the inventory count and
								// exchange rate entries are available.
								SubDataSettings(ref text, TextCode.Currency, currencyOptions);
							}
							else if(TextAreaDataOptions.Item == dataMode)
							{
								ORKEditor.NoTitlePopup("Item", ref subData, ORK.Items.GetNames(true),
									"Select the item that will be used.");
								// Items use subOptions3, which adds the inventory count.
								SubDataSettings(ref text, TextCode.Item, subOptions3);
							}
							else if(TextAreaDataOptions.ItemType == dataMode)
							{
								ORKEditor.NoTitlePopup("Item Type", ref subData, ORK.ItemTypes.GetNames(true),
									"Select the item type that will be used.");
								SubDataSettings(ref text, TextCode.ItemType, subOptions);
							}
							else if(TextAreaDataOptions.CraftingRecipe == dataMode)
							{
								ORKEditor.NoTitlePopup("Crafting Recipe", ref subData,
									ORK.CraftingRecipes.GetNames(true),
									"Select the crafting recipe that will be used.");
								SubDataSettings(ref text, TextCode.CraftingRecipe, subOptions2);
							}
							else if(TextAreaDataOptions.CraftingType == dataMode)
							{
								ORKEditor.NoTitlePopup("Crafting Type", ref subData, ORK.CraftingTypes.GetNames(true),
									"Select the crafting type that will be used.");
								SubDataSettings(ref text, TextCode.CraftingType, subOptions);
							}
							else if(TextAreaDataOptions.Weapon == dataMode)
							{
								ORKEditor.NoTitlePopup("Weapon", ref subData, ORK.Weapons.GetNames(true),
									"Select the weapon that will be used.");
								// Weapons and armors use subOptions4, which adds the equipped
								// state to the inventory count.
								SubDataSettings(ref text, TextCode.Weapon, subOptions4);
							}
							else if(TextAreaDataOptions.Armor == dataMode)
							{
								ORKEditor.NoTitlePopup("Armor", ref subData, ORK.Armors.GetNames(true),
									"Select the armor that will be used.");
								SubDataSettings(ref text, TextCode.Armor, subOptions4);
							}
							else if(TextAreaDataOptions.EquipmentPart == dataMode)
							{
								ORKEditor.NoTitlePopup("Equipment Part", ref subData,
									ORK.EquipmentParts.GetNames(true),
									"Select the equipment part that will be used.");
								SubDataSettings(ref text, TextCode.EquipmentPart, subOptions);
							}
							else if(TextAreaDataOptions.Ability == dataMode)
							{
								ORKEditor.NoTitlePopup("Ability", ref subData, ORK.Abilities.GetNames(true),
									"Select the ability that will be used.");
								SubDataSettings(ref text, TextCode.Ability, subOptions2);
							}
							else if(TextAreaDataOptions.AbilityType == dataMode)
							{
								ORKEditor.NoTitlePopup("Ability Type", ref subData, ORK.AbilityTypes.GetNames(true),
									"Select the ability type that will be used.");
								SubDataSettings(ref text, TextCode.AbilityType, subOptions);
							}
							else if(TextAreaDataOptions.AbilityTree == dataMode)
							{
								ORKEditor.NoTitlePopup("Ability Tree", ref subData,
									ORK.AbilityTrees.GetNames(true),
									"Select the ability tree that will be used.");
								SubDataSettings(ref text, TextCode.AbilityTree, subOptions);
							}
							else if(TextAreaDataOptions.Log == dataMode)
							{
								ORKEditor.NoTitlePopup("Log", ref subData, ORK.Logs.GetNames(true),
									"Select the log that will be used.");
								SubDataSettings(ref text, TextCode.Log, subOptions2);
							}
							else if(TextAreaDataOptions.LogType == dataMode)
							{
								ORKEditor.NoTitlePopup("Log Type", ref subData, ORK.LogTypes.GetNames(true),
									"Select the log type that will be used.");
								SubDataSettings(ref text, TextCode.LogType, subOptions);
							}
							else if(TextAreaDataOptions.LogText == dataMode)
							{
								ORKEditor.NoTitlePopup("Log Text", ref subData, ORK.LogTexts.GetNames(true),
									"Select the log text that will be used.");
								// Log texts have no data type list. The code is the log text
								// prefix, the index and #.
								if(ORKEditor.MicroButton2("Add", "Add the selected log text."))
								{
									InsertText(ref text, TextCode.LogText + subData + "#");
								}
							}
							else if(TextAreaDataOptions.Shop == dataMode)
							{
								ORKEditor.NoTitlePopup("Shop", ref subData, ORK.Shops.GetNames(true),
									"Select the shop that will be used.");
								SubDataSettings(ref text, TextCode.Shop, subOptions);
							}
							else if(TextAreaDataOptions.StatusType == dataMode)
							{
								ORKEditor.NoTitlePopup("Status Type", ref subData, ORK.StatusTypes.GetNames(true),
									"Select the status type that will be used.");
								SubDataSettings(ref text, TextCode.StatusType, subOptions);
							}
							else if(TextAreaDataOptions.StatusValue == dataMode)
							{
								ORKEditor.NoTitlePopup("Status Value", ref subData,
									ORK.StatusValues.GetNames(true),
									"Select the status value that will be used.");
								SubDataSettings(ref text, TextCode.StatusValue, subOptions2);
							}
							else if(TextAreaDataOptions.StatusEffectType == dataMode)
							{
								ORKEditor.NoTitlePopup("Status Effect Type", ref subData,
									ORK.StatusEffectTypes.GetNames(true),
									"Select the status effect type that will be used.");
								SubDataSettings(ref text, TextCode.StatusEffectType, subOptions);
							}
							else if(TextAreaDataOptions.StatusEffect == dataMode)
							{
								ORKEditor.NoTitlePopup("Status Effect", ref subData,
									ORK.StatusEffects.GetNames(true),
									"Select the status effect that will be used.");
								SubDataSettings(ref text, TextCode.StatusEffect, subOptions2);
							}
							else if(TextAreaDataOptions.AttackAttribute == dataMode)
							{
								ORKEditor.NoTitlePopup("Attack Attribute", ref subData,
									ORK.AttackAttributes.GetNames(true),
									"Select the attack attribute that will be used.");
								// Attribute data types are handled here instead of in
								// SubDataSettings, because the sub entries need a second index.
								ORKEditor.NoTitlePopup("Data Type", ref subMode, attributeOptions,
									"Select the type of the data that should be added.");
								if(subMode > 2)
								{
									// Sub-attribute names come from GetNames(subData, true), so
									// the list depends on the attribute picked above, and subData2
									// indexes into it.
									ORKEditor.NoTitlePopup("Sub-Attribute", ref subData2,
										ORK.AttackAttributes.GetNames(subData, true),
										"Select the sub-attribute that will be used.");
								}

								if(CheckIconControls_2_3_4_Attribute_Currency_Quest())
								{
									IconSizeControls();
								}
								if(ORKEditor.MicroButton2("Add", "Add the selected attack attribute data."))
								{
									if(subMode == 0)
									{
										InsertText(ref text, TextCode.AttackAttributeName + subData + "#");
									}
									else if(subMode == 1)
									{
										InsertText(ref text, TextCode.AttackAttributeShortName + subData + "#");
									}
									else if(subMode == 2)
									{
										InsertText(ref text, TextCode.AttackAttributeDescription + subData + "#");
									}
									else if(subMode == 3)
									{
										AddIconText(ref text, TextCode.AttackAttributeIcon + subData + "#");
									}
									else if(subMode == 4)
									{
										// Sub codes carry two #-terminated numbers: the attribute
										// index, then the sub-attribute index.
										InsertText(ref text, TextCode.AttackAttributeSubName + subData + "#" +
											subData2 + "#");
									}
									else if(subMode == 5)
									{
										InsertText(ref text, TextCode.AttackAttributeSubShortName + subData + "#" +
											subData2 + "#");
									}
									else if(subMode == 6)
									{
										InsertText(ref text, TextCode.AttackAttributeSubDescription + subData +
											"#" + subData2 + "#");
									}
									else if(subMode == 7)
									{
										AddIconText(ref text, TextCode.AttackAttributeSubIcon + subData + "#" +
											subData2 + "#");
									}
								}
							}
							else if(TextAreaDataOptions.DefenceAttribute == dataMode)
							{
								ORKEditor.NoTitlePopup("Defence Attribute", ref subData,
									ORK.DefenceAttributes.GetNames(true),
									"Select the defence attribute that will be used.");
								// Defence attributes follow the same data types, popups and
								// two-index codes as attack attributes.
								ORKEditor.NoTitlePopup("Data Type", ref subMode, attributeOptions,
									"Select the type of the data that should be added.");
								if(subMode > 2)
								{
									ORKEditor.NoTitlePopup("Sub-Attribute", ref subData2,
										ORK.DefenceAttributes.GetNames(subData, true),
										"Select the sub-attribute that will be used.");
								}
								if(CheckIconControls_2_3_4_Attribute_Currency_Quest())
								{
									IconSizeControls();
								}
								if(ORKEditor.MicroButton2("Add", "Add the selected defence attribute data."))
								{
									if(subMode == 0)
									{
										InsertText(ref text, TextCode.DefenceAttributeName + subData + "#");
									}
									else if(subMode == 1)
									{
										InsertText(ref text, TextCode.DefenceAttributeShortName + subData + "#");
									}
									else if(subMode == 2)
									{
										InsertText(ref text, TextCode.DefenceAttributeDescription + subData + "#");
									}
									else if(subMode == 3)
									{
										AddIconText(ref text, TextCode.DefenceAttributeIcon + subData + "#");
									}
									else if(subMode == 4)
									{
										InsertText(ref text, TextCode.DefenceAttributeSubName + subData + "#" +
											subData2 + "#");
									}
									else if(subMode == 5)
									{
										InsertText(ref text, TextCode.DefenceAttributeSubShortName + subData + "#" +
											subData2 + "#");
									}
									else if(subMode == 6)
									{
										InsertText(ref text, TextCode.DefenceAttributeSubDescription + subData + "#" +
											subData2 + "#");
									}
									else if(subMode == 7)
									{
										AddIconText(ref text, TextCode.DefenceAttributeSubIcon + subData + "#" +
											subData2 + "#");
									}
								}
							}
							else if(TextAreaDataOptions.Class == dataMode)
							{
								ORKEditor.NoTitlePopup("Class", ref subData, ORK.Classes.GetNames(true),
									"Select the class that will be used.");
								SubDataSettings(ref text, TextCode.Class, subOptions);
							}
							else if(TextAreaDataOptions.CombatantType == dataMode)
							{
								ORKEditor.NoTitlePopup("Combatant Type", ref subData,
									ORK.CombatantTypes.GetNames(true),
									"Select the combatant type that will be used.");
								SubDataSettings(ref text, TextCode.CombatantType, subOptions);
							}
							else if(TextAreaDataOptions.Combatant == dataMode)
							{
								ORKEditor.NoTitlePopup("Combatant", ref subData, ORK.Combatants.GetNames(true),
									"Select the combatant that will be used.");
								SubDataSettings(ref text, TextCode.Combatant, subOptions2);
							}
							else if(TextAreaDataOptions.Faction == dataMode)
							{
								ORKEditor.NoTitlePopup("Faction", ref subData, ORK.Factions.GetNames(true),
									"Select the faction that will be used.");
								// Faction types 0 to 3 write only subData. Types 4 to 9 also write
								// subData2, the second faction picked below, after a #.
								ORKEditor.NoTitlePopup("Data Type", ref subMode, factionOptions,
									"Select the type of the data that should be added.");
								if(subMode > 2)
								{
									ORKEditor.NoTitlePopup("Faction", ref subData2, ORK.Factions.GetNames(true),
										"Select the faction to check for.");
								}
								if(CheckIconControls_Faction())
								{
									IconSizeControls();
								}
								if(ORKEditor.MicroButton2("Add", "Add the selected faction data."))
								{
									if(subMode == 0)
									{
										InsertText(ref text, TextCode.FactionName + subData + "#");
									}
									else if(subMode == 1)
									{
										InsertText(ref text, TextCode.FactionShortName + subData + "#");
									}
									else if(subMode == 2)
									{
										InsertText(ref text, TextCode.FactionDescription + subData + "#");
									}
									else if(subMode == 3)
									{
										AddIconText(ref text, TextCode.FactionIcon + subData + "#");
									}
									else if(subMode == 4)
									{
										// Sympathy is offered as float and int codes, both naming
										// the faction and the faction it is compared with.
										InsertText(ref text, TextCode.FactionSympathy + subData + "#" +
											subData2 + "#");
									}
									else if(subMode == 5)
									{
										InsertText(ref text, TextCode.FactionISympathy + subData + "#" +
											subData2 + "#");
									}
									else if(subMode == 6)
									{
										// Benefit codes name the faction and the second faction,
										// which together select the benefit.
										InsertText(ref text, TextCode.Faction_BenefitName + subData + "#" +
											subData2 + "#");
									}
									else if(subMode == 7)
									{
										InsertText(ref text, TextCode.Faction_BenefitShortName + subData + "#" +
											subData2 + "#");
									}
									else if(subMode == 8)
									{
										InsertText(ref text, TextCode.Faction_BenefitDescription + subData + "#" +
											subData2 + "#");
									}
									else if(subMode == 9)
									{
										AddIconText(ref text, TextCode.Faction_BenefitIcon + subData + "#" +
											subData2 + "#");
									}
								}
							}
							else if(TextAreaDataOptions.FactionBenefit == dataMode)
							{
								ORKEditor.NoTitlePopup("Faction Benefit", ref subData,
									ORK.FactionBenefits.GetNames(true),
									"Select the faction benefit that will be used.");
								// Faction benefits picked directly use the basic table with their
								// own index.
								SubDataSettings(ref text, TextCode.FactionBenefit, subOptions);
							}
							else if(TextAreaDataOptions.SceneObject == dataMode)
							{
								ORKEditor.NoTitlePopup("Scene Object", ref subData,
									ORK.SceneObjects.GetNames(true),
									"Select the scene object that will be used.");
								SubDataSettings(ref text, TextCode.SceneObject, subOptions2);
							}
							else if(TextAreaDataOptions.SceneObjectType == dataMode)
							{
								ORKEditor.NoTitlePopup("Scene Object Type", ref subData,
									ORK.SceneObjectTypes.GetNames(true),
									"Select the scene object type that will be used.");
								SubDataSettings(ref text, TextCode.SceneObjectType, subOptions);
							}
							else if(TextAreaDataOptions.ConsoleType == dataMode)
							{
								ORKEditor.NoTitlePopup("Console Type", ref subData,
									ORK.ConsoleTypes.GetNames(true),
									"Select the console type that will be used.");
								SubDataSettings(ref text, TextCode.ConsoleType, subOptions);
							}
							else if(TextAreaDataOptions.Quest == dataMode)
							{
								ORKEditor.NoTitlePopup("Quest", ref subData, ORK.Quests.GetNames(true),
									"Select the quest that will be used.");
								SubDataSettings(ref text, TextCode.Quest, questOptions);
							}
							else if(TextAreaDataOptions.QuestTask == dataMode)
							{
								ORKEditor.NoTitlePopup("Quest Task", ref subData, ORK.QuestTasks.GetNames(true),
									"Select the quest task that will be used.");
								SubDataSettings(ref text, TextCode.QuestTask, subOptions);
							}
							else if(TextAreaDataOptions.QuestType == dataMode)
							{
								ORKEditor.NoTitlePopup("Quest Type", ref subData, ORK.QuestTypes.GetNames(true),
									"Select the quest type that will be used.");
								SubDataSettings(ref text, TextCode.QuestType, subOptions);
							}
							else if(TextAreaDataOptions.ResearchType == dataMode)
							{
								ORKEditor.NoTitlePopup("Research Type", ref subData,
									ORK.ResearchTypes.GetNames(true),
									"Select the research type that will be used.");
								SubDataSettings(ref text, TextCode.ResearchType, subOptions);
							}
							else if(TextAreaDataOptions.ResearchTree == dataMode)
							{
								ORKEditor.NoTitlePopup("Research Tree", ref subData,
									ORK.ResearchTrees.GetNames(true),
									"Select the research tree that will be used.");
								// Research types 0 to 7 write only the tree index. Types 8 to 12
								// also write the research item picked into subData2.
								ORKEditor.NoTitlePopup("Data Type", ref subMode, researchTreeOptions,
									"Select the type of the data that should be added.");
								if(subMode > 5)
								{
									// Research item names come from GetNames(subData, true), the
									// items of the selected tree.
									ORKEditor.NoTitlePopup("Research Item", ref subData2,
										ORK.ResearchTrees.GetNames(subData, true),
										"Select the research item that will be used.");
								}
								if(CheckIconControls_Research())
								{
									IconSizeControls();
								}
								if(ORKEditor.MicroButton2("Add", "Add the selected research tree data."))
								{
									if(subMode == 0)
									{
										InsertText(ref text, TextCode.ResearchTreeName + subData + "#");
									}
									else if(subMode == 1)
									{
										InsertText(ref text, TextCode.ResearchTreeShortName + subData + "#");
									}
									else if(subMode == 2)
									{
										InsertText(ref text, TextCode.ResearchTreeDescription + subData + "#");
									}
									else if(subMode == 3)
									{
										AddIconText(ref text, TextCode.ResearchTreeIcon + subData + "#");
									}
									else if(subMode == 4)
									{
										InsertText(ref text, TextCode.ResearchTree_TypeName + subData + "#");
									}
									else if(subMode == 5)
									{
										InsertText(ref text, TextCode.ResearchTree_TypeShortName + subData + "#");
									}
									else if(subMode == 6)
									{
										InsertText(ref text, TextCode.ResearchTree_TypeDescription + subData + "#");
									}
									else if(subMode == 7)
									{
										AddIconText(ref text, TextCode.ResearchTree_TypeIcon + subData + "#");
									}
									else if(subMode == 8)
									{
										InsertText(ref text, TextCode.ResearchItemName + subData + "#" +
											subData2 + "#");
									}
									else if(subMode == 9)
									{
										InsertText(ref text, TextCode.ResearchItemShortName + subData + "#" +
											subData2 + "#");
									}
									else if(subMode == 10)
									{
										InsertText(ref text, TextCode.ResearchItemDescription + subData + "#" +
											subData2 + "#");
									}
									else if(subMode == 11)
									{
										AddIconText(ref text, TextCode.ResearchItemIcon + subData + "#" +
											subData2 + "#");
									}
									else if(subMode == 12)
									{
										AddIconText(ref text, TextCode.ResearchItemQuantity + subData + "#" +
											subData2 + "#");
									}
								}
							}
							else if(TextAreaDataOptions.AIType == dataMode)
							{
								ORKEditor.NoTitlePopup("AI Type", ref subData, ORK.AITypes.GetNames(true),
									"Select the AI type that will be used.");
								// AI types use the basic table; AI behaviours and rulesets below
								// use subOptions4.
								SubDataSettings(ref text, TextCode.AIType, subOptions);
							}
							else if(TextAreaDataOptions.AIBehaviour == dataMode)
							{
								ORKEditor.NoTitlePopup("AI Behaviour", ref subData, ORK.AIBehaviours.GetNames(true),
									"Select the AI behaviour that will be used.");
								SubDataSettings(ref text, TextCode.AIBehaviour, subOptions4);
							}
							else if(TextAreaDataOptions.AIRuleset == dataMode)
							{
								ORKEditor.NoTitlePopup("AI Ruleset", ref subData, ORK.AIRulesets.GetNames(true),
									"Select the AI ruleset that will be used.");
								SubDataSettings(ref text, TextCode.AIRuleset, subOptions4);
							}
							else if(TextAreaDataOptions.BattleGridCellType == dataMode)
							{
								ORKEditor.NoTitlePopup("Battle Grid Cell Type", ref subData,
									ORK.BattleGridCellTypes.GetNames(true),
									"Select the battle grid cell type that will be used.");
								SubDataSettings(ref text, TextCode.BattleGridCell, subOptions);
							}
						}
					}
					else if(buttonMode == 11) /**< Actor */
					{
						// Actors are listed from the calling editor's popup list 0. The chosen
						// index goes into subData and then into the actor codes built from
						// actorOptions.
						ORKEditor.NoTitlePopup("Actor", ref subData, baseEditor.GetPopupList(0),
							"Select the actor should be used.\n" +
							"Please note that the 'Class' and 'Faction' data types are only available for combatant actors.\n" +
							"Description and icon data types are also only available for combatant actors or actors with a 'Scene Object' component.");
						SubDataSettings(ref text, TextCode.Actor, actorOptions);
					}
					GUILayout.FlexibleSpace();
					EditorGUILayout.EndHorizontal();
				}
				EditorGUILayout.Separator();
				/* controls end.
				 */

				scroll = EditorGUILayout.BeginScrollView(scroll, GUILayout.Height(ORK.EditorSettings.textAreaHeight));

				// Naming the next control lets GUI.GetNameOfFocusedControl tell whether this text
				// area has keyboard focus. The same name also serves as the title.
				GUI.SetNextControlName(name);
				// Cursor index before the text area is drawn, compared afterwards to detect cursor
				// movement. It stays 0 when the area is not focused.
				int cursorIndex = 0;
				if(GUI.GetNameOfFocusedControl() == name)
				{
					// The active text editor is read from a non-public static EditorGUI field
					// through reflection. The as cast yields null when no TextEditor is stored.
					TextEditor editor = typeof(EditorGUI)
						.GetField("activeEditor", BindingFlags.Static | BindingFlags.NonPublic)
						.GetValue(null) as TextEditor;
					if(editor != null)
					{
						cursorIndex = editor.cursorIndex;
					}
				}
				// The style is copied so the color changes below do not alter the shared style
				// from EditorContent.
				GUIStyle style = new GUIStyle(EditorContent.Instance.TextAreaStyle);
				// With the color setting on, every normal and on state gets the same color, so the
				// text keeps one color whether hovered, focused or active.
				if(ORK.EditorSettings.setTextAreaColor)
				{
					style.normal.textColor = ORK.EditorSettings.textAreaColor;
					style.active.textColor = ORK.EditorSettings.textAreaColor;
					style.focused.textColor = ORK.EditorSettings.textAreaColor;
					style.hover.textColor = ORK.EditorSettings.textAreaColor;

					style.onNormal.textColor = ORK.EditorSettings.textAreaColor;
					style.onActive.textColor = ORK.EditorSettings.textAreaColor;
					style.onFocused.textColor = ORK.EditorSettings.textAreaColor;
					style.onHover.textColor = ORK.EditorSettings.textAreaColor;
				}
				// The string returned by the text area replaces text. The focused-editor steps
				// below then keep the internal editor in step with it.
				text = EditorGUILayout.TextArea(text, style);
				ORKEditor.CheckHelpText(name, helpText, helpInfo);
				if(GUI.GetNameOfFocusedControl() == name)
				{
					TextEditor editor = typeof(EditorGUI)
						.GetField("activeEditor", BindingFlags.Static | BindingFlags.NonPublic)
						.GetValue(null) as TextEditor;
					if(editor != null)
					{
						// Writing text back brings in changes made by the buttons in this draw,
						// before the stored selection is applied to the editor.
						editor.text = text;
						// Applies the selection set by WrapText or InsertText. cursorIndex takes
						// the start and selectIndex the end, so wrapped text stays selected.
						if(updateSelections)
						{
							updateSelections = false;
							editor.cursorIndex = selectionStart;
							editor.selectIndex = selectionEnd;
						}

						// With double paste off and an editor version before 2019, copy, cut,
						// paste and select all are driven by flags on ORKWindow. Only one is
						// handled per draw because of the else-if chain.
						if(!ORK.EditorSettings.textAreaDoublePaste && !EditorContent.Instance.IsVersionOrLater(2019))
						{
							if(ORKWindow.Instance().CTRL_C)
							{
								editor.Copy();
								ORKWindow.Instance().CTRL_C = false;
								// Event.Use is skipped during Repaint and Layout events, which
								// Unity does not allow to be used.
								if(EventType.Repaint != Event.current.type &&
									EventType.Layout != Event.current.type)
								{
									Event.current.Use();
								}
							}
							else if(ORKWindow.Instance().CTRL_X)
							{
								// The cut and paste flags are cleared only when the operation
								// reports success, so the flag stays set when nothing was cut or
								// pasted.
								if(editor.Cut())
								{
									text = editor.text;
									ORKWindow.Instance().CTRL_X = false;
									if(EventType.Repaint != Event.current.type &&
										EventType.Layout != Event.current.type)
									{
										Event.current.Use();
									}
									// Repainting the window shows the changed text without waiting
									// for the next input event.
									ORKWindow.Instance().Repaint();
								}
							}
							else if(ORKWindow.Instance().CTRL_V)
							{
								if(editor.CanPaste() && editor.Paste())
								{
									text = editor.text;
									ORKWindow.Instance().CTRL_V = false;
									if(EventType.Repaint != Event.current.type &&
										EventType.Layout != Event.current.type)
									{
										Event.current.Use();
									}
									ORKWindow.Instance().Repaint();
								}
							}
							else if(ORKWindow.Instance().CTRL_A)
							{
								editor.SelectAll();
								ORKWindow.Instance().CTRL_A = false;
								if(EventType.Repaint != Event.current.type &&
									EventType.Layout != Event.current.type)
								{
									Event.current.Use();
								}
								ORKWindow.Instance().Repaint();
							}
						}
						// The scroll follows the cursor when it moved or Return was pressed.
						// Example: cursor y 200 with scroll.y 50 is past 50 plus 90, so scroll.y
						// becomes 130.
						if(cursorIndex != editor.cursorIndex || Event.current.keyCode == KeyCode.Return)
						{
							if(editor.graphicalCursorPos.y < scroll.y + style.lineHeight)
							{
								// A cursor above the top line scrolls so the cursor sits 20 units
								// below the top edge of the view.
								scroll.y = editor.graphicalCursorPos.y - 20.0f;
							}
							else if(editor.graphicalCursorPos.y > scroll.y + 90.0f)
							{
								scroll.y = editor.graphicalCursorPos.y - 70.0f;
							}
							ORKWindow.Instance().Repaint();
						}
						// cursorIndex and selectIndex can be in either order depending on the
						// selection direction, so the smaller becomes selectionStart for the
						// insert methods.
						if(editor.cursorIndex < editor.selectIndex)
						{
							selectionStart = editor.cursorIndex;
							selectionEnd = editor.selectIndex;
						}
						else
						{
							selectionStart = editor.selectIndex;
							selectionEnd = editor.cursorIndex;
						}
					}
				}
				EditorGUILayout.EndScrollView();
			}
			else
			{
				EditorGUILayout.BeginHorizontal();
				ORKEditor.BoldLabel(name);
				ORKEditor.CheckHelpText(name, helpText, helpInfo);
				if(ORKEditor.SmallButton2(
					new GUIContent("Edit Text", EditorContent.Instance.EditIcon), "Edit this text."))
				{
					editing = true;
					// Starting an edit stores a snapshot of the text for Cancel.
					originalText = text;
				}
				if(ORKEditor.MicroButton2("Copy", "Copy this text to the clipboard."))
				{
					// Copy writes the whole text to the system clipboard.
					EditorGUIUtility.systemCopyBuffer = text;
				}
				// Paste is drawn only while the clipboard is not empty, and it replaces the whole
				// text.
				if(EditorGUIUtility.systemCopyBuffer != "" &&
					ORKEditor.MicroButton2("Paste", "Paste a text from the clipboard."))
				{
					text = EditorGUIUtility.systemCopyBuffer;
				}
				GUILayout.FlexibleSpace();
				EditorGUILayout.EndHorizontal();

				// The preview is a word-wrapped, top-left aligned label of fixed height from the
				// editor settings. It uses a copied style so its text color can be set without
				// touching the shared style.
				GUIStyle style = new GUIStyle(EditorContent.Instance.BoxTextAreaStyle);
				if(ORK.EditorSettings.setTextAreaColor)
				{
					style.normal.textColor = ORK.EditorSettings.textAreaColor;
				}
				else
				{
					// Without the color setting, the preview uses the default label text color.
					style.normal.textColor = EditorStyles.label.normal.textColor;
				}
				style.wordWrap = true;
				style.alignment = TextAnchor.UpperLeft;
				GUILayout.Label(text, style, GUILayout.ExpandWidth(true),
					GUILayout.Height(ORK.EditorSettings.textAreaPreviewHeight));
				ORKEditor.CheckHelpText(name, helpText, helpInfo);
			}

			// Closes the vertical group opened at the start, for both views.
			EditorGUILayout.EndVertical();
		}
	}
}
