/*
 * Starts a test game and checks that it runs with exactly one group member, whose leader is the
 * player and has money.
 */
using Xunit;

namespace MivoDor.Tests
{
	public class StartTests
	{
		[Fact]
		public void GameStarterStartsNewGameWithPlayerGroupFromProjectData()
		{
			TestGame.Start();

			Assert.True(ORK.Game.Running);
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			Assert.NotNull(leader);
			Assert.Same(leader, ORK.Game.PlayerHandler.Player);
			Assert.Equal(1, ORK.Game.ActiveGroup.Size);
			Assert.True(leader.Inventory.GetMoney(0) > 0);
		}
	}
}
