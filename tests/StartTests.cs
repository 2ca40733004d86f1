using Xunit;

public class StartTests
{
	[Fact]
	public void IntroThenIslandMenuPanelAndMusic()
	{
		var p = Play.Start();
		Assert.Contains("Loading", p.Do("show Intro"));
		string intro = p.Run("wait 3", "show Intro");
		Assert.Contains("Touch to Start", intro);
		p.Run("tap Intro", "wait 1");
		Assert.DoesNotContain("Intro", p.Do("show UIRoot"));

		string dir = Play.NewFolder();
		var rich = Play.Rich(dir, "Fish", "5000");
		Assert.Contains("Fish \"5,000\"", rich.Do("show Game_Menu"));
	}
}
