using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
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

	/// <summary>A player on the data folder dir, past the intro.</summary>
	public static Player Begin(string dir)
	{
		var p = Start("--data", dir, "--cloud", Path.Combine(dir, "cloud"));
		p.Run("wait 3", "tap Intro");
		return p;
	}

	/// <summary>Runs each command and returns what they printed.</summary>
	public static string Run(this Player player, params string[] commands)
	{
		return string.Concat(commands.Select(player.Do));
	}

	/// <summary>Puts a string into the saved game of a data folder, as an earlier play would have left it.</summary>
	public static void Save(string dir, string key, string value)
	{
		string file = Path.Combine(dir, "PlayerPrefs.json");
		JsonObject prefs = File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)).AsObject() : new JsonObject { ["Int"] = new JsonObject(), ["Float"] = new JsonObject(), ["String"] = new JsonObject() };
		prefs["String"][key] = value;
		File.WriteAllText(file, prefs.ToJsonString());
	}

	/// <summary>A player whose saved game holds these currencies (e.g. "Fish", "5000").</summary>
	public static Player Rich(string dir, params string[] currencies)
	{
		for (int i = 0; i + 1 < currencies.Length; i += 2)
			Save(dir, "Currency_" + currencies[i], currencies[i + 1]);
		return Start("--data", dir, "--cloud", Path.Combine(dir, "cloud"));
	}
}
