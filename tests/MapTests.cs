/*
 * Tests the island map: which islands are open, moving between them with the wave transition, and
 * that each island keeps its own adoption timer. TwoPlots and FullSand are saved LandInfo texts.
 * The tests rely on a saved LandInfo making an island open, and on a fully built Sand opening
 * Whale.
 */
using System.Linq;
using UnityEngine;
using UnityPlayer;
using Xunit;

public class MapTests
{
	// 고래섬에 저장된 땅 두 칸.
	public const string TwoPlots = "{\"listGroundData\":[{\"GroundState\":0},{\"GroundState\":3}],\"listBuildTime\":[0,0]}";

	// 모래섬 20칸 모두 F3 건물 완공.
	static string FullSand()
	{
		// Plots 0–1 are GroundState 0 and plots 2–3 GroundState 1. Plots 4–19 are completed F3
		// buildings of types 1 + i%7.
		var plots = Enumerable.Range(0, 20).Select(i => i < 2 ? "{\"GroundState\":0}" : i < 4 && i > 1 ? "{\"GroundState\":1}"
			: "{\"GroundState\":4,\"BuildingType\":" + (1 + i % 7) + ",\"BuildingFloor\":3,\"BuildState\":3}");
		return "{\"listGroundData\":[" + string.Join(",", plots) + "]}";
	}

	static float WaveY()
	{
		return Player.Find("MapWave/WaveTween").transform.localPosition.y;
	}

	[Fact]
	public void Map()
	{
		string dir = Play.NewFolder();
		Play.Save(dir, "LandInfo_Whale", TwoPlots);
		var p = Play.Begin(dir);
		string map = p.Run("tap Island_Menu/map", "show PopUpMap");
		foreach (string name in new[] { "Sand", "Whale", "Pirate", "Beige Rock", "Ice", "Space", "Snack" })
			Assert.Contains("Name \"" + name + " Island\"", map);
		// The Whale entry's size reflects the two saved plots.
		Assert.Contains("Size \"2\"", p.Do("show PopUpMap/Whale"));

		Assert.Contains("playing=mapchange", p.Run("tap Whale OnClick_Move", "show SoundManager"));
		Assert.DoesNotContain("PopUpMap", p.Do("show PopUpMgr"));
		p.Do("wait 0.5");
		// Half a second in, the wave is mid-travel and Sand still shows. Three seconds later it
		// rests at -1350, and Whale's textures have replaced every Sand texture.
		Assert.InRange(WaveY(), -1300f, -50f);
		Assert.Contains("BG_Sand", p.Do("show BG"));
		p.Do("wait 3");
		Assert.Equal(-1350f, WaveY());
		string island = p.Do("show IslandMgr");
		foreach (string tex in new[] { "BG_Whale", "Altar_Whale", "Port_Whale", "Whale_Ground_Port", "Whale_Ground_Purchasable" })
			Assert.Contains(tex, island);
		// Only two plots were saved, so there is no Ground#2.
		Assert.DoesNotContain("Ground#2", island);
		Assert.DoesNotContain("_Sand", island);
		Assert.Contains("Cat_", p.Do("show CatMgr"));
		string book = p.Run("tap Island_Menu/book", "show PopUpBook");
		Assert.Contains("Title \"Whale Island\"", book);
		Assert.Contains("Cat_2000", book);

		p.Do("quit");
		p = Play.Begin(dir);
		Assert.Contains("BG_Whale", p.Do("show BG"));
	}

	[Fact]
	public void OpenAndClosedIslands()
	{
		var p = Play.Begin(Play.NewFolder());
		string map = p.Run("tap Island_Menu/map", "show PopUpMap");
		// A new game shows six of the seven islands gray.
		Assert.Equal(6, map.Split("Img color=gray").Length - 1);
		// 닫힌 섬과 지금 섬은 움직이지 않는다.
		p.Run("tap Whale OnClick_Move", "tap Sand OnClick_Move", "wait 3");
		Assert.Contains("PopUpMap", p.Do("show PopUpMgr"));
		Assert.Contains("BG_Sand", p.Do("show BG"));

		string dir = Play.NewFolder();
		Play.Save(dir, "LandInfo_Sand", FullSand());
		Play.Save(dir, "LandInfo_Ice", TwoPlots);
		p.Do("quit");
		p = Play.Begin(dir);
		p.Do("tap Island_Menu/map");
		Assert.DoesNotContain("gray", p.Do("show PopUpMap/Whale"));
		Assert.Contains("Img color=gray", p.Do("show PopUpMap/Pirate"));
		Assert.DoesNotContain("gray", p.Do("show PopUpMap/Ice"));
		// 새 섬은 처음 다섯 칸으로 시작한다.
		p.Run("tap Whale OnClick_Move", "wait 3");
		Assert.Contains("Whale_Ground_Purchasable", p.Do("show Ground#4"));
	}

	[Fact]
	public void AdoptionFollowsTheIsland()
	{
		string dir = Play.NewFolder();
		Play.Save(dir, "LandInfo_Whale", TwoPlots);
		var p = Play.Begin(dir);
		// The timer counts down from three hours and reads 02:58 after 70 s. Whale starts its own
		// timer near 02:59:5x, and back on Sand the first timer carries on.
		p.Run("tap Island_Menu/adopt", "wait 70");
		Assert.Contains("\"02:58:", p.Do("show View_RefreshTime"));
		p.Run("tap PopUpCatAdopt OnClick_Close", "wait 2", "tap Island_Menu/map", "tap Whale OnClick_Move", "wait 3");
		Assert.Contains("\"02:59:5", p.Run("tap Island_Menu/adopt", "wait 3", "show View_RefreshTime"));
		p.Run("tap PopUpCatAdopt OnClick_Close", "wait 2", "tap Island_Menu/map", "tap Sand OnClick_Move", "wait 3");
		Assert.Contains("\"02:58:", p.Run("tap Island_Menu/adopt", "wait 3", "show View_RefreshTime"));
	}
}
