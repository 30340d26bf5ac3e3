/*
 * Builds and shows four tables that share one RPM row order: result values from ResultsGenerator
 * for each target RPM and each file in StaticSettingsModel.Files, a correction value for each
 * result, an original map the user pastes in, and a corrected map that scales the original by the
 * correction. ResultsGenerate fills the tables once during construction, and schemaDT's RPM-only
 * layout is copied both to start and to reset the two maps. Every grid is bound through
 * DataTableConverter with the three view-mode values. Committing an edit to a result cell
 * recomputes that cell's colour and correction, and its corrected-map cell when an original value
 * exists. Pasting through the menu or Ctrl+V runs the PastePreview wizard to fill the maps, copy
 * and save place the current tab's grid on the clipboard, and closing drops the tables and clears
 * ResultsGenerator's target data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using easyMAP.Colors;
using easyMAP.Converter;
using easyMAP.Helpers;
using easyMAP.Model;
using Microsoft.Win32;
using MahApps.Metro.Controls;
using System.Linq;
using System.Windows.Media;

namespace easyMAP
{
    public partial class LambdaView : MetroWindow
    {
        /// <summary>
        /// The first three entries are passed as the first three arguments of every
        /// DataTableConverter.ConvertTable call, so the array needs at least three values.
        /// </summary>
        public int[] viewModeArray;
        /// <summary>
        /// An "RPM" column followed by one column per file, and one row per non-zero target RPM,
        /// holding result strings.
        /// </summary>
        private DataTable resultDT = new DataTable();
        /// <summary>
        /// Same shape as resultDT. A cell is "" where the result is empty and stays null where the
        /// correction could not be computed.
        /// </summary>
        private DataTable correctionDT = new DataTable();
        /// <summary>
        /// Same columns as resultDT, but each row carries only its RPM. Both map tables are copied
        /// from it.
        /// </summary>
        private DataTable schemaDT = new DataTable();
        /// <summary>
        /// Filled by the paste wizard and read when a result edit recomputes a corrected-map cell.
        /// </summary>
        private DataTable originalMapDT = new DataTable();
        /// <summary>
        /// Holds each original value times (correction + 100) / 100, rounded to
        /// StaticSettingsModel.CorrectedMapPrecision.
        /// </summary>
        private DataTable correctedMapDT = new DataTable();


        /// <summary>
        /// tableMode is stored and the colour mode is set before ResultsGenerate, because the
        /// SetBindings call at its end reads viewModeArray and the grids are drawn with the current
        /// colours.
        /// </summary>
        public LambdaView(int[] tableMode)
        {
            InitializeComponent();
            viewModeArray = tableMode;
            ResourceManager.SetLanguageDictionary(this);
            MyColors.SetColors(ColorMode.RedGreen);
            ResultsGenerate();
        }


        /// <summary>
        /// Builds the columns first and then one row per RPM, so the row index in resultDT,
        /// correctionDT and schemaDT is the same for a given RPM.
        /// </summary>
        private void ResultsGenerate()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            NLogMessages.Info(string.Empty, LogStatus.Opened);
            resultDT.Columns.Add("RPM");
            correctionDT.Columns.Add("RPM");
            schemaDT.Columns.Add("RPM");
            foreach (string file in StaticSettingsModel.Files)
            {
                // The name is cut at its first dot, so "TPS20.csv" becomes the column "TPS20".
                string file_noext = file.Remove(file.IndexOf('.'));
                resultDT.Columns.Add(file_noext);
                correctionDT.Columns.Add(file_noext);
                schemaDT.Columns.Add(file_noext);
            }
            foreach (string rpm in ResultsGenerator.GetRpmFromTarget())
            {
                // Empty and zero RPM entries are skipped; the empty check runs first so Convert
                // never sees an empty value.
                if (!string.IsNullOrEmpty(rpm) && Convert.ToInt32(rpm) != 0)
                {
                    // Both arrays use resultDT's column count, which matches correctionDT because
                    // both got the same columns above. Index 0 is the RPM.
                    string[] resultRow = new string[resultDT.Columns.Count];
                    string[] correctionRow = new string[resultDT.Columns.Count];
                    resultRow[0] = rpm;
                    correctionRow[0] = rpm;
                    // The schema row receives only the RPM value, leaving every file column empty.
                    schemaDT.Rows.Add(rpm);
                    foreach (DataColumn column in resultDT.Columns.Cast<DataColumn>().Skip(1))
                    {
                        // The column ordinal serves as the file position: ordinal 1 is the first
                        // file in StaticSettingsModel.Files.
                        string resultCellValue = ResultsGenerator.GetResultCellValue(column.Ordinal, Convert.ToInt32(rpm));
                        resultRow[column.Ordinal] = resultCellValue;
                        if (resultCellValue != "")
                        {
                            try
                            {
                                // The TPS comes from the column name with every T, P and S
                                // removed, so "TPS20" parses to 20.
                                string correctionCellValue = ResultsGenerator.GetCorrectionCellValue(
                                    resultCellValue: CurrentCultureDecimal.StrToCurrCultDec(resultCellValue),
                                    currentTPS: Convert.ToInt32(column.ColumnName.Replace("T", "").Replace("P", "").Replace("S", "")),
                                    currentRPM: Convert.ToInt32(rpm));
                                correctionRow[column.Ordinal] = correctionCellValue;
                            }
                            catch (Exception ex) when (ex is FormatException || ex is DivideByZeroException)
                            {
                                // The failed cell stays null in correctionRow. The logged row
                                // number is correctionDT.Rows.Count, which is the zero-based index
                                // of the row being built.
                                NLogMessages.Warning($"Col{{{column.Ordinal}}}, Row:{{{correctionDT.Rows.Count}}}, Val:{{{resultCellValue}}}, Correction map generating error:{{{ex.Message}}}");
                            }
                        }
                        else
                        {
                            // An empty result gives an empty correction rather than a computed
                            // one.
                            correctionRow[column.Ordinal] = "";
                        }
                    }
                    resultDT.Rows.Add(resultRow);
                    correctionDT.Rows.Add(correctionRow);
                }
            }
            // Both maps start as the RPM-only schema, so every map cell is empty until a paste
            // fills it.
            originalMapDT = schemaDT.Copy();
            correctedMapDT = schemaDT.Copy();
            SetBindings();
            NLogMessages.Info(string.Empty, LogStatus.Closed);
            Mouse.OverrideCursor = Cursors.Arrow;
        }

        /// <summary>
        /// Each call converts the tables again and replaces all four grids' sources with new views,
        /// so the tables are what holds the data between rebinds.
        /// </summary>
        private void SetBindings()
        {
            resultDataGrid.ItemsSource = DataTableConverter
                .ConvertTable(viewModeArray[0], viewModeArray[1], viewModeArray[2], resultDT)
                .DefaultView;
            fuelingCorrectionDataGrid.ItemsSource = DataTableConverter
                .ConvertTable(viewModeArray[0], viewModeArray[1], viewModeArray[2], correctionDT)
                .DefaultView;
            originalMapDataGrid.ItemsSource = DataTableConverter
                .ConvertTable(viewModeArray[0], viewModeArray[1], viewModeArray[2], originalMapDT)
                .DefaultView;
            correctedMapDataGrid.ItemsSource = DataTableConverter
                .ConvertTable(viewModeArray[0], viewModeArray[1], viewModeArray[2], correctedMapDT)
                .DefaultView;
            resultDataGrid.Items.Refresh();//required to update colors
            fuelingCorrectionDataGrid.Items.Refresh();
            originalMapDataGrid.Items.Refresh();
            correctedMapDataGrid.Items.Refresh();
        }

        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            // A radio button whose name matches no case leaves the colour mode unchanged, but the
            // result grid is still rebound below.
            switch (((RadioButton)sender).Name)
            {
                case "RedGreen":
                    MyColors.SetColors(ColorMode.RedGreen);
                    break;
                case "GreenRed":
                    MyColors.SetColors(ColorMode.GreenRed);
                    break;
                case "RedWhiteGreen":
                    MyColors.SetColors(ColorMode.RedWhiteGreen);
                    break;
                case "GreenWhiteRed":
                    MyColors.SetColors(ColorMode.GreenWhiteRed);
                    break;
                case "RedWhiteBlue":
                    MyColors.SetColors(ColorMode.RedWhiteBlue);
                    break;
                case "BlueWhiteRed":
                    MyColors.SetColors(ColorMode.BlueWhiteRed);
                    break;
                case "BlackWhite":
                    MyColors.SetColors(ColorMode.BlackWhite);
                    break;
            }

            // Only the result grid is rebound under the new colour mode. The other three grids are
            // not refreshed here.
            resultDataGrid.ItemsSource = null;
            resultDataGrid.ItemsSource = DataTableConverter.ConvertTable(viewModeArray[0], viewModeArray[1], viewModeArray[2], resultDT).DefaultView;
        }

        // Enable header to clipboard
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // An unchecked or indeterminate (null) box both count as excluding headers. The
            // setting is applied to all four grids so copy and save behave the same on every tab.
            var copyMode = ((CheckBox)sender).IsChecked == true ? DataGridClipboardCopyMode.IncludeHeader : DataGridClipboardCopyMode.ExcludeHeader;
            resultDataGrid.ClipboardCopyMode = copyMode;
            fuelingCorrectionDataGrid.ClipboardCopyMode = copyMode;
            originalMapDataGrid.ClipboardCopyMode = copyMode;
            correctedMapDataGrid.ClipboardCopyMode = copyMode;
        }
        private void saveAsBtn_Click(object sender, RoutedEventArgs e)
        {

            // The filter offers only CSV and TXT, and the dialog opens in the user's documents
            // folder.
            SaveFileDialog savefile = new SaveFileDialog
            {
                Filter = "CSV file|*.csv|TXT file|*.txt",
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal)
            };
            if (savefile.ShowDialog() == true)
            {
                // The grid is copied to the clipboard before the extension is checked, so the
                // clipboard is replaced even when the wrong-format message follows. Clearing the
                // selection afterwards also drops any selection the user had.
                DataGrid grid = GetCurrentDataGrid();
                grid.SelectAllCells();
                ApplicationCommands.Copy.Execute(null, grid);
                grid.UnselectAllCells();
                // The checks use Contains on the lowercased name, so "map.csv.txt" contains ".csv"
                // and is written in the semicolon CSV form.
                string fileWithExts = savefile.SafeFileName.ToLower(); // "Name.ext"
                if (fileWithExts.Contains(".csv") || fileWithExts.Contains(".txt"))
                {
                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(savefile.FileName))
                    {
                        if (fileWithExts.Contains(".csv"))
                        {
                            string clipboardData = (string)Clipboard.GetData(DataFormats.Text);
                            sw.Write(clipboardData.Replace('\t', ';')); // conversion for csv file format
                        }
                        else if (fileWithExts.Contains(".txt"))
                        {
                            sw.Write((string)Clipboard.GetData(DataFormats.Text));
                        }
                    }
                }
                else
                {
                    // A name containing neither ".csv" nor ".txt" writes no file and shows the
                    // localised WrongFormat message.
                    MessageBox.Show(Resources["WrongFormat"].ToString());
                }
            }
        }
        /// <summary>
        /// Maps tab indexes 0 to 3 to the result, correction, original-map and corrected-map grids.
        /// For any other index, such as -1, it returns a new empty DataGrid that is not shown, so
        /// callers never get null.
        /// </summary>
        private DataGrid GetCurrentDataGrid()
        {
            DataGrid grid = new DataGrid();
            switch (tabControl.SelectedIndex)
            {
                case 0:
                    grid = resultDataGrid;
                    break;
                case 1:
                    grid = fuelingCorrectionDataGrid;
                    break;
                case 2:
                    grid = originalMapDataGrid;
                    break;
                case 3:
                    grid = correctedMapDataGrid;
                    break;
            }

            return grid;
        }

        private void chartBtn_Click(object sender, RoutedEventArgs e)
        {
        }

        private void copyButton_Click(object sender, RoutedEventArgs e)
        {
            // Copies the same way as the save path: all cells of the current tab are selected,
            // copied as text, then unselected.
            DataGrid grid = GetCurrentDataGrid();
            grid.SelectAllCells();
            ApplicationCommands.Copy.Execute(null, grid);
            grid.UnselectAllCells();
        }

        /// <summary>
        /// The colour choices are shown only on the result tab and the clear button only on the
        /// original-map tab. Every other tab hides both.
        /// </summary>
        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((TabControl)sender).SelectedIndex == 0)
            {
                colorsStack.Visibility = Visibility.Visible;
                clearButton.Visibility = Visibility.Hidden;
            }
            else if (((TabControl)sender).SelectedIndex == 2)
            {
                colorsStack.Visibility = Visibility.Hidden;
                clearButton.Visibility = Visibility.Visible;
            }
            else
            {
                colorsStack.Visibility = Visibility.Hidden;
                clearButton.Visibility = Visibility.Hidden;
            }
        }

        private void fuelingCorrectionDataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {

        }

        /// <summary>
        /// Only committed edits are handled, so a cancelled edit leaves the cell and the tables
        /// untouched.
        /// </summary>
        private void resultDataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.EditAction == DataGridEditAction.Commit)
            {
                try
                {
                    var textBox = e.EditingElement as TextBox;
                    var newValue = textBox.Text;

                    // The row view is read to get the RPM of the edited row from its first column.
                    var dataRowView = resultDataGrid.CurrentItem as DataRowView;

                    // The cell is recoloured straight away from the new value within the
                    // ListMinValue to ListMaxValue range, before SetBindings rebuilds the grid.
                    int[] colors = ColorManager.ResultCellBgColor(CurrentCultureDecimal.StrToCurrCultDec(newValue), StaticSettingsModel.ListMaxValue, StaticSettingsModel.ListMinValue);
                    (e.Column.GetCellContent(e.Row).Parent as DataGridCell).Background = new SolidColorBrush(
                        Color.FromRgb((byte)colors[0],
                        (byte)colors[1],
                        (byte)colors[2]));

                    // i and j are positions in the grid and are written straight into resultDT,
                    // correctionDT and the map tables. Those positions must therefore match the
                    // tables' own row and column order.
                    int i = resultDataGrid.Items.IndexOf(resultDataGrid.CurrentItem);
                    int j = e.Column.DisplayIndex;
                    string rpmStr = dataRowView.Row.ItemArray[0].ToString();
                    
                    // The TPS is parsed from the column header the same way as in ResultsGenerate,
                    // so the header "TPS40" gives 40.
                    string fuelCorrectionValue = ResultsGenerator
                        .GetCorrectionCellValue(
                            resultCellValue: CurrentCultureDecimal.StrToCurrCultDec(newValue),
                            currentTPS: Convert.ToInt32(e.Column.Header.ToString().Replace("T", "").Replace("P", "").Replace("S", "")),
                            currentRPM: Convert.ToInt32(rpmStr));
                    resultDT.Rows[i][j] = newValue;
                    correctionDT.Rows[i][j] = fuelCorrectionValue;


                    // An index outside the original map leaves this string empty, and the
                    // corrected map is then not updated below.
                    string originalValueStr = string.Empty;
                    try
                    {
                        originalValueStr = originalMapDT.Rows[i][j].ToString();
                    }
                    catch (IndexOutOfRangeException)
                    {
                        // ignore
                    }
                    // The corrected cell is recomputed only when both the original value and the
                    // new correction parse as decimals. Otherwise the previous corrected value is
                    // kept.
                    if (CurrentCultureDecimal.TryStrToCurrCultDec(originalValueStr) && (CurrentCultureDecimal.TryStrToCurrCultDec(fuelCorrectionValue)))
                    {
                        correctedMapDT.Rows[i][j] = ResultsGenerator.FillCorrectedMapCell(fuelCorrectionValue, originalValueStr);
                    }

                    // All four grids are rebuilt from the updated tables. Any exception in the
                    // steps above instead reaches the catch, which calls CancelEdit on the grid.
                    SetBindings();
                }
                catch (Exception)
                {
                    (sender as DataGrid).CancelEdit();
                }
            }
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // DataGridCellInfo is a struct, so with no selection FirstOrDefault returns a default
            // whose Column is null. The ?. then passes null, and the wizard falls back to column
            // 1.
            RunPasteWizard(originalMapDataGrid.SelectedCells.FirstOrDefault().Column?.DisplayIndex);
        }

        /// <summary>
        /// Reads pasted values from the PastePreview grid and writes them into originalMapDT and
        /// correctedMapDT, iterating over the rows of the displayed correction table. Values go
        /// into one column for single-column data, or across all map columns otherwise.
        /// </summary>
        private void RunPasteWizard(int? selectedColIndex = null)
        {
            using (var previewWindow = new PastePreview())
            {
                // When PasteSingleColumn returns true, the dialog is skipped and the abort check
                // is skipped with it.
                if (!previewWindow.PasteSingleColumn())
                {
                    // if show in single column mode, dont show paste window and just paste
                    previewWindow.ShowDialog();
                    if (previewWindow.Aborted)
                    {
                        return;
                    }
                }

                // Both tables are read from the grids' views, so they have the layout
                // DataTableConverter produced. Their positions are used directly as positions in
                // the map tables.
                DataTable previewDataTable = ((DataView)previewWindow.previewDataGrid.ItemsSource).ToTable();
                DataTable correctionDataTable = ((DataView)fuelingCorrectionDataGrid.ItemsSource).ToTable();
                // The first preview row decides between the single-column and multi-column paths,
                // so the preview must hold at least one row.
                DataRow previewRow = previewDataTable.Rows[0];
                // With no cell selected, a single pasted column goes to the first map column.
                selectedColIndex = selectedColIndex ?? 1;
                for (int i = 0; i < correctionDataTable.Rows.Count; i++)
                {
                    DataRow correctionRow = correctionDataTable.Rows[i];
                    if (previewRow.ItemArray.Length == 1) // vertical table view
                    {
                        string originalValueString;
                        // Correction rows beyond the pasted rows get "", so in this branch the
                        // rest of the selected column is cleared in both maps.
                        if (i < previewDataTable.Rows.Count)
                        {
                            originalValueString = previewDataTable.Rows[i].ItemArray[0].ToString();


                        }
                        else
                        {
                            originalValueString = "";
                        }
                        // This branch reads selectedColIndex.Value: the selected cell's column, or
                        // the first map column when no cell is selected.
                        if (CurrentCultureDecimal.TryStrToCurrCultDec(originalValueString) && (CurrentCultureDecimal.TryStrToCurrCultDec(correctionDataTable.Rows[i].ItemArray[selectedColIndex.Value].ToString())))
                        {
                            var originalValue = CurrentCultureDecimal.StrToCurrCultDec(originalValueString);
                            var correctionValue = CurrentCultureDecimal.StrToCurrCultDec(correctionDataTable.Rows[i].ItemArray[selectedColIndex.Value].ToString());
                            // The correction is a percentage: an original value of 10 with a
                            // correction of 5 gives 10 × 105 / 100 = 10.5, and a correction of -10
                            // gives 9.
                            var correctedFuel = originalValue * ((correctionValue + 100) / 100);
                            originalMapDT.Rows[i][selectedColIndex.Value] = originalValue.ToString();
                            correctedMapDT.Rows[i][selectedColIndex.Value] = Math.Round(correctedFuel, StaticSettingsModel.CorrectedMapPrecision).ToString();
                        }
                        else
                        {
                            // A value that does not parse, or a missing correction, is copied
                            // as-is into both maps so the pasted text is still shown.
                            originalMapDT.Rows[i][selectedColIndex.Value] = originalValueString;
                            correctedMapDT.Rows[i][selectedColIndex.Value] = originalValueString;
                        }
                    }
                    else // horizontal
                    {
                        // j starts at 1 to skip the RPM column. The guard below stops it before
                        // the last index, so the loop covers map columns 1 to Length - 1.
                        for (int j = 1; j <= correctionRow.ItemArray.Length; j++)
                        {
                            // Rows past the end of the preview fail this check, so in this branch
                            // those map rows keep their earlier values instead of being cleared.
                            if (i < correctionDataTable.Rows.Count && i < previewDataTable.Rows.Count && j < correctionDataTable.Rows[i].ItemArray.Length)
                            {
                                string originalValueString;
                                // With YAxisHeaders, preview column 0 is a row header and preview
                                // column j lines up with map column j. Without it, preview column
                                // j - 1 fills map column j, so the preview's first column lands in
                                // map column 1.
                                if (previewWindow.YAxisHeaders && j < previewDataTable.Rows[i].ItemArray.Length)
                                {
                                    originalValueString = previewDataTable.Rows[i].ItemArray[j].ToString();

                                }
                                else if (j - 1 < previewDataTable.Rows[i].ItemArray.Length)
                                {
                                    originalValueString = previewDataTable.Rows[i].ItemArray[j - 1].ToString();
                                }
                                else
                                {
                                    originalValueString = "";
                                }

                                if (CurrentCultureDecimal.TryStrToCurrCultDec(originalValueString) && (CurrentCultureDecimal.TryStrToCurrCultDec(correctionDataTable.Rows[i].ItemArray[j].ToString())))
                                {
                                    var originalValue = CurrentCultureDecimal.StrToCurrCultDec(originalValueString);
                                    var correctionValue = CurrentCultureDecimal.StrToCurrCultDec(correctionDataTable.Rows[i].ItemArray[j].ToString());
                                    var correctedFuel = originalValue * ((correctionValue + 100) / 100);
                                    originalMapDT.Rows[i][j] = originalValue.ToString();
                                    correctedMapDT.Rows[i].SetField(j, Math.Round(correctedFuel, StaticSettingsModel.CorrectedMapPrecision).ToString());
                                }
                                else
                                {
                                    // As in the single-column branch, a value that cannot be
                                    // combined with a correction is copied unchanged into both
                                    // maps.
                                    originalMapDT.Rows[i][j] = originalValueString;
                                    correctedMapDT.Rows[i][j] = originalValueString;
                                }
                            }
                        }
                    }

                }
                // The map grids are bound here to the tables' own default views rather than
                // through DataTableConverter. That binding stays until SetBindings or the clear
                // button rebinds them.
                originalMapDataGrid.ItemsSource = originalMapDT.DefaultView;
                originalMapDataGrid.Items.Refresh();
                correctedMapDataGrid.ItemsSource = correctedMapDT.DefaultView;
                correctedMapDataGrid.Items.Refresh();
            }
        }

        private void MetroWindow_Closing(object sender, CancelEventArgs e)
        {
            // The tables are released and the shared target data and colour range are cleared, so
            // the next window builds its results from scratch.
            correctedMapDT = null;
            correctionDT = null;
            originalMapDT = null;
            resultDT = null;
            ResultsGenerator.ClearTargetDataTable();
        }

        /// <summary>
        /// The check reads the live keyboard state, so only the left Ctrl key together with V
        /// starts a paste.
        /// </summary>
        private void originalMapDataGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.V))
            {
                try
                {
                    // With no selected cell, Column is null and reading DisplayIndex throws a
                    // NullReferenceException. The catch then runs the wizard with its default
                    // column.
                    int? selectedColIndex = ((DataGrid)sender).SelectedCells.FirstOrDefault().Column.DisplayIndex;

                    RunPasteWizard(selectedColIndex);
                }
                catch (NullReferenceException)
                {
                    RunPasteWizard();
                }
            }
        }

        /// <summary>
        /// Only the two map tables are reset, to fresh RPM-only copies of the schema. The result
        /// and correction tables keep their values, including any user edits.
        /// </summary>
        private void clearButton_Click(object sender, RoutedEventArgs e)
        {
            originalMapDT = schemaDT.Copy();
            correctedMapDT = schemaDT.Copy();
            originalMapDataGrid.ItemsSource = DataTableConverter
                .ConvertTable(viewModeArray[0], viewModeArray[1], viewModeArray[2], originalMapDT)
                .DefaultView;
            correctedMapDataGrid.ItemsSource = DataTableConverter
                .ConvertTable(viewModeArray[0], viewModeArray[1], viewModeArray[2], correctedMapDT)
                .DefaultView;
            originalMapDataGrid.Items.Refresh();//required to update colors
            correctedMapDataGrid.Items.Refresh();//required to update colors
        }
    }
}
