/*
 * Holds the shared settings of a notification (sound, GUI box, layout, accept and close timing,
 * control blocking, portrait, and per-language text and title) and turns them into a displayed
 * box. Callers usually call PlayAudio and then CreateBox. CreateBox hands these settings to a new
 * NotificationChoice, which builds the GUIBox and reads canAccept, guiBoxID, the block flags and
 * GetLayout from this object. GetLayout caches its result in usedLayout, so every box made from
 * the same settings object gets the same layout instance.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using MivoDor.Behaviours;
using MivoDor.AI;
using MivoDor.Formulas;

namespace MivoDor
{
	/// <summary>
	/// Abstract notification.
	/// </summary>
	public abstract class BaseNotification : BaseData
	{
		/// <summary>
		/// The used GUI layout.
		/// </summary>
		protected UI.GUIBaseLayout usedLayout;

		/// <summary>
		/// Gates both PlayAudio and the audioClip rebuild in SetData; while false, no sound plays.
		/// </summary>
		[
			ORKEditorHelp("Play Sound", "A sound will be played.", ""),
			ORKEditorInfo(separator = true)
		]
		public bool playSound = false;
		[
			ORKEditorHelp("Audio Clip",
			              "The selected audio clip will be played.", ""),
			ORKEditorLayout("playSound", true, autoInit = true)
		]
		public AssetSource<AudioClip> audioClip;
		/// <summary>
		/// Index passed to ORK.Audio.GetSoundChannel; the editor keeps it at 0 or above.
		/// </summary>
		[
			ORKEditorHelp("Sound Channel", "Define the sound channel that will be used.\n" +
			              "The default channel is 0.", ""),
			ORKEditorLimit(0, false)
		]
		public int channel = 0;
		/// <summary>
		/// Passed as the volume scale to PlayOneShot; the editor limits it to 0 through 1.
		/// </summary>
		[
			ORKEditorHelp("Volume", "The volume used to play the sound.", ""),
			ORKEditorLimit(0.0f, 1.0f),
			ORKEditorLayout(endCheckGroup = true)
		]
		public float volume = 1.0f;

		[
			ORKEditorHelp("Show Notification", "The notification will automatically be displayed.", ""),
			ORKEditorInfo(separator = true)
		]
		public bool show = false;
		/// <summary>
		/// NotificationChoice.Create passes this ID to ORK.GUIBoxes.Create to build the box.
		/// </summary>
		[
			ORKEditorHelp("GUI Box", "Select the GUI box used to display the notification.", ""),
			ORKEditorInfo(ORKDataType.GUIBox),
			ORKEditorLayout("show", true)
		]
		public int guiBoxID = 0;

		/// <summary>
		/// While false, GetLayout returns null and the box keeps its own position and anchor.
		/// </summary>
		[
			ORKEditorHelp("Use GUI Layout", "Uses a defined GUI layout to place the GUI box, " +
			              "ignores the position and anchor of the used GUI box.", ""),
			ORKEditorInfo(separator = true)
		]
		public bool useLayout = false;
		[
			ORKEditorLayout("useLayout", true, endCheckGroup = true, autoInit = true)
		]
		public GUILayoutSelection layout;

		/// <summary>
		/// Together with autoClose, decides whether CreateBox sets a timer. For example, canAccept
		/// false gives a timed close, and canAccept true with autoClose false closes only on
		/// accept.
		/// </summary>
		[
			ORKEditorHelp("Can Accept", "The notification can be accepted to close it.\n" +
			              "If disabled, the notification closes automatically after the 'Visible Time' ended.", ""),
			ORKEditorInfo(separator = true)

		]
		public bool canAccept = false;
		[
			ORKEditorHelp("Auto Close", "Automatically close the notification if it isn't accepted within" +
			              " the 'Visible Time'.\nIf disabled, the notification only closes after accepting it.", ""),
			ORKEditorLayout("canAccept", true, endCheckGroup = true)
		]
		public bool autoClose = true;
		/// <summary>
		/// Used only when canAccept is false or autoClose is true, which matches the editor showing
		/// it when either condition holds.
		/// </summary>
		[
			ORKEditorHelp("Visible Time (s)",
			              "The time in seconds the notification will be displayed.", ""),
			ORKEditorLimit(0.0f, false),
			ORKEditorLayout(new string[] {"canAccept", "autoClose"},
				         new object [] { false, true }, needed = Needed.One, endCheckGroup = true)
		]
		public float visibleTime = 3.0f;

		/// <summary>
		/// NotificationChoice.UseBlocks adds 1 to each enabled block when the box opens and removes
		/// 1 when it closes.
		/// </summary>
		[
			ORKEditorHelp("Block Player Control",
			              "The control of the player is blocked while this notification is displayed.", ""),
			ORKEditorInfo(separator = true)
		]
		public bool blockPlayerControl = false;
		[
			ORKEditorHelp("Block Camera Control",
			              "The control of the camera is blocked while this notification is displayed.", "")
		]
		public bool blockCameraControl = false;
		[
			ORKEditorHelp("Block Control Maps",
			              "The control maps are blocked while this notification is displayed.", "")
		]
		public bool blockControlMaps = false;
		[
			ORKEditorHelp("Block Move AI",
			              "The move AI is blocked while this notification is displayed.", "")
		]
		public bool blockMoveAI = false;

		[
			ORKEditorHelp("Show Portrait", "Display a portrait of the notification's content (if available).", ""),
			ORKEditorInfo(separator = true)
		]
		public bool showPortrait = false;
		[
			ORKEditorHelp("Portrait Type", "Select the portrait type that will be displayed.", ""),
			ORKEditorInfo(ORKDataType.PortraitType),
			ORKEditorLayout("showPortrait", true, endCheckGroup = true)
		]
		public int portraitTypeID = 0;

		[
			ORKEditorHelp("Show Title",
			              "Display a title in the name box of the used GUI box.", ""),
			ORKEditorInfo(separator = true, labelText = "Title")
		]
		public bool useTitle = false;

		/// <summary>
		/// Holds one entry per language, indexed by ORK.Game.Language, and starts each entry as
		/// "%n".
		/// </summary>
		[
			ORKEditorHelp("Text", "The text that will be displayed.", ""),
			ORKEditorInfo(isTextArea = true, separator = true, labelText = "Text"),
			ORKEditorArray(ORKDataType.String),
			ORKEditorLayout(endCheckGroup = true)
		]
		public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "%n");

		/// <summary>
		/// Has no initializer, so it stays null until the editor or loaded data sizes it per
		/// language.
		/// </summary>
		[
			ORKEditorHelp("Title", "The title of the information box.", ""),
			ORKEditorInfo(expandWidth = true),
			ORKEditorArray(ORKDataType.String),
			ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)
		]
		public string[] title;

		/// <summary>
		/// After the base load, rebuilds audioClip from the stored "audioClip" entry only when
		/// sound is on and that entry holds an AudioClip. Otherwise the loaded value is kept.
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData(data);

			if (this.playSound)
			{
				if (data.Contains<AudioClip>("audioClip"))
				{
					this.audioClip = new AssetSource<AudioClip>();
					this.audioClip.Upgrade(data, "audioClip");
				}
			}
		}

		/// <summary>
		/// Plaies the notification audio.
		/// </summary>
		public virtual void PlayAudio()
		{
			if (this.playSound)
			{
				ORK.Audio.GetSoundChannel(this.channel).PlayOneShot((AudioClip)this.audioClip, this.volume);
			}
		}
		/// <summary>
		/// Creates the notification box using the GUI box's own position.
		/// </summary>
		/// <param name="text">Text.</param>
		/// <param name="name">Name.</param>
		/// <param name="portrait">Portrait.</param>
		public GUIBox CreateBox(string text, string name, IPortrait portrait)
		{
			// A null object and a zero offset leave the box at the GUI box's own position.
			return this.CreateBox(text, name, portrait, null, Vector2.zero);
		}

		/// <summary>
		/// Creates the notification box.
		/// </summary>
		/// <param name="text">Text.</param>
		/// <param name="name">Name.</param>
		/// <param name="portrait">Portrait.</param>
		/// <param name="atObject">Object.</param>
		/// <param name="posOffset">Pos offset.</param>
		public virtual GUIBox CreateBox(string text, string name, IPortrait portrait,
		                                GameObject atObject, Vector2 posOffset)
		{
			// Each call creates a separate NotificationChoice that keeps this settings object and
			// the new box.
			GUIBox box = new NotificationChoice().Create(this, text, name, portrait);
			if (!this.canAccept || this.autoClose)
			{
				// Covers two cases: without accepting, the box closes after visibleTime; with
				// accepting and autoClose, it also closes after visibleTime. canAccept is passed
				// along to CloseAfter.
				box.CloseAfter(this.visibleTime, this.canAccept);
			}
			
			// The offset is applied only when a target object is given.
			if (atObject != null)
			{
				box.BaseOffset = posOffset;
				box.AtObject = atObject;
			}
			return box;
		}
		/// <summary>
		/// Gets the layout.
		/// </summary>
		/// <returns>The layout.</returns>
		public virtual UI.GUIBaseLayout GetLayout()
		{
			if (this.useLayout)
			{
				// Built only on the first call. Later calls return the cached layout, even if
				// layout settings change afterwards.
				if (this.usedLayout == null)
				{
					this.usedLayout = this.layout.GetScreen();
				}
				return this.usedLayout;
			}
			return null;
		}
	}	
}
