// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System;

namespace Makinom
{
	/// <summary>
	/// The title and help text the editor shows for a field or class.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public class EditorHelpAttribute : Attribute
	{
		/// <summary>
		/// Creates the help.
		/// </summary>
		public EditorHelpAttribute(string title, string help, string extra)
		{
		}
	}
}
