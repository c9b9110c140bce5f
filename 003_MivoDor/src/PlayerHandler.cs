using System.Collections.Generic;
using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// Holds the player groups, the active player group and the player (the leader of the active
	/// group), and spawns the player.
	/// </summary>
	public class PlayerHandler : ISaveData
	{
		private static PlayerHandler instance;

		private Dictionary<int, Group> groups = new Dictionary<int, Group>();

		private int activeGroupID = 0;

		private PlayerChanged changedHandler;

		private Notify groupChangedHandler;

		/// <summary>
		/// Occurs when the player changed.
		/// </summary>
		public event PlayerChanged Changed
		{
			add { this.changedHandler += value; }
			remove { this.changedHandler -= value; }
		}

		/// <summary>
		/// Occurs when the active group or its members changed.
		/// </summary>
		public event Notify GroupChanged
		{
			add { this.groupChangedHandler += value; }
			remove { this.groupChangedHandler -= value; }
		}

		private PlayerHandler()
		{
			this.Init();
		}

		/// <summary>
		/// The player handler, created on first use.
		/// </summary>
		public static PlayerHandler Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new PlayerHandler();
				}
				return instance;
			}
		}

		/// <summary>
		/// Resets the handler: all player groups are removed and an empty active group (ID 0) of the
		/// default player faction is created.
		/// </summary>
		public void Init()
		{
			Combatant oldPlayer = this.Player;
			foreach(Group group in this.groups.Values)
			{
				group.Changed -= this.ActiveGroupChanged;
			}
			this.groups.Clear();
			this.activeGroupID = 0;
			this.GetGroup(0).Changed += this.ActiveGroupChanged;
			this.FirePlayerChanged(oldPlayer);
			this.FireGroupChanged();
		}

		#region Groups
		/// <summary>
		/// Gets the player group with the ID, creating it if it doesn't exist.
		/// </summary>
		/// <param name="groupID">The player group ID.</param>
		public Group GetGroup(int groupID)
		{
			Group group;
			if(!this.groups.TryGetValue(groupID, out group))
			{
				group = new Group(ORK.GameSettings.playerGroup.factionID);
				this.groups.Add(groupID, group);
			}
			return group;
		}

		/// <summary>
		/// The player's active group.
		/// </summary>
		public Group ActiveGroup
		{
			get { return this.GetGroup(this.activeGroupID); }
		}

		private void ActiveGroupChanged(Group group)
		{
			this.FireGroupChanged();
		}

		private void FireGroupChanged()
		{
			if(this.groupChangedHandler != null)
			{
				this.groupChangedHandler();
			}
		}
		#endregion

		#region Player
		/// <summary>
		/// The player: the leader of the active group.
		/// </summary>
		public Combatant Player
		{
			get { return this.groups.ContainsKey(this.activeGroupID) ? this.ActiveGroup.Leader : null; }
		}

		/// <summary>
		/// Gets the player's game object.
		/// </summary>
		public GameObject GetPlayer()
		{
			Combatant player = this.Player;
			return player != null ? player.GameObject : null;
		}

		/// <summary>
		/// Makes a member of the active group the player (the group's leader).
		/// </summary>
		/// <param name="combatant">The new player.</param>
		/// <param name="forward">The direction the player was switched in (used by member switching).</param>
		public void SetPlayer(Combatant combatant, bool forward)
		{
			Combatant oldPlayer = this.Player;
			if(combatant != null && combatant != oldPlayer)
			{
				if(combatant.Group != this.ActiveGroup)
				{
					this.ActiveGroup.Join(combatant, false, false);
				}
				this.ActiveGroup.Leader = combatant;
				ORK.Control.ResetControlledPlayer();
				this.FirePlayerChanged(oldPlayer);
			}
		}

		private void FirePlayerChanged(Combatant oldPlayer)
		{
			Combatant newPlayer = this.Player;
			if(newPlayer != oldPlayer && this.changedHandler != null)
			{
				this.changedHandler(newPlayer, oldPlayer);
			}
		}

		/// <summary>
		/// Spawns the player at the spawn point with the ID.
		/// </summary>
		/// <param name="spawnID">The spawn point ID.</param>
		public void SpawnPlayer(int spawnID)
		{
			SpawnPoint target = SpawnPoint.GetSpawnPoint(spawnID);
			if(target != null)
			{
				this.SpawnPlayer(target.transform.position, target.useYRotation,
					target.transform.eulerAngles.y, target.useScale, target.transform.localScale);
			}
		}

		/// <summary>
		/// Spawns the player (and the group, if set up to spawn with the player) at a position.
		/// </summary>
		/// <param name="position">The position.</param>
		/// <param name="setRotation">If set to <c>true</c> the Y rotation is set.</param>
		/// <param name="yRotation">The Y rotation.</param>
		/// <param name="setScale">If set to <c>true</c> the scale is set.</param>
		/// <param name="scale">The scale.</param>
		public void SpawnPlayer(Vector3 position, bool setRotation, float yRotation, bool setScale, Vector3 scale)
		{
			Combatant player = this.Player;
			if(player != null)
			{
				player.Object.Spawn(position, setRotation, yRotation, setScale, scale);
				ORK.Control.ResetControlledPlayer();
				if(ORK.GameSettings.playerGroup.spawnGroup &&
					!ORK.GameSettings.playerGroup.onlyInBattleArea)
				{
					ORK.Access.Group.SpawnGroup(this.ActiveGroup, true, false);
				}
			}
		}
		#endregion

		#region Save game
		/// <summary>
		/// Saves the player groups and, if set, the player's position.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("activeGroupID", this.activeGroupID);
			List<DataObject> list = new List<DataObject>();
			foreach(KeyValuePair<int, Group> pair in this.groups)
			{
				DataObject groupData = pair.Value.SaveGame();
				groupData.Set("groupID", pair.Key);
				list.Add(groupData);
			}
			data.Set("groups", list.ToArray());
			GameObject player = this.GetPlayer();
			if(ORK.SaveGameMenu.saveGroupPosition && player != null)
			{
				data.Set("position", ArrayHelper.ToArray(player.transform.position));
				data.Set("rotation", ArrayHelper.ToArray(player.transform.eulerAngles));
			}
			return data;
		}

		/// <summary>
		/// Loads the player groups and spawns the player at a saved position.
		/// </summary>
		/// <param name="data">The save data.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				Combatant oldPlayer = this.Player;
				foreach(Group group in this.groups.Values)
				{
					group.Changed -= this.ActiveGroupChanged;
				}
				this.groups.Clear();
				data.Get("activeGroupID", ref this.activeGroupID);
				DataObject[] list = data.GetFileArray("groups");
				if(list != null)
				{
					for(int i = 0; i < list.Length; i++)
					{
						int groupID = 0;
						list[i].Get("groupID", ref groupID);
						this.GetGroup(groupID).LoadGame(list[i]);
					}
				}
				this.ActiveGroup.Changed += this.ActiveGroupChanged;
				this.FirePlayerChanged(oldPlayer);
				this.FireGroupChanged();

				float[] position = null;
				float[] rotation = null;
				data.Get("position", out position);
				data.Get("rotation", out rotation);
				if(ORK.SaveGameMenu.saveGroupPosition && position != null && rotation != null)
				{
					this.SpawnPlayer(ArrayHelper.GetVector3(position), true,
						ArrayHelper.GetVector3(rotation).y, false, Vector3.one);
				}
			}
		}
		#endregion
	}
}
