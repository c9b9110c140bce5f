using System;
using System.Reflection;

namespace MivoDor
{
	/// <summary>
	/// A plug-in of the project: where its class is found and its settings.
	/// </summary>
	public class PluginSetting : BaseIndexData
	{
		[ORKEditorHelp("Name", "The name of the plug-in.", "")]
		[ORKEditorInfo("Plugin Settings", "The plug-in's class is the class 'Settings' in the namespace, " +
			"found in the DLL or in the project's scripts.", "", expandWidth=true)]
		public string name = "";

		[ORKEditorHelp("Is Script File", "The plug-in is part of the project's scripts instead of a DLL.", "")]
		public bool isScriptFile = false;

		[ORKEditorHelp("DLL Name", "The name of the assembly/DLL holding the plug-in (without '.dll').", "")]
		[ORKEditorInfo(expandWidth=true)]
		[ORKEditorLayout("isScriptFile", false, endCheckGroup=true)]
		public string dllName = "";

		[ORKEditorHelp("Namespace", "The namespace of the plug-in's 'Settings' class.", "")]
		[ORKEditorInfo(expandWidth=true, endFoldout=true, callbackAfter="button:checkplugin")]
		public string nameSpace = "";

		/// <summary>
		/// The plug-in's settings (an instance of its class).
		/// </summary>
		public CorePlugin settings;

		/// <summary>
		/// Creates a plug-in setting.
		/// </summary>
		public PluginSetting()
		{
		}

		/// <summary>
		/// Creates a plug-in setting with a name.
		/// </summary>
		public PluginSetting(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Loads the settings; a plug-in class that couldn't be created from the stored type is
		/// found by DLL and namespace.
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			if(this.settings == null && data != null)
			{
				this.LoadPlugin();
				if(this.settings != null)
				{
					this.settings.SetData(data.GetFile("settings"));
				}
			}
		}

		/// <summary>
		/// Creates the plug-in's settings from its class (the class 'Settings' in the namespace),
		/// keeping the current settings if they already are of that class.
		/// </summary>
		public void LoadPlugin()
		{
			string typeName = this.nameSpace + ".Settings";
			Type type = null;
			if(!this.isScriptFile && this.dllName != "")
			{
				try
				{
					type = Assembly.Load(this.dllName).GetType(typeName);
				}
				catch(Exception)
				{
					type = null;
				}
			}
			if(type == null)
			{
				type = ORKCore.Instance.TypeHandler.GetType(typeName, typeof(CorePlugin));
			}
			if(type != null && typeof(CorePlugin).IsAssignableFrom(type) &&
				(this.settings == null || this.settings.GetType() != type))
			{
				this.settings = (CorePlugin)Activator.CreateInstance(type);
			}
		}
	}
}
