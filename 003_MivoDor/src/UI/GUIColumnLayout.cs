/*
 * Groups content into columns and positions them inside padded bounds. ContentChanged rebuilds
 * alignedContent from the content list and marks the layout dirty. UpdatePlacement acts only while
 * that mark is set and content exists: it sizes each column with a shared running offset, merges
 * their bounds, anchors the block and lets each column place its items.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Column layout.
	/// </summary>
	public class GUIColumnLayout : GUIBaseLayout<GUIColumnLayoutSettings>
	{
		protected List<GUILayoutBaseAlignment> alignedContent = new List<GUILayoutBaseAlignment>();

		/// <summary>
		/// Shrinks the given bounds by the padding: bounds (0, 0, 400, 300) with padding (10, 20,
		/// 30, 40) become (10, 20, 360, 240).
		/// </summary>
		public GUIColumnLayout(GUIColumnLayoutSettings settings, Rect bounds)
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
					// Deals items out round-robin over fillCount columns, so each row holds up to
					// fillCount items: seven items with fillCount 3 give columns [0, 3, 6], [1,
					// 4], [2, 5].
					int count = 0;
					for(int i = 0; i < this.content.Count; i++)
					{
						if(count >= this.alignedContent.Count)
						{
							// new column
							this.alignedContent.Add(new GUILayoutColumnAlignment());
						}
						this.alignedContent[count].Add(this.content[i]);
						count++;
						if(count == this.settings.fillCount)
						{
							count = 0;
						}
					}
				}
				else
				{
					// Fills one column until it holds fillCount items, then starts another: seven
					// items with fillCount 3 give [0, 1, 2], [3, 4, 5], [6].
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
				if(this.settings.invertVertical)
				{
					// Vertical inversion reverses the item order inside every column, while
					// horizontal inversion reverses the order of the columns themselves.
					for(int i = 0; i < this.alignedContent.Count; i++)
					{
						this.alignedContent[i].content.Reverse();
					}
				}
				if(this.settings.invertHorizontal)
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
				Rect columnBounds = new Rect();

				// get max sizes
				Vector2 maxSize = Vector2.zero;
				// maxSize stays zero on any axis whose align flag is off.
				for(int i = 0; i < this.content.Count; i++)
				{
					if(this.settings.alignColumnWidth && maxSize.x < this.content[i].Bounds.width)
					{
						maxSize.x = this.content[i].Bounds.width;
					}
					if(this.settings.alignRowHeight && maxSize.y < this.content[i].Bounds.height)
					{
						maxSize.y = this.content[i].Bounds.height;
					}
				}

				// update sizes
				for(int i = 0; i < this.alignedContent.Count; i++)
				{
					this.alignedContent[i].UpdateSizes(maxSize, ref currentOffset, this.settings.spacing, this.settings.alignRowHeight);

					if(0 == i)
					{
						columnBounds = this.alignedContent[i].bounds;
					}
					else
					{
						ValueHelper.RectCombine(ref columnBounds, this.alignedContent[i].bounds);
					}
				}

				// get column layout anchor
				columnBounds.x = GUIHelper.GetXAnchor(this.bounds.width - columnBounds.width, this.settings.anchor);
				// Together with the x line above, this turns the merged block's position into its
				// anchor offset within the padded area, computed from the leftover space.
				columnBounds.y = GUIHelper.GetYAnchor(this.bounds.height - columnBounds.height, this.settings.anchor);

				for(int i = 0; i < this.alignedContent.Count; i++)
				{
					this.alignedContent[i].bounds.x += this.bounds.x + columnBounds.x;
					// Shorter columns are shifted down by the columnAlignment result for their
					// height difference to the merged block.
					this.alignedContent[i].bounds.y += this.bounds.y + columnBounds.y + GUIHelper.GetAlignment(columnBounds.height - this.alignedContent[i].bounds.height, this.settings.columnAlignment);

					// update arrange
					this.alignedContent[i].UpdatePlacement(this.alignedContent[i].bounds.position, this.settings.spacing, this.settings.contentAnchor, this.settings.alignRowHeight);
				}
			}
		}
	}
}
