namespace MivoDor.Menu
{
	/// <summary>
	/// A choice that can be sorted by dragging.
	/// </summary>
	public interface IChoiceDragSort : IChoice
	{
		/// <summary>
		/// Called when a choice is dragged to a new index.
		/// </summary>
		void ChoiceDragSort(GUIBox origin, int index, int newIndex);
	}
}
