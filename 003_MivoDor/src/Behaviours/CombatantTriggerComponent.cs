using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// A trigger that keeps track of the combatants within it (and since when), identified by tags.
	/// </summary>
	public class CombatantTriggerComponent : MonoBehaviour
	{
		/// <summary>
		/// The tags of the trigger.
		/// </summary>
		public string[] tags = new string[0];


		// in-game
		private Dictionary<Combatant, float> inTrigger = new Dictionary<Combatant, float>();


		/// <summary>
		/// The trigger is active (enabled and the game object active).
		/// </summary>
		public bool IsActive
		{
			get { return this.isActiveAndEnabled; }
		}

		/// <summary>
		/// Checks the tags of the trigger.
		/// </summary>
		/// <returns><c>true</c> if all (or one) of the tags are tags of the trigger.</returns>
		/// <param name="checkTags">The tags.</param>
		/// <param name="needed">All or one of the tags are needed.</param>
		public bool CheckTags(string[] checkTags, Needed needed)
		{
			for(int i = 0; i < checkTags.Length; i++)
			{
				bool has = System.Array.IndexOf(this.tags, checkTags[i]) >= 0;
				if(has && Needed.One == needed)
				{
					return true;
				}
				else if(!has && Needed.All == needed)
				{
					return false;
				}
			}
			return Needed.All == needed;
		}

		/// <summary>
		/// Checks if a combatant is within the trigger.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public bool Contains(Combatant combatant)
		{
			return combatant != null && this.inTrigger.ContainsKey(combatant);
		}

		/// <summary>
		/// Adds the combatants within the trigger to a list.
		/// </summary>
		/// <param name="list">The list.</param>
		public void GetInTrigger(ref List<Combatant> list)
		{
			foreach(Combatant combatant in this.inTrigger.Keys)
			{
				if(!list.Contains(combatant))
				{
					list.Add(combatant);
				}
			}
		}

		/// <summary>
		/// Adds the combatants whose time within the trigger passes a check to a list.
		/// </summary>
		/// <param name="list">The list.</param>
		/// <param name="value">The checked time in seconds.</param>
		/// <param name="value2">The second checked time (range checks).</param>
		/// <param name="check">The check.</param>
		public void GetInTrigger(ref List<Combatant> list, float value, float value2, ValueCheckType check)
		{
			foreach(KeyValuePair<Combatant, float> pair in this.inTrigger)
			{
				if(!list.Contains(pair.Key) &&
					ValueHelper.CheckValue(Time.time - pair.Value, value, value2, check))
				{
					list.Add(pair.Key);
				}
			}
		}

		private void Enter(GameObject other)
		{
			Combatant combatant = ComponentHelper.GetCombatant(other);
			if(combatant != null && !this.inTrigger.ContainsKey(combatant))
			{
				this.inTrigger.Add(combatant, Time.time);
			}
		}

		private void Exit(GameObject other)
		{
			Combatant combatant = ComponentHelper.GetCombatant(other);
			if(combatant != null)
			{
				this.inTrigger.Remove(combatant);
			}
		}

		void OnTriggerEnter(Collider other)
		{
			this.Enter(other.gameObject);
		}

		void OnTriggerExit(Collider other)
		{
			this.Exit(other.gameObject);
		}

		void OnTriggerEnter2D(Collider2D other)
		{
			this.Enter(other.gameObject);
		}

		void OnTriggerExit2D(Collider2D other)
		{
			this.Exit(other.gameObject);
		}

		void OnDisable()
		{
			this.inTrigger.Clear();
		}
	}
}
