using System;

namespace MivoDor
{
	/// <summary>
	/// The name, help text and extra text the editor shows for a field or class.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public class ORKEditorHelpAttribute : Attribute
	{
		/// <summary>
		/// Title, help text and extra text.
		/// </summary>
		public string[] text;

		/// <summary>
		/// Creates the help texts; the extra text defaults to an empty text.
		/// </summary>
		public ORKEditorHelpAttribute(string title, string help, string extra = "")
		{
			this.text = new string[] {title, help, extra};
		}
	}
}
