namespace MivoDor
{
	using UnityEngine;
	using UnityEngine.UI;
	

	/// <summary>
	/// Screen fader.
	/// </summary>
	public class ScreenFader
	{
		/// <summary>
		/// Screen fade color.
		/// </summary>
		protected FadeColorSettings settings;
		
		/// <summary>
		/// The time.
		/// </summary>
		protected float time;
		/// <summary>
		/// The time2.
		/// </summary>
		protected float time2;
		/// <summary>
		/// If true, include all children for the fade effect.
		/// </summary>
		protected bool fadeChildren;
		/// <summary>
		/// The start
		/// </summary>
		protected Color start;
		/// <summary>
		/// The color
		/// </summary>
		protected Color color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		/// <summary>
		/// The texture
		/// </summary>
		protected Texture2D texture;
		/// <summary>
		/// The bounds
		/// </summary>
		protected Rect bounds;
		/// <summary>
		/// The image
		/// </summary>
		protected RawImage image;
		
		/// <summary>
		/// If yes, fading is active.
		/// </summary>
		protected bool fadingScreen = false;
		/// <summary>
		/// If true, there is a flash effect.
		/// </summary>
		protected bool flash = false;
		/// <summary>
		/// if true, revert fade event.
		/// </summary>
		protected bool reverting = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ScreenFader"/> class.
		/// </summary>
		public ScreenFader ()
		{
			// The drawing area reaches 100 units past each edge of the default screen. For
			// example, 1280x720 gives a 1480x920 rect starting at -100,-100.
			this.bounds = new Rect(-100.0f, -100.0f, 
			                       ORK.GameSettings.defaultScreen.x + 200.0f, 
			                       ORK.GameSettings.defaultScreen.y + 200.0f);
			
			this.Clear();
		}
		/// <summary>
		/// Clear this instance.
		/// </summary>
		public void Clear()
		{
			this.fadingScreen = false;
			this.flash = false;
			this.reverting = false;
			
			if (this.texture == null)
			{
				// The 1x1 texture holds the current colour for IMGUI drawing and is kept across
				// Clear.
				this.texture = new Texture2D(1, 1);
			}
		}
		/// <summary>
		/// Fades the screen for the given setting.
		/// </summary>
		/// <param name="fcs">Fade Color Setting.</param>
		public void FadeScreen (FadeColorSettings fcs)
		{
			this.Clear();
			this.settings = fcs;
			
			this.time = 0.0f;
			// time counts up from 0 towards time2, which is the duration of one fade pass.
			this.time2 = this.settings.time;
			
			if (this.settings.fromCurrent)
			{
				// fromCurrent continues from the colour shown now, so a fade that interrupts
				// another does not jump.
				this.start = this.color;
			}
			else
			{
				this.start = new Color(0.0f, 0.0f, 0.0f, 0.0f);
				this.settings.GetStart(ref this.start);
			}
			
			// Writes the current colour, not start; the first Tick applies the fade.
			this.texture.SetPixel(0, 0, this.color);
			this.texture.Apply();
			
			this.fadingScreen = true;
		}
		/// <summary>
		/// Flashes the screen (fades in and revert).
		/// </summary>
		/// <param name="fcs">Fade Color Setting.</param>
		public void FlashScreen (FadeColorSettings fcs)
		{
			this.Clear();
			this.settings = fcs;
			
			this.time = 0.0f;
			// A flash spends half the time fading in and half reverting. For example, a time of 1
			// gives 0.5 for each.
			this.time2 = this.settings.time / 2.0f; //half time
			
			if (this.settings.fromCurrent)
			{
				this.start = this.color;
			}
			else
			{
				this.start = new Color(0.0f, 0.0f, 0.0f, 0.0f);
				this.settings.GetStart(ref this.start);
			}
			
			this.texture.SetPixel(0, 0, this.color);
			this.texture.Apply();
			
			this.fadingScreen = true;
			this.flash = true;
		}
		/// <summary>
		/// Sets the color immediate.
		/// </summary>
		/// <param name="newColor">New color.</param>
		public void SetColor (Color newColor)
		{
			// Cancels any running fade or flash. this.color is updated, so ShowGUI and later
			// fromCurrent fades use the new colour.
			this.Clear();
			this.color = newColor;

			if (this.image != null)
			{
				// Zero alpha hides the image object instead of drawing it fully transparent.
				if (newColor.a > 0.0f)
				{
					//show
					if (!this.image.gameObject.activeInHierarchy)
					{
						this.image.gameObject.SetActive(true);
					}
					
					//scale
					this.image.rectTransform.localScale = 
						ORK.Core.RealScale * 1.5f;
					
					//apply
					this.image.color = newColor;
				}
				else if (this.image.gameObject.activeInHierarchy)
				{
					//hide
					this.image.gameObject.SetActive(false);
				}
			}
			else
			{
				//texture
				this.texture.SetPixel(0, 0, newColor);
				this.texture.Apply();
			}
		}
		/// <summary>
		/// Stops the fade event and set it transparent,
		/// without fading back.
		/// </summary>
		public void Stop ()
		{
			this.SetColor(new Color(this.color.r, this.color.g, this.color.b, 0.0f));
		}
		/// <summary>
		/// Tick the instance.
		/// </summary>
		public void Tick()
		{			
			// Time does not advance while the game is paused, so the fade holds.
			if (this.fadingScreen && !ORK.Game.Paused)
			{
				//count
				this.time += ORK.Game.DeltaTime;
				
				//fade
				if (this.reverting)
				{
					this.settings.RevertFade(ref this.color, this.start, 
					                         this.time, this.time2);
				}
				else
				{
					this.settings.Fade(ref this.color, this.start, this.time, this.time2);
				}
				
				if (this.image != null)
				{
					if (this.color.a > 0.0f)
					{
						//show
						if (!this.image.gameObject.activeInHierarchy)
						{
							this.image.gameObject.SetActive(true);
						}
						
						//scale
						this.image.rectTransform.localScale = 
							ORK.Core.RealScale * 1.5f;
						
						//apply
						this.image.color = this.color;
					}
					else if (this.image.gameObject.activeInHierarchy)
					{
						//hide
						this.image.gameObject.SetActive(false);
					}
				}
				else
				{
					//texture
					this.texture.SetPixel(0, 0, this.color);
					this.texture.Apply();
				}
				
				//end
				if (this.time >= this.time2)
				{
					// At the end of the fade-in, a flash restarts the clock for the revert pass.
					// flash is cleared so the revert ends the effect.
					if (this.flash)
					{
						//revert
						this.reverting = true;
						this.time = 0.0f;
						this.flash = false;
					}
					else
					{
						//stop fade
						this.fadingScreen = false;
					}
				}
			}
		}
		/// <summary>
		/// Draws the menus.
		/// </summary>
		public void ShowGUI()
		{
			//draw
			if (this.texture != null && this.color.a > 0.0f)
			{
				// A negative depth draws above other IMGUI content.
				GUI.depth = -1000;
				
				var matrix = GUI.matrix;
				GUI.matrix = ORK.Core.FullScreenMatrix;
				
				GUI.DrawTexture(this.bounds, this.texture);
				
				// Restores the matrix so that later GUI drawing is unaffected.
				GUI.matrix = matrix;
			}
		}
		
		
		/// <summary>
		/// Creates the GUI object.
		/// </summary>
		/// <param name="parent">Parent.</param>
		public void CreateObject (GameObject parent)
		{
			this.image = UIHelper.CreateImageForce(null, null, this.bounds, 
			                                       parent);
			this.image.name = "Screen Fader";
			
			//set transparent
			this.image.color = this.color;
			
			//canvas group
			var canvasGroup = this.image.gameObject.AddComponent<CanvasGroup>();
			// The overlay never takes input or blocks clicks on the UI beneath it.
			canvasGroup.interactable = false;
			canvasGroup.blocksRaycasts = false;
		}
	}
}
