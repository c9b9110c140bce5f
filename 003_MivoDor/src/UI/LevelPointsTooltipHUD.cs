/*
 * Creates a value bar label list for tooltips. Abilities and equipment that can level up show
 * their points between their minimum and maximum. Research items show progress from 0 to their
 * duration. Any other content, and content that cannot level up, leaves the label null. The editor
 * variant draws a fixed sample bar.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MivoDor.UI
{
    public class LevelPointsTooltipHUD : BaseData
	{
		/// <summary>
		/// The bar.
		/// </summary>
		public ValueBar bar = new ValueBar();
		
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public LevelPointsTooltipHUD()
		{
		}
        
        /// <summary>
        /// Creates the labels, including formatting and text replacement.
        /// </summary>
        /// <param name="box">GUI Box.</param>
        /// <param name="label">Label.</param>
        /// <param name="tooltip">Tooltip.</param>
        /// <param name="combatant">Combatant.</param>
        /// <param name="bounds">Bounds.</param>
        public void CreateLabels(GUIBox box, out List<BaseLabel> label, IContentSimple tooltip, Combatant combatant, Rect bounds)
		{
			// The out parameter must be set on every path. A null label means there is no bar to
			// show for this tooltip.
			label = null;
            if (tooltip is AbilityShortcut)
            {
                AbilityShortcut ability = (AbilityShortcut)tooltip;
                if (ability.CanLevelUp())
                {
                    label = new List<BaseLabel>();
                    // For example, 30 points with min 20 and max 50 draws a bar for 30 within the
                    // range 20 to 50. The current points are passed for both value arguments.
                    this.bar.Create(ref label, bounds, ability.LevelPoints, ability.LevelPoints, ability.MinLevelPoints, ability.MaxLevelPoints);
                }
                // The early return keeps a non-levelable ability with a null label.
                return;
            }
            else if (tooltip is EquipShortcut)
            {
                EquipShortcut equipment = (EquipShortcut)tooltip;
                if (equipment.CanLevelUp())
                {
                    label = new List<BaseLabel>();
                    this.bar.Create(ref label, bounds, equipment.LevelPoints, equipment.LevelPoints, equipment.MinLevelPoints, equipment.MaxLevelPoints);
                }
                return;
            }
            else if (tooltip is ResearchItem)
            {
                ResearchItem research = (ResearchItem)tooltip;
                label = new List<BaseLabel>();
                // Research is always drawn, with no level check, from 0 up to its duration. For
                // example, progress 3 of duration 12 fills a quarter of the range.
                this.bar.Create(ref label, bounds, research.ProgressValue, research.ProgressValue, 0, research.DurationValue);
            }
        }

        /// <summary>
        /// Editor use.
        /// </summary>
        /// <param name="box">Box.</param>
        /// <param name="label">Label.</param>
        /// <param name="combatant">Combatant.</param>
        /// <param name="bounds">Bounds.</param>
        public void CreateLabelsEditor(GUIBox box, out List<BaseLabel> label, Combatant combatant, Rect bounds)
        {
            // The sample values, 10 in 0 to 100, are the same level numbers the information
            // tooltip preview uses.
            label = new List<BaseLabel>();
            this.bar.Create(ref label, bounds, 10, 10, 0, 100);
        }
	}
}
