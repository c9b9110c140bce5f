/*
 * Shows an on-screen notification for an AI behaviour or an AI ruleset. Each Show overload plays
 * the configured audio first. When showing is enabled, it fills the current language's text, and
 * the title if one is used, with the object's and its type's names, descriptions and icon codes
 * plus a formatted quantity. It then queues the box under the inventory notification key, using
 * the inventory notification queue setting.
 */
using UnityEngine;
using MivoDor.AI;

namespace MivoDor
{
	using MivoDor;
	
	/// <summary>
	/// AI notification.
	/// </summary>
	public class AINotification : BaseNotification
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.AINotification"/> class.
		/// </summary>
		public AINotification()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.AINotification"/> class.
		/// </summary>
		/// <param name="name">Name.</param>
		public AINotification(string name)
		{
			// Puts the given name into every language slot of the text array, so the notification
			// reads the same whatever language is active.
			for(int i = 0; i < this.text.Length; i++)
			{
				this.text[i] = name;
			}
		}
		
		/// <summary>
		/// Show the specified behaviour.
		/// </summary>
		/// <param name="behaviour">Behaviour.</param>
		/// <param name="quantity">Quantity.</param>
		public void Show(AIBehaviour behaviour, int quantity)
		{
			if(behaviour != null)
			{
				// Audio plays for any non-null behaviour, even when the box itself is switched off
				// by show.
				this.PlayAudio();
				if(this.show == true)
				{
					// The type content may be null; the type codes %tn, %tsn, %td and %ti then
					// become empty strings rather than staying in the text.
					IContentSimple tmpContentType = behaviour.GetTypeContent();
					// Specific codes are replaced before the bare %, because replacing % first
					// would also hit every other code. For example, with name "Scout" and
					// FormatQuantity(3) giving "3", "%n x%" becomes "Scout x3". The title goes
					// through the same chain only when useTitle is set and is empty otherwise. The
					// portrait is fetched only when showPortrait is set.
					ORK.GUI.AddNotification(
						NotificationKeys.Inventory,
						this.CreateBox(this.text[ORK.Game.Language]
						   .Replace("%tn", (tmpContentType != null) ? tmpContentType.GetName() : "")
						   .Replace("%tsn", (tmpContentType != null) ? tmpContentType.GetShortName() : "")
						   .Replace("%td", (tmpContentType != null) ? tmpContentType.GetDescription() : "")
						   .Replace("%ti", (tmpContentType != null) ? tmpContentType.GetIconTextCode() : "")
						   .Replace("%n", behaviour.GetName())
						   .Replace("%sn", behaviour.GetShortName())
						   .Replace("%d", behaviour.GetDescription())
						   .Replace("%i", behaviour.GetIconTextCode())
						   .Replace("%", behaviour.FormatQuantity(quantity)),
						   this.useTitle == true
								? this.title[ORK.Game.Language]
							   .Replace("%tn", (tmpContentType != null) ? tmpContentType.GetName() : "")
							   .Replace("%tsn", (tmpContentType != null) ? tmpContentType.GetShortName() : "")
							   .Replace("%td", (tmpContentType != null) ? tmpContentType.GetDescription() : "")
							   .Replace("%ti", (tmpContentType != null) ? tmpContentType.GetIconTextCode() : "")
							   .Replace("%n", behaviour.GetName())
							   .Replace("%sn", behaviour.GetShortName())
							   .Replace("%d", behaviour.GetDescription())
							   .Replace("%i", behaviour.GetIconTextCode())
							   .Replace("%", behaviour.FormatQuantity(quantity))
							   : "", this.showPortrait == true
							   ? behaviour.GetPortrait(this.portraitTypeID) : null, null, Vector2.zero),
						ORK.InventorySettings.notifications.queue);
				}
			}
		}
		
		/// <summary>
		/// Show the specified ruleset.
		/// </summary>
		/// <param name="ruleset">Ruleset.</param>
		/// <param name="quantity">Quantity.</param>
		public void Show(AIRuleset ruleset, int quantity)
		{
			if(ruleset != null)
			{
				this.PlayAudio();
				if(this.show == true)
				{
					// Same steps as the behaviour overload, with the ruleset supplying the names,
					// portrait and quantity format.
					IContentSimple tmpContentType = ruleset.GetTypeContent();
					ORK.GUI.AddNotification(
						NotificationKeys.Inventory,
						this.CreateBox(this.text[ORK.Game.Language]
						   .Replace("%tn", (tmpContentType != null) ? tmpContentType.GetName() : "")
						   .Replace("%tsn", (tmpContentType != null) ? tmpContentType.GetShortName() : "")
						   .Replace("%td", (tmpContentType != null) ? tmpContentType.GetDescription() : "")
						   .Replace("%ti", (tmpContentType != null) ? tmpContentType.GetIconTextCode() : "")
						   .Replace("%n", ruleset.GetName())
						   .Replace("%sn", ruleset.GetShortName())
						   .Replace("%d", ruleset.GetDescription())
						   .Replace("%i", ruleset.GetIconTextCode())
						   .Replace("%", ruleset.FormatQuantity(quantity)),
						   this.useTitle == true
								? this.title[ORK.Game.Language]
							   .Replace("%tn", (tmpContentType != null) ? tmpContentType.GetName() : "")
							   .Replace("%tsn", (tmpContentType != null) ? tmpContentType.GetShortName() : "")
							   .Replace("%td", (tmpContentType != null) ? tmpContentType.GetDescription() : "")
							   .Replace("%ti", (tmpContentType != null) ? tmpContentType.GetIconTextCode() : "")
							   .Replace("%n", ruleset.GetName())
							   .Replace("%sn", ruleset.GetShortName())
							   .Replace("%d", ruleset.GetDescription())
							   .Replace("%i", ruleset.GetIconTextCode())
							   .Replace("%", ruleset.FormatQuantity(quantity))
							   : "", this.showPortrait == true
							   ? ruleset.GetPortrait(this.portraitTypeID) : null, null, Vector2.zero),
						ORK.InventorySettings.notifications.queue);
				}
			}
		}
	}
}
