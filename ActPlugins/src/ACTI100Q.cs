using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;

namespace ActPlugins
{
    /// <summary>
    /// The payments of one document: the ACTI100 rows booked with type MI004 (100 purchase payment,
    /// 101 purchase-return refund, 200 sales receipt, ...) against source number MI007.
    /// </summary>
    public class ACTI100Q : UILibrary.SkinForm.VistaSkinForm
    {
        private UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx1;
        private Label label1;
        private UILibrary.WinControls.TextBoxEx textBoxEx1;
        private UILibrary.WinControls.VistaButton vistaButton1;
        public IPluginContext m_context = null;
        private IContainer components = null;

        public ACTI100Q(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        public void LoadData(string strType, string strID)
        {
            label1.Text = "单号: " + strID;
            dataGridViewEx1.Rows.Clear();
            string sql = "select MI002,MI003,MI008,MI009,MI010,MD002,MI017,MI011 from ACTI100 LEFT JOIN ADMI03 ON ACTI100.MI012 = ADMI03.MD001 " +
                "where MI004=@p0 AND MI007=@p1 AND (MI011='Y' OR MI011='V') order by MI002,SID";
            DataSet ds = m_context.m_IDataBase.GetDataSet(sql, 0, strType, strID);
            if (ds == null)
                return;
            double SumIn = 0, SumOut = 0;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                double InValue = row[2].ToString() == "" ? 0 : double.Parse(row[2].ToString(), System.Globalization.NumberStyles.Number);
                double OutValue = row[3].ToString() == "" ? 0 : double.Parse(row[3].ToString(), System.Globalization.NumberStyles.Number);
                bool bVoid = row[7].ToString() == "V";
                int r = dataGridViewEx1.Rows.Add(row[0].ToString(), row[1].ToString(), string.Format("{0:f2}", InValue), string.Format("{0:f2}", OutValue),
                    row[4].ToString(), row[5].ToString(), row[6].ToString(), bVoid);
                if (bVoid)
                {
                    dataGridViewEx1.SetRowsTextColor(r, Color.Red);
                    continue;
                }
                SumIn = SumIn + InValue;
                SumOut = SumOut + OutValue;
            }
            ds.Dispose();
            textBoxEx1.Text = string.Format(" 合计收入:{0:f2}    合计支出:{1:f2}  (不含已作废单据)  ", SumIn, SumOut);
        }

        private void vistaButton1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ACTI100Q));
            this.dataGridViewEx1 = new UILibrary.DataGridViewEx.DataGridViewEx();
            this.label1 = new Label();
            this.textBoxEx1 = new UILibrary.WinControls.TextBoxEx();
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            ((ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(14, 40);
            this.label1.Name = "label1";
            // 
            // dataGridViewEx1
            // 
            this.dataGridViewEx1.AllowUserToAddRows = false;
            this.dataGridViewEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx1.Columns.Add("Column1", "日期");
            this.dataGridViewEx1.Columns.Add("Column2", "资金帐户");
            this.dataGridViewEx1.Columns.Add("Column3", "收入金额");
            this.dataGridViewEx1.Columns.Add("Column4", "支出金额");
            this.dataGridViewEx1.Columns.Add("Column5", "经办人");
            this.dataGridViewEx1.Columns.Add("Column6", "审核人");
            this.dataGridViewEx1.Columns.Add("Column7", "备注");
            this.dataGridViewEx1.Columns.Add(new DataGridViewCheckBoxColumn());
            this.dataGridViewEx1.Columns[7].HeaderText = "已作废";
            this.dataGridViewEx1.Location = new Point(12, 60);
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.RowTemplate.Height = 23;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.Size = new Size(596, 260);
            // 
            // textBoxEx1
            // 
            this.textBoxEx1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxEx1.ForeColor = Color.FromArgb(49, 108, 197);
            this.textBoxEx1.Location = new Point(12, 330);
            this.textBoxEx1.Name = "textBoxEx1";
            this.textBoxEx1.ReadOnly = true;
            this.textBoxEx1.Size = new Size(490, 21);
            this.textBoxEx1.TextAlign = HorizontalAlignment.Right;
            // 
            // vistaButton1
            // 
            this.vistaButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.vistaButton1.BackColor = Color.Transparent;
            this.vistaButton1.BaseColor = Color.Transparent;
            this.vistaButton1.ButtonText = "关闭";
            this.vistaButton1.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Location = new Point(514, 326);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(94, 29);
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            // 
            // ACTI100Q
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(620, 366);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridViewEx1);
            this.Controls.Add(this.textBoxEx1);
            this.Controls.Add(this.vistaButton1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ACTI100Q";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "收付款记录";
            ((ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
