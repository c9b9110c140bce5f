using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Sets the current area when the player (or another starting object) enters the trigger.
	/// </summary>
	public class AreaComponent : MonoBehaviour
	{
		/// <summary>
		/// The area.
		/// </summary>
		public int areaID = 0;

		/// <summary>
		/// The area notification is shown.
		/// </summary>
		public bool show = true;

		/// <summary>
		/// The game object is named after the area.
		/// </summary>
		public bool autoName = true;

		/// <summary>
		/// Colliders (not triggers) entering the trigger set the area.
		/// </summary>
		public bool startByCollider = true;

		/// <summary>
		/// Triggers entering the trigger set the area.
		/// </summary>
		public bool startByTrigger = true;

		/// <summary>
		/// The root object of an entering object is checked.
		/// </summary>
		public bool startByRootObject = false;

		/// <summary>
		/// Other objects than the player set the area.
		/// </summary>
		public bool useOtherObject = false;

		/// <summary>
		/// The check of other objects.
		/// </summary>
		public EventStartObject startObjectCheck;


		/// <summary>
		/// Names the game object after the area (if auto name is used).
		/// </summary>
		public void SetAutoName()
		{
			if(this.autoName)
			{
				this.gameObject.name = "Area: " + ORK.Areas.GetName(this.areaID);
			}
		}

		private void Enter(GameObject other, bool isTrigger)
		{
			if((isTrigger && !this.startByTrigger) || (!isTrigger && !this.startByCollider))
			{
				return;
			}
			GameObject entering = this.startByRootObject ? other.transform.root.gameObject : other;
			bool valid;
			if(this.useOtherObject)
			{
				valid = this.startObjectCheck == null || this.startObjectCheck.CheckObject(entering);
			}
			else
			{
				GameObject player = ORK.Game.GetPlayer();
				valid = player != null && entering.transform.root == player.transform.root;
			}
			if(valid)
			{
				ORK.Game.SetArea(this.areaID, this.show);
			}
		}

		void OnTriggerEnter(Collider other)
		{
			this.Enter(other.gameObject, other.isTrigger);
		}

		void OnTriggerEnter2D(Collider2D other)
		{
			this.Enter(other.gameObject, other.isTrigger);
		}
	}
}
