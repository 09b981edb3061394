using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Boots the start's own scenes on the engine stand-in and plays typed commands, as `dotnet run` does.
public static class Play
{
	public static readonly string Prefs = Path.Combine(Path.GetTempPath(), "claw-tests-" + System.Environment.ProcessId + ".prefs");

	// A fresh install: no save file.
	public static void NewGame()
	{
		File.Delete(Prefs);
		Boot();
	}

	// Starts the program again on the save file as it stands.
	public static void Boot()
	{
		Engine.Reset();
		Engine.PrefsPath = Prefs;
		Engine.Out = new StringWriter();
		Program.RegistScenes();
		Run("load Init", "wait 1");
	}

	public static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Engine.Execute(command);
		}
	}

	// True when the last frame drew a line that starts with the given text.
	public static bool Drew(string line)
	{
		return Engine.Drawn.Any(d => d.StartsWith(line));
	}

	public static bool Heard(string sound)
	{
		return Engine.Played.Contains("play " + sound);
	}

	// Title -> MainGame, a coin dropped: the claw waits for the arrows.
	public static void StartGame()
	{
		Run("press TITLE_BUTTON_START", "wait 4");
	}
}
