using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A range around a combatant.
	/// </summary>
	public interface IRange
	{
		/// <summary>
		/// Gets if the range has no limit.
		/// </summary>
		bool IsInfinity
		{
			get;
		}

		/// <summary>
		/// Checks if a target is in range of a user.
		/// </summary>
		/// <returns><c>true</c> if in range.</returns>
		/// <param name="user">The user.</param>
		/// <param name="target">The target.</param>
		bool InRange(Combatant user, Combatant target);

		/// <summary>
		/// Checks if a position is in range of a user.
		/// </summary>
		/// <returns><c>true</c> if in range.</returns>
		/// <param name="position">The position.</param>
		/// <param name="user">The user.</param>
		bool InRange(Vector3 position, Combatant user);
	}
}
