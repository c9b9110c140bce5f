using System.Collections.Generic;
using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// A value bar: an empty image, a filled image sized by the value and a preview image.
	/// </summary>
	public class ValueBar : BaseData
	{
		[ORKEditorHelp("Empty Image", "The image of the empty bar.", "")]
		public AssetSource<Texture> emptyImage = new AssetSource<Texture>();

		[ORKEditorHelp("Bar Image", "The image of the filled bar.", "")]
		public AssetSource<Texture> barImage = new AssetSource<Texture>();

		[ORKEditorHelp("Preview Image", "The image of a previewed change.", "")]
		public AssetSource<Texture> previewImage = new AssetSource<Texture>();

		[ORKEditorHelp("Filling", "Select the direction the bar fills.", "")]
		public HUDBarFilling filling = HUDBarFilling.LeftToRight;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ValueBar"/> class.
		/// </summary>
		public ValueBar()
		{
		}

		/// <summary>
		/// Sets the filled and preview image to the bar image when they aren't set.
		/// </summary>
		public void CheckImages()
		{
			if(this.barImage == null)
			{
				this.barImage = new AssetSource<Texture>();
			}
			if(this.previewImage == null)
			{
				this.previewImage = new AssetSource<Texture>();
			}
		}

		/// <summary>
		/// Creates the labels of the bar.
		/// </summary>
		/// <param name="label">The list the labels are added to.</param>
		/// <param name="bounds">The bounds of the bar.</param>
		/// <param name="value">The value.</param>
		/// <param name="displayValue">The displayed value.</param>
		/// <param name="min">The minimum value.</param>
		/// <param name="max">The maximum value.</param>
		public void Create(ref List<BaseLabel> label, Rect bounds, float value, float displayValue, float min, float max)
		{
			this.Create(ref label, bounds, value, displayValue, displayValue, min, max, false);
		}

		/// <summary>
		/// Creates the labels of the bar with a preview of a value change.
		/// </summary>
		/// <param name="label">The list the labels are added to.</param>
		/// <param name="bounds">The bounds of the bar.</param>
		/// <param name="value">The (previewed) value.</param>
		/// <param name="displayValue">The displayed value.</param>
		/// <param name="originalValue">The value before the previewed change.</param>
		/// <param name="min">The minimum value.</param>
		/// <param name="max">The maximum value.</param>
		/// <param name="showPreview">The previewed change is shown.</param>
		public void Create(ref List<BaseLabel> label, Rect bounds, float value, float displayValue,
			float originalValue, float min, float max, bool showPreview)
		{
			if(label == null)
			{
				label = new List<BaseLabel>();
			}
			Texture empty = this.emptyImage;
			if(empty != null)
			{
				label.Add(new ImageLabel(empty, bounds));
			}
			float shown = showPreview ? Mathf.Min(value, originalValue) : displayValue;
			Texture bar = this.barImage;
			if(bar != null)
			{
				label.Add(new ImageLabel(bar, this.GetFilledBounds(bounds, ValueHelper.GetPercent(shown, min, max))));
			}
			Texture preview = this.previewImage;
			if(showPreview && preview != null && value != originalValue)
			{
				label.Add(new ImageLabel(preview, this.GetFilledBounds(bounds,
					ValueHelper.GetPercent(Mathf.Max(value, originalValue), min, max))));
			}
		}

		/// <summary>
		/// Gets the bounds of the filled part of the bar.
		/// </summary>
		/// <returns>The bounds.</returns>
		/// <param name="bounds">The bounds of the bar.</param>
		/// <param name="percent">The filled part (0-1).</param>
		private Rect GetFilledBounds(Rect bounds, float percent)
		{
			percent = Mathf.Clamp01(percent);
			if(HUDBarFilling.RightToLeft == this.filling)
			{
				return new Rect(bounds.x + bounds.width * (1 - percent), bounds.y, bounds.width * percent, bounds.height);
			}
			else if(HUDBarFilling.TopToBottom == this.filling)
			{
				return new Rect(bounds.x, bounds.y, bounds.width, bounds.height * percent);
			}
			else if(HUDBarFilling.BottomToTop == this.filling)
			{
				return new Rect(bounds.x, bounds.y + bounds.height * (1 - percent), bounds.width, bounds.height * percent);
			}
			return new Rect(bounds.x, bounds.y, bounds.width * percent, bounds.height);
		}
	}
}
