/*
 * Reshapes a map table by up to three steps applied in a fixed order: transpose, then reverse the
 * value columns, then reverse the rows. Each step runs only when its mode argument equals 1. Each
 * step replaces the caller's table reference with a new table built through the shared static
 * scratch table, so the table passed in is not modified.
 */
using System.Data;
using System.Text;

namespace easyMAP.Converter
{
    public class DataTableConverter
    {
        /// <summary>
        /// Scratch table shared by all steps and all calls; each step overwrites it before copying
        /// out.
        /// </summary>
        private static DataTable subsidiaryDT;
        public static DataTable ConvertTable(int swapMode, int tpsMode, int rpmMode, DataTable dataTableToConvert)
        {

            if (swapMode == 1)
            {
                SwapRpmAndTps(ref dataTableToConvert);
            }

            if (tpsMode == 1)
            {
                InvertTPS(ref dataTableToConvert);
            }

            if(rpmMode == 1)
            {
                InvertRPM(ref dataTableToConvert);
            }

            return dataTableToConvert;

        }

        /// <summary>
        /// Transposes the table: for columns RPM,0,50 and rows (1000,a,b),(2000,c,d), the result
        /// has columns TPS,1000,2000 and rows (0,a,c),(50,b,d). First-column values become column
        /// names, so they must be distinct. Cell text must hold no tab, because each row is joined
        /// and then split on tabs.
        /// </summary>
        private static void SwapRpmAndTps(ref DataTable tableToSwap)
        {
            var tmpString = new StringBuilder();
            subsidiaryDT = new DataTable();
            subsidiaryDT.Columns.Add("TPS");
            foreach (DataRow table in tableToSwap.Rows)
            {
                subsidiaryDT.Columns.Add(table[0].ToString());
            }
            int iter = 0;
            foreach (DataColumn tableCols in tableToSwap.Columns)
            {
                if (tableCols.Ordinal == 0)
                {
                    iter++;
                }
                else
                {
                    tmpString.Append($"{tableCols.ColumnName}\t");
                    foreach (DataRow tableRows in tableToSwap.Rows)
                    {
                        if (tableToSwap.Rows.Count - 1 == tableToSwap.Rows.IndexOf(tableRows))
                        {
                            tmpString.Append(tableRows[iter]);
                            continue;
                        }
                        tmpString.Append($"{tableRows[iter]}\t");
                    }
                    subsidiaryDT.Rows.Add(tmpString.ToString().Split('\t'));
                    iter++;
                    tmpString.Clear();
                }

            }
            tableToSwap = CopyTable(subsidiaryDT);

        }
        private static void InvertRPM(ref DataTable tableToInvert) //row
        {
            subsidiaryDT = tableToInvert.Clone();
            for (int i = tableToInvert.Rows.Count - 1; i >= 0; i--)
            {
                subsidiaryDT.ImportRow(tableToInvert.Rows[i]);
            }
            tableToInvert = CopyTable(subsidiaryDT);
        }

        private static void InvertTPS(ref DataTable tableToInvert) //column
        {
            subsidiaryDT = tableToInvert.Clone();
            // Columns other than RPM and TPS get descending ordinals: for RPM,A,B,C (count 4), A
            // goes to 3, B to 2 and C to 1, giving RPM,C,B,A.
            int iter = tableToInvert.Columns.Count;

            foreach (DataColumn col in tableToInvert.Columns)
            {
                if ((col.ColumnName != "RPM") && (col.ColumnName != "TPS"))
                {
                    iter--;
                    subsidiaryDT.Columns[col.ColumnName].SetOrdinal(iter);
                }
            }

            foreach (DataRow row in tableToInvert.Rows)
            {
                subsidiaryDT.ImportRow(row);
            }

            tableToInvert = CopyTable(subsidiaryDT);
        }

        private static DataTable CopyTable(DataTable sourceTable)
        {
            var destDataTable = sourceTable.Clone();

            foreach (var row in sourceTable.Rows)
            {
                destDataTable.ImportRow((DataRow)row);
            }

            return destDataTable;
        }
    }
}
