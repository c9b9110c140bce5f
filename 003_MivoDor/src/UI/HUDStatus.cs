using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// A status element of a combatant HUD: status values, attributes, status effects, the
	/// portrait, timebars or the inventory space of the combatant, its console, equipment, AI,
	/// battle values (action time, actions per turn, grid move range), the preview's hit and
	/// critical chance or its research items.
	/// </summary>
	public class HUDStatus : HUDElement
	{
		[ORKEditorHelp("Status Type", "Select what the element displays.", "")]
		[ORKEditorInfo(separator = true)]
		public HUDStatusType type = HUDStatusType.Status;

		[ORKEditorHelp("Value Origin", "Select which values are displayed:\n" +
			"- Current: The current values.\n- Preview: The previewed values of a selected action.\n" +
			"- Preview Hide: Only displayed while a preview is shown.", "")]
		public HUDStatusOrigin origin = HUDStatusOrigin.Current;

		[ORKEditorLayout("type", HUDStatusType.Status, endCheckGroup = true, autoInit = true)]
		public HUDStatusList status;

		[ORKEditorLayout("type", HUDStatusType.Attribute, endCheckGroup = true, autoInit = true)]
		public HUDStatusList atkAttr;

		[ORKEditorLayout("type", HUDStatusType.Defend, endCheckGroup = true, autoInit = true)]
		public HUDStatusList defAttr;

		[ORKEditorLayout("type", HUDStatusType.Resistance, endCheckGroup = true, autoInit = true)]
		public HUDStatusList defID;

		[ORKEditorLayout("type", HUDStatusType.Effect, endCheckGroup = true, autoInit = true)]
		public HUDStatusList effect;

		[ORKEditorLayout("type", HUDStatusType.Button, endCheckGroup = true, autoInit = true)]
		public HUDStatusList shortcut;

		[ORKEditorLayout("type", HUDStatusType.TimeBar, endCheckGroup = true, autoInit = true)]
		public HUDStatusList timebar;

		[ORKEditorLayout("type", HUDStatusType.CastTime, endCheckGroup = true, autoInit = true)]
		public HUDStatusList castTime;

		[ORKEditorLayout("type", HUDStatusType.InventorySpace, endCheckGroup = true, autoInit = true)]
		public HUDStatusList invSpace;

		[ORKEditorLayout("type", HUDStatusType.Console, endCheckGroup = true, autoInit = true)]
		public CombatantConsoletHUD console;

		[ORKEditorLayout("type", HUDStatusType.Equipment, endCheckGroup = true, autoInit = true)]
		public EquipmentHUD equipment;

		[ORKEditorLayout("type", HUDStatusType.AIBehaviour, endCheckGroup = true, autoInit = true)]
		public AIBehaviourHUD aiBehaviour;

		[ORKEditorLayout("type", HUDStatusType.AIRuleset, endCheckGroup = true, autoInit = true)]
		public AIRulesetHUD aiRuleset;

		[ORKEditorLayout("type", HUDStatusType.ActionTime, endCheckGroup = true, autoInit = true)]
		public ActionTimeHUD actionTime;

		[ORKEditorLayout("type", HUDStatusType.ActionsPerTurn, endCheckGroup = true, autoInit = true)]
		public ActionsPerTurnHUD actionsPerTurn;

		[ORKEditorLayout("type", HUDStatusType.GridMoveRange, endCheckGroup = true, autoInit = true)]
		public GridMoveRangeHUD gridMoveRange;

		[ORKEditorLayout(new string[] { "type", "type" }, new object[] { HUDStatusType.HitChance, HUDStatusType.CriticalChance },
			needed = Needed.One, endCheckGroup = true, autoInit = true)]
		public ChanceHUD chance;

		[ORKEditorLayout("type", HUDStatusType.Research, endCheckGroup = true, autoInit = true)]
		public ResearchItemHUD research;

		[ORKEditorHelp("Portrait Type", "Select the portrait type that is displayed.", "")]
		[ORKEditorInfo(ORKDataType.PortraitType)]
		[ORKEditorLayout("type", HUDStatusType.Portrait)]
		public int portraitTypeID = 0;

		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public PortraitPosition portrait;

		[ORKEditorHelp("Slots", "The number of slots of the combatant's current shortcut list that are displayed.", "")]
		[ORKEditorLayout("type", HUDStatusType.Button)]
		public int slots = 10;

		[ORKEditorInfo("Shortcut Settings", "The display of unusable shortcuts.", "", endFoldout = true)]
		public ShortcutHUD shortcutSettings = new ShortcutHUD();

		[ORKEditorInfo("Slot Layout", "Define how the shortcut slots are displayed.", "", endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public ShortcutSlotLayout slotLayout;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.HUDStatus"/> class.
		/// </summary>
		public HUDStatus()
		{
		}

		/// <summary>
		/// Gets the value settings of the element's type, null for the portrait.
		/// </summary>
		private HUDStatusList Values
		{
			get
			{
				switch(this.type)
				{
					case HUDStatusType.Status: return this.status;
					case HUDStatusType.Attribute: return this.atkAttr;
					case HUDStatusType.Defend: return this.defAttr;
					case HUDStatusType.Resistance: return this.defID;
					case HUDStatusType.Effect: return this.effect;
					case HUDStatusType.Button: return this.shortcut;
					case HUDStatusType.TimeBar: return this.timebar;
					case HUDStatusType.CastTime: return this.castTime;
					case HUDStatusType.InventorySpace: return this.invSpace;
				}
				return null;
			}
		}

		#region Updates

		/// <summary>
		/// Sets which changes the HUD of the elements must follow.
		/// </summary>
		public static void CheckUpdate(ref bool isUpdateTurnOrder, ref bool isUpdatePreview,
			ref bool isUpdatePreviewBlink, ref bool isCheckTickUpdate, ref bool isUpdateResearch,
			ref bool isUpdateGlobalVariables, ref bool isUpdateObjectVariables, ref bool isUpdateTarget,
			HUDStatus[] element)
		{
			isUpdateTurnOrder = false;
			isUpdatePreview = false;
			isUpdatePreviewBlink = false;
			isCheckTickUpdate = false;
			isUpdateResearch = false;
			isUpdateGlobalVariables = false;
			isUpdateObjectVariables = false;
			isUpdateTarget = false;
			if(element != null)
			{
				for(int i = 0; i < element.Length; i++)
				{
					if(HUDStatusOrigin.Current != element[i].origin
						|| (HUDStatusType.ActionsPerTurn == element[i].type && HUDStatusOrigin.Current != element[i].actionsPerTurn.origin)
						|| (HUDStatusType.GridMoveRange == element[i].type && HUDStatusOrigin.Current != element[i].gridMoveRange.origin))
					{
						isUpdatePreview = true;
						isUpdatePreviewBlink = true;
						isCheckTickUpdate = true;
					}
					if(HUDStatusType.Research == element[i].type)
					{
						isUpdateResearch = true;
					}
					HUDStatusList values = element[i].Values;
					if(values != null)
					{
						if(values.text.useObjectVariables)
						{
							isUpdateObjectVariables = true;
						}
						else
						{
							isUpdateGlobalVariables = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Registers a notification for the changes of a combatant the elements display.
		/// </summary>
		/// <param name="element">The elements.</param>
		/// <param name="combatant">The combatant.</param>
		/// <param name="notify">The notification.</param>
		public static void RegisterChanges(HUDStatus[] element, Combatant combatant, Notify notify)
		{
			if(element != null && combatant != null)
			{
				for(int i = 0; i < element.Length; i++)
				{
					if(HUDStatusType.InventorySpace == element[i].type)
					{
						combatant.Inventory.Changed += notify;
					}
					else if(HUDStatusType.Effect == element[i].type)
					{
						for(int j = 0; j < element[i].effect.effectLabel.Length; j++)
						{
							element[i].effect.effectLabel[j].RegisterChanges(combatant, notify);
						}
					}
					else if(HUDStatusType.Button == element[i].type && element[i].slotLayout != null)
					{
						element[i].slotLayout.RegisterChanges(combatant, notify);
					}
					else if(HUDStatusType.Console == element[i].type)
					{
						element[i].console.RegisterChanges(combatant, notify);
					}
					else if(HUDStatusType.Equipment == element[i].type)
					{
						element[i].equipment.RegisterChanges(combatant, notify);
					}
					else if(HUDStatusType.AIBehaviour == element[i].type)
					{
						element[i].aiBehaviour.RegisterChanges(combatant, notify);
					}
					else if(HUDStatusType.AIRuleset == element[i].type)
					{
						element[i].aiRuleset.RegisterChanges(combatant, notify);
					}
					else if(HUDStatusType.ActionTime == element[i].type)
					{
						element[i].actionTime.RegisterChanges(combatant, notify);
					}
					else if(HUDStatusType.ActionsPerTurn == element[i].type)
					{
						element[i].actionsPerTurn.RegisterChanges(combatant, notify);
					}
					else if(HUDStatusType.GridMoveRange == element[i].type)
					{
						element[i].gridMoveRange.RegisterChanges(combatant, notify);
					}
					else if(HUDStatusType.TimeBar == element[i].type)
					{
						combatant.Battle.SimpleActionBarChanged += notify;
					}
				}
			}
		}

		/// <summary>
		/// Unregisters a notification from the changes of a combatant the elements display.
		/// </summary>
		/// <param name="element">The elements.</param>
		/// <param name="combatant">The combatant.</param>
		/// <param name="notify">The notification.</param>
		public static void UnregisterChanges(HUDStatus[] element, Combatant combatant, Notify notify)
		{
			if(element != null && combatant != null)
			{
				for(int i = 0; i < element.Length; i++)
				{
					if(HUDStatusType.InventorySpace == element[i].type)
					{
						combatant.Inventory.Changed -= notify;
					}
					else if(HUDStatusType.Effect == element[i].type)
					{
						for(int j = 0; j < element[i].effect.effectLabel.Length; j++)
						{
							element[i].effect.effectLabel[j].UnregisterChanges(combatant, notify);
						}
					}
					else if(HUDStatusType.Button == element[i].type && element[i].slotLayout != null)
					{
						element[i].slotLayout.UnregisterChanges(combatant, notify);
					}
					else if(HUDStatusType.Console == element[i].type)
					{
						element[i].console.UnregisterChanges(combatant, notify);
					}
					else if(HUDStatusType.Equipment == element[i].type)
					{
						element[i].equipment.UnregisterChanges(combatant, notify);
					}
					else if(HUDStatusType.AIBehaviour == element[i].type)
					{
						element[i].aiBehaviour.UnregisterChanges(combatant, notify);
					}
					else if(HUDStatusType.AIRuleset == element[i].type)
					{
						element[i].aiRuleset.UnregisterChanges(combatant, notify);
					}
					else if(HUDStatusType.ActionTime == element[i].type)
					{
						element[i].actionTime.UnregisterChanges(combatant, notify);
					}
					else if(HUDStatusType.ActionsPerTurn == element[i].type)
					{
						element[i].actionsPerTurn.UnregisterChanges(combatant, notify);
					}
					else if(HUDStatusType.GridMoveRange == element[i].type)
					{
						element[i].gridMoveRange.UnregisterChanges(combatant, notify);
					}
					else if(HUDStatusType.TimeBar == element[i].type)
					{
						combatant.Battle.SimpleActionBarChanged -= notify;
					}
				}
			}
		}

		/// <summary>
		/// Whether the element is displayed for its value origin: preview elements only while a
		/// preview is shown.
		/// </summary>
		/// <returns><c>true</c> if displayed.</returns>
		/// <param name="combatant">The combatant.</param>
		public bool CheckRequirementsOrigin(Combatant combatant)
		{
			if(HUDStatusOrigin.Current == this.origin || HUDStatusOrigin.Preview == this.origin)
			{
				return true;
			}
			return ORK.GUI.Tooltip.Preview != null && ORK.GUI.Tooltip.Preview.ContainsTarget(combatant);
		}

		#endregion

		#region Labels

		/// <summary>
		/// Creates the labels of the element for a combatant.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="label">The created labels.</param>
		/// <param name="bounds">The bounds of the element.</param>
		/// <param name="combatant">The combatant.</param>
		public override void CreateLabels(GUIBox box, out List<BaseLabel> label, Rect bounds, Combatant combatant)
		{
			this.CreateLabels(box, out label, bounds, combatant, false);
		}

		/// <summary>
		/// Creates the labels of the element for a combatant in the editor.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="label">The created labels.</param>
		/// <param name="bounds">The bounds of the element.</param>
		/// <param name="combatant">The combatant.</param>
		public override void CreateLabelsEditor(GUIBox box, out List<BaseLabel> label, Rect bounds, Combatant combatant)
		{
			this.CreateLabels(box, out label, bounds, combatant, false);
		}

		/// <summary>
		/// Creates the labels of the element for a combatant in the editor.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="label">The created labels.</param>
		/// <param name="bounds">The bounds of the element.</param>
		/// <param name="combatant">The combatant.</param>
		/// <param name="isBestiary">The combatant is shown as a bestiary entry.</param>
		public void CreateLabelsEditor(GUIBox box, out List<BaseLabel> label, Rect bounds, Combatant combatant, bool isBestiary)
		{
			this.CreateLabels(box, out label, bounds, combatant, isBestiary);
		}

		/// <summary>
		/// Creates the labels of the element for a combatant; null when nothing is displayed.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="label">The created labels.</param>
		/// <param name="bounds">The bounds of the element.</param>
		/// <param name="combatant">The combatant.</param>
		/// <param name="isBestiary">The combatant is shown as a bestiary entry.</param>
		public void CreateLabels(GUIBox box, out List<BaseLabel> label, Rect bounds, Combatant combatant, bool isBestiary)
		{
			label = null;
			if(combatant == null || !this.CheckRequirementsOrigin(combatant))
			{
				return;
			}
			label = new List<BaseLabel>();
			PreviewSettings preview = ORK.GUI.Settings.preview;
			if(HUDStatusType.Portrait == this.type)
			{
				IPortrait image = combatant.UI.GetPortrait(this.portraitTypeID);
				if(image != null && image.Image != null)
				{
					label.Add(new ImageLabel(image.Image, this.portrait != null ?
						this.portrait.GetBounds(image, bounds) : bounds));
				}
			}
			else if(HUDStatusType.Status == this.type)
			{
				bool unknown = isBestiary && combatant.Bestiary != null &&
					!combatant.Bestiary.IsComplete && !combatant.Bestiary.status.statusValues;
				if(StatusValueListType.No == this.status.listValues)
				{
					this.AddValue(box, label, bounds, combatant, this.status.statusID, unknown);
				}
				else
				{
					Rect entry = bounds;
					for(int i = 0; i < ORK.StatusValues.Count; i++)
					{
						if(!ORK.StatusValues.Get(i).hidden)
						{
							this.AddValue(box, label, entry, combatant, i, unknown);
							entry.x += this.status.off.x;
							entry.y += this.status.off.y;
						}
					}
				}
			}
			else if(HUDStatusType.InventorySpace == this.type)
			{
				this.AddText(box, label, bounds, this.invSpace, combatant,
					this.GetText(this.invSpace, combatant)
						.Replace("%m", ORK.TextDisplaySettings.numberFormatting.FormatFloat(combatant.Inventory.TotalSpace))
						.Replace("%", ORK.TextDisplaySettings.numberFormatting.FormatFloat(combatant.Inventory.Space)),
					combatant.Inventory.Space, 0, combatant.Inventory.TotalSpace);
			}
			else if(HUDStatusType.Attribute == this.type && this.atkAttr.attributeID < ORK.AttackAttributes.Count)
			{
				AttackAttributeSetting setting = ORK.AttackAttributes.Get(this.atkAttr.attributeID);
				this.AddAttribute(box, label, bounds, this.atkAttr, combatant,
					combatant.Status.GetAttackAttribute(this.atkAttr.attributeID),
					ORK.AttackAttributes.GetNames(this.atkAttr.attributeID), setting.FormatValue,
					PreviewSettings.GetNoChangeText(setting.previewOwnNoChangeValueText, setting.previewUseNoChangeValueText,
						setting.previewNoChangeValueText, preview.atkAttrUseNoChangeValueText, preview.atkAttrNoChangeValueText),
					PreviewSettings.GetNoChangeText(setting.previewOwnNoChangeChangeText, setting.previewUseNoChangeChangeText,
						setting.previewNoChangeChangeText, preview.atkAttrUseNoChangeChangeText, preview.atkAttrNoChangeChangeText));
			}
			else if(HUDStatusType.Defend == this.type && this.defAttr.attributeID < ORK.DefenceAttributes.Count)
			{
				DefenceAttributeSetting setting = ORK.DefenceAttributes.Get(this.defAttr.attributeID);
				this.AddAttribute(box, label, bounds, this.defAttr, combatant,
					combatant.Status.GetDefenceAttribute(this.defAttr.attributeID),
					ORK.DefenceAttributes.GetNames(this.defAttr.attributeID), setting.Format,
					PreviewSettings.GetNoChangeText(setting.previewOwnNoChangeValueText, setting.previewUseNoChangeValueText,
						setting.previewNoChangeValueText, preview.defAttrUseNoChangeValueText, preview.defAttrNoChangeValueText),
					PreviewSettings.GetNoChangeText(setting.previewOwnNoChangeChangeText, setting.previewUseNoChangeChangeText,
						setting.previewNoChangeChangeText, preview.defAttrUseNoChangeChangeText, preview.defAttrNoChangeChangeText));
			}
			else if(HUDStatusType.Resistance == this.type)
			{
				Rect entry = this.GetEntryBounds(this.defID, bounds);
				for(int i = 0; i < ORK.DefenceAttributes.Count; i++)
				{
					if(this.defID.list || i == this.defID.attributeID)
					{
						DefAttrID id = combatant.Status.GetDefenceAttributeID(i);
						this.AddText(box, label, entry, this.defID, combatant, this.GetText(this.defID, combatant)
								.Replace("%n", ORK.DefenceAttributes.GetName(i))
								.Replace("%", ORK.DefenceAttributes.GetName(i,
									HUDStatusOrigin.Current == this.origin ? id.GetID() : id.GetPreviewID())),
							0, 0, 0);
						entry.x += this.defID.off.x;
						entry.y += this.defID.off.y;
					}
				}
			}
			else if(HUDStatusType.Effect == this.type)
			{
				List<StatusEffect> effects = combatant.Status.Effects.GetHUDEffects();
				Rect cell = this.GetCellBounds(this.effect, bounds);
				for(int i = 0; i < effects.Count && (i == 0 || !this.effect.one); i++)
				{
					for(int j = 0; j < this.effect.effectLabel.Length; j++)
					{
						this.effect.effectLabel[j].Create(box, ref label, effects[i], combatant, cell, true);
					}
					this.NextCell(this.effect, bounds, ref cell);
				}
			}
			else if(HUDStatusType.TimeBar == this.type)
			{
				float max = ORK.Battle.SystemSettings.activeTime.maxTimebar;
				this.AddText(box, label, bounds, this.timebar, combatant, this.GetText(this.timebar, combatant)
						.Replace("%n", "")
						.Replace("%m", ORK.TextDisplaySettings.numberFormatting.FormatFloat(max))
						.Replace("%", ORK.TextDisplaySettings.numberFormatting.FormatFloat(combatant.Battle.ActionBar)),
					combatant.Battle.ActionBar, 0, max);
			}
			else if(HUDStatusType.CastTime == this.type && combatant.Actions.IsCasting)
			{
				IShortcut cast = combatant.Actions.GetCastingAction().Shortcut;
				this.AddText(box, label, bounds, this.castTime, combatant, this.GetText(this.castTime, combatant)
						.Replace("%n", cast != null ? cast.GetName() : "")
						.Replace("%m", ORK.TextDisplaySettings.numberFormatting.FormatFloat(combatant.Actions.CastTimeMax))
						.Replace("%", ORK.TextDisplaySettings.numberFormatting.FormatFloat(combatant.Actions.CastTime)),
					combatant.Actions.CastTime, 0, combatant.Actions.CastTimeMax);
			}
			else if(HUDStatusType.Console == this.type)
			{
				this.console.CreateLabels(box, out label, combatant, bounds);
			}
			else if(HUDStatusType.Equipment == this.type)
			{
				this.equipment.CreateLabels(box, out label, combatant, isBestiary, bounds);
			}
			else if(HUDStatusType.AIBehaviour == this.type)
			{
				this.aiBehaviour.CreateLabels(box, out label, combatant, bounds);
			}
			else if(HUDStatusType.AIRuleset == this.type)
			{
				this.aiRuleset.CreateLabels(box, out label, combatant, bounds);
			}
			else if(HUDStatusType.ActionTime == this.type)
			{
				this.actionTime.CreateLabels(box, out label, combatant, bounds);
			}
			else if(HUDStatusType.ActionsPerTurn == this.type)
			{
				this.actionsPerTurn.CreateLabels(box, out label, combatant, bounds);
			}
			else if(HUDStatusType.GridMoveRange == this.type)
			{
				this.gridMoveRange.CreateLabels(box, out label, combatant, bounds);
			}
			else if(HUDStatusType.HitChance == this.type && combatant.Status.PreviewAvailable && combatant.Status.Preview.isChanceAvailable)
			{
				this.chance.CreateLabels(box, out label, bounds, combatant.Status.Preview.useHitChance, combatant.Status.Preview.hitChance);
			}
			else if(HUDStatusType.CriticalChance == this.type && combatant.Status.PreviewAvailable && combatant.Status.Preview.isChanceAvailable)
			{
				this.chance.CreateLabels(box, out label, bounds, combatant.Status.Preview.hasCritical, combatant.Status.Preview.criticalChance);
			}
			else if(HUDStatusType.Research == this.type)
			{
				this.research.CreateLabels(box, out label, bounds, combatant);
			}
			else if(HUDStatusType.Button == this.type && this.slotLayout != null)
			{
				MivoDor.Combatants.CombatantShortcutList list = combatant.Shortcuts.GetList(-1);
				Rect cell = this.GetCellBounds(this.shortcut, bounds);
				for(int i = 0; i < this.slots; i++)
				{
					IShortcut slot = list != null ? list[i] : null;
					label.Add(this.slotLayout.Create(this.shortcutSettings,
						box, combatant, slot, cell, i, slot));
					this.NextCell(this.shortcut, bounds, ref cell);
				}
			}
		}

		/// <summary>
		/// Adds the texts and bars of the sub-attributes of an attack or defence attribute.
		/// </summary>
		private void AddAttribute(GUIBox box, List<BaseLabel> label, Rect bounds, HUDStatusList values,
			Combatant combatant, AttributeValues attribute, string[] names, System.Func<float, string> format,
			string[] noChangeValueText, string[] noChangeChangeText)
		{
			Rect entry = this.GetEntryBounds(values, bounds);
			for(int i = 0; i < attribute.Count && i < names.Length; i++)
			{
				if(values.list || i == values.subID)
				{
					float value = HUDStatusOrigin.Current == this.origin ? attribute.GetValue(i) : attribute.GetPreviewValue(i);
					bool noChange = this.IsNoChange(combatant, value == attribute.GetValue(i));
					this.AddText(box, label, entry, values, combatant, this.GetText(values, combatant)
							.Replace("%n", names[i])
							.Replace("%m", format(attribute.GetMaxValue()))
							.Replace("%c", this.NoChangeText(noChange, noChangeChangeText, format(value - attribute.GetValue(i))))
							.Replace("%", this.NoChangeText(noChange, noChangeValueText, format(value))),
						value, attribute.GetMinValue(), attribute.GetMaxValue());
					entry.x += values.off.x;
					entry.y += values.off.y;
				}
			}
		}

		/// <summary>
		/// Whether the element shows a preview of the combatant that doesn't change the value.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="unchanged">The preview value is the current value.</param>
		private bool IsNoChange(Combatant combatant, bool unchanged)
		{
			return HUDStatusOrigin.Current != this.origin && combatant.Status.PreviewAvailable && unchanged;
		}

		/// <summary>
		/// Gets the text of a value ('%' or '%c'), replaced by a no change text if the preview doesn't
		/// change it ('%' in the no change text is the value).
		/// </summary>
		/// <param name="noChange">The preview doesn't change the value.</param>
		/// <param name="text">The no change text, null if none replaces the value.</param>
		/// <param name="value">The formatted value.</param>
		private string NoChangeText(bool noChange, string[] text, string value)
		{
			return noChange && text != null ? text[ORK.Game.Language].Replace("%", value) : value;
		}

		/// <summary>
		/// Gets the text of the element's values with the combatant's name.
		/// </summary>
		private string GetText(HUDStatusList values, Combatant combatant)
		{
			return values.text.text[ORK.Game.Language].Replace("%cn", combatant.GetName());
		}

		/// <summary>
		/// Gets the bounds of the first list entry.
		/// </summary>
		private Rect GetEntryBounds(HUDStatusList values, Rect bounds)
		{
			return values.setSize ? new Rect(bounds.x, bounds.y, values.size.x, values.size.y) : bounds;
		}

		/// <summary>
		/// Gets the bounds of the first cell, cells fill the rows of the element.
		/// </summary>
		private Rect GetCellBounds(HUDStatusList values, Rect bounds)
		{
			return values.setCellSize ? new Rect(bounds.x, bounds.y, values.cellSize.x, values.cellSize.y) : bounds;
		}

		/// <summary>
		/// Moves a cell to the next one in its row, or to the next row.
		/// </summary>
		private void NextCell(HUDStatusList values, Rect bounds, ref Rect cell)
		{
			cell.x += cell.width + values.spacing.x;
			if(cell.x + cell.width > bounds.x + bounds.width)
			{
				cell.x = bounds.x;
				cell.y += cell.height + values.spacing.y;
			}
		}

		/// <summary>
		/// Adds the text and bar of a status value; a value unknown to the bestiary shows the
		/// bestiary's unknown text (and no bar if the bestiary shows none).
		/// </summary>
		private void AddValue(GUIBox box, List<BaseLabel> label, Rect bounds, Combatant combatant, int statusID,
			bool unknown)
		{
			StatusValue value = combatant.Status[statusID];
			StatusValueSetting setting = ORK.StatusValues.Get(statusID);
			PreviewSettings preview = ORK.GUI.Settings.preview;
			int current = HUDStatusOrigin.Current == this.origin ?
				value.GetDisplayValue() : value.GetPreviewValue(true);
			bool noChange = this.IsNoChange(combatant, current == value.GetDisplayValue());
			string unknownText = unknown ? ORK.Game.Bestiary.Settings.statusValue.unknownText[ORK.Game.Language] : null;
			this.AddText(box, label, bounds, this.status, combatant,
				this.GetText(this.status, combatant)
					.Replace("%n", setting.GetName())
					.Replace("%m", unknown ? unknownText : setting.FormatValue(value.GetMaxValue()))
					.Replace("%c", this.NoChangeText(noChange, PreviewSettings.GetNoChangeText(
						setting.previewOwnNoChangeChangeText, setting.previewUseNoChangeChangeText,
						setting.previewNoChangeChangeText, preview.svUseNoChangeChangeText, preview.svNoChangeChangeText),
						setting.FormatValue(current - value.GetDisplayValue())))
					.Replace("%", unknown ? unknownText : this.NoChangeText(noChange, PreviewSettings.GetNoChangeText(
						setting.previewOwnNoChangeValueText, setting.previewUseNoChangeValueText,
						setting.previewNoChangeValueText, preview.svUseNoChangeValueText, preview.svNoChangeValueText),
						setting.FormatValue(current))),
				current, value.GetMinValue(), value.GetMaxValue(),
				unknown && ORK.Game.Bestiary.Settings.statusValue.noValueBars);
		}

		/// <summary>
		/// Adds a text and, if the values use one, a bar.
		/// </summary>
		private void AddText(GUIBox box, List<BaseLabel> label, Rect bounds, HUDStatusList values,
			Combatant combatant, string text, float value, float min, float max, bool noBar = false)
		{
			if(values.useBar && values.bar != null && !noBar)
			{
				values.bar.Create(ref label, values.setSize ?
					new Rect(bounds.x, bounds.y, values.size.x, values.size.y) : bounds,
					value, value, min, max);
			}
			label.AddRange(new MultiContent(TextHelper.ReplaceSpecials(text,
					values.text.useObjectVariables ? combatant.Variables : ORK.Game.Variables),
				null, null, bounds, values.text.lineSpacing, values.text.alignment, values.text.vAlignment,
				BoxHeightAdjustment.Auto, false, values.text.textFormat, box.IconSize).label);
		}

		#endregion
	}
}
