using System;
using System.Drawing;

namespace TelreVex
{
    /// <summary>
    /// The system's colours: the main window sets them from the settings and every screen paints
    /// its buttons and panels with them.
    /// </summary>
    public static class ThemeColor
    {
        public static Color PrimaryColor { get; set; } = Color.LightBlue;
        public static Color SecondaryColor { get; set; } = Color.LightBlue;

        /// <summary>
        /// Darkens the colour for a negative factor (-1 to 0) and lightens it for a positive one (0 to 1).
        /// </summary>
        public static Color ChangeColorBrightness(Color color, double correctionFactor)
        {
            double red = color.R;
            double green = color.G;
            double blue = color.B;

            if (correctionFactor < 0)
            {
                correctionFactor = 1 + correctionFactor;
                red *= correctionFactor;
                green *= correctionFactor;
                blue *= correctionFactor;
            }
            else
            {
                red = (255 - red) * correctionFactor + red;
                green = (255 - green) * correctionFactor + green;
                blue = (255 - blue) * correctionFactor + blue;
            }

            return Color.FromArgb(color.A, (byte)red, (byte)green, (byte)blue);
        }
    }
}
