/*
 * Records one payment or refund against a purchase document. The caller sets m_strType and calls
 * LoadPurInfo with the document number, which reads the supplier, total and paid amount and fills
 * the account list. The confirm button passes the entered amount, account and note to OnPay. OnPay
 * validates the amount and fetches a voucher number. In one transaction it inserts the ACTI100
 * ledger row with the account's running balance and updates the document's paid amount and flag.
 * HeadTable and Prefix choose the table and column names from m_strType, so the same SQL serves
 * both document kinds.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ERP.Plugins;
using UILibrary.WinControls;

namespace PurPlugins
{
    /// <summary>
    /// 采购付款/退款: m_strType "100" 为进货单(PURI09)付款, 支出记在ACTI100的MI009; "101" 为退货单(PURI11)退款,
    /// 收入记在MI008. MI007为来源单号; 单据的已付金额(TG017/TI017)加上本次金额, 付清时付款码(TG012/TI012)为'Y'.
    /// </summary>
    public class frmPayment02 : UILibrary.SkinForm.VistaSkinForm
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
        public bool m_payok = false;
        public string m_strType = "101";
        private string m_strSupplierID = "";
        private double m_dbTotal = 0;
        private double m_dbPayed = 0;
        private System.ComponentModel.IContainer components = null;

        public frmPayment02(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        private static double ToDouble(object value)
        {
            double d;
            // Null, DBNull (whose text is "") and unparsable text all give 0, so an empty SUM or
            // MAX over no rows reads as 0.
            return double.TryParse(value == null ? "" : value.ToString(), NumberStyles.Number, CultureInfo.CurrentCulture, out d) ? d : 0;
        }

        // 表头表及字段前缀
        private string HeadTable { get { return m_strType == "100" ? "PURI09" : "PURI11"; } }
        private string Prefix { get { return m_strType == "100" ? "TG" : "TI"; } }

        public void LoadPurInfo(string strID)
        {
            // Reset on every load so a result left from an earlier use of the dialog is not
            // reported.
            m_payok = false;
            Text = m_strType == "100" ? "采购付款" : "采购退款";
            label1.Text = m_strType == "100" ? "进货单号:" : "退货单号:";
            label4.Text = m_strType == "100" ? "已付金额:" : "已退金额:";
            label5.Text = m_strType == "100" ? "本次付款:" : "本次退款:";
            textBox1.Text = strID;
            // The LEFT JOIN still returns the document when its supplier is missing from PURI01;
            // the supplier name is then empty. If no document matches, the supplier, total and
            // paid fields keep their previous values.
            DataSet ds = m_context.m_IDataBase.GetDataSet(string.Format("select {0}002,MA003,{0}016,{0}017 from {1} LEFT JOIN PURI01 ON {1}.{0}002 = PURI01.MA001 where {0}001=@p0", Prefix, HeadTable), 0, strID);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                m_strSupplierID = ds.Tables[0].Rows[0][0].ToString();
                textBox2.Text = ds.Tables[0].Rows[0][1].ToString();
                m_dbTotal = ToDouble(ds.Tables[0].Rows[0][2]);
                m_dbPayed = ToDouble(ds.Tables[0].Rows[0][3]);
            }
            textBox3.Text = string.Format("{0:f2}", m_dbTotal);
            textBox4.Text = string.Format("{0:f2}", m_dbPayed);
            // Proposes the outstanding amount: a total of 1000 with 300 paid shows 700.00.
            numTextBox1.Text = string.Format("{0:f2}", m_dbTotal - m_dbPayed);
            comboBox1.Items.Clear();
            // Cash is always the first choice; accounts repeated in INVI100 are added only once
            // thanks to the Contains check.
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

        private string GetPersionName(string Id)
        {
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MD002 from ADMI03 where MD001=@p0", 0, Id);
            // Returns "" when the user id has no ADMI03 row.
            return (ds != null && ds.Tables[0].Rows.Count > 0) ? ds.Tables[0].Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// 记一笔付款(退款); 返回是否成功.
        /// </summary>
        private bool OnPay(double dbMoney, string strAccount, string strMemo)
        {
            // The 0.001 tolerance absorbs rounding: with 100 owed, 100.0005 is accepted, while
            // zero or negative amounts are refused.
            if (dbMoney <= 0 || dbMoney > m_dbTotal - m_dbPayed + 0.001)
            {
                m_context.MessageBoxEx(string.Format("金额必须大于零且不能超过未付金额 {0:f2}!", m_dbTotal - m_dbPayed), "", "0");
                return false;
            }
            string strNo = "";
            string strIndex = "0";
            // If no voucher number is returned, strNo stays "" and MI001 falls back to the
            // document number.
            IPluginReturn ret = m_context.evExcutePluginEx("CmsPlugin", "GETCODING", 1, "ACTI100", "", "", "", "", "", "", "");
            if (ret != null && ret.ResultOK)
            {
                strNo = ret.ResultString1;
                strIndex = ret.ResultString2;
            }
            // For example, 300 already paid plus 700 now reaches a total of 1000, so the document
            // counts as settled.
            bool bPayAll = m_dbPayed + dbMoney >= m_dbTotal - 0.001;
            // 经办人 is read before the transaction, on the connection it would otherwise share.
            string strName = GetPersionName(m_context.ErpUserID);
            int id = m_context.m_IDataBase.TransBegin();
            int iSID = 1;
            // Read inside the transaction. On an empty table, MAX is DBNull, which gives 0, so the
            // first SID is 1.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MAX(SID) from ACTI100", id);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
                iSID = (int)ToDouble(ds.Tables[0].Rows[0][0]) + 1;
            // 余额: 帐户原余额加收入减支出
            double dbBalance = m_strType == "100" ? -dbMoney : dbMoney;
            // Only rows with MI011='Y' for the chosen account count. With income 500 and expense
            // 200, a payment of 100 leaves a balance of 200.
            ds = m_context.m_IDataBase.GetDataSet("select SUM(MI008),SUM(MI009) from ACTI100 where MI003=@p0 AND MI011='Y'", id, strAccount);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
                dbBalance += ToDouble(ds.Tables[0].Rows[0][0]) - ToDouble(ds.Tables[0].Rows[0][1]);
            string sql = "Insert into ACTI100(MI001,MI002,MI003,MI004,MI005,MI007,MI008,MI009,MI010,MI011,MI012,MI017,MI019,MI022,SID) " +
                "Values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,'Y',@p9,@p10,@p11,@p12,@p13)";
            // MI004 stores the type code. A refund fills only MI008 (income) and a payment only
            // MI009 (expense).
            bool bOK = m_context.m_IDataBase.ExecuteNonquery(sql, id,
                strNo == "" ? textBox1.Text : strNo, DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), strAccount, m_strType,
                m_strType == "100" ? "采购付款" : "采购退款", textBox1.Text, m_strType == "100" ? 0 : dbMoney, m_strType == "100" ? dbMoney : 0,
                strName, m_context.ErpUserID, strMemo, dbBalance, m_strSupplierID, iSID) > 0;
            sql = string.Format("update {0} set {1}017={1}017+@p0,{1}012=@p1 where {1}001=@p2", HeadTable, Prefix);
            // Short-circuits when the ledger insert failed. Otherwise it adds the amount to the
            // paid column and sets the paid flag from bPayAll.
            bOK = bOK && m_context.m_IDataBase.ExecuteNonquery(sql, id, dbMoney, bPayAll ? "Y" : "N", textBox1.Text) > 0;
            if (bOK && bPayAll && m_strType == "100")
            {
                // Uses >= 0, so no matching PURI10 row still counts as success.
                bOK = m_context.m_IDataBase.ExecuteNonquery("update PURI10 set TH018='Y' where TH001=@p0", id, textBox1.Text) >= 0;
            }
            if (!bOK)
            {
                m_context.m_IDataBase.TransRollback(id);
                m_context.MessageBoxEx("付款失败!\r\n" + m_context.m_IDataBase.GetLastError(), "", "0");
                return false;
            }
            m_context.m_IDataBase.TransCommit(id);
            // The voucher number is consumed only when one was fetched and the transaction
            // committed.
            if (strNo != "")
            {
                m_context.evExcutePluginEx("CmsPlugin", "USECODING", 1, "ACTI100", strIndex, "", "", "", "", "", "");
            }
            // A partial payment returns true but leaves m_payok false, so the caller can tell a
            // recorded payment from a settled one.
            m_payok = bPayAll;
            return true;
        }

        // 确定
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            // Empty or invalid text becomes 0, which OnPay refuses with a message; the dialog
            // stays open until a payment succeeds.
            if (OnPay(ToDouble(numTextBox1.Text), comboBox1.Text, textBox5.Text))
            {
                DialogResult = DialogResult.Yes;
                Close();
            }
        }

        // 取消
        private void vistaButton2_Click(object sender, EventArgs e)
        {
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
        /// Label i sits at y=48+30i and input i at y=44+30i, pairing the seven labels with the
        /// seven inputs row by row. LoadPurInfo later replaces the texts of labels 1, 4 and 5 to
        /// match the document type.
        /// </summary>
        private void InitializeComponent()
        {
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
            Label[] labels = { this.label1, this.label2, this.label3, this.label4, this.label5, this.label6, this.label7 };
            string[] texts = { "单据号:", "供应商:", "单据金额:", "已付金额:", "本次付款:", "资金帐户:", "备注:" };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = true;
                labels[i].BackColor = Color.Transparent;
                labels[i].Location = new Point(24, 48 + 30 * i);
                labels[i].Text = texts[i];
                this.Controls.Add(labels[i]);
            }
            Control[] inputs = { this.textBox1, this.textBox2, this.textBox3, this.textBox4, this.numTextBox1, this.comboBox1, this.textBox5 };
            for (int i = 0; i < inputs.Length; i++)
            {
                inputs[i].Location = new Point(96, 44 + 30 * i);
                inputs[i].Size = new Size(200, 21);
                this.Controls.Add(inputs[i]);
            }
            this.textBox1.ReadOnly = true;
            this.textBox2.ReadOnly = true;
            this.textBox3.ReadOnly = true;
            this.textBox4.ReadOnly = true;
            this.numTextBox1.DecimalLength = 2;
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.vistaButton1.ButtonText = "确定";
            this.vistaButton1.Location = new Point(96, 262);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(90, 30);
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            this.vistaButton2.ButtonText = "取消";
            this.vistaButton2.Location = new Point(206, 262);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(90, 30);
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            this.ClientSize = new Size(330, 312);
            this.Controls.Add(this.vistaButton1);
            this.Controls.Add(this.vistaButton2);
            this.Name = "frmPayment02";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "采购付款";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
