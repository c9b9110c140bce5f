using MivoDor.Menu.Parts;

namespace MivoDor
{
	/// <summary>
	/// A shortcut that opens a combatant selection to be used on a combatant.
	/// </summary>
	public interface ICallCombatantSelection
	{
		/// <summary>
		/// Calls the combatant selection for the shortcut.
		/// </summary>
		void CallCombatantSelection(BaseMenuPart parent, bool useAction);
	}
}
