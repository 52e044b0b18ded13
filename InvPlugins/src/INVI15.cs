/*
 * Edits the product list that INVI15Q loads. The inherited grid becomes editable with a new-row
 * line, and each user edit adds its row to the shared m_listChanged list. 保存 walks that list,
 * inserting rows whose Tag is null and updating the others by the code held in Tag. A row's Tag is
 * set by INVI15Q.ShowDataSet on load and here after a successful insert, so it tells stored
 * products from typed ones. Saving stops at the first empty code, refused permission or failed
 * statement. Inserted products then get their INVI17 unit rows and their stock rows, and 删除
 * removes a stored product together with its INVI99 rows in one transaction.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ERP.Plugins;

namespace InvPlugins
{
    /// <summary>
    /// 商品资料: the product list of INVI15Q, edited in place. New rows are typed into the last
    /// line; "保存" inserts them and updates the changed ones, then gives new products their stock
    /// rows (Invi99System) and their small unit in INVI17. The code of a saved product is fixed.
    /// </summary>
    public class INVI15 : INVI15Q
    {
        /// <summary>MB0xx columns written as numbers (grid index): MB006, MB008, MB013-MB017, MB019, MB023.</summary>
        private static readonly int[] m_NumberFields = { 5, 7, 12, 13, 14, 15, 16, 18, 22 };
        /// <summary>
        /// Cleared by the first ShowHelpInfo call, so the balloon appears once per instance of this
        /// window.
        /// </summary>
        private bool m_bFirestRun = true;           //首次运行提示
        private UILibrary.WinControls.VistaButton vistaButton3;
        private UILibrary.WinControls.VistaButton vistaButton4;
        private UILibrary.WinControls.VistaButton vistaButton5;

        public INVI15(IPluginContext context) : base(context)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the first-run balloon at the add button once.
        /// </summary>
        public void ShowHelpInfo()
        {
            if (!m_bFirestRun) return;
            SetToolTip(vistaButton3, "    新增加资料请从这里开始.", "向导!    ", UILibrary.BalloonToolTip.BalloonAlignment.BottomLeft);
            ShowToolTip(20000);
            m_bFirestRun = false;
        }

        private object CellValue(DataGridViewRow row, int i)
        {
            object value = row.Cells[i].Value;
            if (Array.IndexOf(m_NumberFields, i) < 0)
                return value == null ? "" : value.ToString();
            double d;
            if (value == null || !double.TryParse(value.ToString(), NumberStyles.Number, CultureInfo.CurrentCulture, out d))
                d = (i == 7 ? 1 : 0);
            return d;
        }

        //新增: the new row of the grid
        private void vistaButton3_Click(object sender, EventArgs e)
        {
            HideToolTip();
            // Moves the current cell to the grid's new-row line, which AllowUserToAddRows
            // provides, so the new product's code can be typed at once.
            dataGridViewEx1.CurrentCell = dataGridViewEx1.Rows[dataGridViewEx1.NewRowIndex].Cells[0];
            dataGridViewEx1.Focus();
        }

        //保存
        private void vistaButton4_Click(object sender, EventArgs e)
        {
            // Ends the pending cell edit, so the last typed value is in the row before the rows
            // are read.
            dataGridViewEx1.EndEditForSave();
            bool bNewProduct = false;
            // Iterates over a copy because rows that save successfully are removed from
            // m_listChanged inside the loop.
            foreach (DataGridViewRow row in m_listChanged.ToArray())
            {
                // Skips rows already removed from the grid (Index -1) and the uncommitted new-row
                // line.
                if (row.Index < 0 || row.IsNewRow) continue;
                // Tag is null only for rows typed here and not yet inserted; loaded and saved rows
                // carry their product code in Tag.
                bool bNew = row.Tag == null;
                string strID = row.Cells[0].Value == null ? "" : row.Cells[0].Value.ToString().Trim();
                if (strID == "")
                {
                    m_context.MessageBoxEx("商品编号不能为空", "", "0");
                    // Returns at once: rows written before this one stay saved and leave the list,
                    // and the rest stay pending for the next 保存.
                    return;
                }
                // Permission is checked per row, ADD for a new row and MODIFY for an edited one; a
                // refusal stops the whole save.
                if (!m_context.evGetUserQuanXian("INVI15", bNew ? "ADD" : "MODIFY", true)) return;
                string strSql;
                //@p0 商品编号, @pi 第i列
                object[] values = new object[23];
                // An existing row is keyed by the stored code in Tag, which CellBeginEdit keeps
                // from being retyped.
                values[0] = bNew ? strID : row.Tag.ToString();
                // Grid column i maps to MB(i+1), so values[i] binds @pi; for example, i=4 is
                // MB005.
                for (int i = 1; i < 23; i++)
                    values[i] = CellValue(row, i);
                if (bNew)
                {
                    string strColumns = "MB001", strValues = "@p0";
                    for (int i = 1; i < 23; i++)
                    {
                        // Yields ",MB002" for i=1 up to ",MB023" for i=22, giving the 23 columns
                        // MB001..MB023 matched by @p0..@p22.
                        strColumns += string.Format(",MB{0:000}", i + 1);
                        strValues += ",@p" + i;
                    }
                    strSql = string.Format("insert into INVI15({0}) values({1})", strColumns, strValues);
                }
                else
                {
                    // The update sets MB002..MB023 and leaves the key MB001 as it is.
                    strSql = "update INVI15 set MB002=@p1";
                    for (int i = 2; i < 23; i++)
                        strSql += string.Format(",MB{0:000}=@p{1}", i + 1, i);
                    strSql += " where MB001=@p0";
                }
                // No transaction wraps the loop. A result of zero or less stops the save and shows
                // the database error.
                if (m_context.m_IDataBase.ExecuteNonquery(strSql, 0, values) <= 0)
                {
                    m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
                    return;
                }
                m_listChanged.Remove(row);
                if (bNew)
                {
                    // From here on the row counts as stored: its code cell can't be edited, and
                    // later saves use update.
                    row.Tag = strID;
                    bNewProduct = true;
                }
            }
            // Runs once after the loop. The INVI17 insert takes every product with MB006=1 and a
            // non-empty MB007 that has no INVI17 row for that product and unit yet, so products
            // that already have one are not added again.
            if (bNewProduct)
            {
                //多计量单位资料(同 frmUpdateDatabase.UpdateProductUnits),和每个仓库的库存
                m_context.m_IDataBase.ExecuteNonquery("insert into INVI17 select MB001 AS MN001,MB007 AS MN002,MB008 AS MN003,0 as MN004,MB013/MB008 AS MN005 ,MB016/MB008 AS MN006,MB009 AS MN007,0 AS MN008,'' AS MN009 from INVI15 where MB006=1 AND MB007<>'' AND INVI15.MB001 not in (select MN001 from INVI17 where MN001=MB001 AND MN002=MB007 )");
                new Invi99System(m_context).AddProcductToInvi99WithAllCK();
            }
        }

        //删除
        private void vistaButton5_Click(object sender, EventArgs e)
        {
            DataGridViewRow row = dataGridViewEx1.CurrentRow;
            // Does nothing when there is no current row or when it is the new-row line.
            if (row == null || row.IsNewRow) return;
            // An unsaved row (Tag null) is only dropped from the grid and from the list, without
            // any database call.
            if (row.Tag != null)
            {
                if (!m_context.evGetUserQuanXian("INVI15", "DELETE", true)) return;
                if (m_context.MessageBoxEx("确定要删除该商品吗?", "提示", "2") != DialogResult.Yes) return;
                //库存行(INVI99)随商品一起删除,同一事务
                int id = m_context.m_IDataBase.TransBegin();
                // The INVI99 delete may remove zero rows, because only a negative result fails.
                // The INVI15 delete must remove at least one row, or both deletes are rolled back.
                if (m_context.m_IDataBase.ExecuteNonquery("delete from INVI99 where MC001=@p0", id, row.Tag.ToString()) < 0
                    || m_context.m_IDataBase.ExecuteNonquery("delete from INVI15 where MB001=@p0", id, row.Tag.ToString()) <= 0)
                {
                    m_context.m_IDataBase.TransRollback(id);
                    m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
                    return;
                }
                m_context.m_IDataBase.TransCommit(id);
            }
            m_listChanged.Remove(row);
            dataGridViewEx1.Rows.Remove(row);
        }

        private void dataGridViewEx1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores changes while INVI15Q.ShowDataSet fills the grid, so only user edits mark a
            // row for saving.
            if (m_bLoading || e.RowIndex < 0) return;
            DataGridViewRow row = dataGridViewEx1.Rows[e.RowIndex];
            if (!m_listChanged.Contains(row)) m_listChanged.Add(row);
        }

        /// <summary>
        /// Cancels edits of column 0 on stored rows, keeping the update key stable. Also cancels
        /// edits of columns past 22 (库存数量, 库存金额), which 保存 does not write.
        /// </summary>
        private void dataGridViewEx1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // The code of a saved product and the stock totals are not typed.
            if ((e.ColumnIndex == 0 && dataGridViewEx1.Rows[e.RowIndex].Tag != null) || e.ColumnIndex > 22)
                e.Cancel = true;
        }

        /// <summary>
        /// Relies on the base constructor having already created vistaButton2 and dataGridViewEx1.
        /// The three buttons go right of vistaButton2 in steps of its width plus 6 pixels. The
        /// inherited read-only, full-row grid becomes an editable cell-select grid with a new-row
        /// line.
        /// </summary>
        private void InitializeComponent()
        {
            this.vistaButton3 = new UILibrary.WinControls.VistaButton();
            this.vistaButton4 = new UILibrary.WinControls.VistaButton();
            this.vistaButton5 = new UILibrary.WinControls.VistaButton();
            this.SuspendLayout();
            UILibrary.WinControls.VistaButton[] buttons = { vistaButton3, vistaButton4, vistaButton5 };
            string[] texts = { "新增", "保存", "删除" };
            EventHandler[] clicks = { vistaButton3_Click, vistaButton4_Click, vistaButton5_Click };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].BackColor = Color.Transparent;
                buttons[i].BaseColor = Color.Transparent;
                buttons[i].ButtonText = texts[i];
                buttons[i].ForeColor = Color.FromArgb(64, 0, 0);
                buttons[i].GlowColor = Color.MintCream;
                buttons[i].Location = new Point(vistaButton2.Right + 6 + i * (vistaButton2.Width + 6), vistaButton2.Top);
                buttons[i].Name = "vistaButton" + (i + 3);
                buttons[i].Size = vistaButton2.Size;
                buttons[i].TabIndex = i + 3;
                buttons[i].Click += clicks[i];
            }
            this.dataGridViewEx1.AllowUserToAddRows = true;
            this.dataGridViewEx1.ReadOnly = false;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dataGridViewEx1.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridViewEx1_CellValueChanged);
            this.dataGridViewEx1.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dataGridViewEx1_CellBeginEdit);
            this.Controls.AddRange(new Control[] { vistaButton3, vistaButton4, vistaButton5 });
            this.Name = "INVI15";
            this.Text = "商品资料";
            this.ResumeLayout(false);
        }
    }
}
