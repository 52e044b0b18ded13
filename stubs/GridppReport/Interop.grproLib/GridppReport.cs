// Stand-in for the Grid++Report engine (grproLib), a Windows COM report renderer which can't be had
// here. It has only the members the program uses. A template (.grf) is read as plain "Key=value"
// lines: Title=..., Paper=..., Parameter=name,caption and Field=dbfield,caption. The report keeps the records
// its FetchRecord handler feeds it; Print writes them as plain text to Printer/<template>.txt beside
// the program, ExportDirect to the file named (tab-separated, which Excel opens).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace grproLib
{
    public enum GRExportType { gretXLS }

    public delegate void _IGridppReportEvents_FetchRecordEventHandler();

    public interface IGridppReport
    {
        GRDetailGrid DetailGrid { get; }
    }

    public interface IGRField
    {
        string RunningDBField { get; }
        object Value { get; set; }
    }

    public interface IGRFields : IEnumerable
    {
        int Count { get; }
    }

    public interface IGRParameter
    {
        string Name { get; }
        string AsString { get; set; }
    }

    public class GRField : IGRField
    {
        internal GRRecordset m_set;
        internal int m_index;
        public string RunningDBField { get; internal set; }
        public string Caption { get; internal set; }
        public object Value
        {
            get { return m_set.m_current[m_index]; }
            set { m_set.m_current[m_index] = value; }
        }
    }

    public class GRFields : List<IGRField>, IGRFields
    {
    }

    public class GRRecordset
    {
        internal object[] m_current;
        public IGRFields Fields { get; } = new GRFields();
        public List<object[]> Records { get; } = new List<object[]>();

        internal void AddField(string strName, string strCaption)
        {
            ((GRFields)Fields).Add(new GRField { m_set = this, m_index = Fields.Count, RunningDBField = strName, Caption = strCaption });
        }

        public void Append()
        {
            m_current = new object[Fields.Count];
        }

        public void Post()
        {
            Records.Add(m_current);
        }

        public void Empty()
        {
            Records.Clear();
        }
    }

    public class GRDetailGrid
    {
        public GRRecordset Recordset { get; } = new GRRecordset();
    }

    public class GRParameter : IGRParameter
    {
        public string Name { get; internal set; }
        public string Caption { get; internal set; }
        public string AsString { get; set; } = "";
    }

    public class GRPrinter
    {
        public string PaperName = "A4";
        public bool Landscape = false;

        /// <summary>Lets the user pick the paper and orientation; true on 确定.</summary>
        public bool PageSetupDialog()
        {
            Form f = new Form();
            ComboBox paper = new ComboBox();
            CheckBox landscape = new CheckBox();
            Button ok = new Button(), cancel = new Button();
            f.Text = "页面设置";
            f.FormBorderStyle = FormBorderStyle.FixedDialog;
            f.StartPosition = FormStartPosition.CenterParent;
            f.ClientSize = new Size(220, 100);
            paper.DropDownStyle = ComboBoxStyle.DropDownList;
            paper.Items.AddRange(new object[] { "A4", "A5", "80mm", "58mm" });
            paper.SelectedItem = PaperName;
            paper.SetBounds(12, 12, 196, 20);
            landscape.Text = "横向";
            landscape.Checked = Landscape;
            landscape.SetBounds(12, 40, 196, 20);
            ok.Text = "确定";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(52, 68, 75, 24);
            cancel.Text = "取消";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(133, 68, 75, 24);
            f.Controls.AddRange(new Control[] { paper, landscape, ok, cancel });
            f.AcceptButton = ok;
            f.CancelButton = cancel;
            bool bOK = f.ShowDialog() == DialogResult.OK;
            if (bOK)
            {
                PaperName = paper.SelectedItem == null ? PaperName : paper.SelectedItem.ToString();
                Landscape = landscape.Checked;
            }
            f.Dispose();
            return bOK;
        }
    }

    public class GridppReport : IGridppReport
    {
        private string m_strFile = "";
        public event _IGridppReportEvents_FetchRecordEventHandler FetchRecord;
        public string Title { get; private set; } = "";
        public List<GRParameter> Parameters { get; } = new List<GRParameter>();
        public GRDetailGrid DetailGrid { get; private set; } = new GRDetailGrid();
        public GRPrinter Printer { get; } = new GRPrinter();

        /// <summary>The engine's registration; this stand-in accepts no key.</summary>
        public bool Register(string strKey)
        {
            return false;
        }

        public bool LoadFromFile(string strFile)
        {
            if (!File.Exists(strFile))
                return false;
            m_strFile = strFile;
            Title = "";
            Parameters.Clear();
            DetailGrid = new GRDetailGrid();
            foreach (string line in File.ReadAllLines(strFile))
            {
                int eq = line.IndexOf('=');
                if (line.StartsWith(";") || eq < 0)
                    continue;
                string[] v = line.Substring(eq + 1).Split(',');
                string caption = v.Length > 1 ? v[1].Trim() : v[0].Trim();
                switch (line.Substring(0, eq).Trim())
                {
                    case "Title":
                        Title = v[0].Trim();
                        break;
                    case "Paper":
                        Printer.PaperName = v[0].Trim();
                        break;
                    case "Parameter":
                        Parameters.Add(new GRParameter { Name = v[0].Trim(), Caption = caption });
                        break;
                    case "Field":
                        DetailGrid.Recordset.AddField(v[0].Trim(), caption);
                        break;
                }
            }
            return true;
        }

        public IGRParameter ParameterByName(string strName)
        {
            return Parameters.Find(p => string.Compare(p.Name, strName, true) == 0);
        }

        /// <summary>Fills the records as the engine does before it shows or prints: raises FetchRecord.</summary>
        public void Generate()
        {
            if (FetchRecord != null)
                FetchRecord();
        }

        /// <summary>The report as plain text: title, paper, parameters, then a header line and one line per record.</summary>
        public string ToText()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Title);
            sb.AppendLine(string.Format("纸张: {0} {1}", Printer.PaperName, Printer.Landscape ? "横向" : "纵向"));
            foreach (GRParameter p in Parameters)
                sb.AppendLine(p.Caption == "" ? p.AsString : p.Caption + ": " + p.AsString);
            List<string> cells = new List<string>();
            foreach (GRField f in DetailGrid.Recordset.Fields)
                cells.Add(f.Caption);
            sb.AppendLine(string.Join("\t", cells));
            foreach (object[] record in DetailGrid.Recordset.Records)
                sb.AppendLine(string.Join("\t", Array.ConvertAll(record, v => v == null ? "" : v.ToString())));
            return sb.ToString();
        }

        /// <summary>
        /// This stub ignores bShowPrintDialog and never reaches a printer; it writes the text file
        /// instead. The Grid++Report engine prints, and shows the print dialog first when the
        /// argument is true.
        /// </summary>
        public void Print(bool bShowPrintDialog)
        {
            Generate();
            string dir = Path.Combine(Application.StartupPath, "Printer");
            Directory.CreateDirectory(dir);
            string name = Path.GetFileNameWithoutExtension(m_strFile.Replace('\\', '/'));
            File.WriteAllText(Path.Combine(dir, name + ".txt"), ToText(), Encoding.UTF8);
        }

        /// <summary>
        /// Here exportType, bShowOptionDlg and bDoneOpen are all ignored, and the file receives the
        /// plain tab-separated text. The engine writes the chosen format, can show its options
        /// dialog, and can open the file once it is done.
        /// </summary>
        public void ExportDirect(GRExportType exportType, string strFileName, bool bShowOptionDlg, bool bDoneOpen)
        {
            Generate();
            File.WriteAllText(strFileName, ToText(), Encoding.UTF8);
        }
    }
}
