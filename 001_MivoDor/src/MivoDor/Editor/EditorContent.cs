using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// The shared icons, contents and styles of the editor, created once.
	/// </summary>
	public sealed class EditorContent
	{
		private static EditorContent instance;

		/// <summary>
		/// The add icon.
		/// </summary>
		public Texture AddIcon;

		/// <summary>
		/// The remove icon.
		/// </summary>
		public Texture RemoveIcon;

		/// <summary>
		/// The copy icon.
		/// </summary>
		public Texture CopyIcon;

		/// <summary>
		/// The edit icon.
		/// </summary>
		public Texture EditIcon;

		/// <summary>
		/// The plus icon.
		/// </summary>
		public Texture PlusIcon;

		/// <summary>
		/// The save icon.
		/// </summary>
		public Texture SaveIcon;

		/// <summary>
		/// The delete icon.
		/// </summary>
		public Texture DeleteIcon;

		/// <summary>
		/// The cancel icon.
		/// </summary>
		public Texture CancelIcon;

		/// <summary>
		/// The move up icon.
		/// </summary>
		public Texture MoveUpIcon;

		/// <summary>
		/// The move down icon.
		/// </summary>
		public Texture MoveDownIcon;

		/// <summary>
		/// The GUI editor icon.
		/// </summary>
		public Texture GUIEditorIcon;

		/// <summary>
		/// The content of the add button of data lists.
		/// </summary>
		public GUIContent AddContent;

		/// <summary>
		/// The content of the copy button of data lists.
		/// </summary>
		public GUIContent CopyContent;

		/// <summary>
		/// The content of the remove button of data lists.
		/// </summary>
		public GUIContent RemoveContent;

		/// <summary>
		/// The content of confirm buttons.
		/// </summary>
		public GUIContent ConfirmContent;

		/// <summary>
		/// The content of cancel buttons.
		/// </summary>
		public GUIContent CancelContent;

		/// <summary>
		/// The style of boxes.
		/// </summary>
		public GUIStyle BoxStyle;

		/// <summary>
		/// The style of slim boxes.
		/// </summary>
		public GUIStyle BoxSlimStyle;

		/// <summary>
		/// The style of text areas.
		/// </summary>
		public GUIStyle TextAreaStyle;

		/// <summary>
		/// The style of text areas in a box.
		/// </summary>
		public GUIStyle BoxTextAreaStyle;

		/// <summary>
		/// The names of the core contributors.
		/// </summary>
		public string[] Contributors = new string[0];

		/// <summary>
		/// The names of the patrons.
		/// </summary>
		public string[] Patrons = new string[0];

		private EditorContent()
		{
			Assembly assembly = typeof(EditorContent).Assembly;
			this.AddIcon = EditorContent.LoadIcon(assembly, "Add");
			this.RemoveIcon = EditorContent.LoadIcon(assembly, "Remove");
			this.CopyIcon = EditorContent.LoadIcon(assembly, "Copy");
			this.EditIcon = EditorContent.LoadIcon(assembly, "Edit");
			this.PlusIcon = EditorContent.LoadIcon(assembly, "Plus");
			this.SaveIcon = EditorContent.LoadIcon(assembly, "Save");
			this.DeleteIcon = EditorContent.LoadIcon(assembly, "Delete");
			this.CancelIcon = EditorContent.LoadIcon(assembly, "Cancel");
			this.MoveUpIcon = EditorContent.LoadIcon(assembly, "MoveUp");
			this.MoveDownIcon = EditorContent.LoadIcon(assembly, "MoveDown");
			this.GUIEditorIcon = EditorContent.LoadIcon(assembly, "GUIEditor");

			this.AddContent = new GUIContent("Add", this.AddIcon);
			this.CopyContent = new GUIContent("Copy", this.CopyIcon);
			this.RemoveContent = new GUIContent("Remove", this.RemoveIcon);
			this.ConfirmContent = new GUIContent("Ok", this.SaveIcon);
			this.CancelContent = new GUIContent("Cancel", this.CancelIcon);

			this.BoxStyle = new GUIStyle(GUI.skin.box);
			this.BoxStyle.padding = new RectOffset(5, 5, 5, 5);
			this.BoxStyle.stretchWidth = true;
			this.BoxSlimStyle = new GUIStyle(GUI.skin.box);
			this.BoxSlimStyle.padding = new RectOffset(2, 2, 2, 2);
			this.BoxSlimStyle.stretchWidth = true;
			this.TextAreaStyle = new GUIStyle(EditorStyles.textArea);
			this.TextAreaStyle.wordWrap = true;
			this.TextAreaStyle.richText = true;
			this.BoxTextAreaStyle = new GUIStyle(GUI.skin.box);
			this.BoxTextAreaStyle.wordWrap = true;
			this.BoxTextAreaStyle.richText = true;
			this.BoxTextAreaStyle.alignment = TextAnchor.UpperLeft;
		}

		/// <summary>
		/// The editor content.
		/// </summary>
		public static EditorContent Instance
		{
			get
			{
				if(EditorContent.instance == null)
				{
					EditorContent.instance = new EditorContent();
				}
				return EditorContent.instance;
			}
		}

		/// <summary>
		/// Checks if the engine's editor is of the version (year) or later.
		/// </summary>
		public bool IsVersionOrLater(int year)
		{
			int version = 0;
			string text = Application.unityVersion;
			int end = text.IndexOf('.');
			return int.TryParse(end >= 0 ? text.Substring(0, end) : text, out version) && version >= year;
		}

		/// <summary>
		/// Loads an image of the size from a stream (an empty image of the size if there is no stream).
		/// </summary>
		public static Texture2D LoadImage(Stream stream, int width, int height)
		{
			Texture2D texture = new Texture2D(width, height);
			if(stream != null)
			{
				using(MemoryStream memory = new MemoryStream())
				{
					stream.CopyTo(memory);
					texture.LoadImage(memory.ToArray());
				}
				stream.Dispose();
			}
			return texture;
		}

		private static Texture2D LoadIcon(Assembly assembly, string name)
		{
			return EditorContent.LoadImage(assembly.GetManifestResourceStream("MivoDor.Editor.Images.Icons." + name + ".png"), 16, 16);
		}
	}
}
