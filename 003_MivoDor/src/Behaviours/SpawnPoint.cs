using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// A spawn point: the player is placed here when a scene is entered with its spawn ID
	/// (e.g. by a scene changer or teleport).
	/// </summary>
	public class SpawnPoint : MonoBehaviour
	{
		/// <summary>
		/// The spawn ID.
		/// </summary>
		public int sceneID = -1;

		/// <summary>
		/// The player gets the Y rotation of the spawn point.
		/// </summary>
		public bool useYRotation = true;

		/// <summary>
		/// The player gets the scale of the spawn point.
		/// </summary>
		public bool useScale = false;

		/// <summary>
		/// The spawn point is placed on the ground when it starts.
		/// </summary>
		public bool onGround = false;

		/// <summary>
		/// The distance of the ground raycast.
		/// </summary>
		public float distance = 100.0f;

		/// <summary>
		/// The layers that count as ground.
		/// </summary>
		public LayerMask layerMask = -1;


		/// <summary>
		/// Places the spawn point on the ground.
		/// </summary>
		protected virtual void Awake()
		{
			if(this.onGround)
			{
				RaycastOutput output;
				if(RaycastHelper.Raycast(this.transform.position, -Vector3.up, out output,
					this.distance, this.layerMask))
				{
					this.transform.position = output.point;
				}
			}
		}

		/// <summary>
		/// Gets the spawn point with a spawn ID in the loaded scenes.
		/// </summary>
		/// <returns>The spawn point, or null if none has the ID.</returns>
		/// <param name="spawnID">The spawn ID.</param>
		public static SpawnPoint GetSpawnPoint(int spawnID)
		{
			SpawnPoint[] list = GameObject.FindObjectsOfType<SpawnPoint>();
			for(int i = 0; i < list.Length; i++)
			{
				if(list[i].sceneID == spawnID)
				{
					return list[i];
				}
			}
			return null;
		}
	}
}
