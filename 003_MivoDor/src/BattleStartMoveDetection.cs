using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Starts a battle when a combatant sees another: within a range and view angle.
	/// </summary>
	public class BattleStartMoveDetection : BaseData
	{
		/// <summary>
		/// The detection range.
		/// </summary>
		[ORKEditorHelp("Range", "The distance within which combatants are detected.", "")]
		public float range = 10;

		/// <summary>
		/// The view angle (degrees, 360 sees all around).
		/// </summary>
		[ORKEditorHelp("Angle", "The view angle in degrees (360 detects all around).", "")]
		public float angle = 90;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public BattleStartMoveDetection()
		{
		}

		/// <summary>
		/// Checks if a combatant detects a target.
		/// </summary>
		/// <returns><c>true</c> if detected.</returns>
		/// <param name="user">The detecting combatant.</param>
		/// <param name="target">The target.</param>
		public bool Check(Combatant user, Combatant target)
		{
			if(user == null || target == null || user.GameObject == null || target.GameObject == null)
			{
				return false;
			}
			Vector3 direction = target.GameObject.transform.position - user.GameObject.transform.position;
			direction.y = 0;
			if(direction.magnitude > this.range)
			{
				return false;
			}
			return this.angle >= 360 || direction.magnitude == 0 ||
				Vector3.Angle(user.GameObject.transform.forward, direction) <= this.angle / 2;
		}
	}
}
