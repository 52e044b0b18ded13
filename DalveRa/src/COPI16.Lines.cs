/*
 * Starts a new record from lines picked in a selection dialog, obtains and claims a document
 * number through plugin calls, and edits rows of the detail grid. The add handler fills the header
 * fields from the dialog and loads the detail rows. It then calls GetCodingNow, which stores the
 * offered number and its index in m_strCodingNow and m_strCodingIndex, and UseCodingNow reads
 * those same fields to claim the number. The gift and non-gift handlers rewrite the price and
 * amount cells of the current detail row and then call ShowTotalInfo, while the delete handler
 * either removes that row or blanks it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ERP.Plugins;
using UILibrary.DataGridViewEx;
using UILibrary.WinControls;
using UILibrary.SkinForm;
using UILibrary.GradientPanel;
using UILibrary.VistaControl;

namespace DalveRa
{
    public partial class COPI16 : VistaSkinForm
    {
        private void btnAddFromCop_Click(object sender, EventArgs e)
        {
            // When the permission table forbids adding, the user is told they lack add permission
            // and no dialog opens.
            if (q_table.enable_add == false)
            {
                m_context.MessageBoxEx("您没有新增的权限!", "", "0"); return;
            }

            frmSelectVerifyCop frmSelect = new frmSelectVerifyCop(m_context);
            // All the steps below run only when the dialog closes with Yes, and any other result
            // leaves the form unchanged.
            if (frmSelect.ShowDialog() == DialogResult.Yes)
            {
                string strSelect = frmSelect.m_TextSelect;

                EnableButton(true);
                ClearButtonText();

				this.textBox0.Focus();
				this.ShowWorkingMode("新增");

				this.tabControlEx1.SelectTab(0);
				this.tabPage2.Enabled = false;
				this.tabControlEx1.Refresh();
				// Each part is zero-padded, so a time of 9:05:07 becomes 09:05:07, and the date
				// parts are padded the same way.
				this.dateTimePicker1.SetDateTime(string.Format("{0:0000}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}",
					DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,DateTime.Now.Hour,DateTime.Now.Minute,DateTime.Now.Second));

				if (this.dataGridViewEx1.CurrentCell != null)
				{
					// The current row of the first grid is kept in m_iLastSelectRow before the
					// form switches to add mode.
					m_iLastSelectRow = this.dataGridViewEx1.CurrentCell.RowIndex;
				}

				m_oprType = 0;

                //处理单头数据，根据实际情况
                this.textBox8.Text = GetPersionName(m_context.ErpUserID);
                // The supplier, person and memo come from the values chosen in the dialog rather
                // than from typing.
                this.textBox1.Text = frmSelect.m_TextSuplierID;
                this.comboBoxEx2.Text = frmSelect.m_TextCopPersionID;
                this.textBox3.Text = frmSelect.m_TextMemo;

                //处理表体数据，根据实际情况
                AddFromCopid(strSelect);

                // This runs after AddFromCopid, so it sees the detail rows that call has just
                // loaded.
                CheckIsFromCop();

                this.Column13.Visible = false;

                // This runs last, so the fetched number overwrites textBox0, and when a number
                // comes back, focus moves from textBox0 to textBox1.
                GetCodingNow();
            }
        }

        private void GetCodingNow()
        {
            // Both fields are reset first, so after a null or failed plugin reply the number is
            // empty, the index is "0", and textBox0 keeps its text and read-only state.
            m_strCodingNow = "";
            m_strCodingIndex = "0";
            IPluginReturn ret = m_context.evExcutePluginEx.Invoke("CmsPlugin", "GETCODING", 1, "COPI16", "", "", "", "", "", "", "");
            if (ret != null)
            {
                if (ret.ResultOK)
                {
                    m_strCodingNow = ret.ResultString1;
                    m_strCodingIndex = ret.ResultString2;
                    textBox0.Text = m_strCodingNow;
                    // An empty number leaves the box editable for manual entry, while a returned
                    // number is locked so that it still equals m_strCodingNow when UseCodingNow
                    // compares them.
                    if (m_strCodingNow == "")
                    {
                        this.textBox0.ReadOnly = false;
                    }
                    else
                    {
                        this.textBox0.ReadOnly = true;
                        this.textBox1.Focus();
                    }
                }
            }
        }

        private bool UseCodingNow()
        {
            bool bUsed = false;
            // The number is claimed only while the box still holds the value GetCodingNow stored,
            // so a number typed or edited by hand is not claimed and the method returns false.
            if (this.textBox0.Text == m_strCodingNow)
            {
                IPluginReturn ret = m_context.evExcutePluginEx.Invoke("CmsPlugin", "USECODING", 1, "COPI16", m_strCodingIndex, "", "", "", "", "", "");
                if (ret != null)
                {
                    if (ret.ResultOK)
                    {
                        bUsed = true;
                    }
                }
            }
            // The result is true only when the plugin reply is non-null and reports success.
            return bUsed;
        }

        private void btnIsGiftGoods_Click(object sender, EventArgs e)
        {
            if (this.dataGridViewEx2.CurrentCell != null)
            {
                // Column 7 holds the amount, which is forced to "0.00" after SetIsGiftRow flags
                // the row with column 6 and a light gray color.
                int nAmountCol = 7;
                int iRowIndex = this.dataGridViewEx2.CurrentCell.RowIndex;
                this.dataGridViewEx2.SetIsGiftRow(this.dataGridViewEx2.CurrentCell.RowIndex, 6, true, Color.FromArgb(234, 234, 234));
                this.dataGridViewEx2.Rows[iRowIndex].Cells[nAmountCol].Value = "0.00"; 

                // ShowTotalInfo is called after the cell change so the totals include the zeroed
                // amount.
                ShowTotalInfo();

            }
        }

        private void btnIsNotGiftGoods_Click(object sender, EventArgs e)
        {
            if (this.dataGridViewEx2.CurrentCell != null)
            {
                int nQtyCol = 4;
                int nPriceCol = 6;
                int nAmountCol = 7;
                int nListPriceCol = 9;
                int iRowIndex = this.dataGridViewEx2.CurrentCell.RowIndex;
                // The gift flag is cleared, and then the price and amount are rebuilt from the
                // list price in column 9, not from the current price cell.
                this.dataGridViewEx2.SetIsGiftRow(iRowIndex, nPriceCol, false, Color.FromArgb(234, 234, 234));

                // The tag holds the customer's membership discount in percent. A missing or empty
                // tag counts as 100, a rate of 1.0, so the price passes through unchanged.
                string strRate = textBox2.Tag==null ? "100" : textBox2.Tag.ToString();
                if (strRate == "") strRate = "100";
                double dRate = double.Parse(strRate, System.Globalization.NumberStyles.Number) / 100;

                string strPrice = this.dataGridViewEx2.Rows[iRowIndex].Cells[nListPriceCol].Value == null ? "0" : this.dataGridViewEx2.Rows[iRowIndex].Cells[nListPriceCol].Value.ToString();
                if (strPrice == "") strPrice = "0";
                // The price from column 9, scaled by the discount rate, is written to column 6. For
                // example, 10 at a tag of "85" gives "8.50".
                this.dataGridViewEx2.Rows[iRowIndex].Cells[nPriceCol].Value = string.Format("{0:f2}",double.Parse(strPrice, System.Globalization.NumberStyles.Number) * dRate);

                string strQty = this.dataGridViewEx2.Rows[iRowIndex].Cells[nQtyCol].Value == null ? "0" : this.dataGridViewEx2.Rows[iRowIndex].Cells[nQtyCol].Value.ToString();
                if (strQty == "") strQty = "0";
                // The amount is quantity × price × discount rate, for example 3 × 10.00 × 0.85 =
                // 25.50. The quantity is parsed with int.Parse, so a value such as "2.5" throws a
                // FormatException.
                this.dataGridViewEx2.Rows[iRowIndex].Cells[nAmountCol].Value = string.Format("{0:f2}", int.Parse(strQty, System.Globalization.NumberStyles.Number) * double.Parse(strPrice, System.Globalization.NumberStyles.Number) * dRate);

                ShowTotalInfo();

            }
        }

        private void btnDeleteRow_Click(object sender, EventArgs e)
        {
            if (this.dataGridViewEx2.CurrentCell != null)
            {
                int iRowIndex = this.dataGridViewEx2.CurrentCell.RowIndex;
                // Without a new-row placeholder, any current row can be removed directly.
                if (this.dataGridViewEx2.AllowUserToAddRows == false)
                {
                    this.dataGridViewEx2.Rows.RemoveAt(iRowIndex);
                }
                else
                {
                    // Here the last row is the placeholder row, which DataGridView does not allow
                    // to be removed, so its cells are blanked instead. The loop stops at
                    // ColumnCount - 1, so the final column keeps its value.
                    if (iRowIndex == this.dataGridViewEx2.RowCount - 1)
                    {
                        for (int i = 0; i < this.dataGridViewEx2.ColumnCount - 1; i++)
                        {
                            this.dataGridViewEx2[i, iRowIndex].Value = "";
                        }
                    }
                    else
                    {
                        if (iRowIndex < this.dataGridViewEx2.RowCount)
                            this.dataGridViewEx2.Rows.RemoveAt(iRowIndex);
                    }
                }
            }
        }

        // 选择产品
        private void SelectProduct()
        {
			// With no current row in the first grid, the user is warned and focus returns to
			// textBox1 with its text selected.
			if (this.dataGridViewEx1.CurrentCell == null)
			{
				m_context.MessageBoxEx("请先选择一模版!", "", "0");
				this.textBox1.Focus();
				this.textBox1.SelectAll();
			}
			else
			{
                // Columns 0, 1, 4 and 7 of the current row are copied into the m_Text fields
                // before the form closes.
                m_TextSelect = this.dataGridViewEx1[0, this.dataGridViewEx1.CurrentCell.RowIndex].Value.ToString();
                m_TextCustomID = this.dataGridViewEx1[1, this.dataGridViewEx1.CurrentCell.RowIndex].Value.ToString();
                m_TextCopPersionID = this.dataGridViewEx1[4, this.dataGridViewEx1.CurrentCell.RowIndex].Value.ToString();
                m_TextMemo = this.dataGridViewEx1[7, this.dataGridViewEx1.CurrentCell.RowIndex].Value.ToString();

				// ShowDialog returns this Yes to whatever opened the form.
				this.DialogResult = DialogResult.Yes;
				this.Close();
			}
        }

		private void vistaButton1_Click(object sender, EventArgs e)
		{
            this.SelectProduct();
		}

		private void vistaButton2_Click(object sender, EventArgs e)
		{
			// A result of No tells an opener that tests for Yes to do nothing.
			this.DialogResult = DialogResult.No;
			this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, where disposing is true, and
            // not when disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
