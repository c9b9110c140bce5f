/*
 * A drop-down choice input that keeps an index into a string list and lets the player change it by
 * clicking, by left/right steps, or by Ok toggling the list. CreateField and SetFieldX place
 * listRect from fieldRect, one field height per entry. ShowField draws the immediate-mode version
 * and opens a GUI window with a selection grid (PopupWindow) while displayList is set.
 * CreateObject builds the new-UI version, a header button plus a hidden scroll list, and every one
 * of these buttons routes to PopupClick.
 */
using UnityEngine;
using UnityEngine.UI;
using MivoDor;

namespace MivoDor.Display {
		/// <summary>
		/// A PopupValueInput class, handls a popup choice for input.
		/// </summary>
	public class PopupValueInput : BaseValueInput {
		/// <summary>
		/// The options shown in the popup; value indexes into this array.
		/// </summary>
		public string[] list;

		/// <summary>
		/// Area of the whole open list, one fieldRect height per entry.
		/// </summary>
		private Rect listRect;
		/// <summary>
		/// listRect moved into screen coordinates and clipped to the screen height, recomputed each
		/// frame the list is open.
		/// </summary>
		private Rect viewRect;
		/// <summary>
		/// Root of the new-UI scroll list, inactive until the header button is clicked.
		/// </summary>
		private GameObject listObject;

		/// <summary>
		/// Callback from CreateObject, invoked with inputIndex when a new-UI entry is picked.
		/// </summary>
		private ButtonClick buttonCallback;
		
		/// <summary>
		/// The current value.
		/// </summary>
		public int value = 0;
		
		/// <summary>
		/// Whether the list is open; both GUI modes read and toggle it.
		/// </summary>
		private bool displayList = false;
		
		/// <summary>
		/// Set by PopupWindow when an entry is picked, then reported and cleared by the next
		/// ShowField.
		/// </summary>
		private bool changed = false;
		
		/// <summary>
		/// Scroll position of the popup window, kept between frames.
		/// </summary>
		private Vector2 scroll = Vector2.zero;
		
		private int inputIndex = 0;
		
		/// <summary>
		/// PopupValueInput
		/// </summary>
		/// <param name="value">ValueInput value</param>
		/// <param name="list">List of strings</param>
		/// <param name="fieldName">Name of the field</param>
		public PopupValueInput(int value, string[] list, string fieldName) {
			this.value = value;
			this.list = list;
			this.fieldName = fieldName;
			// Clamps the start index into range, e.g. 5 with three entries becomes 2; an empty
			// list gives -1, which the label code shows as an empty string.
			if(this.value < 0) {
				this.value = 0;
			}
			else if(this.value >= this.list.Length) {
				this.value = list.Length - 1;
			}
		}

		/// <summary>
		/// Creates the input field.
		/// </summary>
		/// <param name="box">GUI Box.</param>
		/// <param name="textBounds">Text bounds.</param>
		/// <param name="contentHeight">Content height.</param>
		/// <param name="maxXPos">Max X position.</param>
		public override void CreateField(GUIBox box, ref Rect textBounds, ref float contentHeight, ref float maxXPos) {
			// In the new UI the field grows by the button's vertical padding, and contentHeight
			// grows by the same amount so later fields move down.
			base.CreateField(box, ref textBounds, ref contentHeight, ref maxXPos);
			if(ORK.GUI.IsNewUI) {
				contentHeight += box.Settings.buttonSettings.padding.y + box.Settings.buttonSettings.padding.w;
				this.fieldRect.height += box.Settings.buttonSettings.padding.y + box.Settings.buttonSettings.padding.w;
				this.listRect = new Rect(this.fieldRect.x, this.fieldRect.y, this.fieldRect.width,
				                         this.fieldRect.height * this.list.Length);
			}
			else {
				this.listRect = new Rect(this.fieldRect.x + box.Settings.boxPadding.x,
				                         this.fieldRect.y + box.Settings.boxPadding.y,
				                         this.fieldRect.width,
				                         this.fieldRect.height * this.list.Length);
			}
		}
		
		/// <summary>
		/// Sets the x position.
		/// </summary>
		/// <param name="box">GUI Box.</param>
		/// <param name="newX"> New X Position.</param>
		public override void SetFieldX(GUIBox box, float newX) {
			// After the base moves fieldRect, listRect is rebuilt the same way as in CreateField
			// so the list follows the field.
			base.SetFieldX(box, newX);
			if(ORK.GUI.IsNewUI) {
				this.listRect = new Rect(this.fieldRect.x, this.fieldRect.y, this.fieldRect.width,
				                         this.fieldRect.height * this.list.Length);
			}
			else {
				this.listRect = new Rect(this.fieldRect.x + box.Settings.boxPadding.x,
				                         this.fieldRect.y + box.Settings.boxPadding.y,
				                         this.fieldRect.width,
				                         this.fieldRect.height * this.list.Length);
			}
		}
		
		/// <summary>
		/// Shows the input field.
		/// <para>Returns if something has changed.</para>
		/// </summary>
		/// <returns>The changed.</returns>
		/// <param name="box">GUI Box</param>
		/// <param name="index">ValueInput Index</param>
		/// <param name="selected">If really selected</param>
		/// <param name="textStyle">Text style</param>
		public override bool ShowField(GUIBox box, int index, bool selected, GUIStyle textStyle) {
			base.ShowField(box, index, selected, textStyle);
			// Losing selection closes an open list.
			if(!selected) {
				this.displayList = false;
			}
			
			GUIStyle popupStyle = new GUIStyle(textStyle);
			popupStyle.alignment = TextAnchor.UpperRight;
			
			if(this.displayList) {
				//window
				this.listRect.height = this.fieldRect.height * this.list.Length;
				//move it to always be on screen
				this.viewRect = new Rect(this.listRect.x + box.windowRect.x, this.listRect.y + box.windowRect.y - box.Content.scroll.y,
				                         this.listRect.width, this.listRect.height);
				// Shortens the window if it runs past the screen, e.g. y 500, height 200 and
				// screen height 600 give height 100; the scroll view lets the rest be reached.
				if(this.viewRect.y + this.viewRect.height > ORK.GameSettings.defaultScreen.y) {
					this.viewRect.height -= this.viewRect.y + this.viewRect.height - ORK.GameSettings.defaultScreen.y;
				}
				// PopupWindow draws the window's contents.
				GUI.Window(0, this.viewRect, this.PopupWindow, "", "box");
			}
			else {
				// The button shows the current entry and opens the list only when there is more
				// than one entry to choose from.
				if(GUI.Button(this.fieldRect, (this.value >= 0 && this.value < this.list.Length) ? this.list[this.value] : "")
				   && this.list.Length > 1) {
					this.displayList = true;
					return true;
				}
			}
			// A pick made inside the window is reported as a change exactly once.
			if(this.changed) {
				this.changed = false;
				return true;
			}

			return false;
		}
		
		private void PopupWindow(int windowID) {
			// The visible area is the clipped viewRect, and the content is the full list, so
			// clipped entries stay reachable by scrolling.
			this.scroll = GUI.BeginScrollView(new Rect(0, 0, this.viewRect.width, this.viewRect.height),
			                                  this.scroll, new Rect(0, 0, this.listRect.width, listRect.height));
			// Passing -1 as the selected index means a click on any entry returns that entry's
			// index.
			int newValue = GUI.SelectionGrid(new Rect(0, 0, this.listRect.width, this.listRect.height),
			                                 -1, this.list, 1);
			GUI.EndScrollView();
			if(newValue != -1) {
				this.value = newValue;
				this.displayList = false;
				this.changed = true;
			}
		}
		
		/// <summary>
		/// Changes the value on left/right
		/// <para>Returns if something has changed.</para>
		/// </summary>
		/// <returns>The change.</returns>
		/// <param name="add">Added value to the input.</param>
		public override bool HorizontalChange(int add) {
			// Steps and clamps, e.g. value 0 with add -1 stays 0; it reports a change even when
			// the value is already at an end.
			this.value += add;
			if(this.value < 0) {
				this.value = 0;
			}
			else if(this.value >= this.list.Length) {
				this.value = this.list.Length - 1;
			}
			return true;
		}
		
		/// <summary>
		/// Changes when Ok is pressed.
		/// <para>Returns if something has changed.</para>
		/// </summary>
		/// <returns>The pressed.</returns>
		public override bool OkPressed() {
			this.displayList = !this.displayList;
			return true;
		}
		
		/// <summary>
		/// Creates the object.
		/// </summary>
		/// <param name="index">ValueInput Index</param>
		/// <param name="box">GUI Box</param>
		/// <param name="parent">Parent object</param>
		/// <param name="callback">Button Callback</param>
		public override void CreateObject(int index, GUIBox box, GameObject parent, ButtonClick callback) {
			base.CreateObject(index, box, parent, callback);

			this.buttonCallback = callback;
			this.inputIndex = index;

			ChoiceContent choiceContent = new ChoiceContent(new GUIContent((this.value >= 0 && this.value < this.list.Length)
			                                                               ? this.list[this.value] : ""), this.list.Length > 1);
			choiceContent.InitContent(this.fieldRect, box.Settings.buttonSettings, true);
			// The header uses index -1 so PopupClick can tell it apart from the list entries,
			// which use their own indices.
			this.gameObject = choiceContent.CreateObject("Popup Button", box,
			                                             -1, box.Skins.buttonPrefab, box.Skins.buttonFadeMode, parent,
			                                             new ButtonClick(this.PopupClick));

			//scroll
			this.listObject = UIHelper.CreateBaseObject("Popup Scroll " + index, this.listRect, parent);
			Rect rect = new Rect(0, 0, this.listRect.width, this.listRect.height);
			GameObject scrollPanel = UIHelper.CreateContentPanel("Content Scroll", box.Skins.contentMask, rect, this.listObject);
			ScrollRect scrollRect = UIHelper.AddScrollRect(scrollPanel);
			UIHelper.AddScrollBar(scrollRect, box.Settings.scrollPadding, box.Skins.scrollbarPrefab, this.listObject);
			GameObject scrollContent = UIHelper.CreateBaseObject("Content", rect, scrollPanel);
			UIHelper.SetScrollContent(scrollRect, scrollContent.GetComponent<RectTransform>());
			// The list starts hidden; PopupClick shows it.
			this.listObject.SetActive(false);
			for(int i = 0; i < this.list.Length; i++) {
				choiceContent = new ChoiceContent(new GUIContent(this.list[i]));
				// Entry i sits at fieldRect.height times i, e.g. height 30 puts entry 2 at y 60.
				choiceContent.InitContent(new Rect(0, this.fieldRect.height * i, this.listRect.width, this.fieldRect.height),
				                          box.Settings.buttonSettings, true);
				choiceContent.CreateObject("Button", box,
				                           i, box.Skins.buttonPrefab, box.Skins.buttonFadeMode, scrollContent,
				                           new ButtonClick(this.PopupClick));
			}
		}
		
		public void PopupClick(int index) {
			// -1 comes from the header button and opens the list.
			if(index == -1) {
				this.displayList = true;
			}
			else {
				this.value = index;
				this.displayList = false;
				// Reports the pick to the box with this input's own index, not the entry index.
				this.buttonCallback(this.inputIndex);
			}
			if(this.gameObject != null) {
				// The header is hidden while the list is open.
				this.gameObject.SetActive(!this.displayList);
				Text text = this.gameObject.GetComponentInChildren<Text>();
				if(text != null) {
					// The header label is refreshed to the chosen entry, with overflow allowed so
					// the text is not wrapped or cut.
					text.text = this.list[this.value];
					text.horizontalOverflow = HorizontalWrapMode.Overflow;
					text.verticalOverflow = VerticalWrapMode.Overflow;
				}
			}
			if(this.listObject != null) {
				this.listObject.SetActive(this.displayList);
				// Moves the list to the end of its parent's children so it is drawn above the
				// other fields.
				this.listObject.transform.SetAsLastSibling();
			}
		}
	}
}
