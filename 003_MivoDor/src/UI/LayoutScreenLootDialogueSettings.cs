using UnityEngine;
using System;
using System.Collections.Generic;

using MivoDor;
using MivoDor.Events;

namespace MivoDor.UI
{
	/// <summary>
	/// Runs one loot screen: it creates the outcome, loot, combatant and custom loot boxes in
	/// display index order, and finishes the event step once all of them are closed and no content
	/// is left.
	/// </summary>
	public class LayoutScreenLootDialogueChoice : BaseData, IChoice, IChoiceSimple
	{
		/// <summary>
		/// A refernce to the settings.
		/// </summary>
		private LayoutScreenLootDialogueSettings settings;
		/// <summary>
		/// The box displaying the outcome message.
		/// </summary>
		private GUIBox outcomeBox;
		/// <summary>
		/// The outcome's background box images.
		/// </summary>
		private GUIBox[] outcomeBackground;

		/// <summary>
		/// A list of the generated loot boxes.
		/// </summary>
		private List<GUIBox> lootBoxes = new List<GUIBox>();
		/// <summary>
		/// The loot's background box images.
		/// </summary>
		private GUIBox[] lootBackground;

		/// <summary>
		/// A list of the generated battle gains boxes.
		/// </summary>
		private List<GUIBox> combatantBoxes = new List<GUIBox>();
		/// <summary>
		/// The combatant gains' background box images.
		/// </summary>
		private GUIBox[] combatantBackground;

		/// <summary>
		/// A list of the generated custom loot boxes.
		/// </summary>
		private List<GUIBox> customLootBoxes = new List<GUIBox>();
		/// <summary>
		/// The custom loot's background box images.
		/// </summary>
		private GUIBox[] customLootBackground;

		/// <summary>
		/// The event.
		/// </summary>
		private BaseEvent baseEvent;
		/// <summary>
		/// The event's next step.
		/// </summary>
		private int next = -1;

		/// <summary>
		/// A list of items, equipment and other loot that have been gained.
		/// </summary>
		private List<IShortcut> collectedLoot;
		/// <summary>
		/// A list of currencies that have been gained.
		/// </summary>
		private List<MoneyShortcut> collectedCurrency;
		/// <summary>
		/// A list of texts.
		/// </summary>
		private List<Tuple<BattleGainsTextType, Combatant, String>> combatantTexts;
		/// <summary>
		/// A list of custom loot.
		/// </summary>
		private List<CustomLootShortcut> customLoot;

		/// <summary>
		/// The auto close time (-1 == no auto close).
		/// </summary>
		private float autoClose = -1;
		/// <summary>
		/// True to prevent the user from interrupting the auto close.
		/// </summary>
		private bool autoCloseBlockAccept = true;
		/// <summary>
		/// The time until the loot dialogue is closed (-1: closed normally).
		/// </summary>
		private float autoCloseTime = -1f;

		/// <summary>
		/// The currently showing display index (1, 2 or 3).
		/// </summary>
		private int displayIndex = 0;
		/// <summary>
		/// The current delay.
		/// </summary>
		private float delay = 0f;


		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="settings">Settings.</param>
		public LayoutScreenLootDialogueChoice(LayoutScreenLootDialogueSettings settings)
		{
			this.settings = settings;
		}


		#region Content

		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.UI.LayoutScreenLootDialogueChoice"/> has content.
		/// </summary>
		/// <value><c>true</c> if has content; otherwise, <c>false</c>.</value>
		public bool HasContent
		{
			get
			{
				// customLoot may be null when custom loot notifications are off; the other three
				// lists are always set by Show.
				return (collectedLoot.Count > 0 || collectedCurrency.Count > 0 ||
					combatantTexts.Count > 0 || (customLoot != null && customLoot.Count > 0));
			}
		}

		#endregion


		#region Tick

		/// <summary>
		/// The tick function.
		/// </summary>
		/// <returns>The tick result.</returns>
		/// <param name="origin">The origin.</param>
		public bool Tick(GUIBox origin)
		{
			return BoxTick(origin);
		}

		/// <summary>
		/// The tick function when unfocused.
		/// </summary>
		/// <returns>The tick result.</returns>
		/// <param name="origin">The origin.</param>
		public bool UnfocusedTick(GUIBox origin)
		{
			return BoxTick(origin);
		}

		public bool NotControlableTick(GUIBox origin)
		{
			return BoxTick(origin);
		}

		/// <summary>
		/// Only the leading box (see IsBox) handles accept input and counts down the auto close, so
		/// one press or one timer acts for the whole screen.
		/// </summary>
		private bool BoxTick(GUIBox origin)
		{
			if (this.IsBox(origin))
			{
				// Accept input is ignored while an auto close is running that blocks accept; with
				// no auto close (negative value) accept always works.
				if ((this.autoClose < 0 || !this.autoCloseBlockAccept) &&
					origin.Controls.AcceptKey.GetButton() && ORK.Control.CheckAcceptAllowed())
				{
					origin.Audio.PlayAccept();
					this.Accepted();
					return true;
				}
				if (this.autoCloseTime > 0)
				{
					this.autoCloseTime -= ORK.Core.GUITimeDelta;
					if (this.autoCloseTime <= 0)
					{
						this.Close(false);
						return true;
					}
				}
			}
			// Returning false only for the outcome box keeps it as the box taking input; all other
			// boxes report true.
			return !(object.ReferenceEquals(this.outcomeBox, origin));
		}

		/// <summary>
		/// Gets a value determining whether this is a box of this instance.
		/// </summary>
		/// <returns><c>true</c>, if box was ised, <c>false</c> otherwise.</returns>
		/// <param name="origin">Origin.</param>
		private bool IsBox(GUIBox origin)
		{
			if (this.outcomeBox != null)
			{
				return object.ReferenceEquals(this.outcomeBox, origin);
			}
			else if (this.lootBoxes.Count > 0)
			{
				return object.ReferenceEquals(this.lootBoxes[0], origin);
			}
			else if (this.combatantBoxes.Count > 0)
			{
				return object.ReferenceEquals(this.combatantBoxes[0], origin);
			}
			else if (this.customLootBoxes.Count > 0)
			{
				return object.ReferenceEquals(this.customLootBoxes[0], origin);
			}
			return false;
		}


		/// <summary>
		/// Accepteds the dialogue.
		/// </summary>
		private void Accepted()
		{
			// A first accept only skips boxes still waiting on their delayed fade-in; the screen
			// closes only on a later accept once all boxes are shown.
			bool close = true;
			for (int n = 0; n < this.lootBoxes.Count; n++)
			{
				if (this.lootBoxes[n].CancelDelayInitIn())
				{
					close = false;
				}
			}
			for (int n = 0; n < this.combatantBoxes.Count; n++)
			{
				if (this.combatantBoxes[n].CancelDelayInitIn())
				{
					close = false;
				}
			}
			for (int n = 0; n < this.customLootBoxes.Count; n++)
			{
				if (this.customLootBoxes[n].CancelDelayInitIn())
				{
					close = false;
				}
			}

			if (close)
			{
				// Any box that still handles the accept itself, for example by turning a page,
				// keeps the screen open for this press.
				if (this.outcomeBox != null && this.outcomeBox.Content.ExternalOk())
				{
					close = false;
				}

				for (int n = 0; n < this.lootBoxes.Count; n++)
				{
					if (this.lootBoxes[n].Content.ExternalOk())
					{
						close = false;
					}
				}
				for (int n = 0; n < this.combatantBoxes.Count; n++)
				{
					if (this.combatantBoxes[n].Content.ExternalOk())
					{
						close = false;
					}
				}
				for (int n = 0; n < this.customLootBoxes.Count; n++)
				{
					if (this.customLootBoxes[n].Content.ExternalOk())
					{
						close = false;
					}
				}

				if (close)
				{
					this.Close(false);
				}
			}
		}

		#endregion


		#region IChoice

		public bool ShowOKButton(GUIBox origin)
		{
			return (object.ReferenceEquals(this.outcomeBox, origin) &&
				(this.autoClose < 0 || !this.autoCloseBlockAccept) &&
				this.settings.outcomeNotification.showOkButton);
		}

		public bool ShowCancelButton(GUIBox origin)
		{
			return false;
		}

		public bool IsOKButtonActive(GUIBox origin)
		{
			return (object.ReferenceEquals(this.outcomeBox, origin) &&
				(this.autoClose < 0 || !this.autoCloseBlockAccept));
		}

		public bool IsCancelButtonActive(GUIBox origin)
		{
			return false;
		}

		public void Show(List<IShortcut> collectedLoot, List<MoneyShortcut> collectedCurrency, List<Tuple<BattleGainsTextType, Combatant, String>> texts,
			List<CustomLootShortcut> customLoot, float autoClose, bool autoCloseBlockAccept, BaseEvent baseEvent, int next)
		{
			this.collectedLoot = collectedLoot;
			this.collectedCurrency = collectedCurrency;
			this.combatantTexts = texts;
			this.customLoot = customLoot;
			this.autoClose = autoClose;
			this.autoCloseBlockAccept = autoCloseBlockAccept;
			this.baseEvent = baseEvent;
			this.next = next;

			// Display indexes run 1 to 3; each category shows when its configured index matches
			// the current one.
			this.displayIndex = 1;

			this.Show();
		}

		public void Show()
		{
			if (this.settings.showOutcomeNotification)
			{
				if (this.outcomeBox == null)
				{
					this.outcomeBackground = BackgroundImage.Init(this.settings.outcomeNotification.background);
					this.outcomeBox = ORK.GUIBoxes.Create(this.settings.outcomeNotification.boxID);
					this.outcomeBox.focusable = false;
					this.outcomeBox.Content = new DialogueContent(this.settings.outcomeNotification.text[ORK.Game.Language],
						this.settings.outcomeNotification.useTitle ? this.settings.outcomeNotification.title[ORK.Game.Language] : "", null, this);
					this.outcomeBox.InitIn();
				}
			}

			// When a shown category waits, later indexes are held back until its boxes close, and
			// Closed calls Show again to continue.
			bool wait = false;

			if (this.settings.lootNotification.displayIndex == this.displayIndex)
			{
				this.ShowLoot();
				if (this.lootBoxes.Count > 0 && this.settings.lootNotification.wait)
				{
					wait = true;
				}
			}
			if (this.settings.combatantGains.displayIndex == this.displayIndex)
			{
				this.ShowCombatantGains();
				if (this.combatantBoxes.Count > 0 && this.settings.combatantGains.wait)
				{
					wait = true;
				}
			}
			if (this.settings.customLootNotification.displayIndex == this.displayIndex)
			{
				this.ShowCustomLoot();
				if (this.customLootBoxes.Count > 0 && this.settings.customLootNotification.wait)
				{
					wait = true;
				}
			}

			if (this.autoClose >= 0)
			{
				// The auto close counts from when the last box of this pass appears, e.g. a 2 s
				// delay plus 3 s auto close closes after 5 s.
				this.autoCloseTime = this.delay + this.autoClose;
			}

			if (this.settings.blockFocus)
			{
				ORK.GUI.FocusBlocked = true;
			}

			// Without a wait, the next index is shown at once by recursion, at most up to index 3,
			// so every category of this pass shares one delay timeline.
			if (!wait && this.displayIndex < 3)
			{
				this.displayIndex++;
				this.Show();
			}
			else
			{
				// The delay is reset once a pass stops, so the next pass after a wait starts
				// timing from zero.
				this.delay = 0;
			}
		}

		private void ShowLoot()
		{
			if (this.settings.showLootNotification)
			{
				// Boxes are built only once per pass; existing loot boxes mean this category is
				// still on screen.
				if (this.lootBoxes.Count == 0 && (this.collectedLoot.Count > 0 || this.collectedCurrency.Count > 0))
				{
					// With addDelay the loot delay adds to the delay of earlier categories;
					// otherwise it replaces it and counts from the screen's start.
					if (this.settings.lootNotification.addDelay)
					{
						this.delay += this.settings.lootNotification.delay;
					}
					else
					{
						this.delay = this.settings.lootNotification.delay;
					}
					this.lootBackground = BackgroundImage.Init(this.settings.lootNotification.background, this.delay);
					LayoutScreenLootBox box = this.settings.lootNotification.loot;
					HUDSetting hudSetting = ORK.HUDs.Get(box.hudID);
					// Loot boxes need a tooltip HUD; without one no item boxes are made but the
					// list is still cleared below.
					TooltipHUDSetting tsetting = (hudSetting != null ? hudSetting.settings as TooltipHUDSetting : null);
					GUIBaseLayout layout = box.layout.GetScreen();

					//items
					if (this.collectedLoot.Count > 0 && tsetting != null)
					{
						for (int n = 0; n < this.collectedLoot.Count; n++)
						{
							GUIBox guiBox = ORK.GUIBoxes.Create(box.boxID);
							guiBox.focusable = false;
							guiBox.Content = new TooltipHUDContent(hudSetting, tsetting, this.collectedLoot[n], box.showTooltip, box.GetQuantityFader());
							guiBox.Content.ControlInterface = this;
							guiBox.Layout = layout;
							guiBox.InitIn(this.delay);
							this.lootBoxes.Add(guiBox);

							if (this.settings.lootNotification.timeBetween > 0)
							{
								this.delay += this.settings.lootNotification.timeBetween;
							}
						}
					}
					// Clearing the shown content lets HasContent turn false, which is what ends
					// the screen in Closed.
					this.collectedLoot.Clear();

					//currency
					if (this.collectedCurrency.Count > 0)
					{
						// Currency uses the item box settings unless its own settings are enabled.
						if (this.settings.lootNotification.ownCurrency)
						{
							box = this.settings.lootNotification.currency;
							hudSetting = ORK.HUDs.Get(box.hudID);
							tsetting = (hudSetting != null ? hudSetting.settings as TooltipHUDSetting : null);
							layout = box.layout.GetScreen();
						}
						if (tsetting != null)
						{
							for (int n = 0; n < this.collectedCurrency.Count; n++)
							{
								GUIBox guiBox = ORK.GUIBoxes.Create(box.boxID);
								guiBox.focusable = false;
								guiBox.Content = new TooltipHUDContent(hudSetting, tsetting, this.collectedCurrency[n], box.showTooltip, box.GetQuantityFader());
								guiBox.Content.ControlInterface = this;
								guiBox.Layout = layout;
								guiBox.InitIn(this.delay);
								this.lootBoxes.Add(guiBox);

								if (this.settings.lootNotification.timeBetween > 0)
								{
									this.delay += this.settings.lootNotification.timeBetween;
								}
							}
						}
					}
					this.collectedCurrency.Clear();
					// The last box added one timeBetween too many, which is removed here so the
					// next category starts right after the last box, e.g. 3 boxes 0.5 s apart end
					// at +1.0 s, not +1.5 s.
					if (this.lootBoxes.Count > 0 && this.settings.lootNotification.timeBetween > 0)
					{
						this.delay -= this.settings.lootNotification.timeBetween;
					}
				}
			}
		}

		private void ShowCombatantGains()
		{
			if (this.settings.showCombatantGains)
			{
				if (this.combatantBoxes.Count == 0 && this.combatantTexts.Count > 0)
				{
					if (this.settings.combatantGains.addDelay)
					{
						this.delay += this.settings.combatantGains.delay;
					}
					else
					{
						this.delay = this.settings.combatantGains.delay;
					}
					this.combatantBackground = BackgroundImage.Init(this.settings.combatantGains.background, this.delay);
					GUIBaseLayout layout = this.settings.combatantGains.layout.GetScreen();
					for (int n = 0; n < this.combatantTexts.Count; n++)
					{
						String text = "";
						IPortrait portrait = null;
						CombatantHUDWrapper data = null;
						GUIBox guiBox = null;
						// Each combatant text becomes either a gains box or a level-up box, each
						// with its own GUI box setting; other text types are skipped.
						if (BattleGainsTextType.Combatant == this.combatantTexts[n].Item1)
						{
							guiBox = ORK.GUIBoxes.Create(this.settings.combatantGains.box.guiBoxID);
							this.settings.combatantGains.box.GetDialogueContent(this.combatantTexts[n].Item2, out text, out portrait, out data);
						}
						else if (BattleGainsTextType.LevelUp == this.combatantTexts[n].Item1)
						{
							guiBox = ORK.GUIBoxes.Create(this.settings.levelUpNotification.guiBoxID);
							this.settings.levelUpNotification.GetDialogueContent(this.combatantTexts[n].Item2, out text, out portrait, out data);
						}
						if (guiBox != null)
						{
							DialogueContent guiContent = new DialogueContent(this.combatantTexts[n].Item3, text, null, this, 0, portrait);
							guiContent.Data = data;
							guiBox.Content = guiContent;
							guiBox.focusable = false;
							guiBox.Layout = layout;
							guiBox.InitIn(this.delay);
							this.combatantBoxes.Add(guiBox);

							if (this.settings.combatantGains.timeBetween > 0)
							{
								this.delay += this.settings.combatantGains.timeBetween;
							}
						}
					}
					this.combatantTexts.Clear();
				}
			}
		}

		private void ShowCustomLoot()
		{
			if (this.settings.showCustomLootNotification)
			{
				// customLoot is only read when custom loot notifications are on, so it is not null
				// here.
				if (this.customLootBoxes.Count == 0 && this.customLoot.Count > 0)
				{

					if (this.settings.customLootNotification.addDelay)
					{
						this.delay += this.settings.customLootNotification.delay;
					}
					else
					{
						this.delay = this.settings.customLootNotification.delay;
					}
					this.customLootBackground = BackgroundImage.Init(this.settings.customLootNotification.background, this.delay);
					LayoutScreenLootBox box = this.settings.customLootNotification.loot;
					HUDSetting hudSetting = ORK.HUDs.Get(box.hudID);
					TooltipHUDSetting tsetting = (hudSetting != null ? hudSetting.settings as TooltipHUDSetting : null);
					GUIBaseLayout layout = box.layout.GetScreen();

					//custom loot
					if (this.customLoot.Count > 0 && tsetting != null)
					{
						for (int n = 0; n < this.customLoot.Count; n++)
						{
							GUIBox guiBox = ORK.GUIBoxes.Create(box.boxID);
							guiBox.focusable = false;
							guiBox.Content = new TooltipHUDContent(hudSetting, tsetting, this.customLoot[n], box.showTooltip, box.GetQuantityFader());
							guiBox.Content.ControlInterface = this;
							guiBox.Layout = layout;
							guiBox.InitIn(this.delay);
							this.customLootBoxes.Add(guiBox);

							if (this.settings.customLootNotification.timeBetween > 0)
							{
								this.delay += this.settings.customLootNotification.timeBetween;
							}
						}
					}
					this.customLoot.Clear();
					if (this.customLootBoxes.Count > 0 && this.settings.customLootNotification.timeBetween > 0)
					{
						this.delay -= this.settings.customLootNotification.timeBetween;
					}
				}
			}
		}

		/// <summary>
		/// Called when this choice gains the focus.
		/// </summary>
		/// <param name="origin">The GUI box witch uses the instance of this choice.</param>
		public void FocusGained(GUIBox origin)
		{
		}

		/// <summary>
		/// Called when this choice loses the focus.
		/// </summary>
		/// <param name="origin">The GUI box witch uses the instance of this choice.</param>
		public void FocusLost(GUIBox origin)
		{
		}

		/// <summary>
		/// Called when the player clicks on the GUI box outside of a choice.
		/// </summary>
		/// <param name="origin">The GUI box witch uses the instance of this choice.</param>
		public void OutOfBoxClick(GUIBox origin)
		{
		}

		/// <summary>
		/// Removes the closed box from whichever list holds it; once all loot, combatant and custom
		/// boxes are gone, the next waiting pass is shown, or, with nothing left and the outcome
		/// box closed, the focus block is lifted and the event continues.
		/// </summary>
		public void Closed(GUIBox origin)
		{
			if (object.ReferenceEquals(this.outcomeBox, origin))
			{
				this.outcomeBox = null;
			}
			else
			{
				this.lootBoxes.Remove(origin);
				this.combatantBoxes.Remove(origin);
				this.customLootBoxes.Remove(origin);
			}

			if (this.lootBoxes.Count == 0 && this.combatantBoxes.Count == 0 && this.customLootBoxes.Count == 0)
			{
				if (!this.HasContent)
				{
					if (this.outcomeBox == null)
					{
						if (this.settings.blockFocus)
						{
							ORK.GUI.FocusBlocked = false;
						}
						if (this.baseEvent != null)
						{
							// The event reference is cleared before StepFinished so a repeated
							// close cannot finish the same step twice.
							BaseEvent api = this.baseEvent;
							this.baseEvent = null;
							api.StepFinished(this.next);
						}
					}
				}
				else
				{
					this.Show();
				}
			}
		}

		/// <summary>
		/// Closes this instance.
		/// </summary>
		/// <param name="clearContent">If set to <c>true</c> clear the stored loot, currency and combatant texts.</param>
		public void Close(bool clearContent)
		{
			// Clearing content makes HasContent false, so the outcome box also closes and no later
			// pass is shown.
			if (clearContent)
			{
				this.collectedLoot.Clear();
				this.collectedCurrency.Clear();
				this.combatantTexts.Clear();
				if (this.customLoot != null)
				{
					this.customLoot.Clear();
				}
			}
			// The outcome box stays open while content for a later pass remains, so it spans all
			// passes.
			if (!this.HasContent &&
				this.outcomeBox != null)
			{
				this.outcomeBox.InitOut();
				GUIBox.Close(this.outcomeBackground);
				this.outcomeBackground = null;
			}
			for (int n = 0; n < this.lootBoxes.Count; n++)
			{
				this.lootBoxes[n].InitOut();
			}
			GUIBox.Close(this.lootBackground);
			this.lootBackground = null;
			for (int n = 0; n < this.combatantBoxes.Count; n++)
			{
				this.combatantBoxes[n].InitOut();
			}
			GUIBox.Close(this.combatantBackground);
			this.combatantBackground = null;
			for (int n = 0; n < this.customLootBoxes.Count; n++)
			{
				this.customLootBoxes[n].InitOut();
			}
			GUIBox.Close(this.customLootBackground);
			this.customLootBackground = null;
		}

		/// <summary>
		/// Is called when a choice has been selected.
		/// </summary>
		/// <param name="index">The selected choice index.</param>
		/// <param name="origin">Origin.</param>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			// Index 0 is the outcome box's Ok button, handled the same as the accept key.
			if (object.ReferenceEquals(this.outcomeBox, origin) && index == 0)
			{
				this.Accepted();
			}
		}

		public void SelectionChanged(int index, GUIBox origin)
		{
		}

		/// <summary>
		/// Is called when a choice has been cancelled.
		/// </summary>
		/// <param name="origin">The GUI box witch uses the instance of this choice.</param>
		public void Canceled(GUIBox origin)
		{
		}

		#endregion
	}




	/// <summary>
	/// The battle loot GUI dialogue settings designed as layout screen.
	/// </summary>
	[ORKEditorSettingInfo("Layout Screen", 
		"Displays the battle's loot in individual GUI boxes and player combatant changes/level ups all at the same time using GUI layouts to arrange them.", "")]
	public class LayoutScreenLootDialogueSettings : BaseLootDialogueSettings
	{
		/// <summary>
		/// The dialogue reference.
		/// </summary>
		private LayoutScreenLootDialogueChoice dialogueInstance;


		#region Settings
		
		/// <summary>
		/// True to block the focus while displaying this loot dialogue.
		/// </summary>
		[ORKEditorHelp("Block Focus", "Block the focus while displaying this loot dialogue.\n" + 
			"No other GUI box can be selected/clicked while the focus is blocked.", "")]
		[ORKEditorInfo("Loot Dialogue Settings", "Define the base settings of the battle loot dialogue.", "")]
		public bool blockFocus = true;

		/// <summary>
		/// <c>True</c> to show an outcome notification.
		/// </summary>
		[ORKEditorHelp("Show Outcome Notification", "Use a GUI box to display a " +
			"battle outcome message and optionally use its 'Ok' button to progress the layout screen.", "")]
		public bool showOutcomeNotification = false;
		/// <summary>
		/// <c>True</c> to show the looted items.
		/// </summary>
		[ORKEditorHelp("Show Loot Notification", "Show the battle's loot (items, currencies, etc.).\n" +
			"Each looted item will be displayed in its own GUI box, using HUD elements to display information.", "")]
		public bool showLootNotification = false;
		/// <summary>
		///  True to show combatant battle gains.
		/// </summary>
		[ORKEditorHelp("Show Combatant Gains", "A combatant's battle gains are displayed at the end of a battle or when an enemy dies " +
			"(in 'Real Time' type battles and if get immediately is selected).\n" +
			"The combatant's battle gains are separated for each individual combatant.", "")]
		public bool showCombatantGains = false;
		/// <summary>
		///  True to show level up messages in the experience message.
		/// </summary>
		[ORKEditorHelp("Show Level Up Notification", "Level up notifications are displayed at the end of a battle (if a combatant's level increases).", "")]
		[ORKEditorLayout("combatantGains.combineLevelUps", false, endCheckGroup = true, setDefault = true, defaultValue = false)]
		public bool showLevelUpNotification = false;
		/// <summary>
		///  True to show custom loot.
		/// </summary>
		[ORKEditorHelp("Show Custom Loot Notification", "Show and define custom loot.\n" +
			"Custom loot can be displayed based on variable conditions and have quantity stored in global float variables. " +
			"You can define content information (name, description, icon) and portraits for the custom loot." +
			"Each custom loot will be displayed in its own GUI box, using HUD elements to display information.\n" +
			"Please note that custom loot is only displayed and doesn't change anything.", "")]
		public bool showCustomLootNotification = false;


		/// <summary>
		/// Options for showing a default inventory notification for items.
		/// </summary>
		[ORKEditorHelp("Show Notification", "Adding the loot will display a notification.", "")]
		[ORKEditorInfo(separator = true, labelText = "Inventory Notifications")]
		public bool showNotification = true;

		/// <summary>
		/// Options for showing a default inventory console notification for items.
		/// </summary>
		[ORKEditorHelp("Show Console", "Adding the loot will be displayed in the console.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public bool showConsole = true;


		/// <summary>
		/// The outcome notification.
		/// </summary>
		[ORKEditorInfo("Outcome Notification", "Optionally display a battle outcome message alongside the loot and combatant gains.", "", 
			endFoldout = true)]
		[ORKEditorLayout("showOutcomeNotification", true, endCheckGroup = true)]
		public LayoutScreenOutcomeNotificationSettings outcomeNotification = new LayoutScreenOutcomeNotificationSettings();

		/// <summary>
		/// The loot notification.
		/// </summary>
		[ORKEditorInfo("Loot Notification", "Define if and how loot (items, currencies, etc.) will be displayed.", "", endFoldout = true)]
		[ORKEditorLayout("showLootNotification", true, endCheckGroup = true)]
		public LayoutScreenLootNotificationSettings lootNotification = new LayoutScreenLootNotificationSettings();

		/// <summary>
		/// The combatant gains box.
		/// </summary>
		[ORKEditorInfo("Combatant Notification", "The text for an individual combatant's spoils of a battle are defined here.\n" + 
			"The order of the single notifications can be changed by changing the total gains text.\n" +
			"All spoils will be displayed in one message per combatant.", "", endFoldout = true)]
		[ORKEditorLayout("showCombatantGains", true, endCheckGroup = true)]
		public LayoutScreenCombatantNotificationSettings combatantGains = new LayoutScreenCombatantNotificationSettings();
		/// <summary>
		/// The level up box.
		/// </summary>
		[ORKEditorInfo("Level Up Notification", "Define the used GUI box and other settings for the combatant's level up dialogue.", "", endFoldout = true)]
		[ORKEditorLayout("showLevelUpNotification", true, endCheckGroup = true)]
		public CombatantBoxSettings levelUpNotification = new CombatantBoxSettings();

		/// <summary>
		/// The custom loot notification.
		/// </summary>
		[ORKEditorInfo("Custom Loot Notification", "Define if and how custom loot will be displayed.\n" + 
			"Custom loot can be displayed based on variable conditions and have quantity stored in global float variables. " + 
			"You can define content information (name, description, icon) and portraits for the custom loot.\n" +
			"Please note that custom loot is only displayed and doesn't change anything.",
			"", endFoldout = true)]
		[ORKEditorLayout("showCustomLootNotification", true, endCheckGroup = true)]
		public LayoutScreenCustomLootNotificationSettings customLootNotification = new LayoutScreenCustomLootNotificationSettings();

		#endregion


		#region BaseData

		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// Older saved data stores the outcome settings under the victory key; it is read here
			// so those settings still load.
			if (data.Contains<bool>("showVictoryNotification"))
			{
				data.Get("showVictoryNotification", ref this.showOutcomeNotification);
				this.outcomeNotification.SetData(data.GetFile("victoryNotification"));
			}
		}

		#endregion


		#region BaseLootDialogueSettings

		/// <summary>
		/// Collects the battle gains.
		/// </summary>
		/// <param name="collectLoot">If set to <c>true</c> collect loot.</param>
		/// <param name="collectExp">If set to <c>true</c> collect exp.</param>
		/// <param name="showGains">If set to <c>true</c> show gains.</param>
		/// <param name="autoClose">Auto close time (-1f: none).</param>
		/// <param name="autoCloseControlable">If set to <c>true</c> auto close can be skipped.</param>
		/// <param name="useItemBox">Is item box used.</param>
		/// <param name="itemBoxAddType">Item box add type.</param>
		/// <param name="itemBoxID">Item box ID.</param>
		/// <param name="baseEvent">Base event.</param>
		/// <param name="next">Next.</param>
		public override void CollectGains(bool collectLoot, bool collectExp, bool showGains, float autoClose,
			bool autoCloseControlable, bool useItemBox, bool itemBoxAddType, String itemBoxID,
			BaseEvent baseEvent, int next)
		{
			List<Tuple<BattleGainsTextType, Combatant, String>> texts = new List<Tuple<BattleGainsTextType, Combatant, String>>();

			//collect loot
			List<IShortcut> collectedLoot = new List<IShortcut>();
			List<MoneyShortcut> collectedCurrency = new List<MoneyShortcut>();
			// One slot per configured currency, indexed by currency ID; money loot is summed here
			// so each currency shows as a single box, e.g. 50 and 30 gold become one box of 80.
			int[] currencies = new int[ORK.Currencies.Count];
			if (collectLoot)
			{
				if (useItemBox)
				{
					/* use item box */
					ORK.Game.Scene.AddToItemBox(itemBoxID, ORK.Battle.Loot.Loot, itemBoxAddType);
				}
				for (int n = 0; n < ORK.Battle.Loot.Loot.Count; n++)
				{
					// The quantity is read before adding, because adding to the inventory changes
					// it; with an item box the full stack quantity is shown, otherwise only the
					// amount the leader's inventory allows.
					int quant = (useItemBox ? ORK.Battle.Loot.Loot[n].Quantity : 
						ORK.Game.ActiveGroup.Leader.Inventory.GetAllowedQuantity(ORK.Battle.Loot.Loot[n], -1));
					//add loot
					if (useItemBox || ORK.Game.ActiveGroup.Leader.Inventory.AddAccess(ORK.Battle.Loot.Loot[n], 
						this.showNotification, this.showConsole, true))
					{
						if (this.showLootNotification)
						{
							if (ORK.Battle.Loot.Loot[n] is MoneyShortcut)
							{
								currencies[ORK.Battle.Loot.Loot[n].ID] += ORK.Battle.Loot.Loot[n].Quantity;
							}
							else if (ORK.Battle.Loot.Loot[n] is ItemShortcut ||
								ORK.Battle.Loot.Loot[n] is EquipShortcut ||
								ORK.Battle.Loot.Loot[n] is AIBehaviourShortcut ||
								ORK.Battle.Loot.Loot[n] is AIRulesetShortcut ||
								ORK.Battle.Loot.Loot[n] is CraftingRecipeShortcut)
							{
								// Copies are stored with the allowed quantity, so the shown amount
								// matches what was actually added even when the inventory caps it.
								collectedLoot.Add(ORK.Battle.Loot.Loot[n].GetCopy(quant));
							}
						}
					}
				}
				for (int n = 0; n < currencies.Length; n++)
				{
					if (currencies[n] > 0)
					{
						collectedCurrency.Add(new MoneyShortcut(n, currencies[n]));
					}
				}
				// Loot is cleared after the walk so the same battle loot cannot be granted twice
				// by a later call.
				ORK.Battle.Loot.Loot.Clear();
			}
			if (collectExp)
			{
				List<Combatant> combatants = null;
				if (ORK.BattleEnd.wholePartyExp)
				{
					combatants = ORK.Game.ActiveGroup.GetGroup();
				}
				else
				{
					combatants = ORK.Game.ActiveGroup.GetBattle();
				}

				for (int m = 0; m < combatants.Count; m++)
				{
					bool hidden = combatants[m].Group.IsHiddenMember(combatants[m]);
					String expText = "";
					String normalText = "";

					//experience
					if (ORK.BattleEnd.deadExp || !combatants[m].Status.IsDead)
					{
						foreach (KeyValuePair<int, List<ExperienceLoot>> kvp in ORK.Battle.Loot.Experience)
						{
							int exp = 0;
							for (int n = 0; n < kvp.Value.Count; n++)
							{
								// An entry with no target combatant applies to every combatant;
								// otherwise only the named one gains from it.
								if (kvp.Value[n].forCombatant == null || object.ReferenceEquals(kvp.Value[n].forCombatant, combatants[m]))
								{
									exp += combatants[m].Status[kvp.Key].Setting.GetExperience(
										kvp.Value[n].experience, combatants[m].Status.Level - kvp.Value[n].baseLevel, combatants[m].Class.Level - kvp.Value[n].classLevel);
								}
							}
							if (exp > 0)
							{
								int oldValue = combatants[m].Status[kvp.Key].GetValue();
								// The experience factor is applied after the per-entry sum and
								// truncated to an int, e.g. 45 experience with factor 1.5 gives
								// 67.
								exp = (int)(exp * combatants[m].Status.ExperienceFactor);
								combatants[m].Status[kvp.Key].AddValueAccess(exp, false, true, false, false, true, true, null);

								if (this.showCombatantGains && !hidden)
								{
									String text = this.combatantGains.GetExperienceText(combatants[m], kvp.Key, exp,
										oldValue, combatants[m].Status[kvp.Key].GetValue());
									if (text != "")
									{
										expText += text + "\n";
									}
								}
							}
						}
					}

					//normal stats
					if (ORK.BattleEnd.deadNormalSV || !combatants[m].Status.IsDead)
					{
						foreach (KeyValuePair<int, int> kvp in ORK.Battle.Loot.NormalStatusValue)
						{
							if (kvp.Value > 0)
							{
								int oldValue = combatants[m].Status[kvp.Key].GetValue();
								int oldBaseValue = combatants[m].Status[kvp.Key].GetBaseValue();
								// The base value is raised before the current value so both
								// reflect the gain; the old values are captured first for the
								// gains text.
								combatants[m].Status[kvp.Key].AddBaseValueAccess(kvp.Value);
								combatants[m].Status[kvp.Key].AddValueAccess(kvp.Value, false, true, false, false, true, true, null);

								if (this.showCombatantGains && !hidden)
								{
									String text = this.combatantGains.GetNormalStatusValueText(combatants[m], kvp.Key, kvp.Value,
										oldValue, combatants[m].Status[kvp.Key].GetValue(), oldBaseValue, combatants[m].Status[kvp.Key].GetBaseValue());
									if (text != "")
									{
										normalText += text + "\n";
									}
								}
							}
						}
					}

					//level up messages
					String levelText = "";
					// The level-up check runs after all experience and status values are added, so
					// one call reports every level gained from this battle.
					bool levelUp = combatants[m].Status.CheckLevelUp(ref levelText);

					if (this.showCombatantGains && !hidden)
					{
						String gainsText = this.combatantGains.GetGainText(combatants[m], expText, normalText, levelText, levelUp);
						if (gainsText != "")
						{
							texts.Add(new Tuple<BattleGainsTextType, Combatant, String>(BattleGainsTextType.Combatant, combatants[m], gainsText));
						}
						// When level-ups are combined into the gains text, the separate level-up
						// box is suppressed so the same level-up is not shown twice.
						if (this.combatantGains.combineLevelUps)
						{
							levelUp = false;
						}
					}
					if (levelUp && this.showLevelUpNotification && levelText != "" && !hidden)
					{
						texts.Add(new Tuple<BattleGainsTextType, Combatant, String>(BattleGainsTextType.LevelUp, combatants[m], levelText));
					}
				}
				// Experience and status gains are cleared only when collected, so skipping
				// collection keeps them for a later call.
				ORK.Battle.Loot.Experience.Clear();
				ORK.Battle.Loot.NormalStatusValue.Clear();
			}

			if (showGains)
			{
				// Custom loot is not part of this check; with no loot, currency or texts, no
				// dialogue opens even if custom loot exists, and the event continues at once.
				if (collectedLoot.Count > 0 || collectedCurrency.Count > 0 || texts.Count > 0)
				{
					if (this.dialogueInstance != null)
					{
						// A still-open earlier dialogue is closed with its content cleared before
						// the new one replaces it, so its boxes do not linger.
						this.dialogueInstance.Close(true);
					}

					this.dialogueInstance = new LayoutScreenLootDialogueChoice(this);
					this.dialogueInstance.Show(collectedLoot, collectedCurrency, texts, 
						(this.showCustomLootNotification ? this.customLootNotification.GetCustomLoot() : null), 
						autoClose, autoCloseControlable, baseEvent, next);
				}
				else if (baseEvent != null)
				{
					// Without a dialogue to close, the event step must finish here or the event
					// would never continue.
					baseEvent.StepFinished(next);
				}
			}
			else if (baseEvent != null)
			{
				baseEvent.StepFinished(next);
			}
		}

		public override void Close()
		{
			if (this.dialogueInstance != null)
			{
				this.dialogueInstance.Close(true);
			}
		}

		/// <summary>
		/// Only clears the reference when it matches, so a late close from a replaced dialogue does
		/// not drop the current one.
		/// </summary>
		public void Closed(LayoutScreenLootDialogueChoice instance)
		{
			if (object.ReferenceEquals(this.dialogueInstance, instance))
			{
				this.dialogueInstance = null;
			}
		}

		#endregion
	}




	public class LayoutScreenLootNotificationSettings : BaseData
	{
		/// <summary>
		/// Display index.
		/// </summary>
		[ORKEditorHelp("Display Index", "Defines in which order the different notifications will be dispalyed:\n1: First\n2: Second\n3: Third", "")]
		[ORKEditorLimit(1, 3)]
		public int displayIndex = 1;


		/// <summary>
		/// True to wait for this notification to close before displaying the next notification
		/// </summary>
		[ORKEditorHelp("Wait", "Wait for this notification to close before displaying the next notification.", "")]
		public bool wait = false;

		/// <summary>
		/// Delay.
		/// </summary>
		[ORKEditorHelp("Delay (s)", "The time in seconds showing the first loot GUI box will be delayed.", "")]
		[ORKEditorInfo(separator = true)]
		public float delay = 0f;
		/// <summary>
		/// True to add the delay based on the last display notification delay.
		/// </summary>
		[ORKEditorHelp("Add Delay", "The delay will be counted after the previous notification.\n" +
			"If disabled, the delay is counted after showing the layout screen.", "")]
		[ORKEditorInfo(indent = true)]
		public bool addDelay = true;

		/// <summary>
		/// The time between displaying two loot notifications.
		/// </summary>
		[ORKEditorHelp("Time Between (s)", "The time in seconds between displaying two loot GUI boxes.", "")]
		public float timeBetween = 0f;

		/// <summary>
		/// Loot box setting.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Item Settings")]
		public LayoutScreenLootBox loot = new LayoutScreenLootBox();


		/// <summary>
		/// <c>true</c> to use own loot notification settings for currencies
		/// </summary>
		[ORKEditorHelp("Own Currency Settings", "Use different settings to display currency loot.", "")]
		[ORKEditorInfo(separator = true, labelText = "Currency Settings")]
		public bool ownCurrency = false;

		/// <summary>
		/// Currency loot box setting.
		/// </summary>
		[ORKEditorLayout("ownCurrency", true, endCheckGroup = true, autoInit = true)]
		public LayoutScreenLootBox currency;

		/// <summary>
		/// The backgrounds.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		[ORKEditorArray(false, "Add Background", "Adds a background image.", "", "Remove", "Removes this background image.", "", 
			isCopy = true, isMove = true, foldout = true, foldoutText = new String[] { "Background Image", "Define the background image that will be displayed.", "" })]
		public BackgroundImage[] background = new BackgroundImage[0];


		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// old data
			if (data.Contains<int>("boxID"))
			{
				this.loot.SetData(data);
				if (this.ownCurrency)
				{
					this.currency = new LayoutScreenLootBox();
					data.Get("currencyBoxID", ref this.currency.boxID);
					data.Get("currencyHUDID", ref this.currency.hudID);
					data.Get("currencyShowTooltip", ref this.currency.showTooltip);
					this.currency.layout.SetData(data.GetFile("currencyLayout"));
				}
			}
		}
	}




	public class LayoutScreenOutcomeNotificationSettings : BaseData
	{
		/// <summary>
		/// The title.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the box.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public String[] title;

		/// <summary>
		/// The GUI box.
		/// </summary>
		[ORKEditorHelp("GUI Box", "Select the GUI box used to display the victory message.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		public int boxID = 0;

		/// <summary>
		/// Show an 'Ok' button to accept the GUI box/layout screen.
		/// </summary>
		[ORKEditorHelp("Show Ok Button", "Show the 'Ok' button of the GUI box.\n" +
			"The 'Ok' button can be used to accept/progress the layout screen and go through pages in the individual GUI boxes.", "")]
		public bool showOkButton = false;

		/// <summary>
		/// True to show the title.
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useTitle = false;

		/// <summary>
		/// Text for the victory message.
		/// </summary>
		[ORKEditorHelp("Victory Text", "The text that will be displayed.", "")]
		[ORKEditorInfo("Victory Text", "The text that will be displayed.", "",
			endFoldout = true, isTextArea = true)]
		[ORKEditorArray(ORKDataType.String, foldout = true, languageFoldout = true)]
		public String[] text = ArrayHelper.CreateArray(ORK.Languages.Count, "");

		[ORKEditorInfo(separator = true)]
		[ORKEditorArray(false, "Add Background", "Adds a background image.", "", "Remove", "Removes this background image.", "", 
			isCopy = true, isMove = true, foldout = true, foldoutText = new String[] { "Background Image", "Define the background image that will be displayed.", "" })]
		public BackgroundImage[] background = new BackgroundImage[0];
	}
}
