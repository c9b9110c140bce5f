/*
 * Holds the player group's default settings: starting faction, number of shortcut lists, battle
 * group and reserve sizes, spawning of group members, and how join and leave notifications are
 * queued. SetData lets the base class load the stored data first. Then, only when the older key
 * 'playerFactionID' is present, it reads the older keys into the current fields, including a
 * notification queue setting stored either as a bool or as the enum. The nested notification
 * settings are filled from a separate data object when the old data carries one. Fields the legacy
 * branch does not touch keep the values they already had.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace MivoDor
{
    /// <summary>
    /// Player group setting data.
    /// </summary>
    public class PlayerGroupSettings : BaseData
    {
        /// <summary>
        /// The faction ID.
        /// </summary>
        [ORKEditorHelp("Default Faction", "Select the default faction a player group will belong to." +
            "\nThe faction of a player group can be changed using the event system.", "")]
        [ORKEditorInfo(dataType = ORKDataType.Factions)]
        public int factionID = 0;

		/// <summary>
		/// The count of player group shortcut lists.
		/// </summary>
		[ORKEditorHelp("Shortcut List Count", "The number of available group shortcut lists." +
			"\nEach list consists of a variable amount of slots (index based). Lists can be changed using the event system.", "")]
		[ORKEditorLimit(0, false)]
		public int shortcutListCount = 1;

        /// <summary>
        /// The maximum battle size of the player group.
        /// </summary>
		[ORKEditorHelp("Battle Group Size", "The maximum size of the player's battle group." +
			"\nEnemies can form as large battle groups as you like." +
			"\nThe battle group size can be changed using the event system ('Change Max Battle Group' node).", "")]
		[ORKEditorInfo(labelText = "Group Size Settings", separator = true)]
		[ORKEditorLimit(1, false)]
        public int maxBattleGroup = 3;

        /// <summary>
        /// Use a battle reserve instead of all non-battle members?
        /// </summary>
		[ORKEditorHelp("Use Battle Reserve", "Use a separate list of combatants as battle reserve instead of just using non-battle members." +
			"\nThis allows the player to select specific combatants that can be used to change members in battle." +
			"\nIf disabled, all non-battle members of the player group can be used to change members in battle." +
			"\nPlease note that the battle reserve is only used by the player group, all other groups will use all available (non-battle) members instead.", "")]
        public bool useBattleReserve = false;

        /// <summary>
        /// The maximum battle size of the player group.
        /// </summary>
		[ORKEditorHelp("Battle Reserve Size", "The maximum size of the player's battle reserve." +
			"\nEnemies use all non-battle members as battle reserve." +
			"\nThe battle reserve size can be changed using the event system ('Change Max Battle Reserve' node).", "")]
		[ORKEditorInfo(indent = true)]
		[ORKEditorLimit(1, false)]
		[ORKEditorLayout("useBattleReserve", true, endCheckGroup = true)]
        public int maxBattleReserve = 3;

        /// <summary>
        /// The spawn battle group.
        /// </summary>
		[ORKEditorHelp("Spawn Group", "Group members will spawn if the player is spawned." +
			"\nThe members will spawn when spawning the player and changing the group.", "")]
        [ORKEditorInfo(labelText = "Group Spawn Settings",separator = true)]
        public bool spawnGroup = false;

        /// <summary>
        /// The group only spawns in battle area.
        /// </summary>
        [ORKEditorHelp("Only in Battles", "The group will be spawned only when you enter a battle area." +
            "\nThis is only used in REALTIME type battles, TURN and ACTIVE type battles will automatically "+
            "spawn the battle party members at their battle spots.", "")]
        public bool onlyInBattleArea = false;

        /// <summary>
        /// The spawn distance.
        /// </summary>
		[ORKEditorHelp("Distance", "The distance to the leader the other group members will be spawned.", "")]
		[ORKEditorLimit(0.0f)]
        public float spawnDistance = 3;

        /// <summary>
        /// The notification queue type.
        /// </summary>
		[ORKEditorHelp("Queue Group Notifications", "Select how multiple notifications are displayed:\n" +
			"- Add: Notifications are displayed immediately while previous notifications are still displayed.\n" +
			"- Replace: Notifications are displayed immediately, closing the previous notification.\n" +
			"- Queue: Notifications are queued, displaying them after previous notifications where closed.", "")]
		[ORKEditorInfo("Player Group Notifications", "Notifications can be displayed when combatants join or leave the player group.")]
		public NotificationQueueType queueNotifications = NotificationQueueType.Queue;
		
		/// <summary>
		/// The player group notifications.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		public PlayerGroupNotifications notifications = new PlayerGroupNotifications();

        /// <summary>
        /// Initializes a new instance of the <see cref="MivoDor.PlayerGroupSettings"/> class.
        /// </summary>
        public PlayerGroupSettings()
        {
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="data">Data.</param>
        public override void SetData(DataObject data)
        {
            // Runs first, so values from the legacy keys below are applied after whatever the base
            // load wrote.
            base.SetData(data);
            // 'playerFactionID' marks the older layout. Data without it skips every read below,
            // including the nested notification data.
            if (data.Contains<int>("playerFactionID"))
            {
                data.Get("playerFactionID", ref this.factionID);
                // Read in the same branch, so the shortcut list count is only taken from old data
                // that also has the faction key.
                data.Get("groupShortcutListCount", ref this.shortcutListCount);
				// A bool entry under this key is converted to the enum, while an entry of any
				// other type is read as the enum directly.
				if (data.Contains<bool>("queuePlayerGroupNotifications") == true)
				{
					bool queue = false;
					data.Get("queuePlayerGroupNotifications", ref queue);
					// true maps to Queue and false maps to Replace, so Add can never come from a
					// bool entry.
					this.queueNotifications = queue ? NotificationQueueType.Queue : NotificationQueueType.Replace;
				}
				else
				{
					// Reached when the key holds no bool, including when it is absent; the value
					// is read straight into the enum field.
					data.Get("queuePlayerGroupNotifications", ref this.queueNotifications);
				}
				// The notifications are stored as their own nested data. A null result leaves the
				// existing notifications object as it was.
				DataObject fileData = data.GetFile("playerGroupNotifications");
				if (fileData != null)
				{
					// The existing object is filled in place rather than replaced, so the instance
					// created by the field initializer is kept.
					this.notifications.SetData(fileData);
				}
            }
        }
    }
}
