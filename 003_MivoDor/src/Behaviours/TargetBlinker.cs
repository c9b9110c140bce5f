using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Blinks the renderers of a combatant that is selected as target: the renderers' material colors
	/// fade to the blink color and back, until the blinking is stopped.
	/// </summary>
	public class TargetBlinker : MonoBehaviour
	{
		// blinking
		private FadeColorSettings settings;

		private Renderer[] renderers = new Renderer[0];

		private Color[] startColors = new Color[0];

		private float time = 0;

		private bool reverting = false;


		/// <summary>
		/// Starts blinking.
		/// </summary>
		/// <param name="settings">The blink settings.</param>
		/// <param name="inChildren">The renderers of the child objects also blink.</param>
		public void Blink(FadeColorSettings settings, bool inChildren)
		{
			this.StopBlink();
			this.settings = settings;
			this.renderers = inChildren ? this.GetComponentsInChildren<Renderer>() : this.GetComponents<Renderer>();
			this.startColors = new Color[this.renderers.Length];
			for(int i = 0; i < this.renderers.Length; i++)
			{
				this.startColors[i] = this.renderers[i].material != null ? this.renderers[i].material.color : Color.white;
			}
			this.time = 0;
			this.reverting = false;
		}

		/// <summary>
		/// Stops blinking and restores the renderers' colors.
		/// </summary>
		public void StopBlink()
		{
			if(this.settings != null)
			{
				for(int i = 0; i < this.renderers.Length; i++)
				{
					if(this.renderers[i] != null && this.renderers[i].material != null)
					{
						this.renderers[i].material.color = this.startColors[i];
					}
				}
				this.settings = null;
			}
		}

		/// <summary>
		/// Fades the colors to the blink color and back.
		/// </summary>
		protected virtual void Update()
		{
			if(this.settings != null)
			{
				this.time += Time.deltaTime;
				bool finished = false;
				for(int i = 0; i < this.renderers.Length; i++)
				{
					if(this.renderers[i] != null && this.renderers[i].material != null)
					{
						Color color = this.renderers[i].material.color;
						finished = this.reverting ?
							this.settings.RevertFade(ref color, this.startColors[i], this.time, this.settings.time) :
							this.settings.Fade(ref color, this.startColors[i], this.time, this.settings.time);
						this.renderers[i].material.color = color;
					}
				}
				if(finished || this.renderers.Length == 0)
				{
					this.time = 0;
					this.reverting = !this.reverting;
				}
			}
		}
	}
}
