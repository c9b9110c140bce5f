using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Helpers for positions, directions and screen/GUI coordinates.
	/// </summary>
	public static class VectorHelper
	{
		/// <summary>
		/// The distance between the positions; ignoring the height drops the height axis of the
		/// game's horizontal plane (Y for XZ, Z for XY).
		/// </summary>
		public static float Distance(Vector3 a, Vector3 b, bool ignoreHeight)
		{
			if(ignoreHeight)
			{
				if(HorizontalPlaneType.XZ == ORK.GameSettings.horizontalPlane)
				{
					a.y = b.y;
				}
				else
				{
					a.z = b.z;
				}
			}
			return Vector3.Distance(a, b);
		}

		/// <summary>
		/// The direction from one position to another.
		/// </summary>
		public static Vector3 GetDirection(Vector3 from, Vector3 to)
		{
			return to - from;
		}

		/// <summary>
		/// Brings each axis into the range by adding or subtracting the step, e.g. 200 with
		/// -180, 180 and 360 gives -160.
		/// </summary>
		public static void SecureVector(ref Vector3 vector, float min, float max, float step)
		{
			vector.x = Secure(vector.x, min, max, step);
			vector.y = Secure(vector.y, min, max, step);
			vector.z = Secure(vector.z, min, max, step);
		}

		private static float Secure(float value, float min, float max, float step)
		{
			while(value < min)
			{
				value += step;
			}
			while(value > max)
			{
				value -= step;
			}
			return value;
		}

		/// <summary>
		/// The position on a circle around the center at the angle in degrees (0 is below the
		/// center, 180 above it in GUI coordinates).
		/// </summary>
		public static Vector2 CirclePosition(Vector2 center, float radius, float angle)
		{
			float radian = angle * Mathf.Deg2Rad;
			return new Vector2(center.x + radius * Mathf.Sin(radian), center.y + radius * Mathf.Cos(radian));
		}

		/// <summary>
		/// The center of the screen.
		/// </summary>
		public static Vector3 GetScreenCenter()
		{
			return new Vector3(Screen.width / 2.0f, Screen.height / 2.0f, 0);
		}

		/// <summary>
		/// The screen position of a world position seen by the game's camera; with flipY the y
		/// axis runs from the top of the screen, like GUI coordinates.
		/// </summary>
		public static Vector3 WorldToScreenPosition(Vector3 position, bool flipY)
		{
			Camera camera = ORK.Game.Camera;
			Vector3 screen = camera != null ? camera.WorldToScreenPoint(position) : Vector3.zero;
			if(flipY)
			{
				screen.y = Screen.height - screen.y;
			}
			return screen;
		}

		/// <summary>
		/// Turns a screen position (y from the bottom) into a position in the scaled GUI.
		/// </summary>
		public static Vector2 ScreenToGUI(Vector3 position)
		{
			position.y = Screen.height - position.y;
			return ORK.Core.UIMatrix.RevertMatrix.MultiplyPoint3x4(position);
		}
	}
}
