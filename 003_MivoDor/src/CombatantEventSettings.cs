/*
 * Holds one combatant's game event choices, each of which either overrides or falls back to the
 * defaults in ORK.Battle.Settings. Init, spawn, turn start and turn end events each pair an own
 * flag with a FactionEventSetting field, and the matching property returns the field only when its
 * flag is set. SetData converts older data that stored one init or spawn event into a
 * FactionEventSetting with that event copied to the player, ally and enemy slots. Custom events
 * are looked up by key, first in this combatant's array and then in the battle settings unless
 * replaceCustomEvents is set.
 */
namespace MivoDor
{
	using System;
		
	/// <summary>
	/// Combatant event settings.
	/// </summary>
	public class CombatantEventSettings : BaseData
	{
		/// <summary>
		/// This field has no initializer, so it stays null unless the editor, loaded data or
		/// SetData fills it. InitEvents reads it only while ownInitEvents is true.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLayout("ownInitEvents", true, endCheckGroup=true, autoInit=true)]
		public FactionEventSetting initEvents;
		
		/// <summary>
		/// Read by SpawnEvents only when ownSpawnEvents is true. Like initEvents, it has no
		/// initializer.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLayout("ownSpawnEvents", true, endCheckGroup=true, autoInit=true)]
		public FactionEventSetting spawnEvents;
		
		/// <summary>
		/// Returned by TurnStartEvents only when ownTurnStartEvents is true. No legacy conversion
		/// in SetData touches it.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLayout("ownTurnStartEvents", true, endCheckGroup=true, autoInit=true)]
		public FactionEventSetting turnStartEvents;
		
		/// <summary>
		/// Returned by TurnEndEvents only when ownTurnEndEvents is true. Otherwise the battle
		/// settings' turn end events are used.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLayout("ownTurnEndEvents", true, endCheckGroup=true, autoInit=true)]
		public FactionEventSetting turnEndEvents;
		
		/// <summary>
		/// All four own flags default to false, so a new instance resolves every event property to
		/// ORK.Battle.Settings.
		/// </summary>
		[ORKEditorHelp("Own Init Events", "This combatant overrides the default init events defined in the battle settings.\nDefine the game events that will be performed when first initializing a combatant.\nThe combatant will be used as 'Starting Object'.\nThe events are separated into player group, ally group and enemy group combatants.", "")]
		[ORKEditorInfo("Init Events", "This combatant can optionally override the default init events defined in the battle settings.\nInit events will be performed when first initializing a combatant, the combatant will be used as 'Starting Object'.", "")]
		public bool ownInitEvents = false;
		
		[ORKEditorHelp("Own Spawn Events", "This combatant overrides the default spawn events defined in the battle settings.\nDefine the game events that will be performed when spawning a combatant.\nThe combatant will be used as 'Starting Object'.\nThe events are separated into player group, ally group and enemy group combatants.", "")]
		[ORKEditorInfo("Spawn Events", "This combatant can optionally override the default spawn events defined in the battle settings.\nSpawn events will be performed when spawning a combatant, the combatant will be used as 'Starting Object'.", "")]
		public bool ownSpawnEvents = false;

		[ORKEditorHelp("Own Turn Start Events", "This combatant overrides the default turn start events defined in the battle settings.\nDefine the game events that will be performed at the start of a combatant's turn (after the grid cell events).\nThe combatant will be used as 'Starting Object'.\nThe events are separated into player group, ally group and enemy group combatants.", "")]
		[ORKEditorInfo("Turn Start Events", "This combatant can optionally override the default turn start events defined in the battle settings.\nTurn start events will be performed at the start of a combatant's turn (after the grid cell events).\nThe combatant will be used as 'Starting Object'.", "")]
		public bool ownTurnStartEvents = false;
		
		[ORKEditorHelp("Own Turn End Events", "This combatant overrides the default turn end events defined in the battle settings.\nDefine the game events that will be performed at the end of a combatant's turn (before the grid cell events).\nThe combatant will be used as 'Starting Object'.\nThe events are separated into player group, ally group and enemy group combatants.", "")]
		[ORKEditorInfo("Turn End Events", "This combatant can optionally override the default turn end events defined in the battle settings.\nTurn end events will be performed at the end of a combatant's turn (before the grid cell events).\nThe combatant will be used as 'Starting Object'.", "")]
		public bool ownTurnEndEvents = false;

		/// <summary>
		/// Read by GetCustomEvent. When true, keys missing from customEvents are not looked up in
		/// the battle settings.
		/// </summary>
		[ORKEditorHelp("Replace Custom Events", "This combatant doesn't use the 'Custom Events' defined in the battle settings and only uses the events defined here.\nOtherwise, this combatant will only replace the events that are defined here (based on the 'Event Key' setting).", "")]
		[ORKEditorInfo("Custom Events", "This combatant can optionally override or completely replace the 'Custom Events' defined in the battle settings.Custom events can be used in other events using a 'Custom Combatant Event' node.\nThe combatant will be used as 'Starting Object'.", "")]
		public bool replaceCustomEvents = false;
		
		/// <summary>
		/// Starts as an empty array, so the lookup loop in GetCustomEvent runs zero times instead
		/// of reading a null reference.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorArray(false, "Add Custom Events", "Adds custom events.", "",
		                "Remove", "Removes the game event.", "",
		                isCopy=true, isMove=true,
		                foldout=true, foldoutText=new string[]{"Custom Events", "Define the game events that will be performed when using a 'Custom Combatant Event' node with a matching key.\nThe combatant will be used as 'Starting Object'.\nThe events are separated into player group, ally group and enemy group combatants.\nEach combatant can individually override these default events.", ""})]
		public KeyFactionEventSetting[] customEvents = new KeyFactionEventSetting[0];

		[ORKEditorHelp("Replace SV Events", "This combatant doesn't use the 'Change Game Events' defined by the status values and only uses the events defined here.", "")]
		[ORKEditorInfo("Status Value Change Events", "Status values can use game events when receiving value changes.\nThis can be either used in addition to the status value's events or replace them."
		               + "The combatant who caused the change (if available) will be used as event object, the combatant who's status value was changed will be used as starting object."
		               +"\nThe change value is available as a local float game variable via the variable key 'change', the old value as 'oldValue' and the new value as 'newValue'.", "")]
		public bool replaceSVChangeEvents = false;

		/// <summary>
		/// Removing a status value removes the events of its statusID.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorArray(false, "Add Game Event", "Adds a status value change game event.", "",
		                "Remove", "Removes the game event.", "",
		                isCopy=true, isMove=true, removeType=ORKDataType.StatusValue, removeCheckField="statusID",
		                foldout=true, foldoutText=new string[]{"Game Event", "Define the game event and when it will be used.", ""})]
		public CombatantStatusValueChangeEvent[] svChangeEvent = new CombatantStatusValueChangeEvent[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.CombatantEventSettings"/> class.
		/// </summary>
		public CombatantEventSettings()
		{
		}

		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			// The legacy checks below run after the base call, so whatever they assign replaces
			// anything the base set for these fields.
			base.SetData(data);

			// Looks up the legacy key first as a game event and then as a nested data object. If
			// neither is present, ownInitEvents and initEvents keep their current values.
			if (data.Contains<ORKGameEvent>("initGameEvent") == true)
			{
				// The flag has to be set here too, because InitEvents ignores initEvents while
				// ownInitEvents is false.
				this.ownInitEvents = true;
				
				// A new instance replaces whatever the field held, because it may still be null at
				// this point.
				this.initEvents = new FactionEventSetting();
				// The same legacy event upgrades all three faction slots, so player, ally and
				// enemy combatants end up with identical init events.
				this.initEvents.playerEvent.Upgrade(data, "initGameEvent");
				this.initEvents.allyEvent.Upgrade(data, "initGameEvent");
				this.initEvents.enemyEvent.Upgrade(data, "initGameEvent");
			}
			else if (data.Contains<DataObject>("initGameEvent") == true)
			{
				this.ownInitEvents = true;
				
				this.initEvents = new FactionEventSetting();
				// Reads the nested data object once, then feeds it to each of the three faction
				// slots.
				DataObject obj = data.GetFile("initGameEvent");
				this.initEvents.playerEvent.SetData(obj);
				this.initEvents.allyEvent.SetData(obj);
				this.initEvents.enemyEvent.SetData(obj);
			}

			// Same conversion as for init events, using the "spawnGameEvent" key. Turn start and
			// turn end events have no legacy form to convert.
			if (data.Contains<ORKGameEvent>("spawnGameEvent") == true)
			{
				// Without this flag, SpawnEvents would keep returning the battle settings' events
				// and ignore the upgraded data.
				this.ownSpawnEvents = true;
				
				this.spawnEvents = new FactionEventSetting();
				this.spawnEvents.playerEvent.Upgrade(data, "spawnGameEvent");
				this.spawnEvents.allyEvent.Upgrade(data, "spawnGameEvent");
				this.spawnEvents.enemyEvent.Upgrade(data, "spawnGameEvent");
			}
			else if (data.Contains<DataObject>("spawnGameEvent") == true)
			{
				this.ownSpawnEvents = true;
				
				this.spawnEvents = new FactionEventSetting();
				// A single nested object is shared as the source for the player, ally and enemy
				// spawn events.
				DataObject obj = data.GetFile("spawnGameEvent");
				this.spawnEvents.playerEvent.SetData(obj);
				this.spawnEvents.allyEvent.SetData(obj);
				this.spawnEvents.enemyEvent.SetData(obj);
			}
		}

		/// <summary>
		/// Gets the init events.
		/// </summary>
		/// <value>The init events.</value>
		public FactionEventSetting InitEvents
		{
			get
			{
				// For example, with ownInitEvents false this returns
				// ORK.Battle.Settings.initEvents, even if initEvents has been assigned.
				return (this.ownInitEvents == true ? this.initEvents : ORK.Battle.Settings.initEvents);
			}
		}

		/// <summary>
		/// Gets the spawn events.
		/// </summary>
		/// <value>The spawn events.</value>
		public FactionEventSetting SpawnEvents
		{
			get
			{
				// Takes the spawn events from the battle settings unless ownSpawnEvents is true.
				return (this.ownSpawnEvents == true ? this.spawnEvents : ORK.Battle.Settings.spawnEvents);
			}
		}

		/// <summary>
		/// Gets the turn start events.
		/// </summary>
		/// <value>The turn start events.</value>
		public FactionEventSetting TurnStartEvents
		{
			get
			{
				// Turn start events follow the same own-or-default rule as the init and spawn
				// events.
				return (this.ownTurnStartEvents == true ? this.turnStartEvents : ORK.Battle.Settings.turnStartEvents);
			}
		}

		/// <summary>
		/// Gets the turn end events.
		/// </summary>
		/// <value>The turn end events.</value>
		public FactionEventSetting TurnEndEvents
		{
			get
			{
				// Turn end events also fall back to ORK.Battle.Settings whenever the own flag is
				// false.
				return (this.ownTurnEndEvents == true ? this.turnEndEvents : ORK.Battle.Settings.turnEndEvents);
			}
		}

		/// <summary>
		/// Gets a custom event.
		/// </summary>
		/// <returns>The custom event.</returns>
		/// <param name="eventKey">Event key.</param>
		public KeyFactionEventSetting GetCustomEvent(string eventKey)
		{
			// This combatant's own entries are searched first and the first match returns. A
			// duplicate key further down the array is never reached.
			for (int i = 0; i < this.customEvents.Length; i++)
			{
				// String == compares by value, so keys must match exactly, case included. A null
				// eventKey matches only a null key.
				if (this.customEvents[i].eventKey == eventKey)
				{
					return this.customEvents[i];
				}
			}

			// Example: with "hit" defined here and "hit" and "heal" in the battle settings, "hit"
			// returns the local entry. "heal" returns the battle settings entry, or null if
			// replaceCustomEvents is true.
			if (this.replaceCustomEvents == false)
			{
				for (int i = 0; i < ORK.Battle.Settings.customEvents.Length; i++)
				{
					if (ORK.Battle.Settings.customEvents[i].eventKey == eventKey)
					{
						return ORK.Battle.Settings.customEvents[i];
					}
				}
			}

			// Reached when no array holds the key. Callers receive null rather than an empty
			// setting.
			return null;
		}
	}
}
