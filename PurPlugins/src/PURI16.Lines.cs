/*
 * Template-picking dialog. The delete button edits the detail grid dataGridViewEx2. Switching back
 * to the first tab passes the template grid's current row to SelectRow. Confirming copies columns
 * from the current row of dataGridViewEx1 into the form's fields and closes with Yes, and
 * cancelling closes with No.
 */
using System;
using System.Windows.Forms;
using ERP.Plugins;
using _DatabaseFactory;
using System.Data.OleDb;


namespace PurPlugins
{
    public partial class PURI16 : UILibrary.SkinForm.VistaSkinForm
    {
        #region "通用按键"
        //删除明细行
        private void btnDeleteRow_Click(object sender, EventArgs e)
        {
            // With no current cell the click does nothing.
            if (dataGridViewEx2.CurrentCell != null)
            {
                int Row = dataGridViewEx2.CurrentCell.RowIndex;

                //是否有新行
                if (dataGridViewEx2.AllowUserToAddRows == false)
                {
                    dataGridViewEx2.Rows.RemoveAt(Row);
                }
                else
                {
                    // While user row-adding is on, the last row is the uncommitted new row, which
                    // cannot be removed, so its cells are blanked instead.
                    if (Row == dataGridViewEx2.RowCount - 1)
                    {
                        // The bound stops one short, so with 5 columns only indices 0 to 3 are
                        // cleared.
                        for (int j = 0; j < dataGridViewEx2.ColumnCount - 1; j++)
                        {
                            dataGridViewEx2[j, Row].Value = "";
                        }
                    }
                    else
                    {
                        // Removal is bounds-checked against the current row count.
                        if (Row < dataGridViewEx2.RowCount) dataGridViewEx2.Rows.RemoveAt(Row);

                    }
                }
            }
        }

        #endregion
        private void tabControlEx1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int SelectedRow = -1;
            // Reading RowIndex throws when CurrentCell is null, so the catch leaves -1 and nothing
            // is reloaded.
            try
            {
                SelectedRow = this.dataGridViewEx1.CurrentCell.RowIndex;
            }
            catch
            {
                SelectedRow = -1;
            }

            // Only the first tab reloads, and only when a template row is selected.
            if (SelectedRow >= 0 && tabControlEx1.SelectedIndex == 0)
            {
                SelectRow(SelectedRow);
            }
        }


        #region "品目按钮"
        private void SelectProduct()
        {
            if (dataGridViewEx1.CurrentCell == null)
            {
                // Without a template the dialog stays open and focus returns to textBox1 with its
                // text selected.
                m_context.MessageBoxEx("请先选择一模版!", "", "0");
                textBox1.Focus();
                textBox1.SelectAll();
            }
            else
            {
                // Columns 0, 1, 4 and 7 of the current row are stored before DialogResult is set.
                m_TextSelect = this.dataGridViewEx1[0, this.dataGridViewEx1.CurrentCell.RowIndex].Value.ToString();
                m_TextSuplierID = this.dataGridViewEx1[1, this.dataGridViewEx1.CurrentCell.RowIndex].Value.ToString();
                m_TextPurPersionID = this.dataGridViewEx1[4, this.dataGridViewEx1.CurrentCell.RowIndex].Value.ToString();
                m_TextMemo = this.dataGridViewEx1[7, this.dataGridViewEx1.CurrentCell.RowIndex].Value.ToString();

                this.DialogResult = DialogResult.Yes;
                this.Close();
            }
        }

        #endregion
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            SelectProduct();
        }

        private void vistaButton2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
