using System.Drawing;
using System.Drawing.Drawing2D;

namespace UILibrary.GradientPanel
{
    // The top-to-bottom gradient fills of the skin.
    internal static class GradientPainter
    {
        public static void FillVertical(Graphics g, Rectangle r, Color top, Color bottom)
        {
            if (r.Width <= 0 || r.Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(r.X, r.Y, r.Width, r.Height + 1), top, bottom, LinearGradientMode.Vertical))
                g.FillRectangle(brush, r);
        }

        public static void FillVertical(Graphics g, GraphicsPath path, Rectangle bounds, Color top, Color bottom)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height + 1), top, bottom, LinearGradientMode.Vertical))
                g.FillPath(brush, path);
        }
    }
}
