using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MivoDor.Behaviours;

namespace MivoDor.Display
{
	/// <summary>
	/// Base label.
	/// </summary>
	public abstract class BaseLabel
	{
		/// <summary>
		/// The labels bounds.
		/// </summary>
		public Rect bounds;
		/// <summary>
		/// The rect transform component, when the UI object is created.
		/// </summary>
		public RectTransform rectTransform;

		/// <summary>
		/// Gets a value indicating the text length of this label, if it is a text label.
		/// </summary>
		/// <value>The length.</value>
		public abstract int Length { get; }

		/// <summary>
		/// Shows this label.
		/// </summary>
		public abstract void Show (GUIStyle guiStyle);

		/// <summary>
		/// Shows this label. with a substring of the text.
		/// </summary>
		/// <param name="length">The length of the text substring.</param>
		public abstract void Show (GUIStyle guiStyle, int length);

		/// <summary>
		/// Adds a position to the label.
		/// </summary>
		/// <param name="position">The position.</param>
		public abstract void ShowAt (Vector2 position, GUIStyle guiStyle);

		/// <summary>
		/// Changes the x bounds.
		/// </summary>
		/// <param name="add">The value added.</param>
		public abstract void ChangeX (float add);

		/// <summary>
		/// Changes the y bounds.
		/// </summary>
		/// <param name="add">The value added.</param>
		public abstract void ChangeY (float add);

		/// <summary>
		/// Creates the UI object under the specified game object parent.
		/// </summary>
		/// <param name="parent">The parent game object.</param>
		public abstract void CreateObject (GUIBox box, GameObject parent, bool addNoFlash, bool poolUnregister);

		/// <summary>
		/// This is called, if the UI is a NewUI and the label gets shown.
		/// </summary>
		/// <param name="length">The current display length.</param>
		/// <param name="show">If set to <c>true</c> the label is shown, otherwise the value is hidden.</param>
		public abstract void NewUITyping (int length, bool show);

		/// <summary>
		/// Sets the position of the label.
		/// </summary>
		/// <param name="position">The new position.</param>
		public virtual void SetPosition (Vector2 position)
		{
			// Position is turned into a delta, so subclasses only need to implement ChangeX and
			// ChangeY.
			this.ChangeX (position.x - bounds.x);
			this.ChangeY (position.y - bounds.y);
		}

		/// <summary>
		/// Gets the drag on position (choice).
		/// </summary>
		/// <returns>The drag on position.</returns>
		/// <param name="position">The target position.</param>
		public virtual ChoiceContent GetDragOnPosition (Vector2 position)
		{
			return null;
		}

		/// <summary>
		/// Gets the tooltip content at the position.
		/// </summary>
		/// <returns>The tooltip content.</returns>
		/// <param name="position">The position.</param>
		public virtual IContent GetTooltip (Vector2 position)
		{
			return null;
		}
	}

	/// <summary>
	/// Image label.
	/// </summary>
	public class ImageLabel : BaseLabel
	{
		/// <summary>
		/// The image.
		/// </summary>
		public Texture image;
		/// <summary>
		/// The material.
		/// </summary>
		public Material material;
		/// <summary>
		/// The texture coordinates.
		/// </summary>
		public Rect texCoords;
		/// <summary>
		/// The scale mode.
		/// </summary>
		public ScaleMode scaleMode = ScaleMode.ScaleToFit;
		/// <summary>
		/// Is alphablend enabled?
		/// </summary>
		public bool alphaBlend = true;
		/// <summary>
		/// The image aspect.
		/// </summary>
		public float imageAspect = 0;
		/// <summary>
		/// Has the label a specific texture coordinate range?
		/// </summary>
		public bool useTexCoords = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Display.ImageLabel"/> class.
		/// </summary>
		/// <param name="image">The image.</param>
		/// <param name="bounds">The bounds.</param>
		public ImageLabel (Texture image, Rect bounds)
		{
			// Uses the defaults: scale to fit, alpha blending, aspect 0 and no texture
			// coordinates.
			this.image = image;
			this.bounds = bounds;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Display.ImageLabel"/> class.
		/// </summary>
		/// <param name="image">The image.</param>
		/// <param name="bounds">The bounds.</param>
		/// <param name="scaleMode">The scale mode.</param>
		/// <param name="alphaBlend">Is alphablend enabled?</param>
		/// <param name="imageAspect">The image aspect.</param>
		public ImageLabel (Texture image, Rect bounds, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			this.image = image;
			this.bounds = bounds;
			this.scaleMode = scaleMode;
			this.alphaBlend = alphaBlend;
			this.imageAspect = imageAspect;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Display.ImageLabel"/> class.
		/// This uses texture coordinates to draw.
		/// </summary>
		/// <param name="image">The image.</param>
		/// <param name="bounds">The bounds.</param>
		/// <param name="texCoords">The texture coordinates.</param>
		/// <param name="alphaBlend">Is alphablend enabled?</param>
		public ImageLabel (Texture image, Rect bounds, Rect texCoords, bool alphaBlend)
		{
			this.image = image;
			this.bounds = bounds;
			this.useTexCoords = true;
			this.texCoords = texCoords;
			this.alphaBlend = alphaBlend;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Display.ImageLabel"/> class.
		/// </summary>
		/// <param name="image">The image.</param>
		/// <param name="bounds">The bounds.</param>
		/// <param name="material">The material.</param>
		public ImageLabel (Texture image, Rect bounds, Material material)
		{
			this.image = image;
			this.bounds = bounds;
			this.material = material;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Display.ImageLabel"/> class.
		/// This uses texture coordinates to draw.
		/// </summary>
		/// <param name="image">The image.</param>
		/// <param name="bounds">The bounds.</param>
		/// <param name="texCoords">The texture coordinates.</param>
		/// <param name="material">The material.</param>
		public ImageLabel (Texture image, Rect bounds, Rect texCoords, Material material)
		{
			this.image = image;
			this.bounds = bounds;
			this.useTexCoords = true;
			this.texCoords = texCoords;
			this.material = material;
		}
		
		/// <summary>
		/// Gets a value indicating the text length of this label, if it is a text label.
		/// </summary>
		/// <value>The length.</value>
		public override int Length { 
			// Counts as one unit in the typewriter reveal, so an image appears as a single step.
			get { return 1; } 
		}
		
		/// <summary>
		/// Show this label.
		/// </summary>
		public override void Show (GUIStyle guiStyle)
		{
			this.Draw ();
		}
		
		/// <summary>
		/// Shows this label.
		/// </summary>
		/// <param name="length">The length of the text substring.</param>
		public override void Show (GUIStyle guiStyle, int length)
		{
			this.Draw ();
		}
		
		/// <summary>
		/// Adds a position to the label.
		/// </summary>
		/// <param name="position">The position.</param>
		public override void ShowAt (Vector2 position, GUIStyle guiStyle)
		{
			// The offset is applied only while drawing and removed afterwards.
			this.bounds.x += position.x;
			this.bounds.y += position.y;
			this.Draw ();
			this.bounds.x -= position.x;
			this.bounds.y -= position.y;
		}

		/// <summary>
		/// Draw this label.
		/// </summary>
		private void Draw ()
		{
			if (this.useTexCoords) {
				if (this.material != null) {
					// Graphics.DrawTexture is only called during repaint, since other GUI events
					// must not draw.
					if (Event.current.type.Equals (EventType.Repaint)) {
						Graphics.DrawTexture (this.bounds, this.image, this.texCoords, 0, 0, 0, 0, this.material);
					}
				} else {
					// Without a material the GUI draw calls are used, which honour GUI.color and
					// alpha blending.
					GUI.DrawTextureWithTexCoords (this.bounds, this.image, this.texCoords, this.alphaBlend);
				}

			} else {
				if (this.material != null) {
					if (Event.current.type.Equals (EventType.Repaint)) {
						Graphics.DrawTexture (this.bounds, this.image, this.material);
					}
				} else {
					GUI.DrawTexture (this.bounds, this.image, this.scaleMode, this.alphaBlend, this.imageAspect);
				}
			}
		}
		
		/// <summary>
		/// Changes the x bounds.
		/// </summary>
		/// <param name="add">The value added.</param>
		public override void ChangeX (float add)
		{
			this.bounds.x += add;
			if (this.rectTransform != null) {
				this.rectTransform.anchoredPosition += new Vector2 (add, 0);
			}
		}
		
		/// <summary>
		/// Changes the y bounds.
		/// </summary>
		/// <param name="add">The value added.</param>
		public override void ChangeY (float add)
		{
			this.bounds.y += add;
			if (this.rectTransform != null) {
				this.rectTransform.anchoredPosition += new Vector2 (0, add);
			}
		}
		
		/// <summary>
		/// Creates the UI object under the specified game object parent.
		/// </summary>
		/// <param name="parent">The parent game object.</param>
		public override void CreateObject (GUIBox box, GameObject parent, bool addNoFlash, bool poolUnregister)
		{
			// The material is given the label's image as main texture before the object is built.
			if (this.material != null) {
				this.material.mainTexture = this.image;
			}
			GameObject imgo = null;
			if (this.useTexCoords) {
				imgo = UIHelper.CreateImage (this.image, this.material, this.texCoords, this.bounds, parent);
			} else {
				imgo = UIHelper.CreateImage (this.image, this.material, this.bounds, parent);
			}
			if (imgo != null) {
				this.rectTransform = imgo.GetComponent<RectTransform> ();
				if (this.rectTransform != null) {
					// NoFlashComponent is added or removed to match addNoFlash, so a reused object
					// ends up in the requested state.
					NoFlashComponent nofl = this.rectTransform.gameObject.GetComponent<NoFlashComponent> ();
					if (addNoFlash) {
						if (nofl == null) {
							this.rectTransform.gameObject.AddComponent<NoFlashComponent> ();
						}
					} else if (nofl != null) {
						UnityEngine.Object.Destroy (nofl);
					}
					if (box != null && box.uiComponent != null) {
						// poolUnregister chooses between the two registration calls of the box UI
						// component; nothing is registered without a box.
						if (poolUnregister) {
							box.uiComponent.AddImageLabelUnregister (this.rectTransform);
						} else {
							box.uiComponent.AddImageLabel (this.rectTransform);
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates the UI object under the specified game object parent.
		/// </summary>
		/// <param name="parent">The parent game object.</param>
		public GameObject CreateObject (GameObject parent)
		{
			GameObject imgo = null;
			if (this.useTexCoords) {
				imgo = UIHelper.CreateImage (this.image, this.material, this.texCoords, this.bounds, parent);
			} else {
				imgo = UIHelper.CreateImage (this.image, this.material, this.bounds, parent);
			}
			return imgo;
		}

		/// <summary>
		/// This is called, if the UI is a NewUI and the label gets shown.
		/// </summary>
		/// <param name="length">The current display length.</param>
		/// <param name="show">If set to <c>true</c> the label is shown.</param>
		public override void NewUITyping (int length, bool show)
		{
			// Hiding clears the texture and sets alpha to zero; showing restores the image at full
			// white.
			if (this.rectTransform != null) {
				RawImage img = this.rectTransform.GetComponent<RawImage> ();
				if (img != null) {
					if (show) {
						img.texture = this.image;
						img.color = new Color (1, 1, 1, 1);
					} else {
						img.texture = null;
						img.color = new Color (1, 1, 1, 0);
					}
				}
			}
		}
	}

	/// <summary>
	/// Shortcut label.
	/// </summary>
	public class ShortcutLabel : BaseLabel
	{
		/// <summary>
		/// The user.
		/// </summary>
		public Combatant user;
		/// <summary>
		/// The shortcut.
		/// </summary>
		public IShortcut shortcut;
		/// <summary>
		/// The color of inactive shortcut labels.
		/// </summary>
		public Color inactiveColor;
		/// <summary>
		/// The label.
		/// </summary>
		public List<BaseLabel> label;

		/// <summary>
		/// The canvas renderers of the created labels.
		/// </summary>
		private List<CanvasRenderer> canvasRenderer;
		/// <summary>
		/// The last color.
		/// </summary>
		private Color lastColor;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Display.ShortcutLabel"/> class.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="shortcut">The shortcut.</param>
		/// <param name="label">The labels.</param>
		/// <param name="inactiveColor">The color of an inactive label.</param>
		/// <param name="bounds">The bounds.</param>
		public ShortcutLabel (Combatant user, IShortcut shortcut, List<BaseLabel> label, Color inactiveColor, Rect bounds)
		{
			this.user = user;
			this.shortcut = shortcut;
			this.label = label;
			this.inactiveColor = inactiveColor;
			this.bounds = bounds;
			// The constructor bounds are widened to enclose all sub labels; position moves left or
			// up to the smallest label x and y.
			if (this.label.Count > 0) {
				for (int i = 0; i < this.label.Count; i++) {
					if (this.bounds.x > this.label [i].bounds.x) {
						this.bounds.x = this.label [i].bounds.x;
					}
					if (this.bounds.y > this.label [i].bounds.y) {
						this.bounds.y = this.label [i].bounds.y;
					}
					// Width is measured from the possibly moved x, e.g. x 10 with a label at 30 of
					// width 50 gives at least 70.
					if (this.bounds.width < this.label [i].bounds.x - this.bounds.x + this.label [i].bounds.width) {
						this.bounds.width = this.label [i].bounds.x - this.bounds.x + this.label [i].bounds.width;
					}
					if (this.bounds.height < this.label [i].bounds.y - this.bounds.y + this.label [i].bounds.height) {
						this.bounds.height = this.label [i].bounds.y - this.bounds.y + this.label [i].bounds.height;
					}
				}
			}
		}
		
		/// <summary>
		/// Gets a value indicating the text length of this label, if it is a text label.
		/// </summary>
		/// <value>The length.</value>
		public override int Length { 
			// Zero keeps the shortcut out of the typewriter length count.
			get { return 0; } 
		}
		
		/// <summary>
		/// Show this label.
		/// </summary>
		public override void Show (GUIStyle guiStyle)
		{
			// An unusable shortcut draws its labels with inactiveColor, and GUI.color is restored
			// after so later drawing is not tinted.
			if (!shortcut.CanUse (this.user, true)) {
				Color c = GUI.color;
				GUI.color = this.inactiveColor;
				for (int i = 0; i < this.label.Count; i++) {
					this.label [i].Show (guiStyle);
				}
				GUI.color = c;
			} else {
				for (int i = 0; i < this.label.Count; i++) {
					this.label [i].Show (guiStyle);
				}
			}
		}
		
		/// <summary>
		/// Shows this label.
		/// </summary>
		/// <param name="length">The length of the text substring.</param>
		public override void Show (GUIStyle guiStyle, int length)
		{
			// The length is ignored; shortcut labels are always shown whole.
			this.Show (guiStyle);
		}
		
		/// <summary>
		/// Adds a position to the label.
		/// </summary>
		/// <param name="position">The position.</param>
		public override void ShowAt (Vector2 position, GUIStyle guiStyle)
		{
			if (!shortcut.CanUse (this.user, true)) {
				Color c = GUI.color;
				GUI.color = this.inactiveColor;
				for (int i = 0; i < this.label.Count; i++) {
					this.label [i].ShowAt (position, guiStyle);
				}
				GUI.color = c;
			} else {
				for (int i = 0; i < this.label.Count; i++) {
					this.label [i].ShowAt (position, guiStyle);
				}
			}
		}
		
		/// <summary>
		/// Changes the x bounds.
		/// </summary>
		/// <param name="add">The value added.</param>
		public override void ChangeX (float add)
		{
			// Moving the shortcut moves every sub label with it.
			this.bounds.x += add;
			for (int i = 0; i < this.label.Count; i++) {
				this.label [i].ChangeX (add);
			}
		}
		
		/// <summary>
		/// Changes the y bounds.
		/// </summary>
		/// <param name="add">The value added.</param>
		public override void ChangeY (float add)
		{
			this.bounds.y += add;
			for (int i = 0; i < this.label.Count; i++) {
				this.label [i].ChangeY (add);
			}
		}

		/// <summary>
		/// Creates the UI object under the specified game object parent.
		/// </summary>
		/// <param name="parent">The parent game object.</param>
		public override void CreateObject (GUIBox box, GameObject parent, bool addNoFlash, bool poolUnregister)
		{
			if (this.label != null) {
				// Renderers accumulate over repeated calls, since the list is created only once.
				if (this.canvasRenderer == null) {
					this.canvasRenderer = new List<CanvasRenderer> ();
				}
				for (int i = 0; i < this.label.Count; i++) {
					this.label [i].CreateObject (box, parent, addNoFlash, poolUnregister);
					if (this.label [i].rectTransform != null) {
						CanvasRenderer rm = this.label [i].rectTransform.GetComponent<CanvasRenderer> ();
						if (rm != null) {
							canvasRenderer.Add (rm);
						}
					}
				}
				if (this.canvasRenderer.Count > 0) {
					// Registers for color updates only when a renderer exists; this assumes box
					// and its UI component are set.
					box.uiComponent.AddShortcutLabel (this);
				}
			}
		}

		/// <summary>
		/// This is called, if the UI is a NewUI and the label gets shown.
		/// </summary>
		/// <param name="length">The current display length.</param>
		/// <param name="show">If set to <c>true</c> the label is shown.</param>
		public override void NewUITyping (int length, bool show)
		{
			
		}

		/// <summary>
		/// Update the color of this label.
		/// </summary>
		/// <param name="color">The new color.</param>
		public void NewUIUpdateColor (Color color)
		{
			// Skipped when the color is unchanged, so CanUse is not checked every frame.
			if (this.canvasRenderer != null && this.lastColor != color) {
				if (!this.shortcut.CanUse (this.user, true)) {
					color = this.inactiveColor;
				}
				for (int i = 0; i < this.canvasRenderer.Count; i++) {
					if (this.canvasRenderer [i] != null) {
						this.canvasRenderer [i].SetColor (color);
					}
				}
				// The stored color is the applied one, so an inactive shortcut keeps comparing
				// against inactiveColor.
				this.lastColor = color;
			}
		}
	}

	/// <summary>
	/// Text label.
	/// </summary>
	public class TextLabel : BaseLabel
	{
		/// <summary>
		/// The text of this button.
		/// </summary>
		public string text;
		/// <summary>
		/// The bounds of the shadow (text outline).
		/// </summary>
		public Rect shadowBounds;
		
		/// <summary>
		/// The text format.
		/// </summary>
		private TextFormat textFormat;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Display.TextLabel"/> class.
		/// </summary>
		/// <param name="t">The text.</param>
		/// <param name="b">The bounds.</param>
		/// <param name="textFormat">The label text settings.</param>
		public TextLabel (string t, Rect b, TextFormat textFormat)
		{
			this.text = t;
			this.bounds = b;
			this.textFormat = textFormat;
			// The shadow rect is the text rect moved by the shadow offset and is moved along with
			// it later.
			this.shadowBounds = new Rect (this.bounds.x + this.textFormat.shadowOffset.x, this.bounds.y + this.textFormat.shadowOffset.y, this.bounds.width, this.bounds.height);
		}
		
		/// <summary>
		/// Gets a value indicating the text length of this label, if it is a text label.
		/// </summary>
		/// <value>The length.</value>
		public override int Length { 
			get { return this.text.Length; } 
		}
		
		/// <summary>
		/// Show this label.
		/// </summary>
		public override void Show (GUIStyle guiStyle)
		{
			// A copy is made so that font, size and colors set here do not change the caller's
			// style.
			guiStyle = new GUIStyle (guiStyle);
			if (this.textFormat.font != null) {
				guiStyle.font = this.textFormat.font;
			}
			guiStyle.fontSize = this.textFormat.fontSize;
			guiStyle.fontStyle = this.textFormat.fontStyle;
			
			// The shadow is drawn first so the text is painted over it.
			if (this.textFormat.showShadow) {
				guiStyle.normal.textColor = this.textFormat.GetShadowColor ();
				GUI.Label (this.shadowBounds, this.text, guiStyle);
			}
			
			guiStyle.normal.textColor = this.textFormat.GetTextColor ();
			GUI.Label (this.bounds, this.text, guiStyle);
		}
		
		/// <summary>
		/// Shows this label.
		/// </summary>
		/// <param name="length">The length of the text substring.</param>
		public override void Show (GUIStyle guiStyle, int length)
		{
			string tstr = this.text;
			// The full text is swapped out only for this draw; length must lie between 0 and the
			// text length, or Substring throws.
			this.text = this.text.Substring (0, length);
			this.Show (guiStyle);
			this.text = tstr;
		}
		
		/// <summary>
		/// Adds a position to the label.
		/// </summary>
		/// <param name="position">The position.</param>
		public override void ShowAt (Vector2 position, GUIStyle guiStyle)
		{
			// Text and shadow rects are both moved, then restored after drawing.
			this.bounds.x += position.x;
			this.bounds.y += position.y;
			this.shadowBounds.x += position.x;
			this.shadowBounds.y += position.y;
			
			this.Show (guiStyle);
			
			this.bounds.x -= position.x;
			this.bounds.y -= position.y;
			this.shadowBounds.x -= position.x;
			this.shadowBounds.y -= position.y;
		}
		
		/// <summary>
		/// Changes the x bounds.
		/// </summary>
		/// <param name="add">The value added.</param>
		public override void ChangeX (float add)
		{
			this.bounds.x += add;
			this.shadowBounds.x += add;
			if (this.rectTransform != null) {
				this.rectTransform.anchoredPosition += new Vector2 (add, 0);
			}
		}
		
		/// <summary>
		/// Changes the y bounds.
		/// </summary>
		/// <param name="add">The value added.</param>
		public override void ChangeY (float add)
		{
			this.bounds.y += add;
			this.shadowBounds.y += add;
			if (this.rectTransform != null) {
				this.rectTransform.anchoredPosition += new Vector2 (0, add);
			}
		}
		
		/// <summary>
		/// Creates the UI object under the specified game object parent.
		/// </summary>
		/// <param name="parent">The parent game object.</param>
		public override void CreateObject (GUIBox box, GameObject parent, bool addNoFlash, bool poolUnregister)
		{
			GameObject txt = UIHelper.CreateText (this.text, this.bounds, this.textFormat, parent); 
			if (txt != null) {
				this.rectTransform = txt.GetComponent<RectTransform> ();
				if (this.rectTransform != null) {
					NoFlashComponent nofl = this.rectTransform.gameObject.GetComponent<NoFlashComponent> ();
					if (addNoFlash) {
						if (nofl == null) {
							this.rectTransform.gameObject.AddComponent<NoFlashComponent> ();
						}
					} else if (nofl != null) {
						UnityEngine.Object.Destroy (nofl);
					}
					if (box != null && box.uiComponent != null) {
						if (poolUnregister) {
							box.uiComponent.AddTextLabelUnregister (this.rectTransform);
						} else {
							box.uiComponent.AddTextLabel (this.rectTransform);
						}
					}
				}
			}
		}

		/// <summary>
		/// This is called, if the UI is a NewUI and the label gets shown.
		/// </summary>
		/// <param name="length">The current display length.</param>
		/// <param name="show">If set to <c>true</c> the label is shown.</param>
		public override void NewUITyping (int length, bool show)
		{
			if (this.rectTransform != null) {
				Text txt = this.rectTransform.GetComponent<Text> ();
				if (txt != null) {
					if (show) {
						// A negative length shows the whole text; otherwise it must not exceed the
						// text length.
						txt.text = length >= 0 ? this.text.Substring (0, length) : this.text;
					} else {
						// Hidden text is emptied rather than disabled, so the object keeps its
						// place.
						txt.text = "";
					}
				}
			}
		}
	}
			
	/// <summary>
	/// Wait label.
	/// </summary>
	public class WaitLabel : BaseLabel
	{
		/// <summary>
		/// The wait time.
		/// </summary>
		public float time;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Display.WaitLabel"/> class.
		/// </summary>
		/// <param name="t">The time.</param>
		public WaitLabel (float t)
		{
			// Only holds a time; it draws nothing and has no bounds or object.
			this.time = t;
		}
		
		/// <summary>
		/// Gets a value indicating the text length of this label, if it is a text label.
		/// </summary>
		/// <value>The length.</value>
		public override int Length { 
			get { return 0; } 
		}

		/// <summary>
		/// Show this label.
		/// </summary>
		public override void Show (GUIStyle guiStyle)
		{
		}
		
		/// <summary>
		/// Shows this label.
		/// </summary>
		/// <param name="length">The length of the text substring.</param>
		public override void Show (GUIStyle guiStyle, int length)
		{
		}
		
		/// <summary>
		/// Adds a position to the label.
		/// </summary>
		/// <param name="position">The position.</param>
		public override void ShowAt (Vector2 position, GUIStyle guiStyle)
		{
		}
		
		/// <summary>
		/// Changes the x bounds.
		/// </summary>
		/// <param name="add">The value added.</param>
		public override void ChangeX (float add)
		{
		}
		
		/// <summary>
		/// Changes the y bounds.
		/// </summary>
		/// <param name="add">The value added.</param>
		public override void ChangeY (float add)
		{
		}

		/// <summary>
		/// Creates the UI object under the specified game object parent.
		/// </summary>
		/// <param name="parent">The parent game object.</param>
		public override void CreateObject (GUIBox box, GameObject parent, bool addNoFlash, bool poolUnregister)
		{
			// just a wait time..
		}

		/// <summary>
		/// This is called, if the UI is a NewUI and the label gets shown.
		/// </summary>
		/// <param name="length">The current display length.</param>
		/// <param name="show">If set to <c>true</c> the label is shown.</param>
		public override void NewUITyping (int length, bool show)
		{
		}
	}
}
