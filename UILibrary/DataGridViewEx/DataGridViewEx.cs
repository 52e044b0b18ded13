using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace UILibrary.DataGridViewEx
{
    // The grid of every list and document window. Besides the DataGridView it marks gift and
    // promotion-price rows, colours rows, can put a check-all box in a column header and can
    // switch automatic sizing off during a bulk fill.
    public class DataGridViewEx : DataGridView
    {
        // The column-0 Tag values that mark a document line; the forms save and read them back.
        private const string GiftTag = "GIFT";
        private const string PromotionTag = "TPCX";

        private static readonly Color HeaderBackColor = Color.FromArgb(220, 232, 248);

        private readonly Dictionary<DataGridViewColumn, DataGridViewAutoSizeColumnMode> savedColumnModes = new Dictionary<DataGridViewColumn, DataGridViewAutoSizeColumnMode>();
        private DataGridViewAutoSizeRowsMode savedRowsMode;
        private bool autoSizeSuspended;
        private int headerCheckColumn = -1;
        private bool headerChecked;
        private bool headerCheckEnabled = true;

        public DataGridViewEx()
        {
            EnableCustomHeaderColor(true);
        }

        // A header colour of its own instead of the system header look.
        public void EnableCustomHeaderColor(bool enable)
        {
            EnableHeadersVisualStyles = !enable;
            ColumnHeadersDefaultCellStyle.BackColor = enable ? HeaderBackColor : SystemColors.Control;
            RowHeadersDefaultCellStyle.BackColor = enable ? HeaderBackColor : SystemColors.Control;
        }

        // Switches the automatic column and row sizing off while rows are added in bulk
        // (false) and back on, as it was, afterwards (true).
        public void EnabledAutoSizeMode(bool enable)
        {
            if (!enable)
            {
                if (autoSizeSuspended)
                    return;
                autoSizeSuspended = true;
                savedColumnModes.Clear();
                foreach (DataGridViewColumn column in Columns)
                {
                    savedColumnModes[column] = column.AutoSizeMode;
                    if (column.AutoSizeMode != DataGridViewAutoSizeColumnMode.None && column.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill && column.AutoSizeMode != DataGridViewAutoSizeColumnMode.NotSet)
                        column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                }
                savedRowsMode = AutoSizeRowsMode;
                AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            }
            else
            {
                if (!autoSizeSuspended)
                    return;
                autoSizeSuspended = false;
                foreach (KeyValuePair<DataGridViewColumn, DataGridViewAutoSizeColumnMode> pair in savedColumnModes)
                {
                    if (pair.Key.DataGridView == this)
                        pair.Key.AutoSizeMode = pair.Value;
                }
                savedColumnModes.Clear();
                AutoSizeRowsMode = savedRowsMode;
            }
        }

        // Makes the cell current, when the grid has it.
        public void SetCurrentCell(int rowIndex, int columnIndex)
        {
            if (rowIndex < 0 || rowIndex >= Rows.Count || columnIndex < 0 || columnIndex >= Columns.Count)
                return;
            DataGridViewCell cell = this[columnIndex, rowIndex];
            if (!cell.Visible)
                return;
            CurrentCell = cell;
        }

        // Under Mono a cell being edited writes the value its editor holds back when the edit
        // ends, so a value set from code takes the edit (check box or text editor) along.
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = CurrentCell;
            if (IsCurrentCellInEditMode && cell is IDataGridViewEditingCell && cell.RowIndex == e.RowIndex && cell.ColumnIndex == e.ColumnIndex && cell.Value is bool)
                ((IDataGridViewEditingCell)cell).EditingCellFormattedValue = cell.Value;
            else if (IsCurrentCellInEditMode && EditingControl is TextBox && cell.RowIndex == e.RowIndex && cell.ColumnIndex == e.ColumnIndex && EditingControl.Text != Convert.ToString(cell.FormattedValue))
                RefreshEdit();
            base.OnCellValueChanged(e);
        }

        // Under Mono ending the edit of a cell in the new row commits the row even when nothing was
        // typed, so a new row the user only passed through (clicked or moved away, or pressed Enter
        // in it) stayed as an empty line. As on Windows, such an untouched edit is cancelled instead.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            CancelUntouchedNewRowEdit();
            base.OnMouseDown(e);
        }

        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            if (columnIndex != CurrentCellAddress.X || rowIndex != CurrentCellAddress.Y)
                CancelUntouchedNewRowEdit();
            return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                CancelUntouchedNewRowEdit();
            return base.ProcessDataGridViewKey(e);
        }

        // Under Mono a current cell in the new row keeps that row being added after the grid leaves
        // edit mode, so the new row is not put back and clearing the rows breaks painting. The
        // windows turn the grid read-only to leave edit mode; the new row is cancelled first.
        protected override void OnReadOnlyChanged(EventArgs e)
        {
            if (ReadOnly && CurrentCell != null && CurrentCell.RowIndex == NewRowIndex)
                CancelEdit();
            base.OnReadOnlyChanged(e);
        }

        // Ends the edit before a save or export reads the lines: the value being typed is committed,
        // an untouched edit of the new row is cancelled, so no empty line is added.
        public bool EndEditForSave()
        {
            CancelUntouchedNewRowEdit();
            return EndEdit();
        }

        // Under Mono the new row reads back empty until its edit ends, and ending it makes the row a
        // line and moves the current cell down to the next new row. A lookup that fills the new row
        // ends its edit here: a cell being typed in that row stays current and in edit, so Tab goes
        // on to the same line's next cell.
        public void EndEditOfNewRow(int rowIndex)
        {
            if (rowIndex != NewRowIndex)
                return;
            Point cell = CurrentCellAddress;
            EndEdit();
            if (cell.Y == rowIndex && CurrentCellAddress.Y != rowIndex)
            {
                CurrentCell = this[cell.X, rowIndex];
                BeginEdit(false);
            }
        }

        private void CancelUntouchedNewRowEdit()
        {
            DataGridViewCell cell = CurrentCell;
            if (IsCurrentCellInEditMode && cell.RowIndex == NewRowIndex && Convert.ToString(cell.EditedFormattedValue) == Convert.ToString(cell.FormattedValue))
                CancelEdit();
        }

        public void SetRowsColor(int rowIndex, Color color)
        {
            if (rowIndex >= 0 && rowIndex < Rows.Count)
                Rows[rowIndex].DefaultCellStyle.BackColor = color;
        }

        public void SetRowsTextColor(int rowIndex, Color color)
        {
            if (rowIndex >= 0 && rowIndex < Rows.Count)
                Rows[rowIndex].DefaultCellStyle.ForeColor = color;
        }

        // Gives the row back the grid's own colours.
        public void ResetRowsDefaultColor(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= Rows.Count)
                return;
            DataGridViewCellStyle style = Rows[rowIndex].DefaultCellStyle;
            style.BackColor = Color.Empty;
            style.ForeColor = Color.Empty;
        }

        // Marks a line as a gift: the column-0 Tag becomes "GIFT", the price in priceColumn
        // becomes 0.00 and read-only, and the row takes backColor. Unmarking clears the Tag and
        // makes the price editable again; the caller sets the price.
        public void SetIsGiftRow(int rowIndex, int priceColumn, bool isGift, Color backColor)
        {
            MarkRow(rowIndex, priceColumn, isGift, backColor, GiftTag);
            if (isGift && priceColumn >= 0 && priceColumn < Columns.Count && rowIndex >= 0 && rowIndex < Rows.Count)
                this[priceColumn, rowIndex].Value = "0.00";
        }

        // Marks a line as sold at its promotion price: the column-0 Tag becomes "TPCX" and the
        // price in priceColumn is read-only. Unmarking clears the Tag.
        public void SetIsTPCXRow(int rowIndex, int priceColumn, bool isPromotion, Color backColor)
        {
            MarkRow(rowIndex, priceColumn, isPromotion, backColor, PromotionTag);
        }

        private void MarkRow(int rowIndex, int priceColumn, bool mark, Color backColor, string tag)
        {
            if (rowIndex < 0 || rowIndex >= Rows.Count || Columns.Count == 0)
                return;
            DataGridViewRow row = Rows[rowIndex];
            if (mark)
            {
                row.Cells[0].Tag = tag;
                row.DefaultCellStyle.BackColor = backColor;
            }
            else
            {
                row.Cells[0].Tag = "";
                row.DefaultCellStyle.BackColor = Color.Empty;
            }
            if (priceColumn >= 0 && priceColumn < Columns.Count)
            {
                DataGridViewCell price = row.Cells[priceColumn];
                if (price == CurrentCell && IsCurrentCellInEditMode)
                    EndEdit();
                price.ReadOnly = mark || Columns[priceColumn].ReadOnly;
            }
        }

        // Draws a check box in the header of a check box column; clicking it checks or
        // unchecks every row of that column.
        public void AddHeaderCheckBox(int columnIndex)
        {
            headerCheckColumn = columnIndex;
            headerChecked = false;
            InvalidateHeaderCheckBox();
        }

        public void EnableHeaderCheckBox(bool enable)
        {
            headerCheckEnabled = enable;
            InvalidateHeaderCheckBox();
        }

        private void InvalidateHeaderCheckBox()
        {
            if (headerCheckColumn >= 0 && headerCheckColumn < Columns.Count)
                InvalidateCell(headerCheckColumn, -1);
        }

        private Rectangle HeaderCheckBoxBounds(Rectangle cellBounds)
        {
            const int size = 13;
            return new Rectangle(cellBounds.X + (cellBounds.Width - size) / 2, cellBounds.Y + (cellBounds.Height - size) / 2, size, size);
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (e.Handled || e.RowIndex != -1 || e.ColumnIndex < 0 || e.ColumnIndex != headerCheckColumn)
                return;
            e.PaintBackground(e.ClipBounds, false);
            ButtonState state = (headerChecked ? ButtonState.Checked : ButtonState.Normal) | (headerCheckEnabled && Enabled ? 0 : ButtonState.Inactive);
            ControlPaint.DrawCheckBox(e.Graphics, HeaderCheckBoxBounds(e.CellBounds), state | ButtonState.Flat);
            e.Handled = true;
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == headerCheckColumn && e.ColumnIndex >= 0 && e.Button == MouseButtons.Left && headerCheckEnabled && Enabled)
            {
                EndEdit();
                headerChecked = !headerChecked;
                foreach (DataGridViewRow row in Rows)
                {
                    if (row.IsNewRow)
                        continue;
                    DataGridViewCell cell = row.Cells[headerCheckColumn];
                    if (!cell.ReadOnly)
                        cell.Value = headerChecked;
                }
                if (IsCurrentCellInEditMode)
                    RefreshEdit();
                InvalidateHeaderCheckBox();
            }
            base.OnColumnHeaderMouseClick(e);
        }
    }
}
