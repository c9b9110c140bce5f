using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Forwards the game object to an interaction on another game object: interaction controllers
	/// finding this game object use the forwarded interaction.
	/// </summary>
	public class InteractionForwarder : MonoBehaviour
	{
		/// <summary>
		/// The interaction that is used.
		/// </summary>
		public BaseInteraction baseInteraction;
	}
}
