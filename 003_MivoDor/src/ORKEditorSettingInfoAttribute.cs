using System;

namespace MivoDor
{
	/// <summary>
	/// The name, help text and extra text of a setting type the editor lets the user select.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class ORKEditorSettingInfoAttribute : Attribute
	{
		/// <summary>
		/// Name, help text and extra text.
		/// </summary>
		public string[] text;

		/// <summary>
		/// Creates the setting information; the extra text defaults to an empty text.
		/// </summary>
		public ORKEditorSettingInfoAttribute(string name, string help, string extra = "")
		{
			this.text = new string[] {name, help, extra};
		}
	}
}
