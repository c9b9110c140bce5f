using System;
using UnityEngine;

namespace MivoDor.Menu
{
	/// <summary>
	/// Multi-page combatant entries, used for dialogue pages and bestiary HUD pages. Every accessor
	/// indexes page directly, so pageIndex must lie within page.Length or an
	/// IndexOutOfRangeException is thrown.
	/// </summary>
	public class BaseCombatantInformationDisplay : BaseData
	{
		[ORKEditorInfo(labelText="Page Change Keys")]
		public MivoDor.UI.PageKeys pageKeys = new MivoDor.UI.PageKeys();
		
		[ORKEditorArray(false, "Add Page", "Adds an entry page.",
		                "", "Remove",
		                "Removes this entry page.", "",
		                isMove=true, isCopy=true, noRemoveCount=1, foldout=true,
		                foldoutText=new string[] {"Entry Page", "Set the title and content of this entry page.", ""})]
		public CombatantPage[] page = {new CombatantPage()};

		public BaseCombatantInformationDisplay()
		{
		}
		
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			
			// Data holding usePageKeys is upgraded into the page keys. Without it, the page keys
			// keep their loaded or default values.
			if(data.Contains<bool>("usePageKeys"))
			{
				this.pageKeys.SetData(data);
			}
		}

		/// <summary>
		/// Gets the dialogue content of the page with the specified index.
		/// </summary>
		/// <returns>The dialogue content.</returns>
		/// <param name="parent">The parent instance.</param>
		/// <param name="combatant">The combatant used, could be null.</param>
		/// <param name="pageIndex">The index of the page.</param>
		public virtual DialogueContent GetPage(IChoice parent, Combatant combatant, int pageIndex)
		{
			return this.page[pageIndex].GetCombatantPage(parent, combatant, null);
		}

		/// <summary>
		/// Updates the page using the specified combatant.
		/// </summary>
		/// <param name="content">The content to update.</param>
		/// <param name="combatant">The combatant used, could be null.</param>
		/// <param name="pageIndex">Page index.</param>
		public virtual void UpdatePage(DialogueContent content, Combatant combatant, int pageIndex)
		{
			this.page[pageIndex].UpdateCombatantPage(content, combatant, null);
		}

		/// <summary>
		/// Gets the bestiary HUD content of the page with the specified index.
		/// </summary>
		/// <returns>The bestiary HUD content.</returns>
		/// <param name="parent">The parent instance.</param>
		/// <param name="combatant">The combatant used, could be null.</param>
		/// <param name="pageIndex">The index of the page.</param>
		public virtual BestiaryHUDContent GetBestiaryPage(IChoice parent, Combatant combatant,
		                                                  int portraitType, int pageIndex,
		                                                  bool showOKCancel)
		{
			// The portrait type and OK/Cancel flag are passed through unchanged to the selected
			// page.
			return this.page[pageIndex].GetBestiaryPage(parent, combatant, portraitType, showOKCancel);
		}

		/// <summary>
		/// Updates the bestiary page using the specified combatant.
		/// </summary>
		/// <param name="content">The content to update.</param>
		/// <param name="combatant">The combatant used, could be null.</param>
		/// <param name="pageIndex">Page index.</param>
		public virtual void UpdateBestiaryPage(BestiaryHUDContent content, IChoice parent, Combatant combatant, 
		                                       int portraitType, int pageIndex)
		{
			this.page[pageIndex].UpdateBestiaryPage(content, parent, combatant, portraitType);
		}
	}
}
