using Xunit;

public class SearchTests
{
	[Fact]
	public void findingTheBinThenTheBloodAsksForSearchSuccess ()
	{
		// The clicks after the blood is found cost no life.
		var screen = Host.run ("search", "2", "click:SampahTutup", "2", "click:BloodButton", "1", "click", "1", "click:ChangeScene", "1");
		Assert.Contains ("LifeCount (-294, 184) \": 3\"", screen);
		Assert.DoesNotContain ("Background1", screen);
		Assert.Contains ("Background2 (0, 0) alpha 0.5", screen);
		Assert.Contains ("BloodButton", screen);
		Assert.Contains ("Found (0, 131)", screen);
		Assert.Contains ("Blood (0, 0)", screen);
		Assert.Contains ("scenario asked for: wide/searchSuccess", screen);
	}

	[Fact]
	public void aWrongClickCostsALifeHalfASecondLaterAndTheRightOneIsFree ()
	{
		Assert.Contains ("\": 3\"", Host.run ("search", "1", "click", "0.4"));
		Assert.Contains ("\": 2\"", Host.run ("search", "1", "click", "0.6"));
		Assert.Contains ("\": 3\"", Host.run ("search", "1", "click:SampahTutup", "1"));
		// Once the bin is open, a wrong click still costs one life.
		Assert.Contains ("\": 2\"", Host.run ("search", "1", "click:SampahTutup", "2", "click", "1"));
	}

	[Fact]
	public void runningOutOfLivesAsksForSearchFail ()
	{
		var screen = Host.run ("search", "1", "click", "1", "click", "1", "click", "1");
		Assert.Contains ("Background1 (0, 0) alpha 0.5", screen);
		Assert.Contains ("Fail (0, 131)", screen);
		Assert.Contains ("scenario asked for: none", screen);
		Assert.Contains ("scenario asked for: wide/searchFail", Host.run ("search", "1", "click", "1", "click", "1", "click", "1", "click:ChangeScene"));
		// Two quick misses at two lives both land; a right click at the last life does not fail.
		Assert.Contains ("Fail (0, 131)", Host.run ("search", "1", "click", "1", "click", "click", "1"));
		Assert.DoesNotContain ("Fail", Host.run ("search", "1", "click", "1", "click", "1", "click:SampahTutup", "2", "click:BloodButton", "1"));
	}
}
