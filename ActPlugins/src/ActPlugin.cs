/*
 * Opens one of several accounting forms, chosen by the string in context.FormIndex. Seven forms
 * are cached in fields and reused across calls: each call hands them the new context, reloads
 * their data only while they are hidden, and raises their window through Win32 calls. The other
 * forms are built fresh on every call and shown modally, and some copy their dialog outcome and
 * selected text back into the returned IPluginReturn. An index that matches no case opens nothing
 * and returns the result as constructed.
 */
using System;
using System.Windows.Forms;
using UILibrary.Win32;

using ERP.Plugins ;
using ActPlugins;

namespace ActPlugins
{
    public class ActPlugin : IPlugin
    {
        /// <summary>
        /// The field name differs from its type. It is served by the "INVI100" index, not
        /// "ACTI100".
        /// </summary>
        private ACTI100 m_frmInvi100 = null;
        private ACTI98 m_frmActi98 = null;
        private ACTQ02 m_frmActq02 = null;
        private ACTQ01 m_frmActq01 = null;
        private ACTI03 m_frmActi03 = null;
        private ACTI04 m_frmActi04 = null;
        private ACTI97 m_frmActi97 = null;


        public ActPlugin()
        {
        }

        /// <summary>
        /// Restores the window first when it is minimized, because SW_SHOW alone leaves an iconic
        /// window minimized. It then shows the window, raises it in the z-order and makes it the
        /// foreground window, so a form that is already open comes to the front.
        /// </summary>
        private void ShowWindow(IntPtr hWnd)
        {
            try
            {
                if (Api.IsIconic(hWnd))
                {
                    Api.ShowWindow(hWnd, (int)Win32Const.SW_RESTORE);
                }
                Api.ShowWindow(hWnd, (int)Win32Const.SW_SHOW);
                Api.BringWindowToTop(hWnd);
                Api.SetForegroundWindow(hWnd);
            }
            finally { }
        }

        /// <summary>
        /// Each case either reuses a cached form shown without blocking, or builds a new form that
        /// blocks in ShowDialog until it closes. Only the ACTI01, ACTI02 and ACTI08 cases fill in
        /// the result.
        /// </summary>
        public IPluginReturn PerformAction(IPluginContext context)
        {
            //create IPluginReturn object that will be return to calling windows
            IPluginReturn result = new IPluginReturn();

            ACTI01 frmActi01;
            ACTI02 frmActi02;
            ACTI100Q frmActi100Q;
            ACTI08 frmActi08;
            switch (context.FormIndex)
            {
                case "ACTI04":
                    // The form is created on first request only; later requests reuse the same
                    // instance and its state.
                    if (m_frmActi04 == null)
                    {
                        m_frmActi04 = new ActPlugins.ACTI04(context);
                    }
                    // Replaced on every call, so a reused form always works with the caller's
                    // latest context.
                    m_frmActi04.m_context = context;
                    // Data is reloaded only when the form is hidden; an open window keeps its
                    // current contents and is simply raised.
                    if (!m_frmActi04.Visible)
                        m_frmActi04.LoadData();
                    ShowWindow(m_frmActi04.Handle);
                    break;
                case "ACTI97":
                    if (m_frmActi97 == null)
                    {
                        m_frmActi97 = new ActPlugins.ACTI97(context);
                    }
                    m_frmActi97.m_context = context;
                    if (!m_frmActi97.Visible)
                        m_frmActi97.LoadData();
                    ShowWindow(m_frmActi97.Handle);
                    break;
                case "ACTI03":
                    if (m_frmActi03 == null)
                    {
                        m_frmActi03 = new ActPlugins.ACTI03(context);
                    }
                    m_frmActi03.m_context = context;
                    if (!m_frmActi03.Visible)
                        m_frmActi03.LoadData();
                    ShowWindow(m_frmActi03.Handle);
                    break;
                case "ACTQ01":
                    if (m_frmActq01 == null)
                    {
                        m_frmActq01 = new ActPlugins.ACTQ01(context);
                        // Runs only when the form is created, so the checkbox is never added a
                        // second time to a reused instance.
                        m_frmActq01.AddCheckBox();
                    }
                    m_frmActq01.m_context = context;
                    if (!m_frmActq01.Visible)
                        m_frmActq01.LoadData();
                    ShowWindow(m_frmActq01.Handle);
                    break;
                case "ACTQ02":
                    if (m_frmActq02 == null)
                    {
                        m_frmActq02 = new ActPlugins.ACTQ02(context);
                        m_frmActq02.AddCheckBox();
                    }
                    m_frmActq02.m_context = context;
                    if (!m_frmActq02.Visible)
                        m_frmActq02.LoadData();
                    ShowWindow(m_frmActq02.Handle);
                    break;
                case "INVI100":
                    if (m_frmInvi100 == null)
                    {
                        m_frmInvi100 = new ActPlugins.ACTI100(context);
                    }
                    m_frmInvi100.m_context = context;

                    if (!m_frmInvi100.Visible)
                        m_frmInvi100.LoadData();
                    ShowWindow(m_frmInvi100.Handle);
                    break;
                case "ACTI98":
                    if (m_frmActi98 == null)
                    {
                        m_frmActi98 = new ActPlugins.ACTI98(context);
                    }
                    m_frmActi98.m_context = context;
                    if (!m_frmActi98.Visible)
                        m_frmActi98.LoadData(""); ShowWindow(m_frmActi98.Handle);
                    break;
                // Shares the cached ACTI98 instance with the "ACTI98" case, but runs a query with
                // TransString1 and shows the form modally.
                case "ACTI98_QUERY":

                    if (m_frmActi98 == null)
                        m_frmActi98 = new ActPlugins.ACTI98(context);

                    m_frmActi98.m_context = context;
                    // ShowDialog throws on a form that is already visible, so the modeless
                    // instance is hidden first.
                    if (m_frmActi98.Visible)
                    {
                        m_frmActi98.Visible = false;
                    }
                    m_frmActi98.m_context = context;
                    m_frmActi98.Query(context.TransString1);

                    m_frmActi98.ShowDialog();
                    break;
                case "ACTI01":
                    frmActi01 = new ActPlugins.ACTI01(context);
                    frmActi01.InitButton();
                    frmActi01.LoadData();
                    frmActi01.ShowDialog();
                    // True only for DialogResult.Yes; OK, Cancel or closing the window all give
                    // false.
                    result.ResultOK = frmActi01.DialogResult == DialogResult.Yes ? true : false;
                    result.ResultDataChanged = frmActi01.m_bDataChanged;
                    result.ResultString1 = frmActi01.m_TextSelect;
                    result.ResultString2 = frmActi01.m_TextSelect2;
                    break;
                case "ACTI02":
                    frmActi02 = new ActPlugins.ACTI02(context);
                    frmActi02.InitButton();
                    frmActi02.LoadData();
                    frmActi02.ShowDialog();
                    result.ResultOK = frmActi02.DialogResult == DialogResult.Yes ? true : false;
                    result.ResultDataChanged = frmActi02.m_bDataChanged;
                    result.ResultString1 = frmActi02.m_TextSelect;
                    result.ResultString2 = frmActi02.m_TextSelect2;
                    break;
                // Receives both transfer strings and reports nothing back; the result stays at its
                // defaults.
                case "ACTI100Q":
                    frmActi100Q = new ActPlugins.ACTI100Q(context);
                    frmActi100Q.LoadData(context.TransString1, context.TransString2);
                    frmActi100Q.ShowDialog();
                    break;
                case "ACTI08":
                    frmActi08 = new ActPlugins.ACTI08(context);
                    frmActi08.LoadData();
                    frmActi08.ShowDialog();
                    result.ResultOK = frmActi08.DialogResult == DialogResult.Yes ? true : false;
                    result.ResultString1 = frmActi08.m_TextSelect;
                    break;
                case "CALCPRICE":

                    frmCalcProductPrices frmCalc = new frmCalcProductPrices(context);
                    frmCalc.ShowDialog();
                    break;
            }

            // Cases that set no result fields return the object exactly as it was constructed.
            return result;
        }

        /// <summary>
        /// A fixed identifier, independent of which form is opened.
        /// </summary>
        public string Name
        {
            get { return "ActPlugin"; }
        }
    }
}
