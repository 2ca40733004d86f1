/*
 * Tests the sixteen-cell fish-merge board: its starting fish, swipes, merges that pay fish, the
 * altar pile of kept fish, and the three skills. Board reads the cell sprites from `show
 * FishCellMgr`, and FishLabel parses the comma-grouped fish count. SetCells writes a chosen layout
 * into the board's private m_eCells by reflection and then calls its private Refresh. Sprite names
 * print one below the type number, so Type_1 shows as 00, Type_2 as 01 and Type_15 as 14.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityPlayer;
using Xunit;

public class FishBoardTests
{
	static Player Open(Player p)
	{
		p.Run("wait 3", "tap Intro", "wait 1");
		return p;
	}

	// The 16 cells' sprites as `show` prints them.
	static string[] Board(Player p)
	{
		// Cells come back in the order `show` prints them, which the tests use as cell indexes.
		return Regex.Matches(p.Do("show FishCellMgr"), @"Fish sprite=(\w+)").Select(m => m.Groups[1].Value).ToArray();
	}

	static int Count(string[] board, string sprite) => board.Count(s => s == sprite);

	/// <summary>
	/// The quoted digits and commas are taken from the label and the commas dropped, so "3,200"
	/// gives 3200.
	/// </summary>
	static int FishLabel(Player p) => int.Parse(Regex.Match(p.Do("show Game_Menu/Fish"), "\"([\\d,]+)\"").Groups[1].Value.Replace(",", ""));

	static Vector3 Pos(string path) => Player.Find(path).transform.localPosition;

	// Typed swipes cannot place given fish: set the board's cells, as an earlier play would have left them.
	static void SetCells(params EFISH_TYPE[] cells)
	{
		FishCellManager board = MonoSingleton<GameManager>.instance.FishCellMgr;
		var field = typeof(FishCellManager).GetField("m_eCells", BindingFlags.Instance | BindingFlags.NonPublic);
		// Cells after those given keep the enum's default value, and the array always has 16
		// entries filled from index 0.
		EFISH_TYPE[] all = new EFISH_TYPE[16];
		cells.CopyTo(all, 0);
		field.SetValue(board, all);
		// Refresh is invoked after the field is set, so the shown sprites follow the new array.
		typeof(FishCellManager).GetMethod("Refresh", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(board, null);
	}

	// Swipes until a move merges; returns that move's output.
	static string SwipeUntilMerge(Player p)
	{
		// The swipes alternate up and left for at most 40 moves. The first move that makes the
		// label positive is taken as the first merge, which relies on a game that begins with 0
		// fish.
		for (int i = 0; i < 40; i++)
		{
			string outp = p.Do(i % 2 == 0 ? "swipe up" : "swipe left");
			if (FishLabel(p) > 0) return outp;
		}
		throw new Exception("no merge in 40 swipes");
	}

	[Fact]
	public void FishBoard()
	{
		string dir = Play.NewFolder();
		var p = Open(Play.Start("--data", dir, "--cloud", dir + "/cloud"));
		string[] board = Board(p);
		Assert.Equal(2, Count(board, "00"));
		Assert.Equal(14, Count(board, "bubble"));

		p.Do("swipe up");
		string[] after = Board(p);
		// If the swipe changed nothing, the board still holds 2 fish. Otherwise one fish was
		// added, and each merge paying 4 removed one, so 3 - label/4 gives 3 with no merge and 2
		// after one.
		Assert.Equal(board.SequenceEqual(after) ? 2 : 3 - FishLabel(p) / 4, 16 - Count(after, "bubble"));

		Vector3 home = Pos("FishCellMgr");
		SwipeUntilMerge(p);
		// 첫 합체는 Type_2 (값 4): 판 위의 Type_2 마다 4 마리
		board = Board(p);
		Assert.True(Count(board, "01") > 0);
		// Each Type_2 on the board came from a merge paying 4, so the label equals 4 × their
		// count.
		Assert.Equal(4 * Count(board, "01"), FishLabel(p));
		Assert.Contains("playing=bubble", p.Do("show SoundManager"));
		Assert.Contains("m_Img sprite=01", p.Do("show FishOffSet"));
		// The board is shaken off its position by the merge and is back one second later.
		Assert.NotEqual(home, Pos("FishCellMgr"));

		p.Do("wait 1");
		Assert.Equal(home, Pos("FishCellMgr"));
		// 200 마리 미만: 제단 맨 아래 단 (y -60 ± 2)
		var settled = Player.Find("FishOffSet").GetComponentsInChildren<AltarEffect>().Where(e => e.Active).ToArray();
		Assert.NotEmpty(settled);
		// With fewer than 200 fish kept, active altar effects settle on the bottom tier, between y
		// -62 and -58.
		Assert.All(settled, e => Assert.InRange(e.transform.localPosition.y, -62f, -58f));

		int kept = FishLabel(p);
		p.Do("quit");
		p = Open(Play.Start("--data", dir, "--cloud", dir + "/cloud"));
		Assert.Equal(kept, FishLabel(p));
		// After the restart the kept count is loaded and the altar pile shows 9 fish, the
		// under-200 tier.
		Assert.Equal(9, Regex.Matches(p.Do("show FishOffSet"), "AltarFish").Count);
	}

	[Fact]
	public void AltarPileFollowsKeptFishTiers()
	{
		// This is the pile size per kept fish. For example, 199 → 9 and 200 → 17 place the first
		// boundary at 200.
		foreach (var (fish, pile) in new[] { ("199", 9), ("200", 17), ("500", 24), ("1000", 30), ("1500", 35), ("2000", 38) })
		{
			var p = Play.Rich(Play.NewFolder(), "Fish", fish);
			Assert.Equal(pile, Regex.Matches(p.Run("wait 1", "show FishOffSet"), "AltarFish").Count);
			p.Do("quit");
		}
	}

	[Fact]
	public void Skills()
	{
		var poor = Open(Play.Start());
		foreach (string skill in new[] { "Skill_BackStep", "Skill_FishingRod", "Skill_FishingNets" })
		{
			// A player without skills is sent to the skill shop for each of the three.
			Assert.Contains("Go to the skill shop?", poor.Run("tap Game_Menu " + skill, "wait 1", "show PopUpMgr"));
			Assert.Contains("PopUpSkillShop", poor.Run("tap Btn_Yes", "wait 1", "show PopUpMgr"));
			poor.Run("tap PopUpSkillShop OnClick_No", "wait 1");
		}
		poor.Do("quit");

		var p = Open(Play.Rich(Play.NewFolder(), "Swap", "3", "Rod", "3", "Nets", "3"));
		SwipeUntilMerge(p);
		string[] b = Board(p);
		// After the first merge, big indexes a Type_2 cell and small a Type_1 cell.
		int big = Array.IndexOf(b, "01"), small = Array.IndexOf(b, "00");

		// 교환: 다시 누르면 취소, 아니면 두 물고기가 자리를 바꾼다
		Assert.Contains("Skills#0 color=#FFEB04", p.Run("tap Game_Menu Skill_BackStep", "show Game_Menu"));
		Assert.DoesNotContain("Skills#0 color", p.Run("tap Game_Menu Skill_BackStep", "show Game_Menu"));
		p.Run("tap Cell#" + big, "tap Cell#" + small);
		Assert.Equal(b, Board(p));
		// 첫 물고기를 고른 뒤의 밀기는 무시된다 (고른 칸이 비지 않도록)
		p.Run("tap Game_Menu Skill_BackStep", "tap Cell#" + big, "swipe down", "swipe right", "tap Cell#" + small);
		b = Board(p);
		Assert.Equal(("00", "01"), (b[big], b[small]));
		Assert.Contains("SkillCount#0 \"2\"", p.Do("show Game_Menu"));

		// 낚싯대: 취소, 그리고 한 마리 잡기
		int fish = FishLabel(p);
		// A second tap cancels the rod. The next use catches the Type_2 that the swap moved to
		// small, paying 4.
		p.Run("tap Game_Menu Skill_FishingRod", "tap Game_Menu Skill_FishingRod", "tap Cell#" + small);
		Assert.Equal(b, Board(p));
		p.Run("tap Game_Menu Skill_FishingRod", "tap Cell#" + small);
		Assert.Equal("bubble", Board(p)[small]);
		Assert.Equal(fish + 4, FishLabel(p));
		Assert.Contains("m_Img sprite=01", p.Do("show FishOffSet"));
		Assert.Contains("SkillCount#1 \"2\"", p.Do("show Game_Menu"));

		// 그물: 가장 낮은 종류를 모두; 한 마리만 남으면 교환은 회색, 낚싯대와 그물은 흰색
		SetCells(EFISH_TYPE.Type_2, EFISH_TYPE.Type_1, EFISH_TYPE.None, EFISH_TYPE.Type_1);
		fish = FishLabel(p);
		p.Do("tap Game_Menu Skill_FishingNets");
		Assert.Equal(new[] { "01" }, Board(p).Where(s => s != "bubble"));
		Assert.Equal(fish + 4, FishLabel(p));
		string menu = p.Do("show Game_Menu");
		Assert.Contains("SkillCount#2 \"2\"", menu);
		Assert.Contains("Skills#0 color=gray", menu);
		Assert.DoesNotContain("Skills#1 color", menu);
		Assert.DoesNotContain("Skills#2 color", menu);
		p.Do("swipe right");
		// The swipe adds a fish, so swap is usable again.
		Assert.DoesNotContain("Skills#0 color", p.Do("show Game_Menu"));

		// PauseSave 동안: 밀기는 아무것도 하지 않고 아이콘은 회색
		MonoSingleton<GameManager>.instance.PauseSave();
		b = Board(p);
		p.Run("swipe up", "swipe left", "swipe down", "swipe right");
		Assert.Equal(b, Board(p));
		Assert.Equal(3, Regex.Matches(p.Do("show Game_Menu"), @"Skills#\d color=gray").Count);
	}

	[Fact]
	public void FourEqualFishInARowMakeTwo()
	{
		var p = Open(Play.Start());
		int fish = FishLabel(p);
		// Swiped left, four Type_1 make two Type_2 in cells 0 and 1, for 8 fish in all. The single
		// Type_1 left is the fish the move adds.
		SetCells(EFISH_TYPE.Type_1, EFISH_TYPE.Type_1, EFISH_TYPE.Type_1, EFISH_TYPE.Type_1);
		p.Do("swipe left");
		string[] b = Board(p);
		Assert.Equal(("01", "01"), (b[0], b[1]));
		Assert.Equal(2, Count(b, "01"));
		Assert.Equal(1, Count(b, "00"));
		Assert.Equal(fish + 8, FishLabel(p));
	}

	[Fact]
	public void Type15DoesNotMerge()
	{
		var p = Open(Play.Start());
		// The two Type_15 slide to cells 0 and 1 without merging and pay nothing.
		SetCells(EFISH_TYPE.None, EFISH_TYPE.None, EFISH_TYPE.Type_15, EFISH_TYPE.Type_15);
		p.Do("swipe left");
		string[] b = Board(p);
		Assert.Equal(("14", "14"), (b[0], b[1]));
		Assert.Equal(0, FishLabel(p));
	}

	[Fact]
	public void MoveThatChangesNothingAddsNoFish()
	{
		var p = Open(Play.Start());
		// Type_2 and Type_1 sit in cells 0 and 1, so left and up move nothing, and no fish is
		// added.
		SetCells(EFISH_TYPE.Type_2, EFISH_TYPE.Type_1);
		string[] b = Board(p);
		p.Run("swipe left", "swipe up");
		Assert.Equal(b, Board(p));
		Assert.Equal(2, 16 - Count(b, "bubble"));
	}
}
