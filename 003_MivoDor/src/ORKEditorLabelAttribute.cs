using System;

namespace MivoDor
{
	/// <summary>
	/// Labels shown before a field, optionally only while other fields have given values.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
	public class ORKEditorLabelAttribute : Attribute
	{
		/// <summary>
		/// The labels.
		/// </summary>
		public string[] label;

		/// <summary>
		/// Which labels are bold.
		/// </summary>
		public bool[] bold = null;

		/// <summary>
		/// The labels are only shown while the check matches.
		/// </summary>
		public bool checkCondition = false;

		/// <summary>
		/// The fields checked.
		/// </summary>
		public string[] checkField = new string[0];

		/// <summary>
		/// The values the fields are checked against.
		/// </summary>
		public object[] fieldValue = new object[0];

		/// <summary>
		/// Whether all or one of the checks must match.
		/// </summary>
		public Needed needed = Needed.All;

		/// <summary>
		/// Labels shown always.
		/// </summary>
		public ORKEditorLabelAttribute(params string[] label)
		{
			this.label = label;
		}
	}
}
