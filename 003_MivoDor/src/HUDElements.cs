/*
 * Turns research and chance values into HUD label lists, and keeps on-screen GUI boxes in step
 * with the combatants or interactions they show. ChanceHUD, ResearchItemDisplay and
 * ResearchItemHUD build label lists either through ValueBar.Create or by wrapping replaced text in
 * a MultiContent. The HUDInstance subclasses bind a combatant or interaction to one or more GUIBox
 * objects, each casting box content to CombatantHUDContent where combatants are shown. The classes
 * that subscribe to game or battle events in their constructor remove those handlers in
 * CloseAndUnregister. The multi-combatant HUD rebuilds its cached combatant list only after an
 * event marks it changed, but filters it and matches boxes to it on every tick.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace MivoDor
{
	#region ChanceHUD

	/// <summary>
	/// Shows a chance value either as a value bar or as text, chosen by useBar; the text formatting
	/// fields apply only to the text path.
	/// </summary>
	public class ChanceHUD : BaseData
	{
		public ValueBar bar;

		[ORKEditorLayout(elseCheckGroup = true, autoInit = true)]
		public ChanceDisplay text;
		
		[ORKEditorHelp("Use Bar", "The chance will be displayed as a bar instead of text.", "")]
		public bool useBar = false;

		[ORKEditorHelp("Show No Chance", "Show the chance bar even if no chance is used (e.g. displaying 100 % hit chance).\nIf disabled, the chance bar will only be displayed if the chance is actually used (e.g. hit chance, critical chance).", "")]
		[ORKEditorLayout("useBar", true, autoInit = true)]
		public bool showNoChanceBar = false;

		[ORKEditorHelp("Line Spacing", "The space between text lines.", "")]
		[ORKEditorInfo("Text Formatting", "Define the appearance of the text, e.g. alignment, text/shadow color, font size/style.", "")]
		public float lineSpacing = 10f;

		[ORKEditorHelp("Text Alignment", "Select how the text will be aligned horizontally.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75f)]
		public TextAlignment alignment = TextAlignment.Left;

		[ORKEditorHelp("Line Alignment", "Select how text lines will be aligned vertically.\nThis is used to align text lines consisting of labels with different heights (e.g. text and icons).", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75f)]
		public VerticalTextAlignment vAlignment = VerticalTextAlignment.Bottom;

		[ORKEditorInfo(separator = true, endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public TextFormatSetting textFormat = TextFormatSetting.Default;

		/// <summary>
		/// Leaves label null when nothing is to be shown, so callers must handle a null list. For
		/// example, with useBar on, hasChance false and showNoChanceBar off, no list is created.
		/// </summary>
		public void CreateLabels(GUIBox box, out List<MivoDor.UI.BaseLabel> label, Rect bounds, bool hasChance,
		                         float chance)
		{
			label = null;
			// Without a chance the displayed value becomes the top of the random range, so a
			// no-chance bar is drawn full.
			var status = hasChance ? chance : ORK.GameSettings.maxRandomRange;

			if (this.useBar)
			{
				if (hasChance || this.showNoChanceBar)
				{
					label = new List<MivoDor.UI.BaseLabel>();
					// The same status is passed for both value arguments, and the bar spans the
					// game's configured random range.
					this.bar.Create(ref label, bounds, status, status,
						ORK.GameSettings.minRandomRange, ORK.GameSettings.maxRandomRange);
				}
			}
			else
			{
				// The text path is gated by the text display's own showNoChance flag, not by
				// showNoChanceBar.
				if (hasChance || this.text.showNoChance)
				{
					label = new List<MivoDor.UI.BaseLabel>();
					label.AddRange(new MivoDor.UI.MultiContent(
						TextHelper.ReplaceSpecials(this.text.GetValueText(hasChance, chance)),
						null, null, bounds, this.lineSpacing, this.alignment, this.vAlignment, BoxHeightAdjustment.Auto,
						false, (TextFormat)this.textFormat, box.IconSize).label);
				}
			}
		}
	}

	#endregion

	#region ResearchItemHUD

	/// <summary>
	/// Draws one research item as information text, a progress bar or a research-count bar, chosen
	/// by type; informationText is used only for Information and bar only for the two bar types.
	/// </summary>
	public class ResearchItemDisplay : BaseData
	{
		[ORKEditorInfo(separator = true, label = new[] {
			"%n = research item name, %sn = research item short name, %d = research item description, %i = research item icon",
			"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
			"%p = progress (0), %p1 = progress (0.0), %p2 = progress (0.00)",
			"%pm = max progress (0), %pm1 = max progress (0.0), %pm2 = max progress (0.00)",
			"%c = research count, %cm = max research count (limit)",
			"% = costs"
		})]
		[ORKEditorLayout("type", HUDResearchItemType.Information, autoInit = true)]
		public TextHUD informationText;

		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true, autoInit = true)]
		public ValueBar bar;
		
		[ORKEditorHelp("Element Type", "Select the type of the HUD element:\n- Information: Displays information (e.g. name, description, etc.).\n- Progress: Displays the progress of the research item as a value bar.\n- Research Count: Displays the number of times the research item has been researched as a value bar.", "")]
		public HUDResearchItemType type = HUDResearchItemType.Information;

		/// <summary>
		/// Appends to the list passed in rather than creating one, so label must already exist;
		/// ResearchItemHUD supplies a fresh list and calls this once per item.
		/// </summary>
		public void CreateLabel(GUIBox box, ref List<MivoDor.UI.BaseLabel> label, Rect bounds, ResearchItem item,
		                        Combatant combatant)
		{
			if (this.type == HUDResearchItemType.Information)
			{
				var text = "";

				// When the item has no type content, the type placeholders are replaced with empty
				// strings so no raw codes remain.
				var type = item.GetTypeContent();
				if (type != null)
				{
					text = this.informationText.text[ORK.Game.Language]
						.Replace("%tn", type.GetName())
						.Replace("%tsn", type.GetShortName())
						.Replace("%td", type.GetDescription())
						.Replace("%ti", type.GetIconTextCode());
				}
				else
				{
					text = this.informationText.text[ORK.Game.Language]
						.Replace("%tn", "")
						.Replace("%tsn", "")
						.Replace("%td", "")
						.Replace("%ti", "");
				}

				// Order matters because the codes share prefixes: %pm2, %pm1 and %pm must be
				// replaced before %p, and %cm before %c, or "%pm2" would become the progress value
				// followed by "m2". The bare "%" comes last and turns every remaining percent sign
				// into the cost string. %cm becomes empty when the research count is not limited.
				text = text
					.Replace("%n", item.GetName())
					.Replace("%sn", item.GetShortName())
					.Replace("%d", item.GetDescription())
					.Replace("%i", item.GetIconTextCode())
					
					.Replace("%pm2", item.DurationValue.ToString("0.00"))
					.Replace("%pm1", item.DurationValue.ToString("0.0"))
					.Replace("%pm", item.DurationValue.ToString("0"))
					.Replace("%p2", item.ProgressValue.ToString("0.00"))
					.Replace("%p1", item.ProgressValue.ToString("0.0"))
					.Replace("%p", item.ProgressValue.ToString("0"))
					
					.Replace("%cm", item.Setting.IsResearchTimeLimited ? ORK.TextDisplaySettings.numberFormatting.FormatInt(item.Setting.ResearchTimes) : "")
					.Replace("%c", ORK.TextDisplaySettings.numberFormatting.FormatInt(item.ResearchCount))
					
					.Replace("%", item.Setting.GetCostString(combatant));

				label.AddRange(new MivoDor.UI.MultiContent(
					TextHelper.ReplaceSpecials(text),
					null, null, bounds, this.informationText.lineSpacing, this.informationText.alignment,
					this.informationText.vAlignment, BoxHeightAdjustment.Auto, false,
					(TextFormat)this.informationText.textFormat, box.IconSize).label);
			}
			else if(HUDResearchItemType.Progress == this.type)
			{
				// The progress bar runs from 0 to the item's duration, e.g. progress 3 of duration
				// 10 fills 30 %.
				CreateBar(ref label, bounds, item.ProgressValue, 0f, item.DurationValue);
			}
			else if(HUDResearchItemType.ResearchCount == this.type)
			{
				// With no research limit, the maximum equals the current count, so the bar shows
				// full; e.g. count 3 unlimited gives 3 of 3, while a limit of 5 gives 3 of 5.
				CreateBar(ref label, bounds, item.ResearchCount, 0f,
					item.Setting.IsResearchTimeLimited ? item.Setting.ResearchTimes : item.ResearchCount);
			}
		}

		/// <summary>
		/// Passes the value for both value arguments of ValueBar.Create.
		/// </summary>
		private void CreateBar(ref List<MivoDor.UI.BaseLabel> label, Rect bounds, float value, float minValue, float maxValue)
		{
			this.bar.Create(ref label, bounds, value, value, minValue, maxValue);
		}
	}

	/// <summary>
	/// Lists a combatant's research items, each placed by a fixed step offset, or shows a fallback
	/// text when the filtered list is empty.
	/// </summary>
	public class ResearchItemHUD : BaseData
	{
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("showNoResearch", true, endCheckGroup = true, autoInit = true)]
		public StatusTextHUD noResearchText;

		[ORKEditorHelp("Offset", "The offset of each research item.", "")]
		public Vector2 offset = new Vector2(0, 30);

		[ORKEditorHelp("Researchable", "Show research items that can be researched.", "")]
		[ORKEditorInfo(separator = true, labelText = "Research Item Display")]
		public bool addResearchable = false;
		
		[ORKEditorHelp("Research Limit", "Show research items that can't be researched due to the research limit (but with valid costs and requirements).", "")]
		public bool addNotResearchableLimit = false;

		[ORKEditorHelp("Costs Fail", "Show research items that can't be researched due to costs (but with valid requirements).", "")]
		public bool addNotResearchableCosts = false;

		[ORKEditorHelp("Requirements Fail", "Show research items that can't be researched due to requirements.", "")]
		public bool addNotResearchableRequirements = false;

		[ORKEditorHelp("In Research", "Show research items that are currently being researched.", "")]
		public bool addInResearch = true;

		[ORKEditorHelp("Complete", "Show research items that are fully researched.", "")]
		public bool addComplete = false;

		public ResearchItemDisplay display = new ResearchItemDisplay();

		[ORKEditorHelp("Show No Research", "Show a text if no research items are listed.", "")]
		[ORKEditorInfo("No Research Text", "Optionally show a text if no research items are listed.", "")]
		public bool showNoResearch = false;

		/// <summary>
		/// Always returns a new list, possibly empty. The six flags choose which research states
		/// GetItems includes.
		/// </summary>
		public void CreateLabels(GUIBox box, out List<MivoDor.UI.BaseLabel> label, Rect bounds, Combatant combatant)
		{
			label = new List<UI.BaseLabel>();

			var list = combatant.Research.GetItems(this.addResearchable, this.addNotResearchableLimit,
			                                       this.addNotResearchableCosts, this.addNotResearchableRequirements,
			                                       this.addInResearch, this.addComplete);
			if (list.Count > 0)
			{
				for (int i = 0; i < list.Count; i++)
				{
					// Each item's rect starts at offset times its index, taking only width and
					// height from bounds; with offset (0, 30) the third item (i = 2) sits at y =
					// 60.
					this.display.CreateLabel(box, ref label, new Rect(this.offset.x * i, this.offset.y * i, bounds.width,
					                                                  bounds.height), list[i], combatant);
				}
			}
			else if (this.showNoResearch)
			{
				// Text variables are taken from the combatant when useObjectVariables is set,
				// otherwise from the global game variables.
				label.AddRange(new MivoDor.UI.MultiContent(
					TextHelper.ReplaceSpecials(this.noResearchText.text[ORK.Game.Language],
					                           this.noResearchText.useObjectVariables ? combatant.Variables : ORK.Game.Variables),
					null, null, bounds, this.noResearchText.lineSpacing, this.noResearchText.alignment,
					this.noResearchText.vAlignment, BoxHeightAdjustment.Auto, false,
					(TextFormat)this.noResearchText.textFormat, box.IconSize).label);
			}
		}
	}

	#endregion

	#region CombatantHUD

	/// <summary>
	/// Shows one box for a single combatant and can limit visibility to when the cursor points at
	/// that combatant.
	/// </summary>
	public class CombatantSingleHUDInstance : HUDInstance
	{
		protected UI.CombatantHUDSetting hudSettings;

		protected Combatant individualCombatant;
		/// <summary>
		/// Set when the HUD closes and cleared when a combatant is assigned. ResetIndividual
		/// reports it only while the HUD is displaying.
		/// </summary>
		protected bool resetIndividual = false;

		public bool inPlayerRange = true;

		public CombatantSingleHUDInstance(HUDSetting settings, UI.CombatantHUDSetting hudSettings)
		{
			this.settings = settings;
			this.hudSettings = hudSettings;

			// The box is created at construction, so SetCombatant can be called right away; its
			// casts expect CreateBox to produce CombatantHUDContent.
			this.box = this.CreateBox();
		}

		public UI.CombatantHUDSetting HUDSettings
		{
			get
			{
				return this.hudSettings;
			}
		}

		public virtual bool ResetIndividual
		{
			get
			{
				return this.displaying && this.resetIndividual;
			}
		}

		/// <summary>
		/// Binds the combatant to the box and title, then anchors the HUD to a named child of the
		/// combatant's game object.
		/// </summary>
		public void SetCombatant(Combatant combatant)
		{
			this.individualCombatant = combatant;

			((CombatantHUDContent)this.box.Content).Combatant = combatant;
			((CombatantHUDContent)this.box.Content).SetName(GetTitle(combatant));

			// A combatant without a spawned game object leaves the HUD with no target object and
			// zero offset.
			if (combatant.GameObject != null)
			{
				this.SetTargetObject(TransformHelper.GetChildObject(this.hudSettings.childName, combatant.GameObject),
				                     this.hudSettings.comPosOff);
			}
			else
			{
				this.SetTargetObject(null, Vector3.zero);
			}

			this.resetIndividual = false;
		}

		public override bool IsVisible()
		{
			return base.IsVisible() && this.CheckCursorOver();
		}

		/// <summary>
		/// In normal mode the HUD is visible only with a display object and a cursor, when blocking
		/// UI under the cursor doesn't hide it (unless the cursor is over this box), and when the
		/// cursor is over this box, shares the display object's root, or is over the combatant's
		/// grid cell. Reverse mode inverts this: visible when there is no cursor, when blocking UI
		/// is under the cursor, or when the cursor is on another root and not over the cell.
		/// </summary>
		public virtual bool CheckCursorOver()
		{
			if (this.hudSettings.curOver)
			{
				if (this.hudSettings.cursorOverReverse)
				{
					return this.displayObject != null &&
						   (ORK.GUI.CursorTransform == null ||
							(this.hudSettings.cursorOverUIBlocks && ORK.GUI.IsCursorOver) ||
							(this.displayObject.transform.root != ORK.GUI.CursorTransform.root &&
							 (!this.hudSettings.cursorOverCell || !this.CursorOverCell())));
				}
				else
				{
					var inHUD = this.hudSettings.cursorOverHUD && this.CursorOverHUD();
					return this.displayObject != null && ORK.GUI.CursorTransform != null &&
						   (!this.hudSettings.cursorOverUIBlocks || !ORK.GUI.IsCursorOver || inHUD) &&
						   (inHUD || this.displayObject.transform.root == ORK.GUI.CursorTransform.root ||
							(this.hudSettings.cursorOverCell && this.CursorOverCell()));
				}
			}
			// With cursor-over checking off, this test never hides the HUD.
			return true;
		}

		protected virtual bool CursorOverCell()
		{
			// Needs a battle grid and a combatant placed on a cell; the cursor counts as over the
			// cell when the cell's transform is the cursor's parent.
			if (ORK.Battle.Grid != null && individualCombatant != null && individualCombatant.Grid.Cell != null)
			{
				return individualCombatant.Grid.Cell.transform == ORK.GUI.CursorTransform.parent;
			}
			return false;
		}

		protected virtual bool CursorOverHUD()
		{
			return ORK.GUI.CursorOverBox != null && ORK.GUI.CursorOverBox == this.box;
		}

		public override void CloseHUD()
		{
			base.CloseHUD();

			// Flagged after the base close so ResetIndividual can report the closed state on the
			// next display.
			this.resetIndividual = true;
		}
	}

	/// <summary>
	/// Shows one box per matching combatant (player group, allies, enemies), reusing boxes for
	/// combatants that stay listed.
	/// </summary>
	public class CombatantMultiHUDInstance : HUDInstance
	{
		protected UI.CombatantHUDSetting hudSettings;

		/// <summary>
		/// Boxes are kept in the same order as the last list passed to SetCombatants, so index i
		/// shows combatant i.
		/// </summary>
		protected List<GUIBox> boxList = new List<GUIBox>();
		protected List<Combatant> combatants = new List<Combatant>();
		protected List<Combatant> updateList = new List<Combatant>();

		/// <summary>
		/// Starts true so the first tick builds the combatant list.
		/// </summary>
		private bool combatantsChanged = true;

		public CombatantMultiHUDInstance(HUDSetting settings, UI.CombatantHUDSetting hudSettings)
		{
			this.settings = settings;
			this.hudSettings = hudSettings;

			this.layout = this.hudSettings.GetLayout();

			// These handlers only raise the dirty flag; they must be removed in
			// CloseAndUnregister, or the events would keep calling this instance.
			ORK.Game.PlayerHandler.Changed += PlayerChanged;
			ORK.Game.PlayerHandler.GroupChanged += CombatantsChanged;
			ORK.Game.Combatants.Changed += this.CombatantsChanged;
		}

		public UI.CombatantHUDSetting HUDSettings
		{
			get
			{
				return this.hudSettings;
			}
		}

		public override void CloseAndUnregister()
		{
			ORK.Game.PlayerHandler.Changed -= PlayerChanged;
			ORK.Game.PlayerHandler.GroupChanged -= CombatantsChanged;
			ORK.Game.Combatants.Changed -= this.CombatantsChanged;

			base.CloseAndUnregister();
		}

		public virtual void PlayerChanged(Combatant newPlayer, Combatant oldPlayer)
		{
			this.combatantsChanged = true;
		}

		public virtual void CombatantsChanged()
		{
			this.combatantsChanged = true;
		}

		/// <summary>
		/// Rebuilds the cached combatant list only when dirty, then on every tick filters it,
		/// applies the start offset and length limit, and hands the result to SetCombatants.
		/// </summary>
		public override void UpdateFromTick()
		{
			if (this.combatantsChanged)
			{
				this.combatantsChanged = false;
				this.combatants.Clear();

				// Without an active group leader the list stays empty, which removes all boxes.
				var leader = ORK.Game.ActiveGroup.Leader;
				if (leader != null)
				{
					if (this.hudSettings.player)
					{
						if (this.hudSettings.onlyLeader)
						{
							this.combatants.Add(leader);
						}
						else
						{
							// Chooses between the leader's battle group and the whole group.
							var playerlist = this.hudSettings.playerBattleGroup ? leader.Group.GetBattle() : leader.Group.GetGroup();
							for (int i = 0; i < playerlist.Count; i++)
							{
								if (playerlist[i] != null)
								{
									this.combatants.Add(playerlist[i]);
								}
							}
						}
					}

					if (this.hudSettings.ally)
					{
						// The ally and enemy queries differ only in the fourth argument:
						// Consider.No here, Consider.Yes for enemies.
						var list = ORK.Game.Combatants.Get(leader, false, null, Consider.No, Consider.Ignore, Consider.Ignore, null);
						// In leader-only mode each listed combatant contributes its group leader
						// once, with Contains preventing duplicates; the full-list branch adds
						// entries without checking for duplicates.
						if (this.hudSettings.onlyLeader)
						{
							for (int i = 0; i < list.Count; i++)
							{
								if (list[i] != null && !this.combatants.Contains(list[i].Group.Leader))
								{
									this.combatants.Add(list[i].Group.Leader);
								}
							}
						}
						else
						{
							for (int i = 0; i < list.Count; i++)
							{
								if (list[i] != null)
								{
									this.combatants.Add(list[i]);
								}
							}
						}
					}
					if (this.hudSettings.enemy)
					{
						var list = ORK.Game.Combatants.Get(leader, false, null, Consider.Yes, Consider.Ignore, Consider.Ignore, null);
						if (this.hudSettings.onlyLeader)
						{
							for (int i = 0; i < list.Count; i++)
							{
								if (list[i] != null && !this.combatants.Contains(list[i].Group.Leader))
								{
									this.combatants.Add(list[i].Group.Leader);
								}
							}
						}
						else
						{
							for (int i = 0; i < list.Count; i++)
							{
								if (list[i] != null)
								{
									this.combatants.Add(list[i]);
								}
							}
						}
					}
				}

				// Reversal is applied to the cached list, so it happens once per rebuild rather
				// than every tick.
				if (this.hudSettings.invertGroup)
				{
					this.combatants.Reverse();
				}
			}

			// CheckCombatant runs every tick, since its result can change without any of the
			// subscribed events firing.
			this.updateList.Clear();
			for (int i = 0; i < this.combatants.Count; i++)
			{
				if (this.hudSettings.CheckCombatant(combatants[i]))
				{
					this.updateList.Add(this.combatants[i]);
				}
			}

			// Skips leading entries: an offset of 2 with 5 combatants keeps the last 3, and an
			// offset of 5 or more leaves none.
			if (this.hudSettings.groupStartOffset > 0)
			{
				if (this.hudSettings.groupStartOffset >= this.updateList.Count)
				{
					this.updateList.Clear();
				}
				else
				{
					this.updateList.RemoveRange(0, this.hudSettings.groupStartOffset);
				}
			}

			// Trims the tail: with a maximum of 4 and 6 entries, the 2 entries from index 4 on are
			// removed.
			if (this.hudSettings.groupLimitDisplay && this.updateList.Count > this.hudSettings.groupMaximumLength)
			{
				this.updateList.RemoveRange(this.hudSettings.groupMaximumLength, this.updateList.Count - this.hudSettings.groupMaximumLength);
			}

			this.SetCombatants(this.updateList);
		}

		public virtual void SetCombatants(List<Combatant> list)
		{
			// For an empty list every box is faded out when displaying and dropped; RemoveAt(i--)
			// keeps the index at 0 until the list is empty.
			if (list.Count == 0)
			{
				for (int i = 0; i < this.boxList.Count; i++)
				{
					this.boxList[i].Layout = null;
					if (this.displaying)
					{
						this.boxList[i].InitOut();
					}
					this.boxList.RemoveAt(i--);
				}
			}
			else
			{
				for (int i = 0; i < list.Count; i++)
				{
					GUIBox box = null;
					// The search starts at i because boxes before i have already been placed for
					// earlier entries; a matching box is taken out and reinserted at i, keeping
					// its state.
					for (int j = i; j < this.boxList.Count; j++)
					{
						if (((CombatantHUDContent)this.boxList[j].Content).Combatant == list[i])
						{
							box = this.boxList[j];
							this.boxList.RemoveAt(j);
							break;
						}
					}

					if (box == null)
					{
						// create new box
						box = this.CreateBox();
					}

					// New or moved boxes are inserted at i, pushing any boxes that were not reused
					// to the end, where the cleanup below removes them.
					this.boxList.Insert(i, box);

					if (this.layout != null)
					{
						this.layout.Reorder(box, i);
					}

					// The title is only reset when the box gets a different combatant, so reused
					// boxes keep their content.
					if (((CombatantHUDContent)box.Content).Combatant != list[i])
					{
						((CombatantHUDContent)box.Content).Combatant = list[i];
						((CombatantHUDContent)box.Content).SetName(this.GetTitle(list[i]));
					}

					// Without a layout, each box is offset from the box before it, so boxes must
					// be placed in index order.
					if (this.layout == null)
					{
						// set offset
						this.hudSettings.layout.SetBoxOffset(i, box, i > 0 ? this.boxList[i - 1] : null);
					}
				}

				// Leftover boxes are removed from the end backwards, so the indices still to be
				// visited stay valid.
				if (list.Count < this.boxList.Count)
				{
					// delete unnecessary boxes
					for (int i = this.boxList.Count - 1; i > list.Count - 1; i--)
					{
						this.boxList[i].Layout = null;
						if (this.displaying)
						{
							this.boxList[i].InitOut();
						}
						this.boxList.RemoveAt(i);
					}
				}

				if (this.layout != null)
				{
					this.layout.ContentChanged();
				}
			}
		}

		/// <summary>
		/// Sets displaying directly instead of calling the base, then resets, positions and fades
		/// in every current box.
		/// </summary>
		public override void OpenHUD()
		{
			this.displaying = true;
			for (int i = 0; i < this.boxList.Count; i++)
			{
				this.boxList[i].Reset();
				this.boxList[i].UpdateAtObjectPosition();
				this.boxList[i].InitIn();
			}
		}

		/// <summary>
		/// Without a layout, boxes follow the HUD's display object and are only re-anchored when
		/// that object changes.
		/// </summary>
		public override void UpdateHUDObjects()
		{
			base.UpdateHUDObjects();

			if (this.layout == null)
			{
				for (int i = 0; i < this.boxList.Count; i++)
				{
					if (this.boxList[i].AtObject != this.displayObject)
					{
						this.boxList[i].BaseOffset = this.displayOffset;
						this.boxList[i].AtObject = this.displayObject;
					}
				}
			}
		}

		public override void CloseHUD()
		{
			base.CloseHUD();

			for (int i = 0; i < this.boxList.Count; i++)
			{
				this.boxList[i].InitOut();
			}
		}
	}

	#endregion

	#region ConsoleHUD

	/// <summary>
	/// Uses a single box created at construction and always reports itself as controllable.
	/// </summary>
	public class ConsoleHUDInstance : HUDInstance
	{
		protected UI.ConsoleHUDSetting hudSettings;

		public ConsoleHUDInstance(HUDSetting settings, UI.ConsoleHUDSetting hudSettings)
		{
			this.settings = settings;
			this.hudSettings = hudSettings;

			this.layout = this.hudSettings.GetLayout();

			this.box = this.CreateBox();
		}

		public override bool IsControlable
		{
			get
			{
				return true;
			}
		}
	}

	#endregion

	#region InteractionHUD

	/// <summary>
	/// Shows a box for the first available interaction and, without a layout, anchors it to the
	/// interaction or to the player.
	/// </summary>
	public class InteractionHUDInstance : HUDInstance
	{
		public UI.InteractionHUDSetting hudSettings;

		protected Behaviours.BaseInteraction interaction = null;

		public InteractionHUDInstance(HUDSetting settings, UI.InteractionHUDSetting hudSettings)
		{
			this.settings = settings;
			this.hudSettings = hudSettings;

			this.layout = this.hudSettings.GetLayout();

			this.box = this.CreateBox();
		}

		/// <summary>
		/// Does nothing when the interaction is unchanged, so repeated calls from IsVisible don't
		/// re-target the HUD every frame.
		/// </summary>
		public void SetInteraction(Behaviours.BaseInteraction interaction)
		{
			if (this.interaction != interaction)
			{
				this.interaction = interaction;

				if (this.layout == null)
				{
					if (this.interaction != null && UI.InteractionHUDPlacement.Interaction == this.hudSettings.placement)
					{
						this.SetTargetObject(
							TransformHelper.GetChildObject(this.hudSettings.interactionChildName,
							                               this.interaction.gameObject),
							this.hudSettings.interactionPositionOffset);
					}
					else if (ORK.Game.GetPlayer() != null && UI.InteractionHUDPlacement.Player == this.hudSettings.placement)
					{
						this.SetTargetObject(
							TransformHelper.GetChildObject(this.hudSettings.interactionChildName, ORK.Game.GetPlayer()), this.hudSettings.interactionPositionOffset);
					}
					else
					{
						this.SetTargetObject(null, Vector3.zero);
					}
				}
			}
		}

		/// <summary>
		/// Has a side effect: each check stores the found interaction, and a hidden HUD clears it
		/// to null.
		/// </summary>
		public override bool IsVisible()
		{
			if (base.IsVisible())
			{
				var interaction = this.hudSettings.interaction.GetFirst(this.hudSettings.interactionSource);
				if (interaction != null)
				{
					this.SetInteraction(interaction);
					return true;
				}
			}
			this.SetInteraction(null);
			return false;
		}
	}

	#endregion

	#region LatestTurnHUD

	/// <summary>
	/// Shows the combatant from the latest battle turn; its box is created lazily on the first
	/// matching turn.
	/// </summary>
	public class LatestTurnHUDInstance : HUDInstance
	{
		protected UI.LatestTurnHUDSetting hudSettings;

		public LatestTurnHUDInstance(HUDSetting settings, UI.LatestTurnHUDSetting hudSettings)
		{
			this.settings = settings;
			this.hudSettings = hudSettings;

			this.layout = this.hudSettings.GetLayout();

			// Both handlers must be removed in CloseAndUnregister so the battle events stop
			// reaching this instance.
			ORK.Battle.BattleStarted += this.BattleStarted;
			ORK.Battle.LatestTurn += this.UpdateLatestTurn;
		}

		public override void CloseAndUnregister()
		{
			ORK.Battle.BattleStarted -= this.BattleStarted;
			ORK.Battle.LatestTurn -= this.UpdateLatestTurn;

			base.CloseAndUnregister();
		}

		/// <summary>
		/// A new battle discards the previous box, so no turn is shown until the next matching one.
		/// </summary>
		public virtual void BattleStarted()
		{
			if (this.box != null)
			{
				this.box.InitOut();
				this.box = null;
			}
		}

		/// <summary>
		/// A matching combatant reuses or creates the box and rebinds it. A non-matching one
		/// removes the box unless keepLastMatch is set, which keeps the last match on screen.
		/// </summary>
		public virtual void UpdateLatestTurn(Combatant combatant)
		{
			if (this.hudSettings.CheckCombatant(combatant))
			{
				if (this.box == null)
				{
					this.box = this.CreateBox();
				}

				((CombatantHUDContent)this.box.Content).Combatant = combatant;
				((CombatantHUDContent)this.box.Content).SetName(GetTitle(combatant));
			}
			else if (!this.hudSettings.keepLastMatch)
			{
				if (this.box != null)
				{
					if (this.displaying)
					{
						this.box.InitOut();
					}
					this.box = null;
				}
			}
		}
	}

	#endregion
}
