using Xunit;
namespace CommonClass.Tests { public class SmokeTests { [Fact] public void Runs() { Assert.True(true); } } }
