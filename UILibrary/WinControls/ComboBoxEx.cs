using System.Windows.Forms;

namespace UILibrary.WinControls
{
    public class ComboBoxEx : ComboBox
    {
        private bool lineStyle;

        // A flat single-line frame instead of the standard one.
        public bool LineStyle
        {
            get { return lineStyle; }
            set
            {
                lineStyle = value;
                FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard;
            }
        }
    }
}
