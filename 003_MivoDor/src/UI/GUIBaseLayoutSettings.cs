using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Layout settings.
	/// </summary>
	public abstract class GUIBaseLayoutSettings : BaseTypeData
	{
		[ORKEditorInfoAttribute("Move Settings", "Optionally move GUI boxes to their new positions.")]
		[ORKEditorHelpAttribute("Use Move", "GUI boxes will be moved to their new positions.\n" +
			"A GUI box will not be moved when setting it to its initial position in the layout.", "")]
		public bool useMove = false;
		/// <summary>
		/// Limited to at least 0.01 seconds, so a move never has zero duration.
		/// </summary>
		[ORKEditorHelpAttribute("Time (s)", "The time in seconds used to move.", "")]
		[ORKEditorLayoutAttribute("useMove", true)]
		[ORKEditorLimitAttribute(0.01f)]
		public float moveTime = 0.3f;
		[ORKEditorHelpAttribute("Interpolation", "The interpolation used to move.", "")]
		[ORKEditorLayoutAttribute(endCheckGroup = true)]
		[ORKEditorInfoAttribute(endFoldout = true)]
		public EaseType moveInterpolation = EaseType.Linear;

		/// <summary>
		/// Initializes a new instance of the <see cref="GUIBaseLayoutSettings"/> class.
		/// </summary>
		protected GUIBaseLayoutSettings() : base()
		{
		}

		#region Methods

		/// <summary>
		/// Createss the layout with the specified bounds.
		/// </summary>
		/// <returns>The create.</returns>
		/// <param name="bounds">Bounds.</param>
		public abstract GUIBaseLayout Create(Rect bounds);

		/// <summary>
		/// Gets the type namespace.
		/// </summary>
		/// <returns>The type namespace.</returns>
		protected override string GetTypeNamespace()
		{
			return "UI.";
		}

		#endregion
	}
}
