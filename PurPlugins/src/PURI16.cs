using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using ERP.Plugins;

using UILibrary;
using UILibrary.WinControls;
using UILibrary.Panels;
using UILibrary.DataGridViewEx;

namespace PurPlugins
{
    public partial class PURI16 : UILibrary.SkinForm.VistaSkinForm
    {
        private static string EscapeSql(string value)
        {
            // Doubling single quotes keeps a value inside its SQL string literal. A null value
            // becomes an empty literal.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 加载采购单
        /// </summary>
        /// <param name="strID"></param>
        private void LoadPURI17(string strID)
        {
            try
            {
                string SQLStr = string.Format("select TM003,MB002,MB003,TM004,TM005,TM006,TM007,TM008,TM010,MB013,TM011,TM012,TM013,MB005,MB006,MB007,MB008,TM025 FROM PURI17 LEFT JOIN INVI15 ON PURI17.TM003 = INVI15.MB001 where TM001='{0}' order by TM002 asc", EscapeSql(strID));

                DataSet ds = m_context.m_IDataBase.GetDataSet(SQLStr);
                // A null result leaves both grids as they were, without clearing.
                if (ds == null) return;

                int iCount = ds.Tables[0].Rows.Count;

                // Both grids are filled row for row in step, so a row index refers to the same
                // order line in each.
                dataGridViewEx2.Rows.Clear();
                dataGridViewEx3.Rows.Clear();
                // Auto-sizing is switched off during the bulk fill and switched back on after the
                // catch, so it is restored even if loading fails part way.
                dataGridViewEx2.EnabledAutoSizeMode(false);
                dataGridViewEx3.EnabledAutoSizeMode(false);

                string val1, val2;

                for (int i = 0; i < iCount; i++ )
                {
                    int RowIndex = dataGridViewEx2.Rows.Add();
                    dataGridViewEx3.Rows.Add();
                    dataGridViewEx2[0, RowIndex].Value = ds.Tables[0].Rows[i][0].ToString();
                    // The Tag of column 0 carries TM025. SetGiftMode later reads it and greys the
                    // rows tagged "GIFT".
                    dataGridViewEx2[0, RowIndex].Tag = ds.Tables[0].Rows[i][17].ToString();
                    dataGridViewEx2[1, RowIndex].Value = ds.Tables[0].Rows[i][1].ToString();
                    dataGridViewEx2[2, RowIndex].Value = ds.Tables[0].Rows[i][2].ToString();
                    dataGridViewEx2[4, RowIndex].Value = ds.Tables[0].Rows[i][4].ToString();
                    dataGridViewEx2[5, RowIndex].Value = ds.Tables[0].Rows[i][5].ToString();
                    dataGridViewEx2[6, RowIndex].Value = ds.Tables[0].Rows[i][6].ToString();
                    dataGridViewEx2[7, RowIndex].Value = ds.Tables[0].Rows[i][7].ToString();
                    dataGridViewEx2[10, RowIndex].Value = ds.Tables[0].Rows[i][10].ToString();

                    dataGridViewEx3[0, RowIndex].Value = ds.Tables[0].Rows[i][0].ToString();
                    dataGridViewEx3[0, RowIndex].Tag = ds.Tables[0].Rows[i][17].ToString();
                    dataGridViewEx3[1, RowIndex].Value = ds.Tables[0].Rows[i][1].ToString();
                    dataGridViewEx3[2, RowIndex].Value = ds.Tables[0].Rows[i][2].ToString();

                    dataGridViewEx3[4, RowIndex].Value = ds.Tables[0].Rows[i][4].ToString();
                    dataGridViewEx3[5, RowIndex].Value = ds.Tables[0].Rows[i][5].ToString();
                    dataGridViewEx3[6, RowIndex].Value = ds.Tables[0].Rows[i][6].ToString();
                    dataGridViewEx3[7, RowIndex].Value = ds.Tables[0].Rows[i][7].ToString();
                    dataGridViewEx3[10, RowIndex].Value = ds.Tables[0].Rows[i][10].ToString();

                    //条码1、2
                    val1 = ds.Tables[0].Rows[i][11].ToString();
                    val2 = ds.Tables[0].Rows[i][12].ToString();
                    dataGridViewEx2[11, RowIndex].Value = val1;
                    dataGridViewEx2[12, RowIndex].Value = val2;
                    dataGridViewEx3[11, RowIndex].Value = val1;
                    dataGridViewEx3[12, RowIndex].Value = val2;

                    string val3, val4, val5, val6, val7;
                    //包装规格1、2、3、公倍数、可用包装数
                    val3 = ds.Tables[0].Rows[i][13].ToString();
                    val4 = ds.Tables[0].Rows[i][14].ToString();
                    val5 = ds.Tables[0].Rows[i][15].ToString();
                    val6 = ds.Tables[0].Rows[i][16].ToString();
                    val7 = ds.Tables[0].Rows[i][9].ToString();

                    //包规下拉
                    DataGridViewRow Row = dataGridViewEx2.Rows[RowIndex];
                    ((DataGridViewComboBoxCell)Row.Cells[3]).Items.Clear();
                    ((DataGridViewComboBoxCell)Row.Cells[3]).Items.Add(val3);
                    //中间一列
                    DataGridViewRow Row1 = dataGridViewEx3.Rows[RowIndex];
                    ((DataGridViewComboBoxCell)Row1.Cells[3]).Items.Clear();
                    ((DataGridViewComboBoxCell)Row1.Cells[3]).Items.Add(val3);

                    // MB006 equal to "1" means the product has a second unit. The combo box then
                    // offers both, and the cell Tag keeps the pack size that the unit switch
                    // multiplies and divides by. Otherwise the Tag is "1", so any switch leaves
                    // values unchanged.
                    if (val4 == "1")
                    {
                        ((DataGridViewComboBoxCell)Row.Cells[3]).Items.Add(val5);
                        dataGridViewEx2.Rows[RowIndex].Cells[3].Tag = val6;

                        ((DataGridViewComboBoxCell)Row1.Cells[3]).Items.Add(val5);
                        dataGridViewEx3.Rows[RowIndex].Cells[3].Tag = val6;
                    }
                    else
                    {
                        dataGridViewEx2.Rows[RowIndex].Cells[3].Tag = "1";
                        dataGridViewEx3.Rows[RowIndex].Cells[3].Tag = "1";
                    }

                    int iDanJia = 9; //子计量
                    //包规值
                    val1 = ds.Tables[0].Rows[i][3].ToString();
                    // The stored unit is selected only if it matches one of the offered items. A
                    // combo box cell whose value is not in its items raises a grid data error.
                    for (int j = 0; j < ((DataGridViewComboBoxCell)Row.Cells[3]).Items.Count; j++)
                    {
                        if (val1 == ((DataGridViewComboBoxCell)Row.Cells[3]).Items[j].ToString())
                        {
                            dataGridViewEx2.Rows[RowIndex].Cells[3].Value = val1;
                            dataGridViewEx3.Rows[RowIndex].Cells[3].Value = val1;
                        }
                    }

                    dataGridViewEx2[4, RowIndex].Value = ds.Tables[0].Rows[i][4].ToString();
                    dataGridViewEx2[iDanJia, RowIndex].Tag = val7;
                    dataGridViewEx2[iDanJia, RowIndex].Value = val7;

                    dataGridViewEx3[4, RowIndex].Value = ds.Tables[0].Rows[i][4].ToString();
                    dataGridViewEx3[iDanJia, RowIndex].Tag = val7;
                    dataGridViewEx3[iDanJia, RowIndex].Value = val7;

                    //计算价
                    string strValue, strValue1;
                    double doubleValue;
                    int intValue2;
                    // A stored unit equal to the second (base) unit, with a second unit present,
                    // means the line was saved in base units. The package price in val7 is then
                    // divided by the pack size, e.g. 18.00 / 12 shows 1.50. The undivided price
                    // stays in the Tag.
                    if (val5 == val1 && val4 == "1")
                    {
                        strValue = val7;
                        strValue1 = val6;
                        doubleValue = double.Parse(strValue, System.Globalization.NumberStyles.Number);
                        intValue2 = int.Parse(strValue1, System.Globalization.NumberStyles.Number);
                        dataGridViewEx2[iDanJia, RowIndex].Value = string.Format("{0:f2}", doubleValue / intValue2);
                        dataGridViewEx3[iDanJia, RowIndex].Value = string.Format("{0:f2}", doubleValue / intValue2);
                    }

                    //仓库信息（采购）
                    int floCol = 8;
                    LoadCK(RowIndex, floCol);
                    // The warehouse value is matched against the items LoadCK put in the cell, so
                    // an unknown warehouse code leaves the cell empty.
                    string val = ds.Tables[0].Rows[RowIndex][floCol].ToString();
                    for (int j = 0; j < ((DataGridViewComboBoxCell)Row.Cells[floCol]).Items.Count; j++)
                    {
                        if (val == ((DataGridViewComboBoxCell)Row.Cells[floCol]).Items[j].ToString())
                        {
                            dataGridViewEx2.Rows[RowIndex].Cells[floCol].Value = val;
                        }
                    }
                    for (int j = 0; j < ((DataGridViewComboBoxCell)Row1.Cells[floCol]).Items.Count; j++)
                    {
                        if (val == ((DataGridViewComboBoxCell)Row1.Cells[floCol]).Items[j].ToString())
                        {
                            dataGridViewEx3.Rows[RowIndex].Cells[floCol].Value = val;
                        }
                    }

                    //限价
                    int XianJia = 6;
                    double XJ_value = 0;
                    string val22;
                    // Each grid's price-limit check has its own try, so an unparsable limit or
                    // unit price on one grid still lets the other grid and the next lines load.
                    try
                    {
                        XJ_value = double.Parse(dataGridViewEx2[XianJia, RowIndex].Value.ToString(), System.Globalization.NumberStyles.Number);
                        val22 = dataGridViewEx2[iDanJia, RowIndex].Value.ToString();

                        // The row is coloured red when the value in column 6 exceeds the unit
                        // price in column 9.
                        if (XJ_value > double.Parse(val22, System.Globalization.NumberStyles.Number))
                        {
                            dataGridViewEx2.SetRowsColor(i, Color.FromArgb(255, 0, 0));
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        XJ_value = double.Parse(dataGridViewEx3[XianJia, RowIndex].Value.ToString(), System.Globalization.NumberStyles.Number);
                        val22 = dataGridViewEx3[iDanJia, RowIndex].Value.ToString();

                        if (XJ_value > double.Parse(val22, System.Globalization.NumberStyles.Number))
                        {
                            dataGridViewEx3.SetRowsColor(i, Color.FromArgb(255, 0, 0));
                        }
                    }
                    catch
                    {
                    }


                }
               
            }
            catch
            {
            }

            dataGridViewEx2.EnabledAutoSizeMode(true);
            dataGridViewEx3.EnabledAutoSizeMode(true);

            // Gift rows are marked after all rows exist, because SetIsGiftRow works per row index
            // on the filled grids.
            SetGiftMode();
        }

        /// <summary>
        /// 初始化窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PURI16_Load(object sender, EventArgs e)
        {
            //采购人员: 操作员姓名
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MD002 from ADMI03 order by MD001");
            if (ds != null)
            {
                foreach (DataRow dr in ds.Tables[0].Rows) comboBoxEx2.Items.Add(dr[0].ToString());
                ds.Dispose();
            }
        }

        /// <summary>
        /// 操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewEx2_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            dataGridViewEx2.Focus();
            try
            {
                if (dataGridViewEx2.Columns[e.ColumnIndex] is DataGridViewButtonColumn && e.RowIndex > -1)
                {
                    #region "序号栏"
                    if (e.ColumnIndex == 13)
                    {
                        if (!dataGridViewEx2.AllowUserToAddRows)
                        {
                            // Column 13 deletes the line. With a new-row placeholder, clicking on
                            // that placeholder only blanks its cells, because the placeholder row
                            // cannot be removed.
                            dataGridViewEx2.Rows.RemoveAt(e.RowIndex);
                        }
                        else
                        {
                            if (e.RowIndex == dataGridViewEx2.RowCount - 1)
                            {
                                // The last column is left out of the blanking loop.
                                for (int i = 0; i < dataGridViewEx2.ColumnCount - 1; i++)
                                    dataGridViewEx2[i, e.RowIndex].Value = "";
                            }
                            else
                            {
                                if (e.RowIndex < dataGridViewEx2.RowCount) dataGridViewEx2.Rows.RemoveAt(e.RowIndex);
                            }
                        }
                    }
                    #endregion
                }
            }
            catch
            {
            }
        }

        private void ComboBox_DropDownClosed(object sender, EventArgs e)
        {
            // m_bComboChange is set true only when a dropdown closes, and reset on click or on
            // moving to another cell. It separates a committed pick from other index changes.
            m_bComboChange = true;
        }

        private void ComboBox_Enter(object sender, EventArgs e)
        {
            m_bComboChange = false;
        }

        private void dataGridViewEx2_CurrentCellChanged(object sender, EventArgs e)
        {
            m_bComboChange = false;
        }

        /// <summary>
        /// 包装单位改变
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string val_a = "";
            int currentRow = -1;
            int floCol_a1 = 9;//子计量自动计价
            int floCol_a2 = 4;//数量
            int floCol_a3 = 6;//含税单价
            string val_n = "";
            string val_p = "";

            bool isValueChange = false;

            try
            {
                //包装单位
                ComboBox comboBox = sender as ComboBox;
                
                // The row comes from the grid's current cell, not from the sender. The editing
                // combo box belongs to whichever cell is being edited.
                currentRow = dataGridViewEx2.CurrentCell.RowIndex;
                int selectIndex = comboBox.SelectedIndex;
                
                //数量
                val_n = dataGridViewEx2[floCol_a2, currentRow].Value.ToString();
                //含税单价
                val_p = dataGridViewEx2[floCol_a3, currentRow].Value.ToString();
                //获取隐含值Tag
                string str_tag = dataGridViewEx2[3, currentRow].Tag.ToString();

                //插入值和原始值
                string str_putin = dataGridViewEx2[3, currentRow].Value.ToString();
                // The cell value is written before the comparison so the grid shows the new unit
                // even if a parse below throws.
                dataGridViewEx2[3, currentRow].Value = comboBox.Text;

                // Quantity and price are rescaled only when the unit actually changed. Reselecting
                // the same item must not multiply or divide again.
                if (str_putin != comboBox.Text)
                {
                    isValueChange = true;
                }

                //value1:读取标准单价;value2:读取可用包装数量
                if (selectIndex == 0)
                {
                    // For the package unit, column 9 shows the stored per-package price from its
                    // Tag, without division.
                    val_a = dataGridViewEx2[floCol_a1, currentRow].Tag.ToString();
                    // Switching back to the package unit (item 0) divides the quantity by the pack
                    // size and multiplies the price by it. Integer division truncates, so 25 units
                    // with a pack size of 12 becomes 2 packs, and the remainder is lost when
                    // switching back. A price of 1.50 with pack size 12 becomes 18.00.
                    val_n = string.Format("{0}", int.Parse(val_n, System.Globalization.NumberStyles.Number) / int.Parse(str_tag, System.Globalization.NumberStyles.Number));
                    val_p = string.Format("{0:f2}", int.Parse(str_tag, System.Globalization.NumberStyles.Number) * double.Parse(val_p, System.Globalization.NumberStyles.Number));
                }
                else if (selectIndex == 1)
                {
                    string val_22 = dataGridViewEx2[floCol_a1, currentRow].Tag.ToString();
                    double value1 = double.Parse(val_22, System.Globalization.NumberStyles.Number);
                    int value2 = int.Parse(str_tag, System.Globalization.NumberStyles.Number);
                    // Switching to the base unit (item 1) takes the unit price from the Tag of
                    // column 9, which keeps the undivided price loaded with the row. Dividing by
                    // the pack size gives, for example, 18.00 / 12 = 1.50. Quantity is multiplied:
                    // 2 packs become 24 units.
                    val_a = string.Format("{0:f2}", value1 / value2);
                    val_n = string.Format("{0}", int.Parse(val_n, System.Globalization.NumberStyles.Number) * int.Parse(str_tag, System.Globalization.NumberStyles.Number));
                    val_p = string.Format("{0:f2}", double.Parse(val_p, System.Globalization.NumberStyles.Number) / int.Parse(str_tag, System.Globalization.NumberStyles.Number));
                }
            }
            catch
            {
            }
            // Column 9 is written even when nothing parsed. In that case val_a stays empty and the
            // shown unit price is cleared.
            if (currentRow != -1)
            {
                dataGridViewEx2[floCol_a1, currentRow].Value = val_a;
            }

            if (isValueChange && currentRow != -1)
            {
                dataGridViewEx2[floCol_a2, currentRow].Value = val_n;
                dataGridViewEx2[floCol_a3, currentRow].Value = val_p;
            }
        }

        private void dataGridViewEx2_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (dataGridViewEx2.CurrentCell != null && dataGridViewEx2.CurrentCell.RowIndex != -1)
            {
                if (dataGridViewEx2.CurrentCell.ColumnIndex == 0)
                {
                    ((DataGridViewEditButtonEditingControl)e.Control).ButtonClick -= new DataGridViewEditButtonEditingControl.ButtonClickEvent(DataGridViewEditButton_Click);
                    ((DataGridViewEditButtonEditingControl)e.Control).TextChanged -= new DataGridViewEditButtonEditingControl.TextChangedEvent(DataGridViewEditButton_TextChanged);
                    ((DataGridViewEditButtonEditingControl)e.Control).ButtonClick += new DataGridViewEditButtonEditingControl.ButtonClickEvent(DataGridViewEditButton_Click);
                    ((DataGridViewEditButtonEditingControl)e.Control).TextChanged += new DataGridViewEditButtonEditingControl.TextChangedEvent(DataGridViewEditButton_TextChanged);
                }
                //包装规格列(修复没有选择时也响应PackUnit_SelectionChangeCommitted问题）
                else if (dataGridViewEx2.CurrentCell.ColumnIndex == 3)
                {
                    // The type is checked by name before casting, so a cell in column 3 that is
                    // not a combo box attaches no handlers.
                    if (dataGridViewEx2.CurrentCell.GetType().Name == "DataGridViewComboBoxCell")
                    {
                        ((ComboBox)e.Control).SelectedIndexChanged -= new EventHandler(ComboBox_SelectedIndexChanged);
                        ((ComboBox)e.Control).SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);

                        ((ComboBox)e.Control).DropDownClosed -= new EventHandler(ComboBox_DropDownClosed);
                        ((ComboBox)e.Control).DropDownClosed += new EventHandler(ComboBox_DropDownClosed);

                        ((ComboBox)e.Control).Click -= new EventHandler(ComboBox_Enter);
                        ((ComboBox)e.Control).Click += new EventHandler(ComboBox_Enter);
                    }
                }
                //实发数量
                else if (dataGridViewEx2.CurrentCell.ColumnIndex == 4)
                {
                    ((DataGridViewNumTextBoxEditingControl)e.Control).TextChanged -= new DataGridViewNumTextBoxEditingControl.TextChangedEvent(DataGridViewNumEdit4_TextChanged);
                    ((DataGridViewNumTextBoxEditingControl)e.Control).TextChanged += new DataGridViewNumTextBoxEditingControl.TextChangedEvent(DataGridViewNumEdit4_TextChanged);
                }
                //含税价格
                else if (dataGridViewEx2.CurrentCell.ColumnIndex == 6)
                {
                    ((DataGridViewNumTextBoxEditingControl)e.Control).TextChanged -= new DataGridViewNumTextBoxEditingControl.TextChangedEvent(DataGridViewNumEdit6_TextChanged);
                    ((DataGridViewNumTextBoxEditingControl)e.Control).TextChanged += new DataGridViewNumTextBoxEditingControl.TextChangedEvent(DataGridViewNumEdit6_TextChanged);
                }
            }
        }

        private void dataGridViewEx2_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        public void DataGridViewEditButton_TextChanged(int rowIndex, string strTextValue, System.EventArgs e)
        {
            if (dataGridViewEx2[4, rowIndex].Value == null) dataGridViewEx2[4, rowIndex].Value = "0";
            GetProductInfo(rowIndex, strTextValue);
        }

        /// <summary>
        /// 显示统计信息
        /// </summary>
        public void ShowTotalInfo()
        {
            string val_n = "";
            string val_p = "";

            //数量统计
            int intCountValue = 0;
            //金额统计
            double doubleTotalValue = 0;
            int iRowCount = 0;

            try
            {
                iRowCount = dataGridViewEx2.Rows.Count;
                // The new-row placeholder at the bottom is not counted as a line.
                if (dataGridViewEx2.AllowUserToAddRows) iRowCount--;
                for (int i = 0; i < iRowCount; i++)
                {
                    val_n = dataGridViewEx2[4, i].EditedFormattedValue.ToString();
                    val_p = dataGridViewEx2[7, i].Value.ToString();

                    try
                    {
                        // Each row is parsed separately, so one blank or non-numeric cell adds
                        // nothing and does not stop the totals.
                        intCountValue += int.Parse(val_n, System.Globalization.NumberStyles.Number);
                    }
                    catch
                    {
                    }
                    try
                    {
                        doubleTotalValue += double.Parse(val_p, System.Globalization.NumberStyles.Number);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            textBox9.Text = iRowCount.ToString();
            textBox6.Text = intCountValue.ToString();
            textBox7.Text = string.Format("{0:f2}", doubleTotalValue);
        }

        /// <summary>
        /// 计算_数量改变
        /// </summary>
        public void DataGridViewNumEdit4_TextChanged(int rowIndex, string strTextValue, System.EventArgs e)
        {
            string v1 = Convert.ToString(dataGridViewEx2[6, rowIndex].Value);
            string v2 = strTextValue;
            string v3 = "";
            try
            {
                // Amount = unit price × quantity, e.g. 1.50 × 24 = 36.00. A non-integer quantity
                // fails int.Parse, leaving the amount empty.
                v3 = string.Format("{0:f2}", double.Parse(v1, System.Globalization.NumberStyles.Number) * int.Parse(v2, System.Globalization.NumberStyles.Number));
            }
            catch
            {
            }
            dataGridViewEx2[7, rowIndex].Value = v3;
            //显示统计信息
            ShowTotalInfo();
        }

        /// <summary>
        /// 计算_单价改变
        /// </summary>
        public void DataGridViewNumEdit6_TextChanged(int rowIndex, string strTextValue, System.EventArgs e)
        {
            string v1 = strTextValue;
            string v2 = Convert.ToString(dataGridViewEx2[4, rowIndex].Value);
            string v55 = Convert.ToString(dataGridViewEx2[9, rowIndex].Value);
            string v3 = "";
            
            double dPrice = 0;

            try
            {
                dPrice = double.Parse(v1, System.Globalization.NumberStyles.Number);
                v3 = string.Format("{0:f2}", dPrice * int.Parse(v2, System.Globalization.NumberStyles.Number));
                // Each price edit recolours the row: red above the column 9 unit price, default
                // colour otherwise. This way a corrected price clears the flag.
                if (dPrice > double.Parse(v55, System.Globalization.NumberStyles.Number))
                {
                    dataGridViewEx2.SetRowsColor(rowIndex, Color.FromArgb(255, 0, 0));
                }
                else
                {
                    dataGridViewEx2.ResetRowsDefaultColor(rowIndex);
                }
            }
            catch
            {
            }
            // The amount is written even when parsing failed, so a bad entry clears column 7
            // rather than leaving a stale total.
            dataGridViewEx2[7, rowIndex].Value = v3;
            

            //显示统计信息
            ShowTotalInfo();
        }

        public void DataGridViewEditButton_Click(int rowIndex, string strTextValue, System.EventArgs e)
        {
            IPluginReturn ipr = m_context.evExcutePluginEx("InvPlugin", "SPT01", (int)PluginTypePara.sSelectMode, strTextValue, "", "", "", "", "", "", "");
            if (ipr != null)
            {
                if (ipr.ResultOK)
                {
                    //显示选择的编码
                    string strShowID = ipr.ResultString1;
                    if (strShowID != "")
                    {
                        //多编码分离
                        string[] strTexts = strShowID.Split(';');
                        // The first selected code fills the clicked row; every further code gets a
                        // newly appended row.
                        int i = 0;
                        //新增加的商品必须从第一有开始追加，不用随机值rowIndex
                        dataGridViewEx2.EndEditOfNewRow(rowIndex);

                        foreach (string strText in strTexts)
                        {
                            //默认添加PURI17
                            if (i != 0)
                            {
                                rowIndex = dataGridViewEx2.Rows.Add();
                            }
                            // Quantity starts at "0" so GetProductInfo can compute an amount of
                            // 0.00 and the row is counted in totals.
                            dataGridViewEx2.Rows[rowIndex].Cells[4].Value = "0";

                            //获取主编码信息
                            GetProductInfo(rowIndex, strText);
                            i++;
                        }
                    }
                }
            }
        }

        private bool GetProductInfo(int rowIndex, string strID)
        {
            bool bFind = false;
            string strSQL = "";
            // Codes longer than five characters may also match the barcode column MB009. Shorter
            // ones match only the product code.
            if(strID.Length > 5)
                strSQL = string.Format("select MB001,MB002,MB003,MB004,MB005,MB006,MB007,MB008,MB013,MB018,MB016 FROM INVI15 WHERE MB023=0 AND (MB001='{0}' or MB009='{1}')", EscapeSql(strID), EscapeSql(strID));
            else
                strSQL = string.Format("select MB001,MB002,MB003,MB004,MB005,MB006,MB007,MB008,MB013,MB018,MB016 FROM INVI15 WHERE MB023=0 AND MB001='{0}'", EscapeSql(strID));
            
            DataSet ds = m_context.m_IDataBase.GetDataSet(strSQL);
            string val1 = "";
            string val2 = "";
            string val3 = "";
            string val4 = "";
            string val5 = "";
            string val6 = "";
            string val7 = "";
            string val8 = "";
            string val9 = "";
            string val10 = "";
            string val11 = "";
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                val1 = ds.Tables[0].Rows[0][0].ToString();
                val2 = ds.Tables[0].Rows[0][1].ToString();
                val3 = ds.Tables[0].Rows[0][2].ToString();
                val4 = ds.Tables[0].Rows[0][3].ToString();
                val5 = ds.Tables[0].Rows[0][4].ToString();
                val6 = ds.Tables[0].Rows[0][5].ToString();
                val7 = ds.Tables[0].Rows[0][6].ToString();
                val8 = ds.Tables[0].Rows[0][7].ToString();
                val9 = ds.Tables[0].Rows[0][8].ToString();
                val10 = ds.Tables[0].Rows[0][9].ToString();
                val11 = ds.Tables[0].Rows[0][10].ToString();

                ds.Dispose();
                ds = null;
                bFind = true;

                dataGridViewEx2.EndEditOfNewRow(rowIndex);
                // 替换原始编码，可能是条码
                dataGridViewEx2[0, rowIndex].Value = val1;
            }

            //判断选择的产品是否和现有产品是同一个产品
            string strTemp = dataGridViewEx2.Rows[rowIndex].Cells[1].Value == null ? "" : dataGridViewEx2.Rows[rowIndex].Cells[1].Value.ToString();
            // When the found name matches the current one, the row is left unchanged and false is
            // returned, so re-entering the same product keeps the edited quantity, price and
            // warehouse. When no product is found, val2 is empty and a row with an empty name is
            // also left as it is.
            if (val2 == strTemp)
            {
                return false;
            }

            dataGridViewEx2[1, rowIndex].Value = val2;
            dataGridViewEx2[2, rowIndex].Value = val3;
            string val_4 = Convert.ToString(dataGridViewEx2[4, rowIndex].Value);
            // Empty quantity, price or unit price default to "0" so the parses below succeed on
            // new rows.
            if (val_4 == "")
                val_4 = "0";
            if (val11 == "")
                val11 = "0";
            if (val9 == "")
                val9 = "0";

            dataGridViewEx2[6, rowIndex].Value = val11;
            dataGridViewEx2[7, rowIndex].Value = string.Format("{0:f2}", double.Parse(val11, System.Globalization.NumberStyles.Number) * int.Parse(val_4, System.Globalization.NumberStyles.Number));

            DataGridViewRow Row = dataGridViewEx2.Rows[rowIndex];
            ((DataGridViewComboBoxCell)Row.Cells[3]).Items.Clear();
            ((DataGridViewComboBoxCell)Row.Cells[3]).Items.Add(val5);

            if (val6 == "1")
            {
                ((DataGridViewComboBoxCell)Row.Cells[3]).Items.Add(val7);
                dataGridViewEx2.Rows[rowIndex].Cells[3].Tag = val8;
            }
            else
                dataGridViewEx2.Rows[rowIndex].Cells[3].Tag = "1";

            // A newly picked product always starts in its first (package) unit.
            dataGridViewEx2.Rows[rowIndex].Cells[3].Value = val5;

            //仓库信息（采购）
            int floCol = 8;
            LoadCK(rowIndex, floCol);
            string val_temp = "";
            //跟随上一个
            if (rowIndex > 0)
            {
                val_temp = dataGridViewEx2.Rows[rowIndex - 1].Cells[floCol].Value == null ? "" : dataGridViewEx2.Rows[rowIndex - 1].Cells[floCol].Value.ToString();
            }
            //如果信息没有则使用INVI15的Default信息
            if (val_temp == "")
                val_temp = val10;
            for (int j = 0; j < ((DataGridViewComboBoxCell)Row.Cells[floCol]).Items.Count; j++)
            {
                if (val_temp == ((DataGridViewComboBoxCell)Row.Cells[floCol]).Items[j].ToString())
                {
                    dataGridViewEx2.Rows[rowIndex].Cells[floCol].Value = val_temp;
                }
            }
            dataGridViewEx2.Rows[rowIndex].Cells[9].Value = val9;
            // Column 9's Tag keeps the base price that the unit switch reads. Value and Tag start
            // equal because the row is in the package unit.
            dataGridViewEx2.Rows[rowIndex].Cells[9].Tag = val9;

            //需要清空当前载入的条码
            dataGridViewEx2.Rows[rowIndex].Cells[11].Value = "";
            dataGridViewEx2.Rows[rowIndex].Cells[12].Value = "";
            
            //检查是否赠品
            if (dataGridViewEx2[0, rowIndex].Tag != null)
            {
                if (dataGridViewEx2[0, rowIndex].Tag.ToString() == "GIFT")
                    dataGridViewEx2.SetIsGiftRow(rowIndex, 6, true, Color.FromArgb(234, 234, 234)); //限价列
            }

            ShowTotalInfo();

            return bFind;
        }

        private void SetGiftMode()
        {
            int rowCount = dataGridViewEx2.Rows.Count;
            for (int i = 0; i < rowCount; i++)
            {
                string str = dataGridViewEx2[0, i].Tag == null ? "" : dataGridViewEx2[0, i].Tag.ToString();
                if (str == "GIFT")
                    dataGridViewEx2.SetIsGiftRow(i, 6, true, Color.FromArgb(234, 234, 234)); //限价列
            }

            rowCount = dataGridViewEx3.Rows.Count;
            for (int i = 0; i < rowCount; i++)
            {
                string str = dataGridViewEx3[0, i].Tag == null ? "" : dataGridViewEx3[0, i].Tag.ToString();
                if (str == "GIFT")
                    dataGridViewEx3.SetIsGiftRow(i, 6, true, Color.FromArgb(234, 234, 234)); //限价列
            }
        }

        private bool GetSupplierInfo(string strID)
        {
            bool bFind = false;
            string strSQL = "";
            strSQL = string.Format("select MA001,MA002,MA003 FROM PURI01 WHERE MA023=0 AND MA001='{0}'", EscapeSql(strID));

            DataSet ds = m_context.m_IDataBase.GetDataSet(strSQL);
            string val1 = "";
            string val2 = "";
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                val1 = ds.Tables[0].Rows[0][1].ToString();
                val2 = ds.Tables[0].Rows[0][2].ToString();

                ds.Dispose();
                ds = null;
                bFind = true;
            }

            // The entered code is shown even when no supplier was found; only the name stays
            // empty.
            textBox1.Text = strID;
            textBox2.Text = val2;

            return bFind;
        }

        private void SelectSupplier()
        {
            string strSupplierID = textBox1.Text;

            //供应商选择器
            IPluginReturn ipr = m_context.evExcutePluginEx("PurPlugin", "SPL01", (int)PluginTypePara.sSelectMode, strSupplierID, "", "", "", "", "", "", "");
            if (ipr != null)
            {
                if (ipr.ResultOK)
                {
                    //显示选择的编码
                    string strShowID = ipr.ResultString1;
                    if (strShowID != "")
                    {
                        GetSupplierInfo(strShowID);
                       
                    }
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            SelectSupplier();
        }

        private void dataGridViewEx2_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dataGridViewEx1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

    }
}
