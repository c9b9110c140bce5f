/*
 * Shows a yes/no dialogue before an action runs, listing information about the action's user and
 * each of its targets, and reports the player's answer through a callback. Show(action, callback)
 * stores both, builds the title and question text from the action's shortcut and the target
 * information displays, and opens a paused GUI box that uses this object as its choice handler and
 * blocks GUI focus. The box reports back through ChoiceSelected or Canceled, which record the
 * answer and close the box. Closed then unblocks focus and invokes the callback once, passing true
 * only for choice index 0.
 */
using System;
using System.Text;
using UnityEngine;

namespace MivoDor
{
		public class TargetConfirmationChoice : BaseData, IChoice, IChoiceSimple
		{
				#region Fields

#pragma warning disable

				[ORKEditorHelp("Title", "The title of the box.", "")]
				[ORKEditorInfo(expandWidth = true, label = new string[]{ "%n = action name, %sn = action short name, %d = action description, %i = action icon" })]
				[ORKEditorArray(ORKDataType.Text)]
				[ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
				public string[] title;

				/// <summary>
				/// Only used when ownUserInfo is set; otherwise the default display from the text
				/// display settings is used.
				/// </summary>
				[ORKEditorInfo(endFoldout = true)]
				[ORKEditorLayout("ownUserInfo", true, endCheckGroup = true, autoInit = true)]
					public UI.TargetInformationDisplay userInfo;

				/// <summary>
				/// Only used when ownTargetInfo is set.
				/// </summary>
				[ORKEditorInfo(endFoldout = true)]
				[ORKEditorLayout("ownTargetInfo", true, endCheckGroup = true, autoInit = true)]
					public UI.TargetInformationDisplay targetInfo;

#pragma warning restore

				private GUIBox box;

				/// <summary>
				/// The button contents are rebuilt from choiceSettings on every Show.
				/// </summary>
				private ChoiceContent[] choice;

				private BaseAction action;

				/// <summary>
				/// Cleared after it is invoked, so each Show reports at most one answer.
				/// </summary>
				private QuestionClosed callback;

				#endregion
	
				#region Variables

				[ORKEditorInfo(labelText = "Display In")]
				public BattleSystemCheck battleSystemCheck = new BattleSystemCheck();

				[ORKEditorHelp("GUI Box", "The GUI box used to display the target confirmation.", "")]
				[ORKEditorInfo(ORKDataType.GUIBox, separator = true)]
				public int guiBoxID = 0;
				
				[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
				[ORKEditorInfo(separator = true, labelText = "Title Settings")]
				public bool useTitle = false;

				[ORKEditorHelp("Confirmation Text", "The text displayed in the confirmation dialogue.", "")]
				[ORKEditorInfo(separator = true, isTextArea = true, labelText = "Question Text", 
						label = new string[] { "%user = user information text, %target = target information text" })]
				[ORKEditorArray(ORKDataType.Text)]
				public string[] message = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "%user\n\n%target");

				[ORKEditorInfo(separator = true)]
				public YesNoChoiceButtons choiceSettings = new YesNoChoiceButtons();

				[ORKEditorHelp("Own User Information", "Override the default target information display" 
						+ " ('Menus > Text Display Settings') and use a custom information text for the user of the ability/item.", "")]
				[ORKEditorInfo("User Information Text", "Optionally override the default target information display" 
						+ " for the user of the ability/item.", "")]
				public bool ownUserInfo = false;

				[ORKEditorHelp("Use Bestiary Information", "Display the target's status information based on the bestiary." 
						+ "\nIf disabled, the full status information of the combatant will be displayed, regardless of what the player" 
						+ " learned in the bestiary.", "")]
				[ORKEditorInfo("Target Information Text", "Optionally override the default target information display" 
						+ " for the targets of the ability/item.", "")]
				public bool targetBestiaryInformation = false;

				[ORKEditorHelp("Separation Text", "The text displayed between 2 targets.", "")]
				[ORKEditorInfo("Separation Text", "The text displayed between 2 targets.", "", 
						endFoldout = true, isTextArea = true)]
				[ORKEditorArray(ORKDataType.Text)]
				public string[] targetSeparation = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

				[ORKEditorHelp("Own Target Information", "Override the default target information display" 
						+ " ('Menus > Text Display Settings') and use a custom information text for the targets of the ability/item.", "")]
				public bool ownTargetInfo = false;

				/// <summary>
				/// Index of the chosen button, or -1 after a cancel. Closed treats only 0 as
				/// confirmation.
				/// </summary>
				private int current = -1;

				private string tmpTitle = "";

				private string tmpText = "";

				#endregion

				#region Constructors

				public TargetConfirmationChoice()
				{
				}

				#endregion

				#region Methods

				/// <summary>
				/// When the data holds a "useChoice" flag at this level, the choice settings are
				/// read from this same data object into a fresh YesNoChoiceButtons. If choices are
				/// used and a "yesButton" array exists, both buttons are upgraded from the
				/// "yesButton" and "noButton" arrays.
				/// </summary>
				public override void SetData(DataObject data)
				{
						base.SetData(data);

						if (data.Contains<bool>("useChoice"))
						{
								this.choiceSettings = new YesNoChoiceButtons();
								this.choiceSettings.SetData(data);

								if (this.choiceSettings.useChoice 
										&& data.ContainsArray<DataObject>("yesButton"))
								{
										this.choiceSettings.yesButton.DataUpgrade(data.GetFileArray("yesButton"));
										this.choiceSettings.noButton.DataUpgrade(data.GetFileArray("noButton"));
								}
						}
				}

				public bool Tick(GUIBox origin)
				{
						return false;
				}

				public bool UnfocusedTick(GUIBox origin)
				{
						return false;
				}

				public bool NotControlableTick(GUIBox origin)
				{
						return false;
				}

				public bool ShowOKButton(GUIBox origin)
				{
						return true;
				}

				public bool ShowCancelButton(GUIBox origin)
				{
						return true;
				}

				public bool IsOKButtonActive(GUIBox origin)
				{
						return true;
				}

				public bool IsCancelButtonActive(GUIBox origin)
				{
						return true;
				}

				/// <summary>
				/// Clears the previous title and text, so an action without a shortcut opens an
				/// empty dialogue rather than the last one shown.
				/// </summary>
				public void Show(BaseAction action, QuestionClosed callback)
				{
						this.action = action;
						this.callback = callback;
						this.tmpText = "";
						this.tmpTitle = "";
						this.Show();
				}

				/// <summary>
				/// Requires action to be set first by the other overload, because it is
				/// dereferenced without a check.
				/// </summary>
				public void Show()
				{
						this.choice = this.choiceSettings.GetButtons();

						IShortcut shortcut = this.action.Shortcut;
						if (shortcut != null)
						{
								if (this.useTitle)
								{
										this.tmpTitle = this.title[ORK.Game.Language]
												.Replace("%n", shortcut.GetName())
												.Replace("%sn", shortcut.GetShortName())
												.Replace("%d", shortcut.GetDescription())
												.Replace("%i", shortcut.GetIconTextCode());
								}
								else
								{
										this.tmpTitle = "";
								}


								// The user's text is requested without the bestiary restriction;
								// targets use it only when targetBestiaryInformation is set.
								UI.TargetInformationDisplay display = this.ownUserInfo 
										? this.userInfo : ORK.TextDisplaySettings.targetInfoDisplay;
								string user = display.GetText(
										this.action.User, 
										new StatusChangeInformation(shortcut, this.action.User), 
										shortcut, false);

								display = this.ownTargetInfo 
										? this.targetInfo : ORK.TextDisplaySettings.targetInfoDisplay;
								StringBuilder builder = new StringBuilder();
								// Null targets are skipped, and the separation text goes before
								// each non-null target whose index is above 0. For example, three
								// targets give A, separator, B, separator, C.
								if (this.action.target != null)
								{
										for (int i = 0; i < this.action.target.Count; i++)
										{
												if (this.action.target[i] != null)
												{
														if (i > 0)
														{
																builder.Append(this.targetSeparation[ORK.Game.Language]);
														}

														// FindBestiaryEntry runs on each target before its
														// text is requested with the bestiary flag set.
														if (this.targetBestiaryInformation)
														{
																this.action.target[i].FindBestiaryEntry();
														}

														builder.Append(display.GetText(
																this.action.target[i], 
																new StatusChangeInformation(shortcut, 
																		this.action.User, 
																		this.action.target[i]), 
																shortcut, this.targetBestiaryInformation));
												}
										}
								}
								string targets = builder.ToString();

								// With the default message "%user\n\n%target", the question is the
								// user text, a blank line, then the joined target texts.
								this.tmpText = this.message[ORK.Game.Language]
												.Replace("%user", user)
												.Replace("%target", targets);
						}

						// The box is flagged inPause, and GUI focus stays blocked until Closed
						// releases it.
						this.box = ORK.GUIBoxes.Create(this.guiBoxID);
						this.box.inPause = true;
						this.box.Content = new DialogueContent(this.tmpText, this.tmpTitle, this.choice, this);
						this.box.InitIn();

						ORK.GUI.FocusBlocked = true;
				}

				public void FocusGained(GUIBox origin)
				{
				}

				public void FocusLost(GUIBox origin)
				{
				}

				public void OutOfBoxClick(GUIBox origin)
				{
				}

				/// <summary>
				/// Runs after the box has finished closing. It releases focus and the box
				/// reference, then reports current == 0 as the answer.
				/// </summary>
				public void Closed(GUIBox origin)
				{
						ORK.GUI.FocusBlocked = false;
						this.box = null;

						if (this.callback != null)
						{
								this.callback.Invoke(this.current == 0);
								this.callback = null;
						}
				}

				/// <summary>
				/// Only records the index and starts closing; the answer is delivered later from
				/// Closed.
				/// </summary>
				public void ChoiceSelected(int index, GUIBox origin)
				{
						this.current = index;
						this.box.InitOut();
				}

				public void SelectionChanged(int index, GUIBox origin)
				{
				}

				/// <summary>
				/// A cancel counts as a refusal: current becomes -1, so Closed passes false.
				/// </summary>
				public void Canceled(GUIBox origin)
				{
						this.current = -1;
						origin.Audio.PlayCancel();
						this.box.InitOut();
				}
				#endregion
		}
}
