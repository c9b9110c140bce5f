using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// A value input of a value input content: a field name and the field changing a value.
	/// </summary>
	public abstract class BaseValueInput : BaseData
	{
		/// <summary>
		/// The bounds of the input.
		/// </summary>
		public Rect bounds;

		/// <summary>
		/// The bounds of the field.
		/// </summary>
		public Rect fieldRect;

		/// <summary>
		/// The name of the field.
		/// </summary>
		public string fieldName = "";

		/// <summary>
		/// The description of the input.
		/// </summary>
		public string description = "";

		/// <summary>
		/// The labels of the field name.
		/// </summary>
		public MultiContent fieldNameContent;

		/// <summary>
		/// An empty line is placed before the input.
		/// </summary>
		public bool addEmptyLine = false;

		/// <summary>
		/// The input can be changed.
		/// </summary>
		public bool isActive = true;

		/// <summary>
		/// The content whose tooltip the input shows.
		/// </summary>
		public IContentSimple tooltipContent;

		/// <summary>
		/// The new UI object of the field.
		/// </summary>
		public GameObject gameObject;

		/// <summary>
		/// The new UI object is destroyed when the input is put back.
		/// </summary>
		public bool destroyGameObject = true;

		/// <summary>
		/// Creates the field name and places the field in the content.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="textBounds">The bounds of the content text.</param>
		/// <param name="contentHeight">The height of the content above the input.</param>
		/// <param name="maxXPos">The biggest field x position of all inputs.</param>
		/// <param name="maxValueWidth">The biggest field width of all inputs.</param>
		public virtual void CreateField(GUIBox box, Rect textBounds, float contentHeight, ref float maxXPos, ref float maxValueWidth)
		{
			if(contentHeight > 0)
			{
				contentHeight += box.Settings.lineSpacing;
			}
			textBounds.y = contentHeight;
			float nameWidth = 0;
			float height = new GUIStyle().lineHeight;
			if(this.fieldName != "")
			{
				this.fieldNameContent = new MultiContent(TextHelper.ReplaceSpecials(this.fieldName), null, null,
					textBounds, box.Settings.lineSpacing, box.Settings.alignment, box.Settings.vAlignment,
					BoxHeightAdjustment.Auto, true, box.Settings.textFormat, box.IconSize);
				for(int i = 0; i < this.fieldNameContent.label.Count; i++)
				{
					nameWidth = Mathf.Max(nameWidth, this.fieldNameContent.label[i].bounds.x +
						this.fieldNameContent.label[i].bounds.width - textBounds.x);
				}
				height = this.fieldNameContent.bounds.height;
				nameWidth += box.Settings.inputFieldSpacing;
			}
			else
			{
				this.fieldNameContent = null;
			}
			this.fieldRect = new Rect(textBounds.x + nameWidth, contentHeight, textBounds.width - nameWidth, height);
			this.bounds = new Rect(textBounds.x, contentHeight, textBounds.width, height);
			maxXPos = Mathf.Max(maxXPos, this.fieldRect.x);
			maxValueWidth = Mathf.Max(maxValueWidth, this.fieldRect.width);
		}

		/// <summary>
		/// Aligns the field with the fields of the other inputs.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="newX">The x position of the fields.</param>
		/// <param name="newValueWidth">The width of the fields.</param>
		public virtual void AlignField(GUIBox box, float newX, float newValueWidth)
		{
			this.fieldRect.x = newX;
			this.fieldRect.width = newValueWidth;
		}

		/// <summary>
		/// Draws the field name; the field is drawn by the input types.
		/// </summary>
		/// <returns><c>true</c> if the value changed.</returns>
		/// <param name="box">The GUI box.</param>
		/// <param name="index">The input index.</param>
		/// <param name="selected">The input is selected.</param>
		public virtual bool ShowField(GUIBox box, int index, bool selected)
		{
			if(this.fieldNameContent != null)
			{
				for(int i = 0; i < this.fieldNameContent.label.Count; i++)
				{
					this.fieldNameContent.label[i].Show();
				}
			}
			return false;
		}

		/// <summary>
		/// Changes the value by horizontal input.
		/// </summary>
		/// <returns><c>true</c> if the value changed.</returns>
		/// <param name="add">The change, e.g. -1 for left.</param>
		public virtual bool HorizontalChange(int add)
		{
			return false;
		}

		/// <summary>
		/// Uses an accept on the input.
		/// </summary>
		/// <returns><c>true</c> if the input used the accept.</returns>
		public virtual bool OkPressed()
		{
			return false;
		}

		/// <summary>
		/// Moves the input to a position.
		/// </summary>
		/// <param name="newPos">The position.</param>
		public virtual void SetPosition(Vector2 newPos)
		{
			Vector2 difference = newPos - this.bounds.position;
			this.bounds.position = newPos;
			this.fieldRect.position += difference;
			if(this.fieldNameContent != null)
			{
				this.fieldNameContent.ChangePosition(difference.x, difference.y);
			}
		}

		/// <summary>
		/// Creates the new UI objects of the field name.
		/// </summary>
		/// <param name="index">The input index.</param>
		/// <param name="box">The GUI box.</param>
		/// <param name="parent">The parent object.</param>
		/// <param name="callback">Called with the change when a button of the input is clicked.</param>
		public virtual void CreateObject(int index, GUIBox box, GameObject parent, ButtonClick callback)
		{
			if(this.fieldNameContent != null)
			{
				for(int i = 0; i < this.fieldNameContent.label.Count; i++)
				{
					this.fieldNameContent.label[i].CreateObject(box, parent, false, false);
				}
			}
		}

		/// <summary>
		/// Places the new UI object of the field at the field bounds.
		/// </summary>
		public virtual void UpdateObjectBounds()
		{
			if(this.gameObject != null)
			{
				RectTransform rect = this.gameObject.GetComponent<RectTransform>();
				if(rect != null)
				{
					UIHelper.UpdateBounds(rect, this.fieldRect);
				}
			}
		}

		/// <summary>
		/// Updates the new UI object to the value.
		/// </summary>
		public virtual void UpdateObjectInput()
		{
		}

		/// <summary>
		/// Removes the new UI object of the field.
		/// </summary>
		public virtual void ToPool()
		{
			if(this.gameObject != null && this.destroyGameObject)
			{
				UnityWrapper.Destroy(this.gameObject);
			}
			this.gameObject = null;
		}
	}
}
