using System.Text;
using MivoDor.Events;
using Makinom;
using MakinomPlugin;

/// <summary>
/// ORK event step defintion for setting Makinom variables.
/// </summary>
namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Copies ORK game variables into Makinom variables in array order, then passes on to the next
	/// step.
	/// </summary>
	[ORKEditorHelp("Makinom Set Variables",
	               "Stores ORK game variables into Makinom variables.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Plugin/Makinom")]
	public class MakinomSetVariablesStep : BaseEventStep
	{
		/// <summary>
		/// Variable settings of an Makinom game variable.
		/// </summary>
		[ORKEditorArray(false, "Add Variable", "Adds a variable that will be transfered.", "",
		                "Remove", "Removes this variable.", "",
		                isCopy=true, isMove=true, foldout=true,
		                foldoutText=new string[]{
				"Variable Transfer",
				"Define the variable settings that will be used for the transfer.", ""
			})]
		public MakinomSetVariable[] variable = new MakinomSetVariable[0];
		
		/// <summary>
		/// Executes this ORK event step.
		/// </summary>
		/// <param name="baseEvent">Game event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// Every transfer runs in array order before the step finishes. An empty array only
			// finishes the step.
			for(int i = 0; i < variable.Length; i++)
			{
				variable[i].Transfer(baseEvent);
			}
			baseEvent.StepFinished(this.next);
		}

		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			// Each entry is written through its ToString, with a comma between entries.
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < this.variable.Length; i++)
			{
				if(sb.Length > 0)
					sb.Append(", ");
				sb.Append(this.variable[i]);
			}
			return sb.ToString();
		}
	}
}
