/*
 * Builds a reorder plan in a grid from confirmed sales over the last N days, current stock and a
 * chosen formula. A click on the calculate button turns the day count into two date strings held
 * in fields. ShowDataSet2 then queries sales per item and unit and folds each item's rows into one
 * figure in the stock unit. It can also subtract returns and add warning-level items, which two
 * helpers fetch into its locals, and it writes one row per item with a positive quantity. Edits to
 * unit, quantity or price recompute that row's amount through handlers attached to the grid's
 * editing controls, and each of those handlers ends by refreshing the totals line. Closing the
 * form only hides it, and an export button writes the grid to a spreadsheet file.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ERP.Plugins;
using UILibrary.SkinForm;
using UILibrary.WinControls;
using UILibrary.DataGridViewEx;
using System.Diagnostics;
using System.Drawing;


//采购申请单               
namespace PurPlugins
{
    /// <summary>
    /// Purchase-plan form. It shows goods to reorder, derived from confirmed sales in a recent day
    /// range, current stock and the chosen formula. Grid columns are 0 item no., 1 name, 2 spec, 3
    /// sales, 4 stock, 5 unit (combo), 6 quantity, 7 price, 8 amount, 9 importance, 10 delete
    /// button. Handlers address cells by these indexes, so reordering columns breaks them.
    /// </summary>
    public class PURI09G : VistaSkinForm
    {
        private UILibrary.WinControls.TabControlEx tabControlEx1;
        private TabPage tabPage2;
        private Label label1;
        private VistaButton vistaButton3;
        private TextBoxEx textBoxEx2;
        private DataGridViewEx dataGridViewEx1;
        /// <summary>
        /// Host services used here: the database through m_IDataBase, message boxes through
        /// MessageBoxEx and plugin dispatch through evExcutePluginEx. Every query and message box
        /// in this class goes through it, so it must be set before any button is clicked.
        /// </summary>
        public IPluginContext m_context = null;
        private bool m_bLoading = false;
        private bool m_bEnableSerch = true;
        /// <summary>
        /// Start and end of the sales window as yyyy-MM-dd text. vistaButton3_Click writes both,
        /// and ShowDataSet2 reads them in its own query and through GetDataSetCopTH, so sales and
        /// returns share one window.
        /// </summary>
        private string m_strStartDate2 = "", m_strEndDate2 = "";
        private Panel panel1;
        private Label label3;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewComboBoxColumn Column3;
        private DataGridViewNumTextBoxColumn dataGridViewTextBoxColumn14;
        private DataGridViewNumTextBoxColumn Column5;
        private DataGridViewNumTextBoxColumn Column9;
        private DataGridViewTextBoxColumn Column8;
        private DataGridViewButtonColumn Column10;
        private Label label7;
        private Label label6;
        private Label label4;
        private Label label2;
        private Label label5;
        private Label label8;
        private GroupBox groupBox2;
        private RadioButton radioButton4;
        private RadioButton radioButton3;
        private GroupBox groupBox1;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private NumTextBox numTextBox1;
        private RadioButton radioButton5;
        private NumTextBox numTextBox2;
        private VistaButton vistaButton1;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        /// <summary>
        /// Designer container for non-visual components. Dispose releases it only when called with
        /// disposing true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The context is stored before InitializeComponent builds and wires the controls, so any
        /// handler reached later already finds it set.
        /// </summary>
        public PURI09G(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
            this.dataGridViewEx1.EnableCustomHeaderColor(false);
        }

        //刷新资料
        public void LoadData()
        {

        }

        //销毁
        private void PURI09G_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing only hides the form, so the same instance and its grid contents survive to
            // be shown again.
            e.Cancel = true;
            this.Visible = false;
        }

        //列表选择切换行
        private void dataGridViewEx1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (m_bLoading == false)
            {
            }
        }
        
        //根据类型,查询相关业务单据
        private void ShowPurInfo(string strType, string strPurID)
        {
            if (strType == "0")//采购单
            {
                m_context.evExcutePluginEx("PurPlugin", "PURI09_QUERY", 1, strPurID, "", "", "", "", "", "", "");
            }
            else if (strType == "1")//采购退货单
            {
                m_context.evExcutePluginEx("PurPlugin", "PURI11_QUERY", 1, strPurID, "", "", "", "", "", "", "");
            }
            else if (strType == "2")//销货单
            {
                m_context.evExcutePluginEx("CopPlugin", "COPI09_QUERY", 1, strPurID, "", "", "", "", "", "", "");
            }
            else if (strType == "3")//销退单
            {
                m_context.evExcutePluginEx("CopPlugin", "COPI11_QUERY", 1, strPurID, "", "", "", "", "", "", "");
            }
            else if (strType == "4")//采购入库单
            {
                m_context.evExcutePluginEx("InvPlugin", "INVI91_QUERY", 1, strPurID, "", "", "", "", "", "", "");
            }
            else if (strType == "5")//采购退货单
            {
                m_context.evExcutePluginEx("InvPlugin", "INVI97_QUERY", 1, strPurID, "", "", "", "", "", "", "");
            }
            else if (strType == "6")//销货出库单
            {
                m_context.evExcutePluginEx("InvPlugin", "INVI93_QUERY", 1, strPurID, "", "", "", "", "", "", "");
            }
            else if (strType == "7")//销货退货单
            {
                m_context.evExcutePluginEx("InvPlugin", "INVI95_QUERY", 1, strPurID, "", "", "", "", "", "", "");
            }
            else if (strType == "8")//二次加工入库
            {
                m_context.evExcutePluginEx("InvPlugin", "INVI89_QUERY", 1, strPurID, "", "", "", "", "", "", "");
            }
        }

        //获取销货退单数据集,把TJ003大于1的金额和数量都化成整的
        private void GetDataSetCopTH(ref DataSet ds)
        {
            // Rows come grouped per item and unit and ordered by TJ003, so every row of one item
            // is adjacent. The merge loop below depends on that order. Result columns are 0 TJ003,
            // 3 TJ004 unit, 5 quantity sum, 6 amount sum, 9 MB005, 10 MB006, 11 MB007, 12 MB008.
            string strSql = string.Format("SELECT TJ003,MB002,MB003, TJ004,MB017, SUM(TJ005) AS STJ005, SUM(TJ007) AS STJ007 ,MB010,MB011,MB005,MB006,MB007,MB008  FROM  (COPI12 LEFT JOIN COPI11 ON COPI12.TJ001 = COPI11.TI001)   LEFT JOIN INVI15 ON COPI12.TJ003=INVI15.MB001   WHERE COPI11.TI008='Y' AND TI004>='{0}' and TI004<='{1}'  AND COPI11.TI008='Y' GROUP BY TJ003,MB002,MB003, TJ004,MB017,MB010,MB011,MB010,MB011,MB005,MB006,MB007,MB008 ORDER BY TJ003", m_strStartDate2, m_strEndDate2);

            // Any exception lands in the empty catch below, including a failed query or a quantity
            // int.Parse cannot read. The caller then gets either null or a table converted up to
            // the failing row.
            try
            {
                ds = m_context.m_IDataBase.GetDataSet(strSql);
                // A null result leaves ds null, which ShowDataSet2 reads as no returns to
                // subtract.
                if (ds == null) return;

                // Walking backwards lets RemoveAt(j) drop a row without shifting the rows not yet
                // visited.
                int max = ds.Tables[0].Rows.Count;
                for (int j = max - 1; j >= 0; j--)//从后向前比较
                {
                    if (j < 0) continue;

                    // Two adjacent rows with the same item are the same goods sold in two units.
                    // Both are brought to the small unit and summed into row j-1.
                    if (j > 0 && ds.Tables[0].Rows[j][0].ToString() == ds.Tables[0].Rows[j - 1][0].ToString())//如果出现连号,则合并
                    {
                        // Only a row whose unit equals MB005 while MB006 is "1" is in the big
                        // unit. It is multiplied by the rate in column 12, e.g. 3 big units at
                        // rate 12 become 36.
                        if (ds.Tables[0].Rows[j][10].ToString() == "1" && ds.Tables[0].Rows[j][9].ToString() == ds.Tables[0].Rows[j][3].ToString())//下个大单位
                        {
                            ds.Tables[0].Rows[j][5] = int.Parse(ds.Tables[0].Rows[j][5].ToString()) * int.Parse(ds.Tables[0].Rows[j][12].ToString());
                        }
                        if (ds.Tables[0].Rows[j - 1][10].ToString() == "1" && ds.Tables[0].Rows[j - 1][9].ToString() == ds.Tables[0].Rows[j - 1][3].ToString())//上个大单位
                        {
                            ds.Tables[0].Rows[j - 1][5] = int.Parse(ds.Tables[0].Rows[j - 1][5].ToString()) * int.Parse(ds.Tables[0].Rows[j - 1][12].ToString());
                        }
                        // Only the surviving row needs its unit rewritten, because row j is
                        // removed right after its quantity and amount are added in.
                        ds.Tables[0].Rows[j - 1][3] = ds.Tables[0].Rows[j - 1][11].ToString();//单位换成库存单位
                        // int.Parse throws on a fractional quantity. The empty catch then returns
                        // the data set as converted so far.
                        ds.Tables[0].Rows[j - 1][5] = int.Parse(ds.Tables[0].Rows[j - 1][5].ToString(), System.Globalization.NumberStyles.Number) + int.Parse(ds.Tables[0].Rows[j][5].ToString(), System.Globalization.NumberStyles.Number);//数量
                        // Amounts are money and are summed without scaling. Only quantities depend
                        // on the unit.
                        ds.Tables[0].Rows[j - 1][6] = double.Parse(ds.Tables[0].Rows[j - 1][6].ToString(), System.Globalization.NumberStyles.Number) + double.Parse(ds.Tables[0].Rows[j][6].ToString(), System.Globalization.NumberStyles.Number);//金额
                        ds.Tables[0].Rows.RemoveAt(j);//删除这行
                        // Together with the loop's own decrement, this moves past the merged row
                        // to j-2.
                        j--;//返回到被删除的那行，继续比较高一级 
                    }
                    else//如果单位不一致,则将数量进行转换
                    {
                        // A row with no neighbour of the same item is converted in place when it
                        // is in the big unit. Its unit becomes column 11 and its quantity is
                        // scaled by column 12, e.g. 2 at rate 24 becomes 48. Its amount in column
                        // 6 is left as is.
                        if (ds.Tables[0].Rows[j][10].ToString() == "1" && ds.Tables[0].Rows[j][9].ToString() == ds.Tables[0].Rows[j][3].ToString())//下个大单位
                        {
                            ds.Tables[0].Rows[j][3] = ds.Tables[0].Rows[j][11].ToString();//单位换成库存单位
                            ds.Tables[0].Rows[j][5] = int.Parse(ds.Tables[0].Rows[j][5].ToString()) * int.Parse(ds.Tables[0].Rows[j][12].ToString());
                        }
                    }
                }
            }
            catch
            {
            }
        }
       
        //表格列点击动作
        private void dataGridViewEx4_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Only column 10, the delete button, removes the clicked row. Totals are not
                // recomputed here.
                if (dataGridViewEx1.Columns[e.ColumnIndex] is System.Windows.Forms.DataGridViewButtonColumn)
                {
                    if (e.ColumnIndex == 10)//删除"删除"键
                    {
                        // Only this row goes. The other rows keep their own quantity, price and
                        // amount values unchanged.
                        dataGridViewEx1.Rows.RemoveAt(e.RowIndex);
                        return;
                    }
                }
            }
            catch
            {
            }
        }

        private void tabPage2_Click(object sender, EventArgs e)
        {

        }

        private void vistaButton1_Click(object sender, EventArgs e)
        {
        }

        //绘制采购计划合并列头
        private void dataGridView_CellPainting(object sender, System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
        {
            // Columns 5 to 8 share one two-level header. The top half carries a common caption
            // spanning all four, and each bottom half carries the column's own text. Setting
            // Handled stops the default header painting for those cells.
            if (e.RowIndex == -1 && (e.ColumnIndex == 6 || e.ColumnIndex == 7 || e.ColumnIndex == 8 || e.ColumnIndex == 5))
            {
                // The four indexes are fixed, so this header layout stays tied to columns 5 to 8
                // of the grid.
                int INDEX1 = 5;
                int INDEX2 = 6;
                int INDEX3 = 7;
                int INDEX4 = 8;
                e.Handled = true;
                Brush gridBrush = new System.Drawing.SolidBrush(Color.FromArgb(235, 234, 219));
                // With cutOverflow true each rectangle is clipped to the visible area, and a
                // column scrolled out of view gives an empty rectangle. The caption width
                // therefore covers only the visible parts of the four columns.
                Rectangle rect1 = ((DataGridView)dataGridViewEx1).GetCellDisplayRectangle(INDEX1, e.RowIndex, true);
                Rectangle rect2 = ((DataGridView)dataGridViewEx1).GetCellDisplayRectangle(INDEX2, e.RowIndex, true);
                Rectangle rect3 = ((DataGridView)dataGridViewEx1).GetCellDisplayRectangle(INDEX3, e.RowIndex, true);
                Rectangle rect4 = ((DataGridView)dataGridViewEx1).GetCellDisplayRectangle(INDEX4, e.RowIndex, true);
                int x1 = e.CellBounds.Left;  //获取屏幕左上角坐标x 
                int y1 = e.CellBounds.Top;  //获取屏幕左上角坐标y

                int x2 = e.CellBounds.Right - 1;  //获取屏幕右上角坐标x
                int y2 = e.CellBounds.Bottom;   //获取屏幕右下角坐标y

                Rectangle newRect = new Rectangle();
                newRect.X = rect1.X;
                newRect.Y = rect1.Y;
                // The header is 40 pixels high, so the shared caption takes the top 20 and each
                // column title the remaining 20.
                newRect.Height = rect1.Height / 2;
                // Subtracting 1 keeps the caption's right border inside the last of the four
                // header cells.
                newRect.Width = rect1.Width + rect2.Width + rect3.Width + rect4.Width - 1;

                Rectangle newRect1 = new Rectangle();
                Rectangle newRect2 = new Rectangle();
                Rectangle newRect3 = new Rectangle();
                Rectangle newRect4 = new Rectangle();

                newRect1 = rect1;
                newRect1.Y = newRect.Bottom;
                newRect1.Height = rect1.Height - newRect.Height;

                newRect2 = rect2;
                newRect2.Y = newRect.Bottom;
                newRect2.Height = rect2.Height - newRect.Height;

                newRect3 = rect3;
                newRect3.Y = newRect.Bottom;
                newRect3.Height = rect3.Height - newRect.Height;

                newRect4 = rect4;
                newRect4.Y = newRect.Bottom;
                newRect4.Height = rect4.Height - newRect.Height;

                Brush backBrush = new System.Drawing.SolidBrush(Color.Black);
                StringFormat strFormat = new StringFormat();                    //新建一格式对象  
                strFormat.LineAlignment = StringAlignment.Center;             //文字位置竖直居中  
                strFormat.Alignment = StringAlignment.Center;               //文字位置水平居中  



                // Every one of the four cells repaints the whole spanning caption, so the caption
                // stays whole whichever cell is invalidated.
                e.Graphics.FillRectangle(gridBrush, newRect);               //填充背景，这里因为表格列头的背景色是渐变色，不想背景改变，故对每一个绘制的背景和表格背影相同颜色的小矩形  
                // strFormat centres the shared caption both ways across the whole span.
                e.Graphics.DrawString("采购计划", e.CellStyle.Font, backBrush, newRect, strFormat);

                if (e.ColumnIndex == INDEX1)
                {
                    e.Graphics.FillRectangle(gridBrush, newRect1);               //填充背景，这里因为表格列头的背景色是渐变色，不想背景改变，故对每一个绘制的背景和表格背影相同颜色的小矩形  
                    // For a header cell, e.Value is the column's HeaderText, drawn centred in the
                    // lower half.
                    e.Graphics.DrawString((string)e.Value, e.CellStyle.Font, backBrush, newRect1, strFormat);       //绘制文字  
                }
                else if (e.ColumnIndex == INDEX2)
                {
                    e.Graphics.FillRectangle(gridBrush, newRect2);               //填充背景，这里因为表格列头的背景色是渐变色，不想背景改变，故对每一个绘制的背景和表格背影相同颜色的小矩形  
                    e.Graphics.DrawString((string)e.Value, e.CellStyle.Font, backBrush, newRect2, strFormat);       //绘制文字  
                }
                else if (e.ColumnIndex == INDEX3)
                {
                    e.Graphics.FillRectangle(gridBrush, newRect3);               //填充背景，这里因为表格列头的背景色是渐变色，不想背景改变，故对每一个绘制的背景和表格背影相同颜色的小矩形  
                    e.Graphics.DrawString((string)e.Value, e.CellStyle.Font, backBrush, newRect3, strFormat);       //绘制文字  
                }
                else if (e.ColumnIndex == INDEX4)
                {
                    e.Graphics.FillRectangle(gridBrush, newRect4);               //填充背景，这里因为表格列头的背景色是渐变色，不想背景改变，故对每一个绘制的背景和表格背影相同颜色的小矩形  
                    e.Graphics.DrawString((string)e.Value, e.CellStyle.Font, backBrush, newRect4, strFormat);       //绘制文字  
                }



                Brush lineBrush = new System.Drawing.SolidBrush(dataGridViewEx1.GridColor);
                Pen forePen = new Pen(lineBrush);
                // These four lines outline the caption box and run its outer sides down to the
                // bottom of the lower half.
                e.Graphics.DrawLine(forePen, newRect.X, newRect.Y, newRect.X, newRect1.Bottom);
                e.Graphics.DrawLine(forePen, newRect.X, newRect.Y, newRect.Right, newRect.Top);
                e.Graphics.DrawLine(forePen, newRect.Right, newRect.Y, newRect.Right, newRect1.Bottom);
                e.Graphics.DrawLine(forePen, newRect.X, newRect.Bottom, newRect.Right, newRect.Bottom);

                // Two lines one pixel apart form the bottom edge of the header across the span.
                e.Graphics.DrawLine(forePen, newRect1.X, newRect1.Bottom - 1, newRect.Right, newRect1.Bottom - 1);
                e.Graphics.DrawLine(forePen, newRect1.X, newRect1.Bottom - 2, newRect.Right, newRect1.Bottom - 2);
                // Dividers at the right edges of columns 5 and 6 run through the lower half only,
                // so the caption above stays unbroken.
                e.Graphics.DrawLine(forePen, rect1.Right, newRect.Bottom, rect1.Right, y2-1);
                e.Graphics.DrawLine(forePen, rect2.Right, newRect.Bottom, rect2.Right, y2-1);
           
            }
        }

        //获取预警商品的数据集
        private void GetDataSetYJ(ref DataSet ds)
        {
            // Selects items whose total stock, divided by MB008, is below the warning level MB019.
            // Items with MB019 of zero or less never appear.
            string strSql = string.Format("SELECT MB001,MB002 AS MB002E,MB005,MB006,MB007,MB008,MB016,MB017 ,MB002,MB003 ,SUM(MB019),SUM(SMC003),MB019  FROM  INVI15 LEFT JOIN (select sum(MC003) as SMC003,MC001 from INVI99 group by MC001) AS SINVI99 ON SINVI99.MC001=INVI15.MB001   WHERE (SMC003/MB008)<MB019 AND MB019>0 GROUP BY  MB001,MB005,MB006,MB007,MB008,MB016,MB017 ,MB002,MB003 , MB019");
            // The result columns match the sales query of ShowDataSet2 at indexes 0 and 2 to 12,
            // and its fill loops read only those indexes, so the same index-based code serves
            // both. Index 1 here is a name, not a unit. Index 11 is total stock from INVI99 and
            // index 12 the warning level.
            try
            {
                // If the query or any later step throws, the empty catch leaves ds as it stood at
                // that point. A null ds means no warning items are added.
                ds = m_context.m_IDataBase.GetDataSet(strSql);
                if (ds == null) return;

                int max = ds.Tables[0].Rows.Count;
                for (int j = max - 1; j >= 0; j--)//从后向前比较
                {
                    if (j < 0) continue;
                    if (ds.Tables[0].Rows[j][3].ToString() == "1" && ds.Tables[0].Rows[j][1].ToString() == ds.Tables[0].Rows[j][2].ToString())//下个大单位
                    {
                        ds.Tables[0].Rows[j - 1][1] = ds.Tables[0].Rows[j - 1][4].ToString();//单位换成库存单位
                        ds.Tables[0].Rows[j - 1][10] = int.Parse(ds.Tables[0].Rows[j - 1][10].ToString(), System.Globalization.NumberStyles.Number) + int.Parse(ds.Tables[0].Rows[j][10].ToString(), System.Globalization.NumberStyles.Number);//数量
                    }
                }
            }
            catch
            {
            }
        }

        //显示06采购计划
        private void ShowDataSet2()
        {
            // 0 is sales minus stock, 1 adds each item's warning level, and 2 adds the number
            // typed in numTextBox1. The default 1 matches radioButton2, which starts checked.
            int nComputeType = 1; //售量-库存量=采购           采购数量
            if (radioButton1.Checked == true) nComputeType = 0;
            else if (radioButton2.Checked == true) nComputeType = 1;
           else if (radioButton5.Checked == true) nComputeType = 2;

            // 0 takes MB016 and 1 takes MB017 as the unit price.
            int nPriceType = 0;//默认采购价
            if (radioButton3.Checked == true) nPriceType = 0;
            else if (radioButton4.Checked == true) nPriceType = 1;


            // Result columns are 0 TH003, 1 TH004 unit, 2 MB005, 3 MB006, 4 MB007, 5 MB008 rate, 6
            // MB016, 7 MB017, 8 name, 9 spec, 10 sales quantity, 11 stock, 12 MB019. Only
            // confirmed sales (TG008 'Y') in the date range count.
            string strSql = string.Format("SELECT TH003,TH004,MB005,MB006,MB007,MB008,MB016,MB017 ,MB002,MB003 ,SUM(TH005),SUM(SMC003),MB019  FROM  (((COPI10 LEFT JOIN COPI09 ON COPI10.TH001=COPI09.TG001)  LEFT JOIN INVI15 ON INVI15.MB001=COPI10.TH003 )  LEFT JOIN (select sum(MC003) as SMC003,MC001 from INVI99 group by MC001) AS SINVI99 ON SINVI99.MC001=COPI10.TH003 )  WHERE COPI09.TG008='Y' AND TG004>='{0}' and TG004<='{1}'  GROUP BY TH003,TH004,MB002,MB003,TH004,MB005,MB006,MB007,MB008,MB016,MB017,MB019", m_strStartDate2, m_strEndDate2);
            // These carry the current row's unit fields and are reassigned at the top of each row
            // in both fill loops, so nothing carries from one item to the next.
            string strUnit1 = "", strUnitExch = "0", strUnit2 = "", strUnitRate = "1";
            try
            {
                // The grid is cleared first, so a failed query leaves it empty instead of showing
                // stale rows.
                this.dataGridViewEx1.Rows.Clear();
                // Auto-size is off while rows are added and is turned back on after the try block,
                // once the grid is filled.
                dataGridViewEx1.EnabledAutoSizeMode(false);
                DataSet ds = m_context.m_IDataBase.GetDataSet(strSql);
                if (ds == null) return;

                // ds2 and ds3 stay null when their checkbox is clear or their helper returns
                // nothing, and each later use tests for null first.
                DataSet ds2 = null;
                // Returns are subtracted only when "consider returns" is ticked. Items below
                // warning are added only when the warning checkbox is ticked.
                if (checkBox2.Checked) GetDataSetCopTH(ref ds2);//获取销货数据集

                DataSet ds3 = null;
                if (checkBox1.Checked) GetDataSetYJ(ref ds3);//获取预警数据集             
                
              
                // The GROUP BY yields one row per item and unit. The merge below joins only rows
                // that sit next to each other, and it walks backwards as GetDataSetCopTH does.
                int max = ds.Tables[0].Rows.Count;
                for (int j = max - 1; j >= 0; j--)//从后向前比较
                {
                    if (j < 0) continue;

                    // The j > 0 test keeps row 0 from being compared with a row before it, so the
                    // first row is only ever a merge target.
                    if (j > 0 && ds.Tables[0].Rows[j][0].ToString() == ds.Tables[0].Rows[j - 1][0].ToString())//如果出现连号,则合并
                    {
                        // Same merge as in GetDataSetCopTH. A big-unit row's sales quantity is
                        // multiplied by the rate in column 5 before rows of one item are summed.
                        if (ds.Tables[0].Rows[j][3].ToString() == "1" && ds.Tables[0].Rows[j][1].ToString() == ds.Tables[0].Rows[j][2].ToString())//下个大单位
                        {
                            ds.Tables[0].Rows[j][10] = int.Parse(ds.Tables[0].Rows[j][10].ToString()) * int.Parse(ds.Tables[0].Rows[j][5].ToString()); 
                        }
                        if (ds.Tables[0].Rows[j - 1][3].ToString() == "1" && ds.Tables[0].Rows[j - 1][1].ToString() == ds.Tables[0].Rows[j - 1][2].ToString())//上个大单位
                        {
                            ds.Tables[0].Rows[j - 1][10] = int.Parse(ds.Tables[0].Rows[j - 1][10].ToString()) * int.Parse(ds.Tables[0].Rows[j - 1][5].ToString());
                        }
                        // Row j-1 now counts sales in the column-4 unit, the same unit TransDH
                        // assumes when it splits sales and stock for display.
                        ds.Tables[0].Rows[j - 1][1] = ds.Tables[0].Rows[j - 1][4].ToString();//单位换成库存单位
                        ds.Tables[0].Rows[j - 1][10] = int.Parse(ds.Tables[0].Rows[j - 1][10].ToString(), System.Globalization.NumberStyles.Number) + int.Parse(ds.Tables[0].Rows[j][10].ToString(), System.Globalization.NumberStyles.Number);//数量
                        ds.Tables[0].Rows.RemoveAt(j);//删除这行
                        j--;//返回到被删除的那行，继续比较高一级 
                    }
                    else//如果单位不一致,则将数量进行转换
                    {
                        // A lone row in the column-2 unit is rewritten the same way, e.g. 5 at
                        // rate 6 becomes 30 in the column-4 unit, so lone rows and merged rows
                        // count sales alike.
                        if (ds.Tables[0].Rows[j][3].ToString() == "1" && ds.Tables[0].Rows[j][1].ToString() == ds.Tables[0].Rows[j][2].ToString())//下个大单位
                        {
                            ds.Tables[0].Rows[j][1] = ds.Tables[0].Rows[j][4].ToString();//单位换成库存单位
                            ds.Tables[0].Rows[j][10] = int.Parse(ds.Tables[0].Rows[j][10].ToString(), System.Globalization.NumberStyles.Number) * int.Parse(ds.Tables[0].Rows[j][5].ToString(), System.Globalization.NumberStyles.Number);//数量
                        }
                    }
                }


                //获取销货数据集
                DataView dv1 = ds.Tables[0].DefaultView;
                // After merging, rows are sorted again by item so grid rows come out in item
                // order.
                dv1.Sort = "TH003 ASC";
                // ToTable copies the rows in the view's sort order, so dt1 is a separate sorted
                // table that the fill loop reads by index.
                DataTable dt1 = dv1.ToTable();
              

                // nDHSL holds the importance value and nSTJ005 the return quantity matched for the
                // current item. The first is recomputed and the second reset for each row.
                int nDHSL = 0, nSTJ005 = 0;
                double dPrice = 0;
                int nBuyQty;
                int nIndex;
                DataGridViewRow row;
                max = dt1.Rows.Count;
                for (int j = 0; j < max; j++)
                {
                    strUnit1 = dt1.Rows[j][2].ToString();//单位
                    strUnitExch = dt1.Rows[j][3].ToString();//是否换成大单位
                    strUnit2 = dt1.Rows[j][4].ToString();//大单位名称
                    strUnitRate = dt1.Rows[j][5].ToString();//换算率
                    if (strUnitRate == "0") strUnitRate = "1";// a rate of 0 counts as 1, as in TransDH

                    // Each unit combo gets the small unit and, for items with a big unit, the big
                    // unit as a second entry. The cell Tag keeps the rate the combo handler
                    // divides and multiplies by, and "1" when there is no big unit.
                    nIndex = this.dataGridViewEx1.Rows.Add();
                    row = this.dataGridViewEx1.Rows[nIndex];
                    ((DataGridViewComboBoxCell)row.Cells[5]).Items.Clear();
                    ((DataGridViewComboBoxCell)row.Cells[5]).Items.Add(strUnit1);
                    if (strUnitExch == "1")
                    {
                        ((DataGridViewComboBoxCell)row.Cells[5]).Items.Add(strUnit2);
                        this.dataGridViewEx1.Rows[nIndex].Cells[5].Tag = strUnitRate;
                    }
                    else this.dataGridViewEx1.Rows[nIndex].Cells[5].Tag = "1";

                    dataGridViewEx1[0, nIndex].Value = dt1.Rows[j][0].ToString();//商品编号
                    dataGridViewEx1[1, nIndex].Value = dt1.Rows[j][8].ToString();//商品名
                    dataGridViewEx1[2, nIndex].Value = dt1.Rows[j][9].ToString();//商品规格

                    // Stock is shown split into big and small units by TransDH.
                    dataGridViewEx1[4, nIndex].Value = TransDH(int.Parse(dt1.Rows[j][11].ToString()), strUnit1, strUnitExch, strUnit2, strUnitRate);

                    // nPriceType is fixed before the loop, so every row takes its price from the
                    // same column.
                    if (nPriceType == 0)//采购价
                    {
                        // Column 6 is MB016 and column 7 is MB017. Either is taken as the price of
                        // one column-2 unit, and the branch below divides it by the rate for the
                        // other unit.
                        dPrice = double.Parse(dt1.Rows[j][6].ToString());
                    }
                    else dPrice = double.Parse(dt1.Rows[j][7].ToString());

                    // Both figures are in the column-4 unit here, e.g. sales of 120 and stock of
                    // 80 give 40 before the formula's extra term.
                    nBuyQty = int.Parse(dt1.Rows[j][10].ToString()) - int.Parse(dt1.Rows[j][11].ToString());//销售量-库存量
                    if (nComputeType == 1)//包含预警量
                    {         
                            // The warning level is kept in big units, so it is scaled by the rate,
                            // e.g. level 2 at rate 12 adds 24.
                            nBuyQty += int.Parse(dt1.Rows[j][12].ToString()) * int.Parse(strUnitRate);           
                    }
                    else if (nComputeType ==2)
                    {
                        // numTextBox1 must hold an integer here, or the exception aborts the whole
                        // fill.
                        nBuyQty += int.Parse(numTextBox1.Text) * int.Parse(strUnitRate); ;
                   }

                    nSTJ005 = 0;
                    if (ds2 != null)//考虑退货
                    {
                        for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                        {
                            // Only the first return row for the item is used. It is removed from
                            // ds2 so it cannot be matched again.
                            if (ds2.Tables[0].Rows[i][0].ToString() == dt1.Rows[j][0].ToString())
                            {
                                // The matched quantity is in the column-4 unit after
                                // GetDataSetCopTH's merge, e.g. 40 to buy with 10 returned leaves
                                // 30.
                                nSTJ005 = int.Parse(ds2.Tables[0].Rows[i][5].ToString());
                                nBuyQty -= nSTJ005;
                                ds2.Tables[0].Rows.RemoveAt(i);
                                break;
                            }
                        }
                    }


                    //预警
                    if (ds3 != null)
                    {
                        for (int i = 0; i < ds3.Tables[0].Rows.Count; i++)
                        {
                            // An item already listed from sales is dropped from the warning set,
                            // so the pass after this loop adds only warning items that had no
                            // sales.
                            if (ds3.Tables[0].Rows[i][0].ToString() == dt1.Rows[j][0].ToString())
                            {
                                ds3.Tables[0].Rows.RemoveAt(i);
                                break;
                            }
                        }
                    }



                    // The sales column shows sales net of returns.
                    dataGridViewEx1[3, nIndex].Value = TransDH(int.Parse(dt1.Rows[j][10].ToString()) - nSTJ005, strUnit1, strUnitExch, strUnit2, strUnitRate);
                    // A quantity that is a whole number of big units is shown as a count of those
                    // units at the full price. Otherwise it stays in small units at price divided
                    // by rate. With rate 12, 24 becomes 2 at dPrice, while 25 stays 25 at dPrice/12.
                    if ((nBuyQty % int.Parse(strUnitRate)) == 0)
                    {
                        dataGridViewEx1[5, nIndex].Value = strUnit1;
                        if (strUnitExch == "1") dataGridViewEx1[6, nIndex].Value = (nBuyQty / int.Parse(strUnitRate));
                        else dataGridViewEx1[6, nIndex].Value = nBuyQty;
                        dataGridViewEx1[7, nIndex].Value = dPrice;
                    }
                    else
                    {
                        dataGridViewEx1[5, nIndex].Value = strUnit2;
                        dataGridViewEx1[6, nIndex].Value = nBuyQty;
                        // Here the price is stored as two-decimal text, while the other branch
                        // stores a double. The amount line below reparses either form.
                        dataGridViewEx1[7, nIndex].Value = string.Format("{0:f2}", dPrice / int.Parse(strUnitRate));
                    }
                    // Importance is 100 × quantity / stock, using integer division, e.g. 50 to buy
                    // with 200 in stock gives 25. Zero or negative stock gives 100.
                    if (int.Parse(dt1.Rows[j][11].ToString()) > 0)
                    {
                        nDHSL = 100 * nBuyQty / int.Parse(dt1.Rows[j][11].ToString());
                    }
                    else nDHSL = 100;
                    // The amount is computed from the cells just written, so it matches whichever
                    // unit branch was taken.
                    dataGridViewEx1[8, nIndex].Value = (int.Parse(dataGridViewEx1[6, nIndex].Value.ToString()) * double.Parse(dataGridViewEx1[7, nIndex].Value.ToString()));
                    // Importance is an integer and can exceed 100 when the quantity to buy is
                    // larger than stock, e.g. 300 to buy with 100 in stock gives 300.
                    dataGridViewEx1[9, nIndex].Value = nDHSL;

                    // The row is filled before the check and then removed if nothing needs buying.
                    // nIndex is always the last row, so the removal leaves the other rows in
                    // place.
                    if (nBuyQty <= 0) dataGridViewEx1.Rows.RemoveAt(nIndex);
                }
                // dt1 is a copy, so disposing it touches neither ds nor the grid.
                dt1.Dispose();
                dt1 = null;



                //考虑预警商品
                if (ds3 != null && ds3.Tables[0].Rows.Count > 0)
                {
                    max = ds3.Tables[0].Rows.Count;
                    for (int j = 0; j < max; j++)
                    {
                        strUnit1 = ds3.Tables[0].Rows[j][2].ToString();//单位
                        strUnitExch = ds3.Tables[0].Rows[j][3].ToString();//是否换成大单位
                        strUnit2 = ds3.Tables[0].Rows[j][4].ToString();//大单位名称
                        strUnitRate = ds3.Tables[0].Rows[j][5].ToString();//换算率
                        if (strUnitRate == "0") strUnitRate = "1";

                        nIndex = this.dataGridViewEx1.Rows.Add();
                        row = this.dataGridViewEx1.Rows[nIndex];
                        ((DataGridViewComboBoxCell)row.Cells[5]).Items.Clear();
                        ((DataGridViewComboBoxCell)row.Cells[5]).Items.Add(strUnit1);
                        if (strUnitExch == "1")
                        {
                            ((DataGridViewComboBoxCell)row.Cells[5]).Items.Add(strUnit2);
                            this.dataGridViewEx1.Rows[nIndex].Cells[5].Tag = strUnitRate;
                        }
                        else this.dataGridViewEx1.Rows[nIndex].Cells[5].Tag = "1";

                        dataGridViewEx1[0, nIndex].Value = ds3.Tables[0].Rows[j][0].ToString();//商品编号
                        dataGridViewEx1[1, nIndex].Value = ds3.Tables[0].Rows[j][8].ToString();//商品名
                        dataGridViewEx1[2, nIndex].Value = ds3.Tables[0].Rows[j][9].ToString();//商品规格

                        dataGridViewEx1[4, nIndex].Value = TransDH(int.Parse(ds3.Tables[0].Rows[j][11].ToString()), strUnit1, strUnitExch, strUnit2, strUnitRate);

                        if (nPriceType == 0)//采购价
                        {
                            dPrice = double.Parse(ds3.Tables[0].Rows[j][6].ToString());
                        }
                        else dPrice = double.Parse(ds3.Tables[0].Rows[j][7].ToString());

                        // Column 10 of the warning query is SUM(MB019), not a sales quantity. The
                        // same formula is then applied to it.
                        nBuyQty = int.Parse(ds3.Tables[0].Rows[j][10].ToString()) - int.Parse(ds3.Tables[0].Rows[j][11].ToString());//销售量-库存量
                        if (nComputeType == 1)//包含预警量
                        {
                            // With formula 1 the warning level is added on top of the SUM(MB019)
                            // base, e.g. a base of 2, stock of 5 and level 2 at rate 12 give 2 - 5
                            // + 24 = 21.
                            nBuyQty += int.Parse(ds3.Tables[0].Rows[j][12].ToString()) * int.Parse(strUnitRate);
                        }
                        else if (nComputeType == 2)
                        {
                            nBuyQty += int.Parse(numTextBox1.Text) * int.Parse(strUnitRate); ;
                        }
                        // Warning rows have no sales figure, so column 3 shows a slash and no
                        // returns are subtracted.
                        dataGridViewEx1[3, nIndex].Value = "/";//退货为空


                        if ((nBuyQty % int.Parse(strUnitRate)) == 0)
                        {
                            dataGridViewEx1[5, nIndex].Value = strUnit1;
                            if (strUnitExch == "1") dataGridViewEx1[6, nIndex].Value = (nBuyQty / int.Parse(strUnitRate));
                            else dataGridViewEx1[6, nIndex].Value = nBuyQty;
                            dataGridViewEx1[7, nIndex].Value = dPrice;
                        }
                        else
                        {
                            dataGridViewEx1[5, nIndex].Value = strUnit2;
                            dataGridViewEx1[6, nIndex].Value = nBuyQty;
                            dataGridViewEx1[7, nIndex].Value = string.Format("{0:f2}", dPrice / int.Parse(strUnitRate));
                        }
                        if (int.Parse(ds3.Tables[0].Rows[j][11].ToString()) > 0)
                        {
                            nDHSL = 100 * nBuyQty / int.Parse(ds3.Tables[0].Rows[j][11].ToString());
                        }
                        else nDHSL = 100;
                        dataGridViewEx1[8, nIndex].Value = (int.Parse(dataGridViewEx1[6, nIndex].Value.ToString()) * double.Parse(dataGridViewEx1[7, nIndex].Value.ToString()));
                        dataGridViewEx1[9, nIndex].Value = nDHSL;
                        // Red text marks rows that came from the warning set rather than from
                        // sales.
                        dataGridViewEx1.SetRowsTextColor(nIndex, System.Drawing.Color.Red);
                        // The same removal as for sales rows applies here, e.g. stock already
                        // above the computed quantity drops the row.
                        if (nBuyQty <= 0) dataGridViewEx1.Rows.RemoveAt(nIndex);
                    }
                    // ds is disposed only on this branch, after the warning rows are written.
                    ds.Dispose();
                    ds = null;
                }
            }
            catch (System.Exception ex)
            {
                // On any parse or query error, the rows added so far stay in the grid. Auto-size
                // and the totals below still run.
                m_context.MessageBoxEx(ex.ToString(), "", "0");
            }

            

            dataGridViewEx1.EnabledAutoSizeMode(true);
            ShowTotalInfo();//显示统计信息
        }

        //显示统计信息
        private void ShowTotalInfo()
        {
            // Totals cover the rows left in the grid, including rows the user edited or deleted by
            // hand.
            int nTotalCount = dataGridViewEx1.Rows.Count;//总商品数 
            double dTotalPrice = 0;//总金额
            int nTotalQty = 0;//总数量

            // Parsing stops at the first cell that fails, such as an amount left empty by an edit
            // handler, and the totals then cover only the rows before it.
            try
            {
                // The grid allows no new-row placeholder, so every index here is a filled data
                // row.
                for (int i = 0; i < nTotalCount; i++)
                {
                    nTotalQty += int.Parse(dataGridViewEx1[6, i].Value.ToString());
                    dTotalPrice += double.Parse(dataGridViewEx1[8, i].Value.ToString());
                }
            }
            catch { }
            // Quantities from rows in different units are added as plain numbers, so the quantity
            // total mixes units when rows differ. The amount total is in money and needs no unit.
            this.textBoxEx2.Text = string.Format("合计  采购数量:{0}  采购金额:{1:f2}", nTotalQty, dTotalPrice);
        }

        //换算单位
        private string TransDH(int num, string MB005, string MB006, string MB007, string MB008)
        {
            // Splits num, given in the smaller unit, into whole multiples of the rate and a
            // remainder. With rate 12, 30 gives "2 MB005 6 MB007 ", 24 gives "2 MB005 " and 5
            // gives "5 MB007 ", where each name stands for the passed text and each result ends in
            // a space.
            string strText = "";
            int unitNum = int.Parse(MB008);
            // A zero rate is taken as 1, so every number is then shown whole with the MB005 text.
            if (unitNum == 0) unitNum = 1;
            int bigNum = num / unitNum;
            int smallNum = num % unitNum;
            // Zero gives "0" with the MB005 text, because its remainder is also zero. A negative
            // number smaller than one rate, e.g. -5 at rate 12, gives bigNum 0 and is shown as -5
            // with the MB007 text.
            if (smallNum == 0) strText = string.Format("{0} {1} ", bigNum, MB005);
            else
            {
                if (bigNum == 0)//整数为零
                {
                    strText = string.Format("{0} {1} ", smallNum, MB007);
                }
                else
                {
                    strText = string.Format("{0} {1} {2} {3} ", bigNum, MB005, smallNum, MB007);
                }
            }
            return strText;
        }


        //显示06采购计划
        private void vistaButton3_Click(object sender, EventArgs e)
        {
            // The help panel covers the grid until the first calculation.
            panel1.Visible = false;       

            DateTime now = System.DateTime.Now;
            // Sales are taken from today back this many days. Dates are written as yyyy-MM-dd
            // text, which compares in date order within the SQL string comparison. Non-numeric
            // text throws here.
            int day = int.Parse(this.numTextBox2.Text);

            // With 30, the window runs from 30 days before today to today. The queries test the
            // date text with >= and <=, so both end days are included.
            DateTime start06 = now.AddDays(-day);
            DateTime end06 = now;
            m_strStartDate2 = string.Format("{0:0000}-{1:00}-{2:00}", start06.Year, start06.Month, start06.Day);
            m_strEndDate2 = string.Format("{0:0000}-{1:00}-{2:00}", end06.Year, end06.Month, end06.Day);
            // The two date fields must be set before this call, because ShowDataSet2 and
            // GetDataSetCopTH both build their queries from them.
            ShowDataSet2();
        }


        //列表选择改变
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nCurindex = -1;
            int Columnindex1 = 7;
            int Columnindex2 = 6;
            string str1, str2;
            str1 = "";
            str2 = "";
            bool bValue = false;
            try
            {
                ComboBox comboBox = (sender as ComboBox);
                
                // The row comes from the grid's current cell, not from the combo, because the
                // editing control is reused across rows.
                nCurindex = dataGridViewEx1.CurrentCell.RowIndex;
                int nType = comboBox.SelectedIndex;
                str1 = dataGridViewEx1[Columnindex2, nCurindex].Value.ToString();
                str2 = dataGridViewEx1[Columnindex1, nCurindex].Value.ToString();
                // The Tag set during the fill holds the rate as text, or "1" for single-unit
                // items. With "1", both branches leave the numbers unchanged apart from price
                // formatting.
                string nRate = dataGridViewEx1[5, nCurindex].Tag.ToString();
                string bValue1 = dataGridViewEx1[5, nCurindex].Value.ToString();
                // The new text is written into the cell before the comparison, so bValue1 has to
                // be read first to keep the old unit.
                dataGridViewEx1[5, nCurindex].Value = comboBox.Text;
                // Conversion happens only when the chosen text differs from the cell's old unit.
                // Selecting the same unit again leaves the numbers alone.
                if (bValue1 != comboBox.Text ) bValue = true;
                if (nType == 0)
                {
                    // Index 0 is the first unit in the combo. Quantity is divided by the rate and
                    // rounded up, and price is multiplied by the rate, e.g. 25 at 0.50 with rate
                    // 12 becomes 3 at 6.00.
                    int t = int.Parse(str1, System.Globalization.NumberStyles.Number);
                    int t2 = t / (int.Parse(nRate, System.Globalization.NumberStyles.Number));
                    if ((t % int.Parse(nRate, System.Globalization.NumberStyles.Number) != 0)) t2++;
                    str1 = string.Format("{0}", t2);
                    str2 = string.Format("{0:f2}", int.Parse(nRate, System.Globalization.NumberStyles.Number) * double.Parse(str2, System.Globalization.NumberStyles.Number));
                }
                else if (nType == 1)
                {
                    // Index 1 is the second unit. Quantity is multiplied by the rate and price
                    // divided by it, e.g. 3 at 6.00 with rate 12 becomes 36 at 0.50.
                    int t = int.Parse(nRate, System.Globalization.NumberStyles.Number);
                    str1 = string.Format("{0}", int.Parse(str1, System.Globalization.NumberStyles.Number) * int.Parse(nRate, System.Globalization.NumberStyles.Number));
                    str2 = string.Format("{0:f2}", double.Parse(str2, System.Globalization.NumberStyles.Number) / int.Parse(nRate, System.Globalization.NumberStyles.Number));
                }
            }
            catch
            {
            }

            // nCurindex stays -1 if the current cell could not be read, and then nothing is
            // written back.
            if (bValue==true && nCurindex != -1)
            {
                dataGridViewEx1[Columnindex1, nCurindex].Value = str2;
                dataGridViewEx1[Columnindex2, nCurindex].Value = str1;
                // The amount is stored as the double product of the new quantity and price, e.g. 3
                // at 6.00 gives 18.
                dataGridViewEx1[8, nCurindex].Value = int.Parse(str1) * double.Parse(str2);
            }
            // Totals are refreshed even when the unit did not change or nothing was written back.
            ShowTotalInfo();
        }
      
        //采购数量
        public void DataGridViewNumEdit4_TextChanged(int rowIndex, string strTextValue, EventArgs e)
        {
            // Called with the editing control's text as the quantity, so the amount follows the
            // typed value against the row's current price.
            string str1 = dataGridViewEx1[7, rowIndex].Value.ToString();//单价
            string str2 = strTextValue;//数量
            string str3 = "";
            try
            {
                // For example, price 0.50 and quantity 36 give "18.00". A fractional or empty
                // quantity fails int.Parse and leaves str3 empty.
                str3 = string.Format("{0:f2}", (double.Parse(str1, System.Globalization.NumberStyles.Number) * int.Parse(str2, System.Globalization.NumberStyles.Number)));
            }
            catch { }
            // The amount cell is written even when parsing failed, so it stays empty until a valid
            // number is typed. ShowTotalInfo then stops summing at this row.
            dataGridViewEx1[8, rowIndex].Value = str3;
            ShowTotalInfo();
        }
        //采购单价
        public void DataGridViewNumEdit6_TextChanged(int rowIndex, string strTextValue, EventArgs e)
        {
            string str1 = strTextValue;//单价
            // The quantity must be a whole number in its cell, since int.Parse reads it. The typed
            // price may have decimals.
            string str2 = dataGridViewEx1[6, rowIndex].Value.ToString();//数量
            string str3 = "";
            double dPrice = 0;
            try
            {
                dPrice = double.Parse(str1, System.Globalization.NumberStyles.Number);
                // For example, 6.00 typed for quantity 3 gives "18.00".
                str3 = string.Format("{0:f2}", (dPrice * int.Parse(str2, System.Globalization.NumberStyles.Number)));
            }
            catch { }
            dataGridViewEx1[8, rowIndex].Value = str3;
            ShowTotalInfo();
        }


        /// <summary>
        /// The grid reuses its editing controls, so each handler is removed before it is added.
        /// Without that, every edit would stack another subscription and fire the recalculation
        /// repeatedly.
        /// </summary>
        private void dataGridViewEx1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Only the unit, quantity and price cells get a handler. The other columns are
            // read-only or hold the delete button.
            if (dataGridViewEx1.CurrentCell != null && dataGridViewEx1.CurrentCell.RowIndex != -1)
            {
                if (dataGridViewEx1.CurrentCell.ColumnIndex == 5)
                {
                    if (dataGridViewEx1.CurrentCell.GetType().Name == "DataGridViewComboBoxCell")
                    {
                        if (e.Control is ComboBox)
                        {
                            (e.Control as ComboBox).SelectedIndexChanged -= new EventHandler(ComboBox_SelectedIndexChanged);
                            (e.Control as ComboBox).SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);
                        }
                    }
                }
                else if (dataGridViewEx1.CurrentCell.ColumnIndex == 6)
                {
                    // Quantity edits use DataGridViewNumEdit4_TextChanged and price edits use
                    // DataGridViewNumEdit6_TextChanged. Each handler recomputes column 8 from its
                    // own typed text and the other column's cell.
                    if (e.Control is DataGridViewNumTextBoxEditingControl)
                    {
                        (e.Control as DataGridViewNumTextBoxEditingControl).TextChanged -= new DataGridViewNumTextBoxEditingControl.TextChangedEvent(DataGridViewNumEdit4_TextChanged);
                        (e.Control as DataGridViewNumTextBoxEditingControl).TextChanged += new DataGridViewNumTextBoxEditingControl.TextChangedEvent(DataGridViewNumEdit4_TextChanged);
                    }
                }
                else if (dataGridViewEx1.CurrentCell.ColumnIndex == 7)
                {
                    if (e.Control is DataGridViewNumTextBoxEditingControl)
                    {
                        (e.Control as DataGridViewNumTextBoxEditingControl).TextChanged -= new DataGridViewNumTextBoxEditingControl.TextChangedEvent(DataGridViewNumEdit6_TextChanged);
                        (e.Control as DataGridViewNumTextBoxEditingControl).TextChanged += new DataGridViewNumTextBoxEditingControl.TextChangedEvent(DataGridViewNumEdit6_TextChanged);
                    }
                }
            }
        }




        private void vistaButton1_Click_1(object sender, EventArgs e)
        {
            // Export always writes to this fixed file, replacing the previous export. ToExcel
            // returning false aborts before anything is written.
            string strFileName = @"c:\123.xls";
            // The same path is given to the constructor and to ToExcel.
            MyExcelWriter excelWriter = new MyExcelWriter(strFileName);
            if (!excelWriter.ToExcel(strFileName))
            {
                return;
            }
            // BeginWrite, the grid export and EndWrite run in this order. The grid itself is
            // passed, with its current rows and any hand edits.
            excelWriter.BeginWrite();
            excelWriter.ExplortDateGridView(this.dataGridViewEx1, 0);
            excelWriter.EndWrite();
            // The file is written either way, and only a Yes answer opens it.
            DialogResult dlgRlt = m_context.MessageBoxEx("汇出完成,是否打开文件?", "提示", "2");
            if (dlgRlt == DialogResult.Yes)
            {
                try
                {
                    // Opening uses the shell's default program for the file type. A failure to
                    // start it is ignored.
                    System.Diagnostics.Process.Start(excelWriter.GetFilePath());
                }
                catch { }
            }
        }

        /// <summary>
        /// An explicit dispose releases the designer's components container, and then the base form
        /// disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The column order in AddRange fixes the indexes 0 to 10 that every handler uses. The
        /// fixed 40-pixel header height, with resizing disabled, is what the two-level header
        /// painting splits in half. EditOnEnter opens an editing control as soon as a cell is
        /// entered, which raises EditingControlShowing to attach the edit handlers. Turning off the
        /// new-row placeholder keeps ShowTotalInfo's row count to data rows. radioButton2 and
        /// radioButton3 start checked, numTextBox2 starts at 30 days, and numTextBox1 starts empty.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PURI09G));
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            this.numTextBox2 = new UILibrary.DataGridViewEx.NumTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numTextBox1 = new UILibrary.DataGridViewEx.NumTextBox();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxEx2 = new UILibrary.WinControls.TextBoxEx();
            this.dataGridViewEx1 = new UILibrary.DataGridViewEx.DataGridViewEx();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn14 = new UILibrary.DataGridViewEx.DataGridViewNumTextBoxColumn();
            this.Column5 = new UILibrary.DataGridViewEx.DataGridViewNumTextBoxColumn();
            this.Column9 = new UILibrary.DataGridViewEx.DataGridViewNumTextBoxColumn();
            this.Column8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column10 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.vistaButton3 = new UILibrary.WinControls.VistaButton();
            this.tabControlEx1 = new UILibrary.WinControls.TabControlEx();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            this.tabControlEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxMax
            // 
            this.pictureBoxMax.Location = new System.Drawing.Point(824, 0);
            // 
            // pictureBoxMin
            // 
            this.pictureBoxMin.Location = new System.Drawing.Point(797, 0);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Location = new System.Drawing.Point(850, 0);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.checkBox2);
            this.tabPage2.Controls.Add(this.checkBox1);
            this.tabPage2.Controls.Add(this.vistaButton1);
            this.tabPage2.Controls.Add(this.numTextBox2);
            this.tabPage2.Controls.Add(this.groupBox2);
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Controls.Add(this.panel1);
            this.tabPage2.Controls.Add(this.textBoxEx2);
            this.tabPage2.Controls.Add(this.dataGridViewEx1);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.vistaButton3);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(864, 447);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "智能采购计划";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.tabPage2.Click += new System.EventHandler(this.tabPage2_Click);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(327, 50);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(96, 16);
            this.checkBox2.TabIndex = 24;
            this.checkBox2.Text = "考虑退货情况";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(424, 49);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(132, 16);
            this.checkBox1.TabIndex = 24;
            this.checkBox1.Text = "包含库存预警的商品";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // vistaButton1
            // 
            this.vistaButton1.BackColor = System.Drawing.Color.Transparent;
            this.vistaButton1.BaseColor = System.Drawing.Color.Transparent;
            this.vistaButton1.ButtonChecked = false;
            this.vistaButton1.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(156, 188, 220);
            this.vistaButton1.ButtonText = "导到EXCEL";
            this.vistaButton1.ForeColor = System.Drawing.Color.FromArgb(64, 0, 0);
            this.vistaButton1.GlowColor = System.Drawing.Color.MintCream;
            this.vistaButton1.Location = new System.Drawing.Point(563, 46);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new System.Drawing.Size(81, 24);
            this.vistaButton1.TabIndex = 23;
            this.vistaButton1.Click += new System.EventHandler(this.vistaButton1_Click_1);
            // 
            // numTextBox2
            // 
            this.numTextBox2.AllowNegative = false;
            this.numTextBox2.Location = new System.Drawing.Point(147, 49);
            this.numTextBox2.Name = "numTextBox2";
            this.numTextBox2.Size = new System.Drawing.Size(44, 21);
            this.numTextBox2.TabIndex = 22;
            this.numTextBox2.Text = "30";
            this.numTextBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radioButton4);
            this.groupBox2.Controls.Add(this.radioButton3);
            this.groupBox2.Location = new System.Drawing.Point(738, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(111, 60);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "设置采购单价";
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(18, 36);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(71, 16);
            this.radioButton4.TabIndex = 21;
            this.radioButton4.Text = "最近进价";
            this.radioButton4.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Checked = true;
            this.radioButton3.Location = new System.Drawing.Point(17, 17);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(83, 16);
            this.radioButton3.TabIndex = 20;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "默认采购价";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.numTextBox1);
            this.groupBox1.Controls.Add(this.radioButton5);
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Location = new System.Drawing.Point(8, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(636, 39);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "选择采购公式";
            // 
            // numTextBox1
            // 
            this.numTextBox1.Location = new System.Drawing.Point(565, 12);
            this.numTextBox1.Name = "numTextBox1";
            this.numTextBox1.Size = new System.Drawing.Size(50, 21);
            this.numTextBox1.TabIndex = 22;
            this.numTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new System.Drawing.Point(401, 16);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(161, 16);
            this.radioButton5.TabIndex = 21;
            this.radioButton5.Text = "采购数量=销售量-库存量+";
            this.radioButton5.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Checked = true;
            this.radioButton2.Location = new System.Drawing.Point(173, 18);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(221, 16);
            this.radioButton2.TabIndex = 21;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "采购数量=销售量-库存量+库存预警量";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(12, 18);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(155, 16);
            this.radioButton1.TabIndex = 20;
            this.radioButton1.Text = "采购数量=销售量-库存量";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.panel1.Location = new System.Drawing.Point(139, 134);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(598, 257);
            this.panel1.TabIndex = 18;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("宋体", 10F);
            this.label5.ForeColor = System.Drawing.SystemColors.Desktop;
            this.label5.Location = new System.Drawing.Point(10, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(585, 44);
            this.label5.TabIndex = 1;
            this.label5.Text = "2、问：哪些商品出现在采购计划？    \r\n   答：本系统是根据你设置采购公式来推算的,列表中将只显示采购数量大于零的商品.\r\n     (如果选择了\"包含库存预警的商品\",那么如果该商品出现了预警也会出现在采购列表中)";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("宋体", 10F);
            this.label8.ForeColor = System.Drawing.SystemColors.Desktop;
            this.label8.Location = new System.Drawing.Point(10, 162);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(469, 42);
            this.label8.TabIndex = 1;
            this.label8.Text = "5、采购重要性 = 采购数量 / 库存数量 , 值越大表示越需要购买.\r\n   例如: 某商品需采购量为 1 ,而库存为100,说明重要性很小 ,而如果\r\n         商品采购数量为100,库存为1,说明这个商品需要马上补货(采购).";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("宋体", 10F);
            this.label7.ForeColor = System.Drawing.SystemColors.Desktop;
            this.label7.Location = new System.Drawing.Point(10, 134);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(378, 14);
            this.label7.TabIndex = 1;
            this.label7.Text = "4、采购单价,您可以选择使用最近进价或者使用默认采购价.";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 10F);
            this.label6.ForeColor = System.Drawing.SystemColors.Desktop;
            this.label6.Location = new System.Drawing.Point(10, 108);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(273, 14);
            this.label6.TabIndex = 1;
            this.label6.Text = "3、采购量=您设置的采购公式计算结果值。";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 10F);
            this.label4.ForeColor = System.Drawing.SystemColors.Desktop;
            this.label4.Location = new System.Drawing.Point(10, 26);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(504, 14);
            this.label4.TabIndex = 1;
            this.label4.Text = "1、智能采购计划用来智能判断哪些商品需要采购，以及估算采购量和采购金额。";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(32, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 12);
            this.label3.TabIndex = 0;
            // 
            // textBoxEx2
            // 
            this.textBoxEx2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxEx2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.textBoxEx2.ForeColor = System.Drawing.Color.FromArgb(49, 108, 197);
            this.textBoxEx2.Location = new System.Drawing.Point(8, 420);
            this.textBoxEx2.Name = "textBoxEx2";
            this.textBoxEx2.ReadOnly = true;
            this.textBoxEx2.Size = new System.Drawing.Size(850, 21);
            this.textBoxEx2.TabIndex = 16;
            this.textBoxEx2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // dataGridViewEx1
            // 
            this.dataGridViewEx1.AllowUserToAddRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightCyan;
            this.dataGridViewEx1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewEx1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewEx1.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridViewEx1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewEx1.CausesValidation = false;
            this.dataGridViewEx1.ColumnHeadersHeight = 40;
            this.dataGridViewEx1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewEx1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column7,
            this.Column1,
            this.Column2,
            this.Column6,
            this.Column4,
            this.Column3,
            this.dataGridViewTextBoxColumn14,
            this.Column5,
            this.Column9,
            this.Column8,
            this.Column10});
            this.dataGridViewEx1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewEx1.Location = new System.Drawing.Point(8, 77);
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.RowTemplate.Height = 23;
            this.dataGridViewEx1.Size = new System.Drawing.Size(850, 337);
            this.dataGridViewEx1.TabIndex = 15;
            this.dataGridViewEx1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewEx4_CellContentClick);
            this.dataGridViewEx1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView_CellPainting);
            this.dataGridViewEx1.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewEx1_EditingControlShowing);
            // 
            // Column7
            // 
            this.Column7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column7.HeaderText = "品号";
            this.Column7.MinimumWidth = 60;
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            this.Column7.Width = 60;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "品名";
            this.Column1.MinimumWidth = 70;
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "规格";
            this.Column2.MinimumWidth = 70;
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column6
            // 
            this.Column6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Column6.DefaultCellStyle = dataGridViewCellStyle2;
            this.Column6.HeaderText = "销售量";
            this.Column6.MinimumWidth = 80;
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column6.Width = 80;
            // 
            // Column4
            // 
            this.Column4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.Format = "F0";
            this.Column4.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column4.HeaderText = "库存量";
            this.Column4.MinimumWidth = 80;
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column4.Width = 80;
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column3.HeaderText = "单位";
            this.Column3.MinimumWidth = 60;
            this.Column3.Name = "Column3";
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Column3.Width = 60;
            // 
            // dataGridViewTextBoxColumn14
            // 
            this.dataGridViewTextBoxColumn14.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "F0";
            this.dataGridViewTextBoxColumn14.DefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewTextBoxColumn14.HeaderText = "数量";
            this.dataGridViewTextBoxColumn14.IsReadOnly = false;
            this.dataGridViewTextBoxColumn14.MinimumWidth = 80;
            this.dataGridViewTextBoxColumn14.Name = "dataGridViewTextBoxColumn14";
            this.dataGridViewTextBoxColumn14.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn14.Width = 80;
            // 
            // Column5
            // 
            this.Column5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column5.DecimalLength = 2;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "F2";
            this.Column5.DefaultCellStyle = dataGridViewCellStyle5;
            this.Column5.HeaderText = "单价";
            this.Column5.IsReadOnly = false;
            this.Column5.MinimumWidth = 60;
            this.Column5.Name = "Column5";
            this.Column5.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column5.Width = 60;
            // 
            // Column9
            // 
            this.Column9.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column9.DecimalLength = 2;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "F2";
            this.Column9.DefaultCellStyle = dataGridViewCellStyle6;
            this.Column9.HeaderText = "金额";
            this.Column9.IsReadOnly = false;
            this.Column9.MinimumWidth = 60;
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            this.Column9.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column9.Width = 60;
            // 
            // Column8
            // 
            this.Column8.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column8.DefaultCellStyle = dataGridViewCellStyle7;
            this.Column8.HeaderText = "重要性";
            this.Column8.MinimumWidth = 75;
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            this.Column8.Width = 75;
            // 
            // Column10
            // 
            this.Column10.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column10.HeaderText = "";
            this.Column10.MinimumWidth = 30;
            this.Column10.Name = "Column10";
            this.Column10.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Column10.Text = "删除";
            this.Column10.UseColumnTextForButtonValue = true;
            this.Column10.Width = 30;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(197, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 10;
            this.label2.Text = "天";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "采购后商品后预计能卖";
            // 
            // vistaButton3
            // 
            this.vistaButton3.BackColor = System.Drawing.Color.Transparent;
            this.vistaButton3.BaseColor = System.Drawing.Color.Transparent;
            this.vistaButton3.ButtonChecked = false;
            this.vistaButton3.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(156, 188, 220);
            this.vistaButton3.ButtonText = "计算";
            this.vistaButton3.CornerRadius = 5;
            this.vistaButton3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vistaButton3.ForeColor = System.Drawing.Color.FromArgb(64, 0, 0);
            this.vistaButton3.GlowColor = System.Drawing.Color.MintCream;
            this.vistaButton3.Location = new System.Drawing.Point(222, 44);
            this.vistaButton3.Name = "vistaButton3";
            this.vistaButton3.Size = new System.Drawing.Size(99, 29);
            this.vistaButton3.TabIndex = 5;
            this.vistaButton3.Click += new System.EventHandler(this.vistaButton3_Click);
            // 
            // tabControlEx1
            // 
            this.tabControlEx1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlEx1.Controls.Add(this.tabPage2);
            this.tabControlEx1.DisplayStyle = UILibrary.WinControls.TabStyle.Angled;
            this.tabControlEx1.DisplayStyleProvider.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.tabControlEx1.DisplayStyleProvider.BorderColorHot = System.Drawing.SystemColors.ControlDark;
            this.tabControlEx1.DisplayStyleProvider.BorderColorSelected = System.Drawing.Color.FromArgb(127, 157, 185);
            this.tabControlEx1.DisplayStyleProvider.CloserColor = System.Drawing.Color.DarkGray;
            this.tabControlEx1.DisplayStyleProvider.FocusTrack = false;
            this.tabControlEx1.DisplayStyleProvider.HotTrack = true;
            this.tabControlEx1.DisplayStyleProvider.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tabControlEx1.DisplayStyleProvider.Opacity = 1F;
            this.tabControlEx1.DisplayStyleProvider.Overlap = 7;
            this.tabControlEx1.DisplayStyleProvider.Padding = new System.Drawing.Point(10, 3);
            this.tabControlEx1.DisplayStyleProvider.Radius = 10;
            this.tabControlEx1.DisplayStyleProvider.ShowTabCloser = false;
            this.tabControlEx1.DisplayStyleProvider.TextColor = System.Drawing.SystemColors.ControlText;
            this.tabControlEx1.DisplayStyleProvider.TextColorDisabled = System.Drawing.SystemColors.ControlDark;
            this.tabControlEx1.DisplayStyleProvider.TextColorSelected = System.Drawing.SystemColors.ControlText;
            this.tabControlEx1.HotTrack = true;
            this.tabControlEx1.Location = new System.Drawing.Point(12, 31);
            this.tabControlEx1.Name = "tabControlEx1";
            this.tabControlEx1.SelectedIndex = 0;
            this.tabControlEx1.Size = new System.Drawing.Size(872, 473);
            this.tabControlEx1.TabIndex = 3;
            // 
            // PURI09G
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(896, 516);
            this.Controls.Add(this.tabControlEx1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PURI09G";
            this.Text = "采购计划";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PURI09G_FormClosing);
            this.Controls.SetChildIndex(this.tabControlEx1, 0);
            this.Controls.SetChildIndex(this.pictureBoxClose, 0);
            this.Controls.SetChildIndex(this.pictureBoxMin, 0);
            this.Controls.SetChildIndex(this.pictureBoxMax, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            this.tabControlEx1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
