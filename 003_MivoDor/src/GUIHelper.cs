using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Helps placing GUI elements by their anchors.
	/// </summary>
	public static class GUIHelper
	{
		/// <summary>
		/// Gets the x offset of an anchor in a width: 0 for left, half for center, all for right.
		/// </summary>
		/// <returns>The x offset.</returns>
		/// <param name="width">The width.</param>
		/// <param name="anchor">The anchor.</param>
		public static float GetXAnchor(float width, TextAnchor anchor)
		{
			if(TextAnchor.UpperCenter == anchor || TextAnchor.MiddleCenter == anchor || TextAnchor.LowerCenter == anchor)
			{
				return width / 2;
			}
			else if(TextAnchor.UpperRight == anchor || TextAnchor.MiddleRight == anchor || TextAnchor.LowerRight == anchor)
			{
				return width;
			}
			return 0;
		}

		/// <summary>
		/// Gets the y offset of an anchor in a height: 0 for upper, half for middle, all for lower.
		/// </summary>
		/// <returns>The y offset.</returns>
		/// <param name="height">The height.</param>
		/// <param name="anchor">The anchor.</param>
		public static float GetYAnchor(float height, TextAnchor anchor)
		{
			if(TextAnchor.MiddleLeft == anchor || TextAnchor.MiddleCenter == anchor || TextAnchor.MiddleRight == anchor)
			{
				return height / 2;
			}
			else if(TextAnchor.LowerLeft == anchor || TextAnchor.LowerCenter == anchor || TextAnchor.LowerRight == anchor)
			{
				return height;
			}
			return 0;
		}

		/// <summary>
		/// Gets the offset of an anchor in a size.
		/// </summary>
		/// <returns>The offset.</returns>
		/// <param name="size">The size.</param>
		/// <param name="anchor">The anchor.</param>
		public static Vector2 GetVector2Anchor(Vector2 size, TextAnchor anchor)
		{
			return new Vector2(GetXAnchor(size.x, anchor), GetYAnchor(size.y, anchor));
		}

		/// <summary>
		/// Gets the position of an anchor of a rect.
		/// </summary>
		/// <returns>The anchor position.</returns>
		/// <param name="rect">The rect.</param>
		/// <param name="anchor">The anchor.</param>
		public static Vector2 GetRectAnchor(Rect rect, TextAnchor anchor)
		{
			return new Vector2(rect.x + GetXAnchor(rect.width, anchor), rect.y + GetYAnchor(rect.height, anchor));
		}

		/// <summary>
		/// Moves a rect by the anchor offset of a size, e.g. pass the negative size to place the
		/// rect's anchor at its position.
		/// </summary>
		/// <param name="rect">The rect.</param>
		/// <param name="width">The width.</param>
		/// <param name="height">The height.</param>
		/// <param name="anchor">The anchor.</param>
		public static void GetRectAnchor(ref Rect rect, float width, float height, TextAnchor anchor)
		{
			rect.x += GetXAnchor(width, anchor);
			rect.y += GetYAnchor(height, anchor);
		}

		/// <summary>
		/// Moves a rect back by the anchor offset of a size, undoing GetRectAnchor.
		/// </summary>
		/// <param name="rect">The rect.</param>
		/// <param name="width">The width.</param>
		/// <param name="height">The height.</param>
		/// <param name="anchor">The anchor.</param>
		public static void GetRectAnchorReverse(ref Rect rect, float width, float height, TextAnchor anchor)
		{
			rect.x -= GetXAnchor(width, anchor);
			rect.y -= GetYAnchor(height, anchor);
		}

		/// <summary>
		/// Gets the offset of a horizontal alignment in a free space.
		/// </summary>
		/// <returns>The offset.</returns>
		/// <param name="space">The free space.</param>
		/// <param name="alignment">The alignment.</param>
		public static float GetAlignment(float space, TextAlignment alignment)
		{
			if(TextAlignment.Center == alignment)
			{
				return space / 2;
			}
			else if(TextAlignment.Right == alignment)
			{
				return space;
			}
			return 0;
		}

		/// <summary>
		/// Gets the offset of a vertical alignment in a free space.
		/// </summary>
		/// <returns>The offset.</returns>
		/// <param name="space">The free space.</param>
		/// <param name="alignment">The alignment.</param>
		public static float GetAlignment(float space, VerticalTextAlignment alignment)
		{
			if(VerticalTextAlignment.Middle == alignment)
			{
				return space / 2;
			}
			else if(VerticalTextAlignment.Bottom == alignment)
			{
				return space;
			}
			return 0;
		}
	}
}
