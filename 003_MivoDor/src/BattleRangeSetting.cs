using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A range: a distance around the user, or a grid range in battles on a battle grid.
	/// </summary>
	public class BattleRangeSetting : BaseData, IRange
	{
		/// <summary>
		/// The range has no limit.
		/// </summary>
		[ORKEditorHelp("No Limit", "The range has no limit.", "")]
		public bool noLimit = true;

		/// <summary>
		/// The distance.
		/// </summary>
		[ORKEditorHelp("Range", "The distance to the user.", "")]
		[ORKEditorLayout("noLimit", false)]
		public float range = 10;

		/// <summary>
		/// The height difference is ignored.
		/// </summary>
		[ORKEditorHelp("Ignore Y", "The height difference is ignored.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool ignoreY = true;

		/// <summary>
		/// The range on a battle grid.
		/// </summary>
		[ORKEditorInfo("Grid Range", "The range in battles on a battle grid.", "", endFoldout = true)]
		public GridRangeSetting gridSettings = new GridRangeSetting();

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public BattleRangeSetting()
		{
		}

		/// <summary>
		/// Gets if the range has no limit.
		/// </summary>
		public bool IsInfinity
		{
			get { return this.noLimit; }
		}

		/// <summary>
		/// Checks if a target is in range of a user (by grid cells in battles on a grid).
		/// </summary>
		/// <returns><c>true</c> if in range.</returns>
		/// <param name="user">The user.</param>
		/// <param name="target">The target.</param>
		public bool InRange(Combatant user, Combatant target)
		{
			if(user == null || target == null || user == target)
			{
				return true;
			}
			if(ORK.Battle.Grid != null && user.Grid.Cell != null && target.Grid.Cell != null)
			{
				return this.gridSettings.InRange(user.Grid.Cell, target.Grid.Cell, -1);
			}
			if(this.noLimit || user.GameObject == null || target.GameObject == null)
			{
				return true;
			}
			return this.InRange(target.GameObject.transform.position, user);
		}

		/// <summary>
		/// Checks if a position is in range of a user.
		/// </summary>
		/// <returns><c>true</c> if in range.</returns>
		/// <param name="position">The position.</param>
		/// <param name="user">The user.</param>
		public bool InRange(Vector3 position, Combatant user)
		{
			if(this.noLimit || user == null || user.GameObject == null)
			{
				return true;
			}
			Vector3 origin = user.GameObject.transform.position;
			if(this.ignoreY)
			{
				position.y = origin.y;
			}
			return Vector3.Distance(origin, position) <= this.range;
		}

		/// <summary>
		/// Moves a position into the range of a user.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="position">The position.</param>
		public void ClampToRange(Combatant user, ref Vector3 position)
		{
			if(!this.noLimit && user != null && user.GameObject != null)
			{
				Vector3 origin = user.GameObject.transform.position;
				Vector3 offset = position - origin;
				if(offset.magnitude > this.range)
				{
					position = origin + offset.normalized * this.range;
				}
			}
		}
	}
}
