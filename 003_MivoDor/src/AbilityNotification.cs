using UnityEngine;

namespace MivoDor
{
	using MivoDor;
	
	/// <summary>
	/// Ability notification.
	/// </summary>
	public class AbilityNotification : BaseNotification
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.AbilityNotification"/> class.
		/// </summary>
		public AbilityNotification()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.AbilityNotification"/> class.
		/// </summary>
		/// <param name="name">Name.</param>
		public AbilityNotification(string name)
		{
			for(int i = 0; i < this.text.Length; i++)
			{
				this.text[i] = name;
			}
		}
		
		/// <summary>
		/// Show the specified user and ability.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="ability">Ability.</param>
		public void Show(Combatant user, AbilityShortcut ability)
		{
			// Only player-controlled users trigger the notification, including its audio.
			if(user != null && user.IsPlayerControlled() == true && ability != null)
			{
				this.PlayAudio();
				if(this.show == true)
				{
					ORK.GUI.AddNotification(
						NotificationKeys.Inventory,
						this.CreateBox(this.text[ORK.Game.Language]
						   .Replace("%n", ability.GetName())
						   .Replace("%d", ability.GetDescription())
						   .Replace("%i", ability.GetIconTextCode())
						   .Replace("%un", user.GetName())
						   .Replace("%ud", user.GetDescription())
						   .Replace("%ui", user.GetIconTextCode())
						   .Replace("%", ability.LevelFormatted),
						   this.useTitle == true
								? this.title[ORK.Game.Language]
							   .Replace("%n", ability.GetName())
							   .Replace("%d", ability.GetDescription())
							   .Replace("%i", ability.GetIconTextCode())
							   .Replace("%un", user.GetName())
							   .Replace("%ud", user.GetDescription())
							   .Replace("%ui", user.GetIconTextCode())
							   .Replace("%", ability.LevelFormatted)
							   : "", this.showPortrait == true
							   ? ability.GetPortrait(this.portraitTypeID) : null),
						ORK.InventorySettings.notifications.queue);
				}
			}
		}
	}
}
