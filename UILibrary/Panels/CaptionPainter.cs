using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using UILibrary.GradientPanel;

namespace UILibrary.Panels
{
    internal enum CaptionGlyph
    {
        Minimize,
        Maximize,
        Restore,
        Close
    }

    // Draws the skin form's title bar and its minimize, maximize and close boxes.
    internal static class CaptionPainter
    {
        public static void PaintCaption(Graphics g, Rectangle caption, Icon icon, string text, Font font, int textRight)
        {
            GradientPainter.FillVertical(g, caption, Color.FromArgb(89, 135, 214), Color.FromArgb(185, 209, 234));
            int textLeft = caption.X + 8;
            if (icon != null)
            {
                g.DrawIcon(icon, new Rectangle(caption.X + 6, caption.Y + (caption.Height - 16) / 2, 16, 16));
                textLeft += 20;
            }
            Rectangle textRect = new Rectangle(textLeft, caption.Y, Math.Max(0, textRight - textLeft), caption.Height);
            TextRenderer.DrawText(g, text, font, textRect, Color.White, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        public static void PaintBox(Graphics g, Size size, CaptionGlyph glyph, bool hot)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle r = new Rectangle(0, 0, size.Width - 1, size.Height - 1);
            bool close = glyph == CaptionGlyph.Close;
            Color top = close ? Color.FromArgb(232, 160, 150) : Color.FromArgb(200, 220, 245);
            Color bottom = close ? Color.FromArgb(199, 80, 60) : Color.FromArgb(120, 160, 220);
            if (hot)
            {
                top = ControlPaintLight(top);
                bottom = ControlPaintLight(bottom);
            }
            GradientPainter.FillVertical(g, r, top, bottom);
            using (Pen border = new Pen(Color.FromArgb(60, 80, 120)))
                g.DrawRectangle(border, r);
            int cx = size.Width / 2;
            int cy = size.Height / 2;
            using (Pen pen = new Pen(Color.White, 2f))
            {
                switch (glyph)
                {
                    case CaptionGlyph.Close:
                        g.DrawLine(pen, cx - 4, cy - 4, cx + 4, cy + 4);
                        g.DrawLine(pen, cx - 4, cy + 4, cx + 4, cy - 4);
                        break;
                    case CaptionGlyph.Restore:
                        g.DrawRectangle(pen, cx - 4, cy - 2, 7, 6);
                        g.DrawLine(pen, cx - 1, cy - 5, cx + 5, cy - 5);
                        g.DrawLine(pen, cx + 5, cy - 5, cx + 5, cy + 1);
                        break;
                    case CaptionGlyph.Maximize:
                        g.DrawRectangle(pen, cx - 5, cy - 4, 10, 8);
                        break;
                    default:
                        g.DrawLine(pen, cx - 5, cy + 4, cx + 5, cy + 4);
                        break;
                }
            }
        }

        private static Color ControlPaintLight(Color c)
        {
            return Color.FromArgb(c.A, c.R + (255 - c.R) / 3, c.G + (255 - c.G) / 3, c.B + (255 - c.B) / 3);
        }
    }
}
