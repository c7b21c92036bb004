/*
 * Runs the log scene, whose extra arguments become log lines before [showlog] starts, and checks
 * the printed tree.
 */
using Xunit;

public class LogTests
{
	[Fact]
	public void showlogPutsTheLinesInOrderUnderContentAndStopsClicks ()
	{
		var screen = Host.run ("log", "Hello there", "Where were you last night?");
		Assert.Contains ("CanvasLog (0, 0) shown\n  ScrollView (0, 0)\n    Content (0, 0)\n      LogContent (0, 0) \"Hello there\"\n      LogContent (0, 0) \"Where were you last night?\"\n", screen);
		// Host.run sets this flag to yes first, so no means [showlog] turned it off.
		Assert.Contains ("clicks advance the story: no", screen);
	}

	[Fact]
	public void anEmptyLogOpensWithNoEntries ()
	{
		var screen = Host.run ("log");
		Assert.Contains ("CanvasLog (0, 0) shown", screen);
		Assert.DoesNotContain ("LogContent", screen);
	}
}
