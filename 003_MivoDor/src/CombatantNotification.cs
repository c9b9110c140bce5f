/*
 * Shows a notification about a combatant. Its text and optional title have name, type, class and
 * level codes filled in, and the box can be anchored to the combatant or one of its child objects
 * before it is queued under the player group key.
 */
namespace MivoDor
{
	using MivoDor;
	using UnityEngine;
	
	/// <summary>
	/// Combatant notification.
	/// </summary>
	public class CombatantNotification : BaseNotification
	{
		/// <summary>
		/// Only when this is set do the child path and offset below take effect; otherwise the box
		/// gets no anchor object and a zero offset.
		/// </summary>
		[ORKEditorHelp("Display At Combatant", "The notification will be displayed at the position of the combatant.\nIf disabled, the GUI box position is used.", "")]
		[ORKEditorLayout("show", true)]
		[ORKEditorInfo(separator=true)]
		public bool atCombatant = false;
		[ORKEditorHelp("Path to Child", "The notification is positioned at a child object of the combatant.\nLeave empty if no child object should be used.", "")]
		[ORKEditorLayout("atCombatant", true)]
		[ORKEditorInfo(expandWidth=true)]
		public string childName = "";
		[ORKEditorHelp("Offset", "Offset added to the combatant's position.", "")]
		[ORKEditorLayout(endCheckGroup=true, endGroups=2)]
		public Vector2 offset = Vector2.zero;

		/// <summary>
		/// Initializes a new instance of the <see cref="CombatantNotification"/> class.
		/// </summary>
		public CombatantNotification()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CombatantNotification"/> class.
		/// </summary>
		/// <param name="name">Name.</param>
		public CombatantNotification(string name)
		{
			for(int i = 0; i < this.text.Length; i++)
			{
				this.text[i] = name;
			}
		}
		
		/// <summary>
		/// Fills the combatant, type and class codes in turn, then hands the result to the faction
		/// for its own codes. No longer code contains a shorter one (e.g. %clvl does not contain
		/// %lvl), so the order among them does not change the outcome.
		/// </summary>
		private string GetText(Combatant combatant, string text)
		{
			IContentSimple contentType = combatant.GetTypeContent();
			Class cClass = combatant.Class.Current;
			return combatant.Faction.ReplaceFactionTexts(text
				.Replace("%n", combatant.GetName())
				.Replace("%sn", combatant.GetShortName())
				.Replace("%d", combatant.GetDescription())
				.Replace("%i", combatant.GetIconTextCode())
				.Replace("%tn", contentType.GetName())
				.Replace("%tsn", contentType.GetShortName())
				.Replace("%td", contentType.GetDescription())
				.Replace("%ti", contentType.GetIconTextCode())
				.Replace("%cn", cClass.GetName())
				.Replace("%csn", cClass.GetShortName())
				.Replace("%cd", cClass.GetDescription())
				.Replace("%ci", cClass.GetIconTextCode())
				.Replace("%lvl", combatant.Status.LevelFormatted)
				.Replace("%clvl", combatant.Class.LevelFormatted));
		}
		
		/// <summary>
		/// Show the specified combatant.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void Show(Combatant combatant)
		{
			if(combatant != null)
			{
				this.PlayAudio();
				if(this.show == true && combatant != null)
				{
					// Uses the player group queue setting rather than the inventory one.
					ORK.GUI.AddNotification(
						NotificationKeys.PlayerGroup,
						this.CreateBox(this.GetText(combatant, this.text[ORK.Game.Language]),
						               this.useTitle == true
							? this.GetText(combatant, this.title[ORK.Game.Language])
							: "", this.showPortrait == true
							? combatant.UI.GetPortrait(this.portraitTypeID)
							: null, this.atCombatant
							? TransformHelper.GetChildObject(this.childName, combatant.GameObject)
							: null, this.atCombatant ? this.offset : Vector2.zero),
						ORK.GameSettings.playerGroup.queueNotifications);
				}
			}
		}
	}
}
