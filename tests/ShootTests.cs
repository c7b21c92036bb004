/*
 * Runs the shooting scene, where enter: and exit: steps send the crosshair's collision messages
 * and a bare click is one mouse-down frame.
 */
using Xunit;

public class ShootTests
{
	[Fact]
	public void aBodyHitCatchesTheSuspectAndAsksForShootSuccess ()
	{
		// The second click runs another mouse-down frame, then presses ChangeScene, whose request
		// the last check reads.
		var screen = Host.run ("shoot", "1", "enter:Criminal", "click", "click:ChangeScene");
		Assert.Contains ("\"Success / You caught the Suspect\"", screen);
		Assert.Matches ("Crosshair .* alpha 0.5", screen);
		Assert.Matches ("Criminal .* alpha 0.5", screen);
		Assert.Contains ("scenario asked for: wide/shootSuccess", screen);
	}

	[Fact]
	public void aCritHitKillsTheSuspectUnlessTheBodyIsTouchedToo ()
	{
		var screen = Host.run ("shoot", "1", "enter:CriminalCrit", "click", "click:ChangeScene");
		Assert.Contains ("\"Failed / You kill the Suspect\"", screen);
		Assert.Contains ("scenario asked for: wide/deadCriminal", screen);
		// Touching Criminal as well as CriminalCrit before the click is expected to count as a
		// catch.
		Assert.Contains ("You caught the Suspect", Host.run ("shoot", "1", "enter:CriminalCrit", "enter:Criminal", "click"));
	}

	[Fact]
	public void aTouchThatEndedIsAMissAndTheSixthMissFailsTheRound ()
	{
		// An enter undone by exit leaves the click a miss, so the count falls from 6 to 5.
		Assert.Contains ("\": 5\"", Host.run ("shoot", "1", "enter:Criminal", "exit:Criminal", "click"));
		var fiveMisses = Host.run ("shoot", "1", "click", "click", "click", "click", "click");
		Assert.Contains ("\": 1\"", fiveMisses);
		Assert.DoesNotContain ("Failed", fiveMisses);
		var screen = Host.run ("shoot", "1", "click", "click", "click", "click", "click", "click", "click:ChangeScene");
		Assert.Contains ("\": 0\"", screen);
		Assert.Contains ("\"Failed / You can't shoot the Suspect\"", screen);
		Assert.Contains ("scenario asked for: wide/shootFail", screen);
	}

	[Fact]
	public void theClockFailsTheRoundAsTheSuspectShrinksAndRunsUp ()
	{
		// Criminal starts at y -200; by 10 seconds it is expected at 0 with scale 0.1.
		Assert.DoesNotContain ("Failed", Host.run ("shoot", "8.5"));
		var screen = Host.run ("shoot", "10");
		Assert.Contains ("Criminal (0, 0) scale 0.1", screen);
		Assert.Contains ("\"Failed / You can't shoot the Suspect\"", screen);
	}
}
