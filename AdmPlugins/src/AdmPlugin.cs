/*
 * Opens the ADMI01 permission window for the host, creating one instance on first use and reusing
 * it afterwards. PerformAction refreshes the window's context and reloads data only while the
 * window is hidden. ShowWindow then restores the window and brings it forward.
 */
using System;
using ERP.Plugins;

namespace AdmPlugins
{
    /// <summary>
    /// 权限插件:ADMI01(权限设置)窗口只建一次,关闭时隐藏,再次打开时显示同一窗口.
    /// </summary>
    public class AdmPlugin : ERP.Plugins.IPlugin
    {
        ADMI01 m_frmAdmi01 = null;

        /// <summary>
        /// These are Win32 ShowWindow commands: 5 shows the window in its current state, and 9
        /// restores a minimized one.
        /// </summary>
        const int SW_SHOW = 5;
        const int SW_RESTORE = 9;

        void ShowWindow(IntPtr hWnd)
        {
            if (UILibrary.Win32.Api.IsIconic(hWnd))
            {
                UILibrary.Win32.Api.ShowWindow(hWnd, SW_RESTORE);
            }
            UILibrary.Win32.Api.ShowWindow(hWnd, SW_SHOW);
            UILibrary.Win32.Api.BringWindowToTop(hWnd);
            UILibrary.Win32.Api.SetForegroundWindow(hWnd);
        }

        public IPluginReturn PerformAction(IPluginContext context)
        {
            IPluginReturn ret = new IPluginReturn();
            switch (context.FormIndex)
            {
                case "ADMI01":
                    {
                        if (m_frmAdmi01 == null)
                        {
                            m_frmAdmi01 = new ADMI01(context);
                        }
                        // The context is replaced on every call, so the cached window always works
                        // with the context passed in last.
                        m_frmAdmi01.m_context = context;
                        if (m_frmAdmi01.Visible == false)
                            m_frmAdmi01.LoadData();
                        ShowWindow(m_frmAdmi01.Handle);
                    }
                    break;
            }
            // Any other FormIndex falls through and returns the empty result.
            return ret;
        }

        public string Name
        {
            get { return "AdmPlugin"; }
        }
    }
}
