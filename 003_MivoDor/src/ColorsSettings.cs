using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The colors of the project; the first is the default text color, the second the default
	/// text shadow color.
	/// </summary>
	public class ColorsSettings : BaseSettings
	{
		[ORKEditorInfo(hide=true)]
		public ColorSetting[] data = new ColorSetting[]
		{
			new ColorSetting("Text", Color.white),
			new ColorSetting("Shadow", Color.black)
		};

		/// <summary>
		/// Creates the color settings with the project's data.
		/// </summary>
		/// <param name="project">The project.</param>
		public ColorsSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
			this.SetRealIDs(this.data);
		}

		/// <summary>
		/// The file name of the color settings.
		/// </summary>
		public override string FILENAME
		{
			get { return "colors"; }
		}

		/// <summary>
		/// The data type of the colors.
		/// </summary>
		public override ORKDataType DataType
		{
			get { return ORKDataType.Colors; }
		}

		/// <summary>
		/// Sets the real IDs of the colors.
		/// </summary>
		public override void SetRealIDs()
		{
			this.SetRealIDs(this.data);
		}

		#region Get
		/// <summary>
		/// The number of colors.
		/// </summary>
		public override int Count
		{
			get { return this.data.Length; }
		}

		/// <summary>
		/// Returns the color setting at index, or the first if the index is out of range.
		/// </summary>
		public ColorSetting Get(int index)
		{
			if(index >= 0 && index < this.data.Length)
			{
				return this.data[index];
			}
			return this.data[0];
		}

		/// <summary>
		/// Returns the name of the color at index.
		/// </summary>
		public override string GetName(int index)
		{
			if(index >= 0 && index < this.data.Length)
			{
				return this.data[index].name;
			}
			return "Color(" + index + ") not found";
		}

		/// <summary>
		/// Returns the names of all colors.
		/// </summary>
		public override string[] GetNames(bool addIndex)
		{
			string[] names = new string[this.data.Length];
			for(int i = 0; i < names.Length; i++)
			{
				names[i] = addIndex ? i + ": " + this.data[i].name : this.data[i].name;
			}
			return names;
		}
		#endregion

		#region Editor
		/// <summary>
		/// Adds a new color.
		/// </summary>
		public override int Add()
		{
			return this.AddEntry(ref this.data, new ColorSetting("New", Color.white));
		}

		/// <summary>
		/// Adds a copy of the color at index.
		/// </summary>
		public override int Copy(int index)
		{
			return this.CopyEntry(ref this.data, index);
		}

		/// <summary>
		/// Removes the color at index.
		/// </summary>
		public override void Remove(int index)
		{
			this.RemoveEntry(ref this.data, index);
		}

		/// <summary>
		/// Moves the color at index down (or up).
		/// </summary>
		public override void Move(int index, bool down)
		{
			this.MoveEntry(ref this.data, index, down);
		}
		#endregion
	}
}
