/*
 * Works out product units, prices and stock counts, and sends every query through the database
 * object held by m_context. Unit rows come from INVI17 joined to INVI15. GetMinUnits picks a base
 * unit and its rate to the main unit. CalcUnistCHL turns all of a product's unit rows into a
 * conversion set that says how many base units each unit holds, and GetUnitsZHLV,
 * GetUnitsToUnitsZHLV, GetProductCB and ReCalcProductPrices read from that set.
 * ReCalcProductPrices totals approved document lines in base units and writes quantity and money
 * back to INVI15. Price lookups try the per-unit INVI17 row first and fall back to the INVI15
 * columns for the main unit.
 */
using System;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using _DatabaseFactory;
using System.Windows.Forms;


namespace ERP.Plugins
{
    /// <summary>
    /// Holds no state but m_context, so one instance can serve every caller of the same context.
    /// The context also keeps an instance in m_pGlobalFuntions, which ReCalcProductPrices and
    /// GetProductCB call into.
    /// </summary>
    public class GlobalFunction
    {
        /// <summary>
        /// Source of the database object for every query here. It is null until SetContext runs, so
        /// any method that queries throws NullReferenceException before then.
        /// </summary>
        public IPluginContext m_context;
        public GlobalFunction()
        {

        }
        /// <summary>
        /// Stores the context object itself, so a later change to its m_IDataBase is used by the
        /// next query.
        /// </summary>
        public void SetContext(IPluginContext context)
        {
            m_context = context;;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. a'b
        /// becomes a''b. Null comes back as null, which string.Format writes as nothing.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }


        /// <summary>
        /// 根据产品编号加载包装的方法
        /// </summary>
        /// <param name="strID">产品编号</param>
        /// <param name="comboxCell">DataGridViewComboBoxCell</param>
        public void AddUnitsToComboBox(string strID, DataGridViewComboBoxCell comboxCell)
        {
            // Each INVI17 row for the product gives one item, in the order the database returns
            // them; an unknown product adds nothing.
            string strSql = string.Format("SELECT MN002 FROM INVI17 where MN001='{0}'", SqlText(strID));

            DataSet pDataSet = m_context.m_IDataBase.GetDataSet(strSql);

            if (pDataSet != null && pDataSet.Tables[0].Rows.Count > 0)
            {
                for
                (int i = 0; i < pDataSet.Tables[0].Rows.Count; i++)
                {
                    // A null cell skips the add, but the query still runs. Items are appended
                    // without clearing, so calling twice lists each unit twice.
                    if (comboxCell != null)
                    {
                        comboxCell.Items.Add(pDataSet.Tables[0].Rows[i][0].ToString());

                    }
                }
            }

            if (pDataSet != null)
            {
                pDataSet.Dispose();
                pDataSet = null;
            }
        }


        /// <summary>
        /// 取最小包装的名称,并同时返回主包装名称和最小包装对主包装的转换率(最小包装在上面,而且是最大的)
        /// </summary>
        /// <param name="strID"></param>
        /// <param name="iTransID"></param>
        /// <returns></returns>
        public string GetMinUnits(string strID, int iTransID, ref string strMainUnits, ref int iMiZHL)
        {
            string strUnits = "";
            string strSql, strSql2;
            string strTemp = "";
            // Out values are reset first, so a product with no unit rows returns the main unit at
            // rate 1 instead of the caller's old values.
            strMainUnits = "";
            iMiZHL = 1;

            // The main unit name is INVI15.MB005; it is fetched after the unit query.
            strSql2 = string.Format("SELECT TOP 1 MB005 FROM INVI15 where MB001='{0}' ", SqlText(strID));

            // Among rows with MN004=0 and MB006=1, the one with the largest MN003 wins. E.g.
            // type-0 rows Pc with MN003 12 and Pack with MN003 4 give Pc at rate 12.
            strSql = string.Format("SELECT TOP 1 INVI17.MN002, INVI17.MN003 FROM INVI17 LEFT JOIN INVI15 ON INVI17.MN001 = INVI15.MB001  where MB006=1 and MN004=0 and MN001='{0}' order by MN003 DESC", SqlText(strID));


            DataSet pDataSet = m_context.m_IDataBase.GetDataSet(strSql, iTransID);

            if (pDataSet != null && pDataSet.Tables[0].Rows.Count > 0)
            {
                try
                {
                    strUnits = get_DataSetValue(pDataSet, 0, 0);
                    strTemp = get_DataSetValue(pDataSet, 0, 1);
                    // An empty MN003 becomes 0, so the returned rate is 0 in that case, not 1.
                    if (strTemp == "")
                    {
                        strTemp = "0";
                    }
                    // A parse failure falls into the empty catch below: the unit name stays set
                    // and iMiZHL stays 1.
                    iMiZHL = int.Parse(strTemp);
                }
                catch
                {
                }
            }
            if (pDataSet != null)
            {
                pDataSet.Dispose();
                pDataSet = null;
            }

            DataSet pDataSet2 = m_context.m_IDataBase.GetDataSet(strSql2, iTransID);
            if (pDataSet2 != null && pDataSet2.Tables[0].Rows.Count > 0)
            {
                strMainUnits = get_DataSetValue(pDataSet2, 0, 0);
            }

            if (pDataSet2 != null)
            {
                pDataSet2.Dispose();
                pDataSet2 = null;
            }
            // With no qualifying INVI17 row, the main unit serves as its own base unit at rate 1.
            if (strUnits == "")
            {
                strUnits = strMainUnits;
                iMiZHL = 1;
            }
            return strUnits;
        }

        /// <summary>
        /// Runs the same unit query as GetMinUnits, but the main unit name comes from the caller
        /// instead of INVI15. The rate is parsed without a catch, so an empty or non-numeric MN003
        /// throws FormatException to the caller.
        /// </summary>
        public string GetMinUnitsOnly(string strID, int iTransID, string strMainUnits, ref int iMiZHL)
        {
            string strUnits = "";
            string strSql;

            iMiZHL = 1;

            strSql = string.Format("SELECT TOP 1 INVI17.MN002, INVI17.MN003 FROM INVI17 LEFT JOIN INVI15 ON INVI17.MN001 = INVI15.MB001  where MB006=1 and MN004=0 and MN001='{0}' order by MN003 DESC", SqlText(strID));


            DataSet pDataSet = m_context.m_IDataBase.GetDataSet(strSql, iTransID);

            if (pDataSet != null && pDataSet.Tables[0].Rows.Count > 0)
            {
                strUnits = pDataSet.Tables[0].Rows[0][0].ToString();
                iMiZHL = int.Parse(pDataSet.Tables[0].Rows[0][1].ToString());

            }
            if (pDataSet != null)
            {
                pDataSet.Dispose();
                pDataSet = null;
            }


            // Also taken when the row exists but its MN002 is empty.
            if (strUnits == "")
            {
                strUnits = strMainUnits;
                iMiZHL = 1;
            }
            return strUnits;
        }

        /// <summary>
        /// 根据产品,生成这个产品可以包装的换算方法,从小往大推算,这个方法必须在前面获得最小包装和最大包装值以后再调用
        /// </summary>
        /// <param name="strID">产品编号</param>
        /// <param name="iTransID">数据库事务ID</param>
        /// <param name="strMinUnits">最小包装</param>
        /// <param name="strMainUnits">最大包装(主包装)</param>
        /// <param name="iMiZHL">主包装和最小包装的转换率</param>
        /// <param name="ds">换成换算率集合</param>
        public bool CalcUnistCHL(string strID, int iTransID, string strMinUnits, string strMainUnits, int iMiZHL, ref DataSet ds)
        {
            string strSql = "";

            // Takes every unit row for the product, of any MN004 type, not only the row
            // GetMinUnits picked.
            strSql = string.Format(" SELECT MN002,MN003,MN004 FROM INVI17 LEFT JOIN INVI15 ON INVI17.MN001 = INVI15.MB001  where MB006=1 AND MN001='{0}'", SqlText(strID));
            // A DataSet passed in is disposed and replaced; the caller gets the new one back
            // through ref.
            if (ds != null)
            {
                ds.Dispose();
                ds = null;
            }

            ds = m_context.m_IDataBase.GetDataSet(strSql, iTransID);
            int nZHL = 0;
            int nZHLType = 0;
            int n = 0;
            int iCount = ds.Tables[0].Rows.Count;
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string strUnitsName = ds.Tables[0].Rows[i][0].ToString();
                    nZHL = int.Parse(ds.Tables[0].Rows[i][1].ToString());
                    nZHLType = int.Parse(ds.Tables[0].Rows[i][2].ToString());
                    // Type 0 divides the main-unit rate by MN003. With iMiZHL 12, MN003 4 becomes
                    // 3 and MN003 12 becomes 1. Integer division truncates, so MN003 5 gives 2.
                    if (nZHLType == 0)      //0乘小的单位得到大的,大÷小
                    {
                        if (nZHL != 0)
                        {
                            n = iMiZHL / nZHL;
                        }
                        else
                        {
                            // A zero MN003 maps to 0, which callers of GetUnitsZHLV read as an
                            // unknown unit.
                            n = 0;
                        }
                    }
                    else if (nZHLType == 1)    //1除小的单位得到大的,小X大
                    {
                        // Type 1 multiplies instead: iMiZHL 12 with MN003 2 gives 24.
                        n = iMiZHL * nZHL;
                    }
                    // MN003 is overwritten in place, so after this call column 1 holds base-unit
                    // counts rather than stored rates. n is not reset per row, so a row whose
                    // MN004 is neither 0 nor 1 repeats the previous row's value, or 0 on the first
                    // row.
                    ds.Tables[0].Rows[i][1] = n;
                }
            }
            DataRow dr = null;
            if (ds == null)
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("MN002");
                dt.Columns.Add("MN003");
                dt.Columns.Add("MN004");
                dr = dt.NewRow();
            }
            else
            {
                dr = ds.Tables[0].NewRow();
            }

            // The main unit is appended last with MN003 = iMiZHL and MN004 = 1, so a lookup by its
            // name succeeds even with no INVI17 row for it. If INVI17 does list it, GetUnitsZHLV
            // stops at that earlier row.
            dr["MN002"] = strMainUnits;
            dr["MN003"] = iMiZHL;
            dr["MN004"] = 1;
            ds.Tables[0].Rows.Add(dr);
            // Returns true on every path that does not throw.
            return true;
        }

        /// <summary>
        /// Checks each character, not order or count: "1-2..," passes and the empty string returns
        /// true. Null throws NullReferenceException, and Char.IsDigit also accepts non-ASCII
        /// decimal digits.
        /// </summary>
        public bool IsDecimal(string str)
        {
            bool b = true;
            for (int i = 0; i < str.Length; i++)
            {
                if (!Char.IsDigit(str[i]) && str[i] != '.' && str[i] != ',' && str[i] != '-')
                {
                    b = false;
                    break;
                }
            }
            return b;
        }


        /// <summary>
        /// 传入一个换算集, 一个他的包装名称,返回这个包装对最小包装的换算率
        /// </summary>
        /// <param name="strUnits"></param>
        /// <returns></returns>
        public int GetUnitsZHLV(DataSet ds, string strUnits)
        {
            // Zero doubles as "not found": it is returned for a null or empty set and for a name
            // with no row.
            int iZHLV = 0;
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Exact, case-sensitive match on column 0; the first matching row wins.
                    if (ds.Tables[0].Rows[i][0].ToString() == strUnits)
                    {
                        // With a set from CalcUnistCHL, this is how many base units one strUnits
                        // holds.
                        iZHLV = int.Parse(ds.Tables[0].Rows[i][1].ToString());
                        break;
                    }
                }
            }

            return iZHLV;
        }



        /// <summary>
        ///  根据传入的换算集合计算出,某包装A到 包装b的换算值
        /// </summary>
        /// <param name="strUnitsFrom">包装A</param>
        /// <param name="strUnitsTo">包装B</param>
        /// <returns></returns>
        public double GetUnitsToUnitsZHLV(DataSet ds, string strUnitsFrom, string strUnitsTo)
        {
            int zhlvFrom = GetUnitsZHLV(ds, strUnitsFrom);
            int zhlvTo = GetUnitsZHLV(ds, strUnitsTo);

            // Floating-point division, so from Pack (3) to a main unit of 12 gives 0.25. A zhlvTo
            // of 0 gives Infinity, or NaN when zhlvFrom is also 0, rather than an exception.
            return (double)zhlvFrom / zhlvTo;
        }

        /// <summary>
        /// Reads one INVI17 row for the product and unit and returns its stored MN003 and MN004
        /// unconverted. Returns true only when a row exists; otherwise the ref values are left as
        /// the caller passed them.
        /// </summary>
        public bool GetUnitsToMainUnitsZHL(string strProductID, string strUnintsName, int iTransID, ref int iZHLV, ref int iZhlvType)
        {
            bool bOK = false;
            string strSql = "";

            strSql = string.Format(" SELECT MN002,MN003,MN004 FROM INVI17 LEFT JOIN INVI15 ON INVI17.MN001 = INVI15.MB001  where MB006=1 AND MN001='{0}' AND MN002='{1}'", SqlText(strProductID), SqlText(strUnintsName));
            DataSet ds = m_context.m_IDataBase.GetDataSet(strSql, iTransID);

            int iCount = ds.Tables[0].Rows.Count;
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                // The break ends the loop after the first row.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    iZHLV = int.Parse(ds.Tables[0].Rows[i][1].ToString());
                    iZhlvType = int.Parse(ds.Tables[0].Rows[i][2].ToString());
                    bOK = true;
                    break;
                }
            }
            if (ds != null)
            {
                ds.Dispose();
                ds = null;
            }
            return bOK;
        }

        /// <summary>
        /// 转化才单位,比如传入个12个,可以转化为4简2个,传来的必须是个最小单位的总数
        /// </summary>
        /// <param name="totoalNum"></param>
        /// <param name="strMinUnitsName"></param>
        /// <param name="strMainUnitsName"></param>
        /// <param name="iZHLV"></param>
        /// <returns></returns>
        public string TransDH(int totoalNum, string strMinUnitsName, string strMainUnitsName, int iZHLV)
        {
            int iMainNum = 0;
            string strTemp = "";
            // Splits only when the unit names differ and the rate is nonzero. totoalNum 14 at rate
            // 12 gives "1Box2Pc"; 24 gives " 2Box" with a leading space.
            if (strMainUnitsName != strMinUnitsName && iZHLV != 0)
            {
                iMainNum = totoalNum / iZHLV;
                // The C# remainder keeps the sign of the dividend, so -14 gives -1 main and -2
                // base units.
                int iMiniNum = totoalNum % iZHLV;
                if (iMiniNum == 0)
                {
                    strTemp = string.Format(" {0}{1}", iMainNum, strMainUnitsName);
                }
                else
                {
                    strTemp = string.Format("{0}{1}{2}{3}", iMainNum, strMainUnitsName, iMiniNum, strMinUnitsName);
                }
            }
            else
            {
                // Otherwise the whole total is shown with the main unit name, e.g. " 14 Box", with
                // spaces before and between.
                strTemp = string.Format(" {0} {1}", totoalNum, strMainUnitsName);
            }
            return strTemp;
        }

        /// <summary>
        /// 取产品向某包装的价格,传入产品编号,产品包装
        /// 如果有特价,返回特价.如果 无,返回其他
        /// </summary>
        /// <param name="strID"></param>
        /// <param name="strUnitsName"></param>
        /// <param name="dblPurPrices"></param>
        /// <param name="dblCopPrices"></param>
        /// <returns></returns>
        public bool GetUnitsPrices(string strID, string strUnitsName, ref double dblPurPrices, ref double dblCopPrices)
        {
            bool bOK = false;
            // Columns in order are MN003 rate, MN004 rate type, MN005, MN006, then INVI15's MB013
            // and MB016. get_DataSetValue turns a database null into "".
            string strSql = string.Format("SELECT MN003,MN004,MN005,MN006,MB013,MB016 FROM INVI17 LEFT JOIN INVI15 ON INVI17.MN001 = INVI15.MB001 where MN001='{0}' AND MN002='{1}'", SqlText(strID), SqlText(strUnitsName));
            DataSet pDataSet = m_context.m_IDataBase.GetDataSet(strSql);
            // Both prices are zeroed first, so a false result leaves them 0 unless a parse fails
            // partway through.
            dblPurPrices = 0;
            dblCopPrices = 0;
            try
            {
                if (pDataSet != null && pDataSet.Tables[0].Rows.Count > 0)
                {
                    string strZHLV = get_DataSetValue(pDataSet, 0, 0);
                    string strZHLVTYPE = get_DataSetValue(pDataSet, 0, 1);
                    string sCopPrices = get_DataSetValue(pDataSet, 0, 2);
                    string sPurPrices = get_DataSetValue(pDataSet, 0, 3);
                    string strMainCopPrices = get_DataSetValue(pDataSet, 0, 4);
                    string strMainPurPrices = get_DataSetValue(pDataSet, 0, 5);

                    // Only MN005 and MN003 get an empty-to-0 default. An empty MN006, or an empty
                    // main price needed below, throws FormatException, and the catch turns the
                    // result into false.
                    if (sCopPrices == "") sCopPrices = "0";
                    if (strZHLV == "") strZHLV = "0";

                    int zhlv = int.Parse(strZHLV);
                    dblCopPrices = double.Parse(sCopPrices);
                    // A zero unit price is derived from the main-unit price by the stored rate:
                    // type 0 divides, type 1 multiplies. E.g. MB013 24 at rate 12, type 0, gives
                    // 2. Other types leave it 0.
                    if (dblCopPrices == 0 && zhlv != 0)
                    {
                        if (strZHLVTYPE == "0")
                            dblCopPrices = double.Parse(strMainCopPrices) / zhlv;
                        else if (strZHLVTYPE == "1")
                            dblCopPrices = double.Parse(strMainCopPrices) * zhlv;
                    }
                    dblPurPrices = double.Parse(sPurPrices);
                    if (dblPurPrices == 0 && zhlv != 0)
                    {
                        if (strZHLVTYPE == "0")
                            dblPurPrices = double.Parse(strMainPurPrices) / zhlv;
                        else if (strZHLVTYPE == "1")
                            dblPurPrices = double.Parse(strMainPurPrices) * zhlv;
                    }
                    bOK = true;
                }
                // Disposed before the fallback query reuses the variable. Setting it to null keeps
                // the finally block from disposing it a second time.
                if (pDataSet != null)
                {
                    pDataSet.Dispose();
                    pDataSet = null;
                }
                // With no INVI17 row, falls back to INVI15 where MB005 equals the unit name and
                // uses MB013 and MB016 unchanged.
                if (!bOK)
                {
                    strSql = string.Format("SELECT MB013,MB016 FROM INVI15 where MB001='{0}' AND MB005='{1}'", SqlText(strID), SqlText(strUnitsName));
                    pDataSet = m_context.m_IDataBase.GetDataSet(strSql);
                    if (pDataSet != null && pDataSet.Tables[0].Rows.Count > 0)
                    {
                        string strMainCopPrices = pDataSet.Tables[0].Rows[0][0].ToString();
                        string strMainPurPrices = pDataSet.Tables[0].Rows[0][1].ToString();

                        dblCopPrices = double.Parse(strMainCopPrices);
                        dblPurPrices = double.Parse(strMainPurPrices);
                        bOK = true;
                    }
                }
            }
            catch
            {
                bOK = false;
            }
            finally
            {
                if (pDataSet != null)
                {
                    pDataSet.Dispose();
                    pDataSet = null;
                }
            }

            return bOK;
        }



        /// <summary>
        /// Returns a lowest price for the unit based on INVI15.MB015. It is scaled by the INVI17
        /// rate when a unit row exists, taken as stored when the unit equals MB005, and 0
        /// otherwise. There is no try block, so unparseable values throw.
        /// </summary>
        public double GetUnitsMinCopPrices(string strID, string strUnitsName)
        {
            bool bOK = false;
            string strSql = string.Format("SELECT MN003,MN004,MN005,MN006,MB013,MB016,MB015 FROM INVI17 LEFT JOIN INVI15 ON INVI17.MN001 = INVI15.MB001 where MN001='{0}' AND MN002='{1}'", SqlText(strID), SqlText(strUnitsName));
            DataSet pDataSet = m_context.m_IDataBase.GetDataSet(strSql);
            if (pDataSet != null && pDataSet.Tables[0].Rows.Count > 0)
            {
                string strZHLV = pDataSet.Tables[0].Rows[0][0].ToString();
                string strZHLVTYPE = pDataSet.Tables[0].Rows[0][1].ToString().Trim();
                string sCopPrices = pDataSet.Tables[0].Rows[0][2].ToString();
                string sPurPrices = pDataSet.Tables[0].Rows[0][3].ToString();
                string strsPrices = pDataSet.Tables[0].Rows[0][4].ToString();
                string strCopPrices = pDataSet.Tables[0].Rows[0][5].ToString();

                string strLowestPrices = pDataSet.Tables[0].Rows[0][6].ToString();
                if (strLowestPrices == "")
                {
                    strLowestPrices = "0";
                }


                // An empty MN003 throws here. A rate of 0, or a trimmed type other than "0" or
                // "1", yields 0. E.g. MB015 36 at rate 12, type 0, gives 3.
                int zhlv = int.Parse(strZHLV);
                double minPrice = 0;
                if (zhlv != 0)
                {

                    if (strZHLVTYPE == "0")
                        minPrice = double.Parse(strLowestPrices) / zhlv;
                    else if (strZHLVTYPE == "1")
                        minPrice = double.Parse(strLowestPrices) * zhlv;
                }
                bOK = true;

                if (pDataSet != null)
                {
                    pDataSet.Dispose();
                    pDataSet = null;
                }
                return minPrice;
            }


            if (!bOK)
            {
                // Main-unit fallback: MB015 is returned as stored, with empty read as 0.
                strSql = string.Format("SELECT MB013,MB015 FROM INVI15 where MB001='{0}' AND MB005='{1}'", SqlText(strID), SqlText(strUnitsName));
                pDataSet = m_context.m_IDataBase.GetDataSet(strSql);
                if (pDataSet != null && pDataSet.Tables[0].Rows.Count > 0)
                {
                    string sCustomPrices = pDataSet.Tables[0].Rows[0][0].ToString();
                    string strLowestPrices = pDataSet.Tables[0].Rows[0][1].ToString();
                    if (strLowestPrices == "")
                    {
                        strLowestPrices = "0";
                    }

                    double minPrice = double.Parse(strLowestPrices);
                    bOK = true;
                    if (pDataSet != null)
                    {
                        pDataSet.Dispose();
                        pDataSet = null;
                    }
                    return minPrice;
                }
            }

            if (pDataSet != null)
            {
                pDataSet.Dispose();
                pDataSet = null;
            }
            // Reached only when neither query found a row.
            return 0;
        }


        /// <summary>
        /// Creates the INVI99 row for a product in one warehouse when none exists, with MC003 and
        /// MC004 at 0 and MC005 set to the given unit name; an existing row is left untouched. The
        /// count and the insert both run in transaction iTransID.
        /// </summary>
        public void AddProcductToInvi99(int iTransID, string strProductID, string strMinUnitsName, string strCKName)
        {
            //第1步:先确认INVI99 中有没有这个产品信息,如果没有,立即添加.

            //第3步,增加INVI99的信息
            string strSql = "Select count(MC001) FROM INVI99 where MC001=@p0 AND MC002=@p1";
            // The count query receives the product and warehouse as values for @p0 and @p1 rather
            // than as text spliced into the SQL.
            if
            (m_context.m_IDataBase.GetRecordCount(strSql, iTransID, strProductID, strCKName) <= 0)
            {        //表示库中没有的时候添加默认都为Zero的.
                strSql = string.Format("insert into INVI99(MC001,MC002,MC003,MC004,MC005) VALUES('{0}','{1}',0,0,'{2}')", SqlText(strProductID), SqlText(strCKName), SqlText(strMinUnitsName));
                m_context.m_IDataBase.ExecuteNonquery(strSql, iTransID);
            }
        }

        public void AddProductToInvi99(string strCKName)
        {
        }


        public void AddProcductToInvi99WithAllCK()
        {
        }


        /// <summary>
        /// Recomputes a product's total base-unit quantity and money from approved documents,
        /// writes them to INVI15.MB027 and MB028, and returns 1. It returns 0 without writing when
        /// any line's unit is missing from the conversion set, leaving the ref totals part-summed.
        /// </summary>
        public int ReCalcProductPrices(int iTransID, string strID, ref int totalNumber, ref double totalMoneys)
        {
            totalNumber = 0;
            totalMoneys = 0;         //1.算出所有入库的数量.

            string strSql;
            DataSet ds = null;
            int iMainToMinRate = 1;
            int iZHLV = 0;
            string strMainUnits = "";
            // The conversion set must exist before the loops, because each line's unit is turned
            // into base units through GetUnitsZHLV.
            string strMinUnits = GetMinUnits(strID, iTransID, ref strMainUnits, ref iMainToMinRate);
            CalcUnistCHL(strID, iTransID, strMinUnits, strMainUnits, iMainToMinRate, ref ds);

            //采购入库
            strSql = string.Format(
                "SElECT TH003,TH004,SUM(TH005) AS STH005,SUM(TH008) AS STH008,MB005,MB006,MB007,MB008  From  (PURI10 LEFT JOIN PURI09 ON PURI10.TH001=TG001 )  LEFT JOIN INVI15 ON PURI10.TH003=INVI15.MB001  WHERE  TG008='Y' AND TH003='{0}' GROUP BY TH003,TH004,MB005,MB006,MB007,MB008 ", SqlText(strID));
            // Only lines whose header has TG008='Y' count. Rows are grouped by unit: column 1 is
            // the unit, column 2 the summed quantity, column 3 the summed amount.
            DataSet ds2 = m_context.m_IDataBase.GetDataSet(strSql, iTransID);
            if (ds2 != null && ds2.Tables[0].Rows.Count > 0)
            {
                for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                {
                    iZHLV = GetUnitsZHLV(ds, ds2.Tables[0].Rows[j][1].ToString());
                    // An unknown unit ends the whole recalculation before the UPDATE runs.
                    if (iZHLV == 0)
                    {
                        return 0;
                    }
                    // E.g. 5 Box at 12 base units each adds 60 to the quantity and the line
                    // amount, say 600, to the money.
                    totalNumber = totalNumber + (int.Parse(ds2.Tables[0].Rows[j][2].ToString()) * iZHLV);
                    totalMoneys = totalMoneys + double.Parse(ds2.Tables[0].Rows[j][3].ToString());
                }
            }
            if (ds2 != null)
            {
                ds2.Dispose();
                ds2 = null;
            }

            //采购退货出库

            strSql = string.Format(
    @"SElECT TJ003,TJ004,SUM(TJ005) AS STJ005,SUM(TJ007) AS STJ007,MB005,MB006,MB007,MB008  From  (PURI12 LEFT JOIN PURI11 ON PURI12.TJ001=TI001)   LEFT JOIN INVI15 ON PURI12.TJ003=INVI15.MB001  WHERE  TI008='Y' AND TJ003='{0}'  GROUP BY TJ003,TJ004,MB005,MB006,MB007,MB008 ", SqlText(strID));
            ds2 = m_context.m_IDataBase.GetDataSet(strSql, iTransID);
            if (ds2 != null && ds2.Tables[0].Rows.Count > 0)
            {
                for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                {
                    iZHLV = GetUnitsZHLV(ds, ds2.Tables[0].Rows[j][1].ToString());
                    if (iZHLV == 0)
                    {
                        return 0;
                    }
                    // Returns subtract both quantity and money: 1 Box with amount 120, after the
                    // 60 and 600 above, leaves 48 and 480.
                    totalNumber = totalNumber - (int.Parse(ds2.Tables[0].Rows[j][2].ToString()) * iZHLV);
                    totalMoneys = totalMoneys - double.Parse(ds2.Tables[0].Rows[j][3].ToString());
                }
            }
            if (ds2 != null)
            {
                ds2.Dispose();
                ds2 = null;
            }

            //盘亏
            strSql = string.Format("SElECT IB002,IB003,SUM(IB004) AS SIB004,0 AS SIB005,MB005,MB006,MB007,MB008  From  (INVI90 LEFT JOIN INVI89 ON INVI90.IB001=IA001)   LEFT JOIN INVI15 ON INVI90.IB002=INVI15.MB001  WHERE  IA005='Y' AND IB002='{0}' GROUP BY IB002,IB003,MB005,MB006,MB007,MB008", SqlText(strID));
            ds2 = m_context.m_IDataBase.GetDataSet(strSql, iTransID);
            if (ds2 != null && ds2.Tables[0].Rows.Count > 0)
            {
                for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                {
                    iZHLV = GetUnitsZHLV(ds, ds2.Tables[0].Rows[j][1].ToString());
                    if (iZHLV == 0)
                    {
                        return 0;
                    }
                    // Changes quantity only; the select yields 0 for the money column, which is
                    // never read.
                    totalNumber = totalNumber - (int.Parse(ds2.Tables[0].Rows[j][2].ToString()) * iZHLV);
                }
            }
            if (ds2 != null)
            {
                ds2.Dispose();
                ds2 = null;
            }

            //盘盈
            strSql = string.Format("SElECT IB002,IB003,SUM(IB004) AS SIB004,0 AS SIB005,MB005,MB006,MB007,MB008  From  (INVI92 LEFT JOIN INVI91 ON INVI92.IB001=IA001)   LEFT JOIN INVI15 ON INVI92.IB002=INVI15.MB001  WHERE  IA005='Y' AND IB002='{0}' GROUP BY IB002,IB003,MB005,MB006,MB007,MB008", SqlText(strID));
            ds2 = m_context.m_IDataBase.GetDataSet(strSql, iTransID);
            if (ds2 != null && ds2.Tables[0].Rows.Count > 0)
            {
                for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                {
                    iZHLV = GetUnitsZHLV(ds, ds2.Tables[0].Rows[j][1].ToString());
                    if (iZHLV == 0)
                    {
                        return 0;
                    }
                    // Adds to quantity only.
                    totalNumber = totalNumber + (int.Parse(ds2.Tables[0].Rows[j][2].ToString()) * iZHLV);
                }
            }
            if (ds2 != null)
            {
                ds2.Dispose();
                ds2 = null;
            }

            //银货调拨
            strSql = string.Format("SElECT IB002,IB008,SUM(IB005) AS SIB005,0 AS SIB006   From  (INVI94 LEFT JOIN INVI93 ON INVI94.IB001=IA001)   LEFT JOIN INVI15 ON INVI94.IB002=INVI15.MB001  WHERE  IA005='Y' AND IB002='{0}' GROUP BY IB002,IB008,MB005,MB006,MB007,MB008", SqlText(strID));
            ds2 = m_context.m_IDataBase.GetDataSet(strSql, iTransID);

            if (ds2 != null && ds2.Tables[0].Rows.Count > 0)
            {
                for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                {
                    // This lookup goes through the context's GlobalFunction instance, so
                    // m_pGlobalFuntions must be set. The unit comes from IB008 and the quantity
                    // from IB005.
                    iZHLV = m_context.m_pGlobalFuntions.GetUnitsZHLV(ds, ds2.Tables[0].Rows[j][1].ToString());
                    if (iZHLV == 0)
                    {
                        return 0;
                    }
                    totalNumber = totalNumber + int.Parse(ds2.Tables[0].Rows[j][2].ToString()) * iZHLV;
                }
            }
            if (ds2 != null)
            {
                ds2.Dispose();
                ds2 = null;
            }

            //设置到产品信息中.
            strSql = string.Format("Update INVI15 set MB027={0},MB028={1} where MB001='{2}'", totalNumber, totalMoneys, SqlText(strID));
            // Runs in the same transaction as the reads, so the caller's commit or rollback
            // decides whether MB027 and MB028 change.
            m_context.m_IDataBase.ExecuteNonquery(strSql, iTransID);
            return 1;
        }

        /// <summary>
        /// Returns the cost of one strMainUnitsName unit. It rebuilds the conversion set through
        /// the context's GlobalFunction instance, then multiplies that unit's base-unit count by
        /// the average base-unit cost. E.g. rate 12, totalMoneys 480 and totalNumber 48 give 12 *
        /// 480 / 48 = 120. Returns 0 when the unit is unknown or totalNumber is 0.
        /// </summary>
        public double GetProductCB(int iTransID, string strProductID, string strMainUnitsName, int totalNumber, double totalMoneys)
        {
            DataSet ds = null;
            int iMainToMinRate = 1;
            int iZHLV = 0;
            string strMainUnits = "";
            string strMinUnits = m_context.m_pGlobalFuntions.GetMinUnits(strProductID, iTransID, ref strMainUnits, ref iMainToMinRate);
            m_context.m_pGlobalFuntions.CalcUnistCHL(strProductID, iTransID, strMinUnits, strMainUnits, iMainToMinRate, ref ds);

            iZHLV = m_context.m_pGlobalFuntions.GetUnitsZHLV(ds, strMainUnitsName);
            if (iZHLV == 0 || totalNumber == 0)                //零不能做分母.
            {
                return 0;
            }
            //得原成本=成本量 * 某规格单位/成本量

            double dblCB = iZHLV * totalMoneys / totalNumber;
            return dblCB;
        }


        /// <summary>
        /// Looks for a COPI03 row for the product and unit whose MF004 to MF005 range includes
        /// today. If found, returns its MF003 as the price (empty as 0) and true; otherwise false
        /// with price 0.
        /// </summary>
        public bool GetProductIsCX(string strID, string strUnitsName, ref double dblCxPrices)
        {
            string strSql;
            string strDateFormat = "{0:0000}-{1:00}-{2:00}";
            // Today's date as zero-padded year-month-day joined by dashes, compared against MF004
            // and MF005 as a quoted literal.
            string strToday = string.Format(strDateFormat, DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

            // TOP 1 without ORDER BY, so when several ranges overlap, the database chooses which
            // row is returned.
            strSql = string.Format("select TOP 1 MF002,MF003,MB013,MB005,MB006,MB007,MB008 FROM COPI03 left outer join INVI15 ON" +
                              " INVI15.MB001 = COPI03.MF001 where MF001='{0}' AND MF002='{1}' AND MF004<='{2}' AND MF005>='{3}'", SqlText(strID), SqlText(strUnitsName), strToday, strToday);
            dblCxPrices = 0;
            DataSet pDataSet = m_context.m_IDataBase.GetDataSet(strSql);
            if (pDataSet != null && pDataSet.Tables[0].Rows.Count > 0)
            {
                string strUnits = pDataSet.Tables[0].Rows[0][0].ToString();
                string cxPrices = pDataSet.Tables[0].Rows[0][1].ToString();
                string sPicPrices = pDataSet.Tables[0].Rows[0][2].ToString();
                string STypeID = pDataSet.Tables[0].Rows[0][3].ToString();
                string SType = pDataSet.Tables[0].Rows[0][4].ToString();
                string SBrand = pDataSet.Tables[0].Rows[0][5].ToString();
                string sFactory = pDataSet.Tables[0].Rows[0][6].ToString();

                if (cxPrices == "")
                    cxPrices = "0";

                dblCxPrices = double.Parse(cxPrices);
                return true;
            }
            return false;
        }




        /// <summary>
        /// 传入包装。繁殖名称可以查出这个产品在这个仓库中有多少库存(不同单位不能相加)
        /// </summary>
        /// <param name="strProductID">产品编号</param>
        /// <param name="strCK">仓库名称</param>
        /// <param name="iTransID">数据库事务ID</param>
        /// <returns></returns>
        public int GetInInvi99Number(string strProductID, string strCK, int iTransID)
        {
            string strSql = string.Format("select MC003 from INVI99 where MC001='{0}' and MC002='{1}'", SqlText(strProductID), SqlText(strCK));

            // An empty warehouse name sums MC003 over all warehouses. A null name is not "" and so
            // takes the single-warehouse query.
            if (strCK == "")       //表示不指定仓库,取所有记录
            {
                strSql = string.Format("select sum(MC003) from INVI99 where MC001='{0}' ", SqlText(strProductID));
            }
            DataSet pDataSet = m_context.m_IDataBase.GetDataSet(strSql, iTransID);
            if (pDataSet != null && pDataSet.Tables[0].Rows.Count > 0)
            {
                // SUM over no rows returns one NULL row, which ToString turns into "" and this
                // maps to 0. For a single warehouse, only the first row is read.
                string strQty = pDataSet.Tables[0].Rows[0][0].ToString();
                if (strQty == "")
                    strQty = "0";
                return int.Parse(strQty);
            }
            return 0;
        }



        /// <summary>
        /// Returns the cell as text, or "" when the set is null, an index is out of range, or the
        /// read throws. A database null also comes back as "", which is why callers test for ""
        /// before parsing.
        /// </summary>
        public string get_DataSetValue(DataSet ds, int rowIndex, int colIndex)
        {
            string s = "";
            try
            {
                if (ds != null && ds.Tables[0].Rows.Count > rowIndex && ds.Tables[0].Columns.Count > colIndex)
                {
                    s = ds.Tables[0].Rows[rowIndex][colIndex].ToString();
                }
            }
            catch (Exception ex)
            {
                ;
            }
            return s;
        }

        /// <summary>
        /// Writes the text into the cell. It does nothing when the set, row or column is missing,
        /// and also when the column rejects the value.
        /// </summary>
        private void set_DataSetValue(ref DataSet ds, int rowIndex, int colIndex, string strValue)
        {
            try
            {
                if (ds != null && ds.Tables[0].Rows.Count > rowIndex && ds.Tables[0].Columns.Count > colIndex)
                {
                    ds.Tables[0].Rows[rowIndex][colIndex] = strValue;
                }
            }
            catch (Exception ex)
            {
                ;
            }
        }

        /// <summary>
        /// Formats the int as text and hands it to the string overload, so the column's type
        /// decides what is stored.
        /// </summary>
        private void set_DataSetValue(ref DataSet ds, int rowIndex, int colIndex, int iValue)
        {
            set_DataSetValue(ref ds, rowIndex, colIndex, string.Format("{0}", iValue));
        }
    }
}
