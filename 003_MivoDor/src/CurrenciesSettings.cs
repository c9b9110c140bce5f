namespace MivoDor
{
	/// <summary>
	/// Currency settings.
	/// </summary>
	public class CurrenciesSettings : BaseLanguageSettings<Currency>
	{
		/// <summary>
		/// The start exchange rate of each currency (index is the currency ID).
		/// </summary>
		[ORKEditorInfo(hide = true)]
		public float[] exchangeRate = new float[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.CurrenciesSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public CurrenciesSettings(ORKProjectAsset project) : base()
		{
			this.LoadProject(project);
			this.SetRealIDs(this.data);

			// each currency has a rate, new ones start at 1
			if(this.exchangeRate.Length != this.data.Length)
			{
				float[] rate = new float[this.data.Length];
				for(int i = 0; i < rate.Length; i++)
				{
					rate[i] = i < this.exchangeRate.Length ? this.exchangeRate[i] : 1;
				}
				this.exchangeRate = rate;
			}
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				return "currencies";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.Currencies;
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
