using UnityEngine;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Abstract alignment.
	/// </summary>
	public abstract class GUILayoutBaseAlignment
	{
		/// <summary>
		/// Adds an alignable object.
		/// </summary>
		/// <param name="content">Content.</param>
		public void Add(IGUILayoutContent content)
		{
			this.content.Add(content);
		}
		/// <summary>
		/// Removes a alignable object.
		/// </summary>
		/// <param name="content">Content.</param>
		public void Remove(IGUILayoutContent content)
		{
			this.content.Remove(content);
		}

		/// <summary>
		/// The content.
		/// </summary>
		public List<IGUILayoutContent> content = new List<IGUILayoutContent>();
		/// <summary>
		/// The size of a cell.
		/// </summary>
		public Vector2 cellSize = Vector2.zero;
		/// <summary>
		/// The alignment bounds.
		/// </summary>
		public Rect bounds = new Rect();

		public int Count
		{
			get
			{
				return this.content.Count;
			}
		}
		
		/// <summary>
		/// Derived layouts place each content entry from the given start position, spacing and
		/// anchor; align is passed through to let an implementation snap positions.
		/// </summary>
		public abstract void UpdatePlacement(Vector2 position,
		                                     Vector2 spacing,
		                                     TextAnchor anchor,
		                                     bool align);

		public virtual void UpdateSizes(Vector2 cellSize,
		                                ref Vector2 position,
		                                Vector2 spacing,
		                                bool align)
		{
			// The passed cell size is a minimum: each dimension only grows to fit the widest and
			// tallest content, e.g. (50,20) with a 80x10 entry becomes (80,20). Position is not
			// changed here.
			this.cellSize = cellSize;
			
			for (int t = 0; t < this.content.Count; ++t)
			{
				if (this.cellSize.x < this.content[t].Bounds.width)
				{
					this.cellSize.x = this.content[t].Bounds.width;
				}
				if (this.cellSize.y < this.content[t].Bounds.height)
				{
					this.cellSize.y = this.content[t].Bounds.height;
				}
			}
		}
	}
}
