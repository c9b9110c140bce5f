using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A None-Type ResearchItem.
	/// </summary>
	[ORKEditorSettingInfo("None", "Nothing will be researched (e.g. can be used for requirements).", "")]
	public class NoneResearchItem : BaseResearchItem
	{
		/// <summary>
		/// One entry per language, sized from ORK.Languages.Count when the item is created. All
		/// content getters index this array by the current language, so its length must cover every
		/// language index in use.
		/// </summary>
		[ORKEditorInfo("Content Information", "Set the name, description and icon.", "", endFoldout = true)]
		[ORKEditorArray(foldout = true, languageFoldout = true, dataType = ORKDataType.Language)]
		public LanguageContent[] languageInfo = ArrayHelper.CreateArray<LanguageContent>(ORK.Languages.Count);

		public NoneResearchItem()
		{
		}

		/// <summary>
		/// Returns true, if the editor should show the override content button for this resource type.
		/// </summary>
		public virtual bool EditorShowOverrideContent
		{
			get
			{
				// Always false here, so the editor hides the override content button for this
				// type.
				return false;
			}
		}

		/// <summary>
		/// Called when this research has been finished.
		/// </summary>
		/// <param name="combatant">the current combatant.</param>
		/// <param name="eventAsset">the game event asset, which is performed.</param>
		public override void ResearchFinished(Combatant combatant, ORKGameEvent eventAsset)
		{
			// Without an event asset, finishing this research has no effect, since the item grants
			// nothing.
			if (eventAsset != null)
			{
				ORK.GameEventTicker.StartEvent(eventAsset, combatant, null, true, null);
			}
		}

		/// <summary>
		/// Returns the name of this resource for the current language.
		/// </summary>
		/// <returns>the name.</returns>
		public override string GetName()
		{
			// ORK.Game.Language is used directly as an array index and must be below
			// languageInfo.Length. The other getters index the same way.
			return languageInfo[ORK.Game.Language].GetName();
		}

		/// <summary>
		/// Returns the short-name of this resource for the current language.
		/// </summary>
		/// <returns>the short-name.</returns>
		public override string GetShortName()
		{
			return languageInfo[ORK.Game.Language].GetShortName();
		}

		/// <summary>
		/// Returns the description of this resource for the current language.
		/// </summary>
		/// <returns>the description.</returns>
		public override string GetDescription()
		{
			return languageInfo[ORK.Game.Language].GetDescription();
		}

		/// <summary>
		/// Returns the icon-text-code for this resource.
		/// </summary>
		/// <returns>the code.</returns>
		public override string GetIconTextCode()
		{
			return "";
		}

		/// <summary>
		/// Returns the icon of this resource for the current language.
		/// </summary>
		/// <returns>the icon.</returns>
		public override Texture GetIcon()
		{
			return languageInfo[ORK.Game.Language].GetIcon();
		}

		/// <summary>
		/// Returns the content of this resource for the current language.
		/// </summary>
		/// <returns>the content.</returns>
		public override GUIContent GetContent()
		{
			return languageInfo[ORK.Game.Language].GetContent();
		}
	}
}
