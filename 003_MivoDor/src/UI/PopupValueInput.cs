namespace MivoDor.UI
{
	using UnityEngine;
	using UnityEngine.UI;
	
	/// <summary>
	/// A popup value input for an integer value.
	/// </summary>
	/// <seealso cref="MivoDor.UI.BaseValueInput" />
	public class PopupValueInput : BaseValueInput
	{
		/// <summary>
		/// The popup list.
		/// </summary>
		public string[] list;
		/// <summary>
		/// The list rectangle.
		/// </summary>
		private Rect listRect;
		/// <summary>
		/// The view rectangle.
		/// </summary>
		private Rect viewRect;
		/// <summary>
		/// The list object.
		/// </summary>
		private GameObject listObject;
		/// <summary>
		/// The button callback.
		/// </summary>
		private ButtonClick buttonCallback;
		/// <summary>
		/// The input index.
		/// </summary>
		private int inputIndex = 0;

		/// <summary>
		/// The value.
		/// </summary>
		public int value;
		/// <summary>
		/// if the list should be displayed.
		/// </summary>
		private bool displayList = false;
		/// <summary>
		/// The value has changed.
		/// </summary>
		private bool changed = false;
		/// <summary>
		/// The scroll position.
		/// </summary>
		private Vector2 scroll = Vector2.zero;

		/// <summary>
		/// Initializes a new instance of the <see cref="PopupValueInput"/> class.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="list">The list.</param>
		/// <param name="fieldName">Name of the field.</param>
		/// <param name="description">The description.</param>
		public PopupValueInput(int value, string[] list, string fieldName, string description)
			: base()
		{
			this.value = value;
			this.list = list;
			this.fieldName = fieldName;
			this.description = description;
			
			// Clamps into the list's index range, e.g. 5 with 3 entries becomes 2. With an empty
			// list a non-negative value becomes -1, which the display code shows as empty text.
			if (this.value < 0)
			{
				this.value = 0;
			}
			else if (this.value >= this.list.Length)
			{
				this.value = this.list.Length - 1;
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
		public override void CreateField(GUIBox box, Rect textBounds, float contentHeight, ref float maxXPos, ref float maxValueWidth)
		{
			base.CreateField(box, textBounds, contentHeight, ref maxXPos, ref maxValueWidth);
			
			if (ORK.GUI.IsNewUI)
			{
				// max height
				contentHeight += box.Settings.buttonSettings.padding.y + box.Settings.buttonSettings.padding.w;
				// The new UI field grows by the button's top and bottom padding (padding.y and
				// padding.w).
				this.fieldRect.height += box.Settings.buttonSettings.padding.y + box.Settings.buttonSettings.padding.w;
				
				// The list spans one field height per entry, e.g. a field 30 high with 4 entries
				// gives 120.
				this.listRect = new Rect(this.fieldRect.x, this.fieldRect.y,
					this.fieldRect.width, this.fieldRect.height * this.list.Length);
			}
			else
			{
				// IMGUI places the list inside the box padding.
				this.listRect = new Rect(this.fieldRect.x + box.Settings.boxPadding.x, 
					this.fieldRect.y + box.Settings.boxPadding.y,
					this.fieldRect.width, this.fieldRect.height * this.list.Length);
			}
		}

		/// <summary>
		/// Aligns the field.
		/// </summary>
		/// <param name="box">The box.</param>
		/// <param name="newX">The new x position.</param>
		/// <param name="newValueWidth">The new value width.</param>
		public override void AlignField(GUIBox box, float newX, float newValueWidth)
		{
			// The list rectangle is derived from the field rectangle, so it is rebuilt after every
			// realignment.
			base.AlignField(box, newX, newValueWidth);
			
			if (ORK.GUI.IsNewUI)
			{
				this.listRect = new Rect(this.fieldRect.x, this.fieldRect.y,
					this.fieldRect.width, this.fieldRect.height * this.list.Length);
			}
			else
			{
				this.listRect = new Rect(this.fieldRect.x + box.Settings.boxPadding.x, 
					this.fieldRect.y + box.Settings.boxPadding.y,
					this.fieldRect.width, this.fieldRect.height * this.list.Length);
			}
		}

		/// <summary>
		/// Shows the input field.
		/// </summary>
		/// <param name="box">The box.</param>
		/// <param name="index">The index.</param>
		/// <param name="selected">If the field is selected.</param>
		public override bool ShowField(GUIBox box, int index, bool selected)
		{
			base.ShowField(box, index, selected);
			
			// Leaving the field closes the list.
			if (!selected)
			{
				this.displayList = false;
			}
			
			if (this.displayList)
			{
				// The height is recomputed every frame from the current field height.
				this.listRect.height = this.fieldRect.height * this.list.Length;
				
				// Converts to screen space by adding the window position and subtracting the
				// content scroll.
				this.viewRect = new Rect(this.listRect.x + box.windowRect.x,
					this.listRect.y + box.windowRect.y - box.Content.Scroll.y, this.listRect.width, this.listRect.height);
				
				// Clips the bottom to the default screen height, e.g. y 500 and height 200 on a
				// 600 screen leave height 100.
				if (this.viewRect.y + this.viewRect.height > ORK.GameSettings.defaultScreen.y)
				{
					this.viewRect.height -= (this.viewRect.y + this.viewRect.height) - ORK.GameSettings.defaultScreen.y;
				}
				
				// The entries are drawn by PopupWindow inside this window.
				UnityEngine.GUI.Window(0, this.viewRect, this.PopupWindow, "", "box");
			}
			else if (UnityEngine.GUI.Button(fieldRect, this.value >= 0 && this.value < this.list.Length ? this.list[this.value] : "") 
				&& this.list.Length > 1)
			{
				// The button is drawn every frame, but the list only opens when there is more than
				// one entry.
				this.displayList = true;
				return true;
			}
			
			// A pick made in PopupWindow is reported once, then cleared.
			if (this.changed)
			{
				this.changed = false;
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Popup window function.
		/// </summary>
		/// <param name="windowID">The window identifier.</param>
		private void PopupWindow(int windowID)
		{
			// The visible area is the clipped view, and the content is the full list, so a clipped
			// list scrolls.
			this.scroll = UnityEngine.GUI.BeginScrollView(new Rect(0, 0, this.viewRect.width, this.viewRect.height), 
				this.scroll, new Rect(0, 0, this.listRect.width, this.listRect.height));
			
			// Starting from -1, the grid returns -1 until an entry is clicked.
			int selected = UnityEngine.GUI.SelectionGrid(new Rect(0, 0, this.listRect.width, this.listRect.height), -1, this.list, 1);
			
			UnityEngine.GUI.EndScrollView();
			
			if (selected != -1)
			{
				this.value = selected;
				this.displayList = false;
				this.changed = true;
			}
		}

		/// <summary>
		/// Called when the horizontal axis changed.
		/// </summary>
		/// <param name="add">The change value.</param>
		public override bool HorizontalChange(int add)
		{
			// Stays within the list, e.g. +1 on the last entry keeps the last entry.
			this.value += add;
			if (this.value < 0)
			{
				this.value = 0;
			}
			else if (this.value >= this.list.Length)
			{
				this.value = this.list.Length - 1;
			}
			return true;
		}

		/// <summary>
		/// Called when the user accepts the input.
		/// </summary>
		public override bool OkPressed()
		{
			// Accepting toggles the list open or closed.
			this.displayList = !this.displayList;
			return true;
		}

		/// <summary>
		/// Creates the button.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="box">The box.</param>
		/// <param name="parent">The parent.</param>
		/// <param name="callback">The callback.</param>
		public override void CreateObject(int index, GUIBox box, UnityEngine.GameObject parent, ButtonClick callback)
		{
			base.CreateObject(index, box, parent, callback);
			
			this.buttonCallback = callback;
			// Kept so PopupClick can report which input changed.
			this.inputIndex = index;
			
			// The main button is only clickable with more than one entry.
			ChoiceContent content = new ChoiceContent(new GUIContent((this.value >= 0 && this.value < this.list.Length ? this.list[this.value] : "")),
				this.list.Length > 1);

			content.IconSize = box.IconSize;
			content.InitContent(box, this.fieldRect, box.Settings.buttonSettings, true);
			
			// Index -1 marks the main button in PopupClick.
			this.gameObject = content.CreateObject("Popup Button", box, -1, false, 
				box.Settings.buttonSettings.showButton ? box.Skins.button.prefab : null, 
				box.Skins.button,
				null, parent, this.PopupClick);
			
			this.listObject = UIHelper.CreateBaseObject("Popup Scroll " + index, this.listRect, parent);

			Rect viewRect = new Rect(0f, 0f, this.listRect.width, this.listRect.height);
			GameObject viewportOBJ = UIHelper.CreateContentPanel("Content Scroll", box.Skins.contentMask, viewRect, this.listObject);
			ScrollRect scroll = UIHelper.AddScrollRect(viewportOBJ, box.ScrollSpeed, !box.Skins.limitToScrollbar);
			UIHelper.AddScrollBar(scroll, box.Settings.scrollPadding, box.Skins.scrollbarPrefab, this.listObject);

			GameObject contentOBJ = UIHelper.CreateBaseObject("Content", viewRect, viewportOBJ);
			UIHelper.SetScrollContent(scroll, contentOBJ.GetComponent<RectTransform>());
			// add list options
			this.listObject.SetActive(false);
			// Entry i sits at i times the field height, e.g. entry 2 with fields 30 high at y 60,
			// and passes i to PopupClick.
			for (int i = 0; i < this.list.Length; i++)
			{
				content = new ChoiceContent(new GUIContent(this.list[i]));
				content.IconSize = box.IconSize;
				content.InitContent(box, new Rect(0f, this.fieldRect.height * i, this.listRect.width, this.fieldRect.height), 
					box.Settings.buttonSettings, true);
				
				content.CreateObject("Button", box, i, false, 
					box.Settings.buttonSettings.showButton ? box.Skins.button.prefab : null, 
					box.Skins.button,
					null, contentOBJ, this.PopupClick);
			}
		}
		
		/// <summary>
		/// The popup button click.
		/// </summary>
		/// <param name="index">The index.</param>
		public void PopupClick(int index)
		{
			// The main button only opens the list.
			if (index == -1)
			{
				this.displayList = true;
			}
			else
			{
				// The callback gets the input's index, not the chosen entry's.
				this.value = index;
				this.displayList = false;
				// call
				this.buttonCallback.Invoke(this.inputIndex);
			}
			
			if (this.gameObject != null)
			{
				// The main button is hidden while the list is open, and shown again when it
				// closes.
				this.gameObject.SetActive(!this.displayList);
			
				// update text
				Text text = this.gameObject.GetComponentInChildren<Text>();
				if (text != null)
				{
					text.text = this.list[this.value];
					text.horizontalOverflow = HorizontalWrapMode.Overflow;
					text.verticalOverflow = VerticalWrapMode.Overflow;
				}
			}
			
			// show
			if (this.listObject != null)
			{
				this.listObject.SetActive(this.displayList);
				// Moved to the last sibling so the list draws above the other fields.
				this.listObject.transform.SetAsLastSibling();
			}
		}
	}
}
