namespace MivoDor.UI
{
	/// <summary>
	/// The type of a dialogue.
	/// </summary>
	public enum DialogueType { Message, Choice, AutoClose, Notification }
}
