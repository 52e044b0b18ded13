/*
 * Grid column whose cells are edited in a borderless TextBox with a "..." button docked on its
 * right. The cell names the editor type, and while the editor is initialised it raises the
 * Initializing flag. Because of that flag, text loaded into the editor does not dirty the cell or
 * raise TextChanged. Afterwards, typing marks the cell dirty and raises TextChanged; the button
 * raises ButtonClick. Both events carry the edited row index and the current text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UILibrary.DataGridViewEx
{
    // A text column whose editor has a "..." button at its right, for picking the value from a
    // list (the product picker of the document grids).
    public class DataGridViewEditButtonColumn : DataGridViewColumn
    {
        public DataGridViewEditButtonColumn()
            : base(new DataGridViewEditButtonCell())
        {
        }
    }

    public class DataGridViewEditButtonCell : DataGridViewTextBoxCell
    {
        public override Type EditType
        {
            get { return typeof(DataGridViewEditButtonEditingControl); }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // When the grid's editing control is of another type, the base initialisation is used
            // unchanged.
            DataGridViewEditButtonEditingControl editor = DataGridView.EditingControl as DataGridViewEditButtonEditingControl;
            if (editor == null)
            {
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
                return;
            }
            // The flag stays up for the whole call and is cleared in finally, even if
            // initialisation throws.
            editor.Initializing = true;
            try
            {
                EditingCells.Initialize(editor, editor, DataGridView, rowIndex, initialFormattedValue, dataGridViewCellStyle, base.InitializeEditingControl);
            }
            finally
            {
                editor.Initializing = false;
            }
        }
    }

    // The editor of a DataGridViewEditButtonColumn: a text box with a "..." button that raises
    // ButtonClick with the row and the text typed so far.
    public class DataGridViewEditButtonEditingControl : TextBox, IDataGridViewEditingControl
    {
        public delegate void ButtonClickEvent(int rowIndex, string strTextValue, EventArgs e);

        public delegate void TextChangedEvent(int rowIndex, string strTextValue, EventArgs e);

        public event ButtonClickEvent ButtonClick;

        /// <summary>
        /// Hides TextBox.TextChanged, so only handlers attached through this type receive the row
        /// index and text.
        /// </summary>
        public new event TextChangedEvent TextChanged;

        private readonly Button button;
        private DataGridView grid;
        private int rowIndex;
        private bool valueChanged;

        public DataGridViewEditButtonEditingControl()
        {
            TabStop = false;
            BorderStyle = BorderStyle.None;
            button = new Button();
            button.Text = "...";
            button.TabStop = false;
            button.Cursor = Cursors.Default;
            button.Dock = DockStyle.Right;
            button.Width = 20;
            button.FlatStyle = FlatStyle.System;
            // The button forwards its click to OnButtonClick.
            button.Click += (s, e) => OnButtonClick(e);
            Controls.Add(button);
        }

        internal bool Initializing { get; set; }

        protected virtual void OnButtonClick(EventArgs e)
        {
            ButtonClickEvent handler = ButtonClick;
            if (handler != null)
                handler(rowIndex, Text, e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Text set before a grid is attached, or during initialisation, does not count as an
            // edit.
            if (grid == null || Initializing)
                return;
            valueChanged = true;
            // Marking the current cell dirty lets the grid commit the typed text when the edit
            // ends.
            grid.NotifyCurrentCellDirty(true);
            TextChangedEvent handler = TextChanged;
            if (handler != null)
                handler(rowIndex, Text, e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The button is as wide as the box is high, kept between 12 and 20: height 15 gives
            // 15, height 30 gives 20, height 8 gives 12.
            button.Width = Math.Min(20, Math.Max(12, Height));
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
            // A back colour with alpha below 255, such as Transparent, is replaced by White, since
            // a TextBox does not take a translucent back colour.
            BackColor = dataGridViewCellStyle.BackColor.A < 255 ? Color.White : dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // The editor keeps Left unless the caret is at the start with no selection, and Right
            // unless it is at the end. Then the grid moves to the neighbouring cell. Home, End and
            // Delete always stay in the text; other keys go to the grid when it wants them.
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

        /// <summary>
        /// Without selectAll the caret is placed after the last character.
        /// </summary>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
                SelectAll();
            else
                SelectionStart = Text.Length;
        }
    }
}
