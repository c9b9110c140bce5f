// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System;

namespace Makinom
{
	/// <summary>
	/// The lowest value the editor allows for a number field.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public class EditorLimitAttribute : Attribute
	{
		/// <summary>
		/// Limits the field to the lowest value.
		/// </summary>
		public EditorLimitAttribute(float minimum)
		{
		}
	}
}
