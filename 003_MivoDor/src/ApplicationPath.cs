using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A path, relative to one of the application's folders.
	/// </summary>
	public class ApplicationPath : BaseData
	{
		[ORKEditorHelp("Path Origin", "Select the folder the path is relative to:\n" +
			"- None: The path is used as it is.\n" +
			"- Data Path: The application's data folder.\n" +
			"- Persistent Data Path: The application's persistent data folder.\n" +
			"- Streaming Assets Path: The application's streaming assets folder.\n" +
			"- Temporary Cache Path: The application's temporary cache folder.", "")]
		public ApplicationPathType pathOrigin = ApplicationPathType.PersistentDataPath;

		[ORKEditorHelp("Path", "The path, relative to the path origin.", "")]
		[ORKEditorInfo(expandWidth=true)]
		public string path = "";

		/// <summary>
		/// Creates the path.
		/// </summary>
		public ApplicationPath()
		{
		}

		/// <summary>
		/// Creates the path.
		/// </summary>
		public ApplicationPath(ApplicationPathType pathOrigin, string path)
		{
			this.pathOrigin = pathOrigin;
			this.path = path;
		}

		/// <summary>
		/// Returns the full path, ending with a '/' if not empty.
		/// </summary>
		public string GetPath()
		{
			string origin = "";
			if(ApplicationPathType.DataPath == this.pathOrigin)
			{
				origin = Application.dataPath;
			}
			else if(ApplicationPathType.PersistentDataPath == this.pathOrigin)
			{
				origin = Application.persistentDataPath;
			}
			else if(ApplicationPathType.StreamingAssetsPath == this.pathOrigin)
			{
				origin = Application.streamingAssetsPath;
			}
			else if(ApplicationPathType.TemporaryCachePath == this.pathOrigin)
			{
				origin = Application.temporaryCachePath;
			}
			string result = origin;
			if(this.path != "")
			{
				result = origin != "" ? origin + "/" + this.path : this.path;
			}
			if(result != "" && !result.EndsWith("/"))
			{
				result += "/";
			}
			return result;
		}

		/// <summary>
		/// Returns a short description of the path.
		/// </summary>
		public string GetInfoText()
		{
			return this.pathOrigin.ToString() + (this.path != "" ? "/" + this.path : "");
		}
	}
}
