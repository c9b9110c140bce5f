/*
 * Places each content item at a running offset from the previous one inside padded bounds.
 * UpdatePlacement first walks the content from a zero origin to find the combined extent of the
 * chain. It then uses that extent to anchor the chain in the padded area and walks the content
 * again, handing each item its position.
 */
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Offset layout.
	/// </summary>
	public class GUIOffsetLayout : GUIBaseLayout<GUIOffsetLayoutSettings>
	{
		public GUIOffsetLayout(GUIOffsetLayoutSettings settings, Rect bounds)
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
			// update
			this.MarkUpdate();
		}

		public override void UpdatePlacement()
		{
			if(this.markUpdate > 0 && this.content.Count > 0)
			{
				this.markUpdate = 0;

				// local placement
				Vector2 currentOffset = Vector2.zero;

				// bounds to bind to
				Rect offsetBounds = new Rect(0, 0, 0, 0);
				// The step after each item is the fixed offset plus the helper's relativeTo anchor
				// of that item's size; with a zero anchor term and offset (10, 5), the third item
				// starts at (20, 10).
				for(int i = 0; i < this.content.Count; i++)
				{
					ValueHelper.RectCombine(ref offsetBounds,
						new Rect(currentOffset, this.content[i].Bounds.size));
					currentOffset += this.settings.offset + GUIHelper.GetVector2Anchor(this.content[i].Bounds.size,
						this.settings.relativeTo);
				}

				// get anchor
				currentOffset.x = this.bounds.x - offsetBounds.x + GUIHelper.GetXAnchor(
					this.bounds.width - offsetBounds.width, this.settings.anchor);
				// Subtracting the chain's minimum corner here and in the x line above moves a
				// chain that reaches into negative offsets back inside the padded area before the
				// anchor offset is added.
				currentOffset.y = this.bounds.y - offsetBounds.y + GUIHelper.GetYAnchor(
					this.bounds.height - offsetBounds.height, this.settings.anchor);

				if(this.settings.invert)
				{
					// Walks backward from the same start, so the last item takes the first
					// position.
					for(int i = this.content.Count - 1; i >= 0; i--)
					{
						this.content[i].SetLayoutPosition(currentOffset.x +
							GUIHelper.GetXAnchor(this.content[i].Bounds.width, this.content[i].LayoutAnchor),
							currentOffset.y + GUIHelper.GetYAnchor(this.content[i].Bounds.height, this.content[i].LayoutAnchor));
						currentOffset += this.settings.offset + GUIHelper.GetVector2Anchor(this.content[i].Bounds.size,
							this.settings.relativeTo);
					}
				}
				else
				{
					for(int i = 0; i < this.content.Count; i++)
					{
						this.content[i].SetLayoutPosition(currentOffset.x +
							GUIHelper.GetXAnchor(this.content[i].Bounds.width, this.content[i].LayoutAnchor),
							currentOffset.y + GUIHelper.GetYAnchor(this.content[i].Bounds.height, this.content[i].LayoutAnchor));
						currentOffset += this.settings.offset + GUIHelper.GetVector2Anchor(this.content[i].Bounds.size,
							this.settings.relativeTo);
					}
				}
			}
		}
	}
}
