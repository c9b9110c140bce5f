using System.Collections.Generic;
using System.Text;

namespace MivoDor
{
	/// <summary>
	/// Joins the names of combatants to one text, e.g. "Hero, Mage and Thief".
	/// </summary>
	public class CombatantNameList : BaseData
	{
		[ORKEditorHelp("Separator", "The text between two names.", "")]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] separator = ArrayHelper.CreateArray<string>(ORK.Languages.Count, ", ");

		[ORKEditorHelp("Last Separator", "The text between the last two names.", "")]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] lastSeparator = ArrayHelper.CreateArray<string>(ORK.Languages.Count, " and ");

		[ORKEditorHelp("Use Short Names", "The short names of the combatants are used.", "")]
		public bool useShortName = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.CombatantNameList"/> class.
		/// </summary>
		public CombatantNameList()
		{
		}

		/// <summary>
		/// Gets the joined names of combatants.
		/// </summary>
		/// <returns>The names.</returns>
		/// <param name="combatants">The combatants.</param>
		public string GetNames(List<Combatant> combatants)
		{
			StringBuilder builder = new StringBuilder();
			for(int i = 0; i < combatants.Count; i++)
			{
				if(i > 0)
				{
					builder.Append(i == combatants.Count - 1 ?
						this.lastSeparator[ORK.Game.Language] : this.separator[ORK.Game.Language]);
				}
				builder.Append(this.useShortName ? combatants[i].GetShortName() : combatants[i].GetName());
			}
			return builder.ToString();
		}
	}
}
