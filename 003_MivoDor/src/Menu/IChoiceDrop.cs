namespace MivoDor.Menu
{
	/// <summary>
	/// A choice that accepts drops.
	/// </summary>
	public interface IChoiceDrop : IChoice
	{
		/// <summary>
		/// Called when a drag is dropped on a choice.
		/// </summary>
		void ChoiceDropped(int index, GUIBox origin, DragInfo drag, ref GUIBoxAudioType playDropAudio);
	}
}
