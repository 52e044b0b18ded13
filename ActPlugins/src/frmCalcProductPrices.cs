/*
 * Recomputes the stock quantity and value of each product code listed in INVI15, one code at a
 * time. The start button loads the codes in MB001 order, disables itself and calls
 * ReCalcProductPrices for each code. After each call it updates the progress bar and label and
 * pumps messages so the window repaints. The close button only closes the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;

namespace ActPlugins
{
    /// <summary>
    /// Cost calculation ("成本计算"): recomputes every product's stock quantity and value
    /// (INVI15.MB027/MB028) from the approved documents with GlobalFunction.ReCalcProductPrices.
    /// </summary>
    public class frmCalcProductPrices : UILibrary.SkinForm.VistaSkinForm
    {
        private Label label1;
        private ProgressBar progressBar1;
        private UILibrary.WinControls.VistaButton vistaButton1;
        private UILibrary.WinControls.VistaButton vistaButton2;
        public IPluginContext m_context = null;
        private IContainer components = null;

        public frmCalcProductPrices(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        // 开始计算
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MB001 from INVI15 order by MB001");
            // A null DataSet means the query failed, so the database's last error is shown and
            // nothing is recalculated.
            if (ds == null)
            {
                m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
                return;
            }
            // Disabled for the run because Application.DoEvents in the loop would otherwise let a
            // second click start a nested run.
            vistaButton1.Enabled = false;
            int nTotal = ds.Tables[0].Rows.Count;
            // Math.Max keeps Maximum at 1 or more for an empty table. With 0 products the loop is
            // skipped and the label reports 0.
            progressBar1.Maximum = Math.Max(nTotal, 1);
            for (int i = 0; i < nTotal; i++)
            {
                // Fresh totals for each product; the values returned by ref are not used by this
                // form.
                int totalNumber = 0;
                double totalMoneys = 0;
                m_context.m_pGlobalFuntions.ReCalcProductPrices(-1, ds.Tables[0].Rows[i][0].ToString(), ref totalNumber, ref totalMoneys);
                progressBar1.Value = i + 1;
                label1.Text = string.Format("正在计算商品成本... {0}/{1}", i + 1, nTotal);
                Application.DoEvents();
            }
            ds.Dispose();
            label1.Text = string.Format("成本计算完成,共 {0} 个商品.", nTotal);
            vistaButton1.Enabled = true;
        }

        private void vistaButton2_Click(object sender, EventArgs e)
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmCalcProductPrices));
            this.label1 = new Label();
            this.progressBar1 = new ProgressBar();
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            this.vistaButton2 = new UILibrary.WinControls.VistaButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(20, 48);
            this.label1.Name = "label1";
            this.label1.Text = "按已审核的单据重新计算所有商品的库存数量和成本.";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(20, 74);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(360, 20);
            // 
            // vistaButton1
            // 
            this.vistaButton1.BackColor = Color.Transparent;
            this.vistaButton1.BaseColor = Color.Transparent;
            this.vistaButton1.ButtonText = "开始计算";
            this.vistaButton1.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Location = new Point(200, 108);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(86, 28);
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            // 
            // vistaButton2
            // 
            this.vistaButton2.BackColor = Color.Transparent;
            this.vistaButton2.BaseColor = Color.Transparent;
            this.vistaButton2.ButtonText = "关闭";
            this.vistaButton2.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton2.GlowColor = Color.MintCream;
            this.vistaButton2.Location = new Point(294, 108);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(86, 28);
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            // 
            // frmCalcProductPrices
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(400, 150);
            this.Controls.AddRange(new Control[] { this.label1, this.progressBar1, this.vistaButton1, this.vistaButton2 });
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmCalcProductPrices";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "成本计算";
            this.pictureBoxMax.Visible = false;
            this.pictureBoxMin.Visible = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
