namespace MivoDor
{
	/// <summary>
	/// Overrides the horizontal plane of the game settings.
	/// </summary>
	public class HorizontalPlaneOverride : BaseData
	{
		/// <summary>
		/// The horizontal plane, Default uses the plane of the game settings.
		/// </summary>
		[ORKEditorHelp("Horizontal Plane", "Select the horizontal plane used:\n" +
			"- Default: The horizontal plane of the game settings.\n" +
			"- XZ: The XZ plane (3D).\n" +
			"- XY: The XY plane (2D).", "")]
		public HorizontalPlaneOverrideType type = HorizontalPlaneOverrideType.Default;

		/// <summary>
		/// Creates the setting using the default plane.
		/// </summary>
		public HorizontalPlaneOverride()
		{
		}

		/// <summary>
		/// The horizontal plane that is used.
		/// </summary>
		public HorizontalPlaneType Plane
		{
			get
			{
				if(HorizontalPlaneOverrideType.XZ == this.type)
				{
					return HorizontalPlaneType.XZ;
				}
				else if(HorizontalPlaneOverrideType.XY == this.type)
				{
					return HorizontalPlaneType.XY;
				}
				return ORK.GameSettings.horizontalPlane;
			}
		}
	}
}
