/*
 * WPF converter that colors cells by position only. The column at display index 0 gets a darker
 * gray, and every other cell, or any value that is not a DataGridCell, gets the neutral
 * near-white. ConvertBack is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace easyMAP.Converter
{
    public class DefaultCellColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var gridCell = (DataGridCell)value;

                if (gridCell.Column.DisplayIndex == 0)
                    return new SolidColorBrush(Color.FromArgb(255, 220, 220, 220));

                return new SolidColorBrush(Color.FromArgb(255, 245, 245, 245));
            }
            catch (InvalidCastException)
            {
                return new SolidColorBrush(Color.FromArgb(255, 245, 245, 245));
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
