/*
 * Checks how TargetDialogViewModel turns target file headers into its Targets list, and how
 * DataTableConverter.ConvertTable rearranges a target table. The list tests point the static
 * TargetFilesPath at a folder and then build a view model and read its Targets. One test uses the
 * Sample.txt shipped beside the tests, the other uses temporary files. The table test runs each
 * combination of Swap, Invert TPS and Invert RPM on a two-by-two table, and compares the results
 * as text.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using easyMAP.Converter;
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
            // The path ends in a backslash, the same form as the default TargetFilesPath.
            StaticSettingsModel.TargetFilesPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Targets") + "\\";

            // Assert.Single fails unless exactly one target is listed.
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
            // short.txt has three header lines before its table and must be left out. odd.txt has
            // all nine, and two of its values are not numbers.
            File.WriteAllText(folder + "short.txt", "Type: Race\nBrand: Short\nModel: X\n\t0%\n1000\t1\n");
            File.WriteAllText(folder + "odd.txt", "Type: Race\nBrand: Odd\nModel: Y\nYear: unknown\nEngine Type: I series\n" +
                "Cylinder Position: Rear\nMax RPM: n/a\nRPM Step: 250\nCustomer: C\n\t0%\n1000\t1\n");
            StaticSettingsModel.TargetFilesPath = folder;

            var target = Assert.Single(new TargetDialogViewModel().Targets);

            Assert.Equal("Odd", target.Brand);
            // "unknown" and "n/a" become 0 rather than dropping the file.
            Assert.Equal(0, target.Year);
            Assert.Equal(0, target.MaxRPM);
            Assert.Equal(250, target.StepRPM);
            Directory.Delete(folder, true);
        }

        // The target preview's views: Swap, Invert TPS and Invert RPM.
        [Fact]
        public void ConvertTable_SwapsAndInvertsInThatOrderWhileTheAxisColumnStays()
        {
            var table = new DataTable();
            table.Columns.Add("RPM");
            table.Columns.Add("0%");
            table.Columns.Add("50%");
            table.Rows.Add("1000", "a", "b");
            table.Rows.Add("2000", "c", "d");

            // Swap transposes the table: the axis header becomes TPS, the RPM values become
            // columns, and each TPS column becomes a row.
            Assert.Equal("TPS,1000,2000|0%,a,c|50%,b,d", Show(DataTableConverter.ConvertTable(1, 0, 0, table)));
            // Invert TPS reverses the TPS columns, while RPM stays the first column.
            Assert.Equal("RPM,50%,0%|1000,b,a|2000,d,c", Show(DataTableConverter.ConvertTable(0, 1, 0, table)));
            // Invert RPM reverses the row order.
            Assert.Equal("RPM,0%,50%|2000,c,d|1000,a,b", Show(DataTableConverter.ConvertTable(0, 0, 1, table)));
            // Swap comes first, so the two reversals act on the transposed table. This gives rows
            // 50% then 0%, and columns 2000 then 1000.
            Assert.Equal("TPS,2000,1000|50%,d,b|0%,c,a", Show(DataTableConverter.ConvertTable(1, 1, 1, table)));
        }

        /// <summary>
        /// Column names joined by commas, then each row's items, with lines separated by "|".
        /// </summary>
        private static string Show(DataTable table)
        {
            return string.Join("|", new[] { string.Join(",", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)) }
                .Concat(table.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray))));
        }
    }
}
