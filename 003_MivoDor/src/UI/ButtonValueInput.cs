namespace MivoDor.UI
{
	using UnityEngine;
	
	/// <summary>
	/// A button value input.
	/// </summary>
	/// <seealso cref="MivoDor.UI.BaseValueInput" />
	public class ButtonValueInput : BaseValueInput
	{
		/// <summary>
		/// The button.
		/// </summary>
		private ChoiceContent button;

		/// <summary>
		/// Is active state.
		/// </summary>
		private bool isActive = true;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ButtonValueInput" /> class.
		/// </summary>
		/// <param name="fieldName">Name of the field.</param>
		/// <param name="description">The description.</param>
		public ButtonValueInput(string fieldName, string description)
			: base()
		{
			this.fieldName = fieldName;
			this.description = description;
		}
		
		/// <summary>
		/// Sets the position of this <see cref="BaseInput"/>.
		/// </summary>
		/// <param name="newPos">The new position.</param>
		public override void SetPosition(Vector2 newPos)
		{
			base.SetPosition(newPos);
			
			// Needs CreateField to have run first, since the button is created there.
			this.button.SetPosition(newPos);
		}

		/// <summary>
		/// Sets if the button is interactable.
		/// </summary>
		/// <param name="active">If it should be clickable.</param>
		public void SetActive(bool active)
		{
			// Kept so a button created later starts with this state.
			this.isActive = active;
			
			if (this.button != null)
			{
				this.button.Active = active;
			}
		}

		/// <summary>
		/// Creates the input field.
		/// </summary>
		/// <param name="box">The box.</param>
		/// <param name="textBounds">The text bounds.</param>
		/// <param name="contentHeight">Height of the content.</param>
		/// <param name="maxXPos">The maximum x position.</param>
		/// <param name="maxValueWidth">Maximum width of the value.</param>
		public override void CreateField(GUIBox box, Rect textBounds, float contentHeight, 
			ref float maxXPos, ref float maxValueWidth)
		{
			float textSize = 0.0f;
			if (ORK.GUI.IsNewUI)
			{
				// Measures the field name, or the placeholder "Field" when the name is empty, so
				// an unnamed button still gets one line of height. Button padding is added on top.
				textSize = UIHelper.CalculateTextSize(this.fieldName != "" ? this.fieldName : "Field", box.Settings.textFormat).y;
				textSize += box.Settings.buttonSettings.padding.y + box.Settings.buttonSettings.padding.w;
			}
			else if (box.lastSkin != null)
			{
				// A copy, so turning off word wrap and applying the text format leave the shared
				// skin style unchanged.
				GUIStyle lastStyle = new GUIStyle(box.lastSkin.label);
				lastStyle.wordWrap = false;
				box.Settings.textFormat.SetTextStyle(lastStyle);
				textSize = lastStyle.CalcSize(new GUIContent(this.fieldName != "" ? this.fieldName : "Field")).y;
			}
			
			// Line spacing goes only between fields, not before the first one.
			if (contentHeight > 0)
			{
				contentHeight += box.Settings.lineSpacing;
			}
			// An empty line reserves one text height plus spacing above the button.
			if (this.addEmptyLine)
			{
				contentHeight += textSize + box.Settings.lineSpacing;
			}
			
			textBounds.y = contentHeight;
			
			this.button = new ChoiceContent(new GUIContent(this.fieldName), this.isActive);
			this.button.IconSize = box.IconSize;
			this.button.InitContent(box, textBounds, box.Settings.buttonSettings, true);
			
			// The field takes the button's measured bounds.
			this.fieldRect = this.button.buttonBounds;
			this.bounds = this.button.buttonBounds;

			contentHeight += this.fieldRect.height;
		}

		/// <summary>
		/// Shows the input field.
		/// </summary>
		/// <param name="box">The box.</param>
		/// <param name="index">The index.</param>
		/// <param name="selected">If the field is selected.</param>
		public override bool ShowField(GUIBox box, int index, bool selected)
		{
			bool pressed = false;
			// The GUI skin is restored from this copy before the group ends.
			GUISkin tempSkin = UnityEngine.GUI.skin;
			this.button.SetInactiveAlpha(box, false);
			if (!box.disableChoice && this.button.isButton)
			{
				if (selected)
				{
					this.button.SetSelectedSkin(box, false);
				}
				else
				{
					this.button.SetCustomSkin();
				}
			}
			
			if (this.button.isButton && box.Button(this.button.buttonBounds, box.Settings.buttonSettings.showButton, -1, false))
			{
				// A click counts only outside a pause, or while the box itself runs in pause. The
				// choice must also be enabled and the button active.
				if ((box.inPause || !ORK.Game.Paused))
				{
					if (!box.disableChoice && this.isActive)
					{
						pressed = true;
					}
				}
			}
			
			UnityEngine.GUI.BeginGroup(this.button.buttonBounds);
			this.button.ShowContent(box);
			
			if (selected)
			{
				GUISkin selectedSkin = box.Skins.skin;
				if (selectedSkin != null)
				{
					UnityEngine.GUI.skin = selectedSkin;
				}
			}
			
			UnityEngine.GUI.skin = tempSkin;
			UnityEngine.GUI.color = box.color;
			
			UnityEngine.GUI.EndGroup();
			
			return pressed;
		}

		/// <summary>
		/// Aligns the field.
		/// </summary>
		/// <param name="box">The box.</param>
		/// <param name="newX">The new x position.</param>
		/// <param name="newValueWidth">The new value width.</param>
		public override void AlignField(GUIBox box, float newX, float newValueWidth)
		{
		}

		/// <summary>
		/// Called when the user accepts the input.
		/// </summary>
		public override bool OkPressed()
		{
			// Accepting always succeeds.
			return true;
		}

		/// <summary>
		/// Creates the button.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="box">The box.</param>
		/// <param name="parent">The parent.</param>
		/// <param name="callback">The callback.</param>
		public override void CreateObject(int index, GUIBox box, GameObject parent, ButtonClick callback)
		{
			base.CreateObject(index, box, parent, callback);
			
			this.destroyGameObject = false;
			
			// The callback is passed on with the input's index, so a click reports this input.
			this.gameObject = button.CreateObject("Button", box, index, false, 
				box.Settings.buttonSettings.showButton ? box.Skins.button.prefab : null,
				box.Skins.button,
				null, parent, callback);
		}
	}
}
