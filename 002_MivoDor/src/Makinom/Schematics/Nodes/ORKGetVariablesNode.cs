using System.Text;
using ORKPlugin;

/// <summary>
/// Schematic Node defintion for getting ORK game variables.
/// </summary>
namespace Makinom.Schematics.Nodes
{
	/// <summary>
	/// Copies ORK variables into Makinom variables, one transfer entry at a time, in array order.
	/// </summary>
	[EditorHelp("ORK Get Variables",
	            "Stores ORK game variables into Makinom variables.", "")]
	[NodeInfo("Plugin/ORK Framework")]
	public class ORKGetVariablesNode : BaseSchematicNode
	{
		/// <summary>
		/// Variable settings of an ORK Framework game variable.
		/// </summary>
		[EditorArray(false, "Add Variable",
		             "Adds a variable that will be transfered.", "",
		             "Remove", "Removes this variable.", "",
		             isCopy=true, isMove=true, foldout=true,
		             foldoutText=new string[]{
			"Variable Transfer",
			"Define the variable settings that will be used" +
			" for the transfer.", ""})]
		public ORKGetVariable[] variable = new ORKGetVariable[0];
		
		/// <summary>
		/// Executes this ORK schematic node.
		/// </summary>
		/// <param name="schematic">Schematic.</param>
		public override void Execute(Makinom.Schematics.Schematic schematic)
		{
			// Transfers run in array order and all of them finish before the next node runs. An
			// empty array simply finishes the node.
			for(int i = 0; i < variable.Length; i++)
			{
				variable[i].Transfer(schematic);
			}
			schematic.NodeFinished(this.next);
		}

		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < this.variable.Length; i++)
			{
				// Entries are separated by a comma, and each entry is written through its
				// ToString.
				if(sb.Length > 0)
					sb.Append(", ");
				sb.Append(this.variable[i]);
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// Gets the color of the node in the schematic editor.
		/// </summary>
		/// <value>The color of the editor.</value>
		public override UnityEngine.Color EditorColor
		{
			get
			{
				return Makinom.Maki.EditorSettings.valueNodeColor;
			}
		}
	}
}
