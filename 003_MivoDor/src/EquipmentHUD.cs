/*
 * Builds HUD labels that show a combatant's equipment parts, either as one label group per part in
 * a list or for a single selected part. CreateLabels decides which parts to show and where each
 * one goes, then calls CreatePart. CreatePart renders each part as a value bar or as status text,
 * and can wrap the result in one tooltip label. RegisterChanges hooks a callback onto the
 * combatant's equipment change event, and UnregisterChanges removes it again; both calls need the
 * same delegate. SetData can overwrite the selected part from an "id" entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// Shows a combatant's equipment.
	/// </summary>
	public class EquipmentHUD : BaseData
	{
		/// <summary>
		/// If a value bar is used, the HUD objects are filled by it.
		/// </summary>
		[ORKEditorLayout(autoInit=true)]
		public ValueBar bar = new ValueBar();

		/// <summary>
		/// Holds one entry per language, indexed by ORK.Game.Language. It is read only in text
		/// mode, for a part that is not available, when onlyAvailable is false and
		/// useUnavailablePart is true.
		/// </summary>
		[ORKEditorHelp("Unavailable Part", "Define the name that is used when an unavailable equipment part is displayed.", "")]
		[ORKEditorInfo(expandWidth=true)]
		[ORKEditorArray(ORKDataType.Text)]
		[ORKEditorLayout("useUnavailablePart", true, endGroups=2, endCheckGroup=true, autoInit=true, autoLangSize=true)]
		public string[] unavailablePart;

		/// <summary>
		/// When true, CreatePart gathers all labels of a part into a single TooltipLabel instead of
		/// adding them directly.
		/// </summary>
		[ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the cursor is over an equipment.", "")]
		public bool enableTooltip = false;

		/// <summary>
		/// The equipped item is the tooltip content only when the slot is equipped and this flag is
		/// false. In every other case the EquipmentPart definition is used.
		/// </summary>
		[ORKEditorHelp("Use Part Tooltip", "The tooltip of the equipment part will be used.\n"
			+ "If the equipment part is empty, the part will be used as tooltip in any case.", "")]
		[ORKEditorLayout("enableTooltip", true, endCheckGroup=true)]
		public bool usePartTooltip = false;
				
		/// <summary>
		/// In list mode this switches between iterating the combatant's available part IDs and
		/// iterating every part ID defined in ORK.EquipmentParts.
		/// </summary>
		[ORKEditorHelp("Only Available Parts", "Only equipment parts that are available for the combatant will be displayed.\n"
			+ "If a part isn't available, it wont be displayed."
			+ "If disabled, all equipment parts can be displayed.", "")]
		[ORKEditorInfo(separator=true)]
		public bool onlyAvailable = true;

		/// <summary>
		/// Passed both to GetAvailableParts and to each slot's CheckContributing, so it filters the
		/// list and the single-part mode alike.
		/// </summary>
		[ORKEditorHelp("Only Contributing", "Select if only equipment parts that are contributing to the wearer's status will be displayed:\n"
			+ "- Yes: Only equipment parts contributing will be used.\n"
			+ "- No: Only equipment parts that are not contributing will be used.\n"
			+ "- Ignore: Ignores the equipment parts contribution.", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=50f)]
		public Consider onlyContributing = Consider.Ignore;
				
		[ORKEditorHelp("List Parts", "All equipment parts of the combatant will be displayed.\n"
			+ "If disabled, only the selected equipment part will be displayed.", "")]
		public bool list = true;
		/// <summary>
		/// The nth shown part is placed at off * n, counting only shown parts. With the default (0,
		/// 30), the third shown part sits at (0, 60).
		/// </summary>
		[ORKEditorHelp("Offset", "The offset of each listed equipment part.", "")]
		[ORKEditorLayout("list", true)]
		public Vector2 off = new Vector2(0f, 30f);
		/// <summary>
		/// When false, each part takes the width and height of the bounds passed to CreateLabels.
		/// </summary>
		[ORKEditorHelp("Set Size", "Set the size of the individual equipment part manually.\n"
			+ "If disabled, the size defined by the bounds is used.", "")]
		public bool setSize = false;
		[ORKEditorHelp("Size", "The width (X) and height (Y) of each equipment part.", "")]
		[ORKEditorLayout("setSize", true, endCheckGroup=true)]
		public Vector2 size = new Vector2(100f, 20f);
		
		/// <summary>
		/// An index into ORK.EquipmentParts. It is used only when list is false, and SetData
		/// replaces it when the data has an "id" entry.
		/// </summary>
		[ORKEditorHelp("Equipment Part", "Select the equipment part that will be displayed.\n"
			+ "If the equipment part isn't available, nothing will be displayed.", "")]
		[ORKEditorInfo(ORKDataType.EquipmentParts)]
		[ORKEditorLayout(elseCheckGroup=true, endCheckGroup=true)]
		public int part = 0;
				
		[ORKEditorHelp("Use Bar", "Display a value bar for level points or durability of the equipment.\n"
			+ "If disabled, a text is displayed.", "")]
		[ORKEditorInfo(separator=true)]
		public bool useBar = false;
		/// <summary>
		/// Only LevelPoints and Durability produce a bar. Any other value falls through both
		/// branches in CreatePart, so no bar is added.
		/// </summary>
		[ORKEditorHelp("Bar Type", "Select the the value that will be displayed:\n"
			+ "- Level Points: Displays an equipment's level points.\n"
			+ "- Durability: Displays an equipment's durability.\n"
			+ "- Information: Not used.", "")]
		[ORKEditorLayout("useBar", true)]
		public HUDShortcutValueType barType = HUDShortcutValueType.LevelPoints;
		
		/// <summary>
		/// Filled with "Empty" for as many languages as exist when the object is constructed.
		/// </summary>
		[ORKEditorHelp("Empty Part", "Define the name that is used when an empty equipment part is displayed "
			+ "(i.e. nothing is equipped on the equipment part).", "")]
		[ORKEditorInfo(expandWidth=true, separator=true, labelText="Empty Equipment Part")]
		[ORKEditorArray(ORKDataType.Text)]
		[ORKEditorLayout(elseCheckGroup=true)]
		public string[] emptyPart = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "Empty");

		[ORKEditorHelp("Use Unavailable Part", "Use a separate name when displaying an unavailable equipment part.\n"
			+ "If disabled, the 'Empty Part' name will be used.", "")]
		[ORKEditorLayout("onlyAvailable", false)]
		[ORKEditorInfo(separator=true, labelText="Unavailable Equipment Part")]
		public bool useUnavailablePart = false;

		/// <summary>
		/// When true, the variable handler becomes the equipped item's variables, but only for
		/// equipped slots. For empty slots it stays null.
		/// </summary>
		[ORKEditorHelp("Use Equipment Variables", "Use variables attached to the equipment for game variable text codes.\n"
			+ "If disabled, global variables will be used.", "")]
		[ORKEditorInfo(separator=true)]
		[ORKEditorLayout("text.useObjectVariables", false, endCheckGroup=true)]
		public bool useEquipVariables = false;
		/// <summary>
		/// The status text used if ValueBar is disabled.
		/// </summary>
		[ORKEditorInfo(separator=true, label=new string[]
			{
				"%n = equipment name, %sn = equipment short name, %d = equipment description, %i = equipment icon",
				"%pn = part name, %psn = part short name, %pd = part description, %pi = part icon",
				"%l = level points, %ml = max level points (next level up), %ml2 = min level points",
				"%rl = remaining value until maximum level points (i.e. max - current)",
				"%rl2 = remaining value until minimum level points (i.e. current - min)",
				"%ed = equipment durability, %ed1 = durability format 0.0, %ed2 = durability format 0.00",
				"%md = max durability, %md1 = max durability format 0.0, %md2 = max durability format 0.00"
			})]
		[ORKEditorLayout(endCheckGroup=true)]
		public StatusTextHUD text = new StatusTextHUD();
		
		public EquipmentHUD()
		{
		}
		
		/// <summary>
		/// Set the data of the object from a DataObject.
		/// </summary>
		/// <param name="data">Source DataObject</param>
		public override void SetData(DataObject data)
		{
			// The base data is loaded first so that an "id" entry, if present, takes priority for
			// the selected part.
			base.SetData(data);
			
			if(data.Contains<int>("id"))
			{
				data.Get("id", ref this.part);
			}
		}
		
		/// <summary>
		/// Register status changes to the combatant.
		/// </summary>
		/// <param name="combatant">Combatant</param>
		/// <param name="notify">Callback method</param>
		public void RegisterChanges(Combatant combatant, Notify notify)
		{
			// Each call adds the delegate once more, so registering twice makes it run twice per
			// change until it is unregistered twice.
			combatant.Equipment.SimpleChanged += notify;
		}
		/// <summary>
		/// Unegister status changes to the combatant.
		/// </summary>
		/// <param name="combatant">Combatant</param>
		/// <param name="notify">Callback method</param>
		public void UnregisterChanges(Combatant combatant, Notify notify)
		{
			combatant.Equipment.SimpleChanged -= notify;
		}
		
		/// <summary>
		/// Create all required labels for the combatant.
		/// </summary>
		/// <param name="label">Method return, list of labels</param>
		/// <param name="combatant">Combatant</param>
		/// <param name="isBestiary">Use combatant as bestiary</param>
		/// <param name="bounds">Label bounds</param>
		public void CreateLabels(GUIBox box, out List<BaseLabel> label, Combatant combatant,
			bool isBestiary, Rect bounds)
		{
			// Always returns a new list, which stays empty when no part passes the filters.
			label = new List<BaseLabel>();

			if(this.list)
			{
				if(onlyAvailable)
				{
					// The loop index into the available list sets the offset, so shown parts are
					// packed without gaps even if part IDs are not contiguous.
					List<int> available = combatant.Equipment.GetAvailableParts(this.onlyContributing);
					for(int i = 0; i < available.Count; i++)
					{
						this.CreatePart(box, ref label, available[i], combatant.Equipment[available[i]],
							isBestiary ? combatant.Bestiary : null,
							new Rect(this.off.x * i, this.off.y * i,
								this.setSize ? this.size.x : bounds.width,
								this.setSize ? this.size.y : bounds.height), combatant);
					}
				}
				else
				{
					// c counts only parts actually created. If part 1 of parts 0, 1 and 2 does not
					// pass the contribution check, part 2 is placed at off * 1.
					int c = 0;
					// Unavailable parts are included here; in text mode they appear with the empty
					// or unavailable name.
					for(int i = 0; i < ORK.EquipmentParts.Count; i++)
					{
						if(combatant.Equipment[i].CheckContributing(this.onlyContributing))
						{
							this.CreatePart(box, ref label, i, combatant.Equipment[i],
								isBestiary ? combatant.Bestiary : null,
								new Rect(this.off.x * c, this.off.y * c,
									this.setSize ? this.size.x : bounds.width,
									this.setSize ? this.size.y : bounds.height), combatant);
							c++;
						}
					}
				}
			}
			else if(combatant.Equipment[this.part].CheckContributing(this.onlyContributing))
			{
				// In single-part mode the part uses the full bounds, with no offset and no manual
				// size.
				if(onlyAvailable)
				{
					if(combatant.Equipment[part].Available)
					{
						this.CreatePart(box, ref label, this.part, combatant.Equipment[this.part],
							isBestiary ? combatant.Bestiary : null,
							bounds, combatant);
					}
				}
				else
				{
					this.CreatePart(box, ref label, this.part, combatant.Equipment[this.part],
						isBestiary ? combatant.Bestiary : null,
						bounds, combatant);
				}
			}
		}
		/// <summary>
		/// Renders one slot into labels appended to label. partID selects the part definition for
		/// the %p codes, and bestiary is null unless the HUD shows a bestiary view.
		/// </summary>
		private void CreatePart(GUIBox box, ref List<BaseLabel> label, int partID, EquipPartSlot part,
			BestiaryEntry bestiary, Rect bounds, Combatant combatant)
		{
			EquipmentPart ep = ORK.EquipmentParts.Get(partID);
			// Remains null when tooltips are disabled. It is read only in the tooltip branches.
			IContentSimple tooltipContent = null;
			if(this.enableTooltip)
			{
				if(part.Equipped && this.usePartTooltip == false)
				{
					tooltipContent = part.Equipment;
				}
				else
				{
					tooltipContent = ep;
				}
			}
			if(this.useBar)
			{
				// No bar is added for an empty slot, or when a bestiary entry is incomplete and
				// its equipment status is not known yet.
				if((bestiary != null && bestiary.IsComplete == false && bestiary.status.equipment == false)
					|| part.Equipped == false)
				{
					//bestiary or empty's not listed
				}
				else if(this.barType == HUDShortcutValueType.LevelPoints)
				{
					// Items that cannot level up get no bar, because there is no level point range
					// to show.
					if(part.Equipment.CanLevelUp())
					{
						if(this.enableTooltip)
						{
							// The bar labels go into a separate list so that the whole bar becomes
							// one TooltipLabel.
							List<BaseLabel> l = new List<BaseLabel>();
							this.bar.Create(ref l, bounds,
								part.Equipment.LevelPoints, part.Equipment.LevelPoints,
								part.Equipment.MinLevelPoints, part.Equipment.MaxLevelPoints);
							label.Add(new TooltipLabel(tooltipContent, l));
						}
						else
						{
							this.bar.Create(ref label, bounds,
								part.Equipment.LevelPoints, part.Equipment.LevelPoints,
								part.Equipment.MinLevelPoints, part.Equipment.MaxLevelPoints);
						}
					}
				}
				else if(HUDShortcutValueType.Durability == this.barType)
				{
					// A durability of -1 gets no bar; the text branch below treats the same value
					// by blanking all durability codes.
					if(part.Equipment.Durability != -1f)
					{
						if(this.enableTooltip)
						{
							List<BaseLabel> l = new List<BaseLabel>();
							this.bar.Create(ref l, bounds,
								part.Equipment.Durability, part.Equipment.Durability,
								0f, part.Equipment.MaxDurability);
							label.Add(new TooltipLabel(tooltipContent, l));
						}
						else
						{
							this.bar.Create(ref label, bounds,
								part.Equipment.Durability, part.Equipment.Durability,
								0f, part.Equipment.MaxDurability);
						}
					}
				}
			}
			else
			{
				string txt = "";
				// Object variables take the combatant's variables. Otherwise the equipment
				// variables option leaves vh null until an equipped item supplies its own, and the
				// global game variables are used when neither option is set.
				VariableHandler vh = this.text.useObjectVariables ? combatant.Variables
					: (this.useEquipVariables ? null : ORK.Game.Variables);
				// Details are shown when there is no bestiary entry, the entry is complete, or its
				// equipment is known. Otherwise the unknown text is used further down.
				if(bestiary == null || bestiary.IsComplete == true || bestiary.status.equipment == true)
				{ 
					if(part.Equipped)
					{ //no bestiary or complete bestiary or equipment (is not unknown)
						if(this.useEquipVariables)
						{
							vh = part.Equipment.Variables;
						}
						// Part and item codes are replaced before ReplaceSpecials runs with vh.
						// Level and durability codes are substituted afterwards, on the text it
						// returns.
						txt = TextHelper.ReplaceSpecials(
							this.text.text[ORK.Game.Language]
								.Replace("%pn", ep.GetName())
								.Replace("%psn", ep.GetShortName())
								.Replace("%pd", ep.GetDescription())
								.Replace("%pi", ep.GetIconTextCode())
								.Replace("%n", part.Equipment.GetName())
								.Replace("%sn", part.Equipment.GetShortName())
								.Replace("%d", part.Equipment.GetDescription())
								.Replace("%i", part.Equipment.GetIconTextCode()), vh);
						if(part.Equipment.CanLevelUp())
						{
							// The two-character variants are replaced before their prefixes, so
							// "%ml2" is not read as "%ml" followed by "2". For example, with level
							// 40, min 20 and max 100, %rl gives 60 and %rl2 gives 20.
							txt = txt
								.Replace("%ml2", part.Equipment.FormatLevelPoints(part.Equipment.MinLevelPoints))
								.Replace("%ml", part.Equipment.FormatLevelPoints(part.Equipment.MaxLevelPoints))
								.Replace("%rl2", part.Equipment.FormatLevelPoints(part.Equipment.LevelPoints - part.Equipment.MinLevelPoints))
								.Replace("%rl", part.Equipment.FormatLevelPoints(part.Equipment.MaxLevelPoints - part.Equipment.LevelPoints))
								.Replace("%l", part.Equipment.FormatLevelPoints(part.Equipment.LevelPoints));
						}
						else
						{
							// Items that cannot level up have every level code removed, so no raw
							// codes stay in the text.
							txt = txt.Replace("%ml2", "")
								.Replace("%ml", "")
								.Replace("%rl2", "")
								.Replace("%rl", "")
								.Replace("%l", "");
						}
						if(part.Equipment.Durability != -1f)
						{
							// Formats follow the suffix: 12.345 becomes "12.35", "12.3" and "12"
							// for the 2, 1 and plain codes.
							txt = txt.Replace("%md2", part.Equipment.MaxDurability.ToString("0.00"))
								.Replace("%md1", part.Equipment.MaxDurability.ToString("0.0"))
								.Replace("%md", part.Equipment.MaxDurability.ToString("0"))
								.Replace("%ed2", part.Equipment.Durability.ToString("0.00"))
								.Replace("%ed1", part.Equipment.Durability.ToString("0.0"))
								.Replace("%ed", part.Equipment.Durability.ToString("0"));
						}
						else
						{
							txt = txt.Replace("%md2", "")
								.Replace("%md1", "")
								.Replace("%md", "")
								.Replace("%ed2", "")
								.Replace("%ed1", "")
								.Replace("%ed", "");
						}
					}
					else
					{
						// The unavailable name is used only when unavailable parts can be listed,
						// the option is on, and this slot is not available. Otherwise the empty
						// name is used.
						string empty = (!this.onlyAvailable && this.useUnavailablePart && part.Available == false)
							? this.unavailablePart[ORK.Game.Language]
							: this.emptyPart[ORK.Game.Language];
						// An empty slot shows the chosen name for both %n and %sn and removes
						// every other equipment code, while the part codes stay filled.
						txt = TextHelper.ReplaceSpecials(
							this.text.text[ORK.Game.Language]
								.Replace("%pn", ep.GetName())
								.Replace("%psn", ep.GetShortName())
								.Replace("%pd", ep.GetDescription())
								.Replace("%pi", ep.GetIconTextCode())
								.Replace("%n", empty)
								.Replace("%sn", empty)
								.Replace("%d", "")
								.Replace("%i", "")
								.Replace("%ml2", "")
								.Replace("%ml", "")
								.Replace("%rl2", "")
								.Replace("%rl", "")
								.Replace("%l", "")
								.Replace("%md2", "")
								.Replace("%md1", "")
								.Replace("%md", "")
								.Replace("%ed2", "")
								.Replace("%ed1", "")
								.Replace("%ed", ""), vh);
					}
				}
				else
				{
					// Equipment unknown to the bestiary shows the bestiary's unknown text as the
					// name and keeps the part codes.
					txt = TextHelper.ReplaceSpecials(
						this.text.text[ORK.Game.Language]
							.Replace("%pn", ep.GetName())
							.Replace("%psn", ep.GetShortName())
							.Replace("%pd", ep.GetDescription())
							.Replace("%pi", ep.GetIconTextCode())
							.Replace("%n", ORK.Game.Bestiary.Settings.equipment.unknownText[ORK.Game.Language])
							.Replace("%sn", ORK.Game.Bestiary.Settings.equipment.unknownText[ORK.Game.Language])
							.Replace("%d", "")
							.Replace("%i", "")
							.Replace("%ml2", "")
							.Replace("%ml", "")
							.Replace("%rl2", "")
							.Replace("%rl", "")
							.Replace("%l", "")
							.Replace("%md2", "")
							.Replace("%md1", "")
							.Replace("%md", "")
							.Replace("%ed2", "")
							.Replace("%ed1", "")
							.Replace("%ed", ""), vh);
				}
				// The final text is laid out within bounds using the text settings and the box
				// icon size. The resulting labels are then added as they are or wrapped in a
				// tooltip.
				MultiContent multiCon = new MultiContent(txt, null, null, 
					bounds,
					this.text.lineSpacing,
					this.text.alignment,
					this.text.vAlignment,
					BoxHeightAdjustment.Auto, false, this.text.textFormat, box.IconSize);

				if(this.enableTooltip)
				{
					label.Add(new TooltipLabel(tooltipContent, multiCon.label));
				}
				else
				{
					label.AddRange(multiCon.label);
				}
			}
		}
	}
}
