/*
 * Lays out one column of a grid layout. UpdateSizes runs first: it sets the column's bounds at the
 * shared running position and moves that position right for the next column. UpdatePlacement then
 * stacks the items downward from a start position, either in uniform cells or by their own
 * heights.
 */
using UnityEngine;

namespace MivoDor.UI
{	
	/// <summary>
	/// GUI layout column.
	/// </summary>
	public class GUILayoutColumnAlignment : GUILayoutBaseAlignment
	{
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public GUILayoutColumnAlignment()
		{
		}
		
		// sizes
		public override void UpdateSizes(Vector2 cellSize, ref Vector2 position, Vector2 spacing, bool align)
		{
			base.UpdateSizes(cellSize, ref position, spacing, align);
			this.bounds.position = position;
			this.bounds.width = this.cellSize.x;
			// The height is the gaps plus either uniform cells or the summed item heights. For
			// example, 3 items with cell height 40 and spacing 5 give 2*5 + 3*40 = 130 when
			// aligned.
			this.bounds.height = (this.content.Count-1)*spacing.y;
			if(align)
			{
				this.bounds.height += this.cellSize.y*content.Count;
			}
			else
			{
				for(int i = 0; i < this.content.Count; i++)
				{
					this.bounds.height += this.content[i].Bounds.height;
				}
			}
			// Because the position is passed by ref, the next column's UpdateSizes starts right
			// after this column's width plus the horizontal spacing.
			position.x += this.cellSize.x + spacing.x;
		}
		
		// placement
		public override void UpdatePlacement(Vector2 position, Vector2 spacing, TextAnchor anchor, bool align)
		{
			for(int i = 0; i < this.content.Count; i++)
			{
				// When aligned, each item is anchored inside its cell on both axes. Otherwise,
				// only x is aligned within the cell width, and y follows the previous item's real
				// height.
				if(align)
				{
					this.content[i].SetLayoutPosition(position.x + GUIHelper.GetXAnchor(this.cellSize.x - this.content[i].Bounds.width, anchor) 
						+ GUIHelper.GetXAnchor(this.content[i].Bounds.width, this.content[i].LayoutAnchor),
						position.y + GUIHelper.GetYAnchor(this.cellSize.y - this.content[i].Bounds.height, anchor)
						+ GUIHelper.GetYAnchor(this.content[i].Bounds.height, this.content[i].LayoutAnchor));
					position.y += this.cellSize.y + spacing.y;
				}
				else
				{
					this.content[i].SetLayoutPosition(position.x + GUIHelper.GetXAnchor(this.cellSize.x - this.content[i].Bounds.width, anchor) 
						+ GUIHelper.GetXAnchor(this.content[i].Bounds.width, this.content[i].LayoutAnchor),
						position.y + GUIHelper.GetYAnchor(this.content[i].Bounds.height, this.content[i].LayoutAnchor));
					position.y += this.content[i].Bounds.height + spacing.y;
				}
			}
		}
	}
}
