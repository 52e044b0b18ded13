/*
 * Runs a till sale. Each Enter in the barcode box adds one to a matching grid line or opens a new
 * line. Edits recalculate the line and the totals, and the tendered amount shows the change due.
 * 结账 checks permission and the rows, then gets a bill number. In one transaction it writes the
 * COPI09 header and a COPI10 line per row, takes stock out of INVI99 and INVI15, adds member
 * points in COPI01 and books cash in ACTI100. Any failed step rolls back the whole sale. After the
 * commit the number is consumed, the receipt may print, and the grid is cleared.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ERP.Plugins;
using UILibrary.DataGridViewEx;
using UILibrary.SkinForm;
using UILibrary.WinControls;
using static DalveRa.CopBill;

namespace DalveRa
{
    /// <summary>
    /// POS销售: products are scanned by code or barcode; 结账 books the sale as a delivery note
    /// (COPI09/COPI10) that is verified and paid at once: the stock goes out, the customer earns
    /// points, the cash comes in (ACTI100 '200'), and the receipt (COPI05) is printed.
    /// </summary>
    public class COPI05 : VistaSkinForm
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBoxEx textBox1;
        private Button button1;
        private TextBoxEx textBox2;
        private TextBoxEx textBox3;
        private TextBoxEx textBox4;
        private TextBoxEx textBox5;
        private TextBoxEx textBox6;
        private NumTextBox numTextBox1;
        private DataGridViewEx dataGridViewEx1;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewComboBoxColumn Column4;
        private DataGridViewNumTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn Column8;
        private DataGridViewComboBoxColumn Column9;
        private DataGridViewTextBoxColumn Column10;
        private VistaButton vistaButton1;
        private VistaButton vistaButton2;
        private VistaButton vistaButton3;
        public IPluginContext m_context = null;
        /// <summary>
        /// Filled by InitQTable in LoadData; enable_add gates checkout and enable_print gates the
        /// receipt.
        /// </summary>
        private Q_table q_table = new Q_table();
        private IContainer components = null;

        public COPI05(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        private void COPI05_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            Visible = false;
        }

        public void LoadData()
        {
            CopPlugin.InitQTable(m_context, "COPI05", q_table);
            textBox1.Text = "";
            ClearSale();
        }

        private void ClearSale()
        {
            // The member code in textBox1 is left alone, so it carries over to the next sale.
            dataGridViewEx1.Rows.Clear();
            textBox3.Text = "";
            numTextBox1.Text = "";
            ShowTotal();
            // Focus goes back to the scan box, ready for the next product.
            textBox3.Focus();
        }

        private void ShowTotal()
        {
            ShowTotalInfo(dataGridViewEx1, textBox6, textBox5, textBox4);
            double dPay, dTotal;
            double.TryParse(numTextBox1.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out dPay);
            double.TryParse(textBox4.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out dTotal);
            // For example, a total of 37.50 with 50 tendered shows 找零: 12.50. Underpaying gives a
            // negative figure, and nothing tendered shows blank.
            label5.Text = dPay > 0 ? string.Format("找零: {0:f2}", dPay - dTotal) : "";
        }

        /// <summary>
        /// A scanned product adds one to its line, or opens a line of one.
        /// </summary>
        private void AddProduct(string strCode)
        {
            // Only an exact match with the column-0 text adds to an existing line; any other code
            // opens a new line.
            for (int i = 0; i < dataGridViewEx1.RowCount; i++)
            {
                if (CellText(dataGridViewEx1, 0, i) == strCode)
                {
                    string strQty = (int.Parse(CellText(dataGridViewEx1, 4, i), NumberStyles.Number) + 1).ToString();
                    dataGridViewEx1[4, i].Value = strQty;
                    // Column 6 holds the unit price, and CalcMoney writes the line amount from it.
                    CalcMoney(dataGridViewEx1, i, strQty, CellText(dataGridViewEx1, 6, i));
                    ShowTotal();
                    return;
                }
            }
            // The row is added with quantity 1 before GetProductInfo fills it, and it is removed
            // again if no product is found.
            int nRow = dataGridViewEx1.Rows.Add();
            dataGridViewEx1[4, nRow].Value = "1";
            if (!GetProductInfo(m_context, dataGridViewEx1, nRow, strCode, textBox2.Tag))
            {
                dataGridViewEx1.Rows.RemoveAt(nRow);
                m_context.MessageBoxEx("没有这个商品: " + strCode, "", "0");
            }
            ShowTotal();
        }

        private void textBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && textBox3.Text.Trim() != "")
            {
                AddProduct(textBox3.Text.Trim());
                textBox3.Text = "";
                // Marks the Enter key as handled once the scan has been taken.
                e.Handled = true;
            }
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            GetCustomInfo(m_context, textBox1.Text, textBox1, textBox2);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string strCus = SelectCustom(m_context, textBox1.Text);
            if (strCus != "")
                textBox1.Text = strCus;
        }

        private void dataGridViewEx1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Runs after any cell edit, including the unit or warehouse, not only the quantity.
            CalcMoney(dataGridViewEx1, e.RowIndex, CellText(dataGridViewEx1, 4, e.RowIndex), CellText(dataGridViewEx1, 6, e.RowIndex));
            ShowTotal();
        }

        private void numTextBox1_TextChanged(object sender, EventArgs e)
        {
            ShowTotal();
        }

        // 删除本行
        private void vistaButton2_Click(object sender, EventArgs e)
        {
            if (dataGridViewEx1.CurrentCell != null)
            {
                dataGridViewEx1.Rows.RemoveAt(dataGridViewEx1.CurrentCell.RowIndex);
                ShowTotal();
            }
        }

        // 清空
        private void vistaButton3_Click(object sender, EventArgs e)
        {
            ClearSale();
        }

        /// <summary>
        /// 结账: writes the sale as a verified, paid delivery note in one transaction and prints the
        /// receipt.
        /// </summary>
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_add)
            {
                m_context.MessageBoxEx("您没有新增的权限!", "", "0");
                return;
            }
            // Commits the cell still being edited, so a just-typed quantity is validated and
            // saved.
            dataGridViewEx1.EndEdit();
            int nRows = dataGridViewEx1.RowCount;
            if (nRows == 0)
                return;
            for (int i = 0; i < nRows; i++)
            {
                // Every row needs a warehouse (column 8) and a non-zero quantity; the message
                // gives a 1-based row number.
                if (CellText(dataGridViewEx1, 8, i) == "" || SqlNumber(CellText(dataGridViewEx1, 4, i)) == 0)
                {
                    m_context.MessageBoxEx(string.Format("第 {0} 行的数量必须大于零,并选择仓库!", i + 1), "", "0");
                    return;
                }
            }
            string strIndex = "0";
            // strIndex stays "0" unless GetCodingNow supplies a coding index, and only then is the
            // number consumed after the commit.
            string strID = GetCodingNow(m_context, "COPI09", ref strIndex);
            if (strID == "")
                strID = "POS" + DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            string strDate = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            // This one total is used for the header, the points and the cash entry.
            double dTotal = SqlNumber(textBox4.Text);
            m_context.evExcutePluginEx("InvPlugin", "APTI99", 1, "", "", "", "", "", "", "", "");
            string strName = GetPersionName(m_context, m_context.ErpUserID);
            int id = m_context.m_IDataBase.TransBegin();
            // bOK chains the steps: each later statement runs only while every earlier one
            // affected a row.
            bool bOK = m_context.m_IDataBase.ExecuteNonquery("insert into COPI09(TG001,TG002,TG003,TG004,TG007,TG008,TG009,TG010,TG011,TG012,TG015,TG016,TG017) Values(@p0,@p1,@p2,@p3,'POS','Y',@p4,@p4,@p3,'Y','Y',@p5,@p5)", id,
                strID, textBox1.Text, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), strDate, m_context.ErpUserID, dTotal) > 0;
            for (int i = 0; bOK && i < nRows; i++)
            {
                string strItem = CellText(dataGridViewEx1, 0, i);
                string strUnit = CellText(dataGridViewEx1, 3, i);
                double dQty = SqlNumber(CellText(dataGridViewEx1, 4, i));
                double dMoney = SqlNumber(CellText(dataGridViewEx1, 7, i));
                string strCK = CellText(dataGridViewEx1, 8, i);
                // Stock of a two-unit product is kept in its small unit.
                int nQty = (int)dQty;
                string strStockUnit = strUnit;
                DataGridViewComboBoxCell unit = (DataGridViewComboBoxCell)dataGridViewEx1[3, i];
                // Only when the line uses the first of several units is the quantity scaled by the
                // factor in the unit cell's Tag. For example, 2 with a Tag of 12 takes 24 of the
                // second unit out of stock. nQty also drops any fraction of dQty.
                if (unit.Items.Count > 1 && strUnit == unit.Items[0].ToString())
                {
                    nQty *= int.Parse(dataGridViewEx1[3, i].Tag.ToString(), NumberStyles.Number);
                    strStockUnit = unit.Items[1].ToString();
                }
                // The INVI99 update must match a stock record for this item, warehouse and unit.
                // If it matches none, the whole sale fails.
                bOK = m_context.m_IDataBase.ExecuteNonquery("insert into COPI10(TH001,TH002,TH003,TH004,TH005,TH006,TH007,TH008,TH010,TH018,TH023) values(@p0,@p1,@p2,@p3,@p4,0,@p5,@p6,@p7,'Y',@p8)", id,
                    strID, i + 1, strItem, strUnit, dQty, SqlNumber(CellText(dataGridViewEx1, 6, i)), dMoney, strCK, strDate) > 0
                    && m_context.m_IDataBase.ExecuteNonquery("update INVI99 set MC003=MC003-@p0,MC004=MC004-@p1,MC006=@p2 where MC001=@p3 and MC002=@p4 and MC005=@p5", id,
                    nQty, dMoney, strDate, strItem, strCK, strStockUnit) > 0
                    && m_context.m_IDataBase.ExecuteNonquery("UPDATE INVI15 set MB022=@p0,MB029=MB029+@p1,MB030=MB030+@p2 where MB001=@p3", id, strDate, nQty, dMoney, strItem) > 0;
            }
            // Runs only when textBox2 is filled; a customer who is not a member (MA015 not 1)
            // still gets MA012 and MA014 updated, with 0 points.
            if (bOK && textBox2.Text != "")
            {
                // Points only for members (MA015=1): one per N_0001 of the total.
                DataSet ds = m_context.m_IDataBase.GetDataSet("select MA015,(select N_0001 from SystemInfo where S_CLASS='INTEGRAL') from COPI01 where MA001=@p0", id, textBox1.Text);
                int nPer = 0;
                if (ds != null && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0][0].ToString() == "1")
                    int.TryParse(ds.Tables[0].Rows[0][1].ToString(), out nPer);
                // Integer division, so a total of 158.60 with N_0001 of 10 gives 158 / 10 = 15
                // points.
                int nIntegral = nPer > 0 ? (int)dTotal / nPer : 0;
                bOK = m_context.m_IDataBase.ExecuteNonquery("UPDATE COPI01 set MA013=MA013+@p0,MA014=@p1,MA012=MA012+@p2 where MA001=@p3", id,
                    nIntegral, strDate, dTotal, textBox1.Text) > 0;
            }
            if (bOK)
            {
                DataSet ds = m_context.m_IDataBase.GetDataSet("select MAX(SID) from ACTI100", id);
                int iSID = 1;
                // SID is MAX(SID)+1, read inside the transaction, or 1 when ACTI100 is empty.
                if (ds != null && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0][0].ToString() != "")
                    iSID = (int)double.Parse(ds.Tables[0].Rows[0][0].ToString(), NumberStyles.Number) + 1;
                // The new cash balance is the current 现金 balance plus this sale.
                double dBalance = dTotal + AccountBalance(m_context, "现金", id);
                bOK = m_context.m_IDataBase.ExecuteNonquery("Insert into ACTI100(MI001,MI002,MI003,MI004,MI005,MI007,MI008,MI009,MI010,MI011,MI012,MI019,MI022,SID) Values(@p0,@p1,'现金','200','销售收款',@p0,@p2,0,@p3,'Y',@p4,@p7,@p5,@p6)", id,
                    strID, strDate, dTotal, strName, m_context.ErpUserID, textBox1.Text, iSID, dBalance) > 0;
            }
            if (!bOK)
            {
                // Rolling back undoes the header, the lines, the stock, the points and the cash,
                // whichever step failed.
                m_context.m_IDataBase.TransRollback(id);
                m_context.MessageBoxEx("结账失败!\r\n" + m_context.m_IDataBase.GetLastError(), "", "0");
                return;
            }
            m_context.m_IDataBase.TransCommit(id);
            // Consumed only after the commit, so a failed sale does not use up a number.
            if (strIndex != "0")
                UseCoding(m_context, "COPI09", strIndex);
            if (q_table.enable_print)
                PrintBill(m_context, "COPI05", strID, false, 0);
            ClearSale();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(COPI05));
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.textBox1 = new TextBoxEx();
            this.button1 = new Button();
            this.textBox2 = new TextBoxEx();
            this.textBox3 = new TextBoxEx();
            this.textBox4 = new TextBoxEx();
            this.textBox5 = new TextBoxEx();
            this.textBox6 = new TextBoxEx();
            this.numTextBox1 = new NumTextBox();
            this.dataGridViewEx1 = new DataGridViewEx();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewComboBoxColumn();
            this.Column5 = new DataGridViewNumTextBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            this.Column7 = new DataGridViewTextBoxColumn();
            this.Column8 = new DataGridViewTextBoxColumn();
            this.Column9 = new DataGridViewComboBoxColumn();
            this.Column10 = new DataGridViewTextBoxColumn();
            this.vistaButton1 = new VistaButton();
            this.vistaButton2 = new VistaButton();
            this.vistaButton3 = new VistaButton();
            ((ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            this.SuspendLayout();
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(12, 44);
            this.label1.Size = new Size(60, 16);
            this.label1.Text = "会员编号";
            this.textBox1.Location = new Point(74, 41);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(110, 21);
            this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            this.button1.Location = new Point(184, 41);
            this.button1.Name = "button1";
            this.button1.Size = new Size(26, 21);
            this.button1.Text = "...";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.textBox2.Location = new Point(216, 41);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new Size(150, 21);
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(380, 44);
            this.label2.Size = new Size(60, 16);
            this.label2.Text = "商品条码";
            this.textBox3.Location = new Point(442, 41);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Size(180, 21);
            this.textBox3.KeyDown += new KeyEventHandler(this.textBox3_KeyDown);
            this.dataGridViewEx1.AllowUserToAddRows = false;
            this.dataGridViewEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx1.Columns.AddRange(new DataGridViewColumn[] { this.Column1, this.Column2, this.Column3, this.Column4, this.Column5, this.Column6, this.Column7, this.Column8, this.Column9, this.Column10 });
            this.dataGridViewEx1.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridViewEx1.Location = new Point(12, 70);
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.Size = new Size(756, 320);
            this.dataGridViewEx1.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridViewEx1_CellEndEdit);
            this.Column1.HeaderText = "品号";
            this.Column1.ReadOnly = true;
            this.Column2.HeaderText = "品名";
            this.Column2.ReadOnly = true;
            this.Column3.HeaderText = "规格";
            this.Column3.ReadOnly = true;
            this.Column4.HeaderText = "单位";
            this.Column5.DecimalLength = 0;
            this.Column5.HeaderText = "数量";
            this.Column6.Visible = false;
            this.Column7.HeaderText = "单价";
            this.Column7.ReadOnly = true;
            this.Column8.HeaderText = "金额";
            this.Column8.ReadOnly = true;
            this.Column9.HeaderText = "仓库";
            this.Column10.HeaderText = "零售价";
            this.Column10.ReadOnly = true;
            this.label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label3.BackColor = Color.Transparent;
            this.label3.Location = new Point(12, 402);
            this.label3.Size = new Size(90, 16);
            this.label3.Text = "品种/数量/合计";
            this.textBox6.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.textBox6.Location = new Point(104, 399);
            this.textBox6.Name = "textBox6";
            this.textBox6.ReadOnly = true;
            this.textBox6.Size = new Size(50, 21);
            this.textBox5.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.textBox5.Location = new Point(158, 399);
            this.textBox5.Name = "textBox5";
            this.textBox5.ReadOnly = true;
            this.textBox5.Size = new Size(50, 21);
            this.textBox4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.textBox4.Font = new Font("宋体", 12F, FontStyle.Bold);
            this.textBox4.Location = new Point(212, 397);
            this.textBox4.Name = "textBox4";
            this.textBox4.ReadOnly = true;
            this.textBox4.Size = new Size(110, 26);
            this.label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label4.BackColor = Color.Transparent;
            this.label4.Location = new Point(336, 402);
            this.label4.Size = new Size(40, 16);
            this.label4.Text = "实收";
            this.numTextBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.numTextBox1.Location = new Point(378, 399);
            this.numTextBox1.Name = "numTextBox1";
            this.numTextBox1.DecimalLength = 2;
            this.numTextBox1.Size = new Size(100, 21);
            this.numTextBox1.TextChanged += new EventHandler(this.numTextBox1_TextChanged);
            this.label5.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label5.BackColor = Color.Transparent;
            this.label5.Location = new Point(486, 402);
            this.label5.Size = new Size(120, 16);
            this.vistaButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.vistaButton1.BackColor = Color.Transparent;
            this.vistaButton1.BaseColor = Color.Transparent;
            this.vistaButton1.ButtonText = "结账";
            this.vistaButton1.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Location = new Point(668, 430);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(100, 34);
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            this.vistaButton2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.vistaButton2.BackColor = Color.Transparent;
            this.vistaButton2.BaseColor = Color.Transparent;
            this.vistaButton2.ButtonText = "删除本行";
            this.vistaButton2.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton2.GlowColor = Color.MintCream;
            this.vistaButton2.Location = new Point(452, 430);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(100, 34);
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            this.vistaButton3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.vistaButton3.BackColor = Color.Transparent;
            this.vistaButton3.BaseColor = Color.Transparent;
            this.vistaButton3.ButtonText = "清空";
            this.vistaButton3.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton3.GlowColor = Color.MintCream;
            this.vistaButton3.Location = new Point(560, 430);
            this.vistaButton3.Name = "vistaButton3";
            this.vistaButton3.Size = new Size(100, 34);
            this.vistaButton3.Click += new EventHandler(this.vistaButton3_Click);
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(780, 476);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.dataGridViewEx1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox6);
            this.Controls.Add(this.textBox5);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.numTextBox1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.vistaButton1);
            this.Controls.Add(this.vistaButton2);
            this.Controls.Add(this.vistaButton3);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "COPI05";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "POS销售";
            this.FormClosing += new FormClosingEventHandler(this.COPI05_FormClosing);
            ((ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
