using System.Windows.Forms;

namespace UILibrary.WinControls
{
    public class TextBoxEx : TextBox
    {
        private bool lineStyle;

        // A flat single-line frame instead of the sunken one.
        public bool LineStyle
        {
            get { return lineStyle; }
            set
            {
                lineStyle = value;
                BorderStyle = value ? BorderStyle.FixedSingle : BorderStyle.Fixed3D;
            }
        }
    }
}
