namespace MivoDor
{
	/// <summary>
	/// Receives the ticks of a choice box.
	/// </summary>
	public interface IChoice : IChoiceSimple
	{
		/// <summary>
		/// Called every tick while the box is focused; returns true if input was used.
		/// </summary>
		bool Tick(GUIBox origin);

		/// <summary>
		/// Called every tick while the box is not focused; returns true if input was used.
		/// </summary>
		bool UnfocusedTick(GUIBox origin);

		/// <summary>
		/// Called every tick while the box is not controlable; returns true if input was used.
		/// </summary>
		bool NotControlableTick(GUIBox origin);
	}
}
