using Xunit;

namespace Tests
{
    public class HomeTests : GameTest
    {
        [Fact]
        public void StartLoadsTheShop()
        {
            Run("tap Start", "wait 1");
            Assert.StartsWith("Scene Scn_Shop", Screen());
        }
    }
}
