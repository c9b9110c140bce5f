using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Fades a color (alpha and red, green, blue) over time, e.g. of the screen or a HUD.
	/// </summary>
	public class FadeColorSettings : BaseData
	{
		[ORKEditorHelp("Time (s)", "The time in seconds the fade takes.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float time = 0.5f;

		[ORKEditorHelp("From Current", "The fade starts from the current color.", "")]
		public bool fromCurrent = false;

		[ORKEditorHelp("Fade Alpha", "The alpha value is faded.", "")]
		[ORKEditorInfo(separator = true)]
		public bool fadeAlpha = true;

		[ORKEditorHelp("Alpha Start", "The alpha value (0-1) the fade starts with.", "")]
		[ORKEditorLimit(0.0f, 1.0f)]
		[ORKEditorLayout("fadeAlpha", true)]
		public float alphaStart = 0;

		[ORKEditorHelp("Alpha End", "The alpha value (0-1) the fade ends with.", "")]
		[ORKEditorLimit(0.0f, 1.0f)]
		[ORKEditorLayout(endCheckGroup = true)]
		public float alphaEnd = 1;

		[ORKEditorHelp("Fade Color", "The red, green and blue values are faded.", "")]
		[ORKEditorInfo(separator = true)]
		public bool fadeColor = false;

		[ORKEditorHelp("Color Start", "The color the fade starts with.", "")]
		[ORKEditorLayout("fadeColor", true)]
		public Color colorStart = Color.black;

		[ORKEditorHelp("Color End", "The color the fade ends with.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public Color colorEnd = Color.black;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.FadeColorSettings"/> class.
		/// </summary>
		public FadeColorSettings()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.FadeColorSettings"/> class fading
		/// the alpha value.
		/// </summary>
		/// <param name="time">The time in seconds.</param>
		/// <param name="alphaStart">The alpha the fade starts with.</param>
		/// <param name="alphaEnd">The alpha the fade ends with.</param>
		public FadeColorSettings(float time, float alphaStart, float alphaEnd)
		{
			this.time = time;
			this.alphaStart = alphaStart;
			this.alphaEnd = alphaEnd;
		}

		/// <summary>
		/// Sets the start values of the fade in a color.
		/// </summary>
		/// <param name="color">The color.</param>
		public void GetStart(ref Color color)
		{
			if(this.fadeAlpha)
			{
				color.a = this.alphaStart;
			}
			if(this.fadeColor)
			{
				color.r = this.colorStart.r;
				color.g = this.colorStart.g;
				color.b = this.colorStart.b;
			}
		}

		/// <summary>
		/// Fades a color from its start toward the end values.
		/// </summary>
		/// <returns><c>true</c> if the fade is finished.</returns>
		/// <param name="color">The faded color.</param>
		/// <param name="start">The start color.</param>
		/// <param name="time">The time passed.</param>
		/// <param name="time2">The time the fade takes.</param>
		public bool Fade(ref Color color, Color start, float time, float time2)
		{
			float progress = time2 > 0 ? Mathf.Clamp01(time / time2) : 1;
			this.Lerp(ref color, start, progress);
			return progress >= 1;
		}

		/// <summary>
		/// Fades a color from the end values back to its start.
		/// </summary>
		/// <returns><c>true</c> if the fade is finished.</returns>
		/// <param name="color">The faded color.</param>
		/// <param name="start">The start color.</param>
		/// <param name="time">The time passed.</param>
		/// <param name="time2">The time the fade takes.</param>
		public bool RevertFade(ref Color color, Color start, float time, float time2)
		{
			float progress = time2 > 0 ? Mathf.Clamp01(time / time2) : 1;
			this.Lerp(ref color, start, 1 - progress);
			return progress >= 1;
		}

		private void Lerp(ref Color color, Color start, float progress)
		{
			if(this.fadeAlpha)
			{
				color.a = Mathf.Lerp(start.a, this.alphaEnd, progress);
			}
			if(this.fadeColor)
			{
				color.r = Mathf.Lerp(start.r, this.colorEnd.r, progress);
				color.g = Mathf.Lerp(start.g, this.colorEnd.g, progress);
				color.b = Mathf.Lerp(start.b, this.colorEnd.b, progress);
			}
		}
	}
}
