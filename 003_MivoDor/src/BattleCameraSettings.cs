using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The battle camera: if it's used and what it looks at (the latest damage).
	/// </summary>
	public class BattleCameraSettings : BaseSettings
	{
		/// <summary>
		/// The battle camera is used.
		/// </summary>
		[ORKEditorHelp("Use Battle Camera", "The battle camera looks at the user and target of the latest damage.", "")]
		public bool useBattleCamera = false;

		/// <summary>
		/// The battle camera is on at the start of the game.
		/// </summary>
		[ORKEditorHelp("Start On", "The battle camera is on at the start of the game.", "")]
		[ORKEditorLayout("useBattleCamera", true)]
		public bool startOn = true;

		/// <summary>
		/// Which actions don't move the camera.
		/// </summary>
		[ORKEditorInfo("Latest Damage Block", "Which actions don't move the camera to the latest damage.", "", endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public BattleCameraActionBlock latestDamageActionBlock = new BattleCameraActionBlock();

		private bool toggleState = true;

		private Transform latestDamageUser;

		private Transform latestDamageTarget;

		/// <summary>
		/// Loads the settings from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public BattleCameraSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get { return "battleCamera"; }
		}

		/// <summary>
		/// Gets if the battle camera isn't used (or toggled off).
		/// </summary>
		public bool IsNone
		{
			get { return !this.useBattleCamera || !this.toggleState; }
		}

		/// <summary>
		/// Gets or sets if the battle camera is toggled on.
		/// </summary>
		public bool ToggleState
		{
			get { return this.toggleState; }
			set { this.toggleState = value; }
		}

		/// <summary>
		/// Sets the toggle state to the start state.
		/// </summary>
		public void SetToggleStartState()
		{
			this.toggleState = this.startOn;
		}

		/// <summary>
		/// Gets the user of the latest damage.
		/// </summary>
		public Transform LatestDamageUser
		{
			get { return this.latestDamageUser; }
		}

		/// <summary>
		/// Gets the target of the latest damage.
		/// </summary>
		public Transform LatestDamageTarget
		{
			get { return this.latestDamageTarget; }
		}

		/// <summary>
		/// Sets the user and target of the latest damage the camera looks at.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="target">The target.</param>
		public void SetLatestDamage(Transform user, Transform target)
		{
			this.latestDamageUser = user;
			this.latestDamageTarget = target;
		}
	}
}
