using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Opens a shop when the interaction starts. The shop's content is stored game-wide by the shop's scene ID.
	/// </summary>
	public class ShopInteraction : BaseInteraction
	{
		/// <summary>
		/// The shop.
		/// </summary>
		public int shopID = 0;

		/// <summary>
		/// The ID the shop's content is stored with.
		/// </summary>
		public string shopSceneID = "";

		/// <summary>
		/// The starting object is turned to the shop.
		/// </summary>
		public bool turnToEvent = false;

		/// <summary>
		/// The shop is turned to the starting object.
		/// </summary>
		public bool turnToPlayer = false;

		/// <summary>
		/// The shop is owned by a faction (its prices change with the faction's sympathy).
		/// </summary>
		public bool useFaction = false;

		/// <summary>
		/// The faction owning the shop.
		/// </summary>
		public int factionID = 0;


		// in-game
		private bool opened = false;


		/// <summary>
		/// The type of the interaction.
		/// </summary>
		public override InteractionType Type
		{
			get { return InteractionType.Shop; }
		}

		/// <summary>
		/// Checks if the shop can be opened (not opened already).
		/// </summary>
		/// <returns><c>true</c> if the shop can be opened.</returns>
		/// <param name="startingObject">The starting object.</param>
		public override bool CanInteract(GameObject startingObject)
		{
			return !this.opened && base.CanInteract(startingObject);
		}

		/// <summary>
		/// Opens the shop.
		/// </summary>
		/// <returns><c>true</c> if the shop opened.</returns>
		/// <param name="startingObject">The starting object (the player if null).</param>
		public override bool StartEvent(GameObject startingObject)
		{
			if(this.opened || ORK.Game.ActiveGroup.Leader == null)
			{
				return false;
			}
			this.opened = true;
			this.Turn(startingObject != null ? startingObject : ORK.Game.GetPlayer(),
				this.turnToEvent, this.turnToPlayer);
			new Shop.ShopScreen(this, this.shopID, this.shopSceneID,
				this.useFaction ? this.factionID : -1);
			return true;
		}

		/// <summary>
		/// Called when the shop was closed: sets the variables.
		/// </summary>
		public override void EventEnded()
		{
			this.opened = false;
			this.SetVariables();
		}
	}
}
