/*
 * Holds editor-set options for combatant notifications on a layout screen, adding display order,
 * timing, layout and background images to the gains text settings. SetData first loads the base
 * data, then reads an optional "delayAfterLoot" value into addDelay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using MivoDor;

namespace MivoDor.UI
{
	public class LayoutScreenCombatantNotificationSettings : CombatantGainsText
	{
		/// <summary>
		/// The editor limit keeps this value between 1 and 3, and it defaults to 2.
		/// </summary>
		[ORKEditorHelp("Display Index", "Defines in which order the different notifications will be dispalyed:" +
		    "\n1: First\n2: Second\n3: Third", "")]
		[ORKEditorLimit(1,3)]
		public int displayIndex = 2;
		[ORKEditorHelp("Wait",
		    "Wait for this notification to close before displaying the next notification.", "")]
		public bool wait = false;
		[ORKEditorHelp("Delay (s)",
		    "The time in seconds showing the first combatant GUI box will be delayed.", "")]
		[ORKEditorInfo(separator = true)]
		public float delay = 0;
		[ORKEditorHelp("Add Delay", "The delay will be counted after the previous notification." +
		    "\nIf disabled, the delay is counted after showing the layout screen.", "")]
		[ORKEditorInfo(indent = true)]
		public bool addDelay = true;
		[ORKEditorHelp("Time Between (s)",
		    "The time in seconds between displaying two combatant GUI boxes.", "")]
		public float timeBetween = 0;
		[ORKEditorInfo(separator = true)]
		public GUILayoutSelection layout = new GUILayoutSelection();
		
		[ORKEditorInfo(separator = true)]
		[ORKEditorArray(false, "Add Background",
		    "Adds a background image.", "", "Remove", "Removes this background image.", "",
		    isCopy = true, isMove = true,
		    foldout = true, foldoutText = new string[]
		    {"Background Image","Define the background image that will be displayed.",""})]
		public BackgroundImage[] background = new BackgroundImage[0];
		
		public LayoutScreenCombatantNotificationSettings() : base()
		{
		}
		
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// addDelay is overwritten only when the key is present. Otherwise it keeps its default
			// of true or whatever base.SetData set.
			if (data.Contains<bool>("delayAfterLoot"))
			{
				data.Get("delayAfterLoot", ref this.addDelay);
			}
		}
	}
}
