/*
 * Declares small contracts for quantity callbacks, renaming, reuse times, tab and value-input
 * choices, timestamps, cost text and variable sources. It also declares IShortcut, which joins six
 * other interfaces and adds quantity, pricing, use and targeting members.
 */
using System.Collections.Generic;

namespace MivoDor
{
	public interface IQuantityCallback
	{
		void QuantityCallback(IShortcut shortcut, int quantity, QuantitySelectionMode mode);
	}

	public interface IRenameable
	{
		string RenameableName
		{
			get;
			set;
		}

		string RenameableDescription
		{
			get;
			set;
		}
	}

	public interface IReuseTime
	{
		bool IsReuseTime(EndAfter type);

		string GetReuseTimeText(Combatant user, int decimals);

		float GetReuseTime(Combatant user);

		float GetMaxReuseTime(Combatant user);
	}

	/// <summary>
	/// A class implementing IShortcut must also implement every member of the six listed base
	/// interfaces, not only those declared here.
	/// </summary>
	public interface IShortcut : IContent, IContentSimple, ISaveData, CoreIShortcut, IPreviewable, IPortraitContent
	{
		IShortcut GetCopy(int quantity);

		bool IsEqual(IShortcut shortcut);

		int BuyPrice(Combatant user);

		int SellPrice(Combatant user);

		int Quantity
		{
			get;
			set;
		}

		string QuantityFormatted
		{
			get;
		}

		string FormatQuantity(int quantity);

		ShortcutHUDWrapper GetDrag(Combatant user);

		bool IsUseable(UseableIn useIn);

		bool CanUse(Combatant combatant, bool checkTime, bool checkUseCosts);

		bool IsDropable();

		bool Use(Combatant user, List<Combatant> targets, bool useAction);

		List<Combatant> GetPossibleTargets(Combatant user, List<Combatant> available);

		bool CanTarget(Combatant user, Combatant target);
	}

	public interface ITabChoice
	{
		void TabChanged(int index, GUIBox box);
	}

	public interface ITargetRange
	{
		bool IsNoneTarget();

		bool IsSingleTarget();

		bool IsGroupTarget();

		bool ToggleTargetRange();
	}

	public interface ITimestamp
	{
		float Timestamp
		{
			get;
			set;
		}
	}

	public interface IUseCostDisplay
	{
		string GetUseCostText(Combatant user);
	}

	public interface IValueInputChoice
	{
		void ValueInputChanged(int index, GUIBox origin);
	}

	/// <summary>
	/// Pairs a HasVariables flag with the Variables handler; RangeCheck and RangeCheckCell take an
	/// IVariableSource as their third argument.
	/// </summary>
	public interface IVariableSource
	{
		bool HasVariables
		{
			get;
		}

		VariableHandler Variables
		{
			get;
		}
	}
}
