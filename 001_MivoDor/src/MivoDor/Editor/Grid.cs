using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// The background grid of an editor area: thin lines with every n-th line drawn as a full line.
	/// </summary>
	public class Grid
	{
		private float spacing;

		private int subdivisions;

		private Color lineColor;

		private Color fullLineColor;

		private Color backgroundColor;

		private Rect screenBounds;

		/// <summary>
		/// Creates a grid.
		/// </summary>
		/// <param name="spacing">The distance between full lines.</param>
		/// <param name="subdivisions">The number of cells between full lines.</param>
		/// <param name="lineColor">The color of the lines.</param>
		/// <param name="fullLineColor">The color of the full lines.</param>
		/// <param name="backgroundColor">The background color.</param>
		public Grid(float spacing, int subdivisions, Color lineColor, Color fullLineColor, Color backgroundColor)
		{
			this.spacing = spacing;
			this.subdivisions = subdivisions > 0 ? subdivisions : 1;
			this.lineColor = lineColor;
			this.fullLineColor = fullLineColor;
			this.backgroundColor = backgroundColor;
		}

		/// <summary>
		/// Sets the area the grid covers (all of it is drawn, whatever part is visible).
		/// </summary>
		/// <param name="screenBounds">The area of the grid.</param>
		/// <param name="viewBounds">The visible area.</param>
		public void SetBounds(Rect screenBounds, Rect viewBounds)
		{
			this.screenBounds = screenBounds;
		}

		/// <summary>
		/// Draws the background and the lines of the grid.
		/// </summary>
		public void ShowGrid()
		{
			if(Event.current != null && EventType.Repaint != Event.current.type)
			{
				return;
			}
			EditorGUI.DrawRect(this.screenBounds, this.backgroundColor);

			float step = this.spacing / this.subdivisions;
			if(step <= 0)
			{
				return;
			}
			Color handlesColor = Handles.color;
			int index = 0;
			for(float x = this.screenBounds.x; x <= this.screenBounds.xMax; x += step)
			{
				Handles.color = index++ % this.subdivisions == 0 ? this.fullLineColor : this.lineColor;
				Handles.DrawLine(new Vector3(x, this.screenBounds.y, 0), new Vector3(x, this.screenBounds.yMax, 0));
			}
			index = 0;
			for(float y = this.screenBounds.y; y <= this.screenBounds.yMax; y += step)
			{
				Handles.color = index++ % this.subdivisions == 0 ? this.fullLineColor : this.lineColor;
				Handles.DrawLine(new Vector3(this.screenBounds.x, y, 0), new Vector3(this.screenBounds.xMax, y, 0));
			}
			Handles.color = handlesColor;
		}
	}
}
