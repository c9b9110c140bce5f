namespace MakinomPlugin
{
	using UnityEngine;
	using Makinom;
	using Makinom.Schematics;
	
	/// <summary>
	/// The Makinom variable origin to use.
	/// </summary>
	public enum MakinomVariableOrigin
	{
		/// <summary>
		/// Uses global Makinom variables.
		/// </summary>
		Global,
		/// <summary>
		/// Uses the variables of selected objects.
		/// </summary>
		Object,
		/// <summary>
		/// Uses variables looked up by an object ID.
		/// </summary>
		ObjectID
	}
}
