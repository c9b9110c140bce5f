using UnityEngine;
using MivoDor.UI;

namespace MivoDor.Menu
{
	/// <summary>
	/// The layout of a combatant as a choice: the content layout and HUD elements shown with it.
	/// </summary>
	public class CombatantChoiceLayout : BaseData
	{
		[ORKEditorInfo("Content Layout", "The layout of the combatant's choice.", "", endFoldout = true)]
		public ContentLayout contentLayout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.Info);

		[ORKEditorHelp("Add HUD Elements", "HUD elements with the combatant's status are added to the choice.", "")]
		[ORKEditorInfo(separator = true)]
		public bool addHUDElements = false;

		[ORKEditorHelp("HUD Placement", "Select where the HUD elements are placed in the choice.", "")]
		[ORKEditorLayout("addHUDElements", true)]
		public HUDWrapperPlacement hudPlacement = HUDWrapperPlacement.IgnoreContent;

		[ORKEditorHelp("Use HUD", "The elements of a combatant HUD are used.\n" +
			"If disabled, the elements defined here are used.", "")]
		public bool useHUD = false;

		[ORKEditorHelp("HUD", "Select the combatant HUD whose elements are used.", "")]
		[ORKEditorInfo(ORKDataType.HUDs)]
		[ORKEditorLayout("useHUD", true)]
		public int hudID = 0;

		[ORKEditorArray(false, "Add HUD Element", "Adds a HUD element.", "",
			"Remove", "Removes this HUD element.", "", isMove = true, isCopy = true, foldout = true,
			foldoutText = new string[] {"HUD Element", "A status element of the choice.", ""})]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true, endGroups = 2)]
		public HUDStatus[] informationElement = new HUDStatus[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Menu.CombatantChoiceLayout"/> class.
		/// </summary>
		public CombatantChoiceLayout()
		{
		}

		/// <summary>
		/// Gets the status elements shown with a combatant.
		/// </summary>
		/// <returns>The elements.</returns>
		public HUDElement[] GetStatusElements()
		{
			if(this.useHUD)
			{
				CombatantHUDSetting setting = ORK.HUDs.Get(this.hudID).settings as CombatantHUDSetting;
				if(setting != null)
				{
					return setting.element;
				}
			}
			return this.informationElement;
		}

		/// <summary>
		/// Checks the images of the value bars of the information elements (used by the editor).
		/// </summary>
		public void CheckBars()
		{
			for(int i = 0; i < this.informationElement.Length; i++)
			{
				HUDStatus element = this.informationElement[i];
				HUDStatusList list = null;
				if(HUDStatusType.Status == element.type)
				{
					list = element.status;
				}
				else if(HUDStatusType.TimeBar == element.type)
				{
					list = element.timebar;
				}
				else if(HUDStatusType.CastTime == element.type)
				{
					list = element.castTime;
				}
				else if(HUDStatusType.InventorySpace == element.type)
				{
					list = element.invSpace;
				}
				if(list != null && list.bar != null)
				{
					list.bar.CheckImages();
				}
			}
		}

		/// <summary>
		/// Gets the choice of a combatant.
		/// </summary>
		/// <returns>The choice.</returns>
		/// <param name="combatant">The combatant.</param>
		public ChoiceContent GetChoiceContent(Combatant combatant)
		{
			ChoiceContent choice = this.contentLayout.GetChoiceContent(combatant);
			if(this.addHUDElements)
			{
				choice.Data = new CombatantHUDWrapper(combatant, this.GetStatusElements());
				choice.Data.placement = this.hudPlacement;
			}
			return choice;
		}
	}
}
