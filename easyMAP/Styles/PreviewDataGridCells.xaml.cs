/*
 * Click handler for grid column headers that toggles the header template's ChkBox check box and
 * keeps the static CheckedColumns list in step with it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace easyMAP.Styles
{
    public partial class PreviewDataGridCells : ResourceDictionary
    {
        /// <summary>
        /// The list is static, so its indices are shared by every instance and grid. They are
        /// display indices, which shift if columns are reordered.
        /// </summary>
        public static List<int> CheckedColumns = new List<int>();
        public void SelectedColumnState(Object sender, EventArgs e)
        {
            var chk = (CheckBox)((DataGridColumnHeader)sender).Template.FindName("ChkBox", (DataGridColumnHeader)sender);
            var dispIndex = ((DataGridColumnHeader)sender).DisplayIndex;
            if (CheckedColumns.Contains(dispIndex) == false)
            {
                chk.IsChecked = true;
                CheckedColumns.Add(dispIndex);
            }
            else
            {
                chk.IsChecked = false;
                CheckedColumns.Remove(dispIndex);
            }
        }
    }
}
