/*
 * Walks the shop, the skill shop and the options restore through a player, with real-money goods
 * going through StoreService. By default those purchases come back unpaid, so the first test
 * checks that nothing is granted. The second sets the static TestPays flag to make them succeed,
 * and it relies on the assembly-wide setting that disables parallel tests, since every test shares
 * that flag. The third covers goods bought with pearls.
 */
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
	[Fact]
	public void ShopAndSkillShop()
	{
		var p = Play.Start();
		p.Run("wait 3", "tap Intro", "tap shop");
		Assert.Contains("no_adsbox", p.Do("show PopUpShop"));
		Assert.Contains("facebook_btnTxt \"Get\"", p.Do("show PopUpShop"));

		// The social button grants 50 pearls once and flips its label from Get to Go. The second
		// tap below opens no popup and adds nothing.
		Assert.Contains("OpenURL https://www.facebook.com/", p.Do("tap facebook"));
		Assert.Contains("Thanks for the like", p.Do("show PopUpPurchaseComplete"));
		Assert.Contains("Pearl \"50\"", p.Do("show Game_Menu"));
		Assert.Contains("facebook_btnTxt \"Go\"", p.Do("show PopUpShop"));
		p.Run("tap PopUpPurchaseComplete OnClick_Close", "tap facebook");
		Assert.Contains("Pearl \"50\"", p.Do("show Game_Menu"));
		Assert.Contains("no active object", p.Do("show PopUpPurchaseComplete"));
		Assert.Contains("OpenURL http://onelink.to/", p.Do("tap rollingmouse"));

		// Every asserted purchase here ends unpaid, so the pearl count and the skill counts must
		// stay as they were.
		string unpaid = p.Run("tap pearlbox_1", "tap pearlbox_5", "tap no_adsbox", "tap PopUpShop OnClick_SkillShop",
			"tap one_fishswap_skill", "tap one_fishingnets_skill", "tap PurchaserObj_specialskillbox");
		Assert.Contains("Store: purchase pearlbox_5: unpaid", unpaid);
		Assert.Contains("Store: purchase one_fishingnets_skill: unpaid", unpaid);
		Assert.Contains("Store: purchase specialskillbox: unpaid", unpaid);
		Assert.Contains("no active object", p.Do("show PopUpPurchaseComplete"));
		string menu = p.Do("show Game_Menu");
		Assert.Contains("Pearl \"50\"", menu);
		Assert.DoesNotContain("SkillCount#0 \"1", menu);
		Assert.DoesNotContain("SkillCount#2 \"1", menu);

		p.Run("tap PopUpSkillShop OnClick_Shop", "tap PopUpShop OnClick_Close", "tap option");
		Assert.Contains("Store: restore: failed, nothing restored", p.Do("tap PopUpOption OnClick_Restore"));
		p.Run("tap PopUpOption OnClick_Close", "tap shop");
		Assert.Contains("no_adsbox", p.Do("show PopUpShop"));
	}

	[Fact]
	public void PaidProductsAreGrantedAsPurchaseCompleteSays()
	{
		string dir = Play.NewFolder();
		var p = Play.Rich(dir, "Pearl", "100");
		p.Run("wait 3", "tap Intro", "tap shop");
		try
		{
			// Reset in finally, so that a failed assertion cannot leave later tests with paid
			// purchases.
			StoreService.TestPays = true;
			string[] goods = { "pearlbox_1", "pearlbox_2", "pearlbox_3", "pearlbox_4", "pearlbox_5" };
			string[] says = { "A handful", "A pouch", "A box", "A chest", "A mountain" };
			for (int i = 0; i < goods.Length; i++)
			{
				p.Do("tap " + goods[i]);
				Assert.Contains(says[i], p.Do("show PopUpPurchaseComplete"));
				p.Do("tap PopUpPurchaseComplete OnClick_Close");
			}
			// The five boxes together add 5,450 to the 100 seeded pearls.
			Assert.Contains("Pearl \"5,550\"", p.Do("show Game_Menu"));

			p.Do("tap no_adsbox");
			Assert.Contains("No more ads", p.Do("show PopUpPurchaseComplete"));
			p.Run("tap PopUpPurchaseComplete OnClick_Close", "tap PopUpShop OnClick_Close", "tap shop");
			Assert.DoesNotContain("no_adsbox", p.Do("show PopUpShop"));

			p.Run("tap PopUpShop OnClick_SkillShop", "tap one_fishswap_skill");
			Assert.Contains("Fish Swap x1 Get", p.Do("show PopUpPurchaseComplete"));
			p.Run("tap PopUpPurchaseComplete OnClick_Close", "tap one_fishingrod_skill", "tap PopUpPurchaseComplete OnClick_Close",
				"tap one_fishingnets_skill", "tap PopUpPurchaseComplete OnClick_Close", "tap PurchaserObj_specialskillbox");
			string box = p.Do("show PopUpPurchaseComplete");
			Assert.Contains("SpecialProduct", box);
			Assert.Contains("Fish Swap x30 Get\\nFishing Rod x30 Get\\nFishing Net x30 Get", box);
			string menu = p.Do("show Game_Menu");
			// 31 is one single purchase plus thirty from the special box, for each of the three
			// skills.
			Assert.Contains("SkillCount#0 \"31\"", menu);
			Assert.Contains("SkillCount#1 \"31\"", menu);
			Assert.Contains("SkillCount#2 \"31\"", menu);
		}
		finally
		{
			StoreService.TestPays = false;
		}
		p.Do("quit");
		// A fresh player on the same folder shows that the no-ads purchase was saved and not just
		// held in memory.
		p = Play.Start("--data", dir, "--cloud", dir + "/cloud");
		p.Run("wait 3", "tap Intro", "tap shop");
		Assert.DoesNotContain("no_adsbox", p.Do("show PopUpShop"));
	}

	[Fact]
	public void PearlGoodsPayInPearlsOrOfferTheShop()
	{
		string dir = Play.NewFolder();
		var p = Play.Rich(dir, "Pearl", "150");
		p.Run("wait 3", "tap Intro", "tap shop", "tap pearltofish");
		Assert.Contains("Pearls traded for fish", p.Do("show PopUpPurchaseComplete"));
		string menu = p.Do("show Game_Menu");
		// One trade turns 100 of the 150 pearls into 10,000 fish. The second trade, with 50 left,
		// is refused and the count stays.
		Assert.Contains("Fish \"10,000\"", menu);
		Assert.Contains("Pearl \"50\"", menu);

		p.Run("tap PopUpPurchaseComplete OnClick_Close", "tap pearltofish");
		Assert.Contains("Not enough", p.Do("show PopUpBox"));
		Assert.Contains("Pearl \"50\"", p.Do("show Game_Menu"));
		// Accepting the not-enough box reopens the shop, which PopUpMgr then lists.
		p.Run("tap PopUpShop OnClick_Close", "tap Btn_Yes");
		Assert.Contains("PopUpShop", p.Do("show PopUpMgr"));
	}
}
