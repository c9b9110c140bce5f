using UnityEngine;
using MivoDor.UI;

namespace MivoDor.UI
{
	/// <summary>
	/// GUI layout row alignment.
	/// </summary>
	public class GUILayoutRowAlignment : GUILayoutBaseAlignment
	{
		/// <summary>
		/// Initializes a new instance of the GUILayoutRowAlignment class.
		/// </summary>
		public GUILayoutRowAlignment()
		{
		}
		
		/// <summary>
		/// Updates the sizes and bounds.
		/// </summary>
		/// <param name="cellSize">Cell size.</param>
		/// <param name="position">Position in layout.</param>
		/// <param name="spacing">Spacing between objects.</param>
		/// <param name="align">Align horizontal and vertical with cell size.</param>
		public override void UpdateSizes(Vector2 cellSize,
			ref Vector2 position,
			Vector2 spacing,
			bool align)
		{
			base.UpdateSizes(cellSize,
				ref position,
				spacing,
				align);
			
			this.bounds.position = position;
			// Spacing only falls between items: 3 items with spacing 5 add 10. With no content
			// this gives a negative width of -spacing.x.
			this.bounds.width = (this.content.Count-1)*spacing.x;
			this.bounds.height = this.cellSize.y;
			
			if(align)
			{
				// Aligned rows use a fixed cell width per item, e.g. 3 cells of 40 with spacing 5
				// give 130.
				this.bounds.width += this.cellSize.x*this.content.Count;
			}
			else
			{
				for(int i = 0; i < this.content.Count; ++i)
				{
					this.bounds.width += this.content[i].Bounds.width;
				}
			}
			// Moves the shared position down past this row so the next row starts below it.
			position.y += this.cellSize.y+spacing.y;
		}
		
		/// <summary>
		/// Updates the placement of the content.
		/// </summary>
		/// <param name="position">Position.</param>
		/// <param name="spacing">Spacing.</param>
		/// <param name="anchor">Text anchor.</param>
		/// <param name="align">Whether custom cell size is used.</param>
		public override void UpdatePlacement (Vector2 position,
			Vector2 spacing,
			TextAnchor anchor,
			bool align)
		{
			for(int i = 0; i < this.content.Count; ++i)
			{
				if(align)
				{
					// The item is first anchored inside its cell by the leftover space, then
					// offset by its own layout anchor.
					this.content[i].SetLayoutPosition(position.x
						+GUIHelper.GetXAnchor(this.cellSize.x-this.content[i].Bounds.width, anchor)
						+GUIHelper.GetXAnchor(this.content[i].Bounds.width, this.content[i].LayoutAnchor),
						position.y
						+GUIHelper.GetYAnchor(this.cellSize.y-this.content[i].Bounds.height, anchor)
						+GUIHelper.GetYAnchor(this.content[i].Bounds.height, this.content[i].LayoutAnchor));
					position.x += this.cellSize.x+spacing.x;
				}
				else
				{
					// Without alignment items are packed by their own widths, but still anchored
					// vertically within the row height.
					this.content[i].SetLayoutPosition(position.x
						+GUIHelper.GetXAnchor(this.content[i].Bounds.width, this.content[i].LayoutAnchor),
						position.y
						+GUIHelper.GetYAnchor(this.cellSize.y-this.content[i].Bounds.height, anchor)
						+GUIHelper.GetYAnchor(this.content[i].Bounds.height, this.content[i].LayoutAnchor));
					position.x += this.content[i].Bounds.width+spacing.x;
				}
			}
		}
	}
}
