using System.Collections.Generic;
using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// An element showing information, level points or durability of a shortcut, e.g. in an
	/// inventory list.
	/// </summary>
	public class HUDLevelPoints : HUDElement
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
		/// Initializes a new instance of the <see cref="MivoDor.HUDLevelPoints"/> class.
		/// </summary>
		public HUDLevelPoints()
		{
		}

		/// <summary>
		/// Creates the labels of the element for a shortcut.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="label">The created labels.</param>
		/// <param name="bounds">The bounds of the element.</param>
		/// <param name="shortcut">The shortcut.</param>
		/// <param name="combatant">The combatant.</param>
		public void CreateLabel(GUIBox box, out List<BaseLabel> label, Rect bounds, IShortcut shortcut, Combatant combatant)
		{
			if(HUDShortcutValueType.LevelPoints == this.type)
			{
				this.levelPoints.CreateLabels(box, out label, shortcut, combatant, bounds);
			}
			else if(HUDShortcutValueType.Durability == this.type)
			{
				this.durability.CreateLabels(box, out label, shortcut, combatant, bounds);
			}
			else
			{
				this.information.CreateLabels(box, out label, shortcut, combatant, bounds);
			}
		}
	}
}
