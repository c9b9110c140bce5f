using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// The battle events that animate an action (ability or item).
	/// </summary>
	public class BattleAnimationSetting : BaseData
	{
		/// <summary>
		/// The action is animated by battle events.
		/// </summary>
		[ORKEditorHelp("Animate", "The action is animated by battle events.", "")]
		public bool animate = false;

		/// <summary>
		/// The battle events, played one after another.
		/// </summary>
		[ORKEditorLayout("animate", true, endCheckGroup = true)]
		[ORKEditorArray(false, "Add Battle Event", "Adds a battle event.", "",
			"Remove", "Removes the battle event.", "")]
		public ORKBattleEvent[] animation = new ORKBattleEvent[0];

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public BattleAnimationSetting()
		{
		}

		/// <summary>
		/// Takes over the settings of older data (a flag and one battle event).
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="animateKey">The key of the flag.</param>
		/// <param name="animationKey">The key of the battle event.</param>
		public void UpgradeSetting(DataObject data, string animateKey, string animationKey)
		{
			data.Get(animateKey, ref this.animate);
			ORKBattleEvent battleEvent = null;
			data.Get(animationKey, ref battleEvent);
			this.animation = battleEvent != null ? new ORKBattleEvent[] {battleEvent} : new ORKBattleEvent[0];
		}

		/// <summary>
		/// Adds the battle events to the events of an action.
		/// </summary>
		/// <param name="user">The user of the action.</param>
		/// <param name="events">The events of the action.</param>
		public void GetBattleAnimation(Combatant user, ref List<ORKBattleEvent> events)
		{
			if(this.animate)
			{
				if(events == null)
				{
					events = new List<ORKBattleEvent>();
				}
				for(int i = 0; i < this.animation.Length; i++)
				{
					if(this.animation[i] != null)
					{
						events.Add(this.animation[i]);
					}
				}
			}
		}
	}
}
