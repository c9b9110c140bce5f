/*
 * Holds the display state of one owner combatant: batched change events, the HUD instances opened
 * for its faction, a rotating status-effect index, a color fade or blink, the chosen portrait,
 * queued battle info boxes and flying text positions per setting. Callers bump the MarkChange
 * counters as state changes, then call FireChanged, which raises each marked event once and resets
 * its counter. Tick drives the per-frame work: it advances the fade and the effect rotation and,
 * while the owner has a game object, runs Check on an interval and updates each HUD's visibility.
 * Portrait prefab wrappers are cached per portrait and dropped whenever the portrait index
 * changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.UI;

namespace MivoDor.Combatants
{
	public class CombatantUI : IPortraitContent
	{
		Combatant owner;
		
		/// <summary>
		/// Counters rather than flags, so any number of marks between two FireChanged calls
		/// collapse into one event of each kind.
		/// </summary>
		int markChange = 0;
		int markChangeInventory = 0;
		int markChangeShortcuts = 0;
		int markChangeReuseTime = 0;
		int markChangeEffectTime = 0;
		
		List<CombatantSingleHUDInstance> hudInstances =
			new List<CombatantSingleHUDInstance>();
		/// <summary>
		/// Realtime at which the next Check is due; zero means Check runs on the next Tick.
		/// </summary>
		float lastCheckTime = 0.0f;
		/// <summary>
		/// Open overwrites this with the owner's faction ID, and Check compares against it to spot
		/// a faction change.
		/// </summary>
		int lastFaction = -2;
		
		bool isEnemyOfPlayer = false;
		
		/// <summary>
		/// Position in the HUD effect rotation; effectTime counts down the seconds until the next
		/// step.
		/// </summary>
		int effectIndex = 0;
		float effectTime = 0.0f;
		
		Color color = new Color(1, 1, 1, 1);
		Color colorStart = new Color(1, 1, 1, 1);
		FadeColorSettings fade;
		float colorTime = 0.0f;
		float colorTime2 = 0.0f;
		/// <summary>
		/// Fade phase: 0 idle, 1 fading away from colorStart, 2 reverting toward it; colorTime2 is
		/// half of the fade time, so each phase gets half.
		/// </summary>
		int colorState = 0;
		bool isBlinking = false;
		
		int portraitIndex = 0;
		
		List<GUIBox> battleInfo;

		Dictionary<FlyingTextPositionSettings,
			FlyingTextPositionIndex> flyingTextPositions;

		
		/// <summary>
		/// Created lazily in GetPortrait, with one wrapper per portrait, and cleared when
		/// PortraitIndex changes.
		/// </summary>
		Dictionary<CombatantPrefabViewPortrait,
			MivoDor.UI.PrefabViewCombatant> portraitPrefabWrapper;

		Notify changedHandler;
		Notify inventoryChangedHandler;
		Notify shortcutsChangedHandler;
		Notify reuseTimeChangedHandler;
		Notify effectTimeChangedHandler;
		Notify beforeTargetChangedHandler;
		Notify afterTargetChangedHandler;
		
		/// <summary>
		/// The events forward to private delegate fields so this class can null-check and raise
		/// them itself.
		/// </summary>
		public event Notify Changed
		{
			add { changedHandler += value; }
			remove { changedHandler -= value; }
		}

		public event Notify InventoryChanged
		{
			add { inventoryChangedHandler += value; }
			remove { inventoryChangedHandler -= value; }
		}

		public event Notify ShortcutsChanged
		{
			add { shortcutsChangedHandler += value; }
			remove { shortcutsChangedHandler -= value; }
		}

		public event Notify ReuseTimeChanged
		{
			add { reuseTimeChangedHandler += value; }
			remove { reuseTimeChangedHandler -= value; }
		}

		public event Notify EffectTimeChanged
		{
			add { effectTimeChangedHandler += value; }
			remove { effectTimeChangedHandler -= value; }
		}

		public event Notify BeforeTargetChange
		{
			add { beforeTargetChangedHandler += value; }
			remove { beforeTargetChangedHandler -= value; }
		}
		
		public event Notify AfterTargetChange
		{
			add { afterTargetChangedHandler += value; }
			remove { afterTargetChangedHandler -= value; }
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CombatantUI"/> class.
		/// </summary>
		/// <param name='owner'>Owner.</param>
		public CombatantUI(Combatant owner)
		{
			this.owner = owner;
			// owner must be assigned first, because picking a portrait reads
			// owner.Setting.portraitSet.
			this.RandomPortraitIndex();
		}

		public void MarkChange()
		{
			this.markChange++;
		}
		
		public void MarkChangeInventory()
		{
			this.markChangeInventory++;
		}
		
		public void MarkChangeShortcuts()
		{
			this.markChangeShortcuts++;
		}
		
		public void MarkChangeReuseTime()
		{
			this.markChangeReuseTime++;
		}
		
		public void MarkChangeEffectTime()
		{
			this.markChangeEffectTime++;
		}
		
		/// <summary>
		/// Each counter is reset before its handler runs, so a handler that marks its own kind
		/// again stays pending until the next call, while a mark of a kind checked further down is
		/// raised in this same call.
		/// </summary>
		public void FireChanged()
		{
			if(this.markChange > 0)
			{
				this.markChange = 0;
				
				if(this.changedHandler != null)
				{
					this.changedHandler();
				}
			}
			
			if(this.markChangeInventory > 0)
			{
				this.markChangeInventory = 0;
				
				if(this.inventoryChangedHandler != null)
				{
					this.inventoryChangedHandler();
				}
			}
			
			if(this.markChangeShortcuts > 0)
			{
				this.markChangeShortcuts = 0;
				
				if(this.shortcutsChangedHandler != null)
				{
					this.shortcutsChangedHandler();
				}
			}
			
			if(this.markChangeReuseTime > 0)
			{
				this.markChangeReuseTime = 0;
				
				if(this.reuseTimeChangedHandler != null)
				{
					this.reuseTimeChangedHandler();
				}
			}
			
			if(this.markChangeEffectTime > 0)
			{
				this.markChangeEffectTime = 0;
				
				if(this.effectTimeChangedHandler != null)
				{
					this.effectTimeChangedHandler();
				}
			}
		}
		
		/// <summary>
		/// Target change events are raised at once, with no counter.
		/// </summary>
		public void FireBeforeTargetChange()
		{
			if(this.beforeTargetChangedHandler != null)
			{
				this.beforeTargetChangedHandler();
			}
		}
		
		public void FireAfterTargetChange()
		{
			if(this.afterTargetChangedHandler != null)
			{
				this.afterTargetChangedHandler();
			}
		}
		
		public void Tick()
		{
			this.DoFade();
			this.NextEffect();
			
			// Fade and effect rotation advance even without a game object; HUD work needs one.
			if(this.owner.Object.GameObject != null)
			{
				// tick
				if(this.lastCheckTime == 0.0f || this.lastCheckTime <= Time.realtimeSinceStartup)
				{
					this.Check();
				}
	
				if(this.hudInstances.Count > 0)
				{
					for(int n = 0; n < this.hudInstances.Count; n++)
					{
						// The instance field is passed by ref so the HUD settings can update the
						// range status in place.
						this.hudInstances[n].HUDSettings.CheckPlayerRangeStatus(this.owner, ref this.hudInstances[n].inPlayerRange);
						
						this.hudInstances[n].visible = this.owner.Object.Renderer != null && this.owner.Object.IsVisible
							&& this.hudInstances[n].inPlayerRange && this.hudInstances[n].HUDSettings.CheckCombatant(this.owner);
						
						this.hudInstances[n].Tick();
						
						// A HUD that asks for an individual reset is linked to the owner again.
						if(this.hudInstances[n].ResetIndividual)
						{
							this.hudInstances[n].SetCombatant(this.owner);
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears the huds and clears the list.
		/// </summary>
		public void Clear()
		{
			// Each HUD is closed before the list is emptied.
			for(int n = 0; n < this.hudInstances.Count; n++)
			{
				this.hudInstances[n].CloseHUD();
			}
			
			this.hudInstances.Clear();
		}
		
		/// <summary>
		/// Reloads the huds and links combatant.
		/// </summary>
		public void Open()
		{
			// copy needed settings
			this.lastFaction = this.owner.Group.FactionID;
			
			// Open replaces the list outright, so existing HUDs should be cleared first, as Check
			// does.
			this.hudInstances = ORK.HUDs.CreateIndividualCombatantHUDs(this.lastFaction);
			
			// asign this combatant
			for(int n = 0; n < this.hudInstances.Count; n++)
			{
				this.hudInstances[n].SetCombatant(this.owner);
			}
		}
		
		/// <summary>
		/// Reloads huds if needed.
		/// </summary>
		public void Check()
		{
			// If the renderer is missing, disabled or inactive, the first enabled, active renderer
			// under the root (inactive children skipped) replaces it; if none is found the old one
			// stays.
			if ((owner.Object.Renderer == null || !owner.Object.Renderer.enabled)
				|| !owner.Object.Renderer.gameObject.activeInHierarchy)
			{
				Renderer[] Renderers = owner.Object.GameObject.transform.root.GetComponentsInChildren<Renderer>(false);
				if (Renderers != null)
				{
					for (int i = 0; i < Renderers.Length; i++)
					{
						if (Renderers[i] != null && Renderers[i] != owner.Object.Renderer
							&& Renderers[i].enabled && Renderers[i].gameObject.activeInHierarchy)
						{
							owner.Object.Renderer = Renderers[i];
							break;
						}
					}
				}
			}
			
			// For example, at realtime 10.0 with a hudCheckTime of 0.5, the next check falls due
			// at 10.5.
			this.lastCheckTime = Time.realtimeSinceStartup + ORK.GUI.Settings.hudCheckTime;
			
			// Hostility is judged against the leader of the active group.
			bool en = owner.IsEnemy(ORK.Game.ActiveGroup.Leader);
			
			// check faction
			if(this.lastFaction != owner.Group.FactionID
				|| this.isEnemyOfPlayer != en)
			{
				this.lastFaction = owner.Group.FactionID;
				this.isEnemyOfPlayer = en;
				
				// A new faction or hostility rebuilds the HUDs from scratch, then pending change
				// events are raised.
				this.Clear();
				
				this.Open();
				
				this.FireChanged();
			}
		}
		
		/// <summary>
		/// Next the effect if needed.
		/// </summary>
		public void NextEffect()
		{
			// Rotation runs only with more than one effect, but wraps at the HUD effect count.
			// With a hudSETime of 2 and three HUD effects the index goes 0, 1, 2, 0, stepping
			// every 2 seconds; effectTime starts at 0, so the first step is immediate. FireChanged
			// here raises only already-marked events, since the step marks nothing.
			if(this.owner.Status.Effects.Count > 1)
			{
				this.effectTime -= Time.deltaTime;
				if(this.effectTime <= 0.0f)
				{
					this.effectIndex++;
					
					if(this.effectIndex >= this.owner.Status.Effects.GetHUDEffectsCount())
					{
						this.effectIndex = 0;
					}
					
					this.effectTime = ORK.GUI.Settings.hudSETime;
					
					this.FireChanged();
				}
			}
		}

		public int EffectIndex
		{
			get { return this.effectIndex; }
			// Values at or past the HUD effect count reset to 0; negative values are kept.
			set
			{
				this.effectIndex = value;
				
				if(this.effectIndex >= this.owner.Status.Effects.GetHUDEffectsCount())
				{
					this.effectIndex = 0;
				}
			}
		}
		
		public Color Color
		{
			get { return this.color; }
		}
		
		public bool IsFading()
		{
			return this.colorState > 0 && this.fade != null;
		}
		
		/// <summary>
		/// A null fade leaves the color white and the state idle. With a fade time of 1.0 each
		/// phase lasts 0.5 seconds.
		/// </summary>
		public void StartFade(FadeColorSettings f, bool blink)
		{
			this.fade = f;
			this.isBlinking = blink;
			this.colorState = 0;
			
			this.color = new Color(1, 1, 1, 1);
			
			this.colorStart = this.color;
			if(this.fade != null)
			{
				this.fade.GetStart(ref this.colorStart);
				
				this.color = this.colorStart;
				
				this.colorTime = 0.0f;
				this.colorTime2 = this.fade.time/2;
				this.colorState = 1;
			}
		}
		
		public void StopFade()
		{
			this.colorState = 0;
			this.fade = null;
			this.color = new Color(1, 1, 1, 1);
		}
		
		/// <summary>
		/// Do a color fade in/back.
		/// </summary>
		private void DoFade()
		{
			// Fade and RevertFade report when their phase is done; blinking then loops back to
			// phase 1, otherwise the fade ends.
			if(this.colorState == 1)
			{
				this.colorTime += Time.deltaTime;
				
				if(this.fade.Fade(ref this.color, this.colorStart, this.colorTime, this.colorTime2))
				{
					this.colorState = 2;
					this.colorTime = 0.0f;
				}
			}
			else if(this.colorState == 2)
			{
				this.colorTime += Time.deltaTime;
				
				if(this.fade.RevertFade(ref this.color, this.colorStart, this.colorTime, this.colorTime2))
				{
					if(this.isBlinking)
					{
						this.colorState = 1;
						this.colorTime = 0.0f;
					}
					else
					{
						this.colorState = 0;
						this.fade = null;
					}
				}
			}
		}
		
		public int PortraitIndex
		{
			get { return this.portraitIndex; }
			set
			{
				// Setting the same value keeps the cached wrappers; out-of-range values become 0,
				// e.g. 5 with three portraits.
				if(this.portraitIndex != value)
				{
					this.portraitIndex = value;

					// check index
					if(this.portraitIndex < 0 || this.portraitIndex >= this.owner.Setting.portraitSet.Length)
					{
						// set to 0
						this.portraitIndex = 0;
					}

					// clear prefab instances
					if(this.portraitPrefabWrapper != null)
					{
						this.portraitPrefabWrapper.Clear();
					}
				}
			}
		}
		
		public void RandomPortraitIndex()
		{
			// need random value
			if(this.owner.Setting.portraitSet.Length > 1)
			{
				// The int overload excludes the upper bound, giving 0 up to Length - 1.
				this.PortraitIndex = UnityEngine.Random.Range(0, this.owner.Setting.portraitSet.Length);
			}
			else
			{
				this.PortraitIndex = 0;
			}
		}

		public IPortrait GetPortrait(int typeID)
		{
			CombatantPrefabViewPortrait p = null;
			
			// With an empty portrait set p stays null and null is returned.
			if(this.portraitIndex >= 0 && this.portraitIndex < this.owner.Setting.portraitSet.Length)
			{
				p = CombatantPrefabViewPortrait.GetPortrait(typeID,
					this.owner.Setting.portraitSet[this.portraitIndex].portrait);
			}
			
			// Only portraits that accept a prefab are wrapped; the wrapper is reused, but its
			// prefab is fetched again on every call, and the value left in pi is not read.
			if(p != null && p.CanSetPrefab)
			{
				int pi = -1;

				if(this.portraitPrefabWrapper == null)
				{
					this.portraitPrefabWrapper = new Dictionary<
						CombatantPrefabViewPortrait,
						MivoDor.UI.PrefabViewCombatant>();
				}
				
				if(this.portraitPrefabWrapper.ContainsKey(p))
				{
					PrefabViewCombatant pw = this.portraitPrefabWrapper[p];
					
					// update prefab
					pw.SetPrefab(this.owner.Setting.GetPrefab(this.owner, ref pi));
					
					return pw;
				}
				else
				{
					PrefabViewCombatant pw = new MivoDor.UI.PrefabViewCombatant(this.owner, p);
					
					this.portraitPrefabWrapper.Add(p, pw);
					
					// update prefab
					pw.SetPrefab(this.owner.Setting.GetPrefab(this.owner, ref pi));
					
					return pw;
				}
			}

			// no replacement
			return p;
		}

		public GUIBox BattleInfo
		{
			get
			{
				// Returns the first queued box, or null when none is queued.
				if(this.battleInfo != null && this.battleInfo.Count > 0)
				{
					return this.battleInfo[0];
				}
				return null;
			}
			set
			{
				if(this.battleInfo == null)
				{
					this.battleInfo = new List<GUIBox>();
				}
				
				// The new box is handed, with the list and the battle text queue setting, to the
				// GUI's notification handling.
				ORK.GUI.AddNotification(this.battleInfo, value, ORK.BattleTexts.queueInfos);
			}
		}

		public FlyingTextPositionIndex GetFlyingTextPositionIndex(
			FlyingTextPositionSettings settings)
		{
			if(this.flyingTextPositions == null)
			{
				this.flyingTextPositions = new Dictionary
					<FlyingTextPositionSettings, FlyingTextPositionIndex>();
			}
			
			FlyingTextPositionIndex index;
			
			// Each settings object gets one index object, so repeated calls with the same settings
			// share it.
			if(!this.flyingTextPositions.TryGetValue(settings, out index))
			{
				index = new FlyingTextPositionIndex();
				this.flyingTextPositions.Add(settings, index);
			}
			
			return index;
		}
	}
}
