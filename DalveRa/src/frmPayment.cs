/*
 * Books one payment against a single sales document in two steps. LoadPurInfo must run first: it
 * reads the document's customer, total and amount settled so far into fields and offers the
 * remainder. The OK handler then checks the amount and gets a document number. After that, in one
 * transaction, it reads the account balance, inserts the ledger row and updates the document. Any
 * failed step rolls the whole transaction back. The number is marked used only after commit.
 * m_strType must be set before LoadPurInfo, since both methods choose their SQL by it. m_payok
 * tells the caller whether the document is now fully settled.
 */
namespace DalveRa
{
    using ERP.Plugins;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using UILibrary.SkinForm;
    using UILibrary.WinControls;

    /// <summary>
    /// 销售收款: books a receipt against a verified delivery note. The receipt is an ACTI100 row of
    /// type '200' (销售收款) whose source MI007 is the note; COPI09 TG017 takes the amount, and once
    /// TG017 reaches the total TG016 the note (TG012) and its lines (TH018) are marked paid.
    /// With m_strType "201" it is 销售退款 instead: a refund of a verified sales return (COPI11),
    /// an ACTI100 row of type '201' (销售退货付款) paid out of the account (MI009); the amount
    /// refunded so far is the sum of these rows, and the return's 退款码 TI012 becomes 'Y' once it
    /// reaches the return's amount (its lines' TJ007).
    /// </summary>
    public class frmPayment : VistaSkinForm
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private TextBoxEx textBox1;
        private TextBoxEx textBox2;
        private TextBoxEx textBox3;
        private TextBoxEx textBox4;
        private UILibrary.DataGridViewEx.NumTextBox numTextBox1;
        private ComboBoxEx comboBox1;
        private TextBoxEx textBox5;
        private VistaButton vistaButton1;
        private VistaButton vistaButton2;
        public IPluginContext m_context = null;
        /// <summary>
        /// Reset on each load and set true only after a committed booking that settles the whole
        /// document; a partial payment leaves it false although DialogResult is Yes.
        /// </summary>
        public bool m_payok = false;
        /// <summary>
        /// Any value other than "201" takes the receipt path, in both LoadPurInfo and the OK
        /// handler.
        /// </summary>
        public string m_strType = "200";
        private string m_strCustomID = "";
        /// <summary>
        /// These two are filled only when the document is found; otherwise they keep their earlier
        /// values, and the amount offered is always total minus paid.
        /// </summary>
        private double m_dbTotal = 0;
        private double m_dbPayed = 0;
        private IContainer components = null;

        public frmPayment(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        /// <summary>
        /// Parses in the user's culture; null, DBNull (whose text is empty) and unparsable text all
        /// give 0, so a SUM over no rows reads as nothing paid yet.
        /// </summary>
        private static double ToDouble(object value)
        {
            double d;
            return double.TryParse(value == null ? "" : value.ToString(), NumberStyles.Number, CultureInfo.CurrentCulture, out d) ? d : 0;
        }

        /// <summary>
        /// Shows the note's customer, total and the amount received so far; the amount still due is
        /// offered as this receipt.
        /// </summary>
        public void LoadPurInfo(string strID)
        {
            // Reset first, so a dialog that is loaded again never reports an earlier settlement.
            m_payok = false;
            textBox1.Text = strID;
            if (m_strType == "201")
            {
                Text = "销售退款";
                label1.Text = "退货单号:";
                label4.Text = "已退金额:";
                label5.Text = "本次退款:";
            }
            // Both queries return customer code, name, total and amount paid in that column order,
            // so the reads below serve either type; the return's figures are subquery sums, which
            // are NULL when no rows match.
            DataSet ds = m_strType == "201" ? m_context.m_IDataBase.GetDataSet("select TI002,MA002,(select SUM(TJ007) from COPI12 where TJ001=TI001),(select SUM(MI009) from ACTI100 where MI004='201' AND MI007=TI001 AND MI011='Y') from COPI11 LEFT JOIN COPI01 ON COPI11.TI002 = COPI01.MA001 where TI001=@p0", 0, strID) :
                m_context.m_IDataBase.GetDataSet("select TG002,MA002,TG016,TG017 from COPI09 LEFT JOIN COPI01 ON COPI09.TG002 = COPI01.MA001 where TG001=@p0", 0, strID);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                m_strCustomID = ds.Tables[0].Rows[0][0].ToString();
                textBox2.Text = ds.Tables[0].Rows[0][1].ToString();
                m_dbTotal = ToDouble(ds.Tables[0].Rows[0][2]);
                m_dbPayed = ToDouble(ds.Tables[0].Rows[0][3]);
            }
            textBox3.Text = string.Format("{0:f2}", m_dbTotal);
            textBox4.Text = string.Format("{0:f2}", m_dbPayed);
            // Example: a total of 100.00 with 30.00 paid offers 70.00; the user may lower it, but
            // the OK handler refuses anything above the remainder.
            numTextBox1.Text = string.Format("{0:f2}", m_dbTotal - m_dbPayed);
            comboBox1.Items.Clear();
            // 现金 is always the first item and, through SelectedIndex 0, the default; INVI100
            // account names follow, each added once even when several rows share a name.
            comboBox1.Items.Add("现金");
            ds = m_context.m_IDataBase.GetDataSet("select MD003 from INVI100 order by MD001 ASC,MD004 ASC");
            if (ds != null)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    if (!comboBox1.Items.Contains(row[0].ToString()))
                        comboBox1.Items.Add(row[0].ToString());
                }
            }
            comboBox1.SelectedIndex = 0;
        }

        // 确定
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            double dbMoney = ToDouble(numTextBox1.Text);
            // The 0.001 margin absorbs rounding: with 70.00 due, 70.0005 passes while 70.01 is
            // refused; zero and negative amounts are refused too.
            if (dbMoney <= 0 || dbMoney > m_dbTotal - m_dbPayed + 0.001)
            {
                m_context.MessageBoxEx(string.Format(m_strType == "201" ? "退款金额必须大于零且不能超过未退金额 {0:f2}!" : "收款金额必须大于零且不能超过未收金额 {0:f2}!", m_dbTotal - m_dbPayed), "", "0");
                return;
            }
            string strNo = "";
            string strIndex = "0";
            // The number is requested before any write; if the coding call fails, the document's
            // own ID is used as MI002, and with strNo empty USECODING is skipped after commit.
            IPluginReturn ret = m_context.evExcutePluginEx("CmsPlugin", "GETCODING", 1, "ACTI100", "", "", "", "", "", "", "");
            if (ret != null && ret.ResultOK)
            {
                strNo = ret.ResultString1;
                strIndex = ret.ResultString2;
            }
            string strDate = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            string strAccount = comboBox1.Text;
            // Settled when the total is reached within 0.001: with 30 paid of 100, a payment of 70
            // gives 100 ≥ 99.999, so true, while 69.99 gives false.
            bool bPayAll = m_dbPayed + dbMoney >= m_dbTotal - 0.001;
            // 经办人 is read before the transaction, on the connection it would otherwise share.
            string strName = CopBill.GetPersionName(m_context, m_context.ErpUserID);
            int id = m_context.m_IDataBase.TransBegin();
            int iSID = 1;
            // SID is one above the largest so far: MAX 41 gives 42, and an empty table gives NULL,
            // read as 0, so 1.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MAX(SID) from ACTI100", id);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
                iSID = (int)ToDouble(ds.Tables[0].Rows[0][0]) + 1;
            // The balance stored in MI019 is the account's approved balance before this row, plus
            // a receipt or minus a refund: a balance of 500 with a refund of 70 stores 430.
            double dbBalance = (m_strType == "201" ? -dbMoney : dbMoney) + CopBill.AccountBalance(m_context, strAccount, id);
            bool bOK;
            // In both branches each later statement runs only if the earlier ones succeeded, so
            // the first failure stops further writes and leads to the rollback below.
            if (m_strType == "201")
            {
                // 退款付出: 支出记在MI009; 退清时退货单的退款码TI012为'Y'
                bOK = m_context.m_IDataBase.ExecuteNonquery("Insert into ACTI100(MI001,MI002,MI003,MI004,MI005,MI007,MI008,MI009,MI010,MI011,MI012,MI017,MI019,MI022,SID) " +
                    "Values(@p0,@p1,@p2,'201','销售退货付款',@p3,0,@p4,@p5,'Y',@p6,@p7,@p8,@p9,@p10)", id, strNo == "" ? textBox1.Text : strNo, strDate, strAccount, textBox1.Text, dbMoney,
                    strName, m_context.ErpUserID, textBox5.Text, dbBalance, m_strCustomID, iSID) > 0
                    && m_context.m_IDataBase.ExecuteNonquery("update COPI11 set TI012=@p0 where TI001=@p1", id, bPayAll ? "Y" : "N", textBox1.Text) > 0;
            }
            else
            {
                // The parameters fill, in order: number, date, account, the note as source MI007,
                // the amount as income MI008, operator name MI010, user ID MI012, remark MI017,
                // balance MI019, customer MI022 and SID. MI011 'Y' lets AccountBalance count the
                // row at once.
                string sql = "Insert into ACTI100(MI001,MI002,MI003,MI004,MI005,MI007,MI008,MI009,MI010,MI011,MI012,MI017,MI019,MI022,SID) " +
                    "Values(@p0,@p1,@p2,'200','销售收款',@p3,@p4,0,@p5,'Y',@p6,@p7,@p8,@p9,@p10)";
                bOK = m_context.m_IDataBase.ExecuteNonquery(sql, id,
                    strNo == "" ? textBox1.Text : strNo, strDate, strAccount, textBox1.Text, dbMoney,
                    strName, m_context.ErpUserID, textBox5.Text, dbBalance, m_strCustomID, iSID) > 0;
                // TG017 is added to in SQL rather than set from m_dbPayed; TG012 is rewritten on
                // every receipt and becomes 'Y' only on settlement. An update that touches no row
                // fails the booking.
                sql = "update COPI09 set TG017=TG017+@p0,TG012=@p1 where TG001=@p2";
                bOK = bOK && m_context.m_IDataBase.ExecuteNonquery(sql, id, dbMoney, bPayAll ? "Y" : "N", textBox1.Text) > 0;
                if (bOK && bPayAll)
                {
                    // Lines are marked paid only on settlement; ">= 0" accepts a note with no
                    // lines, while the statements above need at least one row.
                    bOK = m_context.m_IDataBase.ExecuteNonquery("update COPI10 set TH018='Y' where TH001=@p0", id, textBox1.Text) >= 0;
                }
            }
            // On failure the transaction is undone and the dialog stays open showing the
            // database's last error, so the user can change the amount or account and try again.
            if (!bOK)
            {
                m_context.m_IDataBase.TransRollback(id);
                m_context.MessageBoxEx((m_strType == "201" ? "退款失败!\r\n" : "收款失败!\r\n") + m_context.m_IDataBase.GetLastError(), "", "0");
                return;
            }
            m_context.m_IDataBase.TransCommit(id);
            // USECODING runs only after commit, so a rolled-back booking never consumes the
            // number.
            if (strNo != "")
            {
                m_context.evExcutePluginEx("CmsPlugin", "USECODING", 1, "ACTI100", strIndex, "", "", "", "", "", "");
            }
            // DialogResult.Yes alone only means that a payment was booked; m_payok adds whether
            // the document is now fully settled.
            m_payok = bPayAll;
            DialogResult = DialogResult.Yes;
            Close();
        }

        // 取消
        private void vistaButton2_Click(object sender, EventArgs e)
        {
            // m_payok stays false here, as LoadPurInfo reset it.
            DialogResult = DialogResult.No;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The amount, account, remark and the two buttons get TabIndex 0 to 4 in that order, so
        /// focus starts on the amount; the four boxes above it are read-only.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmPayment));
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.textBox1 = new TextBoxEx();
            this.textBox2 = new TextBoxEx();
            this.textBox3 = new TextBoxEx();
            this.textBox4 = new TextBoxEx();
            this.numTextBox1 = new UILibrary.DataGridViewEx.NumTextBox();
            this.comboBox1 = new ComboBoxEx();
            this.textBox5 = new TextBoxEx();
            this.vistaButton1 = new VistaButton();
            this.vistaButton2 = new VistaButton();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(24, 48);
            this.label1.Text = "出库单号:";
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(24, 78);
            this.label2.Text = "客户名称:";
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Location = new Point(24, 108);
            this.label3.Text = "单据金额:";
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Location = new Point(24, 138);
            this.label4.Text = "已收金额:";
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.Location = new Point(24, 168);
            this.label5.Text = "本次收款:";
            this.label6.AutoSize = true;
            this.label6.BackColor = Color.Transparent;
            this.label6.Location = new Point(24, 198);
            this.label6.Text = "资金帐户:";
            this.label7.AutoSize = true;
            this.label7.BackColor = Color.Transparent;
            this.label7.Location = new Point(24, 228);
            this.label7.Text = "备注:";
            this.textBox1.Location = new Point(96, 44);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(200, 21);
            this.textBox2.Location = new Point(96, 74);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new Size(200, 21);
            this.textBox3.Location = new Point(96, 104);
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new Size(200, 21);
            this.textBox4.Location = new Point(96, 134);
            this.textBox4.Name = "textBox4";
            this.textBox4.ReadOnly = true;
            this.textBox4.Size = new Size(200, 21);
            this.numTextBox1.Location = new Point(96, 164);
            this.numTextBox1.Name = "numTextBox1";
            this.numTextBox1.DecimalLength = 2;
            this.numTextBox1.Size = new Size(200, 21);
            this.numTextBox1.TabIndex = 0;
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new Point(96, 194);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(200, 20);
            this.comboBox1.TabIndex = 1;
            this.textBox5.Location = new Point(96, 224);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Size(200, 21);
            this.textBox5.TabIndex = 2;
            this.vistaButton1.BackColor = Color.Transparent;
            this.vistaButton1.BaseColor = Color.Transparent;
            this.vistaButton1.ButtonText = "确定";
            this.vistaButton1.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Location = new Point(96, 262);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(90, 30);
            this.vistaButton1.TabIndex = 3;
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            this.vistaButton2.BackColor = Color.Transparent;
            this.vistaButton2.BaseColor = Color.Transparent;
            this.vistaButton2.ButtonText = "取消";
            this.vistaButton2.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton2.GlowColor = Color.MintCream;
            this.vistaButton2.Location = new Point(206, 262);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(90, 30);
            this.vistaButton2.TabIndex = 4;
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(330, 312);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.numTextBox1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.textBox5);
            this.Controls.Add(this.vistaButton1);
            this.Controls.Add(this.vistaButton2);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "frmPayment";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "销售收款";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
