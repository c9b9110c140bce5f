/*
 * Holds an editor-configured marker that belongs to one scene and works out, on demand, the world
 * positions a navigation HUD should point at. Check fills its caches once, or again when recalc is
 * passed. In the marker's own scene it uses either the objects found by a search or the fixed
 * position. For any other scene it passes itself to ORK.SceneConnections.Find, and AddPosition
 * appends to the same position list. Count and the indexer read the found objects when a search
 * ran and the position list otherwise. CheckHUDList trims the HUD elements to Count, and
 * ClearHUDList destroys them all.
 */
using MivoDor.Behaviours;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Navigation Marker data.
	/// </summary>
	public class NavigationMarker : BaseData, ISaveData
	{
		[ORKEditorHelp("Marker Type", "Define the type of the marker.\n" +
			"Navigation HUDs use marker types to distinguish between different markers and display them with different labels.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string markerType = "";
		[ORKEditorHelp("Scene Name", "The name of the scene this marker will be in.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string sceneName = "";

		#region Find Object / Position

		[ORKEditorHelp("Find Object", "Use the position of game objects in the scene.\n" +
			"If disabled, a fixed position is used.", "")]
		public bool isFindObject = false;

		[ORKEditorLayout("isFindObject", true, autoInit = true)]
		public FindObjectSetting findObject;
		[ORKEditorHelp("Position", "The position of the marker in the scene.", "")]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public Vector3 position = Vector3.zero;

		#endregion

		/// <summary>
		/// Cache flag set at the end of Check; later calls do nothing unless recalc is true.
		/// </summary>
		private bool calculated = false;
		private List<Vector3> foundPositions = new List<Vector3>();
		/// <summary>
		/// Null means no object search ran; when set, it takes precedence over foundPositions in
		/// Count and the indexer.
		/// </summary>
		private List<GameObject> foundObjects;
		/// <summary>
		/// Created lazily by CheckHUDList and reset to null by ClearHUDList, so HUDList can return
		/// null.
		/// </summary>
		private List<NavHUDElementComponent> hudList;

		public NavigationMarker()
		{ }

		public NavigationMarker(DataObject data)
		{
			this.LoadGame(data);
		}

		public void Check(string currentSceneName, bool recalc)
		{
			if (!this.calculated || recalc)
			{
				// A fresh list drops positions from an earlier scene before they are computed
				// again.
				this.foundPositions = new List<Vector3>();
				this.foundObjects = null;

				if (this.sceneName == currentSceneName)
				{
					if (this.isFindObject)
					{
						// The search is made relative to the active group leader's game object.
						this.foundObjects = this.findObject.Find(ORK.Game.ActiveGroup.Leader.GameObject);
					}
					else
					{
						this.foundPositions.Add(this.position);
					}
				}
				else
				{
					ORK.SceneConnections.Find(currentSceneName, this.sceneName, this);
				}

				this.calculated = true;
			}
		}

		public void AddPosition(Vector3 pos)
		{
			this.foundPositions.Add(pos);
		}

		public bool Found
		{
			get
			{
				return this.foundPositions.Count > 0 || (this.foundObjects != null && this.foundObjects.Count > 0);
			}
		}

		public int Count
		{
			get
			{
				// When an object search ran, its list decides the count even if it is empty; the
				// count still includes entries whose objects were destroyed.
				if (this.foundObjects != null)
				{
					return this.foundObjects.Count;
				}

				return this.foundPositions.Count;
			}
		}

		public Vector3 this[int index]
		{
			get
			{
				// A negative index, an out-of-range index or a destroyed object yields
				// Vector3.zero instead of throwing.
				if (index >= 0)
				{
					if (this.foundObjects != null)
					{
						if (index < this.foundObjects.Count && this.foundObjects[index] != null)
						{
							// Reads the live transform, so the marker follows a moving object.
							return this.foundObjects[index].transform.position;
						}
					}
					else if (index < this.foundPositions.Count)
					{
						return this.foundPositions[index];
					}
				}

				return Vector3.zero;
			}
		}

		public List<NavHUDElementComponent> HUDList
		{
			get
			{
				return this.hudList;
			}
		}

		public void CheckHUDList()
		{
			if (this.hudList == null)
			{
				this.hudList = new List<NavHUDElementComponent>();
			}

			// Only shrinks the list and never adds elements. Example: Count 2 with elements [a,
			// null, c, d] removes the null, then destroys and removes d, leaving [a, c].
			if (this.Count < this.hudList.Count)
			{
				for (int n = 0; n < this.hudList.Count; n++)
				{
					if (this.hudList[n] == null)
					{
						// n-- makes the loop visit the element that moved into this index.
						this.hudList.RemoveAt(n--);
					}
					else if (n >= this.Count)
					{
						UnityWrapper.Destroy(this.hudList[n].gameObject);
						this.hudList.RemoveAt(n--);
					}
				}
			}
		}

		public void ClearHUDList()
		{
			if (this.hudList != null)
			{
				for (int n = 0; n < this.hudList.Count; n++)
				{
					if (this.hudList[n] != null)
					{
						UnityWrapper.Destroy(this.hudList[n].gameObject);
					}
				}
			}
			// Nulling the list lets the next CheckHUDList start with an empty one.
			this.hudList = null;
		}

		#region ISaveData

		/// <summary>
		/// Saves the game data.
		/// </summary>
		/// <returns>The game data.</returns>
		public DataObject SaveGame()
		{
			return this.GetData();
		}

		/// <summary>
		/// Loads the game data.
		/// </summary>
		/// <param name="data">Game data.</param>
		public void LoadGame(DataObject data)
		{
			this.SetData(data);
		}

		#endregion
	}
}
