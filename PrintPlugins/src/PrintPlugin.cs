using ERP.Plugins;

namespace PrintPlugins
{
    /// <summary>
    /// Prints a document (TransString1 report kind, TransString2 document number) through one
    /// frmPrintPreview that is kept across calls: PRINT_PREVIEW shows it, PRINT_ONLY prints at once,
    /// with the printer dialog when called from the menu (fromWhere 1).
    /// </summary>
    public class PrintPlugin : IPlugin
    {
        private frmPrintPreview frmPrint = null;
        public PrintPlugin()
        {

        }

        private void LoadReport(IPluginContext context)
        {
            if (frmPrint == null)
            {
                frmPrint = new frmPrintPreview(context);
            }
            frmPrint.m_context = context;
            frmPrint.LoadPrintInfo();
            frmPrint.LoadData(context);
        }

        #region IPlugin 成员

        public IPluginReturn PerformAction(IPluginContext context)
        {
            IPluginReturn returnValue = new IPluginReturn();
            switch (context.FormIndex)
            {
                case "PRINT_PREVIEW":
                    LoadReport(context);
                    frmPrint.ShowDialog();
                    returnValue.ResultOK = true;
                    break;
                case "PRINT_ONLY":
                    // Read before loading: a message box on the way reuses the shared context.
                    bool bSelectDialog = context.FromWhere == 1;
                    LoadReport(context);
                    frmPrint.PrintNow(bSelectDialog);
                    returnValue.ResultOK = true;
                    break;
                case "PRINT_DESIGNER":
                    // The report designer (TransString1 = template path) is not part of this
                    // program; the caller reloads the template as it stands.
                    break;
            }
            return returnValue;
        }

        public string Name
        {
            get { return "PrintPlugin"; }
        }
        #endregion
    }
}
