/*
 * Puts the form into a view-only mode for one record loaded by ID, opens that record's payment
 * details through another plugin, and exports either the list grid or the single-record layout to
 * an Excel file. It also toggles a verify-on-save setting that is saved to configuration, and
 * disposes the designer components. Permission flags on q_table decide whether payment viewing and
 * export may go ahead, and m_context handles messages, plugin calls and configuration.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using UILibrary;
using UILibrary.DataGridViewEx;
using UILibrary.SkinForm;
using ERP.Plugins;

namespace PurPlugins
{
    public partial class PURI09 : VistaSkinForm
    {
        /// <summary>
        /// Loads the record through LoadData, then shuts off editing, navigation and menu commands.
        /// Print and preview are turned back on at the end, so the order of the blocks below
        /// matters: moving the last lines up would let the blanket disable switch print off again.
        /// </summary>
        public void QueryPur(string strPurID)
        {
            LoadData(strPurID);
            btnAdd.Enabled = false;
            btnModify.Enabled = false;
            btnOK.Enabled = false;
            btnCancel.Enabled = false;
            mbtnAdd.Enabled = false;
            mbtnModify.Enabled = false;
            mbtnOK.Enabled = false;
            mbtnCancel.Enabled = false;
            tabPage2.Enabled = false;
            
            // v stays false, so every assignment using v disables a control, and !v makes the text
            // boxes read-only.
            bool v = false;

            btnAddMenu.Enabled = v;
            btnModify.Enabled = v;
            btnQuery.Enabled = v;
            btnPrint.Enabled = v;
            btnPre.Enabled = v;
            btnFirest.Enabled = v;
            btnNext.Enabled = v;
            btnLast.Enabled = v;
            btnVerify.Enabled = v;
            btnPayment.Enabled = v;
            btnVerifyCancel.Enabled = v;
            btnFreeze.Enabled = v;
            dataGridViewEx1.Enabled = v;
            btnRefresh.Enabled = v;
            btnDelete.Enabled = v;

            btnAdd.Enabled = v;
            mbtnAdd.Enabled = v;
            btnAddMenu.Enabled = v;
            btnAddFromPur.Enabled = v;
            mbtnAddMenu.Enabled = v;
            mbtnAddFromPur.Enabled = v;
            btnOK.Enabled = v;
            btnCancel.Enabled = v;
            button1.Enabled = v;

            mbtnAddMenu.Enabled = v;
            mbtnModify.Enabled = v;
            mbtnQuery.Enabled = v;
            mbtnPrint.Enabled = v;
            mbtnPreview.Enabled = v;
            mbtnPre.Enabled = v;
            mbtnFirest.Enabled = v;
            mbtnNext.Enabled = v;
            mbtnLast.Enabled = v;
            mbtnVerify.Enabled = v;
            mbtnVerifyCancel.Enabled = v;
            mbtnFreeze.Enabled = v;
            mbtnRefresh.Enabled = v;
            mbtnDelete.Enabled = v;


            mbtnOK.Enabled = v;
            mbtnCancel.Enabled = v;
           

            // Sets read-only on both the whole detail grid and each listed column, hides Column15
            // and blocks the new-row line, so no detail cell can be edited in this mode.
            dataGridViewEx2.ReadOnly = true;
            Column25.ReadOnly = true;
            Column16.ReadOnly = true;
            Column18.ReadOnly = true;
            Column13.ReadOnly = true;
            Column14.ReadOnly = true;
            Column26.ReadOnly = true;
            Column27.ReadOnly = true;
            dataGridViewEx2.AllowUserToAddRows = v;
            Column15.Visible = v;
            button1.Enabled = v;

            comboBoxEx2.Enabled = v;
            comboBoxEx1.Enabled = v;
            dateTimePicker1.Enabled = v;
            textBox0.ReadOnly = !v;
            textBox1.ReadOnly = !v;
            textBox3.ReadOnly = !v;
            textBox4.ReadOnly = !v;

            textBox3.ReadOnly = !v;

            Color ctlBackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            // Only this white value reaches the controls below. textBox1 is then repainted light
            // yellow, so it is the one field that stands out.
            ctlBackColor = Color.FromArgb(255, 255, 255);
            comboBoxEx2.BackColor = ctlBackColor;
            comboBoxEx1.BackColor = ctlBackColor;
            textBox0.BackColor = ctlBackColor;
            textBox1.BackColor = ctlBackColor;
            textBox3.BackColor = ctlBackColor;
            textBox4.BackColor = ctlBackColor;
            textBox5.BackColor = ctlBackColor;
            textBox1.BackColor = Color.FromArgb(255, 255, 128);
            

            // With the context menu removed, the detail grid offers no right-click commands while
            // it is being viewed.
            dataGridViewEx2.ContextMenuStrip = null;
            // These run after the blanket disable, so printing and preview stay available in view
            // mode.
            btnPrint.Enabled = true;
            mbtnPrint.Enabled = true;
            mbtnPreview.Enabled = true;
        }

        /// <summary>
        /// Checks the payment permission first. It then needs both a current cell in the list grid
        /// and a non-empty textBox0, and passes textBox0's text as the ID to ACTI100Q in ActPlugin.
        /// </summary>
        private void btnViewPayInfo_Click(object sender, EventArgs e)
        {
            HideToolTip();

            if (!q_table.enable_payment)
            {
                m_context.MessageBoxEx("您没有查看付款的权限!", "", "0");
                return;
            }

            int row_index = -1;
            // CurrentCell is null when the grid has no selection, so reading RowIndex throws. The
            // catch turns this into -1, which makes the check below return early.
            try
            {
                row_index = this.dataGridViewEx1.CurrentCell.RowIndex;
            }
            catch
            {
                row_index = -1;
            }

            if ((this.textBox0.Text == "") || (row_index < 0))
                return;

            string purID = this.textBox0.Text;
            m_context.evExcutePluginEx("ActPlugin", "ACTI100Q", 1, "100", purID, "", "", "", "", "", "");
        }

        #region 汇出
        /// <summary>
        /// Commits any pending detail-cell edit before the export so the last typed value is
        /// included. If the export permission is missing, or ToExcel returns false for the fixed
        /// file name, the handler stops before any writing starts.
        /// </summary>
        private void mbtnToExcel2003_Click(object sender, EventArgs e)
        {
            dataGridViewEx2.EndEditForSave();
            if (!q_table.enable_print)
            {
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
                return;
            }
            string file_name = "c:\\123.xls";
            MyExcelWriter excel = new MyExcelWriter(file_name);
            if (!excel.ToExcel(file_name))
            {
                return;
            }
            excel.BeginWrite();

            // Tab index 1 exports the list grid starting at row 0. Any other tab writes the
            // single-record layout.
            if (tabControlEx1.SelectedIndex == 1)
            {
                excel.ExplortDateGridView(this.dataGridViewEx1, 0);
            }
            else
            {
                // i is the target row. Rows 0 to 2 hold label/value pairs in columns 0-1 (row 1
                // also column 2) and columns 5-6. The i += 2 step moves i from 2 to 4, leaving row
                // 3 blank, and the detail grid starts at row 4.
                short i = 0;
                string v;

                v = label1.Text;
                excel.WriteString(i, 0, v);
                v = textBox0.Text;
                excel.WriteString(i, 1, v);
                v = label9.Text;
                excel.WriteString(i, 5, v);
                v = comboBoxEx1.Text;
                excel.WriteString(i, 6, v);
                i++;


                v = label2.Text;
                excel.WriteString(i, 0, v);
                v = textBox1.Text;
                excel.WriteString(i, 1, v);
                v = textBox2.Text;
                excel.WriteString(i, 2, v);
                v = label3.Text;
                excel.WriteString(i, 5, v);
                v = comboBoxEx2.Text;
                excel.WriteString(i, 6, v);
                i++;

                v = label4.Text;
                excel.WriteString(i, 0, v);
                v = textBox3.Text;
                excel.WriteString(i, 1, v);
                v = label26.Text;
                excel.WriteString(i, 5, v);
                v = this.dateTimePicker1.GetShortDateString();
                excel.WriteString(i, 6, v);
                i += 2;

                excel.ExplortDateGridView(this.dataGridViewEx2, (short)i);

                // Takes the writer's row count after the grid export and adds 2 to place the
                // totals row. For example, a count of 10 puts the totals at row 12, with six
                // label/value pairs across columns 0 to 11.
                i = (short)(excel.GetRowsCount());

                i += 2;
                v = label10.Text;
                excel.WriteString(i, 0, v);
                v = this.textBox8.Text;
                excel.WriteString(i, 1, v);
                v = label5.Text;
                excel.WriteString(i, 2, v);
                v = this.textBox4.Text;
                excel.WriteString(i, 3, v);
                v = label6.Text;
                excel.WriteString(i, 4, v);
                v = this.textBox5.Text;
                excel.WriteString(i, 5, v);
                v = label11.Text;
                excel.WriteString(i, 6, v);
                v = this.textBox9.Text;
                excel.WriteString(i, 7, v);
                v = label7.Text;
                excel.WriteString(i, 8, v);
                v = this.textBox6.Text;
                excel.WriteString(i, 9, v);
                v = label8.Text;
                excel.WriteString(i, 10, v);
                v = this.textBox7.Text;
                excel.WriteString(i, 11, v);
            }
            excel.EndWrite();

            // The file is offered for opening only if the answer is Yes. Any failure to launch it
            // is swallowed, since the file has already been written.
            if (System.Windows.Forms.DialogResult.Yes == m_context.MessageBoxEx("汇出完成,是否打开文件?", "提示", "2"))
            {
                try
                {
                    System.Diagnostics.Process.Start(excel.GetFilePath());
                }
                catch { }
            }
        }
        #endregion


        /// <summary>
        /// Flips the flag, mirrors it in the menu check mark, and saves it as "1" or "0" under
        /// PurVerifyWhenSave so it is kept in configuration.
        /// </summary>
        private void mbtnVerifyWhenSave_Click(object sender, EventArgs e)
        {
            m_bVerifyWhenSave = !m_bVerifyWhenSave;
            this.mbtnVerifyWhenSave.Checked = m_bVerifyWhenSave;
            m_context.SetConfigString("PurVerifyWhenSave", m_bVerifyWhenSave?"1":"0");
        }

        /// <summary>
        /// Disposes the designer's component container, if one exists, before the base form cleans
        /// up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
