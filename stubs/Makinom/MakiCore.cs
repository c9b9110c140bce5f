// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System;
using System.Collections;
using System.Collections.Generic;
using Makinom.Schematics;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Makinom
{
	/// <summary>
	/// The core object of the framework: ticks each frame, starts the waiting machines and stops
	/// the running ones (unless kept) when a scene is loaded.
	/// </summary>
	public class MakiCore : MonoBehaviour
	{
		/// <summary>
		/// Encodes and decodes save game data.
		/// </summary>
		public static SecurityHandler SecurityHandler = new SecurityHandler();

		/// <summary>
		/// Called every frame.
		/// </summary>
		public event Action Tick;

		/// <summary>
		/// Called every GUI call.
		/// </summary>
		public event Action GUITick;

		/// <summary>
		/// Called when a scene was loaded.
		/// </summary>
		public event Action SceneLoaded;

		private List<Schematic> waiting = new List<Schematic>();

		private List<Schematic> running = new List<Schematic>();

		private void Awake()
		{
			SceneManager.sceneLoaded += this.OnSceneLoaded;
		}

		private void OnDestroy()
		{
			SceneManager.sceneLoaded -= this.OnSceneLoaded;
		}

		private void Update()
		{
			this.StartWaiting();
			if(this.Tick != null)
			{
				this.Tick();
			}
		}

		private void OnGUI()
		{
			if(this.GUITick != null)
			{
				this.GUITick();
			}
		}

		private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			foreach(Schematic schematic in this.running.ToArray())
			{
				if(!schematic.IsDontDestroy)
				{
					schematic.Stop();
				}
			}
			if(this.SceneLoaded != null)
			{
				this.SceneLoaded();
			}
		}

		/// <summary>
		/// Adds a machine that starts in the next update.
		/// </summary>
		internal void Play(Schematic schematic)
		{
			this.waiting.Add(schematic);
		}

		/// <summary>
		/// Removes an ended machine.
		/// </summary>
		internal void Ended(Schematic schematic)
		{
			this.running.Remove(schematic);
		}

		/// <summary>
		/// Starts the waiting machines, highest priority first; a blocking machine waits while
		/// another blocking machine runs.
		/// </summary>
		private void StartWaiting()
		{
			List<Schematic> list = new List<Schematic>(this.waiting);
			list.Sort((a, b) => b.Priority.CompareTo(a.Priority));
			for(int i = 0; i < list.Count; i++)
			{
				if(!list[i].Blocking || !this.running.Exists(s => s.Blocking))
				{
					this.waiting.Remove(list[i]);
					this.running.Add(list[i]);
					list[i].Start();
				}
			}
		}

		/// <summary>
		/// Runs a routine over frames on the core object.
		/// </summary>
		internal void Wait(IEnumerator routine)
		{
			this.StartCoroutine(routine);
		}
	}
}
