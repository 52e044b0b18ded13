/*
 * Dispatches each sales request by context.FormIndex. The document windows COPI01, COPI14, COPI07,
 * COPI09, COPI11, COPI03, COPI05 and COPI04 are each built on first request and kept in a field.
 * Every later request gives that form the current context, reloads it only when it is not visible,
 * then restores and raises it through Win32 calls. SPL01 and COPI20 are modal dialogs whose
 * DialogResult.Yes becomes ResultOK. The two _QUERY requests open a fresh modal form on the
 * document ID passed in TransString1 and dispose it afterwards. InitQTable is a static helper that
 * fills a Q_table with the operator's rights on a window class.
 */
using System;
using System.Windows.Forms;
using ERP.Plugins;
using UILibrary.Win32;

namespace DalveRa
{
    /// <summary>
    /// The sales plugin. Keeps one instance of each non-modal sales window so that a repeated
    /// request reuses the open window; dialogs are created anew on every call.
    /// </summary>
    public class CopPlugin : IPlugin
    {
        /// <summary>
        /// Each of these fields stays null until its FormIndex is first requested, then holds that
        /// form; no code in this class sets one back to null.
        /// </summary>
        private COPI01 frmCopi01 = null;
        private COPI14 frmCopi14 = null;
        private COPI07 frmCopi07 = null;
        private COPI09 frmCopi09 = null;
        private COPI11 frmCopi11 = null;
        private COPI03 frmCopi03 = null;
        private COPI05 frmCopi05 = null;
        private COPI04 frmCopi04 = null;

        public CopPlugin() { }

        /// <summary>
        /// The order matters: SW_SHOW shows a window in its current state, so a minimized window is
        /// restored first, then shown, raised in the Z order and given the foreground.
        /// </summary>
        private void ShowWindow(IntPtr hWnd)
        {
            if (Api.IsIconic(hWnd))
            {
                Api.ShowWindow(hWnd, Api.SW_RESTORE);
            }
            Api.ShowWindow(hWnd, Api.SW_SHOW);
            Api.BringWindowToTop(hWnd);
            Api.SetForegroundWindow(hWnd);
        }

        /// <summary>
        /// The operator's rights on window class strClass (evGetUserQuanXian, no message).
        /// </summary>
        internal static void InitQTable(IPluginContext context, string strClass, Q_table q_table)
        {
            // Each right is read afresh and overwrites its field, so a Q_table passed in again for
            // another class carries none of these ten values over from the first.
            q_table.enable_view = context.evGetUserQuanXian(strClass, "VIEW", false);
            q_table.enable_add = context.evGetUserQuanXian(strClass, "ADD", false);
            q_table.enable_modify = context.evGetUserQuanXian(strClass, "MODIFY", false);
            q_table.enable_delete = context.evGetUserQuanXian(strClass, "DELETE", false);
            q_table.enable_print = context.evGetUserQuanXian(strClass, "PRINT", false);
            q_table.enable_verify = context.evGetUserQuanXian(strClass, "VERIFY", false);
            q_table.enable_verifyCancel = context.evGetUserQuanXian(strClass, "VERIFYCANCEL", false);
            q_table.enable_freeze = context.evGetUserQuanXian(strClass, "FREEZE", false);
            q_table.enable_payment = context.evGetUserQuanXian(strClass, "PAYMENT", false);
            q_table.enable_gift = context.evGetUserQuanXian(strClass, "GIFT", false);
        }

        #region IPlugin 成员

        /// <summary>
        /// A FormIndex that matches no case returns the new IPluginReturn unchanged; only SPL01
        /// sets ResultString1, and only SPL01 and COPI20 set ResultOK.
        /// </summary>
        public IPluginReturn PerformAction(IPluginContext context)
        {
            IPluginReturn returnValue = new IPluginReturn();
            switch (context.FormIndex)
            {
                case "SPL01":
                    frmSelectCustom frmSelectCustom = new frmSelectCustom(context);
                    // TransString1 holds the text typed so far; it seeds the search box before
                    // LoadData(0) fills the list, and ShowDialog blocks until the dialog closes.
                    frmSelectCustom.textBox1.Text = context.TransString1;
                    frmSelectCustom.LoadData(0);
                    frmSelectCustom.ShowDialog();
                    // Only DialogResult.Yes counts as a pick; m_TextSelect is returned with any
                    // result, and CopBill.SelectCustom checks ResultOK before using it.
                    returnValue.ResultOK = frmSelectCustom.DialogResult == DialogResult.Yes;
                    returnValue.ResultString1 = frmSelectCustom.m_TextSelect;
                    break;
                case "COPI09":
                    if (frmCopi09 == null)
                    {
                        frmCopi09 = new COPI09(context);
                    }
                    // The context is replaced on every call, even for a cached form, so the form
                    // works with the caller's current context rather than the one it was built
                    // with.
                    frmCopi09.m_context = context;
                    // The trial period: once it is over the delivery notes stay closed.
                    int nOverTimer = frmCopi09.IsOverTimer();
                    // IsOverTimer returning 1 stops here without showing the window; 2 shows a
                    // warning and falls through to open it; any other value opens it with no
                    // message.
                    if (nOverTimer == 1)
                    {
                        context.MessageBoxEx("软件试用期已过,不能再使用销售出库单!", "提示", "0");
                        break;
                    }
                    if (nOverTimer == 2)
                    {
                        context.MessageBoxEx("软件试用期即将结束!", "提示", "0");
                    }
                    // A form that is not visible is reloaded with an empty ID; a visible one keeps
                    // its current document and edits and is only brought forward.
                    if (!frmCopi09.Visible)
                    {
                        frmCopi09.LoadData("");
                    }
                    ShowWindow(frmCopi09.Handle);
                    // ShowHelpInfo runs on every request after the window is raised, not only when
                    // the data is reloaded.
                    frmCopi09.ShowHelpInfo();
                    break;
                case "COPI09_QUERY":
                    // The query gets a window of its own, so the note open in the cached window
                    // (perhaps being edited) stays as it is.
                    COPI09 frmQuery09 = new COPI09(context);
                    // Only a result of 1 blocks the query; the near-expiry warning of the COPI09
                    // case is not shown here. The new form is disposed on both exit paths.
                    if (frmQuery09.IsOverTimer() == 1)
                    {
                        context.MessageBoxEx("软件试用期已过,不能再使用销售出库单!", "提示", "0");
                        frmQuery09.Dispose();
                        break;
                    }
                    // QueryCop loads the document named in TransString1 before the modal
                    // ShowDialog; the explicit Dispose afterwards is needed because a form shown
                    // with ShowDialog is not disposed when it closes.
                    frmQuery09.QueryCop(context.TransString1);
                    frmQuery09.ShowDialog();
                    frmQuery09.Dispose();
                    break;
                case "COPI01":
                    if (frmCopi01 == null)
                    {
                        frmCopi01 = new COPI01(context);
                    }
                    frmCopi01.m_context = context;
                    if (!frmCopi01.Visible)
                    {
                        frmCopi01.LoadData();
                    }
                    ShowWindow(frmCopi01.Handle);
                    break;
                case "COPI14":
                    if (frmCopi14 == null)
                    {
                        frmCopi14 = new COPI14(context);
                    }
                    frmCopi14.m_context = context;
                    if (!frmCopi14.Visible)
                    {
                        frmCopi14.LoadData();
                    }
                    ShowWindow(frmCopi14.Handle);
                    break;
                case "COPI07":
                    if (frmCopi07 == null)
                    {
                        frmCopi07 = new COPI07(context);
                    }
                    frmCopi07.m_context = context;
                    if (!frmCopi07.Visible)
                    {
                        frmCopi07.LoadData();
                    }
                    ShowWindow(frmCopi07.Handle);
                    break;
                case "COPI11":
                    if (frmCopi11 == null)
                    {
                        frmCopi11 = new COPI11(context);
                    }
                    frmCopi11.m_context = context;
                    if (!frmCopi11.Visible)
                    {
                        // As with COPI09, an empty ID is passed when the hidden window is
                        // reloaded.
                        frmCopi11.LoadData("");
                    }
                    ShowWindow(frmCopi11.Handle);
                    break;
                case "COPI11_QUERY":
                    // There is no trial check here; otherwise this follows the COPI09_QUERY
                    // sequence of new form, load, modal show, dispose.
                    COPI11 frmQuery11 = new COPI11(context);
                    frmQuery11.QueryCop(context.TransString1);
                    frmQuery11.ShowDialog();
                    frmQuery11.Dispose();
                    break;
                case "COPI20":
                    // A fresh dialog is built on each call and only its result is passed back:
                    // ResultOK is true for DialogResult.Yes, and ResultString1 is left untouched.
                    COPI20 frmCopi20 = new COPI20(context);
                    frmCopi20.LoadData();
                    frmCopi20.ShowDialog();
                    returnValue.ResultOK = frmCopi20.DialogResult == DialogResult.Yes;
                    break;
                case "COPI03":
                    if (frmCopi03 == null)
                    {
                        frmCopi03 = new COPI03(context);
                    }
                    frmCopi03.m_context = context;
                    if (!frmCopi03.Visible)
                    {
                        frmCopi03.LoadData();
                    }
                    ShowWindow(frmCopi03.Handle);
                    break;
                case "COPI05":
                    if (frmCopi05 == null)
                    {
                        frmCopi05 = new COPI05(context);
                    }
                    frmCopi05.m_context = context;
                    if (!frmCopi05.Visible)
                    {
                        frmCopi05.LoadData();
                    }
                    ShowWindow(frmCopi05.Handle);
                    break;
                case "COPI04":
                    if (frmCopi04 == null)
                    {
                        frmCopi04 = new COPI04(context);
                    }
                    frmCopi04.m_context = context;
                    if (!frmCopi04.Visible)
                    {
                        frmCopi04.LoadData();
                    }
                    ShowWindow(frmCopi04.Handle);
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// CopBill.SelectCustom calls evExcutePluginEx with "CopPlugin" and "SPL01"; this name and
        /// the SPL01 case above are the two ends of that call.
        /// </summary>
        public string Name
        {
            get { return "CopPlugin"; }
        }
        #endregion
    }
}
