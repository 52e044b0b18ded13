/*
 * Loads the lines of one purchase document (PURI17 joined to INVI15 on the product code) into two
 * grids, dataGridViewEx2 and dataGridViewEx3, row for row, and lets the user edit dataGridViewEx2.
 * In that grid the user can pick products, switch between the main unit and the pack unit, and
 * type quantities and prices, and amounts and totals are recomputed on each change. The handlers
 * all rely on one column layout: 0 code, 3 unit combo, 4 quantity, 6 price, 7 amount, 8 warehouse
 * combo, 9 list price, 11 and 12 barcodes, 13 delete button. They also rely on cell Tags: the
 * column 0 Tag marks gift rows with "GIFT", the column 3 Tag holds the pack size, and the column 9
 * Tag holds the list price as loaded. dataGridViewEx2_EditingControlShowing attaches the
 * per-column edit handlers each time a cell enters edit mode, so those handlers only run after it.
 * Suppliers are chosen through a selector plugin and shown in textBox1 and textBox2.
 */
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
        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, so O'Neil
        /// becomes O''Neil, and turns null into an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 加载采购单
        /// </summary>
        /// <param name="strID"></param>
        private void LoadPURI17(string strID)
        {
            // Any exception inside the loop ends loading at that row; the rows already added stay,
            // and the steps after the outer catch still run.
            try
            {
                // Result columns by index: 0 TM003, 1 MB002, 2 MB003, 3 TM004, 4 TM005, 5 TM006, 6
                // TM007, 7 TM008, 8 TM010, 9 MB013, 10 TM011, 11 TM012, 12 TM013, 13 MB005, 14
                // MB006, 15 MB007, 16 MB008, 17 TM025. The loop below reads them by these indexes,
                // so the select list and the loop must change together.
                string SQLStr = string.Format("select TM003,MB002,MB003,TM004,TM005,TM006,TM007,TM008,TM010,MB013,TM011,TM012,TM013,MB005,MB006,MB007,MB008,TM025 FROM PURI17 LEFT JOIN INVI15 ON PURI17.TM003 = INVI15.MB001 where TM001='{0}' order by TM002 asc", EscapeSql(strID));

                DataSet ds = m_context.m_IDataBase.GetDataSet(SQLStr);
                // Returning here happens before auto-size is turned off, so both grids keep their
                // old rows and SetGiftMode is not called.
                if (ds == null) return;

                int iCount = ds.Tables[0].Rows.Count;

                // Both grids are cleared and filled together, so row i of each grid shows the same
                // document line.
                dataGridViewEx2.Rows.Clear();
                dataGridViewEx3.Rows.Clear();
                // Auto-size stays off while rows are filled and is turned back on after the outer
                // catch.
                dataGridViewEx2.EnabledAutoSizeMode(false);
                dataGridViewEx3.EnabledAutoSizeMode(false);

                string strOrderID, strOrderLine;

                for (int i = 0; i < iCount; i++ )
                {
                    int RowIndex = dataGridViewEx2.Rows.Add();
                    dataGridViewEx3.Rows.Add();
                    dataGridViewEx2[0, RowIndex].Value = ds.Tables[0].Rows[i][0].ToString();
                    // The column 0 Tag holds TM025; SetGiftMode and GetProductInfo compare it with
                    // "GIFT".
                    dataGridViewEx2[0, RowIndex].Tag = ds.Tables[0].Rows[i][17].ToString();
                    dataGridViewEx2[1, RowIndex].Value = ds.Tables[0].Rows[i][1].ToString();
                    dataGridViewEx2[2, RowIndex].Value = ds.Tables[0].Rows[i][2].ToString();
                    dataGridViewEx2[4, RowIndex].Value = ds.Tables[0].Rows[i][4].ToString();
                    dataGridViewEx2[5, RowIndex].Value = ds.Tables[0].Rows[i][5].ToString();
                    dataGridViewEx2[6, RowIndex].Value = ds.Tables[0].Rows[i][6].ToString();
                    dataGridViewEx2[7, RowIndex].Value = ds.Tables[0].Rows[i][7].ToString();
                    // Result columns 3, 8 and 9 are not copied straight across. The unit,
                    // warehouse and list price are set further down through combo matching and the
                    // price logic.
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
                    strOrderID = ds.Tables[0].Rows[i][11].ToString();
                    strOrderLine = ds.Tables[0].Rows[i][12].ToString();
                    // Columns 11 and 12 keep these two values until GetProductInfo replaces the
                    // product and blanks them.
                    dataGridViewEx2[11, RowIndex].Value = strOrderID;
                    dataGridViewEx2[12, RowIndex].Value = strOrderLine;
                    dataGridViewEx3[11, RowIndex].Value = strOrderID;
                    dataGridViewEx3[12, RowIndex].Value = strOrderLine;

                    string strMainUnit, strPackFlag, strPackUnit, strPackSize, strListPrice;
                    //包装规格1、2、3、公倍数、可用包装数
                    strMainUnit = ds.Tables[0].Rows[i][13].ToString();
                    // These are MB005, MB006, MB007 and MB008 of the product, and strListPrice is
                    // MB013.
                    strPackFlag = ds.Tables[0].Rows[i][14].ToString();
                    strPackUnit = ds.Tables[0].Rows[i][15].ToString();
                    strPackSize = ds.Tables[0].Rows[i][16].ToString();
                    strListPrice = ds.Tables[0].Rows[i][9].ToString();

                    //包规下拉
                    DataGridViewRow Row = dataGridViewEx2.Rows[RowIndex];
                    ((DataGridViewComboBoxCell)Row.Cells[3]).Items.Clear();
                    ((DataGridViewComboBoxCell)Row.Cells[3]).Items.Add(strMainUnit);
                    //中间一列
                    DataGridViewRow Row1 = dataGridViewEx3.Rows[RowIndex];
                    ((DataGridViewComboBoxCell)Row1.Cells[3]).Items.Clear();
                    ((DataGridViewComboBoxCell)Row1.Cells[3]).Items.Add(strMainUnit);

                    // A pack flag of "1" offers the pack unit as a second combo item and keeps the
                    // pack size in the column 3 Tag. Otherwise the Tag is "1", so the unit
                    // conversion in ComboBox_SelectedIndexChanged multiplies and divides by 1.
                    if (strPackFlag == "1")
                    {
                        ((DataGridViewComboBoxCell)Row.Cells[3]).Items.Add(strPackUnit);
                        dataGridViewEx2.Rows[RowIndex].Cells[3].Tag = strPackSize;

                        ((DataGridViewComboBoxCell)Row1.Cells[3]).Items.Add(strPackUnit);
                        dataGridViewEx3.Rows[RowIndex].Cells[3].Tag = strPackSize;
                    }
                    else
                    {
                        dataGridViewEx2.Rows[RowIndex].Cells[3].Tag = "1";
                        dataGridViewEx3.Rows[RowIndex].Cells[3].Tag = "1";
                    }

                    // Column 9 is the list price column that the price check and the unit
                    // conversion use.
                    int iDanJia = 9; //子计量
                    //包规值
                    string strUnit = ds.Tables[0].Rows[i][3].ToString();
                    // The stored unit is assigned only when it equals one of the combo items. A
                    // value outside its Items list is not valid for a DataGridViewComboBoxCell, so
                    // an unmatched unit leaves the cell empty.
                    for (int j = 0; j < ((DataGridViewComboBoxCell)Row.Cells[3]).Items.Count; j++)
                    {
                        if (strUnit == ((DataGridViewComboBoxCell)Row.Cells[3]).Items[j].ToString())
                        {
                            dataGridViewEx2.Rows[RowIndex].Cells[3].Value = strUnit;
                            dataGridViewEx3.Rows[RowIndex].Cells[3].Value = strUnit;
                        }
                    }

                    dataGridViewEx2[4, RowIndex].Value = ds.Tables[0].Rows[i][4].ToString();
                    // The Tag keeps MB013 as loaded even when the Value below is replaced by the
                    // per-unit price; ComboBox_SelectedIndexChanged reads this Tag.
                    dataGridViewEx2[iDanJia, RowIndex].Tag = strListPrice;
                    dataGridViewEx2[iDanJia, RowIndex].Value = strListPrice;

                    dataGridViewEx3[4, RowIndex].Value = ds.Tables[0].Rows[i][4].ToString();
                    dataGridViewEx3[iDanJia, RowIndex].Tag = strListPrice;
                    dataGridViewEx3[iDanJia, RowIndex].Value = strListPrice;

                    //计算价
                    double dListPrice;
                    int nPackSize;
                    // A stored unit equal to the second (base) unit, with a second unit present,
                    // means the line was saved in base units. The package price in strListPrice is then
                    // divided by the pack size, e.g. 18.00 / 12 shows 1.50. The undivided price
                    // stays in the Tag.
                    if (strPackUnit == strUnit && strPackFlag == "1")
                    {
                        // A list price or pack size that fails to parse throws to the outer catch
                        // and stops loading the remaining lines.
                        dListPrice = double.Parse(strListPrice, System.Globalization.NumberStyles.Number);
                        nPackSize = int.Parse(strPackSize, System.Globalization.NumberStyles.Number);
                        dataGridViewEx2[iDanJia, RowIndex].Value = string.Format("{0:f2}", dListPrice / nPackSize);
                        dataGridViewEx3[iDanJia, RowIndex].Value = string.Format("{0:f2}", dListPrice / nPackSize);
                    }

                    //仓库信息（采购）
                    int nWarehouseCol = 8;
                    // LoadCK is called for this row and the warehouse column before the combo
                    // items are searched.
                    LoadCK(RowIndex, nWarehouseCol);
                    // Result column 8 is TM010, the stored warehouse.
                    string strWarehouse = ds.Tables[0].Rows[RowIndex][nWarehouseCol].ToString();
                    // Each grid is matched against its own combo items; when nothing matches, that
                    // grid's warehouse cell stays empty.
                    for (int j = 0; j < ((DataGridViewComboBoxCell)Row.Cells[nWarehouseCol]).Items.Count; j++)
                    {
                        if (strWarehouse == ((DataGridViewComboBoxCell)Row.Cells[nWarehouseCol]).Items[j].ToString())
                        {
                            dataGridViewEx2.Rows[RowIndex].Cells[nWarehouseCol].Value = strWarehouse;
                        }
                    }
                    for (int j = 0; j < ((DataGridViewComboBoxCell)Row1.Cells[nWarehouseCol]).Items.Count; j++)
                    {
                        if (strWarehouse == ((DataGridViewComboBoxCell)Row1.Cells[nWarehouseCol]).Items[j].ToString())
                        {
                            dataGridViewEx3.Rows[RowIndex].Cells[nWarehouseCol].Value = strWarehouse;
                        }
                    }

                    //限价
                    int XianJia = 6;
                    // If the column 6 value is greater than the column 9 price (the divided price
                    // when the line is in the second unit), the row is painted red. For example,
                    // 1.60 against 1.50 turns it red.
                    double XJ_value = 0;
                    string strUnitPrice;
                    // A null cell or an unparsable number skips the check for this grid only,
                    // through the inner catch.
                    try
                    {
                        XJ_value = double.Parse(dataGridViewEx2[XianJia, RowIndex].Value.ToString(), System.Globalization.NumberStyles.Number);
                        strUnitPrice = dataGridViewEx2[iDanJia, RowIndex].Value.ToString();

                        if (XJ_value > double.Parse(strUnitPrice, System.Globalization.NumberStyles.Number))
                        {
                            dataGridViewEx2.SetRowsColor(i, Color.FromArgb(255, 0, 0));
                        }
                    }
                    catch
                    {
                    }

                    // The same check for dataGridViewEx3, so each grid is coloured from its own
                    // cells.
                    try
                    {
                        XJ_value = double.Parse(dataGridViewEx3[XianJia, RowIndex].Value.ToString(), System.Globalization.NumberStyles.Number);
                        strUnitPrice = dataGridViewEx3[iDanJia, RowIndex].Value.ToString();

                        if (XJ_value > double.Parse(strUnitPrice, System.Globalization.NumberStyles.Number))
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

            // These lines run after a full load and also after a swallowed exception, so the rows
            // that did load get auto-size and gift shading.
            dataGridViewEx2.EnabledAutoSizeMode(true);
            dataGridViewEx3.EnabledAutoSizeMode(true);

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
            // A null result leaves the purchaser list empty. Each MD002 value is added in MD001
            // order.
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
                // Only clicks on button columns of data rows are handled; a header click has
                // RowIndex -1.
                if (dataGridViewEx2.Columns[e.ColumnIndex] is DataGridViewButtonColumn && e.RowIndex > -1)
                {
                    #region "序号栏"
                    // The column 13 button deletes the line it is on.
                    if (e.ColumnIndex == 13)
                    {
                        if (!dataGridViewEx2.AllowUserToAddRows)
                        {
                            dataGridViewEx2.Rows.RemoveAt(e.RowIndex);
                        }
                        else
                        {
                            // With AllowUserToAddRows on, the last row is the uncommitted new row,
                            // which DataGridView does not let Rows.RemoveAt remove. Its cells are
                            // blanked instead, in every column except the last.
                            if (e.RowIndex == dataGridViewEx2.RowCount - 1)
                            {
                                for (int i = 0; i < dataGridViewEx2.ColumnCount - 1; i++)
                                    dataGridViewEx2[i, e.RowIndex].Value = "";
                            }
                            else
                            {
                                // Exceptions from the removal are swallowed by the catch below.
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

        /// <summary>
        /// Sets m_bComboChange when the unit drop-down closes. ComboBox_Enter, which is wired to
        /// the combo's Click, and a change of current cell both clear it.
        /// </summary>
        private void ComboBox_DropDownClosed(object sender, EventArgs e)
        {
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
            // Converts the current row between the main unit (item 0) and the second unit (item
            // 1), using the pack size kept in the column 3 Tag. It rescales the quantity and the
            // price in opposite directions and sets the column 9 list price for the chosen unit.
            string strListPrice = "";
            int currentRow = -1;
            int nListPriceCol = 9;//子计量自动计价
            int nQtyCol = 4;//数量
            int nPriceCol = 6;//含税单价
            string strQty = "";
            string strPrice = "";

            // True only when the chosen unit text differs from the cell's previous value; quantity
            // and price are written back only then.
            bool isValueChange = false;

            try
            {
                //包装单位
                ComboBox comboBox = sender as ComboBox;
                // The grid hands the same combo box to the warehouse column (8); only the unit
                // column is handled here.
                if (dataGridViewEx2.CurrentCell.ColumnIndex != 3) return;
                
                // Reading the cells below throws on null Values or a null Tag. The catch then
                // leaves the defaults, and only column 9 is written.
                currentRow = dataGridViewEx2.CurrentCell.RowIndex;
                int selectIndex = comboBox.SelectedIndex;
                
                //数量
                strQty = dataGridViewEx2[nQtyCol, currentRow].Value.ToString();
                //含税单价
                strPrice = dataGridViewEx2[nPriceCol, currentRow].Value.ToString();
                //获取隐含值Tag
                string strPackSize = dataGridViewEx2[3, currentRow].Tag.ToString();

                //插入值和原始值
                string strOldUnit = dataGridViewEx2[3, currentRow].Value.ToString();
                // The cell value is taken from the combo before the comparison, so the grid shows
                // the new unit even when nothing else changes.
                dataGridViewEx2[3, currentRow].Value = comboBox.Text;

                if (strOldUnit != comboBox.Text)
                {
                    isValueChange = true;
                }

                //value1:读取标准单价;value2:读取可用包装数量
                if (selectIndex == 0)
                {
                    // Main unit: column 9 shows the undivided Tag price. With pack size 12,
                    // quantity 25 becomes 2 because integer division truncates, and price 1.50
                    // becomes 18.00.
                    strListPrice = dataGridViewEx2[nListPriceCol, currentRow].Tag.ToString();
                    strQty = string.Format("{0}", int.Parse(strQty, System.Globalization.NumberStyles.Number) / int.Parse(strPackSize, System.Globalization.NumberStyles.Number));
                    strPrice = string.Format("{0:f2}", int.Parse(strPackSize, System.Globalization.NumberStyles.Number) * double.Parse(strPrice, System.Globalization.NumberStyles.Number));
                }
                else if (selectIndex == 1)
                {
                    // Second unit: with pack size 12, Tag 18.00 gives a list price of 1.50,
                    // quantity 2 becomes 24, and price 18.00 becomes 1.50. A parse failure partway
                    // keeps the strings computed so far, and those are still written back.
                    string strPackPrice = dataGridViewEx2[nListPriceCol, currentRow].Tag.ToString();
                    double dPackPrice = double.Parse(strPackPrice, System.Globalization.NumberStyles.Number);
                    int nPackSize = int.Parse(strPackSize, System.Globalization.NumberStyles.Number);
                    strListPrice = string.Format("{0:f2}", dPackPrice / nPackSize);
                    strQty = string.Format("{0}", int.Parse(strQty, System.Globalization.NumberStyles.Number) * int.Parse(strPackSize, System.Globalization.NumberStyles.Number));
                    strPrice = string.Format("{0:f2}", double.Parse(strPrice, System.Globalization.NumberStyles.Number) / int.Parse(strPackSize, System.Globalization.NumberStyles.Number));
                }
            }
            catch
            {
            }
            // Column 9 is written even when nothing parsed. In that case strListPrice stays empty and the
            // shown unit price is cleared.
            if (currentRow != -1)
            {
                dataGridViewEx2[nListPriceCol, currentRow].Value = strListPrice;
            }

            // The old quantity and price are kept when the same unit is picked again, so repeated
            // selection does not rescale them twice.
            if (isValueChange && currentRow != -1)
            {
                dataGridViewEx2[nQtyCol, currentRow].Value = strQty;
                dataGridViewEx2[nPriceCol, currentRow].Value = strPrice;
            }
        }

        /// <summary>
        /// The grid reuses editing controls across cells, so each handler is removed before it is
        /// added; this keeps a single subscription however often a cell is edited. Which handler is
        /// attached depends on the column that enters edit mode.
        /// </summary>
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
                    // The handlers are attached only when the cell really is a combo box cell,
                    // because e.Control is cast to ComboBox.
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

        /// <summary>
        /// Runs on each text change in the column 0 editor. A null quantity becomes "0", then the
        /// typed text is looked up as a product code or barcode.
        /// </summary>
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
            // Counts the data rows, sums the integer quantities and sums the amounts of
            // dataGridViewEx2 into three text boxes.
            string strQty = "";
            string strAmount = "";

            //数量统计
            int intCountValue = 0;
            //金额统计
            double doubleTotalValue = 0;
            int iRowCount = 0;

            try
            {
                iRowCount = dataGridViewEx2.Rows.Count;
                // The new-row placeholder is left out of the count and the sums.
                if (dataGridViewEx2.AllowUserToAddRows) iRowCount--;
                for (int i = 0; i < iRowCount; i++)
                {
                    // EditedFormattedValue includes text still being typed in the quantity cell,
                    // so totals follow the editor before the edit is committed.
                    strQty = dataGridViewEx2[4, i].EditedFormattedValue.ToString();
                    strAmount = dataGridViewEx2[7, i].Value.ToString();

                    try
                    {
                        // A quantity that int.Parse rejects adds nothing; only that value is
                        // skipped.
                        intCountValue += int.Parse(strQty, System.Globalization.NumberStyles.Number);
                    }
                    catch
                    {
                    }
                    try
                    {
                        doubleTotalValue += double.Parse(strAmount, System.Globalization.NumberStyles.Number);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            // A null amount cell throws to the outer catch, which ends the loop, but the totals
            // gathered so far are still shown. For example, rows with quantities 2 and 3 and
            // amounts 3.00 and 4.50 show 2, 5 and 7.50.
            textBox9.Text = iRowCount.ToString();
            textBox6.Text = intCountValue.ToString();
            textBox7.Text = string.Format("{0:f2}", doubleTotalValue);
        }

        /// <summary>
        /// 计算_数量改变
        /// </summary>
        public void DataGridViewNumEdit4_TextChanged(int rowIndex, string strTextValue, System.EventArgs e)
        {
            // Amount is the column 6 price times the quantity being typed: with price 1.50, typing
            // 3 gives 4.50. A parse failure leaves an empty string, which clears the amount.
            string strPrice = Convert.ToString(dataGridViewEx2[6, rowIndex].Value);
            string strAmount = "";
            try
            {
                strAmount = string.Format("{0:f2}", double.Parse(strPrice, System.Globalization.NumberStyles.Number) * int.Parse(strTextValue, System.Globalization.NumberStyles.Number));
            }
            catch
            {
            }
            dataGridViewEx2[7, rowIndex].Value = strAmount;
            //显示统计信息
            ShowTotalInfo();
        }

        /// <summary>
        /// 计算_单价改变
        /// </summary>
        public void DataGridViewNumEdit6_TextChanged(int rowIndex, string strTextValue, System.EventArgs e)
        {
            // Amount is the price being typed times the column 4 quantity: typing 1.50 with
            // quantity 4 gives 6.00.
            string strQty = Convert.ToString(dataGridViewEx2[4, rowIndex].Value);
            string strListPrice = Convert.ToString(dataGridViewEx2[9, rowIndex].Value);
            string strAmount = "";
            
            double dPrice = 0;

            try
            {
                dPrice = double.Parse(strTextValue, System.Globalization.NumberStyles.Number);
                strAmount = string.Format("{0:f2}", dPrice * int.Parse(strQty, System.Globalization.NumberStyles.Number));
                // The row is red when the typed price exceeds the column 9 list price, for example
                // 1.60 against 1.50, and gets its default colour back otherwise. If the list price
                // does not parse, the amount is already computed but the colour is left as it was.
                if (dPrice > double.Parse(strListPrice, System.Globalization.NumberStyles.Number))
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
            dataGridViewEx2[7, rowIndex].Value = strAmount;
            

            //显示统计信息
            ShowTotalInfo();
        }

        public void DataGridViewEditButton_Click(int rowIndex, string strTextValue, System.EventArgs e)
        {
            // Opens the SPT01 selector from InvPlugin in select mode, seeded with the text in the
            // cell. ResultString1 carries the chosen codes separated by ';'.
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
                        // The first code fills the row whose button was clicked; each further code
                        // gets a new row from Rows.Add.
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
                            // An empty quantity starts at "0" so GetProductInfo can compute an
                            // amount of 0.00 and the row is counted in totals.
                            if (Convert.ToString(dataGridViewEx2.Rows[rowIndex].Cells[4].Value) == "")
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
            // Looks up an active product (MB023=0) and fills the row from its first match. It
            // returns false when the name is unchanged or nothing was found.
            bool bFind = false;
            string strSQL = "";
            // Codes longer than five characters are also matched against MB009, which lets a
            // scanned barcode find the product; shorter codes match MB001 only.
            if(strID.Length > 5)
                strSQL = string.Format("select MB001,MB002,MB003,MB004,MB005,MB006,MB007,MB008,MB013,MB018,MB016 FROM INVI15 WHERE MB023=0 AND (MB001='{0}' or MB009='{1}')", EscapeSql(strID), EscapeSql(strID));
            else
                strSQL = string.Format("select MB001,MB002,MB003,MB004,MB005,MB006,MB007,MB008,MB013,MB018,MB016 FROM INVI15 WHERE MB023=0 AND MB001='{0}'", EscapeSql(strID));
            
            DataSet ds = m_context.m_IDataBase.GetDataSet(strSQL);
            string strCode = "";
            string strName = "";
            string strSpec = "";
            string strQuickCode = "";
            string strMainUnit = "";
            string strPackFlag = "";
            string strPackUnit = "";
            string strPackSize = "";
            string strListPrice = "";
            string strDefaultWarehouse = "";
            string strPurchasePrice = "";
            // Only the first result row is used when several products match.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                strCode = ds.Tables[0].Rows[0][0].ToString();
                strName = ds.Tables[0].Rows[0][1].ToString();
                strSpec = ds.Tables[0].Rows[0][2].ToString();
                strQuickCode = ds.Tables[0].Rows[0][3].ToString();
                strMainUnit = ds.Tables[0].Rows[0][4].ToString();
                strPackFlag = ds.Tables[0].Rows[0][5].ToString();
                strPackUnit = ds.Tables[0].Rows[0][6].ToString();
                strPackSize = ds.Tables[0].Rows[0][7].ToString();
                strListPrice = ds.Tables[0].Rows[0][8].ToString();
                strDefaultWarehouse = ds.Tables[0].Rows[0][9].ToString();
                strPurchasePrice = ds.Tables[0].Rows[0][10].ToString();

                ds.Dispose();
                ds = null;
                bFind = true;

                dataGridViewEx2.EndEditOfNewRow(rowIndex);
                // 替换原始编码，可能是条码
                dataGridViewEx2[0, rowIndex].Value = strCode;
            }

            //判断选择的产品是否和现有产品是同一个产品
            string strOldName = dataGridViewEx2.Rows[rowIndex].Cells[1].Value == null ? "" : dataGridViewEx2.Rows[rowIndex].Cells[1].Value.ToString();
            // When the found name matches the current one, the row is left unchanged and false is
            // returned, so re-entering the same product keeps the edited quantity, price and
            // warehouse. When no product is found, strName is empty and a row with an empty name is
            // also left as it is.
            if (strName == strOldName)
            {
                return false;
            }

            // With no match and a non-empty old name, the row is still rewritten: name and spec
            // become empty, the price becomes 0 and the amount 0.00.
            dataGridViewEx2[1, rowIndex].Value = strName;
            dataGridViewEx2[2, rowIndex].Value = strSpec;
            string strQty = Convert.ToString(dataGridViewEx2[4, rowIndex].Value);
            if (strQty == "")
                strQty = "0";
            // Empty prices become "0" so the parses below do not throw.
            if (strPurchasePrice == "")
                strPurchasePrice = "0";
            if (strListPrice == "")
                strListPrice = "0";

            dataGridViewEx2[6, rowIndex].Value = strPurchasePrice;
            // A quantity that int.Parse rejects throws out of this method before the unit,
            // warehouse and list price cells are set.
            dataGridViewEx2[7, rowIndex].Value = string.Format("{0:f2}", double.Parse(strPurchasePrice, System.Globalization.NumberStyles.Number) * int.Parse(strQty, System.Globalization.NumberStyles.Number));

            DataGridViewRow Row = dataGridViewEx2.Rows[rowIndex];
            ((DataGridViewComboBoxCell)Row.Cells[3]).Items.Clear();
            ((DataGridViewComboBoxCell)Row.Cells[3]).Items.Add(strMainUnit);

            // As in LoadPURI17, the pack unit is offered only when the pack flag is "1". Otherwise
            // the pack size Tag is "1".
            if (strPackFlag == "1")
            {
                ((DataGridViewComboBoxCell)Row.Cells[3]).Items.Add(strPackUnit);
                dataGridViewEx2.Rows[rowIndex].Cells[3].Tag = strPackSize;
            }
            else
                dataGridViewEx2.Rows[rowIndex].Cells[3].Tag = "1";

            // A replaced product always starts in its main unit, so column 9 shows the undivided
            // MB013 price.
            dataGridViewEx2.Rows[rowIndex].Cells[3].Value = strMainUnit;

            //仓库信息（采购）
            int nWarehouseCol = 8;
            LoadCK(rowIndex, nWarehouseCol);
            string strWarehouse = "";
            //跟随上一个
            if (rowIndex > 0)
            {
                // The warehouse follows the row above. MB018 is used only for the first row or
                // when the row above has none.
                strWarehouse = dataGridViewEx2.Rows[rowIndex - 1].Cells[nWarehouseCol].Value == null ? "" : dataGridViewEx2.Rows[rowIndex - 1].Cells[nWarehouseCol].Value.ToString();
            }
            //如果信息没有则使用INVI15的Default信息
            if (strWarehouse == "")
                strWarehouse = strDefaultWarehouse;
            // The warehouse is assigned only when it is one of this row's combo items; otherwise
            // the cell keeps its current value.
            for (int j = 0; j < ((DataGridViewComboBoxCell)Row.Cells[nWarehouseCol]).Items.Count; j++)
            {
                if (strWarehouse == ((DataGridViewComboBoxCell)Row.Cells[nWarehouseCol]).Items[j].ToString())
                {
                    dataGridViewEx2.Rows[rowIndex].Cells[nWarehouseCol].Value = strWarehouse;
                }
            }
            // Value and Tag both get the list price, matching the main unit chosen above;
            // ComboBox_SelectedIndexChanged later divides the Tag for the second unit.
            dataGridViewEx2.Rows[rowIndex].Cells[9].Value = strListPrice;
            dataGridViewEx2.Rows[rowIndex].Cells[9].Tag = strListPrice;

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

            // Reaching this line with bFind false means a lookup miss that blanked a row with a
            // non-empty name.
            return bFind;
        }

        private void SetGiftMode()
        {
            // Shades every row of both grids whose column 0 Tag is "GIFT", using column 6 and a
            // light grey. The loops run over all rows, including a new-row placeholder, whose null
            // Tag counts as "".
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
            // Looks up an active supplier (MA023=0) by MA001 and shows its MA003 name in textBox2.
            // It returns whether a supplier was found.
            bool bFind = false;
            string strSQL = "";
            strSQL = string.Format("select MA001,MA002,MA003 FROM PURI01 WHERE MA023=0 AND MA001='{0}'", EscapeSql(strID));

            DataSet ds = m_context.m_IDataBase.GetDataSet(strSQL);
            string strShortName = "";
            string strName = "";
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                strShortName = ds.Tables[0].Rows[0][1].ToString();
                strName = ds.Tables[0].Rows[0][2].ToString();

                ds.Dispose();
                ds = null;
                bFind = true;
            }

            // Both text boxes are written even on a miss, so an unknown code clears the shown
            // name.
            textBox1.Text = strID;
            textBox2.Text = strName;

            return bFind;
        }

        private void SelectSupplier()
        {
            // The selector opens seeded with the current supplier code. A cancelled selection or
            // an empty result leaves both text boxes as they are.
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
