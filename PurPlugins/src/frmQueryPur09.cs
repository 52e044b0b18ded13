/*
 * Reuses the frmQueryPur14 query dialog for PURI09: the constructor only swaps the three filtered
 * field names and the SELECT template whose {0} receives the WHERE clause.
 */
using ERP.Plugins;

namespace PurPlugins
{
    /// <summary>
    /// 采购进货单查询条件, 列表列与 PURI09.LoadData 相同.
    /// </summary>
    public class frmQueryPur09 : frmQueryPur14
    {
        public frmQueryPur09(IPluginContext context) : base(context)
        {
            m_strNoField = "TG001";
            m_strDateField = "TG004";
            m_strSupplierField = "TG002";
            // Rows are sorted by TG003 descending while the date filter uses TG004, and TOP 1000
            // caps the list.
            m_strSelect = "select TOP 1000 TG001,TG002,MA003,TG005,TG006,TG003,TG004,TG007,TG008,MD002,TG011,QMD002,TG012,TG017,TG018,TG019 FROM ((PURI09 LEFT JOIN PURI01 ON PURI09.TG002 = PURI01.MA001) LEFT JOIN ADMI03 ON PURI09.TG010 = ADMI03.MD001) LEFT JOIN (SELECT MD001 AS QMD001, MD002 AS QMD002 FROM ADMI03) AS QADMI03 ON PURI09.TG009 = QADMI03.QMD001 {0} order by TG003 DESC";
        }
    }
}
