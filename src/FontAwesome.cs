/*
 * Supplies the FontAwesome font embedded in this assembly's resources and renders single glyphs
 * from it as images, so icon characters can be used wherever WPF expects an ImageSource.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Brironix.CloudFactory.Shared.GUI
{
    public static class FontAwesome
    {
        /// <summary>
        /// The pack base URI plus the assembly-qualified component path resolves the font from this
        /// library's embedded resources, not from the calling application.
        /// </summary>
        public static FontFamily Family { get; } = new FontFamily(new Uri("pack://application:,,,/"), "Brironix.CloudFactory.Shared.GUI;component/Resources/#FontAwesome");
        public static Typeface Typeface => new Typeface(Family, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);

        /// <summary>
        /// The glyph is drawn at the origin onto a DrawingVisual, and its recorded Drawing is
        /// wrapped as a vector image sized by the text metrics, with fontSize 72 by default.
        /// </summary>
        public static ImageSource Icon(char character, Color color, int fontSize = 72)
        {
            var visual = new DrawingVisual();
            using (var context = visual.RenderOpen())
                context.DrawText(new FormattedText(character.ToString(),
                        System.Globalization.CultureInfo.InvariantCulture,
                        FlowDirection.LeftToRight,
                        Typeface,
                        fontSize, new SolidColorBrush(color)),
                    new Point(0, 0));
            return new DrawingImage(visual.Drawing);
        }
    }
}
