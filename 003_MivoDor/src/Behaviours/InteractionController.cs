using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Keeps track of the interactions (started by interacting) within its trigger and starts them
	/// when the player interacts. Add it with a trigger collider to a child of the player.
	/// </summary>
	public class InteractionController : MonoBehaviour
	{
		/// <summary>
		/// The nearest interaction is used first, otherwise the one that entered first.
		/// </summary>
		public bool interactWithNearest = false;

		/// <summary>
		/// The height distance is ignored when finding the nearest interaction.
		/// </summary>
		public bool nearestIgnoreHeightDistance = false;

		/// <summary>
		/// The offset added to the controller's position when finding the nearest interaction.
		/// </summary>
		public Vector3 nearestOffset = Vector3.zero;


		// in-game
		private List<BaseInteraction> available = new List<BaseInteraction>();


		/// <summary>
		/// The number of interactions within the trigger.
		/// </summary>
		public int AvailableCount
		{
			get { return this.available.Count; }
		}

		/// <summary>
		/// Adds an interaction.
		/// </summary>
		/// <param name="interaction">The interaction.</param>
		public void Add(BaseInteraction interaction)
		{
			if(interaction != null && interaction.StartByInteract &&
				!this.available.Contains(interaction))
			{
				this.available.Add(interaction);
			}
		}

		/// <summary>
		/// Removes an interaction.
		/// </summary>
		/// <param name="interaction">The interaction.</param>
		public void Remove(BaseInteraction interaction)
		{
			this.available.Remove(interaction);
		}

		/// <summary>
		/// Gets the available interactions of a type, the nearest first when interacting with the nearest.
		/// </summary>
		/// <param name="type">The interaction type (Any for all).</param>
		/// <param name="customType">The custom type (Custom type only).</param>
		private List<BaseInteraction> GetAvailable(InteractionType type, string customType)
		{
			List<BaseInteraction> list = new List<BaseInteraction>();
			for(int i = 0; i < this.available.Count; i++)
			{
				if(this.available[i] == null)
				{
					this.available.RemoveAt(i--);
				}
				else if(this.available[i].isActiveAndEnabled &&
					(InteractionType.Any == type ||
						(type == this.available[i].Type &&
						(InteractionType.Custom != type || customType == this.available[i].customType))))
				{
					list.Add(this.available[i]);
				}
			}
			if(this.interactWithNearest && list.Count > 1)
			{
				Vector3 position = this.transform.position + this.nearestOffset;
				list.Sort(delegate(BaseInteraction a, BaseInteraction b)
				{
					return this.GetDistance(position, a.transform.position).CompareTo(
						this.GetDistance(position, b.transform.position));
				});
			}
			return list;
		}

		private float GetDistance(Vector3 position, Vector3 target)
		{
			if(this.nearestIgnoreHeightDistance)
			{
				if(HorizontalPlaneType.XZ == ORK.GameSettings.horizontalPlane)
				{
					target.y = position.y;
				}
				else
				{
					target.z = position.z;
				}
			}
			return Vector3.Distance(position, target);
		}

		/// <summary>
		/// Gets the first available interaction of a type that can be started.
		/// </summary>
		/// <returns>The interaction, or null.</returns>
		/// <param name="type">The interaction type (Any for all).</param>
		/// <param name="customType">The custom type (Custom type only).</param>
		public BaseInteraction GetFirst(InteractionType type, string customType)
		{
			List<BaseInteraction> list = this.GetAvailable(type, customType);
			GameObject player = ORK.Game.GetPlayer();
			for(int i = 0; i < list.Count; i++)
			{
				if(list[i].CanInteract(player))
				{
					return list[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Checks if an interaction of a type can be started.
		/// </summary>
		/// <returns><c>true</c> if an interaction is available.</returns>
		/// <param name="type">The interaction type (Any for all).</param>
		/// <param name="customType">The custom type (Custom type only).</param>
		public bool InteractionAvailable(InteractionType type, string customType)
		{
			return this.GetFirst(type, customType) != null;
		}

		/// <summary>
		/// Starts the first available interaction.
		/// </summary>
		/// <returns><c>true</c> if an interaction started.</returns>
		public bool Interact()
		{
			return this.Interact(InteractionType.Any, "");
		}

		/// <summary>
		/// Starts the first available interaction of a type.
		/// </summary>
		/// <returns><c>true</c> if an interaction started.</returns>
		/// <param name="type">The interaction type (Any for all).</param>
		/// <param name="customType">The custom type (Custom type only).</param>
		public bool Interact(InteractionType type, string customType)
		{
			List<BaseInteraction> list = this.GetAvailable(type, customType);
			for(int i = 0; i < list.Count; i++)
			{
				if(list[i].Interact())
				{
					return true;
				}
			}
			return false;
		}


		#region Triggers
		private void TriggerEnter(GameObject other)
		{
			BaseInteraction[] interactions = other.GetComponents<BaseInteraction>();
			for(int i = 0; i < interactions.Length; i++)
			{
				this.Add(interactions[i]);
			}
			InteractionForwarder[] forwarders = other.GetComponents<InteractionForwarder>();
			for(int i = 0; i < forwarders.Length; i++)
			{
				this.Add(forwarders[i].baseInteraction);
			}
		}

		private void TriggerExit(GameObject other)
		{
			BaseInteraction[] interactions = other.GetComponents<BaseInteraction>();
			for(int i = 0; i < interactions.Length; i++)
			{
				this.Remove(interactions[i]);
			}
			InteractionForwarder[] forwarders = other.GetComponents<InteractionForwarder>();
			for(int i = 0; i < forwarders.Length; i++)
			{
				this.Remove(forwarders[i].baseInteraction);
			}
		}

		void OnTriggerEnter(Collider other)
		{
			this.TriggerEnter(other.gameObject);
		}

		void OnTriggerExit(Collider other)
		{
			this.TriggerExit(other.gameObject);
		}

		void OnTriggerEnter2D(Collider2D other)
		{
			this.TriggerEnter(other.gameObject);
		}

		void OnTriggerExit2D(Collider2D other)
		{
			this.TriggerExit(other.gameObject);
		}

		void OnDisable()
		{
			this.available.Clear();
		}
		#endregion
	}
}
