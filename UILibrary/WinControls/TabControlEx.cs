using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using UILibrary.GradientPanel;

namespace UILibrary.WinControls
{
    public enum TabStyle
    {
        Angled,
        VS2005
    }

    // The colours and shape settings the tab control draws its tabs with.
    public class TabStyleProvider
    {
        private readonly TabControlEx owner;
        private Point padding = new Point(6, 3);

        internal TabStyleProvider(TabControlEx owner)
        {
            this.owner = owner;
            BorderColor = SystemColors.ControlDark;
            BorderColorHot = SystemColors.ControlDark;
            BorderColorSelected = Color.FromArgb(127, 157, 185);
            CloserColor = Color.DarkGray;
            TextColor = SystemColors.ControlText;
            TextColorDisabled = SystemColors.GrayText;
            TextColorSelected = SystemColors.ControlText;
            ImageAlign = ContentAlignment.MiddleLeft;
            Opacity = 1f;
            Radius = 1;
            HotTrack = true;
        }

        public Color BorderColor { get; set; }
        public Color BorderColorHot { get; set; }
        public Color BorderColorSelected { get; set; }
        public Color CloserColor { get; set; }
        public Color TextColor { get; set; }
        public Color TextColorDisabled { get; set; }
        public Color TextColorSelected { get; set; }
        public bool FocusTrack { get; set; }
        public bool HotTrack { get; set; }
        public bool ShowTabCloser { get; set; }
        public ContentAlignment ImageAlign { get; set; }
        public float Opacity { get; set; }
        public int Overlap { get; set; }
        public int Radius { get; set; }

        public Point Padding
        {
            get { return padding; }
            set
            {
                padding = value;
                owner.Padding = value;
            }
        }
    }

    // A tab control that draws its tabs with the colours of its DisplayStyleProvider, angled or
    // in the VS2005 look.
    public class TabControlEx : TabControl
    {
        private const int CloserSize = 7;
        private readonly TabStyleProvider provider;
        private TabStyle displayStyle = TabStyle.Angled;
        private int hotIndex = -1;

        public TabControlEx()
        {
            provider = new TabStyleProvider(this);
            DrawMode = TabDrawMode.OwnerDrawFixed;
        }

        public TabStyle DisplayStyle
        {
            get { return displayStyle; }
            set { displayStyle = value; Invalidate(); }
        }

        public TabStyleProvider DisplayStyleProvider
        {
            get { return provider; }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int index = TabAt(e.Location);
            if (index != hotIndex)
            {
                hotIndex = index;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hotIndex = -1;
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int index = TabAt(e.Location);
            if (provider.ShowTabCloser && index >= 0 && CloserRect(GetTabRect(index)).Contains(e.Location))
                TabPages.RemoveAt(index);
        }

        private int TabAt(Point p)
        {
            for (int i = 0; i < TabCount; i++)
            {
                if (GetTabRect(i).Contains(p))
                    return i;
            }
            return -1;
        }

        private static Rectangle CloserRect(Rectangle tab)
        {
            return new Rectangle(tab.Right - CloserSize - 5, tab.Top + (tab.Height - CloserSize) / 2, CloserSize, CloserSize);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= TabCount)
                return;
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            TabPage page = TabPages[e.Index];
            Rectangle tab = GetTabRect(e.Index);
            bool selected = e.Index == SelectedIndex;
            bool hot = provider.HotTrack && e.Index == hotIndex;
            int alpha = (int)(Math.Max(0f, Math.Min(1f, provider.Opacity)) * 255);

            using (GraphicsPath path = TabPath(tab, selected))
            {
                Color top = selected ? Color.White : Color.FromArgb(242, 245, 250);
                Color bottom = selected ? page.BackColor : Color.FromArgb(215, 225, 240);
                GradientPainter.FillVertical(g, path, tab, Color.FromArgb(alpha, top), Color.FromArgb(alpha, bottom));
                Color border = selected ? provider.BorderColorSelected : hot ? provider.BorderColorHot : provider.BorderColor;
                using (Pen pen = new Pen(border))
                    g.DrawPath(pen, path);
            }

            Rectangle content = Rectangle.Inflate(tab, -provider.Padding.X / 2, 0);
            if (ImageList != null && page.ImageIndex >= 0 && page.ImageIndex < ImageList.Images.Count)
            {
                Image image = ImageList.Images[page.ImageIndex];
                int y = content.Top + (content.Height - image.Height) / 2;
                int x = provider.ImageAlign == ContentAlignment.MiddleRight || provider.ImageAlign == ContentAlignment.TopRight || provider.ImageAlign == ContentAlignment.BottomRight
                    ? content.Right - image.Width
                    : content.Left;
                g.DrawImage(image, x, y);
                if (x == content.Left)
                    content = new Rectangle(content.Left + image.Width + 2, content.Top, content.Width - image.Width - 2, content.Height);
                else
                    content.Width -= image.Width + 2;
            }
            if (provider.ShowTabCloser)
            {
                Rectangle closer = CloserRect(tab);
                using (Pen pen = new Pen(provider.CloserColor, 1.6f))
                {
                    g.DrawLine(pen, closer.Left, closer.Top, closer.Right, closer.Bottom);
                    g.DrawLine(pen, closer.Left, closer.Bottom, closer.Right, closer.Top);
                }
                content.Width -= CloserSize + 4;
            }
            Color text = !Enabled || !page.Enabled ? provider.TextColorDisabled : selected ? provider.TextColorSelected : provider.TextColor;
            TextRenderer.DrawText(g, page.Text, Font, content, text, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            if (selected && provider.FocusTrack && Focused)
            {
                using (Pen pen = new Pen(provider.BorderColorSelected, 2f))
                    g.DrawLine(pen, tab.Left + 2, tab.Top + 1, tab.Right - 2, tab.Top + 1);
            }
            base.OnDrawItem(e);
        }

        private GraphicsPath TabPath(Rectangle tab, bool selected)
        {
            GraphicsPath path = new GraphicsPath();
            int bottom = selected ? tab.Bottom + 1 : tab.Bottom;
            int r = Math.Max(0, Math.Min(provider.Radius, tab.Height / 2));
            if (displayStyle == TabStyle.Angled)
            {
                int slant = Math.Min(provider.Overlap > 0 ? provider.Overlap : 4, tab.Width / 4);
                path.AddLine(tab.Left, bottom, tab.Left + slant, tab.Top + r);
                if (r > 0)
                    path.AddArc(tab.Left + slant, tab.Top, r * 2, r * 2, 180, 90);
                path.AddLine(tab.Left + slant + r, tab.Top, tab.Right - slant - r, tab.Top);
                if (r > 0)
                    path.AddArc(tab.Right - slant - r * 2, tab.Top, r * 2, r * 2, 270, 90);
                path.AddLine(tab.Right - slant, tab.Top + r, tab.Right, bottom);
            }
            else
            {
                int slope = Math.Min(tab.Height, tab.Width / 3);
                path.AddLine(tab.Left, bottom, tab.Left + slope - 2, tab.Top + 2);
                path.AddLine(tab.Left + slope, tab.Top, tab.Right - r, tab.Top);
                if (r > 0)
                    path.AddArc(tab.Right - r * 2 - 1, tab.Top, r * 2, r * 2, 270, 90);
                path.AddLine(tab.Right - 1, tab.Top + r, tab.Right - 1, bottom);
            }
            return path;
        }
    }
}
