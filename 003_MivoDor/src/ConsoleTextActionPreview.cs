/*
 * Writes one action's preview text to the global console and/or combatant consoles, filling user,
 * target and action placeholders in the current language's text. Print only runs when the text is
 * enabled, at least one kind of console is active, and the user is inside the configured action
 * range. In per-combatant mode with a non-empty target list, it emits one line per target that
 * includes that target's status value changes. Otherwise it emits a single line naming all targets
 * through a name list.
 */
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Console text action preview.
	/// </summary>
	public class ConsoleTextActionPreview : BaseData
	{
		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.ConsoleTextActionPreview"/> is enabled.
		/// </summary>
		[ORKEditorHelp("Enabled", "Display this console text.", "")]
		public bool enabled = true;
		
		/// <summary>
		/// Gets the type of the console.
		/// </summary>
		/// <value>The type of the console.</value>
		[ORKEditorHelp("Console Type", "Select the console type this text will be displayed in.", "")]
		[ORKEditorInfo(dataType = ORKDataType.ConsoleType)]
		[ORKEditorLayout("enabled", true)]
		public int typeID = 0;
		
		/// <summary>
		/// Use per combatant.
		/// </summary>
		[ORKEditorHelp("Use Per Combatant", "Add the console text for each individual user-target combination.\n" +
			"If disabled, the text will be added once for all targets using the combatant name list settings.", "")]
		public bool usePerCombatant = false;
		
		/// <summary>
		/// The text.
		/// </summary>
		[ORKEditorHelp("Text", "The text used to display the actions.\n" +
			"Please note that only ability and icon actions have action name, description and icon.", "")]
		[ORKEditorInfo(isTextArea = true, separator = true, label = new string[] {
			"%un = user name, %usn = user short name, %ud = user description, %ui = user icon, %tn = target name list",
			"%n = action name, %sn = action short name, %d = action description, %i = action icon",
			"Use per combatant:",
			"%tn = target name, %tsn = target short name, %td = target description, %ti = target icon",
			"%tsv = target status value changes"})]
		[ORKEditorArray(ORKDataType.String, foldout=true, languageFoldout=true)]
		[ORKEditorLayout(endCheckGroup=true)]
		public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		//
		// Constructors
		//
		public ConsoleTextActionPreview() : base()
		{
		}
		
		/// <summary>
		/// Only enabled is set; the text keeps its default of one empty string per language.
		/// </summary>
		public ConsoleTextActionPreview(bool enabled)
		{
			this.enabled = enabled;
		}

		/// <summary>
		/// Every language slot receives the same text, with the slot count taken from
		/// ORK.Languages.Count at construction.
		/// </summary>
		public ConsoleTextActionPreview(string text)
		{
			this.text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, text);
		}
		
		/// <summary>
		/// Prints the console message.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="targets">Targets.</param>
		/// <param name="statusChangesTargets">Status changes of the targets.</param>
		/// <param name="content">Content.</param>
		public void Print(Combatant user, List<Combatant> targets, Dictionary<Combatant,StatusChangeInformation> statusChangesTargets, IContent content)
		{
			if (this.enabled && (ORK.ConsoleSettings.useCombatantConsoles || ORK.Game.Console.Enabled) &&
				ORK.ConsoleSettings.actionRange.InRange(user))
			{
				// A null or empty target list falls through to the single-line branch even when
				// usePerCombatant is set.
				if (this.usePerCombatant && targets != null && targets.Count > 0)
				{
					for (int i = 0; i < targets.Count; i++)
					{
						// Null entries in the target list are skipped without any output.
						if (targets[i] != null)
						{
							StatusChangeInformation statusChanges = null;
							// A target without an entry in the dictionary gets an empty %tsv.
							if (statusChangesTargets != null && statusChangesTargets.ContainsKey(targets[i]))
							{
								statusChanges = statusChangesTargets[targets[i]];
							}

							// Tokens are replaced in a fixed sequence. Action placeholders become
							// empty strings when no content is given.
							string txt = this.text[ORK.Game.Language]
								.Replace("%un", user.GetName())
								.Replace("%usn", user.GetShortName())
								.Replace("%ud", user.GetDescription())
								.Replace("%ui", user.GetIconTextCode())
								.Replace("%tn", targets[i].GetName())
								.Replace("%tsn", targets[i].GetShortName())
								.Replace("%td", targets[i].GetDescription())
								.Replace("%ti", targets[i].GetIconTextCode())
								.Replace("%tsv", statusChanges != null ?
									ORK.ConsoleSettings.actionStatusValueChanges.GetValueText(
										targets[i], statusChanges.statusValue, false) : "")
								.Replace("%n", content != null ? content.GetName() : "")
								.Replace("%sn", content != null ? content.GetShortName() : "")
								.Replace("%d", content != null ? content.GetDescription() : "")
								.Replace("%i", content != null ? content.GetIconTextCode() : "");
							// The same line can go to the global console and to combatant
							// consoles, because the two checks are independent.
							if (ORK.Game.Console.Enabled)
							{
								ORK.Game.Console.AddLine(txt, this.typeID);
							}
							if (ORK.ConsoleSettings.useCombatantConsoles)
							{
								user.Console.AddLine(txt, this.typeID);
								// When a combatant targets itself, the line is added to its
								// console only once.
								if (targets[i] != user)
								{
									targets[i].Console.AddLine(txt, this.typeID);
								}
							}
						}
					}
				}
				else
				{
					// use combatant names or predefined target names
					string targetNames = ORK.ConsoleSettings.ownActionTargetNames
						? ORK.ConsoleSettings.actionTargetNames.GetNames(targets)
						: ORK.TextDisplaySettings.combatantNameList.GetNames(targets);
					// Here %tn and %tsn both become the joined target names, and %tsv is cleared
					// because no single target's changes apply.
					string txt = this.text[ORK.Game.Language]
						.Replace("%un", user.GetName())
						.Replace("%usn", user.GetShortName())
						.Replace("%ud", user.GetDescription())
						.Replace("%ui", user.GetIconTextCode())
						.Replace("%tn", targetNames)
						.Replace("%tsn", targetNames)
						.Replace("%tsv", "")
						.Replace("%n", content != null ? content.GetName() : "")
						.Replace("%sn", content != null ? content.GetShortName() : "")
						.Replace("%d", content != null ? content.GetDescription() : "")
						.Replace("%i", content != null ? content.GetIconTextCode() : "");
					if (ORK.Game.Console.Enabled)
					{
						ORK.Game.Console.AddLine(txt, this.typeID);
					}
					if (ORK.ConsoleSettings.useCombatantConsoles)
					{
						user.Console.AddLine(txt, this.typeID);
						// The user always receives the line; every non-null target other than the
						// user receives it as well.
						if (targets != null)
						{
							for (int i = 0; i < targets.Count; i++)
							{
								if (targets[i] != null && targets[i] != user)
								{
									targets[i].Console.AddLine(txt, this.typeID);
								}
							}
						}
					}
				}
			}
		}
	}
}
