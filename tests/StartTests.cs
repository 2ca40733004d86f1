/*
 * Checks start-up from the loading intro to the island. Checks that a click handler added while
 * the intro is dispatching runs. Checks that cats wander within bounds and keep their list across
 * a restart.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityPlayer;
using Xunit;

public class StartTests
{
	[Fact]
	public void Start()
	{
		var p = Play.Start();
		Assert.Contains("txtStep \"Loading...\"", p.Do("show Intro"));
		// 준비 전의 탭은 무시된다.
		Assert.Contains("Touch to Start", p.Run("tap Intro", "wait 3", "show Intro"));
		p.Do("tap Intro");
		string all = p.Do("show");
		Assert.DoesNotContain("Intro", all);
		// A fresh save shows five grounds, plus the default objects and zero counts listed below.
		Assert.Equal(5, Regex.Matches(all, @"Ground#\d").Count);
		foreach (string s in new[] { "Altar", "Port", "BG texture=BG_Sand", "Cat_", "Fish \"0\"", "Pearl \"0\"",
			"SkillCount#0 \"0\"", "SkillCount#1 \"0\"", "SkillCount#2 \"0\"", "playing=basic" })
			Assert.Contains(s, all);
		// 시작(불러오기) 뒤 10초 동안 탭이 없으면 메뉴가 사라진다.
		Assert.DoesNotContain("alpha", p.Run("wait 5", "show Island_Menu"));
		Assert.Matches(@"Island_Menu alpha=0\s", p.Run("wait 4", "show Island_Menu"));
	}

	[Fact]
	public void IntroHandlerMayRegisterTheNext()
	{
		var p = Play.Start();
		p.Do("wait 3");
		UIIntro intro = Player.Find("Intro").GetComponent<UIIntro>();
		int taps = 0;
		// The outer handler adds the counting one while the intro is dispatching, and three taps
		// must count exactly one.
		intro.AddClickEvent(() => intro.AddClickEvent(() => taps++));
		p.Run("tap Intro", "tap Intro", "tap Intro");
		Assert.Equal(1, taps);
	}

	[Fact]
	public void CatsWander()
	{
		string dir = Play.NewFolder();
		var p = Play.Start("--data", dir, "--cloud", dir + "/cloud");
		p.Run("wait 3", "tap Intro");
		CatManager cats = Player.Find("CatMgr").GetComponent<CatManager>();
		// 장식 세 칸(6~8)을 모두 채운 고양이도 상태를 바꾸며 돌아다닌다.
		Cat cat = cats.CatObjects[0];
		cat.Accessorys = new[] { "1", "2", "3" };
		var seen = new HashSet<Vector3>();
		// Forty five-second waits sample 200 s of movement, and more than five distinct positions
		// show that the cat moves.
		for (int i = 0; i < 40; i++)
		{
			p.Do("wait 5");
			Vector3 v = cats.CatObjects[0].transform.localPosition;
			Assert.InRange(v.x, 0f, cats.MoveMaxX);
			Assert.InRange(v.y, 0f, cats.MoveMaxY);
			seen.Add(v);
		}
		Assert.True(seen.Count > 5, "the cat stays put");
		Assert.EndsWith("_VCos_3", cat.CatSprites[8].spriteName);

		string list = Cats(p.Do("show CatMgr"));
		p.Do("quit");
		var again = Play.Start("--data", dir, "--cloud", dir + "/cloud");
		Assert.Equal(list, Cats(again.Run("wait 3", "tap Intro", "show CatMgr")));
	}

	/// <summary>
	/// Joins the Cat_N names in the order show lists them, so the comparison also catches
	/// reordering.
	/// </summary>
	static string Cats(string _show)
	{
		return string.Join(",", Regex.Matches(_show, @"Cat_\d+").Select(m => m.Value));
	}
}
