/*
 * Draws a borderless window's caption and frame and handles its title bar. CreateBox sizes the
 * caption boxes, OnLayout places them right to left from the client edge, and OnPaint draws the
 * caption strip, handing on the minimize box's left edge. Mouse handlers drag the window by its
 * top strip or toggle maximize on a double-click. OnSizeChanged keeps the maximize glyph and
 * RestoreState in step with WindowState. SetToolTip stores a target, text, title and alignment
 * that the ShowToolTip overloads then use.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using UILibrary.BalloonToolTip;
using UILibrary.Panels;

namespace UILibrary.SkinForm
{
    // A borderless form that draws its own title bar. The minimize, maximize and close boxes
    // are picture boxes at the top right of the client area; derived designers set their
    // locations and z-order, and the form keeps them at the right edge when it is resized.
    public class VistaSkinForm : Form
    {
        /// <summary>
        /// The strip of this height is painted as the caption, repainted on text change, and takes
        /// drags and double-clicks.
        /// </summary>
        private const int CaptionHeight = 30;
        private const int BoxHeight = 20;
        /// <summary>
        /// These widths size the boxes in CreateBox and also give OnLayout's offsets, so changing
        /// one moves the others.
        /// </summary>
        private const int MinBoxWidth = 27;
        private const int MaxBoxWidth = 26;
        private const int CloseBoxWidth = 46;

        protected CaptionBox pictureBoxMax;
        protected CaptionBox pictureBoxMin;
        protected CaptionBox pictureBoxClose;

        private readonly ToolTip balloon;
        private Control balloonTarget;
        private string balloonText = "";
        private BalloonAlignment balloonAlign = BalloonAlignment.BottomLeft;
        /// <summary>
        /// The mouse-down point in client coordinates, which stays under the pointer while
        /// dragging.
        /// </summary>
        private Point dragStart;
        private bool dragging;

        public VistaSkinForm()
        {
            // ResizeRedraw repaints the whole form on resize, so the caption and frame follow the
            // new width.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.FromArgb(236, 242, 250);

            pictureBoxMin = CreateBox("pictureBoxMin", MinBoxWidth, CaptionGlyph.Minimize);
            pictureBoxMax = CreateBox("pictureBoxMax", MaxBoxWidth, CaptionGlyph.Maximize);
            // The close box is created last, so OnLayout's null check on it alone means that all
            // three boxes exist.
            pictureBoxClose = CreateBox("pictureBoxClose", CloseBoxWidth, CaptionGlyph.Close);
            pictureBoxMin.Click += (s, e) => WindowState = FormWindowState.Minimized;
            pictureBoxMax.Click += (s, e) => ToggleMaximized();
            pictureBoxClose.Click += (s, e) => Close();

            balloon = new ToolTip();
            balloon.IsBalloon = true;
            balloon.ToolTipIcon = ToolTipIcon.Info;
        }

        private CaptionBox CreateBox(string name, int width, CaptionGlyph glyph)
        {
            CaptionBox box = new CaptionBox(glyph);
            box.BeginInit();
            box.Name = name;
            box.Size = new Size(width, BoxHeight);
            box.BackColor = Color.Transparent;
            box.EndInit();
            Controls.Add(box);
            return box;
        }

        private void ToggleMaximized()
        {
            WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // Controls.Add in CreateBox can raise layout before the constructor has made every
            // box.
            if (pictureBoxClose == null)
                return;
            // For a client width of 800 this puts the close box at x 754, maximize at 728 and
            // minimize at 701, all at y 0.
            int x = ClientSize.Width - CloseBoxWidth;
            pictureBoxClose.Location = new Point(x, 0);
            x -= MaxBoxWidth;
            pictureBoxMax.Location = new Point(x, 0);
            x -= MinBoxWidth;
            pictureBoxMin.Location = new Point(x, 0);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate(new Rectangle(0, 0, ClientSize.Width, CaptionHeight));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The null check covers painting that happens before the constructor has created the
            // boxes.
            if (ClientSize.Width <= 0 || pictureBoxMin == null)
                return;
            Rectangle caption = new Rectangle(0, 0, ClientSize.Width, CaptionHeight);
            // The icon is passed only when ShowIcon is set.
            CaptionPainter.PaintCaption(e.Graphics, caption, ShowIcon ? Icon : null, Text, Font, pictureBoxMin.Left);
            using (Pen pen = new Pen(Color.FromArgb(72, 110, 170)))
                e.Graphics.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }

        // The state a restore from minimized returns to, as Windows does.
        internal FormWindowState RestoreState { get; private set; }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Minimized is skipped, so RestoreState keeps the last normal or maximized state.
            if (WindowState != FormWindowState.Minimized)
                RestoreState = WindowState;
            if (pictureBoxMax != null)
            {
                // While maximized the box shows the Restore glyph, otherwise Maximize.
                pictureBoxMax.Glyph = WindowState == FormWindowState.Maximized ? CaptionGlyph.Restore : CaptionGlyph.Maximize;
                pictureBoxMax.Invalidate();
            }
        }

        // Under Mono, ShowDialog enables the windows it disabled again only when the dialog really
        // closes, and it disables a hidden window it shows again too. A dialog that hides itself
        // on closing therefore closes, as hiding it ends ShowDialog on Windows, and a dialog is
        // enabled and in front when shown.
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (Modal && !Visible)
                e.Cancel = false;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Modal && Visible)
            {
                // BeginInvoke runs BringToFront from the message loop, after the current show has
                // finished.
                Enabled = true;
                BeginInvoke((MethodInvoker)BringToFront);
            }
            base.OnVisibleChanged(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only a normal window is dragged; a maximized or minimized one stays put.
            if (e.Button == MouseButtons.Left && e.Y < CaptionHeight && WindowState == FormWindowState.Normal)
            {
                dragging = true;
                dragStart = e.Location;
                // Capture keeps mouse moves coming to the form when a fast drag takes the pointer
                // outside it.
                Capture = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging)
                Location = new Point(Location.X + e.X - dragStart.X, Location.Y + e.Y - dragStart.Y);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
            Capture = false;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // A hidden maximize box turns off maximizing by double-click as well.
            if (e.Button == MouseButtons.Left && e.Y < CaptionHeight && pictureBoxMax.Visible)
                ToggleMaximized();
        }

        // Prepares the balloon that ShowToolTip shows next.
        public void SetToolTip(Control target, string text, string title, BalloonAlignment align)
        {
            HideToolTip();
            balloonTarget = target;
            balloonText = text ?? "";
            balloon.ToolTipTitle = title == null ? "" : title.Trim();
            balloonAlign = align;
        }

        // Shows the balloon at the point of the target that the alignment names.
        public void ShowToolTip(int duration)
        {
            // Without a target, the form itself anchors the balloon.
            Control target = balloonTarget ?? this;
            // A target without a handle, or not visible, shows nothing and gives no error.
            if (!target.IsHandleCreated || !target.Visible)
                return;
            balloon.Show(balloonText, target, AnchorPoint(target), duration);
        }

        // With atTarget false the balloon shows at the mouse pointer instead of at the target.
        public void ShowToolTip(int duration, bool atTarget)
        {
            if (atTarget)
                ShowToolTip(duration);
            else
                ShowToolTip(duration, Cursor.Position.X, Cursor.Position.Y);
        }

        // Shows the balloon at a point given in screen coordinates.
        public void ShowToolTip(int duration, int x, int y)
        {
            if (!IsHandleCreated || !Visible)
                return;
            // The form is stored as the target, so HideToolTip can hide this balloon later.
            balloonTarget = balloonTarget ?? this;
            // ToolTip.Show takes a point in the target's client coordinates, so the screen point
            // is converted first.
            Point p = balloonTarget.PointToClient(new Point(x, y));
            balloon.Show(balloonText, balloonTarget, p, duration);
        }

        public void HideToolTip()
        {
            // Nothing is hidden when no target is set or the target is disposed.
            if (balloonTarget != null && !balloonTarget.IsDisposed)
                balloon.Hide(balloonTarget);
        }

        private Point AnchorPoint(Control target)
        {
            // For a 100 by 20 target, BottomMiddle gives (50, 20), BottomRight (100, 20), LeftTop
            // (0, 0), and any other value, BottomLeft among them, gives (0, 20).
            switch (balloonAlign)
            {
                case BalloonAlignment.LeftTop:
                    return new Point(0, 0);
                case BalloonAlignment.BottomMiddle:
                    return new Point(target.Width / 2, target.Height);
                case BalloonAlignment.BottomRight:
                    return new Point(target.Width, target.Height);
                default:
                    return new Point(0, target.Height);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The form owns the balloon and disposes it only when disposed explicitly, not from a
            // finalizer.
            if (disposing)
                balloon.Dispose();
            base.Dispose(disposing);
        }
    }
}
