namespace MivoDor
{
	/// <summary>
	/// A random status value bonus for equipment.<br />
	/// Status value of a status the bonus is attached to are changed when the equipment is equipped (or when it's created).
	/// </summary>
	public class RandomStatusValueBonus : BaseData
	{
		/// <summary>
		/// Creates a new instance of a random status value bonus for equipment.
		/// </summary>
		public RandomStatusValueBonus()
		{
			// The defaults are a value bonus on the first status value, with the chance check off.
			this.statusID = 0;
			this.setIn = ValueSetter.Value;
			this.bonus = new RandomFloat();
			this.useChance = false;
			this.chance = 100f;
		}

		/// <summary>
		/// The status value id.
		/// </summary>
		[ORKEditorHelpAttribute("Status Value", "Select the status value that will receive a random bonus.", "")]
		public int statusID;
		
		/// <summary>
		/// If true, the bonus will be added in percent, else in value.
		/// </summary>
		[ORKEditorHelpAttribute("Set In", "Either set the bonus in Percent of the current status value or the given Value.\nE.g. a value of 50 set in Percent will add a bonus of 50% to the status value.", "")]
		[ORKEditorInfoAttribute(isEnumToolbar = true, toolbarWidth = 75)]
		public ValueSetter setIn;
		
		/// <summary>
		/// The bonus value.
		/// </summary>
		public RandomFloat bonus;
		
		/// <summary>
		/// If true, the bonus use a chance check.
		/// </summary>
		[ORKEditorHelpAttribute("Use Chance", "Use a chance check to determine if this random bonus will be added.", "")]
		[ORKEditorInfoAttribute(separator = true)]
		public bool useChance;
		
		/// <summary>
		/// The chance in percent, the bonus is added.
		/// </summary>
		[ORKEditorHelpAttribute("Chance (%)", "The chance this random bonus will be added.", "")]
		[ORKEditorLayoutAttribute("useChance", true, endCheckGroup = true)]
		public float chance;

		/// <summary>
		/// Adds the status value bonus to the given status value array.
		/// </summary>
		/// <param name="sv">The status value array to add the bonus to.</param>
		public virtual bool GetBonus(ref int[] sv)
		{
			// IDs past the array are skipped and return false. A negative ID is not caught here.
			if (statusID < sv.Length)
			{
				// With useChance off the bonus is always added; with it on, chance is a percentage
				// from 0 to 100.
				if (!this.useChance || ORK.GameSettings.CheckRandom(this.chance))
				{
					if(this.setIn == ValueSetter.Percent)
					{
						// A percent bonus is based on the current array value and cast toward
						// zero. For example, 200 at 15% adds 30, and 5 at 15% adds 0.
						sv[this.statusID] += (int)(sv[this.statusID] * (this.bonus.GetValue() / 100.0f));
					}
					else
					{
						// The random value is drawn once and truncated; 2.9 adds 2 and -2.9 adds
						// -2.
						sv[this.statusID] += (int)this.bonus.GetValue();
					}
					// Returning true counts this bonus toward the 'First' count in EquipmentLevel.
					return true;
				}
			}
			return false;
		}
	}
}
