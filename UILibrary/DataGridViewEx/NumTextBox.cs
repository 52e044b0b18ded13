using System.Globalization;
using System.Windows.Forms;

namespace UILibrary.DataGridViewEx
{
    // A text box that takes only a number: digits, at most DecimalLength decimals after one
    // point, and a leading minus sign when AllowNegative is set.
    public class NumTextBox : TextBox
    {
        private bool allowNegative;
        private int decimalLength;

        public bool AllowNegative
        {
            get { return allowNegative; }
            set { allowNegative = value; }
        }

        public int DecimalLength
        {
            get { return decimalLength; }
            set { decimalLength = value < 0 ? 0 : value; }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar))
                return;
            string text = Text.Substring(0, SelectionStart) + e.KeyChar + Text.Substring(SelectionStart + SelectionLength);
            if (!IsNumberText(text, allowNegative, decimalLength, true))
                e.Handled = true;
        }

        protected override void WndProc(ref Message m)
        {
            const int WM_PASTE = 0x0302;
            if (m.Msg == WM_PASTE && !ReadOnly)
            {
                string pasted = Clipboard.ContainsText() ? Clipboard.GetText().Trim() : "";
                string text = Text.Substring(0, SelectionStart) + pasted + Text.Substring(SelectionStart + SelectionLength);
                if (IsNumberText(text, allowNegative, decimalLength, true))
                    SelectedText = pasted;
                return;
            }
            base.WndProc(ref m);
        }

        // Whether text is a number the box may hold; partial text such as "-" or "1." is
        // allowed while typing.
        internal static bool IsNumberText(string text, bool allowNegative, int decimals, bool partial)
        {
            if (text.Length == 0)
                return partial;
            int i = 0;
            if (text[0] == '-')
            {
                if (!allowNegative)
                    return false;
                i = 1;
            }
            int digits = 0;
            int fraction = -1;
            string point = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            for (; i < text.Length; i++)
            {
                char c = text[i];
                if (c >= '0' && c <= '9')
                {
                    if (fraction >= 0)
                        fraction++;
                    else
                        digits++;
                }
                else if ((c == '.' || point.IndexOf(c) == 0) && fraction < 0 && decimals > 0)
                    fraction = 0;
                else
                    return false;
            }
            if (fraction > decimals)
                return false;
            return partial || digits > 0 || fraction > 0;
        }
    }
}
