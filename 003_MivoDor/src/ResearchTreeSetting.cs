using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A research tree: its research type and research items.
	/// </summary>
	public class ResearchTreeSetting : BaseLanguageData, IPortraitContent
	{
		/// <summary>
		/// The research type.
		/// </summary>
		[ORKEditorHelp("Research Type", "Select the research type of this research tree.", "")]
		[ORKEditorInfo("Base Settings", "Define the base settings of this research tree.", "", ORKDataType.ResearchTypes)]
		public int researchTypeID = 0;

		/// <summary>
		/// Whether the number of items researched at the same time is limited.
		/// </summary>
		[ORKEditorHelp("Limit Research", "Only a limited number of research items of this tree can be researched at the same time.", "")]
		public bool limitResearch = false;

		/// <summary>
		/// How many items can be researched at the same time.
		/// </summary>
		[ORKEditorHelp("Research Limit", "The number of research items that can be researched at the same time.", "")]
		[ORKEditorLimit(1, false)]
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("limitResearch", true, endCheckGroup = true)]
		public int researchLimit = 1;

		/// <summary>
		/// The portraits.
		/// </summary>
		[ORKEditorInfo("Portraits", "The research tree can display a portrait in menus when it's selected.", "", endFoldout = true)]
		[ORKEditorArray(false, "Add Portrait", "Adds a portrait.", "", "Remove", "Removes this portrait.", "",
			isMove = true, isCopy = true, foldout = true, foldoutText = new string[] { "Portrait", "Define the portrait that will be used.", "" })]
		public TypePrefabViewPortrait[] portrait = new TypePrefabViewPortrait[0];

		/// <summary>
		/// The research items.
		/// </summary>
		[ORKEditorArray(false, "Add Research Item", "Adds a research item.", "",
			"Remove", "Removes this research item.", "",
			isMove = true, isCopy = true, foldout = true,
			foldoutText = new string[] { "Research Item", "Define the research item.", "" })]
		public ResearchItemSetting[] item = new ResearchItemSetting[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ResearchTreeSetting"/> class.
		/// </summary>
		public ResearchTreeSetting()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ResearchTreeSetting"/> class.
		/// </summary>
		/// <param name="name">Name.</param>
		public ResearchTreeSetting(string name) : base(name)
		{
		}

		/// <summary>
		/// Gets the portrait.
		/// </summary>
		/// <param name="typeID">Portrait type ID.</param>
		public IPortrait GetPortrait(int typeID)
		{
			return TypePrefabViewPortrait.GetPortrait(typeID, this.portrait);
		}
	}
}
