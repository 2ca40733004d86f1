/*
 * Drives the port reward and the drifting bottle through a player, reading counts back out of the
 * text that show prints. The port flow is tap, claim, optional extra reward, then a three-hour
 * cooldown. The second test seeds a land layout into the saved game and checks a larger reward
 * range and a single payout. Two of the tests repeat a short run with ads off to see the ad-only
 * steps vanish.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityPlayer;
using Xunit;

public class PortTests
{
	/// <summary>
	/// Pulls the number from a line such as FishCount "1,234" by matching the name, a space and
	/// quoted digits, then dropping the commas, which gives 1234. If nothing matches, the empty
	/// group makes int.Parse throw and the test fails.
	/// </summary>
	static int Label(string shown, string name)
	{
		return int.Parse(Regex.Match(shown, name + " \"([0-9,]+)\"").Groups[1].Value.Replace(",", ""));
	}

	[Fact]
	public void Port()
	{
		var p = Play.Start();
		p.Run("wait 3", "tap Intro");
		Assert.Contains("ReadyObj", p.Do("show Port"));
		p.Do("tap Port");
		int fish = Label(p.Do("show PopUpPortReward"), "FishCount");
		Assert.InRange(fish, 100, 199);

		string claim = p.Do("tap PopUpPortReward OnClick_Finished");
		// 10800 s is 3 × 3600, the three-hour cooldown that the later RemainTime 02:59:5x and wait
		// 3h checks rely on.
		Assert.Contains("Notification 1 in 10800 s", claim);
		Assert.Equal(fish, Label(p.Do("show Game_Menu"), "Fish"));
		Assert.DoesNotContain("ReadyObj", p.Do("show Port"));
		int pearls = Label(p.Do("show Added"), "PearlCount");
		Assert.InRange(pearls, 20, 29);

		p.Run("tap PopUpPortReward OnClick_AddtionalReward", "wait 3");
		Assert.Contains("You got " + pearls + " pearls", p.Do("show PopUpBox"));
		Assert.Equal(pearls, Label(p.Do("show Game_Menu"), "Pearl"));
		Assert.Contains("no active object", p.Do("show PopUpPortReward"));

		p.Run("tap Btn_Yes", "tap Port");
		Assert.Contains("RemainTime \"02:59:5", p.Do("show PopUpPortReward"));
		Assert.Contains("Doing", p.Do("show PopUpPortReward"));
		p.Do("wait 3h");
		Assert.Contains("FishCount", p.Do("show Finished"));
		Assert.Contains("ReadyObj", p.Do("show Port"));
	}

	[Fact]
	public void RewardRangeFollowsPlotsAndIsAddedOnceWithoutAd()
	{
		string dir = Play.NewFolder();
		string plot = "{\"GroundState\":S,\"BuildingType\":0,\"BuildingFloor\":0,\"BuildState\":0,\"BuildTime\":\"0001-01-01T00:00:00\"}";
		string[] states = { "0", "0", "1", "1" };
		// Four plots take their states from the array and eight more take state 4, twelve in all
		// to match the twelve build times below.
		string land = string.Join(",", states.Concat(Enumerable.Repeat("4", 8)).Select(s => plot.Replace("S", s)));
		Play.Save(dir, "LandInfo_Sand", "{\"listGroundData\":[" + land + "],\"listBuildTime\":[" + string.Join(",", Enumerable.Repeat("0", 12)) + "]}");
		var p = Play.Start("--data", dir, "--cloud", dir + "/cloud");
		p.Run("wait 3", "tap Intro", "tap Port");
		int fish = Label(p.Do("show PopUpPortReward"), "FishCount");
		Assert.InRange(fish, 400, 599);
		// Claiming twice must still leave exactly one reward in the fish count.
		p.Run("tap PopUpPortReward OnClick_Finished", "tap PopUpPortReward OnClick_Finished");
		Assert.Equal(fish, Label(p.Do("show Game_Menu"), "Fish"));

		var off = Play.Start("--ads", "off");
		off.Run("wait 3", "tap Intro", "tap Port", "tap PopUpPortReward OnClick_Finished");
		Assert.Contains("no active object", off.Do("show PopUpPortReward"));
		Assert.InRange(Label(off.Do("show Game_Menu"), "Fish"), 100, 199);
	}

	[Fact]
	public void Bottle()
	{
		var p = Play.Start();
		p.Run("wait 3", "tap Intro", "wait 4m");
		Assert.Contains("no active object", p.Do("show Bottle"));
		p.Do("wait 61");
		p.Do("tap Bottle");
		Assert.Contains("no active object", p.Do("show Bottle"));
		p.Run("tap Btn_AD", "wait 2.5");
		string shown = p.Do("show PopUpBottle");
		string[] skills = { "Fish Swap", "Fishing Rod", "Fishing Net" };
		int i = System.Array.FindIndex(skills, s => shown.Contains("Btn_End \"" + s + " x1\""));
		Assert.True(i >= 0, shown);
		Assert.Contains("ChoiceEffect", p.Do("show Skills#" + i));
		Assert.Equal(1, Label(p.Do("show Game_Menu"), "SkillCount#" + i));
		Assert.Equal(0, Label(p.Do("show Game_Menu"), "SkillCount#" + (i + 1) % 3));

		var off = Play.Start("--ads", "off");
		off.Run("wait 3", "tap Intro", "wait 11m");
		Assert.Contains("no active object", off.Do("show Bottle"));
	}
}
