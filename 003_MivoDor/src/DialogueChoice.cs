using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using MivoDor.Events;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// Class for DialogueChoice.
	/// </summary>
	public class DialogueChoice : BaseData, IChoice, IChoiceSimple
	{
		/// <summary>
		/// Type of the dialogue.
		/// </summary>
		[ORKEditorHelp("Dialogue Type", "Select the type of the dialogue:" +
			"\n- Message: Displays a message." +
			"\n- Choice: Displays a message and a list of choices." +
			"\n- Auto Close: Displays a message and closes it after time." +
			"\n- Notification: Displays a message and closes it after time, the event continues immediately." +
			" If another queued notification is currently displayed, this dialogue will be displayed after all previous notifications are close.", "")]
		public DialogueType type;

		/// <summary>
		/// The notification key.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Notification Key", 
			label = new string[] { "Separate queued notifications by using different keys." })]
		[ORKEditorLayout("type", DialogueType.Notification, 
			autoInit = true)]
		public EventString notificationKey;
		
		/// <summary>
		/// Determines whether to wait close. Event continues after the dialogue closes.
		/// </summary>
		[ORKEditorHelp("Wait", "The event waits until the dialogue is closed." +
			"\nIf disabled, the event will continue without waiting for the dialogue.", "")]
		[ORKEditorLayout("type", DialogueType.Message)]
		public bool waitClose;
		
		/// <summary>
		/// Determines whether the window is controlable.
		/// </summary>
		[ORKEditorHelp("Not Controlable", "The dialogue can't be closed by the player " +
			"(e.g. through accept/cancel input or buttons).\nThe dialogue has to be closed using a 'Close All Dialogues' step.", "")]
		[ORKEditorLayout("waitClose", false, 
			endCheckGroup = true, endGroups = 2)]
		public bool waitCloseNotControlable;

		/// <summary>
		/// GUI Box
		/// </summary>
		[ORKEditorHelp("GUI Box", "The GUI box used to display the dialogue.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox, 
			separator = true)]
		public int guiBoxID = 0;

		/// <summary>
		/// Determines whether to lock the focus of the GUIBox.
		/// </summary>
		[ORKEditorHelp("Lock Focus", "Focus is locked on this GUI box.", "")]
		[ORKEditorLayout("type", DialogueType.Notification, 
			elseCheckGroup = true, endCheckGroup = true)]
		public bool lockFocus;

		/// <summary>
		/// The notification type.
		/// </summary>
		[ORKEditorHelp("Queue Notification", "Select how multiple notifications are displayed:" +
			"\n- Add: Notifications are displayed immediately while previous notifications are still displayed." +
			"\n- Replace: Notifications are displayed immediately, closing the previous notification." +
			"\n- Queue: Notifications are queued, displaying them after previous notifications where closed.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public NotificationQueueType notificationQueue = NotificationQueueType.Queue;
		
		/// <summary>
		/// Text code variable origin.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Text Code Variable Origin")]
		public EventVariableOrigin textVariableOrigin = new EventVariableOrigin();

		/// <summary>
		/// Determines whether to use an speaker.
		/// </summary>
		[ORKEditorHelp("Use Speaker", "A selected event actor will be used as speaker." +
			"\nYou can display the name and a portrait of the speaker. The speaker's game object can be used to play an audio clip.", "")]
		[ORKEditorInfo(separator = true, labelText = "Speaker Settings")]
		public bool useSpeaker = false;
		
		/// <summary>
		/// The actor identifier.
		/// </summary>
		[ORKEditorHelp("Actor", "Select the actor that will be used as speaker.", "")]
		[ORKEditorInfo(isTabPopup = true, tabPopupID = 0)]
		[ORKEditorLayout("useSpeaker", true)]
		public int actorID;
		
		/// <summary>
		/// Determines whether to use the actor position for the dialogue.
		/// </summary>
		[ORKEditorHelp("Display At Actor", "The GUI box will be displayed at the position of the actor." +
			"\nIf disabled or the actor has no game object, the GUI box position is used.", "")]
		[ORKEditorInfo(separator = true)]
		public bool atActorPosition;
		
		/// <summary>
		/// The name of the child object of the actor object.
		/// </summary>
		[ORKEditorHelp("Path to Child", "The GUI box is positioned at a child object of the actor." +
			"\nLeave empty if no child object should be used.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("atActorPosition", true)]
		public string posChildName;
		
		/// <summary>
		/// The offset.
		/// </summary>
		[ORKEditorHelp("Offset", "Offset added to the object's position.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public Vector2 posOff = Vector2.zero;

		/// <summary>
		/// Determines whether toggle the name box on.
		/// </summary>
		[ORKEditorHelp("Show Name", "Show the name of the speaker in the name box of the GUI box.", "")]
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout(setDefault = true, defaultValue = false)]
		public bool speakerName;
		
		/// <summary>
		/// Determines whether to toggle the picure box on.
		/// </summary>
		[ORKEditorHelp("Show Portrait", "Show a portrait of the speaker.", "")]
		[ORKEditorLayout(setDefault = true, defaultValue = false)]
		public bool speakerPortrait;
		
		/// <summary>
		/// The type of the portrait.
		/// </summary>
		[ORKEditorHelp("Portrait Type", "Select the portrait type that will be displayed." +
			"\nIf the speaker doesn't have the selected type, no portrait will be displayed.", "")]
		[ORKEditorLayout("speakerPortrait", true)]
		[ORKEditorInfo(ORKDataType.PortraitType)]
		public int portraitType;
		
		/// <summary>
		/// Determines whether to use an own portrait position.
		/// </summary>
		[ORKEditorHelp("Own Position", "Overrides the default, GUI box and combatant/actor portrait position settings.", "")]
		[ORKEditorInfo(separator = true, labelText = "Portrait Position")]
		public bool ownPortraitPosition;
		
		/// <summary>
		/// The portrait position.
		/// </summary>
		[ORKEditorLayout("ownPortraitPosition", true, 
			endCheckGroup = true, autoInit = true, endGroups = 3)]
		public PortraitPosition portraitPosition;

		/// <summary>
		/// The title of the dialogue.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the dialogue.", "")]
		[ORKEditorInfo(expandWidth = true, 
			label = new string[] { "%n = speaker name, %sn = speaker short name (when using a speaker)" })]
		[ORKEditorArray(ORKDataType.LanguageText)]
		[ORKEditorLayout("useTitle", true, 
			 endCheckGroup = true, endGroups = 2, autoInit = true, autoLangSize = true)]
		public string[] title;
		
		/// <summary>
		/// Determines whether to toggle the name box on - when not using a speaker.
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		[ORKEditorLayout("speakerName", false, 
			setDefault = true, defaultValue = false)]
		public bool useTitle;

		/// <summary>
		/// Determines whether to output this message to the console.
		/// </summary>
		[ORKEditorHelp("Output to Console", "The message will also be printed to the console.", "")]
		[ORKEditorInfo(separator = true, labelText = "Message Settings")]
		public bool outputToConsole;
		
		/// <summary>
		/// The console type identifier.
		/// </summary>
		[ORKEditorHelp("Console Type", "Select the console type the message will be displayed in.", "")]
		[ORKEditorInfo(ORKDataType.ConsoleType)]
		[ORKEditorLayout("outputToConsole", true, 
			endCheckGroup = true)]
		public int consoleTypeID;
		
		/// <summary>
		/// The message.
		/// </summary>
		[ORKEditorHelp("Message", "The text displayed in the dialogue.", "")]
		[ORKEditorInfo(isTextArea = true, textAreaType = 1)]
		[ORKEditorArray(foldout = true, languageFoldout = true, 
			dataType = ORKDataType.LanguageText)]
		public string[] message = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		/// <summary>
		/// Determines whether to use an audio clip played when starting the dialogue.
		/// </summary>
		[ORKEditorHelp("Play Audio", "Play an audio clip when displaying the dialogue.", "")]
		[ORKEditorInfo(separator = true, labelText = "Audio Options")]
		public bool useAudio;
		
		/// <summary>
		/// The clip identifier.
		/// </summary>
		[ORKEditorHelp("Audio Clip", "Select the audio clip that will be played.", "")]
		[ORKEditorInfo(isTabPopup = true, tabPopupID = 3)]
		[ORKEditorLayout("useAudio", true)]
		public int clipID;
		
		/// <summary>
		/// Determines whether stop the audio clip on close.
		/// </summary>
		[ORKEditorHelp("Stop On Close", "Closing the dialogue will stop the playback.", "")]
		public bool stopAudio = true;
		
		/// <summary>
		/// Determines whether to use the speaker to play an audio clip.
		/// </summary>
		[ORKEditorHelp("On Speaker", "The audio clip will be played on the object of the speaker." +
			"\nIf disabled, the audio clip will be played at the ORK object (e.g. like the cursor/accept sounds - use non 3D audio clips if you don't hear anything).", "")]
		[ORKEditorLayout("useSpeaker", true)]
		public bool onSpeaker;
		
		/// <summary>
		/// The name of the child object of the speaker object to play the audio clip.
		/// </summary>
		[ORKEditorHelp("On Child", "A child object of the speaker is used for to play the audio clip (e.g. Path/to/Child)." +
			"\nLeave empty if you don't want to use a child object.", "")]
		[ORKEditorLayout("onSpeaker", true, 
			endCheckGroup = true, endGroups = 2)]
		public string childName = "";
		
		/// <summary>
		/// The channel used when playing the audio on the ORK object.
		/// </summary>
		[ORKEditorHelp("Sound Channel (No Speaker)", "Define the sound channel that will used when not using a speaker or no speaker is found." +
			"\nThe default channel is 0.", "")]
		[ORKEditorLimit(0, false)]
		public int channel = 0;

		/// <summary>
		/// The audio play settings.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public PlayAudioSettings audio;

		/// <summary>
		/// Determines whether to update the visible choice states while displaying the dialogue.
		/// </summary>
		[ORKEditorHelp("Update Choice States", "Update the active/inactive state of choices based on their conditions/requirements while displaying the dialogue.\nThis will only update the state of already displayed choices, i.e. when they initially had valid conditions or have 'Show Inactive' enabled." +
			"\nIf disabled, the choice states will stay as they where when showing the dialogue.", "")]
		[ORKEditorInfo(separator = true, labelText = "Choice Settings")]
		public bool updateChoiceStates;
		
		/// <summary>
		/// Determines whether the choice can be canceled.
		/// </summary>
		[ORKEditorHelp("Allow Cancel", "The choice can be canceled using the cancel button.", "")]
		[ORKEditorLayout("type", DialogueType.Choice, 
			setDefault = true, defaultValue = false)]
		public bool allowCancel = false;

		/// <summary>
		/// The next controls identifiers.
		/// </summary>
		[ORKEditorLayout("allowCancel", true, 
			endCheckGroup = true, setDefault = true, defaultValue = -1)]
		[ORKEditorInfo(hide = true)]
		public int cancelNext = -1;

		/// <summary>
		/// The default selected choice.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Default Selection")]
		[ORKEditorLayout(autoInit = true)]
		public EventInteger defaultSelection;

		/// <summary>
		/// The header texts displayed above the choices.
		/// </summary>
		[ORKEditorInfo("Header Texts", "The header texts displayed above the choices.", "", 
			endFoldout = true)]
		[ORKEditorLayout(autoInit = true)]
		public TitleHeaderTexts headerTexts;

		/// <summary>
		/// The choice options.
		/// </summary>
		[ORKEditorArray(false, "Add Choice", "Adds a choice to this dialogue.", "", 
			"Remove", "Removes this choice from the dialogue.", "", 
			isCopy = true, isMove = true, foldout = true, 
			foldoutText = new string[] { "Choice", "Define the text/icon of the choice.\nAlso each choice can be bound to certain variable conditions, if the conditions aren't met, the choice wont be displayed.", "" })]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public ChoiceOption[] choiceOption;

		/// <summary>
		/// Determines whether the accept button is blocked, so the dialogue will only close after the "close after X seconds" timer runs up.
		/// </summary>
		[ORKEditorHelp("Block Accept Button", "The accept button is blocked - the dialogue will only close after it's time ran up.", "")]
		[ORKEditorInfo(separator = true, labelText = "Auto Close Settings")]
		public bool blockAccept = false;
		
		/// <summary>
		/// Determines whether to close the dialogue after the audio clip stopped playing.
		/// </summary>
		[ORKEditorHelp("After Audio", "The dialogue closes after the audio clip finished playing once.", "")]
		[ORKEditorLayout("useAudio", true, 
			endCheckGroup = true, setDefault = true, defaultValue = false)]
		public bool afterAudio = false;
		
		/// <summary>
		/// The time in seconds.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Close After (s)", 
			label = new string[] { "The time in seconds until the dialogue closes automatially." })]
		[ORKEditorLayout("afterAudio", false, 
			endCheckGroup = true, endGroups = 2, autoInit = true)]
		public EventFloat time = null;
		
		/// <summary>
		/// Determines whether to wait to close.
		/// </summary>
		[ORKEditorHelp("Wait", "Wait until the dialogue closed before the next step is executed.", "")]
		[ORKEditorLayout("type", DialogueType.AutoClose, 
			setDefault = true, defaultValue = false)]
		public bool wait = false;

		/// <summary>
		/// Determines whether to ignore that the ORK Autoclosing Dialogues options is set to "Hide".
		/// </summary>
		[ORKEditorHelp("Ignore Hidden", "Ignores the hidden autoclose dialogue options and always displays this dialogue.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool ignoreHiddenAutoclose;

		/// <summary>
		/// The GUI box.
		/// </summary>
		private GUIBox box;
		/// <summary>
		/// The choices.
		/// </summary>
		private ChoiceContent[] choices;
		/// <summary>
		/// The choice actions.
		/// </summary>
		private int[] choiceActions;
		
		/// <summary>
		/// The current.
		/// </summary>
		private int current;
		/// <summary>
		/// Determines whether this instance choice is canceled.
		/// </summary>
		private bool canceled;

		/// <summary>
		/// The played at.
		/// </summary>
		private AudioSource playedAt;

		/// <summary>
		/// The object shown at.
		/// </summary>
		private GameObject shownAt;

		/// <summary>
		/// Determines whether to check the actor object (position).
		/// </summary>
		private bool checkActorObject;

		/// <summary>
		/// The base event.
		/// </summary>
		private BaseEvent baseEvent;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.DialogueChoice"/> class.
		/// </summary>
		public DialogueChoice()
		{
			this.type = DialogueType.Message;
			this.waitClose = true;
			this.waitCloseNotControlable = false;
			this.guiBoxID = 0;
			
			this.lockFocus = false;
			
			this.notificationQueue = NotificationQueueType.Queue;
			
			this.textVariableOrigin = new EventVariableOrigin();
			
			this.useSpeaker = false;
			this.actorID = 0;
			this.atActorPosition = false;
			this.posChildName = "";
			this.posOff = Vector2.zero;
			this.speakerName = false;
			this.speakerPortrait = false;
			this.portraitType = 0;
			this.ownPortraitPosition = false;
			this.useTitle = false;
			
			this.outputToConsole = false;
			this.consoleTypeID = 0;
			
			// This creates one message per language, all empty.
			this.message = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

			this.useAudio = false;
			this.clipID = 0;
			this.stopAudio = true;
			this.onSpeaker = false;
			this.childName = "";
			this.channel = 0;
			
			this.updateChoiceStates = false;
			
			this.allowCancel = false;
			this.cancelNext = -1;
			
			this.blockAccept = false;
			this.afterAudio = false;
			this.wait = false;
			this.ignoreHiddenAutoclose = false;
			
			// current stays -1 until Show sets it.
			this.current = -1;
			this.canceled = false;
			this.checkActorObject = false;
		}

		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// A plain float stored under "time" becomes an EventFloat with a fixed value.
			if (data.Contains<float>("time"))
			{
				this.time = new EventFloat();
				this.time.type = NumberValueType.Value;
				data.Get("time", ref this.time.value);
			}
			// queuedKey is only read for Notification dialogues.
			if (DialogueType.Notification == this.type &&
				data.Contains<DataObject>("queuedKey"))
			{
				this.notificationKey = new EventString();
				this.notificationKey.SetData(data.GetFile("queuedKey"));
			}
			// A bool stored under "notificationQueue" maps true to Queue and false to Add; Replace
			// is never produced here.
			if (data.Contains<bool>("notificationQueue"))
			{
				bool queued = false;
				data.Get("notificationQueue", ref queued);
				this.notificationQueue = queued ? NotificationQueueType.Queue : NotificationQueueType.Add;
			}
		}

		/// <summary>
		/// Tick the GUIBox.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public bool Tick(GUIBox origin)
		{
			if (origin == this.box)
			{
				// check for object
				if (this.checkActorObject &&
				    this.shownAt == null)
				{
					// check for changed object
					List<GameObject> objs = this.baseEvent.GetActorObject(this.actorID);
					// This only runs after Show placed the box at an actor object. When shownAt
					// reads as null, for example after the object was destroyed, the box moves to
					// the first non-null object of the actor. If there is none, shownAt stays null
					// and the search repeats on every tick.
					for (int i = 0; i < objs.Count; i++)
					{
						if (objs[i] != null)
						{
							this.box.BaseOffset = this.posOff;
							this.shownAt = TransformHelper.GetChildObject(
								this.posChildName, objs[i]);
							this.box.AtObject = this.shownAt;
							break;
						}
					}
				}
				if (DialogueType.Choice == this.type &&
				    this.choiceActions != null &&
				    this.updateChoiceStates)
				{
					for (int i = 0; i < this.choiceActions.Length; i++)
					{
						// choices[i] belongs to option choiceActions[i]. Only choices displayed at
						// Show time are updated; an option that was hidden then never appears.
						this.choices[i].Active = this.choiceOption[this.choiceActions[i]].
							Available(this.baseEvent);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Tick while the GUIBox is not focused.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// Tick while the GUIBox is focused, but controlability is off.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public bool NotControlableTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// Determines if should draw the OK button.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public bool ShowOKButton(GUIBox origin)
		{
			// This check (a Message that doesn't wait and is not controlable) is the same one that
			// sets box.controlable to false in Show. waitCloseNotControlable only counts when
			// waitClose is off. Such a box shows no OK or Cancel button, and neither is active.
			if (this.type == DialogueType.Message &&
				!this.waitClose &&
				this.waitCloseNotControlable)
			{
				return false;
			}
			// An AutoClose or Notification with blockAccept shows no OK button, which matches the
			// CloseAfter call in Show.
			return !((this.type == DialogueType.AutoClose || 
			          this.type == DialogueType.Notification) &&
				this.blockAccept);
		}

		/// <summary>
		/// Determines if should draw the cancel button.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public bool ShowCancelButton(GUIBox origin)
		{
			if (this.type == DialogueType.Message &&
				!this.waitClose &&
				this.waitCloseNotControlable)
			{
				return false;
			}
			// Canceled only acts on allowCancel for a Choice.
			return this.allowCancel;
		}

		/// <summary>
		/// Determines whether the OK button is active.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public bool IsOKButtonActive(GUIBox origin)
		{
			if (this.type == DialogueType.Message &&
				!this.waitClose &&
				this.waitCloseNotControlable)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Determines whether the Cancel button is active.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			if (this.type == DialogueType.Message &&
				!this.waitClose &&
				this.waitCloseNotControlable)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Displays the message.
		/// </summary>
		/// <param name="baseEvent">Event.</param>
		/// <param name="next">Next.</param>
		public void Show(BaseEvent baseEvent, int next)
		{
			// The same instance is shown again on every run of the step, so state left by a
			// previous show is reset here.
			this.playedAt = null;
			this.shownAt = null;
			this.checkActorObject = false;
			this.baseEvent = baseEvent;
			this.current = next;
			this.canceled = false;
			// show dialogue
		
			this.Show();
		}
		
		/// <summary>
		/// Displays the message.
		/// </summary>
		public void Show()
		{
			// Without a time value the close time is 0. It is only used by AutoClose and
			// Notification in CloseAfter.
			float time = this.time != null ? 
				this.time.GetValue(this.baseEvent) : 0;
			if (this.useAudio)
			{
				// play audio
				AudioClip playclip = this.baseEvent.GetAudioClip(this.clipID);
				if (playclip != null)
				{
					// if on speaker, play at child object of speaker
					if (this.useSpeaker &&
						this.onSpeaker)
					{
						// try to get actor objects
						List<GameObject> objs = this.baseEvent.GetActorObject(this.actorID);
						for (int i = 0; i < objs.Count; i++)
						{
							if (objs[i] != null)
							{
								this.playedAt = ComponentHelper.Get<AudioSource>(objs[i]);
								if (this.playedAt != null )
								{
									float setTime = this.audio.PlayAudio(this.playedAt, playclip);
									// With afterAudio, the close time becomes the value returned
									// by PlayAudio and replaces the configured time.
									if (this.afterAudio)
									{
										time = setTime;
									}
								}
								// Only the first non-null actor object is tried, even if it has no
								// AudioSource; the channel fallback below covers that case.
								break;
							}
						}
					}
					// Reached when no speaker is used, the speaker has no object, or its first
					// non-null object has no AudioSource. The configured sound channel is used in
					// those cases.
					if (this.playedAt == null)
					{
						SoundChannel channel = ORK.Audio.GetSoundChannel(
							this.channel);
						this.playedAt = channel.Source;
						float setTime = this.audio.PlayAudio(channel, 
							playclip);
						if (this.afterAudio)
						{
							time = setTime;
						}
					}
				}
			}
			// create gui box and stuff
			VariableHandler variableHandler = this.textVariableOrigin.GetFirst(this.baseEvent);
			this.box = ORK.GUIBoxes.Create(this.guiBoxID);
			this.baseEvent.AddGUIBox(box);
			
			// This must run before the content is built below, since the content takes
			// this.choices. For types other than Choice, choices is not touched.
			this.CreateChoices(variableHandler);
			if (this.type == DialogueType.AutoClose ||
				this.type == DialogueType.Notification)
			{
				// Passing !blockAccept lets accept close the box early unless it is blocked;
				// ShowOKButton hides the OK button in the same case.
				this.box.CloseAfter(time, !this.blockAccept);
			}
			else if (this.type == DialogueType.Message &&
				!this.waitClose &&
				this.waitCloseNotControlable)
			{
				// gui not controlable
				this.box.controlable = false;
			}
			
			// print to console
			string text = TextHelper.ReplaceActorSpecials(
				this.message[ORK.Game.Language], 
				this.baseEvent, 
                this.useSpeaker ? this.actorID : -1);
			// Actor specials are replaced first, then variables from the first handler of
			// textVariableOrigin. The same handler is used for the title and the choices.
			TextHelper.ReplaceVariables(ref text, variableHandler);
			if (this.outputToConsole && ORK.Game.Console.Enabled)
			{
				ORK.Game.Console.AddLine(text, this.consoleTypeID);
			}
			// get title
			string name = "";
			// The speaker's name takes precedence over the title when both are enabled. Without a
			// speaker, %n and %sn become empty.
			if (this.useSpeaker && this.speakerName)
			{
				name = this.baseEvent.GetActorName(this.actorID);
			}
			else if (this.useTitle)
			{
				// This is indexed by the current language, like message, so the array needs an
				// entry for every language index.
				name = this.title[ORK.Game.Language].
					Replace("%n", 
                    this.useSpeaker ? 
                        this.baseEvent.GetActorName(this.actorID) : "")
					.Replace("%sn", 
                    this.useSpeaker ? 
                        this.baseEvent.GetActorShortName(this.actorID) : "")
					;
			}
			TextHelper.ReplaceVariables(ref name, variableHandler);
			
			// create dialogue content
			this.box.Content = new DialogueContent(
				text,
				name,
				this.choices,
				this,
				this.defaultSelection != null ? 
					this.defaultSelection.GetValue(this.baseEvent) : 
					0,
				this.useSpeaker && this.speakerPortrait ?
					this.baseEvent.GetActorPortrait(
						this.actorID, 
						this.portraitType) : null
				);
			if (this.type == DialogueType.Choice &&
				this.headerTexts != null)
			{
				((DialogueContent)this.box.Content).Header = 
					this.headerTexts.GetContent();
			}
			if (this.useSpeaker)
			{
				// The own position applies only when the portrait is shown.
				if (this.speakerPortrait &&
					this.ownPortraitPosition)
				{
					((DialogueContent)this.box.Content).
						SetPortraitPosition(this.portraitPosition);
				}
				// checkActorObject is set only when an actor object is found here, so Tick only
				// tracks objects for a box that was placed at one. Otherwise the GUI box keeps its
				// own position.
				if (this.atActorPosition)
				{
					// try to get actor objects
					List<GameObject> objs = this.baseEvent.GetActorObject(this.actorID);
					for (int i = 0; i < objs.Count; i++)
					{
						if (objs[i] != null)
						{
							this.box.BaseOffset = this.posOff;
							this.shownAt = TransformHelper.GetChildObject(
								this.posChildName, objs[i]);
							this.box.AtObject = this.shownAt;
							this.checkActorObject = true;
							break;
						}
					}
				}
			}
			// Notifications skip InitIn, hiding and focus locking; the box is handed to
			// ORK.GUI.AddNotification with the key and queue mode instead.
			if (this.type == DialogueType.Notification)
			{
				ORK.GUI.AddNotification(this.notificationKey.GetValue(this.baseEvent), 
				                        this.box, this.notificationQueue);
			}
			else
			{
				// A hidden AutoClose box is still created, registered with the event and given its
				// close time. Only its visibility changes here.
				if (this.type == DialogueType.AutoClose &&
				    ORK.GUI.HideAutocloseDialogues &&
				    !this.ignoreHiddenAutoclose)
				{
					// hide autoclose dialogues
					this.box.Hidden = true;
					this.box.hiddenCloseAfter = true;
				}
				// init in
				this.box.InitIn();
				// The lock is released again in Closed.
				if (this.lockFocus)
				{
					// lock focus
					ORK.GUI.FocusBlocked = true;
				}
			}
			// proceed event
			if (!((this.type != DialogueType.Message ||
				this.waitClose) &&
				(this.type != DialogueType.AutoClose ||
				this.wait)) ||
				this.type == DialogueType.Notification)
			{
				// Exactly one of this call and the one in Closed finishes the step. It happens
				// here for a Message without waitClose, an AutoClose without wait and every
				// Notification. It happens in Closed for a Message with waitClose, an AutoClose
				// with wait and every Choice. Changing one condition without the other makes the
				// event stall or finish the step twice.
				this.baseEvent.StepFinished(this.current);
			}
		}
		
		/// <summary>
		/// Method called when focus gets gained.
		/// </summary>
		/// <param name="origin">GUIBox that gained focus.</param>
		public void FocusGained(GUIBox origin)
		{
		}
		
		/// <summary>
		/// Method called when focus gets lost.
		/// </summary>
		/// <param name="origin">GUIBox that lost focus.</param>
		public void FocusLost(GUIBox origin)
		{
		}
		
		/// <summary>
		/// OnOutOfBoxClick event.
		/// </summary>
		/// <param name="origin">GUIBox.</param>
		public void OutOfBoxClick(GUIBox origin)
		{
		}

		/// <summary>
		/// Closed event.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public void Closed(GUIBox origin)
		{
			if (origin == this.box)
			{
				// This releases the focus lock taken in Show.
				if (this.lockFocus)
				{
					// release lock on focus
					ORK.GUI.FocusBlocked = false;
				}
				// remove messagebox from event
				this.baseEvent.RemoveGUIBox(this.box);
				// From here on, callbacks from this box no longer match box and take the else
				// branch.
				this.box = null;
				// Until here current holds the index into choiceOption that ChoiceSelected set;
				// afterwards it holds that option's next step. A cancel has already put
				// cancelNext, a step index, into current, so canceled skips the lookup. The length
				// check keeps the option lookup in range.
				if (this.type == DialogueType.Choice &&
					!this.canceled &&
					this.choiceOption != null &&
					this.current < this.choiceOption.Length)
				{
					// add item
					if (this.choiceOption[this.current].addItem)
					{
						// The chosen option's item is added to the active group's inventory before
						// the next step is read from the option.
						this.choiceOption[this.current].item.Add(this.baseEvent, 
							ORK.Game.ActiveGroup.Inventory, true, true, true);
					}
					// proceed event
					this.current = this.choiceOption[this.current].next;
				}
				// playedAt is either the speaker's AudioSource or the sound channel's source; in
				// both cases it is stopped.
				if (this.useAudio &&
					this.stopAudio &&
				    this.playedAt != null)
				{
					// stop the audio
					this.playedAt.Stop();
				}
				// These are the types that waited, which is the counterpart to the finish in Show.
				// A Choice always waits.
				if ((this.type == DialogueType.AutoClose &&
					this.wait) ||
					(this.type == DialogueType.Message &&
					this.waitClose) ||
					this.type == DialogueType.Choice)
				{
					this.baseEvent.StepFinished(this.current);
				}
			}
			else if (this.baseEvent != null)
			{
				// Callbacks from any box other than the current one only remove that box from the
				// event.
				this.baseEvent.RemoveGUIBox(origin);
			}
		}

		/// <summary>
		/// The event was stopped.
		/// </summary>
		public void EventStopped()
		{
			if (GUIBox.IsActive(this.box))
			{
				if (this.lockFocus)
				{
					ORK.GUI.FocusBlocked = false;
				}
				this.baseEvent.RemoveGUIBox(this.box);
				// With box cleared first, the Closed callback for this box (at once or later) no
				// longer matches it and does not repeat this cleanup.
				GUIBox box = this.box;
				this.box = null;
				box.InitOut();
				
				if (this.baseEvent != null &&
					((this.type == DialogueType.AutoClose &&
					this.wait) ||
					(this.type == DialogueType.Message &&
					this.waitClose) ||
					 this.type == DialogueType.Choice))
				{
					// baseEvent is cleared before the step finishes, so a later Closed or
					// EventStopped call cannot finish it a second time. The local copy keeps the
					// call possible. The condition matches the waiting types in Closed.
					BaseEvent be = this.baseEvent;
					this.baseEvent = null;
					be.StepFinished(this.current);
				}
			}
		}

		/// <summary>
		/// Creates the choices from the choice options.
		/// </summary>
		/// <param name="variableHandler">Variable handler.</param>
		public void CreateChoices(VariableHandler variableHandler)
		{
			if (this.type == DialogueType.Choice)
			{
				List<ChoiceContent> choicelist = new List<ChoiceContent>();
				List<int> optionlist = new List<int>();
				if (this.choiceOption != null &&
				    this.choiceOption.Length != 0)
				{
					for (int i = 0; i < this.choiceOption.Length; i++)
					{
						bool active = this.choiceOption[i].Available(this.baseEvent);
						if (active || 
						    this.choiceOption[i].showInactive)
						{
							ChoiceContent c = this.choiceOption[i].GetContent(
								this.baseEvent, this.useSpeaker ? this.actorID : -1);
							c.ReplaceVariables(variableHandler);
							c.Active = active;
							choicelist.Add(c);
							optionlist.Add(i);
						}
					}
				}
				else
				{
					Debug.LogWarning("Warning: Choice dialogue without choices.");
				}
				// choices and choiceActions are filled together and always have the same length;
				// position i in both refers to the same displayed choice, which Tick and
				// ChoiceSelected rely on. With no options both arrays are empty.
				this.choices = choicelist.ToArray();
				this.choiceActions = optionlist.ToArray();
			}
		}

		/// <summary>
		/// Selects the choice.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="origin">Origin.</param>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			if (origin == this.box)
			{
				if (this.type == DialogueType.Choice &&
					this.choiceActions != null &&
				    index >= 0 &&
				    index < this.choiceActions.Length)
				{
					// The index counts displayed choices only, so it is mapped back to an option
					// through choiceActions. Example: with three options where option 1 is
					// unavailable and not shown inactive, choiceActions is {0, 2}, and selecting
					// index 1 sets current to 2. An index outside the array leaves current
					// unchanged.
					this.current = this.choiceActions[index];
				}
				this.box.InitOut();
			}
			else
			{
				// A selection from a box other than the current one just closes that box.
				origin.InitOut();
			}
		}
		
		/// <summary>
		/// Non controlable changed itemChanged.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="origin">Origin.</param>
		public void SelectionChanged(int index, GUIBox origin)
		{
		}
		
		/// <summary>
		/// The choices was canceled.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public void Canceled(GUIBox origin)
		{
			if (origin == this.box)
			{
				// A cancel on a Choice without allowCancel, or on any other type, does nothing to
				// this box.
				if (this.type == DialogueType.Choice &&
					this.allowCancel)
				{
					origin.Audio.PlayCancel();
					// cancelNext (-1 by default) becomes the next step. canceled stops Closed from
					// reading current as an option index.
					this.current = this.cancelNext;
					this.canceled = true;
					this.box.InitOut();
				}
			}
			else
			{
				// A cancel from a box other than the current one just closes that box.
				origin.InitOut();
			}
		}
		
		/// <summary>
		/// Returns the information text that is shown in the editor.
		/// </summary>
		/// <returns>The info text.</returns>
		public string GetInfoText()
		{
			// This uses language index 0 regardless of the game language.
			return (this.useSpeaker && this.speakerName ? "Actor " + this.actorID + ": " : 
				this.useTitle ? this.title[0] + ": " : "")
				+ this.message[0];
		}
	}
}
