/*
 * Approves, un-approves and voids an outbound sales document, fills a new document from a selected
 * sales order, and reserves document numbers through a plugin. Button handlers check permissions
 * in q_table and existing payments or returns, then call Verity. Verity opens one transaction,
 * runs VerifyData to adjust INVI99, COPI08, INVI15 and COPI01 line by line, writes the COPI09
 * header, recomputes TD011 on the linked order lines, and commits or rolls back. AddFromCopid
 * fills dataGridViewEx2 with the quantities still open on an order, using InCop10Number for what
 * other documents already reference. GetCodingNow and UseCodingNow share m_strCodingNow and
 * m_strCodingIndex and must run in that order.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using UILibrary;
using UILibrary.DataGridViewEx;
using UILibrary.SkinForm;
using UILibrary.WinControls;
using ERP.Plugins;

namespace DalveRa
{
    /// <summary>
    /// 销售出库单
    /// </summary>
    public partial class COPI09 : VistaSkinForm 
    {
        /// <summary>
        /// Doubles every single quote so a value can sit inside a single-quoted SQL literal, e.g.
        /// A'B becomes A''B; null is passed through unchanged.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 审核订单
        /// </summary>
        /// <param name="strID">订单号</param>
        /// <param name="TransID">事务ID</param>
        /// <param name="bAdd">操作类型[true:撤销(库存加回),false:审核(库存扣减)]</param>
        /// <param name="TotalMoneys">单据总金额</param>
        /// <returns></returns>
        private int VerifyData(string strID, int TransID, bool bAdd,ref double TotalMoneys)
        {
            // Returns 1 only after every line and the customer update have run; any failed row
            // update returns 0 at once, and Verity then rolls back the whole transaction, undoing
            // the lines already written.
            int nRet = 0;

            try
            {
                // Reset so the caller receives the total of this document only, even when the
                // method returns early.
                TotalMoneys = 0;

                // Column positions matter: the loop reads indexes 0-8 and 11-18 by position, so
                // adding or reordering selected columns shifts every value below; lines are
                // processed in TH002 order.
                string strCommand = string.Format("select TH003,MB002,MB003,TH004,TH005,TH006,TH007,TH008,TH010,MB013,TH011,TH012,TH013,MB005,MB006,MB007,MB008,TH023,TH025 FROM COPI10 LEFT JOIN INVI15 ON COPI10.TH003 = INVI15.MB001 where TH001='{0}' order by TH002 asc", SqlEscape(strID));

                // Passing TransID keeps the read inside the caller's transaction.
                DataSet ds = m_context.m_IDataBase.GetDataSet(strCommand, TransID);

                // A null result gives 0, which makes Verity roll back and report failure.
                if (ds == null)
                {
                    return 0;
                }

                int nRow = ds.Tables[0].Rows.Count;

                int nPackFlag = 0;

                int nInQty = 0;

                int nUnitNum = 0;

                double TotalMny = 0;

                // Zero-padded year-month-day text, written into MC006 of each stock row touched.
                string strDate = string.Format("{0:0000}-{1:00}-{2:00}", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);

                string strMB001 = "";

                string strStockUnit, strMB003, strMB002, strCKBM, strQty, strSpecNum, strPrice, strMny, strWarehouse;

                string strSaleID, strSaleRow, strMB022, strIsGift, strMB005, strMB006, strMB007, strMB008;

                string strSQL;

                object[] pO;

                for (int i = 0; i < nRow; i++)
                {
                    strMB001 = ds.Tables[0].Rows[i][0].ToString();

                    strMB002 = ds.Tables[0].Rows[i][1].ToString();

                    strMB003 = ds.Tables[0].Rows[i][2].ToString();

                    strCKBM = ds.Tables[0].Rows[i][3].ToString();

                    strQty = ds.Tables[0].Rows[i][4].ToString();

                    strPrice = ds.Tables[0].Rows[i][5].ToString();

                    strSpecNum = ds.Tables[0].Rows[i][6].ToString();

                    strMny = ds.Tables[0].Rows[i][7].ToString();

                    strWarehouse = ds.Tables[0].Rows[i][8].ToString();

                    strSaleID = ds.Tables[0].Rows[i][11].ToString();

                    strSaleRow = ds.Tables[0].Rows[i][12].ToString();

                    strMB005 = ds.Tables[0].Rows[i][13].ToString();

                    strMB006 = ds.Tables[0].Rows[i][14].ToString();

                    strMB007 = ds.Tables[0].Rows[i][15].ToString();

                    strMB008 = ds.Tables[0].Rows[i][16].ToString();

                    strMB022 = ds.Tables[0].Rows[i][17].ToString();

                    strIsGift = ds.Tables[0].Rows[i][18].ToString();

                    strStockUnit = strCKBM;

                    // int.Parse throws on empty or non-numeric text, for example when the LEFT
                    // JOIN finds no INVI15 row; the outer catch then turns that into a return of
                    // 0.
                    nPackFlag = int.Parse(strMB006, System.Globalization.NumberStyles.Number);

                    nInQty = int.Parse(strQty, System.Globalization.NumberStyles.Number);

                    nUnitNum = int.Parse(strMB008, System.Globalization.NumberStyles.Number);

                    // An empty amount counts as zero so the sum and the SQL text below stay
                    // numeric.
                    if (strMny == "")
                        strMny = "0";

                    TotalMny += double.Parse(strMny, System.Globalization.NumberStyles.Number);

                    // Example: line unit equals MB005, MB006 is "1", MB008 is 12 and TH005 is 3,
                    // so 36 is moved and the stock row keyed by MB007 is used; otherwise the
                    // quantity stays as entered and the row keyed by the line unit TH004 is used.
                    if (strMB005 == strCKBM && strMB006 == "1")
                    {
                        //以单位包装数量为准
                        nInQty = nInQty * nUnitNum;

                        strStockUnit = strMB007;
                    }
                    else//以单位数量为准！
                    {
                    }

                    strSQL = "";

                    if (strMny == "")
                        strMny = "0";

                    // Holds the same running sum as TotalMny; it is handed back to Verity, which
                    // stores it in TG016.
                    TotalMoneys += double.Parse(strMny, System.Globalization.NumberStyles.Number);

                    // bAdd true puts quantity and amount back into the INVI99 row matching item,
                    // warehouse and stock unit; false takes them out. The amount is inserted as
                    // its raw text.
                    if (bAdd)
                    {
                        strSQL = string.Format("update INVI99 set MC003=MC003+{0},MC004=MC004+{1},MC006='{2}' where MC001='{3}' and MC002='{4}' and MC005='{5}'",
                                nInQty, strMny, strDate, SqlEscape(strMB001), SqlEscape(strWarehouse), SqlEscape(strStockUnit));
                    }
                    else
                    {
                        strSQL = string.Format("update INVI99 set MC003=MC003-{0},MC004=MC004-{1},MC006='{2}' where MC001='{3}' and MC002='{4}' and MC005='{5}'",
                                nInQty, strMny, strDate, SqlEscape(strMB001), SqlEscape(strWarehouse), SqlEscape(strStockUnit));
                    }


                    // Zero rows affected means no matching stock row exists, so the whole document
                    // fails rather than leaving a partial deduction.
                    if (m_context.m_IDataBase.ExecuteNonquery(strSQL, TransID) <= 0)
                    {
                        return 0;
                    }

                    // Only lines linked to a sales order, with both order number and order row
                    // filled, touch the order.
                    if (strSaleID != "" && strSaleRow != "")
                    {
                        // The linked order must exist with TC008 = 'Y'; a count of 0 aborts with a
                        // message.
                        strSQL = string.Format("select count(TC008) from COPI07 where TC001='{0}' and TC008='Y'", SqlEscape(strSaleID));

                        int nRecord = m_context.m_IDataBase.GetRecordCount(strSQL, TransID);

                        if (nRecord <= 0)
                        {
                            m_context.MessageBoxEx("更新已出数量失败,销售订单不存在或者未审核,销售订单号为:" + strSaleID, "", "0");

                            return 0;
                        }

                        // Approval adds the converted quantity to TD006 of the order line and undo
                        // subtracts it; the order row number must parse as an integer or the catch
                        // returns 0.
                        if (!bAdd)
                            strSQL = string.Format("update COPI08 set TD006=TD006+{0} where TD001='{1}' and TD002={2}", nInQty, SqlEscape(strSaleID), int.Parse(strSaleRow, System.Globalization.NumberStyles.Integer));
                        else
                            strSQL = string.Format("update COPI08 set TD006=TD006-{0} where TD001='{1}' and TD002={2}", nInQty, SqlEscape(strSaleID), int.Parse(strSaleRow, System.Globalization.NumberStyles.Integer));

                        if (m_context.m_IDataBase.ExecuteNonquery(strSQL, TransID) <= 0)
                        {
                            m_context.MessageBoxEx("更新已出数量失败,销售订单号:" + strSaleID + "-" + strSaleRow, "", "0");
                            return 0;
                        }
                    }

                    strSQL = "";

                    // Approval also writes TH023 into MB022 and adds quantity and amount to
                    // MB029/MB030; a line whose TH025 is "GIFT" adds the totals but leaves MB022
                    // as it was. Undo only subtracts the totals.
                    if (!bAdd)
                    {
                        strSQL = string.Format("UPDATE INVI15 set MB022='{0}',MB029=MB029+{1},MB030=MB030+{2} where MB001='{3}'", SqlEscape(strMB022),nInQty, strMny, SqlEscape(strMB001));

                        if (strIsGift == "GIFT")
                        {
                            strSQL = string.Format("UPDATE INVI15 set  MB029=MB029+{0},MB030=MB030+{1} where MB001='{2}'", nInQty, strMny, SqlEscape(strMB001));

                        }
                    }
                    else
                    {
                        strSQL = string.Format("UPDATE INVI15 set  MB029=MB029-{0},MB030=MB030-{1} where MB001='{2}'", nInQty, strMny, SqlEscape(strMB001));
                    }
                    //更新均价


                    if (m_context.m_IDataBase.ExecuteNonquery(strSQL, TransID) <= 0)
                    {
                        // Zero rows affected means the item code is not in INVI15, which aborts
                        // the document.
                        m_context.MessageBoxEx(strMB001 + "更新销售均价失败!", "", "0");

                        return 0;
                    }
                }

                int nIntegral = 0;

                if (m_strMA015 == "1" && m_IntegralPerRMB != 0)
                {
                    // The cast applies before the division, so the integer part of the total is
                    // divided with integer division: 259.8 with a rate of 10 gives 259 / 10 = 25
                    // points. The non-zero check avoids a divide by zero.
                    nIntegral = (int)TotalMny / m_IntegralPerRMB;
                }

                // The customer is taken from textBox1, so the form must show this document's
                // customer. The row count of this update is not checked, so a missing customer
                // does not fail the operation.
                string strSaveIntegralToCOP01 = "";

                // Approval adds the points and the total to the customer and stamps MA014 with
                // today; undo subtracts both and leaves MA014 alone.
                if (!bAdd)
                {
                    pO = new object[4];

                    pO[0] = nIntegral;
                    pO[1] = string.Format("{0:0000}-{1:00}-{2:00}", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
                    pO[2] = TotalMoneys;
                    pO[3] = SqlEscape(textBox1.Text);

                    strSaveIntegralToCOP01 = string.Format("UPDATE COPI01 set MA013=MA013+{0},MA014='{1}',MA012=MA012+{2} where MA001='{3}'", pO);
                }
                else
                {
                    strSaveIntegralToCOP01 = string.Format("UPDATE COPI01 set MA013=MA013-{0},MA012=MA012-{1}  where MA001='{2}'",
                        nIntegral, TotalMoneys, SqlEscape(textBox1.Text));
                }

                //计算并且保存累计积分到客户档案库里
                if (m_context.m_IDataBase.ExecuteNonquery(strSaveIntegralToCOP01, TransID) <= 0)
                {
                }

                ds.Dispose();

                ds = null;

                // Reached only after every line succeeded, so 1 means all updates for the document
                // were issued.
                nRet = 1;
            }

            catch
            {
            }

            // Any exception skips the assignment above and leaves 0.
            return nRet;

        }

        /// <summary>
        /// Returns 1 when any line parses a positive TH006, 2 when a line with TH018 = "Y" is met
        /// first, else 0; each row checks quantity before the flag. A row that fails to parse keeps
        /// the previous value, which is at most 0 at that point. Runs outside any transaction.
        /// </summary>
        private int IsHadCopGoodsReturn(string strID)
        {
            string strCommand = string.Format("select TH006,TH018 FROM COPI10 where TH001='{0}'", SqlEscape(strID));

            DataSet ds = m_context.m_IDataBase.GetDataSet(strCommand);

            if (ds == null)
            {
                return 0;
            }

            int nQty = 0;

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string str = ds.Tables[0].Rows[i][0].ToString();

                string strPaid = ds.Tables[0].Rows[i][1].ToString();

                try
                {
                    nQty = int.Parse(str, System.Globalization.NumberStyles.Number);
                }

                catch
                {
                }

                if (nQty > 0)
                    return 1;

                if (strPaid == "Y")
                    return 2;
            }

            return 0;
        }

        /// <summary>
        /// 审核功能
        /// </summary>
        /// <param name="strID">订单号</param>
        /// <param name="type">类型	0:审核 1:撤销审核 2:作废</param>
        /// <param name="rowIndex">列表行号</param>
        /// <returns></returns>
        private bool Verity(string strID, int type, int rowIndex)
        {
            // Maps type to the new TG008 status: 0 gives "Y", 1 gives "N", 2 gives "V". For
            // approve and undo, TG015 gets the same value; for void it gets the status shown in
            // grid column 8 before the change.
            if (strID == "")
                return false;

            string strPreviousStatus = "";

            string strV = "";


            if (type == 0)
            {

                strV = "Y";
                strPreviousStatus = strV;
            }
            else if (type == 1)
            {

                strV = "N";

                strPreviousStatus = strV;
            }
            else if (type == 2)
            {

                strV = "V";
                //作废以前的审核状态
                strPreviousStatus = dataGridViewEx1[8, rowIndex].Value.ToString();

            }

            string strDate = string.Format("{0:0000}-{1:00}-{2:00}", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);


            //若存在退货单时不允许撤销审核
            if (type == 1)
            {
                // Undo is refused when IsHadCopGoodsReturn reports a positive line quantity (1) or
                // a paid flag (2).
                int nReturn = IsHadCopGoodsReturn(strID);

                switch (nReturn)
                {
                    case 1:
                        m_context.MessageBoxEx("该订单已经存在退货,不能撤销审核", "", "0");
                        return false;

                    case 2:
                        m_context.MessageBoxEx("该订单已经付款,不能撤销审核", "", "0");
                        return false;

                    default:
                        break;
                }
            }

            // The points rate is refreshed before VerifyData divides by it.
            m_IntegralPerRMB = GetIntegral();

            // Only approval calls the InvPlugin APTI99 command; it runs before the transaction and
            // its result is not checked.
            if (type == 0)
                m_context.evExcutePluginEx.Invoke("InvPlugin", "APTI99", 1, "", "", "", "", "", "", "", "");

            // One transaction covers the stock, order, item, customer and header updates, so they
            // commit or roll back together.
            int nTransID = m_context.m_IDataBase.TransBegin();

            int nRet = 1;

            double dbTotalMoney = 0;

            // Approval deducts stock (bAdd false) and undo adds it back; void adds back only when
            // the grid shows "Y". Voiding an unapproved document leaves nRet at 1 and the total at
            // 0, so only the header changes and TG016 becomes 0.
            if (type == 0)
            {
                nRet = VerifyData(strID, nTransID, false,ref dbTotalMoney);
            }
            else if (type == 1)
            {
                nRet = VerifyData(strID, nTransID, true,ref dbTotalMoney);
            }
            else if (type == 2)
            {
                if (dataGridViewEx1[8, rowIndex].Value.ToString() == "Y")//若已经审核需要反审核,若未审核不能反审核
                    nRet = VerifyData(strID, nTransID, true, ref dbTotalMoney);
            }

            // The header update records the new status, the acting user, the date, the previous
            // status and the total worked out by VerifyData.
            string strSQL = "UPDATE COPI09 set TG008='{0}',TG010='{1}',TG011='{2}',TG015='{3}',TG016={4} where TG001='{5}'";

            strSQL = string.Format(strSQL, strV, m_context.ErpUserID, strDate, SqlEscape(strPreviousStatus), dbTotalMoney, SqlEscape(strID));

            // The commit happens only when VerifyData succeeded and the header row was found;
            // otherwise everything is rolled back.
            if (nRet > 0 && m_context.m_IDataBase.ExecuteNonquery(strSQL, nTransID) > 0)
            {
                //若所有行已经出够货则关闭无法修改.
                strSQL = "update COPI08 set TD011='Y' where TD001 in (select TH012 from COPI10 where TH001=@p0) AND TD005<=TD006";
                // Closes every line of the orders referenced by this document whose TD005 is not
                // above TD006, and the next statement reopens those still short. Both run after
                // approve, undo and void, so an undo can reopen a line. Their row counts are not
                // checked.
                m_context.m_IDataBase.ExecuteNonquery(strSQL, nTransID, strID);

                strSQL = "update COPI08 set TD011='N' where TD001 in (select TH012 from COPI10 where TH001=@p0) AND TD005>TD006";
                m_context.m_IDataBase.ExecuteNonquery(strSQL, nTransID, strID);
                
                // Committed before the UI refresh so the grid only shows states that are stored.
                m_context.m_IDataBase.TransCommit(nTransID);

                ShowVerifyInfo(strV, "N");

                this.textBox4.Text = GetPersionName(m_context.ErpUserID);

                this.textBox5.Text = strDate;

                // Grid columns 8, 9 and 10 hold status, user name and date; column 8 is also the
                // value Verity reads as the previous status on a later void.
                dataGridViewEx1[8, rowIndex].Value = strV;

                dataGridViewEx1[9, rowIndex].Value = this.textBox4.Text;

                dataGridViewEx1[10, rowIndex].Value = strDate;

                if (type == 0)
                {
                    this.SetToolTip(this.toolStrip1,
                        "单据审核后将不能进行修改和删除.\r\n如果需要修改必须先撤销审核!\r\n\r\n审核单据后相应出库的商品库存将会减少.",
                        "审核成功!", UILibrary.BalloonToolTip.BalloonAlignment.BottomRight);

                    this.ShowToolTip(8000, true);
                }
                else if (type == 1)
                {
                    this.SetToolTip(this.toolStrip1,
                        "单据撤销审核后相应出库的商品库存将会增加.",
                        "撤销审核成功!    ", UILibrary.BalloonToolTip.BalloonAlignment.BottomRight);

                    this.ShowToolTip(8000, true);
                }
                else if (type == 2)
                {
                    // Runs after the commit and without the transaction ID, so its outcome does
                    // not affect the returned result.
                    strSQL = string.Format("update COPI010 set TD024='Y' where TD001='{0}'", SqlEscape(strID));

                    m_context.m_IDataBase.ExecuteNonquery(strSQL);

                    this.SetToolTip(this.toolStrip1,
                        "单据作废后将永久不能使用,如果是误操作请和客服联系!\r\n\r\n作废单据后,如作废之前单据已经审核,则相应的商品库存将会增加.",
                        "已作废成功!    ", UILibrary.BalloonToolTip.BalloonAlignment.BottomRight);

                    this.ShowToolTip(8000, true);
                }

                return true;

            }
            else
            {
                // Rolling back undoes every row VerifyData changed; the message shows the
                // database's last error text.
                m_context.m_IDataBase.TransRollback(nTransID);

                m_context.MessageBoxEx("操作失败!\r\n" + m_context.m_IDataBase.GetLastError(), "", "0");

                return false;
            }
        }

        /// <summary>
        /// 审核
        /// </summary>
        private void btnVerify_Click(object sender, System.EventArgs e)
        {
            // Approval needs enable_verify and a document number in textBox0.
            if (!q_table.enable_verify)
            {
                m_context.MessageBoxEx("您没有审核的权限!", "", "0");

                return;
            }

            if (textBox0.Text == "")
                return;

            // Verity writes the new status into this grid row, so the current row must be the one
            // showing the document.
            int rowIndex = dataGridViewEx1.CurrentRow.Index;

            if (Verity(textBox0.Text, 0, rowIndex))
            {
                // After a successful approval, payment opens for the same row only when
                // pay-on-approve is set and the user may take payments; the tooltip is hidden
                // first so it does not cover the payment screen.
                if (m_bPayWhenVerify && q_table.enable_payment)
                {
                    this.HideToolTip();

                    OnPay(rowIndex);
                }
            }

            return;
        }

        /// <summary>
        /// Returns TG017 as the paid amount and sets totalMoney to TG016. When several rows come
        /// back, the last row that parses wins; if TG017 fails to parse, totalMoney keeps its
        /// earlier value. A null result returns 0, which lets the caller go on.
        /// </summary>
        private double IsHadPay(string strID, ref double totalMoney)
        {
            totalMoney = 0;

            string strCommand = string.Format("select TG016,TG017,TG018,TG019 FROM COPI09 where TG001='{0}'", SqlEscape(strID));

            DataSet ds = m_context.m_IDataBase.GetDataSet(strCommand);

            if (ds == null)
            {
                return 0;
            }

            double dbPayMoney = 0;

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string strTotal = ds.Tables[0].Rows[i][0].ToString();

                string str = ds.Tables[0].Rows[i][1].ToString();

                try
                {
                    dbPayMoney = double.Parse(str, System.Globalization.NumberStyles.Number);

                    totalMoney = double.Parse(strTotal, System.Globalization.NumberStyles.Number);
                }

                catch
                {
                }
            }

            return dbPayMoney;
        }

        /// <summary>
        /// 撤销审核
        /// </summary>
        private void btnVerifyCancel_Click(object sender, System.EventArgs e)
        {
            if (!q_table.enable_verifyCancel)
            {
                m_context.MessageBoxEx("您没有撤销审核的权限!", "", "0");

                return;
            }

            if (textBox0.Text == "")
                return;

            double MoneyHaspayed = 0;

            double totalMoney = 0;

            // Any non-zero paid amount blocks undo, including a negative one.
            MoneyHaspayed = IsHadPay(textBox0.Text, ref totalMoney);

            if (MoneyHaspayed != 0)
            {
                string strMis = string.Format("该出库单已经存在收款,不允许撤销审核!\r\n\r\n<< 订单总金额:{0:f2}  已收款金额:{1:f2} >>", totalMoney, MoneyHaspayed);

                m_context.MessageBoxEx(strMis, "", "0");

                return;
            }

            int rowIndex = dataGridViewEx1.CurrentRow.Index;

            Verity(textBox0.Text, 1, rowIndex);

            return;
        }


        private void btnFreeze_Click(object sender, System.EventArgs e)
        {
            if (!q_table.enable_freeze)
            {
                m_context.MessageBoxEx("您没有作废的权限!", "", "0");

                return;
            }

            if (textBox0.Text == "")
                return;

            double MoneyHaspayed = 0;

            double totalMoney = 0;

            // Same paid check as undo; voiding also asks for confirmation before Verity is called.
            MoneyHaspayed = IsHadPay(textBox0.Text, ref totalMoney);

            if (MoneyHaspayed != 0)
            {
                string strMis = string.Format("该出库单已经存在收款,不允许作废单据!\r\n\r\n<< 订单总金额:{0:f2}  已收款金额:{1:f2} >>", totalMoney, MoneyHaspayed);

                m_context.MessageBoxEx(strMis, "", "0");

                return;
            }

            string strAsk = string.Format("作废是个很严肃的问题,订单作废后将无法恢复!\r\n\r\n你确定要作废订单( {0} )吗?", textBox0.Text);

            // Mode "2" shows a yes/no box; only Yes proceeds to Verity with type 2.
            if (m_context.MessageBoxEx(strAsk, "警告!", "2") == DialogResult.Yes)
            {
                int rowIndex = dataGridViewEx1.CurrentRow.Index;

                Verity(textBox0.Text, 2, rowIndex);
            }
        }

        private void picVerify_MouseEnter(object sender, System.EventArgs e)
        {
        }

        private void picVerify_MouseLeave(object sender, System.EventArgs e)
        {
        }

        private void picVerify_Click(object sender, System.EventArgs e)
        {
        }

        private void btnAddMenu_Click(object sender, System.EventArgs e)
        {

            // Hides the approval tooltip that Verity may have left showing.
            this.HideToolTip();
        }

        /// <summary>
        /// 统计销售订单某行已被出库单引用的数量
        /// </summary>
        /// <param name="strCopID">销售订单号</param>
        /// <param name="index">行号</param>
        private int InCop10Number(string strCopID,string index)
        {
            // nSpecify starts at 1 but is only applied when a row sets it from MB008.
            int nAddQty = 0, nUseQty = 0, nQty = 0, nSpecify = 1;

            // Counts lines in other outbound documents that reference this order line. TG008 <>
            // 'V' leaves out voided documents, and in SQL it also drops lines whose header row is
            // missing, because a NULL comparison is not true. A non-integer index throws here,
            // without a catch.
            string strCommand = string.Format("select TH005,TH006,TH004,MB005,MB006,MB007,MB008 FROM (COPI10 LEFT JOIN COPI09 ON COPI10.TH001 = COPI09.TG001) LEFT JOIN INVI15 ON COPI10.TH003 = INVI15.MB001  where TH012='{0}' and TH013={1} AND TG008<>'V'", SqlEscape(strCopID), int.Parse(index, System.Globalization.NumberStyles.Integer));

            DataSet ds = m_context.m_IDataBase.GetDataSet(strCommand);

            if (ds != null && ds.Tables[0].Rows.Count>0 )
            {
                string strAdd, strUse, strKhbb, strBb, strUnit, strSpecify, strNum;

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    strAdd = ds.Tables[0].Rows[i][0].ToString();

                    strUse = ds.Tables[0].Rows[i][1].ToString();

                    strKhbb = ds.Tables[0].Rows[i][2].ToString();

                    strBb = ds.Tables[0].Rows[i][3].ToString();

                    strUnit = ds.Tables[0].Rows[i][4].ToString();

                    strSpecify = ds.Tables[0].Rows[i][5].ToString();

                    strNum = ds.Tables[0].Rows[i][6].ToString();

                    nQty = 0;

                    try
                    {
                        if (strAdd == "") strAdd = "0";

                        nQty = int.Parse(strAdd, System.Globalization.NumberStyles.Number);
                    }
                    catch
                    { }

                    // Example: MB008 is 12, one line has 2 in unit MB005 and another has 5 in
                    // another unit, so nAddQty = 24 + 5 = 29; the TH006 sum is then subtracted
                    // from it.
                    if (strUnit == "1" && strKhbb == strBb )
                    {
                        if(strNum=="")strNum="0";

                        nSpecify = int.Parse(strNum, System.Globalization.NumberStyles.Number);

                        nQty *= nSpecify;
                    }

                    nAddQty += nQty;

                    nQty = 0;

                    try
                    {
                        if(strUse=="")strUse="0";

                        nQty = int.Parse(strUse, System.Globalization.NumberStyles.Number);
                    }
                    catch { }

                    nUseQty += nQty;
                }

                ds.Dispose();

                ds = null;
            }

            // Net quantity already referenced, in the converted unit; 0 when nothing matches.
            return (nAddQty - nUseQty);
        }

        /// <summary>
        /// 读取订购单信息
        /// </summary>
        /// <param name="strCopID"></param>
        private void AddFromCopid(string strCopID)
        {
            // Any parse error stops filling the remaining order lines, but rows already added stay
            // in the grid.
            try
            {
                // Positions 0-17 are read by index below; TD010 at position 11 is the warehouse
                // later chosen in the combo box.
                string strCommand = string.Format("select TD001,TD002,TD003,MB002,MB003,TD004,TD005,TD006,TD007,TD008,TD009,TD010,MB005,MB006,MB007,MB008,MB013,TD012 FROM COPI08 LEFT JOIN INVI15 ON COPI08.TD003 = INVI15.MB001 where TD001='{0}' order by TD002 asc", SqlEscape(strCopID));

                DataSet ds = m_context.m_IDataBase.GetDataSet(strCommand);

                if (ds == null)
                {
                    return;
                }

                string strID, strRow, strMB001, strMB002, strMB003, strUnit, strQty, strOutQty, strPrice, strTD008, strTD009, strCKBM, strMB005, strMB006, strMB007, strMB008, strMB013, strTD012;

                int nRow = ds.Tables[0].Rows.Count;

                int nListQty = 0;

                // The grid is cleared so only this order's open lines remain; auto-sizing is off
                // while rows are added.
                dataGridViewEx2.Rows.Clear();

                dataGridViewEx2.EnabledAutoSizeMode(false);

                for (int i = 0; i < nRow; i++)
                {
                    strID = ds.Tables[0].Rows[i][0].ToString();

                    strRow = ds.Tables[0].Rows[i][1].ToString();

                    strMB001 = ds.Tables[0].Rows[i][2].ToString();

                    strMB002 = ds.Tables[0].Rows[i][3].ToString();

                    strMB003 = ds.Tables[0].Rows[i][4].ToString();

                    strUnit = ds.Tables[0].Rows[i][5].ToString();

                    strQty = ds.Tables[0].Rows[i][6].ToString();

                    strOutQty = ds.Tables[0].Rows[i][7].ToString();

                    strPrice = ds.Tables[0].Rows[i][8].ToString();

                    strTD008 = ds.Tables[0].Rows[i][9].ToString();

                    strTD009 = ds.Tables[0].Rows[i][10].ToString();

                    strCKBM = ds.Tables[0].Rows[i][11].ToString();

                    strMB005 = ds.Tables[0].Rows[i][12].ToString();

                    strMB006 = ds.Tables[0].Rows[i][13].ToString();

                    strMB007 = ds.Tables[0].Rows[i][14].ToString();

                    strMB008 = ds.Tables[0].Rows[i][15].ToString();

                    strMB013 = ds.Tables[0].Rows[i][16].ToString();

                    strTD012 = ds.Tables[0].Rows[i][17].ToString();

                    try
                    {
                        // If parsing fails, nListQty keeps the previous line's value.
                        nListQty = int.Parse(strQty, System.Globalization.NumberStyles.Number);
                    }
                    catch { }

                    // nTempAdd stays 1 unless the order unit is MB005 on a pack-enabled item, so
                    // the modulo and division below give the quantity unchanged in that case.
                    int nTempAdd = 1, nSpecifyQty = 0;

                    if (strMB006 == "1" && strUnit == strMB005)
                    {
                        if(strMB008=="")strMB008="0";

                        nTempAdd = int.Parse(strMB008, System.Globalization.NumberStyles.Number);

                        nListQty *= nTempAdd;
                    }

                    //需出数量
                    nListQty = nListQty - InCop10Number(strID, strRow);

                    string strShowUnit = strUnit;

                    string strShowPrice = strPrice;

                    nSpecifyQty = nListQty;

                    if (nListQty > 0)
                    {
                        // For pack-enabled items, an uneven remainder is shown in MB007 with the
                        // price divided by MB008, unless the order unit was already MB007.
                        // Example: MB008 12, price 24.00 and 30 open gives 30 at 2.00; 24 open
                        // gives 2 at 24.00.
                        if (strMB006 == "1")
                        {
                            if (nSpecifyQty % nTempAdd != 0)
                            {
                                strShowUnit = strMB007;

                                if (strUnit != strMB007)
                                {
                                    strShowPrice = string.Format("{0:f2}", double.Parse(strPrice, System.Globalization.NumberStyles.Number) / nTempAdd);
                                }
                            }
                            else
                            {
                                nSpecifyQty = nListQty / nTempAdd;
                            }
                        }

                        // Column 7 is quantity times shown price to two decimals; columns 11 and
                        // 12 keep the source order number and row, and the code cell's Tag keeps
                        // TD012.
                        int nIndex = dataGridViewEx2.Rows.Add();

                        this.dataGridViewEx2[0, nIndex].Value = strMB001;
                        this.dataGridViewEx2[0, nIndex].Tag = strTD012;
                        this.dataGridViewEx2[1, nIndex].Value = strMB002;
                        this.dataGridViewEx2[2, nIndex].Value = strMB003;
                        this.dataGridViewEx2[4, nIndex].Value = nSpecifyQty;
                        this.dataGridViewEx2[5, nIndex].Value = "0";
                        this.dataGridViewEx2[6, nIndex].Value = strShowPrice;
                        this.dataGridViewEx2[7, nIndex].Value = string.Format("{0:f2}", nSpecifyQty * double.Parse(strShowPrice, System.Globalization.NumberStyles.Number));
                        this.dataGridViewEx2[10, nIndex].Value = "";
                        this.dataGridViewEx2[11, nIndex].Value = strID;
                        this.dataGridViewEx2[12, nIndex].Value = strRow;

                        DataGridViewRow row = dataGridViewEx2.Rows[nIndex];

                        ((DataGridViewComboBoxCell)row.Cells[3]).Items.Clear();

                        ((DataGridViewComboBoxCell)row.Cells[3]).Items.Add(strMB005);

                        if (strMB006 == "1")
                        {
                            ((DataGridViewComboBoxCell)row.Cells[3]).Items.Add(strMB007);

                            dataGridViewEx2.Rows[nIndex].Cells[3].Tag = strMB008;
                        }
                        else
                            dataGridViewEx2.Rows[nIndex].Cells[3].Tag = "1";


                        //单位调整
                        int nGridIndex = 9;

                        // The value is set only when it matches an item in the list, because a
                        // combo box cell holding a value not in its Items raises a data error in
                        // the grid.
                        string strGoodsInfo = strShowUnit;

                        for (int nItem = 0; nItem < ((DataGridViewComboBoxCell)row.Cells[3]).Items.Count; nItem++)
                        {
                            if (strGoodsInfo == ((DataGridViewComboBoxCell)row.Cells[3]).Items[nItem].ToString())
                            {
                                dataGridViewEx2.Rows[nIndex].Cells[3].Value = strGoodsInfo;
                            }
                        }

                        // Column 9's Tag always keeps MB013; its shown value is MB013, divided by
                        // MB008 when the line is shown in MB007.
                        dataGridViewEx2[nGridIndex, nIndex].Tag = strMB013;

                        dataGridViewEx2[nGridIndex, nIndex].Value = strMB013;

                        if (strMB007 == strGoodsInfo && strMB006 == "1")
                        {
                            string strBasePrice = strMB013;

                            string strBaseNum = strMB008;

                            double dbPrice = double.Parse(strBasePrice, System.Globalization.NumberStyles.Number);

                            int nNum = int.Parse(strBaseNum, System.Globalization.NumberStyles.Number);

                            dataGridViewEx2[nGridIndex, nIndex].Value = string.Format("{0:f2}", dbPrice / nNum);
                        }


                        // LoadCK fills the warehouse combo in column 8 first, so the order's
                        // warehouse is selected only if it is among the loaded items.
                        int nColumnComboBox = 8;

                        //载入出库仓库
                        LoadCK(nIndex, nColumnComboBox);

                        string strVarData = strCKBM;

                        for (int nItem = 0; nItem < ((DataGridViewComboBoxCell)row.Cells[nColumnComboBox]).Items.Count; nItem++)
                        {
                            if (strVarData == ((DataGridViewComboBoxCell)row.Cells[nColumnComboBox]).Items[nItem].ToString())
                            {
                                dataGridViewEx2.Rows[nIndex].Cells[nColumnComboBox].Value = strVarData;
                            }
                        }
                    }
                }
            }

            catch 
            {
            }

            // Runs even after an exception, so auto-sizing is restored and gift display and totals
            // match whatever rows were added.
            dataGridViewEx2.EnabledAutoSizeMode(true);

            SetGiftMode();

            ShowTotalInfo();
        }

        /// <summary>
        /// 从订购单转入
        /// </summary>
        private void btnAddFromCop_Click(object sender, System.EventArgs e)
        {
            // Creating a document from an order needs enable_add; nothing changes unless the
            // selection dialog returns Yes.
            if (!q_table.enable_add)
            {
                m_context.MessageBoxEx("您没有新增的权限!", "", "0");

                return;
            }

            frmSelectVerifyCop frmSelectVerifyCop = new frmSelectVerifyCop(m_context);

            if (frmSelectVerifyCop.ShowDialog() == DialogResult.Yes)
            {
                string strCopID = frmSelectVerifyCop.m_TextSelect;

                EnableButton(true);

                ClearButtonText();

                textBox0.Focus();

                ShowWorkingMode("新增");

                //直接切换到开单页面
                tabControlEx1.SelectTab(0);

                // The list page is disabled while the new document is being entered.
                tabPage2.Enabled = false;

                this.tabControlEx1.Refresh();

                this.dateTimePicker1.SetDateTime(string.Format("{0:0000}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}", System.DateTime.Now.Year, System.DateTime.Now.Month,
                            System.DateTime.Now.Day, System.DateTime.Now.Hour, System.DateTime.Now.Minute, 
                            System.DateTime.Now.Second));

                //列表层当前行数值
                if (dataGridViewEx1.CurrentCell != null)
                {
                    // Remembers which list row was selected before entering add mode.
                    m_iLastSelectRow = dataGridViewEx1.CurrentCell.RowIndex;
                }

                // 0 marks the form as being in add mode.
                m_oprType = 0;

                textBox8.Text = GetPersionName(m_context.ErpUserID);

                // Customer, salesperson and memo come from the chosen order; textBox1 is the
                // customer that VerifyData later credits.
                textBox1.Text = frmSelectVerifyCop.m_TextSuplierID;

                comboBoxEx2.Text = frmSelectVerifyCop.m_TextCopPersionID;

                textBox3.Text = frmSelectVerifyCop.m_TextMemo;

                // Lines are loaded before CheckIsFromCop runs, and the number is reserved last so
                // it ends up in textBox0 after ClearButtonText.
                AddFromCopid(strCopID);

                CheckIsFromCop();

                Column13.Visible = false;

                GetCodingNow();
            }
        }

        /// <summary>
        /// Checks the earliest TG003 in COPI09: 1 when now is past 60 days after it, 2 when past 50
        /// days, else 0. Example: earliest 55 days ago gives 2. No rows, no database or an
        /// unparsable date give 0.
        /// </summary>
        public int IsOverTimer()
        {
            int nRet = 0;
            //查找单据是否超期
            string strCommand = "SELECT TOP 1 TG003 from COPI09 ORDER BY  TG003 ASC";

            if (m_context.m_IDataBase != null)
            {
                DataSet ds = m_context.m_IDataBase.GetDataSet(strCommand);

                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {

                    try
                    {
                        string str = ds.Tables[0].Rows[0][0].ToString();

                        DateTime searchDate = DateTime.Now;


                        DateTime deadLine = DateTime.Parse(str).AddDays(60);

                        DateTime alertLine = DateTime.Parse(str).AddDays(50);


                        if (searchDate > deadLine)//已经超期
                            nRet = 1;
                        else if (searchDate > alertLine)//临近要超期
                            nRet = 2;
                        else nRet =0;
                    }
                    catch
                    { }
                }
            }

            return nRet;
        }

        private void GetCodingNow()
        {
            // Reset first so a failed or null plugin call leaves no number and index "0".
            m_strCodingNow = "";

            m_strCodingIndex = "0";

            IPluginReturn ret = m_context.evExcutePluginEx.Invoke("CmsPlugin", "GETCODING", 1, "COPI09", "", "", "", "", "", "", "");

            if (ret != null)
            {
                if (ret.ResultOK)
                {
                    m_strCodingNow = ret.ResultString1;

                    m_strCodingIndex = ret.ResultString2;

                    // A number reserved ahead of time fills textBox0 as read-only and moves focus
                    // to the customer box; an empty one leaves the box editable for manual entry.
                    textBox0.Text = m_strCodingNow;

                    //已经提前取号
                    if (m_strCodingNow == "")
                    {
                        textBox0.ReadOnly = false;    
                    }
                    else
                    {
                        textBox0.ReadOnly = true;

                        this.textBox1.Focus();

                    }

                }
            }
        }

        private bool UseCodingNow()
        {
            bool bRet = false;

            // The reserved index is used only while textBox0 still holds the reserved number; an
            // edited or manual number returns false without calling the plugin.
            if (textBox0.Text == this.m_strCodingNow)
            {
                IPluginReturn ret = m_context.evExcutePluginEx.Invoke("CmsPlugin", "USECODING", 1, "COPI09", m_strCodingIndex, "", "", "", "", "", "");

                if (ret != null)
                {
                    if (ret.ResultOK)
                    {
                        bRet = true;
                    }
                }
            }

            return bRet;
        }

        private void btnIsGiftGoods_Click(object sender, System.EventArgs e)
        {
            // Without enable_gift only a message is shown, and the else branch keeps the row
            // unchanged.
            if (!q_table.enable_gift)
            {
                m_context.MessageBoxEx("您没有设置赠品的权限!", "", "0");
            }

            else if (dataGridViewEx2.CurrentCell != null)
            {
                int nColumn = 7;

                int nRow=dataGridViewEx2.CurrentCell.RowIndex;

                // Marks the current row as a gift with column 6 and a grey back colour, sets its
                // amount in column 7 to 0.00, then recomputes totals so they leave out the gift.
                dataGridViewEx2.SetIsGiftRow(dataGridViewEx2.CurrentCell.RowIndex, 6, true, Color.FromArgb(234, 234, 234));

                dataGridViewEx2.Rows[nRow].Cells[nColumn].Value = "0.00";


                ShowTotalInfo();

            }
        }
    }
}
