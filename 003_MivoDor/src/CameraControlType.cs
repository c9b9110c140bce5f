namespace MivoDor
{
	/// <summary>
	/// The camera control that is added to the camera: none, or following the player.
	/// </summary>
	public enum CameraControlType { None, Follow }
}
