using System.Collections.Generic;
using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// An element of a tooltip HUD: information, level points or durability of the content.
	/// </summary>
	public class HUDTooltip : HUDElement
	{
		[ORKEditorHelp("Type", "Select what the element displays:\n" +
			"- Information: Texts about the content.\n- Level Points: The level points of the content.\n" +
			"- Durability: The durability of the content.", "")]
		[ORKEditorInfo(separator = true)]
		public HUDShortcutValueType type = HUDShortcutValueType.Information;

		[ORKEditorLayout("type", HUDShortcutValueType.Information, endCheckGroup = true, autoInit = true)]
		public InformationTooltipHUD information;

		[ORKEditorLayout("type", HUDShortcutValueType.LevelPoints, endCheckGroup = true, autoInit = true)]
		public LevelPointsTooltipHUD levelPoints;

		[ORKEditorLayout("type", HUDShortcutValueType.Durability, endCheckGroup = true, autoInit = true)]
		public DurabilityTooltipHUD durability;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.HUDTooltip"/> class.
		/// </summary>
		public HUDTooltip()
		{
		}

		/// <summary>
		/// Creates the labels of the element for a content.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="label">The created labels.</param>
		/// <param name="bounds">The bounds of the element.</param>
		/// <param name="content">The content.</param>
		/// <param name="combatant">The combatant.</param>
		public void CreateLabels(GUIBox box, out List<BaseLabel> label, Rect bounds, IContentSimple content, Combatant combatant)
		{
			if(HUDShortcutValueType.LevelPoints == this.type)
			{
				this.levelPoints.CreateLabels(box, out label, content, combatant, bounds);
			}
			else if(HUDShortcutValueType.Durability == this.type)
			{
				this.durability.CreateLabels(box, out label, content, combatant, bounds);
			}
			else
			{
				this.information.CreateLabels(box, out label, content, combatant, bounds);
			}
		}

		/// <summary>
		/// Creates the labels of the element in the editor.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="label">The created labels.</param>
		/// <param name="bounds">The bounds of the element.</param>
		/// <param name="combatant">The combatant.</param>
		public override void CreateLabelsEditor(GUIBox box, out List<BaseLabel> label, Rect bounds, Combatant combatant)
		{
			if(HUDShortcutValueType.LevelPoints == this.type)
			{
				this.levelPoints.CreateLabelsEditor(box, out label, combatant, bounds);
			}
			else if(HUDShortcutValueType.Durability == this.type)
			{
				this.durability.CreateLabelsEditor(box, out label, combatant, bounds);
			}
			else
			{
				this.information.CreateLabelsEditor(box, out label, combatant, bounds);
			}
		}

		/// <summary>
		/// Sets the flags if the element shows times that change each tick.
		/// </summary>
		/// <param name="statusEffect">Set to true for status effect times.</param>
		/// <param name="reuseTime">Set to true for reuse times.</param>
		public void CheckTimeUpdate(ref bool statusEffect, ref bool reuseTime)
		{
			if(HUDShortcutValueType.Information == this.type)
			{
				this.information.CheckTimeUpdate(ref statusEffect, ref reuseTime);
			}
		}
	}
}
