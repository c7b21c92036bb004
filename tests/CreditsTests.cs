/*
 * Checks the credits scene's printed screen twice: mid-scroll, and after the ChangeScene click.
 */
using Xunit;

public class CreditsTests
{
	[Fact]
	public void theCreditsScrollUpThenTheEndScreenAsksForTheTitle ()
	{
		// Credit starts at y -800 with End's speed 400; after two seconds of frames it must read
		// 0.
		var scrolling = Host.run ("credits", "2");
		Assert.Contains ("Credit (0, 0)", scrolling);
		Assert.Contains ("Background1", scrolling);
		Assert.DoesNotContain ("End", scrolling);
		var screen = Host.run ("credits", "5", "click:ChangeScene");
		Assert.DoesNotContain ("Credit", screen);
		Assert.DoesNotContain ("Background1", screen);
		Assert.Contains ("End (0, 0) \"The End\"", screen);
		Assert.Contains ("scenario asked for: wide/title", screen);
	}
}
