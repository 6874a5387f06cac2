using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void UnknownSceneIsReported()
	{
		Start("NoSuchScene");
		Assert.Contains("couldn't be loaded", Log);
	}
}
