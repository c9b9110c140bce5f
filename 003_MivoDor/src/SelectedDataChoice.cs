using System;
using UnityEngine;
using System.Collections.Generic;
using MivoDor.UI;
using MivoDor.Events;

namespace MivoDor
{
	/// <summary>
	/// Adds a selected data choice dialogue.
	/// </summary>
	public class SelectedDataChoice : BaseData, IChoice, IChoiceSimple
	{
		/// <summary>
		/// The title of the dialogue, if enabled.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the dialogue.", "")]
		[ORKEditorInfo(expandWidth=true,
			label=new string[]{"%n = speaker name, %sn = speaker short name (when using a speaker)"})]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorLayout("useTitle", true, endCheckGroup = true, endGroups = 2, autoInit = true, autoLangSize = true)]
		public string[] title;
		
		/// <summary>
		/// The portrait position. Ignored when disabled.
		/// </summary>
		[ORKEditorLayout("ownPortraitPosition", true, endCheckGroup = true, autoInit = true, endGroups = 3)]
		public PortraitPosition portraitPosition;
		
		/// <summary>
		/// The audio settings.
		/// </summary>
		[ORKEditorInfo(separator=true, endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public PlayAudioSettings audio;
		
		
		
		[ORKEditorHelp("GUI Box", "The GUI box used to display the dialogue.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox, separator=true)]
		public int guiBoxID = 0;

		[ORKEditorHelp("Lock Focus", "Focus is locked on this GUI box.", "")]
		public bool lockFocus = false;

		[ORKEditorInfo(separator=true, labelText="Text Code Variable Origin")]
		public EventVariableOrigin textVariableOrigin = new EventVariableOrigin();
		
		[ORKEditorHelp("Use Speaker", "A selected event actor will be used as speaker.\nYou can display the name and a portrait of the speaker. The speaker's game object can be used to play an audio clip.", "")]
		[ORKEditorInfo(separator=true, labelText="Speaker Settings")]
		public bool useSpeaker = false;

		[ORKEditorHelp("Actor", "Select the actor that will be used as speaker.", "")]
		[ORKEditorLayout("useSpeaker", true)]
		[ORKEditorInfo(isTabPopup=true, tabPopupID=0)]
		public int actorID = 0;
		
		[ORKEditorHelp("Display At Actor", "The GUI box will be displayed at the position of the actor.\nIf disabled or the actor has no game object, the GUI box position is used.", "")]
		[ORKEditorInfo(separator=true)]
		public bool atActorPosition = false;

		[ORKEditorHelp("Path to Child", "The GUI box is positioned at a child object of the actor.\nLeave empty if no child object should be used.", "")]
		[ORKEditorLayout("atActorPosition", true)]
		[ORKEditorInfo(expandWidth=true)]
		public string posChildName = "";
		
		[ORKEditorHelp("Offset", "Offset added to the object's position.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public Vector2 posOff = Vector2.zero;

		[ORKEditorHelp("Show Name", "Show the name of the speaker in the name box of the GUI box.", "")]
		[ORKEditorInfo(separator=true)]
		[ORKEditorLayout(setDefault=true, defaultValue=false)]
		public bool speakerName = false;

		[ORKEditorHelp("Show Portrait", "Show a portrait of the speaker.", "")]
		[ORKEditorLayout(setDefault=true, defaultValue=false)]
		public bool speakerPortrait = false;
		
		[ORKEditorHelp("Portrait Type", "Select the portrait type that will be displayed.\nIf the speaker doesn't have the selected type, no portrait will be displayed.", "")]
		[ORKEditorLayout("speakerPortrait", true)]
		[ORKEditorInfo(ORKDataType.PortraitType)]
		public int portraitType = 0;

		[ORKEditorHelp("Own Position", "Overrides the default, GUI box and combatant/actor portrait position settings.", "")]
		[ORKEditorInfo(separator=true,labelText="Portrait Position")]
		public bool ownPortraitPosition = false;
		
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator=true, labelText="Title Settings")]
		[ORKEditorLayout("speakerName", false, setDefault=true, defaultValue=false)]
		public bool useTitle = false;
		
		[ORKEditorHelp("Output to Console", "The message will also be printed to the console.", "")]
		[ORKEditorInfo(separator=true, labelText="Message Settings")]
		public bool outputToConsole = false;

		[ORKEditorHelp("Console Type", "Select the console type the message will be displayed in.", "")]
		[ORKEditorInfo(ORKDataType.ConsoleType)]
		[ORKEditorLayout("outputToConsole", true, endCheckGroup = true)]
		public int consoleTypeID = 0;
		
		[ORKEditorHelp("Message", "The text displayed in the dialogue.", "")]
		[ORKEditorInfo(isTextArea=true, textAreaType=1)]
		[ORKEditorArray(foldout=true, languageFoldout=true, dataType=ORKDataType.String)]
		public string[] message = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");
		
		[ORKEditorHelp("Play Audio", "Play an audio clip when displaying the dialogue.", "")]
		[ORKEditorInfo("Audio Options", "Optionally play an audio clip when displaying the dialogue.", "")]
		public bool useAudio = false;
		
		[ORKEditorHelp("Audio Clip", "Select the audio clip that will be played.", "")]
		[ORKEditorInfo(isTabPopup=true, tabPopupID=3)]
		[ORKEditorLayout("useAudio", true)]
		public int clipID = 0;
		
		[ORKEditorHelp("Stop On Close", "Closing the dialogue will stop the playback.", "")]
		public bool stopAudio = true;

		[ORKEditorHelp("On Speaker", "The audio clip will be played on the object of the speaker.\nIf disabled, the audio clip will be played at the ORK object (e.g. like the cursor/accept sounds - use non 3D audio clips if you don't hear anything).", "")]
		[ORKEditorLayout("useSpeaker", true)]
		public bool onSpeaker = false;

		[ORKEditorHelp("On Child", "A child object of the speaker is used for to play the audio clip (e.g. Path/to/Child).\nLeave empty if you don't want to use a child object.", "")]
		[ORKEditorLayout("onSpeaker", true, endCheckGroup = true, endGroups = 2)]
		public string childName = "";
		
		[ORKEditorHelp("Sound Channel (No Speaker)", "Define the sound channel that will used when not using a speaker or no speaker is found.\nThe default channel is 0.", "")]
		[ORKEditorLimit(0, false)]
		public int channel = 0;

		/// <summary>
		/// The default selection.
		/// </summary>
		[ORKEditorInfo("Default Selection", "Define which choice button will be selected by default.", "", endFoldout=true)]
		public EventInteger defaultSelection = new EventInteger();
		
		/// <summary>
		/// The header texts.
		/// </summary>
		[ORKEditorInfo("Header Texts", "The header texts displayed above the choices.", "", endFoldout = true)]
		public TitleHeaderTexts headerTexts = new TitleHeaderTexts();
		
		[ORKEditorHelp("Allow Cancel", "The choice can be canceled using the cancel button.", "")]
		[ORKEditorInfo("Cancel Settings", "Optionally allow cancelling the choice and display a cancel button.", "")]
		public bool allowCancel = false;
		
		/// <summary>
		/// The cancel button settings.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLayout("allowCancel", true)]
		public AddCancelButton cancelButton = new AddCancelButton();
		
		[ORKEditorLayout(endCheckGroup = true, setDefault=true, defaultValue=-1)]
		[ORKEditorInfo(hide=true)]
		public int cancelNext = -1;
		
		[ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the cursor is over a choice button.", "")]
		[ORKEditorInfo("Content Layout", "Define the layout of the choice buttons.", "")]
		public bool enableTooltip = false;
		
		[ORKEditorInfo(separator=true, endFoldout=true)]
		public ContentLayout contentLayout = new ContentLayout(ContentLayoutType.Both,
			ContentLayoutInfoType.None);
		
		[ORKEditorInfo("Origin Selected Data", "Define the selected key and data origin that contains the data that will be listed for selection.", "", endFoldout=true)]
		public EventSelectedData originSelectedData = new EventSelectedData();

		[ORKEditorInfo("Store Selected Data", "Define the selected key and data origin the chosen choice button's data will be stored to.", "")]
		public EventSelectedData storeSelectedData = new EventSelectedData();
		
		[ORKEditorHelp("Change Type", "Select how the selected data will be changed:\n- Add: The combatants will be added to the selected data.\n- Remove: The combatants will be removed from the selected data.\n- Clear: The selected data will be cleared.\n- Set: The combatants will be set as selected data, removing previous data.", "")]
		[ORKEditorInfo(endFoldout=true)]
		public ListChangeType changeType = ListChangeType.Set;

		/// <summary>
		/// next and cancelNext are the event steps continued to after a normal close or a cancel.
		/// </summary>
		private int next = -1;
		
		private int current = -1;
		
		private bool canceled = false;
		
		private bool checkActorObject = false;
		
		private GUIBox box;
		
		private ChoiceContent[] choices;
		
		private List<object> dataList;
		
		private AudioSource playedAt;
		
		private GameObject shownAt;
		
		private MivoDor.Events.BaseEvent baseEvent;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.SelectedDataChoice"/> class.
		/// </summary>
		public SelectedDataChoice()
		{
		}
		
		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name='data'>
		/// Data object with variable values.
		/// </param>
		public override void SetData(DataObject data)
		{
			// Older data may lack the keys; they are only loaded when the origin key is present,
			// and the store key is then assumed to be there too.
			base.SetData(data);
			if(data.Contains<DataObject>("originSelectedKey"))
			{
				this.originSelectedData.key.SetData(data.GetFile("originSelectedKey"));
				this.storeSelectedData.key.SetData(data.GetFile("storeSelectedKey"));
			}
		}
		
		/// <summary>
		/// Tick the specified origin.
		/// </summary>
		/// <param name='origin'>
		/// Origin.
		/// </param>
		public bool Tick(GUIBox origin)
		{
			// Retries placing the box at the actor each tick until an actor object appears,
			// because it may not exist yet when shown.
			if(this.box == origin && this.checkActorObject && this.shownAt == null)
			{
				List<GameObject> list = this.baseEvent.GetActorObject(this.actorID);
				for(int i = 0; i < list.Count; ++i)
				{
					if(list[i] != null)
					{
						this.box.BaseOffset = this.posOff;
						this.shownAt = TransformHelper.GetChildObject(this.posChildName, list[i]);
						this.box.AtObject = this.shownAt;
						break;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Tick the specified origin if GUI Box is unfocused.
		/// </summary>
		/// <param name='origin'>
		/// Origin.
		/// </param>
		public bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}
		
		/// <summary>
		/// Tick the specified origin if GUI Box is not controllable.
		/// </summary>
		/// <param name='origin'>
		/// Origin.
		/// </param>
		public bool NotControlableTick(GUIBox origin)
		{
			return false;
		}
		
		/// <summary>
		/// Checks if the OK button should be displayed.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the OK button is to be displayed; otherwise, <c>false</c>.
		/// </returns>
		/// <param name='origin'>
		/// The GUIBox for this dialogue.
		/// </param>
		public bool ShowOKButton(GUIBox origin)
		{
			return false;
		}
		
		/// <summary>
		/// Checks if to show cancel button.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the cancel button is to be displayed; otherwise, <c>false</c>.
		/// </returns>
		/// <param name='origin'>
		/// The GUIBox for this dialogue.
		/// </param>
		public bool ShowCancelButton(GUIBox origin)
		{
			return false;
		}
		
		/// <summary>
		/// Determines whether the OK button is active.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the OK button is active; otherwise, <c>false</c>.
		/// </returns>
		/// <param name='origin'>
		/// The GUIBox for this dialogue.
		/// </param>
		public bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}
		
		/// <summary>
		/// Determines whether the cancel button is active.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the cancel button is active; otherwise, <c>false</c>.
		/// </returns>
		/// <param name='origin'>
		/// The GUIBox for this dialogue.
		/// </param>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return true;
		}
		
		/// <summary>
		/// Displays the dialogue.
		/// </summary>
		/// <param name='baseEvent'>Owning Base event.</param>
		/// <param name='next'>Next Event Step.</param>
		public void Show(MivoDor.Events.BaseEvent baseEvent,
			int next)
		{
			// Resets per-run state so a reused instance does not keep an audio source, anchor or
			// cancel flag from a previous run.
			this.playedAt = null;
			this.shownAt = null;
			this.checkActorObject = false;
			this.baseEvent = baseEvent;
			this.next = next;
			this.canceled = false;
			this.Show();
		}
		
		/// <summary>
		/// Displays the dialogue without closing on finish.
		/// </summary>
		public void Show()
		{
			if(this.useAudio)
			{
				AudioClip clip = this.baseEvent.GetAudioClip(this.clipID);
				if(clip != null)
				{
					// Plays on the first non-null actor object only; if it has no AudioSource, the
					// sound channel below is used instead.
					if(this.useSpeaker && this.onSpeaker)
					{
						List<GameObject> objs = this.baseEvent.GetActorObject(this.actorID);
						for(int i = 0; i < objs.Count; ++i)
						{
							if(objs[i] != null)
							{
								this.playedAt = ComponentHelper.Get<AudioSource>(objs[i]);
								if(this.playedAt != null)
								{
									this.audio.PlayAudio(this.playedAt, clip);
								}
								break;
							}
						}
					}
					// Falls back to the configured sound channel when there is no speaker or no
					// source was found on it.
					if(this.playedAt == null)
					{
						SoundChannel s = ORK.Audio.GetSoundChannel(this.channel);
						this.playedAt = s.Source;
						this.audio.PlayAudio(s, clip);
					}
				}
			}
			VariableHandler variableHandler = this.textVariableOrigin.GetFirst(this.baseEvent);
			this.box = ORK.GUIBoxes.Create(this.guiBoxID);
			this.baseEvent.AddGUIBox(this.box);
			// Choices must be built before the content is created, since the content takes the
			// choices array.
			this.CreateChoices(variableHandler);
			string message = TextHelper.ReplaceActorSpecials(this.message[ORK.Game.Language], this.baseEvent, (this.useSpeaker ? this.actorID : -1));
			TextHelper.ReplaceVariables(ref message, variableHandler);
			if(this.outputToConsole && ORK.Game.Console.Enabled)
			{
				ORK.Game.Console.AddLine(message, this.consoleTypeID);
			}
			string title = "";
			if(this.useSpeaker && this.speakerName)
			{
				title = this.baseEvent.GetActorName(this.actorID);
			}
			else if(this.useTitle)
			{
				// A speaker name takes priority over the title; the title's %n and %sn are emptied
				// when no speaker is used.
				title = this.title[ORK.Game.Language]
					.Replace("%n", (this.useSpeaker ? this.baseEvent.GetActorName(this.actorID) : ""))
					.Replace("%sn", (this.useSpeaker ? this.baseEvent.GetActorShortName(this.actorID) : ""));
			}
			TextHelper.ReplaceVariables(ref title, variableHandler);
			// current starts at the default selection and is used as the chosen index if the box
			// closes without a pick.
			this.current = this.defaultSelection.GetValue(this.baseEvent);
			this.box.Content = new DialogueContent(
				message,
				title,
				this.choices,
				this,
				this.current,
				(this.useSpeaker && this.speakerPortrait ? this.baseEvent.GetActorPortrait(this.actorID, this.portraitType) : null));
			((DialogueContent)this.box.Content).Header = this.headerTexts.GetContent();
			// Portrait and actor positioning only apply when a speaker is used.
			if(this.useSpeaker)
			{
				if(this.speakerPortrait && this.ownPortraitPosition)
				{
					((DialogueContent)this.box.Content).SetPortraitPosition(this.portraitPosition);
				}
				if(this.atActorPosition) 
				{
					List<GameObject> list = this.baseEvent.GetActorObject(this.actorID);
					for(int i = 0; i < list.Count; ++i)
					{
						if(list[i] != null)
						{
							this.box.BaseOffset = this.posOff;
							this.shownAt = TransformHelper.GetChildObject(this.posChildName, list[i]);
							this.box.AtObject = this.shownAt;
							// Marks the box as actor-anchored so Tick can keep looking for the
							// actor object later.
							this.checkActorObject = true;
							break;
						}
					}
				}
			}
			this.box.InitIn();
			// Focus is blocked until Closed releases it, so this must be paired with the unlock
			// there.
			if(this.lockFocus)
			{
				ORK.GUI.FocusBlocked = true;
			}
		}
		
		/// <summary>
		/// Focuses gained event.
		/// </summary>
		/// <param name='origin'>
		/// The GUIBox for this dialogue.
		/// </param>
		public void FocusGained(GUIBox origin)
		{
		}
		
		/// <summary>
		/// Focuses lost event.
		/// </summary>
		/// <param name='origin'>
		/// The GUIBox for this dialogue.
		/// </param>
		public void FocusLost(GUIBox origin)
		{
		}
		
		/// <summary>
		/// Clicked out of box event.
		/// </summary>
		/// <param name='origin'>
		/// The GUIBox for this dialogue.
		/// </param>
		public void OutOfBoxClick(GUIBox origin)
		{
		}
		
		/// <summary>
		/// Closed the specified origin.
		/// </summary>
		/// <param name='origin'>
		/// Origin.
		/// </param>
		public void Closed(GUIBox origin)
		{
			// Only the box this dialogue opened finishes the step; any other box is simply
			// detached from the event.
			if(this.box == origin)
			{
				if(this.lockFocus)
				{
					ORK.GUI.FocusBlocked = false;
				}
				this.baseEvent.RemoveGUIBox(this.box);
				this.box = null;
				// Data is stored only for a valid, non-cancelled pick. The cancel button's null
				// data entry counts as a cancel, so nothing is stored for it.
				if(!this.canceled && this.dataList != null && this.current >= 0 && this.current < this.dataList.Count)
				{
					List<MivoDor.SelectedDataHandler> l = this.storeSelectedData.Get(this.baseEvent);
					for(int i = 0; i < l.Count; ++i)
					{
						if(l[i] != null)
						{
							l[i].Change(this.storeSelectedData.key.GetValue(baseEvent), this.dataList[this.current], this.changeType);
						}
					}
				}
				if(this.useAudio && this.stopAudio && this.playedAt != null)
				{
					this.playedAt.Stop();
				}
				// Continues to cancelNext when cancelled, otherwise to the next step.
				this.baseEvent.StepFinished(this.canceled ? this.cancelNext : this.next);
			}
			else if(this.baseEvent != null)
			{
				this.baseEvent.RemoveGUIBox(origin);
			}
		}
		
		/// <summary>
		/// Event to clean up when the event is stopped.
		/// </summary>
		public void EventStopped()
		{
			// Continues the event with the next step when the event stops
			// while the box is still open.
			if(GUIBox.IsActive(this.box))
			{
				if(this.lockFocus)
				{
					ORK.GUI.FocusBlocked = false;
				}
				this.baseEvent.RemoveGUIBox(this.box);
				// cleared first, so the Closed callback of the box doesn't finish the step again
				GUIBox box = this.box;
				this.box = null;
				box.InitOut();
				if(this.baseEvent != null)
				{
					// baseEvent is cleared before StepFinished so a re-entrant call does not
					// finish the step twice.
					MivoDor.Events.BaseEvent be = this.baseEvent;
					this.baseEvent = null;
					be.StepFinished(this.next);
				}
			}
		}
		
		/// <summary>
		/// Creates the output.
		/// </summary>
		public void CreateChoices(VariableHandler variableHandler)
		{
			List<ChoiceContent> list = new List<ChoiceContent>();
			// dataList is kept index-aligned with the choice buttons, so a choice index maps
			// straight to its data.
			this.dataList = new List<object>();
			SelectedDataHandler element = this.originSelectedData.GetFirst(this.baseEvent);
			if(element != null)
			{
				List<object> dataObjects = element.Get(this.originSelectedData.key.GetValue(this.baseEvent));
				if(dataObjects != null)
				{
					for(int i = 0; i < dataObjects.Count; ++i)
					{
						// Each item's button is built by the content layout and gets variable text
						// codes filled in.
						ChoiceContent choiceContent = this.contentLayout.GetChoiceContent(dataObjects[i]);
						choiceContent.ReplaceVariables(variableHandler);
						if(this.enableTooltip)
						{
							// Only items that provide simple content get a tooltip; others show
							// none.
							IContentSimple simpleContent = dataObjects[i] as IContentSimple;
							if(simpleContent != null)
							{
								choiceContent.isTooltip = true;
								choiceContent.Data = new TooltipHUDWrapper(simpleContent, null);
							}
						}
						list.Add(choiceContent);
						this.dataList.Add(dataObjects[i]);
					}
				}
			}
			if(this.allowCancel)
			{
				// The cancel button is appended last, with matching data added to keep dataList
				// aligned.
				this.cancelButton.AddButton(this.contentLayout, list, this.dataList);
			}
			this.choices = list.ToArray();
		}
		
		/// <summary>
		/// Choices the selected.
		/// </summary>
		/// <param name='index'>
		/// Index.
		/// </param>
		/// <param name='origin'>
		/// Origin.
		/// </param>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			if(this.box == origin)
			{
				// An out-of-range index leaves current unchanged but still closes the box.
				if(this.dataList != null && index >= 0 && index < this.dataList.Count)
				{
					this.current = index;
					if(this.dataList[this.current] == null)
					{
						this.canceled = true;
					}
				}
				this.box.InitOut();
			}
			else
			{
				origin.InitOut();
			}
		}
		
		/// <summary>
		/// Called when the selection changed.
		/// </summary>
		/// <param name='index'>
		/// Index.
		/// </param>
		/// <param name='origin'>
		/// Origin.
		/// </param>
		public void SelectionChanged(int index,
			GUIBox origin)
		{
		}
		
		/// <summary>
		/// Event: Canceled.
		/// </summary>
		/// <param name='origin'>
		/// The GUIBox for this dialogue.
		/// </param>
		public void Canceled(GUIBox origin)
		{
			if(this.box == origin)
			{
				// Cancelling is ignored unless allowed; a foreign box is always closed.
				if(this.allowCancel)
				{
					origin.Audio.PlayCancel();
					this.canceled = true;
					this.box.InitOut();
				}
			}
			else
			{
				origin.InitOut();
			}
		}
		
		public string GetInfoText()
		{
			return this.originSelectedData.GetInfoText() + ": " + this.storeSelectedData.GetInfoText();
		}
	}
}
