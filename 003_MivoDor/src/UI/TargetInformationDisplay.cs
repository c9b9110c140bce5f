/*
 * Builds the title and body text shown for a target when an ability or item is selected, by
 * replacing text codes in templates stored one per language. GetTitle fills action codes and, when
 * they are given, combatant and chance codes. GetText requires a combatant and change information
 * and fills combatant, class, level, action, chance and status change codes, handing each block to
 * its own display settings. Both methods finish by letting the combatant's faction replace the
 * faction text codes.
 */
using System;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.UI;

namespace MivoDor.UI
{
    /// <summary>
    /// Settings for the target information text display.
    /// </summary>
    public class TargetInformationDisplay : BaseData
    {

        /// <summary>
        /// Indexed by ORK.Game.Language; only used when useTitle is on.
        /// </summary>
        [ORKEditorHelp("Title", "The title of the box.", "")]
        [ORKEditorInfo(endFoldout = true, expandWidth = true, label = new string[] { 
            "%n = action name, %sn = action short name, %d = action description, %i = action icon", 
            "When using multiple boxes:",
            "%cn = combatant name, %csn = combatant short name, %cd = combatant description, %ci = combatant icon", 
            "%hit = hit chance, %crit = critical chance",
            "%ft0% = faction text 0, %ft1% = faction text 1, ..."})]
        [ORKEditorArray(ORKDataType.Language)]
        [ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
        public string[] title;

        [ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
        [ORKEditorInfo("Title Settings",
            "Optionally show a title in the name box of the used GUI box.\n" +
            "Please note that the combatant text codes are only available when displaying one combatant per GUI box.", "")]
        public bool useTitle = false;

        /// <summary>
        /// The default template for each language shows the combatant name, then the status value
        /// changes on the next line.
        /// </summary>
        [ORKEditorHelp("Target Info Text", "The text used to display target informations when using abilities and items.\n" +
            "Displays status changes that will be caused when using a selected ability or item.", "")]
        [ORKEditorInfo("Target Info Text", "The text used to display target informations when using abilities and items.\n" +
            "Displays status changes that will be caused when using a selected ability or item.", "", endFoldout = true, isTextArea = true,
            label = new string[] { 
                "%n = combatant name, %sn = combatant short name, %d = combatant description, %i = combatant icon", 
                "%cn = class name, %csn = class short name, %cd = class description, %ci = class icon",
                "%lvl = combatant level, %clvl = class level",
                "%an = action name, %asn = action short name, %ad = action description, %ai = action icon",
                "%hit = hit chance, %crit = critical chance",
                "%sv = status value changes, %svc = critical status value changes",
                "%ase = apply status effect list, %asec = critical apply status effect list",
                "%rse = remove status effect list, %rsec = critical remove status effect list",
                "%ft0% = faction text 0, %ft1% = faction text 1, ..."
                })]
        [ORKEditorArray(ORKDataType.Language)]
        public string[] text = ArrayHelper.CreateArray(ORK.Languages.Count, "%n\n%sv");

        /// <summary>
        /// The default shows the chance in place of %1.
        /// </summary>
        [ORKEditorInfo("Hit Chance",
            "Define how the hit chance will be displayed when using the '%hit' text code in the target info text.", 
            "", endFoldout = true)]
        public ChanceDisplay hitChanceDisplay = new ChanceDisplay("Hit Chance: %1");

        [ORKEditorInfo("Critical Chance",
            "Define how the critical chance will be displayed when using the '%crit' text code in the target info text.", 
            "", endFoldout = true)]
        public ChanceDisplay criticalChanceDisplay = new ChanceDisplay("Critical Chance: %1");

        [ORKEditorInfo("Status Value Changes",
            "Define how status value changes will be displayed when using the '%sv' text code in the target info text.",
            "", endFoldout = true)]
        public StatusValueChangeDisplay svChangeDisplay = new StatusValueChangeDisplay();

        [ORKEditorInfo("Critical Status Value Changes",
            "Define how critical status value changes will be displayed when using the '%svc' text code in the target info text.", 
            "", endFoldout = true)]
        public StatusValueChangeDisplay svCritChangeDisplay = new StatusValueChangeDisplay();

        [ORKEditorInfo("Apply Status Effects",
            "Define how status effects that are applied will be displayed when using the '%ase' text code in the target info text.", 
            "", endFoldout = true)]
        public StatusEffectChangeDisplay aseChangeDisplay = new StatusEffectChangeDisplay();

        [ORKEditorInfo("Remove Status Effects",
            "Define how status effects that are removed will be displayed when using the '%rse' text code in the target info text.", 
            "", endFoldout = true)]
        public StatusEffectChangeDisplay rseChangeDisplay = new StatusEffectChangeDisplay();

        [ORKEditorInfo("Critical Apply Status Effects",
            "Define how status effects that are applied by critical hits will be displayed when using the '%asec' text code in the target info text.", 
            "", endFoldout = true)]
        public StatusEffectChangeDisplay aseCritChangeDisplay = new StatusEffectChangeDisplay();

        [ORKEditorInfo("Critical Remove Status Effects",
            "Define how status effects that are removed by critical hits will be displayed when using the '%rsec' text code in the target info text.",
            "", endFoldout = true)]
        public StatusEffectChangeDisplay rseCritChangeDisplay = new StatusEffectChangeDisplay();


        public TargetInformationDisplay()
        {
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        public string GetTitle(Combatant combatant, StatusChangeInformation info, IShortcut shortcut)
        {
            // Returns an empty string when the title is turned off, so callers can always take the
            // result.
            if(!this.useTitle)
            {
                return "";
            }
            // shortcut is used without a null check and must be given. combatant and info may be
            // null: their codes are then replaced with empty strings.
            string result = this.title[ORK.Game.Language]
                    .Replace("%n", shortcut.GetName())
                    .Replace("%sn", shortcut.GetShortName())
                    .Replace("%d", shortcut.GetDescription())
                    .Replace("%i", shortcut.GetIconTextCode())
                    .Replace("%cn", combatant != null ? combatant.GetName() : "")
                    .Replace("%csn", combatant != null ? combatant.GetShortName() : "")
                    .Replace("%cd", combatant != null ? combatant.GetDescription() : "")
                    .Replace("%ci", combatant != null ? combatant.GetIconTextCode() : "")
                    .Replace("%hit", info != null ? this.hitChanceDisplay.GetValueText(
                        info.useHitChance, info.hitChance) : "")
                    .Replace("%crit", info != null ? this.criticalChanceDisplay.GetValueText(
                        info.hasCritical, info.criticalChance) : "");
            // Without a combatant, the faction text codes are left as they are in the result.
            return combatant != null ? combatant.Faction.ReplaceFactionTexts(result) : result;
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        public string GetText(Combatant combatant, StatusChangeInformation info, IShortcut shortcut, bool isBestiary)
        {
            // combatant, info and shortcut are all used without null checks here and must be
            // given.
            Class cclass = combatant.Class.Current;
            // isBestiary stays true only when a bestiary entry exists, is not complete and does
            // not have its status values flag set; the flag is passed on to both status value
            // displays.
            if(isBestiary && (combatant.Bestiary == null || combatant.Bestiary.IsComplete ||
                combatant.Bestiary.status.statusValues))
            {
                isBestiary = false;
            }
            // %svc is replaced before %sv, %asec before %ase and %rsec before %rse, because the
            // shorter code is a prefix of the longer one; in the other order, %svc would become
            // the %sv text followed by a stray c.
            return combatant.Faction.ReplaceFactionTexts(this.text[ORK.Game.Language]
                .Replace("%n", combatant.GetName())
                .Replace("%sn", combatant.GetShortName())
                .Replace("%d", combatant.GetDescription())
                .Replace("%i", combatant.GetIconTextCode())
                .Replace("%cn", cclass.GetName())
                .Replace("%csn", cclass.GetShortName())
                .Replace("%cd", cclass.GetDescription())
                .Replace("%ci", cclass.GetIconTextCode())
                .Replace("%lvl", combatant.Status.LevelFormatted)
                .Replace("%clvl", combatant.Class.LevelFormatted)
                .Replace("%an", shortcut.GetName())
                .Replace("%asn", shortcut.GetShortName())
                .Replace("%ad", shortcut.GetDescription())
                .Replace("%ai", shortcut.GetIconTextCode())
                .Replace("%svc", this.svCritChangeDisplay.GetValueText(combatant, info.criticalStatusValue, isBestiary))
                .Replace("%sv", this.svChangeDisplay.GetValueText(combatant, info.statusValue, isBestiary))
                .Replace("%hit", this.hitChanceDisplay.GetValueText(info.useHitChance, info.hitChance))
                .Replace("%crit", this.criticalChanceDisplay.GetValueText(info.hasCritical, info.criticalChance))
                .Replace("%asec", this.aseCritChangeDisplay.GetValueText(info.criticalApplyStatusEffects))
                .Replace("%rsec", this.rseCritChangeDisplay.GetValueText(info.criticalRemoveStatusEffects))
                .Replace("%ase", this.aseChangeDisplay.GetValueText(info.applyStatusEffects))
                .Replace("%rse", this.rseChangeDisplay.GetValueText(info.removeStatusEffects))
                );
        }
    }
}
