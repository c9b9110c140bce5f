using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A distance limit between combatants or positions (or no limit).
	/// </summary>
	public class Range : BaseData, IRange
	{
		private static Range battle;

		[ORKEditorHelp("Infinite", "There is no distance limit.", "")]
		public bool infinite = false;

		[ORKEditorHelp("Range", "The maximum distance.", "")]
		[ORKEditorLimit(0.0f)]
		[ORKEditorLayout("infinite", false)]
		public float range = 10;

		[ORKEditorHelp("Ignore Height Distance", "The height difference (on the game's horizontal plane) isn't used.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool ignoreHeight = false;

		/// <summary>
		/// Creates a range of 10.
		/// </summary>
		public Range()
		{
		}

		/// <summary>
		/// The range of battles: combatants in battle aren't limited by distance.
		/// </summary>
		public static Range Battle
		{
			get
			{
				if(battle == null)
				{
					battle = new Range();
					battle.infinite = true;
				}
				return battle;
			}
		}

		/// <summary>
		/// True if there is no distance limit.
		/// </summary>
		public bool IsInfinity
		{
			get { return this.infinite; }
		}

		/// <summary>
		/// True if the positions are within the range.
		/// </summary>
		public bool InRange(Vector3 position, Vector3 origin)
		{
			return this.infinite || VectorHelper.Distance(position, origin, this.ignoreHeight) <= this.range;
		}

		/// <summary>
		/// True if the target is within the range of the user (combatants without game object
		/// are only in an infinite range).
		/// </summary>
		public bool InRange(Combatant user, Combatant target)
		{
			return this.infinite || (user != null && target != null &&
				user.GameObject != null && target.GameObject != null &&
				this.InRange(target.GameObject.transform.position, user.GameObject.transform.position));
		}

		/// <summary>
		/// True if the position is within the range of the user.
		/// </summary>
		public bool InRange(Vector3 position, Combatant user)
		{
			return this.infinite || (user != null && user.GameObject != null &&
				this.InRange(position, user.GameObject.transform.position));
		}

		/// <summary>
		/// Sets in range to false if the position is out of range of the origin (in range, if
		/// inverted).
		/// </summary>
		public void CheckInRangeStatus(Vector3 position, Vector3 origin, bool invert, ref bool inRange)
		{
			if(this.InRange(position, origin) == invert)
			{
				inRange = false;
			}
		}

		/// <summary>
		/// Sets in range to false if the position is out of range of the combatant (in range, if
		/// inverted).
		/// </summary>
		public void CheckInRangeStatus(Vector3 position, Combatant origin, bool invert, ref bool inRange)
		{
			if(this.InRange(position, origin) == invert)
			{
				inRange = false;
			}
		}

		/// <summary>
		/// Sets in range to false if the target is out of range of the user (in range, if
		/// inverted).
		/// </summary>
		public void CheckInRangeStatus(Combatant user, Combatant target, bool invert, ref bool inRange)
		{
			if(this.InRange(user, target) == invert)
			{
				inRange = false;
			}
		}
	}
}
