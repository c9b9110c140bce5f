// Stand-in for the engine: immediate GUI (draws nothing and hands the values back), styles and events.
using System;

namespace UnityEngine
{
	/// <summary>Where text sits in its rectangle.</summary>
	public enum TextAnchor
	{
		UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5,
		LowerLeft = 6, LowerCenter = 7, LowerRight = 8
	}

	/// <summary>Horizontal text alignment.</summary>
	public enum TextAlignment
	{
		Left = 0, Center = 1, Right = 2
	}

	/// <summary>The style of a font.</summary>
	public enum FontStyle
	{
		Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3
	}

	/// <summary>How a texture fills its rectangle.</summary>
	public enum ScaleMode
	{
		StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2
	}

	/// <summary>What happens to text beyond its rectangle.</summary>
	public enum TextClipping
	{
		Overflow = 0, Clip = 1
	}

	/// <summary>The kinds of GUI events.</summary>
	public enum EventType
	{
		MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6,
		Repaint = 7, Layout = 8, DragUpdated = 9, DragPerform = 10, Ignore = 11, Used = 12,
		ValidateCommand = 13, ExecuteCommand = 14, DragExited = 15, ContextClick = 16
	}

	/// <summary>The GUI event being handled.</summary>
	public class Event
	{
		/// <summary>Creates an event of a type.</summary>
		public Event(EventType type)
		{
			this.type = type;
		}

		/// <summary>The event being handled (a repaint event unless the host sets another).</summary>
		public static Event current { get; set; } = new Event(EventType.Repaint);

		/// <summary>The kind of event.</summary>
		public EventType type { get; set; }

		/// <summary>The mouse position in GUI space.</summary>
		public Vector2 mousePosition { get; set; }

		/// <summary>The mouse movement.</summary>
		public Vector2 delta { get; set; }

		/// <summary>The mouse button (0 left, 1 right, 2 middle).</summary>
		public int button { get; set; }

		/// <summary>The number of clicks.</summary>
		public int clickCount { get; set; }

		/// <summary>The key of a key event.</summary>
		public KeyCode keyCode { get; set; }

		/// <summary>Shift is held.</summary>
		public bool shift { get; set; }

		/// <summary>Alt is held.</summary>
		public bool alt { get; set; }

		/// <summary>Control is held.</summary>
		public bool control { get; set; }

		/// <summary>Marks the event as used.</summary>
		public void Use()
		{
			this.type = EventType.Used;
		}
	}

	/// <summary>Text, image and tooltip of a control.</summary>
	public class GUIContent
	{
		/// <summary>Empty content.</summary>
		public static GUIContent none { get { return new GUIContent(""); } }

		/// <summary>The text.</summary>
		public string text { get; set; } = "";

		/// <summary>The image.</summary>
		public Texture image { get; set; }

		/// <summary>The tooltip.</summary>
		public string tooltip { get; set; } = "";

		/// <summary>Text content.</summary>
		public GUIContent(string text)
		{
			this.text = text;
		}

		/// <summary>Image content.</summary>
		public GUIContent(Texture image)
		{
			this.image = image;
		}

		/// <summary>Text and image.</summary>
		public GUIContent(string text, Texture image)
		{
			this.text = text;
			this.image = image;
		}

		/// <summary>Text and tooltip.</summary>
		public GUIContent(string text, string tooltip)
		{
			this.text = text;
			this.tooltip = tooltip;
		}
	}

	/// <summary>Colour and background of a style in one state.</summary>
	[Serializable]
	public class GUIStyleState
	{
		/// <summary>The text colour.</summary>
		public Color textColor { get; set; } = Color.black;

		/// <summary>The background.</summary>
		public Texture2D background { get; set; }
	}

	/// <summary>How a control looks; sizes of text are measured roughly by character count.</summary>
	[Serializable]
	public class GUIStyle
	{
		/// <summary>An empty style.</summary>
		public GUIStyle()
		{
		}

		/// <summary>Copies a style.</summary>
		public GUIStyle(GUIStyle other)
		{
			if(other != null)
			{
				this.name = other.name;
				this.font = other.font;
				this.fontSize = other.fontSize;
				this.fontStyle = other.fontStyle;
				this.alignment = other.alignment;
				this.wordWrap = other.wordWrap;
				this.richText = other.richText;
				this.clipping = other.clipping;
				this.fixedWidth = other.fixedWidth;
				this.stretchWidth = other.stretchWidth;
				this.padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
				this.border = new RectOffset(other.border.left, other.border.right, other.border.top, other.border.bottom);
				this.overflow = new RectOffset(other.overflow.left, other.overflow.right, other.overflow.top, other.overflow.bottom);
				this.normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
				this.hover = new GUIStyleState { textColor = other.hover.textColor, background = other.hover.background };
				this.active = new GUIStyleState { textColor = other.active.textColor, background = other.active.background };
				this.focused = new GUIStyleState { textColor = other.focused.textColor, background = other.focused.background };
				this.onNormal = new GUIStyleState { textColor = other.onNormal.textColor, background = other.onNormal.background };
				this.onHover = new GUIStyleState { textColor = other.onHover.textColor, background = other.onHover.background };
				this.onActive = new GUIStyleState { textColor = other.onActive.textColor, background = other.onActive.background };
				this.onFocused = new GUIStyleState { textColor = other.onFocused.textColor, background = other.onFocused.background };
			}
		}

		/// <summary>Makes a style from its name (a new empty style of that name).</summary>
		public static implicit operator GUIStyle(string str)
		{
			return new GUIStyle { name = str };
		}

		/// <summary>The name.</summary>
		public string name { get; set; } = "";

		/// <summary>The font (null = default).</summary>
		public Font font { get; set; }

		/// <summary>The font size (0 = default).</summary>
		public int fontSize { get; set; }

		/// <summary>The font style.</summary>
		public FontStyle fontStyle { get; set; }

		/// <summary>Where the text sits.</summary>
		public TextAnchor alignment { get; set; }

		/// <summary>Wraps long text.</summary>
		public bool wordWrap { get; set; }

		/// <summary>Reads rich text tags.</summary>
		public bool richText { get; set; }

		/// <summary>Clips or overflows.</summary>
		public TextClipping clipping { get; set; }

		/// <summary>A fixed width (0 = none).</summary>
		public float fixedWidth { get; set; }

		/// <summary>Stretches horizontally in layouts.</summary>
		public bool stretchWidth { get; set; } = true;

		/// <summary>Space inside.</summary>
		public RectOffset padding { get; set; } = new RectOffset();

		/// <summary>The unscaled border of the background.</summary>
		public RectOffset border { get; set; } = new RectOffset();

		/// <summary>The background beyond the rectangle.</summary>
		public RectOffset overflow { get; set; } = new RectOffset();

		/// <summary>The normal state.</summary>
		public GUIStyleState normal { get; set; } = new GUIStyleState();

		/// <summary>The state under the mouse.</summary>
		public GUIStyleState hover { get; set; } = new GUIStyleState();

		/// <summary>The pressed state.</summary>
		public GUIStyleState active { get; set; } = new GUIStyleState();

		/// <summary>The focused state.</summary>
		public GUIStyleState focused { get; set; } = new GUIStyleState();

		/// <summary>The normal state when on.</summary>
		public GUIStyleState onNormal { get; set; } = new GUIStyleState();

		/// <summary>The state under the mouse when on.</summary>
		public GUIStyleState onHover { get; set; } = new GUIStyleState();

		/// <summary>The pressed state when on.</summary>
		public GUIStyleState onActive { get; set; } = new GUIStyleState();

		/// <summary>The focused state when on.</summary>
		public GUIStyleState onFocused { get; set; } = new GUIStyleState();

		/// <summary>The height of a line.</summary>
		public float lineHeight { get { return Mathf.Round((this.fontSize > 0 ? this.fontSize : 13) * 1.2f); } }

		/// <summary>The size of the content on one line (each character half the font size wide).</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			int size = this.fontSize > 0 ? this.fontSize : 13;
			string[] lines = (content != null && content.text != null ? content.text : "").Split('\n');
			float width = 0;
			foreach(string line in lines)
			{
				width = Math.Max(width, line.Length * size * 0.5f);
			}
			Vector2 result = new Vector2(width + this.padding.horizontal, lines.Length * this.lineHeight + this.padding.vertical);
			if(this.fixedWidth > 0) result.x = this.fixedWidth;
			return result;
		}
	}

	/// <summary>A set of styles.</summary>
	[Serializable]
	public class GUISkin : ScriptableObject
	{
		/// <summary>Boxes.</summary>
		public GUIStyle box { get; set; } = new GUIStyle { name = "box" };

		/// <summary>Labels.</summary>
		public GUIStyle label { get; set; } = new GUIStyle { name = "label" };

		/// <summary>Buttons.</summary>
		public GUIStyle button { get; set; } = new GUIStyle { name = "button" };

		/// <summary>Vertical scrollbars.</summary>
		public GUIStyle verticalScrollbar { get; set; } = new GUIStyle { name = "verticalscrollbar" };
	}

	/// <summary>A font.</summary>
	public class Font : Object
	{
	}

	/// <summary>A layout option: fixed or minimum size, expanding.</summary>
	public sealed class GUILayoutOption
	{
		internal GUILayoutOption()
		{
		}
	}

	/// <summary>The immediate GUI: draws nothing and hands the values back.</summary>
	public static class GUI
	{
		private static GUISkin currentSkin;

		private static string focusedControl = "";

		/// <summary>True if a control changed its value in this GUI call.</summary>
		public static bool changed { get; set; }

		/// <summary>The tint of all controls.</summary>
		public static Color color { get; set; } = Color.white;

		/// <summary>The tint of backgrounds.</summary>
		public static Color backgroundColor { get; set; } = Color.white;

		/// <summary>The drawing order of this OnGUI.</summary>
		public static int depth { get; set; }

		/// <summary>False while controls are disabled: buttons can't be clicked.</summary>
		public static bool enabled { get; set; } = true;

		/// <summary>The text of the button the host clicks next (null: none).</summary>
		internal static string pressed;

		/// <summary>True once for the first enabled button with the text the host clicks.</summary>
		internal static bool Click(string text)
		{
			if(pressed != null && enabled && pressed == text)
			{
				pressed = null;
				return true;
			}
			return false;
		}

		/// <summary>The matrix applied to all GUI drawing.</summary>
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		/// <summary>The skin in use.</summary>
		public static GUISkin skin
		{
			get { return currentSkin ?? (currentSkin = ScriptableObject.CreateInstance<GUISkin>()); }
			set { currentSkin = value; }
		}

		/// <summary>Draws a label.</summary>
		public static void Label(Rect position, string text) { }

		/// <summary>Draws a label.</summary>
		public static void Label(Rect position, string text, GUIStyle style) { }

		/// <summary>Draws a box.</summary>
		public static void Box(Rect position, string text) { }

		/// <summary>Draws a box.</summary>
		public static void Box(Rect position, string text, GUIStyle style) { }

		/// <summary>Draws a button; true if the host clicks it (Host.PressButton).</summary>
		public static bool Button(Rect position, string text) { return GUI.Click(text); }

		/// <summary>Draws a slider; returns the value passed.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }

		/// <summary>Draws a grid of buttons; returns the selection passed.</summary>
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) { return selected; }

		/// <summary>Draws a texture.</summary>
		public static void DrawTexture(Rect position, Texture image) { }

		/// <summary>Draws a texture.</summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }

		/// <summary>Draws a part of a texture.</summary>
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend) { }

		/// <summary>Starts a group: controls inside are relative to it.</summary>
		public static void BeginGroup(Rect position) { }

		/// <summary>Ends a group.</summary>
		public static void EndGroup() { }

		/// <summary>Starts a scroll view; returns the scroll position passed.</summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }

		/// <summary>Ends a scroll view.</summary>
		public static void EndScrollView() { }

		/// <summary>Shows a window: calls its function once with its id.</summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			func(id);
			return clientRect;
		}

		/// <summary>The function drawing a window's content.</summary>
		public delegate void WindowFunction(int id);

		/// <summary>Names the next control (nothing is drawn, so nothing is named).</summary>
		public static void SetNextControlName(string name)
		{
		}

		/// <summary>Focuses the named control.</summary>
		public static void FocusControl(string name)
		{
			focusedControl = name;
		}

		/// <summary>The name of the focused control.</summary>
		public static string GetNameOfFocusedControl()
		{
			return focusedControl;
		}
	}

	/// <summary>Automatic layout: draws nothing and hands the values back.</summary>
	public static class GUILayout
	{
		/// <summary>A fixed width.</summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }

		/// <summary>A fixed height.</summary>
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

		/// <summary>A minimum height.</summary>
		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption(); }

		/// <summary>Expands horizontally or not.</summary>
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }

		/// <summary>Expands vertically or not.</summary>
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(); }

		/// <summary>Fills the space left.</summary>
		public static void FlexibleSpace() { }

		/// <summary>A fixed space.</summary>
		public static void Space(float pixels) { }

		/// <summary>Draws a label.</summary>
		public static void Label(string text, params GUILayoutOption[] options) { }

		/// <summary>Draws a label.</summary>
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }

		/// <summary>Draws a label.</summary>
		public static void Label(Texture image, params GUILayoutOption[] options) { }

		/// <summary>Draws a box.</summary>
		public static void Box(string text, params GUILayoutOption[] options) { }

		/// <summary>Draws a button; true if the host clicks it (Host.PressButton).</summary>
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Click(text); }

		/// <summary>Draws a button; true if the host clicks it (Host.PressButton).</summary>
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Click(text); }

		/// <summary>Draws a button; true if the host clicks it (Host.PressButton).</summary>
		public static bool Button(GUIContent content, params GUILayoutOption[] options) { return GUI.Click(content.text); }

		/// <summary>Draws a button; true if the host clicks it (Host.PressButton).</summary>
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return GUI.Click(content.text); }

		/// <summary>Draws a button; false: nothing clicks it.</summary>
		public static bool Button(Texture image, params GUILayoutOption[] options) { return false; }

		/// <summary>Draws a toggle; returns the value passed.</summary>
		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) { return value; }

		/// <summary>Draws a toggle; returns the value passed.</summary>
		public static bool Toggle(bool value, GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return value; }

		/// <summary>Draws a toolbar; returns the selection passed.</summary>
		public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options) { return selected; }

		/// <summary>Draws a grid of buttons; returns the selection passed.</summary>
		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) { return selected; }
	}

	/// <summary>GUI control state.</summary>
	public static class GUIUtility
	{
		/// <summary>The control with keyboard focus (0 = none).</summary>
		public static int keyboardControl { get; set; }

		/// <summary>Leaves the current GUI call at once.</summary>
		public static void ExitGUI()
		{
			throw new ExitGUIException();
		}
	}

	/// <summary>Thrown to leave the current GUI call.</summary>
	public sealed class ExitGUIException : Exception
	{
	}

	/// <summary>Rectangles of the automatic layout.</summary>
	public static class GUILayoutUtility
	{
		/// <summary>The rectangle of the last control (an empty one: nothing is laid out).</summary>
		public static Rect GetLastRect()
		{
			return new Rect(0, 0, 1, 1);
		}
	}

	/// <summary>Holds an edited text and its cursor.</summary>
	public class TextEditor
	{
		/// <summary>The text.</summary>
		public string text { get; set; } = "";

		/// <summary>The cursor position.</summary>
		public int cursorIndex { get; set; }

		/// <summary>The selection's other end.</summary>
		public int selectIndex { get; set; }

		/// <summary>The cursor position in pixels (rows of 13 * 1.2 pixels, characters 6.5 wide).</summary>
		public Vector2 graphicalCursorPos
		{
			get
			{
				int index = Math.Min(this.cursorIndex, this.text.Length);
				string before = this.text.Substring(0, index);
				int line = before.Split('\n').Length - 1;
				int column = index - (before.LastIndexOf('\n') + 1);
				return new Vector2(column * 6.5f, line * 15.6f);
			}
		}

		/// <summary>Selects all text.</summary>
		public void SelectAll()
		{
			this.selectIndex = 0;
			this.cursorIndex = this.text.Length;
		}

		/// <summary>Copies the selection to the clipboard.</summary>
		public void Copy()
		{
			int a = Math.Min(this.cursorIndex, this.selectIndex), b = Math.Max(this.cursorIndex, this.selectIndex);
			clipboard = this.text.Substring(a, Math.Min(b, this.text.Length) - a);
		}

		/// <summary>Moves the selection to the clipboard; true if something was selected.</summary>
		public bool Cut()
		{
			int a = Math.Min(this.cursorIndex, this.selectIndex), b = Math.Min(Math.Max(this.cursorIndex, this.selectIndex), this.text.Length);
			if(a >= b)
			{
				return false;
			}
			this.Copy();
			this.text = this.text.Substring(0, a) + this.text.Substring(b);
			this.cursorIndex = this.selectIndex = a;
			return true;
		}

		/// <summary>True if the clipboard holds text.</summary>
		public bool CanPaste()
		{
			return clipboard.Length > 0;
		}

		/// <summary>Replaces the selection with the clipboard.</summary>
		public bool Paste()
		{
			int a = Math.Min(this.cursorIndex, this.selectIndex), b = Math.Min(Math.Max(this.cursorIndex, this.selectIndex), this.text.Length);
			this.text = this.text.Substring(0, a) + clipboard + this.text.Substring(b);
			this.cursorIndex = this.selectIndex = a + clipboard.Length;
			return clipboard.Length > 0;
		}

		internal static string clipboard = "";
	}
}
