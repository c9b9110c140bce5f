using System.Collections.Generic;
using MivoDor.Menu;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// A battle menu of the project: its items and how its entries look.
	/// </summary>
	public class BattleMenu : BaseLanguageData
	{
		/// <summary>
		/// The GUI box of the battle menu.
		/// </summary>
		[ORKEditorHelp("GUI Box", "Select the GUI box used to show the battle menu.", "")]
		[ORKEditorInfo("Base Settings", "The base settings of the battle menu.", "", ORKDataType.GUIBox)]
		public int guiBoxID = 0;

		/// <summary>
		/// The combatant's name is the title of the menu box.
		/// </summary>
		[ORKEditorHelp("Show Combatant Name", "The name of the combatant is the title of the battle menu box.", "")]
		public bool showCombatantName = true;

		/// <summary>
		/// The layout of the entries.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Content Layout")]
		public ContentLayout contentLayout = new ContentLayout(ContentLayoutType.Text, ContentLayoutInfoType.None);

		/// <summary>
		/// The layout of combatant entries (e.g. member change).
		/// </summary>
		[ORKEditorInfo("Combatant Choice", "The layout of combatant entries.", "", endFoldout = true)]
		public CombatantChoiceLayout combatantChoice = new CombatantChoiceLayout();

		/// <summary>
		/// The back button of sub lists.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Back Button", endFoldout = true)]
		public AddBackButton backButton = new AddBackButton();

		/// <summary>
		/// Portraits are shown on member change entries.
		/// </summary>
		[ORKEditorHelp("Show Change Portraits", "Portraits are shown on member change entries.", "")]
		[ORKEditorInfo("Portraits", "The portraits of entries.", "")]
		public bool showChangePortraits = false;

		/// <summary>
		/// The portrait type of member change entries.
		/// </summary>
		[ORKEditorInfo(ORKDataType.PortraitType)]
		[ORKEditorLayout("showChangePortraits", true, endCheckGroup = true)]
		public int changePortraitTypeID = 0;

		/// <summary>
		/// Portraits are shown on AI behaviour entries.
		/// </summary>
		[ORKEditorHelp("Show AI Behaviour Portraits", "Portraits are shown on AI behaviour entries.", "")]
		public bool showAIBehaviourPortraits = false;

		/// <summary>
		/// The portrait type of AI behaviour entries.
		/// </summary>
		[ORKEditorInfo(ORKDataType.PortraitType)]
		[ORKEditorLayout("showAIBehaviourPortraits", true, endCheckGroup = true)]
		public int aiBehaviourPortraitTypeID = 0;

		/// <summary>
		/// Portraits are shown on AI ruleset entries.
		/// </summary>
		[ORKEditorHelp("Show AI Ruleset Portraits", "Portraits are shown on AI ruleset entries.", "")]
		public bool showAIRulesetPortraits = false;

		/// <summary>
		/// The portrait type of AI ruleset entries.
		/// </summary>
		[ORKEditorInfo(ORKDataType.PortraitType, endFoldout = true)]
		[ORKEditorLayout("showAIRulesetPortraits", true, endCheckGroup = true)]
		public int aiRulesetPortraitTypeID = 0;

		/// <summary>
		/// The items of the battle menu.
		/// </summary>
		[ORKEditorArray(false, "Add Menu Item", "Adds a battle menu item.", "",
			"Remove", "Removes the battle menu item.", "", isCopy = true, isMove = true, foldout = true,
			foldoutText = new string[] {"Menu Item", "An item of the battle menu.", ""})]
		public BattleMenuItem[] menuItem = new BattleMenuItem[0];

		/// <summary>
		/// Creates a battle menu.
		/// </summary>
		public BattleMenu()
		{
		}

		/// <summary>
		/// Creates a battle menu with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public BattleMenu(string name) : base(name)
		{
		}

		/// <summary>
		/// Gets the entries of the battle menu for a combatant.
		/// </summary>
		/// <returns>The entries.</returns>
		/// <param name="owner">The combatant.</param>
		public List<BMItem> GetItems(Combatant owner)
		{
			List<BMItem> list = new List<BMItem>();
			for(int i = 0; i < this.menuItem.Length; i++)
			{
				this.menuItem[i].AddToMenu(ref list, owner, this);
			}
			return list;
		}

		/// <summary>
		/// Adds the back button to a sub list.
		/// </summary>
		/// <param name="list">The list.</param>
		public void AddBack(List<BMItem> list)
		{
			this.backButton.AddButton(this.contentLayout, list);
		}
	}
}
