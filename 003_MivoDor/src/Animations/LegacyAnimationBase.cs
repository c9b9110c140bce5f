namespace MivoDor.Animations
{
	/// <summary>
	/// The base of legacy animations: the name of the animation clip.
	/// </summary>
	public abstract class LegacyAnimationBase : BaseData
	{
		/// <summary>
		/// The name of the animation clip.
		/// </summary>
		[ORKEditorHelp("Animation Name", "The name of the animation clip in the game object's animation component.", "")]
		public string name = "";
	}
}
