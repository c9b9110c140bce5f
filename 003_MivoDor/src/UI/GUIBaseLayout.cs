using UnityEngine;

using System.Collections.Generic;

namespace MivoDor.UI
{
	/// <summary>
	/// Base layout.
	/// </summary>
	public abstract class GUIBaseLayout
	{
		/// <summary>
		/// Gets the bounds.
		/// </summary>
		protected Rect bounds;

		/// <summary>
		/// Gets the content.
		/// </summary>
		protected List<IGUILayoutContent> content = new List<IGUILayoutContent>();
		/// <summary>
		/// The flag to decide if an update is needed.
		/// </summary>
		protected int markUpdate = 0;

		/// <summary>
		/// Gets or sets the bounds.
		/// </summary>
		/// <value>The bounds.</value>
		public virtual Rect Bounds
		{
			get
			{
				return this.bounds;
			}
			set
			{
				this.bounds = value;
			}
		}

		/// <summary>
		/// Clear this instance.
		/// </summary>
		public virtual void Clear()
		{
			// Only empties the list; it does not call ContentChanged or mark an update.
			this.content.Clear();
		}

		/// <summary>
		/// Marks for update.
		/// </summary>
		public virtual void MarkUpdate()
		{
			// A counter, not a flag; any value above 0 means placement is pending and
			// UpdatePlacement resets it to 0.
			this.markUpdate++;
		}

		/// <summary>
		/// Called when the content changes.
		/// </summary>
		public abstract void ContentChanged();

		/// <summary>
		/// Add the specified content.
		/// </summary>
		/// <param name="content">Content.</param>
		public virtual void Add(IGUILayoutContent content)
		{
			// Duplicate content is ignored, so each content is placed once.
			if(!this.content.Contains(content))
			{
				this.content.Add(content);
				this.ContentChanged();
			}
		}

		/// <summary>
		/// Remove the specified content.
		/// </summary>
		/// <param name="content">Content.</param>
		public virtual void Remove(IGUILayoutContent content)
		{
			// Removing content that is not in the layout changes nothing and triggers no update.
			if(this.content.Contains(content))
			{
				this.content.Remove(content);
				this.ContentChanged();
			}
		}

		/// <summary>
		/// Moves a content to a new index.
		/// </summary>
		/// <param name="content">The content.</param>
		/// <param name="index">The new index.</param>
		public virtual void Reorder(IGUILayoutContent content, int index)
		{
			// Unlike Add and Remove, this neither calls ContentChanged nor marks an update, so
			// grouped layouts keep their old grouping until the next change.
			int oindex = this.content.IndexOf(content);
			if(oindex != index)
			{
				this.content.Remove(content);
				// The index is applied after removal, so it refers to the list without the moved
				// content.
				this.content.Insert(index, content);
			}
		}

		/// <summary>
		/// Updates the placement for all content..
		/// </summary>
		public abstract void UpdatePlacement();
		/// <summary>
		/// Gets a value indicating whether use move.
		/// </summary>
		/// <value><c>true</c> if use move; otherwise, <c>false</c>.</value>
		public abstract bool UseMove
		{
			get;
		}
		/// <summary>
		/// Gets the time the move takes in seconds.
		/// </summary>
		/// <value>The time.</value>
		public abstract float MoveTime
		{
			get;
		}
		/// <summary>
		/// Gets the move interpolation.
		/// </summary>
		/// <value>The move interpolation.</value>
		public abstract EaseType MoveInterpolation
		{
			get;
		}
	}

	/// <summary>
	/// Base layout using typed settings.
	/// </summary>
	public abstract class GUIBaseLayout<T> : GUIBaseLayout where T : GUIBaseLayoutSettings
	{
		/// <summary>
		/// The layout settings.
		/// </summary>
		protected T settings;

		protected GUIBaseLayout()
		{
		}

		public override bool UseMove
		{
			get
			{
				return this.settings.useMove;
			}
		}

		public override float MoveTime
		{
			get
			{
				return this.settings.moveTime;
			}
		}

		public override EaseType MoveInterpolation
		{
			get
			{
				return this.settings.moveInterpolation;
			}
		}
	}
}
