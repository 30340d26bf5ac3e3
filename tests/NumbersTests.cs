/*
 * Checks three helpers on their own: decimal parsing that accepts comma or point, the
 * corrected-map cell formula, and hex colour reading. Parallel test runs are turned off for the
 * whole assembly, so tests that write the shared static StaticSettingsModel run one after another.
 */
using System;
using easyMAP.Converter;
using easyMAP.Helpers;
using easyMAP.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace easyMAP.Tests
{
    public class NumbersTests
    {
        [Fact]
        public void CurrentCultureDecimal_ReadsCommaAndPointAlikeAndRefusesText()
        {
            // "1,5" and "1.5" both come out as 1.5; the Try form returns false where the plain
            // form throws FormatException.
            Assert.Equal(1.5m, CurrentCultureDecimal.StrToCurrCultDec("1,5"));
            Assert.Equal(1.5m, "1.5".StrToCurrCultDec());
            Assert.Equal(1.5, "1,5".StrToCurrCultDouble());
            Assert.False("abc".TryStrToCurrCultDec());
            Assert.Throws<FormatException>(() => "abc".StrToCurrCultDec());
        }

        [Fact]
        public void FillCorrectedMapCell_AppliesThePercentAndLeavesBlankInputEmpty()
        {
            StaticSettingsModel.CorrectedMapPrecision = 3;

            // The first argument is the percent: 50 × (1 + 10/100) = 55.
            Assert.Equal(55m, ResultsGenerator.FillCorrectedMapCell("10", "50").StrToCurrCultDec());
            Assert.Equal("", ResultsGenerator.FillCorrectedMapCell("", "50"));
        }

        [Fact]
        public void HexToRgb_ReadsHtmlColours()
        {
            // FF, 80 and 00 read as 255, 128 and 0.
            Assert.Equal(new[] { 255, 128, 0 }, ColorManager.HexToRgb("#FF8000"));
        }
    }
}
