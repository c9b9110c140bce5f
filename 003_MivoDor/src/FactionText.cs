namespace MivoDor
{
	using System;
    using UnityEngine;
		
	/// <summary>
	/// For adding text for factions.
	/// </summary>
    public class FactionText : BaseData
    {
        /// <summary>
        /// One text per language, created empty.
        /// </summary>
        [ORKEditorHelp("Text", "Define this faction text.", "")]
		[ORKEditorInfo(isTextArea=true)]
		[ORKEditorArray(ORKDataType.String, foldout=true, languageFoldout=true)]
		public string[] text = ArrayHelper.CreateArray(ORK.Languages.Count, "");

		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.FactionText"/> class.
		/// </summary>
		public FactionText()
		{
		}
    }
}
