/*
 * Checks that the score starts at zero and each increase returns the running total, 5 then 12.
 */
using Xunit;

public class ScoreTests
{
	[Fact]
	public void IncreaseScoreAddsThroughTheEncryptedStore()
	{
		ScoreManager scoreManager = new ScoreManager();
		Assert.Equal(0, scoreManager.score);
		Assert.Equal(5, scoreManager.IncreaseScore(5));
		Assert.Equal(12, scoreManager.IncreaseScore(7));
		Assert.Equal(12, scoreManager.score);
	}
}
