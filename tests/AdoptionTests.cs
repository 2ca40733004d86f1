using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityPlayer;
using Xunit;

public class AdoptionTests
{
	static int[] Offer(Player p)
	{
		return Regex.Matches(p.Do("show PopUpCatAdopt/tweenPos"), @"Cat_(\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
	}

	static float Scale(string seat)
	{
		return Player.Find(seat).transform.GetChild(0).localScale.x;
	}

	static Player Boat(string dir, string offer, params string[] money)
	{
		if (offer != null) Play.Save(dir, "AdoptData_Sand", "{\"listCatId\":[" + offer + "],\"ViewTime\":" + DateTime.Now.Ticks + "}");
		var p = Play.Rich(dir, money);
		p.Run("wait 3", "tap Intro", "tap adopt", "wait 3");
		return p;
	}

	[Fact]
	public void Adoption()
	{
		string dir = Play.NewFolder();
		var p = Boat(dir, null, "Fish", "5000", "Pearl", "300");
		int[] offer = Offer(p);
		Assert.Equal(3, offer.Distinct().Count());
		Assert.All(offer, id => Assert.True(id < 35));
		Assert.True(Player.Find("IslandMgr").transform.localPosition.x > 0f);

		p.Do("tap SitPos#0");
		Assert.Equal(1.5f, Scale("SitPos#0"));
		Assert.Contains("Box_Currency_img sprite=Goods_Fish", p.Do("show Box"));
		Assert.Contains("\"500\"", p.Do("show Box"));
		p.Do("tap SitPos#0");
		Assert.Equal(1f, Scale("SitPos#0"));
		Assert.Contains("no active object", p.Do("show Box"));

		p.Run("tap SitPos#0", "tap Box_Button_img", "wait 1");
		Assert.Contains("Fish \"4,500\"", p.Do("show Game_Menu"));
		Assert.Contains("Cat_" + offer[0] + " ", p.Do("show SingleBoat"));
		Assert.Contains("Cat_" + offer[0] + " ", p.Do("show CatMgr"));
		Assert.DoesNotContain("Cat_", p.Do("show SitPos#0"));

		p.Run("tap PopUpCatAdopt OnClick_Close", "wait 3");
		Assert.Contains("no active object", p.Do("show PopUpCatAdopt"));
		Assert.Equal(0f, Player.Find("IslandMgr").transform.localPosition.x);
		p.Do("quit");

		p = Boat(dir, null);
		Assert.Equal(offer.Skip(1), Offer(p));
		Assert.Contains("Cat_" + offer[0] + " ", p.Do("show CatMgr"));

		p.Do("tap AdoptRefresh");
		string box = p.Do("show PopUpCurrencyBox");
		Assert.Contains("sprite=Goods_Pearl", box);
		Assert.Contains("CurrencyVal \"10\"", box);
		p.Run("tap Btn_Yes", "wait 3");
		Assert.Contains("Pearl \"290\"", p.Do("show Game_Menu"));
		Assert.Equal(3, Offer(p).Length);

		string before = string.Join(",", Offer(p));
		Assert.Contains("\"02:59:5", p.Do("show View_RefreshTime"));
		p.Do("wait 2h");
		Assert.Contains("\"00:59:5", p.Do("show View_RefreshTime"));
		p.Run("wait 59m", "wait 59", "wait 4");
		Assert.Contains("\"02:59:5", p.Do("show View_RefreshTime"));
		Assert.NotEqual(before, string.Join(",", Offer(p)));
	}

	[Fact]
	public void SpecialCatCostsPearlsAndTooLittleMoneyKeepsTheOffer()
	{
		string dir = Play.NewFolder();
		var p = Boat(dir, "3,105,-1", "Fish", "499", "Pearl", "55");
		Assert.Equal(new[] { 3, 105 }, Offer(p));
		p.Do("tap SitPos#2");
		Assert.Contains("no active object", p.Do("show Box"));

		p.Run("tap SitPos#0", "tap Box_Button_img");
		Assert.Contains("Not enough", p.Do("show PopUpBox"));
		p.Do("tap Btn_No");
		Assert.Contains("Cat_3 ", p.Do("show SitPos#0"));
		Assert.Contains("Fish \"499\"", p.Do("show Game_Menu"));

		p.Do("tap SitPos#1");
		Assert.Contains("Box_Currency_img sprite=Goods_Pearl", p.Do("show Box"));
		Assert.Contains("\"50\"", p.Do("show Box"));
		p.Run("tap Box_Button_img", "wait 1");
		Assert.Contains("Pearl \"5\"", p.Do("show Game_Menu"));
		Assert.Contains("Cat_105 ", p.Do("show CatMgr"));

		p.Run("tap AdoptRefresh", "tap Btn_Yes");
		Assert.Contains("Not enough", p.Do("show PopUpBox"));
		p.Run("tap Btn_Yes", "wait 3");
		Assert.Equal(new[] { 3 }, Offer(p));
		Assert.Contains("PopUpShop", p.Do("show PopUpMgr"));
	}

	[Fact]
	public void ShortOfferShowsEachCatOnce()
	{
		// 입양 안 한 고양이는 0, 1, 2 뿐: 0 을 입양하고 진주로 새로 고치면 남은 둘만 한 번씩.
		string dir = Play.NewFolder();
		var adopted = Enumerable.Range(3, 32).Concat(Enumerable.Range(100, 15)).Select(c => $"{{\"CatIndex\":{c},\"Scale\":1}}");
		Play.Save(dir, "CatInfo_Sand", "{\"listCatData\":[" + string.Join(",", adopted) + "]}");
		var p = Boat(dir, "0,1,2", "Fish", "500", "Pearl", "10");
		p.Run("tap SitPos#0", "tap Box_Button_img", "wait 1", "tap AdoptRefresh", "tap Btn_Yes", "wait 3");
		Assert.Equal(new[] { 1, 2 }, Offer(p).OrderBy(c => c));
	}

	[Fact]
	public void ExpiredOfferIsRenewedWhenTheBoatOpens()
	{
		string dir = Play.NewFolder();
		Play.Save(dir, "AdoptData_Sand", "{\"listCatId\":[3,-1,-1],\"ViewTime\":" + DateTime.Now.AddHours(-4).Ticks + "}");
		var p = Play.Start("--data", dir, "--cloud", dir + "/cloud");
		p.Run("wait 3", "tap Intro", "tap adopt", "wait 3");
		Assert.Equal(3, Offer(p).Length);
		Assert.Contains("\"02:59:5", p.Do("show View_RefreshTime"));
	}
}
