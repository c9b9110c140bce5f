using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Fades a float value over time.
	/// </summary>
	public class FloatFader
	{
		/// <summary>
		/// The time in seconds a fade takes.
		/// </summary>
		protected float fadeTime;

		/// <summary>
		/// <c>true</c> while a fade is running.
		/// </summary>
		protected bool fading = false;

		/// <summary>
		/// The start value of the fade.
		/// </summary>
		protected float start = 0;

		/// <summary>
		/// The distance from the start to the end value.
		/// </summary>
		protected float distance = 0;

		/// <summary>
		/// The time in seconds passed since the fade started.
		/// </summary>
		protected float time = 0;

		/// <summary>
		/// Initializes a new instance of the <see cref="FloatFader"/> class.
		/// </summary>
		/// <param name="interpolation">The interpolation (linear).</param>
		/// <param name="time">The time in seconds a fade takes.</param>
		public FloatFader(EaseType interpolation, float time)
		{
			this.fadeTime = time;
		}

		/// <summary>
		/// Gets or sets whether a fade is running, setting <c>false</c> stops the fade.
		/// </summary>
		public bool Fading
		{
			get { return this.fading; }
			set { this.fading = value; }
		}

		/// <summary>
		/// Starts fading from a start to an end value.
		/// </summary>
		/// <param name="start">The start value.</param>
		/// <param name="end">The end value.</param>
		public virtual void Start(float start, float end)
		{
			this.start = start;
			this.distance = end - start;
			this.time = 0;
			this.fading = true;
		}

		/// <summary>
		/// Fades the value by the passed time; the fade stops at the end value.
		/// </summary>
		/// <param name="value">The faded value.</param>
		/// <param name="t">The time in seconds passed since the last fade call.</param>
		public virtual void Fade(ref float value, float t)
		{
			if(this.fading)
			{
				this.time += t;
				if(this.time >= this.fadeTime)
				{
					this.fading = false;
					value = this.start + this.distance;
				}
				else
				{
					value = this.start + this.distance * (this.time / this.fadeTime);
				}
			}
		}
	}
}
