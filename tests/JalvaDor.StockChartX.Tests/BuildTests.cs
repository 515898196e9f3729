using Xunit;

namespace JalvaDor.Tests
{
    public class BuildTests
    {
        [Fact]
        public void LibraryLoads()
        {
            Assert.Equal("JalvaDor.StockChartX", typeof(JalvaDor.ChartValues).Assembly.GetName().Name);
        }
    }
}
