using UnityEngine;
using UnityEngine.UI;
using MivoDor.Behaviours;

namespace MivoDor.UI
{
	/// <summary>
	/// A label showing a text with a text format.
	/// </summary>
	public class TextLabel : BaseLabel
	{
		/// <summary>
		/// The text.
		/// </summary>
		public string text;

		/// <summary>
		/// The bounds of the text's shadow.
		/// </summary>
		public Rect shadowBounds;

		private TextFormat textFormat;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.TextLabel"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="bounds">The bounds.</param>
		/// <param name="textFormat">The text format.</param>
		public TextLabel(string text, Rect bounds, TextFormat textFormat)
		{
			this.text = text;
			this.bounds = bounds;
			this.textFormat = textFormat;
			this.shadowBounds = new Rect(this.bounds.x + this.textFormat.shadowOffset.x,
				this.bounds.y + this.textFormat.shadowOffset.y, this.bounds.width, this.bounds.height);
		}

		/// <summary>
		/// Gets the text length.
		/// </summary>
		public override int Length
		{
			get
			{
				return this.text.Length;
			}
		}

		/// <summary>
		/// Shows the text.
		/// </summary>
		public override void Show()
		{
			GUIStyle style = new GUIStyle(GUI.skin.label);
			if(this.textFormat.font != null)
			{
				style.font = this.textFormat.font;
			}
			style.fontSize = this.textFormat.fontSize;
			style.fontStyle = this.textFormat.fontStyle;
			if(this.textFormat.showShadow)
			{
				style.normal.textColor = this.textFormat.GetShadowColor();
				GUI.Label(this.shadowBounds, this.text, style);
			}
			style.normal.textColor = this.textFormat.GetTextColor();
			GUI.Label(this.bounds, this.text, style);
		}

		/// <summary>
		/// Shows the first characters of the text.
		/// </summary>
		/// <param name="length">The number of characters.</param>
		public override void Show(int length)
		{
			string full = this.text;
			this.text = this.text.Substring(0, Mathf.Clamp(length, 0, this.text.Length));
			this.Show();
			this.text = full;
		}

		/// <summary>
		/// Shows the text moved by a position.
		/// </summary>
		/// <param name="position">The position.</param>
		public override void ShowAt(Vector2 position)
		{
			this.ChangeX(position.x);
			this.ChangeY(position.y);
			this.Show();
			this.ChangeX(-position.x);
			this.ChangeY(-position.y);
		}

		/// <summary>
		/// Moves the text horizontally.
		/// </summary>
		/// <param name="add">The value added.</param>
		public override void ChangeX(float add)
		{
			this.bounds.x += add;
			this.shadowBounds.x += add;
			if(this.rectTransform != null)
			{
				this.rectTransform.anchoredPosition += new Vector2(add, 0);
			}
		}

		/// <summary>
		/// Moves the text vertically.
		/// </summary>
		/// <param name="add">The value added.</param>
		public override void ChangeY(float add)
		{
			this.bounds.y += add;
			this.shadowBounds.y += add;
			if(this.rectTransform != null)
			{
				this.rectTransform.anchoredPosition += new Vector2(0, -add);
			}
		}

		/// <summary>
		/// Creates the new UI text object.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="parent">The parent object.</param>
		/// <param name="addNoFlash">The object doesn't flash with the box.</param>
		/// <param name="poolUnregister">The object is removed from the pool.</param>
		public override void CreateObject(GUIBox box, GameObject parent, bool addNoFlash, bool poolUnregister)
		{
			Text obj = UIHelper.CreateText(this.text, this.bounds, this.textFormat, parent);
			if(obj != null)
			{
				this.rectTransform = obj.rectTransform;
				if(addNoFlash && obj.gameObject.GetComponent<NoFlashComponent>() == null)
				{
					obj.gameObject.AddComponent<NoFlashComponent>();
				}
				if(box != null && box.uiComponent != null)
				{
					if(poolUnregister)
					{
						box.uiComponent.AddTextLabelUnregister(obj);
					}
					else
					{
						box.uiComponent.AddTextLabel(obj);
					}
				}
			}
		}

		/// <summary>
		/// Shows the first characters of the new UI object's text.
		/// </summary>
		/// <param name="length">The number of characters, -1 for all.</param>
		/// <param name="show">Show the text, otherwise it's emptied.</param>
		public override void NewUITyping(int length, bool show)
		{
			if(this.rectTransform != null)
			{
				Text obj = this.rectTransform.GetComponent<Text>();
				if(obj != null)
				{
					obj.text = show ? (length >= 0 ? this.text.Substring(0, Mathf.Min(length, this.text.Length)) : this.text) : "";
				}
			}
		}
	}
}
