namespace MivoDor
{
	/// <summary>
	/// Game option types.
	/// </summary>
	public enum GameOptionType
	{
		/// <summary>
		/// The custom game option.
		/// </summary>
		Custom,
		/// <summary>
		/// The music volume.
		/// </summary>
		MusicVolume,
		/// <summary>
		/// The sound volume.
		/// </summary>
		SoundVolume,
		/// <summary>
		/// The text speed.
		/// </summary>
		TextSpeed,
		/// <summary>
		/// The random battle chance.
		/// </summary>
		RandomBattleChance,
		/// <summary>
		/// The global volume.
		/// </summary>
		GlobalVolume
	}
}
