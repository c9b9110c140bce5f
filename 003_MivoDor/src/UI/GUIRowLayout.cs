/*
 * Arranges a layout's content into rows and then places those rows inside padded bounds.
 * ContentChanged splits the content into GUILayoutRowAlignment rows, either filled in order or
 * spread round-robin, and can invert them. It also marks the layout for an update. UpdatePlacement
 * runs only while that mark is set. It sizes each row, merges the rows into one overall rectangle,
 * and anchors that rectangle in the bounds. Finally it shifts and aligns each row and lets each
 * row place its own content. GUIRowLayoutSettings holds the options and creates the layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Horizontal layout.
	/// </summary>
	public class GUIRowLayout : GUIBaseLayout<GUIRowLayoutSettings>
	{
		/// <summary>
		/// Rows built by ContentChanged, in display order after any inversion; UpdatePlacement
		/// reads them, so they must be rebuilt whenever content changes.
		/// </summary>
		protected List<GUILayoutRowAlignment> alignedContent = new List<GUILayoutRowAlignment>();

		/// <summary>
		/// Initializes a new instance of the UI.GUIRowLayout class.
		/// </summary>
		/// <param name="settings">The settings.</param>
		/// <param name="bounds">The bounds.</param>
		public GUIRowLayout(GUIRowLayoutSettings settings, Rect bounds)
		{
			this.settings = settings;
			this.bounds = bounds;
			// Padding shrinks the usable area: x is the left edge, y the top, z the right and w
			// the bottom. Example: bounds (0,0,200,100) with padding (10,5,10,5) give
			// (10,5,180,90).
			this.bounds.x += this.settings.padding.x;
			this.bounds.y += this.settings.padding.y;
			this.bounds.width -= this.settings.padding.x + this.settings.padding.z;
			this.bounds.height -= this.settings.padding.y + this.settings.padding.w;
		}

		/// <summary>
		/// Called when the content was changed.
		/// </summary>
		public override void ContentChanged()
		{
			this.alignedContent.Clear();
			this.MarkUpdate();
			if(this.content.Count > 0)
			{
				// Horizontal: each row takes fillCount items before a new one starts. For 5 items
				// and fillCount 2, the rows are [0,1],[2,3],[4].
				if(ColumnFill.Horizontal == this.settings.filling)
				{
					GUILayoutRowAlignment row = new GUILayoutRowAlignment();
					this.alignedContent.Add(row);
					for(int i = 0; i < this.content.Count; ++i)
					{
						if(row.Count == this.settings.fillCount)
						{
							row = new GUILayoutRowAlignment();
							this.alignedContent.Add(row);
						}
						row.Add(this.content[i]);
					}
				}
				else
				{
					// Vertical: item i goes to row i mod fillCount, and rows are created on first
					// use, so fillCount is the row count. For 5 items and fillCount 2, the rows
					// are [0,2,4],[1,3].
					int current = 0;
					for(int i = 0; i < this.content.Count; ++i)
					{
						if(current >= this.alignedContent.Count)
						{
							this.alignedContent.Add(new GUILayoutRowAlignment());
						}
						this.alignedContent[current].Add(this.content[i]);
						++current;
						if(current == this.settings.fillCount)
						{
							current = 0;
						}
					}
				}
				// Reverses the item order inside every row.
				if(this.settings.invertHorizontal)
				{
					for(int i = 0; i < this.alignedContent.Count; ++i)
					{
						this.alignedContent[i].content.Reverse();
					}
				}
				// Reverses the order of the rows themselves.
				if(this.settings.invertVertical)
				{
					this.alignedContent.Reverse();
				}
			}
		}

		/// <summary>
		/// Updates the placement.
		/// </summary>
		public override void UpdatePlacement()
		{
			// Nothing happens unless ContentChanged or another call has marked an update. With no
			// content, the mark is kept instead of cleared.
			if(this.markUpdate > 0)
			{
				if(this.content.Count > 0)
				{
					this.markUpdate = 0;
					Vector2 maxSize = Vector2.zero;
					Rect fullLayout = new Rect();
					Vector2 rSize = Vector2.zero;
					// Finds the widest and tallest item across all content, but only for the axes
					// whose align option is on. The other axis stays 0 in rSize.
					for(int i = 0; i < this.content.Count; ++i)
					{
						if(this.settings.alignColumnWidth && rSize.x < this.content[i].Bounds.width)
						{
							rSize.x = this.content[i].Bounds.width;
						}
						if(this.settings.alignRowHeight && rSize.y < this.content[i].Bounds.height)
						{
							rSize.y = this.content[i].Bounds.height;
						}
					}
					for(int r = 0; r < this.alignedContent.Count; ++r)
					{
						// Each row computes its size from rSize and spacing. The first row's
						// bounds start the overall rectangle, and later rows are merged into it.
						this.alignedContent[r].UpdateSizes(rSize, ref maxSize, this.settings.spacing, this.settings.alignColumnWidth);
						if(r == 0)
						{
							fullLayout = this.alignedContent[r].bounds;
						}
						else
						{
							ValueHelper.RectCombine(ref fullLayout, this.alignedContent[r].bounds);
						}
					}
					// Anchors the combined rows within the free space left in the padded bounds,
					// giving an offset relative to those bounds.
					fullLayout.x = GUIHelper.GetXAnchor(
						this.bounds.width - fullLayout.width, this.settings.anchor);
					fullLayout.y = GUIHelper.GetYAnchor(
						this.bounds.height - fullLayout.height, this.settings.anchor);
					for(int r = 0; r < this.alignedContent.Count; ++r)
					{
						// Moves each row by the padded origin plus the anchor offset. It also
						// shifts the row horizontally inside the widest row's width according to
						// rowAlignment.
						this.alignedContent[r].bounds.x +=
							this.bounds.x + fullLayout.x +
							GUIHelper.GetAlignment(
								fullLayout.width - this.alignedContent[r].bounds.width,
								this.settings.rowAlignment);
						this.alignedContent[r].bounds.y += this.bounds.y + fullLayout.y;
						this.alignedContent[r].UpdatePlacement(
							this.alignedContent[r].bounds.position, this.settings.spacing,
							this.settings.contentAnchor, this.settings.alignColumnWidth);
					}
				}
			}
		}
	}
	/// <summary>
	/// Default settings for horizontal layout.
	/// </summary>
	[ORKEditorSettingInfo("Row", "Arranges content in rows.")]
	public class GUIRowLayoutSettings : GUIBaseLayoutSettings
	{
		/// <summary>
		/// Where the whole block of rows sits within the padded bounds.
		/// </summary>
		[ORKEditorInfo(
			"Row Layout Settings",
			"Define how the row layout is arranged.")]
		[ORKEditorHelp("Anchor", "Select the anchor for placing the content within the available bounds.", "")]
		public TextAnchor anchor = TextAnchor.UpperLeft;
		[ORKEditorHelp("Padding", "The padding added at the borders of the available bounds - left (x), top (y), right (z) and bottom (w).", "")]
		public Vector4 padding = Vector4.zero;
		[ORKEditorHelp("Spacing", "The space between added content.\n" +
			"X = horizontal space\nY = vertical space", "")]
		public Vector2 spacing = Vector2.zero;
		[ORKEditorHelp("Filling", "Defines how the content will be filled into the row layout.\n" +
			"Either 'Vertical' or 'Horizontal'.", "")]
		[ORKEditorInfo(separator = true)]
		public ColumnFill filling = ColumnFill.Horizontal;
		/// <summary>
		/// With Horizontal filling this is the number of items per row; with Vertical filling it is
		/// the number of rows.
		/// </summary>
		[ORKEditorHelp("Fill Count", "Define the number of content per column/row.\n" +
			"Vertical: The number of content per column.\nHorizontal: The number of content per row.", "")]
		[ORKEditorLimit(1)]
		public int fillCount = 10;
		[ORKEditorHelp("Invert Horizontal", "Horizontal filling of a row will be reversed.", "")]
		public bool invertHorizontal = false;
		[ORKEditorHelp("Invert Vertical", "Vertical filling of a column will be reversed.", "")]
		public bool invertVertical = false;
		[ORKEditorHelp("Content Anchor", "Select the anchor for placing content in relation to other content in the same row.", "")]
		[ORKEditorInfo(separator = true)]
		public TextAnchor contentAnchor = TextAnchor.UpperLeft;
		/// <summary>
		/// Rows narrower than the widest row are shifted within its width using this alignment.
		/// </summary>
		[ORKEditorHelp("Row Alignment", "Select how rows of content will be aligned.\n" +
			"Rows will be aligned using the row with the highest width.", "")]
		public TextAlignment rowAlignment = TextAlignment.Left;
		[ORKEditorHelp("Align Row Height", "The height of all rows will be aligned to the highest row height.", "")]
		public bool alignRowHeight = false;
		[ORKEditorHelp("Align Column Width", "The width of all columns will be aligned to the highest column width.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public bool alignColumnWidth = false;

		/// <summary>
		/// Creates the layout instance.
		/// </summary>
		/// <returns>The created instance.</returns>
		/// <param name="bounds">The bounds.</param>
		public override GUIBaseLayout Create(Rect bounds)
		{
			// Each call builds a new layout that uses this settings object and the given bounds.
			return new GUIRowLayout(this, bounds);
		}
	}
}
