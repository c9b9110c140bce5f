/*
 * Holds how several GUI boxes of one HUD are positioned, and applies that choice to each box.
 * SetBoxOffset places boxes for the two offset modes, GetLayout supplies a GUI layout only in
 * GUILayout mode, and None leaves the boxes as defined.
 */
using System;
using MivoDor.UI;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Serializable layout data; type decides which of the other fields are used.
	/// </summary>
	public class HUDLayoutSettings : BaseData
    {
		/// <summary>
		/// GUI layout.
		/// </summary>
		[ORKEditorLayout("type", HUDLayoutType.GUILayout, endCheckGroup=true, autoInit=true)]
		public GUILayoutSelection layout;

		/// <summary>
		/// Layout mode that SetBoxOffset and GetLayout branch on.
		/// </summary>
		[ORKEditorHelp("Multi-Box Layout", "Select how multiple GUI boxes will be placed:\n" +
				"- Offset: Adds an offset to each GUI box.\n" +
				"- Relative Offset: Adds an offset based on the position of the previous GUI box.\n" +
				"- GUI Layout: Uses a defined GUI layout to place the GUI boxes, ignores the position and anchor of the added GUI boxes.\n" +
				"- None: No layout changes, uses the GUI boxes as they are defined.", "")]
		/// <summary>
		/// Multi-Box layout.
		/// </summary>
		public HUDLayoutType type = HUDLayoutType.Offset;
		/// <summary>
		/// Used by both offset modes: multiplied by the box index for Offset, applied as-is for
		/// RelativeOffset.
		/// </summary>
		[ORKEditorHelp("Offset", "The offset added to the position per GUI box.", "")]
		[ORKEditorLayout(new string[]{"type", "type"}, new object[]{HUDLayoutType.Offset, HUDLayoutType.RelativeOffset}, needed=Needed.One, endCheckGroup=true)]
		/// <summary>
		/// The offset.
		/// </summary>
		public Vector2 offset = new Vector2(0f, 50f);
		/// <summary>
		/// Corner of the previous box that the next box is placed relative to, in RelativeOffset
		/// mode.
		/// </summary>
		[ORKEditorHelp("Relative To", "Select the corner of the GUI box an additional box's position will be relative to.", "")]
		[ORKEditorLayout("type", HUDLayoutType.RelativeOffset, endCheckGroup=true)]
		/// <summary>
		/// The relative value.
		/// </summary>
		public TextAnchor relativeTo = TextAnchor.UpperLeft;
		
		/// <summary>
		/// Leaves layout null, so GetLayout returns null even if type is later set to GUILayout.
		/// </summary>
		public HUDLayoutSettings()
		{
		}
		
		public HUDLayoutSettings(HUDLayoutType type)
		{
			this.type = type;
			if(HUDLayoutType.GUILayout == this.type)
			{
				// The selection is created only for GUILayout.
				this.layout = new GUILayoutSelection();
			}
		}
		
		/// <summary>
		/// Gets the GUI layout.
		/// </summary>
		/// <returns>The GUI layout.</returns>
		public GUIBaseLayout GetLayout()
		{
			if(HUDLayoutType.GUILayout == this.type && this.layout != null)
			{
				return this.layout.GetScreen();
			}
			// Null for every non-GUILayout type or an unset selection.
			return null;
		}
		
		/// <summary>
		/// Sets the box offset.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="box">Box.</param>
		/// <param name="previousBox">Previous box.</param>
		public void SetBoxOffset(int index, GUIBox box, GUIBox previousBox)
		{
			if(this.type == HUDLayoutType.Offset)
			{
				// Offset scales with index: (0,50) at index 2 gives (0,100), and index 0 gives
				// zero.
				box.BaseOffset = offset * index;
			}
			else if(HUDLayoutType.RelativeOffset == this.type)
			{
				// Relative mode uses the unscaled offset from the previous box's chosen corner.
				box.BaseOffset = this.offset;
				box.SetRelativeTo(previousBox, this.relativeTo);
			}
		}
	}
}
