namespace MivoDor
{
	/// <summary>
	/// The settings of the object variables added to a game object: local or shared by an object
	/// ID, and their initial values.
	/// </summary>
	public class ObjectVariableSetting : BaseData
	{
		[ORKEditorHelp("Local Variables", "The game object uses its own local variables.\n" +
			"If disabled, the variables are shared by all objects with the same object ID.", "")]
		public bool localVariables = false;

		[ORKEditorHelp("Object ID", "The ID the object variables are stored under.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("localVariables", false, endCheckGroup = true)]
		public string objectID = "";

		[ORKEditorHelp("Always Initialize", "The initial variables are set each time the object is created.\n" +
			"If disabled, they're only set when the variables are created.", "")]
		public bool alwaysInitialize = false;

		[ORKEditorInfo(labelText = "Initial Variables")]
		public VariableSetter initialVariables = new VariableSetter();

		/// <summary>
		/// Creates the settings for shared variables.
		/// </summary>
		public ObjectVariableSetting()
		{
		}
	}
}
