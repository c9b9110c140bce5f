namespace MivoDor.Events
{
	using System;
	
	using UnityEngine;
	
	using MivoDor;
	
	/// <summary>
	/// Group selection with origins.
	/// </summary>
	public class EventGroupSelection : BaseData
	{
		/// <summary>
		/// The player group id.
		/// </summary>
		[ORKEditorInfo(labelText="Group ID",label=new String[]{
			"Group ID has to be 0 or greater, values below 0 will be set" +
			" to 0.", "Group ID 0 is the default player group." })]
		[ORKEditorLayout("origin", GroupSelectionType.PlayerGroupID,
			endCheckGroup=true,autoInit=true)]
		public EventFloat playerGroupID;
		
		/// <summary>
		/// The combatant.
		/// </summary>
		[ORKEditorInfo(labelText="Group Combatant")]
		[ORKEditorLayout("origin", GroupSelectionType.Combatant,
			endCheckGroup=true,autoInit=true)]
		public EventObjectSetting combatantObject;
		
		/// <summary>
		/// The group selecton origin.
		/// </summary>
		[ORKEditorHelp("Group Origin", "Select which group is used:" +
			"\n- Active Player Group: The currently active player group." +
			"\n- Player Group ID: A defined player group (by group ID)." +
			"\n- Combatant: The group of a defined combatant.", "")]
		public GroupSelectionType origin = GroupSelectionType.ActivePlayerGroup;
		

		/// <summary>
		/// Creates a new instance of the <see cref="EventGroupSelection"/>
		/// class.
		/// </summary>
		public EventGroupSelection()
		{}

		/// <summary>
		/// Gets the group.
		/// </summary>
		/// <param name="baseEvent">The event instance.</param>
		/// <returns></returns>
		public Group GetGroup(BaseEvent baseEvent)
		{
			if (this.origin == GroupSelectionType.ActivePlayerGroup)
			{
				return ORK.Game.ActiveGroup;
			}
			else if (GroupSelectionType.PlayerGroupID == this.origin)
			{
				// The cast truncates toward zero, so 2.7 becomes group 2 and -0.5 becomes 0.
				// Negative values are then clamped to 0, the default player group.
				int groupID=(int)this.playerGroupID.GetValue(baseEvent);
				if (groupID < 0)
				{
					groupID = 0;
				}
				return ORK.Game.PlayerHandler.GetGroup(groupID);
			}
			else if(GroupSelectionType.Combatant == this.origin)
			{
				Combatant combatant =
					this.combatantObject.GetFirstCombatant(baseEvent);
				if (combatant != null)
				{
					return combatant.Group;
				}
			}
			// A new empty Group is returned instead of null when no combatant is found or the
			// origin is unhandled. Changes to it affect no existing group.
			return new Group();
		}

		/**<summary>Get the info text for the group component.</summary>
		 * <returns>The info text for group target component</returns>*/
		public string GetInfoText()
		{
			if (this.origin == GroupSelectionType.ActivePlayerGroup)
			{
				return "ActivePlayerGroup";
			}
			if (GroupSelectionType.PlayerGroupID == this.origin)
			{
				return "PlayerGroupID("+
						this.playerGroupID.GetInfoText() + ")";
			}
			if (GroupSelectionType.Combatant == this.origin)
			{
				return "Combatant("+
						this.combatantObject.GetInfoText()+")";
			}
			// Empty text for any origin not listed above.
			return "";
		}

	}
}
