using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// A point of interest that move AIs can move to (registered with the scene while enabled).
	/// </summary>
	public class PointOfInterest : MonoBehaviour
	{
		/// <summary>
		/// The variable conditions of the point of interest.
		/// </summary>
		public VariableCondition settings = new VariableCondition();


		/// <summary>
		/// Registers the point of interest with the scene.
		/// </summary>
		protected virtual void OnEnable()
		{
			ORK.Game.Scene.AddPointOfInterest(this);
		}

		/// <summary>
		/// Removes the point of interest from the scene.
		/// </summary>
		protected virtual void OnDisable()
		{
			ORK.Game.Scene.RemovePointOfInterest(this);
		}
	}
}
