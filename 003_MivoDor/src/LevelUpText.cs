namespace MivoDor
{
	/// <summary>
	/// The texts shown when combatants level up after battle: level, class level, status value
	/// increases and learned abilities.
	/// </summary>
	public class LevelUpText : BaseData
	{
		/// <summary>
		/// The title text of a class level up, <c>%n</c> is the combatant, <c>%c</c> the class, <c>%</c> the level.
		/// </summary>
		[ORKEditorHelp("Class Level Up Text", "%n = combatant name, %c = class name, % = new level", "")]
		[ORKEditorInfo(isTextArea = true)]
		public string[] classLevelUpText = ArrayHelper.CreateArray(ORK.Languages.Count, "%n reached %c level %");

		/// <summary>
		/// The text of a level up, <c>%t</c> is the title, <c>%s</c> the status text, <c>%a</c> the ability text.
		/// </summary>
		[ORKEditorHelp("Level Text", "%t = title, %s = status value increases, %a = learned abilities", "")]
		[ORKEditorInfo(isTextArea = true)]
		public string[] levelText = ArrayHelper.CreateArray(ORK.Languages.Count, "%t\n%s%a");

		/// <summary>
		/// The text of a status value increase, <c>%n</c> is the status value, <c>%</c> the increase,
		/// <c>%o</c> the old and <c>%v</c> the new value.
		/// </summary>
		[ORKEditorHelp("Status Value Text", "%n = status value name, % = increase, %o = old value, %v = new value", "")]
		[ORKEditorInfo(isTextArea = true)]
		public string[] statusValueText = ArrayHelper.CreateArray(ORK.Languages.Count, "%n +%");

		/// <summary>
		/// The text of a learned ability, <c>%n</c> is the ability.
		/// </summary>
		[ORKEditorHelp("Ability Text", "%n = ability name", "")]
		[ORKEditorInfo(isTextArea = true)]
		public string[] abilityText = ArrayHelper.CreateArray(ORK.Languages.Count, "Learned %n");

		/// <summary>
		/// The text of a group ability learned, <c>%n</c> is the ability.
		/// </summary>
		[ORKEditorHelp("Group Ability Text", "%n = ability name", "")]
		[ORKEditorInfo(isTextArea = true)]
		public string[] groupAbilityText = ArrayHelper.CreateArray(ORK.Languages.Count, "Group learned %n");

		/// <summary>
		/// The text of a learned ability tree, <c>%n</c> is the tree.
		/// </summary>
		[ORKEditorHelp("Ability Tree Text", "%n = ability tree name", "")]
		[ORKEditorInfo(isTextArea = true)]
		public string[] abilityTreeText = ArrayHelper.CreateArray(ORK.Languages.Count, "Learned %n");

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public LevelUpText()
		{
		}

		/// <summary>
		/// Gets the title text of a class level up.
		/// </summary>
		/// <returns>The text.</returns>
		public string GetClassLevelUpText(Combatant combatant, int classID, int level)
		{
			return this.classLevelUpText[ORK.Game.Language].
				Replace("%n", combatant.GetName()).
				Replace("%c", ORK.Classes.GetName(classID)).
				Replace("%", level.ToString());
		}

		/// <summary>
		/// Gets the text of a level up.
		/// </summary>
		/// <returns>The text.</returns>
		public string GetLevelText(Combatant combatant, string title, string statusText, string abilityText)
		{
			return this.levelText[ORK.Game.Language].
				Replace("%t", title).
				Replace("%s", statusText).
				Replace("%a", abilityText);
		}

		/// <summary>
		/// Gets the text of a status value increase.
		/// </summary>
		/// <returns>The text, empty for no increase.</returns>
		public string GetStatusValueText(Combatant combatant, int statusID, int change,
			int oldValue, int newValue, int oldBaseValue, int newBaseValue)
		{
			if(change == 0)
			{
				return "";
			}
			return this.statusValueText[ORK.Game.Language].
				Replace("%n", ORK.StatusValues.GetName(statusID)).
				Replace("%o", oldValue.ToString()).
				Replace("%v", newValue.ToString()).
				Replace("%", change.ToString());
		}

		/// <summary>
		/// Gets the text of a learned ability.
		/// </summary>
		/// <returns>The text.</returns>
		public string GetAbilityText(Combatant combatant, AbilityShortcut ability)
		{
			return this.abilityText[ORK.Game.Language].Replace("%n", ability.GetName());
		}

		/// <summary>
		/// Gets the text of a learned group ability.
		/// </summary>
		/// <returns>The text.</returns>
		public string GetGroupAbilityText(Combatant combatant, AbilityShortcut ability)
		{
			return this.groupAbilityText[ORK.Game.Language].Replace("%n", ability.GetName());
		}

		/// <summary>
		/// Gets the text of a learned ability tree.
		/// </summary>
		/// <returns>The text.</returns>
		public string GetAbilityTreeText(Combatant combatant, int abilityTreeID)
		{
			return this.abilityTreeText[ORK.Game.Language].Replace("%n", ORK.AbilityTrees.GetName(abilityTreeID));
		}
	}
}
