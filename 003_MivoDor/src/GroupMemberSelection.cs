namespace MivoDor
{
	using System;
	
	/// <summary>
	/// Selects a group member.
	/// </summary>
	public class GroupMemberSelection : BaseData
	{
		[ORKEditorHelp("Member", "Select how the group member will be selected:\n"
		               + "- Combatant: A defined combatant.\n"
		               + "- Leader: The leader of the group.\n"
		               + "- Index: The combatant at a defined index of the group.\n"
		               + "- Offset: The combatant at a defined offset to the used combatant.", "")]
		public GroupMemberSelectionType type = GroupMemberSelectionType.Combatant;

		[ORKEditorHelp("Combatant", "Select the combatant that will be used.\nIf the combatant isn't a member of the group, no combatant is used.", "")]
		[ORKEditorInfo(ORKDataType.Combatant)]
		[ORKEditorLayout("type", GroupMemberSelectionType.Combatant, endCheckGroup=true)]
		public int combatantID = 0;

		[ORKEditorHelp("Member Index", "The index of the group member that will be used.\nUses the leader if the index is outside of the available range.", "")]
		[ORKEditorLayout("type", GroupMemberSelectionType.Index, endCheckGroup=true)]
		public int index = 0;

		[ORKEditorHelp("Member Offset", "The index of the group member that will be used.", "")]
		[ORKEditorLayout("type", GroupMemberSelectionType.Offset, endCheckGroup=true)]
		public int offset = 0;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.GroupMemberSelection"/> class.
		/// </summary>
		public GroupMemberSelection()
		{
		}

		/// <summary>
		/// Gets a battle group member.
		/// </summary>
		/// <returns>The combatant or null if the combatant isn't a member of the group.</returns>
		/// <param name="combatant">Combatant.</param>
		public Combatant GetBattleGroupMember(Combatant combatant)
		{
			// Battle variant: the lookups use the group's battle members and battle leader.
			if (type == GroupMemberSelectionType.Combatant)
			{
				return combatant.Group.GetBattle(this.combatantID);
			}
			else if (GroupMemberSelectionType.Leader == type)
			{
				return combatant.Group.BattleLeader;
			}
			else if (GroupMemberSelectionType.Index == type)
			{
				// The help text says an index out of range falls back to the leader.
				return combatant.Group.BattleMemberAt(this.index);
			}
			else if (GroupMemberSelectionType.Offset == type)
			{
				// true limits the offset lookup to battle members; GetGroupMember below passes
				// false.
				return combatant.Group.GetOffset(combatant, this.offset, true);
			}
			// Null for any selection type not handled above.
			return null;
		}

		/// <summary>
		/// Gets a group member.
		/// </summary>
		/// <returns>The combatant or null if the combatant isn't a member of the group.</returns>
		/// <param name="combatant">Combatant.</param>
		public Combatant GetGroupMember(Combatant combatant)
		{
			// Same selection as above, but over the whole group rather than only battle members.
			if (type == GroupMemberSelectionType.Combatant)
			{
				return combatant.Group.GetMember(this.combatantID);
			}
			else if (GroupMemberSelectionType.Leader == type)
			{
				return combatant.Group.Leader;
			}
			else if (GroupMemberSelectionType.Index == type)
			{
				return combatant.Group.MemberAt(this.index);
			}
			else if (GroupMemberSelectionType.Offset == type)
			{
				return combatant.Group.GetOffset(combatant, this.offset, false);
			}
			return null;
		}
	}
}
