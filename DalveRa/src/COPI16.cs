/*
 * Drives a sales-document form whose line grid can be loaded from an order, repriced and walked
 * with the Enter key, and whose header can be approved, unapproved or voided. The toolbar handlers
 * call Verity. Verity checks for returns and payment, loads the points rate into m_IntegralPerRMB
 * and opens one database transaction. Inside it, VerifyData adjusts INVI99 stock, COPI08 order
 * quantities and COPI01 points, and then the COPI16 status is written. AddFromCopid fills the grid
 * from COPI08, subtracting the quantities InCop10Number finds on other non-voided documents. The
 * m_dataGridViewFocused flag is shared by ProcessCmdKey and the mouse handlers.
 */
namespace DalveRa
{
    using ERP.Plugins;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using UILibrary.DataGridViewEx;
    using UILibrary.SkinForm;
    using UILibrary.WinControls;

    public partial class COPI16 : VistaSkinForm
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example,
        /// O'Neil becomes O''Neil. A null value becomes an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return (value == null) ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Reprices every data row of dataGridViewEx2 from its list price in column 9, scaled by
        /// the percentage held in textBox2.Tag. It writes the unit price to column 6 and the line
        /// amount to column 7, then refreshes the totals. Example: a tag of 85, a list price of 20
        /// and a quantity of 3 give 17.00 and 51.00.
        /// </summary>
        private void ChangePrices()
        {
            double dRate;
            // A missing or empty tag means 100 percent, which leaves prices at list. A non-numeric
            // tag makes double.Parse throw, and nothing in this method catches it.
            string strRate = (this.textBox2.Tag == null) ? "100" : this.textBox2.Tag.ToString();
            if (strRate == "")
            {
                strRate = "100";
            }
            // Turns the percentage into a factor; for example, "85" becomes 0.85.
            dRate = double.Parse(strRate, System.Globalization.NumberStyles.Number) / 100.0;
            int nRowCount = this.dataGridViewEx2.Rows.Count;
            // When adding rows is allowed, the trailing new-row placeholder holds no data, so it
            // is left out of the count.
            if (this.dataGridViewEx2.AllowUserToAddRows)
            {
                nRowCount--;
            }
            // Moves the current cell to row 0, column 1 before the values are rewritten. This is
            // skipped on an empty grid, where that cell does not exist.
            if (nRowCount > 0)
            {
                this.dataGridViewEx2.SetCurrentCell(0, 1);
            }
            for (int i = 0; i < nRowCount; i++)
            {
                string strTag = (this.dataGridViewEx2[0, i].Tag == null) ? "" : this.dataGridViewEx2[0, i].Tag.ToString();
                string strListPrice = Convert.ToString(this.dataGridViewEx2.Rows[i].Cells[9].Value);
                if (strListPrice == "")
                {
                    strListPrice = "0";
                }

                // A line whose column-0 tag is GIFT is priced at zero whatever its list price, so
                // both its unit price and its amount become 0.00.
                if (strTag == "GIFT")
                {
                    strListPrice = "0.00";
                }
                this.dataGridViewEx2.Rows[i].Cells[6].Value = string.Format("{0:f2}", double.Parse(strListPrice, System.Globalization.NumberStyles.Number) * dRate);
                string strQty = Convert.ToString(this.dataGridViewEx2.Rows[i].Cells[4].Value);
                if (strQty == "")
                {
                    strQty = "0";
                }
                // The amount is computed from the list price and rate again rather than read back
                // from the formatted column 6, so the unit price is not rounded first. A
                // fractional quantity such as 1.5 in column 4 makes int.Parse throw.
                this.dataGridViewEx2.Rows[i].Cells[7].Value = string.Format("{0:f2}", int.Parse(strQty, System.Globalization.NumberStyles.Number) * double.Parse(strListPrice, System.Globalization.NumberStyles.Number) * dRate);
            }
            this.ShowTotalInfo();
        }

        /// <summary>
        /// Flags as gift rows, in both dataGridViewEx2 and dataGridViewEx3, each row whose column-0
        /// tag is GIFT, passing column 6 and a light grey colour to SetIsGiftRow. SetIsGiftRow is
        /// only ever called with true here, so rows without the tag are left untouched.
        /// </summary>
        private void SetGiftMode()
        {
            int nRowCount = this.dataGridViewEx2.Rows.Count;
            for (int i = 0; i < nRowCount; i++)
            {
                string strTag = (this.dataGridViewEx2[0, i].Tag == null) ? "" : this.dataGridViewEx2[0, i].Tag.ToString();
                if (strTag == "GIFT")
                {
                    this.dataGridViewEx2.SetIsGiftRow(i, 6, true, Color.FromArgb(234, 234, 234));
                }
            }
            nRowCount = this.dataGridViewEx3.Rows.Count;
            for (int j = 0; j < nRowCount; j++)
            {
                string strTag = (this.dataGridViewEx3[0, j].Tag == null) ? "" : this.dataGridViewEx3[0, j].Tag.ToString();
                if (strTag == "GIFT")
                {
                    this.dataGridViewEx3.SetIsGiftRow(j, 6, true, Color.FromArgb(234, 234, 234));
                }
            }
        }

        /// <summary>
        /// Opens the SPL01 selection plugin seeded with the text in textBox1. Only when the plugin
        /// reports success with a non-empty code in ResultString1 is that customer loaded through
        /// GetCustomInfo. A null result or a failed one leaves the form unchanged.
        /// </summary>
        private void SelectCustom()
        {
            IPluginReturn rtn = this.m_context.evExcutePluginEx("CopPlugin", "SPL01", (int)PluginTypePara.sSelectMode, this.textBox1.Text, "", "", "", "", "", "", "");
            if ((rtn != null) && rtn.ResultOK)
            {
                string strCus = rtn.ResultString1;
                if (!(strCus == ""))
                {
                    this.GetCustomInfo(strCus);
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.SelectCustom();
        }

        private void dataGridViewEx2_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dataGridViewEx1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Turns Enter into field-to-field navigation: textBox0, textBox1, comboBoxEx2, textBox3,
        /// then into the line grid. In the grid it steps through columns 0, 3, 4, 6 and 8 and then
        /// wraps to column 0 of the next row. Once inside the try, Enter returns true and is
        /// consumed. Any other key goes to the base handler, and so does Enter when navigation
        /// throws.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                if (keyData == Keys.Return)
                {
                    if (this.textBox0.Focused)
                    {
                        this.textBox1.Focus();
                    }
                    else if (this.textBox1.Focused)
                    {
                        // While textBox2 is empty, Enter in the customer code box opens the
                        // customer picker instead of moving on.
                        if (this.textBox2.Text == "")
                        {
                            this.SelectCustom();
                        }
                        else
                        {
                            this.comboBoxEx2.Focus();
                        }
                    }
                    else if (this.comboBoxEx2.Focused)
                    {
                        this.textBox3.Focus();
                    }
                    else if (this.textBox3.Focused)
                    {
                        // The flag is set here because the grid branch below only runs while
                        // m_dataGridViewFocused is true. The mouse handlers also set and clear it.
                        this.m_dataGridViewFocused = true;
                        this.dataGridViewEx2.Focus();
                    }
                    else if (this.m_dataGridViewFocused && (this.dataGridViewEx2.CurrentRow != null) && (this.dataGridViewEx2.CurrentCell != null))
                    {
                        int currentRowIndex = this.dataGridViewEx2.CurrentRow.Index;
                        int columnIndex = this.dataGridViewEx2.CurrentCell.ColumnIndex;
                        if (currentRowIndex >= 0)
                        {
                            // In column 0, a row that already has a name in column 1 jumps to the
                            // unit column 3. Otherwise the edit-button routine runs for the code
                            // typed in column 0. A null column-0 value makes this throw; the catch
                            // absorbs it and Enter then goes to the base handler.
                            if (columnIndex == 0)
                            {
                                if ((this.dataGridViewEx2[1, currentRowIndex].Value != null) && !(this.dataGridViewEx2[1, currentRowIndex].Value.ToString() == ""))
                                {
                                    this.dataGridViewEx2.CurrentCell = this.dataGridViewEx2.Rows[currentRowIndex].Cells[3];
                                }
                                else
                                {
                                    this.DataGridViewEditButton_Click(currentRowIndex, this.dataGridViewEx2[0, currentRowIndex].Value.ToString(), null);
                                }
                            }
                            else if (columnIndex == 3)
                            {
                                this.dataGridViewEx2.CurrentCell = this.dataGridViewEx2.Rows[currentRowIndex].Cells[4];
                            }
                            else if (columnIndex == 4)
                            {
                                this.dataGridViewEx2.CurrentCell = this.dataGridViewEx2.Rows[currentRowIndex].Cells[6];
                            }
                            else if (columnIndex == 6)
                            {
                                this.dataGridViewEx2.CurrentCell = this.dataGridViewEx2.Rows[currentRowIndex].Cells[8];
                            }
                            else if ((columnIndex == 8) && (currentRowIndex < (this.dataGridViewEx2.RowCount - 1)))
                            {
                                this.dataGridViewEx2.CurrentCell = this.dataGridViewEx2.Rows[currentRowIndex + 1].Cells[0];
                            }
                        }
                    }
                    return true;
                }
            }
            catch
            {
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void dataGridViewEx2_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the grid with the mouse clears the flag. Enter then stops walking grid
            // columns until the mouse returns or focus comes back through textBox3.
            this.m_dataGridViewFocused = false;
        }

        private void dataGridViewEx2_MouseEnter(object sender, EventArgs e)
        {
            this.m_dataGridViewFocused = true;
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Runs GetCustomInfo on every text change, so typing a code triggers one lookup per
            // keystroke, partial codes included.
            this.GetCustomInfo(this.textBox1.Text);
        }
        /// <summary>
        /// Looks up a user code in ADMI03 and returns the first column of the first row. It returns
        /// an empty string when the query gives null or no rows.
        /// </summary>
        private string GetPersionName(string Id)
        {
            string cmdText = string.Format("select MD002 from ADMI03 where MD001='{0}'", EscapeSqlLiteral(Id));
            DataSet dataSet = this.m_context.m_IDataBase.GetDataSet(cmdText);
            string strName = "";
            if ((dataSet != null) && (dataSet.Tables[0].Rows.Count > 0))
            {
                strName = dataSet.Tables[0].Rows[0][0].ToString();
                dataSet.Dispose();
                dataSet = null;
            }
            return strName;
        }

        /// <summary>
        /// Reads the points rate from the first column of the INTEGRAL row in SystemInfo, treating
        /// an empty value as 0. It returns 0 when there is no context, no dataset or no row. Any
        /// exception, such as a non-integer value, is shown in a message box and 0 is returned.
        /// </summary>
        private int GetIntegral()
        {
            string sql = "select N_0001,N_0002 from SystemInfo where S_CLASS='INTEGRAL'";
            int nPointsRate = 0;
            if (this.m_context == null)
            {
                return 0;
            }
            if (sql != "")
            {
                try
                {
                    DataSet dataSet = this.m_context.m_IDataBase.GetDataSet(sql);
                    if (dataSet == null)
                    {
                        return 0;
                    }
                    int nRowCount = dataSet.Tables[0].Rows.Count;
                    if (nRowCount > 0)
                    {
                        string strRate = dataSet.Tables[0].Rows[0][0].ToString();
                        if (strRate == "")
                        {
                            strRate = "0";
                        }
                        nPointsRate = int.Parse(strRate, System.Globalization.NumberStyles.Number);
                    }
                    dataSet.Dispose();
                    dataSet = null;
                }
                catch (Exception exception)
                {
                    this.m_context.MessageBoxEx(exception.ToString(), "", "0");
                }
            }
            return nPointsRate;
        }

        /// <summary>
        /// Applies the stock and order effects of document strID, one COPI17 line at a time, inside
        /// the caller's transaction TransID. It returns 1 on success or 0 at the first failure and
        /// leaves the rollback to the caller. With bAdd true it adds quantity and amount to INVI99,
        /// lowers COPI08.TD006, writes MB022 and removes points. With bAdd false it makes the
        /// opposite stock, order and points changes. m_IntegralPerRMB must already be set.
        /// </summary>
        private int VerifyData(string strID, int TransID, bool bAdd)
        {
            int nResult = 0;
            try
            {
                // The loop reads columns by position, so reordering this select list breaks it.
                // The positions are: 3 unit, 4 quantity, 6 price, 7 amount, 8 warehouse, 11 and 12
                // order number and line, 13 to 16 main unit, pack flag, pack unit and factor, and
                // 17 the value written to MB022.
                string sql = string.Format("select TM003,MB002,MB003,TM004,TM005,TM006,TM007,TM008,TM010,MB013,TM011,TM012,TM013,MB005,MB006,MB007,MB008,TM023 FROM COPI17 LEFT JOIN INVI15 ON COPI17.TM003 = INVI15.MB001 where TM001='{0}' order by TM002 asc", EscapeSqlLiteral(strID));
                DataSet dataSet = this.m_context.m_IDataBase.GetDataSet(sql, TransID);
                if (dataSet == null)
                {
                    return 0;
                }
                int nRowCount = dataSet.Tables[0].Rows.Count;
                int nPackFlag = 0;
                int nQty = 0;
                int nFactor = 0;
                double dPrice = 0.0;
                double dTotalAmount = 0.0;
                string strStockUnit = "";
                string strToday = string.Format("{0:0000}-{1:00}-{2:00}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                string strItemID = "";
                int i = 0;
                while (i < nRowCount)
                {
                    strItemID = dataSet.Tables[0].Rows[i][0].ToString();
                    string strUnit = dataSet.Tables[0].Rows[i][3].ToString();
                    string strQty = dataSet.Tables[0].Rows[i][4].ToString();
                    string strPrice = dataSet.Tables[0].Rows[i][6].ToString();
                    string strAmount = dataSet.Tables[0].Rows[i][7].ToString();
                    string strWarehouse = dataSet.Tables[0].Rows[i][8].ToString();
                    string strOrderID = dataSet.Tables[0].Rows[i][11].ToString();
                    string strOrderLine = dataSet.Tables[0].Rows[i][12].ToString();
                    string strMainUnit = dataSet.Tables[0].Rows[i][13].ToString();
                    string strPackFlag = dataSet.Tables[0].Rows[i][14].ToString();
                    string strPackUnit = dataSet.Tables[0].Rows[i][15].ToString();
                    string strFactor = dataSet.Tables[0].Rows[i][16].ToString();
                    string strMB022 = dataSet.Tables[0].Rows[i][17].ToString();
                    strStockUnit = strUnit;
                    // Pack flag, quantity, factor and price must all parse. An empty value, such
                    // as one from an item with no INVI15 match in the left join, throws; the outer
                    // catch absorbs it and 0 is returned.
                    nPackFlag = int.Parse(strPackFlag, System.Globalization.NumberStyles.Number);
                    nQty = int.Parse(strQty, System.Globalization.NumberStyles.Number);
                    nFactor = int.Parse(strFactor, System.Globalization.NumberStyles.Number);
                    dPrice = double.Parse(strPrice, System.Globalization.NumberStyles.Number);
                    if (strAmount == "")
                    {
                        strAmount = "0";
                    }
                    dTotalAmount += double.Parse(strAmount, System.Globalization.NumberStyles.Number);
                    // A packed item entered in its main unit is converted, and its stock row is
                    // matched under the pack unit. For example, 2 in the main unit with factor 12
                    // becomes 24 against the pack unit.
                    if ((strMainUnit == strUnit) && (strPackFlag == "1"))
                    {
                        nQty *= nFactor;
                        strStockUnit = strPackUnit;
                    }
                    else
                    {
                        dPrice *= nFactor;
                    }
                    string strSql = "";
                    if (bAdd)
                    {
                        // Each statement matches one INVI99 row by item, warehouse and stock unit.
                        // The amount is inserted as the line's own text, with empty text turned
                        // into 0 above.
                        strSql = string.Format("update INVI99 set MC003=MC003+{0},MC004=MC004+{1},MC006='{2}' where MC001='{3}' and MC002='{4}' and MC005='{5}'", new object[] { nQty, strAmount, strToday, EscapeSqlLiteral(strItemID), EscapeSqlLiteral(strWarehouse), EscapeSqlLiteral(strStockUnit) });
                    }
                    else
                    {
                        strSql = string.Format("update INVI99 set MC003=MC003-{0},MC004=MC004-{1},MC006='{2}' where MC001='{3}' and MC002='{4}' and MC005='{5}'", new object[] { nQty, strAmount, strToday, EscapeSqlLiteral(strItemID), EscapeSqlLiteral(strWarehouse), EscapeSqlLiteral(strStockUnit) });
                    }
                    // If the update touches no row, for example because no INVI99 record exists
                    // for that item, warehouse and unit, the whole document fails.
                    if (this.m_context.m_IDataBase.ExecuteNonquery(strSql, TransID) <= 0)
                    {
                        return 0;
                    }
                    // A line tied to an order line needs that order to have at least one COPI07
                    // row whose TC008 is Y. Otherwise a message is shown and the document fails.
                    if ((strOrderID != "") && (strOrderLine != ""))
                    {
                        string strCountSql = string.Format("select count(TC008) from COPI07 where TC001='{0}' and TC008='Y'", EscapeSqlLiteral(strOrderID));
                        int recordCount = this.m_context.m_IDataBase.GetRecordCount(strCountSql, TransID);
                        if (recordCount <= 0)
                        {
                            this.m_context.MessageBoxEx("更新已出数量失败,销售订单不存在或者未审核,销售订单号为:" + strOrderID, "", "0");
                            return 0;
                        }
                        // TD006 moves opposite to the stock, using the converted quantity: bAdd
                        // false raises it by nQty and bAdd true lowers it. An order line that does
                        // not parse as a number throws into the outer catch.
                        if (!bAdd)
                        {
                            strSql = string.Format("update COPI08 set TD006=TD006+{0} where TD001='{1}' and TD002={2}", nQty, EscapeSqlLiteral(strOrderID), long.Parse(strOrderLine, System.Globalization.NumberStyles.Number));
                        }
                        else
                        {
                            strSql = string.Format("update COPI08 set TD006=TD006-{0} where TD001='{1}' and TD002={2}", nQty, EscapeSqlLiteral(strOrderID), long.Parse(strOrderLine, System.Globalization.NumberStyles.Number));
                        }
                        if (this.m_context.m_IDataBase.ExecuteNonquery(strSql, TransID) <= 0)
                        {
                            this.m_context.MessageBoxEx("更新已出数量失败,销售订单号:" + strOrderID + "-" + strOrderLine, "", "0");
                            return 0;
                        }
                    }
                    // The MB022 update runs only when bAdd is true. Its row count is ignored, so
                    // it never fails the document.
                    if (bAdd)
                    {
                        string strItemSql = string.Format("UPDATE INVI15 set MB022='{0}' where MB001='{1}'", EscapeSqlLiteral(strMB022), EscapeSqlLiteral(strItemID));
                        if (this.m_context.m_IDataBase.ExecuteNonquery(strItemSql, TransID) <= 0)
                        {
                        }
                    }
                    i++;
                }
                // Points are the whole part of the summed line amounts divided by
                // m_IntegralPerRMB, using integer division. For example, amounts totalling 250.70
                // with a rate of 10 give 25 points; a rate of 0 gives none.
                int nPoints = 0;
                if (this.m_IntegralPerRMB != 0)
                {
                    nPoints = ((int)dTotalAmount) / this.m_IntegralPerRMB;
                }
                if (nPoints > 0)
                {
                    string strPointsSql = "";
                    // Only the textBox1 customer row with MA015 equal to 1 changes. The row count
                    // is ignored, so a missing customer does not fail the document. With bAdd
                    // false, MA014 is also stamped with today's date.
                    if (!bAdd)
                    {
                        strPointsSql = string.Format("UPDATE COPI01 set MA013=MA013+{0},MA014='{1}' where MA001='{2}' AND MA015=1", nPoints, string.Format("{0:0000}-{1:00}-{2:00}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day), EscapeSqlLiteral(this.textBox1.Text));
                    }
                    else
                    {
                        strPointsSql = string.Format("UPDATE COPI01 set MA013=MA013-{0} where MA001='{1}'  AND MA015=1 ", nPoints, EscapeSqlLiteral(this.textBox1.Text));
                    }
                    if (this.m_context.m_IDataBase.ExecuteNonquery(strPointsSql, TransID) <= 0)
                    {
                    }
                }
                dataSet.Dispose();
                dataSet = null;
                // Any exception before this point, including a parse error, leaves nResult at 0.
                nResult = 1;
            }
            catch
            {
            }
            return nResult;
        }

        /// <summary>
        /// Returns 1 when a line of the document has a positive TM006, 2 when a line has TM018
        /// equal to Y, and 0 otherwise or when the query gives null. Rows are checked in result
        /// order, so the first matching row decides. A value that fails to parse keeps the previous
        /// row's value, which cannot be positive at that point.
        /// </summary>
        private int IsHadCopGoodsReturn(string strID)
        {
            string sql = string.Format("select TM006,TM018 FROM COPI17 where TM001='{0}'", EscapeSqlLiteral(strID));
            DataSet dataSet = this.m_context.m_IDataBase.GetDataSet(sql);
            if (dataSet == null)
            {
                return 0;
            }
            int nReturnedQty = 0;
            for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
            {
                string strReturnedQty = dataSet.Tables[0].Rows[i][0].ToString();
                string strPaid = dataSet.Tables[0].Rows[i][1].ToString();
                try
                {
                    nReturnedQty = int.Parse(strReturnedQty, System.Globalization.NumberStyles.Number);
                }
                catch
                {
                }
                if (nReturnedQty > 0)
                {
                    return 1;
                }
                if (strPaid == "Y")
                {
                    return 2;
                }
            }
            return 0;
        }

        /// <summary>
        /// Sets document strID to Y for type 0, N for type 1 or V for type 2, applying the stock
        /// effects in one transaction. Type 1 is refused when IsHadCopGoodsReturn reports a return
        /// or a payment. Type 0 calls VerifyData with bAdd false and type 1 with bAdd true. Type 2
        /// calls it only when the grid status in column 8 is Y, so voiding an unapproved document
        /// changes no stock.
        /// </summary>
        private void Verity(string strID, int type)
        {
            if (!(strID == ""))
            {
                // dataGridViewEx1 must have a current row. Its columns 8, 9 and 10 are updated
                // after success.
                int currentRowIndex = this.dataGridViewEx1.CurrentRow.Index;
                string strPreviousStatus = "";
                string strStatus = "";
                if (type == 0)
                {
                    strStatus = "Y";
                    strPreviousStatus = strStatus;
                }
                else if (type == 1)
                {
                    strStatus = "N";
                    strPreviousStatus = strStatus;
                }
                else if (type == 2)
                {
                    strStatus = "V";
                    // For a void, TL015 keeps the status shown before the change; for the other
                    // types it receives the new status.
                    strPreviousStatus = this.dataGridViewEx1[8, currentRowIndex].Value.ToString();
                }
                string strToday = string.Format("{0:0000}-{1:00}-{2:00}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                if (type == 1)
                {
                    switch (this.IsHadCopGoodsReturn(strID))
                    {
                        case 1:
                            this.m_context.MessageBoxEx("该订单已经存在退货,不能撤销审核", "", "0");
                            return;

                        case 2:
                            this.m_context.MessageBoxEx("该订单已经付款,不能撤销审核", "", "0");
                            return;
                    }
                }
                // This must run before VerifyData, which divides by m_IntegralPerRMB to compute
                // points.
                this.m_IntegralPerRMB = this.GetIntegral();
                if (type == 0)
                {
                    // The APTI99 plugin runs only for approval, before the transaction is opened.
                    this.m_context.evExcutePluginEx("InvPlugin", "APTI99", 1, "", "", "", "", "", "", "", "");
                }
                // Everything up to the COPI16 status update shares this transaction. A zero from
                // VerifyData, or a status update that touches no row, rolls it all back.
                int transID = this.m_context.m_IDataBase.TransBegin();
                int nResult = 1;
                if (type == 0)
                {
                    nResult = this.VerifyData(strID, transID, false);
                }
                else if (type == 1)
                {
                    nResult = this.VerifyData(strID, transID, true);
                }
                else if ((type == 2) && (this.dataGridViewEx1[8, currentRowIndex].Value.ToString() == "Y"))
                {
                    nResult = this.VerifyData(strID, transID, true);
                }
                string sql = string.Format("UPDATE COPI16 set TL008='{0}',TL010='{1}',TL011='{2}',TL015='{3}' where TL001='{4}'", new object[] { strStatus, EscapeSqlLiteral(this.m_context.ErpUserID), strToday, EscapeSqlLiteral(strPreviousStatus), EscapeSqlLiteral(strID) });
                // Short-circuit evaluation skips the status update when VerifyData has already
                // failed.
                if ((nResult > 0) && (this.m_context.m_IDataBase.ExecuteNonquery(sql, transID) > 0))
                {
                    // After the status change, each order line referenced by the document is
                    // flagged Y when TD005 is at most TD006 and N otherwise. Both updates run in
                    // the transaction with strID as @p0, and their row counts are ignored.
                    sql = "update COPI08 set TD011='Y' where TD001 in (select TM012 from COPI17 where TM001=@p0) AND TD005<=TD006";
                    this.m_context.m_IDataBase.ExecuteNonquery(sql, transID, strID);
                    sql = "update COPI08 set TD011='N' where TD001 in (select TM012 from COPI17 where TM001=@p0) AND TD005>TD006";
                    this.m_context.m_IDataBase.ExecuteNonquery(sql, transID, strID);
                    this.m_context.m_IDataBase.TransCommit(transID);
                    this.ShowVerifyInfo(strStatus);
                    // Refreshes the header approver fields, and the same row of the list grid,
                    // with the user's name and today's date.
                    this.textBox4.Text = this.GetPersionName(this.m_context.ErpUserID);
                    this.textBox5.Text = strToday;
                    this.dataGridViewEx1[8, currentRowIndex].Value = strStatus;
                    this.dataGridViewEx1[9, currentRowIndex].Value = this.textBox4.Text;
                    this.dataGridViewEx1[10, currentRowIndex].Value = strToday;
                    if (type == 0)
                    {
                        base.SetToolTip(this.toolStrip1, "单据审核后将不能进行修改和删除.\r\n如果需要修改必须先撤销审核!\r\n\r\n审核单据后相应出库的商品库存将会减少.", "审核成功!", UILibrary.BalloonToolTip.BalloonAlignment.BottomLeft);
                    }
                    else if (type == 1)
                    {
                        base.SetToolTip(this.toolStrip1, "单据撤销审核后相应出库的商品库存将会增加.", "撤销审核成功!    ", UILibrary.BalloonToolTip.BalloonAlignment.BottomLeft);
                    }
                    else if (type == 2)
                    {
                        // This COPI010 update runs after the commit and without the transaction
                        // id.
                        sql = string.Format("update COPI010 set TD024='Y' where TD001='{0}'", EscapeSqlLiteral(strID));
                        this.m_context.m_IDataBase.ExecuteNonquery(sql);
                        base.SetToolTip(this.toolStrip1, "单据作废后将永久不能使用,如果是误操作请和客服联系!\r\n\r\n作废单据后,如作废之前单据已经审核,则相应的商品库存将会增加.", "已作废成功!    ", UILibrary.BalloonToolTip.BalloonAlignment.BottomLeft);
                    }
                }
                else
                {
                    // After the rollback, the message shows the text from GetLastError.
                    this.m_context.m_IDataBase.TransRollback(transID);
                    this.m_context.MessageBoxEx("操作失败!\r\n" + this.m_context.m_IDataBase.GetLastError(), "", "0");
                }
            }
        }

        /// <summary>
        /// Each toolbar handler does nothing while textBox0 is empty and checks its own q_table
        /// permission before calling Verity.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            if (!(this.textBox0.Text == ""))
            {
                if (!this.q_table.enable_verify)
                {
                    this.m_context.MessageBoxEx("您没有审核的权限!", "", "0");
                }
                else
                {
                    this.Verity(this.textBox0.Text, 0);
                }
            }
        }

        private void btnVerifyCancel_Click(object sender, EventArgs e)
        {
            if (!(this.textBox0.Text == ""))
            {
                if (!this.q_table.enable_verifyCancel)
                {
                    this.m_context.MessageBoxEx("您没有撤销审核的权限!", "", "0");
                }
                else
                {
                    this.Verity(this.textBox0.Text, 1);
                }
            }
        }

        /// <summary>
        /// Voiding also needs a Yes answer to the confirmation dialog of style 2 before Verity is
        /// called with type 2.
        /// </summary>
        private void btnFreeze_Click(object sender, EventArgs e)
        {
            if (!(this.textBox0.Text == ""))
            {
                if (!this.q_table.enable_freeze)
                {
                    this.m_context.MessageBoxEx("您没有作废的权限!", "", "0");
                }
                else
                {
                    string text = string.Format("作废是个很严肃的问题,订单作废后将无法恢复!\r\n\r\n你确定要作废订单( {0} )吗?", this.textBox0.Text);
                    if (this.m_context.MessageBoxEx(text, "警告!", "2") == DialogResult.Yes)
                    {
                        this.Verity(this.textBox0.Text, 2);
                    }
                }
            }
        }

        /// <summary>
        /// Only the permission check happens here; with permission granted, this method does
        /// nothing more.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (!this.q_table.enable_print)
            {
                this.m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
            }
        }

        private void picVerify_MouseEnter(object sender, EventArgs e)
        {
        }

        private void picVerify_MouseLeave(object sender, EventArgs e)
        {
        }

        private void picVerify_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Adds up the quantities on COPI17 lines, from documents not marked V, that reference
        /// order strCopID at line index. It returns that total minus their TM006 quantities.
        /// Example: two lines of 2, with pack flag 1, factor 12 and the line unit equal to MB005,
        /// plus 5 returned, give 48 - 5 = 43.
        /// </summary>
        private int InCop10Number(string strCopID, string index)
        {
            int nDeliveredQty = 0;
            int nReturnedQty = 0;
            int nLineQty = 0;
            int nFactor = 0;
            // index must parse as a number, or this throws to the caller. Lines with a null TL008
            // from the left join fail the <> test under SQL null rules and are excluded.
            string sql = string.Format("select TM005,TM006,TM004,MB005,MB006,MB007,MB008 FROM (COPI17 LEFT JOIN COPI16 ON COPI17.TM001 = COPI16.TL001) LEFT JOIN INVI15 ON COPI17.TM003 = INVI15.MB001  where TM012='{0}' and TM013={1} AND TL008<>'V'", EscapeSqlLiteral(strCopID), long.Parse(index, System.Globalization.NumberStyles.Number));
            DataSet dataSet = this.m_context.m_IDataBase.GetDataSet(sql);
            if ((dataSet != null) && (dataSet.Tables[0].Rows.Count > 0))
            {
                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                {
                    string strQty = dataSet.Tables[0].Rows[i][0].ToString();
                    string strReturnedQty = dataSet.Tables[0].Rows[i][1].ToString();
                    string strUnit = dataSet.Tables[0].Rows[i][2].ToString();
                    string strMainUnit = dataSet.Tables[0].Rows[i][3].ToString();
                    string strPackFlag = dataSet.Tables[0].Rows[i][4].ToString();
                    string strFactor = dataSet.Tables[0].Rows[i][6].ToString();
                    nLineQty = 0;
                    try
                    {
                        if (strQty == "")
                        {
                            strQty = "0";
                        }
                        // A quantity that fails to parse counts as 0 for this line instead of
                        // aborting.
                        nLineQty = int.Parse(strQty, System.Globalization.NumberStyles.Number);
                    }
                    catch
                    {
                    }
                    // The factor is parsed outside any try, so a non-numeric factor throws. An
                    // empty factor becomes 0, and the line then counts nothing.
                    if ((strPackFlag == "1") && (strUnit == strMainUnit))
                    {
                        if (strFactor == "")
                        {
                            strFactor = "0";
                        }
                        nFactor = int.Parse(strFactor, System.Globalization.NumberStyles.Number);
                        nLineQty *= nFactor;
                    }
                    nDeliveredQty += nLineQty;
                    nLineQty = 0;
                    try
                    {
                        if (strReturnedQty == "")
                        {
                            strReturnedQty = "0";
                        }
                        nLineQty = int.Parse(strReturnedQty, System.Globalization.NumberStyles.Number);
                    }
                    catch
                    {
                    }
                    // Returned quantities are added as stored, without applying the pack factor.
                    nReturnedQty += nLineQty;
                }
                dataSet.Dispose();
                dataSet = null;
            }
            return (nDeliveredQty - nReturnedQty);
        }

        /// <summary>
        /// Replaces the rows of dataGridViewEx2 with the still-open lines of order strCopID. Each
        /// open quantity is the order quantity, converted to matching units, minus InCop10Number
        /// for that line, and lines with nothing left are skipped. Exceptions are swallowed. Gift
        /// marking, auto-size and totals still run for whatever rows were added.
        /// </summary>
        private void AddFromCopid(string strCopID)
        {
            try
            {
                int nShownQty;
                string sql = string.Format("select TD001,TD002,TD003,MB002,MB003,TD004,TD005,TD006,TD007,TD008,TD009,TD010,MB005,MB006,MB007,MB008,MB013,TD012 FROM COPI08 LEFT JOIN INVI15 ON COPI08.TD003 = INVI15.MB001 where TD001='{0}' order by TD002 asc", EscapeSqlLiteral(strCopID));
                DataSet dataSet = this.m_context.m_IDataBase.GetDataSet(sql);
                if (dataSet == null)
                {
                    return;
                }
                int nRowCount = dataSet.Tables[0].Rows.Count;
                int nOpenQty = 0;
                this.dataGridViewEx2.Rows.Clear();
                this.dataGridViewEx2.EnabledAutoSizeMode(false);
                for (int i = 0; i < nRowCount; i++)
                {
                    string strOrderID = dataSet.Tables[0].Rows[i][0].ToString();
                    string strOrderLine = dataSet.Tables[0].Rows[i][1].ToString();
                    string strItemID = dataSet.Tables[0].Rows[i][2].ToString();
                    string strName = dataSet.Tables[0].Rows[i][3].ToString();
                    string strSpec = dataSet.Tables[0].Rows[i][4].ToString();
                    string strUnit = dataSet.Tables[0].Rows[i][5].ToString();
                    string strQty = dataSet.Tables[0].Rows[i][6].ToString();
                    string strPrice = dataSet.Tables[0].Rows[i][8].ToString();
                    string strWarehouse = dataSet.Tables[0].Rows[i][11].ToString();
                    string strMainUnit = dataSet.Tables[0].Rows[i][12].ToString();
                    string strPackFlag = dataSet.Tables[0].Rows[i][13].ToString();
                    string strPackUnit = dataSet.Tables[0].Rows[i][14].ToString();
                    string strFactor = dataSet.Tables[0].Rows[i][15].ToString();
                    string strRetailPrice = dataSet.Tables[0].Rows[i][16].ToString();
                    string strGiftTag = dataSet.Tables[0].Rows[i][17].ToString();
                    // nOpenQty is declared outside the loop, so a quantity that fails to parse
                    // keeps the previous line's value.
                    try
                    {
                        nOpenQty = int.Parse(strQty, System.Globalization.NumberStyles.Number);
                    }
                    catch
                    {
                    }
                    // nFactor stays 1 unless the line is a packed item in its main unit, which
                    // makes the modulo and division below no-ops for other lines.
                    int nFactor = 1;
                    int nItem = 0;
                    if ((strPackFlag == "1") && (strUnit == strMainUnit))
                    {
                        if (strFactor == "")
                        {
                            strFactor = "0";
                        }
                        nFactor = int.Parse(strFactor, System.Globalization.NumberStyles.Number);
                        nOpenQty *= nFactor;
                    }
                    // Example: 3 ordered in the main unit with factor 12 gives 36; with 30 already
                    // taken by other documents, 6 remain open.
                    nOpenQty -= this.InCop10Number(strOrderID, strOrderLine);
                    string strShownUnit = strUnit;
                    string strShownPrice = strPrice;
                    nShownQty = nOpenQty;
                    if (nOpenQty > 0)
                    {
                        // A remainder shows the line in the pack unit at the per-pack price. For
                        // example, 6 open with factor 12 shows 6 at 24 / 12 = 2.00. An exact
                        // multiple such as 24 shows 2 in the original unit at the original price.
                        // A zero factor throws here and ends the load through the outer catch.
                        if (strPackFlag == "1")
                        {
                            if ((nShownQty % nFactor) != 0)
                            {
                                strShownUnit = strPackUnit;
                                if (strUnit != strPackUnit)
                                {
                                    strShownPrice = string.Format("{0:f2}", double.Parse(strPrice, System.Globalization.NumberStyles.Number) / nFactor);
                                }
                            }
                            else
                            {
                                nShownQty = nOpenQty / nFactor;
                            }
                        }
                        // Columns written: 0 item code, with the gift flag as its tag; 1 name; 2
                        // spec; 4 quantity; 5 zero; 6 price; 7 amount; 11 and 12 the order number
                        // and line that VerifyData later reads.
                        int rowIndex = this.dataGridViewEx2.Rows.Add();
                        this.dataGridViewEx2[0, rowIndex].Value = strItemID;
                        this.dataGridViewEx2[0, rowIndex].Tag = strGiftTag;
                        this.dataGridViewEx2[1, rowIndex].Value = strName;
                        this.dataGridViewEx2[2, rowIndex].Value = strSpec;
                        this.dataGridViewEx2[4, rowIndex].Value = nShownQty;
                        this.dataGridViewEx2[5, rowIndex].Value = "0";
                        this.dataGridViewEx2[6, rowIndex].Value = strShownPrice;
                        this.dataGridViewEx2[7, rowIndex].Value = string.Format("{0:f2}", nShownQty * double.Parse(strShownPrice, System.Globalization.NumberStyles.Number));
                        this.dataGridViewEx2[10, rowIndex].Value = "";
                        this.dataGridViewEx2[11, rowIndex].Value = strOrderID;
                        this.dataGridViewEx2[12, rowIndex].Value = strOrderLine;
                        // The unit combo lists the main unit and, for packed items, the pack unit.
                        // Its tag holds the conversion factor, or 1 for unpacked items.
                        DataGridViewRow row = this.dataGridViewEx2.Rows[rowIndex];
                        ((DataGridViewComboBoxCell)row.Cells[3]).Items.Clear();
                        ((DataGridViewComboBoxCell)row.Cells[3]).Items.Add(strMainUnit);
                        if (strPackFlag == "1")
                        {
                            ((DataGridViewComboBoxCell)row.Cells[3]).Items.Add(strPackUnit);
                            this.dataGridViewEx2.Rows[rowIndex].Cells[3].Tag = strFactor;
                        }
                        else
                        {
                            this.dataGridViewEx2.Rows[rowIndex].Cells[3].Tag = "1";
                        }
                        int columnIndex = 9;
                        // The shown unit is selected only if it is one of the combo items, so a
                        // unit matching neither leaves the cell unset.
                        for (nItem = 0; nItem < ((DataGridViewComboBoxCell)row.Cells[3]).Items.Count; nItem++)
                        {
                            if (strShownUnit == ((DataGridViewComboBoxCell)row.Cells[3]).Items[nItem].ToString())
                            {
                                this.dataGridViewEx2.Rows[rowIndex].Cells[3].Value = strShownUnit;
                            }
                        }
                        // Column 9 keeps the MB013 value in its tag. When the line is shown in the
                        // pack unit, it displays that value divided by the factor; this is the
                        // list price ChangePrices multiplies by the rate.
                        this.dataGridViewEx2[columnIndex, rowIndex].Tag = strRetailPrice;
                        this.dataGridViewEx2[columnIndex, rowIndex].Value = strRetailPrice;
                        if ((strPackUnit == strShownUnit) && (strPackFlag == "1"))
                        {
                            double dRetailPrice = double.Parse(strRetailPrice, System.Globalization.NumberStyles.Number);
                            int nPackSize = int.Parse(strFactor, System.Globalization.NumberStyles.Number);
                            this.dataGridViewEx2[columnIndex, rowIndex].Value = string.Format("{0:f2}", dRetailPrice / nPackSize);
                        }
                        int nWarehouseCol = 8;
                        // LoadCK fills the column-8 combo, and the order line's warehouse is
                        // selected only if it appears among those items.
                        this.LoadCK(rowIndex, nWarehouseCol);
                        for (nItem = 0; nItem < ((DataGridViewComboBoxCell)row.Cells[nWarehouseCol]).Items.Count; nItem++)
                        {
                            if (strWarehouse == ((DataGridViewComboBoxCell)row.Cells[nWarehouseCol]).Items[nItem].ToString())
                            {
                                this.dataGridViewEx2.Rows[rowIndex].Cells[nWarehouseCol].Value = strWarehouse;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            // SetGiftMode relies on the GIFT tags placed in column 0 above.
            this.SetGiftMode();
            this.dataGridViewEx2.EnabledAutoSizeMode(true);
            this.ShowTotalInfo();
        }
    }
}
