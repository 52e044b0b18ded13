/*
 * Provides a WinForms document form that browses and edits records kept in table PURI09, using the
 * database, user ID, system class and message boxes that the plugin context supplies. The
 * constructor stores the context, builds the controls, clears the header fields and puts the form
 * in browse state through EnableButton(false). InitQTable fills the shared q_table permission
 * flags, which handlers such as btnAdd_Click check before acting. m_oprType holds the mode: -1
 * while browsing and 0 once btnAdd_Click starts an add. OnCancel treats 0 and 1 as edit modes,
 * returns the form to browse state and resets m_oprType to -1. Closing the window hides the form
 * instead of disposing it.
 */
namespace PurPlugins
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Drawing.Imaging;
    using ERP.Plugins;
    using UILibrary.WinControls;
    using UILibrary.SkinForm;
    using UILibrary.DataGridViewEx;

    public partial class PURI09 : VistaSkinForm
    {
        private const int WM_SHOWHACKINFO = 1050;
        private const int WM_NOCONNECTKEY = 1052;
        private const int WM_SHOWTIMEOVER = 1055;
        private const int WM_SHOWTIMEOVER3 = 1056;
        private const int WM_NOCONNECTKEY3 = 1053;
        private const int WM_NEEDREINSTALL = 10890;
        private const int WM_NEEDREINSTALL2 = 10891;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem mbtnAddMenu;
        private ToolStripMenuItem mbtnQuery;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem mbtnDelete;
        private ToolStripMenuItem mbtnPrint;
        private ToolStripMenuItem mbtnPreview;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem mbtnShowToolbar;
        private ToolStripMenuItem mbtnShowStatus;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem mbtnOK;
        private ToolStripMenuItem mbtnCancel;
        private ToolStripMenuItem mbtnVerify;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem mbtnVerifyCancel;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem mbtnToExcel2003;
        private ToolStripMenuItem mbtnToExcel2007;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem mbtnExit;
        private ToolStrip toolStrip1;
        private ToolStripButton btnQuery;
        private ToolStripButton btnModify;
        private ToolStripButton btnDelete;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnPrint;
        private ToolStripButton btnFirest;
        private ToolStripButton btnNext;
        private ToolStripButton btnPre;
        private ToolStripButton btnLast;
        private ToolStripButton btnOK;
        private ToolStripButton btnCancel;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton btnVerify;
        private ToolStripButton btnFreeze;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem mbtnFreeze;
        private ToolStripButton btnRefresh;
        private ToolStripMenuItem mbtnModify;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem mbtnFirest;
        private ToolStripMenuItem mbtnPre;
        private ToolStripMenuItem mbtnNext;
        private ToolStripMenuItem mbtnLast;
        private ToolStripSeparator toolStripSeparator2;
        private TabControlEx tabControlEx1;
        private TabPage tabPage1;
        private ToolStripButton btnVerifyCancel;
        private ToolStripMenuItem mbtnRefresh;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private ToolStripStatusLabel toolStripStatusLabel4;
        private TabPage tabPage2;
        private DataGridViewEx dataGridViewEx1;
        private Label label6;
        private Label label5;
        private Label label4;
        private TextBoxEx textBox5;
        private TextBoxEx textBox4;
        private TextBoxEx textBox3;
        private ToolTip toolTip1;
        private PictureBox picVerify;
        private Button button1;
        private Label label2;
        private Label label1;
        private Label label3;
        private DateTimePickerEx dateTimePicker1;
        private TextBoxEx textBox0;
        private TextBoxEx textBox2;
        private TextBoxEx textBox1;
        private Label label26;
        private ComboBoxEx comboBoxEx2;
        private DataGridViewEx dataGridViewEx2;
        private Label label8;
        private Label label7;
        private TextBoxEx textBox7;
        private TextBoxEx textBox6;
        private Label label9;
        private ComboBoxEx comboBoxEx1;
        private Label label10;
        private TextBoxEx textBox8;
        private Label label11;
        private TextBoxEx textBox9;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripDropDownButton btnAddMenu;
        private ToolStripMenuItem btnAdd;
        private ToolStripMenuItem btnAddFromPur;
        private ToolStripMenuItem mbtnAdd;
        private ToolStripMenuItem mbtnAddFromPur;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem btnIsGiftGoods;
        private ToolStripMenuItem btnIsNotGiftGoods;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem btnDeleteRow;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem btnAddFromTempl;
        private ToolStripMenuItem mbtnPayWhenVerify;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripButton btnPayment;
        private PictureBox picPayOK;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column22;
        private DataGridViewTextBoxColumn Column21;
        private DataGridViewTextBoxColumn Column9;
        private DataGridViewTextBoxColumn Column10;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column8;
        private DataGridViewTextBoxColumn Column23;
        private DataGridViewTextBoxColumn Column24;
        private DataGridViewTextBoxColumn Column28;
        private DataGridViewTextBoxColumn Column29;
        private DataGridViewTextBoxColumn Column30;
        private DataGridViewEditButtonColumn Column5;
        private DataGridViewTextBoxColumn Column25;
        private DataGridViewTextBoxColumn Column16;
        private DataGridViewComboBoxColumn Column19;
        private DataGridViewNumTextBoxColumn Column12;
        private DataGridViewTextBoxColumn Column13;
        private DataGridViewNumTextBoxColumn Column17;
        private DataGridViewNumTextBoxColumn Column14;
        private DataGridViewComboBoxColumn Column11;
        private DataGridViewNumTextBoxColumn Column18;
        private DataGridViewTextBoxColumn Column20;
        private DataGridViewTextBoxColumn Column26;
        private DataGridViewNumTextBoxColumn Column27;
        private DataGridViewButtonColumn Column15;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem btnViewPayInfo;
        private ToolStripMenuItem mbtnVerifyWhenSave;
        private ToolStripSeparator toolStripMenuItem5;

        /// <summary>
        /// Binds the managed method Ast_Mud to the export of the same name in WsckPlugins.dll,
        /// using ANSI strings and the Cdecl convention; strMD5 is passed by reference so the native
        /// side can hand a string back.
        /// </summary>
        [DllImport("WsckPlugins.dll", EntryPoint="Ast_Mud", SetLastError=true, CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
        public static extern int Ast_Mud(string strFilePath, ref string strMD5, string strKey);
        /// <summary>
        /// The managed name get_md5 is only an alias: EntryPoint selects the export Ast_Open in
        /// AstPlugins.dll, so renaming the C# method does not change which native function is
        /// called.
        /// </summary>
        [DllImport("AstPlugins.dll", EntryPoint="Ast_Open", SetLastError=true, CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
        public static extern int get_md5(string strFilePath, ref string strMD5, string strKey);
        /// <summary>
        /// Fixed identifier of the form; it is the same text InitQTable uses as the function key
        /// when it looks up rights in ADMI02.
        /// </summary>
        private string GetPluginName
        {
            get
            {
                return "PURI09";
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' literal in SQL built with
        /// string.Format; for example O'Neil becomes O''Neil. A null value becomes an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(object value)
        {
            return (value == null) ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Sets every q_table permission flag for the current user; it must run before any handler
        /// that checks q_table, such as btnAdd_Click.
        /// </summary>
        public void InitQTable()
        {
            // A user who holds QADMIN skips the table lookups and gets all fourteen flags set to
            // true.
            if (m_context.evGetUserQuanXian("", "QADMIN"))
            {
                q_table.enable_add = true;
                q_table.enable_modify = true;
                q_table.enable_delete = true;
                q_table.enable_print = true;
                q_table.enable_verify = true;
                q_table.enable_verifyCancel = true;
                q_table.enable_freeze = true;
                q_table.enable_view_price = true;
                q_table.enable_view = true;
                q_table.enable_payment = true;
                q_table.enable_gift = true;
                q_table.enable_lowercost = true;
                q_table.enable_lowerprices = true;
                q_table.enable_viewprices = true;
            }
            else
            {
                string strFuncAccess = "PURI09";
                // strFuncAccess is a constant and is not escaped; only the user ID comes from
                // outside. Rows with MF003=0 hold the user's master switch for this function, and
                // MF005 is its value.
                string cmdText = string.Format("select MF005 from ADMI02 where MF001='{0}' AND MF002='{1}' AND MF003=0", EscapeSqlLiteral(m_context.ErpUserID), strFuncAccess);
                // All flags start out false, so any action the later rows never mention stays
                // denied. enable_view_price is never set by the loop below, so it stays false for
                // every user who is not an admin.
                this.q_table.enable_add = false;
                this.q_table.enable_modify = false;
                this.q_table.enable_delete = false;
                this.q_table.enable_print = false;
                this.q_table.enable_verify = false;
                this.q_table.enable_verifyCancel = false;
                this.q_table.enable_freeze = false;
                this.q_table.enable_view_price = false;
                this.q_table.enable_view = false;
                this.q_table.enable_payment = false;
                this.q_table.enable_gift = false;
                this.q_table.enable_lowercost = false;
                this.q_table.enable_lowerprices = false;
                this.q_table.enable_viewprices = false;
                DataSet sourceData = m_context.m_IDataBase.GetDataSet(cmdText);
                // Nothing more happens when the query fails, returns no row, or the master switch
                // reads "0"; the user then keeps every flag false. The || chain stops before
                // Tables[0] is read on a null result.
                if ((sourceData == null) || ((sourceData.Tables[0].Rows.Count == 0) || (sourceData.Tables[0].Rows[0][0].ToString() == "0")))
                {
                }
                else
                {
                    // The first result is released here because the variable is reused for the
                    // second query.
                    if (sourceData != null)
                    {
                        sourceData.Dispose();
                        sourceData = null;
                    }
                    string strUserSetting = "";
                    string strAction = "";
                    string strDefaultSetting = "";
                    // The LEFT JOIN keeps every ADMI00 row (MJ002 holds the action name, MJ004 its
                    // default) and attaches MF005 only where ADMI02 holds an MF003=1 override for
                    // this user and function. When there is no override, MF005 is DBNull, and its
                    // ToString() gives "", which sends that row to the default branch below.
                    cmdText = string.Format("SELECT MF005,MJ002,MJ004  FROM ADMI00 LEFT JOIN ADMI02 ON (ADMI02.MF004=ADMI00.MJ002 AND MF003=1 AND MF001='{0}'AND MF002='{1}')", EscapeSqlLiteral(m_context.ErpUserID), strFuncAccess);
                    sourceData = m_context.m_IDataBase.GetDataSet(cmdText);
                    if (sourceData != null)
                    {
                        // Each row decides one flag. If two rows name the same action, the later
                        // one overwrites the earlier one.
                        for (int i = 0; i < sourceData.Tables[0].Rows.Count; i++)
                        {
                            strUserSetting = sourceData.Tables[0].Rows[i][0].ToString();
                            strAction = sourceData.Tables[0].Rows[i][1].ToString();
                            strDefaultSetting = sourceData.Tables[0].Rows[i][2].ToString();
                            // Upper-casing the action name makes the matches below
                            // case-insensitive, so "verify" and "VERIFY" set the same flag.
                            strAction = strAction.ToUpper();
                            if (strAction == "VIEW")
                            {
                                // An empty override falls back to the default. In both cases only
                                // the text "1" grants the right. Example: MF005 empty and MJ004
                                // "1" gives enable_view = true, while MF005 "0" and MJ004 "1"
                                // gives false, because the override wins.
                                if ((strUserSetting == "") || (strUserSetting == null))
                                {
                                    this.q_table.enable_view = (strDefaultSetting == "1") ? true : false;
                                    continue;
                                }
                                this.q_table.enable_view = (strUserSetting == "1") ? true : false;
                                continue;
                            }
                            if (strAction == "ADD")
                            {
                                if ((strUserSetting == "") || (strUserSetting == null))
                                {
                                    this.q_table.enable_add = (strDefaultSetting == "1") ? true : false;
                                    continue;
                                }
                                this.q_table.enable_add = (strUserSetting == "1") ? true : false;
                                continue;
                            }
                            if (strAction == "MODIFY")
                            {
                                if ((strUserSetting == "") || (strUserSetting == null))
                                {
                                    this.q_table.enable_modify = (strDefaultSetting == "1") ? true : false;
                                    continue;
                                }
                                this.q_table.enable_modify = (strUserSetting == "1") ? true : false;
                                continue;
                            }
                            if (strAction == "DELETE")
                            {
                                if ((strUserSetting == "") || (strUserSetting == null))
                                {
                                    this.q_table.enable_delete = (strDefaultSetting == "1") ? true : false;
                                    continue;
                                }
                                this.q_table.enable_delete = (strUserSetting == "1") ? true : false;
                                continue;
                            }
                            if (strAction == "PRINT")
                            {
                                if ((strUserSetting == "") || (strUserSetting == null))
                                {
                                    this.q_table.enable_print = (strDefaultSetting == "1") ? true : false;
                                    continue;
                                }
                                this.q_table.enable_print = (strUserSetting == "1") ? true : false;
                                continue;
                            }
                            if (strAction == "VERIFY")
                            {
                                if ((strUserSetting == "") || (strUserSetting == null))
                                {
                                    this.q_table.enable_verify = (strDefaultSetting == "1") ? true : false;
                                    continue;
                                }
                                this.q_table.enable_verify = (strUserSetting == "1") ? true : false;
                                continue;
                            }
                            if (strAction == "VERIFYCANCEL")
                            {
                                if ((strUserSetting == "") || (strUserSetting == null))
                                {
                                    this.q_table.enable_verifyCancel = (strDefaultSetting == "1") ? true : false;
                                    continue;
                                }
                                this.q_table.enable_verifyCancel = (strUserSetting == "1") ? true : false;
                                continue;
                            }
                            if (strAction == "FREEZE")
                            {
                                if ((strUserSetting == "") || (strUserSetting == null))
                                {
                                    this.q_table.enable_freeze = (strDefaultSetting == "1") ? true : false;
                                    continue;
                                }
                                this.q_table.enable_freeze = (strUserSetting == "1") ? true : false;
                                continue;
                            }

                            // From here the branches form an else-if chain instead of ending in
                            // continue. The effect is the same, because nothing follows the chain
                            // inside the loop.
                            if (strAction == "PAYMENT")
                            {
                                if ((strUserSetting == "") || (strUserSetting == null))
                                {
                                    this.q_table.enable_payment = (strDefaultSetting == "1") ? true : false;
                                    continue;
                                }
                                this.q_table.enable_payment = (strUserSetting == "1") ? true : false;
                            }
                            else if (strAction == "GIFT")
                            {
                                if ((strUserSetting == "") || (strUserSetting == null))
                                {
                                    this.q_table.enable_gift = (strDefaultSetting == "1") ? true : false;
                                    continue;
                                }
                                this.q_table.enable_gift = (strUserSetting == "1") ? true : false;
                            }
                            else if (strAction == "LOWERCOST")
                            {
                                if ((strUserSetting == "") || (strUserSetting == null))
                                {
                                    this.q_table.enable_lowercost = (strDefaultSetting == "1") ? true : false;
                                    continue;
                                }
                                this.q_table.enable_lowercost = (strUserSetting == "1") ? true : false;
                            }
                            else if (strAction == "LOWPRICES")
                            {
                                if ((strUserSetting == "") || (strUserSetting == null))
                                {
                                    this.q_table.enable_lowerprices = (strDefaultSetting == "1") ? true : false;
                                    continue;
                                }
                                this.q_table.enable_lowerprices = (strUserSetting == "1") ? true : false;
                            }
                            else if (strAction == "VIEWPRICES")
                            {
                                if ((strUserSetting == "") || (strUserSetting == null))
                                {
                                    this.q_table.enable_viewprices = (strDefaultSetting == "1") ? true : false;
                                    continue;
                                }
                                this.q_table.enable_viewprices = (strUserSetting == "1") ? true : false;
                            }
                        }
                    }
                }
                // Releases whichever result is still held: the second query's result, or the first
                // when the master switch stopped the lookup.
                if (sourceData != null)
                {
                    sourceData.Dispose();
                    sourceData = null;
                }
            }
        }
        /// <summary>
        /// Host services used throughout the form: the database through m_IDataBase, ErpUserID,
        /// SystemClass, MessageBoxEx and the rights check.
        /// </summary>
        public IPluginContext m_context = null;
        /// <summary>
        /// The current mode. -1 means browsing, 0 is set by btnAdd_Click, and OnCancel also treats
        /// 1 as an edit mode whose header fields are kept on cancel.
        /// </summary>
        private int m_oprType = -1;
        private bool m_bLoading = false;
        /// <summary>
        /// Index of the row in dataGridViewEx1 that was current before an add began; OnCancel
        /// returns to it through GotoRow. It stays -1 when no row was current, and GotoRow then
        /// does nothing.
        /// </summary>
        private int m_iLastSelectRow = -1;
        private string m_strQueryNow = "";
        /// <summary>
        /// Permission flags filled by InitQTable and read by the command handlers.
        /// </summary>
        private Q_table q_table = new Q_table();
        public bool m_bPayWhenVerify = true;
        public bool m_bVerifyWhenSave = true;
        /// <summary>
        /// Lets ShowHelpInfo show its guide tip only once for each form instance.
        /// </summary>
        private bool m_bFirestRun = true;
        private frmQueryPur09 m_frmQueryPur09 = null;
        private bool m_bComboChange = false;
        private bool m_dataGridViewFocused = false;
        private bool m_bAddFromTempl = false;
        private string m_strCodingNow = "";
        private string m_strCodingIndex = "0";

        
        private IContainer components = null;

        /// <summary>
        /// The context must be stored before InitializeComponent and EnableButton run, because
        /// EnableButton reads m_context.SystemClass. ClearButtonText must come after
        /// InitializeComponent, because it touches the controls that call creates.
        /// </summary>
        public PURI09(IPluginContext context)
        {
            m_context = context;
            this.InitializeComponent();
            this.ClearButtonText();
            this.EnableButton(false);
            // For system class 11 or 22, the toolbar entry btnAddFromPur is hidden; the menu entry
            // mbtnAddFromPur is not changed here.
            if ((this.m_context.SystemClass == 11) || (this.m_context.SystemClass == 22))
            {
                this.btnAddFromPur.Visible = false;
            }
        }

        /// <summary>
        /// Shows a one-time balloon tip near the add button, placed in screen terms by adding the
        /// form's location to the toolbar's offset.
        /// </summary>
        public void ShowHelpInfo()
        {
            if (this.m_bFirestRun)
            {
                base.SetToolTip(this.toolStrip1, "    新增加资料请从这里开始.", "向导!    ", UILibrary.BalloonToolTip.BalloonAlignment.LeftTop);
                Point p = this.toolStrip1.Location;
                // Worked example: form at (100,50), toolbar at (0,24), btnAddMenu 60 wide and
                // toolbar 25 high give X = 100+0+40 = 140 and Y = 50+24+18 = 92, using integer
                // division for 75/4.
                int X = (base.Location.X + p.X) + ((this.btnAddMenu.Width * 2) / 3);
                int Y = (base.Location.Y + p.Y) + ((this.toolStrip1.Height * 3) / 4);
                base.ShowToolTip(0x4e20, X, Y);
                this.m_bFirestRun = false;
            }
        }

        /// <summary>
        /// The close is always cancelled and the form is only hidden, so the same instance and its
        /// state survive for the next time it is shown.
        /// </summary>
        private void PURI09_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            // While an edit is in progress, answering No leaves the form open and still in edit
            // mode. Any other answer runs OnCancel before the form is hidden.
            if (this.m_oprType != -1)
            {
                if (this.m_context.MessageBoxEx("当前正在编辑状态下,你是否要取消编辑后退出", "提示!", "2") == DialogResult.No)
                {
                    return;
                }
                this.OnCancel();
            }
            base.Visible = false;
        }

        /// <summary>
        /// Close still passes through PURI09_FormClosing, so the Exit menu item hides the form
        /// rather than disposing it.
        /// </summary>
        private void mbtnExit_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Shows the reinstall message and then ends the whole process with the current
        /// Environment.ExitCode, not just this form.
        /// </summary>
        private void ShowNeedReInstall()
        {
            this.m_context.MessageBoxEx("系统无法读取DLL中的必要数据，软件无法正常工作！\r\n(原因：需要系统所需要的DLL软件版本不相符，或者DLL文件被损坏! 请重新安装程序修复该错误.)", "提示", "0");
            Environment.Exit(Environment.ExitCode);
        }

        /// <summary>
        /// Switches every control between browse state (bEnable false) and edit state (bEnable
        /// true). In edit state the commands and navigation are disabled, OK and Cancel are
        /// enabled, the header fields accept input and the detail grid dataGridViewEx2 becomes
        /// editable. In browse state the reverse holds.
        /// </summary>
        private void EnableButton(bool bEnable)
        {
            this.btnAddMenu.Enabled = !bEnable;
            this.btnModify.Enabled = !bEnable;
            this.btnQuery.Enabled = !bEnable;
            this.btnPrint.Enabled = !bEnable;
            this.btnPre.Enabled = !bEnable;
            this.btnFirest.Enabled = !bEnable;
            this.btnNext.Enabled = !bEnable;
            this.btnLast.Enabled = !bEnable;
            this.btnVerify.Enabled = !bEnable;
            this.btnPayment.Enabled = !bEnable;
            this.btnVerifyCancel.Enabled = !bEnable;
            this.btnFreeze.Enabled = !bEnable;
            // The list grid is disabled while editing, so the user cannot move to another record
            // until OK or Cancel.
            this.dataGridViewEx1.Enabled = !bEnable;
            
            this.btnRefresh.Enabled = !bEnable;
            this.btnDelete.Enabled = !bEnable;
            this.btnAdd.Enabled = !bEnable;
            this.mbtnAdd.Enabled = !bEnable;
            this.btnAddMenu.Enabled = !bEnable;
            this.btnAddFromPur.Enabled = !bEnable;
            this.mbtnAddMenu.Enabled = !bEnable;
            this.mbtnAddFromPur.Enabled = !bEnable;
            this.btnOK.Enabled = bEnable;
            this.btnCancel.Enabled = bEnable;
            this.button1.Enabled = bEnable;
            this.mbtnAddMenu.Enabled = !bEnable;
            this.mbtnModify.Enabled = !bEnable;
            this.mbtnQuery.Enabled = !bEnable;
            this.mbtnPrint.Enabled = !bEnable;
            this.mbtnPreview.Enabled = !bEnable;
            this.mbtnPre.Enabled = !bEnable;
            this.mbtnFirest.Enabled = !bEnable;
            this.mbtnNext.Enabled = !bEnable;
            this.mbtnLast.Enabled = !bEnable;
            this.mbtnVerify.Enabled = !bEnable;
            this.mbtnVerifyCancel.Enabled = !bEnable;
            this.mbtnFreeze.Enabled = !bEnable;
            this.mbtnRefresh.Enabled = !bEnable;
            this.mbtnDelete.Enabled = !bEnable;
            this.mbtnOK.Enabled = bEnable;
            this.mbtnCancel.Enabled = bEnable;
            // The grid's ReadOnly state follows the mode, but the columns set below are forced
            // read-only after it in both modes, so those cells can never be typed into.
            this.dataGridViewEx2.ReadOnly = !bEnable;
            this.Column25.ReadOnly = true;
            this.Column16.ReadOnly = true;
            this.Column18.ReadOnly = true;
            this.Column13.ReadOnly = true;
           
            
            this.Column14.ReadOnly = true;
            this.Column26.ReadOnly = true;
            this.Column27.ReadOnly = true;

            // New detail lines can be added only in edit state, and the Column15 button column is
            // visible only then.
            this.dataGridViewEx2.AllowUserToAddRows = bEnable;
            this.Column15.Visible = bEnable;
            this.button1.Enabled = bEnable;
            this.comboBoxEx2.Enabled = bEnable;
            this.comboBoxEx1.Enabled = bEnable;
            this.dateTimePicker1.Enabled = bEnable;
            this.textBox0.ReadOnly = !bEnable;
            this.textBox1.ReadOnly = !bEnable;
            this.textBox3.ReadOnly = !bEnable;
            this.textBox4.ReadOnly = !bEnable;
            this.textBox3.ReadOnly = !bEnable;
            // Editable fields turn white and read-only ones light grey; in edit state textBox1 is
            // then given a yellow background on top of the white.
            Color color = Color.FromArgb(240, 240, 240);
            if (bEnable)
            {
                color = Color.FromArgb(0xff, 0xff, 0xff);
            }
            this.comboBoxEx2.BackColor = color;
            this.comboBoxEx1.BackColor = color;
            this.textBox0.BackColor = color;
            this.textBox1.BackColor = color;
            this.textBox3.BackColor = color;
            this.textBox4.BackColor = color;
            this.textBox5.BackColor = color;
            if (bEnable)
            {
                this.textBox1.BackColor = Color.FromArgb(0xff, 0xff, 0x80);
                // The row context menu is attached only while editing and detached in browse
                // state, so its row actions are reachable only during an edit.
                this.dataGridViewEx2.ContextMenuStrip = this.contextMenuStrip1;
            }
            else
            {
                this.dataGridViewEx2.ContextMenuStrip = null;
            }
         
            // Column26 and Column27 appear only for system class 12 or 0x17 (23), whatever the
            // edit state.
            if ((this.m_context.SystemClass == 12) || (this.m_context.SystemClass == 0x17))
            {
                this.Column26.Visible = true;
                this.Column27.Visible = true;
            }
            else
            {
                this.Column26.Visible = false;
                this.Column27.Visible = false;
            }
        }

        private void Q_Control()
        {
        }

        /// <summary>
        /// Resets the header fields, hides both status pictures (picVerify and picPayOK), clears
        /// the combo selection and removes every detail row in dataGridViewEx2.
        /// </summary>
        private void ClearButtonText()
        {
            this.textBox0.Text = "";
            this.textBox1.Text = "";
            this.textBox2.Text = "";
            this.textBox3.Text = "";
            this.textBox4.Text = "";
            this.textBox5.Text = "";
            this.textBox6.Text = "";
            this.textBox7.Text = "";
            this.textBox8.Text = "";
            this.textBox9.Text = "";
            this.comboBoxEx1.Text = "";
            this.comboBoxEx2.Text = "";
            this.picVerify.Visible = false;
            this.picPayOK.Visible = false;
            this.comboBoxEx2.SelectedIndex = -1;
            this.textBox0.Focus();
            this.textBox3.Text = "";
            this.dataGridViewEx2.Rows.Clear();
        }

        /// <summary>
        /// Starts an add. It refuses when enable_add is false; otherwise it switches to edit state
        /// with empty fields and today's time.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            this.HideToolTip();
            if (!this.q_table.enable_add)
            {
                this.m_context.MessageBoxEx("您没有新增的权限!", "", "0");
            }
            else
            {
                this.EnableButton(true);
                this.ClearButtonText();
                this.textBox0.Focus();
                this.ShowWorkingMode("新增");
                this.tabControlEx1.SelectTab(0);
                // The second tab is locked while adding; OnCancel unlocks it again.
                this.tabPage2.Enabled = false;
                this.tabControlEx1.Refresh();
                // Each part is zero-padded, so a time of 9 h 5 min 3 s is written as 09:05:03.
                this.dateTimePicker1.SetDateTime(string.Format("{0:0000}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}", new object[] { DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second }));
                // Column13 stays hidden for the whole add, and btnCancel_Click shows it again.
                this.Column13.Visible = false;
                // Remembers the current list row before the mode changes, so a cancel can return
                // to it.
                if (this.dataGridViewEx1.CurrentCell != null)
                {
                    this.m_iLastSelectRow = this.dataGridViewEx1.CurrentCell.RowIndex;
                }
                this.m_oprType = 0;
                this.textBox8.Text = this.GetPersionName(this.m_context.ErpUserID);
                this.GetCodingNow();
                this.textBox8.Text = this.GetPersionName(this.m_context.ErpUserID);
                this.GetCodingNow();
                // An empty result means no default supplier, and GetSupplierInfo is then not
                // called.
                string strDefaultSupp = this.GetDefaultSupplier();
                if (strDefaultSupp != "")
                {
                    this.GetSupplierInfo(strDefaultSupp);
                }
            }
        }

        /// <summary>
        /// Returns MA001 of the first PURI01 row flagged MA031=1, or "" when the query fails or
        /// finds nothing. Without ORDER BY, the database decides which row TOP 1 returns when
        /// several rows are flagged.
        /// </summary>
        private string GetDefaultSupplier()
        {
            string strSuppNo = "";
            string cmdText = "select TOP 1 MA001 from PURI01 where MA031=1";
            DataSet sourceData = this.m_context.m_IDataBase.GetDataSet(cmdText);
            if (sourceData != null)
            {
                if (sourceData.Tables[0].Rows.Count > 0)
                {
                    strSuppNo = sourceData.Tables[0].Rows[0][0].ToString();
                }
                sourceData.Dispose();
                sourceData = null;
            }
            return strSuppNo;
        }

        /// <summary>
        /// Selects the given list row, makes its first cell current and passes the index to
        /// SelectRow. An empty list clears the fields first, and an index outside 0..RowCount-1
        /// (such as -1) is ignored.
        /// </summary>
        private void GotoRow(int rowIndex)
        {
            if (this.dataGridViewEx1.Rows.Count == 0)
            {
                this.ClearButtonText();
            }
            try
            {
                if ((rowIndex >= 0) && (rowIndex < this.dataGridViewEx1.RowCount))
                {
                    this.dataGridViewEx1.Rows[rowIndex].Selected = true;
                    this.dataGridViewEx1.CurrentCell = this.dataGridViewEx1.Rows[rowIndex].Cells[0];
                    this.SelectRow(rowIndex);
                }
            }
            catch (Exception exp)
            {
                // Any exception from selecting the row is shown to the user as its full text
                // instead of being rethrown.
                this.m_context.MessageBoxEx(exp.ToString(), "", "0");
            }
        }

        /// <summary>
        /// Leaves edit mode. m_oprType is reset only at the end, because the checks above depend on
        /// its value.
        /// </summary>
        private void OnCancel()
        {
            this.EnableButton(false);
            // The fields are cleared in every mode except 1, which keeps them.
            if (this.m_oprType != 1)
            {
                this.ClearButtonText();
            }
            // After an add or in mode 1, the form returns to the row that was current before. For
            // example, an add started on row 3 is cancelled by clearing the fields and calling
            // GotoRow(3).
            if ((this.m_oprType == 0) || (this.m_oprType == 1))
            {
                this.GotoRow(this.m_iLastSelectRow);
            }
            this.ShowWorkingMode("浏览");
            this.tabPage2.Enabled = true;
            this.tabControlEx1.Refresh();
            this.m_oprType = -1;
        }

        /// <summary>
        /// Undoes the add-only state before OnCancel runs: Column13 is shown again and the template
        /// flag is cleared.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.HideToolTip();
            this.Column13.Visible = true;
            this.m_bAddFromTempl = false;
            this.OnCancel();
        }

        /// <summary>
        /// Counts PURI09 rows whose TG001 equals the given ID, with the ID escaped for the literal;
        /// any count above zero means the record exists.
        /// </summary>
        private bool IsExistRecord(string strID)
        {
            string cmdText = string.Format("select count(TG001) from PURI09 where TG001='{0}'", EscapeSqlLiteral(strID));
            return (this.m_context.m_IDataBase.GetRecordCount(cmdText) > 0);
        }
    }
}
