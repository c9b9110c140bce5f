namespace MivoDor
{
	/// <summary>
	/// Notifies about a change of a control block.
	/// </summary>
	/// <param name="change">The change of the block count (positive blocks, negative unblocks).</param>
	public delegate void ControlBlockChanged(int change);
}
