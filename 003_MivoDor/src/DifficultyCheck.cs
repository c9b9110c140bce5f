/*
 * Holds one comparison of the running game's difficulty against one or two configured difficulty
 * IDs and answers it as true or false. SetData lets the base class load the stored data and then
 * maps older keys onto the current fields. Check runs the comparison against ORK.Game.Difficulty
 * on every call and caches nothing, and ToString renders it for display.
 */
using System;
using System.Linq;
using UnityEngine;
namespace MivoDor
{
    /// <summary>
    /// Difficulty check
    /// </summary>
    public class DifficultyCheck : BaseData
    {
        /// <summary>
        /// The check type.
        /// </summary>
        [ORKEditorHelp("Check Type", "The difficulty (level) is determined by the ID of the difficulty, e.g. ID 0 is less than ID 1, ID 3 is greater than ID 2." + 
            "\nChecks if the game's difficulty is equal, not equal, less or greater than the defined difficulty." +
            "\nRange inclusive checks if the game's difficulty is between two defined difficulties, including them." +
            "\nRange exclusive checks if the game's difficulty is between two defined difficulties, excluding them." +
            "\nApproximately checks if the difficulty is equal to the defined difficulty.", "")]
        public ValueCheckType type = ValueCheckType.IsEqual;

        /// <summary>
        /// The difficulty.
        /// </summary>
        [ORKEditorHelp("Difficulty", "Select the difficulty to check for.", "")]
        [ORKEditorInfo(dataType = ORKDataType.Difficulties)]
        public int difficulty = 0;

        /// <summary>
        /// Upper difficulty.
        /// </summary>
        [ORKEditorHelp("Difficulty 2", "Select the difficulty to check for (upper limit).", "")]
        [ORKEditorInfo(dataType = ORKDataType.Difficulties)]
        [ORKEditorLayout(new string[] { "type", "type" },
            new object[] { ValueCheckType.RangeInclusive, ValueCheckType.RangeExclusive },
            needed = Needed.One, endCheckGroup = true)]
        public int difficulty2 = 0;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.DifficultyCheck"/> class.
		/// </summary>
        public DifficultyCheck()
        {
        }
        
		/// <summary>
		/// Set the data.
		/// </summary>
		/// <param name="data">Data.</param>
        public override void SetData(DataObject data)
        {
            base.SetData(data);
            // An old integer 'check' entry is converted into the current ValueCheckType by
            // ValueCheck.UpgradeOldType. Without that key, type keeps the value it already had.
            if (data.Contains<int>("check")) ValueCheck.UpgradeOldType(data, "check", ref this.type);
            // 'id' marks the old layout, and 'id2' is read in the same branch, so difficulty2 is
            // only taken from old data that also has 'id'.
            if (data.Contains<int>("id"))
            {
                data.Get("id", ref this.difficulty);
                data.Get("id2", ref this.difficulty2);
            }
        }
        
        /// <summary>
        /// Gets if the check is true.
        /// </summary>
        public bool Check()
        {
            // difficulty2 is passed on every call but the editor shows it only for the two range
            // types; type decides how ValueHelper.CheckValue uses the two values.
            return ValueHelper.CheckValue(ORK.Game.Difficulty, this.difficulty, this.difficulty2, this.type);
        }
        
		public override string ToString()
		{
            // The second name is appended only for range types. For example, RangeInclusive with
            // IDs 0 and 2 gives the type name, the name of difficulty 0, ' ~ ' and the name of
            // difficulty 2.
            return this.type.ToString() + " " + ORK.Difficulties.GetName(this.difficulty) +
                (this.type == ValueCheckType.RangeInclusive || this.type == ValueCheckType.RangeExclusive ? " ~ " + ORK.Difficulties.GetName(this.difficulty2) : "");
		}
    }
}
