using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// What the console texts of durability, inventory, learning and status effect changes share.
	/// </summary>
	public static class ConsoleTextHelper
	{
		/// <summary>
		/// Whether an enabled text is printed to any console.
		/// </summary>
		/// <returns><c>true</c> if the text is printed.</returns>
		/// <param name="enabled">Whether the text is enabled.</param>
		public static bool IsActive(bool enabled)
		{
			return enabled && (ORK.Game.Console.Enabled || ORK.ConsoleSettings.useCombatantConsoles);
		}

		/// <summary>
		/// Adds a text to the console and, with combatant consoles, to the consoles of combatants.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="typeID">The console type.</param>
		/// <param name="combatants">The combatants.</param>
		public static void AddLine(string text, int typeID, List<Combatant> combatants)
		{
			if(ORK.Game.Console.Enabled)
			{
				ORK.Game.Console.AddLine(text, typeID);
			}
			if(ORK.ConsoleSettings.useCombatantConsoles)
			{
				for(int i = 0; i < combatants.Count; i++)
				{
					if(combatants[i] != null)
					{
						combatants[i].Console.AddLine(text, typeID);
					}
				}
			}
		}

		/// <summary>
		/// Replaces the user and content text codes of a text.
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="text">The text.</param>
		/// <param name="user">The user, or null.</param>
		/// <param name="content">The content, or null.</param>
		public static string Replace(string text, IContentSimple user, IContentSimple content)
		{
			return text.Replace("%un", user != null ? user.GetName() : "")
				.Replace("%usn", user != null ? user.GetShortName() : "")
				.Replace("%ud", user != null ? user.GetDescription() : "")
				.Replace("%ui", user != null ? user.GetIconTextCode() : "")
				.Replace("%n", content != null ? content.GetName() : "")
				.Replace("%sn", content != null ? content.GetShortName() : "")
				.Replace("%d", content != null ? content.GetDescription() : "")
				.Replace("%i", content != null ? content.GetIconTextCode() : "");
		}
	}
}
