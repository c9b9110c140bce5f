// Stand-in for the engine's editor: editor GUI controls (they draw nothing and hand the values back).
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor
{
	/// <summary>Editor controls with automatic layout: draw nothing and hand the values back.</summary>
	public static class EditorGUILayout
	{
		/// <summary>A small space.</summary>
		public static void Separator() { }

		/// <summary>Starts a row.</summary>
		public static Rect BeginHorizontal(params GUILayoutOption[] options) { return new Rect(); }

		/// <summary>Starts a row.</summary>
		public static Rect BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { return new Rect(); }

		/// <summary>Ends a row.</summary>
		public static void EndHorizontal() { }

		/// <summary>Starts a column.</summary>
		public static Rect BeginVertical(params GUILayoutOption[] options) { return new Rect(); }

		/// <summary>Starts a column.</summary>
		public static Rect BeginVertical(GUIStyle style, params GUILayoutOption[] options) { return new Rect(); }

		/// <summary>Ends a column.</summary>
		public static void EndVertical() { }

		/// <summary>Starts a scroll view; returns the scroll position passed.</summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }

		/// <summary>Ends a scroll view.</summary>
		public static void EndScrollView() { }

		/// <summary>A label.</summary>
		public static void LabelField(string label, params GUILayoutOption[] options) { }

		/// <summary>A label.</summary>
		public static void LabelField(string label, GUIStyle style, params GUILayoutOption[] options) { }

		/// <summary>A label with a text.</summary>
		public static void LabelField(string label, string label2, params GUILayoutOption[] options) { }

		/// <summary>A label.</summary>
		public static void LabelField(GUIContent label, params GUILayoutOption[] options) { }

		/// <summary>A help box.</summary>
		public static void HelpBox(string message, MessageType type) { }

		/// <summary>A help box.</summary>
		public static void HelpBox(string message, MessageType type, bool wide) { }

		/// <summary>A toggle; returns the value passed.</summary>
		public static bool Toggle(string label, bool value, params GUILayoutOption[] options) { return value; }

		/// <summary>A toggle; returns the value passed, turned over if the host clicks its label (Host.PressButton).</summary>
		public static bool Toggle(GUIContent label, bool value, params GUILayoutOption[] options) { return GUI.Click(label.text) != value; }

		/// <summary>A toggle with the label on the right; returns the value passed.</summary>
		public static bool ToggleLeft(string label, bool value, params GUILayoutOption[] options) { return value; }

		/// <summary>A text field; returns the text passed.</summary>
		public static string TextField(string text, params GUILayoutOption[] options) { return text; }

		/// <summary>A text field; returns the text passed.</summary>
		public static string TextField(string label, string text, params GUILayoutOption[] options) { return text; }

		/// <summary>A text field; returns the text passed.</summary>
		public static string TextField(GUIContent label, string text, params GUILayoutOption[] options) { return text; }

		/// <summary>A text area; returns the text passed.</summary>
		public static string TextArea(string text, params GUILayoutOption[] options) { return text; }

		/// <summary>A text area; returns the text passed.</summary>
		public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options) { return text; }

		/// <summary>An int field; returns the value passed.</summary>
		public static int IntField(int value, params GUILayoutOption[] options) { return value; }

		/// <summary>An int field; returns the value passed.</summary>
		public static int IntField(string label, int value, params GUILayoutOption[] options) { return value; }

		/// <summary>An int field; returns the value passed.</summary>
		public static int IntField(GUIContent label, int value, params GUILayoutOption[] options) { return value; }

		/// <summary>A float field; returns the value passed.</summary>
		public static float FloatField(float value, params GUILayoutOption[] options) { return value; }

		/// <summary>A float field; returns the value passed.</summary>
		public static float FloatField(string label, float value, params GUILayoutOption[] options) { return value; }

		/// <summary>A float field; returns the value passed.</summary>
		public static float FloatField(GUIContent label, float value, params GUILayoutOption[] options) { return value; }

		/// <summary>An int slider; returns the value passed, clamped.</summary>
		public static int IntSlider(int value, int leftValue, int rightValue, params GUILayoutOption[] options) { return Mathf.Clamp(value, leftValue, rightValue); }

		/// <summary>A slider; returns the value passed, clamped.</summary>
		public static float Slider(string label, float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return Mathf.Clamp(value, leftValue, rightValue); }

		/// <summary>A popup; returns the index passed, or of the option the host clicks (Host.PressButton).</summary>
		public static int Popup(int selectedIndex, string[] displayedOptions, params GUILayoutOption[] options)
		{
			for(int i = 0; i < displayedOptions.Length; i++)
			{
				if(GUI.Click(displayedOptions[i]))
				{
					return i;
				}
			}
			return selectedIndex;
		}

		/// <summary>A popup; returns the index passed.</summary>
		public static int Popup(string label, int selectedIndex, string[] displayedOptions, params GUILayoutOption[] options) { return selectedIndex; }

		/// <summary>A popup; returns the index passed, or of the option the host clicks (Host.PressButton).</summary>
		public static int Popup(GUIContent label, int selectedIndex, GUIContent[] displayedOptions, params GUILayoutOption[] options)
		{
			return EditorGUILayout.Popup(selectedIndex, Array.ConvertAll(displayedOptions, option => option.text), options);
		}

		/// <summary>An enum popup; returns the value passed.</summary>
		public static Enum EnumPopup(Enum selected, params GUILayoutOption[] options) { return selected; }

		/// <summary>An enum popup; returns the value passed.</summary>
		public static Enum EnumPopup(string label, Enum selected, params GUILayoutOption[] options) { return selected; }

		/// <summary>An enum popup; returns the value passed.</summary>
		public static Enum EnumPopup(GUIContent label, Enum selected, params GUILayoutOption[] options) { return selected; }

		/// <summary>An object field; returns the object passed.</summary>
		public static Object ObjectField(Object obj, Type objType, bool allowSceneObjects, params GUILayoutOption[] options) { return obj; }

		/// <summary>An object field; returns the object passed.</summary>
		public static Object ObjectField(string label, Object obj, Type objType, bool allowSceneObjects, params GUILayoutOption[] options) { return obj; }

		/// <summary>An object field; returns the object passed.</summary>
		public static Object ObjectField(GUIContent label, Object obj, Type objType, bool allowSceneObjects, params GUILayoutOption[] options) { return obj; }

		/// <summary>A 2D vector field; returns the value passed.</summary>
		public static Vector2 Vector2Field(GUIContent label, Vector2 value, params GUILayoutOption[] options) { return value; }

		/// <summary>A 3D vector field; returns the value passed.</summary>
		public static Vector3 Vector3Field(string label, Vector3 value, params GUILayoutOption[] options) { return value; }

		/// <summary>A 3D vector field; returns the value passed.</summary>
		public static Vector3 Vector3Field(GUIContent label, Vector3 value, params GUILayoutOption[] options) { return value; }

		/// <summary>A 4D vector field; returns the value passed.</summary>
		public static Vector4 Vector4Field(string label, Vector4 value, params GUILayoutOption[] options) { return value; }

		/// <summary>A rectangle field; returns the value passed.</summary>
		public static Rect RectField(GUIContent label, Rect value, params GUILayoutOption[] options) { return value; }

		/// <summary>A curve field; returns the curve passed.</summary>
		public static AnimationCurve CurveField(GUIContent label, AnimationCurve value, params GUILayoutOption[] options) { return value; }

		/// <summary>A layer field; returns the layer passed.</summary>
		public static int LayerField(GUIContent label, int layer, params GUILayoutOption[] options) { return layer; }

		/// <summary>A mask field of named bits; returns the mask passed.</summary>
		public static int MaskField(string label, int mask, string[] displayedOptions, params GUILayoutOption[] options) { return mask; }

		/// <summary>A colour field; returns the value passed.</summary>
		public static Color ColorField(GUIContent label, Color value, params GUILayoutOption[] options) { return value; }

		/// <summary>A foldout; returns the state passed.</summary>
		public static bool Foldout(bool foldout, string content, GUIStyle style) { return foldout; }

		/// <summary>A foldout; returns the state passed, turned over if the host clicks its title (Host.PressButton).</summary>
		public static bool Foldout(bool foldout, GUIContent content, GUIStyle style) { return GUI.Click(content.text) != foldout; }

		/// <summary>A property field; true if it has children shown (never: nothing is drawn).</summary>
		public static bool PropertyField(SerializedProperty property, bool includeChildren, params GUILayoutOption[] options) { return false; }
	}

	/// <summary>Editor controls at rectangles: draw nothing and hand the values back.</summary>
	public static class EditorGUI
	{
		private static Stack<bool> enabledBefore = new Stack<bool>();

		/// <summary>The indent level of labels.</summary>
		public static int indentLevel { get; set; }

		/// <summary>Starts a group whose controls are disabled if disabled is true (or an outer group is).</summary>
		public static void BeginDisabledGroup(bool disabled)
		{
			enabledBefore.Push(GUI.enabled);
			GUI.enabled = GUI.enabled && !disabled;
		}

		/// <summary>Ends a disabled group.</summary>
		public static void EndDisabledGroup()
		{
			if(enabledBefore.Count > 0)
			{
				GUI.enabled = enabledBefore.Pop();
			}
		}

		/// <summary>Fills a rectangle with a colour.</summary>
		public static void DrawRect(Rect rect, Color color) { }
	}

	/// <summary>Editor GUI helpers.</summary>
	public static class EditorGUIUtility
	{
		/// <summary>The clipboard.</summary>
		public static string systemCopyBuffer { get; set; } = "";

		/// <summary>Sets the mouse cursor over a rectangle (nothing shows here).</summary>
		public static void AddCursorRect(Rect position, MouseCursor mouse) { }
	}

	/// <summary>The editor's styles.</summary>
	public static class EditorStyles
	{
		/// <summary>A label.</summary>
		public static GUIStyle label { get; } = new GUIStyle { name = "label" };

		/// <summary>A bold label.</summary>
		public static GUIStyle boldLabel { get; } = new GUIStyle { name = "boldLabel", fontStyle = FontStyle.Bold };

		/// <summary>A foldout.</summary>
		public static GUIStyle foldout { get; } = new GUIStyle { name = "foldout" };

		/// <summary>A text area.</summary>
		public static GUIStyle textArea { get; } = new GUIStyle { name = "textArea" };

		/// <summary>A mini button.</summary>
		public static GUIStyle miniButton { get; } = new GUIStyle { name = "miniButton" };
	}

	/// <summary>Drawing in scene and GUI views (draws nothing).</summary>
	public static class Handles
	{
		/// <summary>The colour of the next drawing.</summary>
		public static Color color { get; set; } = Color.white;

		/// <summary>Draws a bezier curve.</summary>
		public static void DrawBezier(Vector3 startPosition, Vector3 endPosition, Vector3 startTangent, Vector3 endTangent, Color color, Texture2D texture, float width) { }

		/// <summary>Draws a circle outline.</summary>
		public static void DrawWireDisc(Vector3 center, Vector3 normal, float radius) { }

		/// <summary>Draws a line.</summary>
		public static void DrawLine(Vector3 p1, Vector3 p2) { }
	}

	/// <summary>A context menu: items with callbacks; shown menus pick nothing here.</summary>
	public sealed class GenericMenu
	{
		/// <summary>A callback of an item.</summary>
		public delegate void MenuFunction();

		/// <summary>A callback of an item that gets the item's data.</summary>
		public delegate void MenuFunction2(object userData);

		private List<KeyValuePair<GUIContent, MenuFunction>> items = new List<KeyValuePair<GUIContent, MenuFunction>>();

		/// <summary>Adds an item.</summary>
		public void AddItem(GUIContent content, bool on, MenuFunction func)
		{
			this.items.Add(new KeyValuePair<GUIContent, MenuFunction>(content, func));
		}

		/// <summary>Adds an item whose callback gets the data.</summary>
		public void AddItem(GUIContent content, bool on, MenuFunction2 func, object userData)
		{
			this.items.Add(new KeyValuePair<GUIContent, MenuFunction>(content, () => func(userData)));
		}

		/// <summary>Adds a disabled item.</summary>
		public void AddDisabledItem(GUIContent content)
		{
			this.items.Add(new KeyValuePair<GUIContent, MenuFunction>(content, null));
		}

		/// <summary>Adds a separator.</summary>
		public void AddSeparator(string path)
		{
			this.AddDisabledItem(new GUIContent(path));
		}

		/// <summary>The number of items.</summary>
		public int GetItemCount()
		{
			return this.items.Count;
		}

		/// <summary>Shows the menu at the mouse (nothing is picked here).</summary>
		public void ShowAsContext() { }
	}
}
