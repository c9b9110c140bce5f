namespace MivoDor
{
	/// <summary>
	/// Which default audio clip of a GUI box is played.
	/// </summary>
	public enum GUIBoxAudioType { None, Cursor, Accept, Cancel, Fail }
}
