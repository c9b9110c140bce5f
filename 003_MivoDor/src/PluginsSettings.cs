using System;

namespace MivoDor
{
	/// <summary>
	/// The plug-ins of the project.
	/// </summary>
	public class PluginsSettings : BaseSettings
	{
		[ORKEditorInfo(hide=true)]
		public PluginSetting[] data = new PluginSetting[0];

		/// <summary>
		/// Creates the plug-in settings with the project's data.
		/// </summary>
		/// <param name="project">The project.</param>
		public PluginsSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
			this.SetRealIDs(this.data);
		}

		/// <summary>
		/// The file name of the plug-in settings.
		/// </summary>
		public override string FILENAME
		{
			get { return "plugins"; }
		}

		/// <summary>
		/// The data type of the plug-ins.
		/// </summary>
		public override ORKDataType DataType
		{
			get { return ORKDataType.Plugins; }
		}

		/// <summary>
		/// Sets the real IDs of the plug-ins.
		/// </summary>
		public override void SetRealIDs()
		{
			this.SetRealIDs(this.data);
		}

		#region Get
		/// <summary>
		/// The number of plug-ins.
		/// </summary>
		public override int Count
		{
			get { return this.data.Length; }
		}

		/// <summary>
		/// Returns the plug-in at index, or the first if the index is out of range.
		/// </summary>
		public PluginSetting Get(int index)
		{
			if(index >= 0 && index < this.data.Length)
			{
				return this.data[index];
			}
			return this.data.Length > 0 ? this.data[0] : null;
		}

		/// <summary>
		/// Returns the settings of the plug-in of the type, or null.
		/// </summary>
		/// <param name="type">The plug-in's settings type.</param>
		public CorePlugin Get(Type type)
		{
			for(int i = 0; i < this.data.Length; i++)
			{
				if(this.data[i].settings != null && type == this.data[i].settings.GetType())
				{
					return this.data[i].settings;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the name of the plug-in at index.
		/// </summary>
		public override string GetName(int index)
		{
			if(index >= 0 && index < this.data.Length)
			{
				return this.data[index].name;
			}
			return "Plugin(" + index + ") not found";
		}

		/// <summary>
		/// Returns the names of all plug-ins.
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
		/// Adds a new plug-in.
		/// </summary>
		public override int Add()
		{
			return this.AddEntry(ref this.data, new PluginSetting("New"));
		}

		/// <summary>
		/// Adds a copy of the plug-in at index.
		/// </summary>
		public override int Copy(int index)
		{
			return this.CopyEntry(ref this.data, index);
		}

		/// <summary>
		/// Removes the plug-in at index.
		/// </summary>
		public override void Remove(int index)
		{
			this.RemoveEntry(ref this.data, index);
		}

		/// <summary>
		/// Moves the plug-in at index down (or up).
		/// </summary>
		public override void Move(int index, bool down)
		{
			this.MoveEntry(ref this.data, index, down);
		}
		#endregion

		#region Plugin calls
		/// <summary>
		/// Tells each plug-in that ORK was initialized.
		/// </summary>
		public void OnInitializeORK()
		{
			for(int i = 0; i < this.data.Length; i++)
			{
				if(this.data[i].settings != null)
				{
					this.data[i].settings.OnInitializeORK();
				}
			}
		}

		/// <summary>
		/// Registers each plug-in's frame, GUI and scene calls with the core.
		/// </summary>
		public void Register()
		{
			for(int i = 0; i < this.data.Length; i++)
			{
				if(this.data[i].settings != null)
				{
					ORKCore.Instance.Tick += this.data[i].settings.Tick;
					ORKCore.Instance.GUITick += this.data[i].settings.GUITick;
					ORKCore.Instance.SceneLoaded += this.data[i].settings.SceneLoaded;
				}
			}
		}

		/// <summary>
		/// Tells each plug-in that a new game starts.
		/// </summary>
		public void OnNewGame()
		{
			for(int i = 0; i < this.data.Length; i++)
			{
				if(this.data[i].settings != null)
				{
					this.data[i].settings.OnNewGame();
				}
			}
		}

		/// <summary>
		/// Tells each plug-in that a game is loaded.
		/// </summary>
		public void OnLoadGame()
		{
			for(int i = 0; i < this.data.Length; i++)
			{
				if(this.data[i].settings != null)
				{
					this.data[i].settings.OnLoadGame();
				}
			}
		}
		#endregion
	}
}
