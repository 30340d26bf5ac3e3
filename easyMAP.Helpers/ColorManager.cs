/*
 * Converts colours between HTML strings and RGB arrays, and picks a table cell's background colour
 * by blending between colours read from Colors.MyColors according to where a value falls between a
 * minimum and a maximum. ResultCellBgColor reads the ThreeColors flag to choose between a
 * low–middle–high blend around the range midpoint and a direct two-colour blend. Every method is
 * static and keeps no state of its own. Each one returns a new array or string.
 */
using System;

namespace easyMAP.Helpers
{
    /// <summary>
    /// Class containing methods related to color management
    /// </summary>
    public class ColorManager
    {
        /// <summary>
        /// Converts string of HTML color to RGB values
        /// </summary>
        public static int[] HexToRgb(string hexColor)
        {
            // FromHtml accepts "#RRGGBB" strings as well as colour names. The alpha channel is
            // dropped, so the result holds three values in the range 0–255.
            var color = System.Drawing.ColorTranslator.FromHtml(hexColor);

            int[] rgb = new int[3] { color.R, color.G, color.B};

            return rgb;
        }


        /// <summary>
        /// Converts RGB values to HTML color string
        /// </summary>
        public static string RgbToHex(int red, int green, int blue)
        {

            // Convert.ToByte throws OverflowException for any component outside 0–255, so
            // out-of-range input fails instead of being clamped.
            var htmlColor = System.Windows.Media.Color.FromRgb(Convert.ToByte(red), Convert.ToByte(green), Convert.ToByte(blue));

            // "X2" gives two uppercase hex digits per channel, so red 255, green 0, blue 10
            // becomes "FF000A", with no leading '#'.
            string htmlCode = htmlColor.R.ToString("X2") + htmlColor.G.ToString("X2") + htmlColor.B.ToString("X2");

            return htmlCode;
        }


        /// <summary>
        /// Gets background color of the cell in the results table based on the maximum value of certain variable
        /// </summary>
        public static int[] ResultCellBgColor(decimal cellValue, decimal maxValue, decimal minValue)
        {
            // The stored values are copied into new arrays, so a caller can change a returned
            // array without altering the shared settings.
            int[] highRgb = new int[3] { Colors.MyColors.HighRGB[0], Colors.MyColors.HighRGB[1], Colors.MyColors.HighRGB[2] };
            int[] lowRgb = new int[3] { Colors.MyColors.LowRGB[0], Colors.MyColors.LowRGB[1], Colors.MyColors.LowRGB[2] };
            int[] middleRgb = new int[3];
            int[] bgRgb = new int[3];

            // Out-of-range values take an end colour directly. The two modes swap which colour
            // belongs at which end, matching the blends below, where two-colour mode puts HighRGB
            // at minValue and LowRGB at maxValue.
            if (cellValue > maxValue)
            {
                if (Colors.MyColors.ThreeColors == true)
                    return highRgb;
                else
                    return lowRgb;
            }
            else if (cellValue < minValue)
            {
                if (Colors.MyColors.ThreeColors == true)
                    return lowRgb;
                else
                    return highRgb;
            }
            else
            {
                int difference;
                if (Colors.MyColors.ThreeColors == true)
                {
                    middleRgb = new int[3] { Colors.MyColors.MiddleRGB[0], Colors.MyColors.MiddleRGB[1], Colors.MyColors.MiddleRGB[2] };

                    // Three-colour mode splits the range at its midpoint. It blends from middle
                    // towards high above that point and from middle towards low below it.
                    decimal middleValue = (maxValue + minValue) / 2;
                    // These stay zero when cellValue equals middleValue, which makes the division
                    // below 0/0.
                    decimal cellValueX = 0;
                    decimal maxValueX = 0;

                    if (cellValue > middleValue)
                    {
                        cellValueX = cellValue - middleValue;
                        maxValueX = maxValue - middleValue;
                    }
                    else if (cellValue < middleValue)
                    {
                        cellValueX = middleValue - cellValue;
                        maxValueX = middleValue - minValue;
                    }

                    decimal multiplier = 0;
                    try
                    {
                        // multiplier is the distance from the midpoint as a fraction of the
                        // half-range: 0 at the middle and 1 at the range end. Decimal division by
                        // zero throws, so at the midpoint (including when maxValue equals
                        // minValue) the catch leaves multiplier at 0 and the loop uses the middle
                        // colour.
                        multiplier = cellValueX / maxValueX;
                    }
                    catch (DivideByZeroException)
                    {

                    }
                    for (int i = 0; i < 3; i++)
                    {
                        try
                        {
                            if (cellValue > middleValue)
                            {
                                if (highRgb[i] > middleRgb[i])
                                {
                                    difference = highRgb[i] - middleRgb[i];
                                    // For example, min 0, max 100 and cell 75 give middle 50 and
                                    // multiplier 25/50 = 0.5. With high 255 and middle 128,
                                    // difference is 127, and 255 - 63.5 = 191.5, which
                                    // Convert.ToInt32 rounds to even as 192. Both branches run
                                    // from middle at multiplier 0 to the end colour at 1.
                                    bgRgb[i] = Math.Abs(Convert.ToInt32(highRgb[i] - difference * (1 - multiplier)));
                                }
                                else if (highRgb[i] < middleRgb[i])
                                {
                                    difference = middleRgb[i] - highRgb[i];
                                    bgRgb[i] = Math.Abs(Convert.ToInt32(middleRgb[i] - difference * multiplier));
                                }
                                else
                                {
                                    bgRgb[i] = middleRgb[i];
                                }
                            }
                            else if (cellValue < middleValue)
                            {
                                if (lowRgb[i] > middleRgb[i])
                                {
                                    difference = lowRgb[i] - middleRgb[i];
                                    bgRgb[i] = Math.Abs(Convert.ToInt32(lowRgb[i] - difference * (1 - multiplier)));
                                }
                                else if (lowRgb[i] < middleRgb[i])
                                {
                                    difference = middleRgb[i] - lowRgb[i];
                                    bgRgb[i] = Math.Abs(Convert.ToInt32(middleRgb[i] - difference * multiplier));
                                }
                                else
                                {
                                    bgRgb[i] = middleRgb[i];
                                }
                            }
                            else if (cellValue == middleValue)
                            {
                                bgRgb[i] = middleRgb[i];
                            }
                        }
                        catch (DivideByZeroException)
                        {
                            bgRgb[i] = middleRgb[i];
                        }
                    }
                }
                else if (Colors.MyColors.ThreeColors == false)
                {
                    // Two-colour mode blends linearly across the whole range from minValue to
                    // maxValue.
                    decimal cellValueX = cellValue - minValue;
                    decimal maxValueX = maxValue - minValue;


                    for (int i = 0; i < 3; i++)
                    {
                        try
                        {
                            // multiplier is 0 at minValue and 1 at maxValue. When maxValue equals
                            // minValue the division throws and the catch uses HighRGB. For
                            // example, min 0, max 10, cell 2.5, high 200 and low 0 give multiplier
                            // 0.25 and 200 - 50 = 150.
                            decimal multiplier = cellValueX / maxValueX;
                            if (highRgb[i] > lowRgb[i])
                            {
                                difference = highRgb[i] - lowRgb[i];
                                bgRgb[i] = Math.Abs(Convert.ToInt32(highRgb[i] - difference * multiplier));
                            }
                            else if (highRgb[i] < lowRgb[i])
                            {
                                difference = lowRgb[i] - highRgb[i];
                                bgRgb[i] = Math.Abs(Convert.ToInt32(lowRgb[i] - difference * (1 - multiplier)));
                            }
                            else if (highRgb[i] == lowRgb[i])
                            {
                                bgRgb[i] = highRgb[i];
                            }
                        }
                        catch (DivideByZeroException)
                        {
                            bgRgb[i] = highRgb[i];
                        }
                    }
                }


                return bgRgb;
            }
        }
    }
}
