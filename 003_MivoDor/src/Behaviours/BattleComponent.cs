using System.Collections.Generic;
using UnityEngine;
using MivoDor.Events;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Starts a battle against its combatants (combatants or combatant groups, spawned at the
	/// component or its enemy spots) when the interaction starts.
	/// </summary>
	public class BattleComponent : BaseBattleComponent
	{
		/// <summary>
		/// The enemies look at the player when the battle starts.
		/// </summary>
		public bool setLooks = true;

		/// <summary>
		/// The combatants are kept at the center of the battle.
		/// </summary>
		public bool keepAtCenter = false;

		/// <summary>
		/// How a battle grid is used.
		/// </summary>
		public GridUseBattleType gridUseType = GridUseBattleType.DefinedGrid;

		/// <summary>
		/// The battle grid (grid use type Object).
		/// </summary>
		public BattleGridComponent gridObject;

		/// <summary>
		/// The battle appears only by chance when the scene starts.
		/// </summary>
		public bool useAppearingChance = false;

		/// <summary>
		/// The appearing chance.
		/// </summary>
		public float appearingChance = 100;

		/// <summary>
		/// A failed appearing chance counts as finished battle.
		/// </summary>
		public bool appearingChanceFailSetID = false;

		/// <summary>
		/// A battle without combatants counts as finished battle.
		/// </summary>
		public bool noBattleSetID = false;

		/// <summary>
		/// All combatants and groups join the battle.
		/// </summary>
		public bool allGroups = false;

		/// <summary>
		/// The groups keep their own factions (all groups).
		/// </summary>
		public bool useFactionGroups = false;

		/// <summary>
		/// One combatant or group is selected by chance, otherwise all join.
		/// </summary>
		public bool useChanceSelection = false;

		/// <summary>
		/// The combatants and groups of the battle.
		/// </summary>
		public BattleCombatant[] combatant = new BattleCombatant[0];

		/// <summary>
		/// The selection chances of the combatants and groups.
		/// </summary>
		public float[] combatantChance = new float[0];

		/// <summary>
		/// The combatants' positions are used as battle spots.
		/// </summary>
		public bool useCombatantPositionSpots = false;

		/// <summary>
		/// Own battle spots are used.
		/// </summary>
		public bool ownSpots = false;

		/// <summary>
		/// The spots of the player group.
		/// </summary>
		public GameObject[] playerSpot = new GameObject[0];

		/// <summary>
		/// The spots of the player group with player advantage.
		/// </summary>
		public GameObject[] playerSpotPA = new GameObject[0];

		/// <summary>
		/// The spots of the player group with enemy advantage.
		/// </summary>
		public GameObject[] playerSpotEA = new GameObject[0];

		/// <summary>
		/// The spots of allies.
		/// </summary>
		public GameObject[] allySpot = new GameObject[0];

		/// <summary>
		/// The spots of allies with player advantage.
		/// </summary>
		public GameObject[] allySpotPA = new GameObject[0];

		/// <summary>
		/// The spots of allies with enemy advantage.
		/// </summary>
		public GameObject[] allySpotEA = new GameObject[0];

		/// <summary>
		/// The spots of the enemies.
		/// </summary>
		public GameObject[] enemySpot = new GameObject[0];

		/// <summary>
		/// The spots of the enemies with player advantage.
		/// </summary>
		public GameObject[] enemySpotPA = new GameObject[0];

		/// <summary>
		/// The spots of the enemies with enemy advantage.
		/// </summary>
		public GameObject[] enemySpotEA = new GameObject[0];

		/// <summary>
		/// The default battle start event is used.
		/// </summary>
		public bool useDefaultStart = true;

		/// <summary>
		/// The battle start event.
		/// </summary>
		public ORKBattleStartEvent startEventAsset;

		/// <summary>
		/// The default battle end events are used.
		/// </summary>
		public bool useDefaultEnd = true;

		/// <summary>
		/// The battle end event on victory.
		/// </summary>
		public ORKBattleEndEvent victoryEventAsset;

		/// <summary>
		/// The battle end event on escape.
		/// </summary>
		public ORKBattleEndEvent escapeEventAsset;

		/// <summary>
		/// The battle end event on defeat.
		/// </summary>
		public ORKBattleEndEvent defeatEventAsset;

		/// <summary>
		/// The battle end event when leaving the battle arena.
		/// </summary>
		public ORKBattleEndEvent leaveArenaEventAsset;

		/// <summary>
		/// Player advantage is possible.
		/// </summary>
		public bool enablePA = true;

		/// <summary>
		/// The player advantage chance is overridden.
		/// </summary>
		public bool overridePAChance = false;

		/// <summary>
		/// The player advantage chance.
		/// </summary>
		public float paChance = 0;

		/// <summary>
		/// Enemy advantage is possible.
		/// </summary>
		public bool enableEA = true;

		/// <summary>
		/// The enemy advantage chance is overridden.
		/// </summary>
		public bool overrideEAChance = false;

		/// <summary>
		/// The enemy advantage chance.
		/// </summary>
		public float eaChance = 0;

		/// <summary>
		/// The default auto join settings are used.
		/// </summary>
		public bool useDefaultAutoJoin = true;

		/// <summary>
		/// The auto join settings.
		/// </summary>
		public AutoJoinBattle autoJoin;

		/// <summary>
		/// Additional loot of the battle.
		/// </summary>
		public ItemGainSimple[] itemGains = new ItemGainSimple[0];


		/// <summary>
		/// Checks the appearing chance before the battle can be used.
		/// </summary>
		protected override void Start()
		{
			if(this.useAppearingChance && !this.IsFinished() &&
				!ORK.GameSettings.CheckRandom(this.appearingChance))
			{
				if(this.appearingChanceFailSetID)
				{
					this.SetFinished();
				}
				this.enabled = false;
				return;
			}
			base.Start();
		}

		/// <summary>
		/// Creates the combatants and starts the battle.
		/// </summary>
		/// <returns><c>true</c> if the battle started.</returns>
		/// <param name="startingObject">The starting object (not used).</param>
		public override bool StartEvent(GameObject startingObject)
		{
			if(this.battleRunning || ORK.Battle.IsBattleRunning())
			{
				return false;
			}
			List<Combatant> enemies = this.CreateCombatants();
			if(enemies.Count == 0)
			{
				if(this.noBattleSetID)
				{
					this.SetFinished();
					this.enabled = false;
				}
				return false;
			}
			List<Combatant> created = new List<Combatant>(enemies);
			if(!this.useDefaultAutoJoin && this.autoJoin != null)
			{
				enemies.AddRange(this.autoJoin.GetJoining(this.transform.position));
			}
			if(this.StartBattle(enemies))
			{
				this.PlaceCombatants(created);
				if(GridUseBattleType.NoGrid != this.gridUseType)
				{
					ORK.Battle.Grid = GridUseBattleType.NearestGrid == this.gridUseType ?
						ComponentHelper.GetNearest<BattleGridComponent>(this.transform.position) : this.gridObject;
				}
				for(int i = 0; ORK.Battle.Grid != null && i < ORK.Battle.Combatants.Count; i++)
				{
					BattleGridCellComponent cell = ORK.Battle.Grid.GetNearestDeploymentCell(ORK.Battle.Combatants[i], true);
					if(cell != null)
					{
						cell.SetCombatant(ORK.Battle.Combatants[i], true);
					}
				}
				for(int i = 0; i < this.itemGains.Length; i++)
				{
					if(this.itemGains[i].CheckChance())
					{
						IShortcut shortcut = this.itemGains[i].CreateShortcut();
						if(shortcut != null)
						{
							ORK.Battle.Loot.AddLoot(shortcut);
						}
					}
				}
				if(!this.useDefaultStart && this.startEventAsset != null)
				{
					BattleStartEvent startEvent = new BattleStartEvent();
					startEvent.LoadEvent(this.startEventAsset);
					startEvent.StartEvent(this.gameObject, null);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Called when the battle ended: the own end event of the outcome starts.
		/// </summary>
		protected override void BattleEnded()
		{
			base.BattleEnded();
			ORKBattleEndEvent asset = BattleOutcome.Victory == ORK.Battle.Outcome ? this.victoryEventAsset :
				BattleOutcome.Escape == ORK.Battle.Outcome ? this.escapeEventAsset :
				BattleOutcome.Defeat == ORK.Battle.Outcome ? this.defeatEventAsset :
				BattleOutcome.LeaveArena == ORK.Battle.Outcome ? this.leaveArenaEventAsset : null;
			if(!this.useDefaultEnd && asset != null)
			{
				BattleEndEvent endEvent = new BattleEndEvent();
				endEvent.LoadEvent(asset);
				endEvent.StartEvent(this.gameObject, null);
			}
		}

		/// <summary>
		/// Creates the combatants: all, or one selected by chance.
		/// </summary>
		private List<Combatant> CreateCombatants()
		{
			List<Combatant> list = new List<Combatant>();
			if(!this.allGroups && this.useChanceSelection)
			{
				float chance = Random.Range(ORK.GameSettings.minRandomRange, ORK.GameSettings.maxRandomRange);
				float sum = 0;
				for(int i = 0; i < this.combatant.Length; i++)
				{
					sum += i < this.combatantChance.Length ? this.combatantChance[i] : 0;
					if(chance <= sum)
					{
						list.AddRange(this.combatant[i].Create(this.transform.position));
						break;
					}
				}
			}
			else
			{
				for(int i = 0; i < this.combatant.Length; i++)
				{
					list.AddRange(this.combatant[i].Create(this.transform.position));
				}
			}
			return list;
		}

		/// <summary>
		/// Places the combatants of the battle at the own spots of their side (player group,
		/// allies, enemies), else at the default battle spots around the component, of the
		/// advantage rolled by the advantage chances; the created combatants look at the player.
		/// </summary>
		public void PlaceCombatants(List<Combatant> created)
		{
			GameObject player = ORK.Game.GetPlayer();
			bool playerAdvantage = this.enablePA && this.overridePAChance && ORK.GameSettings.CheckRandom(this.paChance);
			bool enemyAdvantage = !playerAdvantage && this.enableEA && this.overrideEAChance &&
				ORK.GameSettings.CheckRandom(this.eaChance);
			if(this.ownSpots)
			{
				GameObject[][] spots = playerAdvantage ? new GameObject[][] { this.playerSpotPA, this.allySpotPA, this.enemySpotPA } :
					enemyAdvantage ? new GameObject[][] { this.playerSpotEA, this.allySpotEA, this.enemySpotEA } :
					new GameObject[][] { this.playerSpot, this.allySpot, this.enemySpot };
				GameObject[][] standard = new GameObject[][] { this.playerSpot, this.allySpot, this.enemySpot };
				int[] index = new int[3];
				for(int i = 0; i < ORK.Battle.Combatants.Count; i++)
				{
					Combatant combatant = ORK.Battle.Combatants[i];
					int side = combatant.Group == ORK.Game.ActiveGroup ? 0 :
						(combatant.IsEnemy(ORK.Game.ActiveGroup.Leader) ? 2 : 1);
					int n = index[side]++;
					GameObject spot = n < spots[side].Length && spots[side][n] != null ? spots[side][n] :
						(n < standard[side].Length ? standard[side][n] : null);
					if(spot != null)
					{
						combatant.Object.BattleSpot = spot;
						if(combatant.GameObject != null)
						{
							combatant.GameObject.transform.position = spot.transform.position;
							combatant.GameObject.transform.rotation = spot.transform.rotation;
						}
					}
				}
			}
			else
			{
				ORK.BattleSpots.Place(this.transform, playerAdvantage ? 1 : (enemyAdvantage ? 2 : 0));
			}
			ORK.Game.Combatants.SpawnBattle();
			for(int i = 0; this.setLooks && player != null && i < created.Count; i++)
			{
				GameObject gameObject = created[i].GameObject;
				if(gameObject != null)
				{
					Vector3 position = player.transform.position;
					position.y = gameObject.transform.position.y;
					gameObject.transform.LookAt(position);
				}
			}
		}
	}
}
