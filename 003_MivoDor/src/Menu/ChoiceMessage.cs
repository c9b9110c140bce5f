using System;
using UnityEngine;

namespace MivoDor.Menu
{
	public class ChoiceMessage : BaseData
	{
		[ORKEditorHelp("Title", "The title of the description box.", "")]
		[ORKEditorArray(ORKDataType.Text)]
		[ORKEditorInfo(expandWidth=true, label=new string[] {"%n = name, %sn = short name, %d = description, %i = icon"})]
		[ORKEditorLayout("useTitle", true, endCheckGroup=true, autoInit=true, autoLangSize=true)]
		public string[] title;

		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		public bool useTitle = false;

		[ORKEditorHelp("Message Text", "The text displayed in the GUI box.", "")]
		[ORKEditorArray(ORKDataType.Text)]
		[ORKEditorInfo(separator=true, isTextArea=true, labelText="Message", label=new string[] {"%n = name, %sn = short name, %d = description, %i = icon"})]
		public string[] message = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		public ChoiceMessage()
		{
		}
		
		/// <summary>
		/// Gets the message and title.
		/// </summary>
		/// <returns>The message.</returns>
		/// <param name="t">The title of the message, changed only if <i>useTitle</i> is true.</param>
		/// <param name="name">The name of the item/ability/etc.</param>
		/// <param name="shortName">The short name of the item/ability/etc.</param>
		/// <param name="desc">Description of the item/ability/etc.</param>
		/// <param name="iconTextCode">The icon text code of the item/ability/etc.</param>
		public string GetMessage(out string t, string name, string shortName, 
		                      	string desc, string iconTextCode)
		{
			if(this.useTitle)
			{
				// The title and message arrays are indexed by the current language, so each needs
				// one entry per language. Placeholders are replaced in order, so text inserted for
				// %n could itself be expanded by the later %d or %i replacements.
				t = this.title[ORK.Game.Language].Replace("%n", name)
						.Replace("%sn", shortName)
						.Replace("%d", desc)
						.Replace("%i", iconTextCode);
			}
			else
			{
				// Callers always get a non-null title. It is empty when the title is turned off.
				t = "";
			}

			// A null argument removes its placeholder, because String.Replace treats a null
			// replacement as empty.
			return this.message[ORK.Game.Language].Replace("%n", name)
								.Replace("%sn", shortName)
								.Replace("%d", desc)
								.Replace("%i", iconTextCode);
		}
	}
}
