using System;

namespace MivoDor
{
	/// <summary>
	/// The sympathy this faction has for other factions.
	/// </summary>
	public class FactionSympathy : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.FactionSympathy"/> class.
		/// </summary>
		public FactionSympathy()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.FactionSympathy"/> class.
		/// </summary>
		/// <param name="values">The array of float values.</param>
		public FactionSympathy(float[] values)
			: this()
		{
			// Copies the values, so later changes to the passed array don't affect this instance.
			// The length follows the passed array, not the current faction count.
			this.sympathy = new float[values.Length];
			Array.Copy(values, this.sympathy, this.sympathy.Length);
		}

		/// <summary>
		/// By default there is one entry per faction, sized when the instance is created. Its own
		/// faction's entry is ignored in the game.
		/// </summary>
		[ORKEditorHelpAttribute("Faction Sympathy", "The sympathy this faction will have for other" +
			" factions at the start of a new game." +
			"\nThe sympathy for the faction itself is always 0 and will be ignored in the game.", "")]
		[ORKEditorArrayAttribute(ORKDataType.Float)]
		public float[] sympathy = new float[ORK.Factions.Count];
	}
}
