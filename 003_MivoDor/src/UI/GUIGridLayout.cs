/*
 * Arranges content in a grid of rows or columns inside padded bounds. ContentChanged splits the
 * content list into groups of fillCount (rows for horizontal filling, columns for vertical),
 * applies the inversion flags and marks the layout dirty. UpdatePlacement runs only while marked
 * and non-empty: it sizes every group against the largest content size on both axes, merges their
 * bounds, anchors the block, then shifts each group and lets it place its items.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Grid layout.
	/// </summary>
	public class GUIGridLayout : GUIBaseLayout<GUIGridLayoutSettings>
	{
		/// <summary>
		/// Gets the aligned content.
		/// </summary>
		protected List<GUILayoutBaseAlignment> alignedContent = new List<GUILayoutBaseAlignment>();

		/// <summary>
		/// Shrinks the given bounds by the padding, so padding (10, 20, 30, 40) turns a 400 by 300
		/// area at the origin into 360 by 240 at (10, 20).
		/// </summary>
		public GUIGridLayout(GUIGridLayoutSettings settings, Rect bounds)
		{
			// bounds
			this.settings = settings;
			this.bounds = bounds;
			this.bounds.x += this.settings.padding.x;
			this.bounds.y += this.settings.padding.y;
			this.bounds.width -= this.settings.padding.x + this.settings.padding.z;
			this.bounds.height -= this.settings.padding.y + this.settings.padding.w;
		}

		public override void ContentChanged()
		{
			// clear
			this.alignedContent.Clear();

			// update
			this.MarkUpdate();

			if(this.content.Count > 0)
			{
				// add content by filling
				if(ColumnFill.Horizontal == this.settings.filling)
				{
					// Seven items with fillCount 3 become rows [0, 1, 2], [3, 4, 5], [6]; the
					// vertical branch builds columns the same way.
					GUILayoutRowAlignment row = new GUILayoutRowAlignment();
					this.alignedContent.Add(row);
					for(int i = 0; i < this.content.Count; i++)
					{
						if(row.Count == this.settings.fillCount)
						{
							// new row
							row = new GUILayoutRowAlignment();
							this.alignedContent.Add(row);
						}
						row.Add(this.content[i]);
					}
				}
				else
				{
					GUILayoutColumnAlignment col = new GUILayoutColumnAlignment();
					this.alignedContent.Add(col);
					for(int i = 0; i < this.content.Count; i++)
					{
						if(col.Count == this.settings.fillCount)
						{
							// new column
							col = new GUILayoutColumnAlignment();
							this.alignedContent.Add(col);
						}
						col.Add(this.content[i]);
					}
				}

				// inverted content
				if(this.settings.invertHorizontal)
				{
					// invertHorizontal reverses the items inside every group and invertVertical
					// reverses the group order, whatever the filling; with the rows above, both
					// flags together give [6], [5, 4, 3], [2, 1, 0].
					for(int i = 0; i < this.alignedContent.Count; i++)
					{
						this.alignedContent[i].content.Reverse();
					}
				}
				if(this.settings.invertVertical)
				{
					this.alignedContent.Reverse();
				}
			}
		}

		public override void UpdatePlacement()
		{
			if(this.markUpdate > 0 && this.content.Count > 0)
			{
				this.markUpdate = 0;

				// local placement
				Vector2 currentOffset = Vector2.zero;

				// bounds to bind to
				Rect gridBounds = new Rect();

				// get max sizes
				Vector2 maxSize = Vector2.zero;
				// Unlike the column layout, both maximum sizes are always measured, and true is
				// always passed for alignment.
				for(int i = 0; i < this.content.Count; i++)
				{
					if(maxSize.x < this.content[i].Bounds.width)
					{
						maxSize.x = this.content[i].Bounds.width;
					}
					if(maxSize.y < this.content[i].Bounds.height)
					{
						maxSize.y = this.content[i].Bounds.height;
					}
				}

				// update sizes
				for(int i = 0; i < this.alignedContent.Count; i++)
				{
					this.alignedContent[i].UpdateSizes(maxSize, ref currentOffset, this.settings.spacing, true);

					if(0 == i)
					{
						gridBounds = this.alignedContent[i].bounds;
					}
					else
					{
						ValueHelper.RectCombine(ref gridBounds, this.alignedContent[i].bounds);
					}
				}

				// get grid layout anchor
				gridBounds.x = GUIHelper.GetXAnchor(this.bounds.width - gridBounds.width, this.settings.anchor);
				gridBounds.y = GUIHelper.GetYAnchor(this.bounds.height - gridBounds.height, this.settings.anchor);

				for(int i = 0; i < this.alignedContent.Count; i++)
				{
					if(ColumnFill.Horizontal == this.settings.filling)
					{
						// horizontal placement
						if(this.settings.invertHorizontal)
						{
							// A reversed row gets the right-alignment offset for its width
							// shortfall against the grid, so a short row lines up with the right
							// side of the block.
							this.alignedContent[i].bounds.x += this.bounds.x + gridBounds.x + GUIHelper.GetAlignment(gridBounds.width - this.alignedContent[i].bounds.width, TextAlignment.Right);
						}
						else
						{
							this.alignedContent[i].bounds.x += this.bounds.x + gridBounds.x;
						}

						// vertical placement
						this.alignedContent[i].bounds.y += this.bounds.y + gridBounds.y;
					}
					else
					{
						// horizontal placement
						this.alignedContent[i].bounds.x += this.bounds.x + gridBounds.x;

						// vertical placement
						if(this.settings.invertVertical)
						{
							// This is the vertical counterpart: reversed columns get the
							// bottom-alignment offset for their height shortfall.
							this.alignedContent[i].bounds.y += this.bounds.y + gridBounds.y + GUIHelper.GetAlignment(gridBounds.height - this.alignedContent[i].bounds.height, VerticalTextAlignment.Bottom);
						}
						else
						{
							this.alignedContent[i].bounds.y += this.bounds.y + gridBounds.y;
						}
					}

					// update arrange
					this.alignedContent[i].UpdatePlacement(this.alignedContent[i].bounds.position, this.settings.spacing, this.settings.contentAnchor, true);
				}
			}
		}
	}
}
