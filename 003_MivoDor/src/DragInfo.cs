using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Drag info.
	/// </summary>
	public class DragInfo
	{
		//
		// Fields
		//
		private IDragOrigin origin;
		/// <summary>
		/// The box the drag started in; it may be null, and then the pause state stays false and
		/// the audio falls back to the global menu audio.
		/// </summary>
		private GUIBox boxOrigin;
		private object content = null;
		private bool inPause = false;
		/// <summary>
		/// The position of the dragged item in its origin, or -1 when none is given.
		/// </summary>
		private int index = -1;
		public bool noChoiceLayout = false;
		
		//
		// Constructors
		//
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.DragInfo"/> class.
		/// </summary>
		/// <param name="content">Content.</param>
		/// <param name="boxOrigin">Box origin.</param>
		public DragInfo(object content, GUIBox boxOrigin, int index)
		{
			this.content = content;
			this.boxOrigin = boxOrigin;
			this.index = index;
			if (this.boxOrigin != null)
			{
				this.inPause = this.boxOrigin.inPause;
				// The drag origin is taken from the box's control interface only when that
				// interface takes drag origins; otherwise Origin stays null.
				if (this.boxOrigin.Content != null && this.boxOrigin.Content.ControlInterface is IDragOrigin)
				{
					this.origin = (IDragOrigin)this.boxOrigin.Content.ControlInterface;
				}
			}
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.DragInfo"/> class.
		/// </summary>
		/// <param name="origin">Origin.</param>
		/// <param name="content">Content.</param>
		/// <param name="boxOrigin">Box origin.</param>
		public DragInfo(IDragOrigin origin, object content, GUIBox boxOrigin, int index)
		{
			this.origin = origin;
			this.content = content;
			this.boxOrigin = boxOrigin;
			this.index = index;
			if (this.boxOrigin != null)
			{
				this.inPause = this.boxOrigin.inPause;
			}
		}
		
		//
		// Properties
		//
		/// <summary>
		/// Gets the origin.
		/// </summary>
		/// <value>The origin.</value>
		public IDragOrigin Origin
		{
			get
			{
				return this.origin;
			}
		}
		
		/// <summary>
		/// Gets the box origin.
		/// </summary>
		/// <value>The box origin.</value>
		public GUIBox BoxOrigin
		{
			get
			{
				return this.boxOrigin;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.DragInfo"/> is in pause.
		/// </summary>
		/// <value><c>true</c> if in pause; otherwise, <c>false</c>.</value>
		public bool InPause
		{
			get
			{
				return this.inPause;
			}
		}
		
		/// <summary>
		/// Gets the audio.
		/// </summary>
		/// <value>The audio.</value>
		public MenuAudioClips Audio
		{
			get
			{
				if (this.boxOrigin != null)
				{
					return this.boxOrigin.Audio;
				}
				return ORK.GUI.Settings.audio;
			}
		}
		
		/// <summary>
		/// Gets the content.
		/// </summary>
		/// <value>The content.</value>
		public object Content
		{
			get
			{
				return this.content;
			}
		}
		
		/// <summary>
		/// Gets the index.
		/// </summary>
		/// <value>The index.</value>
		public int Index
		{
			get
			{
				return this.index;
			}
		}
		
		//
		// Methods
		//
		/// <summary>
		/// Determines whether this instance is shortcut.
		/// </summary>
		/// <returns><c>true</c> if this instance is shortcut; otherwise, <c>false</c>.</returns>
		/// <param name="wrapper">Wrapper.</param>
		public bool IsShortcut(out ShortcutHUDWrapper wrapper)
		{
			wrapper = null;
			if (this.content is ShortcutHUDWrapper)
			{
				wrapper = (ShortcutHUDWrapper)this.content;
				return true;
			}
			else if (this.content is ChoiceContent)
			{
				ChoiceContent cc = (ChoiceContent)this.content;
				// A shortcut can be dragged directly or wrapped inside choice content, and both
				// count as a shortcut.
				if (cc.Data is ShortcutHUDWrapper)
				{
					wrapper = (ShortcutHUDWrapper)cc.Data;
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Determines whether this instance is choice content.
		/// </summary>
		/// <returns><c>true</c> if this instance is choice content; otherwise, <c>false</c>.</returns>
		/// <param name="cc">Cc.</param>
		public bool IsChoiceContent(out ChoiceContent cc)
		{
			cc = null;
			if (this.content is ChoiceContent)
			{
				cc = (ChoiceContent)this.content;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Determines whether this instance is dragable.
		/// </summary>
		/// <returns><c>true</c> if this instance is dragable; otherwise, <c>false</c>.</returns>
		public bool IsDragable()
		{
			ChoiceContent cc;
			if (this.IsChoiceContent(out cc))
			{
				if (cc.isDragable)
				{
					return true;
				}
				else if (this.boxOrigin != null && this.boxOrigin.Content is DialogueContent)
				{
					if (((DialogueContent)this.boxOrigin.Content).AllowChoiceDragSort)
					{
						return !cc.noDragSort;
					}
				}
			}
			return false;
		}
		

		public bool CheckClick(ref bool clickUsed, ref int clickCount, ref float lastClickTime)
		{
			if (this.content != null && this.content is ChoiceContent)
			{
				ChoiceContent cc = (ChoiceContent)this.content;
				
				if (cc.clickCount > 0)
				{
					// Consecutive clicks within the timeout add up; a slower click starts a new
					// count at 1.
					if (Time.realtimeSinceStartup - lastClickTime < ORK.GameControls.clickTimeout)
					{
						clickCount++;
					}
					else
					{
						clickCount = 1;
					}
					
					lastClickTime = Time.realtimeSinceStartup;
					
					// The time check right after lastClickTime is set to now always passes, so
					// only the count decides.
					if (cc.clickCount == clickCount &&
						Time.realtimeSinceStartup - lastClickTime < ORK.GameControls.clickTimeout)
					{
						// Resets so the next click starts a fresh count.
						clickCount = 0;
						lastClickTime = -1f;
						
						ShortcutHUDWrapper wrapper = cc.Data as ShortcutHUDWrapper;
						if (wrapper != null)
						{
							clickUsed = true;
							
							// Accepts only when no click check exists or the check returns false;
							// clickUsed is set even when the check then blocks the accept.
							if (wrapper.clickCheck == null || !wrapper.clickCheck(wrapper, this.boxOrigin))
							{
								this.Audio.PlayAccept();
								return true;
							}
						}
					}
				}
			}
			return false;
		}
	}
}
