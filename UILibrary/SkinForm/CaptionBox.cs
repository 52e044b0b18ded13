using System;
using System.ComponentModel;
using System.Windows.Forms;
using UILibrary.Panels;

namespace UILibrary.SkinForm
{
    // A minimize, maximize or close box of the skin form's title bar. BeginInit and EndInit are
    // public, as some designers call them without a cast to ISupportInitialize.
    public class CaptionBox : PictureBox
    {
        private bool hot;

        internal CaptionBox(CaptionGlyph glyph)
        {
            Glyph = glyph;
            TabStop = false;
            Cursor = Cursors.Hand;
        }

        internal CaptionGlyph Glyph { get; set; }

        public void BeginInit()
        {
            ((ISupportInitialize)this).BeginInit();
        }

        public void EndInit()
        {
            ((ISupportInitialize)this).EndInit();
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
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            CaptionPainter.PaintBox(pe.Graphics, Size, Glyph, hot);
        }
    }
}
