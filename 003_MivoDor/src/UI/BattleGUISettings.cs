/*
 * Holds battle GUI settings for showing loot after a battle.
 * LayoutScreenCustomLootNotificationSettings orders and times a loot notification, embeds a
 * LayoutScreenLootBox for how each loot entry is shown, and turns its custom loot entries into
 * shortcuts. LayoutScreenLootBox describes the box per loot item and hands out a quantity fader
 * only when counting is on. LootDialogueSettings keeps a polymorphic settings object in step with
 * a type name string, carrying stored data across a type switch, and decides from the battle
 * outcome whether the dialogue is used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Define the custom loot box used for a notification.
	/// </summary>
	public class LayoutScreenCustomLootNotificationSettings : BaseData
	{
        //settings (mcd = generated settings mark)
        /***mcd***/ //container
		
		[ORKEditorHelpAttribute("Display Index", "Defines in which order the different notifications will be dispalyed:\n" +
			"1: First\n2: Second\n3: Third", "")]
		[ORKEditorLimitAttribute(1, 3)]
		public int displayIndex = 3;

		[ORKEditorHelpAttribute("Wait", "Wait for this notification to close before displaying the next notification.", "")]
		public bool wait = false;

		/// <summary>
		/// Given in seconds; with addDelay on (the default) it counts from the previous
		/// notification, otherwise from when the layout screen is shown.
		/// </summary>
		[ORKEditorHelpAttribute("Delay (s)", "The time in seconds showing the first loot GUI box will be delayed.", "")]
		[ORKEditorInfoAttribute(separator = true)]
		public float delay = 0f;
		
		[ORKEditorHelpAttribute("Add Delay", "The delay will be counted after the previous notification.\n" +
			"If disabled, the delay is counted after showing the layout screen.", "")]
		[ORKEditorInfoAttribute(indent = true)]
		public bool addDelay = true;

		/// <summary>
		/// Spacing between consecutive loot boxes within this one notification, as opposed to
		/// delay, which comes before the first box.
		/// </summary>
		[ORKEditorHelpAttribute("Time Between (s)", "The time in seconds between displaying two loot GUI boxes.", "")]
		public float timeBetween = 0f;

		// loot display
		[ORKEditorInfoAttribute(separator = true, labelText = "Display Settings")]
		public LayoutScreenLootBox loot = new LayoutScreenLootBox();

		[ORKEditorInfoAttribute(separator = true)]
		[ORKEditorArrayAttribute(false, "Add Background", "Adds a background image.", "",
			"Remove", "Removes this background image.", "", isCopy = true, isMove = true,
			foldout = true, foldoutText = new string[] {"Background Image", "Define the background image that will be displayed.", ""})]
		public BackgroundImage[] background = new BackgroundImage[0];

		// custom loot
		[ORKEditorInfoAttribute(separator = true)]
		[ORKEditorArrayAttribute(false, "Add Custom Loot", "Adds a custom loot.", "",
			"Remove", "Removes this custom loot.", "", isCopy = true, isMove = true,
			foldout = true, foldoutText = new string[] {"Custom Loot", "Define the content and conditions of the custom loot.\n" +
			"Please note that custom loot is only displayed and doesn't change anything.", ""})]
		public CustomLootSettings[] customLoot = new CustomLootSettings[0];
		
		/***mcd***/ //endcontainer
        //end/settings

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.LayoutScreenCustomLootNotificationSettings"/> class.
		/// </summary>
		public LayoutScreenCustomLootNotificationSettings()
		{ }
		
		/// <summary>
		/// Gets the custom loot.
		/// </summary>
		/// <returns>The custom loot.</returns>
		public List<CustomLootShortcut> GetCustomLoot()
		{
			// A new list on every call, so the caller owns it; with no entries, or none passing
			// its check, it comes back empty, not null.
			List<CustomLootShortcut> list = new List<CustomLootShortcut>();
			for (int i = 0; i < this.customLoot.Length; i++)
			{
				// Check is evaluated on each call, so the result can change between calls; entries
				// keep their array order, and only passing ones are turned into shortcuts.
				if (this.customLoot[i].Check())
				{
					list.Add(this.customLoot[i].Create());
				}
			}
			return list;
		}
	}

	/// <summary>
	/// Define a GUI box used to display loot.
	/// </summary>
	public class LayoutScreenLootBox : BaseData
	{
		#region Fields
		
		/// <summary>
		/// One box of this type is used for each individual loot entry, not one for the whole loot
		/// list.
		/// </summary>
		[ORKEditorHelpAttribute("GUI Box", "Select the GUI box used to display each individual loot item.", "")]
		[ORKEditorInfoAttribute(ORKDataType.GUIBox)]
		public int boxID;

		[ORKEditorHelpAttribute("HUD", "Select the HUD that will be used.\n" +
			"Only 'Tooltip' type HUDs are allowed.", "")]
		public int hudID;

		// layout
		public GUILayoutSelection layout;

		[ORKEditorHelpAttribute("Show Tooltip", "Show a tooltip when the cursor is over a loot's GUI box.", "")]
		public bool showTooltip;

		// count
		[ORKEditorHelpAttribute("Count to Quantity", "Count to the loot's quantity over time.\n" +
			"Counting starts at 1.", "")]
		public bool countToQuantity;

		/// <summary>
		/// Only relevant while countToQuantity is on; together with quantityTime it feeds the fader
		/// built in GetQuantityFader.
		/// </summary>
		[ORKEditorHelpAttribute("Interpolation", "The interpolation used for counting.", "")]
		[ORKEditorInfoAttribute(indent = true)]
		[ORKEditorLayoutAttribute("countToQuantity", true)]
		public EaseType quantityInterpolate;

		[ORKEditorHelpAttribute("Time (s)", "The time in seconds used for counting.", "")]
		[ORKEditorInfoAttribute(indent = true)]
		[ORKEditorLayoutAttribute(endCheckGroup = true)]
		public float quantityTime;

		#endregion
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.LayoutScreenLootBox"/> class.
		/// </summary>
		public LayoutScreenLootBox()
		{
			// Defaults: box and HUD 0, no tooltip, counting off, linear easing over 1 second, so
			// turning counting on without editing the time counts over one second.
			this.boxID = 0;
			this.hudID = 0;
			this.layout = new GUILayoutSelection();
			this.showTooltip = false;

			this.countToQuantity = false;
			this.quantityInterpolate = EaseType.Linear;
			this.quantityTime = 1f;
		}

		/// <summary>
		/// Gets the quantity fader.
		/// </summary>
		/// <returns>The quantity fader.</returns>
		public FloatFader GetQuantityFader()
		{
			// A fresh fader per call lets each loot box count on its own; null means no counting
			// and must be handled by the caller.
			if (this.countToQuantity)
			{
				return new FloatFader(this.quantityInterpolate, this.quantityTime);
			}
			return null;
		}
	}

	/// <summary>
	/// Loot dialogue settings.
	/// </summary>
	public class LootDialogueSettings : BaseData
	{
        //settings (mcd = generated settings mark)
        /***mcd***/ //container
		
		[ORKEditorHelpAttribute("Loot Dialogue Type", "Select which type of loot dialogue is used:", "")]
		[ORKEditorInfoAttribute(settingBaseType = typeof(BaseLootDialogueSettings), settingAutoSetup = "settings")]
		public string type = typeof(SimpleLootDialogueSettings).ToString();
		
		// outcome
		[ORKEditorHelpAttribute("Victory", "When the player won the battle.", "")]
		[ORKEditorInfoAttribute(separator = true, labelText = "Battle Outcome", label = new string[] {"Select for which battle outcome this loot dialogue will be used."})]
		public bool onVictory = true;

		[ORKEditorHelpAttribute("Escape", "When the player escaped the battle.", "")]
		public bool onEscape = true;

		[ORKEditorHelpAttribute("Defeat", "When the player was defeated.", "")]
		public bool onDefeat = true;

		[ORKEditorHelpAttribute("Leave Arena", "When the player escapes by leaving the battle arena.", "")]
		public bool onLeaveArena = true;

		/// <summary>
		/// Checked before any outcome flag in CheckOutcome, so it can enable the dialogue whatever
		/// the outcome.
		/// </summary>
		[ORKEditorHelpAttribute("Immediate Collection", "When the current battle system is set up to collect battle gains immediately.", "")]
		public bool onImmediateCollection = true;
		
		// settings
		[ORKEditorInfoAttribute(separator = true)]
		public BaseLootDialogueSettings settings = new SimpleLootDialogueSettings();
		
		/***mcd***/ //endcontainer
        //end/settings

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.LootDialogueSettings"/> class.
		/// </summary>
		public LootDialogueSettings()
		{ }
		
		/// <summary>
		/// Editor auto setup.
		/// </summary>
		/// <param name="fieldName">Field name.</param>
		public override void EditorAutoSetup(string fieldName)
		{
			// Rebuilds only when the settings object is missing or doesn't match the selected type
			// name; otherwise the current instance is left as it is.
			if (this.settings == null || !this.settings.IsType(this.type))
			{
				// Saves the old object's data before it is replaced so matching fields carry over
				// to the new type; null when there is nothing to keep.
				DataObject data = (this.settings != null ? this.settings.GetData() : null);
				
				object newType = ReflectionTypeHandler.Instance.CreateInstance(this.type, typeof(BaseLootDialogueSettings));
				
				// The created object is type-checked because creating from a name string can fail
				// or give another type.
				if (newType is BaseLootDialogueSettings)
				{
					this.settings = (BaseLootDialogueSettings)newType;
					this.settings.SetData(data);
				}
				else
				{
					// Fallback when the type name can't produce loot dialogue settings: use the
					// simple settings and rewrite type to match, so the string and the instance
					// agree and later calls don't retry the bad name.
					this.settings = new SimpleLootDialogueSettings();
					this.settings.SetData(data);
					this.type = this.settings.GetType().ToString();
				}
			}
		}
		
		/// <summary>
		/// Checks the outcome and immediate collection settings.
		/// </summary>
		/// <returns><c>true</c> if the battle outcome is selected, <c>false</c> otherwise.</returns>
		public bool CheckOutcome(bool immediateCollection)
		{
			// Immediate collection wins first: with immediateCollection and onImmediateCollection
			// both true this returns true even for a Defeat with onDefeat false; if
			// onImmediateCollection is false it falls through to the outcome checks.
			if (immediateCollection && this.onImmediateCollection)
			{
				return true;
			}
			else if (BattleOutcome.Victory == ORK.Battle.Outcome)
			{
				return this.onVictory;
			}
			else if (BattleOutcome.Escape == ORK.Battle.Outcome)
			{
				return this.onEscape;
			}
			else if (BattleOutcome.Defeat == ORK.Battle.Outcome)
			{
				return this.onDefeat;
			}
			else if (BattleOutcome.LeaveArena == ORK.Battle.Outcome)
			{
				return this.onLeaveArena;
			}

			// Any outcome other than the four handled above disables the dialogue.
			return false;
		}
	}
}
