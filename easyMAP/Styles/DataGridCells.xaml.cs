/*
 * Toggles a column's selection when its header is clicked: the header's "ChkBox" checkbox is
 * flipped and the column's display index is added to or removed from the shared
 * PreviewDataGridCells.CheckedColumns collection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace easyMAP.Styles
{
    public partial class DataGridCells
    {
        public void SelectedColumnState(object sender, System.EventArgs e)
        {
            CheckBox ch = (CheckBox)((DataGridColumnHeader)sender).Template.FindName("ChkBox", (FrameworkElement)sender);
            // DisplayIndex is the column's current on-screen position, so reordering columns after
            // selecting them changes which index a later click toggles.
            int id = ((DataGridColumnHeader)sender).DisplayIndex;
                       
            if (!PreviewDataGridCells.CheckedColumns.Contains(id))
            {
                ch.IsChecked = true;
                PreviewDataGridCells.CheckedColumns.Add(id);
            }                
            else
            {
                ch.IsChecked = false;
                PreviewDataGridCells.CheckedColumns.Remove(id);
            }
        }
    }
}
