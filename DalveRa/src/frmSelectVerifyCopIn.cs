/*
 * Shows a search dialog of order headers and returns the chosen row's fields to the caller. The
 * constructor checks radioButton1, which runs LoadData. LoadData builds a filtered, grouped query
 * and passes it to ShowData. ShowData keeps only the orders for which IsCanShowCop finds a COPI10
 * line whose converted TH005 exceeds the COPI12 total from InCop12Number. The OK button, a grid
 * double-click or Enter calls SelectProduct, which copies the current row into the public m_Text
 * fields and closes with DialogResult.Yes; Cancel closes with No and leaves them as they were.
 */
namespace DalveRa
{
    using ERP.Plugins;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using UILibrary.SkinForm;
    using UILibrary.WinControls;

    /// <summary>
    /// Callers read the public m_Text fields only after ShowDialog returns Yes; before any
    /// selection they hold empty strings.
    /// </summary>
    public class frmSelectVerifyCopIn : VistaSkinForm
    {
        private VistaButton vistaButton2;
        /// <summary>
        /// Public, unlike the other controls, so outside code can reach it; LoadData builds its
        /// LIKE filter from its Text and SelectProduct returns focus to it.
        /// </summary>
        public TextBox textBox1;
        private RadioButton radioButton3;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private VistaButton vistaButton3;
        private UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx1;
        private Label label1;
        private VistaButton vistaButton1;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column13;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn Column8;
        private VistaButton vistaButton4;
        private Label label2;
        /// <summary>
        /// Every query in the form goes through m_context.m_IDataBase, so this must be non-null
        /// before any data is loaded.
        /// </summary>
        public IPluginContext m_context = null;
        /// <summary>
        /// Filled from grid column 0, which ShowData takes from TG001 in LoadData's query.
        /// </summary>
        public string m_TextSelect = "";
        /// <summary>
        /// Grid column 2 (TG002); distinct from m_TextSupplierID below, which takes column 4.
        /// </summary>
        public string m_TextSuplierID = "";
        /// <summary>
        /// Grid column 5 (TG006 in LoadData's query).
        /// </summary>
        public string m_TextCopPersionID = "";
        /// <summary>
        /// Grid column 6 (TG007 in LoadData's query).
        /// </summary>
        public string m_TextMemo = "";
        /// <summary>
        /// Grid column 4 (MA010 in LoadData's query), despite the near-identical name of
        /// m_TextSuplierID.
        /// </summary>
        public string m_TextSupplierID = "";
        /// <summary>
        /// Grid column 7 (TG005 in LoadData's query).
        /// </summary>
        public string m_TextCustomID = "";
        private IContainer components = null;


        public frmSelectVerifyCopIn(IPluginContext context)
        {
            // The context must be set before InitializeComponent and the check below, because
            // checking radioButton1 fires LoadData, which queries through the context.
            this.m_context = context;
            this.InitializeComponent();
            this.radioButton1.Checked = true;
        }

        /// <summary>
        /// Wired to Load but empty; the first data load already happens in the constructor.
        /// </summary>
        private void frmSelectProduct_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Grid columns 0, 2, 4, 5, 6 and 7 become the returned fields, so the column order filled
        /// in ShowData must stay in step with these indexes.
        /// </summary>
        private void SelectProduct()
        {
            // With no current row the dialog stays open and returns focus to the search box.
            if (this.dataGridViewEx1.CurrentCell == null)
            {
                this.m_context.MessageBoxEx("请先选择一客户", "", "0");
                this.textBox1.Focus();
                this.textBox1.SelectAll();
            }
            else
            {
                // ShowData writes a string into all eight cells of every row it adds, so Value is
                // never null for rows it created.
                this.m_TextSelect = this.dataGridViewEx1[0, this.dataGridViewEx1.CurrentCell.RowIndex].Value.ToString();
                this.m_TextSuplierID = this.dataGridViewEx1[2, this.dataGridViewEx1.CurrentCell.RowIndex].Value.ToString();
                this.m_TextCopPersionID = this.dataGridViewEx1[5, this.dataGridViewEx1.CurrentCell.RowIndex].Value.ToString();
                this.m_TextMemo = this.dataGridViewEx1[6, this.dataGridViewEx1.CurrentCell.RowIndex].Value.ToString();
                this.m_TextSupplierID = this.dataGridViewEx1[4, this.dataGridViewEx1.CurrentCell.RowIndex].Value.ToString();
                this.m_TextCustomID = this.dataGridViewEx1[7, this.dataGridViewEx1.CurrentCell.RowIndex].Value.ToString();
                // Yes rather than OK is the success signal, so callers must compare against
                // DialogResult.Yes.
                base.DialogResult = DialogResult.Yes;
                base.Close();
            }
        }

        private void vistaButton2_Click(object sender, EventArgs e)
        {
            this.SelectProduct();
        }

        private void vistaButton3_Click(object sender, EventArgs e)
        {
            // No tells the caller nothing was chosen; the m_Text fields keep their previous
            // values.
            base.DialogResult = DialogResult.No;
            base.Close();
        }

		/// <summary>
		/// Sums TJ005 over COPI12 rows matching this order and TH002 line value, skipping rows
		/// whose COPI11 header has TI008 'V'. Returns 0 when nothing matches.
		/// </summary>
		private int InCop12Number(string strCopID, string index)
		{
			// Running total in the converted unit, summed across every matching COPI12 row.
			int number = 0;
			int singeNumber = 0;
			int mb008 = 0;

			// strCopID is quoted with its single quotes doubled, while index is inserted bare, so
			// TJ012 is compared against it as an unquoted literal.
			string sql = string.Format(@"select TJ005,TJ006,TJ004,MB005,MB006,MB007,MB008 
										 FROM (COPI12 
										 LEFT JOIN COPI11 ON COPI12.TJ001 = COPI11.TI001)
										 LEFT JOIN INVI15 ON COPI12.TJ003 = INVI15.MB001 
										 where TJ011='{0}' and TJ012={1} AND TI008<>'V'"
											, (strCopID ?? "").Replace("'", "''")
											, index);
			// A null DataSet is treated the same as an empty one, and the method returns 0.
			System.Data.DataSet ds = this.m_context.m_IDataBase.GetDataSet(sql);
			if (ds != null && ds.Tables[0].Rows.Count > 0)
			{
				for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
				{
					// Columns are read by position in the SELECT list: 0 TJ005, 2 TJ004, 3 MB005,
					// 4 MB006, 6 MB008.
					string tj005 = ds.Tables[0].Rows[i][0].ToString();
					string tj004 = ds.Tables[0].Rows[i][2].ToString();
					string mb005 = ds.Tables[0].Rows[i][3].ToString();
					string mb006 = ds.Tables[0].Rows[i][4].ToString();
					string mb007 = ds.Tables[0].Rows[i][5].ToString();
					string mb008str = ds.Tables[0].Rows[i][6].ToString();
					// Reset per row so a TJ005 that fails to parse counts as 0 instead of
					// repeating the previous row's value.
					singeNumber = 0;

					try
					{
						if (tj005 == "")
							tj005 = "0";
						// NumberStyles.Number accepts group separators and a decimal point, but a
						// value with a nonzero fraction still fails and is caught.
						singeNumber = int.Parse(tj005, System.Globalization.NumberStyles.Number);
					}
					catch
					{ }

					// Same conversion rule as in IsCanShowCop; both sides must use it or the
					// comparison mixes units.
					if (mb006 == "1" && tj004 == mb005)
					{
						if (mb008str == "")
							mb008str = "0";
						// Unlike the TJ005 parse above, this sits outside the try, so a
						// non-integer MB008 throws to the caller.
						mb008 = int.Parse(mb008str, System.Globalization.NumberStyles.Number);

						// For example, TJ005 of 4 with MB008 of 12 adds 48 to the total.
						singeNumber = singeNumber * mb008;
					}

					number += singeNumber;
				}
				// Disposed only when rows came back; an empty DataSet is left for the garbage
				// collector.
				ds.Dispose();
				ds = null;
			}

			return number;
		}

		/// <summary>
		/// Returns true as soon as any COPI10 line for the order has a converted TH005 greater than
		/// the COPI12 total for the same TH002; an order with no COPI10 rows returns false, so it
		/// never reaches the grid.
		/// </summary>
		private bool IsCanShowCop(string strCopID)
		{
			// Reads every COPI10 line of the order, joined to INVI15 for the MB005/MB006/MB008
			// conversion data.
			string sql = string.Format(@"select TH005,TH002,TH004,MB005,MB006,MB007,MB008 
										FROM COPI10 
										LEFT JOIN INVI15 ON COPI10.TH003 = INVI15.MB001 
										where TH001='{0}'", (strCopID ?? "").Replace("'", "''"));
			System.Data.DataSet ds = this.m_context.m_IDataBase.GetDataSet(sql);
			int singeNumber = 0;
			string th005 = "";
			string th002 = "";
			string th004 = "";
			string mb005 = "";
			string mb006 = "";
			string mb007 = "";
			string mb008 = "";
			int mb008i = 0;

			if (ds != null && ds.Tables[0].Rows.Count > 0)
			{
				for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
				{
					th005 = ds.Tables[0].Rows[i][0].ToString();
					th002 = ds.Tables[0].Rows[i][1].ToString();
					th004 = ds.Tables[0].Rows[i][2].ToString();
					mb005 = ds.Tables[0].Rows[i][3].ToString();
					mb006 = ds.Tables[0].Rows[i][4].ToString();
					mb007 = ds.Tables[0].Rows[i][5].ToString();
					mb008 = ds.Tables[0].Rows[i][6].ToString();
					singeNumber = 0;

					try
					{
						if (th005 == "")
							th005 = "0";
						// A TH005 with a nonzero fraction or other unparsable text leaves
						// singeNumber at 0, so that line can never exceed the COPI12 total.
						singeNumber = int.Parse(th005, System.Globalization.NumberStyles.Number);
					}
					catch
					{ }

					// Converts only when MB006 is "1" and the line's TH004 equals MB005: 3 with
					// MB008 of 12 gives 36, matching the scale InCop12Number sums in.
					if (mb006 == "1" && th004 == mb005)
					{
						if (mb008 == "")
							mb008 = "0";
						// Unlike the TH005 parse this one is outside the try, so a non-integer
						// MB008 throws out of the whole grid fill.
						mb008i = int.Parse(mb008, System.Globalization.NumberStyles.Number);

						singeNumber = singeNumber * mb008i;
					}

					// InCop12Number runs one query per order line, and ShowData calls this per
					// header row, so a 50-row result can issue hundreds of queries.
					if (singeNumber > InCop12Number(strCopID, th002))
					{
						ds.Dispose();
						ds = null;
						// The DataSet is disposed before the early return because the cleanup
						// after the loop is skipped.
						return true;
					}
				}
				ds.Dispose();
				ds = null;
			}

			// Reached when every line's quantity is at most its COPI12 total, or when the query
			// returned no rows.
			return false;
		}

        /// <summary>
        /// Clears the grid first, then adds only rows that IsCanShowCop accepts, so the visible
        /// count can be below the TOP 50 limit.
        /// </summary>
        private void ShowData(string sql)
        {
            // The sql comes either from LoadData or from vistaButton1_Click; both put eight
            // columns in the order the grid expects.
            System.Data.DataSet ds = this.m_context.m_IDataBase.GetDataSet(sql);
            // The grid is cleared before the null check, so a query returning nothing leaves the
            // grid empty rather than showing stale rows.
            this.dataGridViewEx1.Rows.Clear();
            // Auto-sizing is off while rows are added and switched back on at the end to avoid
            // resizing on every row.
            this.dataGridViewEx1.EnabledAutoSizeMode(false);
            if (((ds != null) && (ds.Tables[0] != null)) && (ds.Tables[0].Rows.Count > 0))
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Column 0 of the result is passed as the order id that IsCanShowCop looks up
                    // in COPI10.TH001.
                    if (this.IsCanShowCop(ds.Tables[0].Rows[i][0].ToString()))
                    {
                        // Rows.Add returns the index of the new row, which addresses its cells
                        // below.
                        int index = this.dataGridViewEx1.Rows.Add();
                        // Query column order matches the grid column order one-to-one; keep both
                        // in sync.
                        this.dataGridViewEx1[0, index].Value = ds.Tables[0].Rows[i][0].ToString();
                        this.dataGridViewEx1[1, index].Value = ds.Tables[0].Rows[i][1].ToString();
                        this.dataGridViewEx1[2, index].Value = ds.Tables[0].Rows[i][2].ToString();
                        this.dataGridViewEx1[3, index].Value = ds.Tables[0].Rows[i][3].ToString();
                        this.dataGridViewEx1[4, index].Value = ds.Tables[0].Rows[i][4].ToString();
                        this.dataGridViewEx1[5, index].Value = ds.Tables[0].Rows[i][5].ToString();
                        this.dataGridViewEx1[6, index].Value = ds.Tables[0].Rows[i][6].ToString();
                        this.dataGridViewEx1[7, index].Value = ds.Tables[0].Rows[i][7].ToString();
                    }
                }
                ds.Dispose();
                ds = null;
            }
            this.dataGridViewEx1.EnabledAutoSizeMode(true);
        }


        /// <summary>
        /// i of 1 drops the TOP 50 limit; 0 keeps it, as the label on the form says.
        /// </summary>
        public void LoadData(int i = 0)
        {
            string searchtext = "";
            // Single quotes are doubled because the keyword is spliced into a LIKE literal.
            string keyword = this.textBox1.Text.Replace("'", "''");
            if (this.radioButton1.Checked)
            {
                // radioButton1 searches by order number (TG001).
                searchtext = " TG001 like '%" + keyword + "%' ";
            }
            else if (this.radioButton2.Checked)
            {
                // radioButton2 matches the keyword against either MA002 or MA001.
                searchtext = " ( MA002 like '%" + keyword + "%' or MA001 like '%" + keyword + "%') ";
            }
            else if (this.radioButton3.Checked)
            {
                // radioButton3 is created hidden in InitializeComponent, so users cannot pick it
                // on the form.
                searchtext = " MA004 like '%" + keyword + "%' ";
            }
            // TOP 50 is applied after the GROUP BY and ORDER BY appended below, so it keeps the 50
            // groups with the latest TG004.
            string sql = string.Format(@"select TOP 50 TG001,TG004,TG002,MA002,MA010,TG006,TG007,TG005
                                            from (COPI10 
                                        left join COPI09 on COPI10.TH001 = COPI09.TG001)
                                        left join COPI01 on COPI09.TG002 = COPI01.MA001
                                        where TG008='Y'  AND MA017=0 and {0}"
                                            , searchtext);

            // Any value other than 1 keeps the TOP 50 query built above.
            if (i == 1)
            {
                sql = string.Format(@"select TG001,TG004,TG002,MA002,MA010,TG006,TG007,TG005
                                            from (COPI10 
                                        left join COPI09 on COPI10.TH001 = COPI09.TG001)
                                        left join COPI01 on COPI09.TG002 = COPI01.MA001
                                        where TG008='Y'  AND MA017=0 and {0} "
                                        , searchtext);
            }

            // GROUP BY collapses the repeated header rows produced by joining every COPI10 line to
            // its COPI09 header.
            string order = " GROUP BY TG001,TG004,TG002,MA002,MA010,TG006,TG007,TG005  order by TG004 DESC";

            // The GROUP BY must follow the WHERE clause, so it is appended after the searchtext
            // filter.
            sql = sql + order;
            this.ShowData(sql);
        }

        /// <summary>
        /// Wired to TextChanged, so each keystroke past five characters issues a full query,
        /// including the per-row checks in ShowData.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Typing searches only once the text is longer than 5 characters, keeping short
            // prefixes from scanning the tables.
            if (this.textBox1.Text.Length > 5)
                this.LoadData(0);
        }

        /// <summary>
        /// SelectProduct reads CurrentCell, not e.RowIndex, so this acts on the grid's current row
        /// whichever cell was double-clicked.
        /// </summary>
        private void dataGridViewEx1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            this.SelectProduct();
        }

        private void dataGridViewEx1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// The button is created hidden. Its query fills the same eight grid columns from COPI01,
        /// and ShowData still filters those rows with MA001 as the order id.
        /// </summary>
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            string sql = @"select MA001,MA002,MA003,MA005,MA008,MA013,MA014,MA004 from COPI01 where MA023=0";
            this.ShowData(sql);
        }

        /// <summary>
        /// CheckedChanged fires on both the button losing and the one gaining the check, so one
        /// switch runs LoadData twice.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            LoadData(0);
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            LoadData(0);
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            this.LoadData(0);
        }

        /// <summary>
        /// Keystrokes reach this override before the focused control handles them.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter is consumed here so it always means select, never reaching the grid or the
            // text box.
            if (keyData == Keys.Return)
            {
                // With an empty grid SelectProduct only shows its message, and Enter is still
                // consumed.
                this.SelectProduct();
                return true;
            }
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// 查询全部
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vistaButton4_Click(object sender, EventArgs e)
        {
            // Passes 1, so this search drops the TOP 50 limit but keeps the current radio button
            // and keyword filter.
            this.LoadData(1);
        }
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so only the base disposal runs
            // here.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order passed to Columns.AddRange fixes grid indexes 0 to 7, which ShowData and
        /// SelectProduct address by number; pictureBoxMax, pictureBoxMin and pictureBoxClose come
        /// from the VistaSkinForm base.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmSelectVerifyCopIn));
            this.vistaButton2 = new VistaButton();
            this.textBox1 = new TextBox();
            this.radioButton3 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.radioButton1 = new RadioButton();
            this.vistaButton3 = new VistaButton();
            this.dataGridViewEx1 = new UILibrary.DataGridViewEx.DataGridViewEx();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.Column5 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column13 = new DataGridViewTextBoxColumn();
            this.Column7 = new DataGridViewTextBoxColumn();
            this.Column8 = new DataGridViewTextBoxColumn();
            this.label1 = new Label();
            this.vistaButton1 = new VistaButton();
            this.vistaButton4 = new VistaButton();
            this.label2 = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            base.SuspendLayout();
            this.pictureBoxMax.Location = new Point(660, 0);
            this.pictureBoxMin.Location = new Point(633, 0);
            this.pictureBoxClose.Location = new Point(686, 0);
            this.vistaButton2.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.vistaButton2.BackColor = Color.Transparent;
            this.vistaButton2.BaseColor = Color.Transparent;
            this.vistaButton2.ButtonChecked = false;
            this.vistaButton2.ButtonCheckedBackColor = Color.FromArgb(0x9c, 0xbc, 220);
            this.vistaButton2.ButtonText = "确定";
            this.vistaButton2.ForeColor = Color.FromArgb(0x40, 0, 0);
            this.vistaButton2.GlowColor = Color.MintCream;
            this.vistaButton2.Location = new Point(0x15, 0x192);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(0x8f, 0x21);
            this.vistaButton2.TabIndex = 6;
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            this.textBox1.Location = new Point(0x15, 0x42);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(0x13f, 0x15);
            this.textBox1.TabIndex = 4;
            this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            this.radioButton3.AutoSize = true;
            this.radioButton3.BackColor = Color.Transparent;
            this.radioButton3.Location = new Point(0xf5, 0x2c);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new Size(0x53, 0x10);
            this.radioButton3.TabIndex = 3;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "客户快捷码";
            this.radioButton3.UseVisualStyleBackColor = false;
            this.radioButton3.Visible = false;
            this.radioButton3.CheckedChanged += new EventHandler(this.radioButton3_CheckedChanged);
            this.radioButton2.AutoSize = true;
            this.radioButton2.BackColor = Color.Transparent;
            this.radioButton2.Location = new Point(120, 0x2c);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new Size(0x6b, 0x10);
            this.radioButton2.TabIndex = 2;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "客户编号或名称";
            this.radioButton2.UseVisualStyleBackColor = false;
            this.radioButton2.CheckedChanged += new EventHandler(this.radioButton2_CheckedChanged);
            this.radioButton1.AutoSize = true;
            this.radioButton1.BackColor = Color.Transparent;
            this.radioButton1.Location = new Point(0x15, 0x2c);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(0x53, 0x10);
            this.radioButton1.TabIndex = 1;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "出库单编号";
            this.radioButton1.UseVisualStyleBackColor = false;
            this.radioButton1.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged);
            this.vistaButton3.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.vistaButton3.BackColor = Color.Transparent;
            this.vistaButton3.BaseColor = Color.Transparent;
            this.vistaButton3.ButtonChecked = false;
            this.vistaButton3.ButtonCheckedBackColor = Color.FromArgb(0x9c, 0xbc, 220);
            this.vistaButton3.ButtonText = "取消";
            this.vistaButton3.ForeColor = Color.FromArgb(0x40, 0, 0);
            this.vistaButton3.GlowColor = Color.MintCream;
            this.vistaButton3.Location = new Point(0xaf, 0x192);
            this.vistaButton3.Name = "vistaButton3";
            this.vistaButton3.Size = new Size(0x61, 0x21);
            this.vistaButton3.TabIndex = 7;
            this.vistaButton3.Click += new EventHandler(this.vistaButton3_Click);
            this.dataGridViewEx1.AllowUserToAddRows = false;
            style.BackColor = Color.LightCyan;
            this.dataGridViewEx1.AlternatingRowsDefaultCellStyle = style;
            this.dataGridViewEx1.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx1.BorderStyle = BorderStyle.Fixed3D;
            this.dataGridViewEx1.CausesValidation = false;
            this.dataGridViewEx1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewEx1.Columns.AddRange(new DataGridViewColumn[] { this.Column1, this.Column4, this.Column5, this.Column2, this.Column3, this.Column13, this.Column7, this.Column8 });
            this.dataGridViewEx1.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridViewEx1.Location = new Point(0x15, 0x5d);
            this.dataGridViewEx1.MultiSelect = false;
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.RowTemplate.Height = 0x17;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.Size = new Size(0x2bb, 0x12f);
            this.dataGridViewEx1.TabIndex = 0;
            this.dataGridViewEx1.CellContentClick += new DataGridViewCellEventHandler(this.dataGridViewEx1_CellContentClick);
            this.dataGridViewEx1.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewEx1_CellDoubleClick);
            this.Column1.HeaderText = "订单编号";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column4.FillWeight = 150f;
            this.Column4.HeaderText = "出库日期";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column5.HeaderText = "客户编号";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.Width = 90;
            this.Column2.HeaderText = "客户名称";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column3.HeaderText = "会员级别";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column13.HeaderText = "业务人员";
            this.Column13.Name = "Column13";
            this.Column13.ReadOnly = true;
            this.Column13.Width = 80;
            this.Column7.HeaderText = "备注";
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            this.Column7.Width = 80;
            this.Column8.HeaderText = "票号";
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            this.label1.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.ForeColor = SystemColors.ButtonShadow;
            this.label1.Location = new Point(0x12a, 0x19b);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x41, 12);
            this.label1.TabIndex = 15;
            this.label1.Text = "双击可选择";
            this.vistaButton1.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.vistaButton1.BackColor = Color.Transparent;
            this.vistaButton1.BaseColor = Color.Transparent;
            this.vistaButton1.ButtonChecked = false;
            this.vistaButton1.ButtonCheckedBackColor = Color.FromArgb(0x9c, 0xbc, 220);
            this.vistaButton1.ButtonText = "显示全部";
            this.vistaButton1.ForeColor = Color.FromArgb(0x40, 0, 0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Location = new Point(0x27a, 0x3e);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(0x4d, 0x19);
            this.vistaButton1.TabIndex = 5;
            this.vistaButton1.Visible = false;
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            this.vistaButton4.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.vistaButton4.BackColor = Color.Transparent;
            this.vistaButton4.BaseColor = Color.Transparent;
            this.vistaButton4.ButtonChecked = false;
            this.vistaButton4.ButtonCheckedBackColor = Color.FromArgb(0x9c, 0xbc, 220);
            this.vistaButton4.ButtonText = "查询";
            this.vistaButton4.ForeColor = Color.FromArgb(0x40, 0, 0);
            this.vistaButton4.GlowColor = Color.MintCream;
            this.vistaButton4.Location = new Point(0x15a, 0x3e);
            this.vistaButton4.Name = "vistaButton4";
            this.vistaButton4.Size = new Size(0x3d, 0x19);
            this.vistaButton4.TabIndex = 5;
            this.vistaButton4.Click += new EventHandler(this.vistaButton4_Click);
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.ForeColor = SystemColors.ButtonShadow;
            this.label2.Location = new Point(0x19d, 0x45);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0xb3, 12);
            this.label2.TabIndex = 0x10;
            this.label2.Text = "默认仅显示最匹配的前50条记录.";
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x2dc, 0x1c7);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.dataGridViewEx1);
            base.Controls.Add(this.vistaButton3);
            base.Controls.Add(this.vistaButton4);
            base.Controls.Add(this.vistaButton1);
            base.Controls.Add(this.vistaButton2);
            base.Controls.Add(this.textBox1);
            base.Controls.Add(this.radioButton3);
            base.Controls.Add(this.radioButton2);
            base.Controls.Add(this.radioButton1);
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.Name = "frmSelectVerifyCopIn";
            this.Text = "选择出库单";
            base.Load += new EventHandler(this.frmSelectProduct_Load);
            base.Controls.SetChildIndex(this.pictureBoxClose, 0);
            base.Controls.SetChildIndex(this.pictureBoxMin, 0);
            base.Controls.SetChildIndex(this.pictureBoxMax, 0);
            base.Controls.SetChildIndex(this.radioButton1, 0);
            base.Controls.SetChildIndex(this.radioButton2, 0);
            base.Controls.SetChildIndex(this.radioButton3, 0);
            base.Controls.SetChildIndex(this.textBox1, 0);
            base.Controls.SetChildIndex(this.vistaButton2, 0);
            base.Controls.SetChildIndex(this.vistaButton1, 0);
            base.Controls.SetChildIndex(this.vistaButton4, 0);
            base.Controls.SetChildIndex(this.vistaButton3, 0);
            base.Controls.SetChildIndex(this.dataGridViewEx1, 0);
            base.Controls.SetChildIndex(this.label1, 0);
            base.Controls.SetChildIndex(this.label2, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
