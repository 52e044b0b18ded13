/*
 * Adds zero-quantity INVI99 rows for INVI15 products that have no row yet for a given MC002 value.
 * AddProcductToInvi99WithAllCK reads every MR001 from INVI12, ordered by MR003, and runs
 * AddProductToInvi99 once for each.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace InvPlugins
{
    class Invi99System
    {
        string GetPluginName
        {
            get { return "Invi99System"; }
        }
        public ERP.Plugins.IPluginContext m_context = null;

        public Invi99System(ERP.Plugins.IPluginContext context)
        {
            this.m_context = context;
        }

        //新增物品的時候，要為其新增所有的庫存
        public void AddProductToInvi99(string strCKName)
        {
            // A null name becomes empty, and single quotes are doubled so the value fits inside a
            // quoted SQL literal, e.g. A'B becomes A''B.
            string safeCKName = (strCKName ?? "").Replace("'", "''");
            // 輸入和輸出的
            string insertSql1 = string.Format("insert into INVI99(MC001,MC002,MC003,MC004,MC005) " +
                "SELECT MB001,'{0}',0,0,MB007 " +
                "  FROM INVI15 where INVI15.MB006=1 and INVI15.MB001 not in (select MC001 from INVI99 where MC002='{1}')"
                , safeCKName, safeCKName);
            // The two inserts differ only in the MB006 filter and in which column fills MC005.
            // Products whose MB006 is neither 0 nor 1 get no row. The NOT IN clause means a rerun
            // adds nothing new.
            string insertSql2 = string.Format("insert into INVI99(MC001,MC002,MC003,MC004,MC005) " +
                "SELECT MB001,'{0}',0,0,MB005 " +
                "  FROM INVI15 where INVI15.MB006=0 and INVI15.MB001 not in (select MC001 from INVI99 where MC002='{1}')"
                , safeCKName, safeCKName);          
            if (this.m_context != null)
            {
                this.m_context.m_IDataBase.ExecuteNonquery(insertSql1);
                this.m_context.m_IDataBase.ExecuteNonquery(insertSql2);
            }
        }

        //把所有新，增加的物品，都加入到每個倉庫中去
        public void AddProcductToInvi99WithAllCK()
        {
            // Any exception from the query or the inserts is caught and discarded, so
            // PerformAction sees no failure.
            try
            {
            string selectSqlStr = "select MR001 from INVI12 order by MR003 asc";
            DataSet ds = this.m_context.m_IDataBase.GetDataSet(selectSqlStr);

            if (ds == null)
            {
                return;
            }

            int nRowCounts = ds.Tables[0].Rows.Count;

            string tmpST;

            for (int i = 0; i < nRowCounts; i++)
            {
                tmpST = ds.Tables[0].Rows[i][0].ToString();

                this.AddProductToInvi99(tmpST);
            }
            }
            catch {}
        }
    }
}
