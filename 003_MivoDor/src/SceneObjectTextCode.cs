/*
 * Defines a custom text code and its per-language replacement text, and substitutes that text into
 * strings.
 */
using System.Xml.Serialization;

using UnityEngine;

namespace MivoDor
{
	[System.Serializable]
	public class SceneObjectTextCode : BaseData
	{
        [ORKEditorHelp("Text Code", "Define the custom text code that will be used.\nIt's recommended to start a text code with a '%'-sign, e.g. %customCode.", ""), ORKEditorInfo(expandWidth = true)]
        public string textCode = "";
        [ORKEditorHelp("Text", "The text used to replace the defined text code.", ""), ORKEditorInfo(isTextArea = true), ORKEditorArray(dataType = ORKDataType.Text, foldout = true, languageFoldout = true)]
        public string[] value = new string[0];

        public SceneObjectTextCode()
		{
		}

        public SceneObjectTextCode(int languageCount)
        {
            // Each language slot starts as an empty string instead of null.
            this.value = new string[languageCount];
            for(int i=0;i< this.value.Length;i++)
            {
                this.value[i] = "";
            }
        }

        public void Replace(ref string text)
        {
            // Every occurrence of the code is replaced with the text for ORK.Game.Language; if
            // that index is beyond the array, the code is removed.
            text = text.Replace(this.textCode, ORK.Game.Language < this.value.Length ? this.value[ORK.Game.Language] : "");
        }
	}
}
