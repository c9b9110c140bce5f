/*
 * Holds the configured display settings for changes to a status value and turns one change into a
 * flying text and a HUD flash. ShowFlyingText picks one of four setting groups from the sign of
 * the change and the critical flag. It can swap in the attack attribute's colors, then shows
 * either a counting number or formatted text on the combatant. ShowBlockFlyingText handles a
 * blocked change separately and reports whether this value's own block text settings are in use.
 */
using UnityEngine;
using System;

namespace MivoDor
{
	/// <summary>
	/// Setting for flying texts and HUD flashes, when a change is made to a status value.
	/// </summary>
	public class StatusValueFlyingTextSettings : BaseData
	{
		/// <summary>
		/// Refresh group, used for positive changes that are not critical, or that are critical
		/// while ownCriticalRefresh is off.
		/// </summary>
		[ORKEditorHelp("Show Flying Text", "Show a refresh flying text.", "")]
		[ORKEditorInfo("Refresh", "The refresh text and HUD flash is displayed when a status value is increased (e.g. healing, increasing strength, etc.).")]
		public bool useAddFlyingText = false;
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("useAddFlyingText", true, endCheckGroup = true, autoInit = true,
			 constTypes = new Type[]{typeof(string)}, constValues=new object[]{"%"})]
		public FlyingTextSettings addText;
		
		[ORKEditorHelp("Use Flash HUD", "The combatant's HUD will flash.", "")]
		[ORKEditorInfo(labelText="Flash HUD", separator=true)]
		public bool addFlashHUD = false;
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("addFlashHUD", true, endCheckGroup = true, autoInit = true)]
		public FadeColorSettings addHUD;
		/// <summary>
		/// When false, critical increases use addText and addHUD instead of critAddText and
		/// critAddHUD.
		/// </summary>
		[ORKEditorHelp("Critical Refresh", "Use different settings for refresh flying texts from a critical hit.\nIf disabled, critical hits will use the default refresh flying text.", "")]
		[ORKEditorInfo("Critical Refresh", "You can optionally display refresh flying texts from critical hits using a different settings.")]
		public bool ownCriticalRefresh = false;
		[ORKEditorHelp("Show Flying Text", "Show a refresh flying text.", "")]
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("ownCriticalRefresh", true)]
		public bool useCritAddFlyingText = false;
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("useCritAddFlyingText", true, endCheckGroup = true, autoInit = true,
			 constTypes = new Type[]{typeof(string)}, constValues=new object[]{"Critical %"})]
		public FlyingTextSettings critAddText;
		
		[ORKEditorHelp("Use Flash HUD", "The combatant's HUD will flash.", "")]
		[ORKEditorInfo(labelText="Flash HUD", separator=true)]
		public bool critAddFlashHUD = false;
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("critAddFlashHUD", true, endCheckGroup = true, endGroups = 2, autoInit = true)]
		public FadeColorSettings critAddHUD;
		
		/// <summary>
		/// Checked only on the default damage path. A zero change counts as damage here because
		/// ShowFlyingText treats every add that is not above zero as a decrease.
		/// </summary>
		[ORKEditorHelp("Ignore 0 Damage", "A damage of 0 (i.e. no real damage) will be ignored, flying texts and HUD flash wont be performed.", "")]
		[ORKEditorInfo("Damage", "The damage text and HUD flash is displayed when a status value is decreased (e.g. damage).")]
		public bool subIgnoreZero = false;
		[ORKEditorHelp("Show Flying Text", "Show a damage flying text.", "")]
		public bool useSubFlyingText = false;
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("useSubFlyingText", true, endCheckGroup = true, autoInit = true,
			 constTypes = new Type[]{typeof(string)}, constValues=new object[]{"%"})]
		public FlyingTextSettings subText;
		
		[ORKEditorHelp("Flash HUD", "The combatant's HUD will flash.", "")]
		[ORKEditorInfo(labelText="Flash HUD", separator=true)]
		public bool subFlashHUD = false;
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("subFlashHUD", true, endCheckGroup = true, autoInit = true)]
		public FadeColorSettings subHUD;
		
		/// <summary>
		/// Used only when the change is critical and ownCriticalDamage is on. The default group's
		/// subIgnoreZero does not apply on that path.
		/// </summary>
		[ORKEditorHelp("Ignore 0 Damage", "A damage of 0 (i.e. no real damage) will be ignored, flying text and HUD flash wont be performed.", "")]
		[ORKEditorInfo("Critical Damage", "You can optionally display damage flying texts from critical hits using a different settings.")]
		public bool critSubIgnoreZero = false;
		[ORKEditorHelp("Critical Damage", "Use different settings for damage flying texts from a critical hit.\nIf disabled, critical hits will use the default damage flying text.", "")]
		public bool ownCriticalDamage = false;
		[ORKEditorHelp("Show Flying Text", "Show a damage flying text.", "")]
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("ownCriticalDamage", true)]
		public bool useCritSubFlyingText = false;
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("useCritSubFlyingText", true, endCheckGroup = true, autoInit = true,
			 constTypes = new Type[]{typeof(string)}, constValues=new object[]{"Critical %"})]
		public FlyingTextSettings critSubText;
		
		[ORKEditorHelp("Flash HUD", "The combatant's HUD will flash.", "")]
		[ORKEditorInfo(labelText="Flash HUD", separator=true)]
		public bool critSubFlashHUD = false;
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("critSubFlashHUD", true, endCheckGroup = true, endGroups = 2, autoInit = true)]
		public FadeColorSettings critSubHUD;
		
		/// <summary>
		/// Read by ShowBlockFlyingText, whose return value reports this flag.
		/// </summary>
		[ORKEditorHelp("Own Block Flying Text", "This status value overrides the default block flying text defined in the battle texts.", "")]
		[ORKEditorInfo("Block", "Optionally override the default block flying text when a change to this status value is blocked.")]
		public bool ownBlockFlyingText = false;
		/// <summary>
		/// Defaults to true, unlike the other show flags, so turning on ownBlockFlyingText shows a
		/// block text unless this is turned off.
		/// </summary>
		[ORKEditorHelp("Show Flying Text", "Show a flying text.", "")]
		[ORKEditorLayout("ownBlockFlyingText", true)]
		public bool useBlockFlyingText = true;
		[ORKEditorInfo(separator = true, endFoldout = true)]
		[ORKEditorLayout("useBlockFlyingText", true, endCheckGroup = true, endGroups = 2, autoInit = true,
			 constTypes = new Type[]{typeof(string)}, constValues=new object[]{"Blocked"})]
		public FlyingTextSettings blockTextSettings;
		
		
		public StatusValueFlyingTextSettings()
		{
			
		}
		
		
		/// <summary>
		/// Shows the feedback for one status value change of the given signed amount on the
		/// combatant. A positive add is an increase, while zero and negative fall through to the
		/// damage branch, so a zero change shows as damage unless the matching ignore-zero flag is
		/// set. The critical groups are used only when isCritical and the matching own-critical
		/// flag are both true. Otherwise the default groups handle critical changes as well.
		/// </summary>
		public void ShowFlyingText(Combatant combatant,
			StatusValueSetting statusValue,
			int add,
			bool isCritical,
			StatusValueChangeSource source)
		{
			// Example: add = 30 with isCritical false uses addText and addHUD. add = 30 with
			// isCritical true but ownCriticalRefresh off uses those same default settings.
			if(add > 0)
			{
				// flying text and flash HUD on add / increase
				if(isCritical && this.ownCriticalRefresh)
				{
					// The flying text needs both its enable flag and a non-null settings object.
					// The HUD flash below is checked on its own, so either can run without the
					// other.
					if(this.useCritAddFlyingText && this.critAddText != null)
					{
						// Attack attribute colors replace the configured ones only when the
						// source, its attack attribute and that attribute's refresh color option
						// are all present. A null source goes straight to the configured format.
						if(source != null
						&& source.attackAttribute != null
						&& source.attackAttribute.ownRefreshColors)
						{
							// The format taken from the text settings gets the attribute's refresh
							// color IDs before it is passed to the show call.
							TextFormat textFormat = this.critAddText.textFormat;
							textFormat.colorID = source.attackAttribute.refreshColorID;
							textFormat.shadowColorID = source.attackAttribute.refreshShadowColorID;
							textFormat.outlineColorID = source.attackAttribute.refreshShadowColorID;
							// countToValue picks between ShowNumber and ShowText. ShowNumber gets
							// the raw amount plus the status value's value format, and ShowText
							// gets the amount already formatted by the status value.
							if(this.critAddText.countToValue)
							{
								this.critAddText.ShowNumber(add, combatant,
									source != null ? source.flyingTextTargetObject : null,
									statusValue, textFormat, statusValue.GetValueFormat());
							}
							else
							{
								this.critAddText.ShowText(statusValue.FormatValue(add), combatant,
									source != null ? source.flyingTextTargetObject : null, statusValue, textFormat);
							}
						}
						else
						{
							// Same choice as above, but no text format is passed.
							if(this.critAddText.countToValue)
							{
								this.critAddText.ShowNumber(add, combatant,
									source != null ? source.flyingTextTargetObject : null,
									statusValue, statusValue.GetValueFormat());
							}
							else
							{
								this.critAddText.ShowText(statusValue.FormatValue(add), combatant,
									source != null ? source.flyingTextTargetObject : null, statusValue);
							}
						}
					}
					// The configured fade colors are started on the combatant's UI as the HUD
					// flash.
					if(this.critAddFlashHUD && this.critAddHUD != null)
					{
						combatant.UI.StartFade(this.critAddHUD, false);
					}
				}
				else
				{
					// Non-critical increases, and critical increases without their own critical
					// settings, use the default refresh group. It makes the same color override
					// and number-or-text choice as the critical path.
					if(this.useAddFlyingText && this.addText != null)
					{
						if(source != null
						&& source.attackAttribute != null
						&& source.attackAttribute.ownRefreshColors)
						{
							TextFormat textFormat = this.addText.textFormat;
							textFormat.colorID = source.attackAttribute.refreshColorID;
							textFormat.shadowColorID = source.attackAttribute.refreshShadowColorID;
							textFormat.outlineColorID = source.attackAttribute.refreshShadowColorID;
							if(this.addText.countToValue)
							{
								this.addText.ShowNumber(add, combatant,
									source != null ? source.flyingTextTargetObject : null,
									statusValue, textFormat, statusValue.GetValueFormat());
							}
							else
							{
								this.addText.ShowText(statusValue.FormatValue(add), combatant,
									source != null ? source.flyingTextTargetObject : null, statusValue, textFormat);
							}
						}
						else
						{
							if(this.addText.countToValue)
							{
								this.addText.ShowNumber(add, combatant,
									source != null ? source.flyingTextTargetObject : null,
									statusValue, statusValue.GetValueFormat());
							}
							else
							{
								this.addText.ShowText(statusValue.FormatValue(add), combatant,
									source != null ? source.flyingTextTargetObject : null, statusValue);
							}
						}
					}
					if(this.addFlashHUD && this.addHUD != null)
					{
						combatant.UI.StartFade(this.addHUD, false);
					}
				}
			}
			else
			{
				// flying text and flash HUD on sub / decrease
				if(isCritical && this.ownCriticalDamage)
				{
					// add < 0 always passes, but add == 0 passes only when critSubIgnoreZero is
					// off. For example, add = 0 with critSubIgnoreZero on skips both the text and
					// the flash.
					if(add < 0 || !this.critSubIgnoreZero)
					{
						if(this.useCritSubFlyingText && this.critSubText != null)
						{
							// Damage checks the attribute's damage color option and uses its
							// damage color IDs rather than the refresh ones.
							if(source != null
							&& source.attackAttribute != null
							&& source.attackAttribute.ownDamageColors)
							{
								TextFormat textFormat = this.critSubText.textFormat;
								textFormat.colorID = source.attackAttribute.damageColorID;
								textFormat.shadowColorID = source.attackAttribute.damageShadowColorID;
								textFormat.outlineColorID = source.attackAttribute.damageShadowColorID;
								if(this.critSubText.countToValue)
								{
									// The amount is negated so damage is shown as a positive
									// number: add = -25 shows 25.
									this.critSubText.ShowNumber(-add, combatant,
										source != null ? source.flyingTextTargetObject : null,
										statusValue, textFormat, statusValue.GetValueFormat());
								}
								else
								{
									// FormatValue also receives the negated amount, so -25 is
									// formatted as 25.
									this.critSubText.ShowText(statusValue.FormatValue(-add), combatant,
										source != null ? source.flyingTextTargetObject : null, statusValue, textFormat);
								}
							}
							else
							{
								if(this.critSubText.countToValue)
								{
									this.critSubText.ShowNumber(-add, combatant,
										source != null ? source.flyingTextTargetObject : null,
										statusValue, statusValue.GetValueFormat());
								}
								else
								{
									this.critSubText.ShowText(statusValue.FormatValue(-add), combatant,
										source != null ? source.flyingTextTargetObject : null, statusValue);
								}
							}
						}
						// The critical damage flash sits inside the ignore-zero check, so a
						// skipped zero change gets no flash either.
						if(this.critSubFlashHUD && this.critSubHUD != null)
						{
							combatant.UI.StartFade(this.critSubHUD, false);
						}
					}
				}
				else
				{
					// The default damage group checks subIgnoreZero, not critSubIgnoreZero, even
					// for a critical change while ownCriticalDamage is off.
					if(add < 0 || !this.subIgnoreZero)
					{
						if(this.useSubFlyingText && this.subText != null)
						{
							if(source != null
							&& source.attackAttribute != null
							&& source.attackAttribute.ownDamageColors)
							{
								TextFormat textFormat = this.subText.textFormat;
								textFormat.colorID = source.attackAttribute.damageColorID;
								textFormat.shadowColorID = source.attackAttribute.damageShadowColorID;
								textFormat.outlineColorID = source.attackAttribute.damageShadowColorID;
								if(this.subText.countToValue)
								{
									this.subText.ShowNumber(-add, combatant,
										source != null ? source.flyingTextTargetObject : null,
										statusValue, textFormat, statusValue.GetValueFormat());
								}
								else
								{
									this.subText.ShowText(statusValue.FormatValue(-add), combatant,
										source != null ? source.flyingTextTargetObject : null, statusValue, textFormat);
								}
							}
							else
							{
								if(this.subText.countToValue)
								{
									this.subText.ShowNumber(-add, combatant,
										source != null ? source.flyingTextTargetObject : null,
										statusValue, statusValue.GetValueFormat());
								}
								else
								{
									this.subText.ShowText(statusValue.FormatValue(-add), combatant,
										source != null ? source.flyingTextTargetObject : null, statusValue);
								}
							}
						}
						// Same flash handling as the critical path, using the default damage fade
						// settings.
						if(this.subFlashHUD && this.subHUD != null)
						{
							combatant.UI.StartFade(this.subHUD, false);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Shows this status value's own block flying text and reports whether the block was
		/// handled here. The return value depends only on ownBlockFlyingText. With it on, true is
		/// returned even if useBlockFlyingText is off or blockTextSettings is null, and in those
		/// cases nothing is shown. With it off, false is returned and nothing is shown.
		/// </summary>
		public bool ShowBlockFlyingText(Combatant combatant,
			GameObject flyingTextTargetObject, IContent content)
		{
			if(this.ownBlockFlyingText)
			{
				if(this.useBlockFlyingText && this.blockTextSettings != null)
				{
					// Only the settings, combatant, target object and content are given here; the
					// text argument is left empty.
					this.blockTextSettings.ShowText("", combatant,
						flyingTextTargetObject, content);
				}
				return true;
			}
			return false;
		}
	}
}
