using System.Collections.Generic;
using UnityEngine;
using MivoDor.UI;

namespace MivoDor.Menu
{
	/// <summary>
	/// A page of combatant information: a title and text with the combatant's text codes and
	/// the status elements of the combatant.
	/// </summary>
	public class CombatantPage : BaseData
	{
		[ORKEditorHelp("Title", "The title of the page, shown in the name box.\n" +
			"%n = name, %sn = short name", "")]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] title = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "%n");

		[ORKEditorHelp("Text", "The text of the page.\n" +
			"%n = name, %sn = short name, %d = description, %i = icon, %l = level", "")]
		[ORKEditorInfo(isTextArea = true)]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		[ORKEditorHelp("Use HUD", "The elements of a combatant HUD are shown.\n" +
			"If disabled, the elements defined here are shown.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useHUD = false;

		[ORKEditorHelp("HUD", "Select the combatant HUD whose elements are shown.", "")]
		[ORKEditorInfo(ORKDataType.HUDs)]
		[ORKEditorLayout("useHUD", true)]
		public int hudID = 0;

		[ORKEditorArray(false, "Add HUD Element", "Adds a HUD element.", "",
			"Remove", "Removes this HUD element.", "", isMove = true, isCopy = true, foldout = true,
			foldoutText = new string[] {"HUD Element", "A status element of the page.", ""})]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public HUDStatus[] statusElement = new HUDStatus[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Menu.CombatantPage"/> class.
		/// </summary>
		public CombatantPage()
		{
		}

		/// <summary>
		/// Gets the status elements shown with the combatant.
		/// </summary>
		/// <returns>The elements.</returns>
		public HUDElement[] GetElements()
		{
			if(this.useHUD)
			{
				CombatantHUDSetting setting = ORK.HUDs.Get(this.hudID).settings as CombatantHUDSetting;
				if(setting != null)
				{
					return setting.element;
				}
			}
			return this.statusElement;
		}

		/// <summary>
		/// Replaces the combatant's text codes of a text.
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="text">The text.</param>
		/// <param name="combatant">The combatant, or null.</param>
		private string GetText(string text, Combatant combatant)
		{
			if(combatant == null)
			{
				return text.Replace("%sn", "").Replace("%n", "").Replace("%d", "").Replace("%i", "").Replace("%l", "");
			}
			return text.Replace("%sn", combatant.GetShortName())
				.Replace("%n", combatant.GetName())
				.Replace("%d", combatant.GetDescription())
				.Replace("%i", combatant.GetIconTextCode())
				.Replace("%l", combatant.Status.LevelFormatted);
		}

		/// <summary>
		/// Gets the page of a combatant.
		/// </summary>
		/// <returns>The content.</returns>
		/// <param name="parent">The choice interface receiving the box events.</param>
		/// <param name="combatant">The combatant, or null.</param>
		/// <param name="portrait">The portrait, or null.</param>
		public DialogueContent GetCombatantPage(IChoice parent, Combatant combatant, IPortrait portrait)
		{
			DialogueContent content = new DialogueContent(
				TextHelper.ReplaceSpecials(this.GetText(this.text[ORK.Game.Language], combatant)),
				this.GetText(this.title[ORK.Game.Language], combatant), null, parent, 0, portrait);
			if(combatant != null)
			{
				content.Data = new CombatantHUDWrapper(combatant, this.GetElements());
			}
			return content;
		}

		/// <summary>
		/// Updates a page to a combatant.
		/// </summary>
		/// <param name="content">The content.</param>
		/// <param name="combatant">The combatant, or null.</param>
		/// <param name="portrait">The portrait, or null.</param>
		public void UpdateCombatantPage(DialogueContent content, Combatant combatant, IPortrait portrait)
		{
			content.Update(TextHelper.ReplaceSpecials(this.GetText(this.text[ORK.Game.Language], combatant)),
				this.GetText(this.title[ORK.Game.Language], combatant), null, 0, portrait, false);
			content.Data = combatant != null ? new CombatantHUDWrapper(combatant, this.GetElements()) : null;
		}

		/// <summary>
		/// Gets the page of the group members of a scope of a combatant's group.
		/// </summary>
		/// <returns>The content.</returns>
		/// <param name="parent">The choice interface receiving the box events.</param>
		/// <param name="combatant">The combatant, its group's members are listed.</param>
		/// <param name="scope">The scope of the listed members.</param>
		/// <param name="isButton">The members are displayed as buttons.</param>
		/// <param name="showChoiceIcon">The choice icon is shown on the members.</param>
		/// <param name="customSkin">The custom skin of the members.</param>
		public DialogueContent GetCombatantPage(IChoice parent, Combatant combatant, MenuCombatantScope scope,
			bool isButton, bool showChoiceIcon, CustomChoiceSkin customSkin)
		{
			return this.GetCombatantPage(parent, combatant, this.GetMembers(combatant, scope),
				isButton, showChoiceIcon, customSkin);
		}

		/// <summary>
		/// Gets the page of a list of combatants, each combatant is a choice.
		/// </summary>
		/// <returns>The content.</returns>
		/// <param name="parent">The choice interface receiving the box events.</param>
		/// <param name="combatant">The combatant whose choice is selected.</param>
		/// <param name="list">The listed combatants.</param>
		/// <param name="isButton">The combatants are displayed as buttons.</param>
		/// <param name="showChoiceIcon">The choice icon is shown on the combatants.</param>
		/// <param name="customSkin">The custom skin of the combatants.</param>
		public DialogueContent GetCombatantPage(IChoice parent, Combatant combatant, List<Combatant> list,
			bool isButton, bool showChoiceIcon, CustomChoiceSkin customSkin)
		{
			return new DialogueContent("", this.GetText(this.title[ORK.Game.Language], combatant),
				this.GetChoices(list, isButton, showChoiceIcon, customSkin), parent,
				Mathf.Max(0, list.IndexOf(combatant)));
		}

		/// <summary>
		/// Updates a page to the group members of a scope of a combatant's group.
		/// </summary>
		/// <param name="content">The content.</param>
		/// <param name="combatant">The combatant, its group's members are listed.</param>
		/// <param name="scope">The scope of the listed members.</param>
		/// <param name="isButton">The members are displayed as buttons.</param>
		/// <param name="showChoiceIcon">The choice icon is shown on the members.</param>
		/// <param name="customSkin">The custom skin of the members.</param>
		public void UpdateCombatantPage(DialogueContent content, Combatant combatant, MenuCombatantScope scope,
			bool isButton, bool showChoiceIcon, CustomChoiceSkin customSkin)
		{
			this.UpdateCombatantPage(content, combatant, this.GetMembers(combatant, scope),
				isButton, showChoiceIcon, customSkin);
		}

		/// <summary>
		/// Updates a page to a list of combatants, each combatant is a choice.
		/// </summary>
		/// <param name="content">The content.</param>
		/// <param name="combatant">The combatant whose choice is selected.</param>
		/// <param name="list">The listed combatants.</param>
		/// <param name="isButton">The combatants are displayed as buttons.</param>
		/// <param name="showChoiceIcon">The choice icon is shown on the combatants.</param>
		/// <param name="customSkin">The custom skin of the combatants.</param>
		public void UpdateCombatantPage(DialogueContent content, Combatant combatant, List<Combatant> list,
			bool isButton, bool showChoiceIcon, CustomChoiceSkin customSkin)
		{
			content.Update("", this.GetText(this.title[ORK.Game.Language], combatant),
				this.GetChoices(list, isButton, showChoiceIcon, customSkin),
				Mathf.Max(0, list.IndexOf(combatant)));
		}

		private List<Combatant> GetMembers(Combatant combatant, MenuCombatantScope scope)
		{
			List<Combatant> list = new List<Combatant>();
			if(combatant != null)
			{
				if(MenuCombatantScope.Current == scope || combatant.Group == null)
				{
					list.Add(combatant);
				}
				else
				{
					combatant.Group.GetMembers(scope, ref list);
				}
			}
			return list;
		}

		private ChoiceContent[] GetChoices(List<Combatant> list, bool isButton, bool showChoiceIcon,
			CustomChoiceSkin customSkin)
		{
			ChoiceContent[] choices = new ChoiceContent[list.Count];
			for(int i = 0; i < list.Count; i++)
			{
				choices[i] = new ChoiceContent(new GUIContent(
					TextHelper.ReplaceSpecials(this.GetText(this.text[ORK.Game.Language], list[i]))));
				choices[i].isButton = isButton;
				choices[i].showChoiceIcon = showChoiceIcon;
				if(customSkin != null)
				{
					customSkin.SetSkin(choices[i]);
				}
				choices[i].Data = new CombatantHUDWrapper(list[i], this.GetElements());
			}
			return choices;
		}

		/// <summary>
		/// Gets the bestiary page of a combatant.
		/// </summary>
		/// <returns>The content.</returns>
		/// <param name="parent">The choice interface receiving the box events.</param>
		/// <param name="combatant">The combatant, or null.</param>
		/// <param name="portraitType">The portrait type, -1 for none.</param>
		/// <param name="showOKCancel">The box shows OK and cancel buttons.</param>
		public BestiaryHUDContent GetBestiaryPage(IChoice parent, Combatant combatant, int portraitType, bool showOKCancel)
		{
			BestiaryHUDContent content = new BestiaryHUDContent(parent, showOKCancel);
			this.UpdateBestiaryPage(content, parent, combatant, portraitType);
			return content;
		}

		/// <summary>
		/// Updates a bestiary page to a combatant.
		/// </summary>
		/// <param name="content">The content.</param>
		/// <param name="parent">The choice interface receiving the box events.</param>
		/// <param name="combatant">The combatant, or null.</param>
		/// <param name="portraitType">The portrait type, -1 for none.</param>
		public void UpdateBestiaryPage(BestiaryHUDContent content, IChoice parent, Combatant combatant, int portraitType)
		{
			content.ControlInterface = parent;
			content.Update(TextHelper.ReplaceSpecials(this.GetText(this.text[ORK.Game.Language], combatant)),
				this.GetText(this.title[ORK.Game.Language], combatant), null, 0,
				combatant != null && portraitType >= 0 ? combatant.UI.GetPortrait(portraitType) : null, false);
			content.Data = combatant != null ?
				new CombatantHUDWrapper(combatant, this.GetElements(), content.UseBestiaryInfo) : null;
		}
	}
}
