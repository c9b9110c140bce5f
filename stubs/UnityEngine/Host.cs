// Stand-in for the engine: the host side that runs frames, feeds input and holds resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>What the program that plays the engine's part calls: frames, input, resources, reset.</summary>
	public static class Host
	{
		private static List<Coroutine> coroutines = new List<Coroutine>();

		private static List<Object> destroyLater = new List<Object>();

		private static List<KeyValuePair<Object, float>> destroyTimed = new List<KeyValuePair<Object, float>>();

		private static Dictionary<string, Object> resources = new Dictionary<string, Object>();

		private static bool playing = true;

		/// <summary>True while a frame runs.</summary>
		internal static bool InFrame { get; private set; }

		/// <summary>True after the game called Application.Quit; the host stops running frames.</summary>
		public static bool QuitRequested { get { return Application.quit; } }

		/// <summary>True while the game plays (Application.isPlaying).</summary>
		internal static bool Playing { get { return playing; } }

		#region Frame
		/// <summary>Runs one frame: time, input, triggers, Start, Update, coroutines, LateUpdate, OnGUI, destroys.</summary>
		public static void Frame(float deltaTime)
		{
			InFrame = true;
			try
			{
				Time.Advance(deltaTime);
				Input.NextFrame();
				Physics.Step();

				foreach(MonoBehaviour b in Behaviours())
				{
					if(!b.started && b.isActiveAndEnabled && !b.destroyed)
					{
						b.started = true;
						CallMethod(b, "Start");
					}
				}
				foreach(MonoBehaviour b in Behaviours())
				{
					if(b.started && b.isActiveAndEnabled && !b.destroyed)
					{
						CallMethod(b, "Update");
					}
				}
				StepCoroutines();
				foreach(MonoBehaviour b in Behaviours())
				{
					if(b.started && b.isActiveAndEnabled && !b.destroyed)
					{
						CallMethod(b, "LateUpdate");
					}
				}
				Event.current = new Event(EventType.Repaint);
				foreach(MonoBehaviour b in Behaviours())
				{
					if(b.started && b.isActiveAndEnabled && !b.destroyed)
					{
						CallMethod(b, "OnGUI");
					}
				}
			}
			finally
			{
				InFrame = false;
			}
			for(int i = destroyTimed.Count - 1; i >= 0; i--)
			{
				if(destroyTimed[i].Value <= Time.time)
				{
					destroyLater.Add(destroyTimed[i].Key);
					destroyTimed.RemoveAt(i);
				}
			}
			Object[] list = destroyLater.ToArray();
			destroyLater.Clear();
			foreach(Object o in list)
			{
				Object.DestroyImmediate(o);
			}
			SceneManagement.SceneManager.LoadPending();
		}

		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach(Object o in Object.live.ToArray())
			{
				if(o is MonoBehaviour b)
				{
					list.Add(b);
				}
			}
			return list;
		}

		internal static void DestroyLater(Object obj)
		{
			if(!destroyLater.Contains(obj))
			{
				destroyLater.Add(obj);
			}
		}

		internal static void DestroyAt(Object obj, float time)
		{
			destroyTimed.Add(new KeyValuePair<Object, float>(obj, time));
		}
		#endregion

		#region Coroutines
		internal static void StartCoroutine(Coroutine c)
		{
			coroutines.Add(c);
			c.Step();
		}

		private static void StepCoroutines()
		{
			foreach(Coroutine c in coroutines.ToArray())
			{
				if(!c.done && (c.owner == null || !c.owner.gameObject.activeInHierarchy))
				{
					c.done = true;
				}
				if(!c.done && c.lastFrame != Time.frameCount)
				{
					c.Step();
				}
			}
			coroutines.RemoveAll(c => c.done);
		}
		#endregion

		#region Messages
		/// <summary>Calls a method by name (public or private) with the argument if it takes one; returns its result.</summary>
		internal static object CallMethod(object target, string name, object argument = null)
		{
			for(Type type = target.GetType(); type != null && type != typeof(Object); type = type.BaseType)
			{
				foreach(MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(m.Name == name && !m.IsGenericMethodDefinition)
					{
						ParameterInfo[] p = m.GetParameters();
						if(p.Length == 0)
						{
							return m.Invoke(target, null);
						}
						else if(p.Length == 1 && (argument == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(argument)))
						{
							return m.Invoke(target, new object[] { argument });
						}
					}
				}
			}
			return null;
		}
		#endregion

		#region Input and state
		/// <summary>Presses or releases a key.</summary>
		public static void SetKey(KeyCode key, bool down)
		{
			Input.SetKey(key, down);
		}

		/// <summary>Presses or releases a named button.</summary>
		public static void SetButton(string name, bool down)
		{
			Input.SetButton(name, down);
		}

		/// <summary>Clicks the next enabled GUI button with the text (once).</summary>
		public static void PressButton(string text)
		{
			GUI.pressed = text;
		}

		/// <summary>Clicks the UI button of the game object, as the pointer does.</summary>
		public static void Click(GameObject target)
		{
			UnityEngine.UI.Button button = target.GetComponent<UnityEngine.UI.Button>();
			if(button != null && button.isActiveAndEnabled)
			{
				button.onClick.Invoke();
			}
		}

		/// <summary>Sets a named axis.</summary>
		public static void SetAxis(string name, float value)
		{
			Input.SetAxis(name, value);
		}

		/// <summary>Sets whether the game plays (true by default) or the editor edits.</summary>
		public static void SetPlaying(bool value)
		{
			playing = value;
		}

		/// <summary>Makes an asset loadable with Resources.Load under its path (without extension).</summary>
		public static void AddResource(string path, Object asset)
		{
			resources[path] = asset;
		}

		internal static Object GetResource(string path)
		{
			Object asset;
			return resources.TryGetValue(path, out asset) ? asset : null;
		}

		/// <summary>Destroys all objects and resets time, input, player prefs, resources and scenes.</summary>
		public static void Reset()
		{
			foreach(Object o in Object.live.ToArray())
			{
				if(o is GameObject go && go.transform.parent == null)
				{
					go.DestroyNow();
				}
			}
			foreach(Object o in Object.live.ToArray())
			{
				Object.DestroyImmediate(o);
			}
			Object.live.Clear();
			coroutines.Clear();
			destroyLater.Clear();
			destroyTimed.Clear();
			resources.Clear();
			playing = true;
			GUI.pressed = null;
			GUI.enabled = true;
			Application.quit = false;
			Screen.width = 1280;
			Screen.height = 720;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Physics.Reset();
			SceneManagement.SceneManager.Reset();
		}
		#endregion
	}

	/// <summary>The time of the frames.</summary>
	public static class Time
	{
		/// <summary>The scaled time since start.</summary>
		public static float time { get; private set; }

		/// <summary>The scaled time of the last frame.</summary>
		public static float deltaTime { get; private set; }

		/// <summary>The unscaled time of the last frame.</summary>
		public static float unscaledDeltaTime { get; private set; }

		/// <summary>The real time since start.</summary>
		public static float realtimeSinceStartup { get; private set; }

		/// <summary>The number of frames run.</summary>
		internal static int frameCount { get; private set; }

		/// <summary>The time scale (1 = normal, 0 = paused).</summary>
		public static float timeScale { get; set; } = 1;

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			realtimeSinceStartup += dt;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = 0;
			deltaTime = 0;
			unscaledDeltaTime = 0;
			realtimeSinceStartup = 0;
			frameCount = 0;
			timeScale = 1;
		}
	}

	/// <summary>The base of what a coroutine yields to wait.</summary>
	public class YieldInstruction
	{
	}

	/// <summary>Waits the scaled seconds.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		/// <summary>Waits the scaled seconds.</summary>
		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>A running coroutine; yield it to wait for its end.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;

		private Stack<IEnumerator> stack = new Stack<IEnumerator>();

		internal bool done;

		private float waitUntil = -1;

		private Coroutine waitFor;

		internal int lastFrame = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			if(routine != null)
			{
				this.stack.Push(routine);
			}
			else
			{
				this.done = true;
			}
		}

		/// <summary>Runs the routine to its next wait, unless it still waits.</summary>
		internal void Step()
		{
			if(this.done)
			{
				return;
			}
			if(this.waitUntil >= 0 && Time.time < this.waitUntil)
			{
				return;
			}
			if(this.waitFor != null && !this.waitFor.done)
			{
				return;
			}
			this.lastFrame = Time.frameCount;
			this.waitUntil = -1;
			this.waitFor = null;
			while(this.stack.Count > 0 && !this.done)
			{
				IEnumerator top = this.stack.Peek();
				if(!top.MoveNext())
				{
					this.stack.Pop();
					continue;
				}
				object current = top.Current;
				if(current is IEnumerator nested)
				{
					this.stack.Push(nested);
					continue;
				}
				else if(current is WaitForSeconds wait)
				{
					this.waitUntil = Time.time + wait.seconds;
				}
				else if(current is Coroutine other)
				{
					if(other.done)
					{
						continue;
					}
					this.waitFor = other;
				}
				return;
			}
			this.done = true;
		}
	}
}
