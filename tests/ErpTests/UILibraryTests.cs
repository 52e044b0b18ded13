/*
 * Tests UILibrary controls directly, without the shared fixture. It covers gift and TPCX line
 * marking on DataGridViewEx, date parsing and formatting in DateTimePickerEx under a non-ISO
 * culture, keystroke filtering in NumTextBox, and VistaButton's handling of the Enter key.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using UILibrary.DataGridViewEx;
using UILibrary.WinControls;
using Xunit;

namespace ErpTests
{
    public class UILibraryTests
    {
        /// <summary>
        /// Builds a ten-column grid with the code in column 0 and a price of "12.50" in column 6,
        /// the column later passed as the price column.
        /// </summary>
        private static DataGridViewEx DocumentGrid(int rows)
        {
            DataGridViewEx grid = new DataGridViewEx();
            grid.AllowUserToAddRows = false;
            for (int i = 0; i < 10; i++)
                grid.Columns.Add("c" + i, "c" + i);
            for (int i = 0; i < rows; i++)
            {
                int row = grid.Rows.Add();
                grid[0, row].Value = "A0" + i;
                grid[6, row].Value = "12.50";
            }
            return grid;
        }

        // COPI16.SetGiftMode and PURI16.SetGiftMode find gift lines by the column-0 Tag.
        private static string LineTag(DataGridView grid, int row)
        {
            // An untagged cell reads as "", so only a marked line compares equal to "GIFT" or
            // "TPCX".
            return grid[0, row].Tag == null ? "" : grid[0, row].Tag.ToString();
        }

        [Fact]
        public void GiftRowIsReadBackByItsColumnZeroTag()
        {
            DataGridViewEx grid = DocumentGrid(2);
            Color grey = Color.FromArgb(234, 234, 234);

            // Marking row 1 as a gift tags its column 0 with "GIFT", sets the price cell to "0.00"
            // and makes it read-only. Row 0 is left untouched.
            grid.SetIsGiftRow(1, 6, true, grey);
            Assert.Equal("", LineTag(grid, 0));
            Assert.Equal("GIFT", LineTag(grid, 1));
            Assert.Equal("0.00", grid[6, 1].Value);
            Assert.True(grid[6, 1].ReadOnly);

            // Unmarking removes the GIFT tag and makes the price editable again. The price value
            // itself is not checked here.
            grid.SetIsGiftRow(1, 6, false, grey);
            Assert.NotEqual("GIFT", LineTag(grid, 1));
            Assert.False(grid[6, 1].ReadOnly);

            // A TPCX line is tagged the same way but keeps its price of 12.50.
            grid.SetIsTPCXRow(0, 6, true, grey);
            Assert.Equal("TPCX", LineTag(grid, 0));
            Assert.Equal("12.50", grid[6, 0].Value);
        }

        [Fact]
        public void DatePickerGivesTheDateAsTheSqlComparesIt()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            // de-DE formats dates as 07.03.2024, so passing under it shows that the picker parses
            // and prints yyyy-MM-dd whatever the thread culture. The finally block restores the
            // culture for other tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                DateTimePickerEx picker = new DateTimePickerEx();
                picker.SetDateTime("2024-03-07 13:45:10");
                Assert.Equal(new DateTime(2024, 3, 7, 13, 45, 10), picker.Value);
                Assert.Equal("2024-03-07", picker.GetShortDateString());

                picker.SetDateTime("2023-11-30");
                Assert.Equal("2023-11-30", picker.GetShortDateString());

                // An unparseable string leaves the earlier value, 2023-11-30, in place.
                picker.SetDateTime("not a date");
                Assert.Equal("2023-11-30", picker.GetShortDateString());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void NumTextBoxTakesOnlyANumberOfItsDecimals()
        {
            NumTextBox box = new NumTextBox();
            // Typing "3x0.-" yields "30". By default the letter, the point and the minus are all
            // refused.
            DialogDriver.Type(box, "3x0.-");
            Assert.Equal("30", box.Text);

            NumTextBox signed = new NumTextBox();
            signed.AllowNegative = true;
            // With AllowNegative, "-1-2" yields "-12", so a minus is accepted only as the first
            // character.
            DialogDriver.Type(signed, "-1-2");
            Assert.Equal("-12", signed.Text);

            NumTextBox money = new NumTextBox();
            money.DecimalLength = 2;
            // With DecimalLength 2, "12.345" yields "12.34", because a third decimal digit is
            // refused.
            DialogDriver.Type(money, "12.345");
            Assert.Equal("12.34", money.Text);
        }

        /// <summary>
        /// Exposes the protected key handlers through Key and counts every OnClick, so the test can
        /// feed raw key events and observe the clicks.
        /// </summary>
        private class KeyedButton : VistaButton
        {
            public int Clicks;

            public void Key(Keys key, bool down)
            {
                if (down)
                    OnKeyDown(new KeyEventArgs(key));
                else
                    OnKeyUp(new KeyEventArgs(key));
            }

            protected override void OnClick(EventArgs e)
            {
                Clicks++;
                base.OnClick(e);
            }
        }

        // The key-up of an Enter pressed elsewhere (that opened the button's message box) clicks
        // nothing; Enter pressed and let go on the button clicks it once.
        [Fact]
        public void VistaButtonClicksOnlyOnAKeyPressedOnIt()
        {
            KeyedButton button = new KeyedButton();
            // A key-up with no matching key-down on the button raises no click.
            button.Key(Keys.Enter, false);
            Assert.Equal(0, button.Clicks);
            button.Key(Keys.Enter, true);
            button.Key(Keys.Enter, false);
            Assert.Equal(1, button.Clicks);
        }
    }
}
