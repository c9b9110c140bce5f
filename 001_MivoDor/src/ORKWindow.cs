/*
 * Opens the ORK Framework editor window and keeps a static reference to it. Each Init overload
 * first initializes ORK when outside play mode or when it is not yet initialized. It then gets or
 * creates the window, sets its minimum size and shows it.
 */
using UnityEditor;
using UnityEngine;
using MivoDor.Editor;

public sealed class ORKWindow
{
	static ORKEditorWindow instance = null;
	
	#region Init
	/// <summary>
	/// Menu entry with the shortcut Ctrl/Cmd+Alt+O. It loads the project through ORKAssetHelper.
	/// </summary>
	[MenuItem("Window/ORK Framework %&o")]
	static void Init()
	{
		//get init
		if(!EditorApplication.isPlaying || !MivoDor.ORK.Initialized)
		{
			MivoDor.ORK.Initialize(MivoDor.Editor.ORKAssetHelper.LoadORKProject());
		}
		
		instance = EditorWindow.GetWindow<ORKEditorWindow>(false, "ORK Framework", true);
		instance.minSize = new Vector2(600f, 400f);
		instance.Show();
	}
	
	public static void Init(ORKProjectAsset projectAsset)
	{
		//get init
		if(!EditorApplication.isPlaying || !MivoDor.ORK.Initialized)
		{
			// A null asset falls back to the project loaded through ORKAssetHelper.
			if(projectAsset == null)
			{
				MivoDor.ORK.Initialize(MivoDor.Editor.ORKAssetHelper.LoadORKProject());
			}
			else
			{
				MivoDor.ORK.Initialize(projectAsset);
			}
		}
		
		instance = EditorWindow.GetWindow<ORKEditorWindow>(false, "ORK Framework", true);
		instance.minSize = new Vector2(600f, 400f);
		instance.Show();
	}
	
	public static void Init(ORKEventAsset eventAsset)
	{
		//get init
		if(!EditorApplication.isPlaying || !MivoDor.ORK.Initialized)
		{
			MivoDor.ORK.Initialize(MivoDor.Editor.ORKAssetHelper.LoadORKProject());
		}
		
		instance = EditorWindow.GetWindow<ORKEditorWindow>(false, "ORK Framework", true);
		// The event file is loaded into the window before the window is shown.
		instance.LoadEventFile(eventAsset);
		instance.minSize = new Vector2(600f, 400f);
		instance.Show();
	}
	
	public static ORKEditorWindow Instance()
	{
		// Without a held reference, the window is opened through the menu Init first.
		if(instance == null)
		{
			Init();
		}
		return instance;
	}
	
	public static void SetEditorHelp(string helpHeader, string helpText, string helpInfo)
	{
		// The help text is dropped when no window is open.
		if(instance != null)
		{
			instance.helpHeader = helpHeader;
			instance.helpText = helpText;
			instance.helpInfo = helpInfo;
		}
	}
	#endregion
	
	#region ScriptFunctions
	void OnDestroy()
	{
		instance = null;
	}
	#endregion
}
