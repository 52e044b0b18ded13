/*
 * Adds and saves new purchase templates on the PURI16 form. btnAdd_Click checks the user's right,
 * switches the form into edit mode, clears it and fetches a proposed template number. btnOK_Click
 * validates the entry and inserts the PURI16 header. It then inserts one PURI17 row per grid line
 * through UpdateBodyData, all inside one transaction, and reselects the saved template in the
 * list. btnCancel_Click leaves edit mode and reloads. m_strCodingNow and m_strCodingIndex carry
 * the fetched number from GetCodingNow to UseCodingNow, which consumes it only after a successful
 * commit.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using ERP.Plugins;

namespace PurPlugins
{
    public partial class PURI16 : UILibrary.SkinForm.VistaSkinForm
    {
        /// <summary>
        /// Gives "" for an empty cell, so callers never see null; other values are trimmed.
        /// </summary>
        private static string CellText(DataGridView grid, int col, int row)
        {
            return grid[col, row].Value == null ? "" : grid[col, row].Value.ToString().Trim();
        }

        /// <summary>
        /// A number typed in the user's culture; 0 when empty.
        /// </summary>
        private static double CellNumber(DataGridView grid, int col, int row)
        {
            double d = 0;
            // A null provider means the current culture. Text that fails to parse, such as "abc",
            // leaves d at 0.
            double.TryParse(CellText(grid, col, row), NumberStyles.Number, null, out d);
            return d;
        }

        private static int RowCount(DataGridView grid)
        {
            // With AllowUserToAddRows on, the last row is the blank new-row placeholder, so it is
            // not counted: 3 grid rows give 2 real lines.
            return grid.AllowUserToAddRows ? grid.RowCount - 1 : grid.RowCount;
        }

        /// <summary>
        /// True puts the form in edit mode and false returns it to browse mode; each control is set
        /// to the opposite state of the buttons that start editing.
        /// </summary>
        private void EnableButton(bool bEnable)
        {
            this.btnAdd.Enabled = !bEnable;
            this.vistaButton1.Enabled = !bEnable;
            this.btnOK.Enabled = bEnable;
            this.btnCancel.Enabled = bEnable;
            this.button1.Enabled = bEnable;
            this.dataGridViewEx2.ReadOnly = !bEnable;
            this.dataGridViewEx2.AllowUserToAddRows = bEnable;
            this.comboBoxEx2.Enabled = bEnable;
            // GetCodingNow may set textBox0 back to read-only after this runs.
            this.textBox0.ReadOnly = !bEnable;
            this.textBox3.ReadOnly = !bEnable;
        }

        private void ClearButtonText()
        {
            this.textBox0.Text = "";
            this.textBox1.Text = "";
            this.textBox2.Text = "";
            this.textBox3.Text = "";
            this.comboBoxEx2.Text = "";
            this.dataGridViewEx2.Rows.Clear();
            // Both grids are emptied before ShowTotalInfo, so the totals are recomputed from empty
            // lines.
            this.dataGridViewEx3.Rows.Clear();
            this.ShowTotalInfo();
        }

        /// <summary>
        /// Starts a new template: supplier, purchaser, note and lines are entered on the detail page.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // A template is the start of a receipt: adding one takes the right to add receipts.
            if (!m_context.evGetUserQuanXian("PURI09", "ADD"))
            {
                return;
            }
            // The detail page is shown first: showing it loads the selected template, which is then cleared.
            this.tabControlEx1.SelectedIndex = 0;
            EnableButton(true);
            ClearButtonText();
            // Stays disabled until btnCancel_Click or a successful save re-enables it.
            this.tabPage2.Enabled = false;
            // Runs after ClearButtonText, which would otherwise blank the number it writes into
            // textBox0.
            GetCodingNow();
        }

        private void GetCodingNow()
        {
            // Resets first, so a failed or null plugin reply leaves no number and index "0".
            m_strCodingNow = "";
            m_strCodingIndex = "0";
            IPluginReturn ret = m_context.evExcutePluginEx.Invoke("CmsPlugin", "GETCODING", 1, "PURI16", "", "", "", "", "", "", "");
            if (ret != null && ret.ResultOK)
            {
                m_strCodingNow = ret.ResultString1;
                m_strCodingIndex = ret.ResultString2;
                this.textBox0.Text = m_strCodingNow;
                // An empty number means none is assigned automatically, so the user types one.
                this.textBox0.ReadOnly = m_strCodingNow != "";
            }
        }

        private void UseCodingNow()
        {
            // The number is consumed only if the user kept it unchanged; a number the user typed
            // or edited leaves the fetched one unused.
            if (this.textBox0.Text == m_strCodingNow)
            {
                m_context.evExcutePluginEx.Invoke("CmsPlugin", "USECODING", 1, "PURI16", m_strCodingIndex, "", "", "", "", "", "");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            EnableButton(false);
            this.tabPage2.Enabled = true;
            ClearButtonText();
            // Reloads the list so the form shows the stored data again after the cancelled entry.
            LoadData();
        }

        /// <summary>
        /// Writes the lines of template strID (PURI17, as PURI09 reads them) inside TransID; 1 on success, 0 otherwise.
        /// </summary>
        private int UpdateBodyData(string strID, int TransID)
        {
            DataGridView grid = this.dataGridViewEx2;
            for (int i = 0; i < RowCount(grid); i++)
            {
                // Column 0's Tag, not its text, is stored in TM025; a row without a Tag stores "".
                string strGift = grid[0, i].Tag == null ? "" : grid[0, i].Tag.ToString();
                // Grid columns 1, 2 and 9 are not stored. Column 12 is truncated to an int, so 2.9
                // becomes 2. The first insert that returns -1 stops the loop, and the caller rolls
                // everything back.
                if (m_context.m_IDataBase.ExecuteNonquery("insert into PURI17(TM001,TM002,TM003,TM004,TM005,TM006,TM007,TM008,TM010,TM011,TM012,TM013,TM018,TM025) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,'N',@p12)", TransID,
                    strID, i + 1, CellText(grid, 0, i), CellText(grid, 3, i), CellNumber(grid, 4, i), CellNumber(grid, 5, i), CellNumber(grid, 6, i), CellNumber(grid, 7, i),
                    CellText(grid, 8, i), CellText(grid, 10, i), CellText(grid, 11, i), (int)CellNumber(grid, 12, i), strGift) == -1) return 0;
            }
            return 1;
        }

        /// <summary>
        /// Saves the new template, header and lines in one transaction, and lists it.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits the cell being edited, so a value still being typed is included in the
            // checks and the insert.
            this.dataGridViewEx2.EndEditForSave();
            // Needs a number, a supplier in textBox2 and at least one real line.
            if (this.textBox0.Text == "" || this.textBox2.Text == "" || RowCount(this.dataGridViewEx2) == 0)
            {
                m_context.MessageBoxEx("模版编号、供应商和商品明细不能为空!", "", "0");
                return;
            }
            if (m_context.m_IDataBase.GetRecordCount("select count(TL001) from PURI16 where TL001=@p0", 0, this.textBox0.Text) > 0)
            {
                m_context.MessageBoxEx("该模版编号已经存在,请使用其他编号!", "", "0");
                // Makes the number editable so the user can replace the duplicate.
                this.textBox0.ReadOnly = false;
                return;
            }
            int id = m_context.m_IDataBase.TransBegin();
            // The && ensures the lines are written only after the header insert succeeds. TL003
            // gets the full timestamp and TL004 the date, both in invariant format.
            if (m_context.m_IDataBase.ExecuteNonquery("insert into PURI16(TL001,TL002,TL003,TL004,TL006,TL007,TL008,TL009) values(@p0,@p1,@p2,@p3,@p4,@p5,'N',@p6)", id,
                    this.textBox0.Text, this.textBox1.Text, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                    this.comboBoxEx2.Text, this.textBox3.Text, m_context.ErpUserID) > 0 && UpdateBodyData(this.textBox0.Text, id) > 0)
            {
                m_context.m_IDataBase.TransCommit(id);
                // Runs after the commit, so a failed save never consumes the number.
                UseCodingNow();
                string strID = this.textBox0.Text;
                EnableButton(false);
                this.tabPage2.Enabled = true;
                LoadData();
                // Every row is scanned, so when several rows match, the last match becomes
                // current. With no match, the selection stays as LoadData left it.
                for (int i = 0; i < this.dataGridViewEx1.RowCount; i++)
                {
                    if (CellText(this.dataGridViewEx1, 0, i) == strID)
                        this.dataGridViewEx1.CurrentCell = this.dataGridViewEx1[0, i];
                }
            }
            else
            {
                // Undoes the header and any lines already written.
                m_context.m_IDataBase.TransRollback(id);
                m_context.MessageBoxEx("保存失败!\r\n" + m_context.m_IDataBase.GetLastError(), "", "0");
            }
        }
    }
}
