/*
 * Lists the COPI16 templates and edits one of them, with its COPI17 lines, on a two-tab form.
 * LoadData fills the list grid. Selecting a row, through RowEnter or GotoRow, copies its cells
 * into the header fields, and LoadCOPI17 fills the line grid and the preview under the list.
 * m_oprType is the shared mode: -1 browsing, 1 modifying, and 0 sends btnOK down its insert path.
 * Saving writes the header and then the lines in one transaction and reloads the list, while
 * cancelling returns to browsing and reloads the row that was current before the edit. While a
 * line is edited, editing-control handlers pass the typed text to CopBill helpers for product
 * lookup, amounts and totals.
 */
namespace DalveRa
{
    using ERP.Plugins;
    using System;
    using System.Data;
    using System.Globalization;
    using System.Windows.Forms;
    using UILibrary.DataGridViewEx;
    using UILibrary.SkinForm;
    using static DalveRa.CopBill;

    public partial class COPI16 : VistaSkinForm
    {
        public IPluginContext m_context = null;
        private Q_table q_table = new Q_table();
        /// <summary>
        /// True while LoadData refills the list, so the RowEnter events raised as rows are added do
        /// not load details one row at a time.
        /// </summary>
        private bool m_bLoading = false;
        private bool m_dataGridViewFocused = false;
        /// <summary>
        /// Working mode: -1 browsing, 1 modifying (set by btnModify), 0 makes btnOK insert a new
        /// header. Any value but -1 also stops list navigation from replacing the edit fields.
        /// </summary>
        private int m_oprType = -1;
        /// <summary>
        /// Row that was current when modify began, and the row OnCancel returns to; -1 means none,
        /// which GotoRow ignores.
        /// </summary>
        private int m_iLastSelectRow = -1;
        private string m_strCodingNow = "";
        private string m_strCodingIndex = "0";
        private int m_IntegralPerRMB = 0;
        public string m_TextSelect = "";
        public string m_TextCustomID = "";
        public string m_TextCopPersionID = "";
        public string m_TextMemo = "";

        public COPI16(IPluginContext context)
        {
            this.m_context = context;
            this.InitializeComponent();
            this.ClearButtonText();
            this.EnableButton(false);
        }

        /// <summary>
        /// Lists the templates, newest first, on the list page; the first one is selected.
        /// </summary>
        public void LoadData()
        {
            // Reads this user's rights on COPI16 into q_table. Without enable_view the list stays
            // empty, yet the tab switch and GotoRow still run, so the fields end up cleared.
            CopPlugin.InitQTable(m_context, "COPI16", q_table);
            this.m_bLoading = true;
            this.dataGridViewEx1.Rows.Clear();
            if (q_table.enable_view)
            {
                // The twelve selected columns land in grid columns 0–11 in this order: e.g. column
                // 6 is TL004 (the template date), 8 is TL008 (the verify flag), and 9 and 11 are
                // the ADMI03 names joined through TL010 and TL009.
                DataSet ds = m_context.m_IDataBase.GetDataSet("select TL001,TL002,MA002,TL005,TL006,TL003,TL004,TL007,TL008,ADMI03.MD002,TL011,QADMI03.MD002 FROM ((COPI16 LEFT JOIN ADMI03 ON COPI16.TL010 = ADMI03.MD001) LEFT JOIN ADMI03 AS QADMI03 ON COPI16.TL009 = QADMI03.MD001) LEFT JOIN COPI01 ON COPI16.TL002 = COPI01.MA001 order by TL004 DESC,TL001 DESC");
                if (ds != null)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        int rowIndex = this.dataGridViewEx1.Rows.Add();
                        for (int j = 0; j < 12; j++)
                        {
                            this.dataGridViewEx1[j, rowIndex].Value = dr[j].ToString();
                        }
                    }
                    ds.Dispose();
                }
            }
            // From here RowEnter follows the list again.
            this.m_bLoading = false;
            this.tabControlEx1.SelectTab(1);
            this.GotoRow(0);
        }

        private void GotoRow(int rowIndex)
        {
            // An empty list leaves nothing to select, so the header fields, line grids and totals
            // are blanked instead.
            if (this.dataGridViewEx1.Rows.Count == 0)
            {
                this.ClearButtonText();
            }
            if ((rowIndex >= 0) && (rowIndex < this.dataGridViewEx1.RowCount))
            {
                // Setting CurrentCell can raise RowEnter, but SelectRow is also called directly so
                // the details load whether or not that event does so.
                this.dataGridViewEx1.CurrentCell = this.dataGridViewEx1.Rows[rowIndex].Cells[0];
                this.SelectRow(rowIndex);
            }
        }

        private void SelectRow(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= dataGridViewEx1.RowCount)
            {
                return;
            }
            // Header fields come from fixed list columns (see LoadData); columns 2, 3 and 5 are
            // not shown. textBox0 is set first because the lines are loaded by its text.
            this.textBox0.Text = CellText(dataGridViewEx1, 0, rowIndex);
            this.textBox1.Text = CellText(dataGridViewEx1, 1, rowIndex);
            this.comboBoxEx2.Text = CellText(dataGridViewEx1, 4, rowIndex);
            this.dateTimePicker1.SetDateTime(CellText(dataGridViewEx1, 6, rowIndex));
            this.textBox3.Text = CellText(dataGridViewEx1, 7, rowIndex);
            this.ShowVerifyInfo(CellText(dataGridViewEx1, 8, rowIndex));
            this.textBox4.Text = CellText(dataGridViewEx1, 9, rowIndex);
            this.textBox5.Text = CellText(dataGridViewEx1, 10, rowIndex);
            this.textBox8.Text = CellText(dataGridViewEx1, 11, rowIndex);
            this.LoadCOPI17(this.textBox0.Text);
        }

        /// <summary>
        /// The lines of template strID, into the line grid and into the preview under the list.
        /// </summary>
        private void LoadCOPI17(string strID)
        {
            // Eighteen columns: 0–12 are line fields in grid order, 13–16 are MB005–MB008 for
            // SetUnits, and 17 is TM025, kept as the gift mark in column 0's Tag and written back
            // by UpdateBodyData. Lines come in TM002 order, the 1-based position that
            // UpdateBodyData saves.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select TM003,MB002,MB003,TM004,TM005,TM006,TM007,TM008,TM010,MB013,TM011,TM012,TM013,MB005,MB006,MB007,MB008,TM025 FROM COPI17 LEFT JOIN INVI15 ON COPI17.TM003 = INVI15.MB001 where TM001=@p0 order by TM002 asc", 0, strID);
            this.dataGridViewEx2.Rows.Clear();
            this.dataGridViewEx3.Rows.Clear();
            if (ds == null) return;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                int nRow = this.dataGridViewEx2.Rows.Add();
                DataGridViewRow row = this.dataGridViewEx2.Rows[nRow];
                row.Cells[0].Tag = dr[17].ToString();
                for (int j = 0; j <= 12; j++)
                {
                    // Columns 3 and 8 are filled below instead: 3 by SetUnits with TM004 as its
                    // value, and 8 only after LoadCK has filled its items, so that SelectComboItem
                    // can pick TM010.
                    if (j != 3 && j != 8)
                        row.Cells[j].Value = dr[j].ToString();
                }
                // Column 9 keeps MB013 in its Tag as well as in its value.
                row.Cells[9].Tag = dr[9].ToString();
                SetUnits(row, dr[13].ToString(), dr[14].ToString(), dr[15].ToString(), dr[16].ToString(), dr[3].ToString());
                this.LoadCK(nRow, 8);
                SelectComboItem(row, 8, dr[8].ToString());
                // The preview grid gets the first nine fields as plain text, with the same TM025
                // tag on its first cell.
                int nRow3 = this.dataGridViewEx3.Rows.Add(dr[0].ToString(), dr[1].ToString(), dr[2].ToString(), dr[3].ToString(), dr[4].ToString(), dr[5].ToString(), dr[6].ToString(), dr[7].ToString(), dr[8].ToString());
                this.dataGridViewEx3[0, nRow3].Tag = dr[17].ToString();
            }
            ds.Dispose();
            this.SetGiftMode();
            this.ShowTotalInfo();
        }

        private void dataGridViewEx1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // List navigation replaces the edit fields only in browse mode; during LoadData or an
            // edit it is ignored.
            if (!this.m_bLoading && this.m_oprType == -1)
            {
                this.SelectRow(e.RowIndex);
            }
        }

        private void dataGridViewEx1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks have RowIndex -1 and are ignored.
            if (e.RowIndex >= 0)
            {
                this.SelectProduct();
            }
        }

        private void ShowWorkingMode(string strMsg)
        {
            this.labelMode.Text = strMsg;
        }

        /// <summary>
        /// true switches to editing: the browse actions turn off, OK, Cancel and button1 turn on,
        /// and the line grid becomes editable with a new-row line and the context menu. The seven
        /// ColumnNN columns set below stay read-only in either mode.
        /// </summary>
        private void EnableButton(bool bEnable)
        {
            this.btnAddFromCop.Enabled = !bEnable;
            this.btnModify.Enabled = !bEnable;
            this.btnPrint.Enabled = !bEnable;
            this.btnVerify.Enabled = !bEnable;
            this.btnVerifyCancel.Enabled = !bEnable;
            this.btnFreeze.Enabled = !bEnable;
            this.vistaButton1.Enabled = !bEnable;
            this.btnOK.Enabled = bEnable;
            this.btnCancel.Enabled = bEnable;
            this.button1.Enabled = bEnable;
            this.dataGridViewEx2.ReadOnly = !bEnable;
            this.Column25.ReadOnly = true;
            this.Column16.ReadOnly = true;
            this.Column13.ReadOnly = true;
            this.Column14.ReadOnly = true;
            this.Column18.ReadOnly = true;
            this.Column26.ReadOnly = true;
            this.Column27.ReadOnly = true;
            this.dataGridViewEx2.AllowUserToAddRows = bEnable;
            this.dataGridViewEx2.ContextMenuStrip = bEnable ? this.contextMenuStrip1 : null;
            this.comboBoxEx2.Enabled = bEnable;
            this.dateTimePicker1.Enabled = bEnable;
            this.textBox0.ReadOnly = !bEnable;
            this.textBox1.ReadOnly = !bEnable;
            this.textBox3.ReadOnly = !bEnable;
            this.textBox0.BackColor = EditColor(bEnable);
            this.textBox1.BackColor = EditColor(bEnable);
            this.textBox3.BackColor = EditColor(bEnable);
        }

        private void ClearButtonText()
        {
            this.textBox0.Text = "";
            this.textBox1.Text = "";
            this.textBox2.Text = "";
            // Clearing textBox2.Tag drops the customer value that the product lookups receive; the
            // totals are recomputed so they reflect the empty grid.
            this.textBox2.Tag = null;
            this.textBox3.Text = "";
            this.textBox4.Text = "";
            this.textBox5.Text = "";
            this.textBox8.Text = "";
            this.comboBoxEx2.Text = "";
            this.picVerify.Visible = false;
            this.dataGridViewEx2.Rows.Clear();
            this.dataGridViewEx3.Rows.Clear();
            this.ShowTotalInfo();
        }

        /// <summary>
        /// "Y" verified: cancel-verify and void on. "V" void: no action. Otherwise modify, verify
        /// and void on.
        /// </summary>
        private void ShowVerifyInfo(string strIsVerify)
        {
            // Example: "N" gives bOpen true, so no stamp and modify, verify and void are enabled;
            // "Y" shows the Verify image and "V" the Freeze image.
            bool bOpen = strIsVerify != "Y" && strIsVerify != "V";
            this.picVerify.Visible = !bOpen;
            this.picVerify.BackgroundImage = strIsVerify == "Y" ? Resource1.Verify : Resource1.Freeze;
            this.btnModify.Enabled = bOpen;
            this.btnVerify.Enabled = bOpen;
            this.btnVerifyCancel.Enabled = strIsVerify == "Y";
            this.btnFreeze.Enabled = strIsVerify != "V";
        }

        /// <summary>
        /// Lines taken from a sales order keep the order's product and unit: those cells are locked.
        /// </summary>
        private void CheckIsFromCop()
        {
            for (int i = 0; i < RowCount(this.dataGridViewEx2); i++)
            {
                // A non-empty column 11 (TM012) marks a line that came from a sales order.
                bool bFromCop = CellText(this.dataGridViewEx2, 11, i) != "";
                this.dataGridViewEx2[0, i].ReadOnly = bFromCop;
                this.dataGridViewEx2[3, i].ReadOnly = bFromCop;
            }
        }

        private void ShowTotalInfo()
        {
            CopBill.ShowTotalInfo(this.dataGridViewEx2, this.textBox9, this.textBox6, this.textBox7);
        }

        private void LoadCK(int rowIndex, int colIndex)
        {
            CopBill.LoadCK(this.m_context, this.dataGridViewEx2, rowIndex, colIndex);
        }

        /// <summary>
        /// Shows the customer; while a template is edited its lines take the customer's discount.
        /// </summary>
        private void GetCustomInfo(string strID)
        {
            CopBill.GetCustomInfo(this.m_context, strID, this.textBox1, this.textBox2);
            // Prices are re-derived only while adding or modifying; in browse mode the customer is
            // just shown.
            if (this.m_oprType != -1)
            {
                this.ChangePrices();
            }
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            if (!this.q_table.enable_modify)
            {
                this.m_context.MessageBoxEx("您没有修改的权限!", "", "0");
                return;
            }
            // Needs a loaded template and a current list row.
            if (this.textBox0.Text == "" || this.dataGridViewEx1.CurrentCell == null)
            {
                return;
            }
            this.m_iLastSelectRow = this.dataGridViewEx1.CurrentCell.RowIndex;
            this.EnableButton(true);
            this.ShowWorkingMode("修改");
            this.tabControlEx1.SelectTab(0);
            this.tabPage2.Enabled = false;
            // Set after EnableButton has made it editable: the code is the key in the update's
            // where clause, so it cannot change in modify mode.
            this.textBox0.ReadOnly = true;
            this.CheckIsFromCop();
            this.m_oprType = 1;
        }

        private void OnCancel()
        {
            this.EnableButton(false);
            this.ShowWorkingMode("浏览");
            this.tabPage2.Enabled = true;
            this.m_oprType = -1;
            // Discards unsaved edits: the fields are cleared and then reloaded from the row
            // remembered by btnModify; if that row is -1 they stay blank.
            this.ClearButtonText();
            this.GotoRow(this.m_iLastSelectRow);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Column13 is made visible again, as after a successful save.
            this.Column13.Visible = true;
            this.OnCancel();
        }

        /// <summary>
        /// Replaces the lines of template strID inside TransID; 1 on success, 0 otherwise.
        /// </summary>
        private int UpdateBodyData(string strID, int TransID)
        {
            // Lines are replaced wholesale: every existing line is deleted, then the grid rows are
            // inserted with TM002 renumbered 1, 2, 3… in grid order. Only -1 counts as failure, so
            // deleting zero lines of a new template is fine.
            if (this.m_context.m_IDataBase.ExecuteNonquery("delete from COPI17 where TM001=@p0", TransID, strID) == -1) return 0;
            DataGridView grid = this.dataGridViewEx2;
            for (int i = 0; i < RowCount(grid); i++)
            {
                string strGift = grid[0, i].Tag == null ? "" : grid[0, i].Tag.ToString();
                // TM013 takes column 12 only for lines with a sales-order link in column 11; all
                // other lines store 0.
                double dCopRow = CellText(grid, 11, i) == "" ? 0 : SqlNumber(CellText(grid, 12, i));
                string strSql = "insert into COPI17(TM001,TM002,TM003,TM004,TM005,TM006,TM007,TM008,TM010,TM011,TM012,TM013,TM018,TM023,TM025) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,'N',@p12,@p13)";
                // Parameter order: @p0 code, @p1 line number, @p2 column 0, @p3 column 3, @p4–@p7
                // columns 4–7 as numbers, @p8 column 8, @p9 column 10, @p10 column 11, @p11 TM013,
                // @p12 header date (TM023), @p13 gift mark. TM018 is always 'N', and columns 1, 2
                // and 9 are not stored.
                if (this.m_context.m_IDataBase.ExecuteNonquery(strSql, TransID,
                    strID, i + 1, CellText(grid, 0, i), CellText(grid, 3, i), SqlNumber(CellText(grid, 4, i)),
                    SqlNumber(CellText(grid, 5, i)), SqlNumber(CellText(grid, 6, i)), SqlNumber(CellText(grid, 7, i)), CellText(grid, 8, i),
                    CellText(grid, 10, i), CellText(grid, 11, i), dCopRow, this.dateTimePicker1.GetShortDateString(), strGift) == -1) return 0;
            }
            return 1;
        }

        /// <summary>
        /// Saves the template being added or modified, header and lines in one transaction.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits the cell being edited so its text is in the grid before it is validated and
            // saved.
            this.dataGridViewEx2.EndEditForSave();
            if (this.textBox0.Text == "" || this.textBox2.Text == "" || RowCount(this.dataGridViewEx2) == 0)
            {
                this.m_context.MessageBoxEx("模版编号、客户和商品明细不能为空!", "", "0");
                return;
            }
            string strSql;
            object[] values;
            if (this.m_oprType == 0)
            {
                // Add mode only: a duplicate code stops the save and unlocks textBox0 so another
                // code can be entered.
                if (this.m_context.m_IDataBase.GetRecordCount("select count(TL001) from COPI16 where TL001=@p0", 0, this.textBox0.Text) > 0)
                {
                    this.m_context.MessageBoxEx("该模版编号已经存在,请使用其他编号!", "", "0");
                    this.textBox0.ReadOnly = false;
                    return;
                }
                strSql = "insert into COPI16(TL001,TL002,TL003,TL004,TL006,TL007,TL008,TL009) Values(@p0,@p1,@p2,@p3,@p4,@p5,'N',@p6)";
                // TL003 gets the save time in a fixed invariant format, TL008 starts as 'N' (open,
                // see ShowVerifyInfo), and TL009 gets the current ERP user.
                values = new object[] { this.textBox0.Text, this.textBox1.Text, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    this.dateTimePicker1.GetShortDateString(), this.comboBoxEx2.Text, this.textBox3.Text, this.m_context.ErpUserID };
            }
            else
            {
                strSql = "update COPI16 set TL002=@p0,TL004=@p1,TL006=@p2,TL007=@p3 where TL001=@p4";
                values = new object[] { this.textBox1.Text, this.dateTimePicker1.GetShortDateString(), this.comboBoxEx2.Text, this.textBox3.Text, this.textBox0.Text };
            }
            // Header and lines share one transaction. The header statement must touch at least one
            // row (an update of a code that no longer exists touches none) and every line
            // statement must succeed; otherwise everything is rolled back and the database error
            // is shown.
            int id = this.m_context.m_IDataBase.TransBegin();
            if (this.m_context.m_IDataBase.ExecuteNonquery(strSql, id, values) > 0 && this.UpdateBodyData(this.textBox0.Text, id) > 0)
            {
                this.m_context.m_IDataBase.TransCommit(id);
                if (this.m_oprType == 0)
                {
                    this.UseCodingNow();
                }
                // Captured before LoadData, whose GotoRow(0) overwrites textBox0 with the first
                // row's code.
                string strID = this.textBox0.Text;
                this.EnableButton(false);
                this.tabPage2.Enabled = true;
                this.m_oprType = -1;
                this.Column13.Visible = true;
                this.ShowWorkingMode("浏览");
                this.LoadData();
                // Codes are unique because they are checked on add, so this reselects the saved
                // template.
                for (int i = 0; i < this.dataGridViewEx1.RowCount; i++)
                {
                    if (CellText(this.dataGridViewEx1, 0, i) == strID)
                        this.GotoRow(i);
                }
            }
            else
            {
                this.m_context.m_IDataBase.TransRollback(id);
                this.m_context.MessageBoxEx("保存失败!\r\n" + this.m_context.m_IDataBase.GetLastError(), "", "0");
            }
        }

        private void dataGridViewEx2_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (this.dataGridViewEx2.CurrentCell == null)
                return;
            int col = this.dataGridViewEx2.CurrentCell.ColumnIndex;
            if (col == 0 && e.Control is DataGridViewEditButtonEditingControl)
            {
                DataGridViewEditButtonEditingControl ctrl = (DataGridViewEditButtonEditingControl)e.Control;
                // The editing control can be reused between cells, so each handler is removed
                // before it is added, which keeps it attached only once.
                ctrl.ButtonClick -= new DataGridViewEditButtonEditingControl.ButtonClickEvent(this.DataGridViewEditButton_Click);
                ctrl.ButtonClick += new DataGridViewEditButtonEditingControl.ButtonClickEvent(this.DataGridViewEditButton_Click);
                ctrl.TextChanged -= new DataGridViewEditButtonEditingControl.TextChangedEvent(this.DataGridViewEditButton_TextChanged);
                ctrl.TextChanged += new DataGridViewEditButtonEditingControl.TextChangedEvent(this.DataGridViewEditButton_TextChanged);
            }
            else if ((col == 4 || col == 6) && e.Control is DataGridViewNumTextBoxEditingControl)
            {
                DataGridViewNumTextBoxEditingControl ctrl = (DataGridViewNumTextBoxEditingControl)e.Control;
                ctrl.TextChanged -= new DataGridViewNumTextBoxEditingControl.TextChangedEvent(this.DataGridViewNumEdit_TextChanged);
                ctrl.TextChanged += new DataGridViewNumTextBoxEditingControl.TextChangedEvent(this.DataGridViewNumEdit_TextChanged);
            }
        }

        public void DataGridViewEditButton_TextChanged(int rowIndex, string strTextValue, EventArgs e)
        {
            // Looks up the typed product code on every text change, passing the customer value in
            // textBox2.Tag, and then refreshes the totals.
            CopBill.GetProductInfo(this.m_context, this.dataGridViewEx2, rowIndex, strTextValue, this.textBox2.Tag);
            this.ShowTotalInfo();
        }

        public void DataGridViewNumEdit_TextChanged(int rowIndex, string strTextValue, EventArgs e)
        {
            // The edited cell's value is not committed yet, so its text comes from the event and
            // the other input from the grid: typing "3" in column 4 with "2.5" in column 6 gives
            // CalcMoney with "3" and "2.5".
            bool bQty = this.dataGridViewEx2.CurrentCell.ColumnIndex == 4;
            CalcMoney(this.dataGridViewEx2, rowIndex, bQty ? strTextValue : CellText(this.dataGridViewEx2, 4, rowIndex), bQty ? CellText(this.dataGridViewEx2, 6, rowIndex) : strTextValue);
            this.ShowTotalInfo();
        }

        public void DataGridViewEditButton_Click(int rowIndex, string strTextValue, EventArgs e)
        {
            // Opens product selection for the row, with the same customer value, and then
            // refreshes the totals.
            SelectProducts(this.m_context, this.dataGridViewEx2, rowIndex, strTextValue, this.textBox2.Tag);
            this.ShowTotalInfo();
        }
    }
}
