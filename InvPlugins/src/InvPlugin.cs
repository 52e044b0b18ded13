/*
 * Routes each plugin request, keyed by context.FormIndex, to an inventory form or data task and
 * reports the outcome in an IPluginReturn. Most forms are cached in fields: they are created on
 * first request, reused afterwards, and given the current context on every call. Keys ending in
 * _QUERY hide the cached form, run Query with TransString1 and show it modally. The plain keys
 * reload data only when the form is not visible, then bring its window forward through ShowWindow.
 * The other keys build a new form per call and copy its result fields into the return value.
 */
using System;
using System.Windows.Forms;
using ERP.Plugins;

namespace InvPlugins
{
    public class InvPlugin : ERP.Plugins.IPlugin
    {
        /// <summary>
        /// Cached form instances stay null until their first request and then live as long as this
        /// plugin object. Some are shared by two keys, so a query and a normal open act on the same
        /// window.
        /// </summary>
        INVI15 frmInvi15 = null;

        Invi99System m_invi99 = null;
        frmQueryInv99 m_Qinvi99 = null;

        #region INVI97
        INVI97 m_frmInvi97 = null;
        #endregion

        #region INVI95
        INVI95 m_frmInvi95 = null;
        #endregion

        #region INVI93
        INVI93 m_frmInvi93 = null;
        #endregion

        #region INVI91
        INVI91 m_frmInvi91 = null;
        #endregion

        #region INVI89
        INVI89 m_frmInvi89 = null;
        #endregion

        #region INVI15Q
        INVI15Q m_frmInvi15Q = null;
        #endregion

        #region INVI15MX
        INVI15MX m_frmInvi15Mx = null;
        #endregion

        #region INVI01
        INVI01 m_frmInvi01 = null;
        #endregion


        #region Win32 API

        /// <summary>
        /// Standard Win32 nCmdShow values passed to the ShowWindow API.
        /// </summary>
        const int SW_SHOW = 5;
        const int SW_RESTORE = 9;

        /// <summary>
        /// Raises an existing window for the user. It restores it first if minimized, then shows
        /// it, puts it at the top of the Z order and asks for foreground activation. Callers pass a
        /// form's Handle, which creates the window if it has none yet.
        /// </summary>
        void ShowWindow(IntPtr hWnd)
        {
            try
            {

                // SW_SHOW alone keeps a minimized window minimized, so the restore has to come
                // first.
                if (UILibrary.Win32.Api.IsIconic(hWnd))
                {
                    UILibrary.Win32.Api.ShowWindow(hWnd, SW_RESTORE);
                }

                UILibrary.Win32.Api.ShowWindow(hWnd, SW_SHOW);

                UILibrary.Win32.Api.BringWindowToTop(hWnd);

                UILibrary.Win32.Api.SetForegroundWindow(hWnd);
            }

            finally
            {
            }
        }

        #endregion

        /// <summary>
        /// Each case reads context.FormIndex and fills ret. Keys matching no case return the newly
        /// constructed IPluginReturn unchanged.
        /// </summary>
        public ERP.Plugins.IPluginReturn PerformAction(ERP.Plugins.IPluginContext context)
        {
            ERP.Plugins.IPluginReturn ret = new IPluginReturn();

            switch (context.FormIndex)
            {
                case "INVI97_QUERY":
                    {
                        if (m_frmInvi97 == null)
                        {
                            m_frmInvi97 = new INVI97(context);
                        }

                        // Replaces the context stored on the reused form, so it works with this
                        // request's values rather than those of the call that created it.
                        m_frmInvi97.m_context = context;

                        // WinForms will not show an already visible form as a modal dialog, so the
                        // cached form is hidden before ShowDialog.
                        if (m_frmInvi97.Visible == true)
                        {
                            m_frmInvi97.Visible = false;
                        }

                        // Query runs before ShowDialog because ShowDialog blocks until the user
                        // closes the dialog.
                        m_frmInvi97.Query(context.TransString1);
                        m_frmInvi97.ShowDialog();
                    }
                    break;
                case "IMPORT_DATA":
                    {
                        // A new import form is created on every call, and ret.ResultOK takes its
                        // m_bOK once the dialog closes.
                        frmImportProduct frmInvi = new frmImportProduct(context);
                        frmInvi.ShowDialog();

                        ret.ResultOK = frmInvi.m_bOK;
                    }
                    break;

                case "INVI89_QUERY":
                    {
                        // This case shares m_frmInvi89 with the INVI89 case below, so either key
                        // may create the instance the other one reuses.
                        if (m_frmInvi89 == null)
                        {
                            m_frmInvi89 = new INVI89(context);
                        }

                        m_frmInvi89.m_context = context;

                        if (m_frmInvi89.Visible == true)
                        {
                            m_frmInvi89.Visible = false;
                        }

                        m_frmInvi89.Query(context.TransString1);
                        m_frmInvi89.ShowDialog();
                    }
                    break;

                case "INVI93_QUERY":
                    {
                        if (m_frmInvi93 == null)
                        {
                            m_frmInvi93 = new INVI93(context);
                        }

                        m_frmInvi93.m_context = context;

                        if (m_frmInvi93.Visible == true)
                        {
                            m_frmInvi93.Visible = false;
                        }

                        m_frmInvi93.Query(context.TransString1);
                        m_frmInvi93.ShowDialog();
                    }
                    break;

                case "INVI15MX":
                    {
                        if (m_frmInvi15Mx == null)
                        {
                            m_frmInvi15Mx = new INVI15MX(context);
                        }

                        m_frmInvi15Mx.m_context = context;

                        // Data is loaded only while the form is hidden. Requesting an open window
                        // again just raises it and keeps what it shows.
                        if (m_frmInvi15Mx.Visible == false)
                            m_frmInvi15Mx.LoadData();

                        ShowWindow(m_frmInvi15Mx.Handle);
                    }
                    break;

                case "INVI15Q":
                    {
                        if (m_frmInvi15Q == null)
                        {
                            m_frmInvi15Q = new INVI15Q(context);
                        }

                        m_frmInvi15Q.m_context = context;

                        if (m_frmInvi15Q.Visible == false)
                            m_frmInvi15Q.LoadData();

                        ShowWindow(m_frmInvi15Q.Handle);
                    }
                    break;

                case "INVI89":
                    {
                        if (m_frmInvi89 == null)
                        {
                            m_frmInvi89 = new INVI89(context);
                        }

                        m_frmInvi89.m_context = context;

                        // This form's LoadData takes a string, and an empty one is passed here.
                        // The _QUERY case for the same form calls Query with TransString1 instead.
                        if (m_frmInvi89.Visible == false)
                            m_frmInvi89.LoadData("");

                        ShowWindow(m_frmInvi89.Handle);
                    }
                    break;

                case "INVI01":
                    {
                        if (m_frmInvi01 == null)
                        {
                            m_frmInvi01 = new INVI01(context);
                        }

                        m_frmInvi01.m_context = context;

                        if (m_frmInvi01.Visible == false)
                            m_frmInvi01.LoadData();

                        ShowWindow(m_frmInvi01.Handle);
                    }
                    break;

                case "INVI91":
                    {
                        if (m_frmInvi91 == null)
                        {
                            m_frmInvi91 = new INVI91(context);
                        }

                        m_frmInvi91.m_context = context;

                        if (m_frmInvi91.Visible == false)
                            m_frmInvi91.LoadData("");

                        ShowWindow(m_frmInvi91.Handle);
                    }
                    break;
                case "INVI91_QUERY":
                    {
                        if (m_frmInvi91 == null)
                        {
                            m_frmInvi91 = new INVI91(context);
                        }

                        m_frmInvi91.m_context = context;

                        if (m_frmInvi91.Visible == true)
                        {
                            m_frmInvi91.Visible = false;
                        }

                        m_frmInvi91.Query(context.TransString1);
                        m_frmInvi91.ShowDialog();
                    }
                    break;
                case "INVI95_QUERY":
                    {
                        if (m_frmInvi95 == null)
                        {
                            m_frmInvi95 = new INVI95(context);
                        }

                        m_frmInvi95.m_context = context;

                        if (m_frmInvi95.Visible == true)
                        {
                            m_frmInvi95.Visible = false;
                        }

                        m_frmInvi95.Query(context.TransString1);
                        m_frmInvi95.ShowDialog();
                    }
                    break;

                case "INVI93":
                    {
                        if (m_frmInvi93 == null)
                        {
                            m_frmInvi93 = new INVI93(context);
                        }

                        m_frmInvi93.m_context = context;

                        if (m_frmInvi93.Visible == false)
                            m_frmInvi93.LoadData("");

                        ShowWindow(m_frmInvi93.Handle);
                    }
                    break;

                case "INVI95":
                    {
                        if (m_frmInvi95 == null)
                        {
                            m_frmInvi95 = new INVI95(context);
                        }

                        m_frmInvi95.m_context = context;

                        if (m_frmInvi95.Visible == false)
                            m_frmInvi95.LoadData("");

                        ShowWindow(m_frmInvi95.Handle);
                    }
                    break;

                case "INVI98":
                    {
                        // The INVI98 key opens the INVI97 form, using the same cached instance as
                        // INVI97_QUERY.
                        if (m_frmInvi97 == null)
                        {
                            m_frmInvi97 = new INVI97(context);
                        }

                        m_frmInvi97.m_context = context;

                        if (m_frmInvi97.Visible == false)
                            m_frmInvi97.LoadData("");

                        ShowWindow(m_frmInvi97.Handle);
                    }
                    break;

                case "QINVI99":
                    {
                        if (m_Qinvi99 == null)
                        {
                            m_Qinvi99 = new frmQueryInv99(context);
                        }

                        m_Qinvi99.m_context = context;

                        if (m_Qinvi99.Visible == false)
                            m_Qinvi99.LoadData();

                        ShowWindow(m_Qinvi99.Handle);
                    }
                    break;

                case "APTI99":
                    {
                        if (m_invi99 == null)
                        {
                            m_invi99 = new Invi99System(context);
                        }

                        m_invi99.m_context = context;

                        // Adds INVI99 rows for every MR001 value in INVI12. ret.ResultOK is left
                        // as the constructor set it.
                        m_invi99.AddProcductToInvi99WithAllCK();
                    }
                    break;
                // 重新计算库存: MB027/MB028 of every product from its verified documents.
                case "INVICALC":
                    {
                        // If the query returns no DataSet the case ends with ret.ResultOK at its
                        // default. An empty table runs no recalculation but still reports success.
                        System.Data.DataSet ds = context.m_IDataBase.GetDataSet("select MB001 from INVI15");
                        if (ds == null) break;
                        // The same two totals are passed by reference to every ReCalcProductPrices
                        // call, so any values it writes there carry over from one product to the
                        // next.
                        int totalNumber = 0;
                        double totalMoneys = 0;
                        foreach (System.Data.DataRow row in ds.Tables[0].Rows)
                            context.m_pGlobalFuntions.ReCalcProductPrices(-1, row[0].ToString(), ref totalNumber, ref totalMoneys);
                        ret.ResultOK = true;
                    }
                    break;
                case "SPT01":
                    frmSelectProduct frmProduct = new frmSelectProduct(context);
                    // TransString2 equal to "ONLYONE" restricts the picker to a single selection.
                    // Any other value, including null, leaves its default mode.
                    if (context.TransString2 == "ONLYONE")
                        frmProduct.SetOnlySelectOne();
                    frmProduct.LoadData("");
                    frmProduct.ShowDialog();

                    // Success means the form closed with DialogResult.Yes. DialogResult.OK or
                    // Cancel both give false.
                    ret.ResultOK = frmProduct.DialogResult == DialogResult.Yes ? true : false;
                    ret.ResultString1 = frmProduct.m_TextSelect;
                    ret.ResultString2 = frmProduct.m_TextSelect2;
                    break;

                case "CMSI04":
                case "CMSI08":
                case "CMSI09":
                case "INVI13":
                case "INVI10":
                case "INVI11":
                case "INVI14":
                    {
                        // A new INVI14 form is created for each of these keys. The inner switch
                        // chooses its mode from the key, and every outer label has a matching
                        // inner case.
                        INVI14 frmInvi = new INVI14(context);
                        // The mode codes run from 6 for CMSI04 down to 0 for INVI14. For example,
                        // FormIndex "INVI13" calls SetFormType(3, context.FromWhere) before the
                        // data is loaded.
                        switch (context.FormIndex)
                        {
                            case "CMSI04":
                                frmInvi.SetFormType(6, context.FromWhere);
                                break;
                            case "CMSI08":
                                frmInvi.SetFormType(5, context.FromWhere);
                                break;
                            case "CMSI09":
                                frmInvi.SetFormType(4, context.FromWhere);
                                break;
                            case "INVI13":
                                frmInvi.SetFormType(3, context.FromWhere);
                                break;
                            case "INVI10":
                                frmInvi.SetFormType(2, context.FromWhere);
                                break;
                            case "INVI11":
                                frmInvi.SetFormType(1, context.FromWhere);
                                break;
                            case "INVI14":
                                frmInvi.SetFormType(0, context.FromWhere);
                                break;
                        }
                        frmInvi.LoadData();
                        frmInvi.ShowDialog();

                        ret.ResultOK = frmInvi.DialogResult == System.Windows.Forms.DialogResult.Yes ? true : false;
                        // Besides the Yes check, the caller gets m_bDataChanged and m_TextSelect
                        // so it can refresh and use the selected text.
                        ret.ResultDataChanged = frmInvi.m_bDataChanged;
                        ret.ResultString1 = frmInvi.m_TextSelect;
                    }
                    break;
                case "INVI12":
                    {
                        // This form is not cached, so each request opens another window that is
                        // shown without a modal loop.
                        INVI12 frmSecondRow = new INVI12(context);
                        frmSecondRow.SetEanbleSelectData(0);
                        // The window is raised before LoadData runs, so it can appear before its
                        // data is filled in.
                        ShowWindow(frmSecondRow.Handle);
                        frmSecondRow.LoadData();
                    }
                    break;

                case "INVI15":
                    {
                        if (frmInvi15 == null)
                        {
                            frmInvi15 = new INVI15(context);
                        }

                        frmInvi15.m_context = context;

                        if (frmInvi15.Visible == false)
                            frmInvi15.LoadData();

                        ShowWindow(frmInvi15.Handle);

                        // The help info is shown after the window is raised, on every request,
                        // whether or not the data was reloaded.
                        frmInvi15.ShowHelpInfo();
                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Fixed identifier that the plugin reports through IPlugin.
        /// </summary>
        public string Name
        {
            get
            {
                return "InvPlugin";
            }
        }
    }
}
