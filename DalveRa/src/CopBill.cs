using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ERP.Plugins;

namespace DalveRa
{
    /// <summary>
    /// The line-grid work that the sales documents share. Their line grids begin with the same
    /// columns: 0 品号 (Tag "GIFT"/"TPCX"), 1 品名, 2 规格, 3 单位 (combo, Tag = small units per main
    /// unit), 4 数量, 5 退货数量, 6 单价, 7 金额, 8 仓库 (combo), 9 零售价 (Tag = MB013).
    /// </summary>
    internal static class CopBill
    {
        internal static string CellText(DataGridView grid, int col, int row)
        {
            return grid[col, row].Value == null ? "" : grid[col, row].Value.ToString().Trim();
        }

        /// <summary>
        /// A number typed in the user's culture, as a value for SQL; 0 when empty.
        /// </summary>
        internal static double SqlNumber(string value)
        {
            double d = 0;
            double.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out d);
            return d;
        }

        internal static int RowCount(DataGridView grid)
        {
            return grid.AllowUserToAddRows ? grid.RowCount - 1 : grid.RowCount;
        }

        internal static void SelectComboItem(DataGridViewRow row, int col, string value)
        {
            DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)row.Cells[col];
            if (cell.Items.Contains(value))
            {
                cell.Value = value;
            }
        }

        /// <summary>
        /// The warehouses (INVI12) as the choices of combo cell [col, rowIndex].
        /// </summary>
        internal static void LoadCK(IPluginContext context, DataGridView grid, int rowIndex, int col)
        {
            DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)grid.Rows[rowIndex].Cells[col];
            cell.Items.Clear();
            DataSet ds = context.m_IDataBase.GetDataSet("select MR001 from INVI12 order by MR003 asc");
            if (ds == null) return;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                cell.Items.Add(dr[0].ToString());
            }
            ds.Dispose();
        }

        /// <summary>
        /// The unit choices of an item: its main unit MB005 and, when MB006 is "1", its small unit
        /// MB007 with MB008 small units per main unit in the cell Tag; unit is selected.
        /// </summary>
        internal static void SetUnits(DataGridViewRow row, string strMB005, string strMB006, string strMB007, string strMB008, string unit)
        {
            DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)row.Cells[3];
            cell.Items.Clear();
            cell.Items.Add(strMB005);
            row.Cells[3].Tag = "1";
            if (strMB006 == "1")
            {
                cell.Items.Add(strMB007);
                row.Cells[3].Tag = strMB008;
            }
            SelectComboItem(row, 3, unit);
        }

        /// <summary>
        /// Line count, total quantity (column 4, as typed in a cell being edited) and total amount (column 7).
        /// </summary>
        internal static void ShowTotalInfo(DataGridView grid, TextBox rows, TextBox qty, TextBox money)
        {
            int nQty = 0;
            double dMoney = 0;
            int nRowCount = RowCount(grid);
            for (int i = 0; i < nRowCount; i++)
            {
                int n = 0;
                double d = 0;
                int.TryParse(Convert.ToString(grid[4, i].EditedFormattedValue).Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out n);
                double.TryParse(CellText(grid, 7, i), NumberStyles.Number, CultureInfo.CurrentCulture, out d);
                nQty += n;
                dMoney += d;
            }
            rows.Text = nRowCount.ToString();
            qty.Text = nQty.ToString();
            money.Text = string.Format("{0:f2}", dMoney);
        }

        /// <summary>
        /// Amount (column 7) = price (column 6) × quantity (column 4); empty when either is no number.
        /// </summary>
        internal static void CalcMoney(DataGridView grid, int rowIndex, string strQty, string strPrice)
        {
            string strMoney = "";
            try
            {
                strMoney = string.Format("{0:f2}", double.Parse(strPrice, NumberStyles.Number) * int.Parse(strQty, NumberStyles.Number));
            }
            catch { }
            grid[7, rowIndex].Value = strMoney;
        }

        /// <summary>
        /// Opens the product picker (InvPlugin SPT01) for line rowIndex; each further product chosen
        /// gets a new line.
        /// </summary>
        internal static void SelectProducts(IPluginContext context, UILibrary.DataGridViewEx.DataGridViewEx grid, int rowIndex, string strText, object discount)
        {
            IPluginReturn ret = context.evExcutePluginEx("InvPlugin", "SPT01", (int)PluginTypePara.sSelectMode, strText, "", "", "", "", "", "", "");
            if (ret == null || !ret.ResultOK || string.IsNullOrEmpty(ret.ResultString1))
                return;
            // Under Mono the new line reads back empty until its edit ends.
            grid.EndEditOfNewRow(rowIndex);
            int ii = 0;
            foreach (string strID in ret.ResultString1.Split(';'))
            {
                if (ii != 0)
                {
                    rowIndex = grid.Rows.Add();
                }
                if (Convert.ToString(grid.Rows[rowIndex].Cells[4].Value) == "")
                    grid.Rows[rowIndex].Cells[4].Value = "0";
                GetProductInfo(context, grid, rowIndex, strID, discount);
                ii++;
            }
        }

        /// <summary>
        /// Fills line rowIndex with product strID (its code, or its barcode when longer than 5): the
        /// retail price MB013 times the discount percent (empty means 100), its units and its
        /// default warehouse, or the warehouse of the line above. false when no product matches or
        /// the line holds it already.
        /// </summary>
        internal static bool GetProductInfo(IPluginContext context, UILibrary.DataGridViewEx.DataGridViewEx grid, int rowIndex, string strID, object discount)
        {
            string strSQL = string.Format("select MB001,MB002,MB003,MB005,MB006,MB007,MB008,MB013,MB018 FROM INVI15 WHERE MB023=0 AND (MB001=@p0{0})",
                strID.Length > 5 ? " or MB009=@p1" : "");
            DataSet ds = context.m_IDataBase.GetDataSet(strSQL, 0, strID, strID);
            if (ds == null || ds.Tables[0].Rows.Count == 0)
                return false;
            DataRow dr = ds.Tables[0].Rows[0];
            if (dr[1].ToString() == CellText(grid, 1, rowIndex))
                return false;
            grid.EndEditOfNewRow(rowIndex);
            DataGridViewRow row = grid.Rows[rowIndex];
            row.Cells[0].Value = dr[0].ToString();
            row.Cells[1].Value = dr[1].ToString();
            row.Cells[2].Value = dr[2].ToString();
            string strZP = discount == null || discount.ToString() == "" ? "100" : discount.ToString();
            string strMB013 = dr[7].ToString() == "" ? "0" : dr[7].ToString();
            string strPrice = string.Format("{0:f2}", double.Parse(strMB013, NumberStyles.Number) * double.Parse(strZP, NumberStyles.Number) / 100);
            row.Cells[6].Value = strPrice;
            string strNum = CellText(grid, 4, rowIndex);
            CalcMoney(grid, rowIndex, strNum == "" ? "0" : strNum, strPrice);
            SetUnits(row, dr[3].ToString(), dr[4].ToString(), dr[5].ToString(), dr[6].ToString(), dr[3].ToString());
            LoadCK(context, grid, rowIndex, 8);
            string strCK = rowIndex > 0 ? CellText(grid, 8, rowIndex - 1) : "";
            SelectComboItem(row, 8, strCK == "" ? dr[8].ToString() : strCK);
            row.Cells[5].Value = "0";
            row.Cells[9].Value = strMB013;
            row.Cells[9].Tag = strMB013;
            ds.Dispose();
            return true;
        }

        /// <summary>
        /// The balance of fund account strAccount: its approved income (MI008) less expense (MI009).
        /// </summary>
        internal static double AccountBalance(IPluginContext context, string strAccount, int tranId)
        {
            DataSet ds = context.m_IDataBase.GetDataSet("select SUM(MI008),SUM(MI009) from ACTI100 where MI003=@p0 AND MI011='Y'", tranId, strAccount);
            return ds != null && ds.Tables[0].Rows.Count > 0 ? SqlNumber(ds.Tables[0].Rows[0][0].ToString()) - SqlNumber(ds.Tables[0].Rows[0][1].ToString()) : 0;
        }

        internal static string GetPersionName(IPluginContext context, string Id)
        {
            DataSet ds = context.m_IDataBase.GetDataSet("select MD002 from ADMI03 where MD001=@p0", 0, Id);
            return (ds != null && ds.Tables[0].Rows.Count > 0) ? ds.Tables[0].Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// Shows customer strID: its code, its name (MA002) and, in the name box's Tag, its
        /// membership discount (CMSI03 MK002). Returns MA001, MA002, MA015, MK002, or null when no
        /// customer in use has the code.
        /// </summary>
        internal static DataRow GetCustomInfo(IPluginContext context, string strID, TextBox code, TextBox name)
        {
            DataSet ds = context.m_IDataBase.GetDataSet("select MA001,MA002,MA015,MK002 FROM COPI01 LEFT JOIN CMSI03 ON COPI01.MA010 = CMSI03.MK001 WHERE MA023=0 AND MA001=@p0", 0, strID);
            DataRow dr = (ds != null && ds.Tables[0].Rows.Count > 0) ? ds.Tables[0].Rows[0] : null;
            code.Text = strID;
            name.Text = dr != null ? dr[1].ToString() : "";
            name.Tag = dr != null ? dr[3].ToString() : null;
            return dr;
        }

        /// <summary>
        /// The customer picker (CopPlugin SPL01), starting from the code typed; "" when none is chosen.
        /// </summary>
        internal static string SelectCustom(IPluginContext context, string strText)
        {
            IPluginReturn rtn = context.evExcutePluginEx("CopPlugin", "SPL01", (int)PluginTypePara.sSelectMode, strText, "", "", "", "", "", "", "");
            return (rtn != null && rtn.ResultOK && rtn.ResultString1 != null) ? rtn.ResultString1 : "";
        }

        /// <summary>
        /// The next number of document type strType (CmsPlugin GETCODING): number and index.
        /// </summary>
        internal static string GetCodingNow(IPluginContext context, string strType, ref string strIndex)
        {
            strIndex = "0";
            IPluginReturn ret = context.evExcutePluginEx("CmsPlugin", "GETCODING", 1, strType, "", "", "", "", "", "", "");
            if (ret == null || !ret.ResultOK)
                return "";
            strIndex = ret.ResultString2;
            return ret.ResultString1 ?? "";
        }

        internal static void UseCoding(IPluginContext context, string strType, string strIndex)
        {
            context.evExcutePluginEx("CmsPlugin", "USECODING", 1, strType, strIndex, "", "", "", "", "", "");
        }

        internal static void PrintBill(IPluginContext context, string strType, string strID, bool bPreview, int SelectPrintDialog)
        {
            context.evExcutePluginEx("PrintPlugin", bPreview ? "PRINT_PREVIEW" : "PRINT_ONLY", SelectPrintDialog, strType, strID, "2", "", "", "", "", "");
        }

        /// <summary>
        /// Light grey for read-only inputs, white for editable ones.
        /// </summary>
        internal static Color EditColor(bool bEnable)
        {
            return bEnable ? Color.FromArgb(0xff, 0xff, 0xff) : Color.FromArgb(240, 240, 240);
        }
    }
}
