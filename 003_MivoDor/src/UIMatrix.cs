using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The GUI matrix that maps the default screen size into the real screen, using padding,
	/// scale mode and anchor.
	/// </summary>
	public class UIMatrix
	{
		private Vector4 padding = Vector4.zero;

		private GUIScaleMode scaleMode = GUIScaleMode.StretchToFill;

		private TextAnchor anchor = TextAnchor.UpperLeft;

		private Matrix4x4 matrix = Matrix4x4.identity;

		private Matrix4x4 revertMatrix = Matrix4x4.identity;

		private Vector3 scale = Vector3.one;

		/// <summary>
		/// Creates a matrix with padding (left x, top y, right z, bottom w), scale mode and anchor.
		/// </summary>
		public UIMatrix(Vector4 padding, GUIScaleMode scaleMode, TextAnchor anchor)
		{
			this.padding = padding;
			this.scaleMode = scaleMode;
			this.anchor = anchor;
		}

		/// <summary>
		/// The matrix from default screen to real screen coordinates.
		/// </summary>
		public Matrix4x4 Matrix
		{
			get { return this.matrix; }
		}

		/// <summary>
		/// The inverse of the matrix, from real screen to default screen coordinates.
		/// </summary>
		public Matrix4x4 RevertMatrix
		{
			get { return this.revertMatrix; }
		}

		/// <summary>
		/// The scale of the matrix.
		/// </summary>
		public Vector3 Scale
		{
			get { return this.scale; }
		}

		/// <summary>
		/// Creates the matrix for the current screen size.
		/// </summary>
		public void CreateMatrix()
		{
			Vector2 size = ORKCore.Instance.DefaultScreenSize;
			float width = Screen.width - this.padding.x - this.padding.z;
			float height = Screen.height - this.padding.y - this.padding.w;
			float x = size.x > 0 ? width / size.x : 1;
			float y = size.y > 0 ? height / size.y : 1;

			if(GUIScaleMode.ScaleAndCrop == this.scaleMode)
			{
				x = y = Mathf.Max(x, y);
			}
			else if(GUIScaleMode.ScaleToFit == this.scaleMode)
			{
				x = y = Mathf.Min(x, y);
			}
			else if(GUIScaleMode.NoScale == this.scaleMode)
			{
				x = y = 1;
			}
			this.scale = new Vector3(x, y, 1);

			// the space left over after scaling is split by the anchor
			float restX = width - size.x * x;
			float restY = height - size.y * y;
			float offsetX = 0;
			float offsetY = 0;
			if(TextAnchor.UpperCenter == this.anchor || TextAnchor.MiddleCenter == this.anchor || TextAnchor.LowerCenter == this.anchor)
			{
				offsetX = restX / 2;
			}
			else if(TextAnchor.UpperRight == this.anchor || TextAnchor.MiddleRight == this.anchor || TextAnchor.LowerRight == this.anchor)
			{
				offsetX = restX;
			}
			if(TextAnchor.MiddleLeft == this.anchor || TextAnchor.MiddleCenter == this.anchor || TextAnchor.MiddleRight == this.anchor)
			{
				offsetY = restY / 2;
			}
			else if(TextAnchor.LowerLeft == this.anchor || TextAnchor.LowerCenter == this.anchor || TextAnchor.LowerRight == this.anchor)
			{
				offsetY = restY;
			}

			this.matrix = Matrix4x4.TRS(new Vector3(this.padding.x + offsetX, this.padding.y + offsetY, 0),
				Quaternion.identity, this.scale);
			this.revertMatrix = this.matrix.inverse;
		}
	}
}
