namespace ORKPlugin
{
	using UnityEngine;

	/// <summary>
	/// The ORK variable origin to use.
	/// </summary>
	public enum ORKVariableOrigin
	{
		/// <summary>
		/// Uses ORK's global game variables.
		/// </summary>
		Global,
		/// <summary>
		/// Uses the variables of selected scene objects.
		/// </summary>
		Object,
		/// <summary>
		/// Uses variables looked up by an object ID.
		/// </summary>
		ObjectID
	}
}
