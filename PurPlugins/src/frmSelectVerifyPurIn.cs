/*
 * Two lookup dialogs built on frmSelectSupplier that supply their own caption, headers and grouped
 * query. frmSelectVerifyPur inherits OnSelectRow from frmSelectVerifyPurIn, so both read columns
 * 0, 2, 4, 5 and 6 into the same fields. GROUP BY collapses detail lines to one row per header.
 */
using ERP.Plugins;

namespace PurPlugins
{
    /// <summary>
    /// 选择已审核、尚有未退数量的采购进货单(生成退货单用).
    /// </summary>
    public class frmSelectVerifyPurIn : frmSelectSupplier
    {
        public string m_TextSuplierID = "";
        public string m_TextSupplierID = "";
        public string m_TextPurPersionID = "";
        public string m_TextMemo = "";

        public frmSelectVerifyPurIn(IPluginContext context) : this(context, "选择进货单", new string[] { "进货单号", "进货日期", "供应商编号", "供应商名称", "供应商单号", "采购人员", "备注" })
        {
        }

        protected frmSelectVerifyPurIn(IPluginContext context, string strCaption, string[] headers) : base(context, strCaption, headers)
        {
            // GetSQL is virtual, so this call already runs the most derived override, and the list
            // is filled before the dialog opens.
            LoadData(0);
        }

        protected override string GetSQL(int i)
        {
            // Detail rows from PURI10 are kept only when TG008 is 'Y' and TH005 exceeds TH006.
            // Grouping then leaves one row per TG001.
            return string.Format("select {0} TG001,TG004,TG002,MA003,TG005,TG006,TG007 from (PURI10 LEFT JOIN PURI09 ON PURI10.TH001 = PURI09.TG001) LEFT JOIN PURI01 ON PURI09.TG002 = PURI01.MA001 where TG008='Y' AND TH005>TH006 AND (TG001 like @p0 OR TG002 like @p0 OR MA003 like @p0) GROUP BY TG001,TG004,TG002,MA003,TG005,TG006,TG007 order by TG004 DESC", i == 1 ? "" : "TOP 50");
        }

        protected override void OnSelectRow(int rowIndex)
        {
            base.OnSelectRow(rowIndex);
            // Indexes follow the header order: 2 is the supplier-number column, and 4, 5 and 6 are
            // the next three headers.
            m_TextSuplierID = dataGridViewEx1[2, rowIndex].Value.ToString();
            m_TextSupplierID = dataGridViewEx1[4, rowIndex].Value.ToString();
            m_TextPurPersionID = dataGridViewEx1[5, rowIndex].Value.ToString();
            m_TextMemo = dataGridViewEx1[6, rowIndex].Value.ToString();
        }
    }

    /// <summary>
    /// 选择已审核、尚未交完的采购订单(生成进货单用).
    /// </summary>
    public class frmSelectVerifyPur : frmSelectVerifyPurIn
    {
        public frmSelectVerifyPur(IPluginContext context) : base(context, "选择采购订单", new string[] { "订单编号", "订单日期", "供应商编号", "供应商名称", "供应商单号", "采购人员", "备注" })
        {
        }

        protected override string GetSQL(int i)
        {
            // Keeps lines whose order has TC008 'Y' and whose TD011 is not 'Y', grouped to one row
            // per TC001.
            return string.Format("select {0} TC001,TC004,TC002,MA003,TC005,TC006,TC007 from (PURI08 LEFT JOIN PURI07 ON PURI08.TD001 = PURI07.TC001) LEFT JOIN PURI01 ON PURI07.TC002 = PURI01.MA001 where TC008='Y' AND TD011<>'Y' AND (TC001 like @p0 OR TC002 like @p0 OR MA003 like @p0) GROUP BY TC001,TC004,TC002,MA003,TC005,TC006,TC007 order by TC004 DESC", i == 1 ? "" : "TOP 50");
        }
    }
}
