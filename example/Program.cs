// The engine's part: loads the project data, starts the game and runs frames (--game),
// or opens the editor window and saves the project (--editor).
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Console.WriteLine("nothing to start yet");
		return 0;
	}
}
