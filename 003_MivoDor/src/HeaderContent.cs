using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Content container for element headers.
	/// </summary>
	public class HeaderContent
	{
		/// <summary>
		/// The title.
		/// </summary>
		public MivoDor.UI.MultiContent titleLabel;
		/// <summary>
		/// The content.
		/// </summary>
		public MivoDor.UI.MultiContent contentLabel;
		/// <summary>
		/// The informations.
		/// </summary>
		public MivoDor.UI.MultiContent infoLabel;

		private UI.IconSizeSetting iconSize;
		/// <summary>
		/// All texts start empty, so the parameterless constructor leads to no labels and a height
		/// of 0.
		/// </summary>
		private string title = "";
		private string content = "";
		private string info = "";


		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.HeaderContent"/> class.
		/// </summary>
		public HeaderContent()
		{}
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.HeaderContent"/> class with a content.
		/// </summary>
		/// <param name="content">Content.</param>
		public HeaderContent(string content)
		{
			this.title = "";
			this.content = content;
			this.info = "";

			this.ReplaceSpecials();
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.HeaderContent"/> class with a content and infos.
		/// </summary>
		/// <param name="content">Content.</param>
		/// <param name="info">Informations.</param>
		public HeaderContent(string content, string info)
		{
			this.title = "";
			this.content = content;
			this.info = info;

			this.ReplaceSpecials();
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.HeaderContent"/> class with a title, content and infos.
		/// </summary>
		/// <param name="title">Title.</param>
		/// <param name="content">Content.</param>
		/// <param name="info">Informations.</param>
		public HeaderContent(string title, string content, string info)
		{
			this.title = title;
			this.content = content;
			this.info = info;

			this.ReplaceSpecials();
		}
		
		/// <summary>
		/// Empty texts are skipped. Each text constructor runs this once, so the stored texts are
		/// already replaced when the labels are built.
		/// </summary>
		private void ReplaceSpecials()
		{
			if (this.title != "")
			{
				TextHelper.ReplaceSpecials(ref this.title);
			}
			if (this.content != "")
			{
				TextHelper.ReplaceSpecials(ref this.content);
			}
			if (this.info != "")
			{
				TextHelper.ReplaceSpecials(ref this.info);
			}
		}

		/// <summary>
		/// Gets or sets the icon size.
		/// </summary>
		/// <value>The icon size.</value>
		public UI.IconSizeSetting IconSize
		{
			get
			{
				return this.iconSize;
			}
			set
			{
				this.iconSize = value;
			}
		}
		/// <summary>
		/// Gets the height, depending on either content and maybe title.
		/// </summary>
		/// <value>The height.</value>
		public float Height
		{
			get
			{
				// The header is as tall as its tallest label. Null labels count as nothing, so
				// with all texts empty, or before any Init call, the height is 0.
				float height = (this.titleLabel != null ? this.titleLabel.bounds.height : 0);
				if (this.contentLabel != null && height < this.contentLabel.bounds.height)
				{
					height = this.contentLabel.bounds.height;
				}
				if (this.infoLabel != null && height < this.infoLabel.bounds.height)
				{
					height = this.infoLabel.bounds.height;
				}
				return height;
			}
		}

		/// <summary>
		/// Inits the title label.
		/// </summary>
		/// <param name="textBounds">Text bounds.</param>
		/// <param name="settings">Header settings.</param>
		/// <param name="alignment">Alignment.</param>
		/// <param name="vAlignment">Vertical alignment.</param>
		public void InitTitle(Rect textBounds, HeaderSettings settings, 
							  TextAlignment alignment, VerticalTextAlignment vAlignment)
		{
			if (this.title != "")
			{
				// Padding is read as x = left, y = top, z = right, w = bottom. Bounds (0, 0, 200,
				// 40) with padding (5, 4, 5, 4) give (5, 4, 190, 32). Rect is a struct, so the
				// caller's bounds stay unchanged.
				textBounds.x += settings.padding.x;
				textBounds.y += settings.padding.y;
				textBounds.width -= settings.padding.x + settings.padding.z;
				textBounds.height -= settings.padding.y + settings.padding.w;

				// The icon size is taken at this point. Changing IconSize later does not reach
				// labels that are already built.
				this.titleLabel = new UI.MultiContent(this.title, null, null, textBounds, settings.lineSpacing, 
					                                  alignment, vAlignment, BoxHeightAdjustment.Auto, 
					                                  settings.oneline, settings.textFormat, iconSize);
			}
			else
			{
				// An empty title leaves no label, so Height ignores it. A label from an earlier
				// call is dropped.
				this.titleLabel = null;
			}
		}
		/// <summary>
		/// Inits the content label.
		/// </summary>
		/// <param name="textBounds">Text bounds.</param>
		/// <param name="settings">Header settings.</param>
		/// <param name="alignment">Alignment.</param>
		/// <param name="vAlignment">Vertical alignment.</param>
		public void InitContent(Rect textBounds, HeaderSettings settings, TextAlignment alignment,
		                        VerticalTextAlignment vAlignment)
		{
			// Same padding and null rules as the title.
			if (this.content != "")
			{
				textBounds.x += settings.padding.x;
				textBounds.y += settings.padding.y;
				textBounds.width -= settings.padding.x + settings.padding.z;
				textBounds.height -= settings.padding.y + settings.padding.w;

				this.contentLabel = new UI.MultiContent(this.content, null, null, textBounds, settings.lineSpacing, 
					                                    alignment, vAlignment, BoxHeightAdjustment.Auto, 
					                                    settings.oneline, settings.textFormat, iconSize);
			}
			else
			{
				this.contentLabel = null;
			}
		}
		/// <summary>
		/// Inits the informations label.
		/// </summary>
		/// <param name="textBounds">Text bounds.</param>
		/// <param name="settings">Header settings.</param>
		/// <param name="alignment">Alignment.</param>
		/// <param name="vAlignment">Vertical alignment.</param>
		public void InitInfo(Rect textBounds, HeaderSettings settings, TextAlignment alignment,
		                     VerticalTextAlignment vAlignment)
		{
			// Same padding and null rules as the title.
			if (this.info != "")
			{
				textBounds.x += settings.padding.x;
				textBounds.y += settings.padding.y;
				textBounds.width -= settings.padding.x + settings.padding.z;
				textBounds.height -= settings.padding.y + settings.padding.w;

				this.infoLabel = new UI.MultiContent(this.info, null, null, textBounds, settings.lineSpacing, 
					                                 alignment, vAlignment, BoxHeightAdjustment.Auto, 
					                                 settings.oneline, settings.textFormat, iconSize);
			}
			else
			{
				this.infoLabel = null;
			}
		}
	}
}
