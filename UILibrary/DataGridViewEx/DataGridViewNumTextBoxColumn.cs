using System;
using System.Windows.Forms;

namespace UILibrary.DataGridViewEx
{
    // A column whose cells are edited in a NumTextBox.
    public class DataGridViewNumTextBoxColumn : DataGridViewColumn
    {
        private int decimalLength;
        private bool isReadOnly;

        public DataGridViewNumTextBoxColumn()
            : base(new DataGridViewNumTextBoxCell())
        {
        }

        // How many decimals the editor takes; 0 means whole numbers only.
        public int DecimalLength
        {
            get { return decimalLength; }
            set { decimalLength = value < 0 ? 0 : value; }
        }

        // Whether the editor refuses typing while the cell can still be entered.
        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set { isReadOnly = value; }
        }

        public override object Clone()
        {
            DataGridViewNumTextBoxColumn column = (DataGridViewNumTextBoxColumn)base.Clone();
            column.decimalLength = decimalLength;
            column.isReadOnly = isReadOnly;
            return column;
        }
    }

    public class DataGridViewNumTextBoxCell : DataGridViewTextBoxCell
    {
        public override Type EditType
        {
            get { return typeof(DataGridViewNumTextBoxEditingControl); }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            DataGridViewNumTextBoxEditingControl editor = DataGridView.EditingControl as DataGridViewNumTextBoxEditingControl;
            if (editor == null)
            {
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
                return;
            }
            editor.Initializing = true;
            try
            {
                DataGridViewNumTextBoxColumn column = OwningColumn as DataGridViewNumTextBoxColumn;
                editor.DecimalLength = column == null ? 0 : column.DecimalLength;
                editor.ReadOnly = column != null && column.IsReadOnly;
                EditingCells.Initialize(editor, editor, DataGridView, rowIndex, initialFormattedValue, dataGridViewCellStyle, base.InitializeEditingControl);
            }
            finally
            {
                editor.Initializing = false;
            }
        }
    }

    // The NumTextBox a DataGridViewNumTextBoxColumn edits in. Its TextChanged tells the row and
    // the text being typed.
    public class DataGridViewNumTextBoxEditingControl : NumTextBox, IDataGridViewEditingControl
    {
        public delegate void TextChangedEvent(int rowIndex, string strTextValue, EventArgs e);

        public new event TextChangedEvent TextChanged;

        private DataGridView grid;
        private int rowIndex;
        private bool valueChanged;

        internal bool Initializing { get; set; }

        public DataGridViewNumTextBoxEditingControl()
        {
            TabStop = false;
            BorderStyle = BorderStyle.None;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (grid == null || Initializing)
                return;
            valueChanged = true;
            grid.NotifyCurrentCellDirty(true);
            TextChangedEvent handler = TextChanged;
            if (handler != null)
                handler(rowIndex, Text, e);
        }

        public DataGridView EditingControlDataGridView
        {
            get { return grid; }
            set { grid = value; }
        }

        public object EditingControlFormattedValue
        {
            get { return Text; }
            set { Text = value == null ? "" : value.ToString(); }
        }

        public int EditingControlRowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }

        public bool EditingControlValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursors.IBeam; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            ForeColor = dataGridViewCellStyle.ForeColor;
            BackColor = dataGridViewCellStyle.BackColor.A < 255 ? System.Drawing.Color.White : dataGridViewCellStyle.BackColor;
            TextAlign = dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.MiddleRight
                || dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.TopRight
                || dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.BottomRight
                ? HorizontalAlignment.Right
                : HorizontalAlignment.Left;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                    return !(SelectionLength == 0 && SelectionStart == 0);
                case Keys.Right:
                    return !(SelectionLength == 0 && SelectionStart == Text.Length);
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
                SelectAll();
            else
                SelectionStart = Text.Length;
        }
    }
}
