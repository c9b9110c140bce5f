namespace MivoDor
{
	/// <summary>
	/// An experience reward: a value added to an experience status value, with an optional chance.
	/// </summary>
	public class ExperienceReward : BaseData
	{
		/// <summary>
		/// The experience status value.
		/// </summary>
		[ORKEditorHelp("Status Value", "Select the experience status value that receives the reward.", "")]
		[ORKEditorInfo(ORKDataType.StatusValue)]
		public int statusID = 0;

		/// <summary>
		/// The reward.
		/// </summary>
		public FloatValue rewardValue = new FloatValue();

		/// <summary>
		/// Use a chance for the reward.
		/// </summary>
		[ORKEditorHelp("Use Chance", "The reward is only given with a chance.", "")]
		public bool useChance = false;

		/// <summary>
		/// The chance of the reward.
		/// </summary>
		[ORKEditorLayout("useChance", true, endCheckGroup = true, autoInit = true)]
		public FloatValue chance;

		/// <summary>
		/// Creates an experience reward.
		/// </summary>
		public ExperienceReward()
		{
		}
	}
}
