/*
 * Handles the detail-row and toolbar actions of the COPI09 form: gift/price recalculation, row
 * deletion, filling the detail grid from a template picked in COPI16, two persisted option
 * toggles, payment, printing, payment lookup and Excel export. Most handlers first check a q_table
 * permission flag and only show a message when it is off. Detail lines live in dataGridViewEx2 at
 * fixed column positions, and any handler that changes an amount ends with ShowTotalInfo so the
 * totals match the grid. The option toggles are read and written through m_context, while the
 * private XML helpers here work directly on the file at m_strXmlConfigPath.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using System.Xml;
using UILibrary.DataGridViewEx;
using ERP.Plugins;
namespace DalveRa
{
    public partial class COPI09 : UILibrary.SkinForm.VistaSkinForm
    {
		/// <summary>
		/// Clears the gift marking on the current detail row and reprices it. The price is the list
		/// price (column 9) times the percentage in textBox2.Tag, unless GetProductIsCX supplies a
		/// promotional price. The amount is then quantity times price. Example: list price 50 and
		/// Tag "80" give 0.8 and price "40.00"; a quantity of 3 gives amount "120.00".
		/// </summary>
		private void btnIsNotGiftGoods_Click(object sender, EventArgs e)
		{
			if (!q_table.enable_gift)
			{
				m_context.MessageBoxEx("您没有设置赠品的权限!", "", "0");
			}
			else
			{
				if (dataGridViewEx2.CurrentCell != null)
				{
					// Fixed column positions in dataGridViewEx2; AddFromCopTempl fills the same
					// positions, so both must change together.
					int nQtyCol = 4;
					int nPriceCol = 6;
					int nAmountCol = 7;
					int nListPriceCol = 9;
					int rowIndex = dataGridViewEx2.CurrentCell.RowIndex;
					// Called with false for the price column; it runs before the reprice so the
					// row is repriced as a normal sale line.
					this.dataGridViewEx2.SetIsGiftRow(rowIndex, nPriceCol, false, Color.FromArgb(234, 234, 234));
					string strMB = dataGridViewEx2[0,rowIndex].Value.ToString();
					//强制更新赠品价格
						string strZP = textBox2.Tag == null ? "100" : textBox2.Tag.ToString();
						if (strZP == "") strZP = "100";
						double dZP = double.Parse(strZP, NumberStyles.Number) / 100;
						// An empty or null list price becomes "0", which gives a price of "0.00"
						// instead of a parse failure.
						string strPrice = dataGridViewEx2.Rows[rowIndex].Cells[nListPriceCol].Value == null ? "0" : dataGridViewEx2.Rows[rowIndex].Cells[nListPriceCol].Value.ToString();
						if (strPrice == "") strPrice = "0";
						// Rounded to two decimals as text, because this string is written to the
						// cell and parsed again for the amount.
						string strPrice2 = string.Format("{0:f2}",(double.Parse(strPrice) * dZP));
						double dPrice = 0;
						// When GetProductIsCX returns true, the dPrice it set replaces the
						// discounted price unformatted, and the row is also marked through
						// SetIsTPCXRow.
						if (GetProductIsCX(strMB, ref dPrice))
						{
							strPrice2 = dPrice.ToString();
							this.dataGridViewEx2.SetIsTPCXRow(rowIndex, nPriceCol, true, Color.FromArgb(234, 234, 234));
						}
						dataGridViewEx2.Rows[rowIndex].Cells[nPriceCol].Value = strPrice2;
					
                    string strQty = dataGridViewEx2.Rows[rowIndex].Cells[nQtyCol].Value.ToString();
					if (strQty == "") strQty = "0";
					// Quantity is parsed as an integer with the current culture's number rules, so
					// thousands separators are accepted; the product is formatted to two decimals.
					dataGridViewEx2.Rows[rowIndex].Cells[nAmountCol].Value = string.Format("{0:f2}", int.Parse(strQty, NumberStyles.Number) * double.Parse(strPrice2,NumberStyles.Number));
       
                    ShowTotalInfo();
                }
            }
        }
        /// <summary>
        /// Removes the current detail row. When the grid shows the placeholder row for new entries
        /// (AllowUserToAddRows), that last row cannot be removed, so its cells are blanked instead.
        /// </summary>
        private void btnDeleteRow_Click(object sender, EventArgs e)
        {
            if (dataGridViewEx2.CurrentCell != null)
            {
                int rowIndex = dataGridViewEx2.CurrentCell.RowIndex;
                if (!dataGridViewEx2.AllowUserToAddRows)
                {
                    dataGridViewEx2.Rows.RemoveAt(rowIndex);
                }
                else
                {
                    if (rowIndex == dataGridViewEx2.RowCount - 1)
                    {
                        // Blanks every column except the last one.
                        for (int i = 0; i < dataGridViewEx2.ColumnCount - 1; i++)
                        {
                            dataGridViewEx2[i, rowIndex].Value = "";
                        }
                    }
                    else
                        if (rowIndex < dataGridViewEx2.RowCount)
                            dataGridViewEx2.Rows.RemoveAt(rowIndex);
                }
            }
        }
        /// <summary>
        /// Replaces the detail grid with the lines of the template strTemplID from COPI17, joined
        /// to INVI15 item data on TM003 = MB001 and ordered by TM002. Single quotes in the ID are
        /// doubled before it is put into the SQL text. A null DataSet leaves the grid untouched.
        /// </summary>
        private void AddFromCopTempl(string strTemplID)
        {
            try
            {
                string strSQL = string.Format("select TM001,TM002,TM003,MB002,MB003,TM004,TM005,TM006,TM007,TM008,TM009,TM010,MB005,MB006,MB007,MB008,MB013,TM025 FROM COPI17 LEFT JOIN INVI15 ON COPI17.TM003 = INVI15.MB001 where TM001='{0}' order by TM002 asc", (strTemplID ?? "").Replace("'", "''"));
                DataSet ds = m_context.m_IDataBase.GetDataSet(strSQL);
                if (ds == null)
                {
                    return;
                }

                // Each variable takes the selected column at the same position as in the SELECT
                // list; szMB001 takes the last one, TM025, and is kept as the Tag of the item
                // cell.
                string szTM001, szTM002, szTM003, szMB002, szMB003, szTM004, szTM005, szTM006, szTM007, szTM008, szTM009, szTM010, szMB005, szMB006, szMB007, szMB008, szMB013, szMB001;
                int nRowCount = ds.Tables[0].Rows.Count;
                int sl = 0;
                // Existing lines are cleared first, so the template replaces the grid rather than
                // appending to it.
                dataGridViewEx2.Rows.Clear();
                // Auto-size is off while rows are added and turned back on after the try block,
                // including when a row throws.
                dataGridViewEx2.EnabledAutoSizeMode(false);
                for (int i = 0; i < nRowCount; i++)
                {
                    szTM001 = ds.Tables[0].Rows[i][0].ToString();
                    szTM002 = ds.Tables[0].Rows[i][1].ToString();
                    szTM003 = ds.Tables[0].Rows[i][2].ToString();
                    szMB002 = ds.Tables[0].Rows[i][3].ToString();
                    szMB003 = ds.Tables[0].Rows[i][4].ToString();
                    szTM004 = ds.Tables[0].Rows[i][5].ToString();
                    szTM005 = ds.Tables[0].Rows[i][6].ToString();
                    szTM006 = ds.Tables[0].Rows[i][7].ToString();
                    szTM007 = ds.Tables[0].Rows[i][8].ToString();
                    szTM008 = ds.Tables[0].Rows[i][9].ToString();
                    szTM009 = ds.Tables[0].Rows[i][10].ToString();
                    szTM010 = ds.Tables[0].Rows[i][11].ToString();
                    szMB005 = ds.Tables[0].Rows[i][12].ToString();
                    szMB006 = ds.Tables[0].Rows[i][13].ToString();
                    szMB007 = ds.Tables[0].Rows[i][14].ToString();
                    szMB008 = ds.Tables[0].Rows[i][15].ToString();
                    szMB013 = ds.Tables[0].Rows[i][16].ToString();
                    szMB001 = ds.Tables[0].Rows[i][17].ToString();
                    try
                    {
                        sl = int.Parse(szTM005, NumberStyles.Number);
                    }
                    catch
                    {
                    }

                    string strUnit = szTM004;
                    string strPrice = szTM007;
                    int nRow = dataGridViewEx2.Rows.Add();
                    dataGridViewEx2[0, nRow].Value = szTM003;
                    dataGridViewEx2[0, nRow].Tag = szMB001;

                    dataGridViewEx2[1, nRow].Value = szMB002;//MB002
                    dataGridViewEx2[2, nRow].Value = szMB003;//MB003
                    dataGridViewEx2[4, nRow].Value = szTM005;
                    dataGridViewEx2[5, nRow].Value = "0";
                    dataGridViewEx2[6, nRow].Value = strPrice;

                    // Amount is the parsed quantity times the template price TM007. Example: TM005
                    // "4" and TM007 "12.5" give "50.00".
                    dataGridViewEx2[7, nRow].Value = string.Format("{0:f2}", sl * double.Parse(strPrice,NumberStyles.Number));//总价

                    dataGridViewEx2[10, nRow].Value = "";
                    dataGridViewEx2[11, nRow].Value = "";
                    dataGridViewEx2[12, nRow].Value = "";
                    DataGridViewRow gridRow = dataGridViewEx2.Rows[nRow];
                    ((DataGridViewComboBoxCell)gridRow.Cells[3]).Items.Clear();
                    ((DataGridViewComboBoxCell)gridRow.Cells[3]).Items.Add(szMB005);
                    if (szMB006 == "1")
                    {
                        ((DataGridViewComboBoxCell)gridRow.Cells[3]).Items.Add(szMB007);//MB007
                        dataGridViewEx2.Rows[nRow].Cells[3].Tag = szMB008;//MB008
                    }
                    else
                        dataGridViewEx2.Rows[nRow].Cells[3].Tag = "1";

                    int nListPriceCol = 9;
                    {


                        int i2 = 0;
                        // Selects the template unit TM004 only if it is one of the combo items;
                        // otherwise the unit cell keeps no value.
                        for (; i2 < ((DataGridViewComboBoxCell)gridRow.Cells[3]).Items.Count; i2++)
                        {
                            if (strUnit == ((DataGridViewComboBoxCell)gridRow.Cells[3]).Items[i2].ToString())
                            {
                                dataGridViewEx2.Rows[nRow].Cells[3].Value = strUnit;
                            }
                        }
                    }
                    dataGridViewEx2[nListPriceCol, nRow].Tag = szMB013;
                    dataGridViewEx2[nListPriceCol, nRow].Value = szMB013;

                    string strPrice2, strUnit2;
                    double dPrice2;
                    int nUnit2;
                    // When the template uses the second unit, the shown list price is MB013
                    // divided by MB008. Example: MB013 "120" and MB008 "12" give "10.00". The Tag
                    // keeps the undivided MB013.
                    if (szMB007 == strUnit && szMB006 == "1")
                    {
                        strPrice2 = szMB013;
                        strUnit2 = szMB008;
                        dPrice2 = double.Parse(strPrice2, NumberStyles.Number);
                        nUnit2 = int.Parse(strUnit2, NumberStyles.Number);
                        dataGridViewEx2[nListPriceCol, nRow].Value = string.Format("{0:f2}", dPrice2 / nUnit2);
                    }

                    int nWarehouseCol = 8;
                    // LoadCK fills the warehouse combo in column 8 before TM010 is matched against
                    // its items; an unlisted warehouse leaves the cell empty.
                    LoadCK(nRow, nWarehouseCol);
                    {
                        int i2 = 0;
                        for (; i2 < ((DataGridViewComboBoxCell)gridRow.Cells[nWarehouseCol]).Items.Count; i2++)
                        {
                            if (szTM010 == ((DataGridViewComboBoxCell)gridRow.Cells[nWarehouseCol]).Items[i2].ToString())
                            {
                                dataGridViewEx2.Rows[nRow].Cells[nWarehouseCol].Value = szTM010;
                            }
                        }
                    }

                }
            }
            catch
            {
            }

            dataGridViewEx2.EnabledAutoSizeMode(true);
            SetGiftMode();
            ShowTotalInfo();

        }
        /// <summary>
        /// Needs the add permission. Opens the COPI16 picker, and on Yes puts the form into add
        /// mode with the chosen customer and salesperson, then loads the template lines and sets
        /// m_bAddFromTempl. Cancelling the picker changes nothing.
        /// </summary>
        private void btnAddFromTempl_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_add)
            {
                m_context.MessageBoxEx("您没有新增的权限!", "", "0");
            }
            else
            {
                COPI16 dlg = new COPI16(m_context);
            // LoadData must run before ShowDialog so the picker has rows to choose from.
            dlg.LoadData();
            if (DialogResult.Yes == dlg.ShowDialog())
            {
                string strCopID = dlg.m_TextSelect;

                EnableButton(true);
                ClearButtonText();

                textBox0.Focus();
                ShowWorkingMode("新增");
                tabControlEx1.SelectTab(0);
                tabPage2.Enabled = false;
                tabControlEx1.Refresh();
                // Builds a zero-padded "year-month-day hour:minute:second" string for the current
                // local time.
                dateTimePicker1.SetDateTime(string.Format("{0:0000}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second));

                this.Column26.Visible = false;
            this.Column27.Visible = false;
                if (dataGridViewEx1.CurrentCell != null)
                {
                    // Remembers the list-grid row selected before entering add mode.
                    m_iLastSelectRow = dataGridViewEx1.CurrentCell.RowIndex;
                }
                m_oprType = 0;

                textBox8.Text = GetPersionName(m_context.ErpUserID);
                textBox1.Text = dlg.m_TextCustomID;
                comboBoxEx2.Text = dlg.m_TextCopPersionID;

                // AddFromCopTempl runs after customer and salesperson are set and before
                // CheckIsFromCop and GetCodingNow.
                AddFromCopTempl(strCopID);
                CheckIsFromCop();

                Column13.Visible = false;

                GetCodingNow();
                m_bAddFromTempl = true;
            }
           }


        }
        /// <summary>
        /// Writes strValue into the Value attribute of /ERP_CONFIG/Config/strName in the XML file
        /// at m_strXmlConfigPath. Missing ERP_CONFIG, Config or strName elements are created on the
        /// way, and the file is saved. Any exception, such as a missing file or a strName that is
        /// not a valid XML name, is swallowed and nothing is saved.
        /// </summary>
        private void SetConfigString(string strName, string strValue)
        {
            XmlElement xeERP = null;
            XmlElement xeConfig = null;
            XmlElement xeTmp = null;

            XmlDocument ConfigDoc = new XmlDocument();
            // A null resolver stops the loader from fetching external DTDs or entities referenced
            // by the file.
            ConfigDoc.XmlResolver = null;
            try
            {
                ConfigDoc.Load(m_strXmlConfigPath);
                xeTmp = (XmlElement)ConfigDoc.DocumentElement;

                string strXmlPath1 = "ERP_CONFIG"; //根节点
                string strXmlPath2 = "Config";   //二层节点                    

                if (xeTmp != null)
                    xeERP = (XmlElement)xeTmp.SelectSingleNode(String.Format("/{0}/{1}/", strXmlPath1, strXmlPath2) + strName);
                if (xeERP == null)
                {
                    xeERP = (XmlElement)xeTmp.SelectSingleNode(String.Format("/{0}", strXmlPath1));
                    if (xeERP == null)
                    {
                        xeConfig = ConfigDoc.CreateElement(strXmlPath1);
                        if (xeConfig != null)
                        {
                            xeTmp.AppendChild(xeConfig);
                            xeERP = xeConfig;
                        }
                    }
                    xeConfig = (XmlElement)xeTmp.SelectSingleNode(String.Format("/{0}/{1}", strXmlPath1, strXmlPath2));
                    if (xeConfig == null)
                    {
                        xeConfig = ConfigDoc.CreateElement(strXmlPath2);
                        if (xeConfig != null)
                        {
                            xeERP.AppendChild(xeConfig);
                            // From here xeERP points at the Config element, whether it was just
                            // created or already existed, so the new setting element goes under
                            // it.
                            xeERP = xeConfig;
                        }
                    }
                    else
                        xeERP = xeConfig;
                    if (xeERP != null)
                    {
                        xeConfig = ConfigDoc.CreateElement(strName);
                        if (xeConfig != null)
                        {
                            xeERP.AppendChild(xeConfig);
                            xeERP = xeConfig;
                        }
                    }

                }
                if (xeERP != null)
                {
                    xeERP.SetAttribute("Value", strValue);
                }
                ConfigDoc.Save(m_strXmlConfigPath);
            }
            catch
            {

            }


        }
        /// <summary>
        /// Reads the Value attribute of /ERP_CONFIG/Config/strName from the same file
        /// SetConfigString writes. It returns "" when the file cannot be loaded, the element is
        /// absent, or the attribute is missing.
        /// </summary>
        private string GetConfigValue(string strName)
        {
            string str = "";
            XmlElement xeERP = null;
            XmlElement xeTmp = null;

            XmlDocument ConfigDoc = new XmlDocument();
            ConfigDoc.XmlResolver = null;
            try
            {
                ConfigDoc.Load(m_strXmlConfigPath);

                xeTmp = (XmlElement)ConfigDoc.DocumentElement;
                string strXmlPath1 = "ERP_CONFIG";//根节点
                string strXmlPath2 = "Config";   //二层节点                    
                if (xeTmp != null)
                    xeERP = (XmlElement)xeTmp.SelectSingleNode(String.Format("/{0}/{1}/", strXmlPath1, strXmlPath2) + strName);
                if (xeERP != null)
                {
                    str = xeERP.GetAttribute("Value");
                }
            }
            catch
            {

            }
            return str;
        }
        /// <summary>
        /// Restores the two option flags and their menu check marks. Only the stored text "1" means
        /// on; an empty or any other value means off.
        /// </summary>
        private void LoadConfig()
        {
            string str;
            str = m_context.GetConfigValue("CopPayWhenVerify");
            m_bPayWhenVerify = str == "1" ? true : false;
            mbtnPayWhenVerify.Checked = m_bPayWhenVerify;

            str = m_context.GetConfigValue("CopVerifyWhenSave");
            m_bVerifyWhenSave = str == "1" ? true : false;
            mbtnVerifyWhenSave.Checked = m_bVerifyWhenSave;
        }
        /// <summary>
        /// Flips the option and persists it as "1" or "0", the form that LoadConfig reads back.
        /// </summary>
        private void mbtnPayWhenVerify_Click(object sender, EventArgs e)
        {
            m_bPayWhenVerify = !m_bPayWhenVerify;
            mbtnPayWhenVerify.Checked = m_bPayWhenVerify;
            m_context.SetConfigString("CopPayWhenVerify", m_bPayWhenVerify ? "1" : "0");
        }

        /// <summary>
        /// Needs the payment permission and a document number in textBox0. Opens frmPayment for
        /// that number. On Yes with m_payok set, it marks column 12 of the list row with "Y", shows
        /// the paid picture and disables the pay button. With rowIndex -1 the dialog still opens,
        /// but nothing is marked.
        /// </summary>
        private void OnPay(int rowIndex)
        {
            if (!q_table.enable_payment)
            {
                m_context.MessageBoxEx("您没有付款的权限!", "", "0");
            }
            else
            {
                if (textBox0.Text != "")
                {
                    frmPayment frm = new frmPayment(m_context);
                    frm.LoadPurInfo(textBox0.Text);
                    if (DialogResult.Yes == frm.ShowDialog())
                    {
                        if (frm.m_payok && rowIndex != -1)
                        {
                            dataGridViewEx1[12, rowIndex].Value = "Y";
                            this.picPayOK.Tag = "Y";
                            this.picPayOK.Visible = true;
                            this.btnPayment.Enabled = false;
                        }

                    }
                }
            }
        }

        private void btnPayment_Click(object sender, EventArgs e)
        {
            // Without a current list row the handler returns before the permission check.
            int rowIndex = dataGridViewEx1.CurrentRow == null ? -1 : dataGridViewEx1.CurrentRow.Index;
            if (rowIndex == -1)
                return;

            OnPay(rowIndex);
        }

        /// <summary>
        /// Sends the document to the PrintPlugin through evExcutePluginEx. bPreview chooses between
        /// the preview and print-only modes, and SelectPrintDialog is passed through unchanged with
        /// the plugin name "COPI09".
        /// </summary>
        private void OnPrint(string strCopID, bool bPreview, int SelectPrintDialog)
        {
            string strpluginname = "COPI09";
            string strprintDialog = bPreview ? "PRINT_PREVIEW" : "PRINT_ONLY";
 	        IPluginReturn ipr = m_context.evExcutePluginEx("PrintPlugin", strprintDialog, SelectPrintDialog,strpluginname, strCopID, "2", "", "", "", "", "");
            if (ipr != null)
            {         
                if (ipr.ResultOK)
                {
                }
            }
        }

        /// <summary>
        /// Toolbar print: prints directly with print-dialog selector 0.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_print)
            {
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
            }
            else
            {
                if (textBox0.Text != "")
                {
                    OnPrint(textBox0.Text, false, 0);
                }
            }
        }

        /// <summary>
        /// Menu print: same as the toolbar button but passes selector 1.
        /// </summary>
        private void mbtnPrint_Click(object sender, EventArgs e)
        {

            if (!q_table.enable_print)
            {
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
            }
            else
            {
                if (textBox0.Text != "")
                {

                    OnPrint(textBox0.Text, false, 1);
                   
                }
            }
        }

        /// <summary>
        /// Menu preview: opens the print preview with selector 0.
        /// </summary>
        private void mbtnPreview_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_print)
            {
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
            }
            else
            {
                if (textBox0.Text != "")
                {
                    OnPrint(textBox0.Text, true, 0);
                }
            }
        }

        /// <summary>
        /// Opens the ACTI100Q view of ActPlugin for the number in textBox0. A null CurrentCell
        /// throws inside the try, becomes -1, and the handler returns.
        /// </summary>
        private void btnViewPayInfo_Click(object sender, EventArgs e)
        {
            this.HideToolTip();
            if (!q_table.enable_payment)
            {
                m_context.MessageBoxEx("您没有查看付款的权限!", "", "0");
            }
            else
            {
                int rowIndex = -1;
                try
                {
                    rowIndex = this.dataGridViewEx1.CurrentCell.RowIndex;
                }
                catch
                {
                    rowIndex = -1;
                }
                if (textBox0.Text == "" || rowIndex < 0)
                {
                    return;
                }

                string cusid = this.textBox0.Text;
                m_context.evExcutePluginEx("ActPlugin", "ACTI100Q", 1, "200", cusid, "", "", "", "", "", "");
            }
        }

        /// <summary>
        /// Writes the current view to a fixed .xls path. EndEditForSave runs before the permission
        /// check, so pending cell edits are ended even when the export is refused. A false result
        /// from ToExcel stops before anything is written.
        /// </summary>
        private void mbtnToExcel2003_Click(object sender, EventArgs e)
        {
            dataGridViewEx2.EndEditForSave();
            if (!q_table.enable_print)
            {
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");                
            }
            else
            {
                string filepath = @"c:\123.xls";
                MyExcelWriter m_ew = new MyExcelWriter(filepath);
                if (!m_ew.ToExcel(filepath))
                {
                    return;
                }
                m_ew.BeginWrite();

                // With the second tab selected, only the list grid is exported, starting at row 0.
                if (this.tabControlEx1.SelectedIndex == 1)
                {
                    m_ew.ExplortDateGridView(this.dataGridViewEx1, 0);
                }
                else
                {
                    // The header writes label/value pairs to rows 0 to 2 at columns 0/1 and 5/6,
                    // with textBox2 in column 2 of row 1.
                    short row = 0;
                    string str = "";
                    str = label1.Text;
                    m_ew.WriteString(row, 0, str);
                    str = textBox0.Text;
                    m_ew.WriteString(row, 1, str);
                    str = label9.Text;
                    m_ew.WriteString(row, 5, str);
                    str = comboBoxEx1.Text;
                    m_ew.WriteString(row, 6, str);
                    row++;
                    str = label2.Text;
                    m_ew.WriteString(row, 0, str);
                    str = textBox1.Text;
                    m_ew.WriteString(row, 1, str);
                    str = textBox2.Text;
                    m_ew.WriteString(row, 2, str);
                    str = label3.Text;
                    m_ew.WriteString(row, 5, str);
                    str = comboBoxEx2.Text;
                    m_ew.WriteString(row, 6, str);

                    row++;
                    str = label4.Text;
                    m_ew.WriteString(row, 0, str);
                    str = textBox3.Text;
                    m_ew.WriteString(row, 1, str);
                    str = label26.Text;
                    m_ew.WriteString(row, 5, str);
                    str = dateTimePicker1.GetShortDateString();
                    m_ew.WriteString(row, 6, str);

                    // Row 3 is left blank, so the detail grid starts at row 4. The footer goes two
                    // rows below GetRowsCount as six label/value pairs across columns 0 to 11.
                    row += 2;
                    m_ew.ExplortDateGridView(this.dataGridViewEx2, row);
                    row = m_ew.GetRowsCount();
                    row += 2;

                    str = label10.Text;
                    m_ew.WriteString(row, 0, str);
                    str = textBox8.Text;
                    m_ew.WriteString(row, 1, str);
                    str = label5.Text;
                    m_ew.WriteString(row, 2, str);
                    str = textBox4.Text;
                    m_ew.WriteString(row, 3, str);
                    str = label6.Text;
                    m_ew.WriteString(row, 4, str);
                    str = textBox5.Text;
                    m_ew.WriteString(row, 5, str);
                    str = label11.Text;
                    m_ew.WriteString(row, 6, str);
                    str = textBox9.Text;
                    m_ew.WriteString(row, 7, str);
                    str = label7.Text;
                    m_ew.WriteString(row, 8, str);
                    str = textBox6.Text;
                    m_ew.WriteString(row, 9, str);
                    str = label8.Text;
                    m_ew.WriteString(row, 10, str);
                    str = textBox7.Text;
                    m_ew.WriteString(row, 11, str);
                }
                m_ew.EndWrite();

                if (m_context.MessageBoxEx("汇出完成,是否打开文件?", "提示", "2") == DialogResult.Yes)
                {
                    try
                    {
                        // Opens the written file with the program the shell associates with it; a
                        // failure to launch is ignored.
                        System.Diagnostics.Process.Start(m_ew.GetFilePath());
                    }
                    catch
                    {
                    }
                }
            }            
        }

        private void mbtnVerifyWhenSave_Click(object sender, EventArgs e)
        {
            m_bVerifyWhenSave = !m_bVerifyWhenSave;
            mbtnVerifyWhenSave.Checked = m_bVerifyWhenSave;
            m_context.SetConfigString("CopVerifyWhenSave", m_bVerifyWhenSave ? "1" : "0");
        }

        private void mbtnToExcel2007_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Designer-pattern dispose: designer components are released only on an explicit dispose,
        /// and the base form is always disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
