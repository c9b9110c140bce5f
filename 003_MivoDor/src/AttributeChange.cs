using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Per-attribute bonus values indexed by sub-attribute ID. A non-zero entry counts as an active
	/// bonus.
	/// </summary>
	public class AttributeChange : ISaveData
	{
		/// <summary>
		/// The bonus to a attribute ID.
		/// </summary>
		public float[] bonus = new float[0];
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.AttributeChange"/> class.
		/// </summary>
		public AttributeChange()
		{}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.AttributeChange"/> class.
		/// </summary>
		/// <param name="size">Size.</param>
		public AttributeChange(int size)
		{
			bonus = new float[size];
		}
		
		/// <summary>
		/// Checks if it has any active bonus.
		/// </summary>
		/// <returns><c>true</c>, if it has any active bonus,
		/// <c>false</c> otherwise.</returns>
		public bool HasBonus()
		{
			for(int i=0; i<this.bonus.Length; i++)
			{
				if(this.bonus[i] != 0)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Creates the attack attribute bonus array.
		/// </summary>
		/// <returns>An attack attribute bonus array.</returns>
		public static AttributeChange[] CreateAttackAttribute()
		{
			// One entry per attack attribute, each sized to that attribute's sub-attribute count,
			// so bonus[i] lines up with sub-attribute i.
			AttributeChange[]
			change = new AttributeChange[ORK.AttackAttributes.Count];
			for(int i=0; i<change.Length; i++)
			{
				change[i] = new AttributeChange(ORK.AttackAttributes.AttributeCount(i));
			}
			return change;
		}
		
		/// <summary>
		/// Creates the defence attribute bonus array.
		/// </summary>
		/// <returns>The defence attribute bonus array.</returns>
		public static AttributeChange[] CreateDefenceAttribute()
		{
			AttributeChange[]
			change = new AttributeChange[ORK.DefenceAttributes.Count];
			for(int i=0; i<change.Length; i++)
			{
				change[i] = new AttributeChange(ORK.DefenceAttributes.AttributeCount(i));
			}
			return change;
		}
		
		/// <summary>
		/// Saves the class.
		/// </summary>
		/// <returns>The saved data file.</returns>
		public DataObject SaveGame()
		{
			DataObject file = new DataObject();			
			file.Set("bonus", this.bonus);
			return file;
		}
		
		/// <summary>
		/// Loads the class with the given data saved in the save function.
		/// </summary>
		/// <param name="data">Data.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				float[] temp = null;
				// Only the overlap is copied: extra saved entries are dropped and extra current
				// entries keep their value. This lets saves survive changes in sub-attribute
				// count.
				data.Get("bonus", out temp);
				if(temp != null)
				{
					for(int i=0; i<temp.Length; i++)
					{
						if(i < this.bonus.Length)
						{
							this.bonus[i] = temp[i];
						}
					}
				}
			}
		}
	}
}
