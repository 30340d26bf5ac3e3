/*
 * Extension parsers that accept both '.' and ',' as the decimal mark. They rewrite each mark to
 * the current culture's currency decimal separator, then parse with the current culture. The Try
 * variants run the same rewrite but return only whether parsing would succeed, discarding the
 * value.
 */
using System;
using System.Threading;

namespace easyMAP.Converter
{
    /// <summary>
    /// For decimals with comma or point
    /// converts current culture style decimals
    /// </summary>
    public static class CurrentCultureDecimal
    {
        public static decimal StrToCurrCultDec(this string num)
        {
            // Grouping marks are rewritten too, so "1,234.5" gains two separators and fails; input
            // should hold one mark at most.
            num = num.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
            num = num.Replace(",", Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
            // Throws FormatException on empty or non-numeric text; a null input fails earlier, at
            // Replace.
            return Convert.ToDecimal(num);
        }

        public static bool TryStrToCurrCultDec(this string num)
        {
            num = num.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
            num = num.Replace(",", Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
            return Decimal.TryParse(num, out var result);
        }

        public static double StrToCurrCultDouble(this string num)
        {
            num = num.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
            num = num.Replace(",", Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
            return Convert.ToDouble(num);
        }

        public static bool TryStrToCurrCultDouble(this string num)
        {
            num = num.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
            num = num.Replace(",", Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
            return Double.TryParse(num, out var result);
        }
    }
}
