using UnityEngine;
using UnityEngine.UI;
using MivoDor.Behaviours;

namespace MivoDor.Display 
{
	/// <summary>
	/// The display image encapsulates an BaseImage.
	/// </summary>
	public class DisplayImage : BaseData
	{
		/// <summary>
		/// The default covers the whole 1280 by 800 area from the top left.
		/// </summary>
		[ORKEditorHelp ("Image Bounds", "The position (X, Y) and size (W, H) used to display the image.", "")]
		/// <summary>
		/// The image bounds.
		/// </summary>
		public Rect bounds = new Rect (0, 0, 1280, 800);

		/// <summary>
		/// The image.
		/// </summary>
		public BaseImage image = new BaseImage ();
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Display.DisplayImage"/> class.
		/// </summary>
		public DisplayImage ()
		{
		}
		
		/// <summary>
		/// Show the image.
		/// </summary>
		public void Show ()
		{
			this.image.Show (this.bounds);
		}
		
		/// <summary>
		/// Show the image at the specified position.
		/// </summary>
		/// <param name="x">The x position.</param>
		/// <param name="y">The y position.</param>
		public void Show (float x, float y)
		{
			// x and y are an offset added to the image's own position; the size stays as
			// configured.
			this.image.Show (new Rect (this.bounds.x + x, this.bounds.y + y, this.bounds.width, this.bounds.height));
		}

		/// <summary>
		/// Creates the label.
		/// </summary>
		/// <param name="x">The x position.</param>
		/// <param name="y">The y position.</param>
		public ImageLabel Create (float x, float y)
		{
			// May return null, which callers check before creating an object from it.
			return this.image.Create (new Rect (this.bounds.x + x, this.bounds.y + y, this.bounds.width, this.bounds.height));
		}
	}
}
