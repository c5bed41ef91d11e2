using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Utils.Svg;

namespace PrilaDex.WebAPI.Configurator.Properties
{
    /// <summary>
    /// Ikony przycisków konfiguratora, rysowane w kodzie
    /// </summary>
    internal static class Resources
    {
        private const int Size = 32;

        /// <summary>
        /// These are expression-bodied properties, so every access paints and returns a new image.
        /// </summary>
        internal static SvgImage actions_add => draw((g, pen) =>
        {
            pen.Color = Color.FromArgb(0, 150, 60);
            g.DrawLine(pen, 16, 5, 16, 27);
            g.DrawLine(pen, 5, 16, 27, 16);
        });

        internal static SvgImage delete => draw((g, pen) =>
        {
            pen.Color = Color.FromArgb(210, 40, 40);
            g.DrawLine(pen, 7, 7, 25, 25);
            g.DrawLine(pen, 25, 7, 7, 25);
        });

        internal static SvgImage changeview => draw((g, pen) =>
        {
            pen.Color = Color.FromArgb(0, 110, 200);
            g.DrawArc(pen, 6, 6, 20, 20, 30, 280);
            g.FillPolygon(new SolidBrush(pen.Color), new[] { new Point(27, 4), new Point(28, 15), new Point(18, 12) });
        });

        internal static SvgImage protectdocument => document(Color.FromArgb(0, 150, 60), closed: true);

        internal static SvgImage unprotectdocument => document(Color.FromArgb(210, 40, 40), closed: false);

        internal static SvgImage editnames => draw((g, pen) =>
        {
            pen.Color = Color.FromArgb(90, 90, 90);
            g.DrawLine(pen, 8, 24, 24, 8);
            // Width drops to 2 only for the short second stroke; the first line keeps the default
            // 4.
            pen.Width = 2;
            g.DrawLine(pen, 5, 27, 10, 26);
        });

        private static SvgImage document(Color lockColor, bool closed) => draw((g, pen) =>
        {
            pen.Width = 2;
            pen.Color = Color.FromArgb(90, 90, 90);
            g.DrawRectangle(pen, 5, 3, 16, 22);
            pen.Color = lockColor;
            g.FillRectangle(new SolidBrush(lockColor), 15, 17, 13, 11);
            // A closed lock puts the arc at x 17. An open lock shifts it 4 pixels right, at x 21.
            g.DrawArc(pen, closed ? 17 : 21, 10, 9, 12, 180, 180);
        });

        /// <summary>
        /// Paints on a transparent 32x32 bitmap with an antialiased black pen 4 pixels wide. Each
        /// callback sets its own colour and may change the width. The bitmap is handed to SvgImage
        /// and is not disposed here.
        /// </summary>
        private static SvgImage draw(Action<Graphics, Pen> paint)
        {
            var bitmap = new Bitmap(Size, Size);
            using (var graphics = Graphics.FromImage(bitmap))
            using (var pen = new Pen(Color.Black, 4))
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.Clear(Color.Transparent);
                paint(graphics, pen);
            }
            return new SvgImage(bitmap);
        }
    }
}
