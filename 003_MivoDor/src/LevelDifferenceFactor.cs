/*
 * Holds one level difference paired with an experience factor and rounding mode. GetExperience
 * scales a given experience amount by the factor, then rounds it through ValueHelper.GetRounded
 * using the selected rounding mode.
 */
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Level difference factor.
	/// </summary>
	public class LevelDifferenceFactor : BaseData
	{
		/// <summary>
		/// GetExperience never reads this field; only factor and rounding affect its result.
		/// </summary>
		[ORKEditorHelp("Level Difference", "Set the difference between the levels to use the defined factor." +
		               "\nNegative values define the player having a lower level, positive values define the player having a higher level." +
		               "\nE.g.: 0 is equal level, -1 is one level below, 5 is five level above.", "")]
		public int levelDifference = 0;
		[ORKEditorHelp("Factor", "Set the factor that will be used for the defined level difference." +
		               "\nE.g. 1 is 100 %, 1.5 is 150 %, 0.75 is 75 %.", "")]
		[ORKEditorLimit(0f, false)]
		public float factor = 1;
		[ORKEditorHelp("Rounding", "Rounds the experience value after multiplying with the level difference factor.\n" +
		               "- None: No rounding (same as 'Floor').\n" +
		               "- Ceil: The value will be rounded up (e.g. 14.2 will become 15).\n" +
		               "- Floor: The value will be rounded down (e.g. 14.8 will become 14).\n" +
		               "- Round: The value will be rounded to the nearest integer " +
		               "(e.g. 14.2 will become 14, 14.8 will become 15).", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75)]
		public Rounding rounding = Rounding.None;
		
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the LevelDifferenceFactor class.
		/// </summary>
		public LevelDifferenceFactor ()
		{
		
		}
		#endregion
		
		/// <summary>
		/// Gets the experience multiplied by the factor and rounded.
		/// </summary>
		/// <param name="exp">Experience gained per battle.</param>
		public int GetExperience (int exp)
		{
			// The product is a float and is cast back to int after rounding. For example, 10
			// experience with factor 1.45 and Ceil gives 14.5, which rounds up to 15.
			return (int)ValueHelper.GetRounded ((exp * factor), this.rounding);
		}
		
	}
}
