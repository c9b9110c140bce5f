/*
 * Keeps four lists of attribute and sub-attribute pairs, one for each trait type. They are reached
 * by property or by type through Get. Clear empties the lists but keeps the same list objects, so
 * references handed out earlier stay in use.
 */
using System;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Attribute traits.
	/// </summary>
	public class AttributeTraits
	{
		private List<ID> strength = new List<ID>();
		private List<ID> weakness = new List<ID>();
		private List<ID> immunity = new List<ID>();
		private List<ID> recovery = new List<ID>();
		
		public AttributeTraits()
		{
		}

		public void Clear()
		{
			this.strength.Clear();
			this.weakness.Clear();
			this.immunity.Clear();
			this.recovery.Clear();
		}


		/// <summary>
		/// Returns the live list, not a copy, so callers that add to it change this object. A type
		/// matching none of the four gives null.
		/// </summary>
		public List<ID> Get(AttributeTraitType type)
		{
			if (AttributeTraitType.Strength == type)
			{
				return this.strength;
			}
			else if (AttributeTraitType.Weakness == type)
			{
				return this.weakness;
			}
			else if (AttributeTraitType.Immunity == type)
			{
				return this.immunity;
			}
			else if (AttributeTraitType.Recovery == type)
			{
				return this.recovery;
			}
			return null;
		}

		
		public List<ID> Strength { get { return this.strength; } }
		
		public List<ID> Weakness { get { return this.weakness; } }
		
		public List<ID> Immunity { get { return this.immunity; } }
		
		public List<ID> Recovery { get { return this.recovery; } }


		/// <summary>
		/// A plain pair of attribute and sub-attribute IDs with no equality override, so two
		/// instances with the same numbers are distinct objects.
		/// </summary>
		public class ID
		{
			public int attributeID = 0;
			public int subAttributeID = 0;

			public ID(int attributeID, int subAttributeID)
			{
				this.attributeID = attributeID;
				this.subAttributeID = subAttributeID;
			}
		}
	}
}
