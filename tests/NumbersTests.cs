using easyMAP.Converter;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace easyMAP.Tests
{
    public class NumbersTests
    {
        [Fact]
        public void CurrentCultureDecimal_ReadsCommaAndPointAlike()
        {
            Assert.Equal(1.5m, CurrentCultureDecimal.StrToCurrCultDec("1,5"));
            Assert.Equal(1.5m, "1.5".StrToCurrCultDec());
        }
    }
}
