using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using MivoDor.Behaviours;
using MivoDor.AI;
using MivoDor.Formulas;

namespace MivoDor
{
	/// <summary>
	/// Bestiary notification.
	/// </summary>
	public class BestiaryNotification : BaseNotification
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.BestiaryNotification"/> class.
		/// </summary>
		public BestiaryNotification()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.BestiaryNotification"/> class.
		/// </summary>
		/// <param name="name">Name.</param>
		public BestiaryNotification(string name)
		{
			// Fills every language with the same text, so language count is taken from the text
			// array created by the field initializer.
			for (int t = 0; t < this.text.Length; ++t)
			{
				this.text[t] = name;
			}
		}

		/// <summary>
		/// Gets the text.
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="combatant">The combatant.</param>
		/// <param name="text">Text.</param>
		private string GetText(Combatant combatant, string text)
		{
			// Each placeholder is replaced in order; longer codes sharing a prefix with a shorter
			// one, like %sn and %n, depend on that order, so reordering changes the output.
			IContentSimple typeContent = combatant.GetTypeContent();
			Class playerClass = combatant.Class.Current;
			
			return combatant.Faction.ReplaceFactionTexts(text
				.Replace("%n", combatant.GetName())
				.Replace("%sn", combatant.GetShortName())
				.Replace("%d", combatant.GetDescription())
				.Replace("%i", combatant.GetIconTextCode())
				.Replace("%tn", typeContent.GetName())
				.Replace("%tsn", typeContent.GetShortName())
				.Replace("%td", typeContent.GetDescription())
				.Replace("%ti", typeContent.GetIconTextCode())
				.Replace("%cn", playerClass.GetName())
				.Replace("%csn", playerClass.GetShortName())
				.Replace("%cd", playerClass.GetDescription())
				.Replace("%ci", playerClass.GetIconTextCode())
				.Replace("%lvl", combatant.Status.LevelFormatted)
				.Replace("%clvl", combatant.Class.LevelFormatted));
		}
		/// <summary>
		/// Show the notification using the specified combatant.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void Show(Combatant combatant)
		{
			if (combatant == null)
				return;
			
			this.PlayAudio();
			
			// The title array is indexed by the current language, so it must have an entry for it
			// when titles are used.
			if (this.show && combatant != null)
			{
				// The box is placed by layout or box settings, never at an object, since atObject
				// is null here.
				ORK.GUI.AddNotification(NotificationKeys.Bestiary,
				                        this.CreateBox(GetText(combatant, this.text[ORK.Game.Language]),
				                                       this.useTitle
				                                       ? GetText(combatant, this.title[ORK.Game.Language])
				                                       : "",
				                                       this.showPortrait
				                                       ? combatant.UI.GetPortrait(this.portraitTypeID)
				                                       : null, null, Vector2.zero),
				                        ORK.Game.Bestiary.Settings.queueNotifications
				                        );
			}
		}
	}
}
