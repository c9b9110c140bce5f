using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Collects items when the interaction starts: a normal collector adds its items to the player's
	/// inventory, an item box gives access to its (stored) content, an item drop adds the dropped item.
	/// Collected items are remembered by scene ID, item boxes by box ID.
	/// </summary>
	public class ItemCollector : BaseInteraction
	{
		/// <summary>
		/// The type of collection: normal items, an item box or an invisible item.
		/// </summary>
		public CollectionType collectionType = CollectionType.Normal;

		/// <summary>
		/// The content of an item box is stored game-wide by its box ID.
		/// </summary>
		public bool useBoxID = true;

		/// <summary>
		/// The box ID of an item box.
		/// </summary>
		public string boxID = "";

		/// <summary>
		/// The game object is destroyed after collecting.
		/// </summary>
		public bool destroyObject = true;

		/// <summary>
		/// The player's control is blocked while collecting.
		/// </summary>
		public bool blockControl = false;

		/// <summary>
		/// The items are owned by a faction (taking them changes the faction's sympathy).
		/// </summary>
		public bool useFaction = false;

		/// <summary>
		/// The faction owning the items.
		/// </summary>
		public int factionID = 0;

		/// <summary>
		/// The game event started before collecting.
		/// </summary>
		public ORKGameEvent startGameEvent;

		/// <summary>
		/// The spawned prefab is the event object of the start event.
		/// </summary>
		public bool startEventUsePrefab = false;

		/// <summary>
		/// The game event started after collecting.
		/// </summary>
		public ORKGameEvent endGameEvent;

		/// <summary>
		/// A different game event is started when nothing was collected.
		/// </summary>
		public bool useCancelEndGameEvent = false;

		/// <summary>
		/// The game event started when nothing was collected.
		/// </summary>
		public ORKGameEvent cancelEndGameEvent;

		/// <summary>
		/// The spawned prefab is the event object of the end event.
		/// </summary>
		public bool endEventUsePrefab = false;

		/// <summary>
		/// The game event started for already collected items when the scene is loaded.
		/// </summary>
		public ORKGameEvent collectedGameEvent;

		/// <summary>
		/// The collector is placed on the ground when it starts.
		/// </summary>
		public bool onGround = false;

		/// <summary>
		/// The distance of the ground raycast.
		/// </summary>
		public float distance = 100.0f;

		/// <summary>
		/// The layers that count as ground.
		/// </summary>
		public LayerMask layerMask = -1;

		/// <summary>
		/// All content of an item box is taken at once.
		/// </summary>
		public bool autoTakeAll = false;

		/// <summary>
		/// An item box is opened in an inventory exchange menu screen.
		/// </summary>
		public bool useInventoryExchangeMenu = false;

		/// <summary>
		/// The menu screen with the inventory exchange.
		/// </summary>
		public int menuScreenID = 0;

		/// <summary>
		/// An item box has a space limit.
		/// </summary>
		public bool useSpaceLimit = false;

		/// <summary>
		/// The space limit of an item box.
		/// </summary>
		public float spaceLimit = 0;

		/// <summary>
		/// The variables are also set when no item was collected (failed chance).
		/// </summary>
		public bool setVariablesOnChance = false;

		/// <summary>
		/// An empty item box is destroyed.
		/// </summary>
		public bool destroyEmptyBox = false;

		/// <summary>
		/// A dialogue shows the collected items.
		/// </summary>
		public bool showDialogue = false;

		/// <summary>
		/// Notifications show the collected items.
		/// </summary>
		public bool showNotification = true;

		/// <summary>
		/// Console texts show the collected items.
		/// </summary>
		public bool showConsole = true;

		/// <summary>
		/// The items that are collected (or the initial content of an item box).
		/// </summary>
		public ItemGainSimple[] item = new ItemGainSimple[] { new ItemGainSimple() };

		/// <summary>
		/// The initial content of an item box comes from a loot table.
		/// </summary>
		public bool useLoot = false;

		/// <summary>
		/// The loot table.
		/// </summary>
		public int lootID = 0;

		/// <summary>
		/// The item's prefab is spawned.
		/// </summary>
		public bool spawnPrefab = false;

		/// <summary>
		/// The spawned prefab is removed after a time.
		/// </summary>
		public bool despawn = false;

		/// <summary>
		/// The time in seconds until the prefab is removed.
		/// </summary>
		public float despawnTime = 10;

		/// <summary>
		/// A removed prefab counts as collected.
		/// </summary>
		public bool despawnCollected = false;

		/// <summary>
		/// The prefab is mounted on the game object.
		/// </summary>
		public bool doMount = true;

		/// <summary>
		/// The mount settings of the prefab.
		/// </summary>
		public MountSettings mount = new MountSettings();

		/// <summary>
		/// The prefab is only spawned when the conditions are valid.
		/// </summary>
		public bool spawnUseConditions = false;

		/// <summary>
		/// The spawn conditions are checked again after a time.
		/// </summary>
		public bool repeatCheckSpawn = false;

		/// <summary>
		/// The time in seconds between the spawn condition checks.
		/// </summary>
		public float repeatCheckTime = 1;


		// in-game
		private bool collecting = false;

		private DropInfo dropInfo;

		private List<IShortcut> boxItems;

		private GameObject startingObject;

		private GameObject prefabInstance;

		private bool refused = false;


		/// <summary>
		/// The type of the interaction (item box or item).
		/// </summary>
		public override InteractionType Type
		{
			get { return CollectionType.Box == this.collectionType ? InteractionType.ItemBox : InteractionType.Item; }
		}


		#region Items
		/// <summary>
		/// Uses the collector for a dropped item: the dropped item is collected and the drop removed.
		/// </summary>
		/// <param name="info">The drop.</param>
		public void SetDropInfo(DropInfo info)
		{
			this.dropInfo = info;
			this.collectionType = CollectionType.Normal;
			this.useSceneID = false;
			this.sceneID = -1;
			this.destroyObject = true;
			this.item = new ItemGainSimple[0];
			if(this.GetComponent<Collider>() == null)
			{
				SphereCollider collider = this.gameObject.AddComponent<SphereCollider>();
				collider.isTrigger = true;
			}
			if(info.despawnTime > 0)
			{
				GameObject.Destroy(this.gameObject, info.despawnTime);
			}
		}

		/// <summary>
		/// Gets the items of the collector: the content of an item box, the dropped item or the defined items.
		/// </summary>
		public List<IShortcut> ItemList
		{
			get
			{
				if(CollectionType.Box == this.collectionType)
				{
					ItemBoxData box = this.useBoxID && this.boxID != "" ?
						ORK.Game.Scene.GetItemBox(this.boxID) : null;
					if(box != null && box.Items != null)
					{
						return box.Items;
					}
					if(this.boxItems == null)
					{
						this.SetItemList(this.CreateItems(false));
					}
					return this.boxItems;
				}
				else if(this.dropInfo != null)
				{
					List<IShortcut> list = new List<IShortcut>();
					if(this.dropInfo.Item != null)
					{
						list.Add(this.dropInfo.Item);
					}
					return list;
				}
				return this.CreateItems(false);
			}
		}

		/// <summary>
		/// Sets the content of an item box (stored by box ID).
		/// </summary>
		/// <param name="list">The content.</param>
		public void SetItemList(List<IShortcut> list)
		{
			this.boxItems = list;
			if(this.useBoxID && this.boxID != "")
			{
				ItemBoxData box = ORK.Game.Scene.SetItemBox(this.boxID);
				if(box != null)
				{
					box.Items = list;
					if(this.useSpaceLimit)
					{
						box.SpaceLimit = this.spaceLimit;
					}
				}
			}
		}

		private List<IShortcut> CreateItems(bool useChance)
		{
			List<IShortcut> list = new List<IShortcut>();
			if(CollectionType.Box == this.collectionType && this.useLoot)
			{
				Combatant player = ORK.Game.ActiveGroup.Leader;
				ORK.Loot.Get(this.lootID).Get(ref list, player, player, true);
			}
			else
			{
				for(int i = 0; i < this.item.Length; i++)
				{
					if(!useChance || this.item[i].CheckChance())
					{
						IShortcut shortcut = this.item[i].CreateShortcut();
						if(shortcut != null)
						{
							list.Add(shortcut);
						}
					}
				}
			}
			return list;
		}
		#endregion


		#region Start
		/// <summary>
		/// Places the collector on the ground; already collected items are destroyed or start their collected event.
		/// </summary>
		protected override void Start()
		{
			if(this.onGround)
			{
				RaycastOutput output;
				if(RaycastHelper.Raycast(this.transform.position, -Vector3.up, out output,
					this.distance, this.layerMask))
				{
					this.transform.position = output.point;
				}
			}
			if(this.IsCollected())
			{
				if(this.destroyObject)
				{
					GameObject.Destroy(this.gameObject);
				}
				else
				{
					this.enabled = false;
					if(this.collectedGameEvent != null)
					{
						ORK.GameEventTicker.StartEvent(this.collectedGameEvent, this.gameObject, ORK.Game.GetPlayer());
					}
				}
				return;
			}
			if(this.spawnPrefab && CollectionType.Box != this.collectionType &&
				EventStartType.Instant != this.startType)
			{
				this.StartCoroutine(this.CheckSpawn());
			}
			base.Start();
		}

		/// <summary>
		/// Spawns the item's prefab (when the conditions are valid, checked again after the repeat time),
		/// removes it when the conditions are no longer valid.
		/// </summary>
		protected virtual IEnumerator CheckSpawn()
		{
			do
			{
				if(!this.spawnUseConditions || this.CheckConditions())
				{
					this.SpawnPrefab();
				}
				else
				{
					this.RemovePrefab();
				}
				if(this.spawnUseConditions && this.repeatCheckSpawn)
				{
					yield return new WaitForSeconds(this.repeatCheckTime);
				}
			}
			while(this.spawnUseConditions && this.repeatCheckSpawn);
		}

		private void SpawnPrefab()
		{
			ItemPrefab settings = this.GetItemPrefab();
			GameObject prefab = settings != null ? (GameObject)settings.prefab : null;
			if(prefab != null && this.prefabInstance == null)
			{
				this.prefabInstance = UnityWrapper.Instantiate(prefab,
					this.transform.position + settings.spawnOffset, this.transform.rotation);
				if(this.doMount)
				{
					this.mount.MountTo(this.transform, this.prefabInstance.transform);
				}
				if(this.despawn)
				{
					this.StartCoroutine(this.Despawn());
				}
			}
		}

		/// <summary>
		/// Gets the prefab of the first item.
		/// </summary>
		private ItemPrefab GetItemPrefab()
		{
			if(this.item.Length > 0)
			{
				ItemGainSimple gain = this.item[0];
				if(gain.IsItem())
				{
					return ORK.Items.Get(gain.id).prefabSettings.prefab;
				}
				else if(gain.IsWeapon())
				{
					return ORK.Weapons.Get(gain.id).GetPrefabSettings(gain.level - 1).prefab;
				}
				else if(gain.IsArmor())
				{
					return ORK.Armors.Get(gain.id).GetPrefabSettings(gain.level - 1).prefab;
				}
				else if(gain.IsCurrency())
				{
					return ORK.Currencies.Get(gain.id).prefabSettings.prefab;
				}
				else if(gain.IsCraftingRecipe())
				{
					return ORK.CraftingRecipes.Get(gain.id).prefabSettings.prefab;
				}
			}
			return null;
		}

		/// <summary>
		/// Removes the spawned prefab and the item after the despawn time, optionally remembered as collected.
		/// </summary>
		protected virtual IEnumerator Despawn()
		{
			yield return new WaitForSeconds(this.despawnTime);
			if(!this.collecting)
			{
				this.RemovePrefab();
				if(this.despawnCollected && this.useSceneID && this.sceneID >= 0)
				{
					ORK.Game.Scene.ItemCollected(SceneManager.GetActiveScene().name, this.sceneID, true);
				}
				if(this.destroyObject)
				{
					GameObject.Destroy(this.gameObject);
				}
				else
				{
					this.enabled = false;
				}
			}
		}

		private void RemovePrefab()
		{
			if(this.prefabInstance != null)
			{
				GameObject.Destroy(this.prefabInstance);
				this.prefabInstance = null;
			}
		}

		private GameObject GetEventObject(bool usePrefab)
		{
			return usePrefab && this.prefabInstance != null ? this.prefabInstance : this.gameObject;
		}

		/// <summary>
		/// Checks if the items of the collector were already collected in this scene (by scene ID).
		/// </summary>
		protected bool IsCollected()
		{
			return CollectionType.Box != this.collectionType && this.useSceneID && this.sceneID >= 0 &&
				ORK.Game.Scene.IsItemCollected(SceneManager.GetActiveScene().name, this.sceneID);
		}

		/// <summary>
		/// Checks if the collector can be used (not collecting already).
		/// </summary>
		/// <returns><c>true</c> if the items can be collected.</returns>
		/// <param name="startingObject">The starting object.</param>
		public override bool CanInteract(GameObject startingObject)
		{
			return !this.collecting && base.CanInteract(startingObject);
		}

		/// <summary>
		/// Starts collecting (after the start event).
		/// </summary>
		/// <returns><c>true</c> if collecting started.</returns>
		/// <param name="startingObject">The starting object (the player if null).</param>
		public override bool StartEvent(GameObject startingObject)
		{
			if(this.collecting || ORK.Game.ActiveGroup.Leader == null)
			{
				return false;
			}
			this.collecting = true;
			this.startingObject = startingObject != null ? startingObject : ORK.Game.GetPlayer();
			if(this.blockControl)
			{
				ORK.Control.SetBlockPlayer(1, true);
			}
			if(this.startGameEvent != null)
			{
				ORK.GameEventTicker.StartEvent(this.startGameEvent, this.GetEventObject(this.startEventUsePrefab),
					this.startingObject, null, null, false, this.Collect);
			}
			else
			{
				this.Collect();
			}
			return true;
		}
		#endregion


		#region Collect
		/// <summary>
		/// Collects the items: adds normal items to the player's inventory or gives access to an item box.
		/// </summary>
		protected virtual void Collect()
		{
			Combatant player = ORK.Game.ActiveGroup.Leader;
			if(CollectionType.Box == this.collectionType)
			{
				ItemBoxCollectorInventory box = new ItemBoxCollectorInventory(this, true);
				if(!this.autoTakeAll && this.useInventoryExchangeMenu &&
					ORK.MenuScreens.Get(this.menuScreenID).IsInventoryExchange())
				{
					ORK.MenuScreens.Get(this.menuScreenID).ShowInventoryExchange(box, player.Inventory, box.Inventory);
				}
				else
				{
					box.TakeAll(player);
					box.EventEnded();
				}
			}
			else
			{
				List<IShortcut> list = this.dropInfo != null ? this.ItemList : this.CreateItems(true);
				// what doesn't fit (alone or together with the items before it) stays lying
				this.refused = false;
				float space = 0;
				for(int i = 0; i < list.Count && !this.refused; i++)
				{
					space += ((IInventoryShortcut)list[i]).GetOccupiedSpace(list[i].Quantity);
					if(!player.Inventory.CanCollect(list[i], -1) || !player.Inventory.CheckSpace(space, false))
					{
						ORK.InventorySettings.notifications.full.Show(player, list[i], list[i].Quantity);
						this.refused = true;
						list.Clear();
					}
				}
				if(this.dropInfo != null && list.Count > 0)
				{
					ORK.Game.Scene.Collected(this.dropInfo);
				}
				for(int i = 0; i < list.Count; i++)
				{
					if(this.useFaction)
					{
						ShortcutHelper.TakeFromFaction(list[i], this.factionID, player.Group.FactionID);
					}
					player.Inventory.AddAccess(list[i], this.showNotification, this.showConsole, true);
				}
				if(this.showDialogue && list.Count > 0)
				{
					this.StartCoroutine(this.ShowDialogue(list, player));
				}
				else
				{
					this.CollectionFinished(list.Count > 0);
				}
			}
		}

		/// <summary>
		/// Shows the collected items in a dialogue, collecting finishes when it's closed.
		/// </summary>
		protected virtual IEnumerator ShowDialogue(List<IShortcut> list, Combatant player)
		{
			ContentLayout layout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.Info);
			ChoiceContent[] choices = new ChoiceContent[list.Count];
			for(int i = 0; i < list.Count; i++)
			{
				choices[i] = layout.GetChoiceContent(list[i], player);
			}
			GUIBox box = ORK.GUIBoxes.Create(0);
			box.Content = new DialogueContent("", "", choices, null);
			box.InitIn();
			while(!box.IsClosed)
			{
				yield return null;
			}
			this.CollectionFinished(true);
		}

		/// <summary>
		/// Called when collecting finished: starts the end event, then sets the variables and
		/// remembers or removes the collector.
		/// </summary>
		/// <param name="collected">Anything was collected.</param>
		public void CollectionFinished(bool collected)
		{
			ORKGameEvent endEvent = collected || !this.useCancelEndGameEvent ?
				this.endGameEvent : this.cancelEndGameEvent;
			if(endEvent != null)
			{
				ORK.GameEventTicker.StartEvent(endEvent, this.GetEventObject(this.endEventUsePrefab),
					this.startingObject, null, null, false, delegate() { this.Finish(collected); });
			}
			else
			{
				this.Finish(collected);
			}
		}

		private void Finish(bool collected)
		{
			this.collecting = false;
			if(this.blockControl)
			{
				ORK.Control.SetBlockPlayer(-1, true);
			}
			if(collected || (this.setVariablesOnChance && !this.refused))
			{
				this.SetVariables();
			}
			if(CollectionType.Box == this.collectionType)
			{
				if(this.dontDestroy ||
					(this.destroyEmptyBox && this.ItemList.Count == 0))
				{
					GameObject.Destroy(this.gameObject);
				}
			}
			else if(collected || (this.setVariablesOnChance && !this.refused))
			{
				if(this.useSceneID && this.sceneID >= 0)
				{
					ORK.Game.Scene.ItemCollected(SceneManager.GetActiveScene().name, this.sceneID, true);
				}
				this.RemovePrefab();
				if(this.destroyObject || this.dontDestroy)
				{
					GameObject.Destroy(this.gameObject);
				}
				else
				{
					this.enabled = false;
				}
			}
		}
		#endregion
	}
}
