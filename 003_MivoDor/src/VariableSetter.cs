namespace MivoDor
{
	/// <summary>
	/// Changes variables of a variable handler (the game variables if none is given).
	/// </summary>
	public class VariableSetter : BaseData
	{
		[ORKEditorArray(false, "Add Variable Change", "Adds a variable change.", "",
			"Remove", "Removes this variable change.", "", isCopy = true, isMove = true, foldout = true,
			foldoutText = new string[] {"Variable Change", "Define the variable that will be changed.", ""})]
		public VariableChange[] change = new VariableChange[0];

		/// <summary>
		/// True if there are variable changes.
		/// </summary>
		public bool HasChanges
		{
			get { return this.change.Length > 0; }
		}

		/// <summary>
		/// Changes the game variables.
		/// </summary>
		public void SetVariables()
		{
			this.SetVariables(ORK.Game.Variables);
		}

		/// <summary>
		/// Changes the variables of the handler.
		/// </summary>
		public void SetVariables(VariableHandler handler)
		{
			for(int i = 0; i < this.change.Length; i++)
			{
				this.change[i].Change(handler);
			}
		}

		/// <summary>
		/// Changes the variables of the handler; the changes use defined values, so the local
		/// variables and selected data of the caller aren't read.
		/// </summary>
		public void SetVariables(VariableHandler handler, VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			this.SetVariables(handler);
		}
	}
}
