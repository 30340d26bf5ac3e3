/*
 * WPF converter that takes a whole DataGridCell and picks its background from the sign of the row
 * value at that cell: positive YellowGreen, negative Tomato, zero LightGray. The column at display
 * index 0 is always a darker gray. Any cell that is empty, unreadable or not numeric gets the
 * neutral near-white.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace easyMAP.Converter
{
    /// <summary>
    /// For correction table
    /// </summary>
    public class CorrectionCellColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string str = "";
            decimal decVal;

            try
            {
                var gridCell = (DataGridCell)value;
                var rowView = (DataRowView)gridCell.DataContext;

                if (gridCell.Column.DisplayIndex == 0)
                    return new SolidColorBrush(Color.FromArgb(255, 220, 220, 220));

                // The field is taken by display position, so it matches the row's ItemArray only
                // while the columns keep their original order.
                if (gridCell.Column.DisplayIndex < rowView.Row.ItemArray.Length)
                    str = rowView.Row.ItemArray[gridCell.Column.DisplayIndex].ToString();
            }
            catch (InvalidCastException)
            {
                return new SolidColorBrush(Color.FromArgb(255, 245, 245, 245));
            }

            if (str != "")
            {
                try
                {
                    // Either separator is accepted; for example "-0,25" and "-0.25" both parse to
                    // -0.25 and give Tomato.
                    decVal = CurrentCultureDecimal.StrToCurrCultDec(str);

                    if (decVal > 0)
                        return Brushes.YellowGreen;
                    if (decVal < 0)
                        return Brushes.Tomato;
                    return Brushes.LightGray;
                }
                catch (Exception)
                {
                    return new SolidColorBrush(Color.FromArgb(255, 245, 245, 245));
                }
            }
            return new SolidColorBrush(Color.FromArgb(255, 245, 245, 245));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
