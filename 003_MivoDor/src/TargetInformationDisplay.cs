/*
 * Builds the title and body text of a target information box by replacing text codes in
 * per-language templates with data from the shortcut (ability or item), the combatant and a
 * StatusChangeInformation. The editor configures the templates and a set of display objects.
 * GetTitle fills action codes and optional combatant codes. GetText fills combatant, class, level
 * and action codes, and passes hit and critical chance, status value changes and status effect
 * lists to the matching display objects. Both methods pick the template for the current game
 * language by indexing with ORK.Game.Language.
 */
namespace MivoDor
{
	/// <summary>
	/// Information display used to display target informations.
	/// </summary>
	public class TargetInformationDisplay : BaseData
	{
		#region Variables

		/// <summary>
		/// Holds one title template per language, which GetTitle reads at index ORK.Game.Language.
		/// It has no initializer here, and GetTitle only reads it while useTitle is true.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the box.", "")]
		[ORKEditorInfo(endFoldout=true, expandWidth=true, label=new string[]
		{
			"%n = action name, %d = action description, %i = action icon",
			"When using multiple boxes:",
			"%cn = combatant name, %cd = combatant description, %ci = combatant icon",
		})]
		[ORKEditorArray(ORKDataType.Multiline)]
		[ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] title;
		/// <summary>
		/// When this is false, GetTitle returns an empty string and reads neither title nor its
		/// arguments. The combatant codes are filled from the single combatant passed to GetTitle,
		/// which is why they only suit one combatant per box.
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo("Title Settings", 
			"Optionally show a title in the name box of the used GUI box.\n"+
			"Please note that the combatant text codes are only available when displaying one combatant per GUI box.", 
			"")]
		public bool useTitle = false;

		/// <summary>
		/// The default puts the same template in every language slot: the combatant name on the
		/// first line and the status value changes on the second.
		/// </summary>
		[ORKEditorHelp("Target Info Text", "The text used to display target informations when using abilities and items.\n"+
			"Displays status changes that will be caused when using a selected ability or item.", "")]
		[ORKEditorInfo("Target Info Text", 
			"The text used to display target informations when using abilities and items.\n" +
			"Displays status changes that will be caused when using a selected ability or item.", "", endFoldout = true,
			isTextArea = true, label = new[]
			{
				"%n = combatant name, %d = combatant description, %i = combatant icon",
				"%cn = class name, %cd = class description, %ci = class icon",
				"%lvl = combatant level, %clvl = class level", 
				"%an = action name, %ad = action description, %ai = action icon", 
				"%hit = hit chance, %crit = critical chance",
				"%sv = status value changes, %svc = critical status value changes", 
				"%ase = apply status effect list, %asec = critical apply status effect list", 
				"%rse = apply remove effect list, %rsec = critical remove status effect list"
			})]
		[ORKEditorArray(ORKDataType.Multiline)]
		public string[] text = ArrayHelper.CreateArray(ORK.Languages.Count, 
			"%n\n" +
			"%sv");

		/// <summary>
		/// Renders the %hit code from info.useHitChance and info.hitChance. The critical display
		/// below does the same with info.hasCritical and info.criticalChance.
		/// </summary>
		[ORKEditorInfo("Hit Chance", "Define how the hit chance will be displayed when using the '%hit' text code in the target info text.", "", endFoldout=true)]
		public ChanceDisplay hitChanceDisplay = new ChanceDisplay("Hit Chance: %1");
		[ORKEditorInfo("Critical Chance", "Define how the critical chance will be displayed when using the '%crit' text code in the target info text.", "", endFoldout=true)]
		public ChanceDisplay criticalChanceDisplay = new ChanceDisplay("Critical Chance: %1");

		/// <summary>
		/// Receives the combatant, info.HasStatusValueChanges and info.statusValue. The critical
		/// display below gets the critical counterparts of those values from the same info.
		/// </summary>
		[ORKEditorInfo("Status Value Changes", "Define how status value changes will be displayed when using the '%sv' text code in the target info text.", "", endFoldout=true)]
		public StatusValueChangeDisplay svChangeDisplay = new StatusValueChangeDisplay();
		[ORKEditorInfo("Critical Status Value Changes", "Define how critical status value changes will be displayed when using the '%svc' text code in the target info text.", "", endFoldout=true)]
		public StatusValueChangeDisplay svCritChangeDisplay = new StatusValueChangeDisplay();

		/// <summary>
		/// Each status effect display gets only the matching list from info. It receives no
		/// combatant and no has-changes flag, unlike the status value displays.
		/// </summary>
		[ORKEditorInfo("Apply Status Effects", "Define how status effects that are applied will be displayed when using the '%ase' text code in the target info text.", "", endFoldout=true)]
		public StatusEffectChangeDisplay aseChangeDisplay = new StatusEffectChangeDisplay();
		[ORKEditorInfo("Remove Status Effects", "Define how status effects that are removed will be displayed when using the '%rse' text code in the target info text.", "", endFoldout=true)]
		public StatusEffectChangeDisplay rseChangeDisplay = new StatusEffectChangeDisplay();

		[ORKEditorInfo("Critical Apply Status Effects", "Define how status effects that are applied by critical hits will be displayed when using the '%asec' text code in the target info text.", "", endFoldout=true)]
		public StatusEffectChangeDisplay aseCritChangeDisplay = new StatusEffectChangeDisplay();
		[ORKEditorInfo("Critical Remove Status Effects", "Define how status effects that are removed by critical hits will be displayed when using the '%rsec' text code in the target info text.", "", endFoldout=true)]
		public StatusEffectChangeDisplay rseCritChangeDisplay = new StatusEffectChangeDisplay();
		#endregion
		#region Methods
		/// <summary>
		/// Gets the title.
		/// </summary>
		/// <returns>The title</returns>
		/// <param name="combatant">The combatant that is using the hint or <c>null</c>.</param>
		/// <param name="shortcut">The ability or item that will be used.</param>
		public string GetTitle(Combatant combatant, IShortcut shortcut)
		{
			// Replaces the codes in sequence on the current language's template. A null combatant
			// turns %cn, %cd and %ci into empty strings, while the shortcut codes are filled in
			// every case. Example: "%n (%cn)" with a shortcut named "Fire" and a null combatant
			// gives "Fire ()".
			return (this.useTitle)
				? this.title[ORK.Game.Language]
					.Replace("%n", shortcut.GetName())
					.Replace("%d", shortcut.GetDescription())
					.Replace("%i", shortcut.GetIconTextCode())
					.Replace("%cn", (combatant != null) ? combatant.GetName() : "")
					.Replace("%cd", (combatant != null) ? combatant.GetDescription() : "")
					.Replace("%ci", (combatant != null) ? combatant.GetIconTextCode() : "")
				: "";
		}

		/// <summary>
		/// Gets the text.
		/// </summary>
		/// <returns>The text</returns>
		/// <param name="combatant">The combatant that is using the hint or <c>null</c>.</param>
		/// <param name="info">The information on all status value changes that can occur.</param>
		/// <param name="shortcut">The ability or item that will be used.</param>
		public string GetText(Combatant combatant, StatusChangeInformation info, IShortcut shortcut)
		{
			// Looks up the combatant's class by its ClassID; the class supplies the values for
			// %cn, %cd and %ci.
			Class charClass = ORK.Classes.Get(combatant.ClassID);
			// Order matters where one code is a prefix of another: %svc is replaced before %sv,
			// %asec before %ase and %rsec before %rse. Otherwise "%svc" would be read as %sv
			// followed by a literal "c". Codes such as %an, %cn and %clvl don't contain %n or
			// %lvl, so their place relative to those codes doesn't matter. Example: the default
			// "%n\n%sv" for a combatant named "Aria" yields "Aria", a newline, then
			// svChangeDisplay's text.
			return this.text[ORK.Game.Language]
				.Replace("%n", combatant.GetName())
				.Replace("%d", combatant.GetDescription())
				.Replace("%i", combatant.GetIconTextCode())
				.Replace("%cn", charClass.GetName())
				.Replace("%cd", charClass.GetDescription())
				.Replace("%ci", charClass.GetIconTextCode())
				.Replace("%lvl", combatant.Level.ToString())
				.Replace("%clvl", combatant.ClassLevel.ToString())
				.Replace("%an", shortcut.GetName())
				.Replace("%ad", shortcut.GetDescription())
				.Replace("%ai", shortcut.GetIconTextCode())
				.Replace("%svc", this.svCritChangeDisplay.GetValueText(combatant, info.HasCriticalStatusValueChanges, info.criticalStatusValue))
				.Replace("%sv", this.svChangeDisplay.GetValueText(combatant, info.HasStatusValueChanges, info.statusValue))
				.Replace("%hit", this.hitChanceDisplay.GetValueText(info.useHitChance, info.hitChance))
				.Replace("%crit", this.criticalChanceDisplay.GetValueText(info.hasCritical, info.criticalChance))
				.Replace("%asec", this.aseCritChangeDisplay.GetValueText(info.criticalApplyStatusEffects))
				.Replace("%rsec", this.rseCritChangeDisplay.GetValueText(info.criticalRemoveStatusEffects))
				.Replace("%ase", this.aseChangeDisplay.GetValueText(info.applyStatusEffects))
				.Replace("%rse", this.rseChangeDisplay.GetValueText(info.removeStatusEffects));
		}
		#endregion
	}

}
