/*
 * Drives the island-building screen through a scripted player and checks plot purchase,
 * construction, quick build, upgrading, tear-down and save/reload by matching the text that `show`
 * prints. Land and Plots produce saved LandInfo JSON for a prepared island. Saved writes that
 * JSON, plus optional cat data and a current-island pref, into a data folder, then starts the
 * player and taps past the intro. Building starts from a new island funded through Play.Rich,
 * while the other tests use Saved layouts. Each test uses its own folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using UnityPlayer;
using Xunit;

public class BuildingTests
{
	// A saved island: each plot "GroundState BuildingType Floor BuildState" (4 = Bought, 3 = Stay).
	public static string Land(params string[] _plots)
	{
		// Each plot string is split on spaces and its four fields are written unquoted, in order;
		// for example "4 1 1 3" gives GroundState 4, BuildingType 1, BuildingFloor 1 and
		// BuildState 3. A plot with fewer than four fields throws IndexOutOfRangeException.
		var rows = _plots.Select(p => p.Split(' ')).Select(r => $"{{\"GroundState\":{r[0]},\"BuildingType\":{r[1]},\"BuildingFloor\":{r[2]},\"BuildState\":{r[3]}}}");
		// listBuildTime gets one 0 per plot, so both lists stay the same length.
		return "{\"listGroundData\":[" + string.Join(",", rows) + "],\"listBuildTime\":[" + string.Join(",", _plots.Select(_ => "0")) + "]}";
	}

	// 20 plots of the island (0 Sand … 6 Snack), every bought one an F3 building of its seven kinds; _edit changes plot i.
	public static string[] Plots(int _land, Func<int, string, string> _edit = null)
	{
		// Plots 0–1 are "0 0 0 0" and plots 2–3 are "1 0 0 0". From plot 4 on, each plot is bought
		// with type 1 + _land*7 + i%7, so for _land 0 plot 4 gets type 5 and plot 10 gets type 4.
		// _edit receives the default text and returns the text to use; with no _edit, the default
		// text is kept.
		return Enumerable.Range(0, 20).Select(i => (_edit ?? ((_, s) => s))(i, i < 2 ? "0 0 0 0" : i < 4 ? "1 0 0 0" : $"4 {1 + _land * 7 + i % 7} 3 3")).ToArray();
	}

	/// <summary>
	/// The land is written under LandInfo_&lt;island&gt; before the player starts, so it is what
	/// the game loads at launch.
	/// </summary>
	public static Player Saved(string _dir, string _land, string _cats = null, string _island = "Sand")
	{
		Play.Save(_dir, "LandInfo_" + _island, _land);
		// For any island other than Sand, CurrentIsland in PlayerPrefs.json is set to the enum's
		// integer value. The file must already exist in _dir, or File.ReadAllText throws.
		if (_island != "Sand")
		{
			string file = Path.Combine(_dir, "PlayerPrefs.json");
			JsonNode prefs = JsonNode.Parse(File.ReadAllText(file));
			prefs["Int"]["CurrentIsland"] = (int)Enum.Parse<ELandType>(_island);
			File.WriteAllText(file, prefs.ToJsonString());
		}
		// _cats is a comma list of cat indexes, and each becomes one cat entry at scale 1; for
		// example "0,1000,1001" gives three cats.
		if (_cats != null) Play.Save(_dir, "CatInfo_" + _island, "{\"listCatData\":[" + string.Join(",", _cats.Split(',').Select(c => $"{{\"CatIndex\":{c},\"Scale\":1}}")) + "]}");
		var p = Play.Start("--data", _dir, "--cloud", _dir + "/cloud");
		// The wait and the Intro tap leave every caller on the island view.
		p.Run("wait 3", "tap Intro");
		return p;
	}

	[Fact]
	public void Building()
	{
		string dir = Play.NewFolder();
		// The 3,800 fish pay for two 300-fish plots (down to 3,200), the 1,000 F1 build (2,200),
		// the 500 random build and the 1,500 upgrade, ending at 200. That is too little for the
		// next plot. The pearls go from 100 to 70 on the quick build.
		var p = Play.Rich(dir, "Fish", "3800", "Pearl", "100");
		p.Run("wait 3", "tap Intro", "tap build");
		var cats = Player.Find("CatMgr").GetComponent<CatManager>();
		var cells = Player.Find("IslandCells").GetComponent<UIWidget>();
		// 새 섬: 0, 1 칸은 항구, 2, 3 칸은 제단이라 버튼이 없다.
		Assert.Contains("IslandCells\n  Ground#0\n    GroundTexture texture=Sand_Ground_Port\n  Ground#1\n    GroundTexture texture=Sand_Ground_Port\n  Ground#2\n", p.Do("show IslandCells"));
		string g4 = p.Run("tap Ground#4/BtnBuy", "show Ground#4");
		Assert.Contains("Sand_Ground_Bought", g4);
		Assert.Contains("ExtendGroundEffect", g4);
		// The purchase effect is gone two seconds later.
		Assert.DoesNotContain("ExtendGroundEffect", p.Run("wait 2", "show Ground#4"));
		// Each purchase widens the cats' movement range: 400 after one plot, and 520 after the
		// second, with IslandCells 840 wide.
		Assert.Equal(400f, cats.MoveMaxX);
		p.Do("tap Ground#5/BtnBuy");
		Assert.Contains("Ground#6\n    GroundTexture texture=Sand_Ground_Purchasable\n    BtnBuy", p.Do("show IslandCells"));
		Assert.Equal((840, 520f), (cells.width, cats.MoveMaxX));
		Assert.Contains("\"3,200\"", p.Do("show Game_Menu/Fish"));

		// 고르고 짓기: 1,000 물고기로 F1 공사 시작.
		string pop = p.Run("tap Ground#5/BtnBuild", "show PopUpConstructBuilding");
		// The build popup lists seven building cells.
		Assert.Equal(7, Regex.Matches(pop, @"Cell#\d").Count);
		Assert.Contains("Sand_Tree_02", pop);
		pop = p.Run("tap PopUpConstructBuilding/Cell#2", "wait 1", "show PopUpConstructBuilding");
		Assert.Contains("NameLabel \"Food Market\"\n  ExplainLabel \"Full of fresh fish.\"", pop);
		// Only the chosen cell's ChoiceTween is visible; the first cell's sits at alpha 0.
		Assert.Matches(@"Cell#1\n(.*\n){3}    ChoiceTween alpha=0\n", pop);
		Assert.Matches(@"Cell#2\n(.*\n){3}    ChoiceTween\n", pop);
		string g5 = p.Run("tap BuildChoice", "show IslandCells/Ground#5");
		// A building under construction shows its floor at half alpha beside ConstructObj.
		Assert.Contains("Floors#0 sprite=Sand_FoodMarket_00 alpha=0.5", g5);
		Assert.Contains("ConstructObj", g5);
		Assert.Contains("\"2,200\"", p.Do("show Game_Menu/Fish"));

		// 빠른 건설: 남은 시간과 진주 값, 광고는 30분, 진주로 끝내고 탭으로 완공.
		string quick = p.Run("tap Ground#5", "wait 1", "show PopUpQuickBuild");
		// Quick build starts just under an hour and 60 pearls. The ad halves both, to about 29:5x
		// and 30 pearls, and paying those 30 leaves 70.
		Assert.Matches("RemainTime \"00:59:5\\d\"", quick);
		Assert.Contains("Btn_Pearl_Count \"60\"", quick);
		quick = p.Run("tap Btn_AD", "wait 3", "show PopUpQuickBuild");
		Assert.Matches("RemainTime \"00:29:5\\d\"", quick);
		Assert.Contains("Btn_Pearl_Count \"30\"", quick);
		Assert.Contains("EndOfBuildObj", p.Run("tap Btn_Pearl", "wait 1", "show IslandCells/Ground#5"));
		Assert.Contains("Pearl \"70\"", p.Do("show Game_Menu"));
		// Tapping a finished plot completes it with the build-complete sound and effect, after
		// which BtnUpgrade appears.
		g5 = p.Run("tap Ground#5", "show");
		Assert.Contains("BuildEndEffect", g5);
		Assert.Contains("playing=buildcomplete", g5);
		Assert.Contains("BtnUpgrade", p.Do("show IslandCells/Ground#5"));

		// 무작위로 짓기 (500), 한 층 올리기 (1,500): 새 층이 다시 지어지고, 시간이 지나면 탭으로 완공.
		Assert.Contains("ConstructObj", p.Run("tap Ground#4/BtnBuild", "tap BuildRandom", "show IslandCells/Ground#4"));
		g5 = p.Run("tap Ground#5/BtnUpgrade", "show IslandCells/Ground#5");
		Assert.Contains("Floors#1 sprite=Sand_FoodMarket_01 alpha=0.5", g5);
		Assert.Contains("\"200\"", p.Do("show Game_Menu/Fish"));
		// Ninety-one minutes is enough for this F2 construction to end without pearls.
		Assert.Contains("EndOfBuildObj", p.Run("wait 91m", "show IslandCells/Ground#5"));
		// Completing the building removes the half alpha from every floor.
		Assert.DoesNotContain("alpha", p.Run("tap Ground#5", "show IslandCells/Ground#5/Building"));

		// 물고기가 모자라면 상점 안내.
		Assert.Contains("Not enough", p.Run("tap Ground#6/BtnBuy", "show PopUpBox"));
		// Answering No leaves plot 6 purchasable.
		Assert.Contains("Sand_Ground_Purchasable", p.Run("tap Btn_No", "show IslandCells/Ground#6"));

		// 허물기: 묻고, 연출, 빈 터.
		Assert.Contains("Tear down", p.Run("tap Ground#4/BtnDestroy", "show PopUpBox"));
		// Tear-down asks first, plays its effect, removes the Building node, and a few seconds
		// later the plot offers BtnBuild again.
		Assert.Contains("DestroyBuildingEffect", p.Run("tap Btn_Yes", "wait 2.5", "show IslandCells/Ground#4"));
		Assert.DoesNotContain("  Building\n", p.Do("show IslandCells/Ground#4"));
		Assert.Contains("BtnBuild", p.Run("wait 6", "show IslandCells/Ground#4"));

		// The island tree is captured, the game quits and restarts on the same folder, and the
		// reopened tree must match exactly. The echoed command is stripped from the first capture,
		// and the second is cut after it, so only the trees are compared.
		string before = p.Do("show IslandCells");
		p.Do("quit");
		var again = Play.Start("--data", dir, "--cloud", dir + "/cloud");
		Assert.Equal(before.Replace("> show IslandCells", ""), again.Run("wait 3", "tap Intro", "tap build", "show IslandCells").Split("> show IslandCells")[1]);
	}

	[Fact]
	public void CatsSitOnBuildingsAndLeaveWhenPulledDown()
	{
		// plot 4 holds one F1 building: one seat.
		var p = Saved(Play.NewFolder(), Land("0 0 0 0", "0 0 0 0", "1 0 0 0", "1 0 0 0", "4 1 1 3", "3 0 0 0"), "0,1,2,3,4,5,6,7");
		// Sampling every 10 s for 600 s, the highest count of depth-4 cats must be exactly one:
		// the single F1 seat gets used, and never by two cats at once.
		int most = 0;
		for (int i = 0; i < 60; i++)
		{
			most = Math.Max(most, Regex.Matches(p.Run("wait 10", "show CatMgr"), @"Cat_\d+ depth=4\n").Count);
		}
		Assert.Equal(1, most);
		// This waits up to 300 s for a cat to be seated, so the tear-down happens with a sitter
		// present.
		for (int i = 0; i < 300 && !p.Do("show CatMgr").Contains("depth=4\n"); i++) p.Do("wait 1");
		p.Run("tap build", "tap Ground#4/BtnDestroy", "tap Btn_Yes", "wait 2.5");
		// The sitter leaves at once and is still gone two minutes later.
		Assert.DoesNotContain("depth=4\n", p.Do("show CatMgr"));
		Assert.DoesNotContain("depth=4\n", p.Run("wait 2m", "show CatMgr"));
	}

	[Fact]
	public void PlotIsNotRaisedPastF3()
	{
		string dir = Play.NewFolder();
		// The F2→F3 upgrade on plot 5 costs 2,000 of these 4,500 fish, leaving 2,500.
		Play.Save(dir, "Currency_Fish", "4500");
		var p = Saved(dir, Land("0 0 0 0", "0 0 0 0", "1 0 0 0", "1 0 0 0", "4 2 3 3", "4 1 2 3", "3 0 0 0"));
		p.Do("tap build");
		// F2 에서 F3 로는 2,000 물고기; F3 에는 올리기 버튼이 없고, 불러도 그대로다.
		Assert.Contains("Floors#2 sprite=Sand_House_02 alpha=0.5", p.Run("tap Ground#5/BtnUpgrade", "show IslandCells/Ground#5"));
		Assert.DoesNotContain("BtnUpgrade", p.Do("show IslandCells/Ground#4"));
		// Calling OnClick_Upgrade directly on the F3 plot starts no construction and spends no
		// fish.
		string g4 = p.Run("tap Ground#4 OnClick_Upgrade", "show IslandCells/Ground#4", "show Game_Menu/Fish");
		Assert.DoesNotContain("alpha", g4);
		Assert.Contains("\"2,500\"", g4);
	}

	[Fact]
	public void PlotsStopAtTwenty()
	{
		string dir = Play.NewFolder();
		// 300 fish buys exactly one plot.
		Play.Save(dir, "Currency_Fish", "300");
		// Only plot 19 is left at GroundState 3; buying it turns it to Bought, and no Ground#20
		// appears after it.
		var p = Saved(dir, Land(Plots(0, (i, s) => i == 19 ? "3 0 0 0" : s)));
		string cells = p.Run("tap build", "tap Ground#19/BtnBuy", "show IslandCells");
		Assert.Contains("Ground#19\n    GroundTexture texture=Sand_Ground_Bought", cells);
		Assert.DoesNotContain("Ground#20", cells);
	}

	[Fact]
	public void IsBuildAll()
	{
		// 마지막 건물의 완공이 CheckAllClear 를 부른다: 20칸 모두 F3 완공이고 엘리트 둘이면 제단에 메달.
		Func<int, string, string> last = (i, s) => i == 4 ? "4 1 3 2" : s;
		// The altar clears with all plots built, and also when plot 19 is an unbought GroundState
		// 3. It does not clear when plot 5 is only F2 or empty, or when there are only 19 plots.
		Assert.True(Cleared(Plots(0, last)));
		Assert.True(Cleared(Plots(0, (i, s) => i == 19 ? "3 0 0 0" : last(i, s))));
		Assert.False(Cleared(Plots(0, (i, s) => i == 5 ? "4 5 2 3" : last(i, s))));
		Assert.False(Cleared(Plots(0, (i, s) => i == 5 ? "4 0 0 0" : last(i, s))));
		Assert.False(Cleared(Plots(0, last).Take(19).ToArray()));
	}

	static bool Cleared(string[] _plots)
	{
		// Cats 1000 and 1001 supply the two elites; the result is whether the altar shows
		// GameClear a second after plot 4 is tapped.
		var p = Saved(Play.NewFolder(), Land(_plots), "0,1000,1001");
		return p.Run("tap Ground#4", "wait 1", "show Altar").Contains("GameClear");
	}
}
