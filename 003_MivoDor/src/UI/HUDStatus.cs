using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// A status element of a combatant HUD: status values, attributes, status effects, the
	/// portrait, timebars or the inventory space of the combatant.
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

		[ORKEditorHelp("Portrait Type", "Select the portrait type that is displayed.", "")]
		[ORKEditorInfo(ORKDataType.PortraitType)]
		[ORKEditorLayout("type", HUDStatusType.Portrait)]
		public int portraitTypeID = 0;

		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public PortraitPosition portrait;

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
					if(HUDStatusOrigin.Current != element[i].origin)
					{
						isUpdatePreview = true;
						isUpdatePreviewBlink = true;
						isCheckTickUpdate = true;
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
				if(StatusValueListType.No == this.status.listValues)
				{
					this.AddValue(box, label, bounds, combatant, this.status.statusID);
				}
				else
				{
					Rect entry = bounds;
					for(int i = 0; i < ORK.StatusValues.Count; i++)
					{
						if(!ORK.StatusValues.Get(i).hidden)
						{
							this.AddValue(box, label, entry, combatant, i);
							entry.x += this.status.off.x;
							entry.y += this.status.off.y;
						}
					}
				}
			}
			else if(HUDStatusType.InventorySpace == this.type)
			{
				this.AddText(box, label, bounds, this.invSpace, combatant,
					this.invSpace.text.text[ORK.Game.Language]
						.Replace("%m", ORK.TextDisplaySettings.numberFormatting.FormatFloat(combatant.Inventory.TotalSpace))
						.Replace("%", ORK.TextDisplaySettings.numberFormatting.FormatFloat(combatant.Inventory.Space)),
					combatant.Inventory.Space, 0, combatant.Inventory.TotalSpace);
			}
			else
			{
				HUDStatusList values = this.Values;
				if(values != null)
				{
					this.AddText(box, label, bounds, values, combatant,
						values.text.text[ORK.Game.Language], 0, 0, 0);
				}
			}
		}

		/// <summary>
		/// Adds the text and bar of a status value.
		/// </summary>
		private void AddValue(GUIBox box, List<BaseLabel> label, Rect bounds, Combatant combatant, int statusID)
		{
			StatusValue value = combatant.Status[statusID];
			StatusValueSetting setting = ORK.StatusValues.Get(statusID);
			int current = HUDStatusOrigin.Current == this.origin ?
				value.GetDisplayValue() : value.GetPreviewValue(true);
			this.AddText(box, label, bounds, this.status, combatant,
				this.status.text.text[ORK.Game.Language]
					.Replace("%n", setting.GetName())
					.Replace("%m", setting.FormatValue(value.GetMaxValue()))
					.Replace("%", setting.FormatValue(current)),
				current, value.GetMinValue(), value.GetMaxValue());
		}

		/// <summary>
		/// Adds a text and, if the values use one, a bar.
		/// </summary>
		private void AddText(GUIBox box, List<BaseLabel> label, Rect bounds, HUDStatusList values,
			Combatant combatant, string text, float value, float min, float max)
		{
			if(values.useBar && values.bar != null)
			{
				values.bar.Create(ref label, values.setSize ?
					new Rect(bounds.x, bounds.y, values.size.x, values.size.y) : bounds,
					value, value, min, max);
			}
			text = text.Replace("%cn", combatant.GetName());
			label.AddRange(new MultiContent(TextHelper.ReplaceSpecials(text,
					values.text.useObjectVariables ? combatant.Variables : ORK.Game.Variables),
				null, null, bounds, values.text.lineSpacing, values.text.alignment, values.text.vAlignment,
				BoxHeightAdjustment.Auto, false, values.text.textFormat, box.IconSize).label);
		}

		#endregion
	}
}
