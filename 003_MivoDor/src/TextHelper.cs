/*
 * Expands game text codes inside display strings into live values from the ORK game data, and
 * builds the codes that describe text formatting. ReplaceSpecials is the main entry: for a text
 * holding a '#', it runs a fixed sequence of passes covering game time, dates, variables through
 * ReplaceVariables, tooltip and menu values, battle and group figures, and one pass per data list
 * through ReplaceTexts or ReplaceTextsType, then ends with statistics, custom codes and the
 * percent code. A text without a '#' only gets the custom codes. ReplaceActorSpecials does the
 * same for the actor codes of an event. Each pass finds a code with NextSpecial or
 * NextSpecialString, reads the index or name up to the next '#', replaces every copy of that code
 * and then searches again from the start.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

namespace MivoDor
{
    /// <summary>
    /// Contains useful functions, regarding texts.
    /// </summary>
    public static class TextHelper
    {
        /// <summary>
        /// Replaces variable type text codes.
        /// </summary>
        public static void ReplaceVariables(ref string text, VariableHandler handler)
        {
            // The check on TextCode.Variable skips all six scans when that code does not occur in
            // the text. Each scan restarts at index 0 after every replacement, so the work grows
            // with the number of distinct variable codes in the text.
            if (text.Contains(TextCode.Variable))
            {
                // A null handler is replaced by a new VariableHandler(false), so the Get calls
                // below have an object to query. The parameter is not passed by ref, so the
                // caller's reference stays null.
                if (handler == null)
                {
                    handler = new VariableHandler(false);
                }

                // Variables
                string variableName = NextSpecialString(ref text, TextCode.VariableString, 0);
                // NextSpecialString returns "" when no further string-variable code is present,
                // and also when a code is directly followed by '#'. An empty name therefore ends
                // this loop and leaves that code in the text. The loop ends only because each
                // Replace removes every copy of the code just found, so the next search from 0
                // reaches a different code or none.
                while (variableName != "")
                {
                    // The whole code is replaced in all of its occurrences at once: the prefix,
                    // the name and the closing '#'. A name used three times in the text costs one
                    // lookup. For a name "speed", the replaced text is TextCode.VariableString +
                    // "speed#".
                    text = text.Replace(TextCode.VariableString + variableName + "#",
                        handler.GetString(variableName));
                    variableName = NextSpecialString(ref text, TextCode.VariableString, 0);
                }
                // Variables
                variableName = NextSpecialString(ref text, TextCode.VariableBool, 0);
                while (variableName != "")
                {
                    // bool.ToString yields "True" or "False" with a capital first letter. These
                    // words are not localized, unlike the float passes below, which go through
                    // numberFormatting.
                    text = text.Replace(TextCode.VariableBool + variableName + "#",
                        handler.GetBool(variableName).ToString());
                    variableName = NextSpecialString(ref text, TextCode.VariableBool, 0);
                }
                // Variables
                variableName = NextSpecialString(ref text, TextCode.VariableFloat, 0);
                while (variableName != "")
                {
                    // Float variables are shaped by the game's FormatVariable setting. The integer
                    // and custom-format passes below show the same stored float in their own ways.
                    text = text.Replace(TextCode.VariableFloat + variableName + "#",
                        ORK.TextDisplaySettings.numberFormatting.FormatVariable(handler.GetFloat(variableName)));
                    variableName = NextSpecialString(ref text, TextCode.VariableFloat, 0);
                }
                // Int variables
                variableName = NextSpecialString(ref text, TextCode.VariableIFloat, 0);
                while (variableName != "")
                {
                    // The cast truncates toward zero before formatting, so a stored 2.7 shows as 2
                    // and -2.7 shows as -2. No rounding takes place.
                    text = text.Replace(TextCode.VariableIFloat + variableName + "#",
                        ORK.TextDisplaySettings.numberFormatting.FormatInt((int)handler.GetFloat(variableName)));
                    variableName = NextSpecialString(ref text, TextCode.VariableIFloat, 0);
                }
                // Variables custom
                variableName = NextSpecialString(ref text, TextCode.VariableCFloat, 0);
                while (variableName != "")
                {
                    // The custom-format code has two segments, each closed by '#': the variable
                    // name, then a .NET numeric format string. The second lookup searches for the
                    // prefix plus the name plus '#' to read the segment that follows it.
                    string format = NextSpecialString(ref text, TextCode.VariableCFloat + variableName + "#", 0);
                    // Worked case: a code written as TextCode.VariableCFloat + "speed#0.00#" with
                    // speed = 3.14159 becomes "3.14". float.ToString uses the current culture, so
                    // the decimal separator follows that culture.
                    text = text.Replace(TextCode.VariableCFloat + variableName + "#" + format + "#",
                        handler.GetFloat(variableName).ToString(format));
                    variableName = NextSpecialString(ref text, TextCode.VariableCFloat, 0);
                }
                // Variables vector3
                variableName = NextSpecialString(ref text, TextCode.VariableVector3, 0);
                while (variableName != "")
                {
                    // Vector3 values use Unity's own Vector3.ToString output, with no game number
                    // formatting applied.
                    text = text.Replace(TextCode.VariableVector3 + variableName + "#",
                        handler.GetVector3(variableName).ToString());
                    variableName = NextSpecialString(ref text, TextCode.VariableVector3, 0);
                }
            }
        }

        /// <summary>
        /// Replaces all special codes in the text.
        /// </summary>
        public static string ReplaceSpecials(string text)
        {
            // This overload has no handler parameter. It resolves variable codes against the
            // running game's global variables in ORK.Game.Variables.
            return ReplaceSpecials(text, ORK.Game.Variables);
        }
        /// <summary>
        /// Replaces all special codes in the text.
        /// </summary>
        public static string ReplaceSpecials(string text, VariableHandler handler)
        {
            // This mirrors the '#' check of the ref overload. A text without '#' only has custom
            // text codes run on it, and skips the copy and the long pipeline.
            if (text.Contains("#"))
            {
                // Strings are immutable, so the ref overload writes its result into this local
                // copy. The caller's argument stays unchanged and receives the result only as the
                // return value.
                string return_text = text;
                ReplaceSpecials(ref return_text, handler);

                return return_text;
            }
            else
            {
                // custom
                ORK.TextCodes.ReplaceCustomTextCodes(ref text);
                // Here the value parameter itself is passed by ref. The rewrite stays local to
                // this call and is handed back through the return.
                return text;
            }
        }
        /// <summary>
        /// Replaces all special codes in the text.
        /// </summary>
        public static void ReplaceSpecials(ref string text)
        {
            // Same as the overload above, taking the game's global variables as the handler.
            ReplaceSpecials(ref text, ORK.Game.Variables);
        }
        /// <summary>
        /// Replaces all special codes in the text.
        /// </summary>
        public static void ReplaceSpecials(ref string text, VariableHandler handler)
        {
            // This single '#' check chooses between the full pipeline and custom codes only. The
            // passes run in a fixed order, and each later pass works on the output of the earlier
            // ones. A value inserted early that itself contains a code, such as a string variable
            // holding an item code, is expanded by a later pass. Moving a pass therefore changes
            // which codes get expanded.
            if (text.Contains("#"))
            {
                // nextPosition is scratch storage shared by every pass below. -2 is the not-found
                // value that NextSpecial returns, and ReplaceTexts and ReplaceTextsType write
                // their last result into it through ref.
                int nextPosition = -2;
                // game time
                text = text.Replace(TextCode.GameTime, ORK.Game.GetTimeString());
                // date
                if (text.Contains(TextCode.Date))
                {
                    // date utc
                    string format = NextSpecialString(ref text, TextCode.DateUTC, 0);
                    // A date code carries a DateTime format string between the code and the
                    // closing '#'. For example, a format of HH:mm turns the code into the current
                    // UTC hour and minute. A different format gives a different code, so each one
                    // gets its own Replace.
                    while (format != "")
                    {
                        text = text.Replace(TextCode.DateUTC + format + "#",
                            System.DateTime.UtcNow.ToString(format));
                        format = NextSpecialString(ref text, TextCode.DateUTC, 0);
                    }
                    // date local
                    format = NextSpecialString(ref text, TextCode.DateLocal, 0);
                    // Same scheme with DateTime.Now, which is the local time zone of the machine
                    // running the game.
                    while (format != "")
                    {
                        text = text.Replace(TextCode.DateLocal + format + "#",
                            System.DateTime.Now.ToString(format));
                        format = NextSpecialString(ref text, TextCode.DateLocal, 0);
                    }
                }

                // variables
                ReplaceVariables(ref text, handler);

                // GUI
                if (ORK.GUI != null)
                {
                    // Tooltip values come from the content shown in the GUI tooltip preview. With
                    // no preview, the four codes fall back to "0" in the else branch.
                    if (ORK.GUI.Tooltip.Preview != null)
                    {
                        // The as-cast gives null when the preview content is not an IShortcut. A
                        // null fails every is test below, so such content reaches the final else
                        // and gets zeros.
                        IShortcut shortcut = ORK.GUI.Tooltip.Preview.Content as IShortcut;
                        if (shortcut is ItemShortcut)
                        {
                            // Prices in every branch of this chain are formatted with the currency
                            // at index 0 of ORK.Currencies. Counts use the shortcut's own
                            // FormatQuantity. Only the first matching type test in the chain is
                            // applied.
                            Currency currency = ORK.Currencies.Get(0);
                            // inventory
                            text = text.Replace(TextCode.Inventory,
                                shortcut.FormatQuantity(ORK.Game.ActiveGroup.Inventory.Items.GetCount(shortcut.ID)));
                            // equipped
                            text = text.Replace(TextCode.Equipped, "0");
                            // buy price
                            text = text.Replace(TextCode.BuyPrice,
                                currency.FormatQuantity(shortcut.BuyPrice(ORK.Game.ActiveGroup.Leader)));
                            // sell price
                            text = text.Replace(TextCode.SellPrice,
                                currency.FormatQuantity(shortcut.SellPrice(ORK.Game.ActiveGroup.Leader)));
                        }
                        else if (shortcut is EquipShortcut)
                        {
                            // Equipment is split by equip set because weapons and armor are
                            // counted in separate inventory lists and have separate equipped
                            // counters.
                            EquipShortcut equip = shortcut as EquipShortcut;
                            if (equip.IsType(EquipSet.Weapon))
                            {
                                // inventory
                                text = text.Replace(TextCode.Inventory,
                                    equip.FormatQuantity(ORK.Game.ActiveGroup.Inventory.Weapons.GetCount(equip.ID)));
                                // equipped
                                text = text.Replace(TextCode.Equipped,
                                    equip.FormatQuantity(ORK.Game.ActiveGroup.Inventory.GetEquippedWeaponCount(equip.ID)));
                            }
                            else if (equip.IsType(EquipSet.Armor))
                            {
                                // inventory
                                text = text.Replace(TextCode.Inventory,
                                    equip.FormatQuantity(ORK.Game.ActiveGroup.Inventory.Armors.GetCount(equip.ID)));
                                // equipped
                                text = text.Replace(TextCode.Equipped,
                                    equip.FormatQuantity(ORK.Game.ActiveGroup.Inventory.GetEquippedArmorCount(equip.ID)));
                            }
                            else
                            {
                                // An equip shortcut that is neither weapon nor armor has no count
                                // to show. Its inventory and equipped codes become "0", while the
                                // buy and sell prices below are still filled in.
                                text = text.Replace(TextCode.Inventory, "0");
                                text = text.Replace(TextCode.Equipped, "0");
                            }
                            // Prices for every equip set are set after the set-specific counts,
                            // using the leader of the active group for BuyPrice and SellPrice.
                            Currency currency = ORK.Currencies.Get(0);
                            // buy price
                            text = text.Replace(TextCode.BuyPrice,
                                currency.FormatQuantity(shortcut.BuyPrice(ORK.Game.ActiveGroup.Leader)));
                            // sell price
                            text = text.Replace(TextCode.SellPrice,
                                currency.FormatQuantity(shortcut.SellPrice(ORK.Game.ActiveGroup.Leader)));
                        }
                        else if (shortcut is MoneyShortcut)
                        {
                            // For money, the inventory code shows the amount held of the currency
                            // with the shortcut's ID, not an item count. The equipped code is
                            // fixed at "0".
                            Currency currency = ORK.Currencies.Get(0);
                            // inventory
                            text = text.Replace(TextCode.Inventory,
                                shortcut.FormatQuantity(ORK.Game.ActiveGroup.Inventory.GetMoney(shortcut.ID)));
                            // equipped
                            text = text.Replace(TextCode.Equipped, "0");
                            // buy price
                            text = text.Replace(TextCode.BuyPrice,
                                currency.FormatQuantity(shortcut.BuyPrice(ORK.Game.ActiveGroup.Leader)));
                            // sell price
                            text = text.Replace(TextCode.SellPrice,
                                currency.FormatQuantity(shortcut.SellPrice(ORK.Game.ActiveGroup.Leader)));
                        }
                        else if (shortcut is AIBehaviourShortcut)
                        {
                            // For AI behaviours, the equipped code is the group's equipped count
                            // for that ID, taken from the same AI behaviour list that supplies the
                            // inventory count.
                            Currency currency = ORK.Currencies.Get(0);
                            // inventory
                            text = text.Replace(TextCode.Inventory,
                                shortcut.FormatQuantity(ORK.Game.ActiveGroup.Inventory.AIBehaviours.GetCount(shortcut.ID)));
                            // equipped
                            text = text.Replace(TextCode.Equipped,
                                shortcut.FormatQuantity(ORK.Game.ActiveGroup.Inventory.AIBehaviours.GetEquippedCount(shortcut.ID)));
                            // buy price
                            text = text.Replace(TextCode.BuyPrice,
                                currency.FormatQuantity(shortcut.BuyPrice(ORK.Game.ActiveGroup.Leader)));
                            // sell price
                            text = text.Replace(TextCode.SellPrice,
                                currency.FormatQuantity(shortcut.SellPrice(ORK.Game.ActiveGroup.Leader)));
                        }
                        else if (shortcut is AIRulesetShortcut)
                        {
                            // AI rulesets follow the AI behaviour pattern, using the group's
                            // ruleset list for both counts.
                            Currency currency = ORK.Currencies.Get(0);
                            // inventory
                            text = text.Replace(TextCode.Inventory,
                                shortcut.FormatQuantity(ORK.Game.ActiveGroup.Inventory.AIRulesets.GetCount(shortcut.ID)));
                            // equipped
                            text = text.Replace(TextCode.Equipped,
                                shortcut.FormatQuantity(ORK.Game.ActiveGroup.Inventory.AIRulesets.GetEquippedCount(shortcut.ID)));
                            // buy price
                            text = text.Replace(TextCode.BuyPrice,
                                currency.FormatQuantity(shortcut.BuyPrice(ORK.Game.ActiveGroup.Leader)));
                            // sell price
                            text = text.Replace(TextCode.SellPrice,
                                currency.FormatQuantity(shortcut.SellPrice(ORK.Game.ActiveGroup.Leader)));
                        }
                        else if (shortcut is CraftingRecipeShortcut)
                        {
                            // Crafting recipes are counted in the group's crafting list. They have
                            // no equipped value, so that code becomes "0".
                            Currency currency = ORK.Currencies.Get(0);
                            // inventory
                            text = text.Replace(TextCode.Inventory,
                                shortcut.FormatQuantity(ORK.Game.ActiveGroup.Inventory.Crafting.GetCount(shortcut.ID)));
                            // equipped
                            text = text.Replace(TextCode.Equipped, "0");
                            // buy price
                            text = text.Replace(TextCode.BuyPrice,
                                currency.FormatQuantity(shortcut.BuyPrice(ORK.Game.ActiveGroup.Leader)));
                            // sell price
                            text = text.Replace(TextCode.SellPrice,
                                currency.FormatQuantity(shortcut.SellPrice(ORK.Game.ActiveGroup.Leader)));
                        }
                        else if (shortcut is AbilityShortcut)
                        {
                            Currency currency = ORK.Currencies.Get(0);
                            // For an ability, the inventory code means how many group members own
                            // it. The equipped code holds those owners' names, formatted by
                            // combatantNameList, instead of a number. Two owners, for example,
                            // give "2" and a name list of two entries.
                            List<Combatant> list = ORK.Game.ActiveGroup.GetAbilityOwners((AbilityShortcut)shortcut);
                            // inventory
                            text = text.Replace(TextCode.Inventory, shortcut.FormatQuantity(list.Count));
                            // equipped
                            text = text.Replace(TextCode.Equipped,
                                ORK.TextDisplaySettings.combatantNameList.GetNames(list));
                            // buy price
                            text = text.Replace(TextCode.BuyPrice,
                                currency.FormatQuantity(shortcut.BuyPrice(ORK.Game.ActiveGroup.Leader)));
                            // sell price
                            text = text.Replace(TextCode.SellPrice,
                                currency.FormatQuantity(shortcut.SellPrice(ORK.Game.ActiveGroup.Leader)));
                        }
                        else if (shortcut is CombatantShortcut)
                        {
                            // For a combatant, the inventory code is the number of active-group
                            // members that match the shortcut's ID.
                            Currency currency = ORK.Currencies.Get(0);
                            // inventory
                            text = text.Replace(TextCode.Inventory,
                                shortcut.FormatQuantity(ORK.Game.ActiveGroup.MemberCount(shortcut.ID)));
                            // equipped
                            text = text.Replace(TextCode.Equipped, "0");
                            // buy price
                            text = text.Replace(TextCode.BuyPrice,
                                currency.FormatQuantity(shortcut.BuyPrice(ORK.Game.ActiveGroup.Leader)));
                            // sell price
                            text = text.Replace(TextCode.SellPrice,
                                currency.FormatQuantity(shortcut.SellPrice(ORK.Game.ActiveGroup.Leader)));
                        }
                        else if (shortcut is QuestShortcut)
                        {
                            // Quest codes become "1" or "0" depending on whether the quest is
                            // held. The value is written directly, without FormatQuantity.
                            Currency currency = ORK.Currencies.Get(0);
                            // inventory
                            text = text.Replace(TextCode.Inventory,
                                ORK.Game.Quests.HasQuest(shortcut.ID) ? "1" : "0");
                            // equipped
                            text = text.Replace(TextCode.Equipped, "0");
                            // buy price
                            text = text.Replace(TextCode.BuyPrice,
                                currency.FormatQuantity(shortcut.BuyPrice(ORK.Game.ActiveGroup.Leader)));
                            // sell price
                            text = text.Replace(TextCode.SellPrice,
                                currency.FormatQuantity(shortcut.SellPrice(ORK.Game.ActiveGroup.Leader)));
                        }
                        else
                        {
                            // Any other shortcut type still has its four GUI codes turned into
                            // "0", so none of them reaches the display as a raw code.
                            text = text.Replace(TextCode.Inventory, "0");
                            text = text.Replace(TextCode.Equipped, "0");
                            text = text.Replace(TextCode.BuyPrice, "0");
                            text = text.Replace(TextCode.SellPrice, "0");
                        }
                    }
                    else
                    {
                        // Without a preview, the same zero defaults apply as for an unknown
                        // shortcut type.
                        text = text.Replace(TextCode.Inventory, "0");
                        text = text.Replace(TextCode.Equipped, "0");
                        text = text.Replace(TextCode.BuyPrice, "0");
                        text = text.Replace(TextCode.SellPrice, "0");
                    }
                    // The sorting name and description are resolved only when
                    // TextCode.CurrentSorting appears. They are read from the menu's current sort
                    // option at the current game language index.
                    if (text.Contains(TextCode.CurrentSorting))
                    {
                        SortOption sortOption = ORK.Menu.GetCurrentSortOption();
                        // With no current sort option, both sorting codes are cleared to empty
                        // text instead of "0".
                        if (sortOption != null)
                        {
                            text = text.Replace(TextCode.CurrentSortingName, sortOption.name[ORK.Game.Language])
                                .Replace(TextCode.CurrentSortingDescription, sortOption.description[ORK.Game.Language]);
                        }
                        else
                        {
                            text = text.Replace(TextCode.CurrentSortingName, "")
                                .Replace(TextCode.CurrentSortingDescription, "");
                        }
                    }
                }
                else
                {
                    // gui text codes
                    text = text.Replace(TextCode.Inventory, "0");
                    // Without a GUI, the same defaults are written as when there is no tooltip
                    // preview, so a text renders identically in both cases.
                    text = text.Replace(TextCode.Equipped, "0");
                    text = text.Replace(TextCode.BuyPrice, "0");
                    text = text.Replace(TextCode.SellPrice, "0");
                    if (text.Contains(TextCode.CurrentSorting))
                    {
                        text = text.Replace(TextCode.CurrentSortingName, "")
                            .Replace(TextCode.CurrentSortingDescription, "");
                    }
                }

                // battle information
                if (text.Contains(TextCode.Battle))
                {
                    // Only the turn code is expanded under the Battle check. The battle turn is
                    // formatted as an integer through numberFormatting.
                    text = text.Replace(TextCode.BattleTurn,
                        ORK.TextDisplaySettings.numberFormatting.FormatInt(ORK.Battle.Turn));
                }

                // player group information
                if (text.Contains(TextCode.PlayerGroup))
                {
                    // The group codes are chained Replace calls on one string. Each reads a live
                    // size from the active group, except the last, which reads the battle system's
                    // maximum reserve size.
                    text = text.Replace(TextCode.PlayerGroupSize,
                        ORK.TextDisplaySettings.numberFormatting.FormatInt(ORK.Game.ActiveGroup.Size))
                    .Replace(TextCode.PlayerGroupBattleSize,
                        ORK.TextDisplaySettings.numberFormatting.FormatInt(ORK.Game.ActiveGroup.BattleSize))
                    .Replace(TextCode.PlayerGroupMaxBattleSize,
                        ORK.TextDisplaySettings.numberFormatting.FormatInt(ORK.Game.ActiveGroup.MaxBattleSize))
                    .Replace(TextCode.PlayerGroupReserveSize,
                        ORK.TextDisplaySettings.numberFormatting.FormatInt(ORK.Game.ActiveGroup.BattleReserveSize))
                    .Replace(TextCode.PlayerGroupMaxReserveSize,
                        ORK.TextDisplaySettings.numberFormatting.FormatInt(ORK.Battle.PlayerMaxBattleReserveSize));
                }

                // ReplaceTextsType returns true whenever the Area header occurs, even if no
                // indexed code was replaced. That result is what lets the current-area codes below
                // run. They read ORK.Game.AreaID at call time, so the text shows the area the game
                // is in right now.
                if (ReplaceTextsType(ref text, ref nextPosition, TextCode.Area, ORK.Areas))
                {
                    // The current-area type codes go through the current area's typeID into
                    // ORK.AreaTypes. They are replaced before the plain current-area codes. Keep
                    // this order unless the code strings are known not to overlap.
                    text = text.Replace(TextCode.AreaCurrent_TypeDescription,
                        ORK.AreaTypes.GetDescription(ORK.Areas.Get(ORK.Game.AreaID).typeID));
                    text = text.Replace(TextCode.AreaCurrent_TypeName,
                        ORK.AreaTypes.GetName(ORK.Areas.Get(ORK.Game.AreaID).typeID));
                    text = text.Replace(TextCode.AreaCurrent_TypeShortName,
                        ORK.AreaTypes.GetShortName(ORK.Areas.Get(ORK.Game.AreaID).typeID));

                    // Description, short name and name of the current area are looked up directly
                    // by the game's area ID.
                    text = text.Replace(TextCode.AreaCurrentDescription, ORK.Areas.GetDescription(ORK.Game.AreaID));
                    text = text.Replace(TextCode.AreaCurrentShortName, ORK.Areas.GetShortName(ORK.Game.AreaID));
                    text = text.Replace(TextCode.AreaCurrentName, ORK.Areas.GetName(ORK.Game.AreaID));
                }
                // Area types and teleports need only the generic name, short name, description and
                // type codes, so their boolean result is ignored.
                ReplaceTextsType(ref text, ref nextPosition, TextCode.AreaType, ORK.AreaTypes);
                ReplaceTextsType(ref text, ref nextPosition, TextCode.Teleport, ORK.Teleports);

                // replace currency texts
                if (ReplaceTextsType(ref text, ref nextPosition, TextCode.Currency, ORK.Currencies))
                {
                    // inventory
                    nextPosition = NextSpecial(ref text, TextCode.Currency_Inventory, 0);
                    // A currency inventory code takes the currency index after the code. The same
                    // number picks the currency that formats the amount and the money counted in
                    // the group inventory. A code with index 1, for example, shows the group's
                    // money in currency 1, formatted by currency 1.
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.Currency_Inventory + nextPosition + "#",
                            ORK.Currencies.Get(nextPosition).FormatQuantity(
                            ORK.Game.ActiveGroup.Inventory.GetMoney(nextPosition)));
                        nextPosition = NextSpecial(ref text, TextCode.Currency_Inventory, 0);
                    }
                    // exchange rate
                    nextPosition = NextSpecial(ref text, TextCode.CurrencyExchangeRate, 0);
                    // Exchange rates are formatted as plain floats with the general number
                    // settings, not as currency quantities.
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.CurrencyExchangeRate + nextPosition + "#",
                            ORK.TextDisplaySettings.numberFormatting.FormatFloat(ORK.Game.GetExchangeRate(nextPosition)));
                        nextPosition = NextSpecial(ref text, TextCode.CurrencyExchangeRate, 0);
                    }
                }
                // replace item texts
                if (ReplaceTextsType(ref text, ref nextPosition, TextCode.Item, ORK.Items))
                {
                    // inventory
                    nextPosition = NextSpecial(ref text, TextCode.Item_Inventory, 0);
                    // An item inventory code holds the item ID. The count comes from the active
                    // group's item list and is formatted by that item's own FormatQuantity.
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.Item_Inventory + nextPosition + "#",
                            ORK.Items.Get(nextPosition).FormatQuantity(
                            ORK.Game.ActiveGroup.Inventory.Items.GetCount(nextPosition)));
                        nextPosition = NextSpecial(ref text, TextCode.Item_Inventory, 0);
                    }
                }
                // Crafting recipes get only the generic codes here. Their counts appear only
                // through the tooltip branch above.
                ReplaceTextsType(ref text, ref nextPosition, TextCode.CraftingRecipe, ORK.CraftingRecipes);
                // replace weapon texts
                if (ReplaceTextsType(ref text, ref nextPosition, TextCode.Weapon, ORK.Weapons))
                {
                    // inventory
                    nextPosition = NextSpecial(ref text, TextCode.Weapon_Inventory, 0);
                    // A weapon inventory code counts the weapon ID in the group's weapon list,
                    // formatted by that weapon.
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.Weapon_Inventory + nextPosition + "#",
                            ORK.Weapons.Get(nextPosition).FormatQuantity(
                            ORK.Game.ActiveGroup.Inventory.Weapons.GetCount(nextPosition)));
                        nextPosition = NextSpecial(ref text, TextCode.Weapon_Inventory, 0);
                    }
                    // equipped
                    nextPosition = NextSpecial(ref text, TextCode.Weapon_Equipped, 0);
                    // Equipped weapon counts come from a separate inventory query, not from the
                    // weapon list count. The inventory code and the equipped code can therefore
                    // show different numbers for the same weapon.
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.Weapon_Equipped + nextPosition + "#",
                            ORK.Weapons.Get(nextPosition).FormatQuantity(
                            ORK.Game.ActiveGroup.Inventory.GetEquippedWeaponCount(nextPosition)));
                        nextPosition = NextSpecial(ref text, TextCode.Weapon_Equipped, 0);
                    }
                }
                // replace armor texts
                if (ReplaceTextsType(ref text, ref nextPosition, TextCode.Armor, ORK.Armors))
                {
                    // inventory
                    nextPosition = NextSpecial(ref text, TextCode.Armor_Inventory, 0);
                    // Armor codes mirror the weapon codes, using the armor list for the inventory
                    // count.
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.Armor_Inventory + nextPosition + "#",
                            ORK.Armors.Get(nextPosition).FormatQuantity(
                            ORK.Game.ActiveGroup.Inventory.Armors.GetCount(nextPosition)));
                        nextPosition = NextSpecial(ref text, TextCode.Armor_Inventory, 0);
                    }
                    // equipped
                    nextPosition = NextSpecial(ref text, TextCode.Armor_Equipped, 0);
                    // The equipped armor count comes from the inventory's equipped-armor counter.
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.Armor_Equipped + nextPosition + "#",
                            ORK.Armors.Get(nextPosition).FormatQuantity(
                            ORK.Game.ActiveGroup.Inventory.GetEquippedArmorCount(nextPosition)));
                        nextPosition = NextSpecial(ref text, TextCode.Armor_Equipped, 0);
                    }
                }

                // Abilities
                ReplaceTextsType(ref text, ref nextPosition, TextCode.Ability, ORK.Abilities);
                // Logs
                ReplaceTextsType(ref text, ref nextPosition, TextCode.Log, ORK.Logs);
                // ItemTypes
                ReplaceTexts(ref text, ref nextPosition, TextCode.ItemType, ORK.ItemTypes);
                // Crafting Types
                ReplaceTexts(ref text, ref nextPosition, TextCode.CraftingType, ORK.CraftingTypes);
                // AbilityTypes
                ReplaceTexts(ref text, ref nextPosition, TextCode.AbilityType, ORK.AbilityTypes);
                // AbilityTree
                ReplaceTexts(ref text, ref nextPosition, TextCode.AbilityTree, ORK.AbilityTrees);
                // Equipment Parts
                ReplaceTexts(ref text, ref nextPosition, TextCode.EquipmentPart, ORK.EquipmentParts);
                // LogTypes
                ReplaceTexts(ref text, ref nextPosition, TextCode.LogType, ORK.LogTypes);
                // LogTexts
                if (text.Contains(TextCode.LogText))
                {
                    // Log texts are not handled by the generic list helpers, so they get their own
                    // loop. The index picks a log text, and its text array is read at the current
                    // game language index.
                    nextPosition = NextSpecial(ref text, TextCode.LogText, 0);
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.LogText + nextPosition + "#",
                            ORK.LogTexts.Get(nextPosition).text[ORK.Game.Language]);
                        nextPosition = NextSpecial(ref text, TextCode.LogText, 0);
                    }
                }
                // SceneObjects
                ReplaceTextsType(ref text, ref nextPosition, TextCode.SceneObject, ORK.SceneObjects);
                // SceneObjectTypes
                ReplaceTexts(ref text, ref nextPosition, TextCode.SceneObjectType, ORK.SceneObjectTypes);
                // Quests
                if (ReplaceTextsType(ref text, ref nextPosition, TextCode.Quest, ORK.Quests))
                {
                    // position texts
                    nextPosition = NextSpecial(ref text, TextCode.QuestText, 0);
                    // Quest texts are looked up by quest index through ORK.Quests.GetText, after
                    // the generic quest codes have been handled.
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.QuestText + nextPosition + "#",
                            ORK.Quests.GetText(nextPosition));
                        nextPosition = NextSpecial(ref text, TextCode.QuestText, 0);
                    }
                }
                // QuestTypes
                ReplaceTexts(ref text, ref nextPosition, TextCode.QuestType, ORK.QuestTypes);
                // QuestTasks
                ReplaceTexts(ref text, ref nextPosition, TextCode.QuestTask, ORK.QuestTasks);
                // StatusTypes
                ReplaceTexts(ref text, ref nextPosition, TextCode.StatusType, ORK.StatusTypes);
                // StatusValues
                ReplaceTextsType(ref text, ref nextPosition, TextCode.StatusValue, ORK.StatusValues);
                // StatusEffectTypes
                ReplaceTexts(ref text, ref nextPosition, TextCode.StatusEffectType, ORK.StatusEffectTypes);
                // StatusEffects
                ReplaceTextsType(ref text, ref nextPosition, TextCode.StatusEffect, ORK.StatusEffects);
                // classes
                ReplaceTexts(ref text, ref nextPosition, TextCode.Class, ORK.Classes);
                // Combattant types
                ReplaceTexts(ref text, ref nextPosition, TextCode.CombatantType, ORK.CombatantTypes);
                // Combatants
                ReplaceTextsType(ref text, ref nextPosition, TextCode.Combatant, ORK.Combatants);
                // AiTypes
                ReplaceTexts(ref text, ref nextPosition, TextCode.AIType, ORK.AITypes);
                // AiBehaviours
                if (ReplaceTextsType(ref text, ref nextPosition, TextCode.AIBehaviour, ORK.AIBehaviours))
                {
                    // inventory
                    nextPosition = NextSpecial(ref text, TextCode.AIBehaviour_Inventory, 0);
                    // AI behaviour inventory codes read the group's AI behaviour list by ID and
                    // are formatted with that behaviour's own FormatQuantity.
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.AIBehaviour_Inventory + nextPosition + "#",
                            ORK.AIBehaviours.Get(nextPosition).FormatQuantity(
                            ORK.Game.ActiveGroup.Inventory.AIBehaviours.GetCount(nextPosition)));
                        nextPosition = NextSpecial(ref text, TextCode.AIBehaviour_Inventory, 0);
                    }
                    // equipped
                    nextPosition = NextSpecial(ref text, TextCode.AIBehaviour_Equipped, 0);
                    // The equipped AI behaviour count comes from the same list's GetEquippedCount.
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.AIBehaviour_Equipped + nextPosition + "#",
                            ORK.AIBehaviours.Get(nextPosition).FormatQuantity(
                            ORK.Game.ActiveGroup.Inventory.AIBehaviours.GetEquippedCount(nextPosition)));
                        nextPosition = NextSpecial(ref text, TextCode.AIBehaviour_Equipped, 0);
                    }
                }
                // AiRuleSets
                if (ReplaceTextsType(ref text, ref nextPosition, TextCode.AIRuleset, ORK.AIRulesets))
                {
                    // inventory
                    nextPosition = NextSpecial(ref text, TextCode.AIRuleset_Inventory, 0);
                    // AI rulesets follow the same pair of inventory and equipped codes as AI
                    // behaviours, using the ruleset list.
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.AIRuleset_Inventory + nextPosition + "#",
                            ORK.AIRulesets.Get(nextPosition).FormatQuantity(
                            ORK.Game.ActiveGroup.Inventory.AIRulesets.GetCount(nextPosition)));
                        nextPosition = NextSpecial(ref text, TextCode.AIRuleset_Inventory, 0);
                    }
                    // equipped
                    nextPosition = NextSpecial(ref text, TextCode.AIRuleset_Equipped, 0);
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.AIRuleset_Equipped + nextPosition + "#",
                            ORK.AIRulesets.Get(nextPosition).FormatQuantity(
                            ORK.Game.ActiveGroup.Inventory.AIRulesets.GetEquippedCount(nextPosition)));
                        nextPosition = NextSpecial(ref text, TextCode.AIRuleset_Equipped, 0);
                    }
                }
                // Battle Terrain type
                ReplaceTexts(ref text, ref nextPosition, TextCode.BattleGridCell, ORK.BattleGridCellTypes);

                // research types
                ReplaceTexts(ref text, ref nextPosition, TextCode.ResearchType, ORK.ResearchTypes);
                // research
                if (text.Contains(TextCode.ResearchItem))
                {
                    // Research item codes have two levels: a tree index followed by '#', then an
                    // item index followed by '#'. The outer loop reads the tree index. The inner
                    // loop searches for the code plus the tree index plus '#' to read the item
                    // indices within that tree.
                    nextPosition = NextSpecial(ref text, TextCode.ResearchItemName, 0);
                    while (nextPosition != -2)
                    {
                        // The inner search restarts from 0 each time and ends when no code for
                        // this tree remains. The outer loop then moves on to the next tree index
                        // it finds.
                        int researchItemPosition = NextSpecial(ref text,
                            TextCode.ResearchItemName + nextPosition + "#", 0);
                        while (researchItemPosition != -2)
                        {
                            // A name code followed by "2#3#", for example, is replaced with the
                            // name of item 3 in research tree 2.
                            text = text.Replace(TextCode.ResearchItemName + nextPosition + "#" +
                                researchItemPosition + "#", ORK.ResearchTrees.GetName(nextPosition,
                                researchItemPosition));
                            researchItemPosition = NextSpecial(ref text,
                                TextCode.ResearchItemName + nextPosition + "#", 0);
                        }
                        nextPosition = NextSpecial(ref text, TextCode.ResearchItemName, 0);
                    }
                    nextPosition = NextSpecial(ref text, TextCode.ResearchItemShortName, 0);
                    while (nextPosition != -2)
                    {
                        int researchItemPosition = NextSpecial(ref text,
                            TextCode.ResearchItemShortName + nextPosition + "#", 0);
                        while (researchItemPosition != -2)
                        {
                            text = text.Replace(TextCode.ResearchItemShortName + nextPosition + "#" +
                                researchItemPosition + "#", ORK.ResearchTrees.GetShortName(nextPosition,
                                researchItemPosition));
                            researchItemPosition = NextSpecial(ref text,
                                TextCode.ResearchItemShortName + nextPosition + "#", 0);
                        }
                        nextPosition = NextSpecial(ref text, TextCode.ResearchItemShortName, 0);
                    }
                    // The quantity codes check bounds here instead of relying on the lookup. A
                    // missing tree, or an item index below 0 or past the end of the tree's item
                    // array, gives empty text.
                    nextPosition = NextSpecial(ref text, TextCode.ResearchItemQuantity, 0);
                    while (nextPosition != -2)
                    {
                        int researchItemPosition = NextSpecial(ref text,
                            TextCode.ResearchItemQuantity + nextPosition + "#", 0);
                        while (researchItemPosition != -2)
                        {
                            ResearchTreeSetting rtAsset = ORK.ResearchTrees.Get(nextPosition);
                            text = text.Replace(TextCode.ResearchItemQuantity + nextPosition + "#" +
                                researchItemPosition + "#", (rtAsset != null && researchItemPosition >= 0 &&
                                researchItemPosition < rtAsset.item.Length) ?
                                rtAsset.item[researchItemPosition].GetItemQuantityText() : "");
                            researchItemPosition = NextSpecial(ref text,
                                TextCode.ResearchItemQuantity + nextPosition + "#", 0);
                        }
                        nextPosition = NextSpecial(ref text, TextCode.ResearchItemQuantity, 0);
                    }
                }
                // Tree-level codes are gated by TextCode.ResearchTree. The per-item description
                // codes are also handled inside this block, so they are expanded only when that
                // code appears in the text.
                if (text.Contains(TextCode.ResearchTree))
                {
                    nextPosition = NextSpecial(ref text, TextCode.ResearchTreeName, 0);
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.ResearchTreeName + nextPosition + "#",
                            ORK.ResearchTrees.GetName(nextPosition));
                        nextPosition = NextSpecial(ref text, TextCode.ResearchTreeName, 0);
                    }
                    nextPosition = NextSpecial(ref text, TextCode.ResearchTreeShortName, 0);
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.ResearchTreeShortName + nextPosition + "#",
                            ORK.ResearchTrees.GetShortName(nextPosition));
                        nextPosition = NextSpecial(ref text, TextCode.ResearchTreeShortName, 0);
                    }
                    // Item descriptions use the same two-level tree-then-item form as the item
                    // names above.
                    nextPosition = NextSpecial(ref text, TextCode.ResearchItemDescription, 0);
                    while (nextPosition != -2)
                    {
                        int researchItemPosition = NextSpecial(ref text,
                            TextCode.ResearchItemDescription + nextPosition + "#", 0);
                        while (researchItemPosition != -2)
                        {
                            text = text.Replace(TextCode.ResearchItemDescription + nextPosition + "#" +
                                researchItemPosition + "#", ORK.ResearchTrees.GetDescription(nextPosition,
                                researchItemPosition));
                            researchItemPosition = NextSpecial(ref text,
                                TextCode.ResearchItemDescription + nextPosition + "#", 0);
                        }
                        nextPosition = NextSpecial(ref text, TextCode.ResearchItemDescription, 0);
                    }
                    nextPosition = NextSpecial(ref text, TextCode.ResearchTreeDescription, 0);
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.ResearchTreeDescription + nextPosition + "#",
                            ORK.ResearchTrees.GetDescription(nextPosition));
                        nextPosition = NextSpecial(ref text, TextCode.ResearchTreeDescription, 0);
                    }

                    // The type codes of a research tree take the tree's researchTypeID and resolve
                    // it in ORK.ResearchTypes. The index in the code selects the tree, and the
                    // tree selects the type that is shown.
                    nextPosition = NextSpecial(ref text, TextCode.ResearchTree_TypeDescription, 0);
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.ResearchTree_TypeDescription + nextPosition + "#",
                            ORK.ResearchTypes.GetDescription(ORK.ResearchTrees.Get(nextPosition).researchTypeID));
                        nextPosition = NextSpecial(ref text, TextCode.ResearchTree_TypeDescription, 0);
                    }
                    nextPosition = NextSpecial(ref text, TextCode.ResearchTree_TypeShortName, 0);
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.ResearchTree_TypeShortName + nextPosition + "#",
                            ORK.ResearchTypes.GetShortName(ORK.ResearchTrees.Get(nextPosition).researchTypeID));
                        nextPosition = NextSpecial(ref text, TextCode.ResearchTree_TypeShortName, 0);
                    }
                    nextPosition = NextSpecial(ref text, TextCode.ResearchTree_TypeName, 0);
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.ResearchTree_TypeName + nextPosition + "#",
                            ORK.ResearchTypes.GetName(ORK.ResearchTrees.Get(nextPosition).researchTypeID));
                        nextPosition = NextSpecial(ref text, TextCode.ResearchTree_TypeName, 0);
                    }
                }

                // attack attribute
                if (text.Contains(TextCode.AttackAttribute))
                {
                    // Attack attribute codes come in a two-level form, attribute index then
                    // sub-attribute index, and a one-level form. The two-level name, short name
                    // and description codes are each processed before the matching one-level
                    // codes.
                    nextPosition = NextSpecial(ref text, TextCode.AttackAttributeSubName, 0);
                    while (nextPosition != -2)
                    {
                        int attri = NextSpecial(ref text, TextCode.AttackAttributeSubName + nextPosition + "#", 0);
                        while (attri != -2)
                        {
                            // A sub-name code followed by "1#4#", for example, becomes the name of
                            // sub-attribute 4 of attack attribute 1.
                            text = text.Replace(TextCode.AttackAttributeSubName + nextPosition + "#" + attri + "#",
                                ORK.AttackAttributes.GetName(nextPosition, attri));
                            attri = NextSpecial(ref text, TextCode.AttackAttributeSubName + nextPosition + "#", 0);
                        }
                        nextPosition = NextSpecial(ref text, TextCode.AttackAttributeSubName, 0);
                    }
                    nextPosition = NextSpecial(ref text, TextCode.AttackAttributeSubShortName, 0);
                    while (nextPosition != -2)
                    {
                        int attri = NextSpecial(ref text, TextCode.AttackAttributeSubShortName + nextPosition + "#", 0);
                        while (attri != -2)
                        {
                            text = text.Replace(TextCode.AttackAttributeSubShortName + nextPosition + "#" + attri + "#",
                                ORK.AttackAttributes.GetShortName(nextPosition, attri));
                            attri = NextSpecial(ref text, TextCode.AttackAttributeSubShortName + nextPosition + "#", 0);
                        }
                        nextPosition = NextSpecial(ref text, TextCode.AttackAttributeSubShortName, 0);
                    }
                    // The one-level codes give an attack attribute's own name, short name or
                    // description by its index.
                    nextPosition = NextSpecial(ref text, TextCode.AttackAttributeName, 0);
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.AttackAttributeName + nextPosition + "#",
                            ORK.AttackAttributes.GetName(nextPosition));
                        nextPosition = NextSpecial(ref text, TextCode.AttackAttributeName, 0);
                    }
                    nextPosition = NextSpecial(ref text, TextCode.AttackAttributeShortName, 0);
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.AttackAttributeShortName + nextPosition + "#",
                            ORK.AttackAttributes.GetShortName(nextPosition));
                        nextPosition = NextSpecial(ref text, TextCode.AttackAttributeShortName, 0);
                    }
                    // Sub-attribute descriptions use the same attribute-then-sub index pair as the
                    // sub names.
                    nextPosition = NextSpecial(ref text, TextCode.AttackAttributeSubDescription, 0);
                    while (nextPosition != -2)
                    {
                        int attri = NextSpecial(ref text, TextCode.AttackAttributeSubDescription + nextPosition + "#", 0);
                        while (attri != -2)
                        {
                            text = text.Replace(TextCode.AttackAttributeSubDescription + nextPosition + "#" + attri + "#",
                                ORK.AttackAttributes.GetDescription(nextPosition, attri));
                            attri = NextSpecial(ref text, TextCode.AttackAttributeSubDescription + nextPosition + "#", 0);
                        }
                        nextPosition = NextSpecial(ref text, TextCode.AttackAttributeSubDescription, 0);
                    }
                    nextPosition = NextSpecial(ref text, TextCode.AttackAttributeDescription, 0);
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.AttackAttributeDescription + nextPosition + "#",
                            ORK.AttackAttributes.GetDescription(nextPosition));
                        nextPosition = NextSpecial(ref text, TextCode.AttackAttributeDescription, 0);
                    }
                }
                // defence attribute
                if (text.Contains(TextCode.DefenceAttribute))
                {
                    // Defence attributes repeat the attack attribute scheme with
                    // ORK.DefenceAttributes, keeping the same order of sub codes and plain codes.
                    nextPosition = NextSpecial(ref text, TextCode.DefenceAttributeSubName, 0);
                    while (nextPosition != -2)
                    {
                        int attri = NextSpecial(ref text, TextCode.DefenceAttributeSubName + nextPosition + "#", 0);
                        while (attri != -2)
                        {
                            text = text.Replace(TextCode.DefenceAttributeSubName + nextPosition + "#" + attri + "#",
                                ORK.DefenceAttributes.GetName(nextPosition, attri));
                            attri = NextSpecial(ref text, TextCode.DefenceAttributeSubName + nextPosition + "#", 0);
                        }
                        nextPosition = NextSpecial(ref text, TextCode.DefenceAttributeSubName, 0);
                    }
                    nextPosition = NextSpecial(ref text, TextCode.DefenceAttributeSubShortName, 0);
                    while (nextPosition != -2)
                    {
                        int attri = NextSpecial(ref text, TextCode.DefenceAttributeSubShortName + nextPosition + "#", 0);
                        while (attri != -2)
                        {
                            text = text.Replace(TextCode.DefenceAttributeSubShortName + nextPosition + "#" + attri + "#",
                                ORK.DefenceAttributes.GetShortName(nextPosition, attri));
                            attri = NextSpecial(ref text, TextCode.DefenceAttributeSubShortName + nextPosition + "#", 0);
                        }
                        nextPosition = NextSpecial(ref text, TextCode.DefenceAttributeSubShortName, 0);
                    }
                    nextPosition = NextSpecial(ref text, TextCode.DefenceAttributeName, 0);
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.DefenceAttributeName + nextPosition + "#",
                            ORK.DefenceAttributes.GetName(nextPosition));
                        nextPosition = NextSpecial(ref text, TextCode.DefenceAttributeName, 0);
                    }
                    nextPosition = NextSpecial(ref text, TextCode.DefenceAttributeShortName, 0);
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.DefenceAttributeShortName + nextPosition + "#",
                            ORK.DefenceAttributes.GetShortName(nextPosition));
                        nextPosition = NextSpecial(ref text, TextCode.DefenceAttributeShortName, 0);
                    }
                    nextPosition = NextSpecial(ref text, TextCode.DefenceAttributeSubDescription, 0);
                    while (nextPosition != -2)
                    {
                        int attri = NextSpecial(ref text, TextCode.DefenceAttributeSubDescription + nextPosition + "#", 0);
                        while (attri != -2)
                        {
                            text = text.Replace(TextCode.DefenceAttributeSubDescription + nextPosition + "#" + attri + "#",
                                ORK.DefenceAttributes.GetDescription(nextPosition, attri));
                            attri = NextSpecial(ref text, TextCode.DefenceAttributeSubDescription + nextPosition + "#", 0);
                        }
                        nextPosition = NextSpecial(ref text, TextCode.DefenceAttributeSubDescription, 0);
                    }
                    nextPosition = NextSpecial(ref text, TextCode.DefenceAttributeDescription, 0);
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.DefenceAttributeDescription + nextPosition + "#",
                            ORK.DefenceAttributes.GetDescription(nextPosition));
                        nextPosition = NextSpecial(ref text, TextCode.DefenceAttributeDescription, 0);
                    }
                }

                // Shops
                ReplaceTexts(ref text, ref nextPosition, TextCode.Shop, ORK.Shops);
                // Factions
                if (ReplaceTexts(ref text, ref nextPosition, TextCode.Faction, ORK.Factions))
                {
                    // sympathy
                    nextPosition = NextSpecial(ref text, TextCode.FactionSympathy, 0);
                    // Faction codes go through ReplaceTexts, which has no type codes. Its true
                    // result on the Faction header gates the sympathy and benefit codes. Sympathy
                    // codes carry two indices, read by the outer and inner loops, and both are
                    // passed to GetSympathy.
                    while (nextPosition != -2)
                    {
                        int subPosition = NextSpecial(ref text, TextCode.FactionSympathy + nextPosition + "#", 0);
                        while (subPosition != -2)
                        {
                            text = text.Replace(TextCode.FactionSympathy + nextPosition + "#" + subPosition + "#",
                                ORK.TextDisplaySettings.numberFormatting.FormatSympathy(ORK.Game.Faction.GetSympathy(nextPosition, subPosition)));
                            subPosition = NextSpecial(ref text, TextCode.FactionSympathy + nextPosition + "#", 0);
                        }
                        nextPosition = NextSpecial(ref text, TextCode.FactionSympathy, 0);
                    }
                    // sympathy int
                    nextPosition = NextSpecial(ref text, TextCode.FactionISympathy, 0);
                    while (nextPosition != -2)
                    {
                        int subPosition = NextSpecial(ref text, TextCode.FactionISympathy + nextPosition + "#", 0);
                        while (subPosition != -2)
                        {
                            // The integer variant casts the sympathy to int before formatting, so
                            // the fraction is dropped toward zero: 12.9 shows as 12.
                            text = text.Replace(TextCode.FactionISympathy + nextPosition + "#" + subPosition + "#",
                                ORK.TextDisplaySettings.numberFormatting.FormatSympathy((int)ORK.Game.Faction.GetSympathy(nextPosition, subPosition)));
                            subPosition = NextSpecial(ref text, TextCode.FactionISympathy + nextPosition + "#", 0);
                        }
                        nextPosition = NextSpecial(ref text, TextCode.FactionISympathy, 0);
                    }
                    // Benefit codes first resolve the current benefit for the two indices through
                    // the game's faction state. They then read its description, name or short name
                    // from ORK.FactionBenefits.
                    nextPosition = NextSpecial(ref text, TextCode.Faction_BenefitDescription, 0);
                    while (nextPosition != -2)
                    {
                        int subPosition = NextSpecial(ref text, TextCode.Faction_BenefitDescription + nextPosition + "#", 0);
                        while (subPosition != -2)
                        {
                            text = text.Replace(TextCode.Faction_BenefitDescription + nextPosition + "#" + subPosition + "#",
                                ORK.FactionBenefits.GetDescription(ORK.Game.Faction.GetCurrentBenefit(nextPosition, subPosition)));
                            subPosition = NextSpecial(ref text, TextCode.Faction_BenefitDescription + nextPosition + "#", 0);
                        }
                        nextPosition = NextSpecial(ref text, TextCode.Faction_BenefitDescription, 0);
                    }
                    nextPosition = NextSpecial(ref text, TextCode.Faction_BenefitName, 0);
                    while (nextPosition != -2)
                    {
                        int subPosition = NextSpecial(ref text, TextCode.Faction_BenefitName + nextPosition + "#", 0);
                        while (subPosition != -2)
                        {
                            text = text.Replace(TextCode.Faction_BenefitName + nextPosition + "#" + subPosition + "#",
                                ORK.FactionBenefits.GetName(ORK.Game.Faction.GetCurrentBenefit(nextPosition, subPosition)));
                            subPosition = NextSpecial(ref text, TextCode.Faction_BenefitName + nextPosition + "#", 0);
                        }
                        nextPosition = NextSpecial(ref text, TextCode.Faction_BenefitName, 0);
                    }
                    nextPosition = NextSpecial(ref text, TextCode.Faction_BenefitShortName, 0);
                    while (nextPosition != -2)
                    {
                        int subPosition = NextSpecial(ref text, TextCode.Faction_BenefitShortName + nextPosition + "#", 0);
                        while (subPosition != -2)
                        {
                            text = text.Replace(TextCode.Faction_BenefitShortName + nextPosition + "#" + subPosition + "#",
                                ORK.FactionBenefits.GetShortName(ORK.Game.Faction.GetCurrentBenefit(nextPosition, subPosition)));
                            subPosition = NextSpecial(ref text, TextCode.Faction_BenefitShortName + nextPosition + "#", 0);
                        }
                        nextPosition = NextSpecial(ref text, TextCode.Faction_BenefitShortName, 0);
                    }
                }
                // Faction Benefits
                ReplaceTexts(ref text, ref nextPosition, TextCode.FactionBenefit, ORK.FactionBenefits);
                // Console types
                ReplaceTexts(ref text, ref nextPosition, TextCode.ConsoleType, ORK.ConsoleTypes);
                // Difficulties
                ReplaceTexts(ref text, ref nextPosition, TextCode.Difficulty, ORK.Difficulties);
                // Languages
                ReplaceTexts(ref text, ref nextPosition, TextCode.Language, ORK.Languages);

                // statistics
                ORK.Statistic.GetStatisticText(ref text);
                // custom
                ORK.TextCodes.ReplaceCustomTextCodes(ref text);

                // normal %
                text = text.Replace(TextCode.Percent, "%");
            }
            else
            {
                // custom
                ORK.TextCodes.ReplaceCustomTextCodes(ref text);
            }
        }

        /// <summary>
        /// Replaces all special codes in the text.
        /// </summary>
        public static string ReplaceActorSpecials(string text, MivoDor
            .Events.BaseEvent baseEvent, int index)
        {
            // Generic actor codes are expanded only when TextCode.Actor is present. The event's
            // own actor codes run in both branches whenever index is 0 or more.
            if (text.Contains(TextCode.Actor))
            {
                // Each group reads the actor index that follows its code and asks baseEvent for
                // that actor's name or object. The Contains check on each group avoids a scan when
                // that kind of code is absent.
                int nextPosition = -2;
                // actorName
                if (text.Contains(TextCode.ActorName))
                {
                    nextPosition = NextSpecial(ref text, TextCode.ActorName, 0);
                    while (nextPosition != -2)
                    {
                        // A name code with index 0, for example, becomes the name the event
                        // reports for its actor 0.
                        text = text.Replace(TextCode.ActorName + nextPosition + "#",
                            baseEvent.GetActorName(nextPosition));
                        nextPosition = NextSpecial(ref text, TextCode.ActorName, 0);
                    }
                }
                // actorShortName
                if (text.Contains(TextCode.ActorShortName))
                {
                    nextPosition = NextSpecial(ref text, TextCode.ActorShortName, 0);
                    while (nextPosition != -2)
                    {
                        text = text.Replace(TextCode.ActorShortName + nextPosition + "#",
                            baseEvent.GetActorShortName(nextPosition));
                        nextPosition = NextSpecial(ref text, TextCode.ActorShortName, 0);
                    }
                }
                // actorDescription
                if (text.Contains(TextCode.ActorDescription))
                {
                    nextPosition = NextSpecial(ref text, TextCode.ActorDescription, 0);
                    while (nextPosition != -2)
                    {
                        // Description and icon come from the first content component found on the
                        // actor's object. Without one, the code becomes empty text.
                        IContent content = ComponentHelper.GetFirstContent(baseEvent.GetActorObject(nextPosition));
                        text = text.Replace(TextCode.ActorDescription + nextPosition + "#",
                        content != null ? content.GetDescription() : "");
                        nextPosition = NextSpecial(ref text, TextCode.ActorDescription, 0);
                    }
                }
                // actorIcon
                if (text.Contains(TextCode.ActorIcon))
                {
                    nextPosition = NextSpecial(ref text, TextCode.ActorIcon, 0);
                    while (nextPosition != -2)
                    {
                        IContent content = ComponentHelper.GetFirstContent(baseEvent.GetActorObject(nextPosition));
                        text = text.Replace(TextCode.ActorIcon + nextPosition + "#",
                            content != null ? content.GetIconTextCode() : "");
                        nextPosition = NextSpecial(ref text, TextCode.ActorIcon, 0);
                    }
                }
                // actorClassDescription
                if (text.Contains(TextCode.Actor_ClassDescription))
                {
                    nextPosition = NextSpecial(ref text, TextCode.Actor_ClassDescription, 0);
                    while (nextPosition != -2)
                    {
                        // Class codes need a combatant on the actor's object and read that
                        // combatant's current class. With no combatant, the code becomes empty
                        // text.
                        Combatant combatant = ComponentHelper.GetFirstCombatant(baseEvent.GetActorObject(nextPosition));
                        text = text.Replace(TextCode.Actor_ClassDescription + nextPosition + "#",
                            combatant != null ? combatant.Class.Current.GetDescription() : "");
                        nextPosition = NextSpecial(ref text, TextCode.Actor_ClassDescription, 0);
                    }
                }
                // actorClassIcon
                if (text.Contains(TextCode.Actor_ClassIcon))
                {
                    nextPosition = NextSpecial(ref text, TextCode.Actor_ClassIcon, 0);
                    while (nextPosition != -2)
                    {
                        Combatant combatant = ComponentHelper.GetFirstCombatant(baseEvent.GetActorObject(nextPosition));
                        text = text.Replace(TextCode.Actor_ClassIcon + nextPosition + "#",
                            combatant != null ? combatant.Class.Current.GetIconTextCode() : "");
                        nextPosition = NextSpecial(ref text, TextCode.Actor_ClassIcon, 0);
                    }
                }
                // actorClassShortName
                if (text.Contains(TextCode.Actor_ClassShortName))
                {
                    nextPosition = NextSpecial(ref text, TextCode.Actor_ClassShortName, 0);
                    while (nextPosition != -2)
                    {
                        Combatant combatant = ComponentHelper.GetFirstCombatant(baseEvent.GetActorObject(nextPosition));
                        // Here a missing combatant yields null. string.Replace treats a null
                        // replacement as removal, so the result matches the empty text used by the
                        // other groups.
                        text = text.Replace(TextCode.Actor_ClassShortName + nextPosition + "#",
                            combatant != null ? combatant.Class.Current.GetShortName() : null);
                        nextPosition = NextSpecial(ref text, TextCode.Actor_ClassShortName, 0);
                    }
                }
                // actorClassName
                if (text.Contains(TextCode.Actor_ClassName))
                {
                    nextPosition = NextSpecial(ref text, TextCode.Actor_ClassName, 0);
                    while (nextPosition != -2)
                    {
                        Combatant combatant = ComponentHelper.GetFirstCombatant(baseEvent.GetActorObject(nextPosition));
                        text = text.Replace(TextCode.Actor_ClassName + nextPosition + "#",
                            combatant != null ? combatant.Class.Current.GetName() : null);
                        nextPosition = NextSpecial(ref text, TextCode.Actor_ClassName, 0);
                    }
                }

                // actorFactionDescription
                if (text.Contains(TextCode.Actor_FactionDescription))
                {
                    nextPosition = NextSpecial(ref text, TextCode.Actor_FactionDescription, 0);
                    while (nextPosition != -2)
                    {
                        Combatant combatant = ComponentHelper.GetFirstCombatant(baseEvent.GetActorObject(nextPosition));
                        // Faction codes go through the combatant's group and its FactionID, so all
                        // members of one group show the same faction.
                        text = text.Replace(TextCode.Actor_FactionDescription + nextPosition + "#",
                            combatant != null ? ORK.Factions.GetDescription(combatant.Group.FactionID) : "");
                        nextPosition = NextSpecial(ref text, TextCode.Actor_FactionDescription, 0);
                    }
                }
                // actorFactionIcon
                if (text.Contains(TextCode.Actor_FactionIcon))
                {
                    nextPosition = NextSpecial(ref text, TextCode.Actor_FactionIcon, 0);
                    while (nextPosition != -2)
                    {
                        Combatant combatant = ComponentHelper.GetFirstCombatant(baseEvent.GetActorObject(nextPosition));
                        // The icon code fetches the faction settings object itself to read its
                        // icon code. Name, short name and description use lookup helpers by ID
                        // instead.
                        text = text.Replace(TextCode.Actor_FactionIcon + nextPosition + "#",
                            combatant != null ? ORK.Factions.Get(combatant.Group.FactionID).GetIconTextCode() : "");
                        nextPosition = NextSpecial(ref text, TextCode.Actor_FactionIcon, 0);
                    }
                }
                // actorFactionShortName
                if (text.Contains(TextCode.Actor_FactionShortName))
                {
                    nextPosition = NextSpecial(ref text, TextCode.Actor_FactionShortName, 0);
                    while (nextPosition != -2)
                    {
                        Combatant combatant = ComponentHelper.GetFirstCombatant(baseEvent.GetActorObject(nextPosition));
                        text = text.Replace(TextCode.Actor_FactionShortName + nextPosition + "#",
                            combatant != null ? ORK.Factions.GetShortName(combatant.Group.FactionID) : "");
                        nextPosition = NextSpecial(ref text, TextCode.Actor_FactionShortName, 0);
                    }
                }
                // actorFactionName
                if (text.Contains(TextCode.Actor_FactionName))
                {
                    nextPosition = NextSpecial(ref text, TextCode.Actor_FactionName, 0);
                    while (nextPosition != -2)
                    {
                        Combatant combatant = ComponentHelper.GetFirstCombatant(baseEvent.GetActorObject(nextPosition));
                        text = text.Replace(TextCode.Actor_FactionName + nextPosition + "#",
                            combatant != null ? ORK.Factions.GetName(combatant.Group.FactionID) : "");
                        nextPosition = NextSpecial(ref text, TextCode.Actor_FactionName, 0);
                    }
                }

                // text codes of the event
                if (index >= 0)
                {
                    // Event-specific actor codes are handed to the event after all generic actor
                    // codes. A negative index skips them.
                    baseEvent.ReplaceActorTextCodes(ref text, index);
                }
                return text;
            }
            else
            {
                // text codes of the event
                if (index >= 0)
                {
                    // The event replaces its own codes even when no generic actor code is present,
                    // so the Actor check does not gate this step.
                    baseEvent.ReplaceActorTextCodes(ref text, index);
                }
                return text;
            }
        }

        /// <summary>
        /// Replace text codes for BaseLanguageSettings.
        /// </summary>
        private static bool ReplaceTexts(ref string text, ref int replace, string header, BaseLanguageSettings settings)
        {
            // Returns true whenever the header occurs in the text, even if none of its name, short
            // name or description codes matched. Callers use that result to gate extra codes that
            // share the header. A list with no code in the text costs one Contains scan.
            if (text.Contains(header))
            {
                // names
                string nText = header + TextCode.Name;
                // Each code kind is the header plus a suffix, followed by the index into settings.
                // For a header H, the name code for index 5 reads H + TextCode.Name + "5#".
                replace = NextSpecial(ref text, nText, 0);
                while (replace != -2)
                {
                    // All copies of the same indexed code are replaced at once. The loop ends when
                    // NextSpecial finds no code of this kind or hits one it cannot parse; it
                    // reports both cases as -2.
                    text = text.Replace(nText + replace + "#",
                        settings.GetName(replace));
                    replace = NextSpecial(ref text, nText, 0);
                }
                // short names
                nText = header + TextCode.ShortName;
                replace = NextSpecial(ref text, nText, 0);
                while (replace != -2)
                {
                    text = text.Replace(nText + replace + "#",
                        settings.GetShortName(replace));
                    replace = NextSpecial(ref text, nText, 0);
                }
                // description
                nText = header + TextCode.Description;
                replace = NextSpecial(ref text, nText, 0);
                while (replace != -2)
                {
                    text = text.Replace(nText + replace + "#",
                        settings.GetDescription(replace));
                    replace = NextSpecial(ref text, nText, 0);
                }
                // After a found header, replace holds -2 from the last loop. When the header is
                // absent, the caller's value is left untouched.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replace text codes for BaseLanguageSettings with type.
        /// </summary>
        private static bool ReplaceTextsType(ref string text, ref int replace, string header, BaseLanguageSettings settings)
        {
            // Same as ReplaceTexts, plus three codes describing the type of an entry, which are
            // obtained from settings.GetTypeContentInformation.
            if (text.Contains(header))
            {
                // names
                string nText = header + TextCode.Name;
                replace = NextSpecial(ref text, nText, 0);
                while (replace != -2)
                {
                    text = text.Replace(nText + replace + "#",
                        settings.GetName(replace));
                    replace = NextSpecial(ref text, nText, 0);
                }
                // short names
                nText = header + TextCode.ShortName;
                replace = NextSpecial(ref text, nText, 0);
                while (replace != -2)
                {
                    text = text.Replace(nText + replace + "#",
                        settings.GetShortName(replace));
                    replace = NextSpecial(ref text, nText, 0);
                }
                // description
                nText = header + TextCode.Description;
                replace = NextSpecial(ref text, nText, 0);
                while (replace != -2)
                {
                    text = text.Replace(nText + replace + "#",
                        settings.GetDescription(replace));
                    replace = NextSpecial(ref text, nText, 0);
                }
                // type short name
                nText = header + TextCode.TypeShortName;
                replace = NextSpecial(ref text, nText, 0);
                while (replace != -2)
                {
                    // A null result from GetTypeContentInformation turns the code into empty text
                    // instead of throwing on the member call.
                    IContentSimple content = settings.GetTypeContentInformation(replace);
                    text = text.Replace(nText + replace + "#",
                        content != null ? content.GetShortName() : "");
                    replace = NextSpecial(ref text, nText, 0);
                }
                // type description
                nText = header + TextCode.TypeDescription;
                replace = NextSpecial(ref text, nText, 0);
                while (replace != -2)
                {
                    IContentSimple content = settings.GetTypeContentInformation(replace);
                    text = text.Replace(nText + replace + "#",
                        content != null ? content.GetDescription() : "");
                    replace = NextSpecial(ref text, nText, 0);
                }
                // type name
                nText = header + TextCode.TypeName;
                replace = NextSpecial(ref text, nText, 0);
                while (replace != -2)
                {
                    IContentSimple content = settings.GetTypeContentInformation(replace);
                    text = text.Replace(nText + replace + "#",
                        content != null ? content.GetName() : "");
                    replace = NextSpecial(ref text, nText, 0);
                }
                // As in ReplaceTexts, true only means the header was present. Callers chain their
                // extra codes on this result.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Evaluates the second number of a special string, e.g. #V:0#.
        /// </summary>
        public static int NextSpecial(ref string text, string special, int startPosition)
        {
            // Returns the integer between the first match of special, searched from startPosition,
            // and the next '#'. It returns -2 when no code is found, no closing '#' follows, or
            // the number fails to parse. Every call in this file passes 0 as startPosition.
            int ret = -2;
            try
            {
                // Matching is case-sensitive, like the callers' string.Replace, so a code found
                // here is the same text the caller removes.
                int position = text.IndexOf(special, startPosition,
                    System.StringComparison.Ordinal);
                // The match must leave room for at least two characters after its first one. A
                // match in the last two positions of the text counts as not found.
                if (position != -1 && position + 1 < text.Length - 1)
                {
                    // The closing '#' is searched for only after the full special, so a '#' inside
                    // the special itself does not end the number.
                    int nNext = text.IndexOf("#", position + special.Length,
                        System.StringComparison.OrdinalIgnoreCase);
                    if (nNext != -1)
                    {
                        // Worked case in the summary's form: in "HP #V:12# left", a special "#V:"
                        // is at 3 and the closing '#' at 8, so Substring(6, 2) parses to 12.
                        ret = int.Parse(text.Substring(position + special.Length, nNext - position - special.Length));
                    }
                }
            }
            catch
            {
                // A non-numeric value, such as letters between the code and the '#', throws in
                // int.Parse. The catch turns this into -2 and logs a warning, which ends the
                // caller's loop and leaves that code in the text.
                ret = -2;
                Debug.LogWarning("Wrong use of text code: " + special);
            }
            return ret;
        }
        /// <summary>
        /// Evaluates the second number of a special string, e.g. #V:0#.
        /// </summary>
        public static int NextSpecial(ref string text, string special, int startPosition, string end)
        {
            // Variant with a caller-chosen end marker instead of '#'. Unlike the overload above,
            // it matches special ignoring case.
            int ret = -2;
            try
            {
                int position = text.IndexOf(special, startPosition,
                    System.StringComparison.OrdinalIgnoreCase);
                if (position != -1 && position + 1 < text.Length - 1)
                {
                    // The end marker may be longer than one character. Only its first position
                    // matters, because the number ends where the marker begins.
                    int nNext = text.IndexOf(end, position + special.Length,
                        System.StringComparison.OrdinalIgnoreCase);
                    if (nNext != -1)
                    {
                        ret = int.Parse(text.Substring(position + special.Length, nNext - position - special.Length));
                    }
                }
            }
            catch
            {
                ret = -2;
                Debug.LogWarning("Wrong use of text code: " + special);
            }
            return ret;
        }

        /// <summary>
        /// Gets the the second string of a special string, e.g. #V:Speed#.
        /// </summary>
        public static string NextSpecialString(ref string text, string special, int startPosition)
        {
            // String version of NextSpecial. It returns the raw text between special and the next
            // '#', with "" meaning not found, so callers cannot tell an empty segment from a
            // missing code.
            string ret = "";
            try
            {
                int position = text.IndexOf(special, startPosition,
                    System.StringComparison.Ordinal);
                if (position != -1 && position + 1 < text.Length - 1)
                {
                    int nNext = text.IndexOf("#", position + special.Length,
                        System.StringComparison.OrdinalIgnoreCase);
                    if (nNext != -1)
                    {
                        // The segment is neither trimmed nor parsed, so spaces inside it stay part
                        // of the variable name or format string.
                        ret = text.Substring(position + special.Length, nNext - position - special.Length);
                    }
                }
            }
            catch
            {
                ret = "";
                // An exception here comes from the string calls, for example a null text or
                // special, or a startPosition past the end. It is reported as "" together with a
                // warning.
                Debug.LogWarning("Wrong use of text code: " + special);
            }
            return ret;
        }

        /// <summary>
        /// Gets the the second number of a special string, e.g. #V:500#,
        /// with start "[" and end "]".
        /// </summary>
        public static int GetEnclosedInt(ref string text, string start, string end)
        {
            // Searches from index 0 and matches both start and end ignoring case. It returns -2
            // when the start marker, the end marker or a valid integer is missing.
            int ret = -2;
            try
            {
                int position = text.IndexOf(start, 0,
                    System.StringComparison.OrdinalIgnoreCase);
                if (position != -1 && position + 1 < text.Length - 1)
                {
                    int nNext = text.IndexOf(end, position + start.Length,
                        System.StringComparison.OrdinalIgnoreCase);
                    if (nNext != -1)
                    {
                        // Worked case: for "cost [500]" with start "[" and end "]", start is at 5
                        // and end at 9, so Substring(6, 3) parses to 500.
                        ret = int.Parse(text.Substring(position + start.Length, nNext - position - start.Length));
                    }
                }
            }
            catch
            {
                ret = -2;
                Debug.LogWarning("Wrong use of text code: " + start);
            }
            return ret;
        }

        /// <summary>
        /// Gets the text format string.
        /// </summary>
        public static string GetTextFormatString(TextFormat format)
        {
            // Builds the color, shadow and size codes, each closed by '#', followed by the font
            // style code. For colorID 2, shadowColorID 0 and fontSize 14, the numeric parts read
            // "2#", "0#" and "14#".
            return TextCode.TextColor + format.colorID + "#" + TextCode.TextShadow +
                format.shadowColorID + "#" + TextCode.TextSize + format.fontSize + "#" +
                GetFontStyleString(format.fontStyle);
        }

        /// <summary>
        /// Gets the FontStyle String.
        /// </summary>
        public static string GetFontStyleString(FontStyle style)
        {
            // Maps each FontStyle value to its style code by comparison. A value that matches none
            // of the four tests gives "".
            if (style == FontStyle.Normal)
            {
                return TextCode.TextStyle_Normal;
            }
            else if (FontStyle.Bold == style)
            {
                return TextCode.TextStyle_Bold;
            }
            else if (FontStyle.Italic == style)
            {
                return TextCode.TextStyle_Italic;
            }
            else if (FontStyle.BoldAndItalic == style)
            {
                return TextCode.TextStyle_BoldItalic;
            }
            return "";
        }

        /// <summary>
        /// Gets the alignment string.
        /// </summary>
        public static string GetAlignmentString(TextAlignment alignment)
        {
            // Returns the horizontal alignment code for Left, Center or Right. Any other value
            // gives empty text.
            if (alignment == TextAlignment.Left)
            {
                return TextCode.TextAlign_Left;
            }
            else if (TextAlignment.Center == alignment)
            {
                return TextCode.TextAlign_Center;
            }
            else if (TextAlignment.Right == alignment)
            {
                return TextCode.TextAlign_Right;
            }
            return "";
        }

        /// <summary>
        /// Gets the vertical alignment string.
        /// </summary>
        public static string GetVAlignmentString(VerticalTextAlignment vAlignment)
        {
            // Same mapping for vertical alignment: Top, Middle or Bottom, with "" for anything
            // else.
            if (vAlignment == VerticalTextAlignment.Top)
            {
                return TextCode.TextAlign_Top;
            }
            else if (VerticalTextAlignment.Middle == vAlignment)
            {
                return TextCode.TextAlign_Middle;
            }
            else if (VerticalTextAlignment.Bottom == vAlignment)
            {
                return TextCode.TextAlign_Bottom;
            }
            return "";
        }

        /// <summary>
        /// Returns the text for the given number.
        /// Different types, such as letters or numbers.
        /// </summary>
        public static string GetCounter(EnemyCounting counter, int count)
        {
            // Letter counting turns a zero-based count into a sequence of letters drawn from 24
            // characters, starting at char code 65, i.e. "A" to "X". Numbers mode shows count + 1,
            // so the first counted entry reads 1.
            if (EnemyCounting.Letters == counter)
            {
                // tens is the number of full blocks of 24. The recursion passes tens - 1, so the
                // leading letters behave like a digit that starts at A instead of at an empty or
                // zero position.
                int tens = count / 24;
                if (tens > 0)
                {
                    count -= tens * 24;
                    // Worked values: 0 gives "A" and 23 gives "X". 24 has tens 1 and rest 0, so
                    // GetCounter(0) + "A" = "AA"; 25 gives "AB". 48 has tens 2, so GetCounter(1) +
                    // "A" = "BA".
                    return GetCounter(counter, tens - 1) + char.ConvertFromUtf32(count + 65);
                }
                else
                {
                    return char.ConvertFromUtf32(count + 65);
                }
            }
            else if (EnemyCounting.Numbers == counter)
            {
                // The count is shifted by one before formatting, so a zero-based count of 0
                // displays as 1 through the game's integer formatting.
                return ORK.TextDisplaySettings.numberFormatting.FormatInt(count + 1);
            }
            // Any other counting mode yields empty text.
            return "";
        }

        /// <summary>
        /// Adds a space before each upper case letter.
        /// </summary>
        public static string AddSpaceBeforeUpper(string text)
        {
            // Null and empty input both give "", which also keeps the text[0] access below from
            // failing.
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            StringBuilder newText = new StringBuilder();
            // The first character is copied as is, so a leading capital never gets a space in
            // front of it.
            newText.Append(text[0]);
            for (int i = 1; i < text.Length; i++)
            {
                // A space is added only when the previous input character is not already a space,
                // and consecutive capitals are split as well. "MaxHP" becomes "Max H P", and "Max
                // HP" also becomes "Max H P".
                if (char.IsUpper(text[i]) && text[i - 1] != ' ')
                {
                    newText.Append(' ');
                }
                newText.Append(text[i]);
            }
            return newText.ToString();
        }

        /// <summary>
        /// Encloses a given text.
        /// </summary>
        public static string Enclose(string text, string begin, string end)
        {
            // Concatenates begin, text and end in that order: ("x", "[", "]") gives "[x]".
            return new StringBuilder(begin).Append(text).Append(end).ToString();
        }

        /// Gets an enclosed text.
        public static string GetEnclosed(string text, string begin, string end)
        {
            // start skips exactly one character after the first begin, so begin is treated as one
            // character wide. If begin is absent, IndexOf gives -1 and start becomes 0, so the
            // text is read from its beginning.
            int start = text.IndexOf(begin) + 1;
            // The segment ends at the last occurrence of end, not the next one, so nested or
            // repeated markers stay inside the result. When end is absent or lies before start,
            // the result is empty.
            if (text.LastIndexOf(end) - start < 0)
            {
                return "";
            }
            // Worked case: for "(a(b)c)" with "(" and ")", start is 1 and the last ")" is at 6,
            // giving "a(b)c".
            return text.Substring(start, text.LastIndexOf(end) - start);
        }
    }
}
