using System;
using System.Collections.Generic;
using System.IO;
using easyMAP.Colors;
using easyMAP.Converter;
using easyMAP.Helpers;
using easyMAP.Model;
using Xunit;

namespace easyMAP.Tests
{
    public class ResultsTests
    {
        // The results job as TargetDialog (Next) and LambdaView join it, on the shipped sample target.
        [Fact]
        public void Results_GiveLoggedValuesAndCorrectionsPerRpmAndTps()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "TPS0.csv"), "log;start\nrpm;lambda\n900;1.10\n1900;0.95\n3500;1.00\n");
            File.WriteAllText(Path.Combine(folder, "TPS50.csv"), "rpm;lambda\n950;0.90\n");
            StaticSettingsModel.TpsFilesPath = folder;
            StaticSettingsModel.Files = new List<string> { "TPS0.csv", "TPS50.csv" };
            StaticSettingsModel.TpsType = null;
            StaticSettingsModel.RpmTolerance = 50;
            StaticSettingsModel.RpmDelay = 100;
            StaticSettingsModel.DecimalPrecision = 3;
            StaticSettingsModel.CorrectedMapPrecision = 3;
            StaticSettingsModel.Target = new TargetModel(new Dictionary<string, string>
                { { "Full Name", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Targets", "Sample.txt") } });
            StaticSettingsModel.ListMaxValue = 50;
            ResultsGenerator.ClearTargetDataTable();

            ResultsGenerator.FillTargetDataTable();

            Assert.Equal(new[] { "1000", "2000", "3000", "4000", "5000", "6000" }, ResultsGenerator.GetRpmFromTarget());
            // TPS0 at 1000 RPM: logged 900 + delay 100; leaner than the target 1.00, so fuel is added.
            Assert.Equal(1.10m, ResultsGenerator.GetResultCellValue(1, 1000).StrToCurrCultDec());
            Assert.Equal(9.091m, ResultsGenerator.GetCorrectionCellValue(1.10m, 0, 1000).StrToCurrCultDec());
            // TPS0 at 2000 RPM: richer than the target 1.00, so fuel is taken away.
            Assert.Equal(0.95m, ResultsGenerator.GetResultCellValue(1, 2000).StrToCurrCultDec());
            Assert.Equal(-5.263m, ResultsGenerator.GetCorrectionCellValue(0.95m, 0, 2000).StrToCurrCultDec());
            // TPS50 at 1000 RPM (950 + 100 is within the tolerance): target column 50% holds 0.95.
            Assert.Equal(0.90m, ResultsGenerator.GetResultCellValue(2, 1000).StrToCurrCultDec());
            Assert.Equal(-5.556m, ResultsGenerator.GetCorrectionCellValue(0.90m, 50, 1000).StrToCurrCultDec());
            // No logged line near 3000 RPM (3500 + 100 is past it), and none at all near 2000 in TPS50.
            Assert.Equal("", ResultsGenerator.GetResultCellValue(1, 3000));
            Assert.Equal("", ResultsGenerator.GetResultCellValue(2, 2000));
            // The last target row has no row above it to bracket the RPM.
            Assert.Equal("", ResultsGenerator.GetCorrectionCellValue(1.00m, 0, 6000));
            // The colour range covers this window's values only.
            Assert.Equal(0.90m, StaticSettingsModel.ListMinValue);
            Assert.Equal(1.10m, StaticSettingsModel.ListMaxValue);
            Directory.Delete(folder, true);
        }

        // A blank line or a metadata value holding a colon is no data row; a single TPS column is
        // the target for every TPS.
        [Fact]
        public void FillTargetDataTable_SkipsBlankAndColonLinesAndUsesTheOnlyTpsColumn()
        {
            string target = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            File.WriteAllText(target, "Type: Street\nCustomer: Fabrikam: Lab 2\n\n\t0%\n1000\t1.00\n2000\t0.95\n\n");
            StaticSettingsModel.Target = new TargetModel(new Dictionary<string, string> { { "Full Name", target } });
            StaticSettingsModel.CorrectedMapPrecision = 3;
            ResultsGenerator.ClearTargetDataTable();

            ResultsGenerator.FillTargetDataTable();

            Assert.Equal(new[] { "1000", "2000" }, ResultsGenerator.GetRpmFromTarget());
            Assert.Equal(9.091m, ResultsGenerator.GetCorrectionCellValue(1.10m, 50, 1000).StrToCurrCultDec());
            Assert.Equal("", ResultsGenerator.GetCorrectionCellValue(1.10m, 50, 2000));
            File.Delete(target);
        }

        [Fact]
        public void ResultCellBgColor_GivesEndColoursOutsideTheRangeAndBlendsInside()
        {
            MyColors.SetColors(ColorMode.RedGreen);
            Assert.Equal(new[] { 0, 255, 0 }, ColorManager.ResultCellBgColor(101, 100, 0));
            Assert.Equal(new[] { 255, 0, 0 }, ColorManager.ResultCellBgColor(-1, 100, 0));
            Assert.Equal(new[] { 191, 64, 0 }, ColorManager.ResultCellBgColor(25, 100, 0));

            MyColors.SetColors(ColorMode.RedWhiteGreen);
            Assert.Equal(new[] { 0, 255, 0 }, ColorManager.ResultCellBgColor(101, 100, 0));
            Assert.Equal(new[] { 255, 0, 0 }, ColorManager.ResultCellBgColor(-1, 100, 0));
            Assert.Equal(new[] { 128, 255, 128 }, ColorManager.ResultCellBgColor(75, 100, 0));
            Assert.Equal(new[] { 255, 128, 128 }, ColorManager.ResultCellBgColor(25, 100, 0));

            // The three-colour modes run from the first colour of their name at the minimum.
            MyColors.SetColors(ColorMode.BlueWhiteRed);
            Assert.Equal(new[] { 0, 0, 255 }, ColorManager.ResultCellBgColor(-1, 100, 0));
            MyColors.SetColors(ColorMode.RedWhiteBlue);
            Assert.Equal(new[] { 0, 0, 255 }, ColorManager.ResultCellBgColor(101, 100, 0));
        }
    }
}
