using ORKPlugin;
using Makinom.Schematics;
using Makinom.Schematics.Nodes;

/// <summary>
/// Integrate Makinom in ORK Framework.
/// </summary>
namespace Makinom.Schematics.Nodes
{
	/// <summary>
	/// Set ORK variables.
	/// </summary>
	[EditorHelp("ORK Set Variables",
	            "Stores Makinom variables into ORK game variables.", "")]
	[NodeInfo("Plugin/ORK Framework")]
	public class ORKSetVariablesNode : BaseSchematicNode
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
		public ORKSetVariable[] variable = new ORKSetVariable[0];
		
		/// <summary>
		/// Executes this ORK schematic node.
		/// </summary>
		/// <param name="schematic">Schematic.</param>
		public override void Execute(Schematic schematic)
		{
			// Runs every transfer in array order, then passes on to the next node. An empty array
			// only finishes the node.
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
			// Lists every transfer entry through its ToString, with a comma between entries.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for(int i = 0; i < this.variable.Length; i++)
			{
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
