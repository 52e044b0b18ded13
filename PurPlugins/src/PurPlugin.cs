/*
 * Opens purchasing-related forms for a host application, chosen by the form key in the plugin
 * context passed to PerformAction. Some keys build a new modal dialog on each call, preload it
 * from the context's transfer strings, and copy its outcome into the returned IPluginReturn.
 * Others keep one non-modal form per key in a field, create it on first use and pass it the latest
 * context on every call. The private ShowWindow helper brings these cached windows to the front.
 */
using System;
using System.Windows.Forms;
using ERP.Plugins;
using UILibrary.Win32;

namespace PurPlugins
{
	public class PurPlugin : IPlugin
	{
		/// <summary>
		/// Cached non-modal forms that live as long as this plugin; the PURI09 and PURI11 instances
		/// are each shared by two keys.
		/// </summary>
		private PURI01 frmPuri01 = null;
		private PURI14 frmPuri14 = null;
		private PURI07 frmPuri07 = null;
		private PURI09 frmPuri09 = null;
		private PURI09Q frmPuri09Q = null;
		private PURI09G frmPuri09G = null;
		private PURI11 frmPuri11 = null;
		public PurPlugin() { }

		/// <summary>
		/// Restores a minimized window before showing it, because SW_SHOW alone leaves an iconic
		/// window minimized; it then raises the window and makes it the foreground window.
		/// </summary>
		private void ShowWindow(IntPtr hWnd)
		{
			try
			{
				if (Api.IsIconic(hWnd))
				{
					Api.ShowWindow(hWnd,  Api.SW_RESTORE);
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

        /// <summary>
        /// An unrecognized FormIndex matches no case and returns a fresh IPluginReturn with its
        /// default values.
        /// </summary>
        public IPluginReturn PerformAction(IPluginContext context)
        {
            IPluginReturn returnValue = new IPluginReturn();
			switch (context.FormIndex)
			{
				case "PURICALC":
					PURICALC fcalc = new PURICALC(context);
					fcalc.InitDefaultValue();
					fcalc.LoadDataEx(context.TransString1, context.TransString2,context.TransString3);
					fcalc.ShowDialog();
					// Both result flags take the dialog's m_bModify, so OK here means the data was
					// changed.
					returnValue.ResultOK = fcalc.m_bModify;
					returnValue.ResultDataChanged = fcalc.m_bModify;
					break;
				case "SPL01":
					frmSelectSupplier frmSelectSupplier = new frmSelectSupplier(context);
					frmSelectSupplier.textBox1.Text = context.TransString1;
					frmSelectSupplier.LoadData(0);
					frmSelectSupplier.ShowDialog();
					// Only DialogResult.Yes counts as success; any other close gives false.
					returnValue.ResultOK = (frmSelectSupplier.DialogResult == DialogResult.Yes ? true : false);
					returnValue.ResultString1 = frmSelectSupplier.m_TextSelect;
					break;
				case "SPURI09":
					SPURI09 f = new SPURI09(context);
					f.m_bHadAdd = false;
					f.m_strLastMc001 = context.TransString1;
					// An empty version string is written back to the context as "0", so it parses
					// to 0; a non-numeric value such as "x" throws and leaves m_iDatabaseVersion
					// unchanged.
					if (context.TransString2 == "") context.TransString2 = "0";
					try
					{
						f.m_iDatabaseVersion = int.Parse(context.TransString2);
					}
					catch (Exception fex)
					{
					}
					f.ShowDialog();
					returnValue.ResultOK = f.m_bHadAdd;
					returnValue.ResultString1 = f.m_strWhere;
					break;
				case "MPURI09":
					MPURI09 fImportExcelSelf = new MPURI09(context);
					fImportExcelSelf.GetProductInfo(context.TransString1);
					fImportExcelSelf.m_bHadAdd = false;
					fImportExcelSelf.ShowDialog();
					returnValue.ResultOK = fImportExcelSelf.m_bHadAdd;
					break;
				case "PURI01":
					if (frmPuri01 == null)
					{
						frmPuri01 = new PURI01(context);
					}
					// The context is reassigned on every call so the reused form works with the
					// caller's current context.
					frmPuri01.m_context = context;
					frmPuri01.m_pIDatabase = context.m_IDataBase;
					// Data is loaded only while the form is hidden, so an already open window
					// keeps its current data and is just brought forward.
					if (!frmPuri01.Visible)
					{
						frmPuri01.LoadData();

					}
					ShowWindow(frmPuri01.Handle);
					frmPuri01.ShowHelpInfo();
					break;
				case "PURI14":
					if (frmPuri14 == null)
					{
						frmPuri14 = new PURI14(context);
					}
					frmPuri14.m_context = context;
					if (!frmPuri14.Visible)
					{
						frmPuri14.LoadData();

					}
					ShowWindow(((Form)frmPuri14).Handle);
					frmPuri14.ShowHelpInfo();
					break;
				case "PURI16":
					PURI16 frmPuri16 = new PURI16(context);
					frmPuri16.LoadData();
					frmPuri16.ShowDialog();
					break;
				case "PURI07":
					if (frmPuri07 == null)
					{
						frmPuri07 = new PURI07(context);
					}
					frmPuri07.m_context = context;
					if (!frmPuri07.Visible)
					{
						frmPuri07.LoadData();
					}
					ShowWindow(frmPuri07.Handle);
					frmPuri07.ShowHelpInfo();
					break;
				case "PURI09":
					if (frmPuri09 == null)
					{
						frmPuri09 = new PURI09(context);
						// The DLL check runs only when the instance is first created, not on later
						// calls.
						frmPuri09.CheckDllMD5(true);
					}
					frmPuri09.m_context = context;
					if (!frmPuri09.Visible)
					{
						frmPuri09.LoadData("");
					}
					ShowWindow(frmPuri09.Handle);
					frmPuri09.ShowHelpInfo();
					break;
				case "PURI09_QUERY":
					if (frmPuri09 == null)
					{
						frmPuri09 = new PURI09(context);
						frmPuri09.CheckDllMD5(true);
					}
					frmPuri09.m_context = context;
					if (frmPuri09.Visible)
					{
						frmPuri09.Visible = false;//防止窗体激活后没有重新水平定位
					}
					frmPuri09.QueryPur(context.TransString1);
					// Opens the shared PURI09 instance modally, so the call does not return until
					// the user closes it.
					frmPuri09.ShowDialog();
					break;
				case "PURI09Q":
					if (frmPuri09Q == null)
					{
						frmPuri09Q = new PURI09Q(context);

					}
					frmPuri09Q.m_context = context;
					if (!frmPuri09Q.Visible)
					{
						frmPuri09Q.LoadData();

					}
					ShowWindow(frmPuri09Q.Handle);
					break;

				case "PURI09G":
					if (frmPuri09G == null)
					{
						frmPuri09G = new PURI09G(context);
					}
					frmPuri09G.m_context = context;
					// Unlike the other cached forms, this one is shown without a data load or help
					// call.
					ShowWindow(frmPuri09G.Handle);
					break;

				case "PURI11_QUERY":
					if (frmPuri11 == null)
					{
						frmPuri11 = new PURI11(context);
					}
					frmPuri11.m_context = context;
					// PURI11_QUERY shares the cached PURI11 instance with the "PURI11" case; a
					// visible instance is hidden first, as ShowDialog cannot open a visible form.
					if (frmPuri11.Visible)
					{
						frmPuri11.Visible = false;
					}
					frmPuri11.QueryPur(context.TransString1);
					frmPuri11.ShowDialog();
					break;
				case "PURI11":
					if (frmPuri11 == null)
					{
						frmPuri11 = new PURI11(context);
					}
					frmPuri11.m_context = context;
					if (!frmPuri11.Visible)
					{
						frmPuri11.LoadData("");
					}
					ShowWindow(frmPuri11.Handle);
					frmPuri11.ShowHelpInfo();
					break;
			}
            return returnValue;
        }

        public string Name
        {
            // Fixed identifier this plugin reports to the host.
            get { return "PurPlugin"; }
        }
        #endregion
    }
}
