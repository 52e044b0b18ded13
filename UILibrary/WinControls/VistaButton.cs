/*
 * Paints a button entirely in OnPaint from private fields. The mouse handlers set hot and pressed,
 * ButtonChecked keeps a checked face, and every property setter calls Invalidate so the next paint
 * shows the change. Painting runs from the optional base fill, through the translucent face, upper
 * shine and glow when active, and the frames, to the image, the text placed beside it, and the
 * focus cue. Keyboard clicks pair a Space or Enter key-down with the matching key-up. The static
 * helpers Align, TextBesideImage and TextFlags turn a ContentAlignment into positions and text
 * flags.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using UILibrary.VistaControl;

namespace UILibrary.WinControls
{
    // A glass-style button: flat over BaseColor until the mouse is over it, then a rounded,
    // shaded face in ButtonColor that glows in GlowColor; an image (OverImage while hot) and
    // ButtonText. A checked button keeps a ButtonCheckedBackColor face.
    public class VistaButton : Control
    {
        private string buttonText = "";
        private Color baseColor = Color.Transparent;
        private Color buttonColor = Color.LightBlue;
        private Color glowColor = Color.FromArgb(141, 189, 255);
        private Color buttonCheckedBackColor = Color.FromArgb(255, 214, 120);
        private bool buttonChecked;
        private int cornerRadius = 8;
        private bool drawFrameInFlat;
        private Image image;
        private Image overImage;
        private ContentAlignment imageAlign = ContentAlignment.MiddleLeft;
        private Size imageSize = new Size(24, 24);
        private ContentAlignment textAlign = ContentAlignment.MiddleCenter;
        private bool hot;
        private bool pressed;
        /// <summary>
        /// The Space or Enter key last pressed while focused, or Keys.None when no key click is
        /// pending; it is cleared on focus loss and on every key-up.
        /// </summary>
        private Keys keyPressed;

        public VistaButton()
        {
            // UserPaint with AllPaintingInWmPaint leaves all drawing to OnPaint.
            // SupportsTransparentBackColor must be set before the Transparent BackColor below,
            // which Windows Forms otherwise rejects with an exception.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.Selectable, true);
            BackColor = Color.Transparent;
            Size = new Size(100, 32);
        }

        public string ButtonText
        {
            get { return buttonText; }
            // Null is stored as an empty string, so OnPaint can test buttonText.Length without a
            // null check.
            set { buttonText = value ?? ""; Invalidate(); }
        }

        public Color BaseColor
        {
            get { return baseColor; }
            set { baseColor = value; Invalidate(); }
        }

        public Color ButtonColor
        {
            get { return buttonColor; }
            set { buttonColor = value; Invalidate(); }
        }

        public Color GlowColor
        {
            get { return glowColor; }
            set { glowColor = value; Invalidate(); }
        }

        public bool ButtonChecked
        {
            get { return buttonChecked; }
            set { buttonChecked = value; Invalidate(); }
        }

        public Color ButtonCheckedBackColor
        {
            get { return buttonCheckedBackColor; }
            set { buttonCheckedBackColor = value; Invalidate(); }
        }

        public int CornerRadius
        {
            get { return cornerRadius; }
            set { cornerRadius = Math.Max(0, value); Invalidate(); }
        }

        // Draws the outer frame even while the button is neither hot nor checked.
        public bool DrawFrameInFlat
        {
            get { return drawFrameInFlat; }
            set { drawFrameInFlat = value; Invalidate(); }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; Invalidate(); }
        }

        public Image OverImage
        {
            get { return overImage; }
            set { overImage = value; Invalidate(); }
        }

        public ContentAlignment ImageAlign
        {
            get { return imageAlign; }
            set { imageAlign = value; Invalidate(); }
        }

        public Size ImageSize
        {
            get { return imageSize; }
            set { imageSize = value; Invalidate(); }
        }

        public ContentAlignment TextAlign
        {
            get { return textAlign; }
            set { textAlign = value; Invalidate(); }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            hot = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hot = false;
            // Leaving also drops the pressed look, so dragging out with the button held shows it
            // unpressed, and re-entering does not restore it.
            pressed = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the left button sets the pressed look, while OnMouseUp clears it for any
            // button.
            if (e.Button == MouseButtons.Left)
            {
                pressed = true;
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            pressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            Invalidate();
            base.OnEnabledChanged(e);
        }

        // Space or Enter clicks on its key-up only when it was pressed while the button had the focus.
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Enter)
                keyPressed = e.KeyCode;
            base.OnKeyDown(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            keyPressed = Keys.None;
            base.OnLostFocus(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // A key-up clicks only when its key matches the remembered key-down, so Space down
            // then Enter up gives no click. The memory is cleared either way, so one press gives
            // at most one click.
            bool click = e.KeyCode != Keys.None && e.KeyCode == keyPressed;
            keyPressed = Keys.None;
            if (click)
                OnClick(EventArgs.Empty);
            base.OnKeyUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The rectangle is one pixel smaller than the client area so the 1-pixel frame pen
            // stays inside the control; a control 1 pixel wide or tall paints nothing.
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            if (r.Width <= 0 || r.Height <= 0)
                return;
            // A checked button counts as active, so it keeps a face while the mouse is away.
            bool active = hot || pressed || buttonChecked;

            using (GraphicsPath outer = VistaRenderer.RoundRect(r, cornerRadius))
            {
                if (baseColor.A > 0)
                {
                    using (SolidBrush brush = new SolidBrush(baseColor))
                        g.FillPath(brush, outer);
                }
                if (active)
                {
                    // While the mouse is over it, a checked button shows ButtonColor, so the
                    // checked colour appears only when the mouse is away. Pressing raises the face
                    // alpha from 190 to 230.
                    Color face = buttonChecked && !hot ? buttonCheckedBackColor : buttonColor;
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(pressed ? 230 : 190, face)))
                        g.FillPath(brush, outer);
                    // The shine covers the top half, at least 1 pixel; a 32-pixel-high button
                    // (r.Height 31) gets a 15-pixel band. It fades from white at alpha 150 to 40,
                    // or from 60 to 20 while pressed.
                    Rectangle upper = new Rectangle(r.X, r.Y, r.Width, Math.Max(1, r.Height / 2));
                    using (GraphicsPath shine = VistaRenderer.RoundRect(upper, cornerRadius))
                    using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(upper.X, upper.Y, upper.Width, upper.Height + 1), Color.FromArgb(pressed ? 60 : 150, Color.White), Color.FromArgb(pressed ? 20 : 40, Color.White), LinearGradientMode.Vertical))
                        g.FillPath(brush, shine);
                    if (hot && !pressed)
                        PaintGlow(g, outer, r);
                }
                if (active || drawFrameInFlat)
                {
                    // When ButtonColor is fully transparent, the frame is darkened from
                    // SystemColors.Control instead.
                    using (Pen pen = new Pen(ControlPaint.Dark(buttonColor.A == 0 ? SystemColors.Control : buttonColor)))
                        g.DrawPath(pen, outer);
                    // An inner highlight one pixel inside the frame, with a radius one smaller but
                    // not below 0, in white at alpha 120.
                    using (GraphicsPath inner = VistaRenderer.RoundRect(Rectangle.Inflate(r, -1, -1), Math.Max(0, cornerRadius - 1)))
                    using (Pen pen = new Pen(Color.FromArgb(120, Color.White)))
                        g.DrawPath(pen, inner);
                }
            }

            // Content keeps 4 pixels clear at each side and 2 at the top and bottom.
            Rectangle content = Rectangle.Inflate(r, -4, -2);
            // OverImage replaces Image only while hot; with no OverImage, Image is also shown on
            // hover.
            Image shown = hot && overImage != null ? overImage : image;
            if (shown != null)
            {
                // An empty ImageSize means the image's own size; the default is 24 by 24.
                Size size = imageSize.IsEmpty ? shown.Size : imageSize;
                Rectangle imageRect = Align(content, size, imageAlign);
                if (Enabled)
                    g.DrawImage(shown, imageRect);
                else
                {
                    // DrawImageDisabled draws at the image's own size, so the image is first
                    // scaled into a temporary bitmap of the wanted size.
                    using (Bitmap scaled = new Bitmap(shown, size))
                        ControlPaint.DrawImageDisabled(g, scaled, imageRect.X, imageRect.Y, Color.Transparent);
                }
                // The text is then confined to the space the image leaves.
                content = TextBesideImage(content, imageRect);
            }
            if (buttonText.Length > 0)
            {
                Color fore = Enabled ? ForeColor : SystemColors.GrayText;
                TextRenderer.DrawText(g, buttonText, Font, content, fore, TextFlags(textAlign) | TextFormatFlags.NoPrefix | TextFormatFlags.WordBreak);
            }
            // The focus rectangle sits 3 pixels inside the frame and is drawn only while focused
            // and when the control is asked to show focus cues.
            if (Focused && ShowFocusCues)
                ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(r, -3, -3));
        }

        private void PaintGlow(Graphics g, GraphicsPath outer, Rectangle r)
        {
            using (GraphicsPath glow = new GraphicsPath())
            {
                // The ellipse is 1.5 times the button's width, starting a quarter width to the
                // left so it stays centred, and as tall as the button but starting at its middle,
                // so clipping leaves only its upper half. For r of 99 by 31 it is (-24, 15, 148,
                // 31).
                glow.AddEllipse(r.X - r.Width / 4, r.Y + r.Height / 2, r.Width * 3 / 2, r.Height);
                using (PathGradientBrush brush = new PathGradientBrush(glow))
                {
                    // Fades from GlowColor at alpha 180 in the centre to fully transparent at the
                    // rim.
                    brush.CenterColor = Color.FromArgb(180, glowColor);
                    brush.SurroundColors = new[] { Color.FromArgb(0, glowColor) };
                    // Clipping to the rounded outline keeps the glow inside the button. The
                    // previous clip is restored so later drawing is not confined to it.
                    Region old = g.Clip;
                    g.SetClip(outer, CombineMode.Intersect);
                    g.FillPath(brush, glow);
                    g.Clip = old;
                }
            }
        }

        /// <summary>
        /// Places a box of the given size in area by the alignment's column and row, with left and
        /// top as the defaults; a box larger than the area gets a negative offset and spills over.
        /// For example, a 24 by 24 image at MiddleLeft in content (4, 2, 91, 27) lands at (4, 3),
        /// since 2 + (27 - 24) / 2 = 3.
        /// </summary>
        private static Rectangle Align(Rectangle area, Size size, ContentAlignment align)
        {
            int x = area.X;
            int y = area.Y;
            if ((align & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
                x = area.X + (area.Width - size.Width) / 2;
            else if ((align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
                x = area.Right - size.Width;
            if ((align & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
                y = area.Y + (area.Height - size.Height) / 2;
            else if ((align & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
                y = area.Bottom - size.Height;
            return new Rectangle(new Point(x, y), size);
        }

        // The part of the button the text may use once the image has its place.
        private static Rectangle TextBesideImage(Rectangle content, Rectangle imageRect)
        {
            // An image in the left half and within 2 pixels of the left edge leaves the strip to
            // its right, after a 2-pixel gap. One starting in the right half leaves the strip to
            // its left. One ending in the upper half leaves the part below, and any other image,
            // for example a centred one, shares the whole area with the text. In the MiddleLeft
            // example, imageRect (4, 3, 24, 24) is in the left half (28 ≤ 49), so the text runs
            // from x 30 to 95.
            if (imageRect.Right <= content.X + content.Width / 2 && imageRect.Left <= content.X + 2)
                return Rectangle.FromLTRB(imageRect.Right + 2, content.Top, content.Right, content.Bottom);
            if (imageRect.Left >= content.X + content.Width / 2)
                return Rectangle.FromLTRB(content.Left, content.Top, imageRect.Left - 2, content.Bottom);
            if (imageRect.Bottom <= content.Y + content.Height / 2)
                return Rectangle.FromLTRB(content.Left, imageRect.Bottom, content.Right, content.Bottom);
            return content;
        }

        private static TextFormatFlags TextFlags(ContentAlignment align)
        {
            // Maps the alignment to text flags by the same column and row tests as Align.
            // TextFormatFlags.Left and Top are both zero, so left and top are what remains when
            // nothing else matches.
            TextFormatFlags flags = TextFormatFlags.Left;
            if ((align & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
                flags = TextFormatFlags.HorizontalCenter;
            else if ((align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
                flags = TextFormatFlags.Right;
            if ((align & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
                flags |= TextFormatFlags.VerticalCenter;
            else if ((align & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
                flags |= TextFormatFlags.Bottom;
            return flags;
        }
    }
}
