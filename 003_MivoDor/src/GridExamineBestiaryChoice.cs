using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Grid examine bestiary choice.
	/// </summary>
	public class GridExamineBestiaryChoice : BestiaryChoice
	{
		/// <summary>
		/// Show the bestiary info dialogue for player controlled combatants.
		/// </summary>
		[ORKEditorHelp("Show For Player", "Show this info for player controlled combatants.", "")]
		public bool showForPlayer = true;

		/// <summary>
		/// Show the bestiary info dialogue for allies of the player.
		/// </summary>
		[ORKEditorHelp("Show For Allies", "Show this info for allies of the player.", "")]
		public bool showForAllies = true;

		/// <summary>
		/// Show the bestiary info dialogue for enemies of the player.
		/// </summary>
		[ORKEditorHelp("Show For Enemies", "Show this info for enemies of the player.", "")]
		public bool showForEnemies = true;

		/// <summary>
		/// Automatically display the combatant information dialogue when a cell with a combatant is selected.
		/// </summary>
		[ORKEditorHelp("Auto Show Info", "Automatically display the combatant information dialogue " +
			"when a cell with a combatant is selected.\n" +
			"If disabled, the cell must be accepted to show the combatant information dialogue.", "")]
		[ORKEditorInfo(separator = true)]
		public bool autoShow = false;
		
		/// <summary>
		/// Use a call key.
		/// </summary>
		[ORKEditorHelp("Use Call Key", "Use a defined input key to open the combatant information dialogue for the currently selected cell.\n" +
			"If disabled, accepting the cell will open the combatant information dialogue.", "")]
		[ORKEditorLayout("autoShow", false)]
		public bool useCallKey = false;

		/// <summary>
		/// The call key.
		/// </summary>
		[ORKEditorHelp("Call Key", "Select the input key that'll be used to open the combatant information dialogue.", "")]
		[ORKEditorInfo(dataType = ORKDataType.InputKey)]
		[ORKEditorLayout("useCallKey", true)]
		public int callKey = 0;

		/// <summary>
		/// Cursor Over is not read anywhere in this class.
		/// </summary>
		[ORKEditorHelp("Cursor Over", "Only allow using the call key when the cursor is over a combatant.\n" +
			"This will select the combatant's cell if it's not yet the selected cell.\n" +
			"E.g. combine this with a right mouse button input to open the combatant's info by right-clicking on the combatant.", "")]
		public bool callCursorOver = false;

		/// <summary>
		/// Close on 2nd call.
		/// </summary>
		[ORKEditorHelp("2nd Call Closes", "Calling/opening this combatant information dialogue when it's already open will close it.", "")]
		public bool closeOn2nd = false;
		
		/// <summary>
		/// Same combatant call closes.
		/// </summary>
		[ORKEditorHelp("Same Combatant", "Only close the combatant information dialogue when called on the same combatant.", "")]
		[ORKEditorInfo(indent = true)]
		[ORKEditorLayout("closeOn2nd", true, endCheckGroup = true, endGroups = 2)]
		public bool closeOn2ndSameCombatant = true;

		/// <summary>
		/// Block the control of the player while the combatant information dialogue is being displayed.
		/// </summary>
		[ORKEditorHelp("Block Player Control", "The control of the player will be blocked while the " +
			"combatant information dialogue is being displayed.", "")]
		[ORKEditorInfo(separator = true)]
		public bool blockPlayerControl = false;
		
		/// <summary>
		/// Block the camera control while the combatant information dialogue is being displayed.
		/// </summary>
		[ORKEditorHelp("Block Camera Control", "The control of the camera will be blocked while the " +
			"combatant information dialogue is being displayed.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool blockCameraControl = false;
		
		/// <summary>
		/// The sound channel.
		/// </summary>
		[ORKEditorHelp("Sound Channel", "Define the sound channel that will be used.\n" +
			"The default channel is 0.", "")]
		[ORKEditorInfo(separator = true)]
		[ORKEditorLimit(0, false)]
		public int channel = 0;
		
		/// <summary>
		/// The open audio (played when the combatant info box is opened).
		/// </summary>
		[ORKEditorHelp("Open Audio", "Played when the combatant info box is opened.", "")]
		[ORKEditorInfo(separator = true)]
		public AssetSource<AudioClip> openAudio = new AssetSource<AudioClip>();

		/// <summary>
		/// Open clip volume.
		/// </summary>
		[ORKEditorHelp("Open Volume", "The volume (0-1) used to play the open clip.", "")]
		[ORKEditorLimit(0f, 1f)]
		public float openVolume = 1f;

		/// <summary>
		/// The close audio (played when the combatant info box is closed).
		/// </summary>
		[ORKEditorHelp("Close Audio", "Played when the combatant info box is closed.", "")]
		[ORKEditorInfo(separator = true)]
		public AssetSource<AudioClip> closeAudio = new AssetSource<AudioClip>();
		
		/// <summary>
		/// Close clip volume.
		/// </summary>
		[ORKEditorHelp("Close Volume", "The volume (0-1) used to play the close clip.", "")]
		[ORKEditorLimit(0f, 1f)]
		public float closeVolume = 1f;

		[ORKEditorHelp("Use User", "Use the combatant that uses grid examination (or the player if no user available).", "")]
		[ORKEditorInfo(separator = true)]
		public bool useUser = false;
		[ORKEditorHelp("Hide For User", "Hide this info box when examining the user.", "")]
		public bool hideForUser = false;
		
		public GridExamineBestiaryChoice() : base()
		{
		}

		/// <summary>
		/// Older data stored plain audio clips, so both clips are converted to asset sources when
		/// the old open clip key is present.
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// upgrade to asset source
			if (data.Contains<AudioClip>("openAudio"))
			{
				this.openAudio.Upgrade(data, "openAudio");
				this.closeAudio.Upgrade(data, "closeAudio");
			}
		}

		protected override bool CheckTick(GUIBox origin)
		{
			// Closes the box as canceled once the combatant being shown becomes the one currently
			// selecting.
			if (this.hideForUser && ORK.Battle.SelectingCombatant == this.combatant)
			{
				this.canceled = true;
				this.Close();
			}

			return base.CheckTick(origin);
		}
	
		public override void Show(Combatant combatant, bool isAcceptDialogue, bool canCancel, NotifyBool callback, NotifyCheck customTick)
		{
			// Control blocks are counted, so they are added only on the first open. A second Show
			// while already open only replays the open sound.
			if (!this.IsOpen)
			{
				this.UseControlBlocks(1);
			}

			this.PlayOpenAudio();

			base.Show(combatant, isAcceptDialogue, canCancel, callback, customTick);
			ORK.Battle.SystemSettings.gridSettings.examine.CombatantInfoBox = this.box;
		}

		public override void Close()
		{
			if (this.IsOpen)
			{
				// Removes the block added in Show, so each Close while open must be matched by
				// exactly one earlier Show that added a block.
				this.UseControlBlocks(-1);
				this.PlayCloseAudio();
				
				base.Close();
			}
		}
		
		public override void Closed(GUIBox origin)
		{
			// Only reacts to its own box; the block count is released here as well as in Close, so
			// both paths must not run for the same opening.
			if (this.box == origin)
			{
				this.UseControlBlocks(-1);
				
				this.PlayCloseAudio();
				
				base.Closed(origin);
			}
		}
		
		public bool CheckCall()
		{
			// check call key
			if (!this.autoShow && this.useCallKey && ORK.InputKeys.Get(this.callKey).GetButton())
			{
				return true;
			}
			
			return false;
		}
		
		public bool CheckCloseCall(Combatant combatant)
		{
			if (this.useCallKey && this.closeOn2nd && this.IsOpen)
			{
				// When the box closes on a second call but not only for the same combatant, any
				// combatant closes it.
				return (!this.closeOn2ndSameCombatant || this.combatant == combatant);
			}
			
			return false;
		}

		public bool CheckShow(Combatant user, Combatant combatant)
		{
			// The player's own combatants are checked first; other combatants count as enemies or
			// allies relative to the active group's leader.
			return (!this.hideForUser || combatant != user) &&
				(combatant.IsPlayerControlled() ? this.showForPlayer :
				(combatant.IsEnemy(ORK.Game.ActiveGroup.Leader) ? this.showForEnemies : this.showForAllies));
		}
		
		public void PlayOpenAudio()
		{
			ORK.Audio.GetSoundChannel(this.channel).PlayOneShot(this.openAudio, this.openVolume);
		}
		
		public void PlayCloseAudio()
		{
			ORK.Audio.GetSoundChannel(this.channel).PlayOneShot(this.closeAudio, this.closeVolume);
		}
		
		/// <summary>
		/// Change is +1 to add a block and -1 to release one; only the blocks enabled in the
		/// settings are touched.
		/// </summary>
		public void UseControlBlocks(int change)
		{
			if (this.blockPlayerControl)
			{
				ORK.Control.SetBlockPlayer(change, true);
			}
			
			if (this.blockCameraControl)
			{
				ORK.Control.SetBlockCamera(change, true);
			}
		}

		public override void Canceled(GUIBox origin)
		{
			// Cancel is routed through the grid examine settings rather than this.Close, so
			// closing runs through the shared examine code.
			if (this.canCancel && GUIBox.IsActive(this.box))
			{
				this.canceled = true;
				
				origin.Audio.PlayCancel();
				
				ORK.Battle.SystemSettings.gridSettings.examine.CloseCombatantInfoBox(false);
			}
		}
	}
}
