/*
 * Ties one status bonus to an optional difficulty and a combatant requirement. GetStatusBonus
 * returns the bonus only when both conditions hold, and otherwise returns null.
 */
namespace MivoDor.Bonus
{
	public class DifficultyBonus : BaseData
	{
		[ORKEditorHelp("Status Bonus", "Select the status bonus that will be used.", "")]
		public int bonusID;

		[ORKEditorHelp("Use Difficulty", "This bonus setting is bound to a defined difficulty.\nThe bonuses will only be added if the game's difficulty matches the defined difficulty.\nIf disabled, the bonuses will be available at all difficulties.", "")]
		[ORKEditorInfo(separator = true, labelText = "Difficulty Setting")]
		public bool useDifficulty;

		[ORKEditorHelp("Difficulty", "Select the difficulty at which this bonuses are available.", "")]
		[ORKEditorInfo(ORKDataType.Difficulties)]
		[ORKEditorLayout("useDifficulty", true, endCheckGroup = true)]
		public int difficulty;

		[ORKEditorInfo(separator = true)]
		public SimpleCombatantRequirement requirement;

		public DifficultyBonus()
		{
			this.bonusID = 0;
			this.useDifficulty = false;
			this.difficulty = 0;
			this.requirement = new SimpleCombatantRequirement();
		}

		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// If the data holds an int under "difficultyID", it overwrites difficulty after the
			// base load.
			if (data.Contains<int>("difficultyID"))
			{
				data.Get("difficultyID", ref this.difficulty);
			}
		}

		public StatusBonus GetStatusBonus(Combatant combatant)
		{
			// When useDifficulty is off, difficulty is ignored. With useDifficulty true,
			// difficulty 2 and game difficulty 1, the result is null and the requirement is never
			// checked.
			if ((this.useDifficulty == false || ORK.Game.Difficulty == this.difficulty) 
				&& this.requirement.Check(combatant))
			{
				return ORK.StatusBonuses.Get(this.bonusID);
			}
			return null;
		}
	}
}
