/*
 * Applies battle loot and gains to the player group and queues notification dialogues about them.
 * CollectGains puts loot into an item box or the leader's inventory and totals money per currency.
 * It then applies experience and normal status value gains to each group or battle member and
 * checks level ups. The result is an ordered list of (type, combatant, text) entries, which a
 * SimpleLootDialogueChoice shows. The settings keep one live dialogue in dialogueInstance: Close
 * forwards to it, and Closed clears it when the current instance reports back. SetData maps stored
 * keys "showGains", "end" and "showVictoryGains" onto the battle gains and combatant gains text
 * settings.
 */
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Events;
using MivoDor.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor.UI
{
	/// <summary>
	/// Project: ORK Framework<br />
	/// Namespace: MivoDor.UI<br />
	/// Class: SimpleLootDialogueSettings<br />
	/// <br />
	/// Settings for battle loot notifications.<br />
	/// Simple type, displaying one dialogue per message - used before 3.0.<br />
	/// </summary>
	[ORKEditorSettingInfo("Simple", "Displays a series of dialogues showing the battle's loot and player "
		+ "combatant changes and level ups.", "")]
	public class SimpleLootDialogueSettings: BaseLootDialogueSettings
	{
		/// <summary>
		/// The dialogue currently shown. CollectGains closes and replaces it when new gains are
		/// shown; Closed sets it back to null.
		/// </summary>
		private SimpleLootDialogueChoice dialogueInstance = null;
		
		/// <summary>
		/// Block Focus
		/// </summary>
		[ORKEditorHelp("Block Focus", "Block the focus while displaying this loot dialogue."
				+ "\nNo other GUI box can be selected/clicked while the focus is blocked.", "")]
		[ORKEditorInfo("Loot Dialogue Settings", "Define the base settings of the battle loot dialogue.", "")]
		public bool blockFocus = true;
		
		/// <summary>
		/// Use Loot Gain
		/// </summary>
		[ORKEditorHelp("Show Battle Gains", "Battle gains are displayed at the end of a battle or when an "
				+ "enemy dies (in 'Real Time' type battles and if get immediately is selected).", "")]
		public bool showBattleGains = false;
		
		/// <summary>
		/// Battle Gains before Combatant
		/// </summary>
		[ORKEditorHelp("Battle Gains First", "The battle gains are displayed before the combatant gains and "
				+ "level up notifications."
				+ "\nIf disabled, the battle gains are displayed after combatant gains and level up notifications.", "")]
		[ORKEditorInfo(indent=true)]
		[ORKEditorLayout("showBattleGains", true, endCheckGroup=true)]
		public bool battleGainsFirst = true;
		
		/// <summary>
		/// Use Player Gain
		/// </summary>
		[ORKEditorHelp("Show Combatant Gains", "A combatant's battle gains are displayed at the end of a battle or "
				+ "when an enemy dies (in 'Real Time' type battles and if get immediately is selected)."
				+ "\nThe combatant's battle gains are separated for each individual combatant.", "")]
		public bool showCombatantGains = false;
		
		/// <summary>
		/// Use Player Level up
		/// </summary>
		[ORKEditorHelp("Show Level Up Notification", "Level up notifications are displayed at the end of a battle (if a "
				+ "combatant's level increases).", "")]
		[ORKEditorLayout("combatantGains.combineLevelUps", false, endCheckGroup=true, setDefault=true, defaultValue=false)]
		public bool showLevelUpNotification = false;
		
		/// <summary>
		/// Show Notification
		/// </summary>
		[ORKEditorHelp("Show Notification", "Adding the loot will display a notification.", "")]
		[ORKEditorInfo(separator=true, labelText="Inventory Notifications")]
		public bool showNotification = true;
		/// <summary>
		/// Show Console
		/// </summary>
		[ORKEditorHelp("Show Console", "Adding the loot will be displayed in the console.", "")]
		[ORKEditorInfo(endFoldout=true)]
		public bool showConsole = true;
		
		/// <summary>
		/// Battle Gains Text
		/// </summary>
		[ORKEditorInfo("Battle Gain Notification",
			"The text for the spoils of a battle are defined here."
			+ "\nThe order of the single notifications can be changed by changing the total gains text."
			+ "\nAll spoils will be displayed in one message.", "",
			endFoldout=true)]
		[ORKEditorLayout("showBattleGains", true, endCheckGroup=true)]
		public BattleGainsText battleGains = new BattleGainsText();
		/// <summary>
		/// Player Gains Text
		/// </summary>
		[ORKEditorInfo("Combatant Gain Notification",
			"The text for an individual combatant's spoils of a battle are defined here."
			+ "\nThe order of the single notifications can be changed by changing the total gains text."
			+ "\nAll spoils will be displayed in one message per combatant.", "",
			endFoldout=true)]
		[ORKEditorLayout("showCombatantGains", true, endCheckGroup=true)]
		public CombatantGainsText combatantGains = new CombatantGainsText();
		/// <summary>
		/// Level Up Text
		/// </summary>
		[ORKEditorInfo("Level Up Notification", "Define the used GUI box and other settings for the combatant's "
			+ "level up dialogue.", "",
			endFoldout=true)]
		[ORKEditorLayout("showLevelUpNotification", true, endCheckGroup=true)]
		public CombatantBoxSettings levelUpNotification = new CombatantBoxSettings();
		
		
		/// <summary>
		/// Creates a new SimpleLootDialogueSettings instance.
		/// </summary>
		public SimpleLootDialogueSettings()
		{
		}
		
		/// <summary>
		/// Called when data needs to be set.
		/// </summary>
		/// <param name="data">Data to set.</param>
		public override void SetData(DataObject data)
		{
			// Base data is read first, so the values from the keys below override anything the
			// base class set.
			base.SetData(data);
			
			// When a "showGains" bool is present, the same data object also carries the battle
			// gains text settings, so it is handed on to battleGains.
			if(data.Contains<bool>("showGains") == true)
			{
				this.battleGains.SetData(data);
			}
			if(data.Contains<DataObject>("end") == true)
			{
				DataObject subdata = data.GetFile("end");
				if(subdata != null)
				{
					// The battle gains box ID is read from the "end" subfile.
					subdata.Get("guiBoxID", ref this.battleGains.guiBoxID);
					// Starts as false, so a missing "useLevelUpBox" key falls through to the
					// shared box branch below.
					bool use = false;
					subdata.Get("useLevelUpBox", ref use);
					if(use == true)
					{
						// A separate stored level up box is used for the combatant gains dialogue.
						subdata.Get("levelUpBoxID", ref this.combatantGains.box.guiBoxID);
					}
					else
					{
						// Otherwise the combatant gains dialogue shows in the same box as the
						// battle gains, so it still ends up with a box ID.
						this.combatantGains.box.guiBoxID = this.battleGains.guiBoxID;
					}
					subdata.Get("useTitle", ref this.battleGains.useTitle);
					// Checks the value just read, or the earlier value when the key is absent.
					if(this.battleGains.useTitle == true)
					{
						// The same stored title goes to both dialogues, and the combatant gains
						// box has its title switched on to match.
						subdata.Get<string[]>("title", ref this.battleGains.title);
						this.combatantGains.box.useTitle = true;
						subdata.Get("title", out this.combatantGains.box.title);
					}
				}
			}
			// Handled after the "showGains" and "end" steps, so these values are applied last.
			if(data.Contains<bool>("showVictoryGains") == true)
			{
				data.Get("showVictoryGains", ref this.showBattleGains);
				// The battle gains text settings are read from the "victoryGains" subfile.
				this.battleGains.SetData(data.GetFile("victoryGains"));
			}
		}
		
		/// <summary>
		/// Creates dialogues for loot - collects used data or displays a dialogue.
		/// </summary>
		public override void CollectGains(bool collectLoot, bool collectExp, bool showGains,
			float autoClose, bool autoCloseControlable,
			bool useItemBox, bool itemBoxAddType, string itemBoxID,
			BaseEvent baseEvent, int next)
		{
			// create dialogue
			List<Tuple<BattleGainsTextType, Combatant, string>> dialogue
				= new List<Tuple<BattleGainsTextType, Combatant, string>>();
			
			// money - item - experience - status value gains
			string textMoney = "";
			// Each text collects one line per gain, each ending in "\n". A text stays empty when
			// nothing qualifies, and the battle gains check further down relies on that.
			string textItem = "";
			string textGain = "";
			string textStatusGain = "";
			
			// collected money per currency
			int[] loot = new int[ORK.Currencies.Count];

			if(collectLoot == true)
			{
				// add to item box
				if(useItemBox == true)
				{
					// With an item box, all loot is added to the box in one call. The loop below
					// then only builds the money totals and item lines.
					ORK.Game.Scene.AddToItemBox(itemBoxID, ORK.Battle.Loot.Loot, itemBoxAddType);
				}
				
				for(int i = 0; i < ORK.Battle.Loot.Loot.Count; i++)
				{
					// q is the quantity shown in the item line. With an item box it is the full
					// quantity; otherwise it is what GetAllowedQuantity reports for the leader's
					// inventory.
					int q = (useItemBox == true
						? ORK.Battle.Loot.Loot[i].Quantity
						: ORK.Game.ActiveGroup.Leader.Inventory.GetAllowedQuantity(ORK.Battle.Loot.Loot[i], -1));
					// Without an item box, an entry counts only if AddAccess returns true. A
					// failed add produces no money total and no text.
					if(useItemBox == true
						|| ORK.Game.ActiveGroup.Leader.Inventory.AddAccess(ORK.Battle.Loot.Loot[i], this.showNotification,
							this.showConsole, true) == true)
					{
						if(ORK.Battle.Loot.Loot[i] is MoneyShortcut)
						{
							// Money is summed per currency, indexed by the shortcut ID. For
							// example, drops of 50 and 30 in currency 0 give loot[0] = 80 and a
							// single money line.
							loot[ORK.Battle.Loot.Loot[i].ID] += ORK.Battle.Loot.Loot[i].Quantity;
						}
						else if(ORK.Battle.Loot.Loot[i] is ItemShortcut || ORK.Battle.Loot.Loot[i] is EquipShortcut
							|| ORK.Battle.Loot.Loot[i] is AIBehaviourShortcut || ORK.Battle.Loot.Loot[i] is AIRulesetShortcut
							|| ORK.Battle.Loot.Loot[i] is CraftingRecipeShortcut)
						{
							// Only these shortcut types produce an item line. Any other loot type
							// is still added but is not listed.
							string part = this.battleGains.GetItemText(ORK.Game.ActiveGroup.Leader,
								ORK.Battle.Loot.Loot[i], q);
							// Empty parts are skipped, so a text type that produces nothing adds
							// no blank lines.
							if(part != "")
							{
								textItem += part + "\n";
							}
						}
					}
				}
				// Adds one line for each currency with a positive total, in currency index order.
				for(int i = 0; i < loot.Length; i++)
				{
					if(loot[i] > 0)
					{
						string part = this.battleGains.GetMoneyText(ORK.Game.ActiveGroup.Leader, i, loot[i]);
						if(part != "")
						{
							textMoney += part + "\n";
						}
					}
				}
				
				// Clearing the loot list keeps a later call from adding or listing the same loot
				// again.
				ORK.Battle.Loot.Loot.Clear();
			}
			
			// exp - status - status bonus gains
			if(collectExp == true)
			{
				List<Combatant> list = null;
				// Chooses between the whole group and only the battle members as receivers of
				// experience and status gains.
				if(ORK.BattleEnd.wholePartyExp == true)
				{
					list = ORK.Game.ActiveGroup.GetGroup();
				}
				else
				{
					list = ORK.Game.ActiveGroup.GetBattle();
				}
				
				for(int i = 0; i < list.Count; i++)
				{
					// Hidden members still receive every gain. Only their text lines and dialogues
					// are left out.
					bool sHidden = list[i].Group.IsHiddenMember(list[i]);
					
					// These texts collect this combatant's own gains for its combatant gains
					// dialogue.
					string textCombat = "";
					string textCombat_SNV = "";
					
					// experience
					if(ORK.BattleEnd.deadExp == true || list[i].Status.IsDead == false)
					{
						// Experience is grouped by status value ID. An entry counts when it has no
						// target combatant or when it targets this combatant.
						foreach(KeyValuePair<int, List<ExperienceLoot>> pair in ORK.Battle.Loot.Experience)
						{
							int amount = 0;
							for(int e = 0; e < pair.Value.Count; e++)
							{
								if(pair.Value[e].forCombatant == null || pair.Value[e].forCombatant == list[i])
								{
									// GetExperience is passed the differences between the
									// combatant's level and class level and the entry's base level
									// and class level.
									amount += list[i].Status[pair.Key].Setting.GetExperience(pair.Value[e].experience,
										list[i].Status.Level - pair.Value[e].baseLevel,
										list[i].Class.Level - pair.Value[e].classLevel);
								}
							}
							if(amount > 0)
							{
								// The old value is read before the add, so the texts can show the
								// values before and after.
								int prew = list[i].Status[pair.Key].GetValue();
								// The sum is scaled by ExperienceFactor and truncated to an int;
								// for example, 105 × 1.5 = 157.5 becomes 157.
								amount = (int)(amount * list[i].Status.ExperienceFactor);
								list[i].Status[pair.Key].AddValueAccess(amount, false,
									true, false, false, true, true, null);
								// The same gain is formatted twice: once for the shared battle
								// gains text and once for this combatant's own text.
								string part = this.battleGains.GetExperienceText(list[i], pair.Key, amount,
									prew, list[i].Status[pair.Key].GetValue());
								if(part != "" && sHidden == false)
								{
									textGain += part + "\n";
								}
								part = this.combatantGains.GetExperienceText(list[i], pair.Key, amount,
									prew, list[i].Status[pair.Key].GetValue());
								if(part != "" && sHidden == false)
								{
									textCombat += part + "\n";
								}
							}
						}
					}
					// normal gains
					if(ORK.BattleEnd.deadNormalSV == true || list[i].Status.IsDead == false)
					{
						foreach(KeyValuePair<int, int> pair in ORK.Battle.Loot.NormalStatusValue)
						{
							if(pair.Value > 0)
							{
								// Both the current value and the base value are captured before
								// the gain, because the gain is added to both.
								int prev = list[i].Status[pair.Key].GetValue();
								int prewbase = list[i].Status[pair.Key].GetBaseValue();
								list[i].Status[pair.Key].AddBaseValueAccess(pair.Value);
								list[i].Status[pair.Key].AddValueAccess(pair.Value, false,
									true, false, false, true, true, null);
								string part = this.battleGains.GetNormalStatusValueText(list[i], pair.Key, pair.Value,
									prev, list[i].Status[pair.Key].GetValue(),
									prewbase, list[i].Status[pair.Key].GetBaseValue());
								if(part != "" && sHidden == false)
								{
									textStatusGain += part + "\n";
								}
								part = this.combatantGains.GetNormalStatusValueText(list[i], pair.Key, pair.Value,
									prev, list[i].Status[pair.Key].GetValue(),
									prewbase, list[i].Status[pair.Key].GetBaseValue());
								if(part != "" && sHidden == false)
								{
									textCombat_SNV += part + "\n";
								}
							}
						}
					}
					
					// level
					string levelUp = "";
					// CheckLevelUp fills levelUp with the level up text and returns whether a
					// level up happened.
					bool LevelUp = list[i].Status.CheckLevelUp(ref levelUp);
					
					// combatant gains text
					if(this.showCombatantGains == true && sHidden == false)
					{
						string part = this.combatantGains.GetGainText(list[i],
							textCombat, textCombat_SNV, levelUp, LevelUp);
						if(part != "")
						{
							dialogue.Add(new Tuple<BattleGainsTextType, Combatant, string>(BattleGainsTextType.Combatant,
								list[i], part));
						}
						// With combineLevelUps set, the level up is already part of the combatant
						// gains text. LevelUp is cleared so no separate level up dialogue follows.
						if(this.combatantGains.combineLevelUps == true)
						{
							LevelUp = false;
						}
					}
					
					// level up text
					if(LevelUp == true && this.showLevelUpNotification == true && levelUp != "" && sHidden == false)
					{
						// A level up dialogue needs an actual level up, the setting turned on,
						// non-empty text and a visible combatant.
						dialogue.Add(new Tuple<BattleGainsTextType, Combatant, string>(BattleGainsTextType.LevelUp,
							list[i], levelUp));
					}
				}
				
				// Clearing the collections keeps the same experience and status gains from being
				// applied twice.
				ORK.Battle.Loot.Experience.Clear();
				ORK.Battle.Loot.NormalStatusValue.Clear();
			}
			
			// battle gains dialogue
			if(this.showBattleGains == true
				&& (textMoney != "" || textItem != "" || textGain != "" || textStatusGain != ""))
			{
				// All four collected texts are joined into one battle gains message.
				string diaText = this.battleGains.GetGainText(textMoney, textItem, textGain, textStatusGain);
				if(diaText != "")
				{
					if(this.battleGainsFirst == true)
					{
						// Index 0 puts the battle gains before every combatant and level up entry;
						// Add puts them after all of them.
						dialogue.Insert(0, new Tuple<BattleGainsTextType, Combatant, string>(BattleGainsTextType.Gains,
							null, diaText));
					}
					else
					{
						dialogue.Add(new Tuple<BattleGainsTextType, Combatant, string>(BattleGainsTextType.Gains,
							null, diaText));
					}
				}
			}
			
			// create dialogue instance
			if(showGains == true && dialogue.Count > 0)
			{
				// Any earlier dialogue is closed before the new instance takes its place.
				if(this.dialogueInstance != null)
				{
					this.dialogueInstance.Close();
				}
				this.dialogueInstance = new SimpleLootDialogueChoice(this);
				// The event and its next step are passed on to the dialogue instead of being
				// finished here.
				this.dialogueInstance.Show(dialogue, autoClose, autoCloseControlable, baseEvent, next);
			}
			else if(baseEvent != null)
			{
				// When no dialogue is shown, the event step finishes at once so the event can go
				// on.
				baseEvent.StepFinished(next);
			}
		}
		
		/// <summary>
		/// Closes all dialogues.
		/// </summary>
		public override void Close()
		{
			// Does nothing when no dialogue is open.
			if(this.dialogueInstance != null)
			{
				this.dialogueInstance.Close();
			}
		}
		
		/// <summary>
		/// Called when the given dialogue instance was closed.
		/// </summary>
		/// <param name="instance">Closed dialogue instance.</param>
		public void Closed(SimpleLootDialogueChoice instance)
		{
			// The identity check keeps a late Closed call from an older, replaced instance from
			// clearing the newer one.
			if(this.dialogueInstance == instance)
			{
				this.dialogueInstance = null;
			}
		}
	}
}
