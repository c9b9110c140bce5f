namespace MivoDor
{
	/// <summary>
	/// Routes group changes (joining, regeneration, spawning) to the group.
	/// </summary>
	public class GroupAccessHandler
	{
		/// <summary>
		/// Creates the handler.
		/// </summary>
		public GroupAccessHandler()
		{
		}

		/// <summary>
		/// A combatant joins the group.
		/// </summary>
		public virtual void Join(Group group, Combatant combatant, bool showNotification, bool showConsole)
		{
			group.Join(combatant, showNotification, showConsole);
		}

		/// <summary>
		/// Regenerates the group's members.
		/// </summary>
		public virtual void Regenerate(Group group, bool onlyBattle, bool reviveDead)
		{
			group.Regenerate(onlyBattle, reviveDead);
		}

		/// <summary>
		/// Spawns the group's members in the scene.
		/// </summary>
		public virtual void SpawnGroup(Group group, bool onlyBattle, bool checkLevelZone)
		{
			group.SpawnGroup(onlyBattle, checkLevelZone);
		}

		/// <summary>
		/// Destroys the game objects of the group's members.
		/// </summary>
		public virtual void DestroyInstances(Group group, bool all)
		{
			group.DestroyInstances(all);
		}
	}
}
