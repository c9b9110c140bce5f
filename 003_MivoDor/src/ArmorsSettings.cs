namespace MivoDor
{
	/// <summary>
	/// Armor settings.
	/// </summary>
	public class ArmorsSettings : BaseLanguageSettings<Armor>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ArmorsSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public ArmorsSettings(ORKProjectAsset project) : base()
		{
			this.LoadProject(project);
			this.SetRealIDs(this.data);
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				return "armors";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.Armor;
			}
		}

		/// <summary>
		/// Gets the names with their type names in front.
		/// </summary>
		/// <returns>The typed names.</returns>
		/// <param name="addIndex">If set to <c>true</c> the index is added.</param>
		public string[] GetTypedNames(bool addIndex)
		{
			return this.GetTypedNames(addIndex, entry => ORK.ItemTypes.GetName(entry.itemType));
		}
	}
}
