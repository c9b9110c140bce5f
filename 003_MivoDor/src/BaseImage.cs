using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// An image displayed in a GUI box: the texture and how it's scaled.
	/// </summary>
	public class BaseImage : BaseData
	{
		[ORKEditorHelp("Image", "Select the image that will be displayed.", "")]
		public AssetSource<Texture> image = new AssetSource<Texture>();

		[ORKEditorHelp("Scale Mode", "Select how the image is scaled in its bounds.", "")]
		public ScaleMode scaleMode = ScaleMode.StretchToFill;

		[ORKEditorHelp("Alpha Blend", "The image is drawn with alpha blending.", "")]
		public bool alphaBlend = true;

		[ORKEditorHelp("Image Aspect", "The aspect ratio of the image, 0 uses the image's own ratio.", "")]
		public float imageAspect = 0;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.BaseImage"/> class.
		/// </summary>
		public BaseImage()
		{
		}

		/// <summary>
		/// Draws the image in bounds.
		/// </summary>
		/// <param name="bounds">The bounds.</param>
		public void Show(Rect bounds)
		{
			Texture texture = this.image;
			if(texture != null)
			{
				GUI.DrawTexture(bounds, texture, this.scaleMode, this.alphaBlend, this.imageAspect);
			}
		}

		/// <summary>
		/// Creates a label of the image in bounds.
		/// </summary>
		/// <returns>The label.</returns>
		/// <param name="bounds">The bounds.</param>
		public ImageLabel Create(Rect bounds)
		{
			return new ImageLabel(this.image, bounds, this.scaleMode, this.alphaBlend, this.imageAspect);
		}
	}
}
