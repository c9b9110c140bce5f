namespace MivoDor
{
	/// <summary>
	/// The camera control that is added to the camera.
	/// </summary>
	public enum CameraControlType { None, Follow, Look, Mouse, FirstPerson, TopDownBorder }
}
