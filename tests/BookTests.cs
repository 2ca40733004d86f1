using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class BookTests
{
	static readonly string AllCats = string.Join(",", Enumerable.Range(0, 35).Concat(Enumerable.Range(100, 15)));

	[Fact]
	public void Book()
	{
		// 고양이 하나, 건물 없음: 입양 안 한 고양이는 흐리고, 엘리트 입양 버튼은 없다.
		var p = BuildingTests.Saved(Play.NewFolder(), BuildingTests.Land("0 0 0 0", "0 0 0 0", "1 0 0 0", "1 0 0 0", "3 0 0 0"), "7");
		string book = p.Run("tap book", "show PopUpBook");
		Assert.Equal(34, Regex.Matches(book, @"NormalCats#\d+ depth=11 alpha=0.2\n").Count);
		Assert.Contains("NormalCats#7 depth=11\n", book);
		Assert.Equal(15, Regex.Matches(book, @"Cat_1\d\d depth=11 alpha=0.2\n").Count);
		Assert.DoesNotContain("EliteAdoptBtn", book);
		Assert.DoesNotContain("EliteAdoptBtn", p.Run("tap Tab_Tower", "show PopUpBook"));

		// 다 지은 섬, 고양이 모두: 두 탭의 엘리트를 입양하고, 보상 창을 닫으면 섬 클리어와 제단의 메달.
		string dir = Play.NewFolder();
		p = BuildingTests.Saved(dir, BuildingTests.Land(BuildingTests.Plots(0)), AllCats);
		book = p.Run("tap book", "show PopUpBook");
		Assert.DoesNotContain("alpha=0.2", book);
		Assert.Contains("Cat_1000", book);
		Assert.Contains("CatPos\n    Cat_1000", p.Run("tap EliteAdoptBtn", "show PopUpBookReward"));
		Assert.DoesNotContain("GameClear", p.Run("tap PopUpBookReward OnClick_Close", "wait 1", "show Altar"));
		book = p.Run("tap Tab_Tower", "show PopUpBook");
		Assert.Equal(7, Regex.Matches(book, "FloorLabel \"3/3\"").Count);
		Assert.Contains("EliteCatPos\n    Cat_1001", book);
		Assert.Contains("Cat_1001", p.Run("tap EliteAdoptBtn", "show PopUpBookReward"));
		Assert.DoesNotContain("EliteAdoptBtn", p.Do("show PopUpBook"));
		Assert.Contains("GameClear", p.Run("tap PopUpBookReward OnClick_Close", "wait 1", "show Altar"));
		p.Do("quit");
		p = Play.Start("--data", dir, "--cloud", dir + "/cloud");
		Assert.Contains("GameClear", p.Run("wait 3", "tap Intro", "show Altar"));
		// 엘리트 둘 다 있으면 입양 버튼은 다시 나오지 않는다.
		Assert.DoesNotContain("EliteAdoptBtn", p.Run("tap book", "tap Tab_Tower", "show PopUpBook"));

		// 과자 섬: 건물 탭은 과자 섬 건물을 제 칸에 읽는다.
		p = BuildingTests.Saved(Play.NewFolder(), BuildingTests.Land("0 0 0 0", "0 0 0 0", "1 0 0 0", "1 0 0 0", "4 49 3 3", "4 44 2 3", "3 0 0 0"), null, "Snack");
		book = p.Run("tap book", "tap Tab_Tower", "show PopUpBook/obj_Tower");
		Assert.Matches("Towers#1\n.*Snack_Hat_00\n(.*\n){3}    FloorLabel \"2/3\"", book);
		Assert.Matches("Towers#6\n.*Snack_Fountain_00\n(.*\n){3}    FloorLabel \"3/3\"", book);
		Assert.Equal(5, Regex.Matches(book, "FloorLabel \"0/3\"").Count);
	}

	[Fact]
	public void CheckBuildingBookCountsABuildingUnderConstructionOneFloorLower()
	{
		// 집 F2 와 F1 (큰 쪽), 나무 F3 완공 대기 (한 층 아래), 탭으로 완공하면 F3.
		var p = BuildingTests.Saved(Play.NewFolder(), BuildingTests.Land("0 0 0 0", "0 0 0 0", "1 0 0 0", "1 0 0 0", "4 1 1 3", "4 7 3 2", "4 1 2 3", "3 0 0 0"));
		string book = p.Run("tap book", "tap Tab_Tower", "show PopUpBook/obj_Tower");
		Assert.Matches("Towers#0\n(.*\n){4}    FloorLabel \"2/3\"", book);
		Assert.Matches("Towers#6\n(.*\n){4}    FloorLabel \"2/3\"", book);
		book = p.Run("tap PopUpBook OnClick_No", "tap Ground#5", "tap book", "tap Tab_Tower", "show PopUpBook/obj_Tower");
		Assert.Matches("Towers#6\n(.*\n){4}    FloorLabel \"3/3\"", book);
	}
}
