using UnityEngine;

namespace MivoDor.Events
{
    /// <summary>
    /// Check quest task status next node.
    /// </summary>
	public class CheckQuestTaskStatusNextNode : CheckQuestTaskStatus
	{
		/// <summary>
		/// Hidden in the editor; the step followed for this quest task status check, -1 by default.
		/// </summary>
		[ORKEditorInfo(hide=true)]
		public int next = -1;
		
        public CheckQuestTaskStatusNextNode() : base()
		{
		}

	}

    /// <summary>
    /// Check quest status next node.
    /// </summary>
	public class CheckQuestStatusNextNode : CheckQuestStatus
	{
		/// <summary>
		/// Hidden in the editor; the step followed for this quest status check, -1 by default.
		/// </summary>
		[ORKEditorInfo(hide=true)]
		public int next = -1;
		
        public CheckQuestStatusNextNode() : base()
		{
		}
	}
}
