namespace MivoDor
{
	/// <summary>
	/// A content whose use can be previewed on status values.
	/// </summary>
	public interface IPreviewable : IContent
	{
		/// <summary>
		/// Gets the status preview of using this on a combatant.
		/// </summary>
		StatusPreview GetPreview(Combatant combatant, PreviewSelection selectedPreview);
	}
}
