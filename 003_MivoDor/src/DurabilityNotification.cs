using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A notification of a durability change.
	/// </summary>
	public class DurabilityNotification : BaseNotification
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DurabilityNotification"/> class.
		/// </summary>
		public DurabilityNotification()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DurabilityNotification"/> class.
		/// </summary>
		/// <param name="text">The text of all languages.</param>
		public DurabilityNotification(string text)
		{
			for(int i = 0; i < this.text.Length; i++)
			{
				this.text[i] = text;
			}
		}

		/// <summary>
		/// Shows the notification for a durability change of a player controlled combatant's equipment.
		/// </summary>
		/// <param name="user">The combatant.</param>
		/// <param name="equipment">The equipment.</param>
		/// <param name="change">The durability change.</param>
		public void Show(Combatant user, EquipShortcut equipment, float change)
		{
			if(user != null && user.IsPlayerControlled() && equipment != null)
			{
				this.PlayAudio();
				if(this.show)
				{
					ORK.GUI.AddNotification(NotificationKeys.Inventory,
						this.CreateBox(this.GetText(this.text[ORK.Game.Language], user, equipment, change),
							this.useTitle ? this.GetText(this.title[ORK.Game.Language], user, equipment, change) : "",
							this.showPortrait ? equipment.GetPortrait(this.portraitTypeID) : null),
						ORK.InventorySettings.notifications.queue);
				}
			}
		}

		private string GetText(string text, Combatant user, EquipShortcut equipment, float change)
		{
			// longer codes are replaced before the codes they start with
			return text.Replace("%n", equipment.GetName())
				.Replace("%d", equipment.GetDescription())
				.Replace("%i", equipment.GetIconTextCode())
				.Replace("%un", user.GetName())
				.Replace("%ud", user.GetDescription())
				.Replace("%ui", user.GetIconTextCode())
				.Replace("%m2", equipment.MaxDurability.ToString("0.00"))
				.Replace("%m1", equipment.MaxDurability.ToString("0.0"))
				.Replace("%m", equipment.MaxDurability.ToString("0"))
				.Replace("%c2", change.ToString("0.00"))
				.Replace("%c1", change.ToString("0.0"))
				.Replace("%c", change.ToString("0"))
				.Replace("%2", equipment.Durability.ToString("0.00"))
				.Replace("%1", equipment.Durability.ToString("0.0"))
				.Replace("%", equipment.Durability.ToString("0"));
		}
	}
}
