using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Saves the game when the interaction starts: a save point opens the save menu, an auto save
	/// saves to the auto save slot, a retry point saves the retry data.
	/// </summary>
	public class SavePoint : BaseInteraction
	{
		/// <summary>
		/// The type of the save point.
		/// </summary>
		public SavePointType savePointType = SavePointType.SavePoint;

		/// <summary>
		/// The game object is destroyed after the game was saved.
		/// </summary>
		public bool destroyAfter = false;


		// in-game
		private bool inMenu = false;


		/// <summary>
		/// The type of the interaction.
		/// </summary>
		public override InteractionType Type
		{
			get { return InteractionType.SavePoint; }
		}

		/// <summary>
		/// Checks if the save point can be used (save menu not open).
		/// </summary>
		/// <returns><c>true</c> if the game can be saved.</returns>
		/// <param name="startingObject">The starting object.</param>
		public override bool CanInteract(GameObject startingObject)
		{
			return !this.inMenu && base.CanInteract(startingObject);
		}

		/// <summary>
		/// Opens the save menu or saves the game.
		/// </summary>
		/// <returns><c>true</c> if the save point was used.</returns>
		/// <param name="startingObject">The starting object (not used).</param>
		public override bool StartEvent(GameObject startingObject)
		{
			if(this.inMenu)
			{
				return false;
			}
			if(SavePointType.SavePoint == this.savePointType)
			{
				this.inMenu = true;
				ORK.Control.SetSaveBlock(1);
				ORK.SaveGame.GameSaved += this.GameSaved;
				ORK.SaveGameMenu.saveMenu.Show(this.MenuClosed);
			}
			else
			{
				ORK.SaveGame.Save(SavePointType.AutoSave == this.savePointType ?
					SaveGameHandler.AUTOSAVE_INDEX : SaveGameHandler.RETRY_INDEX);
				this.EventEnded();
			}
			return true;
		}

		private void GameSaved()
		{
			this.CloseMenu();
			this.EventEnded();
		}

		private void MenuClosed()
		{
			this.CloseMenu();
		}

		private void CloseMenu()
		{
			if(this.inMenu)
			{
				this.inMenu = false;
				ORK.SaveGame.GameSaved -= this.GameSaved;
				ORK.Control.SetSaveBlock(-1);
			}
		}

		/// <summary>
		/// Called after the game was saved: sets the variables and destroys the save point.
		/// </summary>
		public override void EventEnded()
		{
			this.SetVariables();
			if(this.destroyAfter)
			{
				GameObject.Destroy(this.gameObject);
			}
		}

		/// <summary>
		/// Closes the menu connection when the save point is destroyed.
		/// </summary>
		protected virtual void OnDestroy()
		{
			this.CloseMenu();
		}
	}
}
