namespace MivoDor
{
	/// <summary>
	/// Experience gained in a battle, with the levels of the combatant it came from.
	/// </summary>
	public class ExperienceLoot
	{
		/// <summary>
		/// The experience.
		/// </summary>
		public int experience = 0;

		/// <summary>
		/// The level of the combatant the experience came from.
		/// </summary>
		public int baseLevel = 1;

		/// <summary>
		/// The class level of the combatant the experience came from.
		/// </summary>
		public int classLevel = 1;

		/// <summary>
		/// The only combatant getting the experience, or null for all.
		/// </summary>
		public Combatant forCombatant;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ExperienceLoot"/> class.
		/// </summary>
		/// <param name="experience">The experience.</param>
		/// <param name="baseLevel">The level of the combatant the experience came from.</param>
		/// <param name="classLevel">The class level of the combatant the experience came from.</param>
		/// <param name="forCombatant">The only combatant getting the experience, or null for all.</param>
		public ExperienceLoot(int experience, int baseLevel, int classLevel, Combatant forCombatant)
		{
			this.experience = experience;
			this.baseLevel = baseLevel;
			this.classLevel = classLevel;
			this.forCombatant = forCombatant;
		}
	}
}
