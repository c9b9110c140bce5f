using System.Text;

namespace MivoDor
{
	/// <summary>
	/// Builds the bonus text of a status preview: status value bonuses, percent bonuses, auto
	/// status effects and status effect immunities.
	/// </summary>
	public class BonusDisplay : BaseData
	{
		[ORKEditorInfo("Status Value Bonus", "How status value bonuses are displayed.", "", endFoldout = true)]
		public StatusValueBonusDisplay statusValue = new StatusValueBonusDisplay();

		[ORKEditorInfo("Status Value Percent Bonus", "How status value percent bonuses are displayed.", "", endFoldout = true)]
		public StatusValueBonusDisplay statusValuePercent = new StatusValueBonusDisplay();

		[ORKEditorInfo("Auto Effects", "How auto status effects are displayed.", "", endFoldout = true)]
		public StatusEffectBonusDisplay autoEffects = new StatusEffectBonusDisplay();

		[ORKEditorInfo("Effect Immunities", "How status effect immunities are displayed.", "", endFoldout = true)]
		public StatusEffectBonusDisplay immunityEffects = new StatusEffectBonusDisplay();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.BonusDisplay"/> class.
		/// </summary>
		public BonusDisplay()
		{
		}

		/// <summary>
		/// Gets the bonus text of a status preview, one line for each kind of bonus.
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="info">The status preview.</param>
		public string GetText(StatusPreviewInformation info)
		{
			StringBuilder builder = new StringBuilder();
			string[] parts = new string[] {
				this.statusValue.GetValueText(info),
				this.statusValuePercent.GetPercentText(info),
				this.autoEffects.GetText(info.effectAuto),
				this.immunityEffects.GetText(info.effectImmunity)
			};
			for(int i = 0; i < parts.Length; i++)
			{
				if(parts[i].Length > 0)
				{
					if(builder.Length > 0)
					{
						builder.Append("\n");
					}
					builder.Append(parts[i]);
				}
			}
			return builder.ToString();
		}
	}
}
