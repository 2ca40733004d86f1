// Stand-in for Google Play Games: sign-in, achievements, leaderboards and cloud saves, kept as files in CloudFolder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class SignInService
{
	// --account; an empty account is refused
	public static string Account = "player";
	// --cloud
	public static string CloudFolder = "player-cloud";

	// the signed-in account, null until SignIn
	public static string PlayerId { get; private set; }

	static SignInService()
	{
		EngineLoop.OnReset += () => PlayerId = null;
	}

	static bool IsSignedIn
	{
		get { return null != PlayerId; }
	}

	public static bool SignIn()
	{
		if (string.IsNullOrEmpty(Account))
		{
			EngineLoop.Out.WriteLine("SignIn: refused (no account)");
			return false;
		}
		PlayerId = Account;
		EngineLoop.Out.WriteLine("SignIn: signed in as {0}", PlayerId);
		return true;
	}

	static string AchievementFile
	{
		get { return Path.Combine(CloudFolder, "achievements-" + PlayerId + ".txt"); }
	}

	static List<string> Unlocked()
	{
		return File.Exists(AchievementFile) ? new List<string>(File.ReadAllLines(AchievementFile)) : new List<string>();
	}

	public static void UnlockAchievement(string _id)
	{
		if (!IsSignedIn)
			return;
		List<string> list = Unlocked();
		if (list.Contains(_id))
			return;
		Directory.CreateDirectory(CloudFolder);
		File.AppendAllLines(AchievementFile, new[] { _id });
		EngineLoop.Out.WriteLine("Achievement unlocked: {0}", _id);
	}

	public static void ShowAchievements()
	{
		List<string> list = IsSignedIn ? Unlocked() : new List<string>();
		EngineLoop.Out.WriteLine("Achievements of {0}: {1}", PlayerId, list.Count == 0 ? "none unlocked" : list.Count + " unlocked");
		foreach (string id in list)
			EngineLoop.Out.WriteLine("  {0}", id);
	}

	public static void ShowLeaderboards(string[] _boards)
	{
		EngineLoop.Out.WriteLine("Leaderboards ({0}):", _boards.Length);
		foreach (string id in _boards)
			EngineLoop.Out.WriteLine("  {0}: no scores", id);
	}

	static string SaveFile(string _slot)
	{
		return Path.Combine(CloudFolder, "save-" + _slot + ".txt");
	}

	// a cloud call answers after a second of game time, as over the network; the host runs the wait
	public static void SaveGame(MonoBehaviour _host, string _slot, string _data, Action<bool> _done)
	{
		_host.StartCoroutine(Answer(() => _done(Write(_slot, _data))));
	}

	public static void LoadGame(MonoBehaviour _host, string _slot, Action<bool, string, string> _done)
	{
		_host.StartCoroutine(Answer(() =>
		{
			string account, data;
			bool ok = Read(_slot, out account, out data);
			_done(ok, account, data);
		}));
	}

	static IEnumerator Answer(Action _answer)
	{
		yield return new WaitForSeconds(1f);
		_answer();
	}

	// false when not signed in or the write fails
	static bool Write(string _slot, string _data)
	{
		if (!IsSignedIn)
			return false;
		try
		{
			Directory.CreateDirectory(CloudFolder);
			File.WriteAllText(SaveFile(_slot), PlayerId + "\n" + _data);
		}
		catch (IOException)
		{
			return false;
		}
		EngineLoop.Out.WriteLine("Cloud: saved slot {0} as {1} ({2} chars)", _slot, PlayerId, _data.Length);
		return true;
	}

	// false when not signed in or the read fails; _data null when the slot holds no save
	static bool Read(string _slot, out string _account, out string _data)
	{
		_account = null;
		_data = null;
		if (!IsSignedIn)
			return false;
		if (!File.Exists(SaveFile(_slot)))
		{
			EngineLoop.Out.WriteLine("Cloud: slot {0} is empty", _slot);
			return true;
		}
		string text;
		try
		{
			text = File.ReadAllText(SaveFile(_slot));
		}
		catch (IOException)
		{
			return false;
		}
		int cut = text.IndexOf('\n');
		_account = cut < 0 ? text : text.Substring(0, cut);
		_data = cut < 0 ? string.Empty : text.Substring(cut + 1);
		EngineLoop.Out.WriteLine("Cloud: loaded slot {0} written by {1}", _slot, _account);
		return true;
	}
}
