/*
 * Adds a status value selection (an ID, default 0) to the inherited status value change event
 * settings.
 */
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Status value change event.
	/// </summary>
	public class CombatantStatusValueChangeEvent : StatusValueChangeEvent
	{
		[ORKEditorHelp("Status Value", "Select the status value the event will be used for.", "")]
		[ORKEditorInfo(ORKDataType.StatusValue)]
		public int statusID = 0;
	}
}
