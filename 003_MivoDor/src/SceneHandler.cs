using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// The handler for storing and saving scene specific data.
	/// </summary>
	public class SceneHandler : ISaveData
	{
		/// <summary>
		/// Block the `Remove Scene Data` function from removing scene data when scene is loaded.
		/// </summary>
		private bool						blockSceneAutoRemove		= false;
		/// <summary>
		/// The scene data container.
		/// </summary>
		private Dictionary<string, SceneData>							scenes = new Dictionary<string, SceneData>();
		/// <summary>
		/// The item box data container.
		/// </summary>
		private Dictionary<string, ItemBoxData>							itemBoxes = new Dictionary<string, ItemBoxData>();
		/// <summary>
		/// The shop data container.
		/// </summary>
		private Dictionary<string, ShopData>							shops = new Dictionary<string, ShopData>();
		/// <summary>
		/// The data container for object variables.
		/// </summary>
		private Dictionary<string, VariableHandler>						objectVariables = new Dictionary<string, VariableHandler>();
		/// <summary>
		/// The data container for object selected handler data.
		/// </summary>
		private Dictionary<string, SelectedDataHandler>					objectSelectedData = new Dictionary<string, SelectedDataHandler>();
		/// <summary>
		/// The navigation marker container.
		/// </summary>
		private Dictionary<string, NavigationMarker>					markers = new Dictionary<string, NavigationMarker>();
		/// <summary>
		/// The quest marker container.
		/// </summary>
		private Dictionary<int, List<NavigationMarker>>					questMarkers = new Dictionary<int, List<NavigationMarker>>();
		/// <summary>
		/// Recalculate markers.
		/// </summary>
		private bool												recalculateMarkerPaths		= true;
		
		/// <summary>
		/// The level zone container.
		/// </summary>
		private List<LevelZone>											levelZones = new List<LevelZone>();
		/// <summary>
		/// The no spawn container.
		/// </summary>
		private List<BlockCombatantSpawn>								noSpawns = new List<BlockCombatantSpawn>();
		/// <summary>
		/// The no click move container.
		/// </summary>
		private List<NoClickMove>										noClickMove = new List<NoClickMove>();
		/// <summary>
		/// The no random patrol container.
		/// </summary>
		private List<NoRandomPatrol>									noRandomPatrol = new List<NoRandomPatrol>();
		/// <summary>
		/// The move ai area container.
		/// </summary>
		private List<MoveAIArea>										moveAIArea = new List<MoveAIArea>();
		/// <summary>
		/// The point of interest container.
		/// </summary>
		private List<PointOfInterest>									pointOfInterest = new List<PointOfInterest>();
	
		
		
		
		/// <summary>
		/// Clear all scene data.
		/// </summary>
		public void Clear()
		{
			this.scenes.Clear();
			this.itemBoxes.Clear();
			this.shops.Clear();
			this.objectVariables.Clear();
			this.objectSelectedData.Clear();
			this.markers.Clear();
			this.questMarkers.Clear();
			this.recalculateMarkerPaths	= true;
		}
		
		/// <summary>
		/// Clear scene specific data.
		/// </summary>
		/// <param name="name"></param>
		/// The scene name, if empty, all scene data will be reset.
		/// <param name="drops"></param>
		/// Clear drop data.
		/// <param name="collects"></param>
		/// Clear item collectables data.
		/// <param name="battles"></param>
		/// Clear battle finished data.
		/// <param name="pos"></param>
		/// Clear scene position data.
		/// <param name="spawner"></param>
		/// Clear combatant spawner data.
		public void ClearScene(string name, bool drops, bool collects, bool battles, bool pos, bool spawner)
		{
			// An empty name applies to every scene entry.
			if(name == "")
			{
				// Dropping all five kinds replaces the whole dictionary, including spawner data.
				if(drops && collects && battles && pos && spawner)
				{
					this.scenes	= new Dictionary<string, SceneData>();
				}
				else
				{
					foreach(KeyValuePair<string, SceneData> pair in this.scenes)
					{
						pair.Value.Clear(drops, collects, battles, pos, spawner);
					}
				}
			}
			else if(this.scenes.ContainsKey(name))
			{
				// For a single scene, the entry is removed only when all five kinds are cleared.
				if(drops && collects && battles && pos && spawner)
				{
					this.scenes.Remove(name);
				}
				else
				{
					this.scenes[name].Clear(drops, collects, battles, pos, spawner);
				}
			}
		}
		
		/// <summary>
		/// Gets or sets block removing scene data when scene is loaded.
		/// </summary>
		/// <value>
		/// Block removing scene data when loaded.
		/// </value>
		public bool 										BlockSceneAutoRemove
		{
			get
			{
				return this.blockSceneAutoRemove;
			}
			set
			{
				this.blockSceneAutoRemove	= value;
			}
		}
		
		/// <summary>
		/// Removes all zones from the Zones List.
		/// </summary>
		public void ClearZones()
		{
			this.levelZones.Clear();
			this.noSpawns.Clear();
			this.noClickMove.Clear();
			this.noRandomPatrol.Clear();
			this.moveAIArea.Clear();
			this.pointOfInterest.Clear();
		}
		
		/// <summary>
		/// Adds a LevelZone behaviour to the Zones List.
		/// </summary>
		/// <param name='zone'>
		/// The LevelZone behaviour that should be added.
		/// </param>
		public void AddLevelZone(LevelZone zone)
		{
			this.levelZones.Add(zone);
		}
		
		/// <summary>
		/// Removes a LevelZone behaviour from the Zones List.
		/// </summary>
		/// <param name='zone'>
		/// The LevelZone behaviour that should be removed.
		/// </param>
		public void RemoveLevelZone(LevelZone zone)
		{
			this.levelZones.Remove(zone);
		}
		
		/// <summary>
		/// Gets a level zone, the specified point is within.
		/// </summary>
		/// <returns>
		/// The level zone found. null, if not within any.
		/// </returns>
		/// <param name='point'>
		/// The point in the scene.
		/// </param>
		public LevelZone GetLevelZone(Vector3 point)
		{
			// Zones with a collider win if they contain the point; otherwise the first active zone
			// without a collider serves as a scene-wide fallback, and null if there is none.
			LevelZone noCollider	= null;
			for(int n=0;n<this.levelZones.Count;n++)
			{
				if(this.levelZones[n] != null && this.levelZones[n].isActiveAndEnabled)
				{
					if(this.levelZones[n].HasCollider)
					{
						if(this.levelZones[n].IsWithin(point))
						{
							return this.levelZones[n];
						}
					}
					else if(noCollider == null)
					{
						noCollider	= this.levelZones[n];
					}
				}
			}
			
			return noCollider;
		}
		
		
		/// <summary>
		/// Adds a BlockCombatantSpawn behaviour to the No Spawns List.
		/// </summary>
		/// <param name='zone'>
		/// The BlockCombatantSpawn behaviour that should be added.
		/// </param>
		public void AddNoSpawn(BlockCombatantSpawn zone)
		{
			this.noSpawns.Add(zone);
		}
		
		/// <summary>
		/// Removes a BlockCombatantSpawn behaviour from the No Spawns List.
		/// </summary>
		/// <param name='zone'>
		/// The BlockCombatantSpawn behaviour that should be removed.
		/// </param>
		public void RemoveNoSpawn(BlockCombatantSpawn zone)
		{
			this.noSpawns.Remove(zone);
		}
		
		/// <summary>
		/// Check for nospawn zone collisions.
		/// </summary>
		/// <returns>
		/// true, the specified point is within a nospawn.
		/// </returns>
		/// <param name='point'>
		/// The point in the scene.
		/// </param>
		public bool WithinNoSpawn(Vector3 point)
		{
			for(int n=0;n<this.noSpawns.Count;n++)
			{
				if(this.noSpawns[n] != null 
				   && this.noSpawns[n].isActiveAndEnabled && this.noSpawns[n].IsWithin(point))
				{
					return true;
				}
			}
			return false;
		}
		
		
		/// <summary>
		/// Adds an block move behaviour to the NoClickMove-List.
		/// </summary>
		/// <param name='zone'>
		/// The NoClickMove behaviour that should be added.
		/// </param>
		public void AddNoClickMove(NoClickMove zone)
		{
			this.noClickMove.Add(zone);
		}
		
		/// <summary>
		/// Removes an block move behaviour from the NoClickMove-List.
		/// </summary>
		/// <param name='zone'>
		/// The NoClickMove behaviour that should be removed.
		/// </param>
		public void RemoveNoClickMove(NoClickMove zone)
		{
			this.noClickMove.Remove(zone);
		}
		
		/// <summary>
		/// Check if the point is within no click move zone.
		/// </summary>
		/// <returns>
		/// true, the point is within no click move zone.
		/// </returns>
		/// <param name='point'>
		/// The point in the scene.
		/// </param>
		public bool WithinNoClickMove(Vector3 point)
		{
			for(int n=0;n<this.noClickMove.Count;n++)
			{
				if(this.noClickMove[n] != null 
				   && this.noClickMove[n].isActiveAndEnabled && this.noClickMove[n].IsWithin(point))
				{
					return true;
				}
			}
			return false;
		}
		
		
		/// <summary>
		/// Adds an block no random patrol behaviour to the NoRandomPatrol-List.
		/// </summary>
		/// <param name='zone'>
		/// The NoRandomPatrol behaviour that should be added.
		/// </param>
		public void AddNoRandomPatrol(NoRandomPatrol zone)
		{
			this.noRandomPatrol.Add(zone);
		}
		
		/// <summary>
		/// Removes an no random patrol behaviour from the NoRandomPatrol-List.
		/// </summary>
		/// <param name='zone'>
		/// The NoRandomPatrol behaviour that should be removed.
		/// </param>
		public void RemoveNoRandomPatrol(NoRandomPatrol zone)
		{
			this.noRandomPatrol.Remove(zone);
		}
		
		/// <summary>
		/// Check if the point is within no random patrol zone.
		/// </summary>
		/// <returns>
		/// true, the point is within no random patrol.
		/// </returns>
		/// <param name='point'>
		/// The point in the scene.
		/// </param>
		public bool WithinNoRandomPatrol(Vector3 point)
		{
			for(int n=0;n<this.noRandomPatrol.Count;n++)
			{
				if(this.noRandomPatrol[n] != null 
				   && this.noRandomPatrol[n].isActiveAndEnabled 
				   && this.noRandomPatrol[n].IsWithin(point))
				{
					return true;
				}
			}
			return false;
		}
		
		
		/// <summary>
		/// Adds a move ai area.
		/// </summary>
		/// <param name='area'>
		/// The MoveAIArea behaviour that should be added.
		/// </param>
		public void AddMoveAIArea(MoveAIArea area)
		{
			this.moveAIArea.Add(area);
		}
		
		/// <summary>
		/// Removes a move ai area.
		/// </summary>
		/// <param name='area'>
		/// The MoveAIArea behaviour that should be removed.
		/// </param>
		public void RemoveMoveAIArea(MoveAIArea area)
		{
			this.moveAIArea.Remove(area);
		}
		
		/// <summary>
		/// Gets the point inside a move ai zone.
		/// </summary>
		/// <param name='user'>
		/// The combatant moving.
		/// </param>
		/// <param name='point'>
		/// The point, that should be checked. Will be replaced with closest point inside the move areas.
		/// </param>
		/// <param name='origin'>
		/// The origin, where the combatant is heading.
		/// </param>
		public void GetPointWithinMoveAIArea(Combatant user, ref Vector3 point, Vector3 origin)
		{
			// Two passes: first, forbidden areas (allowMoveAI false) that contain the point push
			// it out to the nearest edge; only if none contains it does the second pass keep the
			// point inside an allowed area.
			if(this.moveAIArea.Count>0)
			{
				// forbidden area zone
				bool found		= false;
				float minDist	= Mathf.Infinity;
				Vector3 closest	= point;
				for(int n=0;n<this.moveAIArea.Count;n++)
				{
					// An area applies only to the matching state: field areas outside battle,
					// battle areas in battle.
					if(this.moveAIArea[n] == null || !this.moveAIArea[n].isActiveAndEnabled
					   || !((this.moveAIArea[n].usedInField && !user.Battle.InBattle) 
					   || (this.moveAIArea[n].usedInBattle && user.Battle.InBattle)))
					{
						continue;
					}
					
					// Checks closest rather than point, so after one forbidden area moves the
					// point, later areas test the moved position.
					if(!this.moveAIArea[n].allowMoveAI && this.moveAIArea[n].IsWithin(closest))
					{
						found				= true;
						
						// If the origin is inside this area too, the current point is projected to
						// its edge; otherwise the origin is, which keeps the result near where the
						// combatant is heading.
						Vector3 pos			= (this.moveAIArea[n].IsWithin(origin)) ? 
							closest : origin;
						this.moveAIArea[n].ClosestPoint(ref pos);
						// Among several candidates the one nearest the origin wins; e.g. edge
						// points 3 and 5 units from the origin give the 3-unit one.
						float dist			= Vector3.Distance(origin, pos);
						if(dist<minDist)
						{
							minDist			= dist;
							closest			= pos;
						}
					}
				}
				if(found)
				{
					point				= closest;
				}
				else
				{
					// area zone
					for(int n=0;n<this.moveAIArea.Count;n++)
					{
						if(this.moveAIArea[n] == null || !this.moveAIArea[n].isActiveAndEnabled
						   || !((this.moveAIArea[n].usedInField && !user.Battle.InBattle) 
						   || (this.moveAIArea[n].usedInBattle && user.Battle.InBattle)))
						{
							continue;
						}
						
						if(this.moveAIArea[n].allowMoveAI)
						{
							// A point already inside any allowed area is kept unchanged and the
							// search stops.
							if(this.moveAIArea[n].IsWithin(point))
							{
								found	= true;
								break;
							}
							
							Vector3 pos			= (this.moveAIArea[n].IsWithin(origin)) ? 
								point : origin;
							this.moveAIArea[n].ClosestPoint(ref pos);
							float dist			= Vector3.Distance(origin, pos);
							if(dist<minDist)
							{
								minDist			= dist;
								closest			= pos;
							}
						}
					}
					// Only reached when no allowed area holds the point; if there are no allowed
					// areas at all, closest is still the original point, so nothing changes.
					if(!found)
					{
						point			= closest;
					}
				}
			}
		}
		
		/// <summary>
		/// Add a point of interest.
		/// </summary>
		/// <param name='poi'>
		/// Poi.
		/// </param>
		public void AddPointOfInterest(PointOfInterest poi)
		{
			this.pointOfInterest.Add(poi);
		}
		
		/// <summary>
		/// Removes a point of interest.
		/// </summary>
		/// <param name='poi'>
		/// Poi.
		/// </param>
		public void RemovePointOfInterest(PointOfInterest poi)
		{
			this.pointOfInterest.Remove(poi);
		}
		
		/// <summary>
		/// Gets all points of interest in the scene, a combatant can use.
		/// </summary>
		/// <param name='user'>
		/// User.
		/// </param>
		/// <param name='range'>
		/// Range.
		/// </param>
		/// <param name='list'>
		/// List.
		/// </param>
		public void GetPointsOfInterest(Combatant user, IRange range, ref List<PointOfInterest> list)
		{
			if(range == null || range.IsInfinity)
			{
				for(int n=0;n<this.pointOfInterest.Count;n++)
				{
					if(this.pointOfInterest[n] != null && this.pointOfInterest[n].isActiveAndEnabled
					   && !list.Contains(this.pointOfInterest[n]))
					{
						list.Add(this.pointOfInterest[n]);
					}
				}
			}
			else
			{
				for(int n=0;n<this.pointOfInterest.Count;n++)
				{
					if(this.pointOfInterest[n] != null && this.pointOfInterest[n].isActiveAndEnabled
					   && range.InRange(this.pointOfInterest[n].transform.position, user)
					   && !list.Contains(this.pointOfInterest[n]))
					{
						list.Add(this.pointOfInterest[n]);
					}
				}
			}
		}

		
		
		
		
		
		/// <summary>
		/// Called when a new scene is loaded.
		/// </summary>
		/// <param name="sceneName">
		/// The name of the new scene.
		/// </param>
		public void SceneLoaded(string sceneName)
		{
			// Zone behaviours belong to the previous scene's objects, so the lists are emptied
			// before the new scene's zones register.
			this.ClearZones();
			foreach(KeyValuePair<string,SceneData> pair in this.scenes)
			{
				// The first argument tells each scene whether it is the one now loaded; removal is
				// blocked either globally or per scene by the save game menu.
				pair.Value.SceneLoaded(pair.Key == sceneName, this.blockSceneAutoRemove 
				                       || ORK.SaveGameMenu.BlockAutoRemoveSceneData(pair.Key));
			}
		}
		
		
		/// <summary>
		/// Called when a drop got collected.
		/// </summary>
		/// <param name="info">
		/// Drop info.
		/// </param>
		public void Collected(DropInfo info)
		{
			// Drops are keyed by the active scene's name, so a drop collected after a scene change
			// is looked up in the new scene.
			string scene = SceneManager.GetActiveScene().name;

			if(ORK.SaveGameMenu.dropSaveOption != SaveOption.DoNotSave
			   && this.scenes.ContainsKey(scene))
			{
				this.scenes[scene].RemoveDrop(info);
			}
		}
		
		/// <summary>
		/// Drop an internal item.
		/// </summary>
		/// <param name='shortcut'>
		/// Shortcut.
		/// </param>
		/// <param name='position'>
		/// Position.
		/// </param>
		/// <param name='rotation'>
		/// Rotation.
		/// </param>
		/// <param name='despawnTime'>
		/// Despawn Time.
		/// </param>
		public GameObject Drop(IShortcut shortcut, Vector3 position, Vector3 rotation, float despawnTime)
		{
			// The object is spawned even when drop saving is off; only the record for saving is
			// skipped.
			DropInfo info			= new DropInfo(shortcut, position, rotation, despawnTime);
			
			GameObject dropped		= info.Drop();
			
			if(ORK.SaveGameMenu.dropSaveOption != SaveOption.DoNotSave)
			{
				string scene = SceneManager.GetActiveScene().name;
				if(!this.scenes.ContainsKey(scene))
				{
					this.scenes.Add(scene, new SceneData());
				}
				
				this.scenes[scene].AddDrop(info);
			}
			return dropped;
		}
		
		
		/// <summary>
		/// Called when an item object has been collected.
		/// </summary>
		/// <param name='sceneName'>
		/// Scene name. That object was in.
		/// </param>
		/// <param name='sceneID'>
		/// Scene ID.
		/// </param>
		/// <param name='collected'>
		/// If set to true, the item object count as collected.
		/// </param>
		public void ItemCollected(string sceneName, int sceneID, bool collected)
		{
			if(ORK.SaveGameMenu.itemSaveOption != SaveOption.DoNotSave)
			{
				if(!this.scenes.ContainsKey(sceneName))
				{
					this.scenes.Add(sceneName, new SceneData());
				}
				this.scenes[sceneName].ItemCollected(sceneID, collected);
			}
		}
		
		/// <summary>
		/// Checks if the item object has already been collected.
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance is item collected the specified sceneName sceneID; otherwise, <c>false</c>.
		/// </returns>
		/// <param name='sceneName'>
		/// Scene name.
		/// </param>
		/// <param name='sceneID'>
		/// Scene I.
		/// </param>
		public bool IsItemCollected(string sceneName, int sceneID)
		{
			return (ORK.SaveGameMenu.itemSaveOption != SaveOption.DoNotSave 
			        && this.scenes.ContainsKey(sceneName)
			        && this.scenes[sceneName].IsItemCollected(sceneID));
		}
		
		/// <summary>
		/// Gets the item box data by id.
		/// </summary>
		/// <returns>
		/// The item box.
		/// </returns>
		/// <param name='id'>
		/// Id.
		/// </param>
		public ItemBoxData GetItemBox(string id)
		{
			if(ORK.SaveGameMenu.boxSaveOption != SaveOption.DoNotSave)
			{
				ItemBoxData box	= null;
				if(this.itemBoxes.TryGetValue(id, out box))
				{
					return box;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Sets the item box data.
		/// </summary>
		/// <param name='id'>
		/// Id.
		/// </param>
		public ItemBoxData SetItemBox(string id)
		{
			if(ORK.SaveGameMenu.boxSaveOption != SaveOption.DoNotSave)
			{
				ItemBoxData box	= null;
				if(!this.itemBoxes.TryGetValue(id, out box))
				{
					box			= new ItemBoxData();
					this.itemBoxes.Add(id, box);
				}
				return box;
			}
			return null;
		}
		
		/// <summary>
		/// Called when items get added to box.
		/// </summary>
		/// <param name='id'>
		/// Id.
		/// </param>
		/// <param name='items'>
		/// Items.
		/// </param>
		/// <param name='useAddType'>
		/// If set to <c>true</c> [use add type].
		/// </param>
		public void AddToItemBox(string id, List<IShortcut> items, bool useAddType)
		{
			if(ORK.SaveGameMenu.boxSaveOption != SaveOption.DoNotSave)
			{
				// An empty id adds the items to every existing box; a copy of each item is made
				// per box so boxes do not share the same shortcut instance.
				if(id == "")
				{
					// Keys are copied first so the loop does not enumerate the dictionary
					// directly.
					List<string> keys	= new List<string>(this.itemBoxes.Keys);
					foreach(string key in keys)
					{
						ItemBoxData box	= this.itemBoxes[key];
						
						for(int n=0;n<items.Count;n++)
						{
							ShortcutHelper.Add(box.Items, items[n].GetCopy(items[n].Quantity), useAddType);
						}
					}
				}
				else
				{
					ItemBoxData box	= null;
					if(!this.itemBoxes.TryGetValue(id, out box))
					{
						// A box created here gets an explicit item list before items are added to
						// it.
						box			= new ItemBoxData();
						box.Items	= new List<IShortcut>();
						this.itemBoxes.Add(id, box);
					}
					
					for(int n=0;n<items.Count;n++)
					{
						ShortcutHelper.Add(box.Items, items[n], useAddType);
					}
				}
			}
		}
		
		/// <summary>
		/// Called when item gets removed from box.
		/// </summary>
		/// <param name='id'>
		/// Id.
		/// </param>
		/// <param name='items'>
		/// Items.
		/// </param>
		public void RemoveFromItemBox(string id, List<IShortcut> items)
		{
			if(ORK.SaveGameMenu.boxSaveOption != SaveOption.DoNotSave)
			{
				if(id == "")
				{
					List<string> keys	= new List<string>(this.itemBoxes.Keys);
					foreach(string key in keys)
					{
						ItemBoxData box	= this.itemBoxes[key];
						
						for(int n=0;n<items.Count;n++)
						{
							ShortcutHelper.RemoveInventory(box.Items, items[n]);
						}
					}
				}
				else if(this.itemBoxes.ContainsKey(id))
				{
					ItemBoxData box	= this.itemBoxes[id];
					
					for(int n=0;n<items.Count;n++)
					{
						ShortcutHelper.RemoveInventory(box.Items, items[n]);
					}
				}
			}
		}
		
		/// <summary>
		/// Clears the item box data.
		/// </summary>
		/// <param name='id'>
		/// Id.
		/// </param>
		/// <param name='empty'>
		/// If set to <c>true</c>, just empty the box.
		/// </param>
		public void ClearBox(string id, bool empty)
		{
			// An empty id affects all boxes: empty keeps the entries with new empty lists,
			// otherwise all entries are dropped.
			if(id == "")
			{
				if(empty)
				{
					List<string> keys	= new List<string>(this.itemBoxes.Keys);
					foreach(string key in keys)
					{
						this.itemBoxes[key].Items	= new List<IShortcut>();
					}
				}
				else
				{
					this.itemBoxes	= new Dictionary<string, ItemBoxData>();
				}
			}
			else if(this.itemBoxes.ContainsKey(id))
			{
				if(empty)
				{
					this.itemBoxes[id].Items	= new List<IShortcut>();
				}
				else
				{
					this.itemBoxes.Remove(id);
				}
			}
		}
		
		/// <summary>
		/// Gets the item box quantity.
		/// </summary>
		/// <returns>
		/// The item box quantity.
		/// </returns>
		/// <param name='id'>
		/// Id.
		/// </param>
		public int GetItemBoxQuantity(string id)
		{
			if(ORK.SaveGameMenu.boxSaveOption != SaveOption.DoNotSave && this.itemBoxes.ContainsKey(id))
			{
				return this.itemBoxes[id].Items.Count;
			}
			return 0;
		}
		
		
		/// <summary>
		/// Called when a battle scene finishes.
		/// </summary>
		/// <param name='sceneName'>
		/// Scene name.
		/// </param>
		/// <param name='sceneID'>
		/// Scene ID.
		/// </param>
		/// <param name='finished'>
		/// If set to <c>true</c> [finished].
		/// </param>
		public void BattleFinished(string sceneName, int sceneID, bool finished)
		{
			// An empty scene name is ignored, so battles with no scene name are never recorded.
			if(ORK.SaveGameMenu.battlesSaveOption != SaveOption.DoNotSave && sceneName != "")
			{
				if(!this.scenes.ContainsKey(sceneName))
				{
					this.scenes.Add(sceneName, new SceneData());
				}
				this.scenes[sceneName].BattleFinished(sceneID, finished);
			}
		}
		
		/// <summary>
		/// Checks if the battle scene has already been finished.
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance is battle finished the specified sceneName sceneID; otherwise, <c>false</c>.
		/// </returns>
		/// <param name='sceneName'>
		/// Scene name.
		/// </param>
		/// <param name='sceneID'>
		/// Scene I.
		/// </param>
		public bool IsBattleFinished(string sceneName, int sceneID)
		{
			return (ORK.SaveGameMenu.battlesSaveOption != SaveOption.DoNotSave 
			        && sceneName != ""
			        && this.scenes.ContainsKey(sceneName)
			        && this.scenes[sceneName].IsBattleFinished(sceneID));
		}
		
		/// <summary>
		/// store the player scene position, for scene change.
		/// </summary>
		/// <param name='sceneName'>
		/// Scene name.
		/// </param>
		/// <param name='pos'>
		/// Position.
		/// </param>
		public void SetScenePosition(string sceneName, SceneTarget pos)
		{
			if(sceneName != "")
			{
				if(!this.scenes.ContainsKey(sceneName))
				{
					this.scenes.Add(sceneName, new SceneData());
				}
				this.scenes[sceneName].Position	= pos;
			}
		}
		
		/// <summary>
		/// Gets the scene position.
		/// </summary>
		/// <returns>
		/// The scene position, or null if not found.
		/// </returns>
		/// <param name='sceneName'>
		/// Scene name.
		/// </param>
		public SceneTarget GetScenePosition(string sceneName)
		{
			if(sceneName != "" && this.scenes.ContainsKey(sceneName))
			{
				return this.scenes[sceneName].Position;
			}
			return null;
		}

		/// <summary>
		/// Sets combatant spawner data.
		/// </summary>
		/// <param name='sceneName'>
		/// Scene name.
		/// </param>
		/// <param name='spawnerID'>
		/// The spawner id.
		/// </param>
		/// <param name='data'>
		/// The data.
		/// </param>
		public void SetSpawnerData(string sceneName, string spawnerID, DataObject data)
		{
			if(sceneName != "")
			{
				if(!this.scenes.ContainsKey(sceneName))
				{
					this.scenes.Add(sceneName, new SceneData());
				}
				this.scenes[sceneName].SetSpawnerData(spawnerID, data);
			}
		}
		
		/// <summary>
		/// Gets the spawner data.
		/// </summary>
		/// <returns>
		/// The spawner data.
		/// </returns>
		/// <param name='sceneName'>
		/// Scene name.
		/// </param>
		/// <param name='spawnerID'>
		/// Spawner I.
		/// </param>
		public DataObject GetSpawnerData(string sceneName, string spawnerID)
		{
			if(sceneName != "" && this.scenes.ContainsKey(sceneName))
			{
				return this.scenes[sceneName].GetSpawnerData(spawnerID);
			}
			return null;
		}
		
		/// <summary>
		/// Gets the shop data by id.
		/// </summary>
		/// <returns>
		/// The shop data.
		/// </returns>
		/// <param name='shopID'>
		/// Shop I.
		/// </param>
		public ShopData GetShop(string shopID)
		{
			if(ORK.SaveGameMenu.shopsSaveOption != SaveOption.DoNotSave)
			{
				ShopData shop	= null;
				if(this.shops.TryGetValue(shopID, out shop))
				{
					return shop;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Sets the shop data.
		/// </summary>
		/// <param name='shopID'>
		/// Shop I.
		/// </param>
		/// <param name='shop'>
		/// Shop.
		/// </param>
		public void SetShop(string shopID, ShopData shop)
		{
			if(ORK.SaveGameMenu.shopsSaveOption != SaveOption.DoNotSave)
			{
				if(this.shops.ContainsKey(shopID))
				{
					this.shops[shopID]	= shop;
				}
				else
				{
					this.shops.Add(shopID, shop);
				}
			}
		}
		
		/// <summary>
		/// Clears the shop data.
		/// </summary>
		/// <param name='shopID'>
		/// Shop I.
		/// </param>
		/// <param name='empty'>
		/// If set to <c>true</c>, just empty the shop.
		/// </param>
		public void ClearShop(string shopID, bool empty)
		{
			// An empty id affects all shops, like ClearBox; empty clears items but keeps the shop
			// entries.
			if(shopID == "")
			{
				if(empty)
				{
					foreach(KeyValuePair<string, ShopData> pair in this.shops)
					{
						pair.Value.Items.Clear();
					}
				}
				else
				{
					this.shops.Clear();
				}
			}
			else if(this.shops.ContainsKey(shopID))
			{
				if(empty)
				{
					this.shops[shopID].Items.Clear();
				}
				else
				{
					this.shops.Remove(shopID);
				}
			}
		}
		
		
		/// <summary>
		/// Checks the object variables with id, exist.
		/// </summary>
		/// <returns>
		/// <c>true</c> if exist.
		/// </returns>
		/// <param name='id'>
		/// Identifier.
		/// </param>
		public bool ObjectVariablesExist(string id)
		{
			return this.objectVariables.ContainsKey(id);
		}
		
		/// <summary>
		/// Gets the object variables by id.
		/// </summary>
		/// <returns>
		/// The object variables.
		/// </returns>
		/// <param name='id'>
		/// Identifier.
		/// </param>
		public VariableHandler GetObjectVariables(string id)
		{
			if(ORK.SaveGameMenu.objectVariableOption != SaveOption.DoNotSave)
			{
				VariableHandler vh	= null;
				if(!this.objectVariables.TryGetValue(id, out vh))
				{
					// An unknown id creates and stores a new handler, so a later
					// ObjectVariablesExist call returns true.
					vh		= new VariableHandler(false);
					this.objectVariables.Add(id, vh);
				}
				return vh;
			}
			// With object variables not saved, a fresh unstored handler is returned each call, so
			// values set on it are not kept between calls.
			return new VariableHandler(false);
		}
		
		/// <summary>
		/// Gets all object variables.
		/// </summary>
		/// <returns>
		/// List of object variables.
		/// </returns>
		public List<VariableHandler> GetAllObjectVariables()
		{
			List<VariableHandler> list	= new List<VariableHandler>();
			foreach(KeyValuePair<string, VariableHandler> pair in this.objectVariables)
			{
				list.Add(pair.Value);
			}
			return list;
		}
		
		
		/// <summary>
		/// Checks the object selected handler data with id, exist.
		/// </summary>
		/// <returns>
		/// <c>true</c> if exist.
		/// </returns>
		/// <param name='id'>
		/// Identifier.
		/// </param>
		public bool ObjectSelectedDataExist(string id)
		{
			return this.objectSelectedData.ContainsKey(id);
		}
		
		/// <summary>
		/// Gets the object selected handler data by id.
		/// </summary>
		/// <returns>
		/// The object selected handler data.
		/// </returns>
		/// <param name='id'>
		/// Identifier.
		/// </param>
		public SelectedDataHandler GetObjectSelectedData(string id)
		{
			// Selected data is created on demand and stored regardless of any save option.
			SelectedDataHandler sdh	= null;
			if(!this.objectSelectedData.TryGetValue(id, out sdh))
			{
				sdh = new SelectedDataHandler();
				this.objectSelectedData.Add(id, sdh);
			}
			return sdh;
		}
		
		/// <summary>
		/// Clears the navigation markers.
		/// </summary>
		public void ClearNavigationMarkers()
		{
			this.markers		= new Dictionary<string, NavigationMarker>();
		}
		
		/// <summary>
		/// Sets a navigation marker.
		/// </summary>
		/// <param name='name'>
		/// The name of the marker.
		/// </param>
		/// <param name='marker'>
		/// The navigation marker.
		/// </param>
		public void SetNavigationMarker(string name, NavigationMarker marker)
		{
			if(this.markers.ContainsKey(name))
			{
				// A new marker is built from the given marker's data, so later changes to the
				// caller's object do not affect the stored one.
				this.markers[name]	= new NavigationMarker(marker.GetData());
			}
			else
			{
				this.markers.Add(name, new NavigationMarker(marker.GetData()));
			}

			this.recalculateMarkerPaths	= true;
		}
		
		/// <summary>
		/// Removes a navigation marker.
		/// </summary>
		/// <param name='name'>
		/// Navigation Marker name.
		/// </param>
		public void RemoveNavigationMarker(string name)
		{
			if(this.markers.ContainsKey(name))
			{
				this.markers.Remove(name);
			}
			this.recalculateMarkerPaths	= true;
		}
		
		/// <summary>
		/// Marks path recalculation.
		/// </summary>
		public void MarkNavigationMarkerRecalculation()
		{
			this.recalculateMarkerPaths	= true;
		}
		
		/// <summary>
		/// Gets the found navigation and quest markers of a marker type.
		/// </summary>
		/// <param name='markerType'>
		/// Marker type.
		/// </param>
		public List<NavigationMarker> GetNavigationMarkers(string markerType)
		{
			string sceneName							= SceneManager.GetActiveScene().name;
			List<NavigationMarker> pos					= new List<NavigationMarker>();
			foreach(KeyValuePair<string, NavigationMarker> pair in this.markers)
			{
				// Each marker is checked against the active scene; paths are recalculated only on
				// the first call after a change, since the flag is reset below.
				pair.Value.Check(sceneName, this.recalculateMarkerPaths);
				
				if(pair.Value.markerType == markerType && pair.Value.Found)
				{
					pos.Add(pair.Value);
				}
			}
			foreach(KeyValuePair<int, List<NavigationMarker>> pair in this.questMarkers)
			{
				for(int n=0;n<pair.Value.Count;n++)
				{
					pair.Value[n].Check(sceneName, this.recalculateMarkerPaths);
					
					if(pair.Value[n].markerType == markerType && pair.Value[n].Found)
					{
						pos.Add(pair.Value[n]);
					}
				}
			}
			// Reset only after all markers and quest markers were checked with the flag set.
			this.recalculateMarkerPaths	= false;
			return pos;
		}
		
		/// <summary>
		/// Clears the quest markers.
		/// </summary>
		public void ClearQuestMarkers()
		{
			this.questMarkers	= new Dictionary<int, List<NavigationMarker>>();
		}
		
		/// <summary>
		/// Sets the quest markers.
		/// </summary>
		/// <param name='questID'>
		/// The quest identifier.
		/// </param>
		/// <param name='marker'>
		/// The navigation marker.
		/// </param>
		public void SetQuestMarkers(int questID, List<NavigationMarker> marker)
		{
			if(this.questMarkers.ContainsKey(questID))
			{
				// The list is stored by reference, not copied.
				this.questMarkers[questID]	= marker;
			}
			else
			{
				this.questMarkers.Add(questID, marker);
			}

			this.recalculateMarkerPaths	= true;
		}
		
		/// <summary>
		/// Removes the quest markers of a quest.
		/// </summary>
		/// <param name='questID'>
		/// The quest identifier.
		/// </param>
		public void RemoveQuestMarkers(int questID)
		{
			if(this.questMarkers.ContainsKey(questID))
			{
				this.questMarkers.Remove(questID);
			}
			this.recalculateMarkerPaths	= true;
		}
		
		
		
		
		
		/// <summary>
		/// Saves the game.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject save									= new DataObject();
			
			if(ORK.SaveGameMenu.boxSaveOption == SaveOption.Save)
			{
				// save item boxes
				DataObject[] boxes							= new DataObject[this.itemBoxes.Count];
				int cnt										= 0;
				foreach(KeyValuePair<string, ItemBoxData> pair in this.itemBoxes)
				{
					// Each box record carries its own key so the dictionary can be rebuilt on
					// load.
					boxes[cnt]								= pair.Value.SaveGame();
					boxes[cnt].Set("boxID", pair.Key);
					cnt++;
				}
				save.Set("itemBoxes", boxes);
			}
			
			
			if(ORK.SaveGameMenu.shopsSaveOption == SaveOption.Save)
			{
				// save shops data
				DataObject[] shops							= new DataObject[this.shops.Count];
				int cnt										= 0;
				foreach(KeyValuePair<string, ShopData> pair in this.shops)
				{
					shops[cnt]								= pair.Value.SaveGame();
					shops[cnt].Set("shopID", pair.Key);
					cnt++;
				}
				save.Set("shopData", shops);
			}
			
			
			// Spawners push their current combatants into scene data before the scenes are
			// serialized below, so this must run first or the saved combatants are stale.
			if(ORK.SaveGameMenu.saveSpawnedCombatants != CombatantSaveOption.DoNotSave)
			{
				// store spawn combatants in data
				CombatantSpawner[] spawners					= 
					GameObject.FindObjectsOfType<CombatantSpawner>();
				for(int n=0;n<spawners.Length;n++)
				{
					spawners[n].StoreSpawned();
				}
				AddCombatant[] spawners2					= 
					GameObject.FindObjectsOfType<AddCombatant>();
				for(int n=0;n<spawners2.Length;n++)
				{
					spawners2[n].StoreSpawned();
				}
			}
			
			
			// The scene list is written when at least one scene entry exists and any scene-related
			// option is enabled; the same condition gates loading, so changing one without the
			// other drops data on reload.
			if(this.scenes.Count > 0 && 
			   (ORK.SaveGameMenu.itemSaveOption == SaveOption.Save
			    || ORK.SaveGameMenu.dropSaveOption == SaveOption.Save
			    || ORK.SaveGameMenu.battlesSaveOption == SaveOption.Save
			    || ORK.SaveGameMenu.saveScenePosition || CombatantSaveOption.DoNotSave != ORK.SaveGameMenu.saveSpawnedCombatants))
			{
				string scene						= SceneManager.GetActiveScene().name;
				DataObject[] scenes					= new DataObject[this.scenes.Count];
				int cnt								= 0;
				foreach(KeyValuePair<string, SceneData> pair in this.scenes)
				{
					scenes[cnt]						= pair.Value.SaveGame();
					scenes[cnt].Set("sceneName", pair.Key);
					// With All every scene's combatants are saved; with Current only the active
					// scene's, matched by its name as the dictionary key.
					if(CombatantSaveOption.All == ORK.SaveGameMenu.saveSpawnedCombatants
						|| (CombatantSaveOption.Current == ORK.SaveGameMenu.saveSpawnedCombatants && scene == pair.Key))
					{
						pair.Value.SaveCombatants(scenes[cnt]);
					}
				    cnt++;
				}
			    save.Set("scenes", scenes);
			}
			
			
			if(ORK.SaveGameMenu.objectVariableOption == SaveOption.Save)
			{
				DataObject[] objs							= new DataObject[this.objectVariables.Count];
				int cnt										= 0;
				foreach(KeyValuePair<string, VariableHandler> pair in this.objectVariables)
				{
					objs[cnt]								= new DataObject();
					objs[cnt].Set("id", pair.Key);
					objs[cnt].Set("variables", pair.Value.SaveGame());
					cnt++;
				}
				save.Set("objectVariables", objs);
			}
			
			// Markers are saved whenever present, independent of any save menu option; quest
			// markers are never saved.
			if(this.markers.Count > 0)
			{
				// save navigation markers
				DataObject[] objs							= new DataObject[this.markers.Count];
				int cnt										= 0;
				foreach(KeyValuePair<string, NavigationMarker> pair in this.markers)
				{
					objs[cnt]								= new DataObject();
					objs[cnt].Set("name", pair.Key);
					objs[cnt].Set("marker", pair.Value.SaveGame());
					cnt++;
				}
				save.Set("markers", objs);
			}
			
			return save;
		}
		
		/// <summary>
		/// Loads the game.
		/// </summary>
		/// <param name='data'>
		/// Data.
		/// </param>
		public void LoadGame(DataObject data)
		{
			// Everything is cleared first so the loaded data replaces the current state; zones are
			// not touched.
			this.Clear();
			
			if(data != null)
			{
				if(ORK.SaveGameMenu.boxSaveOption == SaveOption.Save)
				{
					DataObject[] boxes					= data.GetFileArray("itemBoxes");
					if(boxes != null)
					{
						for(int n=0;n<boxes.Length;n++)
						{
							string id					= "";
							boxes[n].Get("boxID", ref id);
							ItemBoxData box				= new ItemBoxData();
							box.LoadGame(boxes[n]);
							// Duplicate ids in a save cause Add to throw.
							this.itemBoxes.Add(id, box);
						}
					}
					else
					{
						// Falls back to older save layouts: first an array under "boxes" with
						// "boxContent", then a keyed object of item arrays.
						boxes							= data.GetFileArray("boxes");
						if(boxes != null)
						{
							for(int n=0;n<boxes.Length;n++)
							{
								string id				= "";
								boxes[n].Get("boxID", ref id);
								List<IShortcut> items	= new List<IShortcut>();
								DataObject[] its		= boxes[n].GetFileArray("boxContent");
								if(its != null)
								{
									for(int k=0;k<its.Length;k++)
									{
										IShortcut shortcut	= ShortcutHelper.Load(its[k]);
										if(shortcut != null)
										{
											items.Add(shortcut);
										}
									}
								}
								this.itemBoxes.Add(id, new ItemBoxData(0, items));
							}
						}
						else
						{
							DataObject itemboxes	= data.GetFile("boxes");
							if(itemboxes != null)
							{
								var dict	= itemboxes.GetArrayData<DataObject>(typeof(DataObject));
								if(dict != null && dict.Count>0)
								{
									foreach(KeyValuePair<string, DataObject[]> pair in dict)
									{
										List<IShortcut> items	= new List<IShortcut>();
										for(int n=0;n<pair.Value.Length;n++)
										{
											IShortcut shortcut	= ShortcutHelper.Load(pair.Value[n]);
											if(shortcut != null)
											{
												items.Add(shortcut);
											}
										}
										this.itemBoxes.Add(pair.Key, new ItemBoxData(0, items));
									}
								}
							}
						}
					}
				}
				
				
				if(ORK.SaveGameMenu.shopsSaveOption == SaveOption.Save)
				{
					DataObject[] shops					= data.GetFileArray("shopData");
					if(shops != null)
					{
						for(int n=0;n<shops.Length;n++)
						{
							string shopID				= "";
							shops[n].Get("shopID", ref shopID);
							ShopData shop				= new ShopData();
							shop.LoadGame(shops[n]);
							this.shops.Add(shopID, shop);
						}
					}
					else
					{
						shops							= data.GetFileArray("shops");
						if(shops != null)
						{
							for(int n=0;n<shops.Length;n++)
							{
								string shopID			= "";
								shops[n].Get("shopID", ref shopID);
								List<ShopWrapperShortcut> items	= new List<ShopWrapperShortcut>();
								DataObject[] its		= shops[n].GetFileArray("shopContent");
								if(its != null)
								{
									for(int k=0;k<its.Length;k++)
									{
										IShortcut shortcut	= ShortcutHelper.Load(its[k]);
										if(shortcut != null)
										{
											if(shortcut is ShopWrapperShortcut)
											{
												items.Add((ShopWrapperShortcut)shortcut);
											}
											else
											{
												// Plain items from older saves are wrapped as shop
												// entries with -1 as the second value.
												items.Add(new ShopWrapperShortcut(shortcut, -1));
											}
										}
									}
								}
								this.shops.Add(shopID, new ShopData(0, items));
							}
						}
						else
						{
							DataObject itemshops	= data.GetFile("shops");
							if(itemshops != null)
							{
								var dict			= itemshops.GetArrayData<DataObject>(typeof(DataObject));
								if(dict != null && dict.Count>0)
								{
									foreach(KeyValuePair<string, DataObject[]> pair in dict)
									{
										List<ShopWrapperShortcut> items	= new List<ShopWrapperShortcut>();
										for(int n=0;n<pair.Value.Length;n++)
										{
											IShortcut shortcut	= ShortcutHelper.Load(pair.Value[n]);
											if(shortcut != null)
											{
												if(shortcut is ShopWrapperShortcut)
												{
													items.Add((ShopWrapperShortcut)shortcut);
												}
												else
												{
													items.Add(new ShopWrapperShortcut(shortcut, -1));
												}
											}
										}
										this.shops.Add(pair.Key, new ShopData(0, items));
									}
								}
							}
						}
					}
				}
				
				// Scene data is restored if any scene-related option is on, even when others are
				// off; SceneData itself holds every kind, so a disabled kind may still come back
				// from an older save.
				if(ORK.SaveGameMenu.itemSaveOption == SaveOption.Save
			       || ORK.SaveGameMenu.dropSaveOption == SaveOption.Save
			       || ORK.SaveGameMenu.battlesSaveOption == SaveOption.Save
			       || ORK.SaveGameMenu.saveScenePosition || CombatantSaveOption.DoNotSave != ORK.SaveGameMenu.saveSpawnedCombatants)
				{
					DataObject[] scenes					= data.GetFileArray("scenes");
					if(scenes != null)
					{
						for(int n=0;n<scenes.Length;n++)
						{
							string sceneName			= "";
							scenes[n].Get("sceneName", ref sceneName);
							// Scene entries are rebuilt from their stored records; a missing name
							// leaves the key as the empty string.
							this.scenes.Add(sceneName, new SceneData(scenes[n]));
						}
					}
					else
					{
						DataObject myscenes				= data.GetFile("scenes");
						if(myscenes != null)
						{
							var dict					= myscenes.GetData<DataObject>(typeof(DataObject));
							if(dict != null && dict.Count>0)
							{
								foreach(KeyValuePair<string, DataObject> pair in dict)
								{
									this.scenes.Add(pair.Key, new SceneData(pair.Value));
								}
							}
						}
					}
				}
				
				if(ORK.SaveGameMenu.objectVariableOption == SaveOption.Save)
				{
					DataObject[] objs					= data.GetFileArray("objectVariables");
					if(objs != null)
					{
						for(int n=0;n<objs.Length;n++)
						{
							string id					= "";
							objs[n].Get("id", ref id);
							VariableHandler vh			= new VariableHandler(false);
							vh.LoadGame(objs[n].GetFile("variables"));
							this.objectVariables.Add(id, vh);
						}
					}
					else
					{
						DataObject myvars				= data.GetFile("objectVariables");
						if(myvars != null)
						{
							var dict					= myvars.GetData<DataObject>(typeof(DataObject));
							if(dict != null && dict.Count>0)
							{
								foreach(KeyValuePair<string, DataObject> pair in dict)
								{
									VariableHandler vh	= new VariableHandler(false);
									vh.LoadGame(pair.Value);
									this.objectVariables.Add(pair.Key, vh);
								}
							}
						}
					}
				}
				
				
				// navigation markers
				DataObject[] markers				= data.GetFileArray("markers");
				if(markers != null)
				{
					for(int n=0;n<markers.Length;n++)
					{
						string id					= "";
						markers[n].Get("name", ref id);
						this.markers.Add(id, new NavigationMarker(markers[n].GetFile("marker")));
					}
				}
				else
				{
					DataObject marks				= data.GetFile("markers");
					if(marks != null)
					{
						var dict					= marks.GetData<DataObject>(typeof(DataObject));
						if(dict != null && dict.Count>0)
						{
							foreach(KeyValuePair<string, DataObject> pair in dict)
							{
								this.markers.Add(pair.Key, new NavigationMarker(pair.Value));
							}
						}
					}
				}
				
			}
		}
	}
}
