// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System;

namespace Makinom
{
	/// <summary>
	/// Shows a field only while another field has a value (a check group).
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public class EditorLayoutAttribute : Attribute
	{
		/// <summary>
		/// Ends the check group after the field.
		/// </summary>
		public bool endCheckGroup = false;

		/// <summary>
		/// Creates the field's value when it is shown and null.
		/// </summary>
		public bool autoInit = false;

		/// <summary>
		/// Begins a check group.
		/// </summary>
		public EditorLayoutAttribute(string checkField, object fieldValue)
		{
		}
	}
}
