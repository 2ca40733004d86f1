/*
 * Tests the option popup's local settings (language, music and effect sound, push notification,
 * shake effect, more games and the help tutorial) and checks that they survive a restart. Buttons
 * lists the language button suffixes in Language# index order, and the first test pairs them with
 * each language's name for Sand Island. Language changes run behind a curtain that blocks taps for
 * about a second.
 */
using UnityPlayer;
using Xunit;

public class OptionTests
{
	static readonly string[] Buttons = { "KO", "EN", "JP", "CN_T", "CN_S", "SP", "PO" };

	[Fact]
	public void OptionsLocalPart()
	{
		string dir = Play.NewFolder();
		var p = Play.Begin(dir);
		p.Do("tap Island_Menu/option");
		// 언어마다 옵션창이 닫혔다 그 언어로 다시 열린다.
		string[] sand = { "모래섬", "Sand Island", "砂の島", "沙之島", "沙之岛", "Isla de Arena", "Ilha de Areia" };
		for (int i = 0; i < 7; i++)
		{
			// The order runs 2, 3, 4, 5, 6, 0, 1, so all seven languages are chosen and the loop
			// ends on EN.
			int l = (i + 2) % 7;
			p.Do("tap PopUpOption OnClick_Language_" + Buttons[l]);
			// The curtain is still up, so OnClick_No cannot close the popup.
			Assert.Contains("the curtain blocks taps", p.Do("tap PopUpOption OnClick_No"));
			string opt = p.Run("wait 1.1", "show PopUpOption");
			Assert.Contains("Language#" + l + " color=#FFACAC", opt);
			Assert.Contains("BGM_Volum", opt);
			// The book title shows the rest of the UI switched too.
			Assert.Contains("Title \"" + sand[l] + "\"", p.Run("tap Island_Menu/book", "show PopUpBook/Title"));
			p.Do("tap PopUpBook OnClick_No");
		}
		p.Do("tap PopUpOption OnClick_Language_EN");
		p.Do("wait 1.1");

		// BGM toggles mute, the slider sets the volume to 0.3, and turning effects off mutes the
		// shop's popup sound.
		Assert.Contains("playing=basic muted", p.Run("tap PopUpOption OnClick_BGM", "show SoundManager"));
		Assert.DoesNotContain("muted", p.Run("tap PopUpOption OnClick_BGM", "show SoundManager"));
		Assert.Contains("playing=basic volume=0.3", p.Run("slide PopUpOption/BGM_Volum 0.3", "show SoundManager"));
		p.Do("tap PopUpOption OnClick_Effect");
		Assert.Contains("playing=popup muted", p.Run("tap Island_Menu/shop", "show SoundManager"));
		p.Do("tap PopUpShop OnClick_Close");

		// Push toggles: off cancels notification 4, and on schedules it 604,800 s, seven days,
		// ahead.
		Assert.Contains("Notification 4 cancelled", p.Do("tap PopUpOption OnClick_Push"));
		Assert.Contains("Notification 4 in 604800 s", p.Do("tap PopUpOption OnClick_Push"));
		p.Do("tap PopUpOption OnClick_ShakeEffect");
		Assert.False(MonoSingleton<GameManager>.instance.FishCellMgr.ShakeEffect);
		Assert.Contains("OpenURL http", p.Do("tap PopUpOption OnClick_MoreGames"));

		// The menu has faded before Help is tapped, and closing the tutorial brings it back
		// without alpha.
		Assert.Matches(@"Island_Menu alpha=0\s", p.Run("wait 11", "show Island_Menu"));
		p.Do("tap PopUpOption OnClick_Help");
		string tut = p.Do("show PopUpMgr");
		Assert.DoesNotContain("PopUpOption", tut);
		Assert.Contains("tutorialObj#0", tut);
		Assert.Contains("btns#2", tut);
		tut = p.Run("tap PopUpTutorial OnClick_After", "show PopUpTutorial");
		Assert.Contains("tutorialObj#1", tut);
		Assert.DoesNotContain("tutorialObj#0", tut);
		Assert.Contains("tutorialObj#0", p.Run("tap PopUpTutorial OnClick_Before", "show PopUpTutorial"));
		p.Run("tap PopUpTutorial OnClick_No", "wait 1");
		string menu = p.Do("show UIManager");
		Assert.DoesNotContain("PopUpTutorial", menu);
		Assert.DoesNotContain("Island_Menu alpha", menu);
	}

	[Fact]
	public void SettingsPersistAfterRestart()
	{
		string dir = Play.NewFolder();
		var p = Play.Begin(dir);
		p.Run("tap Island_Menu/option", "tap PopUpOption OnClick_Language_JP", "wait 1.1");
		// Every setting is changed once before quitting.
		p.Run("tap PopUpOption OnClick_BGM", "slide PopUpOption/BGM_Volum 0.4", "tap PopUpOption OnClick_Effect",
			"tap PopUpOption OnClick_Push", "tap PopUpOption OnClick_ShakeEffect", "quit");

		p = Play.Start("--data", dir, "--cloud", dir + "/cloud");
		string start = p.Do("wait 3");
		// At restart push stays off, and Intro no longer shows the English start text.
		Assert.Contains("Notification 4 cancelled", start);
		Assert.DoesNotContain("Notification 4 in", start);
		Assert.DoesNotContain("Touch to Start", p.Do("show Intro"));
		Assert.Contains("playing=basic muted volume=0.4", p.Run("tap Intro", "show SoundManager"));
		Assert.False(MonoSingleton<GameManager>.instance.FishCellMgr.ShakeEffect);
		string opt = p.Run("tap Island_Menu/option", "show PopUpOption");
		Assert.Contains("Language#2 color=#FFACAC", opt);
		Assert.Contains("playing=popup muted", p.Do("show SoundManager"));
		// None of these four entries is shown after the restart, and the slider keeps 0.4.
		foreach (string s in new[] { "Sound#0", "Sound#1", "Push", "ShakeEffect" }) Assert.DoesNotContain(s, opt);
		Assert.Contains("value=0.4", opt);

		// 지금 언어를 다시 고르면 아무 일도 없다.
		p.Do("tap PopUpOption OnClick_Language_JP");
		// Choosing the current language again raises no curtain, so OnClick_No closes the popup.
		Assert.DoesNotContain("curtain", p.Do("tap PopUpOption OnClick_No"));
		Assert.Contains("no active object", p.Run("wait 1.1", "show PopUpOption"));
	}
}
