namespace MivoDor
{
	/// <summary>
	/// A faction benefit: a sympathy range that changes the shop prices.
	/// </summary>
	public class FactionBenefit : BaseLanguageData
	{
		/// <summary>
		/// The lowest sympathy of the range.
		/// </summary>
		[ORKEditorHelp("Minimum Sympathy", "The sympathy must be at least this value.", "")]
		[ORKEditorInfo("Benefit Settings", "The benefit is used while the sympathy between two factions is within the range.", "")]
		public float minSympathy = 0;

		/// <summary>
		/// The highest sympathy of the range.
		/// </summary>
		[ORKEditorHelp("Maximum Sympathy", "The sympathy must be at most this value.", "")]
		public float maxSympathy = 100;

		/// <summary>
		/// The multiplier of sell prices.
		/// </summary>
		[ORKEditorHelp("Sell Price Modifier", "The sell prices are multiplied by this value.", "")]
		[ORKEditorInfo(separator = true)]
		[ORKEditorLimit(0.0f, false)]
		public float sellMod = 1;

		/// <summary>
		/// The multiplier of buy prices.
		/// </summary>
		[ORKEditorHelp("Buy Price Modifier", "The buy prices are multiplied by this value.", "")]
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLimit(0.0f, false)]
		public float buyMod = 1;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.FactionBenefit"/> class.
		/// </summary>
		public FactionBenefit()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.FactionBenefit"/> class.
		/// </summary>
		/// <param name="name">Name.</param>
		public FactionBenefit(string name) : base(name)
		{
		}

		/// <summary>
		/// Checks whether the sympathy is within the benefit's range.
		/// </summary>
		/// <param name="sympathy">Sympathy.</param>
		public bool InSympathyRange(float sympathy)
		{
			return sympathy >= this.minSympathy && sympathy <= this.maxSympathy;
		}
	}
}
