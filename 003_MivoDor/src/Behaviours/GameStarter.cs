using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Starts the game: initializes ORK with the project when the object wakes, then either starts
	/// a new game right away (quick testing) or leaves the start to the main menu settings.
	/// </summary>
	public class GameStarter : MonoBehaviour
	{
		/// <summary>
		/// The project that is loaded.
		/// </summary>
		public ORKProjectAsset project;

		/// <summary>
		/// Starts a new game in the current scene (quick testing).
		/// </summary>
		public bool startGame = false;

		void Awake()
		{
			ORK.Initialize(this.project);
			if(this.startGame)
			{
				ORK.Game.NewGame(false);
			}
		}
	}
}
