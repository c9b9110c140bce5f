using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// The teleports of the project.
	/// </summary>
	public class TeleportsSettings : BaseLanguageSettings<Teleport>
	{
		/// <summary>
		/// Creates the settings with the project's data.
		/// </summary>
		/// <param name="project">The project.</param>
		public TeleportsSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
			this.SetRealIDs();
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get { return "teleports"; }
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get { return ORKDataType.Teleports; }
		}

		/// <summary>
		/// Gets the names with their type names in front.
		/// </summary>
		/// <returns>The typed names.</returns>
		/// <param name="addIndex">If set to <c>true</c> the index is added.</param>
		public string[] GetTypedNames(bool addIndex)
		{
			return this.GetTypedNames(addIndex, entry => ORK.AreaTypes.GetName(entry.typeID));
		}

		/// <summary>
		/// Gets the area types of the teleports below a parent area type.
		/// </summary>
		/// <returns>The area type IDs.</returns>
		/// <param name="parentID">The parent area type (-1 for the root types, -2 for all types).</param>
		/// <param name="showUnavailable">Teleports that aren't available are also used.</param>
		public List<int> GetAreaTypes(int parentID, bool showUnavailable)
		{
			List<int> list = new List<int>();
			for(int i = 0; i < this.data.Length; i++)
			{
				if(showUnavailable || this.data[i].Available())
				{
					ORK.AreaTypes.Get(this.data[i].typeID).AddTypeToList(parentID, ref list);
				}
			}
			return list;
		}

		/// <summary>
		/// Checks if a teleport of an area type exists.
		/// </summary>
		/// <returns><c>true</c> if a teleport exists.</returns>
		/// <param name="subTypes">Teleports of sub types of the area type also count.</param>
		/// <param name="typeID">The area type (negative for any type).</param>
		/// <param name="showUnavailable">Teleports that aren't available also count.</param>
		public bool HasAreaType(bool subTypes, int typeID, bool showUnavailable)
		{
			for(int i = 0; i < this.data.Length; i++)
			{
				if((showUnavailable || this.data[i].Available()) &&
					this.IsType(this.data[i], subTypes, typeID))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Adds the teleports of an area type to a list.
		/// </summary>
		/// <param name="subTypes">Teleports of sub types of the area type are also added.</param>
		/// <param name="typeID">The area type (negative for all teleports).</param>
		/// <param name="showUnavailable">Teleports that aren't available are also added.</param>
		/// <param name="list">The list the teleports are added to.</param>
		public void GetTeleports(bool subTypes, int typeID, bool showUnavailable, ref List<Teleport> list)
		{
			for(int i = 0; i < this.data.Length; i++)
			{
				if((showUnavailable || this.data[i].Available()) &&
					this.IsType(this.data[i], subTypes, typeID) && !list.Contains(this.data[i]))
				{
					list.Add(this.data[i]);
				}
			}
		}

		private bool IsType(Teleport teleport, bool subTypes, int typeID)
		{
			return typeID < 0 || teleport.typeID == typeID ||
				(subTypes && ORK.AreaTypes.Get(teleport.typeID).IsSubTypeOf(typeID));
		}
	}
}
