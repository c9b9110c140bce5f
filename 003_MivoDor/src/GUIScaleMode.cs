namespace MivoDor
{
	/// <summary>
	/// How the GUI is fitted to screen resolutions that differ from the default screen size.
	/// </summary>
	public enum GUIScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit, NoScale }
}
