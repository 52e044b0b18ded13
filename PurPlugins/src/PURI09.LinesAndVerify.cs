/*
 * Fills and navigates the detail grid of a purchase receipt form, and approves, cancels approval
 * of or voids a receipt in one database transaction. Product rows in dataGridViewEx2 are picked
 * through the InvPlugin SPT01 selector and filled from INVI15. Quantity and price edits recompute
 * the amount in column 7 and call ShowTotalInfo. The Return key walks through the header fields
 * and then the grid columns 0, 3, 4, 6, 8 and 10. Verity is the one entry for the three status
 * changes: it opens a transaction, has VerifyData post or reverse stock, order, product and
 * supplier figures, then writes the PURI09 header and mirrors the result into the list grid
 * dataGridViewEx1.
 */
#region using
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using UILibrary.WinControls;
using UILibrary.SkinForm;
using UILibrary.DataGridViewEx;
using ERP.Plugins;
#endregion


namespace PurPlugins
{
	public partial class PURI09 : VistaSkinForm
	{
		#region 产品信息打包

		/// <summary>
		/// Recomputes a row's amount when its quantity text changes. Amount is the price in column
		/// 6 times the quantity, which must parse as an int, formatted with two decimals: price
		/// "12.5" and quantity "3" give "37.50". If either parse fails, for example quantity "2.5"
		/// or an empty price, the catch leaves strMoney empty and column 7 is cleared.
		/// </summary>
		public void DataGridViewNumEdit4_TextChanged(int rowIndex,string strTextValue,EventArgs e)
		{
			string strPrice=Convert.ToString(dataGridViewEx2[6,rowIndex].Value);
			string strNum=strTextValue;
			string strMoney="";
			try
			{
				strMoney=string.Format("{0:f2}",(double.Parse(strPrice,System.Globalization.NumberStyles.Number))*(int.Parse(strNum,System.Globalization.NumberStyles.Number)));
			}
			catch{}
			dataGridViewEx2[7,rowIndex].Value=strMoney;
			ShowTotalInfo();

			return;
		}


		/// <summary>
		/// Recomputes the amount when the price changes, using the quantity in column 4, and
		/// colours the row red when the price is above column 9, which GetProductInfo fills with
		/// the product's cost. The amount is assigned before the cost is parsed, so an unparsable
		/// cost still writes the amount and only skips the colour change.
		/// </summary>
		public void DataGridViewNumEdit6_TextChanged(int rowIndex,string strTextValue,EventArgs e)
		{
			string strPrice=strTextValue;
			string strNum=Convert.ToString(dataGridViewEx2[4,rowIndex].Value);
 
			string strCostPrice=Convert.ToString(dataGridViewEx2[9,rowIndex].Value);
	
			string strMoney="";
			double price=0;
			try
			{
				price=double.Parse(strPrice,System.Globalization.NumberStyles.Number);
			   strMoney=string.Format("{0:f2}",price*(int.Parse(strNum,System.Globalization.NumberStyles.Number)));
				if(price>double.Parse(strCostPrice,System.Globalization.NumberStyles.Number))
				{
					dataGridViewEx2.SetRowsColor(rowIndex, Color.FromArgb(255, 0, 0));
				}
				else
				{
					dataGridViewEx2.ResetRowsDefaultColor(rowIndex);
				}

			}
			catch{}
			dataGridViewEx2[7,rowIndex].Value=strMoney;
			ShowTotalInfo();

			return;
		}

        #endregion

        #region 打包商品编辑选择加载数据
        /// <summary>
        /// Opens the SPT01 selector with the typed code and fills rows from the returned IDs.
        /// ResultString1 holds IDs separated by ';'. The first ID goes into the current row and
        /// each later ID into a row appended with Rows.Add. For example, "A;B;C" fills the current
        /// row plus two new ones, and "A;" makes a second row that is looked up with an empty ID.
        /// </summary>
        public void DataGridViewEditButton_Click(int rowIndex, string strTextValue, EventArgs e)
		{
			IPluginReturn ret=m_context.evExcutePluginEx("InvPlugin","SPT01",(int)PluginTypePara.sSelectMode,strTextValue,"","","","","","","");
			if(ret!=null)
			{
				if(ret.ResultOK)
				{
					string strMJID=ret.ResultString1;
					if(strMJID!="")
					{
						string [] strTemp=strMJID.Split(';');
						dataGridViewEx2.EndEditOfNewRow(rowIndex);
						int ii=0;
						foreach(string strID in strTemp)
						{
							if(ii!=0)
							{
								rowIndex=dataGridViewEx2.Rows.Add();
							}
							// An empty quantity is set before the lookup because GetProductInfo
							// reads cell 4 to compute the amount.
							if(Convert.ToString(dataGridViewEx2.Rows[rowIndex].Cells[4].Value)=="")
								dataGridViewEx2.Rows[rowIndex].Cells[4].Value="0";
							GetProductInfo(rowIndex,strID);
							ii++;
						}
					}
				}
			}
		}

		/// <summary>
		/// Looks up one product and writes it into a grid row. It returns true only when the
		/// product is found and the name in column 1 changes. When nothing is found but the row
		/// held a name, the row is overwritten with empty values and a price of "0".
		/// </summary>
		private bool GetProductInfo(int rowIndex,string strID)
		{
			bool bRet=false;

            string strSQL = "";
            // IDs longer than five characters also match MB009, so a code from that column can be
            // entered instead of MB001; shorter IDs match MB001 only.
            if (strID.Length > 5)
                strSQL = string.Format("select MB001,MB002,MB003,MB004,MB005,MB006,MB007,MB008,MB013,MB018,MB016 FROM INVI15 WHERE MB023=0 AND (MB001='{0}' or MB009='{1}')",
                    SqlText(strID), SqlText(strID)); //MB023 删除标记
            else
                strSQL = string.Format("select MB001,MB002,MB003,MB004,MB005,MB006,MB007,MB008,MB013,MB018,MB016 FROM INVI15 WHERE MB023=0 AND MB001='{0}'",
                    SqlText(strID)); //MB023 删除标记
			DataSet ds=m_context.m_IDataBase.GetDataSet(strSQL);
			string MB001="",Mb002="",MB003="",MB004="",MB005="",MB006="",MB007="",MB008="",MB010="",MB015="",MB029="";
            // Only the first matching row is used.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                MB001 = ds.Tables[0].Rows[0][0].ToString();
                Mb002 = ds.Tables[0].Rows[0][1].ToString();
                MB003 = ds.Tables[0].Rows[0][2].ToString();
                MB004 = ds.Tables[0].Rows[0][3].ToString();
                MB005 = ds.Tables[0].Rows[0][4].ToString();
                MB006 = ds.Tables[0].Rows[0][5].ToString();
                MB007 = ds.Tables[0].Rows[0][6].ToString();
                MB008 = ds.Tables[0].Rows[0][7].ToString();
                MB010 = ds.Tables[0].Rows[0][8].ToString();//成本价
                MB015 = ds.Tables[0].Rows[0][9].ToString();//主仓库
                MB029 = ds.Tables[0].Rows[0][10].ToString();//最低采购价
                ds.Dispose();
				ds=null;
                //填充商品信息到列表中
				bRet=true;
				dataGridViewEx2.EndEditOfNewRow(rowIndex);
				dataGridViewEx2[0,rowIndex].Value=MB001;
			}
			string strOldMb002=(dataGridViewEx2.Rows[rowIndex].Cells[1].Value==null)?"":dataGridViewEx2.Rows[rowIndex].Cells[1].Value.ToString();
			// An unchanged name means the row already shows this product. Leaving early keeps the
			// unit, warehouse and price the user may have set. It also covers the case where
			// nothing was found and column 1 was already empty.
			if(Mb002==strOldMb002)
			{
				return false;
			}

			//填充数据
			dataGridViewEx2[1,rowIndex].Value=Mb002;
			dataGridViewEx2[2,rowIndex].Value=MB003;
			
			string strNum=Convert.ToString(dataGridViewEx2[4,rowIndex].Value);
			if(strNum=="") strNum="0";

            // Column 6 gets the lowest purchase price (MB016, see comment above), with "0" when
            // that is empty, so the amount below starts as that price times the current quantity.
            if (MB029 == "") MB029 = "0"; 
			dataGridViewEx2[6,rowIndex].Value=MB029;
			dataGridViewEx2[7,rowIndex].Value=string.Format("{0:f2}",(double.Parse(MB029,System.Globalization.NumberStyles.Number))*(int.Parse(strNum,System.Globalization.NumberStyles.Number)));

			// The unit combo is rebuilt with the base unit MB005, plus MB007 when MB006 is "1".
			// The cell's Tag holds the pack size MB008, or "1" when there is no large pack.
			DataGridViewRow row=dataGridViewEx2.Rows[rowIndex];

			((DataGridViewComboBoxCell)row.Cells[3]).Items.Clear();
			((DataGridViewComboBoxCell)row.Cells[3]).Items.Add(MB005);
			if(MB006=="1")
			{
				((DataGridViewComboBoxCell)row.Cells[3]).Items.Add(MB007);
				dataGridViewEx2.Rows[rowIndex].Cells[3].Tag=MB008;
			}
            else
                dataGridViewEx2.Rows[rowIndex].Cells[3].Tag = "1";//默认大包装数为1
			dataGridViewEx2.Rows[rowIndex].Cells[3].Value=MB005;//强制为基本单位

			//自动填充库位
			int nCKCell=8;
			// Column 8's combo items are read right after LoadCK, so it has to run before the
			// warehouse default below.
			LoadCK(rowIndex,nCKCell);

			string strWW="";
			// The warehouse defaults to the one chosen in the row above, and otherwise to the
			// product's main warehouse MB015. It is set only if that value is one of the combo
			// items; otherwise the cell keeps its value.
			if(rowIndex>0)
			{
				strWW=(dataGridViewEx2.Rows[rowIndex-1].Cells[nCKCell].Value==null)?"":
					dataGridViewEx2.Rows[rowIndex-1].Cells[nCKCell].Value.ToString();
			}
			if(strWW=="") strWW=MB015;
			for(int k=0;k<((DataGridViewComboBoxCell)row.Cells[nCKCell]).Items.Count;k++)
			{
				if(strWW==((DataGridViewComboBoxCell)row.Cells[nCKCell]).Items[k].ToString())
				{
					dataGridViewEx2.Rows[rowIndex].Cells[nCKCell].Value=strWW;
				}
			}
			// The cost is stored in both Value and Tag of column 9.
			// DataGridViewNumEdit6_TextChanged compares prices against this Value.
			dataGridViewEx2.Rows[rowIndex].Cells[9].Value=MB010;
			dataGridViewEx2.Rows[rowIndex].Cells[9].Tag=MB010;
			dataGridViewEx2.Rows[rowIndex].Cells[11].Value="";
			dataGridViewEx2.Rows[rowIndex].Cells[12].Value="";

			//赠品
			if(dataGridViewEx2[0,rowIndex].Tag!=null)
			{
				if(dataGridViewEx2[0,rowIndex].Tag.ToString()=="GIFT")
					dataGridViewEx2.SetIsGiftRow(rowIndex,6,true,Color.FromArgb(234,234,234));
			}

			ShowTotalInfo();

			return bRet;
		}
		/// <summary>
		/// Applies the same gift-row marking as GetProductInfo to every row whose column 0 Tag is
		/// "GIFT".
		/// </summary>
		private void SetGiftMode()
		{
			int k=(dataGridViewEx2.Rows).Count;
			for(int i=0;i<k;i++)
			{
				string strTag=(dataGridViewEx2[0,i].Tag==null)?"":dataGridViewEx2[0,i].Tag.ToString();
				if(strTag=="GIFT")
					dataGridViewEx2.SetIsGiftRow(i,6,true,Color.FromArgb(234,234,234));
			}
		}
		#endregion

		#region 供应商信息加载
		/// <summary>
		/// Reads the supplier from PURI01 (MA023=0 rows only) and shows the ID in textBox1 and
		/// MA003 in textBox2. MA003 is empty when the supplier is not found. Setting textBox1 to
		/// the text it already holds raises no TextChanged, so the call from textBox1_TextChanged
		/// does not repeat.
		/// </summary>
		private bool GetSupplierInfo(string strID)
		{
			bool bRet=false;
			string strSQL=string.Format("select MA001,MA002,MA003 FROM PURI01 WHERE MA023=0 AND MA001='{0}'",SqlText(strID));
			DataSet ds=m_context.m_IDataBase.GetDataSet(strSQL);
			string MA002="",MA003="";
			if(ds!=null&&ds.Tables[0].Rows.Count>0)
			{
				MA002=ds.Tables[0].Rows[0][1].ToString();
				MA003=ds.Tables[0].Rows[0][2].ToString();
				ds.Dispose();
				ds=null;
				bRet=true;
			}
			textBox1.Text=strID;
			textBox2.Text=MA003;

			return bRet;
		}
		private void SelectSupplier()
		{
			string strID=textBox1.Text;
			// Opens the SPL01 selector seeded with the current supplier ID. Only a non-empty,
			// confirmed result replaces the supplier.
			IPluginReturn ret=m_context.evExcutePluginEx("PurPlugin","SPL01",(int)PluginTypePara.sSelectMode,strID,"","","","","","","");
			if(ret!=null)
			{
				if(ret.ResultOK)
				{
					string strMJID=ret.ResultString1;
					if(strMJID!="")
					{
						GetSupplierInfo(strMJID);
					}
				}
			}
		}
		private void button1_Click(object sender, System.EventArgs e)
		{
			SelectSupplier();
		}
		#endregion

	
		#region 自动保存
		private void dataGridViewEx2_CellLeave(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{

		}
	

		#endregion

		private void dataGridViewEx1_CellContentClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{

		}

		

		#region 回车光标切换
		//焦点转换
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Return moves focus through textBox0, textBox1, comboBoxEx1, comboBoxEx2,
			// dateTimePicker1, textBox3 and then the grid. Returning true consumes the key. Any
			// exception is swallowed, and the key then goes to base.ProcessCmdKey.
			try
			{
				if(keyData==Keys.Return)
				{
					if(textBox0.Focused)
					{//入库单号
						textBox1.Focus();
					}
					else if(textBox1.Focused)
					{//供应商
						// An empty textBox2 means the typed supplier ID resolved to nothing, so
						// Return opens the selector instead of moving on.
						if(textBox2.Text=="")
						{
							SelectSupplier();
						}
						else
						{
							comboBoxEx1.Focus();
						}
					}
					else if(comboBoxEx1.Focused)
					{//部门
						comboBoxEx2.Focus();
					}
					else if(comboBoxEx2.Focused)
					{//业务员
						dateTimePicker1.Focus();
					}
					else if(dateTimePicker1.Focused)
					{//日期
						textBox3.Focus();
					}
					else if(textBox3.Focused)
					{//备注
						// Sets the flag so the next Return takes the grid branch below. The mouse
						// handlers also set and clear this flag.
						m_dataGridViewFocused=true;
						dataGridViewEx2.Focus();
					}
					else if(m_dataGridViewFocused
						&& dataGridViewEx2.CurrentRow!=null && dataGridViewEx2.CurrentCell!=null)
					{
						int rowIndex=dataGridViewEx2.CurrentRow.Index;
						int columnIndex=dataGridViewEx2.CurrentCell.ColumnIndex;
                        if (rowIndex < 0) return true;
						// In the code column, a row that already has a name moves to the unit
						// column. Otherwise the code text is sent to the product selector; a null
						// code cell throws here, and the key falls through to the base handler.
						if(columnIndex==0)
						{//商品编码
                            if (dataGridViewEx2[1, rowIndex].Value != null && dataGridViewEx2[1, rowIndex].Value.ToString() != "")
                            {
                                dataGridViewEx2.CurrentCell = dataGridViewEx2.Rows[rowIndex].Cells[3];
                            }
                            else
                            {
                                DataGridViewEditButton_Click(rowIndex, dataGridViewEx2[0, rowIndex].Value.ToString(), null);
                            }
						}
                        else if (columnIndex == 3)
                        {//单位
                            dataGridViewEx2.CurrentCell = dataGridViewEx2.Rows[rowIndex].Cells[4];
                        }
                        else if (columnIndex == 4)
                        {//数量
                            dataGridViewEx2.CurrentCell = dataGridViewEx2.Rows[rowIndex].Cells[6];
                        }
                        else if (columnIndex == 6)
                        {//单价
                            dataGridViewEx2.CurrentCell = dataGridViewEx2.Rows[rowIndex].Cells[8];
                        }
                        else if (columnIndex == 8)
                        {
                            dataGridViewEx2.CurrentCell = dataGridViewEx2.Rows[rowIndex].Cells[10];
                        }
                        else if (columnIndex == 10)
                        {
                            // On the last row, Return in column 10 leaves the current cell where
                            // it is.
                            if (rowIndex < dataGridViewEx2.RowCount - 1)
                            {
                                dataGridViewEx2.CurrentCell = dataGridViewEx2.Rows[rowIndex + 1].Cells[0];
                            }
                        }
					}
					return true;
				}
			}
			catch{}

			return base.ProcessCmdKey (ref msg, keyData);//基类处理
		}
		#endregion

		private void dataGridViewEx2_MouseLeave(object sender, System.EventArgs e)
		{
			m_dataGridViewFocused=false;
		}

		private void dataGridViewEx2_MouseEnter(object sender, System.EventArgs e)
		{
			m_dataGridViewFocused=true;
		}

		/// <summary>
		/// Each change of the supplier ID, including each typed character, queries PURI01 and
		/// refreshes textBox2.
		/// </summary>
		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
			GetSupplierInfo(textBox1.Text);
		}

	

		/// <summary>
		/// Doubles single quotes so a value can sit inside a '...' SQL literal; "O'Neil" becomes
		/// "O''Neil". A null value becomes "".
		/// </summary>
		private static string SqlText(string value)
		{
			return (value==null)?"":value.Replace("'","''");
		}

		/// <summary>
		/// Returns MD002 from ADMI03 for the given ID, or "" when there is no row.
		/// </summary>
		private string GetPersionName(string Id)
		{
			string strSQL=string.Format("select MD002 from ADMI03 where MD001='{0}'",SqlText(Id));
			DataSet ds=m_context.m_IDataBase.GetDataSet(strSQL);
			string strPerson="";
			if(ds!=null&&ds.Tables[0].Rows.Count>0)
			{
				strPerson=ds.Tables[0].Rows[0][0].ToString();
				ds.Dispose();
				ds=null;
			}
			return strPerson;
		}


		/// <summary>
		/// Posts (bAdd true) or reverses (bAdd false) every line of receipt strID inside
		/// transaction TransID. It reads the PURI10 lines in TH002 order, joined to INVI15 by
		/// product code. For each line it adjusts INVI99, the linked PURI08 order line and INVI15;
		/// after the loop it adjusts the supplier in PURI01. It returns 1 on success and 0 on a
		/// null result, any update touching no rows, or any exception. The caller is left to roll
		/// back. TotalMoneys receives the sum of the line amounts TH008.
		/// </summary>
		private int VerifyData(string strID,int TransID,bool bAdd,ref double TotalMoneys)
		{
			int nRet=0;
			try
			{
				TotalMoneys=0;

				string strSQL=string.Format("select TH003,MB002,MB003,TH004,TH005,TH006,TH007,TH008,TH010,MB013," +
					"TH011,TH012,TH013,MB005,MB006,MB007,MB008,TH023,TH025 FROM PURI10 LEFT JOIN INVI15 ON PURI10.TH003 = INVI15.MB001 " +
					"where TH001='{0}' order by TH002 asc",SqlText(strID));
				
				DataSet ds=m_context.m_IDataBase.GetDataSet(strSQL,TransID);
				if(ds==null)
				{
					return 0;
				}

				int iCount=ds.Tables[0].Rows.Count;
				int nPackFlag=0;
				int number=0;
				int nPackSize=0;
				double dPrice=0;
				string strPackage="";
				string strNowTime=string.Format("{0:0000}-{1:00}-{2:00}",DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day);//系统时间
				string MC001="";
				for(int i=0;i<iCount;i++)
				{
					MC001=ds.Tables[0].Rows[i][0].ToString();//商品编码
					string MC002=ds.Tables[0].Rows[i][1].ToString();
					string MC003=ds.Tables[0].Rows[i][2].ToString();//商品名称
					string MC005=ds.Tables[0].Rows[i][3].ToString();//单位
					string MC005_1=ds.Tables[0].Rows[i][4].ToString();
					string MC006=ds.Tables[0].Rows[i][5].ToString();
					string MC007=ds.Tables[0].Rows[i][6].ToString();
					string MC008=ds.Tables[0].Rows[i][7].ToString();
					string MC009=ds.Tables[0].Rows[i][8].ToString();
					string MC010=ds.Tables[0].Rows[i][9].ToString();
					string package=ds.Tables[0].Rows[i][10].ToString();//包装单位
					string strOrderID=ds.Tables[0].Rows[i][11].ToString();//订单号
					string strOrderItem=ds.Tables[0].Rows[i][12].ToString();//明细编号

					string strMB005=ds.Tables[0].Rows[i][13].ToString();
					string strMB006=ds.Tables[0].Rows[i][14].ToString();


					string strMB007=ds.Tables[0].Rows[i][15].ToString();
					string strMB008=ds.Tables[0].Rows[i][16].ToString();//大包数
					string strMB029=ds.Tables[0].Rows[i][17].ToString();
					string strMB021=ds.Tables[0].Rows[i][18].ToString();

					strPackage=MC005;
					// A line whose product is missing from INVI15 gives empty strings for the
					// joined columns. int.Parse rejects those, so the catch makes the whole call
					// return 0.
					nPackFlag=int.Parse(strMB006,System.Globalization.NumberStyles.Number);
					number=int.Parse(MC005_1,System.Globalization.NumberStyles.Number);
					nPackSize=int.Parse(strMB008,System.Globalization.NumberStyles.Number);
					dPrice=double.Parse(MC007,System.Globalization.NumberStyles.Number);
					// When the line's unit equals MB005 and MB006 is "1", the quantity is
					// multiplied by the pack size and the INVI99 key uses MB007: 3 with MB008 12
					// gives 36. Otherwise the price is multiplied by the pack size instead: 2.5
					// with pack size 12 gives 30.
					if(strMB005==MC005&&strMB006=="1")
					{//大包装 
						number=number*nPackSize;//计算基本单位的数量
						strPackage=strMB007;//大包装单位名称
					}
					else
					{//基本单位
						dPrice=dPrice*nPackSize;//计算大包装的单价存入数据库
					}

					//修改进销存报表数据表统计数据
					string strSQLUpdate="";
					if(MC008=="")MC008="0";
					TotalMoneys+=double.Parse(MC008,System.Globalization.NumberStyles.Number);
					// The INVI99 row is matched by product, TH010 and the unit label. Its MC003
					// (quantity) and MC004 (amount) move by this line, and MC006 gets today's
					// date. The row must already exist, because an update of zero rows fails the
					// call.
					if(bAdd)
					{
						strSQLUpdate=string.Format("update INVI99 set MC003=MC003+{0},MC004=MC004+{1},MC006='{2}' where MC001='{3}' and MC002='{4}' and MC005='{5}'",
							number,MC008,strNowTime,SqlText(MC001),SqlText(MC009),SqlText(strPackage));
					}
					else
					{
						strSQLUpdate=string.Format("update INVI99 set MC003=MC003-{0},MC004=MC004-{1},MC006='{2}' where MC001='{3}' and MC002='{4}' and MC005='{5}'",
							number,MC008,strNowTime,SqlText(MC001),SqlText(MC009),SqlText(strPackage));
					}
					if(m_context.m_IDataBase.ExecuteNonquery(strSQLUpdate,TransID)<=0)
					{
						return 0;
					}

					//检查订单数据
					if(strOrderID!="" && strOrderItem!="")
					{
						strSQLUpdate=string.Format("select count(TC008) from PURI07 where TC001='{0}' and TC008='Y'",SqlText(strOrderID));
						int nCount=m_context.m_IDataBase.GetRecordCount(strSQLUpdate,TransID);

						if(nCount<=0)
						{
							m_context.MessageBoxEx("更新已交数量失败,采购订单不存在或者未审核,采购订单号为:"+strOrderID,"","0");
							return 0;
						}

						//修改已交数量
						if(!bAdd)
							strSQLUpdate=string.Format("update PURI08 set TD006=TD006-{0} where TD001='{1}' and TD002='{2}'",number,SqlText(strOrderID),SqlText(strOrderItem));
						else
							strSQLUpdate=string.Format("update PURI08 set TD006=TD006+{0} where TD001='{1}' and TD002='{2}'",number,SqlText(strOrderID),SqlText(strOrderItem));

						if(m_context.m_IDataBase.ExecuteNonquery(strSQLUpdate,TransID)<=0)
						{
							m_context.MessageBoxEx("更新已交数量失败,采购订单号:"+strOrderID+"-"+strOrderItem,"","0");
							return 0;
						}	
					}

					//保存最新进货价
					string strSQLUpdate1="";
					// Posting writes the latest price MB017 and MB021, and adds to the running
					// totals MB027 and MB028. Gift lines (TH025 "GIFT") add only to the totals.
					// Reversal subtracts from the totals and leaves MB017 and MB021 as they are.
					if(bAdd)
					{
						strSQLUpdate1=string.Format("UPDATE INVI15 set MB017={0},MB021='{1}',MB027=MB027+{2},MB028=MB028+{3} where MB001='{4}'"
							,dPrice,SqlText(strMB029),number,MC008,SqlText(MC001));

						if(strMB021=="GIFT")//赠品
						{
							strSQLUpdate1=string.Format("UPDATE INVI15 set MB027=MB027+{0},MB028=MB028+{1} where MB001='{2}'"
								,number,MC008,SqlText(MC001));
						}
					}
					else
					{
						strSQLUpdate1=string.Format("UPDATE INVI15 set MB027=MB027-{0},MB028=MB028-{1} where MB001='{2}'"
							,number,MC008,SqlText(MC001));
					}
					if(m_context.m_IDataBase.ExecuteNonquery(strSQLUpdate1,TransID)<=0)
					{
						m_context.MessageBoxEx(MC001+"更新最新进价,最近入库日失败!","","0");
						return 0;
					}
				}

				//保存供应商最近交易日
				string strSQLupdate2="";
				// The supplier is taken from textBox1, so the header must show this receipt's
				// supplier. Its last trade date MA020 is set and MA022 moves by the summed amount.
				if(bAdd) strSQLupdate2=string.Format("UPDATE PURI01 set MA020='{0}',MA022=MA022+{1} where MA001='{2}'",string.Format("{0:0000}-{1:00}-{2:00}",DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day),TotalMoneys,SqlText(textBox1.Text));
				else strSQLupdate2=string.Format("UPDATE PURI01 set MA020='{0}',MA022=MA022-{1} where MA001='{2}'",string.Format("{0:0000}-{1:00}-{2:00}",DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day),TotalMoneys,SqlText(textBox1.Text));
						
				if(m_context.m_IDataBase.ExecuteNonquery(strSQLupdate2,TransID)<=0)
				{
					m_context.MessageBoxEx(textBox1.Text+"供应商最近交易日!,更新失败!","","0");
					return 0;
				}
				ds.Dispose();
				ds=null;
				nRet=1;
			}
			catch{}
			return nRet;
		}


		/// <summary>
		/// Returns the paid amount TG017 and sets totalMoney to TG016 for receipt strID. With
		/// several rows the last one wins, and with no rows both stay 0.
		/// </summary>
		private double IsHadPay(string strID,ref double totalMoney)
		{
			totalMoney=0;
			string strSQL=string.Format("select TG016,TG017,TG018,TG019 FROM PURI09 where TG001='{0}'",SqlText(strID));
			DataSet ds=m_context.m_IDataBase.GetDataSet(strSQL);
		
			if(ds==null)
			{
				return 0;
			}
			double finishedMoney=0;
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				string strMoney=ds.Tables[0].Rows[i][0].ToString();
				string strPayMoney=ds.Tables[0].Rows[i][1].ToString();
				try
				{
					finishedMoney=double.Parse(strPayMoney,System.Globalization.NumberStyles.Number);
					totalMoney=double.Parse(strMoney,System.Globalization.NumberStyles.Number);
				}
				catch{}
			}
			return finishedMoney;
		}


		/// <summary>
		/// Scans the receipt's PURI10 lines in order. The first line with TH006 above zero returns
		/// 1, and a line with TH018 "Y" returns 2; otherwise it returns 0. Verity treats 1 as an
		/// existing return and 2 as paid.
		/// </summary>
		private int IsHadPurGoodsReturn(string strID)
		{
			string strSQL=string.Format("select TH006,TH018 FROM PURI10 where TH001='{0}'",SqlText(strID));
			DataSet ds=m_context.m_IDataBase.GetDataSet(strSQL);
		
			if(ds==null)
			{
				return 0;
			}
			int isReturn=0;
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				string strNumber=ds.Tables[0].Rows[i][0].ToString();
				string strFinish=ds.Tables[0].Rows[i][1].ToString();
				try
				{
					isReturn=int.Parse(strNumber,System.Globalization.NumberStyles.Number);
				}
				catch{}
				if(isReturn>0)
				{
					return 1;
				}
				if(strFinish=="Y") return 2;
			}
			return 0;
		}
		/// <summary>
		/// type 0 approves (TG008 "Y"), 1 cancels approval ("N") and 2 voids ("V"). For a void,
		/// TG015 keeps the approval value currently in list column 8. Stock is reversed only when
		/// the voided receipt was approved. It returns true only after a commit.
		/// </summary>
		private bool Verity(string strID,int type,int rowIndex)
		{
			if(strID=="") return false;
			string  status="";
			string verityStatus="";
			if(type==0)
			{
				verityStatus="Y";
				status=verityStatus;
			}
			else if(type==1)
			{
				verityStatus="N";
				status=verityStatus;
			}
			else if(type==2)
			{
				verityStatus="V";
				status=dataGridViewEx1[8,rowIndex].Value.ToString();
			}
			string strNowTime=string.Format("{0:0000}-{1:00}-{2:00}",DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day);//系统时间

			if(type==1)
			{
				switch(IsHadPurGoodsReturn(strID))
				{
					case 1:
					{
						m_context.MessageBoxEx("该订单已经存在退货,不能撤销审核","","0");
						return false;
					}
					case 2:
					{
						m_context.MessageBoxEx("该订单已经付款,不能撤销审核","","0");
						return false;
					}
					
				}
			}
			if(type==2)
			{
				switch(IsHadPurGoodsReturn(strID))
				{
					case 1:
					{
						m_context.MessageBoxEx("该订单已经存在退货,不能作废单据","","0");
						return false;
					}
					case 2:
					{
						m_context.MessageBoxEx("该订单已经付款,不能作废单据","","0");
						return false;
					}
					
				}
			}
			// Approval first runs APTI99 through InvPlugin in mode 1, outside the transaction.
			if(type==0)m_context.evExcutePluginEx("InvPlugin","APTI99",1,"","","","","","","","");
			int TransID=m_context.m_IDataBase.TransBegin();

			// nRet starts at 1, so voiding an unapproved receipt skips VerifyData and still
			// updates the header, with TG016 written as 0.
			int nRet=1;
			double totalMoney=0;
			if(type==0)
			{
				nRet=VerifyData(strID,TransID,true,ref totalMoney);
			}
			else if(type==1)
			{
				nRet=VerifyData(strID,TransID,false,ref totalMoney);
			}
			else if(type==2)
			{
				if(dataGridViewEx1[8,rowIndex].Value.ToString()=="Y")
				nRet=VerifyData(strID,TransID,false,ref totalMoney);
			}

			string strSQL=string.Format("UPDATE PURI09 set TG008='{0}',TG010='{1}',TG011='{2}',TG015='{3}',TG016={4} where TG001='{5}'"
				,verityStatus,SqlText(m_context.ErpUserID),strNowTime,SqlText(status),totalMoney,SqlText(strID));
			if(nRet>0 && m_context.m_IDataBase.ExecuteNonquery(strSQL,TransID)>0)
			{

				// After the header update, each order referenced by the receipt is flagged TD011
				// 'Y' when its delivered TD006 has reached the ordered TD005, and 'N' otherwise.
				// The results of these two updates are not checked.
				strSQL="update PURI08 set TD011='Y' where TD001 IN (select TH012 from PURI10 where TH001=@p0) AND TD005<=TD006";
				m_context.m_IDataBase.ExecuteNonquery(strSQL,TransID,strID);

				strSQL="update PURI08 set TD011='N' where TD001 IN (select TH012 from PURI10 where TH001=@p0) AND TD005>TD006";
				m_context.m_IDataBase.ExecuteNonquery(strSQL,TransID,strID);

				m_context.m_IDataBase.TransCommit(TransID);

				ShowVerifyInfo(verityStatus,"N");
				textBox4.Text=GetPersionName(m_context.ErpUserID);
				textBox5.Text=strNowTime;
				// Mirrors the new status, approver name and date into columns 8 to 10 of the list
				// row given by rowIndex.
				dataGridViewEx1[8,rowIndex].Value=verityStatus;
				dataGridViewEx1[9,rowIndex].Value=textBox4.Text;
				dataGridViewEx1[10,rowIndex].Value=strNowTime;
				if(type==0)
				{
					SetToolTip(toolStrip1, "单据审核后将不能进行修改和删除.\r\n如果需要修改必须先撤销审核!\r\n\r\n审核单据后相应入库的商品库存将会增加.", "审核成功!", UILibrary.BalloonToolTip.BalloonAlignment.BottomLeft);
					ShowToolTip(8000,true);
				}
				else if(type==1)
				{
					SetToolTip(toolStrip1, "单据撤销审核后相应入库的商品库存将会减少.", "撤销审核成功!    ", UILibrary.BalloonToolTip.BalloonAlignment.BottomLeft);
					ShowToolTip(8000,true);
				}
				else if(type==2)
				{
					// This update runs after the commit and without TransID, so its outcome does
					// not change the returned value.
					strSQL=string.Format("update PURI010 set TD024='Y' where TD001='{0}'",SqlText(strID));
					m_context.m_IDataBase.ExecuteNonquery(strSQL);
					
					SetToolTip(toolStrip1, "单据作废后将永久不能使用,如果是误操作请和客服联系!\r\n\r\n作废单据后,如作废之前单据已经审核,则相应的商品库存将会减少.", "已作废成功!    ", UILibrary.BalloonToolTip.BalloonAlignment.BottomLeft);
					ShowToolTip(8000,true);
				}




				return true;
			}
			else
			{
				m_context.m_IDataBase.TransRollback(TransID);
				m_context.MessageBoxEx("操作失败!\r\n"+m_context.m_IDataBase.GetLastError(),"","0");
			}

			return false;
		}


		/// <summary>
		/// Needs a receipt number and the approval permission. After a successful approval it hides
		/// the tooltip and opens payment, when m_bPayWhenVerify and the payment permission are both
		/// set.
		/// </summary>
		private void btnVerify_Click(object sender, System.EventArgs e)
		{
			if(textBox0.Text=="") return ;
			if(q_table.enable_verify==false)
			{
				m_context.MessageBoxEx("您没有审核的权限!","","0");
				return ;
			}
			int rowIndex=dataGridViewEx1.CurrentRow.Index;
			if(Verity(textBox0.Text,0,rowIndex))
			{
				if(m_bPayWhenVerify&&q_table.enable_payment)
				{
					HideToolTip();
					OnPay(rowIndex);
				}
			}
		}

		private void btnVerifyCancel_Click(object sender, System.EventArgs e)
		{
			if(textBox0.Text=="") return ;
			if(q_table.enable_verifyCancel==false)
			{
				m_context.MessageBoxEx("您没有撤销审核的权限!","","0");
				return ;
			}
			double nFinish=0;
			double nMoney=0;
			// Any non-zero paid amount blocks cancelling; for example, total 500.00 with 200.00
			// paid shows both figures and stops.
			nFinish=IsHadPay(textBox0.Text,ref nMoney);
			if(nFinish!=0)
			{
				string strMessage=string.Format("该入库单已经存在付款,不允许撤销审核!\r\n\r\n<< 订单总金额:{0:f2}  已付款金额:{1:f2} >>",nMoney,nFinish);
				m_context.MessageBoxEx(strMessage,"","0");
				return ;
			}

			int rowIndex=dataGridViewEx1.CurrentRow.Index;
			Verity(textBox0.Text,1,rowIndex);
		}

		/// <summary>
		/// Voiding is blocked when any amount is paid, and it runs only after the user answers Yes
		/// to the confirmation.
		/// </summary>
		private void btnFreeze_Click(object sender, System.EventArgs e)
		{
			if(textBox0.Text=="") return ;
			if(q_table.enable_freeze==false)
			{
				m_context.MessageBoxEx("您没有作废的权限!","","0");
				return ;
			}

			double nFinish=0;
			double nMoney=0;
			nFinish=IsHadPay(textBox0.Text,ref nMoney);
			if(nFinish!=0)
			{
				string strMessage=string.Format("该入库单已经存在付款,不允许作废单据!\r\n\r\n<<订单总金额:{0:f2}  已付款金额: {1:f2} >>",nMoney,nFinish);
				m_context.MessageBoxEx(strMessage,"","0");
				return ;
			}

			string strQ=string.Format("作废是个很严肃的问题,订单作废后将无法恢复!\r\n\r\n你确定要作废订单( {0} )吗?",textBox0.Text);
			if(m_context.MessageBoxEx(strQ,"警告!","2")==DialogResult.Yes)
			{
				int rowIndex=dataGridViewEx1.CurrentRow.Index;
				Verity(textBox0.Text,2,rowIndex);
			}
		}


		#region 打印
		/// <summary>
		/// Calls PrintPlugin with PRINT_PREVIEW or PRINT_ONLY for form "PURI09" and the given
		/// document ID. The returned result is not used.
		/// </summary>
		private void OnPrint(string strCopID,bool bPreview,int SelectPrintDialog)
		{
			string whichForm="PURI09";
			string show_dialog=bPreview?"PRINT_PREVIEW":"PRINT_ONLY";

			IPluginReturn ret=m_context.evExcutePluginEx("PrintPlugin",show_dialog,SelectPrintDialog,whichForm,strCopID,"2","","","","","");
			if(ret!=null)
			{
				if(ret.ResultOK)
				{
				}
			}
		}
		#endregion
	}
}
