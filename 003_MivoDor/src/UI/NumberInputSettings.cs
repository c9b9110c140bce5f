/*
 * Sets how a numeric value is entered, either with a slider or with two step buttons, and builds
 * and draws those buttons. A caller first uses one of the CreateButtons overloads, which return
 * null unless the type is HorizontalButtons. Each frame it then passes the returned array to
 * ShowButtons, together with a float timeout array of at least the same length that it keeps
 * between frames, and ShowButtons reports which button was clicked.
 */
using System;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Number input settings.
	/// </summary>
	public class NumberInputSettings : BaseData
	{
		/// <summary>
		/// The "%" in this button's text is replaced by the positive step amount when the buttons
		/// are created. The editor groups this button and the decrease button under the
		/// HorizontalButtons type.
		/// </summary>
		[ORKEditorInfo("Increase Button", "The button used to increase the quantity.", "", endFoldout = true, 
			label = new string[] { "% = value change" })]
		[ORKEditorLayout("type", NumberInputType.HorizontalButtons, autoInit = true)]
		public ContentButton increase;
		
		[ORKEditorInfo("Decrease Button", "The button used to decrease the quantity.", "", endFoldout = true, 
			label = new string[] { "% = value change" })]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public ContentButton decrease;
		
		[ORKEditorHelp("Number Input Type", "Select how number values are inputed:\n- Slider: Using a slider.\n- Horizontal Buttons: Using 2 buttons to increase and decrease the value.", "")]
		public NumberInputType type = NumberInputType.Slider;
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NumberInputSettings"/> class.
		/// </summary>
		public NumberInputSettings()
		{
		}
		
		
		/// <returns>Returns <c>true</c> if is displayed as buttons, <c>false</c> otherwise.</returns>
		public bool IsButtons
		{
			get
			{
				// Uses the same test that CreateButtons uses to decide whether to build anything.
				return NumberInputType.HorizontalButtons == this.type;
			}
		}
		
		/// <summary>
		/// Creates the buttons.
		/// </summary>
		/// <returns>The buttons.</returns>
		/// <param name="change">Change.</param>
		/// <param name="box">Box.</param>
		/// <param name="bounds">Bounds.</param>
		/// <param name="horizontalSize">Horizontal size.</param>
		public ChoiceContent[] CreateButtons(
			int change, 
			GUIBox box, 
			Rect bounds,
			out Vector2 horizontalSize)
		{
			// Set before the type check so the out value is zero whenever null is returned.
			horizontalSize = Vector2.zero;
			
			if (NumberInputType.HorizontalButtons == this.type)
			{
				// create contents
				ChoiceContent[] buttons = new ChoiceContent[2];
				// decrease
				buttons[0] = this.decrease.GetChoiceContent();
				// Decrease is index 0 and shows the negated step. For example, change 5 gives "-5"
				// here and "5" on the increase button, both formatted with the game's integer
				// number formatting.
				buttons[0].Content.text = buttons[0].Content.text.Replace("%", ORK.TextDisplaySettings.numberFormatting.FormatInt(-change));
				buttons[1] = this.increase.GetChoiceContent();
				buttons[1].Content.text = buttons[1].Content.text.Replace("%", ORK.TextDisplaySettings.numberFormatting.FormatInt(change));
				
				// init
				for (int n = 0; n < buttons.Length; n++)
				{
					// A button without its own icon size takes the box's icon size before its
					// content is measured.
					if (buttons[n].IconSize == null)
					{
						buttons[n].IconSize = box.IconSize;
					}
					buttons[n].InitContent(box, bounds, box.Settings.buttonSettings, true);
					
					// Each button is shrunk to its content plus padding, and horizontalSize then
					// grows to the largest width and height seen across both buttons.
					buttons[n].SetToContentSize(box.Settings.buttonSettings.padding);
					// get biggest
					buttons[n].CheckBiggestContent(ref horizontalSize);
				}
				// set sizes
				for (int n = 0; n < buttons.Length; n++)
				{
					// Both buttons get the largest size. The decrease button sits at the left edge
					// and the increase button is right-aligned: bounds x 10, width 200 and largest
					// width 40 put it at x 170.
					buttons[n].buttonBounds.width = horizontalSize.x;
					buttons[n].buttonBounds.height = horizontalSize.y;
				}
				
				// set pos
				// slider left
				buttons[0].SetPosition(new Vector2(bounds.x, bounds.y));
				// slider right
				buttons[1].SetPosition(new Vector2(bounds.x + bounds.width - horizontalSize.x, bounds.y));
				
				// return
				return buttons;
			}
			// For the slider type the method builds nothing, returning null with horizontalSize at
			// zero.
			return null;
		}
		
		/// <summary>
		/// Creates the buttons.
		/// </summary>
		/// <returns>The buttons.</returns>
		/// <param name="change">Change.</param>
		/// <param name="box">Box.</param>
		/// <param name="bounds">Bounds.</param>
		/// <param name="horizontalSize">Horizontal size.</param>
		public ChoiceContent[] CreateButtons(
			float change, 
			GUIBox box, 
			Rect bounds,
			out Vector2 horizontalSize)
		{
			horizontalSize = Vector2.zero;
			
			if (NumberInputType.HorizontalButtons == this.type)
			{
				// create contents
				ChoiceContent[] buttons = new ChoiceContent[2];
				// decrease
				buttons[0] = this.decrease.GetChoiceContent();
				// This overload formats with one decimal place, so change 1.5 gives "-1.5" and
				// "1.5"; apart from that formatting it works like the int overload.
				buttons[0].Content.text = buttons[0].Content.text.Replace("%", (-change).ToString("0.0"));
				buttons[1] = this.increase.GetChoiceContent();
				buttons[1].Content.text = buttons[1].Content.text.Replace("%", change.ToString("0.0"));
				
				// init
				for (int n = 0; n < buttons.Length; n++)
				{
					if (buttons[n].IconSize == null)
					{
						buttons[n].IconSize = box.IconSize;
					}
					buttons[n].InitContent(box, bounds, box.Settings.buttonSettings, true);
					
					buttons[n].SetToContentSize(box.Settings.buttonSettings.padding);
					// get biggest
					buttons[n].CheckBiggestContent(ref horizontalSize);
				}
				// set sizes
				for (int n = 0; n < buttons.Length; n++)
				{
					buttons[n].buttonBounds.width = horizontalSize.x;
					buttons[n].buttonBounds.height = horizontalSize.y;
				}
				
				// set pos
				// slider left
				buttons[0].SetPosition(new Vector2(bounds.x, bounds.y));
				// slider right
				buttons[1].SetPosition(new Vector2(bounds.x + bounds.width - horizontalSize.x, bounds.y));
				
				// return
				return buttons;
			}
			return null;
		}
		
		/// <summary>
		/// Shows the buttons.
		/// </summary>
		/// <returns>The button click.</returns>
		/// <param name="box">Box.</param>
		/// <param name="button">Button.</param>
		/// <param name="timeout">Timeout.</param>
		public int ShowButtons(GUIBox box, ChoiceContent[] button, float[] timeout)
		{
			// -1 means no button was clicked during this call. Otherwise the result is the index
			// of the clicked button, and the later button wins if both report a click.
			int returnValue = -1;
			
			for (int n = 0; n < button.Length; n++)
			{
				// save skin
				GUISkin saveSkin = GUI.skin;
				// BUTTON
				button[n].SetInactiveAlpha(box, false);
				if (box.disableChoice == false
					&& button[n].isButton == true)
				{
					// A button clicked within the last cursor timeout keeps its selected skin, so
					// it stays highlighted for a short time after each press.
					if (timeout[n] > Time.realtimeSinceStartup)
					{
						button[n].SetSelectedSkin(box, false);
					}
					else
					{
						// custom skins
						button[n].SetCustomSkin();
					}
				}
				if (button[n].isButton == true)
				{
					// A click counts only when the box is shown during pause or the game is not
					// paused, and nothing is recorded while choices are disabled.
					if (box.Button(button[n].buttonBounds, box.Settings.buttonSettings.showButton, -1, false) == true
						&& (box.inPause == true
						|| ORK.Game.Paused == false))
					{
						// button pressed
						if (box.disableChoice == false)
						{
							// changed
							timeout[n] = Time.realtimeSinceStartup + ORK.GameControls.cursorTimeout;
							// Stamping the timeout here drives the highlight above on the
							// following frames.
							returnValue = n;
						}
					}
				}
				
				// display content
				GUI.BeginGroup(button[n].buttonBounds);
				
				button[n].ShowContent(box);
				
				// reset skin
				if (timeout[n] > Time.realtimeSinceStartup)
				{
					GUISkin item = box.Skins.skin;
					if (item != null)
					{
						GUI.skin = item;
					}
				}
				// Restoring the saved skin and the box color stops the skin changes above from
				// carrying over into the next button or later drawing.
				GUI.skin = saveSkin;
				GUI.color = box.color;
				
				GUI.EndGroup();
			}
			// return
			return returnValue;
		}
	}
}
