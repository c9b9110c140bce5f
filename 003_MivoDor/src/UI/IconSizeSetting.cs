using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Icon size settings.
	/// </summary>
	public class IconSizeSetting : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.IconSizeSetting"/> class.
		/// </summary>
		public IconSizeSetting()
		{
			// Width and height start at 100 but only apply once a type other than OriginalSize is
			// selected.
			this.type = IconSizeType.OriginalSize;
			this.width = 100;
			this.height = 100;
		}

		[ORKEditorHelp("Icon Size", "Select the used icon size:\n" +
			"- Original Size: The original size of the icon.\n" +
			"- Width Scale: Define the width of the icon, the height will be scaled accordingly.\n" +
			"- Height Scale: Define the height of the icon, the width will be scaled accordingly.\n" +
			"- Width And Height: Define the width and height of the icon.", "")]
		public IconSizeType type;
		
		[ORKEditorHelp("Icon Width", "Define the icon width that will be used.", "")]
		[ORKEditorLimit(0, false)]
		public int width;
		
		[ORKEditorHelp("Icon Height", "Define the icon height that will be used.", "")]
		[ORKEditorLimit(0, false)]
		public int height;

		/// <summary>
		/// Gets the icon width.
		/// </summary>
		/// <value>The icon width.</value>
		public int Width
		{
			get
			{
				// -1 signals that no width is fixed, e.g. with HeightScale the width comes from
				// the aspect ratio.
				if (IconSizeType.WidthScale == this.type ||
					IconSizeType.WidthAndHeight == this.type)
				{
					return this.width;
				}
				return -1;
			}
		}

		/// <summary>
		/// Gets the icon height.
		/// </summary>
		/// <value>The icon height.</value>
		public int Height
		{
			get
			{
				// -1 signals that no height is fixed, matching how SetSize treats negative values.
				if (IconSizeType.HeightScale == this.type ||
					IconSizeType.WidthAndHeight == this.type)
				{
					return this.height;
				}
				return -1;
			}
		}

		/// <summary>
		/// Gets the icon.
		/// </summary>
		/// <returns>The icon.</returns>
		/// <param name="icon">Icon.</param>
		public MultiContentIcon GetIcon(Texture icon)
		{
			MultiContentIcon result = new MultiContentIcon(icon);
			// OriginalSize calls nothing, so the texture's own size from the constructor stays.
			if (IconSizeType.WidthScale == this.type)
			{
				result.SetSize(this.width, -1);
			}
			else if (IconSizeType.HeightScale == this.type)
			{
				result.SetSize(-1, this.height);
			}
			else if (IconSizeType.WidthAndHeight == this.type)
			{
				result.SetSize(this.width, this.height);
			}
			return result;
		}
	}

	/// <summary>
	/// Icon with size.
	/// </summary>
	public class MultiContentIcon
	{
		/// <summary>
		/// The icon.
		/// </summary>
		public Texture icon;

		/// <summary>
		/// The size.
		/// </summary>
		public Vector2 size;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.MultiContentIcon"/> class.
		/// </summary>
		/// <param name="icon">Icon.</param>
		public MultiContentIcon(Texture icon)
		{
			this.icon = icon;
			// With a null texture the size stays zero.
			if (this.icon != null)
			{
				this.size = new Vector2(this.icon.width, this.icon.height);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.MultiContentIcon"/> class.
		/// </summary>
		/// <param name="icon">Icon.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public MultiContentIcon(Texture icon, int width, int height)
		{
			this.icon = icon;
			if (this.icon != null)
			{
				this.size = new Vector2(this.icon.width, this.icon.height);
				// A negative value for both keeps the texture size; otherwise a negative side is
				// derived from the other.
				if (width >= 0 || height >= 0)
				{
					this.SetSize(width, height);
				}
			}
		}

		/// <summary>
		/// Sets the size.
		/// </summary>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public void SetSize(int width, int height)
		{
			// Only one side is derived; the icon must be non-null. Example: 200x100 texture,
			// height 50 gives percent 0.5 and width 100. The int cast truncates.
			if (width < 0)
			{
				float percent = (float)height / this.icon.height;
				width = (int)(this.icon.width * percent);
			}
			else if (height < 0)
			{
				float percent = (float)width / this.icon.width;
				height = (int)(this.icon.height * percent);
			}
			this.size.Set(width, height);
		}

		/// <summary>
		/// Creates a label.
		/// </summary>
		/// <returns>The label.</returns>
		/// <param name="xPos">X position.</param>
		/// <param name="yPos">Y position.</param>
		public ImageLabel CreateLabel(ref float xPos, ref float yPos)
		{
			ImageLabel result = new ImageLabel(this.icon, new Rect(xPos, yPos, this.size.x, this.size.y));
			// Advances only x, so icons placed one after another line up horizontally and yPos is
			// left alone.
			xPos += this.size.x;
			return result;
		}
	}
}
