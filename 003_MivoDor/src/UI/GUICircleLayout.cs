/*
 * Places the layout's content items on a circle around an anchor point inside padded bounds. The
 * constructor shrinks the bounds by the padding once. ContentChanged only flags an update.
 * UpdatePlacement later recomputes every item from the angle step, the start angle and the radius,
 * then clears the flag.
 */
using UnityEngine;

namespace MivoDor.UI
{	
	/// <summary>
	/// GUI circle layout.
	/// </summary>
	public class GUICircleLayout : GUIBaseLayout<GUICircleLayoutSettings>
	{
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public GUICircleLayout(GUICircleLayoutSettings settings, Rect bounds)
		{
			this.settings = settings;
			this.bounds = bounds;
			
			// Padding is read as x = left, y = top, z = right, w = bottom. For example, bounds (0,
			// 0, 200, 100) with padding (10, 5, 20, 15) become (10, 5, 170, 80).
			this.bounds.x += this.settings.padding.x;
			this.bounds.y += this.settings.padding.y;
			this.bounds.width -= this.settings.padding.x + this.settings.padding.z;
			this.bounds.height -= this.settings.padding.y + this.settings.padding.w;
		}
		
		// On Content changed
		public override void ContentChanged()
		{
			this.MarkUpdate();
		}
		
		// positions
		public override void UpdatePlacement()
		{
			if(this.markUpdate > 0 && this.content.Count > 0)
			{
				this.markUpdate = 0;
				// For a partial arc, the degree is split into count−1 gaps so the ends are both
				// used: 180 with 3 items gives 90. A full circle uses 360/count so the last item
				// does not land on the first: 4 items give 90.
				float dif = this.settings.useFixedOffset ? this.settings.fixedOffset : 
						this.settings.degree < 360 ? this.content.Count > 2 ? this.settings.degree/(this.content.Count-1) : this.settings.degree : 
						this.content.Count > 1 ? 360f/this.content.Count : 360f;
				
				float fOffset = 180 - this.settings.firstOffset;
				Vector2 pos = new Vector2(this.bounds.x + GUIHelper.GetXAnchor(this.bounds.width, this.settings.anchor),
				                          this.bounds.y + GUIHelper.GetYAnchor(this.bounds.height, this.settings.anchor));
				for(int i = 0; i < this.content.Count; i++)
				{
					Vector2 v = VectorHelper.CirclePosition(pos, this.settings.radius, 
						this.settings.invert ? fOffset + dif*i : fOffset - dif*i);
					// The item's contentAnchor point is put on the circle, then the item's own
					// LayoutAnchor offset is added.
					this.content[i].SetLayoutPosition(
						v.x - GUIHelper.GetXAnchor(this.content[i].Bounds.width, this.settings.contentAnchor) 
							+ GUIHelper.GetXAnchor(this.content[i].Bounds.width, this.content[i].LayoutAnchor),
						v.y - GUIHelper.GetYAnchor(this.content[i].Bounds.height, this.settings.contentAnchor) 
							+ GUIHelper.GetYAnchor(this.content[i].Bounds.height, this.content[i].LayoutAnchor));
				}
			}
		}
	}
}
