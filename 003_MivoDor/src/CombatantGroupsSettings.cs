/*
 * Keeps combatant groups in a plain array and provides list operations over it: naming, adding,
 * copying, removing and reordering. Each add, remove or move is followed by a DataHelper
 * notification tagged with the CombatantGroups type, and remove and move also pass the affected
 * index. The constructor loads the project before calling SetRealIDs on the resulting array.
 */
using System;

namespace MivoDor
{
	public class CombatantGroupsSettings : BaseSettings
	{
		/// <summary>
		/// Starts with one entry, which is the entry Get falls back to for an invalid index.
		/// </summary>
		public CombatantGroup[] data = new CombatantGroup[]{new CombatantGroup("Default Group")};
		
		
		public CombatantGroupsSettings(ORKProjectAsset project) : base()
		{
			this.LoadProject(project);
			BaseIndexData[] clb = this.data;
			this.SetRealIDs(clb);
		}
		
		public override void SetRealIDs()
		{
			BaseIndexData[] clb = this.data;
			base.SetRealIDs(clb);
		}

		
		public override string FILENAME
		{
			get
			{
				return "combatantGroups";
			}
		}
		
		
		public override string GetName(int index)
		{
			if (index >= 0 && index < this.data.Length)
			{
				return this.data[index].name;
			}
			else
			{
				// An out-of-range index gives a readable placeholder instead of throwing: index 5
				// with 3 groups returns "CombatantGroup(5) not found".
				return "CombatantGroup(" + index + ") not found";
			}
		}
		
		public override string[] GetNames(bool addIndex)
		{
			string[] aa = new string[this.data.Length];
			for (int i = 0; i < aa.Length; i++)
			{
				if (addIndex)
				{
					// For example, entry 2 named "Boss" becomes "2: Boss".
					aa[i] = i + ": " + this.data[i].name;
				}
				else
				{
					aa[i] = this.data[i].name;
				}
			}
			return aa;
		}
		
		
		public override int Count
		{
			get
			{
				return this.data.Length;
			}
		}
		
		public override int Add()
		{
			ArrayHelper.Add(ref this.data, new CombatantGroup("New"));
			DataHelper.Added(ORKDataType.CombatantGroups);
			// The new group is appended, so its index is the last position in the array.
			return (this.data.Length - 1);
		}
		
		public override int Copy(int index)
		{
			ArrayHelper.Add(ref this.data, this.GetCopy(index));
			DataHelper.Added(ORKDataType.CombatantGroups);
			return (this.data.Length - 1);
		}
		
		public CombatantGroup GetCopy(int index)
		{
			// An invalid index returns a new, unfilled group rather than null; a valid index fills
			// it from the source through GetData and SetData.
			CombatantGroup cg = new CombatantGroup();
			if (index >= 0 && index < this.data.Length)
			{
				cg.SetData(this.data[index].GetData());
			}
			return cg;
		}
		
		public override void Remove(int index)
		{
			ArrayHelper.RemoveAt(ref this.data, index);
			DataHelper.Removed(ORKDataType.CombatantGroups, index);
		}

		
		public CombatantGroup Get(int index)
		{
			if (index >= 0 && index < this.Count)
			{
				return this.data[index];
			}
			// Any invalid index falls back to the first group.
			return this.data[0];
		}
		
		public override void Move(int index, bool down)
		{
			if (down)
			{
				ArrayHelper.MoveDown(ref this.data, index);
			}
			else
			{
				ArrayHelper.MoveUp(ref this.data, index);
			}
			DataHelper.Moved(ORKDataType.CombatantGroups, down, index);
		}
	}
}
