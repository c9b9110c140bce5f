using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Static layout helpers of the editor: labels, foldouts, buttons and fields with help texts.
	/// </summary>
	public static class ORKEditor
	{
		/// <summary>
		/// The width of fields.
		/// </summary>
		public static GUILayoutOption WIDTH = GUILayout.Width(300);

		/// <summary>
		/// A width of 150.
		/// </summary>
		public static GUILayoutOption WIDTH_150 = GUILayout.Width(150);

		/// <summary>
		/// Expands the width.
		/// </summary>
		public static GUILayoutOption W_EXPAND = GUILayout.ExpandWidth(true);

		/// <summary>
		/// The width of medium buttons.
		/// </summary>
		public static GUILayoutOption W_MEDIUM_BUTTON = GUILayout.Width(150);

		/// <summary>
		/// The width of small buttons.
		/// </summary>
		public static GUILayoutOption W_SMALL_BUTTON = GUILayout.Width(100);

		/// <summary>
		/// The width of micro buttons.
		/// </summary>
		public static GUILayoutOption W_MICRO_BUTTON = GUILayout.Width(50);

		#region Labels
		/// <summary>
		/// Shows a label.
		/// </summary>
		public static void Label(string text)
		{
			EditorGUILayout.LabelField(text);
		}

		/// <summary>
		/// Shows a bold label.
		/// </summary>
		public static void BoldLabel(string text)
		{
			EditorGUILayout.LabelField(text, EditorStyles.boldLabel);
		}

		/// <summary>
		/// Shows an information text.
		/// </summary>
		public static void InfoText(string text)
		{
			EditorGUILayout.HelpBox(text, MessageType.Info);
		}

		/// <summary>
		/// Shows the title of a setting with its help text.
		/// </summary>
		public static void Title(string name, string helpText, string helpInfo)
		{
			EditorGUILayout.LabelField(new GUIContent(name, helpText), ORKEditor.WIDTH_150);
			ORKEditor.CheckHelpText(name, helpText, helpInfo);
		}

		/// <summary>
		/// Shows the help text in the editor window when the mouse is over the last control.
		/// </summary>
		public static void CheckHelpText(string name, string helpText, string helpInfo)
		{
			if(Event.current != null && GUILayoutUtility.GetLastRect().Contains(Event.current.mousePosition))
			{
				global::ORKWindow.SetEditorHelp(name, helpText, helpInfo);
			}
		}

		/// <summary>
		/// Shows the help text of the window.
		/// </summary>
		public static void ShowEditorHelp(ref Vector2 scroll, float width, float height)
		{
			ORKEditorWindow window = global::ORKWindow.Instance();
			EditorGUILayout.BeginVertical(EditorContent.Instance.BoxStyle, GUILayout.Width(width), GUILayout.Height(height));
			scroll = EditorGUILayout.BeginScrollView(scroll);
			ORKEditor.BoldLabel(window.helpHeader);
			EditorGUILayout.LabelField(window.helpText, EditorContent.Instance.TextAreaStyle);
			if(window.helpInfo != "")
			{
				EditorGUILayout.LabelField(window.helpInfo, EditorContent.Instance.TextAreaStyle);
			}
			EditorGUILayout.EndScrollView();
			EditorGUILayout.EndVertical();
		}
		#endregion

		#region Foldouts and settings
		/// <summary>
		/// Begins a foldout of an inspector; returns true if it is open.
		/// </summary>
		public static bool BeginFoldoutInspector(ref bool fold, string title)
		{
			EditorGUILayout.BeginVertical(EditorContent.Instance.BoxStyle);
			fold = EditorGUILayout.Foldout(fold, title, EditorStyles.foldout);
			return fold;
		}

		/// <summary>
		/// Begins a slim foldout with a help text; returns true if it is open.
		/// </summary>
		public static bool BeginFoldoutSlim(ref bool fold, string title, string helpText, string helpInfo)
		{
			EditorGUILayout.BeginVertical(EditorContent.Instance.BoxSlimStyle);
			fold = EditorGUILayout.Foldout(fold, new GUIContent(title, helpText), EditorStyles.foldout);
			ORKEditor.CheckHelpText(title, helpText, helpInfo);
			return fold;
		}

		/// <summary>
		/// Ends a foldout.
		/// </summary>
		public static void EndFoldout()
		{
			EditorGUILayout.EndVertical();
		}

		/// <summary>
		/// Begins a setting (a titled row of controls).
		/// </summary>
		public static void BeginSetting(string name)
		{
			EditorGUILayout.BeginHorizontal();
		}

		/// <summary>
		/// Ends a setting and checks its help text.
		/// </summary>
		public static void EndSetting(string name, string helpText, string helpInfo = "")
		{
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndHorizontal();
			ORKEditor.CheckHelpText(name, helpText, helpInfo);
		}
		#endregion

		#region Buttons
		/// <summary>
		/// Shows a button.
		/// </summary>
		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return GUILayout.Button(text, options);
		}

		/// <summary>
		/// Shows a button.
		/// </summary>
		public static bool Button(GUIContent content, params GUILayoutOption[] options)
		{
			return GUILayout.Button(content, options);
		}

		/// <summary>
		/// Shows an icon button.
		/// </summary>
		public static bool Button(Texture image, params GUILayoutOption[] options)
		{
			return GUILayout.Button(image, options);
		}

		/// <summary>
		/// Shows a button with a help text.
		/// </summary>
		public static bool Button(string text, string helpText, string helpInfo = "")
		{
			return ORKEditor.Button(new GUIContent(text), helpText, helpInfo);
		}

		/// <summary>
		/// Shows a button with a help text.
		/// </summary>
		public static bool Button(GUIContent content, string helpText, string helpInfo = "")
		{
			return ORKEditor.ShowButton(content, helpText, helpInfo, ORKEditor.WIDTH);
		}

		/// <summary>
		/// Shows a medium button with a help text.
		/// </summary>
		public static bool MediumButton(string text, string helpText, string helpInfo = "")
		{
			return ORKEditor.ShowButton(new GUIContent(text), helpText, helpInfo, ORKEditor.W_MEDIUM_BUTTON);
		}

		/// <summary>
		/// Shows a medium button with a help text.
		/// </summary>
		public static bool MediumButton(GUIContent content, string helpText, string helpInfo = "")
		{
			return ORKEditor.ShowButton(content, helpText, helpInfo, ORKEditor.W_MEDIUM_BUTTON);
		}

		/// <summary>
		/// Shows a small button with a help text.
		/// </summary>
		public static bool SmallButton(string text, string helpText, string helpInfo = "")
		{
			return ORKEditor.ShowButton(new GUIContent(text), helpText, helpInfo, ORKEditor.W_SMALL_BUTTON);
		}

		/// <summary>
		/// Shows a small button with a help text.
		/// </summary>
		public static bool SmallButton(GUIContent content, string helpText, string helpInfo = "")
		{
			return ORKEditor.ShowButton(content, helpText, helpInfo, ORKEditor.W_SMALL_BUTTON);
		}

		/// <summary>
		/// Shows a small button that fits its text, with a help text.
		/// </summary>
		public static bool SmallButton2(string text, string helpText, string helpInfo = "")
		{
			return ORKEditor.ShowButton(new GUIContent(text), helpText, helpInfo);
		}

		/// <summary>
		/// Shows a small button that fits its content, with a help text.
		/// </summary>
		public static bool SmallButton2(GUIContent content, string helpText, string helpInfo = "")
		{
			return ORKEditor.ShowButton(content, helpText, helpInfo);
		}

		/// <summary>
		/// Shows a micro button with a help text.
		/// </summary>
		public static bool MicroButton(string text, string helpText, string helpInfo = "")
		{
			return ORKEditor.ShowButton(new GUIContent(text), helpText, helpInfo, ORKEditor.W_MICRO_BUTTON);
		}

		/// <summary>
		/// Shows a micro button that fits its text, with a help text.
		/// </summary>
		public static bool MicroButton2(string text, string helpText, string helpInfo = "")
		{
			return ORKEditor.ShowButton(new GUIContent(text), helpText, helpInfo, GUILayout.ExpandWidth(false));
		}

		/// <summary>
		/// Shows a button with a help text.
		/// </summary>
		public static bool ShowButton(string text, string helpText, string helpInfo, params GUILayoutOption[] options)
		{
			return ORKEditor.ShowButton(new GUIContent(text), helpText, helpInfo, options);
		}

		/// <summary>
		/// Shows a button with a help text.
		/// </summary>
		public static bool ShowButton(GUIContent content, string helpText, string helpInfo, params GUILayoutOption[] options)
		{
			bool pressed = GUILayout.Button(content, options);
			ORKEditor.CheckHelpText(content.text, helpText, helpInfo);
			return pressed;
		}

		/// <summary>
		/// Shows a button without name and width, with a help text.
		/// </summary>
		public static bool ShowButtonNoNameNoWidth(GUIContent content, string helpText, string helpInfo)
		{
			bool pressed = GUILayout.Button(content, GUILayout.ExpandWidth(false));
			ORKEditor.CheckHelpText(content.tooltip != "" ? content.tooltip : content.text, helpText, helpInfo);
			return pressed;
		}

		/// <summary>
		/// Shows a toggle button.
		/// </summary>
		public static void ToggleButton(string name, ref bool value, string helpText, string helpInfo = "")
		{
			value = GUILayout.Toggle(value, new GUIContent(name, helpText), EditorStyles.miniButton, GUILayout.ExpandWidth(false));
			ORKEditor.CheckHelpText(name, helpText, helpInfo);
		}

		/// <summary>
		/// Shows a toggle button without name.
		/// </summary>
		public static void ToggleButtonNoName(GUIContent content, ref bool value, string helpText, string helpInfo)
		{
			value = GUILayout.Toggle(value, content, EditorStyles.miniButton, GUILayout.ExpandWidth(false));
			ORKEditor.CheckHelpText(content.tooltip != "" ? content.tooltip : content.text, helpText, helpInfo);
		}

		/// <summary>
		/// Shows a selection grid with one entry per row.
		/// </summary>
		public static void SelectionGrid(ref int index, string[] names)
		{
			ORKEditor.SelectionGrid(ref index, names, 1);
		}

		/// <summary>
		/// Shows a selection grid.
		/// </summary>
		public static void SelectionGrid(ref int index, string[] names, int xCount)
		{
			index = GUILayout.SelectionGrid(index, names, xCount);
		}
		#endregion

		#region Search
		/// <summary>
		/// Shows a search field.
		/// </summary>
		public static void SearchField(string name, ref string text, string helpText, string helpInfo)
		{
			GUI.SetNextControlName(name);
			text = EditorGUILayout.TextField(new GUIContent(name, helpText), text);
			ORKEditor.CheckHelpText(name, helpText, helpInfo);
		}

		/// <summary>
		/// Shows the search field of a data list, with a button that clears it.
		/// </summary>
		public static void SearchFieldList(string name, ref string text, string helpText, string helpInfo)
		{
			EditorGUILayout.BeginHorizontal();
			GUI.SetNextControlName(name);
			text = EditorGUILayout.TextField(text);
			ORKEditor.CheckHelpText(name, helpText, helpInfo);
			if(GUILayout.Button("X", GUILayout.ExpandWidth(false)))
			{
				text = "";
			}
			EditorGUILayout.EndHorizontal();
		}

		/// <summary>
		/// Shows the search field of a tab's settings with the fold buttons.
		/// Returns 1 if 'Collapse All' was pressed, 2 if 'Expand All' was pressed, else 0.
		/// </summary>
		public static int SearchFieldTab(string name, ref string text, string helpText, string helpInfo)
		{
			int button = 0;
			EditorGUILayout.BeginHorizontal();
			ORKEditor.SearchField(name, ref text, helpText, helpInfo);
			if(GUILayout.Button("Collapse All", GUILayout.ExpandWidth(false)))
			{
				button = 1;
			}
			if(GUILayout.Button("Expand All", GUILayout.ExpandWidth(false)))
			{
				button = 2;
			}
			EditorGUILayout.EndHorizontal();
			return button;
		}
		#endregion

		#region Popups
		/// <summary>
		/// Shows a popup of the data of a type.
		/// </summary>
		public static void Popup(string name, ref int value, ORKDataType type, string helpText, string helpInfo,
			ORKEditorInfoAttribute editorInfo, BaseEditor baseEditor)
		{
			ORKEditor.Popup(name, ref value, ORK.GetNames(type, true), helpText, helpInfo, editorInfo, baseEditor);
		}

		/// <summary>
		/// Shows a popup of the names.
		/// </summary>
		public static void Popup(string name, ref int value, string[] names, string helpText, string helpInfo,
			ORKEditorInfoAttribute editorInfo, BaseEditor baseEditor)
		{
			if(editorInfo != null && editorInfo.hideName)
			{
				value = EditorGUILayout.Popup(value, names, ORKEditor.Options(editorInfo));
			}
			else
			{
				value = EditorGUILayout.Popup(new GUIContent(name, helpText), value,
					ORKEditor.Contents(names), ORKEditor.Options(editorInfo));
			}
			ORKEditor.CheckHelpText(name, helpText, helpInfo);
		}

		/// <summary>
		/// Shows a popup without title.
		/// </summary>
		public static void NoTitlePopup(string name, ref int value, string[] names, string helpText, string helpInfo = "")
		{
			value = EditorGUILayout.Popup(value, names, ORKEditor.WIDTH_150);
			ORKEditor.CheckHelpText(name, helpText, helpInfo);
		}

		/// <summary>
		/// Shows an enum popup without title.
		/// </summary>
		public static void NoTitleEnumPopup<T>(string name, ref T value, string helpText, string helpInfo = "")
		{
			value = (T)(object)EditorGUILayout.EnumPopup((Enum)(object)value, ORKEditor.WIDTH_150);
			ORKEditor.CheckHelpText(name, helpText, helpInfo);
		}

		/// <summary>
		/// Shows an enum popup.
		/// </summary>
		public static void EnumPopup<T>(string name, ref T value, string helpText, string helpInfo = "",
			ORKEditorInfoAttribute editorInfo = null, BaseEditor baseEditor = null)
		{
			value = (T)(object)EditorGUILayout.EnumPopup(new GUIContent(name, helpText),
				(Enum)(object)value, ORKEditor.Options(editorInfo));
			ORKEditor.CheckHelpText(name, helpText, helpInfo);
		}

		/// <summary>
		/// Shows an enum as a toolbar (value is the int value of the enum).
		/// </summary>
		public static void EnumToolbar(string name, ref int value, Type enumType, string helpText, string helpInfo,
			ORKEditorInfoAttribute editorInfo, BaseEditor baseEditor)
		{
			EditorGUILayout.BeginHorizontal();
			ORKEditor.Title(name, helpText, helpInfo);
			ORKEditor.EnumToolbar(name, ref value, enumType);
			EditorGUILayout.EndHorizontal();
		}

		/// <summary>
		/// Shows an enum as a toolbar (value is the int value of the enum).
		/// </summary>
		public static void EnumToolbar(string name, ref int value, Type enumType)
		{
			Array values = Enum.GetValues(enumType);
			string[] names = new string[values.Length];
			int index = 0;
			for(int i = 0; i < values.Length; i++)
			{
				names[i] = values.GetValue(i).ToString();
				if(Convert.ToInt32(values.GetValue(i)) == value)
				{
					index = i;
				}
			}
			index = GUILayout.Toolbar(index, names);
			value = Convert.ToInt32(values.GetValue(index));
		}

		/// <summary>
		/// Shows a popup of the types deriving from the base type (value is the type's name).
		/// Returns true if the type changed.
		/// </summary>
		public static bool SettingPopup(string name, ref string value, Type baseType, string helpText, string helpInfo,
			ORKEditorInfoAttribute editorInfo, BaseEditor baseEditor)
		{
			List<string> types = new List<string>();
			List<string> names = new List<string>();
			foreach(System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] list;
				try
				{
					list = assembly.GetTypes();
				}
				catch(System.Reflection.ReflectionTypeLoadException ex)
				{
					list = ex.Types;
				}
				for(int i = 0; i < list.Length; i++)
				{
					if(list[i] != null && !list[i].IsAbstract && baseType.IsAssignableFrom(list[i]))
					{
						types.Add(list[i].ToString());
						names.Add(EditorAttributes.GetTypeHelpText(list[i])[0]);
					}
				}
			}
			int index = types.IndexOf(value);
			int newIndex = index;
			ORKEditor.Popup(name, ref newIndex, names.ToArray(), helpText, helpInfo, editorInfo, baseEditor);
			if(newIndex != index && newIndex >= 0 && newIndex < types.Count)
			{
				value = types[newIndex];
				return true;
			}
			return false;
		}
		#endregion

		#region Fields
		/// <summary>
		/// Shows a field of the value's type.
		/// </summary>
		public static void Field<T>(string name, ref T value, string helpText, string helpInfo,
			ORKEditorInfoAttribute editorInfo, BaseEditor baseEditor)
		{
			GUIContent content = new GUIContent(name, helpText);
			GUILayoutOption[] options = ORKEditor.Options(editorInfo);
			object result = value;
			if(editorInfo != null && editorInfo.hideName)
			{
				content = GUIContent.none;
			}
			if(typeof(T) == typeof(int))
			{
				result = EditorGUILayout.IntField(content, (int)result, options);
			}
			else if(typeof(T) == typeof(float))
			{
				result = EditorGUILayout.FloatField(content, (float)result, options);
			}
			else if(typeof(T) == typeof(bool))
			{
				result = EditorGUILayout.Toggle(content, (bool)result, options);
			}
			else if(typeof(T) == typeof(string))
			{
				result = EditorGUILayout.TextField(content, (string)result ?? "", options);
			}
			else if(typeof(T) == typeof(Vector2))
			{
				result = EditorGUILayout.Vector2Field(content, (Vector2)result, options);
			}
			else if(typeof(T) == typeof(Vector3))
			{
				result = EditorGUILayout.Vector3Field(content, (Vector3)result, options);
			}
			else if(typeof(T) == typeof(Vector4))
			{
				result = EditorGUILayout.Vector4Field(name, (Vector4)result, options);
			}
			else if(typeof(T) == typeof(Rect))
			{
				result = EditorGUILayout.RectField(content, (Rect)result, options);
			}
			else if(typeof(T) == typeof(Color))
			{
				result = EditorGUILayout.ColorField(content, (Color)result, options);
			}
			else if(typeof(UnityEngine.Object).IsAssignableFrom(typeof(T)))
			{
				result = EditorGUILayout.ObjectField(content, (UnityEngine.Object)result, typeof(T), false, options);
			}
			value = (T)result;
			ORKEditor.CheckHelpText(name, helpText, helpInfo);
		}

		/// <summary>
		/// Shows a field without title.
		/// </summary>
		public static void NoTitleField<T>(string name, ref T value, string helpText, string helpInfo,
			params GUILayoutOption[] options)
		{
			object result = value;
			if(typeof(T) == typeof(int))
			{
				result = EditorGUILayout.IntField((int)result, options);
			}
			else if(typeof(T) == typeof(float))
			{
				result = EditorGUILayout.FloatField((float)result, options);
			}
			else if(typeof(T) == typeof(string))
			{
				result = EditorGUILayout.TextField((string)result ?? "", options);
			}
			value = (T)result;
			ORKEditor.CheckHelpText(name, helpText, helpInfo);
		}

		/// <summary>
		/// Shows an object field of an asset type.
		/// </summary>
		public static void ObjectField<T>(string name, ref T value, Type type, string helpText, string helpInfo,
			params GUILayoutOption[] options) where T : UnityEngine.Object
		{
			value = EditorGUILayout.ObjectField(new GUIContent(name, helpText), value, type, false, options) as T;
			ORKEditor.CheckHelpText(name, helpText, helpInfo);
		}

		/// <summary>
		/// Shows an object field of the type.
		/// </summary>
		public static void AssetField(string name, ref UnityEngine.Object value, Type type, string helpText, string helpInfo,
			ORKEditorInfoAttribute editorInfo, BaseEditor baseEditor)
		{
			value = EditorGUILayout.ObjectField(new GUIContent(name, helpText), value, type, false, ORKEditor.Options(editorInfo));
			ORKEditor.CheckHelpText(name, helpText, helpInfo);
		}

		/// <summary>
		/// Shows a curve field.
		/// </summary>
		public static void CurveField(string name, ref AnimationCurve value, string helpText, string helpInfo,
			ORKEditorInfoAttribute editorInfo, BaseEditor baseEditor)
		{
			value = EditorGUILayout.CurveField(new GUIContent(name, helpText), value, ORKEditor.Options(editorInfo));
			ORKEditor.CheckHelpText(name, helpText, helpInfo);
		}

		/// <summary>
		/// Shows a layer popup.
		/// </summary>
		public static void LayerField(string name, ref int value, string helpText, string helpInfo,
			ORKEditorInfoAttribute editorInfo, BaseEditor baseEditor)
		{
			value = EditorGUILayout.LayerField(new GUIContent(name, helpText), value, ORKEditor.Options(editorInfo));
			ORKEditor.CheckHelpText(name, helpText, helpInfo);
		}

		/// <summary>
		/// Shows a layer mask field.
		/// </summary>
		public static void LayerMaskField(string name, ref LayerMask value, string helpText, string helpInfo,
			ORKEditorInfoAttribute editorInfo, BaseEditor baseEditor)
		{
			ORKEditor.LayerMaskField(name, ref value, ORKEditor.Options(editorInfo));
			ORKEditor.CheckHelpText(name, helpText, helpInfo);
		}

		/// <summary>
		/// Shows a layer mask field (one option for each of the 32 layers).
		/// </summary>
		public static void LayerMaskField(string name, ref LayerMask value, params GUILayoutOption[] options)
		{
			string[] layers = new string[32];
			for(int i = 0; i < layers.Length; i++)
			{
				layers[i] = LayerMask.LayerToName(i);
			}
			value = EditorGUILayout.MaskField(name, value.value, layers, options);
		}
		#endregion

		#region Helpers
		/// <summary>
		/// The layout options of a field's editor info.
		/// </summary>
		private static GUILayoutOption[] Options(ORKEditorInfoAttribute editorInfo)
		{
			if(editorInfo != null)
			{
				if(editorInfo.expandWidth)
				{
					return new GUILayoutOption[] { ORKEditor.W_EXPAND };
				}
				else if(editorInfo.setWidth)
				{
					return new GUILayoutOption[] { GUILayout.Width(editorInfo.fieldWidth) };
				}
			}
			return new GUILayoutOption[] { ORKEditor.WIDTH };
		}

		/// <summary>
		/// The names as contents.
		/// </summary>
		private static GUIContent[] Contents(string[] names)
		{
			GUIContent[] contents = new GUIContent[names.Length];
			for(int i = 0; i < names.Length; i++)
			{
				contents[i] = new GUIContent(names[i]);
			}
			return contents;
		}
		#endregion
	}
}
