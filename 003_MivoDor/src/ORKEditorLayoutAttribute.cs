using System;

namespace MivoDor
{
	/// <summary>
	/// Check groups (fields shown only while other fields have given values), automatic creation
	/// of the field's value and defaults.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public class ORKEditorLayoutAttribute : Attribute
	{
		/// <summary>
		/// Begins a check group with the fields and values.
		/// </summary>
		public bool beginCheckGroup = false;

		/// <summary>
		/// Begins a check group with the editor's check callback.
		/// </summary>
		public bool beginCheckGroupCallback = false;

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
		/// The editor's check callback.
		/// </summary>
		public string checkCallback = "";

		/// <summary>
		/// Flips the current check group.
		/// </summary>
		public bool elseCheckGroup = false;

		/// <summary>
		/// Ends check groups after the field.
		/// </summary>
		public bool endCheckGroup = false;

		/// <summary>
		/// The number of check groups ended.
		/// </summary>
		public int endGroups = 1;

		/// <summary>
		/// Creates the value when it is shown and removes it when it is hidden.
		/// </summary>
		public bool autoInit = false;

		/// <summary>
		/// The instance sets up the value itself.
		/// </summary>
		public bool autoSetup = false;

		/// <summary>
		/// The size of an automatically created array.
		/// </summary>
		public int autoSize = 0;

		/// <summary>
		/// Automatically created arrays get one entry per language.
		/// </summary>
		public bool autoLangSize = false;

		/// <summary>
		/// The constructor parameter types used for automatic creation.
		/// </summary>
		public Type[] constTypes = null;

		/// <summary>
		/// The constructor parameter values used for automatic creation.
		/// </summary>
		public object[] constValues = null;

		/// <summary>
		/// Sets the default value while the field is hidden.
		/// </summary>
		public bool setDefault = false;

		/// <summary>
		/// The default value.
		/// </summary>
		public object defaultValue = null;

		/// <summary>
		/// Layout settings without a check group.
		/// </summary>
		public ORKEditorLayoutAttribute()
		{
		}

		/// <summary>
		/// Begins a check group with the editor's check callback.
		/// </summary>
		public ORKEditorLayoutAttribute(string checkCallback)
		{
			this.beginCheckGroupCallback = true;
			this.checkCallback = checkCallback;
		}

		/// <summary>
		/// Begins a check group: the field must have the value.
		/// </summary>
		public ORKEditorLayoutAttribute(string checkField, object fieldValue)
		{
			this.beginCheckGroup = true;
			this.checkField = new string[] {checkField};
			this.fieldValue = new object[] {fieldValue};
		}

		/// <summary>
		/// Begins a check group: each field must have the value at the same index.
		/// </summary>
		public ORKEditorLayoutAttribute(string[] checkField, params object[] fieldValue)
		{
			this.beginCheckGroup = true;
			this.checkField = checkField;
			this.fieldValue = fieldValue;
		}
	}
}
