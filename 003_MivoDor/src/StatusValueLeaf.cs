/*
 * An upgrade that adds a fixed change to one status value. Learn checks CanLearn, consumes the
 * costs, raises base and current value by change and marks the combatant's status for reset.
 * GetShortcut wraps the leaf with the combatant's status value and a display type, which
 * StatusDevelopment.GetUpgrade uses for menu display. Optional per-language descriptions can
 * replace the status value's description when costs or requirements block the upgrade.
 */
using System;

namespace MivoDor
{
	/// <summary>
	/// Describes the base settings of an upgrade of a status value.
	/// </summary>
	public class StatusValueLeaf : DevelopmentLeaf
	{
		/// <summary>
		/// Creates a new instance of StatusValueLeaf.
		/// </summary>
		public StatusValueLeaf()
		{
			this.statusID = 0;
			this.change = 1;
			
			this.showFlyingText = true;
			this.showConsole = true;

			this.ownCostDescription = false;
			this.ownReqDescription = false;
		}

		
		[ORKEditorHelp("Status Value", "Select the status value that can be upgraded.", "")]
		public int statusID;

		/// <summary>
		/// Added to both the base and the current value on each learn.
		/// </summary>
		[ORKEditorHelp("Change", "Define the value added to the status value.", "")]
		public int change;
		
		[ORKEditorHelp("Show Flying Text", "The status value's change flying text will be displayed (if defined).", "")]
		public bool showFlyingText;
		
		[ORKEditorHelp("Show Console", "The changes will be displayed in the console.", "")]
		public bool showConsole;
		
		[ORKEditorHelp("Own Cost Description", "Override the description of the status value if it can't be upgraded due to the upgrade costs.", "")]
		[ORKEditorInfo("Costs Description", "The description of the status value can optionally be overridden by this upgrade.", "")]
		public bool ownCostDescription;
		/// <summary>
		/// Shown only when ownCostDescription is on; the editor sizes it to one text per language.
		/// </summary>
		[ORKEditorHelp("Description", "The description used for the upgrade when it can't be used due to the upgrade costs.", "")]
		[ORKEditorInfo(endFoldout = true, isTextArea = true)]
		[ORKEditorArray(foldout = true, languageFoldout = true, dataType = ORKDataType.Context)]
		[ORKEditorLayout("ownCostDescription", true, autoInit = true, autoLangSize = true,
		                 endCheckGroup = true)]
		public string[] costDescription;
		
		[ORKEditorHelp("Own Requirement Description", "Override the description of the status value if it can't be upgraded due to the requirements.", "")]
		[ORKEditorInfo("Requirements Description", "The description of the status value can optionally be overridden by this upgrade.", "")]
		public bool ownReqDescription;
		[ORKEditorHelp("Description", "The description used for the upgrade when it can't be used due to the requirements.", "")]
		[ORKEditorInfo(endFoldout = true, isTextArea = true)]
		[ORKEditorArray(foldout = true, languageFoldout = true, dataType = ORKDataType.Context)]
		[ORKEditorLayout("ownReqDescription", true, autoInit = true, autoLangSize = true,
		                 endCheckGroup = true)]
		public string[] reqDescription;


		public override void SetData(DataObject data)
		{
			base.SetData(data);
			
			// A bool stored under 'showNotification' overrides showFlyingText after the base load;
			// without that key the loaded value stays.
			if(data.Contains<bool>("showNotification"))
			{
				data.Get("showNotification", ref this.showFlyingText);
			}
		}
		

		/// <summary>
		/// Learns/upgrades the status value.
		/// </summary>
		/// <param name="combatant">The combatant to enhance.</param>
		public override void Learn(Combatant combatant)
		{
			if(this.CanLearn(combatant))
			{
				// Costs are consumed only once CanLearn passes and before the value changes, so a
				// failed check costs nothing.
				this.ConsumeCosts(combatant);
				
				// Raising the base and the current value together keeps the gain after status
				// resets. Example: change 1 on base 10 gives base 11 and current value plus 1,
				// with flying text and console output per this leaf's flags.
				combatant.Status[this.statusID].AddBaseValueAccess(this.change);
				combatant.Status[this.statusID].AddValueAccess(this.change, false, false, false, false,
				                                               this.showFlyingText, this.showConsole, null);
				// Marks the combatant's status for reset after the base value has changed.
				combatant.Status.MarkResetStatus();
			}
		}

		public override IShortcut GetShortcut(Combatant combatant, UpgradeDisplayType displayType)
		{
			// The shortcut refers to this leaf and the combatant's entry for statusID, with the
			// display type chosen by the caller.
			return new StatusValueLeafShortcut(this, combatant.Status[this.statusID], displayType);
		}
	}
}
