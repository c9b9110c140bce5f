/*
 * Builds tooltip text from a per-language template by replacing percent codes with values of the
 * shown content. CheckTimeUpdate tells the caller which timed refreshes the template needs.
 * CreateLabels resolves the codes in a fixed order: type codes, then content-specific codes in one
 * branch per content kind, then price and reuse codes for shortcuts, then the icon, and last the
 * name, description and a catch-all info code. It then applies variable text codes and wraps the
 * result in MultiContent labels. CreateLabelsEditor renders a preview from a sample item shortcut
 * and fixed numbers.
 */
using System;
using System.Collections.Generic;
using MivoDor;
using MivoDor.Behaviours;
using UnityEngine;
using MivoDor.AI;


namespace MivoDor.UI
{
    public class InformationTooltipHUD : BaseData
	{
        /// <summary>
        /// Passed to RemainingTimeHUD for the %rt codes as the text used when a status effect has
        /// no time or turn duration.
        /// </summary>
        [ORKEditorHelp("No Time Text", "Text displayed for remaining time/turns text codes for status effects without time/turn duration.", "")]
        [ORKEditorInfo(expandWidth = true)]
        public string noEffectTimeText = "";

        // use variable of the tooltip
        [ORKEditorHelp("Use Tooltip Variables", "Use variables of the displayed tooltip to replace variable text codes.\nE.g. when displaying a combatant, this'll use object variables of the combatant.\nE.g. when displaying an item, this'll use item variables of the item.\nIf disabled, global variables will be used to replace variable text codes.", "")]
        public bool useTooltipVariables = false;

        // text
		[ORKEditorInfo(separator = true,
               label = new string[]{"%n = name, %sn = short name, %d = description, %i = icon, % = information (e.g. quantity, use costs)",
			                        "%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
			                        "Ability, Item:", "%r = reuse time/turns, %r1 = with 1 decimal (0.0), %r2 = with 2 decimal (0.00)", 
			                        "%mr = max reuse time/turns, %mr1 = with 1 decimal (0.0), %mr2 = with 2 decimal (0.00)", 
			                        "Ability, Equipment:", "%l = level points, %ml = max level points (next level up), %ml2 = min level points", "%rl = remaining value until maximum level points (i.e. max - current)",
                       "%rl2 = remaining value until minimum level points (i.e. current - min)", "Ability:", "%uc = use costs", "%uc2 = use count, %muc = maximum use count", "Equipment:",
                       "%ed = equipment durability, %ed1 = durability format 0.0, %ed2 = durability format 0.00", "%md = max durability, %md1 = max durability format 0.0, %md2 = max durability format 0.00",
                       "Status Effects:", "%sc = stack count, %sc2 = stack count (only if > 1)", 
                       "%rt = remaining time/turns, %rt1 = with 1 decimal (0.0), %rt2 = with 2 decimal (0.00)", "Remaining turns will always be displayed without decimals",
                       "Research Items:", "%p = progress (0), %p1 = progress (0.0), %p2 = progress (0.00)", "%pm = max progress (0), %pm1 = max progress (0.0), %pm2 = max progress (0.00)",
                       "%c = research count, %cm = max research count (limit)",
                       "Buy/Sell Price:", "%bp = buy price (x1), %tbp = total buy price (x quantity)", "%sp = sell price (x1), %tsp = total sell price (x quantity)"})]
		public TextHUD infoText = new TextHUD();
		
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public InformationTooltipHUD()
		{
		}

		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			// The nested text settings are read from the same data object, but only when it holds
			// a "lineSpacing" float. Otherwise infoText keeps what it had.
			base.SetData(data);
			
			if(data.Contains<float>("lineSpacing"))
			{
				this.infoText.SetData(data);
			}
		}
		
		/// <summary>
		/// Checks if the displayed HUD needs time or state update.
		/// </summary>
		/// <param name="statusEffect">Time update for status effects.</param>
		/// <param name="reuseTime">Time update for icon reuse time.</param>
		public void CheckTimeUpdate(ref bool statusEffect, ref bool reuseTime)
		{
			// "%rt" codes are removed before testing for "%r" because "%r" is a prefix of "%rt"; a
			// text with only "%rt" requests only the status effect update, never the reuse time update.
			if(this.infoText.text[ORK.Game.Language].Contains("%rt"))
			{
				statusEffect = true;
			}
			if(this.infoText.text[ORK.Game.Language].Replace("%rt", "").Contains("%r"))
			{
				reuseTime = true;
			}
		}
		
		/// <summary>
		/// Creates the labels to be displayed, including formatting and text replacement.
		/// </summary>
		/// <param name="box">GUI Box.</param>
		/// <param name="label">Label.</param>
		/// <param name="tooltip">Tooltip.</param>
		/// <param name="combatant">Combatant.</param>
		/// <param name="bounds">Bounds.</param>
		public void CreateLabels(GUIBox box, out List<BaseLabel> label, IContentSimple tooltip, Combatant combatant, Rect bounds)
		{
            // A null combatant falls back to the active group's leader. That combatant is then
            // used for use costs, prices, reuse times and the info text.
            if (combatant == null)
            {
                combatant = ORK.Game.ActiveGroup.Leader;
            }
			string text = this.infoText.text[ORK.Game.Language];
            // Only the four type codes are replaced here. %tbp and %tsp also start with "%t", but
            // they are not in this list and are resolved in the price step further down.
            if (text.Contains("%t"))
            {
                // Type content exists only for IContent tooltips. For any other tooltip, or when
                // no type is returned, the type codes are removed.
                IContentSimple type = tooltip is IContent ? ((IContent)tooltip).GetTypeContent() : null;
                if (type != null)
                {
                    text = text.Replace("%tn", type.GetName())
                        .Replace("%tsn", type.GetShortName()).Replace("%td", type.GetDescription())
                        .Replace("%ti", type.GetIconTextCode());
                }
                else
                {
                    text = text.Replace("%tn", "").Replace("%tsn", "").Replace("%td", "")
                        .Replace("%ti", "");
                }
            }
			// Each branch below either fills in or blanks every code of the other content kinds.
			// This matters because the final step replaces any leftover "%" with the info text. A
			// stray "%sc" would otherwise turn into info followed by "sc".
			AbilityShortcut ability = AbilityShortcut.GetAbilityShortcut(tooltip);
			if (ability != null)
			{
                // Longer codes are replaced before their prefixes, so "%uc2" is handled before
                // "%uc". "%uc" always gets the use cost text, with or without a use count.
                if(ability.HasUseCount)
                {
                    text = text.Replace("%muc", ORK.TextDisplaySettings.numberFormatting.FormatInt(ability.MaxUseCount)).Replace("%uc2", ORK.TextDisplaySettings.numberFormatting.FormatInt(ability.UseCount))
                        .Replace("%uc", ability.GetUseCostText(combatant));
                }
                else
                {
                    text = text.Replace("%muc", "").Replace("%uc2", "")
                        .Replace("%uc", ability.GetUseCostText(combatant));
                }
                // %rl2 is the distance above the minimum and %rl is the distance to the maximum.
                // For example, 30 points with min 20 and max 50 give %rl2 = 10 and %rl = 20. This
                // branch also clears the durability, stack, remaining-time, progress and
                // research-count codes.
                if (ability.CanLevelUp())
                {
                    text = text.Replace("%ml2", ability.FormatLevelPoints(ability.MinLevelPoints)).Replace("%ml", ability.FormatLevelPoints(ability.MaxLevelPoints))
                        .Replace("%rl2", ability.FormatLevelPoints(ability.LevelPoints -ability.MinLevelPoints)).Replace("%rl", ability.FormatLevelPoints(ability.MaxLevelPoints -ability.LevelPoints))
                        .Replace("%l", ability.FormatLevelPoints(ability.LevelPoints)).Replace("%md2", "").Replace("%md1", "").Replace("%md", "")
                            .Replace("%ed2", "").Replace("%ed1", "").Replace("%ed", "")
                            .Replace("%sc2", "").Replace("%sc", "").Replace("%rt2", "").Replace("%rt1", "").Replace("%rt", "")
                            .Replace("%pm2", "").Replace("%pm1", "").Replace("%pm", "").Replace("%p2", "").Replace("%p1", "").Replace("%p", "")
                            .Replace("%cm", "").Replace("%c", "");
                }
                else
                {
                    text = text.Replace("%ml2", "").Replace("%ml", "").Replace("%rl2", "").Replace("%rl", "").Replace("%l", "")
                            .Replace("%md2", "").Replace("%md1", "").Replace("%md", "")
                            .Replace("%ed2", "").Replace("%ed1", "").Replace("%ed", "")
                            .Replace("%sc2", "").Replace("%sc", "").Replace("%rt2", "").Replace("%rt1", "").Replace("%rt", "")
                            .Replace("%pm2", "").Replace("%pm1", "").Replace("%pm", "").Replace("%p2", "").Replace("%p1", "").Replace("%p", "")
                            .Replace("%cm", "").Replace("%c", "");
                }
            }
            else if (tooltip is EquipShortcut)
            {
                EquipShortcut equip = tooltip as EquipShortcut;
                // Equipment has no use count or use costs, so those codes are always removed.
                text = text.Replace("%muc", "").Replace("%uc2", "").Replace("%uc", "");
                if (equip.CanLevelUp())
                {
                    text = text.Replace("%ml2", equip.FormatLevelPoints(equip.MinLevelPoints)).Replace("%ml", equip.FormatLevelPoints(equip.MaxLevelPoints))
                        .Replace("%rl2", equip.FormatLevelPoints(equip.LevelPoints -equip.MinLevelPoints)).Replace("%rl", equip.FormatLevelPoints(equip.MaxLevelPoints -equip.LevelPoints))
                        .Replace("%l", equip.FormatLevelPoints(equip.LevelPoints));
                }
                else
                {
                    text = text.Replace("%ml2", "").Replace("%ml", "").Replace("%rl2", "").Replace("%rl", "").Replace("%l", "");
                }
                // A durability of -1 is treated as equipment without durability, and all
                // durability codes are removed. In both cases, the status effect and research
                // codes are cleared.
                if (equip.Durability != -1)
                {
                    // %md and %ed use fixed formats with 2, 1 or 0 decimals. They do not use the
                    // shared number formatting.
                    text = text.Replace("%md2", equip.MaxDurability.ToString("0.00")).Replace("%md1", equip.MaxDurability.ToString("0.0")).Replace("%md", equip.MaxDurability.ToString("0"))
                        .Replace("%ed2", equip.Durability.ToString("0.00")).Replace("%ed1", equip.Durability.ToString("0.0")).Replace("%ed", equip.Durability.ToString("0"))
                        .Replace("%sc2", "").Replace("%sc", "").Replace("%rt2", "").Replace("%rt1", "").Replace("%rt", "")
                        .Replace("%pm2", "").Replace("%pm1", "").Replace("%pm", "").Replace("%p2", "").Replace("%p1", "").Replace("%p", "")
                        .Replace("%cm", "").Replace("%c", "");
                }
                else
                {
                    text = text.Replace("%md2", "").Replace("%md1", "").Replace("%md", "").Replace("%ed2", "").Replace("%ed1", "").Replace("%ed", "")
                        .Replace("%sc2", "").Replace("%sc", "").Replace("%rt2", "").Replace("%rt1", "").Replace("%rt", "")
                        .Replace("%pm2", "").Replace("%pm1", "").Replace("%pm", "").Replace("%p2", "").Replace("%p1", "").Replace("%p", "")
                        .Replace("%cm", "").Replace("%c", "");
                }
            }
            else if (tooltip is StatusEffect)
            {
                StatusEffect status = (StatusEffect)tooltip;
                int stacks = status.GetStackedCount();
                // %sc2 stays empty for a single stack, so it only shows from 2 stacks up. %sc
                // always shows the count. The %rt variants ask RemainingTimeHUD for 2, 1 and 0
                // decimals.
                text = text.Replace("%muc", "").Replace("%uc2", "").Replace("%uc", "")
                    .Replace("%sc2", stacks > 1 ? ORK.TextDisplaySettings.numberFormatting.FormatInt(stacks) : "")
                    .Replace("%sc", ORK.TextDisplaySettings.numberFormatting.FormatInt(stacks))
                    .Replace("%rt2", status.RemainingTimeHUD(2, this.noEffectTimeText)).Replace("%rt1", status.RemainingTimeHUD(1, this.noEffectTimeText)).Replace("%rt", status.RemainingTimeHUD(0, this.noEffectTimeText))
                    .Replace("%ml2", "").Replace("%ml", "").Replace("%rl2", "").Replace("%rl", "").Replace("%l", "")
                    .Replace("%md2", "").Replace("%md1", "").Replace("%md", "").Replace("%ed2", "").Replace("%ed1", "").Replace("%ed", "")
                    .Replace("%pm2", "").Replace("%pm1", "").Replace("%pm", "").Replace("%p2", "").Replace("%p1", "").Replace("%p", "")
                    .Replace("%cm", "").Replace("%c", "");
            }
            else if (tooltip is ResearchItem)
            {
                ResearchItem research = (ResearchItem)tooltip;
                // %cm is filled only when the research is limited to a number of times, and is
                // empty otherwise. %p2 and %pm2 come before %p and %pm because the shorter codes
                // are prefixes of the longer ones.
                text = text.Replace("%muc", "").Replace("%uc2", "").Replace("%uc", "")
                    .Replace("%pm2", research.DurationValue.ToString("0.00")).Replace("%pm1", research.DurationValue.ToString("0.0")).Replace("%pm", research.DurationValue.ToString("0"))
                    .Replace("%p2", research.ProgressValue.ToString("0.00")).Replace("%p1", research.ProgressValue.ToString("0.0")).Replace("%p", research.ProgressValue.ToString("0"))
                    .Replace("%cm", research.Setting.IsResearchTimeLimited ? ORK.TextDisplaySettings.numberFormatting.FormatInt(research.Setting.ResearchTimes) : "")
                    .Replace("%c", ORK.TextDisplaySettings.numberFormatting.FormatInt(research.ResearchCount))
                    .Replace("%ml2", "").Replace("%ml", "").Replace("%rl2", "").Replace("%rl", "").Replace("%l", "")
                    .Replace("%md2", "").Replace("%md1", "").Replace("%md", "").Replace("%ed2", "").Replace("%ed1", "").Replace("%ed", "")
                    .Replace("%sc2", "").Replace("%sc", "").Replace("%rt2", "").Replace("%rt1", "").Replace("%rt", "");
            }
            else
            {
                // For any other tooltip, every content-specific code is removed.
                text = text.Replace("%muc", "").Replace("%uc2", "").Replace("%uc", "")
                    .Replace("%ml2", "").Replace("%ml", "").Replace("%rl2", "").Replace("%rl", "").Replace("%l", "")
                    .Replace("%md2", "").Replace("%md1", "").Replace("%md", "").Replace("%ed2", "").Replace("%ed1", "").Replace("%ed", "")
                    .Replace("%sc2", "").Replace("%sc", "").Replace("%rt2", "").Replace("%rt1", "").Replace("%rt", "")
                    .Replace("%pm2", "").Replace("%pm1", "").Replace("%pm", "").Replace("%p2", "").Replace("%p1", "").Replace("%p", "")
                    .Replace("%cm", "").Replace("%c", "");
            }
            // Prices and reuse codes only apply to shortcuts. The currency comes from a shop
            // wrapper's CurrencyID; otherwise currency ID 0 is used.
            if (tooltip is IShortcut)
            {
                Currency currency = ORK.Currencies.Get(tooltip is ShopWrapperShortcut ? ((ShopWrapperShortcut)tooltip).CurrencyID : 0);
                IShortcut shortcut = tooltip as IShortcut;
                int buyPrice = shortcut.BuyPrice(combatant);
                int sellPrice = shortcut.SellPrice(combatant);
                // A quantity of 0 or less counts as 1 for the totals. For example, buy price 25
                // with quantity 4 gives %bp = 25 and %tbp = 100.
                int quantity = shortcut.Quantity > 0 ? shortcut.Quantity : 1;
                text = text.Replace("%tbp", currency.FormatQuantity(buyPrice * quantity)).Replace("%bp", currency.FormatQuantity(buyPrice))
                    .Replace("%tsp", currency.FormatQuantity(sellPrice * quantity)).Replace("%sp", currency.FormatQuantity(sellPrice));
                // Every %rt and %rl code was already resolved or removed above. That is why
                // replacing "%r" here cannot eat into them.
                IReuseTime reuseTime = shortcut as IReuseTime;
                if (reuseTime != null)
                {
                    if (reuseTime.IsReuseTime(EndAfter.Time))
                    {
                        float value = reuseTime.GetReuseTime(combatant);
                        float max = reuseTime.GetMaxReuseTime(combatant);
                        // A negative maximum is shown as 0.
                        if (max < 0)
                        {
                            max = 0;
                        }
                        text = text.Replace("%mr2", max.ToString("0.00")).Replace("%mr1", max.ToString("0.0")).Replace("%mr", max.ToString("0")).Replace("%r2", value.ToString("0.00")).Replace("%r1", value.ToString("0.0")).Replace("%r", value.ToString("0"));
                    }
                    else if (reuseTime.IsReuseTime(EndAfter.Turn))
                    {
                        float value = reuseTime.GetReuseTime(combatant);
                        float max = reuseTime.GetMaxReuseTime(combatant);
                        if (max < 0)
                        {
                            max = 0;
                        }
                        text = text.Replace("%mr2", max.ToString("0")).Replace("%mr1", max.ToString("0")).Replace("%mr", max.ToString("0"))
                            .Replace("%r2", value.ToString("0")).Replace("%r1", value.ToString("0")).Replace("%r", value.ToString("0"));
                    }
                    else
                    {
                        // When the reuse is neither time- nor turn-based, the maximum codes are
                        // removed. The reuse codes then take the text from GetReuseTimeText with
                        // 2, 1 or 0 decimals.
                        text = text.Replace("%mr2", "").Replace("%mr1", "").Replace("%mr", "")
                            .Replace("%r2", reuseTime.GetReuseTimeText(combatant, 2)).Replace("%r1", reuseTime.GetReuseTimeText(combatant, 1)).Replace("%r", reuseTime.GetReuseTimeText(combatant, 0));
                    }
                }
                else
                {
                    text = text.Replace("%mr2", "").Replace("%mr1", "").Replace("%mr", "").Replace("%r2", "").Replace("%r1", "").Replace("%r", "");
                }
            }
            else
            {
                // Tooltips that are not shortcuts lose all price and reuse codes.
                text = text.Replace("%tbp", "").Replace("%bp", "").Replace("%tsp", "").Replace("%sp", "").Replace("%mr2", "").Replace("%mr1", "").Replace("%mr", "").Replace("%r2", "").Replace("%r1", "").Replace("%r", "");
            }
            // icon
			Texture image = null;
			// An icon text code is preferred. Without one, the icon texture is used through the
			// ContentIcon code and passed to MultiContent as the image. If there is no texture
			// either, %i is just removed and image stays null.
			if (text.Contains("%i"))
			{
				string icontext = tooltip.GetIconTextCode();
				if (String.IsNullOrEmpty(icontext))
				{
					image = tooltip.GetIcon();
					if(image != null)
					{
						text = text.Replace("%i", TextCode.ContentIcon);
					}
					else
					{
						text = text.Replace("%i", "");
					}
				}
				else
				{
					text = text.Replace("%i", icontext);
				}
			}
			// The remaining codes are replaced: name, short name and description. After them,
			// every "%" still in the text becomes the info text, which is empty for tooltips that
			// are not IContent. Variable text codes are then resolved from the tooltip's own
			// variables or the global ones. Finally, the text is laid out in the given bounds with
			// the infoText settings, auto box height and the box's icon size.
			label = new MultiContent(TextHelper.
                ReplaceSpecials(
                    text.            
			    Replace("%n", tooltip.GetName())
				.Replace("%sn", tooltip.GetShortName()).Replace("%d", tooltip.GetDescription())
				.Replace("%", tooltip is IContent ? ((IContent)tooltip).GetInfo(combatant) : ""), 
                    this.useTooltipVariables ? 
                        MivoDor.VariableHandler.GetHandler(tooltip) : ORK.Game.Variables), 
                    null, image, bounds, this.infoText.lineSpacing, this.infoText.alignment, 
				this.infoText.vAlignment, BoxHeightAdjustment.Auto, false, this.infoText.textFormat, box.IconSize).label;
		}

        /// <summary>
        /// Editor use.
        /// </summary>
        /// <param name="box">Box.</param>
        /// <param name="label">Label.</param>
        /// <param name="combatant">Combatant.</param>
        /// <param name="bounds">Bounds.</param>
        public void CreateLabelsEditor(GUIBox box, out List<BaseLabel> label, Combatant combatant, Rect bounds)
        {
            // A sample item shortcut is used so the editor can preview the template without real
            // game content.
            ItemShortcut tooltip = new ItemShortcut(0, 1);
            string text = this.infoText.text[ORK.Game.Language];
            if (text.Contains("%t"))
            {
                IContentSimple type = tooltip.GetTypeContent();
                if (type != null)
                {
                    text = text.Replace("%tn", type.GetName())
                        .Replace("%tsn", type.GetShortName()).Replace("%td", type.GetDescription())
                       .Replace("%ti", type.GetIconTextCode());
                }
                else
                {
                    text = text.Replace("%tn", "").Replace("%tsn", "").Replace("%td", "")
                        .Replace("%ti", "");
                }
            }
            // The fixed preview numbers match each other: 10 level points in a 0 to 100 range
            // gives %rl2 = 10 − 0 and %rl = 100 − 10. Durability is 50 of 100, and the stack count
            // is 2.
            text = text.Replace("%ml2", "0").Replace("%ml", "100")
                            .Replace("%rl2", "10").Replace("%rl", "90").Replace("%l", "10")
                            .Replace("%md2", "100.00").Replace("%md1", "100.0").Replace("%md", "100")
                            .Replace("%ed2", "50.00").Replace("%ed1", "50.0").Replace("%ed", "50")
                            .Replace("%sc2", "2").Replace("%sc", "2").Replace("%rt2", "1.25").Replace("%rt1", "1.2").Replace("%rt", "1");
            // In the preview, the icon code is always put in as text and no image is passed. The
            // leader fallback is only applied to the info text.
            label = new MultiContent(TextHelper.ReplaceSpecials(
                text.
                Replace("%n", tooltip.GetName())
                .Replace("%sn", tooltip.GetShortName()).Replace("%d", tooltip.GetDescription())
                .Replace("%i", tooltip.GetIconTextCode())
                .Replace("%", tooltip.GetInfo(combatant != null ? combatant : ORK.Game.ActiveGroup.Leader)),
                this.useTooltipVariables ?
                    MivoDor.VariableHandler.GetHandler(tooltip) : ORK.Game.Variables),
                null, null, bounds, this.infoText.lineSpacing, this.infoText.alignment,
            this.infoText.vAlignment, BoxHeightAdjustment.Auto, false, this.infoText.textFormat, box.IconSize).label;
        }
    }
}
