namespace MivoDor
{
	/// <summary>
	/// What a bestiary entry knows about its combatant: status values, equipment, attack and
	/// defence attributes and defence attribute IDs.
	/// </summary>
	public class BestiaryStatus : ISaveData
	{
		/// <summary>
		/// Whether the status values are known.
		/// </summary>
		public bool statusValues = false;

		/// <summary>
		/// Whether the equipment is known.
		/// </summary>
		public bool equipment = false;

		/// <summary>
		/// The known sub-attributes of each attack attribute.
		/// </summary>
		public BestiaryAttribute[] attackAttribute;

		/// <summary>
		/// The known sub-attributes of each defence attribute.
		/// </summary>
		public BestiaryAttribute[] defenceAttribute;

		/// <summary>
		/// The known defence attribute IDs.
		/// </summary>
		public BestiaryAttribute defenceAttributeID;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.BestiaryStatus"/> class.
		/// </summary>
		public BestiaryStatus()
		{
			this.attackAttribute = new BestiaryAttribute[ORK.AttackAttributes.Count];
			for(int i = 0; i < this.attackAttribute.Length; i++)
			{
				this.attackAttribute[i] = new BestiaryAttribute(ORK.AttackAttributes.AttributeCount(i));
			}
			this.defenceAttribute = new BestiaryAttribute[ORK.DefenceAttributes.Count];
			for(int i = 0; i < this.defenceAttribute.Length; i++)
			{
				this.defenceAttribute[i] = new BestiaryAttribute(ORK.DefenceAttributes.AttributeCount(i));
			}
			this.defenceAttributeID = new BestiaryAttribute(ORK.DefenceAttributes.Count);
		}

		/// <summary>
		/// Determines whether everything is known.
		/// </summary>
		public bool IsComplete()
		{
			if(!this.statusValues || !this.equipment || !this.defenceAttributeID.IsComplete())
			{
				return false;
			}
			for(int i = 0; i < this.attackAttribute.Length; i++)
			{
				if(!this.attackAttribute[i].IsComplete())
				{
					return false;
				}
			}
			for(int i = 0; i < this.defenceAttribute.Length; i++)
			{
				if(!this.defenceAttribute[i].IsComplete())
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Sets all attack attributes.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="changed">Set to true if something changed.</param>
		public void SetAllAttackAttributes(bool value, ref bool changed)
		{
			for(int i = 0; i < this.attackAttribute.Length; i++)
			{
				this.attackAttribute[i].SetAll(value, ref changed);
			}
		}

		/// <summary>
		/// Sets all defence attributes.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="changed">Set to true if something changed.</param>
		public void SetAllDefenceAttributes(bool value, ref bool changed)
		{
			for(int i = 0; i < this.defenceAttribute.Length; i++)
			{
				this.defenceAttribute[i].SetAll(value, ref changed);
			}
		}

		/// <summary>
		/// Sets all defence attribute IDs.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="changed">Set to true if something changed.</param>
		public void SetAllDefenceAttributeIDs(bool value, ref bool changed)
		{
			this.defenceAttributeID.SetAll(value, ref changed);
		}

		/// <summary>
		/// Sets a sub-attribute of an attack attribute.
		/// </summary>
		/// <returns><c>true</c> if the value changed.</returns>
		public bool SetAttackAttribute(int attributeID, int subAttributeID, bool value)
		{
			return BestiaryStatus.Set(this.attackAttribute, attributeID, subAttributeID, value);
		}

		/// <summary>
		/// Sets a sub-attribute of a defence attribute.
		/// </summary>
		/// <returns><c>true</c> if the value changed.</returns>
		public bool SetDefenceAttribute(int attributeID, int subAttributeID, bool value)
		{
			return BestiaryStatus.Set(this.defenceAttribute, attributeID, subAttributeID, value);
		}

		private static bool Set(BestiaryAttribute[] list, int attributeID, int subAttributeID, bool value)
		{
			if(attributeID >= 0 && attributeID < list.Length
				&& subAttributeID >= 0 && subAttributeID < list[attributeID].attribute.Length
				&& list[attributeID].attribute[subAttributeID] != value)
			{
				list[attributeID].attribute[subAttributeID] = value;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Saves to a data object.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("statusValues", this.statusValues);
			data.Set("equipment", this.equipment);
			DataObject[] atk = new DataObject[this.attackAttribute.Length];
			for(int i = 0; i < atk.Length; i++)
			{
				atk[i] = this.attackAttribute[i].SaveGame();
			}
			data.Set("attackAttribute", atk);
			DataObject[] def = new DataObject[this.defenceAttribute.Length];
			for(int i = 0; i < def.Length; i++)
			{
				def[i] = this.defenceAttribute[i].SaveGame();
			}
			data.Set("defenceAttribute", def);
			data.Set("defenceAttributeID", this.defenceAttributeID.SaveGame());
			return data;
		}

		/// <summary>
		/// Loads from a data object. Attributes added to the project since saving stay unknown.
		/// </summary>
		/// <param name="data">Data.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				data.Get("statusValues", ref this.statusValues);
				data.Get("equipment", ref this.equipment);
				BestiaryStatus.Load(data.GetFileArray("attackAttribute"), this.attackAttribute);
				BestiaryStatus.Load(data.GetFileArray("defenceAttribute"), this.defenceAttribute);
				BestiaryStatus.Load(data.GetFile("defenceAttributeID"), this.defenceAttributeID);
			}
		}

		private static void Load(DataObject[] data, BestiaryAttribute[] list)
		{
			if(data != null)
			{
				for(int i = 0; i < data.Length && i < list.Length; i++)
				{
					BestiaryStatus.Load(data[i], list[i]);
				}
			}
		}

		private static void Load(DataObject data, BestiaryAttribute attribute)
		{
			BestiaryAttribute loaded = new BestiaryAttribute(0);
			loaded.LoadGame(data);
			if(loaded.attribute != null)
			{
				for(int i = 0; i < loaded.attribute.Length && i < attribute.attribute.Length; i++)
				{
					attribute.attribute[i] = loaded.attribute[i];
				}
			}
		}
	}
}
