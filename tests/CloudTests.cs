/*
 * Exercises the option window's cloud features (account sign-in, save, load, achievements and
 * leaderboards) against a cloud folder inside each test's data folder. Options starts a player on
 * that folder with any extra arguments and opens the option popup. Load confirms a cloud load and
 * returns the popup stack after the network wait. The tests check that save and load raise the
 * network curtain, that signed-out taps only attempt sign-in, that a refused load leaves the game
 * as it was, and that a successful load replaces local island data.
 */
using System.IO;
using System.Linq;
using UnityPlayer;
using Xunit;

public class CloudTests
{
	// 옵션창을 연 플레이어.
	static Player Options(string _dir, params string[] _args)
	{
		// Extra arguments such as --account are appended after the data and cloud paths.
		var p = Play.Start(new[] { "--data", _dir, "--cloud", _dir + "/cloud" }.Concat(_args).ToArray());
		p.Run("wait 3", "tap Intro", "tap Island_Menu/option");
		return p;
	}

	static string Load(Player _p)
	{
		_p.Run("tap PopUpOption OnClick_Load", "tap PopUpBox OnClick_Yes");
		// The 1.1 s wait lets the cloud reply and its popup arrive before PopUpMgr is read.
		return _p.Run("wait 1.1", "show PopUpMgr");
	}

	[Fact]
	public void OptionsRemotePart()
	{
		string dir = Play.NewFolder();
		Play.Save(dir, "Currency_Fish", "5000");
		var p = Options(dir);
		Assert.Contains("signed in as player", p.Do("tap PopUpOption OnClick_ConnectAccount"));
		p.Do("tap PopUpOption OnClick_Save");
		// The curtain covers the save until the cloud write finishes about a second later.
		Assert.Contains("NetworkCurtain", p.Do("show TimeManager"));
		Assert.Contains("Cloud: saved slot GameSave as player", p.Do("wait 1.1"));
		Assert.DoesNotContain("NetworkCurtain", p.Do("show TimeManager"));
		Assert.Contains("Saved to the cloud.", p.Do("show PopUpBox"));
		// Buying plot 4 after saving spends 300 fish, leaving 4,700, so the load can be seen to
		// undo it.
		p.Run("tap PopUpBox OnClick_Yes", "tap Ground#4 OnClick_Buy");
		Assert.Contains("Fish \"4,700\"", p.Do("show Game_Menu/Fish"));

		// 불러오기는 먼저 묻고, 확인 뒤에 막을 친다.
		Assert.Contains("Progress on this device will be replaced", p.Run("tap PopUpOption OnClick_Load", "show PopUpBox"));
		p.Do("tap PopUpBox OnClick_Yes");
		Assert.Contains("NetworkCurtain", p.Do("show TimeManager"));
		// The load closes both popups and restores the saved 5,000 fish and the unbought plot 4.
		// Ground#5, which that purchase opened, no longer exists.
		string after = p.Run("wait 1.1", "show PopUpMgr");
		Assert.DoesNotContain("PopUpBox", after);
		Assert.DoesNotContain("PopUpOption", after);
		Assert.Contains("Fish \"5,000\"", p.Do("show Game_Menu/Fish"));
		Assert.Contains("Sand_Ground_Purchasable", p.Do("show Ground#4"));
		Assert.Contains("no active object", p.Do("show Ground#5"));
	}

	[Fact]
	public void SignedOutTapsOnlyStartSignIn()
	{
		string dir = Play.NewFolder();
		// An empty --account makes every sign-in attempt refuse.
		var p = Options(dir, "--account", "");
		foreach (string b in new[] { "Save", "Load", "Leaderboard", "Achievement", "ConnectAccount" })
		{
			// For each of the five buttons, the last output line is the refused sign-in, so no
			// button goes on to its own action.
			Assert.Equal("SignIn: refused (no account)", p.Do("tap PopUpOption OnClick_" + b).Trim().Split('\n')[^1]);
		}
		Assert.DoesNotContain("PopUpBox", p.Run("wait 1.1", "show PopUpMgr"));
		Assert.DoesNotContain("NetworkCurtain", p.Do("show TimeManager"));

		// 로그인만 하고 저장은 하지 않는다: 다시 눌러야 한다.
		p.Do("quit");
		// After restarting with the default account, the first Save tap only signs in: nothing is
		// written and no cloud folder is created.
		p = Options(dir);
		Assert.Contains("signed in as player", p.Do("tap PopUpOption OnClick_Save"));
		Assert.DoesNotContain("Cloud:", p.Do("wait 1.1"));
		Assert.DoesNotContain("PopUpBox", p.Do("show PopUpMgr"));
		Assert.False(Directory.Exists(dir + "/cloud"));
	}

	[Fact]
	public void LoadFailuresSayWhyAndKeepTheGame()
	{
		string dir = Play.NewFolder();
		Play.Save(dir, "Currency_Fish", "700");
		var p = Options(dir);
		p.Do("tap PopUpOption OnClick_ConnectAccount");
		// 닫기는 아무 것도 하지 않는다.
		p.Run("tap PopUpOption OnClick_Load", "tap PopUpBox OnClick_No");
		Assert.DoesNotContain("Cloud:", p.Do("wait 1.1"));
		// With no cloud save yet, a confirmed load reports No saved data.
		Assert.Contains("No saved data.", Load(p));
		p.Run("tap PopUpBox OnClick_Yes", "tap PopUpOption OnClick_Save", "wait 1.1", "tap PopUpBox OnClick_Yes", "quit");

		// A second account buys plot 4 (700 → 400 fish) and tries to load the first account's
		// save. The load is refused, the option popup stays open and the fish are unchanged.
		p = Options(dir, "--account", "other");
		p.Run("tap PopUpOption OnClick_ConnectAccount", "tap Ground#4 OnClick_Buy");
		string box = Load(p);
		Assert.Contains("This save belongs to another account.", box);
		Assert.Contains("PopUpOption", box);
		Assert.Contains("Fish \"400\"", p.Do("show Game_Menu/Fish"));
	}

	[Fact]
	public void LoadBringsBackTheSavedIsland()
	{
		string dir = Play.NewFolder();
		var p = Options(dir);
		// The cloud save holds only Sand, and Whale land is written locally after it, so the cloud
		// copy lacks Whale.
		p.Run("tap PopUpOption OnClick_ConnectAccount", "tap PopUpOption OnClick_Save", "wait 1.1", "quit");
		Play.Save(dir, "LandInfo_Whale", MapTests.TwoPlots);
		p = Options(dir);
		p.Run("tap PopUpOption OnClick_ConnectAccount", "tap PopUpOption OnClick_No");
		p.Run("tap Island_Menu/map", "tap Whale OnClick_Move", "wait 3");
		Assert.Contains("BG_Whale", p.Do("show BG"));

		p.Do("tap Island_Menu/option");
		// Loading returns to Sand with its background, altar, unbought plot 4 and cats.
		Load(p);
		Assert.Contains("texture=BG_Sand", p.Do("show BG"));
		Assert.Contains("texture=Altar_Sand", p.Do("show AltarPos"));
		Assert.Contains("texture=Sand_Ground_Purchasable", p.Do("show Ground#4"));
		Assert.Contains("Cat_", p.Do("show CatMgr"));
		// 클라우드에 없던 고래섬은 지워져 닫힌다.
		Assert.Contains("Img color=gray", p.Run("tap Island_Menu/map", "show PopUpMap/Whale"));
	}

	[Fact]
	public void AchievementsAndLeaderboards()
	{
		string dir = Play.NewFolder();
		Play.Save(dir, "LandInfo_Whale", MapTests.TwoPlots);
		var p = Options(dir);
		// With Whale land saved, moving there unlocks the discovery achievement. The list then
		// reports one unlocked, and eight leaderboards are listed.
		p.Run("tap PopUpOption OnClick_ConnectAccount", "tap PopUpOption OnClick_No");
		Assert.Contains("none unlocked", p.Run("tap Island_Menu/option", "tap PopUpOption OnClick_Achievement"));
		p.Do("tap PopUpOption OnClick_No");
		Assert.Contains("unlocked: YOUR_ACHIEVEMENT_WHALE_ISLAND_DISCOVERY_ID", p.Run("tap Island_Menu/map", "tap Whale OnClick_Move", "wait 3"));
		p.Run("tap Island_Menu/map", "tap Sand OnClick_Move", "wait 3", "tap Island_Menu/option");
		string list = p.Do("tap PopUpOption OnClick_Achievement");
		Assert.Contains("Achievements of player: 1 unlocked", list);
		Assert.Contains("WHALE_ISLAND_DISCOVERY", list);
		Assert.Contains("Leaderboards (8):", p.Do("tap PopUpOption OnClick_Leaderboard"));
	}
}
