/*
 * Holds a combatant's movement data: a speed range, base walk, run and sprint speeds, optional
 * move AI selections and optional own find-ground settings. Each speed getter evaluates its base
 * value for the combatant, adds the matching status bonus and passes the sum through
 * ValueHelper.Limit with min and max. SetData loads stored data and then converts older keys into
 * the current fields. FindGround picks between the combatant's own ground settings and the
 * battle-wide ones.
 */
using System;


namespace MivoDor
{
	/// <summary>
	/// Movement settings class.
	/// </summary>
	public class MovementSettings : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.MovementSettings"/> class.
		/// </summary>
		public MovementSettings()
			: base()
		{
			// The default base speeds of 3, 6 and 9 all lie inside the default range of 1 to 10.
			this.min = 1f;
			this.max = 10f;
			this.usePositionChange = true;
			this.walkSpeed = new FloatValue(3f);
			this.runSpeed = new FloatValue(6f);
			this.sprintSpeed = new FloatValue(9f);
			// ai-settings
			this.useMoveAI = false;
			// The move AI IDs are only read by the editor layout when their matching use flag is
			// enabled.
			this.moveAI = 0;
			this.useBattleMoveAI = false;
			this.battleMoveAI = 0;
			// floor-settings
			this.ownFindGround = false;
		}

		[ORKEditorHelpAttribute("Minimum Speed", "The minimum move speed of the combatant." +
			"\nSince status effects and equipment can change the move speed you may want to set it to a" +
			" realistic value (e.g. 1-2), otherwise the combatant could need a long time get anywhere.", "")]
		[ORKEditorLimitAttribute(0f, false)]
		public float min;
		[ORKEditorHelpAttribute("Maximum Speed", "The maximum move speed of the combatant." +
			"\nSince status effects and equipment can change the move speed you may want to limit it to a" +
			" realistic value (e.g. 10-12), otherwise the combatant could move too fast.", "")]
		[ORKEditorLimitAttribute(0f, false)]
		public float max;
		[ORKEditorHelpAttribute("Use Position Change", "The change of the combatant's position will be used to determine the real speed of the combatant's movement." +
			" The real speed is used for auto move animations, control maps and other things." +
			"\nIf disabled, other components will be used in that order:" +
			" CharacterController > Rigidbody > Rigidbody2D > NavMeshAgent > Position Change" +
			"\nEnable this setting if you have problems with auto move animations not playing properly.", "")]
		public bool usePositionChange;

		[ORKEditorInfoAttribute("Walk Speed Settings",
			"The walk speed in world units per second.", "", endFoldout=true)]
		public FloatValue walkSpeed;
		[ORKEditorInfoAttribute("Run Speed",
			"The run speed in world units per second.", "", endFoldout=true)]
		public FloatValue runSpeed;
		[ORKEditorInfoAttribute("Sprint Speed",
			"The sprint speed in world units per second.", "", endFoldout=true)]
		public FloatValue sprintSpeed;

		[ORKEditorHelpAttribute("Use Move AI",
			"The combatant uses a move AI to determine it's movement behaviour.", "")]
		[ORKEditorInfoAttribute("AI Movement Settings",
			"Optionally use a move AI to move combatants that are not directly controlled by the player," +
			" i.e. other members of the player group and non-player combatants.", "")]
		public bool useMoveAI;
		[ORKEditorHelpAttribute("Move AI",
			"Select the move AI that will be used.", "")]
		[ORKEditorLayoutAttribute("useMoveAI", true)]
		public int moveAI;
		[ORKEditorHelpAttribute("Use Battle Move AI",
			"Use a different move AI when the combatant is in battle.", "")]
		public bool useBattleMoveAI;
		[ORKEditorHelpAttribute("Battle Move AI",
			"Select the move AI that will be used in battle.", "")]
		[ORKEditorLayoutAttribute("useBattleMoveAI", true,
			endCheckGroup=true, endGroups=2)]
		public int battleMoveAI;

		[ORKEditorHelpAttribute("Own Find Ground",
			"Override the default find ground settings (defined in the battle settings).", "")]
		[ORKEditorInfoAttribute("Find Ground",
			"Optionally override the default find ground settings (defined in the battle settings)." +
			"\nDefine how the combatant checks if the game object is on the ground or in the air." +
			"\nThis is e.g. used by auto animations and control maps.", "")]
		public bool ownFindGround;

		[ORKEditorInfoAttribute(endFoldout=true)]
		[ORKEditorLayoutAttribute("ownFindGround", true, endCheckGroup = true,
			autoInit = true)]
		public FindGroundSettings findGround;

		/// <summary>
		/// Loads the stored fields, then maps older keys onto the current fields.
		/// </summary>
		public override void SetData(DataObject data)
		{
			// This runs first, so the conversions below overwrite whatever the base load set for
			// the same fields.
			base.SetData(data);
			// An old-style key "useGroundRaycast" means the data carries its own ground settings,
			// so ownFindGround is switched on. A new FindGroundSettings is then filled from the
			// same data object.
			if (data.Contains<bool>("useGroundRaycast"))
			{
				this.ownFindGround = true;
				this.findGround = new FindGroundSettings();
				this.findGround.SetData(data);
			}
			// convert old move ID
			if (data.Contains<int>("moveID"))
			{
				// An old "moveID" key is copied into moveAI, and "battleMoveID" is read into
				// battleMoveAI under the same check.
				data.Get("moveID", ref this.moveAI);
				data.Get("battleMoveID", ref this.battleMoveAI);
			}
		}

		public float GetWalkSpeed(Combatant c)
		{
			// The combatant is passed as both arguments of GetValue. For example, a walk value of
			// 3 plus a walk bonus of 2 gives 5 before the limit is applied.
			float walk = this.walkSpeed.GetValue(c, c) + c.Status.GetWalkBonus();
			// The same min and max are shared by walk, run and sprint, so all three speeds end up
			// inside one range.
			ValueHelper.Limit(ref walk, this.min, this.max);
			return walk;
		}

		public float GetRunSpeed(Combatant c)
		{
			float run = this.runSpeed.GetValue(c, c) + c.Status.GetRunBonus();
			ValueHelper.Limit(ref run, this.min, this.max);
			return run;
		}

		public float GetSprintSpeed(Combatant c)
		{
			float sprint = this.sprintSpeed.GetValue(c, c) + c.Status.GetSprintBonus();
			ValueHelper.Limit(ref sprint, this.min, this.max);
			return sprint;
		}

		/// <summary>
		/// Gets the effective find ground settings.
		/// </summary>
		/// <value>The find ground settings.</value>
		public FindGroundSettings FindGround
		{
			get
			{
				// When ownFindGround is false, the findGround field is ignored and the settings
				// from ORK.Battle.Settings are returned instead.
				return this.ownFindGround ? this.findGround : ORK.Battle.Settings.findGround;
			}
		}
	}
}
