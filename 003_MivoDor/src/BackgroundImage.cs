using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A background image, displayed in a GUI box behind other boxes (e.g. of a shop).
	/// </summary>
	public class BackgroundImage : BaseData
	{
		[ORKEditorHelp("GUI Box", "Select the GUI box used to display the background image.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		public int guiBoxID = 0;

		[ORKEditorInfo(separator = true, labelText = "Image")]
		public BaseImage image = new BaseImage();

		/// <summary>
		/// Initializes a new instance of the <see cref="BackgroundImage"/> class.
		/// </summary>
		public BackgroundImage() : base()
		{
		}

		/// <summary>
		/// Opens the GUI box of this background image.
		/// </summary>
		/// <returns>The opened GUI box.</returns>
		/// <param name="delay">The delay in seconds before the box opens.</param>
		public GUIBox Show(float delay)
		{
			GUIBox box = ORK.GUIBoxes.Create(this.guiBoxID);
			box.Content = new ImageContent(this.image);
			box.InitIn(delay);
			return box;
		}

		/// <summary>
		/// Opens the GUI boxes of background images.
		/// </summary>
		/// <returns>The opened GUI boxes.</returns>
		/// <param name="background">The background images.</param>
		public static GUIBox[] Init(BackgroundImage[] background)
		{
			return BackgroundImage.Init(background, 0);
		}

		/// <summary>
		/// Opens the GUI boxes of background images after a delay.
		/// </summary>
		/// <returns>The opened GUI boxes.</returns>
		/// <param name="background">The background images.</param>
		/// <param name="delay">The delay in seconds before the boxes open.</param>
		public static GUIBox[] Init(BackgroundImage[] background, float delay)
		{
			GUIBox[] box = new GUIBox[background.Length];
			for(int i = 0; i < background.Length; i++)
			{
				box[i] = background[i].Show(delay);
			}
			return box;
		}
	}
}
