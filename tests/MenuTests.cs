/*
 * Tests the top menu buttons: screenshot and share with its daily pearl reward, popup stacking,
 * build mode, zoom and the adopt button. Size reads a saved PNG's pixel size, so the portrait main
 * shot and the landscape zoom shot can be told apart. Build mode and adopt mode change how the
 * other buttons respond, which the last test covers.
 */
using System;
using System.IO;
using UnityPlayer;
using Xunit;

public class MenuTests
{
	// PNG 의 IHDR 에서 폭과 높이.
	static (int, int) Size(string _file)
	{
		byte[] b = File.ReadAllBytes(_file);
		// Width and height are big-endian 32-bit values at bytes 16–19 and 20–23. The 8-byte PNG
		// signature comes first, then the IHDR chunk's 4-byte length and 4-byte type.
		return ((b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19], (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23]);
	}

	[Fact]
	public void TopMenu()
	{
		string dir = Play.NewFolder(), shot = dir + "/Snapshots/ImgShare.png";
		var p = Play.Begin(dir);
		p.Do("tap Island_Menu/camera");
		Assert.Contains("SaveCompleteNoti", p.Run("tap PopUpScreenShotMain OnClick_Save", "show PopUpScreenShotMain"));
		Assert.Contains("startActivity", p.Do("tap PopUpScreenShotMain OnClick_Share"));
		// The main screenshot is 720×1280, and the first share of the day grants 5 pearls.
		Assert.Equal((720, 1280), Size(shot));
		Assert.Contains("Pearl \"5\"", p.Run("tap PopUpScreenShotMain OnClick_Close", "show Game_Menu"));

		foreach (string b in new[] { "shop", "option", "book", "map" }) p.Do("tap Island_Menu/" + b);
		string pops = p.Do("show PopUpMgr");
		// Each popup opened stacks ten depth units above the previous one.
		foreach (string s in new[] { "PopUpShop depth=10", "PopUpOption depth=20", "PopUpBook depth=30", "PopUpMap depth=40" }) Assert.Contains(s, pops);
		p.Run("tap PopUpShop OnClick_Close", "tap PopUpOption OnClick_No", "tap PopUpBook OnClick_No", "tap PopUpMap OnClick_Close");

		string build = p.Run("tap Island_Menu/build", "show Island_Menu");
		// Build mode turns its button yellow and the others gray; a second tap clears every color
		// and leaves build mode.
		Assert.Contains("build\n    m_Img color=#FFEB04", build.Replace("\r", ""));
		Assert.Contains("shop\n    m_Img color=gray", build.Replace("\r", ""));
		Assert.True(MonoSingleton<GameManager>.instance.IslandMgr.IsCreateMode);
		Assert.DoesNotContain("color", p.Run("tap Island_Menu/build", "show Island_Menu"));
		Assert.False(MonoSingleton<GameManager>.instance.IslandMgr.IsCreateMode);

		Assert.Contains("OpenURL http", p.Do("tap Island_Menu/moregames"));

		p.Do("tap Island_Menu/zoom");
		string zoom = p.Do("show UIManager");
		Assert.Contains("ZoomMenu", zoom);
		Assert.DoesNotContain("Island_Menu", zoom);
		Assert.DoesNotContain("Game_Menu", zoom);
		p.Run("tap ZoomMenu OnClick_Camera", "tap PopUpScreenShotZoom OnClick_Share", "tap PopUpScreenShotZoom OnClick_Close");
		// The zoom screenshot overwrites the same file at 1280×720.
		Assert.Equal((1280, 720), Size(shot));
		p.Run("tap ZoomMenu OnClick_ZoomOut", "wait 1");
		string back = p.Do("show UIManager");
		Assert.Contains("Island_Menu", back);
		Assert.Contains("Game_Menu", back);
		Assert.DoesNotContain("ZoomMenu", back);

		// 섬이 오른쪽으로 밀려난 뒤 배가 열린다.
		p.Run("tap Island_Menu/adopt", "wait 0.6");
		Assert.InRange(Player.Find("IslandMgr").transform.localPosition.x, 300f, 700f);
		Assert.DoesNotContain("PopUpCatAdopt", p.Do("show PopUpMgr"));
		Assert.Contains("PopUpCatAdopt", p.Run("wait 1", "show PopUpMgr"));
	}

	[Fact]
	public void ShareRewardOnceADay()
	{
		string dir = Play.NewFolder();
		var p = Play.Begin(dir);
		Assert.Contains("ShareRewardObj", p.Run("tap Island_Menu/camera", "show PopUpScreenShotMain"));
		// After two shares and a restart the reward object is gone, and sharing still leaves only
		// the first 5 pearls.
		p.Run("tap PopUpScreenShotMain OnClick_Share", "tap PopUpScreenShotMain OnClick_Share", "quit");
		p = Play.Begin(dir);
		Assert.DoesNotContain("ShareRewardObj", p.Run("tap Island_Menu/camera", "show PopUpScreenShotMain"));
		Assert.Contains("Pearl \"5\"", p.Run("tap PopUpScreenShotMain OnClick_Share", "show Game_Menu"));
		p.Do("quit");

		// Setting the stored reward day to yesterday, in ticks, makes today's share pay again,
		// reaching 10.
		Play.Save(dir, "ShareRewardDay", DateTime.Now.Date.AddDays(-1).Ticks.ToString());
		p = Play.Begin(dir);
		Assert.Contains("Pearl \"10\"", p.Run("tap Island_Menu/camera", "tap PopUpScreenShotMain OnClick_Share", "show Game_Menu"));
	}

	[Fact]
	public void CreateModeAndAdoptModeRouteTheOtherButtons()
	{
		var p = Play.Begin(Play.NewFolder());
		// 짓기 중에는 메뉴가 자동으로 닫히지 않는다.
		Assert.DoesNotContain("alpha", p.Run("tap Island_Menu/build", "wait 12", "show Island_Menu"));
		// 다른 버튼은 짓기를 끄고 제 일을 한다.
		string shop = p.Run("tap Island_Menu/shop", "show UIManager");
		Assert.Contains("PopUpShop", shop);
		Assert.DoesNotContain("color", shop.Substring(0, shop.IndexOf("Game_Menu")));
		Assert.False(MonoSingleton<GameManager>.instance.IslandMgr.IsCreateMode);
		// Once build mode is off, the menu fades to alpha 0 after 11 s.
		Assert.Matches(@"Island_Menu alpha=0\s", p.Run("wait 11", "show Island_Menu"));
		p.Do("tap PopUpShop OnClick_Close");

		// 입양 중에는 입양 말고 다른 버튼은 무시된다.
		p.Run("tap Island_Menu/adopt", "wait 2");
		// While adopting, all six other buttons are ignored and build mode stays off.
		foreach (string b in new[] { "camera", "shop", "map", "build", "option", "book" }) p.Do("tap Island_Menu/" + b);
		string pops = p.Do("show PopUpMgr");
		Assert.Contains("PopUpCatAdopt", pops);
		foreach (string s in new[] { "PopUpScreenShot", "PopUpShop", "PopUpMap", "PopUpOption", "PopUpBook" }) Assert.DoesNotContain(s, pops);
		Assert.False(MonoSingleton<GameManager>.instance.IslandMgr.IsCreateMode);
	}
}
