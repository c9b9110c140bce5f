using System;
using UnityEngine;

namespace MivoDor
{
    /// <summary>
    /// A text based HUD.
    /// </summary>
    public class TextHUD : BaseData
    {
        /// <summary>
        /// The text content.
        /// </summary>
        [ORKEditorHelp("Text", "The text that will be displayed.", "")]
        [ORKEditorInfo(isTextArea = true), ORKEditorArray(dataType = ORKDataType.LanguageText)]
        public string[] text = ArrayHelper.CreateArray(ORK.Languages.Count, "");
        /// <summary>
        /// Line spacing.
        /// </summary>
        [ORKEditorHelp("Line Spacing", "The space between text lines.", "")]
        [ORKEditorInfo("Text Formatting", "Define the appearance of the text, e.g. alignment, text/shadow color, font size/style.", "")]
        public float lineSpacing = 10f;
        /// <summary>
        /// Text alignment.
        /// </summary>
        [ORKEditorHelp("Text Alignment", "Select how the text will be aligned horizontally.", "")]
        [ORKEditorInfo(isEnumToolbar = true, toolbarWidth=75f)]
        public TextAlignment alignment = TextAlignment.Left;
        /// <summary>
        /// Vertical alignment.
        /// </summary>
        [ORKEditorHelp("Line Alignment", "Select how text lines will be aligned vertically.\n" +
            "This is used to align text lines consisting of labels with different heights (e.g. text and icons).", "")]
        [ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75f)]
        public VerticalTextAlignment vAlignment = VerticalTextAlignment.Middle;
        /// <summary>
        /// Text format.
        /// </summary>
        [ORKEditorInfo(separator=true, endFoldout=true)]
        public TextFormatSetting textFormat = TextFormatSetting.Default;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MivoDor.TextHUD"/> class.
        /// </summary>
        public TextHUD() : base()
        {
        }
    }
}
