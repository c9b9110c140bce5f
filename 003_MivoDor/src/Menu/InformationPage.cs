using UnityEngine;
using MivoDor.UI;

namespace MivoDor.Menu
{
	/// <summary>
	/// A page of information: a title and text, or the elements of an information HUD.
	/// </summary>
	public class InformationPage : BaseData
	{
		[ORKEditorHelp("Title", "The title of the page, shown in the name box.", "")]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] title = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		[ORKEditorHelp("Text", "The text of the page.", "")]
		[ORKEditorInfo(isTextArea = true)]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		[ORKEditorHelp("Use HUD", "The elements of an information HUD are shown.\n" +
			"If disabled, the elements defined here are shown.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useHUD = false;

		[ORKEditorHelp("HUD", "Select the information HUD whose elements are shown.", "")]
		[ORKEditorInfo(ORKDataType.HUDs)]
		[ORKEditorLayout("useHUD", true)]
		public int hudID = 0;

		[ORKEditorArray(false, "Add HUD Element", "Adds a HUD element.", "",
			"Remove", "Removes this HUD element.", "", isMove = true, isCopy = true, foldout = true,
			foldoutText = new string[] {"HUD Element", "An information element of the page.", ""})]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public HUDText[] informationElement = new HUDText[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Menu.InformationPage"/> class.
		/// </summary>
		public InformationPage()
		{
		}

		/// <summary>
		/// Gets the content of the page: the HUD elements, or the text.
		/// </summary>
		/// <returns>The content.</returns>
		/// <param name="parent">The choice interface receiving the box events.</param>
		public GUIBoxContent GetContent(IChoice parent)
		{
			GUIBoxContent content;
			if(this.useHUD)
			{
				HUDSetting hud = ORK.HUDs.Get(this.hudID);
				InformationHUDSetting setting = hud.settings as InformationHUDSetting;
				content = setting != null ? new InformationHUDContent(hud, setting) :
					new InformationHUDContent(this.informationElement);
			}
			else if(this.informationElement.Length > 0)
			{
				content = new InformationHUDContent(this.informationElement);
			}
			else
			{
				content = new DialogueContent(TextHelper.ReplaceSpecials(this.text[ORK.Game.Language]),
					this.title[ORK.Game.Language], null, parent);
			}
			content.ControlInterface = parent;
			content.SetName(this.title[ORK.Game.Language]);
			return content;
		}
	}
}
