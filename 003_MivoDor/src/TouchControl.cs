/*
 * Tracks touches, or the left mouse button when no touches are present, as finger IDs with
 * positions: began this tick (start), held across ticks (hold) and released this tick (end), plus
 * the IDs claimed this tick (used). Tick must run once per frame before the queries; it moves
 * claimed starts into hold, clears the per-tick sets and reads the new input. A begun finger
 * enters hold only if Use or GetStarted claims it before the next Tick; otherwise its later Moved
 * and Ended phases are ignored. The mouse uses finger ID -2, and -1 means no finger.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace MivoDor
{
	public class TouchControl
	{
	#region Fields

		private Dictionary<int, Vector2> start = new Dictionary<int, Vector2>();
		private Dictionary<int, Vector2> hold = new Dictionary<int, Vector2>();
		private Dictionary<int, Vector2> end = new Dictionary<int, Vector2>();
		private HashSet<int> used = new HashSet<int>();

	#endregion



	#region Methods

		public void Clear()
		{
			this.start.Clear();
			this.hold.Clear();
			this.end.Clear();
			this.used.Clear();
		}

		/// <summary>
		/// Returns the first unclaimed finger that began this tick inside bounds, testing its
		/// position after conversion into the given layer's GUI space, or -1 if none qualifies.
		/// Dictionary enumeration order decides which finger wins when several qualify.
		/// </summary>
		public int GetStartWithin(Rect bounds, ORKGUILayer layer)
		{
			foreach(var kv in this.start)
			{
				if(this.used.Contains(kv.Key) == false && 
				   bounds.Contains(layer.GetScreenPosition(kv.Value)) == true)
				{
					return kv.Key;
				}
			}
			return -1;
		}

		/// <summary>
		/// True only when exactly count fingers began this tick and none has been claimed yet, e.g.
		/// count 2 with two new touches and an empty used set.
		/// </summary>
		public bool CanStart(int count)
		{
			return this.start.Count == count && this.used.Count == 0;
		}

		/// <summary>
		/// Claims every started finger by copying it into hold, so its movement is tracked from the
		/// next Tick. With useFingers the start set is emptied, so later Down queries and
		/// GetStartWithin calls this tick no longer see those fingers.
		/// </summary>
		public List<int> GetStarted(bool useFingers)
		{
			var list = new List<int>();
			foreach(var kv in this.start)
			{
				list.Add(kv.Key);
				if(this.hold.ContainsKey(kv.Key) == false)
				{
					this.hold.Add(kv.Key, kv.Value);
				}
			}
			if(useFingers == true)
			{
				this.start.Clear();
			}
			return list;
		}

		/// <summary>
		/// Marks a finger as consumed for this tick; repeated calls change nothing. The next Tick
		/// promotes the finger from start into hold.
		/// </summary>
		public void Use(int fingerID)
		{
			if(this.used.Contains(fingerID) == false)
			{
				this.used.Add(fingerID);
			}
		}

		/// <summary>
		/// An unknown ID yields positive infinity on both axes, a point that no finite Rect
		/// contains.
		/// </summary>
		public Vector2 GetPosition(int fingerID)
		{
			//search order: start, hold, end
			if(this.start.ContainsKey(fingerID) == true)
			{
				return this.start[fingerID];
			}
			else if(this.hold.ContainsKey(fingerID) == true)
			{
				return this.hold[fingerID];
			}
			else if(this.end.ContainsKey(fingerID) == true)
			{
				return this.end[fingerID];
			}
			return new Vector2(float.PositiveInfinity, float.PositiveInfinity);
		}

		public bool HasFingerID(int fingerID)
		{
			return (this.start.ContainsKey(fingerID) == true || 
				this.hold.ContainsKey(fingerID) == true || 
				this.end.ContainsKey(fingerID) == true);
		}

		/// <summary>
		/// An ID of -1 never matches; Any accepts the ID if it is in any of the three sets.
		/// </summary>
		public bool IsPhase(int fingerID, InputHandling ih)
		{
			return (fingerID != -1 && 
				((ih == InputHandling.Down && this.start.ContainsKey(fingerID) == true) ||
				(ih == InputHandling.Hold && this.hold.ContainsKey(fingerID) == true) ||
				(ih == InputHandling.Up && this.end.ContainsKey(fingerID) == true) ||
				(ih == InputHandling.Any && (this.start.ContainsKey(fingerID) == true || 
				this.hold.ContainsKey(fingerID) == true || 
				this.end.ContainsKey(fingerID) == true))));
		}

		/// <summary>
		/// Returns true as soon as one listed ID is in the requested phase; an empty list gives
		/// false.
		/// </summary>
		public bool IsPhase(List<int> fingerID, InputHandling ih)
		{
			for(int i = 0; i < fingerID.Count; i++)
			{
				if((fingerID[i] != -1 && 
				((ih == InputHandling.Down && this.start.ContainsKey(fingerID[i]) == true) ||
				(ih == InputHandling.Hold && this.hold.ContainsKey(fingerID[i]) == true) ||
				(ih == InputHandling.Up && this.end.ContainsKey(fingerID[i]) == true))) ||
				(ih == InputHandling.Any && (this.start.ContainsKey(fingerID[i]) == true || 
				this.hold.ContainsKey(fingerID[i]) == true || 
				this.end.ContainsKey(fingerID[i]) == true)))
				{
					return true;
				}
			}
			return false;
		}

		public void Tick()
		{
			//used
			foreach(int fingerID in this.used)
			{
				if(this.start.ContainsKey(fingerID) == true && 
				   this.hold.ContainsKey(fingerID) == false)
				{
					this.hold.Add(fingerID, this.start[fingerID]);
				}
			}
			this.used.Clear();
			this.start.Clear();
			this.end.Clear();
			//touches
			if(Input.touches.Length > 0)
			{
				for(var i = 0; i < Input.touches.Length; i++)
				{
					//get data
					var touch = Input.GetTouch(i);
					//fingerID exists
					if(this.hold.ContainsKey(touch.fingerId) == true)
					{
						//hold, moving
						if(touch.phase == TouchPhase.Moved)
						{
							this.hold[touch.fingerId] = touch.position;
						}
						//up
						else if(touch.phase == TouchPhase.Canceled ||
							touch.phase == TouchPhase.Ended)
						{
							if(this.hold.ContainsKey(touch.fingerId) == true)
							{
								this.hold.Remove(touch.fingerId);
							}
							this.end.Add(touch.fingerId, touch.position);
						}
					}
					//start
					else if(touch.phase == TouchPhase.Began)
					{
						this.start.Add(touch.fingerId, touch.position);
					}
				}
			}
			//mouse
			else
			{
				//hold
				if(this.hold.ContainsKey(-2) == true)
				{
					if(Input.GetMouseButton(0) == true)
					{
						this.hold[-2] = Input.mousePosition;
					}
					else
					{
						if(this.hold.ContainsKey(-2) == true)
						{
							this.hold.Remove(-2);
						}
						this.end.Add(-2, Input.mousePosition);
					}
				}
				//start
				else if(Input.GetMouseButtonDown(0) == true)
				{
					this.start.Add(-2, Input.mousePosition);
				}
			}
		}

	#endregion
	}
}
