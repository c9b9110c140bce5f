// Stand-in for the engine: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>How an object is hidden and saved.</summary>
	[Flags]
	public enum HideFlags
	{
		None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8,
		DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61
	}

	/// <summary>The base of everything the engine keeps: name, id, destroy state.</summary>
	public class Object
	{
		private static int nextID = 1;

		/// <summary>All objects not destroyed, in creation order.</summary>
		internal static List<Object> live = new List<Object>();

		private string objectName = "";

		private int instanceID;

		internal bool destroyed;

		internal bool dontDestroyOnLoad;

		/// <summary>Registers the new object.</summary>
		public Object()
		{
			this.instanceID = nextID++;
			live.Add(this);
		}

		/// <summary>The name.</summary>
		public virtual string name
		{
			get { return this.objectName; }
			set { this.objectName = value; }
		}

		/// <summary>How the object is hidden and saved.</summary>
		public HideFlags hideFlags { get; set; }

		/// <summary>The unique id of this object.</summary>
		public int GetInstanceID()
		{
			return this.instanceID;
		}

		/// <summary>The name and type.</summary>
		public override string ToString()
		{
			return this.name + " (" + this.GetType().FullName + ")";
		}

		private static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		/// <summary>Same object.</summary>
		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && this.destroyed;
		}

		/// <summary>The instance id.</summary>
		public override int GetHashCode()
		{
			return this.instanceID;
		}

		#region Instantiate
		/// <summary>Clones an object: a game object with its children and components, a component with its game object.</summary>
		public static Object Instantiate(Object original)
		{
			if(original is GameObject go)
			{
				return CloneGameObject(go);
			}
			else if(original is Component c)
			{
				GameObject clone = CloneGameObject(c.gameObject);
				return clone.FindClone(c);
			}
			Object copy = (Object)original.MemberwiseClone();
			copy.instanceID = nextID++;
			copy.destroyed = false;
			copy.dontDestroyOnLoad = false;
			copy.name = original.name + "(Clone)";
			live.Add(copy);
			Host.CallMethod(copy, "Awake");
			Host.CallMethod(copy, "OnEnable");
			return copy;
		}

		/// <summary>Clones an object.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		/// <summary>Clones an object at a position and rotation.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform t = clone is GameObject go ? go.transform : clone is Component c ? c.transform : null;
			if(t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return clone;
		}

		/// <summary>Clones an object at a position and rotation.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		private static GameObject CloneGameObject(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CopyHierarchy(original, null, map);
			clone.name = original.name + "(Clone)";
			foreach(Object copy in map.Values)
			{
				if(copy is Component c && !(c is Transform))
				{
					for(Type type = c.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
					{
						foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							if(field.GetValue(c) is Object value && map.TryGetValue(value, out Object mapped) &&
								field.FieldType.IsInstanceOfType(mapped))
							{
								field.SetValue(c, mapped);
							}
						}
					}
				}
			}
			clone.Activate();
			return clone;
		}

		private static GameObject CopyHierarchy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(original.name, original.transform is RectTransform ? new Type[] { typeof(RectTransform) } : new Type[0]);
			clone.layer = original.layer;
			clone.tag = original.tag;
			clone.SetActiveQuiet(original.activeSelf);
			clone.transform.CopyLocal(original.transform);
			if(parent != null)
			{
				clone.transform.SetParent(parent, false);
			}
			map[original] = clone;
			map[original.transform] = clone.transform;
			foreach(Component c in original.components)
			{
				if(!(c is Transform))
				{
					Component copy = (Component)c.MemberwiseClone();
					((Object)copy).instanceID = nextID++;
					copy.destroyed = false;
					copy.dontDestroyOnLoad = false;
					copy.ResetState(clone);
					live.Add(copy);
					clone.components.Add(copy);
					map[c] = copy;
				}
			}
			foreach(Transform child in original.transform.children.ToArray())
			{
				CopyHierarchy(child.gameObject, clone.transform, map);
			}
			return clone;
		}
		#endregion

		#region Destroy
		/// <summary>Destroys an object at the end of the frame (at once outside a frame).</summary>
		public static void Destroy(Object obj)
		{
			if(!IsNull(obj))
			{
				if(Host.InFrame)
				{
					Host.DestroyLater(obj);
				}
				else
				{
					obj.DestroyNow();
				}
			}
		}

		/// <summary>Destroys an object after t seconds.</summary>
		public static void Destroy(Object obj, float t)
		{
			if(t <= 0)
			{
				Destroy(obj);
			}
			else if(!IsNull(obj))
			{
				Host.DestroyAt(obj, Time.time + t);
			}
		}

		/// <summary>Destroys an object at once.</summary>
		public static void DestroyImmediate(Object obj)
		{
			if(!IsNull(obj))
			{
				obj.DestroyNow();
			}
		}

		internal virtual void DestroyNow()
		{
			this.destroyed = true;
			live.Remove(this);
			Host.CallMethod(this, "OnDisable");
			Host.CallMethod(this, "OnDestroy");
		}

		/// <summary>Keeps the object (its root game object) when a scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			if(!IsNull(target))
			{
				Transform t = target is GameObject go ? go.transform : target is Component c ? c.transform : null;
				if(t != null)
				{
					t.root.gameObject.dontDestroyOnLoad = true;
				}
				else
				{
					target.dontDestroyOnLoad = true;
				}
			}
		}
		#endregion

		#region Find
		/// <summary>All live objects of a type; components only on active game objects.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach(Object o in live.ToArray())
			{
				if(!o.destroyed && type.IsInstanceOfType(o) &&
					(!(o is Component c) || c.gameObject.activeInHierarchy) &&
					(!(o is GameObject g) || g.activeInHierarchy))
				{
					list.Add(o);
				}
			}
			return list.ToArray();
		}

		/// <summary>All live objects of a type; components only on active game objects.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
		}

		/// <summary>The first live object of a type, or null.</summary>
		public static Object FindObjectOfType(Type type)
		{
			Object[] list = FindObjectsOfType(type);
			return list.Length > 0 ? list[0] : null;
		}

		/// <summary>The first live object of a type, or null.</summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}
		#endregion
	}

	/// <summary>An object in the scene: holds its transform and components.</summary>
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		private bool active = true;

		private Transform trans;

		/// <summary>Creates an empty game object.</summary>
		public GameObject() : this("New Game Object")
		{
		}

		/// <summary>Creates a game object with components of the types.</summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			this.trans = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			this.trans.Attach(this);
			this.components.Add(this.trans);
			foreach(Type type in components)
			{
				if(type != typeof(Transform) && type != typeof(RectTransform))
				{
					this.AddComponent(type);
				}
			}
		}

		/// <summary>The transform.</summary>
		public Transform transform { get { return this.trans; } }

		/// <summary>The layer (0..31).</summary>
		public int layer { get; set; }

		/// <summary>The tag.</summary>
		public string tag { get; set; } = "Untagged";

		/// <summary>True if the object itself is set active.</summary>
		public bool activeSelf { get { return this.active; } }

		/// <summary>True if the object and all its parents are active.</summary>
		public bool activeInHierarchy
		{
			get { return !this.destroyed && this.active && (this.trans.parent == null || this.trans.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>This game object.</summary>
		public GameObject gameObject { get { return this; } }

		/// <summary>Activates or deactivates; behaviours get OnEnable/OnDisable.</summary>
		public void SetActive(bool value)
		{
			if(this.active != value)
			{
				bool was = this.activeInHierarchy;
				this.active = value;
				if(!was && this.activeInHierarchy)
				{
					this.Activate();
				}
				else if(was && !this.activeInHierarchy)
				{
					this.Deactivate();
				}
			}
		}

		internal void SetActiveQuiet(bool value)
		{
			this.active = value;
		}

		/// <summary>Runs Awake and OnEnable on all components of the active hierarchy that need them.</summary>
		internal void Activate()
		{
			if(this.activeInHierarchy)
			{
				foreach(Component c in this.components.ToArray())
				{
					c.Wake();
				}
				foreach(Transform child in this.trans.children.ToArray())
				{
					child.gameObject.Activate();
				}
			}
		}

		internal void Deactivate()
		{
			foreach(Component c in this.components.ToArray())
			{
				c.Sleep();
			}
			foreach(Transform child in this.trans.children.ToArray())
			{
				if(child.gameObject.activeSelf)
				{
					child.gameObject.Deactivate();
				}
			}
		}

		/// <summary>True if the tag matches.</summary>
		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		#region Components
		/// <summary>Adds a component; an active object runs its Awake and OnEnable.</summary>
		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.Attach(this);
			this.components.Add(c);
			if(this.activeInHierarchy)
			{
				c.Wake();
			}
			return c;
		}

		/// <summary>Adds a component; an active object runs its Awake and OnEnable.</summary>
		public T AddComponent<T>() where T : Component
		{
			return (T)this.AddComponent(typeof(T));
		}

		/// <summary>The first component of a type, or null.</summary>
		public Component GetComponent(Type type)
		{
			foreach(Component c in this.components)
			{
				if(!c.destroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		/// <summary>The first component of a type, or null.</summary>
		public T GetComponent<T>()
		{
			return (T)(object)this.GetComponent(typeof(T));
		}

		/// <summary>All components of a type.</summary>
		public Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			this.Collect(type, list, false, false);
			return list.ToArray();
		}

		/// <summary>All components of a type.</summary>
		public T[] GetComponents<T>()
		{
			return Cast<T>(this.GetComponents(typeof(T)));
		}

		/// <summary>All components of a type, into a list.</summary>
		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			results.AddRange(this.GetComponents<T>());
		}

		/// <summary>The first component of a type on this object or its children.</summary>
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component[] list = this.GetComponentsInChildren(type, includeInactive);
			return list.Length > 0 ? list[0] : null;
		}

		/// <summary>The first component of a type on this object or its active children.</summary>
		public Component GetComponentInChildren(Type type)
		{
			return this.GetComponentInChildren(type, false);
		}

		/// <summary>The first component of a type on this object or its children.</summary>
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return (T)(object)this.GetComponentInChildren(typeof(T), includeInactive);
		}

		/// <summary>The first component of a type on this object or its active children.</summary>
		public T GetComponentInChildren<T>()
		{
			return this.GetComponentInChildren<T>(false);
		}

		/// <summary>All components of a type on this object and its children.</summary>
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			this.Collect(type, list, true, includeInactive);
			return list.ToArray();
		}

		/// <summary>All components of a type on this object and its active children.</summary>
		public Component[] GetComponentsInChildren(Type type)
		{
			return this.GetComponentsInChildren(type, false);
		}

		/// <summary>All components of a type on this object and its children.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Cast<T>(this.GetComponentsInChildren(typeof(T), includeInactive));
		}

		/// <summary>All components of a type on this object and its active children.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			return this.GetComponentsInChildren<T>(false);
		}

		/// <summary>All components of a type on this object and its children, into a list.</summary>
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			results.AddRange(this.GetComponentsInChildren<T>(includeInactive));
		}

		/// <summary>All components of a type on this object and its active children, into a list.</summary>
		public void GetComponentsInChildren<T>(List<T> results)
		{
			this.GetComponentsInChildren<T>(false, results);
		}

		/// <summary>The first component of a type on this object or its parents.</summary>
		public Component GetComponentInParent(Type type)
		{
			Component[] list = this.GetComponentsInParent(type, false);
			return list.Length > 0 ? list[0] : null;
		}

		/// <summary>The first component of a type on this object or its parents.</summary>
		public T GetComponentInParent<T>()
		{
			return (T)(object)this.GetComponentInParent(typeof(T));
		}

		/// <summary>All components of a type on this object and its parents.</summary>
		public Component[] GetComponentsInParent(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			for(Transform t = this.trans; t != null; t = t.parent)
			{
				if(includeInactive || t.gameObject.activeInHierarchy)
				{
					t.gameObject.Collect(type, list, false, includeInactive);
				}
			}
			return list.ToArray();
		}

		/// <summary>All components of a type on this object and its parents.</summary>
		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			return Cast<T>(this.GetComponentsInParent(typeof(T), includeInactive));
		}

		/// <summary>All components of a type on this object and its parents, into a list.</summary>
		public void GetComponentsInParent<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			results.AddRange(this.GetComponentsInParent<T>(includeInactive));
		}

		internal void Collect(Type type, List<Component> list, bool children, bool includeInactive)
		{
			if(children && !includeInactive && !this.activeInHierarchy)
			{
				return;
			}
			foreach(Component c in this.components)
			{
				if(!c.destroyed && type.IsInstanceOfType(c))
				{
					list.Add(c);
				}
			}
			if(children)
			{
				foreach(Transform child in this.trans.children)
				{
					child.gameObject.Collect(type, list, true, includeInactive);
				}
			}
		}

		private static T[] Cast<T>(Component[] list)
		{
			T[] result = new T[list.Length];
			for(int i = 0; i < list.Length; i++)
			{
				result[i] = (T)(object)list[i];
			}
			return result;
		}

		internal Component FindClone(Component original)
		{
			int index = original.gameObject.components.IndexOf(original);
			return index >= 0 && index < this.components.Count ? this.components[index] : null;
		}
		#endregion

		#region Find
		/// <summary>The active game object with the name (or path of names), or null.</summary>
		public static GameObject Find(string name)
		{
			foreach(Object o in live.ToArray())
			{
				if(o is GameObject go && go.activeInHierarchy)
				{
					if(go.name == name)
					{
						return go;
					}
					else if(name.Contains("/") && go.trans.parent == null)
					{
						Transform t = go.trans.Find(name.Substring(name.IndexOf('/') + 1));
						if(name.StartsWith(go.name + "/") && t != null)
						{
							return t.gameObject;
						}
					}
				}
			}
			return null;
		}

		/// <summary>The first active game object with the tag, or null.</summary>
		public static GameObject FindWithTag(string tag)
		{
			GameObject[] list = FindGameObjectsWithTag(tag);
			return list.Length > 0 ? list[0] : null;
		}

		/// <summary>All active game objects with the tag.</summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach(Object o in live.ToArray())
			{
				if(o is GameObject go && go.activeInHierarchy && go.tag == tag)
				{
					list.Add(go);
				}
			}
			return list.ToArray();
		}
		#endregion

		internal override void DestroyNow()
		{
			if(this.destroyed)
			{
				return;
			}
			bool wasActive = this.activeInHierarchy;
			foreach(Transform child in this.trans.children.ToArray())
			{
				child.gameObject.DestroyNow();
			}
			foreach(Component c in this.components.ToArray())
			{
				c.DestroyComponent(wasActive);
			}
			if(this.trans.parent != null)
			{
				this.trans.parent.children.Remove(this.trans);
			}
			this.destroyed = true;
			live.Remove(this);
		}
	}

	/// <summary>A part of a game object.</summary>
	public class Component : Object
	{
		private GameObject owner;

		internal bool awoken;

		internal bool enabledCalled;

		internal void Attach(GameObject gameObject)
		{
			this.owner = gameObject;
		}

		internal virtual void ResetState(GameObject gameObject)
		{
			this.owner = gameObject;
			this.awoken = false;
			this.enabledCalled = false;
		}

		/// <summary>The game object.</summary>
		public GameObject gameObject { get { return this.owner; } }

		/// <summary>The transform of the game object.</summary>
		public Transform transform { get { return this.owner != null ? this.owner.transform : null; } }

		/// <summary>The name of the game object.</summary>
		public override string name
		{
			get { return this.owner != null ? this.owner.name : base.name; }
			set
			{
				if(this.owner != null)
				{
					this.owner.name = value;
				}
				else
				{
					base.name = value;
				}
			}
		}

		/// <summary>True if the tag matches.</summary>
		public bool CompareTag(string tag)
		{
			return this.owner.CompareTag(tag);
		}

		/// <summary>Runs Awake (once) and OnEnable (if enabled).</summary>
		internal virtual void Wake()
		{
			if(!this.awoken)
			{
				this.awoken = true;
				Host.CallMethod(this, "Awake");
			}
		}

		internal virtual void Sleep()
		{
		}

		internal void DestroyComponent(bool wasActive)
		{
			if(this.destroyed)
			{
				return;
			}
			if(wasActive)
			{
				this.Sleep();
			}
			if(this.awoken)
			{
				Host.CallMethod(this, "OnDestroy");
			}
			this.destroyed = true;
			live.Remove(this);
			if(this.owner != null)
			{
				this.owner.components.Remove(this);
			}
		}

		internal override void DestroyNow()
		{
			if(!(this is Transform))
			{
				this.DestroyComponent(this.owner != null && this.owner.activeInHierarchy);
			}
		}

		/// <summary>The first component of a type on the game object.</summary>
		public T GetComponent<T>() { return this.owner.GetComponent<T>(); }

		/// <summary>All components of a type on the game object.</summary>
		public T[] GetComponents<T>() { return this.owner.GetComponents<T>(); }

		/// <summary>The first component of a type on the game object or its children.</summary>
		public T GetComponentInChildren<T>() { return this.owner.GetComponentInChildren<T>(); }

		/// <summary>All components of a type on the game object and its children.</summary>
		public T[] GetComponentsInChildren<T>() { return this.owner.GetComponentsInChildren<T>(); }

		/// <summary>All components of a type on the game object and its children.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return this.owner.GetComponentsInChildren<T>(includeInactive); }

		/// <summary>The first component of a type on the game object or its parents.</summary>
		public T GetComponentInParent<T>() { return this.owner.GetComponentInParent<T>(); }
	}

	/// <summary>A component that can be enabled and disabled.</summary>
	public class Behaviour : Component
	{
		private bool isEnabled = true;

		/// <summary>Enabled behaviours get updated; changing it calls OnEnable/OnDisable.</summary>
		public bool enabled
		{
			get { return this.isEnabled; }
			set
			{
				if(this.isEnabled != value)
				{
					this.isEnabled = value;
					if(this.gameObject != null && this.gameObject.activeInHierarchy && this.awoken)
					{
						if(value)
						{
							this.Wake();
						}
						else
						{
							this.Sleep();
						}
					}
				}
			}
		}

		/// <summary>True if enabled on an active game object.</summary>
		public bool isActiveAndEnabled
		{
			get { return this.isEnabled && this.gameObject != null && this.gameObject.activeInHierarchy; }
		}

		internal override void Wake()
		{
			base.Wake();
			if(this.isEnabled && !this.enabledCalled && !this.destroyed)
			{
				this.enabledCalled = true;
				Host.CallMethod(this, "OnEnable");
			}
		}

		internal override void Sleep()
		{
			if(this.enabledCalled)
			{
				this.enabledCalled = false;
				Host.CallMethod(this, "OnDisable");
			}
		}
	}

	/// <summary>A script component: messages, coroutines, invokes.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override void ResetState(GameObject gameObject)
		{
			base.ResetState(gameObject);
			this.started = false;
		}

		/// <summary>Starts a coroutine; it runs to its first yield at once.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			Host.StartCoroutine(c);
			return c;
		}

	}

	/// <summary>A data object that is no part of the scene.</summary>
	public class ScriptableObject : Object
	{
		/// <summary>Creates an instance and runs its Awake and OnEnable.</summary>
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
			Host.CallMethod(o, "Awake");
			Host.CallMethod(o, "OnEnable");
			return o;
		}

		/// <summary>Creates an instance and runs its Awake and OnEnable.</summary>
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}
	}
}
