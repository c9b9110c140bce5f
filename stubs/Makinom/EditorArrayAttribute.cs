// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System;

namespace Makinom
{
	/// <summary>
	/// How the editor shows an array: add, remove, copy and move buttons and foldouts.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public class EditorArrayAttribute : Attribute
	{
		/// <summary>
		/// Shows the copy button.
		/// </summary>
		public bool isCopy = false;

		/// <summary>
		/// Shows the move buttons.
		/// </summary>
		public bool isMove = false;

		/// <summary>
		/// Shows each element in a foldout.
		/// </summary>
		public bool foldout = false;

		/// <summary>
		/// Title, help text and extra text of the foldouts.
		/// </summary>
		public string[] foldoutText;

		/// <summary>
		/// An array with add and remove buttons.
		/// </summary>
		public EditorArrayAttribute(bool isVisible, string addTitle, string addHelp, string addExtra,
			string removeTitle, string removeHelp, string removeExtra)
		{
		}
	}
}
