using System.Collections.Generic;
using UnityEngine;
using MivoDor.Behaviours;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// Finds available interactions of an interaction type, from the player's interaction controller
	/// or the cursor.
	/// </summary>
	public class InteractionCheck : BaseData
	{
		/// <summary>
		/// The interaction type.
		/// </summary>
		[ORKEditorHelp("Interaction Type", "Select the type of interaction that is used.\n" +
			"'Any' uses all interactions.", "")]
		public InteractionType type = InteractionType.Any;

		/// <summary>
		/// The custom interaction type.
		/// </summary>
		[ORKEditorHelp("Custom Type", "The custom type of the interaction.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("type", InteractionType.Custom, endCheckGroup = true)]
		public string customType = "";

		/// <summary>
		/// Creates the check for any interaction.
		/// </summary>
		public InteractionCheck()
		{
		}

		/// <summary>
		/// Checks if an interaction has the type.
		/// </summary>
		/// <param name="interaction">The interaction.</param>
		private bool Check(BaseInteraction interaction)
		{
			return interaction != null && interaction.isActiveAndEnabled &&
				(InteractionType.Any == this.type ||
					(this.type == interaction.Type &&
					(InteractionType.Custom != this.type || this.customType == interaction.customType)));
		}

		/// <summary>
		/// Gets the first available interaction of the type.
		/// </summary>
		/// <returns>The interaction, or null.</returns>
		/// <param name="source">Where the interaction comes from (interaction controller and/or cursor).</param>
		public BaseInteraction GetFirst(InteractionHUDSource source)
		{
			BaseInteraction interaction = null;
			if(InteractionHUDSource.Cursor == source || InteractionHUDSource.CursorFirst == source)
			{
				interaction = this.GetCursor();
				if(interaction == null && InteractionHUDSource.CursorFirst == source)
				{
					interaction = this.GetController();
				}
			}
			else
			{
				interaction = this.GetController();
				if(interaction == null && InteractionHUDSource.InteractionControllerFirst == source)
				{
					interaction = this.GetCursor();
				}
			}
			return interaction;
		}

		private BaseInteraction GetController()
		{
			InteractionController controller = ORK.Control.InteractionController;
			return controller != null ? controller.GetFirst(this.type, this.customType) : null;
		}

		private BaseInteraction GetCursor()
		{
			List<BaseInteraction> list = ORK.Game.Interactions.CursorInteractions;
			for(int i = 0; i < list.Count; i++)
			{
				if(this.Check(list[i]))
				{
					return list[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Starts the first available interaction of the type of an interaction controller.
		/// </summary>
		/// <returns><c>true</c> if an interaction started.</returns>
		/// <param name="controller">The interaction controller.</param>
		public bool Interact(InteractionController controller)
		{
			return controller != null && controller.Interact(this.type, this.customType);
		}
	}
}
