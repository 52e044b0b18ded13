/*
 * Paints tree node labels itself: after the base handler runs, a node the framework is asked to
 * draw by default, a missing node or empty bounds is left alone. Otherwise the label's background
 * is filled across the measured text width and the text is drawn over it, with a focus rectangle
 * on a selected node that has the focus.
 */
using System.Drawing;
using System.Windows.Forms;

namespace UILibrary.WinControls
{
    // A tree view that draws its node labels itself when DrawMode is OwnerDrawText, with the
    // selected node highlighted even when the tree has no focus.
    public class TreeViewEx : TreeView
    {
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            base.OnDrawNode(e);
            if (e.DrawDefault || e.Node == null || e.Bounds.IsEmpty)
                return;
            Rectangle bounds = e.Bounds;
            bool selected = (e.State & TreeNodeStates.Selected) != 0;
            Font font = e.Node.NodeFont ?? Font;
            // A selected node gets the system highlight only while the tree has focus, and a fixed
            // pale blue otherwise; an unselected node uses its own BackColor, or the tree's when
            // it has none.
            Color back = selected ? (Focused ? SystemColors.Highlight : Color.FromArgb(200, 220, 245)) : (e.Node.BackColor.IsEmpty ? BackColor : e.Node.BackColor);
            Color fore = selected && Focused ? SystemColors.HighlightText : (e.Node.ForeColor.IsEmpty ? ForeColor : e.Node.ForeColor);
            if (!Enabled)
                fore = SystemColors.GrayText;
            Size textSize = TextRenderer.MeasureText(e.Graphics, e.Node.Text, font);
            // The fill spans the measured text plus 2 pixels rather than the whole of e.Bounds, so
            // the highlight sits just behind the label.
            Rectangle textRect = new Rectangle(bounds.X, bounds.Y, textSize.Width + 2, bounds.Height);
            using (SolidBrush brush = new SolidBrush(back))
                e.Graphics.FillRectangle(brush, textRect);
            TextRenderer.DrawText(e.Graphics, e.Node.Text, font, textRect, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix);
            if (selected && (e.State & TreeNodeStates.Focused) != 0)
                ControlPaint.DrawFocusRectangle(e.Graphics, textRect, fore, back);
        }
    }
}
