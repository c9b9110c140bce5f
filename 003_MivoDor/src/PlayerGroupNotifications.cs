/*
 * Holds the notification settings for a combatant joining and leaving the player group. Each field
 * is a CombatantNotification created with a default text that uses the %n name placeholder. Its
 * editor label lists the other placeholders the text may contain, such as type, class, level and
 * faction texts.
 */
namespace MivoDor
{
	[ORKEditorInfo(collapseChildren = false, variableType = VariableType.Party)]
	public class PlayerGroupNotifications : BaseData
	{
		[ORKEditorInfo("Join Group", "This notification will be displayed when a combatant joins the player group.", "", endFoldout = true,
			label = new string[]{ "%n = name, %sn = short name, %d = description, %i = icon",
			"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
			"%cn = class name, %csn = class short name, %cd = class description, %ci = class icon",
			"%lvl = level, %clvl = class level", "%ft0% = faction text 0, %ft1% = faction text 1, ..."})]
		public CombatantNotification joinGroup = new CombatantNotification("%n joines the group.");
		/// <summary>
		/// Takes the same placeholder set as the join notification; only the default text differs.
		/// </summary>
		[ORKEditorInfo("Leave Group", "This notification will be displayed when a combatant leaves the player group.", "", endFoldout = true,
			label = new string[]{ "%n = name, %sn = short name, %d = description, %i = icon",
			"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
			"%cn = class name, %csn = class short name, %cd = class description, %ci = class icon",
			"%lvl = level, %clvl = class level", "%ft0% = faction text 0, %ft1% = faction text 1, ..."})]
		public CombatantNotification leaveGroup = new CombatantNotification("%n leaves the group.");
	}
}
