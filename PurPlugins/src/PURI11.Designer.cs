using System;
using System.Drawing;
using System.Windows.Forms;

namespace PurPlugins
{
    partial class PURI11
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Click Events
        private void btnAddFromPur_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_add)
            {
                m_context.MessageBoxEx("您没有新增的权限!", "", "0");
                return;
            }
            frmSelectVerifyPurIn frmSelVer = new frmSelectVerifyPurIn(m_context);
            if (frmSelVer.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
            {
                string strSelPur = frmSelVer.m_TextSelect;
                EnableButton(true);
                ClearButtonText();
                textBox0.Focus();
                ShowWorkingMode("新增");
                this.tabControlEx1.SelectTab(0);
                tabPage2.Enabled = false;
                tabControlEx1.Refresh();
                //修改当前时间
                dateTimePicker1.SetDateTime(string.Format("{0:0000}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}",
                   DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                   DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second));

                if (dataGridViewEx1.CurrentCell != null)
                {
                    m_iLastSelectRow = dataGridViewEx1.CurrentCell.RowIndex;
                }
                m_oprType = 0;
                textBox8.Text = GetPersionName(m_context.ErpUserID);
                textBox1.Text = frmSelVer.m_TextSuplierID;
                comboBoxEx1.Text = frmSelVer.m_TextSupplierID;
                comboBoxEx2.Text = frmSelVer.m_TextPurPersionID;
                textBox3.Text = frmSelVer.m_TextMemo;
                //注入内容
                AddFromPurid(strSelPur);

                // 是否从采购入库单生成
                CheckIsFromPur();

                //这里将进货单号变为只读
                GetCodingNow();
            }
        }
        //获取当前系统申请的编码
        private void GetCodingNow()
        {
            m_strCodingNow = "";
            m_strCodingIndex = "0";
            ERP.Plugins.IPluginReturn pr = m_context.evExcutePluginEx("CmsPlugin",
                "GETCODING",
                1, "PURI11", "", "",
                "", "", "", "", "");
            if (pr != null)
            {
                if (pr.ResultOK)
                {
                    m_strCodingNow = pr.ResultString1;
                    m_strCodingIndex = pr.ResultString2;
                    textBox0.Text = m_strCodingNow;
                    if (m_strCodingNow == "")
                    {
                        textBox0.ReadOnly = false;
                    }
                    else
                    {
                        textBox0.ReadOnly = true;
                        textBox1.Focus();
                    }
                }
            }
        }

        private bool UseCodingNow()
        {
            bool bNowOK = false;
            if (textBox0.Text == m_strCodingNow)
            {
                ERP.Plugins.IPluginReturn pr = m_context.evExcutePluginEx("CmsPlugin",
                    "USECODING",
                    1, "PURI11", m_strCodingIndex,
                    "", "", "", "", "", "");
                if (pr != null)
                {
                    if (pr.ResultOK)
                    {
                        bNowOK = true;
                    }
                }
            }
            return bNowOK;
        }
        private void btnIsGiftGoods_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_gift)
            {
                m_context.MessageBoxEx("您没有设置赠品的权限!", "", "0");
                return;
            }
            if (dataGridViewEx2.CurrentCell == null)
                return;
            //名称为适应以前的程序6，实际为5列
            //品名编码序号
            int iPriceColIndex = 6;
            int iRowIndex = dataGridViewEx2.CurrentCell.RowIndex;
            dataGridViewEx2.SetIsGiftRow(dataGridViewEx2.CurrentCell.RowIndex, 5,
                true, System.Drawing.Color.FromArgb(234, 234, 234));
            dataGridViewEx2.Rows[iRowIndex].Cells[iPriceColIndex].Value = "0.00";
            //标识为单价为零的赠品

            ShowTotalInfo();
        }

        private void btnIsNotGiftGoods_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_gift)
            {
                m_context.MessageBoxEx("您没有设置赠品的权限!", "", "0");
                return;
            }
            if (dataGridViewEx2.CurrentCell == null)
                return;
            //名称为适应以前的程序6，实际为5列
            //品名编码序号
            int iTimesColIndex = 4;
            int iPriceColIndex = 5;
            int iBenefitColIndex = 6;
            int iOrginalPriceColIndex = 8;
            int iRowIndex = dataGridViewEx2.CurrentCell.RowIndex;
            dataGridViewEx2.SetIsGiftRow(iRowIndex, iPriceColIndex,
                false, System.Drawing.Color.FromArgb(234, 234, 234));
            string strOPrice = dataGridViewEx2.Rows[iRowIndex].Cells[iOrginalPriceColIndex].Value == null ? "0" :
                dataGridViewEx2.Rows[iRowIndex].Cells[iOrginalPriceColIndex].Value.ToString();

            string strPrice = string.Format("{0:f2}", double.Parse(strOPrice,
            System.Globalization.NumberStyles.Number));

            dataGridViewEx2.Rows[iRowIndex].Cells[iPriceColIndex].Value =
                strPrice;
            //非赠品价格改变
            //非赠品金额为含税数量乘单价
            string strTimes = dataGridViewEx2.Rows[iRowIndex].Cells[iTimesColIndex].Value == null ? "" :
                dataGridViewEx2.Rows[iRowIndex].Cells[iTimesColIndex].Value.ToString();
            if (strTimes == "")
            {
                strTimes = "0";
            }

            dataGridViewEx2.Rows[iRowIndex].Cells[iBenefitColIndex].Value = string.Format("{0:f2}", int.Parse(strTimes,
            System.Globalization.NumberStyles.Number) * double.Parse(strOPrice,
            System.Globalization.NumberStyles.Number));

            ShowTotalInfo();
        }

        private void btnDeleteRow_Click(object sender, EventArgs e)
        {
            if (dataGridViewEx2.CurrentCell != null)
            {
                int iRowIndex = dataGridViewEx2.CurrentCell.RowIndex;

                if(!dataGridViewEx2.AllowUserToAddRows)
                {
                    dataGridViewEx2.Rows.RemoveAt(iRowIndex);
                }
                else
                {
                    if (iRowIndex == dataGridViewEx2.RowCount-1)
                    {
                        for (int i = 0; i < dataGridViewEx2.ColumnCount-1; i++)
                        {
                            dataGridViewEx2[i, iRowIndex].Value = "";
                        }
                    }
                    else
                    {
                        if (iRowIndex < dataGridViewEx2.RowCount)
                            dataGridViewEx2.Rows.RemoveAt(iRowIndex);
                    }
                }
            }
        }
        private void OnPay()
        {
            if (!q_table.enable_payment)
            {
                m_context.MessageBoxEx("您没有付款的权限!", "", "0");
                return;
            }
            int iSelCurRow = dataGridViewEx1.CurrentRow == null ? -1 :
                dataGridViewEx1.CurrentRow.Index;
            if (textBox0.Text != "")
            {
                frmPayment02 paydlg = new frmPayment02(m_context);
                paydlg.LoadPurInfo(textBox0.Text);
                if (DialogResult.Yes == paydlg.ShowDialog())
                {
                    if ((paydlg.m_payok) && (iSelCurRow != -1))
                    {
                        //付款后显示图片
                        dataGridViewEx1[12, iSelCurRow].Value = "Y";
                        picPayCancelOK.Visible = true;
                        btnPayment.Enabled = false; //不能重复付款
                    }
                }
            }
        }
        private void btnPayment_Click(object sender, System.EventArgs e)
        {
            OnPay();
        }

        private void mbtnPayWhenVerify_Click(object sender, EventArgs e)
        {
            m_bPayWhenVerify = !m_bPayWhenVerify;
            mbtnPayWhenVerify.Checked = m_bPayWhenVerify;
        }
        private void mbtnPrint_Click(object sender, System.EventArgs e)
        {
            if (!q_table.enable_print)
            {
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
                return;
            }

            if (textBox0.Text != "")
            {
                OnPrint(textBox0.Text, false, 1);
            }
        }

        private void mbtnPreview_Click(object sender, System.EventArgs e)
        {
            if (!q_table.enable_print)
            {
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
                return;
            }

            if (textBox0.Text != "")
            {
                OnPrint(textBox0.Text, true, 0);
            }
        }
        #endregion

        #region UI Visible Changing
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
            bool bEnable = false;
            btnAddMenu.Enabled = bEnable;
            btnModify.Enabled = bEnable;
            btnQuery.Enabled = bEnable;
            btnPrint.Enabled = bEnable;
            btnPre.Enabled = bEnable;
            btnFirest.Enabled = bEnable;
            btnNext.Enabled = bEnable;
            btnLast.Enabled = bEnable;
            btnVerify.Enabled = bEnable;
            btnPayment.Enabled = bEnable;
            btnVerifyCancel.Enabled = bEnable;
            btnFreeze.Enabled = bEnable;
            dataGridViewEx1.Enabled = bEnable;
            btnRefresh.Enabled = bEnable;
            btnDelete.Enabled = bEnable;
            btnAdd.Enabled = bEnable;
            mbtnAdd.Enabled = bEnable;
            btnAddMenu.Enabled = bEnable;
            btnAddFromPur.Enabled = bEnable;
            mbtnAddMenu.Enabled = bEnable;
            mbtnAddFromPur.Enabled = bEnable;
            btnOK.Enabled = bEnable;
            btnCancel.Enabled = bEnable;
            button1.Enabled = bEnable;
            mbtnAddMenu.Enabled = bEnable;
            mbtnModify.Enabled = bEnable;
            mbtnQuery.Enabled = bEnable;
            mbtnPrint.Enabled = bEnable;
            mbtnPreview.Enabled = bEnable;
            mbtnPre.Enabled = bEnable;
            mbtnFirest.Enabled = bEnable;
            mbtnNext.Enabled = bEnable;
            mbtnLast.Enabled = bEnable;
            mbtnVerify.Enabled = bEnable;
            mbtnVerifyCancel.Enabled = bEnable;
            mbtnFreeze.Enabled = bEnable;
            mbtnRefresh.Enabled = bEnable;
            mbtnDelete.Enabled = bEnable;
            mbtnOK.Enabled = bEnable;
            mbtnCancel.Enabled = bEnable;
            dataGridViewEx2.ReadOnly = true;
            dataGridViewEx2.AllowUserToAddRows = bEnable;
            Column15.Visible = bEnable;
            button1.Enabled = bEnable;
            comboBoxEx2.Enabled = bEnable;
            comboBoxEx1.Enabled = bEnable;
            dateTimePicker1.Enabled = bEnable;
            textBox0.ReadOnly = !bEnable;
            textBox1.ReadOnly = !bEnable;
            textBox3.ReadOnly = !bEnable;
            textBox4.ReadOnly = !bEnable;
            textBox3.ReadOnly = !bEnable;
            Color colorTemp = Color.FromArgb(240, 240, 240);
            colorTemp = Color.FromArgb(255, 255, 255);
            comboBoxEx2.BackColor = colorTemp;
            comboBoxEx1.BackColor = colorTemp;
            textBox0.BackColor = colorTemp;
            textBox1.BackColor = colorTemp;
            textBox3.BackColor = colorTemp;
            textBox4.BackColor = colorTemp;
            textBox5.BackColor = colorTemp;
            textBox1.BackColor = Color.FromArgb(255, 255, 128);
            dataGridViewEx2.ContextMenuStrip = null;

            btnPrint.Enabled = true;
            mbtnPrint.Enabled = true;
            mbtnPreview.Enabled = true;
        }
        private void btnViewPayInfo_Click(object sender, EventArgs e)
        {
            HideToolTip();
            if (!q_table.enable_payment)
            {
                m_context.MessageBoxEx("您没有查看付款的权限!", "", "0");
                return;
            }
            int iSelCurRow = -1;
            try
            {
                iSelCurRow = dataGridViewEx1.CurrentCell.RowIndex;
            }
            catch
            {
                iSelCurRow = -1;
            }
            if (textBox0.Text == "" || iSelCurRow < 0)
            {
                return;
            }
            string strculPackID = textBox0.Text;
            m_context.evExcutePluginEx("ActPlugin",
                "ACTI100Q",
                1, "101", strculPackID,
                "", "", "", "", "", "");
        }

        private void mbtnToExcel2003_Click(object sender, System.EventArgs e)
        {
            dataGridViewEx2.EndEditForSave();
            if (!q_table.enable_print)
            {
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
                return;
            }
            string strCaption = @"c:\123.xls";
            ERP.Plugins.MyExcelWriter myM = new ERP.Plugins.MyExcelWriter(strCaption);

            if (!myM.ToExcel(strCaption))
            {
                return;
            }

            myM.BeginWrite();

            if (tabControlEx1.SelectedIndex == 1)
            {
                myM.ExplortDateGridView((DataGridView)dataGridViewEx1, 0);
            }
            else
            {

                Int16 i = 0;
                string value;

                value = label1.Text;
                myM.WriteString(i, 0, value);
                value = textBox0.Text;
                myM.WriteString(i, 1, value);

                value = label9.Text;
                myM.WriteString(i, 5, value);
                value = comboBoxEx1.Text;
                myM.WriteString(i, 6, value);

                i++;
                value = label2.Text;
                myM.WriteString(i, 0, value);
                value = textBox1.Text;
                myM.WriteString(i, 1, value);
                value = textBox2.Text;
                myM.WriteString(i, 2, value);

                value = label3.Text;
                myM.WriteString(i, 5, value);
                value = comboBoxEx2.Text;
                myM.WriteString(i, 6, value);

                i++;
                value = label4.Text;
                myM.WriteString(i, 0, value);
                value = textBox3.Text;
                myM.WriteString(i, 1, value);

                value = label26.Text;
                myM.WriteString(i, 5, value);
                value = dateTimePicker1.GetShortDateString();
                myM.WriteString(i, 6, value);

                i += 2;
                myM.ExplortDateGridView((DataGridView)dataGridViewEx2, i);


                i = (short)myM.GetRowsCount();
                i += 2;
                value = label10.Text;
                myM.WriteString(i, 0, value);
                value = textBox8.Text;
                myM.WriteString(i, 1, value);

                value = label5.Text;
                myM.WriteString(i, 2, value);
                value = textBox4.Text;
                myM.WriteString(i, 3, value);
                value = label6.Text;
                myM.WriteString(i, 4, value);
                value = textBox5.Text;
                myM.WriteString(i, 5, value);

                value = label11.Text;
                myM.WriteString(i, 6, value);
                value = textBox9.Text;
                myM.WriteString(i, 7, value);

                value = label7.Text;
                myM.WriteString(i, 8, value);
                value = textBox6.Text;
                myM.WriteString(i, 9, value);

                value = label8.Text;
                myM.WriteString(i, 10, value);
                value = textBox7.Text;
                myM.WriteString(i, 11, value);

            }

            myM.EndWrite();

            if (m_context.MessageBoxEx("汇出完成,是否打开文件?", "提示", "2") == DialogResult.Yes)
            {
                try
                {
                    System.Diagnostics.Process.Start(myM.GetFilePath());
                }
                catch
                {
                }
            }
        }
        #endregion

    }
}
