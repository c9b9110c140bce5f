using System.Collections.Generic;

using MivoDor;
using MivoDor.UI;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Project: ORK Framework<br />
	/// Namespace: MivoDor.UI<br />
	/// Class: DurabilityTooltipHUD<br />
	/// <br />
	/// Tooltip HUD settings for a durability/research bar.<br />
	/// </summary>
	public class DurabilityTooltipHUD: BaseData
	{
		/// <summary>
		/// The value bar.
		/// </summary>
		public ValueBar bar = new ValueBar();
		
		/// <summary>
		/// Creates a new DurabilityTooltipHUD instance.
		/// </summary>
		public DurabilityTooltipHUD()
		{
		}
		
		/// <summary>
		/// Creates the tooltip's HUD labels using this data.
		/// </summary>
		/// <param name="box">GUI Box used for the tooptip.</param>
		/// <param name="label">Used label list.</param>
		/// <param name="tooltip">The content from the menu.</param>
		/// <param name="combatant">The currently selected combatant.</param>
		/// <param name="bounds">The HUD bounds.</param>
		public void CreateLabels(GUIBox box,
			out List<BaseLabel> label, IContentSimple tooltip, Combatant combatant, Rect bounds)
		{
			// The label list stays null for content that is neither equipment nor research, and
			// for equipment without durability.
			label = null;
			if(tooltip is EquipShortcut)
			{
				EquipShortcut shortcut = (EquipShortcut)tooltip;
				// A durability of -1 means the equipment has no durability, so no bar is drawn.
				if(shortcut.Durability != -1)
				{
					label = new List<BaseLabel>();
					this.bar.Create(ref label, bounds, shortcut.Durability, shortcut.Durability,
						0, shortcut.MaxDurability);
				}
			}
			else if(tooltip is ResearchItem)
			{
				ResearchItem shortcut = (ResearchItem)tooltip;
				label = new List<BaseLabel>();
				// Without a research time limit the maximum equals the current count, so the bar
				// always shows as full.
				this.bar.Create(ref label, bounds, shortcut.ResearchCount, shortcut.ResearchCount,
					0, shortcut.Setting.IsResearchTimeLimited == true
						? shortcut.Setting.ResearchTimes : shortcut.ResearchCount);
			}
		}
		
		/// <summary>
		/// Creates the tooltip's HUD labels using this data within the game editor.
		/// </summary>
		/// <param name="box">GUI Box used for the tooptip.</param>
		/// <param name="label">Used label list.</param>
		/// <param name="combatant">The currently selected combatant.</param>
		/// <param name="bounds">The HUD bounds.</param>
		public void CreateLabelsEditor(GUIBox box,
			out List<BaseLabel> label, Combatant combatant, Rect bounds)
		{
			label = new List<BaseLabel>();
			// The editor preview shows a fixed half-full bar, 50 of 100.
			this.bar.Create(ref label, bounds, 50, 50, 0, 100);
		}
	}
}
