using System;

namespace MivoDor
{
	/// <summary>
	/// EnumConverter class.
	/// </summary>
	public static class EnumConverter
	{
		/// <summary>
		/// Converts the value to an ORKDataType and stores it in type.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="value">Value.</param>
		public static void Convert(ref ORKDataType type, object value)
		{
			// If value is none of the four handled enum types, type keeps whatever it held before
			// the call.
			if(value is ItemDropType)
			{
				type = EnumConverter.Convert((ItemDropType)value);
			}
			else if(value is ItemDropTypeSimple)
			{
				type = EnumConverter.Convert((ItemDropTypeSimple)value);
			}
			else if(value is ActionType)
			{
				type = EnumConverter.Convert((ActionType)value);
			}
			else if(value is EquipSet)
			{
				type = EnumConverter.Convert((EquipSet)value);
			}
		}

		/// <summary>
		/// Converts ItemDropType to ORKDataType.
		/// </summary>
		/// <returns>The data type.</returns>
		/// <param name="type">Type.</param>
		public static ORKDataType Convert(ItemDropType type)
		{
			// Each Convert overload returns ORKDataType.None for any value it does not list, so
			// callers must handle None as "no matching data category".
			if(type == ItemDropType.Item)
			{
				return ORKDataType.Item;
			}
			else if(ItemDropType.Weapon == type)
			{
				return ORKDataType.Weapon;
			}
			else if(ItemDropType.Armor == type)
			{
				return ORKDataType.Armor;
			}
			else if(ItemDropType.Currency == type)
			{
				return ORKDataType.Currencies;
			}
			else if(ItemDropType.AIBehaviour == type)
			{
				return ORKDataType.AIBehaviours;
			}
			else if(ItemDropType.AIRuleset == type)
			{
				return ORKDataType.AIRulesets;
			}
			else if(ItemDropType.CraftingRecipe == type)
			{
				return ORKDataType.CraftingRecipes;
			}
			// This covers every value not listed above.
			return ORKDataType.None;
		}

		/// <summary>
		/// Converts the ItemDropTypeSimple to ORKDataType.
		/// </summary>
		/// <returns>The data type.</returns>
		/// <param name="type">Type.</param>
		public static ORKDataType Convert(ItemDropTypeSimple type)
		{
			// Only the four basic drop kinds are mapped here. The AI and crafting entries exist
			// only in ItemDropType.
			if(type == ItemDropTypeSimple.Item)
			{
				return ORKDataType.Item;
			}
			else if(ItemDropTypeSimple.Weapon == type)
			{
				return ORKDataType.Weapon;
			}
			else if(ItemDropTypeSimple.Armor == type)
			{
				return ORKDataType.Armor;
			}
			else if(ItemDropTypeSimple.Currency == type)
			{
				return ORKDataType.Currencies;
			}
			return ORKDataType.None;
		}

		/// <summary>
		/// Converts the ItemDropTypeSimple to ItemDropType.
		/// </summary>
		/// <returns>The item drop type.</returns>
		/// <param name="type">Type.</param>
		public static ItemDropType ConvertFromSimple(ItemDropTypeSimple type)
		{
			if(type == ItemDropTypeSimple.Item)
			{
				return ItemDropType.Item;
			}
			else if(ItemDropTypeSimple.Weapon == type)
			{
				return ItemDropType.Weapon;
			}
			else if(ItemDropTypeSimple.Armor == type)
			{
				return ItemDropType.Armor;
			}
			else if(ItemDropTypeSimple.Currency == type)
			{
				return ItemDropType.Currency;
			}
			// Unlike the ORKDataType conversions, an unlisted value falls back to Item, not None,
			// because ItemDropType is not given a None value here.
			return ItemDropType.Item;
		}

		/// <summary>
		/// Converts ActionType to ORKDataType.
		/// </summary>
		/// <returns>The data type.</returns>
		/// <param name="selection">Selection.</param>
		public static ORKDataType Convert(ActionType selection)
		{
			if(ActionType.Ability == selection)
			{
				return ORKDataType.Ability;
			}
			else if(ActionType.Item == selection)
			{
				return ORKDataType.Item;
			}
			return ORKDataType.None;
		}

		/// <summary>
		/// Convert the EquipSet to ORKDataType.
		/// </summary>
		/// <returns>The data type.</returns>
		/// <param name="equip">Equip.</param>
		public static ORKDataType Convert(EquipSet equip)
		{
			if(EquipSet.Weapon == equip)
			{
				return ORKDataType.Weapon;
			}
			else if(EquipSet.Armor == equip)
			{
				return ORKDataType.Armor;
			}
			return ORKDataType.None;
		}

		/// <summary>
		/// Convert the SimpleOperator to FormulaOperator.
		/// </summary>
		/// <param name="op">Op.</param>
		public static FormulaOperator Convert(SimpleOperator op)
		{
			if(op == SimpleOperator.Add)
			{
				return FormulaOperator.Add;
			}
			else if(SimpleOperator.Sub == op)
			{
				return FormulaOperator.Sub;
			}
			else if(SimpleOperator.Set == op)
			{
				return FormulaOperator.Set;
			}
			// An unlisted operator falls back to Add rather than failing.
			return FormulaOperator.Add;
		}
	}
}
