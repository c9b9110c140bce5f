/*
 * Places content in a single row or column inside padded bounds. ContentChanged only marks the
 * layout dirty, since there are no groups to rebuild. UpdatePlacement, while marked and non-empty,
 * measures the largest content, works out the total run length and anchors the run in the padded
 * area. It then walks the content forward or backward, handing each item a position through
 * SetLayoutPosition and advancing a running offset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// List layout.
	/// </summary>
	public class GUIListLayout : GUIBaseLayout<GUIListLayoutSettings>
	{
		/// <summary>
		/// Moves the origin in by the left and top padding and reduces width and height by both
		/// paddings of each axis.
		/// </summary>
		public GUIListLayout(GUIListLayoutSettings settings, Rect bounds)
		{
			// bounds
			this.settings = settings;
			this.bounds = bounds;
			this.bounds.x += this.settings.padding.x;
			this.bounds.y += this.settings.padding.y;
			this.bounds.width -= this.settings.padding.x + this.settings.padding.z;
			this.bounds.height -= this.settings.padding.y + this.settings.padding.w;
		}

		/// <summary>
		/// Content changes need no regrouping here; marking is enough for the next UpdatePlacement
		/// to run.
		/// </summary>
		public override void ContentChanged()
		{
			// update
			this.MarkUpdate();
		}

		public override void UpdatePlacement()
		{
			// The non-empty check also keeps Count - 1 in the size sums below from going negative.
			if(this.markUpdate > 0 && this.content.Count > 0)
			{
				this.markUpdate = 0;

				// local placement
				Vector2 currentOffset = Vector2.zero;
				Vector2 size = Vector2.zero;

				// get max
				Vector2 maxSize = Vector2.zero;
				// Both maxima are always measured, and the cross axis of the run uses them even
				// when alignSize is off.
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

				if(ColumnFill.Horizontal == this.settings.fill)
				{
					// get size
					size.x = this.settings.spacing * (this.content.Count - 1);
					size.y = maxSize.y;
					if(this.settings.alignSize)
					{
						size.x += maxSize.x * this.content.Count;
					}
					else
					{
						for(int i = 0; i < this.content.Count; i++)
						{
							size.x += this.content[i].Bounds.width;
						}
					}

					// The run starts at the padded origin plus the anchor offset of the leftover
					// space on each axis.
					currentOffset.x = this.bounds.x + GUIHelper.GetXAnchor(
						this.bounds.width - size.x, this.settings.anchor);
					currentOffset.y = this.bounds.y + GUIHelper.GetYAnchor(
						this.bounds.height - size.y, this.settings.anchor);

					if(this.settings.alignSize)
					{
						if(this.settings.invert)
						{
							// Inversion walks the list backward, so the last item is placed first
							// at the run's start; the position math is otherwise the same as in
							// the forward loop.
							for(int i = this.content.Count - 1; i >= 0; i--)
							{
								// Each position is the running offset, plus the fillAnchor share
								// of the gap between this item and the largest one, plus the
								// helper's offset for the item's own LayoutAnchor across its size.
								this.content[i].SetLayoutPosition(
									currentOffset.x + GUIHelper.GetXAnchor(
										maxSize.x - this.content[i].Bounds.width, this.settings.fillAnchor) +
										GUIHelper.GetXAnchor(this.content[i].Bounds.width, this.content[i].LayoutAnchor),
									currentOffset.y + GUIHelper.GetYAnchor(
										maxSize.y - this.content[i].Bounds.height, this.settings.fillAnchor) +
										GUIHelper.GetYAnchor(this.content[i].Bounds.height, this.content[i].LayoutAnchor));
								// Aligned cells all advance by the largest width, whatever the
								// item's own width.
								currentOffset.x += maxSize.x + this.settings.spacing;
							}
						}
						else
						{
							for(int i = 0; i < this.content.Count; i++)
							{
								this.content[i].SetLayoutPosition(
									currentOffset.x + GUIHelper.GetXAnchor(
										maxSize.x - this.content[i].Bounds.width, this.settings.fillAnchor) +
										GUIHelper.GetXAnchor(this.content[i].Bounds.width, this.content[i].LayoutAnchor),
									currentOffset.y + GUIHelper.GetYAnchor(
										maxSize.y - this.content[i].Bounds.height, this.settings.fillAnchor) +
										GUIHelper.GetYAnchor(this.content[i].Bounds.height, this.content[i].LayoutAnchor));
								currentOffset.x += maxSize.x + this.settings.spacing;
							}
						}
					}
					else
					{
						if(this.settings.invert)
						{
							for(int i = this.content.Count - 1; i >= 0; i--)
							{
								// Without alignSize the x slack term is dropped, so items sit edge
								// to edge; only the height still uses fillAnchor against the
								// tallest item.
								this.content[i].SetLayoutPosition(
									currentOffset.x + GUIHelper.GetXAnchor(
										this.content[i].Bounds.width, this.content[i].LayoutAnchor),
									currentOffset.y + GUIHelper.GetYAnchor(
										maxSize.y - this.content[i].Bounds.height, this.settings.fillAnchor) +
										GUIHelper.GetYAnchor(this.content[i].Bounds.height, this.content[i].LayoutAnchor));
								// Advances by the item's own width, matching the unaligned run
								// length computed above.
								currentOffset.x += this.content[i].Bounds.width + this.settings.spacing;
							}
						}
						else
						{
							for(int i = 0; i < this.content.Count; i++)
							{
								this.content[i].SetLayoutPosition(
									currentOffset.x + GUIHelper.GetXAnchor(
										this.content[i].Bounds.width, this.content[i].LayoutAnchor),
									currentOffset.y + GUIHelper.GetYAnchor(
										maxSize.y - this.content[i].Bounds.height, this.settings.fillAnchor) +
										GUIHelper.GetYAnchor(this.content[i].Bounds.height, this.content[i].LayoutAnchor));
								currentOffset.x += this.content[i].Bounds.width + this.settings.spacing;
							}
						}
					}
				}
				else
				{
					// get size
					size.x = maxSize.x;
					// The vertical branch mirrors the horizontal one with the axes swapped: height
					// is the gap total plus equal or real heights, and width is the widest item.
					size.y = this.settings.spacing * (this.content.Count - 1);
					if(this.settings.alignSize)
					{
						size.y += maxSize.y * this.content.Count;
					}
					else
					{
						for(int i = 0; i < this.content.Count; i++)
						{
							size.y += this.content[i].Bounds.height;
						}
					}

					currentOffset.x = this.bounds.x + GUIHelper.GetXAnchor(
						this.bounds.width - size.x, this.settings.anchor);
					currentOffset.y = this.bounds.y + GUIHelper.GetYAnchor(
						this.bounds.height - size.y, this.settings.anchor);

					if(this.settings.alignSize)
					{
						if(this.settings.invert)
						{
							for(int i = this.content.Count - 1; i >= 0; i--)
							{
								this.content[i].SetLayoutPosition(
									currentOffset.x + GUIHelper.GetXAnchor(
										maxSize.x - this.content[i].Bounds.width, this.settings.fillAnchor) +
										GUIHelper.GetXAnchor(this.content[i].Bounds.width, this.content[i].LayoutAnchor),
									currentOffset.y + GUIHelper.GetYAnchor(
										maxSize.y - this.content[i].Bounds.height, this.settings.fillAnchor) +
										GUIHelper.GetYAnchor(this.content[i].Bounds.height, this.content[i].LayoutAnchor));
								currentOffset.y += maxSize.y + this.settings.spacing;
							}
						}
						else
						{
							for(int i = 0; i < this.content.Count; i++)
							{
								this.content[i].SetLayoutPosition(
									currentOffset.x + GUIHelper.GetXAnchor(
										maxSize.x - this.content[i].Bounds.width, this.settings.fillAnchor) +
										GUIHelper.GetXAnchor(this.content[i].Bounds.width, this.content[i].LayoutAnchor),
									currentOffset.y + GUIHelper.GetYAnchor(
										maxSize.y - this.content[i].Bounds.height, this.settings.fillAnchor) +
										GUIHelper.GetYAnchor(this.content[i].Bounds.height, this.content[i].LayoutAnchor));
								currentOffset.y += maxSize.y + this.settings.spacing;
							}
						}
					}
					else
					{
						if(this.settings.invert)
						{
							for(int i = this.content.Count - 1; i >= 0; i--)
							{
								// Unaligned vertical items drop the y slack term but keep the x
								// fillAnchor term against the widest item.
								this.content[i].SetLayoutPosition(
									currentOffset.x + GUIHelper.GetXAnchor(
										maxSize.x - this.content[i].Bounds.width, this.settings.fillAnchor) +
										GUIHelper.GetXAnchor(this.content[i].Bounds.width, this.content[i].LayoutAnchor),
									currentOffset.y + GUIHelper.GetYAnchor(
										this.content[i].Bounds.height, this.content[i].LayoutAnchor));
								currentOffset.y += this.content[i].Bounds.height + this.settings.spacing;
							}
						}
						else
						{
							for(int i = 0; i < this.content.Count; i++)
							{
								this.content[i].SetLayoutPosition(
									currentOffset.x + GUIHelper.GetXAnchor(
										maxSize.x - this.content[i].Bounds.width, this.settings.fillAnchor) +
										GUIHelper.GetXAnchor(this.content[i].Bounds.width, this.content[i].LayoutAnchor),
									currentOffset.y + GUIHelper.GetYAnchor(
										this.content[i].Bounds.height, this.content[i].LayoutAnchor));
								// Advances by the item's own height plus spacing.
								currentOffset.y += this.content[i].Bounds.height + this.settings.spacing;
							}
						}
					}
				}
			}
		}
	}
}
