/*
 * Holds one process-wide palette of high, middle and low RGB triples, with each channel 0 or 255,
 * which SetColors overwrites in place for a chosen ColorMode. The arrays are static and changed
 * element by element, not replaced, so any code holding one of them sees the new colours after a
 * call. ThreeColors tells readers whether MiddleRGB belongs to the current scheme.
 */
using System.Windows.Media;

namespace easyMAP.Colors
{
    public class MyColors
    {
        
        /// <summary>
        /// Index 0 is red, 1 green and 2 blue; all channels are zero (black) until SetColors sets
        /// them.
        /// </summary>
        public static int [] HighRGB { get; set; } = new int[3];
        
        public static int[] MiddleRGB { get; set; } = new int[3];
        
        public static int[] LowRGB { get; set; } = new int[3];
        
        /// <summary>
        /// When this is false, MiddleRGB is not written and keeps whatever an earlier three-colour
        /// mode stored.
        /// </summary>
        public static bool ThreeColors { get; set; }

        public static void SetColors(ColorMode mode)
        {
            switch (mode)
            {
                // High becomes red (255,0,0) and low becomes green (0,255,0); each case writes all
                // six high and low channels, so no value from an earlier mode survives.
                case ColorMode.RedGreen:
                    ThreeColors = false;
                    HighRGB[0] = 255;
                    LowRGB[1] = 255;
                    HighRGB[1] = HighRGB[2] = LowRGB[0] = LowRGB[2] = 0;
                    break;
                case ColorMode.GreenRed:
                    ThreeColors = false;
                    HighRGB[1] = 255;
                    LowRGB[0] = 255;
                    HighRGB[0] = HighRGB[2] = LowRGB[1] = LowRGB[2] = 0;
                    break;
                // Here low is red and high is green, the same end colours as GreenRed, plus a
                // white middle.
                case ColorMode.RedWhiteGreen:
                    ThreeColors = true;
                    HighRGB[1] = 255;
                    LowRGB[0] = 255;
                    MiddleRGB[0] = MiddleRGB[1] = MiddleRGB[2] = 255;
                    HighRGB[0] = HighRGB[2] = LowRGB[1] = LowRGB[2] = 0;
                    break;
                case ColorMode.GreenWhiteRed:
                    ThreeColors = true;
                    HighRGB[0] = 255;
                    LowRGB[1] = 255;
                    MiddleRGB[0] = MiddleRGB[1] = MiddleRGB[2] = 255;
                    HighRGB[1] = HighRGB[2] = LowRGB[0] = LowRGB[2] = 0;
                    break;
                case ColorMode.BlueWhiteRed:
                    ThreeColors = true;
                    // Low becomes blue (0,0,255) and high becomes red (255,0,0), with a white
                    // middle.
                    LowRGB[2] = HighRGB[0] = MiddleRGB[0] = MiddleRGB[1] = MiddleRGB[2] = 255;
                    LowRGB[0] = LowRGB[1] = HighRGB[1] = HighRGB[2] = 0;
                    break;
                case ColorMode.RedWhiteBlue:
                    ThreeColors = true;
                    HighRGB[2] = LowRGB[0] = MiddleRGB[0] = MiddleRGB[1] = MiddleRGB[2] = 255;
                    HighRGB[0] = HighRGB[1] = LowRGB[1] = LowRGB[2] = 0;
                    break;
                case ColorMode.BlackWhite:
                    ThreeColors = false;
                    LowRGB[0] = LowRGB[1] = LowRGB[2] = 0;
                    HighRGB[0] = HighRGB[1] = HighRGB[2] = 255;
                    break;
                // A mode value outside the enum leaves every array and ThreeColors as they were.
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// RedGreen, GreenRed and BlackWhite give two-colour palettes; the other four add a white
    /// middle.
    /// </summary>
    public enum ColorMode { RedGreen, GreenRed, RedWhiteGreen, GreenWhiteRed, RedWhiteBlue, BlueWhiteRed, BlackWhite }
}
