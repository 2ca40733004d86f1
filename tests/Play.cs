using System;
using System.IO;
using System.Linq;
using UnityPlayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the player's scene on a fresh data folder and runs commands as a person types them.
/// </summary>
public static class Play
{
	public static string NewFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "cat-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>A player on a new data folder (or on the one given with --data), with its cloud beside it.</summary>
	public static Player Start(params string[] args)
	{
		if (!args.Contains("--data"))
		{
			string dir = NewFolder();
			args = args.Concat(new[] { "--data", dir, "--cloud", Path.Combine(dir, "cloud") }).ToArray();
		}
		return new Player(args);
	}

	/// <summary>Runs each command and returns what they printed.</summary>
	public static string Run(this Player player, params string[] commands)
	{
		return string.Concat(commands.Select(player.Do));
	}
}
