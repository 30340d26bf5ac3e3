/*
 * Builds fuelling-correction map cells from files named in Model.StaticSettingsModel. The target
 * map is read into a static DataTable by FillTargetDataTable, after ClearTargetDataTable, and
 * GetCorrectionCellValue reads that table, so the fill must come first. GetResultCellValue scans
 * one semicolon-separated log file per map column for the first row matching the RPM, and the TPS
 * when a TPS type is set, returns its fuelling and widens the shared min/max range.
 * GetCorrectionCellValue turns that value and the nearest target cell into a percentage, and
 * FillCorrectedMapCell applies such a percentage to an original map value. GetRpmFromTarget lists
 * the target's RPM axis.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using easyMAP.Converter;

namespace easyMAP
{
    public class ResultsGenerator
    {
        /// <summary>
        /// Shared by all calls. FillTargetDataTable only adds to it, so without
        /// ClearTargetDataTable a second fill would add columns with existing names and throw
        /// DuplicateNameException.
        /// </summary>
        private static DataTable TargetDataTable = new DataTable();

        public static void ClearTargetDataTable()
        {
            // A fresh table plus reset min/max lets the next run start clean.
            TargetDataTable = new DataTable();
            ClearMaxMinValues();
        }

        /// <summary>
        /// Lines holding ':' are skipped as metadata and blank lines are skipped; a tab-separated
        /// line with '%' supplies column names, every other line becomes a data row.
        /// </summary>
        public static void FillTargetDataTable()
        {
            using (StreamReader sr = new StreamReader(Model.StaticSettingsModel.Target.FullName))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    string[] lineColumns = line.Split(new char[] { ':' });
                    // Only blank lines and lines without ':' get through; "Name: x" is skipped.
                    if (lineColumns.Length == 1 && line.Trim() != "")
                    {
                        //if column headers exist
                        if (line.Contains('%'))
                        {
                            // The '%' is stripped from each header field, so "%\t10\t20" gives
                            // columns "", "10" and "20"; DataTable names the empty one
                            // automatically. Later columns must be numbers, because
                            // GetCorrectionCellValue reads them as TPS values.
                            lineColumns = line.Split(new char[] { '\t' });
                            foreach (string column in lineColumns)
                            {
                                TargetDataTable.Columns.Add(column.Replace("%", ""));
                            }
                        }
                        else
                        {
                            lineColumns = line.Split(new char[] { '\t' });
                            // A non-numeric row is only logged and is still added. Rows.Add throws
                            // ArgumentException when a line has more fields than there are header
                            // columns, so the header line has to come first.
                            if (!CheckIfAllValuesAreDecimals(lineColumns))
                            {
                                NLogMessages.Warning("Values in target:" + Model.StaticSettingsModel.Target.FileName + ", are not numbers at all.");
                            }
                            TargetDataTable.Rows.Add(lineColumns);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// checks if all values in given table row are decimals
        /// </summary>
        /// <param name="values">values array</param>
        /// <returns>true if all values are decimals</returns>
		private static bool CheckIfAllValuesAreDecimals(string[] values)
        {
            // Every value is checked; the result is false if any one fails to parse.
            bool result = true;
            foreach (var value in values)
            {
                if (!value.TryStrToCurrCultDec())
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// updates max and min values if it is neccessary
        /// </summary>
        /// <param name="val">map cell value</param>
        public static void UpdateMaxMinValues(decimal val)
        {
            // Keeps a running range across calls, seeded by ClearMaxMinValues: after 12.5 and 11
            // the max is 12.5 and the min is 11.
            if (val > Model.StaticSettingsModel.ListMaxValue)
            {
                Model.StaticSettingsModel.ListMaxValue = val;
            }
            if (val < Model.StaticSettingsModel.ListMinValue)
            {
                Model.StaticSettingsModel.ListMinValue = val;
            }
        }

        /// <summary>
        /// Parse result from specifed file and returns correct fueling otherwise - empty
        /// </summary>
        /// <param name="currentColumnIndex">specified column</param>
        /// <param name="currentRpm">RPM in current row</param>
        /// <returns>Correct fueling from mentioned column and row/empty</returns>
		public static string GetResultCellValue(int currentColumnIndex, int currentRpm)
        {
            // Only a missing file is caught here; other IO errors reach the caller.
            try
            {
                // The column index is 1-based against Files: map column 1 reads Files[0].
                string fileNameWithTPS = Model.StaticSettingsModel.Files[currentColumnIndex - 1];
                using (var sr = new StreamReader(Model.StaticSettingsModel.TpsFilesPath + @"\" + fileNameWithTPS))
                {
                    bool firstDataLoopSkipped = false;
                    string line;

                    // The TPS tolerance is a percent turned into a fraction: 5 becomes 0.05.
                    decimal tolerance = (Convert.ToDecimal(Model.StaticSettingsModel.TpsTolerance)) / 100;
                    int rpmTolerance = Model.StaticSettingsModel.RpmTolerance;
                    int rpmDelay = Model.StaticSettingsModel.RpmDelay;
                    int decimalPrecision = Model.StaticSettingsModel.DecimalPrecision;

                    while ((line = sr.ReadLine()) != null)
                    {
                        string[] columns = line.Split(new char[] { ';' });
                        Int32 tmpRpmVal = 0;
                        // Lines are skipped until the first one whose first field is a nonzero
                        // integer and whose second is a number; that line and every later line are
                        // then read as data without this check.
                        if (!firstDataLoopSkipped)
                        {
                            line = line.Trim(' ');
                            string[] tableFirstElements = line.Split(new char[] { ';' });
                            if (tableFirstElements.Length >= 2)
                            {
                                bool result1 = Int32.TryParse(tableFirstElements[0], out tmpRpmVal);
                                bool result2 = tableFirstElements[1].TryStrToCurrCultDouble();

                                if (result1 == false || result2 == false || tmpRpmVal == 0)
                                {
                                    continue;
                                }
                                else
                                {
                                    firstDataLoopSkipped = true;
                                }
                            }
                        }
                        if (firstDataLoopSkipped)
                        {
                            try
                            {
                                tmpRpmVal = Convert.ToInt32(columns[0]);
                                // Matches on RPM only. A row matches when its RPM plus the delay
                                // lies within ±tolerance of currentRpm: RPM 2980, delay 0,
                                // tolerance 50 and current 3000 gives 2980 in [2950, 3050], so it
                                // matches. The first match is returned.
                                if (Model.StaticSettingsModel.TpsType == "none" || Model.StaticSettingsModel.TpsType == null)
                                {
                                    if ((tmpRpmVal + rpmDelay <= currentRpm + rpmTolerance) && (tmpRpmVal + rpmDelay) >= (currentRpm - rpmTolerance))
                                    {
                                        // Rounded to DecimalPrecision, added to the min/max range
                                        // and formatted in the current culture.
                                        decimal fueling = Math.Round(columns[1].StrToCurrCultDec(), decimalPrecision);
                                        UpdateMaxMinValues(fueling);
                                        return fueling.ToString();
                                    }
                                    else if (tmpRpmVal + rpmDelay >= currentRpm + rpmTolerance)
                                        return "";
                                }

                                else if (Model.StaticSettingsModel.TpsType != "none")
                                {
                                    // The file's TPS is every digit in the file name joined
                                    // together: "tps_25" gives 25, "tps2_25" gives 225 and "12.5"
                                    // gives 125.
                                    decimal fileTps = new string(fileNameWithTPS.Where(c => Char.IsDigit(c)).ToArray()).StrToCurrCultDec();
                                    // The third field of a log row is its TPS.
                                    decimal SD_tps = columns[2].StrToCurrCultDec();
                                    // The TPS must also lie within the fraction: file TPS 25 and
                                    // tolerance 0.1 accept [22.5, 27.5].
                                    if ((tmpRpmVal + rpmDelay <= currentRpm + rpmTolerance) && (tmpRpmVal + rpmDelay) >= (currentRpm - rpmTolerance)
                                        && SD_tps <= fileTps * (1 + tolerance) && SD_tps >= fileTps * (1 - tolerance))
                                    {
                                        decimal fueling = Math.Round(columns[1].StrToCurrCultDec(), decimalPrecision);
                                        UpdateMaxMinValues(fueling);
                                        return fueling.ToString();
                                    }
                                    else if (tmpRpmVal + rpmDelay >= currentRpm + rpmTolerance)
                                        return "";
                                }
                            }
                            catch (FormatException ex)
                            {
                                // The bad line is logged with its fields rejoined by ';', and the
                                // scan goes on with the next line.
                                NLogMessages.Error(ex, "Data parsing error: "
                                    + columns.Aggregate((w1, w2) => w1 + ";" + w2) + ".");
                            }
                        }
                    }
                }
            }
            catch (FileNotFoundException ex)
            {
                NLogMessages.Error(ex, "File not found.");
            }
            // Reached when the file is missing, when no row matched before the file ended, or
            // after a stop above.
            return "";
        }

        /// <summary>
		/// Search for target value in current row and column and calculates correction
		/// </summary>
		/// <param name="resultCellValue">Value from correct fueling file</param>
		/// <param name="currentTPS">Current TPS</param>
		/// <param name="currentRPM">Current RPM</param>
		/// <returns>Fueling Correction for current cell calculated from equation</returns>
		public static string GetCorrectionCellValue(decimal resultCellValue, int currentTPS, int currentRPM)
        {
            // The last column is the default when no TPS column is chosen below.
            decimal? leftTPS = null; decimal? rightTPS = null; int insertColumn = TargetDataTable.Columns.Count - 1; int prevRPM; int currRPM;
            // Row 0 starts the RPM search below, so the table must hold at least one row or
            // Rows[0] throws.
            DataRow previousRow = TargetDataTable.Rows[0];
            // Column 0 is the RPM axis and is skipped; the first TPS column only sets rightTPS. A
            // TPS above every column, or a single TPS column, keeps the last column.
            foreach (DataColumn column in TargetDataTable.Columns.Cast<DataColumn>().Skip(1))
            {
                // With TPS columns 0, 20, 40, 60: current 35 lies between 20 and 40 and is nearer
                // 40 (15 > 5), so 40 is chosen; 25 is nearer 20 and picks 20; 30 is equally near
                // both and picks 20, the lower one.
                if (!rightTPS.HasValue)
                {
                    rightTPS = column.ColumnName.StrToCurrCultDec();
                    continue;
                }
                else
                {
                    leftTPS = rightTPS;
                    rightTPS = column.ColumnName.StrToCurrCultDec();

                    if (currentTPS == rightTPS)
                    {
                        insertColumn = TargetDataTable.Columns.IndexOf(column);
                        break;
                    }
                    else if ((currentTPS - leftTPS.Value) > Math.Abs(currentTPS - rightTPS.Value))
                    {
                        if ((currentTPS - rightTPS) < 0)
                        {
                            insertColumn = TargetDataTable.Columns.IndexOf(column);
                            break;
                        }
                    }
                    else if ((currentTPS - leftTPS.Value) <= Math.Abs(currentTPS - rightTPS.Value))
                    {
                        if ((currentTPS - rightTPS) < 0)
                        {
                            insertColumn = TargetDataTable.Columns.IndexOf(column) - 1;
                            break;
                        }
                    }
                }
            }

            // Walks the rows until the first RPM above currentRPM, then uses whichever of that row
            // and the one before is nearer, with ties going to the earlier row. With rows 1000,
            // 2000, 3000: 2400 uses 2000 (400 ≤ 600) and 2600 uses 3000.
            foreach (DataRow row in TargetDataTable.Rows.Cast<DataRow>().Skip(1))
            {
                // Quotes are removed before conversion; a non-integer RPM throws FormatException,
                // which is not caught here.
                currRPM = Convert.ToInt32((row.ItemArray[0].ToString()).Replace("\"", ""));
                prevRPM = Convert.ToInt32((previousRow.ItemArray[0].ToString()).Replace("\"", ""));
                if (currRPM - currentRPM > 0)
                {
                    if (Math.Abs(prevRPM - currentRPM) <= currRPM - currentRPM)
                    {
                        // For positive values both branches give 100 − target/result·100: target
                        // 12 and result 10 give −20, target 10 and result 12.5 give 20. A zero
                        // result makes the decimal division throw DivideByZeroException.
                        if (resultCellValue < (previousRow.ItemArray[insertColumn].ToString()).Replace("\"", "").StrToCurrCultDec())
                        {
                            return Math.Round(-((
                                (previousRow.ItemArray[insertColumn].ToString()).Replace("\"", "").StrToCurrCultDec()
                                /
                                resultCellValue * 100) - 100), Model.StaticSettingsModel.CorrectedMapPrecision).ToString();
                        }
                        return Math.Round(Math.Abs((
                            (previousRow.ItemArray[insertColumn].ToString()).Replace("\"", "").StrToCurrCultDec()
                            /
                            resultCellValue * 100) - 100), Model.StaticSettingsModel.CorrectedMapPrecision).ToString();
                    }
                    else if (Math.Abs(prevRPM - currentRPM) > currRPM - currentRPM)
                    {
                        // Same formula as above, using the later row's target cell.
                        var result = (row.ItemArray[insertColumn].ToString()).Replace("\"", "").StrToCurrCultDec()
                                / resultCellValue * 100;
                        if (resultCellValue < (row.ItemArray[insertColumn].ToString()).Replace("\"", "").StrToCurrCultDec())
                        {
                            return Math.Round(-(result - 100), Model.StaticSettingsModel.CorrectedMapPrecision).ToString();
                        }
                        return Math.Round(Math.Abs((result - 100)), Model.StaticSettingsModel.CorrectedMapPrecision).ToString();
                    }
                }
                previousRow = row;
            }
            // Empty when no target row has an RPM above currentRPM.
            return "";
        }
        private static void ClearMaxMinValues()
        {
            // With these seeds any value between 0 and 1000000 replaces both bounds on the first
            // update; a run of only negative values leaves the max at 0.
            Model.StaticSettingsModel.ListMinValue = 1000000;
            Model.StaticSettingsModel.ListMaxValue = 0;
        }

        public static List<string> GetRpmFromTarget()
        {
            NLogMessages.Info("", LogStatus.Opened);
            string path = Model.StaticSettingsModel.Target.FullName;
            string line;
            List<string> rpms = new List<string>();
            try
            {
                StreamReader sr = new StreamReader(path);
                while ((line = sr.ReadLine()) != null)
                {
                    // Lines with ':' are skipped, and the first tab-separated field of each other
                    // line is taken; "0" and empty fields are left out.
                    if (line.Split(new char[] { ':' }).Length > 1)
                        continue;
                    else
                    {
                        string tmpRpm = line.Split(new char[] { '\t' }).First();
                        if (tmpRpm != "0" && tmpRpm != "")
                            rpms.Add(tmpRpm);
                    }
                }
                sr.Close();
            }
            catch (Exception ex)
            {
                // Any failure is logged, and the RPMs gathered before it are still returned.
                NLogMessages.Error(ex, "Something went wrong while getting target rpm");
            }
            NLogMessages.Trace("RPMs: " + string.Join(", ", rpms));
            NLogMessages.Info("", LogStatus.Closed);
            return rpms;
        }

        public static string FillCorrectedMapCell(string fuelingCorrValue, string originalMapValue)
        {
            try
            {
                // The correction is a percent: −20 and original 50 give a ratio of 0.8 and a value
                // of 40, rounded to CorrectedMapPrecision.
                var fuelCorr = Converter.CurrentCultureDecimal.StrToCurrCultDouble(fuelingCorrValue);
                var origMapValue = Converter.CurrentCultureDecimal.StrToCurrCultDouble(originalMapValue);
                var ratio = (fuelCorr + 100) / 100;
                var correctedCellValue = Math.Round(origMapValue * ratio, Model.StaticSettingsModel.CorrectedMapPrecision);
                return correctedCellValue.ToString();
            }
            catch (FormatException)
            {
                return "";
            }
            catch (ArgumentOutOfRangeException)
            {
                return "";
            }
        }
    }
}
