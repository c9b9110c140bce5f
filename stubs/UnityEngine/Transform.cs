// Stand-in for the engine: transforms (position, rotation, scale, parents and children).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Position, rotation and scale of a game object, and its place in the hierarchy.</summary>
	public class Transform : Component
	{
		private Transform parentTransform;

		internal List<Transform> children = new List<Transform>();

		private Vector3 localPos = Vector3.zero;

		private Quaternion localRot = Quaternion.identity;

		private Vector3 localScl = Vector3.one;

		internal void CopyLocal(Transform source)
		{
			this.localPos = source.localPos;
			this.localRot = source.localRot;
			this.localScl = source.localScl;
		}

		#region Hierarchy
		/// <summary>The parent; setting it keeps the world position.</summary>
		public Transform parent
		{
			get { return this.parentTransform; }
			set { this.SetParent(value, true); }
		}

		/// <summary>The topmost parent (this if it has none).</summary>
		public Transform root
		{
			get
			{
				Transform t = this;
				while(t.parentTransform != null)
				{
					t = t.parentTransform;
				}
				return t;
			}
		}

		/// <summary>Sets the parent, keeping the world position.</summary>
		public void SetParent(Transform parent)
		{
			this.SetParent(parent, true);
		}

		/// <summary>Sets the parent; worldPositionStays keeps the world position, rotation and scale.</summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if(parent == this.parentTransform)
			{
				return;
			}
			Vector3 pos = this.position;
			Quaternion rot = this.rotation;
			Vector3 scale = this.lossyScale;
			bool wasActive = this.gameObject.activeInHierarchy;
			if(this.parentTransform != null)
			{
				this.parentTransform.children.Remove(this);
			}
			this.parentTransform = parent;
			if(parent != null)
			{
				parent.children.Add(this);
			}
			if(worldPositionStays)
			{
				this.position = pos;
				this.rotation = rot;
				Vector3 ps = parent != null ? parent.lossyScale : Vector3.one;
				this.localScl = new Vector3(ps.x != 0 ? scale.x / ps.x : scale.x, ps.y != 0 ? scale.y / ps.y : scale.y, ps.z != 0 ? scale.z / ps.z : scale.z);
			}
			if(!wasActive && this.gameObject.activeInHierarchy)
			{
				this.gameObject.Activate();
			}
			else if(wasActive && !this.gameObject.activeInHierarchy)
			{
				this.gameObject.Deactivate();
			}
		}

		/// <summary>The child (or descendant by path "a/b") with the name, or null.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach(string part in name.Split('/'))
			{
				Transform found = null;
				foreach(Transform child in t.children)
				{
					if(child.name == part)
					{
						found = child;
						break;
					}
				}
				if(found == null)
				{
					return null;
				}
				t = found;
			}
			return t;
		}

		/// <summary>True if this is parent or a descendant of parent.</summary>
		public bool IsChildOf(Transform parent)
		{
			for(Transform t = this; t != null; t = t.parentTransform)
			{
				if(t == parent)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>The index among the parent's children.</summary>
		public int GetSiblingIndex()
		{
			return this.parentTransform != null ? this.parentTransform.children.IndexOf(this) : 0;
		}

		/// <summary>Moves to the index among the parent's children.</summary>
		public void SetSiblingIndex(int index)
		{
			if(this.parentTransform != null)
			{
				List<Transform> list = this.parentTransform.children;
				list.Remove(this);
				list.Insert(Mathf.Clamp(index, 0, list.Count), this);
			}
		}

		/// <summary>Moves to the end of the parent's children.</summary>
		public void SetAsLastSibling()
		{
			this.SetSiblingIndex(int.MaxValue);
		}
		#endregion

		#region Local
		/// <summary>The position relative to the parent.</summary>
		public Vector3 localPosition
		{
			get { return this.localPos; }
			set { this.localPos = value; }
		}

		/// <summary>The scale relative to the parent.</summary>
		public Vector3 localScale
		{
			get { return this.localScl; }
			set { this.localScl = value; }
		}

		/// <summary>The local rotation as Euler angles.</summary>
		public Vector3 localEulerAngles
		{
			get { return this.localRot.eulerAngles; }
			set { this.localRot = Quaternion.Euler(value); }
		}
		#endregion

		#region World
		/// <summary>The position in the world.</summary>
		public Vector3 position
		{
			get { return this.parentTransform != null ? this.parentTransform.TransformPoint(this.localPos) : this.localPos; }
			set { this.localPos = this.parentTransform != null ? this.parentTransform.InverseTransformPoint(value) : value; }
		}

		/// <summary>The rotation in the world.</summary>
		public Quaternion rotation
		{
			get { return this.parentTransform != null ? this.parentTransform.rotation * this.localRot : this.localRot; }
			set { this.localRot = this.parentTransform != null ? Quaternion.Inverse(this.parentTransform.rotation) * value : value; }
		}

		/// <summary>The world rotation as Euler angles.</summary>
		public Vector3 eulerAngles
		{
			get { return this.rotation.eulerAngles; }
			set { this.rotation = Quaternion.Euler(value); }
		}

		/// <summary>The scale in the world (rotation ignored).</summary>
		public Vector3 lossyScale
		{
			get { return this.parentTransform != null ? Vector3.Scale(this.parentTransform.lossyScale, this.localScl) : this.localScl; }
		}

		/// <summary>The blue axis in the world.</summary>
		public Vector3 forward
		{
			get { return this.rotation * Vector3.forward; }
			set { this.rotation = Quaternion.LookRotation(value); }
		}

		/// <summary>A local point in world space.</summary>
		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = this.localRot * Vector3.Scale(this.localScl, position) + this.localPos;
			return this.parentTransform != null ? this.parentTransform.TransformPoint(p) : p;
		}

		/// <summary>A world point in local space.</summary>
		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = this.parentTransform != null ? this.parentTransform.InverseTransformPoint(position) : position;
			p = Quaternion.Inverse(this.localRot) * (p - this.localPos);
			return new Vector3(this.localScl.x != 0 ? p.x / this.localScl.x : 0, this.localScl.y != 0 ? p.y / this.localScl.y : 0, this.localScl.z != 0 ? p.z / this.localScl.z : 0);
		}

		/// <summary>A local direction in world space (scale ignored).</summary>
		public Vector3 TransformDirection(Vector3 direction)
		{
			return this.rotation * direction;
		}

		/// <summary>A local direction in world space (scale ignored).</summary>
		public Vector3 TransformDirection(float x, float y, float z)
		{
			return this.TransformDirection(new Vector3(x, y, z));
		}

		/// <summary>Sets the world position and rotation.</summary>
		public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
		{
			this.position = position;
			this.rotation = rotation;
		}

		/// <summary>Turns the forward axis to the point.</summary>
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - this.position;
			if(d != Vector3.zero)
			{
				this.rotation = Quaternion.LookRotation(d, Vector3.up);
			}
		}

		/// <summary>Turns the forward axis to the target.</summary>
		public void LookAt(Transform target)
		{
			this.LookAt(target.position);
		}
		#endregion
	}

	/// <summary>A transform of the UI: anchors, pivot and size.</summary>
	public sealed class RectTransform : Transform
	{
		/// <summary>The lower anchor (0..1 of the parent).</summary>
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

		/// <summary>The upper anchor (0..1 of the parent).</summary>
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

		/// <summary>The pivot (0..1 of the own rectangle).</summary>
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

		/// <summary>The size beyond the distance of the anchors.</summary>
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

		/// <summary>The pivot's position relative to the anchors.</summary>
		public Vector2 anchoredPosition
		{
			get { return new Vector2(this.localPosition.x, this.localPosition.y) - this.AnchorOffset(); }
			set
			{
				Vector2 p = value + this.AnchorOffset();
				this.localPosition = new Vector3(p.x, p.y, this.localPosition.z);
			}
		}

		/// <summary>The rectangle in local space (relative to the pivot).</summary>
		public Rect rect
		{
			get
			{
				Vector2 size = this.ParentSize();
				Vector2 s = new Vector2((this.anchorMax.x - this.anchorMin.x) * size.x + this.sizeDelta.x,
					(this.anchorMax.y - this.anchorMin.y) * size.y + this.sizeDelta.y);
				return new Rect(-this.pivot.x * s.x, -this.pivot.y * s.y, s.x, s.y);
			}
		}

		private Vector2 ParentSize()
		{
			RectTransform p = this.parent as RectTransform;
			return p != null ? p.rect.size : new Vector2(Screen.width, Screen.height);
		}

		private Vector2 AnchorOffset()
		{
			RectTransform p = this.parent as RectTransform;
			if(p == null)
			{
				return Vector2.zero;
			}
			Rect pr = p.rect;
			Vector2 anchor = new Vector2(this.anchorMin.x + (this.anchorMax.x - this.anchorMin.x) * this.pivot.x,
				this.anchorMin.y + (this.anchorMax.y - this.anchorMin.y) * this.pivot.y);
			return new Vector2(pr.x + anchor.x * pr.width, pr.y + anchor.y * pr.height);
		}
	}
}
