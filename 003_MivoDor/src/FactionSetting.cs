using System.Text.RegularExpressions;

namespace MivoDor
{
	/// <summary>
	/// A faction: how its sympathy changes, its benefits and its texts.
	/// </summary>
	public class FactionSetting : BaseLanguageData
	{
		/// <summary>
		/// The sympathy change when a member is killed.
		/// </summary>
		[ORKEditorHelp("Kill Change", "The sympathy for a faction changes by this value when a member of this faction is killed by it.", "")]
		[ORKEditorInfo("Sympathy Changes", "How the sympathy for another faction changes.", "")]
		public float changeKill = -10;

		/// <summary>
		/// The sympathy change when an item is taken from a member.
		/// </summary>
		[ORKEditorHelp("Item Change", "The sympathy for a faction changes by this value when it takes an item from a member of this faction.", "")]
		public float changeItem = -1;

		/// <summary>
		/// The sympathy change when money is taken from a member.
		/// </summary>
		[ORKEditorHelp("Money Change", "The sympathy for a faction changes by this value when it takes money from a member of this faction.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public float changeMoney = -1;

		/// <summary>
		/// The faction benefits this faction uses (index is the benefit ID).
		/// </summary>
		[ORKEditorHelp("Benefits", "Select the faction benefits this faction uses.\nThe first benefit whose sympathy range matches is used.", "")]
		[ORKEditorInfo("Faction Benefits", "The benefits this faction gives depending on the sympathy.", "", endFoldout = true)]
		[ORKEditorArray(ORKDataType.FactionBenefits)]
		public bool[] benefits = new bool[ORK.FactionBenefits.Count];

		/// <summary>
		/// Texts of this faction, used by the text codes %ft0%, %ft1%, ...
		/// </summary>
		[ORKEditorArray(false, "Add Faction Text", "Adds a faction text, used by '%ft0%', '%ft1%', ...", "",
			"Remove", "Removes this faction text.", "",
			isMove = true, isCopy = true, noRemoveCount = 0, foldout = true,
			foldoutText = new string[] { "Faction Text", "A text of this faction.", "" })]
		[ORKEditorInfo("Faction Texts", "Texts that replace '%ft0%', '%ft1%', ... in texts of this faction's combatants.", "", endFoldout = true)]
		public FactionText[] factionText = new FactionText[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.FactionSetting"/> class.
		/// </summary>
		public FactionSetting()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.FactionSetting"/> class.
		/// </summary>
		/// <param name="name">Name.</param>
		public FactionSetting(string name) : base(name)
		{
		}

		/// <summary>
		/// Replaces the faction text codes (%ft0%, %ft1%, ...) with this faction's texts; codes
		/// without a text are removed.
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="text">Text.</param>
		public string ReplaceFactionTexts(string text)
		{
			for(int i = 0; i < this.factionText.Length; i++)
			{
				text = text.Replace("%ft" + i + "%", this.factionText[i].text[ORK.Game.Language]);
			}
			return FactionSetting.ReplaceFactionTextsEmpty(text);
		}

		/// <summary>
		/// Removes all faction text codes (%ft0%, %ft1%, ...).
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="text">Text.</param>
		public static string ReplaceFactionTextsEmpty(string text)
		{
			return Regex.Replace(text, "%ft[0-9]+%", "");
		}
	}
}
