using System.Collections.Generic;
using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// An element showing information, level points or durability of a shortcut, e.g. in an
	/// inventory list.
	/// </summary>
	public class HUDLevelPoints : HUDTooltip
	{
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
			this.CreateLabels(box, out label, bounds, shortcut, combatant);
		}
	}
}
