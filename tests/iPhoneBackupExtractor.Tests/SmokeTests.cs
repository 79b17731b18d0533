using Xunit;

namespace iPhoneBackupExtractor.Tests
{
	public class SmokeTests
	{
		[Fact]
		public void Placeholder() { Assert.True(true); }
	}
}
