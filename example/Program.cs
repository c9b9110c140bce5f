// The engine's part: loads the project data, starts the game and runs frames (--game),
// or opens the editor window and saves the project (--editor).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using MivoDor;
using MivoDor.Behaviours;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if(args.Length > 0 && args[0] == "--editor")
		{
			return Program.Editor(args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "MivoDor.Example"));
		}
		return Program.Game(args.Length > 1 ? int.Parse(args[1]) : 10);
	}

	/// <summary>
	/// The shipped project data: 003_MivoDor/data, found from the current, the program's or this
	/// source file's folder upwards.
	/// </summary>
	public static string FindData()
	{
		foreach(string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory,
			Path.GetDirectoryName(Program.SourceFile()) })
		{
			for(DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
			{
				string data = Path.Combine(dir.FullName, "003_MivoDor", "data");
				if(Directory.Exists(data))
				{
					return data;
				}
			}
		}
		throw new DirectoryNotFoundException("003_MivoDor/data not found");
	}

	private static string SourceFile([CallerFilePath] string path = "")
	{
		return path;
	}

	/// <summary>
	/// Loads the data files (one per settings file name) into a project asset.
	/// </summary>
	public static ORKProjectAsset LoadProject(string folder)
	{
		ORKProjectAsset project = ScriptableObject.CreateInstance<ORKProjectAsset>();
		project.Version = ORK.VERSION;
		foreach(string file in Directory.GetFiles(folder, "*.xml"))
		{
			string name = Path.GetFileNameWithoutExtension(file);
			project.AddData(name, new ORKDataFile(name, File.ReadAllText(file), false, new UnityEngine.Object[0]));
		}
		return project;
	}

	/// <summary>
	/// Creates the scene object with the game starter (new game on), as a scene would hold it.
	/// </summary>
	public static GameStarter CreateStarter(ORKProjectAsset project)
	{
		GameObject gameObject = new GameObject("ORK Game Starter");
		gameObject.SetActive(false);
		GameStarter starter = gameObject.AddComponent<GameStarter>();
		starter.project = project;
		starter.startGame = true;
		gameObject.SetActive(true);
		return starter;
	}

	private static int Game(int frames)
	{
		// the scripting framework starts next to the game with its plug-in for the runtime
		Makinom.Maki.Initialize(new ORKPlugin.Settings { forwardBlockPlayer = true, forwardBlockCamera = true });
		Program.CreateStarter(Program.LoadProject(Program.FindData()));
		for(int i = 0; i < frames; i++)
		{
			Host.Frame(1.0f / 60.0f);
		}

		Group group = ORK.Game.ActiveGroup;
		Console.WriteLine("Game running: " + ORK.Game.Running);
		Console.WriteLine("Player group (" + group.Size + " member" + (group.Size == 1 ? "" : "s") + "):");
		List<Combatant> members = group.GetGroup();
		for(int i = 0; i < members.Count; i++)
		{
			Console.WriteLine("  " + members[i].GetName() + " (level " + members[i].Level + ")");
		}
		Combatant leader = group.Leader;
		Console.WriteLine("Leader: " + (leader != null ? leader.GetName() : "none"));
		if(leader != null)
		{
			Console.WriteLine("Inventory:");
			List<IShortcut> items = new List<IShortcut>();
			leader.Inventory.GetAll(true, false, true, true, true, false, false, false, -1, false, ref items);
			for(int i = 0; i < items.Count; i++)
			{
				Console.WriteLine("  " + items[i].GetName() + " x" + items[i].Quantity);
			}
			Console.WriteLine("Abilities:");
			List<AbilityShortcut> abilities = leader.Abilities.GetAll();
			for(int i = 0; i < abilities.Count; i++)
			{
				Console.WriteLine("  " + abilities[i].GetName());
			}
			Console.WriteLine("Status values:");
			for(int i = 0; i < ORK.StatusValues.Count; i++)
			{
				Console.WriteLine("  " + ORK.StatusValues.GetName(i) + ": " + leader.Status[i].GetValue());
			}
		}
		return 0;
	}

	private static int Editor(string folder)
	{
		// the engine's editor: assets under the folder, not playing
		Host.SetPlaying(false);
		Directory.CreateDirectory(folder);
		Directory.SetCurrentDirectory(folder);
		UnityEditor.AssetDatabase.Root = folder;
		if(UnityEditor.AssetDatabase.LoadAssetAtPath(ORK.PROJECT_PATH, typeof(ORKProjectAsset)) == null)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, ORK.PROJECT_PATH)));
			UnityEditor.AssetDatabase.CreateAsset(Program.LoadProject(Program.FindData()), ORK.PROJECT_PATH);
		}

		// the menu item opens the window, then each section's tabs are drawn once
		typeof(ORKWindow).GetMethod("Init", BindingFlags.Static | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(null, null);
		MivoDor.Editor.ORKEditorWindow window = ORKWindow.Instance();
		int tabs = 0;
		for(int i = 0; i < window.Sections.Length; i++)
		{
			window.section = i;
			for(int j = 0; j < window.Sections[i].TABS.Length; j++)
			{
				window.Sections[i].SetIndex(j);
				window.OnGUI();
				tabs++;
			}
		}
		MivoDor.Editor.ORKAssetHelper.SaveORKProject(true);
		Console.WriteLine("Editor window: " + window.titleContent.text + ", " + tabs + " tabs drawn");
		Console.WriteLine("Project saved: " + Path.Combine(folder, ORK.PROJECT_PATH));
		return 0;
	}
}
