using UnityEngine;
using MivoDor;

namespace MivoDor
{
	/// <summary>
	/// Flying text group.
	/// </summary>
	public class FlyingTextGroup<T> : BaseData where T : IBaseData, new()
	{
		[ORKEditorHelp("Player", "The flying texts are displayed for members of the active player group.", "")]
		public bool player = true;

		[ORKEditorHelp("Ally", "The flying texts are displayed for members of ally groups.", "")]
		public bool ally = true;

		[ORKEditorHelp("Enemy", "The flying texts are displayed for members of enemy groups.", "")]
		public bool enemy = true;

		public T settings = new T();



		public FlyingTextGroup() : base()
		{

		}

		public FlyingTextGroup(T settings)
		{
			this.settings = settings;
		}



		/// <summary>
		/// Gets the group IDs:
		/// 0=Player, 1=Ally, 2=Enemy
		/// </summary>
		/// <returns>The group number.</returns>
		/// <param name="combatant">Combatant.</param>
		public static int GetGroup(Combatant combatant)
		{
			// Player control is checked first. Enemies are judged against the active group's
			// leader, and every other combatant counts as ally (1).
			return (combatant.IsPlayerControlled() ? 0 : combatant.IsEnemy(ORK.Game.ActiveGroup.Leader) ? 2 : 1);
		}

		/// <summary>
		/// Checks the combatant.
		/// </summary>
		/// <returns><c>true</c>, if combatant was checked, <c>false</c> otherwise.</returns>
		/// <param name="group">Group.</param>
		public bool CheckCombatant(int group)
		{
			// Group numbers outside 0-2 always return false.
			return (group == 0 && this.player || group == 1 && this.ally || group == 2 && this.enemy);
		}
	}
}
