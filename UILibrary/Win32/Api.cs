using System;
using System.Windows.Forms;
using UILibrary.SkinForm;

namespace UILibrary.Win32
{
    public enum Win32Const
    {
        SW_SHOW = 5,
        SW_RESTORE = 9
    }

    // The window calls the plugins make to bring a cached form back to the front. There is no
    // user32 under Mono, so each call works on the WinForms form behind the handle.
    public static class Api
    {
        public const int SW_SHOW = (int)Win32Const.SW_SHOW;
        public const int SW_RESTORE = (int)Win32Const.SW_RESTORE;

        private static Form FormOf(IntPtr hWnd)
        {
            Control control = Control.FromHandle(hWnd);
            return control == null ? null : control.FindForm();
        }

        public static bool IsIconic(IntPtr hWnd)
        {
            Form form = FormOf(hWnd);
            return form != null && form.WindowState == FormWindowState.Minimized;
        }

        public static bool ShowWindow(IntPtr hWnd, int nCmdShow)
        {
            Form form = FormOf(hWnd);
            if (form == null)
                return false;
            bool wasVisible = form.Visible;
            if (nCmdShow == SW_RESTORE && form.WindowState == FormWindowState.Minimized)
            {
                VistaSkinForm skinForm = form as VistaSkinForm;
                form.WindowState = skinForm == null ? FormWindowState.Normal : skinForm.RestoreState;
            }
            if (nCmdShow == SW_RESTORE || nCmdShow == SW_SHOW)
                form.Visible = true;
            return wasVisible;
        }

        public static bool BringWindowToTop(IntPtr hWnd)
        {
            Form form = FormOf(hWnd);
            if (form == null)
                return false;
            form.BringToFront();
            return true;
        }

        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            Form form = FormOf(hWnd);
            if (form == null)
                return false;
            form.Activate();
            return true;
        }
    }
}
