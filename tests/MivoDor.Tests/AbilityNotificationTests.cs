/*
 * Checks the notifications shown when a level-up teaches abilities that set none of their own: the
 * default for the combatant's own ability first, then the group default. The second dialogue
 * appears only after the first is accepted.
 */
using Xunit;

namespace MivoDor.Tests
{
	public class AbilityNotificationTests
	{
		private static LearnAbility AtLevel2(int abilityID, bool isGroupAbility)
		{
			LearnAbility learn = new LearnAbility();
			learn.atLevel = 2;
			learn.ability.abilityID = abilityID;
			learn.isGroupAbility = isGroupAbility;
			return learn;
		}

		[Fact]
		public void LearningAbilitiesWithoutOwnNotificationsShowsTheDefaultOnes()
		{
			TestGame.Start();
			Combatant player = ORK.Game.ActiveGroup.Leader;
			int own = BattleTests.AddAttack(1);
			int group = BattleTests.AddAttack(1);
			ORK.Abilities.Get(own).languageInfo[0].name = "Fire";
			ORK.Abilities.Get(group).languageInfo[0].name = "Ice";
			player.Setting.abilityDevelopment.atLevel = new LearnAbility[] { AtLevel2(own, false), AtLevel2(group, true) };
			foreach(AbilityNotification notification in new AbilityNotification[] {
				ORK.InventorySettings.notifications.abilityLearned, ORK.InventorySettings.notifications.groupAbilityLearned })
			{
				notification.show = true;
				notification.canAccept = true;
			}

			// 10 EXP raise the leader to level 2, which teaches both entries at once; one frame
			// lets the first notification open.
			player.Status[BattleTests.EXP].AddValue(10, false, false, true, false, false, false, null);
			TestGame.Frames(1);

			Assert.Equal(player.GetName() + " learned Fire", ((DialogueContent)ORK.GUI.Focus.Content).Text);
			Assert.True(ORK.GUI.Focus.Content.ExternalOk());
			TestGame.Frames(1);
			Assert.Equal("Ice learned", ((DialogueContent)ORK.GUI.Focus.Content).Text);
		}
	}
}
