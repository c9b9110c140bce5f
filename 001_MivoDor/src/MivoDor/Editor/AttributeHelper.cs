namespace MivoDor.Editor
{
	/// <summary>
	/// The editor attributes of a field, read once: help texts, editor info, limit, layout, array
	/// settings and labels.
	/// </summary>
	public class AttributeHelper
	{
		/// <summary>
		/// The name, help text and extra text of the field.
		/// </summary>
		public string[] help;

		/// <summary>
		/// The editor information.
		/// </summary>
		public ORKEditorInfoAttribute info;

		/// <summary>
		/// The value limit (null if the field has none).
		/// </summary>
		public ORKEditorLimitAttribute limit;

		/// <summary>
		/// The layout (check groups, auto initialization).
		/// </summary>
		public ORKEditorLayoutAttribute layout;

		/// <summary>
		/// The array settings.
		/// </summary>
		public ORKEditorArrayAttribute array;

		/// <summary>
		/// The additional labels.
		/// </summary>
		public ORKEditorLabelAttribute[] label;
	}
}
