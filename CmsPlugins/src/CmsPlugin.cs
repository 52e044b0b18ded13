/*
 * Opens a dialog or runs a coding-rule service chosen by context.FormIndex and returns the outcome
 * in an IPluginReturn. Message boxes, the settings dialog and the CMSI03 dialog are created anew
 * on each call. The coding-rule form and the CMSI10 window are kept in fields and reused, and each
 * call gives them the current context. An unknown FormIndex returns a default IPluginReturn.
 */
using System;
using ERP;
using ERP.Plugins;
using System.Windows.Forms;
using UILibrary.Win32;
namespace CmsPlugins
{
    public class CmsPlugin : ERP.Plugins.IPlugin
    {
        /// <summary>
        /// Created on the first CMSI10 request and kept; it is not shown modally, so later requests
        /// bring the same window forward.
        /// </summary>
        private CmsPlugins.CMSI10 frmCmsi10 = null;
        /// <summary>
        /// One instance shared by the CODING, GETCODING, USECODING and INITCODE actions.
        /// </summary>
        private CmsPlugins.frmCodingPrinciple frmCmsi02 = null;
        public CmsPlugin()
        {

        }
        /// <summary>
        /// If the window is minimized it is restored first, then it is shown, raised and made the
        /// foreground window.
        /// </summary>
        private void ShowWindow(IntPtr hWnd)
        {
            try
            {
                if (Api.IsIconic(hWnd))
                {
                    Api.ShowWindow(hWnd, Api.SW_RESTORE);
                }
                Api.ShowWindow(hWnd, Api.SW_SHOW);
                Api.BringWindowToTop(hWnd);
                Api.SetForegroundWindow(hWnd);
            }
            finally
            {

            }
        }

        #region IPlugin 成员

        public IPluginReturn PerformAction(IPluginContext context)
        {
            IPluginReturn retVal = new IPluginReturn();

            switch (context.FormIndex)
            {
                // ResultOK is true only for Yes; ResultString1 records Y, N or C and stays unset
                // for any other result.
                case "MSGBOX":
                    CmsPlugins.MessageBoxEx msg = new CmsPlugins.MessageBoxEx();
                    msg.ShowInfo(context.TransString1, context.TransString2, context.TransString3);
                    msg.ShowDialog();
                    retVal.ResultOK = (msg.DialogResult == DialogResult.Yes);
                    if (msg.DialogResult == DialogResult.Yes)
                        retVal.ResultString1 = "Y";
                    else if (msg.DialogResult == DialogResult.No)
                        retVal.ResultString1 = "N";
                    else if (msg.DialogResult == DialogResult.Cancel)
                        retVal.ResultString1 = "C";
                    break;
                case "SET_ALL":
                    {
                        CmsPlugins.frmAllSetting allDLG = new CmsPlugins.frmAllSetting(context);
                        allDLG.LoadData();
                        allDLG.ShowDialog();
                        retVal.ResultOK = (allDLG.DialogResult == DialogResult.OK);
                    }
                    break;
                // The picked name and rate come back in ResultString1 and ResultString2; both are
                // empty unless the user picked a row.
                case "CMSI03":
                    {
                        CmsPlugins.CMSI03 dlg = new CmsPlugins.CMSI03(context);
                        dlg.LoadData();
                        dlg.ShowDialog();
                        retVal.ResultOK = (dlg.DialogResult == DialogResult.Yes);
                        retVal.ResultDataChanged = dlg.m_bDataChanged;
                        retVal.ResultString1 = dlg.m_TextSelect;
                        retVal.ResultString2 = dlg.m_TextSelect2;
                    }
                    break;
                case "CODING":
                    {
                        if (this.frmCmsi02 == null)
                        {
                            this.frmCmsi02 = new CmsPlugins.frmCodingPrinciple(context);
                        }
                        this.frmCmsi02.m_context = context;
                        this.frmCmsi02.LoadData();
                        this.frmCmsi02.ShowDialog();

                        retVal.ResultOK = (this.frmCmsi02.DialogResult == DialogResult.Yes);
                        retVal.ResultDataChanged = this.frmCmsi02.m_bDataChanged;
                    }
                    break;
                case "GETCODING":
                    {
                        if (this.frmCmsi02 == null)
                        {
                            this.frmCmsi02 = new CmsPlugins.frmCodingPrinciple(context);
                        }
                        this.frmCmsi02.m_context = context;
                        int newvalue = 0;
                        // An empty TransString2 gives -1; any other value must be an integer, or
                        // int.Parse throws. The value written through newvalue comes back as text
                        // in ResultString2.
                        int transID = context.TransString2 == "" ? -1 : int.Parse(context.TransString2);
                        retVal.ResultString1 = this.frmCmsi02.GetCodingNow(context.TransString1, ref newvalue , transID);
                        retVal.ResultString2 = newvalue.ToString();
                        retVal.ResultOK = true;
                    }
                    break;
                case "USECODING":
                    {
                        if (this.frmCmsi02 == null)
                        {
                            this.frmCmsi02 = new CmsPlugins.frmCodingPrinciple(context);
                        }
                        this.frmCmsi02.m_context = context;
                        // Same -1 default, read here from TransString3.
                        int transID = context.TransString3 == "" ? -1 : int.Parse(context.TransString3);
                        retVal.ResultOK = this.frmCmsi02.UseCodeing(context.TransString1, context.TransString2, transID);
                    }
                    break;
                case "INITCODE":
                    {
                        if (this.frmCmsi02 == null)
                        {
                            this.frmCmsi02 = new CmsPlugins.frmCodingPrinciple(context);
                        }
                        this.frmCmsi02.m_context = context;
                        // ResultOK is left at its default for this action.
                        this.frmCmsi02.SetDefaultCodeRule(context.TransString1);
                    }
                    break;
                case "CMSI10":
                    {
                        if (this.frmCmsi10 == null)
                        {
                            this.frmCmsi10 = new CmsPlugins.CMSI10(context);

                        }
                        this.frmCmsi10.m_context = context;
                        // Data is loaded only when the window isn't already on screen, so an open
                        // window keeps its current contents.
                        if (!this.frmCmsi10.Visible)
                            this.frmCmsi10.LoadData();
                        // Reading Handle creates the native window if needed; the form is
                        // displayed through these API calls rather than Show.
                        this.ShowWindow(this.frmCmsi10.Handle);
                        this.frmCmsi10.ShowHelpInfo();
                    }
                    break;
            }

            return retVal;
        }

        public string Name
        {
            get { return "CmsPlugin"; }
        }

        #endregion
    }
}
