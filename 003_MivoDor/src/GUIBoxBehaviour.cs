using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// How a GUI box opens or closes: the time it takes and where it moves from or to.
	/// </summary>
	public class GUIBoxBehaviour : BaseData
	{
		[ORKEditorHelp("Time (s)", "The time in seconds opening or closing takes.\n" +
			"Set to 0 to open or close at once.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float time = 0.0f;

		[ORKEditorHelp("Use Move", "The box moves from (opening) or to (closing) a position.", "")]
		public bool useMove = false;

		[ORKEditorHelp("Move Position", "The position the box moves from or to.", "")]
		[ORKEditorLayout("useMove", true, endCheckGroup = true)]
		public Vector2 movePosition = Vector2.zero;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.GUIBoxBehaviour"/> class.
		/// </summary>
		public GUIBoxBehaviour()
		{
		}
	}
}
