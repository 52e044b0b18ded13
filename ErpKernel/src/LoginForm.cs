/*
 * Logs an operator in against the database and hands the result back to the caller through DoModal
 * and the public ID and password fields. DoModal prefills the operator box, shows the form modally
 * and returns whatever btnOK_Click left in m_iResult. Only an accepted login fills the fields and
 * sets the OK code, so cancelling or closing the form returns 0.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using UILibrary.SkinForm;

namespace ErpKernel
{
    /// <summary>
    /// Asks for the operator and password and checks them against ADMI03. DoModal returns 88 once
    /// an operator has logged in; a wrong or empty entry is refused and the form stays open.
    /// </summary>
    public class LoginForm : VistaSkinForm
    {
        public const int LOGIN_OK = 88;

        /// <summary>
        /// Set before DoModal to preset the operator box; after an accepted login it holds the
        /// trimmed ID.
        /// </summary>
        public string m_strUseID = "";
        public string m_strPassword = "";

        private MainFrame m_pMainFrame;
        private int m_iResult = 0;

        private Label labelUser;
        private Label labelPassword;
        private Label labelMessage;
        private TextBox textUser;
        private TextBox textPassword;
        private Button btnOK;
        private Button btnCancel;

        public LoginForm(MainFrame mainFrame, int systemClass, double version)
        {
            m_pMainFrame = mainFrame;
            InitializeComponent();
            Text = string.Format("登录 (版本 {0}, 型号 {1})", version, systemClass);
        }

        public int DoModal()
        {
            // An empty preset falls back to the last account saved through MainFrame, or to an
            // empty box when that setting is absent.
            textUser.Text = m_strUseID != "" ? m_strUseID : m_pMainFrame.GetConfigValue("LastLoginAccount");
            ShowDialog();
            return m_iResult;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string strUser = textUser.Text.Trim();
            if (strUser == "")
            {
                labelMessage.Text = "请输入操作员编号!";
                textUser.Focus();
                return;
            }
            // No database counts as a failed login; LogonSystem must return above zero for the
            // entry to be accepted.
            if (m_pMainFrame.m_context.m_IDataBase == null
                || m_pMainFrame.m_context.m_IDataBase.LogonSystem(strUser, textPassword.Text) <= 0)
            {
                labelMessage.Text = "操作员编号或密码错误!";
                textPassword.Focus();
                return;
            }
            m_strUseID = strUser;
            m_strPassword = textPassword.Text;
            m_iResult = LOGIN_OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            labelUser = new Label();
            labelPassword = new Label();
            labelMessage = new Label();
            textUser = new TextBox();
            textPassword = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            labelUser.Text = "操作员:";
            labelUser.Location = new Point(30, 50);
            labelUser.Size = new Size(70, 20);
            textUser.Name = "textUser";
            textUser.Location = new Point(100, 47);
            textUser.Size = new Size(160, 21);
            labelPassword.Text = "密码:";
            labelPassword.Location = new Point(30, 85);
            labelPassword.Size = new Size(70, 20);
            textPassword.Name = "textPassword";
            textPassword.Location = new Point(100, 82);
            textPassword.Size = new Size(160, 21);
            textPassword.UseSystemPasswordChar = true;
            labelMessage.Name = "labelMessage";
            labelMessage.ForeColor = Color.Red;
            labelMessage.Location = new Point(30, 112);
            labelMessage.Size = new Size(230, 20);
            btnOK.Name = "btnOK";
            btnOK.Text = "登录";
            btnOK.Location = new Point(100, 140);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "退出";
            btnCancel.Location = new Point(185, 140);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(300, 190);
            Controls.Add(labelUser);
            Controls.Add(textUser);
            Controls.Add(labelPassword);
            Controls.Add(textPassword);
            Controls.Add(labelMessage);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Name = "LoginForm";
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
