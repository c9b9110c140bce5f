using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Places the game object on the ground (the first collider below it) when it starts.
	/// </summary>
	public class PlaceOnGround : MonoBehaviour
	{
		/// <summary>
		/// The distance of the ground raycast.
		/// </summary>
		public float distance = 100.0f;

		/// <summary>
		/// The layers that count as ground.
		/// </summary>
		public LayerMask layerMask = -1;

		/// <summary>
		/// The offset added to the ground position.
		/// </summary>
		public Vector3 offset = Vector3.zero;


		/// <summary>
		/// Places the game object on the ground.
		/// </summary>
		protected virtual void Start()
		{
			RaycastOutput output;
			if(RaycastHelper.Raycast(this.transform.position + Vector3.up * 0.01f, -Vector3.up, out output,
				this.distance, this.layerMask))
			{
				this.transform.position = output.point + this.offset;
			}
		}
	}
}
