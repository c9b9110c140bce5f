/*
 * Formats a console line about a research item for the combatant doing the research, and writes it
 * to the global console, that combatant's console, or both. Print fills placeholders for the item
 * and its type, its research tree and the tree's type, the user, the progress and maximum progress
 * at three precisions, and the research count and limit. The text is only built when at least one
 * output is enabled.
 */
using System;

namespace MivoDor
{
		public class ConsoleTextResearchItem : BaseData
		{
				#region Fields

#pragma warning disable

				[ORKEditorHelp("Enabled", "Display this console text.", "")]
				public bool enabled = true;

				[ORKEditorHelp("Console Type", "Select the console type this text will be displayed in.", "")]
				[ORKEditorInfo(ORKDataType.ConsoleType)]
				[ORKEditorLayout("enabled", true)]
				public int typeID = 0;

				[ORKEditorHelp("Text", "The text used to display an equipment's durability change.", "")]
				[ORKEditorInfo(isTextArea = true, separator = true, label = new string[]{ 
						"%n = research item name, %sn = research item short name, %d = research item description, %i = research item icon",
						"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
						"%un = user name, %usn = user short name, %ud = user description, %ui = user icon",
						"%rn = research tree name, %rsn = research tree short name, %rd = research tree description, %ri = research tree icon",
						"%rtn = research type name, %rtsn = research type short name, %rtd = research type description, %rti = research type icon",
						"%p = progress (0), %p1 = progress (0.0), %p2 = progress (0.00)",
						"%pm = max progress (0), %pm1 = max progress (0.0), %pm2 = max progress (0.00)",
						"%c = research count, %cm = max research count (limit)"})]
				[ORKEditorArray(ORKDataType.Text, foldout = true, languageFoldout = true)]
				[ORKEditorLayout(endCheckGroup = true)]
				public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

#pragma warning restore
		
				#endregion

				#region Constructors

				public ConsoleTextResearchItem()
				{
				}
		
				public ConsoleTextResearchItem(string text)
				{
						this.text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, text);
				}

				#endregion
				
				#region Methods			

				public void Print(Combatant combatant, ResearchItem item)
				{
						if (this.enabled)
						{
								// Building is skipped when neither the global console nor
								// combatant consoles are in use.
								if (ORK.Game.Console.Enabled 
										|| ORK.ConsoleSettings.useCombatantConsoles)
								{
										// Either type content may be null; its placeholder group
										// is then cleared rather than left in the text. The
										// research tree itself is used without a null check.
										IContentSimple itemType = item.GetTypeContent();
										IContentSimple treeType = item.ResearchTree.GetTypeContent();

										string t = 
												this.text[ORK.Game.Language];
										if (itemType != null)
										{
												t = t.Replace("%tn", itemType.GetName())
														.Replace("%tsn", itemType.GetShortName())
														.Replace("%td", itemType.GetDescription())
														.Replace("%ti", itemType.GetIconTextCode());
										}
										else
										{
												t = t.Replace("%tn", "")
														.Replace("%tsn", "")
														.Replace("%td", "")
														.Replace("%ti", "");
										}
										if (treeType != null)
										{
												t = t.Replace("%rtn", treeType.GetName())
														.Replace("%rtsn", treeType.GetShortName())
														.Replace("%rtd", treeType.GetDescription())
														.Replace("%rti", treeType.GetIconTextCode());
										}
										else
										{
												t = t.Replace("%rtn", "")
														.Replace("%rtsn", "")
														.Replace("%rtd", "")
														.Replace("%rti", "");
										}
										// Longer placeholders must be replaced before the shorter
										// ones they start with: %pm2, %pm1 and %pm before %p2, %p1
										// and %p, and %cm before %c. With ProgressValue 3.14159
										// and DurationValue 10, "%p2/%pm" yields "3.14/10";
										// replacing %p first would have turned %pm into "3m". %cm
										// becomes empty when the item's research times are not
										// limited, and both counts use the shared integer number
										// formatting.
										t = t.Replace("%n", item.GetName())
												.Replace("%sn", item.GetShortName())
												.Replace("%d", item.GetDescription())
												.Replace("%i", item.GetIconTextCode())
												.Replace("%rn", item.ResearchTree.GetName())
												.Replace("%rsn", item.ResearchTree.GetShortName())
												.Replace("%rd", item.ResearchTree.GetDescription())
												.Replace("%ri", item.ResearchTree.GetIconTextCode())
												.Replace("%un", combatant.GetName())
												.Replace("%usn", combatant.GetShortName())
												.Replace("%ud", combatant.GetDescription())
												.Replace("%ui", combatant.GetIconTextCode())
												.Replace("%pm2", item.DurationValue.ToString("0.00"))
												.Replace("%pm1", item.DurationValue.ToString("0.0"))
												.Replace("%pm", item.DurationValue.ToString("0"))
												.Replace("%p2", item.ProgressValue.ToString("0.00"))
												.Replace("%p1", item.ProgressValue.ToString("0.0"))
												.Replace("%p", item.ProgressValue.ToString("0"))
												.Replace("%cm", item.Setting.IsResearchTimeLimited
														? ORK.TextDisplaySettings.numberFormatting.FormatInt(item.Setting.ResearchTimes)
														: "")
												.Replace("%c", ORK.TextDisplaySettings.numberFormatting.FormatInt(
														item.ResearchCount));
										// Each enabled output receives the same finished line.
										if (ORK.Game.Console.Enabled)
										{
												ORK.Game.Console.AddLine(t, this.typeID);
										}
										if (ORK.ConsoleSettings.useCombatantConsoles)
										{
												combatant.Console.AddLine(t, this.typeID);
										}
								}
						}
				}
				#endregion
		}
}
