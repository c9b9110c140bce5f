using System.Collections.Generic;

namespace MivoDor.UI
{
	using MivoDor;
	using MivoDor.Menu;
	
	/// <summary>
	/// BMItem for AIs.
	/// </summary>
	public class AIBehaviourBattleMenuItem : BaseBattleMenuItem
	{
		/// <summary>
		/// Sets every option to its default. The content arrays hold one entry per language and are
		/// read at the index ORK.Game.Language when displayed.
		/// </summary>
		public AIBehaviourBattleMenuItem()
		{
			this.unequipButton = new AddUnequipButton();
			this.showTypes = false;
			this.limitAIType = false;
			this.typeID = 0;
			this.typeSorter = new TypeSorter();
			this.contentSorter = new AdvancedContentSorter();
			this.button = ArrayHelper.CreateArray<TextImageDescriptionContent>(ORK.Languages.Count);
			this.contentLayout = new TitleContentLayout(ContentLayoutType.Both,
			                                            ContentLayoutType.Both,
			                                            ContentLayoutInfoType.None);
			this.slotIndexDisplay = 0;
			// The default slot name is "Slot %". Every "%" is later replaced by the slot index
			// plus slotIndexDisplay.
			this.slotContent = ArrayHelper.CreateArray<TextImageContent>(ORK.Languages.Count,
			                                                             new System.Type[]{typeof(string)},
			                                                             new object[]{"Slot %"});
			this.emptyPartButton = ArrayHelper.CreateArray<TextImageDescriptionContent>(ORK.Languages.Count,
			                                                                            new System.Type[]{typeof(string)},
			                                                                            new object[]{"Empty"});
		}
		
		public AddUnequipButton unequipButton;
		[ORKEditorHelp("Show AI Types", "Display a list of AI types to separate the available AI behaviours.\n" +
						 "The AI behaviours are shown after an AI type has been selected.", "")]
		public bool showTypes;
		[ORKEditorHelp("Limit AI Type", "Limit the displayed AI behaviours to a defined AI type and it's sub-types.", "")]
		public bool limitAIType;
		[ORKEditorHelp("AI Type", "Select the AI type that will be used to limit the displayed AI behaviours.", "")]
		[ORKEditorLayout("limitAIType", true, endCheckGroup = true)]
		public int typeID;
		
		/// <summary>Options for sorting the displayed AI types.</summary>
		[ORKEditorInfo(separator = true, labelText = "Type Sorting")]
		[ORKEditorLayout("showTypes", true, endCheckGroup = true)]
		public TypeSorter typeSorter;
		
		/// <summary>Options for sorting the displayed AI behaviours.</summary>
		[ORKEditorInfo(separator = true, labelText = "List Sorting")]
		public AdvancedContentSorter contentSorter;
		
		/// <summary>Displayed name, icon and description of the option.</summary>
		[ORKEditorInfo(separator = true, labelText = "Button Content")]
		public TextImageDescriptionContent[] button;
		
		/// <summary>Layout of the AI behaviour slots.</summary>
		[ORKEditorInfo("Slot Content Layout", "Define the layout of the equipment part buttons.", "",
					 endFoldout = true)]
		public TitleContentLayout contentLayout;
		
		/// <summary>Offset added to the index of the slot when displayed in the name.</summary>
		[ORKEditorHelp("Slot Index Display", "Offset added to the index of the slot when displayed in the name ('%').\n" +
						 "The first slot has the index 0, i.e. if you want to start your slot index numbers at 1, set this setting to 1.", "")]
		[ORKEditorInfo("Slot Title", "The name and icon displayed for the AI behaviour slots, can be displayed in the title part of the choice.", "")]
		public int slotIndexDisplay;
		
		/// <summary>Displayed name of the slots, can dertermine the layout of the displayed name.</summary>
		[ORKEditorInfo(endFoldout = true, label = new string[]{"% = slot index"})]
		[ORKEditorArray(ORKDataType.Complex, foldout = true, languageFoldout = true)]
		public TextImageContent[] slotContent;
		
		/// <summary>Content of the button for an empty AI part.</summary>
		[ORKEditorInfo("Empty Button", "The empty button is displayed when an AI behaviour slot has nothing equipped.", "",
					 endFoldout = true)]
		[ORKEditorArray(foldout = true, languageFoldout = true, dataType = ORKDataType.Complex)]
		public TextImageDescriptionContent[] emptyPartButton;
		
		/// <summary>
		/// Creates an AIBehaviourBattleMenuItem by creation data.
		/// </summary>
		/// <param name="data">Data.</param>
		public AIBehaviourBattleMenuItem(DataObject data)
		{
			// These are the same defaults as the parameterless constructor. They are assigned
			// before SetData runs, so loaded values are applied on top of them.
			this.unequipButton = new AddUnequipButton();
			this.showTypes = false;
			this.limitAIType = false;
			this.typeID = 0;
			this.typeSorter = new TypeSorter();
			this.contentSorter = new AdvancedContentSorter();
			this.button = ArrayHelper.CreateArray<TextImageDescriptionContent>(ORK.Languages.Count);
			this.contentLayout = new TitleContentLayout(ContentLayoutType.Both,
			                                            ContentLayoutType.Both,
			                                            ContentLayoutInfoType.None);
			this.slotIndexDisplay = 0;
			this.slotContent = ArrayHelper.CreateArray<TextImageContent>(ORK.Languages.Count,
			                                                             new System.Type[]{typeof(string)},
			                                                             new object[]{"Slot %"});
			this.emptyPartButton = ArrayHelper.CreateArray<TextImageDescriptionContent>(ORK.Languages.Count,
			                                                                            new System.Type[]{typeof(string)},
			                                                                            new object[]{"Empty"});
			this.SetData(data);
		}
		
		
		/// <summary>
		/// Sets the item data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// Only data holding "addBackType" has its "addUnequip" and "unequipFirst" values read
			// into unequipButton. Any other data leaves unequipButton at its default.
			if (data.Contains<bool>("addBackType"))
			{
				this.unequipButton.DataUpgrade(data, "addUnequip", "unequipFirst");
			}
		}
		
		/// <summary>
		/// Determines if the menu item is of the type.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <returns><c>true</c> if the menu item is of the type; otherwise, <c>false</c>.</returns>
		public override bool IsType(BMItemType type)
		{
			return BMItemType.AIBehaviour == type;
		}
		
		/// <summary>
		/// Adds the menu item to the battle menu, if it needs to be added.
		/// </summary>
		/// <param name="list">List of menu items.</param>
		/// <param name="owner">Battle Menu owner.</param>
		/// <param name="bm">Battle Menu.</param>
		/// <param name="parent">Parent Battle Menu Item.</param>
		public override void AddToMenu(ref List<BMItem> list, Combatant owner, BattleMenu bm, BattleMenuItem parent)
		{
			// The command button follows the battle menu's own layout. contentLayout is used only
			// for the slot choices built in GetChoiceContent.
			ChoiceContent ccontent = bm.contentLayout.GetChoiceContent(this.button);
			this.customSkin.SetSkin(ccontent);
			// The entry is created with slot index -1, which lies outside the range of the slot
			// array.
			list.Add(new AIBehaviourSlotBMItem(ccontent, -1, parent));
		}
		
		/// <summary>
		/// Gets the choice content of specified AI behaviour slot of the combatant.
		/// </summary>
		/// <returns>The choice content.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="slotIndex">Slot index.</param>
		public ChoiceContent GetChoiceContent(Combatant combatant, int slotIndex)
		{
			// slotIndex must lie within combatant.AI.AIBehaviourSlot, or the indexing throws. An
			// equipped slot shows its behaviour with the combatant's values, and an empty slot
			// shows emptyPartButton.
			ChoiceContent choice = combatant.AI.AIBehaviourSlot[slotIndex].Equipped ?
				this.contentLayout.GetChoiceContent(combatant.AI.AIBehaviourSlot[slotIndex].AIBehaviour, combatant)
				: this.contentLayout.GetChoiceContent(this.emptyPartButton);
			// The title is built from the current language's slot content. For example, slotIndex
			// 0 with slotIndexDisplay 1 and the name "Slot %" gives "Slot 1", with the number
			// formatted by the text display settings.
			choice.Title = this.contentLayout.GetTitleContent(this.slotContent[ORK.Game.Language].GetName().Replace("%",
				ORK.TextDisplaySettings.numberFormatting.FormatInt(slotIndex + this.slotIndexDisplay)),
			                                                  this.slotContent[ORK.Game.Language].GetIcon());
			return choice;
		}
	}
}
