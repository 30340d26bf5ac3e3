/*
 * WPF converter for result cells. The row value at the cell's display position is parsed and
 * passed, with the shared ListMaxValue and ListMinValue, to ColorManager.ResultCellBgColor. The
 * first three entries of the returned array become the red, green and blue of an opaque brush.
 * Display index 0 is a darker gray; empty cells and values that are not cells get near-white.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using easyMAP.Helpers;
using easyMAP.Model;

namespace easyMAP.Converter
{
    /// <summary>
    /// For result table
    /// </summary>
    public class ResultCellColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string str = "";
            try
            {
                var gridCell = (DataGridCell)value;
                var rowView = (DataRowView)gridCell.DataContext;

                if (gridCell.Column.DisplayIndex == 0)
                {
                    return new SolidColorBrush(Color.FromArgb(255, 220, 220, 220));
                }
                if (gridCell.Column.DisplayIndex < rowView.Row.ItemArray.Length)
                {
                    str = rowView.Row.ItemArray[gridCell.Column.DisplayIndex].ToString();
                }
            }
            catch (InvalidCastException)
            {
                return new SolidColorBrush(Color.FromArgb(255, 245, 245, 245));
            }

            if (str != "")
            {
                // Cell text must parse as a decimal here, as no catch surrounds this call.
                int[] colorArray = ColorManager.ResultCellBgColor(CurrentCultureDecimal.StrToCurrCultDec(str), StaticSettingsModel.ListMaxValue, StaticSettingsModel.ListMinValue);
                // Each entry is cast to byte, so only values 0 to 255 map unchanged.
                return new SolidColorBrush(Color.FromArgb(255, (byte)colorArray[0], (byte)colorArray[1], (byte)colorArray[2]));
            }

            return new SolidColorBrush(Color.FromArgb(255, 245, 245, 245));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
