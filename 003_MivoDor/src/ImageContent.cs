using System.Collections.Generic;
using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// GUI box content showing an image in the content bounds.
	/// </summary>
	public class ImageContent : GUIBoxContent
	{
		private BaseImage image;

		private List<BaseLabel> label = new List<BaseLabel>();

		/// <summary>
		/// Initializes a new instance of the <see cref="ImageContent"/> class.
		/// </summary>
		/// <param name="image">The image.</param>
		public ImageContent(BaseImage image)
		{
			this.image = image;
		}

		/// <summary>
		/// Lays the image out in the box's content bounds.
		/// </summary>
		/// <param name="box">The box.</param>
		public override void Init(GUIBox box)
		{
			base.Init(box);
			this.label.Clear();
			if(this.image != null)
			{
				ImageLabel imageLabel = this.image.Create(new Rect(0, 0,
					this.contentBounds.width, this.contentBounds.height));
				if(imageLabel != null)
				{
					this.label.Add(imageLabel);
				}
			}
		}

		/// <summary>
		/// Draws the image.
		/// </summary>
		public override void ShowWindow()
		{
			this.ShowLabels(this.label);
		}

		/// <summary>
		/// Creates the new UI objects of the image.
		/// </summary>
		public override void CreateNewUI()
		{
			this.CreateLabelObjects(this.label);
		}
	}
}
