/*
 * Displays combatant information pages in a chosen GUI box, with a scope that decides whose data
 * they show. For the Current scope, pages are built and updated for the given combatant only, as
 * in the base class. Any other scope passes scope, button mode, choice icon and custom skin to the
 * page, so it lists several combatants as choices. GetPage and UpdatePage branch on the scope the
 * same way, so a page is updated in the same form it was built.
 */
using UnityEngine;

namespace MivoDor.Menu
{
	public class CombatantInformationDisplay : BaseCombatantInformationDisplay
	{
		[ORKEditorHelp("GUI Box", "Select the GUI box used to display the combatant information.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		public int guiBoxID = 0;
		
		[ORKEditorHelp("Combatant Scope", 
		               "Select the scope of the combatant info:\n" +
		               		"- Current: The currently active combatant.\n" +
		               		"- Battle: The members of the battle group.\n" +
		               		"- Group: All members of the group (in the order they joined).\n" +
		               		"- Non Battle: The members not in the battle group.\n" +
		               		"- Battle Reserve: The members in the combatant group's battle reserve (same as 'Non Battle' for non-player groups).\n" +
		               		"- Group Battle Sorted: All members of the group, but first listing battle members, followed by battle reserve and finally the rest of the members.", "")]
		public MenuCombatantScope scope = MenuCombatantScope.Current;

		/// <summary>
		/// Only reachable in the editor when scope is not Current; the Current branches never read
		/// it.
		/// </summary>
		[ORKEditorHelp("Show As Button", 
		               "Each combatant's information is displayed as a button.\n" +
		               	"Note that every combatant is displayed using the GUI box choice settings, regardless of whether it is displayed as a button or not.", "")]
		[ORKEditorLayout("scope", MenuCombatantScope.Current, elseCheckGroup=true)]
		public bool isButton = false;

		/// <summary>
		/// Applied only to content made by GetPage; UpdatePage leaves the existing setting
		/// unchanged.
		/// </summary>
		[ORKEditorHelp("Allow Drag Sort", "The group can be sorted by drag and drop controls.\nThis only sorts the visual representation of the group, not the actual group positions.", "")]
		public bool allowDragSort = false;
		
		[ORKEditorHelp("Show Choice Icon", 
		               "Show the choice icon of the GUI box on the button of the user.", "")]
		public bool showChoiceIcon = false;

		[ORKEditorInfo(separator=true)]
		[ORKEditorLayout("isButton", true, endCheckGroup=true, endGroups=2)]
		public MivoDor.UI.CustomChoiceSkin customSkin = new MivoDor.UI.CustomChoiceSkin();

		public CombatantInformationDisplay()
		{
		}

		public override DialogueContent GetPage(IChoice parent, Combatant combatant, int pageIndex)
		{
			if(this.scope == MenuCombatantScope.Current)
			{
				return this.page[pageIndex].GetCombatantPage(parent, combatant, null);
			}
			else
			{
				DialogueContent content = this.page[pageIndex].GetCombatantPage(parent, combatant, this.scope, 
				                                                                this.isButton, 
				                                                                this.showChoiceIcon,
				                                                                this.customSkin);
				// Only set in the multi-combatant branch, since Current content has no combatant
				// choices to sort.
				content.AllowChoiceDragSort = this.allowDragSort;
				return content;
			}
		}

		/// <summary>
		/// The scope branch here must match the one in GetPage that created the content being
		/// updated.
		/// </summary>
		public override void UpdatePage(DialogueContent content, Combatant combatant, int pageIndex)
		{
			if(this.scope == MenuCombatantScope.Current)
			{
				this.page[pageIndex].UpdateCombatantPage(content, combatant, null);
			}
			else
			{
				this.page[pageIndex].UpdateCombatantPage(content, combatant, this.scope, 
					this.isButton, this.showChoiceIcon, this.customSkin);
			}
		}
	}
}
