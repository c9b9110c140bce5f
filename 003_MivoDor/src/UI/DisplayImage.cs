using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// A class to handle images.
	/// </summary>
	public class DisplayImage : BaseImage
	{
		#region Variables + Constructors


		[ORKEditorHelp("Image Bounds", "The position (X, Y) and size (W, H) used to display the image.", "")]
		public Rect bounds = new Rect(0, 0, 1920, 1080);

		
		public DisplayImage()
		{

		}


		#endregion

		
		#region Public Functions
		
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			
			// A nested "image" entry holds the file data, loaded after the base settings.
			if (data.Contains<DataObject>("image") == true)
			{
				this.SetData(data.GetFile("image"));
			}
		}
		
		
		/// <summary>
		/// Show this image using field bounds.
		/// </summary>
		public void Show()
		{
			this.Show(this.bounds);
		}
		/// <summary>
		/// Show this image using the bounds + the position values.
		/// </summary>
		/// <param name="x">The x value added to the bounds.</param>
		/// <param name="y">The y value added to the bounds.</param>
		public void Show(float x, float y)
		{
			// Offsets only the position. The width and height always come from the field bounds.
			this.Show(new Rect(this.bounds.x + x, this.bounds.y + y, this.bounds.width, this.bounds.height));
		}

		/// <summary>
		/// Creates the object for this label at position x, y using field bounds.
		/// </summary>
		/// <returns>Returns it as an image label.</returns>
		/// <param name="x">The x value added to the bounds.</param>
		/// <param name="y">The y value added to the bounds.</param>
		public ImageLabel Create(float x, float y)
		{
			// Builds a label at the offset position. The stored bounds are left unchanged.
			Rect newBounds = new Rect(this.bounds.x + x, this.bounds.y + y, this.bounds.width, this.bounds.height);
			return this.Create(newBounds);
		}
		
		#endregion
	}
}
