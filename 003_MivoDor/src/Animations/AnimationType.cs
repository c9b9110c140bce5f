using MivoDor.Reflection;

namespace MivoDor.Animations
{
	/// <summary>
	/// Animation type.
	/// </summary>
	public class AnimationType : BaseIndexData
	{
		/// <summary>
		/// The name of this animation type.
		/// </summary>
		[ORKEditorInfo("Base Settings",
			"Set the name of this animation type.",
			expandWidth = true,
			endFoldout = true)]
		[ORKEditorHelp("Name", "The name of this animation type.", "")]
		public string name = "";

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Animations.AnimationType"/> class.
		/// </summary>
		public AnimationType()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Animations.AnimationType"/> class.
		/// </summary>
		/// <param name="name">Name.</param>
		public AnimationType(string name)
		{
			// Stores the name exactly as passed, so a null argument replaces the empty default.
			this.name = name;
		}
	}
}
