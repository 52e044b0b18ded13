// Stand-in for the Grid++Report print viewer (AxgrproLib.AxGRPrintViewer, an ActiveX control),
// which can't be had here. It shows its report plainly: title, paper and parameters above a grid
// that lists the records.
using System.ComponentModel;
using System.Windows.Forms;
using grproLib;

namespace AxgrproLib
{
    public class AxGRPrintViewer : UserControl, ISupportInitialize
    {
        private Label m_label = new Label();
        private DataGridView m_grid = new DataGridView();

        /// <summary>
        /// This stub only stores the value, unlike AxHost, whose OcxState setter loads the saved
        /// state into the ActiveX control.
        /// </summary>
        public AxHost.State OcxState { get; set; }

        public GridppReport Report { get; set; }

        public AxGRPrintViewer()
        {
            m_label.Dock = DockStyle.Top;
            m_grid.Dock = DockStyle.Fill;
            m_grid.ReadOnly = true;
            m_grid.AllowUserToAddRows = false;
            m_grid.RowHeadersVisible = false;
            Controls.Add(m_grid);
            Controls.Add(m_label);
        }

        public void Start()
        {
            Stop();
            if (Report == null)
                return;
            Report.Generate();
            string[] lines = Report.ToText().Split('\n');
            m_label.Text = string.Join("\n", lines, 0, 2 + Report.Parameters.Count);
            m_label.Height = m_label.GetPreferredSize(new System.Drawing.Size(Width, 0)).Height;
            foreach (GRField f in Report.DetailGrid.Recordset.Fields)
                m_grid.Columns.Add(f.RunningDBField, f.Caption);
            if (m_grid.Columns.Count > 0)
                foreach (object[] record in Report.DetailGrid.Recordset.Records)
                    m_grid.Rows.Add(record);
        }

        public void Stop()
        {
            m_grid.Rows.Clear();
            m_grid.Columns.Clear();
            m_label.Text = "";
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
