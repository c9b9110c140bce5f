using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// Keeps track of the registered interactions and the interactions under the cursor.
	/// </summary>
	public class InteractionHandler
	{
		private Transform lastHit;
		private Dictionary<InteractionType, List<Behaviours.BaseInteraction>> interactions = new Dictionary<
            InteractionType, List<Behaviours.BaseInteraction>>();
		private List<Behaviours.BaseInteraction> cursorInteractions = new List<Behaviours.BaseInteraction>();


		/// <summary>
		/// Constructor
		/// </summary>
		public InteractionHandler()
		{
		}


		/// <summary>
		/// Removes destroyed interactions and clears the cursor interactions.
		/// </summary>
		public void Clear()
		{
			foreach (KeyValuePair<InteractionType, List<Behaviours.BaseInteraction>> interaction
				in this.interactions)
			{
				for (int n = 0; n < interaction.Value.Count; n++)
				{
					if (interaction.Value[n] == null || interaction.Value[n].gameObject == null)
					{
						// Unity's overloaded == makes a destroyed component compare equal to null,
						// so this drops destroyed entries; decrementing n re-checks the element
						// that shifted into the removed slot.
						interaction.Value.RemoveAt(n--);
					}
				}
			}
			this.lastHit = null;
			ORK.Battle.CursorOverCombatant = null;
			this.cursorInteractions.Clear();
		}


		/// <summary>
		/// Updates the interactions under the cursor.
		/// </summary>
		/// <param name="camera">The camera used to cast the cursor ray.</param>
		public void Tick(Camera camera)
		{
			if (camera != null)
			{
				Ray ray = camera.ScreenPointToRay(Input.mousePosition);
				RaycastOutput output;
				if (RaycastHelper.Raycast(ray.origin, ray.direction, out output,
					ORK.GameControls.interaction.clickRayDistance,
					ORK.GameControls.interaction.clickLayerMask))
				{
					// The component lists are rebuilt only when the hit transform changes, so
					// keeping the pointer on one object costs one raycast per tick and no
					// component search.
					if (output.transform != this.lastHit)
					{
						this.lastHit = output.transform;
						ORK.Battle.CursorOverCombatant = ComponentHelper.GetCombatant(this.lastHit.gameObject);
						this.cursorInteractions.Clear();
						GameObject target = ORK.GameControls.interaction.clickFromRoot
							? this.lastHit.root.gameObject : this.lastHit.gameObject;
						if (ORK.GameControls.interaction.clickInChildren)
						{
							target.GetComponentsInChildren(this.cursorInteractions);
						}
						else
						{
							target.GetComponents(this.cursorInteractions);
						}
						// When nothing was found on the hit object itself, its parents are
						// searched too, so a collider on a child still finds an interaction on an
						// ancestor. This is skipped when clickFromRoot is set, since the root has
						// no parents.
						if (this.cursorInteractions.Count == 0
							&& !ORK.GameControls.interaction.clickFromRoot)
						{
							target.GetComponentsInParent(false, this.cursorInteractions);
						}
					}
				}
				else if (this.lastHit != null)
				{
					this.lastHit = null;
					ORK.Battle.CursorOverCombatant = null;
					this.cursorInteractions.Clear();
				}
			}
		}


		/// <summary>
		/// Gets the interactions under the cursor.
		/// </summary>
		/// <value>The interactions under the cursor.</value>
		public List<Behaviours.BaseInteraction> CursorInteractions
		{
			get
			{
				return this.cursorInteractions;
			}
		}


		/// <summary>
		/// Uses the cursor interactions.
		/// </summary>
		/// <returns><c>true</c>, if an interaction was started, <c>false</c> otherwise.</returns>
		public bool UseCursorInteractions()
		{
			bool clear = false;
			for (int n = 0; n < this.cursorInteractions.Count; n++)
			{
				// Entries may have been destroyed or disabled since the last tick, so each one is
				// checked before use.
				if (this.cursorInteractions[n] != null && this.cursorInteractions[n].enabled)
				{
					if (this.cursorInteractions[n].TouchInteract())
					{
						clear = true;
						// Only the first interaction in list order that starts is used; the ones
						// after it are not tried.
						break;
					}
				}
			}
			// The cursor is cleared whether or not an interaction started.
			ORK.GUI.ClearCursor();
			return clear;
		}


		/// <summary>
		/// Drops a drag that ended outside the GUI boxes on the interactions under the cursor: a
		/// dragged item or ability starts the first drop interaction it fits.
		/// </summary>
		/// <returns><c>true</c> if an interaction was started.</returns>
		/// <param name="drag">The drag.</param>
		public bool Drop(DragInfo drag)
		{
			ShortcutHUDWrapper wrapper;
			if (drag != null && drag.IsShortcut(out wrapper) && wrapper.Shortcut != null)
			{
				for (int n = 0; n < this.cursorInteractions.Count; n++)
				{
					if (this.cursorInteractions[n] != null && this.cursorInteractions[n].enabled
						&& this.cursorInteractions[n].DropInteract(wrapper.Shortcut))
					{
						return true;
					}
				}
			}
			return false;
		}


		/// <summary>
		/// Adds the interaction.
		/// </summary>
		/// <param name="interaction">Interaction.</param>
		public void Add(Behaviours.BaseInteraction interaction)
		{
			if (!this.interactions.ContainsKey(interaction.Type))
			{
				this.interactions.Add(interaction.Type, new List<Behaviours.BaseInteraction>());
			}
			// The Contains check keeps an interaction from being added twice, so GetAll and Get
			// never return duplicates.
			if (!this.interactions[interaction.Type].Contains(interaction))
			{
				this.interactions[interaction.Type].Add(interaction);
			}
		}


		/// <summary>
		/// Removes the interaction.
		/// </summary>
		/// <param name="interaction">Interaction.</param>
		public void Remove(Behaviours.BaseInteraction interaction)
		{
			if (this.interactions.ContainsKey(interaction.Type))
			{
				this.interactions[interaction.Type].Remove(interaction);
			}
			// Interactions started by Interact are also removed from the interaction controller
			// when one exists.
			if (interaction.startType == EventStartType.Interact
				&& ORK.Control.InteractionController != null)
			{
				ORK.Control.InteractionController.Remove(interaction);
			}
		}


		/// <summary>
		/// Gets all interactions.
		/// </summary>
		/// <returns>A list of all registered interactions.</returns>
		public List<Behaviours.BaseInteraction> GetAll()
		{
			// A new list is returned each time, so callers can change it without touching the
			// registry.
			List<Behaviours.BaseInteraction> interactions = new List<Behaviours.BaseInteraction>();
			foreach (KeyValuePair<InteractionType, List<Behaviours.BaseInteraction>> interaction
				in this.interactions)
			{
				interactions.AddRange(interaction.Value);
			}
			return interactions;
		}


		/// <summary>
		/// Gets the interactions of a type.
		/// </summary>
		/// <returns>A list of the matching interactions.</returns>
		/// <param name="type">Type.</param>
		/// <param name="customType">Custom type.</param>
		public List<Behaviours.BaseInteraction> Get(InteractionType type, string customType)
		{
			List<Behaviours.BaseInteraction> interactions = new List<Behaviours.BaseInteraction>();
			if (type == InteractionType.Any)
			{
				foreach (KeyValuePair<InteractionType, List<Behaviours.BaseInteraction>> interaction
					in this.interactions)
				{
					interactions.AddRange(interaction.Value);
				}
			}
			else if (InteractionType.Custom == type && customType != "")
			{
				if (this.interactions.ContainsKey(type))
				{
					for (int n = 0; n < this.interactions[type].Count; n++)
					{
						if (this.interactions[type][n] != null
							&& this.interactions[type][n].customType == customType)
						{
							interactions.Add(this.interactions[type][n]);
						}
					}
				}
			}
			else if (this.interactions.ContainsKey(type))
			{
				interactions.AddRange(this.interactions[type]);
			}
			return interactions;
		}
	}
}
