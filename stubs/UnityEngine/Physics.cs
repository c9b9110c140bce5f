// Stand-in for the engine: colliders, rigidbodies, triggers and layers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A 3D collider: bounds in the world and trigger state.</summary>
	public class Collider : Component
	{
		/// <summary>Disabled colliders touch nothing.</summary>
		public bool enabled { get; set; } = true;

		/// <summary>Triggers report overlaps instead of blocking.</summary>
		public bool isTrigger { get; set; }

		/// <summary>The rigidbody on this object or a parent.</summary>
		public Rigidbody attachedRigidbody { get { return this.gameObject.GetComponentInParent<Rigidbody>(); } }

		/// <summary>The box around the collider in the world.</summary>
		public virtual Bounds bounds { get { return new Bounds(this.transform.position, Vector3.zero); } }

		internal virtual bool Overlaps(Collider other)
		{
			return this.bounds.Intersects(other.bounds);
		}

		internal virtual bool Raycast(Ray ray, out float distance)
		{
			return this.bounds.IntersectRay(ray, out distance);
		}
	}

	/// <summary>A box collider.</summary>
	public class BoxCollider : Collider
	{
		/// <summary>The centre in local space.</summary>
		public Vector3 center { get; set; }

		/// <summary>The size in local space.</summary>
		public Vector3 size { get; set; } = Vector3.one;

		/// <summary>The box in the world (rotation ignored).</summary>
		public override Bounds bounds
		{
			get { return new Bounds(this.transform.TransformPoint(this.center), Physics.Abs(Vector3.Scale(this.size, this.transform.lossyScale))); }
		}
	}

	/// <summary>A sphere collider.</summary>
	public class SphereCollider : Collider
	{
		/// <summary>The centre in local space.</summary>
		public Vector3 center { get; set; }

		/// <summary>The radius in local space.</summary>
		public float radius { get; set; } = 0.5f;

		internal float WorldRadius
		{
			get
			{
				Vector3 s = this.transform.lossyScale;
				return this.radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}

		/// <summary>The box around the sphere in the world.</summary>
		public override Bounds bounds
		{
			get { return new Bounds(this.transform.TransformPoint(this.center), Vector3.one * (this.WorldRadius * 2)); }
		}

		internal override bool Overlaps(Collider other)
		{
			Vector3 c = this.transform.TransformPoint(this.center);
			if(other is SphereCollider s)
			{
				return Vector3.Distance(c, s.transform.TransformPoint(s.center)) <= this.WorldRadius + s.WorldRadius;
			}
			return Vector3.Distance(c, other.bounds.ClosestPoint(c)) <= this.WorldRadius;
		}

		internal override bool Raycast(Ray ray, out float distance)
		{
			distance = 0;
			Vector3 oc = ray.origin - this.transform.TransformPoint(this.center);
			float r = this.WorldRadius;
			float b = Vector3.Dot(oc, ray.direction);
			float d = b * b - (oc.sqrMagnitude - r * r);
			if(d < 0)
			{
				return false;
			}
			float s = (float)Math.Sqrt(d);
			distance = -b - s >= 0 ? -b - s : -b + s;
			return distance >= 0;
		}
	}

	/// <summary>A capsule collider.</summary>
	public class CapsuleCollider : Collider
	{
		/// <summary>The centre in local space.</summary>
		public Vector3 center { get; set; }

		/// <summary>The radius in local space.</summary>
		public float radius { get; set; } = 0.5f;

		/// <summary>The height in local space.</summary>
		public float height { get; set; } = 2;

		/// <summary>The axis: 0 x, 1 y, 2 z.</summary>
		public int direction { get; set; } = 1;

		/// <summary>The box around the capsule in the world.</summary>
		public override Bounds bounds
		{
			get
			{
				float d = this.radius * 2;
				float h = Mathf.Max(this.height, d);
				Vector3 size = this.direction == 0 ? new Vector3(h, d, d) : this.direction == 2 ? new Vector3(d, d, h) : new Vector3(d, h, d);
				return new Bounds(this.transform.TransformPoint(this.center), Physics.Abs(Vector3.Scale(size, this.transform.lossyScale)));
			}
		}
	}

	/// <summary>A collider that moves by Move calls.</summary>
	public class CharacterController : Collider
	{
		/// <summary>The centre in local space.</summary>
		public Vector3 center { get; set; }

		/// <summary>The radius.</summary>
		public float radius { get; set; } = 0.5f;

		/// <summary>The height.</summary>
		public float height { get; set; } = 2;

		/// <summary>The box around the controller in the world.</summary>
		public override Bounds bounds
		{
			get { return new Bounds(this.transform.TransformPoint(this.center), new Vector3(this.radius * 2, this.height, this.radius * 2)); }
		}

		/// <summary>Moves by the motion (nothing blocks it here).</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			this.transform.position += motion;
			return CollisionFlags.None;
		}
	}

	/// <summary>Where a character controller touched something.</summary>
	[Flags]
	public enum CollisionFlags
	{
		None = 0, Sides = 1, Above = 2, Below = 4
	}

	/// <summary>Axes a rigidbody may not move or turn along.</summary>
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	/// <summary>A 3D physics body.</summary>
	public class Rigidbody : Component
	{
		/// <summary>Kinematic bodies are moved by code only.</summary>
		public bool isKinematic { get; set; }

		/// <summary>Gravity pulls the body.</summary>
		public bool useGravity { get; set; } = true;

		/// <summary>Frozen axes.</summary>
		public RigidbodyConstraints constraints { get; set; }
	}

	/// <summary>A 2D collider.</summary>
	public class Collider2D : Behaviour
	{
		/// <summary>Triggers report overlaps instead of blocking.</summary>
		public bool isTrigger { get; set; }

		/// <summary>The offset in local space.</summary>
		public Vector2 offset { get; set; }

		/// <summary>The rigidbody on this object or a parent.</summary>
		public Rigidbody2D attachedRigidbody { get { return this.gameObject.GetComponentInParent<Rigidbody2D>(); } }

		/// <summary>The box around the collider in the world (z ignored).</summary>
		public virtual Bounds bounds { get { return new Bounds(this.transform.TransformPoint(this.offset), Vector3.zero); } }

		internal virtual bool Overlaps(Collider2D other)
		{
			Bounds a = this.bounds, b = other.bounds;
			return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;
		}
	}

	/// <summary>A 2D box collider.</summary>
	public class BoxCollider2D : Collider2D
	{
		/// <summary>The size in local space.</summary>
		public Vector2 size { get; set; } = Vector2.one;

		/// <summary>The box in the world.</summary>
		public override Bounds bounds
		{
			get { return new Bounds(this.transform.TransformPoint(this.offset), Physics.Abs(Vector3.Scale(this.size, this.transform.lossyScale))); }
		}
	}

	/// <summary>A 2D circle collider.</summary>
	public class CircleCollider2D : Collider2D
	{
		/// <summary>The radius in local space.</summary>
		public float radius { get; set; } = 0.5f;

		internal float WorldRadius
		{
			get
			{
				Vector3 s = this.transform.lossyScale;
				return this.radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
			}
		}

		/// <summary>The box around the circle in the world.</summary>
		public override Bounds bounds
		{
			get { return new Bounds(this.transform.TransformPoint(this.offset), new Vector3(this.WorldRadius * 2, this.WorldRadius * 2, 0)); }
		}

		internal override bool Overlaps(Collider2D other)
		{
			Vector2 c = this.transform.TransformPoint(this.offset);
			if(other is CircleCollider2D o)
			{
				return Vector2.Distance(c, o.transform.TransformPoint(o.offset)) <= this.WorldRadius + o.WorldRadius;
			}
			Vector2 p = other.bounds.ClosestPoint(new Vector3(c.x, c.y, other.bounds.center.z));
			return Vector2.Distance(c, p) <= this.WorldRadius;
		}
	}

	/// <summary>Axes a 2D rigidbody may not move or turn along.</summary>
	[Flags]
	public enum RigidbodyConstraints2D
	{
		None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7
	}

	/// <summary>A 2D physics body.</summary>
	public class Rigidbody2D : Component
	{
		/// <summary>Kinematic bodies are moved by code only.</summary>
		public bool isKinematic { get; set; }

		/// <summary>How strongly gravity pulls the body.</summary>
		public float gravityScale { get; set; } = 1;

		/// <summary>Frozen axes.</summary>
		public RigidbodyConstraints2D constraints { get; set; }
	}

	/// <summary>A set of layers as bits.</summary>
	[Serializable]
	public struct LayerMask
	{
		private static string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		/// <summary>The bits.</summary>
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }

		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		/// <summary>The name of a layer ("" if unnamed).</summary>
		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < names.Length ? names[layer] : "";
		}
	}

	/// <summary>What a ray hit.</summary>
	public struct RaycastHit
	{
		/// <summary>The collider hit.</summary>
		public Collider collider { get; set; }

		/// <summary>The point hit.</summary>
		public Vector3 point { get; set; }

		/// <summary>The distance from the ray's origin.</summary>
		public float distance { get; set; }

		/// <summary>The transform of the collider hit.</summary>
		public Transform transform { get { return this.collider != null ? this.collider.transform : null; } }
	}

	/// <summary>The physics step: trigger messages between overlapping colliders, raycasts.</summary>
	public static class Physics
	{
		private static HashSet<(Object, Object)> touching = new HashSet<(Object, Object)>();

		internal static Vector3 Abs(Vector3 v)
		{
			return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
		}

		internal static void Reset()
		{
			touching.Clear();
		}

		/// <summary>Sends OnTriggerEnter/Stay/Exit (and 2D) to overlapping triggers where one has a rigidbody,
		/// OnCollisionEnter/Stay/Exit (and 2D) to overlapping colliders that are no triggers.</summary>
		internal static void Step()
		{
			List<Collider> list3 = new List<Collider>();
			List<Collider2D> list2 = new List<Collider2D>();
			foreach(Object o in Object.live.ToArray())
			{
				if(o is Collider c && c.enabled && c.gameObject.activeInHierarchy)
				{
					list3.Add(c);
				}
				else if(o is Collider2D c2 && c2.isActiveAndEnabled)
				{
					list2.Add(c2);
				}
			}
			HashSet<(Object, Object)> now = new HashSet<(Object, Object)>();
			for(int i = 0; i < list3.Count; i++)
			{
				for(int j = i + 1; j < list3.Count; j++)
				{
					Collider a = list3[i], b = list3[j];
					if(a.gameObject != b.gameObject &&
						(a.attachedRigidbody != null || b.attachedRigidbody != null) &&
						(a.attachedRigidbody == null || a.attachedRigidbody != b.attachedRigidbody) &&
						a.Overlaps(b))
					{
						now.Add((a, b));
					}
				}
			}
			for(int i = 0; i < list2.Count; i++)
			{
				for(int j = i + 1; j < list2.Count; j++)
				{
					Collider2D a = list2[i], b = list2[j];
					if(a.gameObject != b.gameObject &&
						(a.attachedRigidbody != null || b.attachedRigidbody != null) &&
						a.Overlaps(b))
					{
						now.Add((a, b));
					}
				}
			}
			HashSet<(Object, Object)> last = touching;
			touching = now;
			foreach((Object, Object) pair in last)
			{
				if(!now.Contains(pair) && pair.Item1 && pair.Item2)
				{
					Send(pair, "OnTriggerExit");
				}
			}
			foreach((Object, Object) pair in now)
			{
				Send(pair, last.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			}
		}

		private static void Send((Object, Object) pair, string message)
		{
			Component a = (Component)pair.Item1, b = (Component)pair.Item2;
			Collider2D a2 = a as Collider2D, b2 = b as Collider2D;
			if(a2 != null ? a2.isTrigger || b2.isTrigger : ((Collider)a).isTrigger || ((Collider)b).isTrigger)
			{
				Call(a, message + (a2 != null ? "2D" : ""), b);
				Call(b, message + (a2 != null ? "2D" : ""), a);
			}
			else if(a2 != null)
			{
				message = message.Replace("OnTrigger", "OnCollision") + "2D";
				Call(a, message, new Collision2D(b2));
				Call(b, message, new Collision2D(a2));
			}
			else
			{
				message = message.Replace("OnTrigger", "OnCollision");
				Call(a, message, new Collision((Collider)b));
				Call(b, message, new Collision((Collider)a));
			}
		}

		private static void Call(Component target, string message, object other)
		{
			if(target)
			{
				foreach(Component c in target.gameObject.components.ToArray())
				{
					if(c is MonoBehaviour && !c.destroyed)
					{
						Host.CallMethod(c, message, other);
					}
				}
			}
		}

		/// <summary>Casts a ray against the colliders; true if one was hit within maxDistance on the layers.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach(Object o in Object.live.ToArray())
			{
				if(o is Collider c && c.enabled && c.gameObject.activeInHierarchy &&
					(layerMask & (1 << c.gameObject.layer)) != 0 &&
					c.Raycast(ray, out float distance) && distance <= maxDistance &&
					(!hit || distance < hitInfo.distance))
				{
					hit = true;
					hitInfo = new RaycastHit { collider = c, distance = distance, point = ray.GetPoint(distance) };
				}
			}
			return hit;
		}

		/// <summary>Casts a ray from origin along direction.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}
	}
}
