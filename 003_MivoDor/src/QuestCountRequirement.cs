/*
 * Plain editor data with no logic of its own: one count identified by a tag, the number it must
 * reach, whether it may pass that number, and the scene object that supplies its display content.
 */
namespace MivoDor
{
	using UnityEngine;

	/// <summary>
	/// Data class for sub-quest count requirements.
	/// </summary>
	public class QuestCountRequirement : BaseData
	{
		[ORKEditorHelp("Tag", "Define the tag of this count." +
						"\nThe count can be changed using the event system and is identified by the" +
						" tag, i.e. the count matching a defined tag will be changed.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string tag = "";
		/// <summary>
		/// The editor limit's lower bound of 1 matches the default value.
		/// </summary>
		[ORKEditorHelp("Target Count", "The count that must be reached.", "")]
		[ORKEditorLimit(1, false)]
		public int targetCount = 1;
		[ORKEditorHelp("Allow Overcount", "More than the defined target count can be " +
						"reached.\nIf disabled, the count stops at the defined target count.", "")]
		public bool allowOvercount = false;
		/// <summary>
		/// Only an ID is stored here, and it refers to a scene object entry.
		/// </summary>
		[ORKEditorHelp("Information Content", "Select the scene object that will be " +
						"used as content information (i.e. name, description, icon).", "")]
		[ORKEditorInfo(ORKDataType.SceneObject)]
		public int sceneObjectID = 0;

		/// <summary>
		/// Initializes a new instance of the MivoDor.QuestCountRequirement class.
		/// </summary>
		public QuestCountRequirement()
		{
		}
	}
}
