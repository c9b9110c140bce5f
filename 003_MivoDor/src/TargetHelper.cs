using UnityEngine;
using MivoDor.Behaviours;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// ORK Target Selection Helper Script holding functions used by the target selection
	/// </summary>
	public static class TargetHelper
	{
		private static HashSet<Combatant> HighlightedCombatants = new HashSet<Combatant>();
		
		/// <summary>
		/// Returns true, if the combatant is currently highlighted by the target system.
		/// </summary>
		/// <returns><c>true</c>, if the combatant is highlighted, <c>false</c> otherwise.</returns>
		/// <param name="combatant">Combatant.</param>
		public static bool IsHighlighted(Combatant combatant)
		{
			return HighlightedCombatants.Contains(combatant);
		}
		
		/// <summary>
		/// Changes the blink setting of the combatant
		/// </summary>
		/// <param name="combatant">Combatant</param>
		/// <param name="doBlink">If set to <c>true</c> blinks the combatant</param>
		public static void Blink(Combatant combatant, bool doBlink)
		{
			if (combatant != null && combatant.GameObject != null)
			{
				// Looked up before the branch so the un-highlight path can stop an existing
				// blinker; a TargetBlinker is only added when highlighting with blinking enabled.
				TargetBlinker blinker = combatant.GameObject.GetComponent<TargetBlinker>();
				if (doBlink)
				{
					// The set ignores duplicates, so calling Blink(true) repeatedly for the same
					// combatant leaves a single entry.
					if (!HighlightedCombatants.Contains(combatant))
					{
						HighlightedCombatants.Add(combatant);
					}
					// target cursor
					if (ORK.Battle.TargetSettings.useTargetCursor)
					{
						GameObject cursorPrefab = (GameObject)ORK.Battle.TargetSettings.cursorPrefab;
						if (cursorPrefab != null)
						{
							// The cursor instance is created once per combatant and kept on its
							// object; later highlights reuse it and un-highlighting only
							// deactivates it.
							if (combatant.Object.Cursor == null)
							{
								combatant.Object.Cursor = UnityWrapper.Instantiate(cursorPrefab);
							}
							// Checked again because instantiation can still leave the cursor
							// unset.
							if (combatant.Object.Cursor != null)
							{
								combatant.Object.Cursor.SetActive(true);
								// The cursor is mounted on every highlight, so it follows the
								// combatant's current transform even when reused.
								ORK.Battle.TargetSettings.cursorMount.MountTo(combatant.GameObject.transform, combatant.Object.Cursor.transform);
							}
						}
					}
					// target blink
					if (ORK.Battle.TargetSettings.useBlink && ORK.Battle.TargetSettings.blink != null)
					{
						// Unity's boolean conversion is used, so a destroyed component counts as
						// missing and a new one is added.
						if (!blinker)
						{
							blinker = combatant.GameObject.AddComponent<TargetBlinker>();
						}
						blinker.Blink(ORK.Battle.TargetSettings.blink, ORK.Battle.TargetSettings.blinkChildren);
					}
					if (ORK.Battle.TargetSettings.useBlinkHUD && ORK.Battle.TargetSettings.blinkHUD != null)
					{
						combatant.UI.StartFade(ORK.Battle.TargetSettings.blinkHUD, true);
					}
				}
				else
				{
					// Un-highlighting always removes the combatant from the set, even when the
					// blink, HUD or cursor settings are turned off.
					HighlightedCombatants.Remove(combatant);
					// stop HUD blink
					if (ORK.Battle.TargetSettings.useBlinkHUD)
					{
						// Only stopped when HUD blinking is enabled, matching the condition under
						// which it was started.
						combatant.UI.StopFade();
					}
					// stop blink
					if (blinker != null)
					{
						blinker.StopBlink();
					}
					// check if it has a target cursor
					if (combatant.Object.Cursor != null)
					{
						combatant.Object.Cursor.SetActive(false);
					}
				}
			}
		}
		
		/// <summary>
		/// Checks whether the target is an enemy for the user
		/// </summary>
		/// <returns><c>true</c> if the target is the correct kind of unit, <c>false</c> otherwise.</returns>
		/// <param name="user">Combatant using the ability</param>
		/// <param name="target">Target combatant being checked</param>
		/// <param name="isEnemy">Parameter that the combatant must match</param>
		public static bool CheckEnemy(Combatant user, Combatant target, Consider isEnemy)
		{
			// With Yes the target must be an enemy of the user, with No it must not be, and Ignore
			// accepts either; a null user or target always fails.
			return user != null && target != null && 
				(Consider.Ignore == isEnemy || ((isEnemy == Consider.Yes) == user.IsEnemy(target)));
		}
		
		/// <summary>
		/// Checks the death parameter of the target
		/// </summary>
		/// <returns><c>true</c> if the target is the correct kind of unit, <c>false</c> otherwise.</returns>
		/// <param name="target">Target combatant being checked</param>
		/// <param name="isDead">Parameter that the combatant must match</param>
		public static bool CheckDeath(Combatant target, Consider isDead)
		{
			// A null target always fails, even with Ignore.
			return target != null && (Consider.Ignore == isDead || (isDead == Consider.Yes) == target.Status.IsDead);
		}
		
		/// <summary>
		/// Checks the inbattle parameter of the target
		/// </summary>
		/// <returns><c>true</c> if the target is the correct kind of unit, <c>false</c> otherwise.</returns>
		/// <param name="target">Target combatant being checked</param>
		/// <param name="inBattle">Parameter that the combatant must match</param>
		public static bool CheckInBattle(Combatant target, Consider inBattle)
		{
			return target != null && 
				(Consider.Ignore == inBattle || (inBattle == Consider.Yes) == target.Battle.InBattle);
		}
		
		/// <summary>
		/// Returns the combatant from the list according to the autoTarget parameter.
		/// </summary>
		/// <returns>The first matching combatant, or <c>null</c> if none matches.</returns>
		/// <param name="list">List of combatants to choose from</param>
		/// <param name="autoTarget">Check if the current combatant matches</param>
		/// <param name="isDead">Only allow dead or living units</param>
		public static Combatant GetAutoTarget(List<Combatant> list, SimpleCombatantRequirement autoTarget, Consider isDead)
		{
			for (int i = 0; i < list.Count; i++)
			{
				// The list order decides the result, so the earliest entry passing both checks
				// wins.
				if (CheckDeath(list[i], isDead) && autoTarget.Check(list[i]))
				{
					return list[i];
				}
			}
			return null;
		}
		
		/// <summary>
		/// Returns a random combatant from the list.
		/// </summary>
		/// <returns>Random unit</returns>
		/// <param name="list">List of combatants to choose from</param>
		/// <param name="isDead">Only allow dead or living units</param>
		public static Combatant GetRandomTarget(List<Combatant> list, Consider isDead)
		{
			// Filtering into a new list first makes every qualifying combatant equally likely, no
			// matter how many entries are rejected.
			List<Combatant> temp = new List<Combatant>();
			for (int i = 0; i < list.Count; i++)
			{
				if (CheckDeath(list[i], isDead))
				{
					temp.Add(list[i]);
				}
			}
			if (temp.Count > 0)
			{
				// The upper bound is exclusive, so with 3 candidates the index is 0, 1 or 2.
				return temp[UnityWrapper.Range(0, temp.Count)];
			}
			return null;
		}
		
		/// <summary>
		/// Returns a random combatant gameObject from the list.
		/// </summary>
		/// <returns>Random unit gameObject</returns>
		/// <param name="list">List of combatants to choose from</param>
		/// <param name="isDead">Only allow dead or living units</param>
		public static GameObject GetRandomTargetObject(List<Combatant> list, Consider isDead)
		{
			List<Combatant> temp = new List<Combatant>();
			for (int i = 0; i < list.Count; i++)
			{
				// Combatants without a GameObject are left out here, unlike GetRandomTarget, so a
				// random pick never returns null when any candidate has an object.
				if (CheckDeath(list[i], isDead) && list[i].GameObject != null)
				{
					temp.Add(list[i]);
				}
			}
			if (temp.Count > 0)
			{
				return temp[UnityWrapper.Range(0, temp.Count)].GameObject;
			}
			return null;
		}
		
		/// <summary>
		/// Returns the nearest combatant from the list.
		/// </summary>
		/// <param name="origin">Origin to count from</param>
		/// <param name="list">List of combatants to check</param>
		/// <param name="isDead">Only allow dead or living units</param>
		public static Combatant GetNearestTarget(Combatant origin, List<Combatant> list, Consider isDead)
		{
			// Uses full 3D distance including combatant radius.
			return GetNearestTarget(origin, list, isDead, false, false);
		}
		
		/// <summary>
		/// Returns the nearest combatant from the list.
		/// </summary>
		/// <param name="origin">Origin to count from</param>
		/// <param name="list">List of combatants to check</param>
		/// <param name="isDead">Only allow dead or living units</param>
		/// <param name="ignoreHeightDistance">If set to <c>true</c>, ignore height distance of combatants</param>
		/// <param name="ignoreCombatantRadius">If set to <c>true</c>, ignore combatant radius of combatants</param>
		public static Combatant GetNearestTarget(Combatant origin, List<Combatant> list, Consider isDead, bool ignoreHeightDistance, bool ignoreCombatantRadius)
		{
			Combatant res = null;
			// Without an origin GameObject no distance can be measured, so null is returned; a
			// null origin itself is not handled.
			if (origin.GameObject != null)
			{
				// Starting at infinity lets the first valid candidate always be taken.
				float nd = Mathf.Infinity;
				for (int i = 0; i < list.Count; i++)
				{
					if (CheckDeath(list[i], isDead) && list[i].GameObject != null)
					{
						float d = origin.Object.DistanceTo(list[i], ignoreHeightDistance, ignoreCombatantRadius, 
							ORK.GameSettings.horizontalPlane);
						// Strictly smaller, so on equal distances the earlier list entry is kept.
						if (d < nd)
						{
							nd = d;
							res = list[i];
						}
					}
				}
			}
			return res;
		}
		
		/// <summary>
		/// Returns the nearest combatant gameObject from the list.
		/// </summary>
		/// <param name="origin">Origin to count from</param>
		/// <param name="list">List of combatants to check</param>
		/// <param name="isDead">Only allow dead or living units</param>
		public static GameObject GetNearestTargetObject(Combatant origin, List<Combatant> list, Consider isDead)
		{
			GameObject res = null;
			if (origin.GameObject != null)
			{
				float nd = Mathf.Infinity;
				for (int i = 0; i < list.Count; i++)
				{
					if (CheckDeath(list[i], isDead) && list[i].GameObject != null)
					{
						// Plain transform distance, ignoring combatant radius and the horizontal
						// plane setting used by GetNearestTarget, so the two may pick different
						// units.
						float d = Vector3.Distance(origin.GameObject.transform.position, list[i].GameObject.transform.position);
						if (d < nd)
						{
							nd = d;
							res = list[i].GameObject;
						}
					}
				}
			}
			return res;
		}
		
		/// <summary>
		/// Returns all combatants inside the max range.
		/// </summary>
		/// <param name="origin">Origin to count from</param>
		/// <param name="list">List of combatants to check</param>
		public static List<Combatant> GetCombatantsInRange(Combatant origin, List<Combatant> list)
		{
			List<Combatant> res = new List<Combatant>();
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i] != null)
				{
					// The range check is given each non-null entry; the origin is not excluded if
					// it appears in the list.
					if (Range.Battle.InRange(origin, list[i]))
					{
						res.Add(list[i]);
					}
				}
			}
			return res;
		}
	}
}
