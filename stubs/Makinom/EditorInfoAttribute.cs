// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System;

namespace Makinom
{
	/// <summary>
	/// How the editor lays out a field: foldouts, separators and title labels.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public class EditorInfoAttribute : Attribute
	{
		/// <summary>
		/// Ends the foldout after the field.
		/// </summary>
		public bool endFoldout = false;

		/// <summary>
		/// Shows a separator before the field.
		/// </summary>
		public bool separator = false;

		/// <summary>
		/// A title label shown before the field.
		/// </summary>
		public string titleLabel = "";

		/// <summary>
		/// Lays out the field without a foldout.
		/// </summary>
		public EditorInfoAttribute()
		{
		}

		/// <summary>
		/// Begins a foldout at the field.
		/// </summary>
		public EditorInfoAttribute(string title, string help, string extra)
		{
		}
	}
}
