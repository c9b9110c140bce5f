// Stand-in for the engine: the contact that collision messages hand over.
namespace UnityEngine
{
	/// <summary>A contact with another (non-trigger) 3D collider.</summary>
	public class Collision
	{
		internal Collision(Collider collider)
		{
			this.collider = collider;
		}

		/// <summary>The collider hit.</summary>
		public Collider collider { get; private set; }

		/// <summary>The game object hit.</summary>
		public GameObject gameObject { get { return this.collider.gameObject; } }
	}

	/// <summary>A contact with another (non-trigger) 2D collider.</summary>
	public class Collision2D
	{
		internal Collision2D(Collider2D collider)
		{
			this.collider = collider;
		}

		/// <summary>The collider hit.</summary>
		public Collider2D collider { get; private set; }

		/// <summary>The game object hit.</summary>
		public GameObject gameObject { get { return this.collider.gameObject; } }
	}
}
