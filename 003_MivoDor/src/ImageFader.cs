using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// An image shown on a GUI layer, optionally fading its color.
	/// </summary>
	public class ImageFader
	{
		/// <summary>
		/// The image.
		/// </summary>
		public Texture texture;

		/// <summary>
		/// The bounds of the image on the layer.
		/// </summary>
		public Rect bounds;

		/// <summary>
		/// The color of the image.
		/// </summary>
		public Color color = Color.white;

		/// <summary>
		/// The fade of the image's color (null if none), removed when finished.
		/// </summary>
		public FadeColorSettings fade;


		// in-game
		private Color fadeStart;

		private float time = 0;


		/// <summary>
		/// Runs the fade.
		/// </summary>
		/// <param name="t">The time passed since the last tick.</param>
		public void Tick(float t)
		{
			if(this.fade != null)
			{
				if(this.time == 0)
				{
					this.fadeStart = this.color;
					if(!this.fade.fromCurrent)
					{
						this.fade.GetStart(ref this.fadeStart);
					}
				}
				this.time += t;
				if(this.fade.Fade(ref this.color, this.fadeStart, this.time, this.fade.time))
				{
					this.fade = null;
					this.time = 0;
				}
			}
		}

		/// <summary>
		/// Draws the image.
		/// </summary>
		public void ShowGUI()
		{
			if(this.texture != null)
			{
				Color tmp = UnityEngine.GUI.color;
				UnityEngine.GUI.color = this.color;
				UnityEngine.GUI.DrawTexture(this.bounds, this.texture);
				UnityEngine.GUI.color = tmp;
			}
		}

		/// <summary>
		/// Removes the image (it isn't drawn any more).
		/// </summary>
		public void ClearObject()
		{
			this.texture = null;
			this.fade = null;
		}
	}
}
