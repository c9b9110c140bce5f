/*
 * Declares a void callback taking a combatant, an int partID and an EquipShortcut.
 */
namespace MivoDor.Combatants
{
	public delegate void EquipmentChanged(Combatant combatant, int partID, EquipShortcut equip);
}
