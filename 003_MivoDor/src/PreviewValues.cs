using UnityEngine;
using UnityEngine.UI;

namespace MivoDor
{
	/// <summary>
	/// Data of a preview values.
	/// </summary>
	public class PreviewValues
	{
		/// <summary>
		/// The used action bar change value.
		/// </summary>
		public float usedActionBarChange = 0;
		
		/// <summary>
		/// The grid move range change value.
		/// </summary>
		public float gridMoveRangeChange = 0;

		/// <summary>
		/// Create a preview value container.
		/// </summary>
		public PreviewValues()
		{
		}

		/// <summary>
		/// Compares another values container with this one.
		/// </summary>
		/// <returns>Whether or not the values are the same.</returns>
		/// <param name="other">Other values container.</param>
		public bool CompareTo(PreviewValues other)
		{
			// The floats are compared exactly, with no tolerance. other must not be null;
			// CompareUserValues checks this before calling.
			return (this.usedActionBarChange == other.usedActionBarChange &&
				this.gridMoveRangeChange == other.gridMoveRangeChange);
		}
	}
}
