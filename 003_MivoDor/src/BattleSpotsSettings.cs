using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Where combatants are placed in battle.
	/// </summary>
	public class BattleSpotsSettings : BaseSettings
	{
		/// <summary>
		/// The spots of the player group's battle members (one for each member, by battle group position).
		/// </summary>
		[ORKEditorArray(foldout = true,
			foldoutText = new string[] {"Player Spots", "The battle spots of the player group.", ""})]
		public GroupSpots[] playerSpot = new GroupSpots[0];

		/// <summary>
		/// The spots of enemy combatants (one for each enemy, in the order they join the battle).
		/// </summary>
		[ORKEditorArray(foldout = true,
			foldoutText = new string[] {"Enemy Spots", "The battle spots of enemies.", ""})]
		public GroupSpots[] enemySpot = new GroupSpots[0];

		/// <summary>
		/// Combatants are rotated by the spot's Y rotation.
		/// </summary>
		[ORKEditorHelp("Use Y Rotation", "Combatants use the Y rotation of their battle spot.", "")]
		public bool useYRotation = true;

		/// <summary>
		/// Combatants are scaled by the spot's scale.
		/// </summary>
		[ORKEditorHelp("Use Scale", "Combatants use the scale of their battle spot.", "")]
		public bool useScale = false;

		/// <summary>
		/// Loads the settings from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public BattleSpotsSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
		}

		/// <summary>
		/// Places the player group and the enemies of the battle at their battle spots around a
		/// battle object: a combatant's own battle spot, else the spot of its index; the spot
		/// objects are children of the battle object.
		/// </summary>
		/// <param name="battle">The battle object.</param>
		/// <param name="advantage">0 no advantage, 1 player advantage, 2 enemy advantage.</param>
		public void Place(Transform battle, int advantage)
		{
			int[] index = new int[2];
			for(int i = 0; i < ORK.Battle.Combatants.Count; i++)
			{
				Combatant combatant = ORK.Battle.Combatants[i];
				int side = combatant.Group == ORK.Game.ActiveGroup ? 0 : (combatant.IsEnemy(ORK.Game.ActiveGroup.Leader) ? 1 : -1);
				int n = side < 0 ? 0 : index[side]++;
				GroupSpots[] spots = side == 0 ? this.playerSpot : this.enemySpot;
				GroupSpots spot = side < 0 ? null : (combatant.Object.CustomBattleSpot != null ?
					combatant.Object.CustomBattleSpot : (n < spots.Length ? spots[n] : null));
				if(spot != null && spot.spot.Length > 0)
				{
					string name = (side == 0 ? "Player Spot " : "Enemy Spot ") + n;
					Transform spotObject = battle.Find(name);
					if(spotObject == null)
					{
						spotObject = new GameObject(name).transform;
						spotObject.SetParent(battle, false);
					}
					spotObject.localPosition = spot.spot[advantage < spot.spot.Length ? advantage : 0];
					combatant.Object.BattleSpot = spotObject.gameObject;
					if(combatant.GameObject != null)
					{
						combatant.GameObject.transform.position = spotObject.position;
					}
				}
			}
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get { return "battleSpots"; }
		}
	}
}
