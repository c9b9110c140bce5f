using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// InputHelper class.
	/// Static helper class for joystick input.
	/// </summary>
	public static class InputHelper
	{
		/// <summary>
		/// Converts joystick axes to an angle.
		/// </summary>
		/// <returns>The angle in degrees.</returns>
		/// <param name="horizontalAxis">Horizontal axis.</param>
		/// <param name="verticalAxis">Vertical axis.</param>
		/// <param name="offset">Offset.</param>
		public static float JoystickToAngle(float horizontalAxis, float verticalAxis, float offset)
		{
			// Passing the horizontal axis first makes 0 degrees point straight up on the stick,
			// with angles growing clockwise. For example, (1, 0) gives 90 and (0, -1) gives 180.
			// The constant converts radians to degrees.
			float angle = Mathf.Atan2(horizontalAxis, verticalAxis) * 57.29578F;
			angle += offset;
			ValueHelper.SecureRotation(ref angle);
			return angle;
		}
		
		/// <summary>
		/// Gets the direction from the joystick axes.
		/// </summary>
		/// <returns>The normalized direction.</returns>
		/// <param name="horizontalAxis">Horizontal axis.</param>
		/// <param name="verticalAxis">Vertical axis.</param>
		/// <param name="transform">Transform.</param>
		/// <param name="horizontalPlane">The plane used for movement.</param>
		/// <param name="directionOffset">Direction offset.</param>
		public static Vector3 GetDirectionJoystick(float horizontalAxis, float verticalAxis, Transform transform, HorizontalPlaneType horizontalPlane, float directionOffset)
		{
			if(HorizontalPlaneType.XY == horizontalPlane)
			{
				// The offset turns the stick input around the plane's normal after it has been
				// moved into the transform's space.
				Vector3 directionVector = Quaternion.Euler(0, 0, directionOffset) * 
					transform.TransformDirection(horizontalAxis, verticalAxis, 0);
				// Depth from a tilted transform is removed so that movement stays in the XY plane.
				directionVector.z = 0;
				return directionVector.normalized;
			}
			else
			{
				// Only the yaw and roll of the transform are applied. Pitch is left out so that
				// looking up or down does not shorten forward movement.
				Vector3 directionVector = Quaternion.Euler(0, directionOffset, 0) 
					* (Quaternion.Euler(0, transform.eulerAngles.y, transform.eulerAngles.z)
					* new Vector3(horizontalAxis, 0, verticalAxis));
				directionVector.y = 0;
				// A centred stick gives a zero vector, not a unit vector.
				return directionVector.normalized;
			}
		}
	}
}
