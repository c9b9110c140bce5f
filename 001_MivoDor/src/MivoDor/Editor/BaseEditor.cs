using System.Collections.Generic;
using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Node change delegate.
	/// </summary>
	public delegate BaseNode[] NodeChange (BaseNode node);

	/// <summary>
	/// The drawing state of an editor (a tab of the window or an inspector): foldouts, check groups,
	/// settings search, popup lists, text areas, and the callbacks of the editor automation.
	/// </summary>
	public class BaseEditor
	{
		/// <summary>
		/// True if the editor draws an inspector, false if it draws a tab of the editor window.
		/// </summary>
		public bool isInspector = false;

		/// <summary>
		/// The results of the open check groups (innermost on top).
		/// </summary>
		public CheckGroupStack checkGroupStack = new CheckGroupStack();

		/// <summary>
		/// The text the settings are searched for ("" shows all settings).
		/// </summary>
		public string searchSettings = "";

		/// <summary>
		/// The open states of the foldouts, in the order they are drawn.
		/// </summary>
		public List<bool> foldout = new List<bool>();

		/// <summary>
		/// The popup list of the tab popups with ID 0 (e.g. actors).
		/// </summary>
		public string[] popupList0 = new string[0];

		/// <summary>
		/// The popup list of the tab popups with ID 1 (e.g. waypoints).
		/// </summary>
		public string[] popupList1 = new string[0];

		/// <summary>
		/// The popup list of the tab popups with ID 2 (e.g. prefabs).
		/// </summary>
		public string[] popupList2 = new string[0];

		/// <summary>
		/// The popup list of the tab popups with ID 3 (e.g. audio clips).
		/// </summary>
		public string[] popupList3 = new string[0];

		/// <summary>
		/// The results of the open check groups of the instance being drawn: a nested instance's
		/// groups are its own, a group end without an open group of the instance ends nothing, and
		/// the groups an instance leaves open end with it.
		/// </summary>
		public sealed class CheckGroupStack : Stack<bool>
		{
			private Stack<int> instanceStart = new Stack<int>();

			/// <summary>
			/// The number of open check groups of the instance being drawn.
			/// </summary>
			public new int Count
			{
				get { return base.Count - (this.instanceStart.Count > 0 ? this.instanceStart.Peek() : 0); }
			}

			/// <summary>
			/// Ends the innermost check group and returns its result (true if no group is open).
			/// </summary>
			public new bool Pop()
			{
				return this.Count == 0 || base.Pop();
			}

			/// <summary>
			/// Begins drawing a nested instance.
			/// </summary>
			public void BeginInstance()
			{
				this.instanceStart.Push(base.Count);
			}

			/// <summary>
			/// Ends drawing the nested instance and the check groups it left open.
			/// </summary>
			public void EndInstance()
			{
				while(this.Count > 0)
				{
					base.Pop();
				}
				this.instanceStart.Pop();
			}

			/// <summary>
			/// Ends all check groups and instances.
			/// </summary>
			public new void Clear()
			{
				base.Clear();
				this.instanceStart.Clear();
			}
		}

		private int foldoutIndex = 0;

		private Stack<bool> foldoutStack = new Stack<bool>();

		private List<EditorTextAreaControl> textAreas = new List<EditorTextAreaControl>();

		private int textAreaIndex = 0;

		/// <summary>
		/// Creates an editor of the editor window.
		/// </summary>
		public BaseEditor()
		{
		}

		/// <summary>
		/// Creates an editor.
		/// </summary>
		/// <param name="isInspector">True if the editor draws an inspector.</param>
		public BaseEditor(bool isInspector)
		{
			this.isInspector = isInspector;
		}

		/// <summary>
		/// Starts a new drawing pass: foldouts, check groups and text areas are counted from the start.
		/// </summary>
		public void ClearShow()
		{
			this.foldoutIndex = 0;
			this.foldoutStack.Clear();
			this.checkGroupStack.Clear();
			this.textAreaIndex = 0;
		}

		#region Foldouts
		/// <summary>
		/// Begins a foldout; returns true if it and all foldouts around it are open.
		/// </summary>
		public bool BeginFoldout(string title, string helpText, string helpInfo = "", bool defaultOpen = true)
		{
			if(this.foldoutIndex >= this.foldout.Count)
			{
				this.foldout.Add(defaultOpen);
			}
			bool open = false;
			if(this.GetFoldout())
			{
				EditorGUILayout.BeginVertical(EditorContent.Instance.BoxStyle);
				this.foldout[this.foldoutIndex] = EditorGUILayout.Foldout(this.foldout[this.foldoutIndex],
					new GUIContent(title, helpText), EditorStyles.foldout);
				ORKEditor.CheckHelpText(title, helpText, helpInfo);
				EditorGUILayout.EndVertical();
				open = this.foldout[this.foldoutIndex];
				if(open)
				{
					EditorGUI.indentLevel++;
				}
			}
			this.foldoutStack.Push(open);
			this.foldoutIndex++;
			return open;
		}

		/// <summary>
		/// Ends the current foldout.
		/// </summary>
		public void EndFoldout()
		{
			if(this.foldoutStack.Count > 0 && this.foldoutStack.Pop())
			{
				EditorGUI.indentLevel--;
			}
		}

		/// <summary>
		/// Checks if the current foldout is open (true outside of foldouts).
		/// </summary>
		public bool GetFoldout()
		{
			return this.foldoutStack.Count == 0 || this.foldoutStack.Peek();
		}

		/// <summary>
		/// Ends the current foldout and removes its state (its content was removed), so the following
		/// foldouts keep their states.
		/// </summary>
		public void RemoveCurrentFoldout()
		{
			this.EndFoldout();
			this.foldoutIndex--;
			if(this.foldoutIndex >= 0 && this.foldoutIndex < this.foldout.Count)
			{
				this.foldout.RemoveAt(this.foldoutIndex);
			}
		}
		#endregion

		#region Fields
		/// <summary>
		/// Shows a text area with the text codes of the type (0 = default, 1 = actor).
		/// </summary>
		public void TextArea(string name, ref string text, string helpText, string helpInfo, int textAreaType)
		{
			if(this.textAreaIndex >= this.textAreas.Count)
			{
				this.textAreas.Add(new EditorTextAreaControl());
			}
			this.textAreas[this.textAreaIndex].Edit(name, ref text, helpText, helpInfo, this, textAreaType);
			this.textAreaIndex++;
		}

		/// <summary>
		/// Shows a game variable key field with a popup of the game variables used in the project.
		/// </summary>
		public void VariableField(string name, ref string key, string helpText, string helpInfo,
			ORKEditorInfoAttribute editorInfo)
		{
			EditorGUILayout.BeginHorizontal();
			ORKEditor.Field(name, ref key, helpText, helpInfo, editorInfo, this);
			string[] variables = EditorVariables.Instance.Variables;
			if(variables.Length > 0)
			{
				int index = EditorGUILayout.Popup(-1, variables, GUILayout.Width(20));
				if(index >= 0 && index < variables.Length)
				{
					key = variables[index];
				}
			}
			EditorGUILayout.EndHorizontal();
		}

		/// <summary>
		/// The popup list of tab popups with the ID.
		/// </summary>
		public string[] GetPopupList(int id)
		{
			if(id == 0)
			{
				return this.popupList0;
			}
			else if(id == 1)
			{
				return this.popupList1;
			}
			else if(id == 2)
			{
				return this.popupList2;
			}
			else if(id == 3)
			{
				return this.popupList3;
			}
			return new string[0];
		}
		#endregion

		#region Automation callbacks
		/// <summary>
		/// Callback of the editor automation (e.g. to show additional settings).
		/// </summary>
		/// <param name="info">The callback information.</param>
		public virtual void AutomationCallback(string info)
		{
		}

		/// <summary>
		/// Callback of the editor automation for an array element.
		/// </summary>
		/// <param name="index">The index of the array element.</param>
		/// <param name="info">The callback information.</param>
		public virtual void AutomationCallback(int index, string info)
		{
		}

		/// <summary>
		/// Callback of the editor automation after an array element was added.
		/// </summary>
		/// <param name="info">The callback information.</param>
		public virtual void AutomationAddCallback(string info)
		{
		}

		/// <summary>
		/// Callback of the editor automation after an array element was removed.
		/// </summary>
		/// <param name="arrayIndex">The index of the removed element.</param>
		/// <param name="info">The callback information.</param>
		public virtual void AutomationRemoveCallback(int arrayIndex, string info)
		{
		}

		/// <summary>
		/// Check callback of the editor automation: true shows the setting.
		/// </summary>
		/// <param name="info">The callback information.</param>
		public virtual bool AutomationCheck(string info)
		{
			return true;
		}

		/// <summary>
		/// Check callback of the editor automation for an array element: true shows the element.
		/// </summary>
		/// <param name="index">The index of the array element.</param>
		/// <param name="info">The callback information.</param>
		public virtual bool AutomationCheck(int index, string info)
		{
			return true;
		}

		/// <summary>
		/// Callback of the editor automation with the instance that is drawn.
		/// </summary>
		/// <param name="info">The callback information.</param>
		/// <param name="instance">The instance.</param>
		public virtual void InstanceCallback(string info, object instance)
		{
		}
		#endregion
	}
}
