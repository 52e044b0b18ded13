/*
 * Shows a window without minimize, maximize or close buttons while the database is upgraded from
 * the version passed in to the target version, and then writes the target version to SystemInfo.
 * The constructor fills in the label and sizes the progress bar. Load starts a one-second timer,
 * and the first tick does all the work on the UI thread. Schema changes run only when the current
 * version is below 2, and the product-unit backfill alone decides success. On failure the process
 * exits; otherwise the form closes. The other private methods compute cost totals, seed membership
 * levels and blank out NULL columns through the same plugin database interface.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;

namespace ErpKernel
{
    public class frmUpdateDatabase : UILibrary.SkinForm.VistaSkinForm
    {
        /// <summary>
        /// Plugin context that supplies the database interface (m_IDataBase), SystemClass and the
        /// message box used on failure.
        /// </summary>
        private ERP.Plugins.IPluginContext m_context;
        /// <summary>
        /// Target version, written to SystemInfo.S_0001 when the upgrade succeeds.
        /// </summary>
        private int m_iNeedVer = 0;

        /// <summary>
        /// Starting version; the schema steps in the tick handler run only when this is below 2.
        /// </summary>
        private int m_iCurVer = 0;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Timer timer1;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmUpdateDatabase(ERP.Plugins.IPluginContext context,int curVer,int toVer)
        {
            m_iCurVer = curVer;
            m_iNeedVer = toVer;
            m_context = context;
            InitializeComponent();
            pictureBoxMin.Visible=false;
            pictureBoxClose.Visible = false;
            pictureBoxMax.Visible = false;
            label1.Text = string.Format("正在升级数据库结构请稍等..(从 {0} 升级到 {1} 版本", curVer, toVer);
            // Seven matches the final value set by the tick handler, which also sets values 1 to 4
            // as the steps progress.
            progressBar1.Maximum = 7;
        }

        private void frmUpdateDatabase_Load(object sender, EventArgs e)
        {
            // The tick handler disables the timer on entry, so the upgrade runs once, about a
            // second after Load.
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            
        }

        
        /// <summary>
        /// 计算成本汇总
        /// </summary>
        private int CalcThread()
        {
            // Example: TG015=10, TG014=2, TG017=50, TG020=1, TG019=2 gives (10*2*50)/100-1-2 = 7.
            string strUpdate = "update SCOPI09 set TG016=((TG015*TG014*TG017)/100)-TG020-TG019";//第一段计算公式
            // Continuing the example with TG032=1: TG023 = 7-(2*1) = 5. This uses the TG016 just
            // written, so it must run after the first update.
            string strUpdate2 = "update SCOPI09 set TG023=TG016-(TG014*TG032)";//第二段式计算
            string strSQl = "select TG002,SUM(TG023) AS STG023,SUM(TG016) AS STG016 from SCOPI09 group by TG002";
            string strUpdateInvI999 = "";
          // All statements share one transaction. A result of -1 from any step stops the later
          // steps and leads to a rollback.
          int tranID=m_context.m_IDataBase.TransBegin();
         bool bRet=true;
       if (m_context.m_IDataBase.ExecuteNonquery(strUpdate,tranID) == -1)
       { bRet = false; }
        if (bRet)
        {
            if (m_context.m_IDataBase.ExecuteNonquery(strUpdate2, tranID) == -1)
            { bRet = false; }
        }
        if (bRet)
        {
            DataSet rSet = m_context.m_IDataBase.GetDataSet(strSQl, tranID);
            if (rSet == null) 
                return 0;
            int irow = rSet.Tables[0].Rows.Count;
            for (int i = 0; i < irow; i++)
            {
                // Writes each TG002 group's summed TG016 into MC013 and summed TG023 into MC014 of
                // the matching INVI999 row. Quotes in the key are doubled to keep the SQL literal
                // intact.
                strUpdateInvI999 = string.Format("UPDATE INVI999 set MC013={0},MC014={1} where MC001='{2}'",
                    rSet.Tables[0].Rows[i]["STG016"].ToString(), rSet.Tables[0].Rows[i]["STG023"].ToString(),
                    rSet.Tables[0].Rows[i]["TG002"].ToString().Replace("'", "''"));

                if(m_context.m_IDataBase.ExecuteNonquery(strUpdateInvI999,tranID)==-1)
                {
                    bRet = false;
                    break;
                }
            }
            rSet.Dispose();
            rSet = null;
        }

       if(bRet)
       {
                m_context.m_IDataBase.TransCommit(tranID);
        }
      else
      {
                m_context.m_IDataBase.TransRollback(tranID);
      }
       // Returns 1 after a commit and 0 after a rollback.
       return bRet?1:0;
    }

        /// <summary>
        /// Returns 1 if a CMSI03 row with MK004=3 already exists. Otherwise it replaces the table
        /// with four levels, MK004 0 to 3, each with MK002=100.
        /// </summary>
        private int UpdateVipStep()//更新到这里1.00.6.77实现会员级别数据升级
        {
            int iRet = 0;
            string strSqlHasCorrectInfo="select MK001,MK002,MK003 from CMSI03 where MK004=3";
            try
            {
                DataSet rSet = m_context.m_IDataBase.GetDataSet(strSqlHasCorrectInfo);
                if (rSet == null) 
                    return iRet;
                if (rSet.Tables[0].Rows.Count > 0)
                {
                    iRet = 1;
                }
                else
                {
                    strSqlHasCorrectInfo="delete from CMSI03";
                    int tranid = m_context.m_IDataBase.TransBegin();
                    // The delete's result is not checked; only the four inserts decide between
                    // commit and rollback.
                    int ret0=m_context.m_IDataBase.ExecuteNonquery(strSqlHasCorrectInfo, tranid);
                    strSqlHasCorrectInfo = "insert into CMSI03(MK001,MK002,MK003,MK004) VALUES('普通会员',100,'',0)";
                    int ret1 = m_context.m_IDataBase.ExecuteNonquery(strSqlHasCorrectInfo, tranid);
                    strSqlHasCorrectInfo = "insert into CMSI03(MK001,MK002,MK003,MK004) VALUES('黄金会员',100,'',1)";
                    int ret2 = m_context.m_IDataBase.ExecuteNonquery(strSqlHasCorrectInfo, tranid);
                    strSqlHasCorrectInfo = "insert into CMSI03(MK001,MK002,MK003,MK004) VALUES('白金会员',100,'',2)";
                    int ret3 = m_context.m_IDataBase.ExecuteNonquery(strSqlHasCorrectInfo, tranid);
                    strSqlHasCorrectInfo = "insert into CMSI03(MK001,MK002,MK003,MK004) VALUES('钻石会员',100,'',3)";
                    int ret4 = m_context.m_IDataBase.ExecuteNonquery(strSqlHasCorrectInfo, tranid);
                    // Each insert must report at least one affected row before the transaction is
                    // committed.
                    if (ret1 > 0 && ret2 > 0 && ret3 > 0 && ret4 > 0)
                    {
                        iRet = 1;
                        m_context.m_IDataBase.TransCommit(tranid);
                    }
                    else
                        m_context.m_IDataBase.TransRollback(tranid);
                }
            }
            catch
            {
            }
            // Any exception is swallowed, and the method returns the value of iRet at that point.
            return iRet;
        }

        private void ChangeNullToChar()
        {
            string strSql = "update INVI999 set MC017='' where MC017 Is NULL";//更改录入数据库的时候会报错违背Null主键规则
            string strSql1 = "update INVI999 set MC003='' where MC003 Is NULL";
            string strSql2 = "update INVI999 set MC004='' where MC004 Is NULL";
            string strSql3 = "update INVI999 set MC005='' where MC005 Is NULL";
            string strSql4 = "update INVI999 set MC006='' where MC006 Is NULL";
            string strSql5 = "update INVI999 set MC019='' where MC019 Is NULL";
            string strSql6 = "update INVI999 set MC021='' where MC021 Is NULL";
             // Each statement runs on its own outside a transaction, and the results are ignored.
             m_context.m_IDataBase.ExecuteNonquery(strSql);
             m_context.m_IDataBase.ExecuteNonquery(strSql1);
             m_context.m_IDataBase.ExecuteNonquery(strSql2);
             m_context.m_IDataBase.ExecuteNonquery(strSql3);
             m_context.m_IDataBase.ExecuteNonquery(strSql4);
             m_context.m_IDataBase.ExecuteNonquery(strSql5);
             m_context.m_IDataBase.ExecuteNonquery(strSql6);
        }

        /// <summary>
        /// Adds an INVI17 unit row for each INVI15 item with MB006=1 and a non-empty MB007 that has
        /// no INVI17 row with the same MN001/MN002. Example: MB013=20, MB016=8, MB008=4 gives
        /// MN005=5 and MN006=2.
        /// </summary>
        private bool UpdateProductUnits(int tranID)
        {
            //这里根据INVI15表补充数据，用于多计量单位资料
            string strSql = "insert into INVI17 select MB001 AS MN001,MB007 AS MN002,MB008 AS MN003,0 as MN004,MB013/MB008 AS MN005 ,MB016/MB008 AS MN006,MB009 AS MN007,0 AS MN008,'' AS MN009 from INVI15 where MB006=1 AND MB007<>'' AND INVI15.MB001 not in (select MN001 from INVI17 where MN001=MB001 AND MN002=MB007 )";
            int iRetCode = m_context.m_IDataBase.ExecuteNonquery(strSql, tranID);
            // Any non-negative count counts as success, so inserting zero rows is still true.
            return (iRetCode >= 0 ? true : false);
        }

        /// <summary>
        /// Returns the name of the SQL Server primary-key constraint on strTableName that includes
        /// strColumn, or an empty string if sp_pkeys returns no dataset or no matching row.
        /// </summary>
        private string GetTablePkName(string strTableName,string strColumn,int iTransID)
        {
            string strPkName = "";
            string strSqlPKeys = String.Format("exec sp_pkeys '{0}'", (strTableName ?? "").Replace("'", "''"));
            DataSet dsT = m_context.m_IDataBase.GetDataSet(strSqlPKeys, iTransID);
            if (dsT != null && dsT.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsT.Tables[0].Rows.Count; i++)
                {
                    // Both column and table must match; the first matching row wins.
                    if ((dsT.Tables[0].Rows[i]["COLUMN_NAME"].ToString() == strColumn) && (dsT.Tables[0].Rows[i]["TABLE_NAME"].ToString() == strTableName))
                    {
                        strPkName = dsT.Tables[0].Rows[i]["PK_NAME"].ToString();
                        break;
                    }
                }
            }
            if (dsT != null)
            {
                dsT.Dispose();
                dsT = null;
            }
            return strPkName;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            string strCreateTable = "Create TABLE INVI17(MN001 varchar(100),MN002 varchar(100),MN003 int ,MN004 int ,MN005 float ,MN006 float , MN007 varchar(100),MN008 int ,MN009 varchar(100))";
            string sqlUpdateVer = String.Format("Update  SystemInfo set S_0001={0} where S_CLASS='VERSION'", m_iNeedVer);
            string transpk_cmd = "Alter table COPI03  Drop Constraint PrimaryKey";//去掉主键，支持多料多批
            string strAddPLType="ALTER TABLE INVI94 ADD IB008 varchar(100)";
            string strCreateIpaTable = "CREATE TABLE ACTI08(MI001 varchar(50),MI002 varchar(50),MI003 varchar(50),MI004 float,MI005 float,MI006 varchar(50),MI007 int,MI008 varchar(50),MI009 varchar(50))";
            // Disabled first so the handler is not entered again while it runs.
            timer1.Enabled = false;
            bool bTransRet = true;
            int tranid=0,ret=0;
            if (m_iCurVer < 2)
            {
                 
                int rc=0;
                progressBar1.Value = 1;
                // This same tranid value is passed to every schema step and to the version update.
                tranid = -1;
                rc = m_context.m_IDataBase.ExecuteNonquery(strCreateTable, tranid);
                
                progressBar1.Value = 2;
                if (m_context.SystemClass>20)
                {
                    // When SystemClass is above 20, the constraint name is looked up before it is
                    // dropped. Otherwise a constraint literally named PrimaryKey is dropped.
                    string strPkName = GetTablePkName("COPI03", "MF001", tranid);
                    if (strPkName != "")//先找到主键名称然后去掉
                    {
                        // Closing brackets in the name are doubled so it stays a valid bracketed
                        // identifier.
                        string trans_cmd = "Alter table COPI03  Drop Constraint [" + strPkName.Replace("]", "]]") + "]";
                        rc = m_context.m_IDataBase.ExecuteNonquery(trans_cmd, tranid);
                    }
                    rc = 1;
                }
                else
                {
                    rc = m_context.m_IDataBase.ExecuteNonquery(transpk_cmd, tranid);
                    
                }
                // The results of the table and column changes are not checked; only
                // UpdateProductUnits can set bTransRet to false.
                rc = m_context.m_IDataBase.ExecuteNonquery(strAddPLType, tranid);
               rc = m_context.m_IDataBase.ExecuteNonquery(strCreateIpaTable, tranid);
               if (UpdateProductUnits(tranid))
               {
                   progressBar1.Value = 3;
               }
               else bTransRet = false;
            }
            // bTransRet starts true, so when m_iCurVer is 2 or more this is the only database
            // step. Its result in ret is not checked.
            if (bTransRet)
            {
                
                progressBar1.Value = 4;
                ret=m_context.m_IDataBase.ExecuteNonquery(sqlUpdateVer, tranid);
            }
            progressBar1.Value = 7;
            if (!bTransRet)
            {
                m_context.MessageBoxEx("数据升级失败!将退出程序", "提示!", "0");
                // Ends the process with code -1, so Close below is never reached after a failure.
                Environment.Exit(-1);
            }
            this.Close();
        }
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the timer and any other components that were added to the designer
            // container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUpdateDatabase));
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxMax
            // 
            this.pictureBoxMax.Location = new System.Drawing.Point(437, 0);
            // 
            // pictureBoxMin
            // 
            this.pictureBoxMin.Location = new System.Drawing.Point(410, 0);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Location = new System.Drawing.Point(463, 0);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(45, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(421, 23);
            this.label1.TabIndex = 0;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(48, 94);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(418, 23);
            this.progressBar1.TabIndex = 1;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmUpdateDatabase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(509, 193);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmUpdateDatabase";
            this.Text = "升级数据库中,请稍等";
            this.Load += new System.EventHandler(this.frmUpdateDatabase_Load);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.progressBar1, 0);
            this.Controls.SetChildIndex(this.pictureBoxClose, 0);
            this.Controls.SetChildIndex(this.pictureBoxMin, 0);
            this.Controls.SetChildIndex(this.pictureBoxMax, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


    }
}
