using Xunit;

public class TitleTests
{
	[Fact]
	public void Boot_logs_the_login_then_loads_the_title()
	{
		Host h = new Host().Run("wait 1");
		Assert.Equal(new[] { "scene: FirstCheck", "log: Analytics: login", "scene: TitleScreen" }, h.Lines.GetRange(0, 3));
	}
}
