using System;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The status effect flying text settings.
	/// </summary>
	public class StatusEffectFlyingTextSettings : BaseData
	{
		[ORKEditorHelp("Show Add", "Show an add flying text.", "")]
		[ORKEditorInfo("Add Flying Text", "The flying text is displayed when a status effect is applied to a combatant.", "")]
		public bool useAddFlyingText = false;
		[ORKEditorInfo(separator = true, endFoldout = true)]
		[ORKEditorLayout("useAddFlyingText", true, endCheckGroup = true, autoInit = true,
			constTypes = new Type[]{typeof(string)}, constValues = new object[]{"%"})]
		public FlyingTextSettings addTextSettings;
		[ORKEditorHelp("Show Miss", "Show a miss flying text.", "")]
		[ORKEditorInfo("Miss Flying Text", "The flying text is displayed when a status effect failed to be applied to a combatant " +
			"(e.g. due to hit chance or immunity).", "")]
		public bool useMissFlyingText = false;
		[ORKEditorInfo(separator = true, endFoldout = true)]
		[ORKEditorLayout("useMissFlyingText", true, endCheckGroup = true, autoInit = true,
			constTypes = new Type[]{typeof(string)}, constValues = new object[]{"%"})]
		public FlyingTextSettings missTextSettings;
		[ORKEditorHelp("Show Remove", "Show a remove flying text.", "")]
		[ORKEditorInfo("Remove Flying Text", "The flying text is displayed when a status effect is removed from a combatant.", "")]
		public bool useRemoveFlyingText = false;
		[ORKEditorInfo(separator = true, endFoldout = true)]
		[ORKEditorLayout("useRemoveFlyingText", true, endCheckGroup = true, autoInit = true,
			constTypes = new Type[]{typeof(string)}, constValues = new object[]{"%"})]
		public FlyingTextSettings removeTextSettings;


		/// <summary>
		/// Shows the add flying text.
		/// </summary>
		/// <param name="info">The flying text info.</param>
		/// <param name="combatant">The combatant.</param>
		/// <param name="content">The content (may be not used), or null.</param>
		public void ShowAdd(string info, Combatant combatant, IContent content)
		{
			// The text is skipped if its flag is off or its settings were never created. This
			// happens because autoInit only fills the settings once the flag is enabled in the
			// editor.
			if (this.useAddFlyingText
				&& this.addTextSettings != null)
			{
				// No target object is passed, so the text is placed from the combatant.
				this.addTextSettings.ShowText(info, combatant, null, content);
			}
		}
		/// <summary>
		/// Shows the miss flying text.
		/// </summary>
		/// <param name="info">The flying text info.</param>
		/// <param name="combatant">The combatant.</param>
		/// <param name="content">The content (may be not used), or null.</param>
		public void ShowMiss(string info, Combatant combatant, IContent content)
		{
			// Same guard as for the add text. Both the miss flag and its settings are needed.
			if (this.useMissFlyingText
				&& this.missTextSettings != null)
			{
				this.missTextSettings.ShowText(info, combatant, null, content);
			}
		}
		/// <summary>
		/// Shows the remove flying text.
		/// </summary>
		/// <param name="info">The flying text info.</param>
		/// <param name="combatant">The combatant.</param>
		/// <param name="content">The content (may be not used), or null.</param>
		public void ShowRemove(string info, Combatant combatant, IContent content)
		{
			// Same guard as for the add text. Both the remove flag and its settings are needed.
			if (this.useRemoveFlyingText
				&& this.removeTextSettings != null)
			{
				this.removeTextSettings.ShowText(info, combatant, null, content);
			}
		}
	}
}
