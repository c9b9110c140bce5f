using MivoDor;
using MivoDor.Behaviours;
using MivoDor.UI;
using System;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Project: ORK Framework<br />
	/// Namespace: MivoDor.UI<br />
	/// Class: CombatantBoxSettings<br />
	/// <br />
	/// This class stores the settings used for combatant dialogues.
	/// </summary>
	public class CombatantBoxSettings: BaseData
	{
		
		/// <summary>
		/// Title
		/// </summary>
		[ORKEditorHelp("Title", "The title of the box.", "")]
		[ORKEditorInfo(expandWidth=true, label=new string[]{"%cn = combatant name, %cd = combatant description, %ci = combatant icon",
																"%lvl = level, %clvl = class level"})]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorLayout("useTitle", true, endCheckGroup=true, autoInit=true, autoLangSize=true)]
		public string[] title;
		/// <summary>
		/// GUI Box
		/// </summary>
		[ORKEditorHelp("GUI Box", "Select the GUI box used to display the combatant's information.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		public int guiBoxID=0;
		
		/// <summary>
		/// Use Title
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator=true)]
		public bool useTitle=false;
		/// <summary>
		/// Show Portrait
		/// </summary>
		[ORKEditorHelp("Show Portrait", "Display a portrait of the combatant (if available).", "")]
		[ORKEditorInfo(separator=true)]
		public bool showPortrait=false;
		/// <summary>
		/// Portrait Type
		/// </summary>
		[ORKEditorHelp("Portrait Type", "Select the portrait type that will be used.", "")]
		[ORKEditorInfo(ORKDataType.PortraitType)]
		[ORKEditorLayout("showPortrait", true, endCheckGroup=true)]
		public int portraitType=0;
		
		/// <summary>
		/// Use HUD
		/// </summary>
		[ORKEditorHelp("Use HUD",
				"Add status elements defined in a 'Combatant' type HUD."
				+ "\nOnly the status elements of the HUD will be used, the rest of the HUD's settings are ignored.",
			"")]
		[ORKEditorInfo(separator=true)]
		public bool useHUD=false;
		/// <summary>
		/// HUD
		/// </summary>
		[ORKEditorHelp("HUD",
				"Select the HUD that will be used."
				+ "\nOnly 'Combatant' type HUDs are allowed. Using any other HUD or a 'Combatant' type HUD without status elements"
					+ " results in an empty box.",
			"")]
		[ORKEditorInfo(ORKDataType.HUDs, "type", HUDType.Combatant, true)]
		[ORKEditorLayout("useHUD", true)]
		public int hudID=0;
		/// <summary>
		/// HUD Placement
		/// </summary>
		[ORKEditorHelp("HUD Placement",
				"Select how the HUD elements are placed in relation to the dialogue's content:"
				+ "\n- Ignore Content: The HUD elements ignore the content and are placed as defined by their bounds."
				+ "\n- Above Content: The HUD elements are placed above the content."
				+ "\n- Below Content: The HUD elements are placed below the content.",
			"")]
		[ORKEditorLayout(endCheckGroup=true)]
		public HUDWrapperPlacement hudPlacement=HUDWrapperPlacement.IgnoreContent;
		
		/// <summary>
		/// Creates a new CombatantBoxSettings instance.
		/// </summary>
		public CombatantBoxSettings()
		{
		}
		
		/// <summary>
		/// Gets the dialogue title, portrait and HUD wrapper using this settings.
		/// </summary>
		/// <param name="combatant">Target combatant.</param>
		/// <param name="title">The dialogue's title.</param>
		/// <param name="portrait">The dialogue's portrait.</param>
		/// <param name="hud">The dialogue's HUD wrapper.</param>
		public void GetDialogueContent(Combatant combatant, out string title, out IPortrait portrait,
			out CombatantHUDWrapper hud)
		{
			// Each placeholder is replaced in turn, so "%clvl" is handled after "%cn", "%cd",
			// "%ci" and "%lvl"; with a null combatant every placeholder becomes an empty string.
			title = (this.useTitle == true
				? this.title[ORK.Game.Language]
						.Replace("%cn", combatant != null ? combatant.GetName() : "")
						.Replace("%cd", combatant != null ? combatant.GetDescription() : "")
						.Replace("%ci", combatant != null ? combatant.GetIconTextCode() : "")
						.Replace("%lvl", combatant != null ? combatant.Status.LevelFormatted : "")
						.Replace("%clvl", combatant != null ? combatant.Class.LevelFormatted : "")
				: "");
			
			// Unlike the title, the portrait lookup does not check the combatant for null, so a
			// null combatant needs showPortrait off.
			portrait = (this.showPortrait == true
				? combatant.UI.GetPortrait(this.portraitType)
				: null);
			
			// The HUD stays null unless a HUD is enabled and the selected HUD is of the combatant
			// type; any other type gives no wrapper.
			hud = null;
			if(this.useHUD == true)
			{
				HUDSetting hudSetting = ORK.HUDs.Get(this.hudID);
				if(HUDType.Combatant == hudSetting.type)
				{
					// The cast is only reached after the type check, so only the status elements
					// of a combatant HUD are passed on.
					hud = new CombatantHUDWrapper(combatant, ((CombatantHUDSetting)hudSetting.settings).element);
					hud.placement = this.hudPlacement;
				}
			}
		}
	}
}
