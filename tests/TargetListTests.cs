using System;
using System.IO;
using System.Linq;
using easyMAP.Model;
using easyMAP.ViewModel;
using Xunit;

namespace easyMAP.Tests
{
    public class TargetListTests
    {
        [Fact]
        public void TargetDialogViewModel_ListsTheShippedSampleTarget()
        {
            StaticSettingsModel.TargetFilesPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Targets") + "\\";

            var target = Assert.Single(new TargetDialogViewModel().Targets);

            Assert.EndsWith("Sample.txt", target.FileName);
            Assert.Equal("Street", target.Type);
            Assert.Equal("Contoso", target.Brand);
            Assert.Equal("Sample", target.Model);
            Assert.Equal(2018, target.Year);
            Assert.Equal("V series", target.EngineType);
            Assert.Equal("Front", target.CylinderPosition);
            Assert.Equal(6000, target.MaxRPM);
            Assert.Equal(1000, target.StepRPM);
            Assert.Equal("Fabrikam", target.Customer);
        }

        [Fact]
        public void TargetDialogViewModel_SkipsShortHeadersAndZeroesNonNumbers()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + "\\";
            Directory.CreateDirectory(folder);
            File.WriteAllText(folder + "short.txt", "Type: Race\nBrand: Short\nModel: X\n\t0%\n1000\t1\n");
            File.WriteAllText(folder + "odd.txt", "Type: Race\nBrand: Odd\nModel: Y\nYear: unknown\nEngine Type: I series\n" +
                "Cylinder Position: Rear\nMax RPM: n/a\nRPM Step: 250\nCustomer: C\n\t0%\n1000\t1\n");
            StaticSettingsModel.TargetFilesPath = folder;

            var target = Assert.Single(new TargetDialogViewModel().Targets);

            Assert.Equal("Odd", target.Brand);
            Assert.Equal(0, target.Year);
            Assert.Equal(0, target.MaxRPM);
            Assert.Equal(250, target.StepRPM);
            Directory.Delete(folder, true);
        }
    }
}
