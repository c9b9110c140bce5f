using System;
using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Editor: ORK editor section.
	/// </summary>
	public abstract class ORKEditorSection
	{
		#region Abstract Members
		/// <summary>
		/// Gets the labels for the subsections.
		/// </summary>
		/// <value>The subsection labels.</value>
		public abstract string[] SUBSECTIONS { get; }
		/// <summary>
		/// Gets the tabs of the subsections.
		/// </summary>
		/// <value>The tabs.</value>
		public abstract ORKEditorTab[] TABS { get; }
		#endregion
		
		
		/// <summary>
		/// The index (on subsections).
		/// </summary>
		protected int index = 0;
		
		
		/// <summary>
		/// The scroll of the subsections-list.
		/// </summary>
		protected Vector2 subScroll = Vector2.zero;
		
		
		#region Virtual Methods
		/// <summary>
		/// Shows the subsection.
		/// </summary>
		public virtual void ShowSubsection()
		{
			// The scroll position is kept in a field so it survives between repaints.
			this.subScroll = EditorGUILayout.BeginScrollView(this.subScroll);
			
			// Naming the grid lets keyboard focus be placed on the subsection list.
			GUI.SetNextControlName("SubID");
			ORKEditor.SelectionGrid(ref this.index, this.SUBSECTIONS);
			
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
		}
		
		/// <summary>
		/// Shows the current Tab.
		/// </summary>
		public virtual void ShowTab()
		{
			// Index is not range-checked here; it relies on SetIndex and ChangeSubIndex keeping it
			// within the subsections.
			this.TABS[this.index].ShowTab();
		}
		
		/// <summary>
		/// Sets the index.
		/// </summary>
		/// <param name="i">Index.</param>
		public virtual void SetIndex(int i)
		{
			// Out-of-range values are ignored and the current subsection stays selected.
			if(i >= 0 && i < this.SUBSECTIONS.Length)
				this.index = i;
		}
		
		/// <summary>
		/// Gets the index.
		/// </summary>
		/// <returns>The index.</returns>
		public int GetIndex()
		{
			return(this.index);
		}
		
		/// <summary>
		/// Changes the subsection index.
		/// </summary>
		/// <param name="add">Add.</param>
		public virtual void ChangeSubIndex(int add)
		{
			// Clamps instead of wrapping: from index 0, adding -1 stays at 0, and past the end it
			// sticks at the last subsection.
			this.index += add;
			if(this.index < 0)
				this.index = 0;
			else if(this.index >= this.SUBSECTIONS.Length)
				this.index = this.SUBSECTIONS.Length-1;
		}
		
		/// <summary>
		/// Gets the tab index.
		/// </summary>
		/// <returns>The tab index.</returns>
		public int GetTabIndex()
		{
			// Returns 0 when the section index does not point at a tab.
			if(this.index >= 0 && this.index < this.TABS.Length)
				return(this.TABS[this.index].index);
			return(0);
		}
		
		/// <summary>
		/// Gets the tab settings scroll y.
		/// </summary>
		/// <returns>The tab y scroll.</returns>
		public float GetTabYScroll()
		{
			if(this.index >= 0 && this.index < this.TABS.Length)
				return(this.TABS[this.index].settingsScroll.y);
			return(0f);
		}
		
		/// <summary>
		/// Changes the tab index.
		/// </summary>
		/// <param name="add">Add.</param>
		public virtual void ChangeTabIndex(int add)
		{
			// The tab index is not clamped here; the tab is expected to correct it when it next
			// shows its list.
			this.TABS[this.index].index += add;
		}
		
		/// <summary>
		/// Sets the index off the section.<br />
		/// Sets the tab index and scroll.
		/// </summary>
		/// <param name="i">The Section index.</param>
		/// <param name="j">The Tab index.</param>
		/// <param name="yScroll">The tab scroll position.</param>
		public virtual void SetIndex(int i, int j, float yScroll)
		{
			// Tab index and scroll are only applied when the section index is valid, so an invalid
			// restore changes nothing.
			if(i >= 0 && i < this.SUBSECTIONS.Length)
			{
				this.index = i;
				this.TABS[this.index].index = j;
				this.TABS[this.index].settingsScroll.y = yScroll;
			}
		}
		
		/// <summary>
		/// Callback for a reloaded project.
		/// </summary>
		public virtual void Reloaded()
		{
			// Every tab is told of the reload, not only the visible one.
			for(int i = 0; i < this.TABS.Length; i++)
			{
				this.TABS[i].Reloaded();
			}
		}
		#endregion
	}
}
