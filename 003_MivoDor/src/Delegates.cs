/*
 * Declares the namespace's shared callback signatures. Most are void handlers that carry
 * combatants, inventory changes, grid cells, variables or plain values. A few return bool instead,
 * so a caller can use the result as a test. NearestCheck is generic and limited to MonoBehaviour
 * types.
 */
using MivoDor.Behaviours;
using UnityEngine;

namespace MivoDor
{
	public delegate void InventoryAdded(Inventory inventory, IInventoryShortcut shortcut, int quantity, bool showNotification, bool showConsole, bool markNewContent);

	public delegate void InventoryChanged(Inventory inventory, ItemDropType type, int id, int level, int quantity, IInventoryShortcut shortcut, bool showNotification, bool showConsole);

	/// <summary>
	/// The where constraint admits only MonoBehaviour subclasses as T, so a check cannot be built
	/// for plain classes or structs.
	/// </summary>
	public delegate bool NearestCheck<T>(T component) where T : MonoBehaviour;

	public delegate void Notify();

	public delegate void NotifyBool(bool value);

	/// <summary>
	/// Unlike Notify, this returns bool. If several methods are combined into one multicast
	/// instance, invoking it yields only the last method's result.
	/// </summary>
	public delegate bool NotifyCheck();

	public delegate void NotifyCombatant(Combatant combatant);

	public delegate void NotifyCombatantAbilityShortcut(Combatant combatant, AbilityShortcut effect);

	public delegate void NotifyCombatantInt(Combatant combatant, int id);

	public delegate void NotifyCombatantInt2(Combatant combatant, int id, int change);

	public delegate void NotifyCombatantInt2Float(Combatant combatant, int id, int id2, float change);

	public delegate void NotifyCombatantStatusEffect(Combatant combatant, StatusEffect effect);

	public delegate void NotifyFloat(float value);

	public delegate void NotifyGameObject(GameObject gameObject);

	public delegate void NotifyGroup(Group group);

	public delegate void NotifyInt(int value);

	public delegate void NotifyIntString(int value, string value2);

	public delegate void NotifyShortcut(IShortcut shortcut);

	/// <summary>
	/// Carries seven arguments in a fixed order, and every handler must accept all of them, so
	/// adding a parameter changes every subscriber.
	/// </summary>
	public delegate void NotifyStatusValueNotification(Combatant combatant, int id, int change, StatusValueNotificationType type, bool showFlyingText, bool showConsole, StatusValueChangeSource source);

	public delegate void NotifyString(string value);

	public delegate void NotifyString2(string value, string value2);

	public delegate void NotifyVariableChanged(VariableHandler handler, string key);

	/// <summary>
	/// global:: makes the name resolve from the global namespace, so a type of the same name inside
	/// MivoDor cannot shadow it.
	/// </summary>
	public delegate void ORKProjectLoaded(global::ORKProjectAsset projectAsset);

	public delegate void PlayerChanged(Combatant newPlayer, Combatant oldPlayer);

	public delegate void PlayerObjectChanged(GameObject newPlayer, GameObject oldPlayer);

	public delegate void QuestAutoCheck(bool showNotification, bool showConsole);

	public delegate void QuestTaskFinished(int taskID);

	public delegate void QuestionClosed(bool accepted);

	/// <summary>
	/// Same shape as RangeCheckCell below, except that the target is a Combatant rather than a
	/// BattleGridCellComponent; the same multicast rule for bool results applies.
	/// </summary>
	public delegate bool RangeCheck(Combatant user, Combatant target, IVariableSource variableSource);

	public delegate bool RangeCheckCell(Combatant user, BattleGridCellComponent target, IVariableSource variableSource);

	/// <summary>
	/// Takes another delegate as its argument, so a handler receives a Notify that it can keep or
	/// invoke later.
	/// </summary>
	public delegate void RegisterNotify(Notify notify);

	public delegate void SelectGridCell(BattleGridCellComponent cell);

	public delegate void SelectGridCellBool(BattleGridCellComponent cell, bool isHover);

	public delegate void SelectGridDirection(int direction);

	public delegate void UsePathCell(BattleGridCellComponent cell, int direction);
}
