using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace UILibrary.WinControls
{
    // A date picker that takes and gives its date as the text the database stores:
    // "yyyy-MM-dd HH:mm:ss" in, "yyyy-MM-dd" out.
    public class DateTimePickerEx : DateTimePicker
    {
        private static readonly string[] DateFormats =
        {
            "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd H:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd",
            "yyyy-M-d HH:mm:ss", "yyyy-M-d H:mm:ss", "yyyy-M-d", "yyyy/MM/dd HH:mm:ss", "yyyy/M/d H:mm:ss", "yyyy/MM/dd", "yyyy/M/d"
        };

        private Color backDisabledColor = SystemColors.Control;
        private Color enabledBackColor = SystemColors.Window;
        private bool lineStyle;

        public Color BackDisabledColor
        {
            get { return backDisabledColor; }
            set
            {
                backDisabledColor = value;
                if (!Enabled)
                    base.BackColor = value;
            }
        }

        // A flat single-line frame; the frame is drawn by the picker itself, so this is kept
        // for the designers that set it.
        public bool LineStyle
        {
            get { return lineStyle; }
            set { lineStyle = value; Invalidate(); }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            if (Enabled)
                base.BackColor = enabledBackColor;
            else
            {
                enabledBackColor = base.BackColor;
                base.BackColor = backDisabledColor;
            }
            base.OnEnabledChanged(e);
        }

        // Sets the value from a date text; text that is not a date leaves the value as it is.
        public void SetDateTime(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;
            DateTime value;
            string trimmed = text.Trim();
            if (DateTime.TryParseExact(trimmed, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out value)
                || DateTime.TryParse(trimmed, CultureInfo.CurrentCulture, DateTimeStyles.None, out value)
                || DateTime.TryParse(trimmed, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
            {
                if (value < MinDate)
                    value = MinDate;
                if (value > MaxDate)
                    value = MaxDate;
                Value = value;
            }
        }

        // The date without its time, as the SQL of the forms compares it: "yyyy-MM-dd".
        public string GetShortDateString()
        {
            return Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}
