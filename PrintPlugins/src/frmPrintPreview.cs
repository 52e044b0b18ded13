/*
 * Builds GridppReport previews of ERP documents and then prints them or exports them. A caller
 * first runs LoadPrintInfo to read company and receipt settings. It then calls LoadData or
 * OnInitReport with a document type and ID. OnInitReport dispatches to a per-type method that
 * picks a .grf template and its backup path, and writes the detail SQL into m_sqlBody in either
 * Access iif syntax or SQL Server CASE syntax. PrintFiled loads the template, sets the company and
 * title parameters and restarts the viewer, whose FetchRecord event runs ReportFetchRecord to
 * query m_sqlBody and copy matching columns into the detail recordset, repeating rows if asked.
 * The buttons print, change the page setup, open the template designer, restore a template from
 * its backup or export to XLS, and closing the form hides it unless m_bExitAll is set.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using ERP.Plugins;
using grproLib;

namespace PrintPlugins
{
    public partial class frmPrintPreview : UILibrary.SkinForm.VistaSkinForm
    {
        /// <summary>
        /// Host context that supplies the database, message boxes, plugin calls and the
        /// TransString1 to TransString5 arguments. LoadData replaces it on each call.
        /// </summary>
        public IPluginContext m_context = null;
        /// <summary>
        /// Template folder, set once in the constructor. Every template and backup path is made by
        /// appending a file name to it, so it has to end with a backslash.
        /// </summary>
        private string m_strReportPath = "";
        /// <summary>
        /// Template file currently loaded by PrintFiled. The designer button and the restore button
        /// both rewrite and reload this file.
        /// </summary>
        private string m_strReportTemplPath="";
        /// <summary>
        /// Path of the backup copy of the current template in the backup subfolder. Each per-type
        /// print method sets it before PrintFiled runs, and vistaButton4 copies it over
        /// m_strReportTemplPath.
        /// </summary>
        private string m_strReportTemplBakPath = "";

        /// <summary>
        /// Document type code from the last OnInitReport call. ReportFetchRecord checks it to send
        /// the INVI93 variants to the unit-splitting fill.
        /// </summary>
        private string m_strType = "";
        /// <summary>
        /// Decides whether timer1_Tick shows the printer dialog. PrintNow sets it.
        /// </summary>
        private bool   m_bSelectPrintDialog = false;
        /// <summary>
        /// Company details that LoadPrintInfo reads from the ALL_SETTING row and PrintFiled passes
        /// into report parameters. They stay empty strings until LoadPrintInfo has run.
        /// </summary>
        private string m_strCompanyName = "";
        private string m_strCompanyAddr = "";
        private string m_strCompanyContactPersion = "";
        private string m_strCompanyTel = "";
        private string m_strCompanyFax = "";
        /// <summary>
        /// Receipt header and footer lines from the POS_SETTING row. They feed the Title1, Title2,
        /// Foot1 and Foot2 parameters.
        /// </summary>
        private string m_strTitle1 = "";
        private string m_strTitle2 = "";
        private string m_strFoot1 = "";
        private string m_strFoot2 = "";
        /// <summary>
        /// Paper size code read from N_0005. COPI09 uses it, and so does SCOPI09 when m_strMinType
        /// is not "1". Its values are "0", "1" or "2", and anything else picks the 80mm template.
        /// </summary>
        private string m_strSalePageIndex = "";
        /// <summary>
        /// Read from N_0006 of the POS_SETTING row by LoadPrintInfo.
        /// </summary>
        private string m_strSplitPage = "";

        /// <summary>
        /// Document ID as written into m_sqlBody. The per-type methods escape quotes in it, except
        /// the two INVI15BJ methods, which store it raw.
        /// </summary>
        private string   m_strID = "";
        private string   m_sqlHeader = "";
        /// <summary>
        /// Detail query that ReportFetchRecord runs on every fetch. It has to be set before
        /// PrintFiled starts the viewer, because starting the viewer triggers the fetch.
        /// </summary>
        private string   m_sqlBody = "";
        /// <summary>
        /// Ready flag. OnInitReport clears it and ReportFetchRecord sets it after filling the rows,
        /// and timer1_Tick waits for it before printing.
        /// </summary>
        private bool     m_bInitOK = false;

        private string   m_strMinType = ""; //小票打印模式
        /// <summary>
        /// When true, and the detail query has an MC015 column, each detail row is repeated as many
        /// times as its own MC015 value.
        /// </summary>
        private bool m_bRepeatWithMC015 = false;
        /// <summary>
        /// Fixed repeat count for when MC015 repetition is off. A value above 1 also sends the rows
        /// through ConvertIReaderToDataTable.
        /// </summary>
        private int m_iRepeatNumber = 1; //重复打印多少次


        /// <summary>
        /// While false, closing the form only hides it. The owner sets it to true when the form
        /// should really close.
        /// </summary>
        public bool m_bExitAll = false;
        /// <summary>
        /// Paper size code read from N_0003. SCOPI09 uses it when m_strMinType is "1".
        /// </summary>
        private string   m_strSalePageIndex2 = "";
        /// <summary>
        /// Report bound to the viewer. Each PrintFiled call replaces it with a new instance, so
        /// printing, page setup and export act on the last template loaded.
        /// </summary>
        private GridppReport Report = null;

        /// <summary>
        /// Resolves the template folder and registers the report library before InitializeComponent
        /// creates the viewer control. No report exists until OnInitReport loads one.
        /// </summary>
        public frmPrintPreview(IPluginContext context)
        {
            m_context = context;
            m_strReportPath = GetSampleRootPath();
            RegisterGridppReport();

            InitializeComponent();
        }
        /// <summary>
        /// Returns the application's startup folder with Report\ appended, so C:\App becomes
        /// C:\App\Report\.
        /// </summary>
        public static string GetSampleRootPath()
        {
            string baseDir = System.Windows.Forms.Application.StartupPath;
            return baseDir + "\\" + @"Report\";
        }

        /// <summary>
        /// Creates a temporary GridppReport only to call Register on it. The object and the
        /// returned flag are not kept.
        /// </summary>
        public static void RegisterGridppReport()
        {
            // 创建GridppReport对象
            GridppReport Report = new GridppReport();
            bool ok = Report.Register("YOUR-GRIDPP-LICENSE-KEY");
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, so O'Neil becomes
        /// O''Neil. A null input returns null.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Pairs a report field with the index of the source column it reads from. The pairs are
        /// built once per fill, so rows can be copied without looking names up again.
        /// </summary>
        private struct MatchFieldPairType
        {
            public IGRField grField;
            public int MatchColumnIndex;
        }

        
        public static void FillHeaderRecordToReport(IGridppReport Report, IDataReader dr)
        {
        }

        /// <summary>
        /// Copies every row of a data reader into the report's detail recordset. Columns are
        /// matched to fields by RunningDBField, ignoring case. Columns and fields that find no
        /// match are skipped.
        /// </summary>
        public static void FillRecordToReport(IGridppReport Report, IDataReader dr)
        {
            // Each column stops at its first matching field, so the array is sized to the smaller
            // of the field count and the column count. j counts the pairs actually filled.
            MatchFieldPairType[] pairs = new MatchFieldPairType[Math.Min(Report.DetailGrid.Recordset.Fields.Count, dr.FieldCount)];
            int i, j = 0;
            // For each reader column, scans the template fields for one whose RunningDBField
            // equals the column name, ignoring case. The break keeps only the first hit.
            for (i = 0; i < dr.FieldCount; i++)
            {
                foreach (IGRField field in Report.DetailGrid.Recordset.Fields)
                {
                    if (string.Compare(field.RunningDBField, dr.GetName(i), true) == 0)
                    {
                        pairs[j].grField = field;
                        pairs[j].MatchColumnIndex = i;
                        j++;
                        break;
                    }
                }
            }

            // Each reader row becomes one appended record. Post commits it before the next Append
            // starts a new one.
            while (dr.Read())
            {
                Report.DetailGrid.Recordset.Append();
                // Only the j matched pairs are copied. Template fields with no source column keep
                // the value Append gave them.
                for (i = 0; i < j; i++)
                {
                    // Null values are skipped, so the field keeps its initial value and no DBNull
                    // is written.
                    if (!dr.IsDBNull(pairs[i].MatchColumnIndex))
                    {
                        pairs[i].grField.Value = dr.GetValue(pairs[i].MatchColumnIndex);
                        // The codes TPCX and GIFT are replaced by their Chinese display labels,
                        // whichever matched column they appear in.
                        if (pairs[i].grField.Value != null && pairs[i].grField.Value.ToString() == "TPCX")
                        {
                            pairs[i].grField.Value = "特价";
                        }
                        else if (pairs[i].grField.Value != null && pairs[i].grField.Value.ToString() == "GIFT")
                        {
                            pairs[i].grField.Value = "赠品";
                        }
                    }
                }
                Report.DetailGrid.Recordset.Post();
            }
        }

        /// <summary>
        /// Uses the same field matching and row copy as the reader overload, but reads from a
        /// DataTable already in memory, such as the repeated rows from ConvertIReaderToDataTable.
        /// This overload does not replace TPCX or GIFT.
        /// </summary>
        public static void FillRecordToReport(IGridppReport Report, DataTable dt)
        {
            MatchFieldPairType[] pairs = new MatchFieldPairType[Math.Min(Report.DetailGrid.Recordset.Fields.Count, dt.Columns.Count)];
            int i, j = 0;
            for (i = 0; i < dt.Columns.Count; i++)
            {
                foreach (IGRField field in Report.DetailGrid.Recordset.Fields)
                {
                    if (string.Compare(field.RunningDBField, dt.Columns[i].ColumnName, true) == 0)
                    {
                        pairs[j].grField = field;
                        pairs[j].MatchColumnIndex = i;
                        j++;
                        break;
                    }
                }
            }

            foreach (DataRow dr in dt.Rows)
            {
                // One record per DataRow, and null cells are skipped as in the reader version.
                Report.DetailGrid.Recordset.Append();
                for (i = 0; i < j; i++)
                {
                    if (!dr.IsNull(pairs[i].MatchColumnIndex))
                        pairs[i].grField.Value = dr[pairs[i].MatchColumnIndex];
                }
                Report.DetailGrid.Recordset.Post();
            }
        }

        /// <summary>
        /// Fill variant for INVI93 price sheets that turns the quantity column into text with a
        /// main unit and a pack unit. It reads unit data by position, so it depends on the column
        /// order of the INVI93_PRINT query: position 0 (MB005) feeds strMainUnit, 1 (MB006)
        /// strPackFlag, 2 (MB007) strPackUnit, 3 (MB008) strRate and 10 (IB003) strLineUnit.
        /// </summary>
        public static void FillRecordToReport_INVI93(IGridppReport Report, IDataReader dr)
        {
            MatchFieldPairType[] pairs = new MatchFieldPairType[Math.Min(Report.DetailGrid.Recordset.Fields.Count, dr.FieldCount)];
            int i, j = 0;
            for (i = 0; i < dr.FieldCount; i++)
            {
                foreach (IGRField field in Report.DetailGrid.Recordset.Fields)
                {
                    if (string.Compare(field.RunningDBField, dr.GetName(i), true) == 0)
                    {
                        pairs[j].grField = field;
                        pairs[j].MatchColumnIndex = i;
                        j++;
                        break;
                    }
                }
            }
            // These locals live across rows, and each row that has a quantity column overwrites
            // them.
            string strMainUnit="";
            string strPackFlag="";
            string strPackUnit = "";
            string strRate = "";
            int rate = 1;
            string strLineUnit = "";
            string strQty = "";
            int nQty=0;
            int nMainQty = 0;
            int nPackQty = 0;    
            // One record per reader row, as in FillRecordToReport.
            while (dr.Read())
            {
                Report.DetailGrid.Recordset.Append();
                for (i = 0; i < j; i++)
                {
                    if (!dr.IsDBNull(pairs[i].MatchColumnIndex))
                    {
                        // The raw value is written first. For the quantity column it is replaced
                        // by formatted text further down.
                        pairs[i].grField.Value = dr.GetValue(pairs[i].MatchColumnIndex);
                        // Only the column named IB007 or IB005 is converted. This name check is
                        // exact and case-sensitive, unlike the field matching above.
                        if (dr.GetName(pairs[i].MatchColumnIndex) == "IB007" || dr.GetName(pairs[i].MatchColumnIndex) == "IB005")
                        {
                            // The unit values come from fixed ordinals of the current row, not
                            // from names.
                            strMainUnit = dr.GetValue(0) == null ? "" : dr.GetValue(0).ToString();
                            strPackFlag = dr.GetValue(1) == null ? "" : dr.GetValue(1).ToString();
                            strPackUnit = dr.GetValue(2) == null ? "" : dr.GetValue(2).ToString();
                            strRate = dr.GetValue(3) == null ? "" : dr.GetValue(3).ToString();
                            strLineUnit = dr.GetValue(10) == null ? "" : dr.GetValue(10).ToString();
                            // The value just copied into the field, which is the raw quantity.
                            strQty = pairs[i].grField.Value.ToString();

                            // TryParse sets rate to 0 when it fails, and a rate of 0 sends the row
                            // to the plain branch below.
                            int.TryParse(strRate, out rate);
                            // NumberStyles.Number accepts group separators, and a decimal point if
                            // the fractional digits are zero, so "1,200.00" parses to 1200. Any
                            // other text throws.
                            nQty = int.Parse(strQty, NumberStyles.Number);

                            string strQtyText = "";
                            // The quantity is split only when the pack flag is "1", the line unit
                            // equals the main unit and the rate is nonzero.
                            if (strPackFlag == "1" && strMainUnit == strLineUnit && rate != 0)
                            {

                                // Integer division and remainder do the split. With quantity 30
                                // and rate 12 this gives 2 and 6, printed as "2 <main> 6 <pack> ".
                                // With quantity 24 the remainder is 0 and the text is just "2
                                // <main> ".
                                nMainQty = nQty / rate;
                                nPackQty = nQty % rate;
                                if (nPackQty == 0)
                                    strQtyText = string.Format("{0} {1} ", nMainQty, strMainUnit);
                                else
                                    strQtyText = string.Format("{0} {1} {2} {3} ", nMainQty, strMainUnit, nPackQty, strPackUnit);

                            }
                            else
                            {
                                // Otherwise the whole quantity is printed with the pack unit, so
                                // quantity 30 becomes "30 <pack>".
                                strQtyText = string.Format("{0} {1}", nQty, strPackUnit);
                            }
                            pairs[i].grField.Value = strQtyText;
                        }
                    }
                }
                Report.DetailGrid.Recordset.Post();
            }
        }

        /// <summary>
        /// Entry point that takes its arguments from the context. TransString1 is the type code,
        /// TransString2 the ID, TransString3 the mode kept in m_strMinType, TransString4 the repeat
        /// count and TransString5 the MC015 flag.
        /// </summary>
        public void LoadData(IPluginContext context)
        {
            m_context = context;
            string strType = m_context.TransString1;
            string strID = m_context.TransString2;
            m_strMinType   = m_context.TransString3;
            string strRepeatNumber = m_context.TransString4;
            string strRepeatWithMC015 = m_context.TransString5;
            int iRepeatNumber = 1;
            // An empty repeat count gives 1. An unparsable one also stays 1, because the catch
            // leaves the default untouched.
            if (strRepeatNumber == "")
                iRepeatNumber = 1;
            else
            {
                try
                {
                    iRepeatNumber = int.Parse(strRepeatNumber);
                }
                catch
                {

                }
            }

            bool bRepeatWithMC015 = false;
            // Only the exact lowercase text "true" turns MC015 repetition on.
            if (strRepeatWithMC015 != "true")
                bRepeatWithMC015 = false;
            else
                bRepeatWithMC015 = true;
            
            // OnInitReport chooses the template and builds the query.
            this.OnInitReport(strType, strID,iRepeatNumber,bRepeatWithMC015);
        }

        /// <summary>
        /// Buffers all rows of a reader into a DataTable whose columns come from the reader's
        /// schema table: the first schema column gives each name and DataType gives its type. If
        /// anything throws, the rows copied so far are returned.
        /// </summary>
        public static System.Data.DataTable ConvertDataReaderToDataTable(System.Data.IDataReader dataReader)
        {
            System.Data.DataTable resultTable = new System.Data.DataTable();
            System.Data.DataTable schemaTable = dataReader.GetSchemaTable();
            try
            {
                // Each schema row describes one result column.
                foreach (System.Data.DataRow dataRow in schemaTable.Rows)
                {
                    System.Data.DataColumn dataColumn = new System.Data.DataColumn();
                    dataColumn.DataType = (Type)dataRow["DataType"];
                    dataColumn.ColumnName = dataRow[0].ToString();
                    resultTable.Columns.Add(dataColumn);
                }

                // Values are copied by ordinal, so the table columns must line up with the reader
                // fields in the same order.
                while (dataReader.Read())
                {
                    System.Data.DataRow dataRow = resultTable.NewRow();
                    for (int i = 0; i < dataReader.FieldCount; i++)
                    {
                        dataRow[i] = ((System.Data.IDataRecord)dataReader)[i];
                    }
                    resultTable.Rows.Add(dataRow);
                    dataRow = null;
                }

                schemaTable = null;
                return resultTable;
            }
            catch (System.Exception)
            {
                return resultTable;
            }
        }

        /// <summary>
        /// Another way to buffer a reader. It types the columns with GetFieldType but assigns each
        /// value as its ToString text, and any failure is rethrown inside a new exception that
        /// keeps the original as its inner exception.
        /// </summary>
        protected System.Data.DataTable ConvertDataReaderToDataTable3(System.Data.IDataReader dr)
        {
            System.Data.DataTable objDataTable = new System.Data.DataTable("DataTable");

            try
            {
                int intFieldCount = dr.FieldCount;

                for (int intCounter = 0; intCounter < intFieldCount; ++intCounter)
                {
                    objDataTable.Columns.Add(dr.GetName(intCounter), dr.GetFieldType(intCounter));
                }

                while (dr.Read())
                {
                    System.Data.DataRow objDataRow = objDataTable.NewRow();

                    for (int intCounter = 0; intCounter < dr.FieldCount; ++intCounter)
                    {
                        objDataRow[intCounter] = ((System.Data.IDataRecord)dr)[intCounter].ToString();
                    }

                    objDataTable.Rows.Add(objDataRow);
                }

                return objDataTable;
            }
            catch (System.Exception Ex)
            {
                throw new System.Exception("Conversion error Error!", Ex);
            }
        } // DataReaderToDataTable

        /// <summary>
        /// 小票打印时,记录集根据MC015的值进行重复.编码为不重复,列表为重复.
        /// 如规格: 1箱=12瓶 输入INVI15时多次打印单据是可能是一箱,二箱==24瓶也可以实现自动打印
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public System.Data.DataTable ConvertIReaderToDataTable(IDataReader reader, int iRowNumber,bool bRepeatWithMC015)
        {
            // Copies the reader into a DataTable and appends each source row several times. In
            // MC015 mode, when an MC015 column exists (matched in any letter case), the count is
            // that row's MC015 value; otherwise it is iRowNumber. Rows with MC015 values of 3 and
            // 1 give four table rows, and a count of 0 leaves the row out.
            System.Data.DataTable datatable = new System.Data.DataTable();
            int intFieldcount = reader.FieldCount;
            int iMC015ColIndex = -1 ;

            for (int i = 0; i < intFieldcount; i++)
            {
                datatable.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                if (reader.GetName(i).ToString().ToUpper() == "MC015")
                    iMC015ColIndex = i;
            }

            // BeginLoadData turns off notifications, index upkeep and constraints while rows load,
            // and EndLoadData turns them back on.
            datatable.BeginLoadData();
            object[] values = new object[intFieldcount];

            int iRepeatNumber = 0;
            int ci = 0;

            while (reader.Read())
            {
                // The values array is reused for every row. LoadDataRow copies its contents, and
                // since the table has no primary key each call adds a new row.
                reader.GetValues(values);
                // int.Parse throws if MC015 is empty, DBNull or not an integer.
                if (bRepeatWithMC015 && iMC015ColIndex!=-1)
                    iRepeatNumber = int.Parse(reader.GetValue(iMC015ColIndex).ToString());
                else
                    iRepeatNumber = iRowNumber;

                // With MC015 mode off and iRowNumber 2, every source row appears twice.
                for(ci=0;ci<iRepeatNumber;ci++)
                {
                    datatable.LoadDataRow(values, true);
                }
                
            }
            datatable.EndLoadData();
            return datatable;
        }

        /// <summary>
        /// FetchRecord handler that clears the detail recordset, runs m_sqlBody and fills in the
        /// records. Each restart of the viewer therefore queries the database again.
        /// </summary>
        private void ReportFetchRecord()
        {
            bool bHaveMC015 = false;
            // Emptying first stops a second fetch from adding to the rows already there.
            this.Report.DetailGrid.Recordset.Empty();
            IDataReader drSubClass = m_context.m_IDataBase.GetDataReader(m_sqlBody);
            System.Data.DataTable dtTemp = new System.Data.DataTable();
            // Buffering is needed when MC015 mode is on or the repeat count is above 1. The reader
            // is then read to its end into dtTemp, and the fill uses the table instead. bHaveMC015
            // only records that this buffering took place.
            if (m_bRepeatWithMC015||m_iRepeatNumber>1)
            {
                bHaveMC015 = true;
                dtTemp = ConvertIReaderToDataTable(drSubClass, m_iRepeatNumber, m_bRepeatWithMC015);
            }

            if (drSubClass != null)
            {
                // Every INVI93 variant uses the unit-splitting fill. It reads either a reader over
                // the buffered table, which keeps the same column order, or the live reader.
                if (m_strType == "INVI93"
                    || m_strType=="INVI93_1"
                    || m_strType=="INVI93_2"
                    || m_strType=="INVI93_3"
                    )
                {
                    //从INVI94出来特殊处理  INVI94调价单和小票不打印12瓶的形式
                    FillRecordToReport_INVI93(this.Report, bHaveMC015 ? (IDataReader)dtTemp.CreateDataReader() : drSubClass);
                }
                else
                {
                    // Other types use the DataTable overload when rows were buffered. Otherwise
                    // they use the reader overload, which also replaces TPCX and GIFT.
                    if (bHaveMC015)
                        FillRecordToReport(this.Report, dtTemp);
                    else

                        FillRecordToReport(this.Report, drSubClass);
                }
                // The reader is closed after either path. After buffering it has already been read
                // to its end.
                drSubClass.Close();
            }

            // dtTemp exists even when nothing was buffered, and it is disposed either way.
            if (dtTemp != null)
            {
                dtTemp.Dispose();
                dtTemp = null;
            }

            // Tells timer1_Tick that the report now holds its records.
            m_bInitOK = true;
        }

        //载入报表模板,记录由ReportFetchRecord填入
        private void PrintFiled(string strReportTempName)
        {
            // The path is stored first, so the designer and restore buttons reload the same file.
            m_strReportTemplPath = strReportTempName;
            // A new report on each call drops the old report's data and handler. The new
            // FetchRecord handler runs ReportFetchRecord whenever the viewer needs rows.
            Report = new GridppReport();
            Report.LoadFromFile(strReportTempName);
            Report.FetchRecord += new _IGridppReportEvents_FetchRecordEventHandler(ReportFetchRecord);
            // These parameter values come from fields that LoadPrintInfo fills. Names the template
            // does not define are skipped by SetReportParameter.
            SetReportParameter("CompanyName", m_strCompanyName);
            SetReportParameter("CompanyAddr", m_strCompanyAddr);
            SetReportParameter("CompanyContact", m_strCompanyContactPersion);
            SetReportParameter("CompanyTel", m_strCompanyTel);
            SetReportParameter("CompanyFax", m_strCompanyFax);
            SetReportParameter("Title1", m_strTitle1);
            SetReportParameter("Title2", m_strTitle2);
            SetReportParameter("Foot1", m_strFoot1);
            SetReportParameter("Foot2", m_strFoot2);
            // Stopping the viewer, binding the new report and starting it again makes the viewer
            // render the new template, which fires FetchRecord.
            axGRPrintViewer1.Stop();
            axGRPrintViewer1.Report = Report;
            axGRPrintViewer1.Start();
        }

        private void SetReportParameter(string strName, string strValue)
        {
            // ParameterByName returns null when the template has no such parameter, and the value
            // is then dropped.
            IGRParameter parameter = Report.ParameterByName(strName);
            if (parameter != null)
                parameter.AsString = strValue;
        }

        /// <summary>
        /// Prints a customer record: COPI01 joined with COPI02 and CMSI03 for one MA001, with the
        /// numeric flags MA015 to MA018 turned into text columns.
        /// </summary>
        private void COPI01_PRINT(string strCopID)
        {
            m_strID = SqlEscape(strCopID);
            // The template and its backup share a file name, and the backup sits in the backup
            // subfolder of the template folder.
            string strReportTempName = string.Format("{0}copi01_A4.grf", m_strReportPath);
            m_strReportTemplBakPath = string.Format("{0}backup\\copi01_A4.grf", m_strReportPath);
            try
            {
                // Access gets nested iif expressions and SQL Server gets CASE with the
                // name=expression alias. Both produce the same alias names, so the template fields
                // match on either database.
                if (m_context.IsAccessDatabase)
                {
                    m_sqlBody = string.Format("select COPI01.*,COPI02.*,MK002, iif(MA015=1,'正式会员',iif(MA015=0,'非正式会员')) as QMA015, iif(MA016=1,'允许欠款',iif(MA016=0,'不允许欠款')) as QMA016, iif(MA017=1,'已停用',iif(MA017=0,'未停用')) as QMA017, iif(MA018=1,'是',iif(MA018=0,'否')) as QMA018  FROM  ((COPI01 LEFT JOIN COPI02 ON COPI01.MA001= COPI02.MI001 )  LEFT JOIN CMSI03 ON COPI01.MA010=CMSI03.MK001 ) WHERE MA001='{0}'", m_strID);
                }
                else
                {
                    m_sqlBody = string.Format("select COPI01.*,COPI02.*,MK002, QMA015=case MA015 when 1  then '正式会员' when 0 then '非正式会员' end  , QMA016=case MA016 when 1  then '允许欠款' when 0 then '不允许欠款' end , QMA017=case MA017 when 1  then '已停用'   when 0 then '未停用' end , QMA018=case MA018 when 1  then '是'       when 0 then  '否' end FROM  ((COPI01 LEFT JOIN COPI02 ON COPI01.MA001= COPI02.MI001 )  LEFT JOIN CMSI03 ON COPI01.MA010=CMSI03.MK001 ) WHERE MA001='{0}'", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                // Any exception, for example from LoadFromFile, is shown with its full text in the
                // host's message box instead of being passed on.
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }

        /// <summary>
        /// Reprints a receipt from SCOPI09. The paper size code picks the template: "0" gives 58mm,
        /// "2" gives A4, and "1" or any other value gives 80mm.
        /// </summary>
        private void SCOPI09_PRINT(string strCopID)
        {
            m_strID = SqlEscape(strCopID);
            string strSalePageIndex = "";
            string strReportTempName = string.Format("{0}scopi09_80mm.grf", m_strReportPath);
            m_strReportTemplBakPath = string.Format("{0}backup\\scopi09_80mm.grf", m_strReportPath);
            try
            {
                // Mode "1" uses the second stored paper size and filters by TG031. Any other mode
                // uses the first size and filters by TG001.
                if (m_strMinType == "1")
                {
                    strSalePageIndex = m_strSalePageIndex2;
                }
                else
                {
                    strSalePageIndex = m_strSalePageIndex;
                }

                switch (strSalePageIndex)
                {
                    case "0":
                        strReportTempName = string.Format("{0}scopi09_58mm.grf", m_strReportPath);
                        m_strReportTemplBakPath = string.Format("{0}backup\\scopi09_58mm.grf", m_strReportPath);
                        break;
                    case "1":
                        strReportTempName = string.Format("{0}scopi09_80mm.grf", m_strReportPath);
                        m_strReportTemplBakPath = string.Format("{0}backup\\scopi09_80mm.grf", m_strReportPath);
                        break;
                    case "2":
                        strReportTempName = string.Format("{0}scopi09_A4.grf", m_strReportPath);
                        m_strReportTemplBakPath = string.Format("{0}backup\\scopi09_A4.grf", m_strReportPath);
                        break;
                    default:
                        strReportTempName = string.Format("{0}scopi09_80mm.grf", m_strReportPath);
                        m_strReportTemplBakPath = string.Format("{0}backup\\scopi09_80mm.grf", m_strReportPath);
                        break;
                }

                if (m_strMinType == "1")
                {
                    // STG001 shows TG031 when it is neither null nor empty and otherwise falls
                    // back to TG001. STG016 is TG016 minus TG019, TG020 and TG022. Both branches
                    // use the iif form.
                    m_sqlBody = string.Format("SELECT SCOPI09.*,(TG003+ '（'+TG004+')') AS TG003TG004,(TG016-TG019-TG020-TG022) AS STG016, iif(TG031 is null,TG001,iif(TG031='',TG001,iif(TG031<>'',TG031))) as STG001 FROM  SCOPI09 where TG031='{0}' ", m_strID);
                }
                else
                {
                    m_sqlBody = string.Format("SELECT SCOPI09.*,(TG003+ '（'+TG004+')') AS TG003TG004,(TG016-TG019-TG020-TG022) AS STG016, iif(TG031 is null,TG001,iif(TG031='',TG001,iif(TG031<>'',TG031))) as STG001 FROM  SCOPI09 where TG001='{0}' ", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }

        /// <summary>
        /// Prints a COPI09/COPI10 sales document with its header, customer, ADMI03, INVI15 and
        /// ACTI100 rows where MI004 is 200 or 502. ADMI03 is joined a second time under the alias
        /// QADMI03 to give QMD002 for TG009. m_strSalePageIndex picks the copi05 slip templates or
        /// the copi09 A4 template.
        /// </summary>
        private void COPI09_PRINT(string strCopID)
        {
            m_strID = SqlEscape(strCopID);
            string strReportTempName = string.Format("{0}copi05_80mm.grf", m_strReportPath);
            m_strReportTemplBakPath = string.Format("{0}backup\\copi05_80mm.grf", m_strReportPath);
            try
            {
                switch (m_strSalePageIndex)
                {
                    case "0":
                        strReportTempName = string.Format("{0}copi05_58mm.grf", m_strReportPath);
                        m_strReportTemplBakPath = string.Format("{0}backup\\copi05_58mm.grf", m_strReportPath);
                        break;
                    case "1":
                        strReportTempName = string.Format("{0}copi05_80mm.grf", m_strReportPath);
                        m_strReportTemplBakPath = string.Format("{0}backup\\copi05_80mm.grf", m_strReportPath);
                        break;
                    case "2":
                        strReportTempName = string.Format("{0}copi09_A4.grf", m_strReportPath);
                        m_strReportTemplBakPath = string.Format("{0}backup\\copi09_A4.grf", m_strReportPath);
                        break;
                    default:
                        strReportTempName = string.Format("{0}copi05_80mm.grf", m_strReportPath);
                        m_strReportTemplBakPath = string.Format("{0}backup\\copi05_80mm.grf", m_strReportPath);
                        break;
                }

                // In this method the first branch is the SQL Server query and the else branch is
                // the Access one.
                if (!m_context.IsAccessDatabase)
                {
                    m_sqlBody = string.Format("SELECT COPI09.*,COPI10.*,MB002,MB003,MD002,MA002,MA005,MA006,MA010,MI020,QMD002, QTG008=CASE TG008 when 'Y' then '已审核' when 'N' then '未审核' when 'V' then '已作废' end , QTG012=CASE TG012 when 'Y' then '已收款' when 'N' then '未收款' end  FROM (((((COPI10 LEFT JOIN COPI09 ON COPI10.TH001 = COPI09.TG001)  LEFT JOIN COPI01 ON COPI09.TG002 = COPI01.MA001)  LEFT JOIN ADMI03 ON COPI09.TG010 = ADMI03.MD001)  LEFT JOIN INVI15 ON COPI10.TH003 = INVI15.MB001)  LEFT JOIN ACTI100 ON (COPI09.TG001 = ACTI100.MI007 AND (ACTI100.MI004='200' or ACTI100.MI004='502') ))  LEFT JOIN (SELECT MD001 AS QMD001, MD002 AS QMD002 FROM ADMI03) AS QADMI03 ON COPI09.TG009 = QADMI03.QMD001  WHERE TH001='{0}'", m_strID);
                }
                else
                {
                    m_sqlBody = string.Format("SELECT COPI09.*,COPI10.*,MB002,MB003,MD002,MA002,MA005,MA006,MA010,MI020,QMD002, iif(TG008='Y','已审核',iif(TG008='N','未审核',iif(TG008='V','已作废'))) as QTG008, iif(TG012='Y','已收款',iif(TG012='N','未收款')) as QTG012 FROM (((((COPI10 LEFT JOIN COPI09 ON COPI10.TH001 = COPI09.TG001)  LEFT JOIN COPI01 ON COPI09.TG002 = COPI01.MA001)  LEFT JOIN ADMI03 ON COPI09.TG010 = ADMI03.MD001)  LEFT JOIN INVI15 ON COPI10.TH003 = INVI15.MB001)  LEFT JOIN ACTI100 ON (COPI09.TG001 = ACTI100.MI007 AND (ACTI100.MI004='200' or ACTI100.MI004='502') ))  LEFT JOIN (SELECT MD001 AS QMD001, MD002 AS QMD002 FROM ADMI03) AS QADMI03 ON COPI09.TG009 = QADMI03.QMD001  WHERE TH001='{0}'", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }

        /// <summary>
        /// Same query as COPI09, but without the QADMI03 join and with ACTI100 limited to MI004
        /// 200. The paper size comes straight from TransString3 rather than from the stored
        /// setting.
        /// </summary>
        private void COPI05_PRINT(string strCopID)
        {
            m_strID = SqlEscape(strCopID);
            string strReportTempName = string.Format("{0}copi05_80mm.grf", m_strReportPath);
            m_strReportTemplBakPath = string.Format("{0}backup\\copi05_80mm.grf", m_strReportPath);
            try
            {
                switch (m_context.TransString3)
                {
                    case "0":
                        strReportTempName = string.Format("{0}copi05_58mm.grf", m_strReportPath);
                        m_strReportTemplBakPath = string.Format("{0}backup\\copi05_58mm.grf", m_strReportPath);
                        break;
                    case "1":
                        strReportTempName = string.Format("{0}copi05_80mm.grf", m_strReportPath);
                        m_strReportTemplBakPath = string.Format("{0}backup\\copi05_80mm.grf", m_strReportPath);
                        break;
                    case "2":
                        strReportTempName = string.Format("{0}copi09_A4.grf", m_strReportPath);
                        m_strReportTemplBakPath = string.Format("{0}backup\\copi09_A4.grf", m_strReportPath);
                        break;
                    default:
                        strReportTempName = string.Format("{0}copi05_80mm.grf", m_strReportPath);
                        m_strReportTemplBakPath = string.Format("{0}backup\\copi05_80mm.grf", m_strReportPath);
                        break;
                }

                if (!m_context.IsAccessDatabase)
                {
                    m_sqlBody = string.Format("SELECT COPI09.*,COPI10.*,MB002,MB003,MD002,MA002,MA005,MA006,MA010,MI020, QTG008=CASE TG008 when 'Y' then '已审核' when 'N' then '未审核' when 'V' then '已作废' end , QTG012=CASE TG012 when 'Y' then '已收款' when 'N' then '未收款' end  FROM ((((COPI10 LEFT JOIN COPI09 ON COPI10.TH001 = COPI09.TG001)  LEFT JOIN COPI01 ON COPI09.TG002 = COPI01.MA001)  LEFT JOIN ADMI03 ON COPI09.TG010 = ADMI03.MD001)  LEFT JOIN INVI15 ON COPI10.TH003 = INVI15.MB001)  LEFT JOIN ACTI100 ON (COPI10.TH001 = ACTI100.MI007 AND ACTI100.MI004='200')  WHERE TH001='{0}'", m_strID);
                }
                else
                {
                    m_sqlBody = string.Format("SELECT COPI09.*,COPI10.*,MB002,MB003,MD002,MA002,MA005,MA006,MA010,MI020, iif(TG008='Y','已审核',iif(TG008='N','未审核',iif(TG008='V','已作废'))) as QTG008, iif(TG012='Y','已收款',iif(TG012='N','未收款')) as QTG012 FROM ((((COPI10 LEFT JOIN COPI09 ON COPI10.TH001 = COPI09.TG001)  LEFT JOIN COPI01 ON COPI09.TG002 = COPI01.MA001)  LEFT JOIN ADMI03 ON COPI09.TG010 = ADMI03.MD001)  LEFT JOIN INVI15 ON COPI10.TH003 = INVI15.MB001)  LEFT JOIN ACTI100 ON (COPI10.TH001 = ACTI100.MI007 AND ACTI100.MI004='200')  WHERE TH001='{0}'", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }

        /// <summary>
        /// Prints a COPI14/COPI15 document for one TB001, with the TA005 status turned into text.
        /// </summary>
        private void COPI14_PRINT(string strCopID)
        {
            m_strID = SqlEscape(strCopID);
            string strReportTempName = string.Format("{0}copi14_A4.grf", m_strReportPath);
            m_strReportTemplBakPath = string.Format("{0}backup\\copi14_A4.grf", m_strReportPath);
            try
            {
                if (m_context.IsAccessDatabase)
                {
                    m_sqlBody = string.Format("SELECT COPI15.*,COPI14.*,MB002,MB003,MD002,MA002,MA005,MA006,MA010,  iif(TA005='Y','已审核',iif(TA005='N','未审核',iif(TA005='V','已作废'))) as QTA005  FROM (((COPI15 LEFT JOIN COPI14 ON COPI15.TB001 = COPI14.TA001)  LEFT JOIN COPI01 ON COPI14.TA002 = COPI01.MA001)  LEFT JOIN ADMI03 ON COPI14.TA008 = ADMI03.MD001)  LEFT JOIN INVI15 ON COPI15.TB002 = INVI15.MB001  WHERE TB001='{0}'", m_strID);
                }
                else
                {
                    m_sqlBody = string.Format("SELECT COPI15.*,COPI14.*,MB002,MB003,MD002,MA002,MA005,MA006,MA010,  QTA005=CASE TA005 when 'Y' then '已审核' when 'N' then '未审核' when 'V' then '已作废' end   FROM (((COPI15 LEFT JOIN COPI14 ON COPI15.TB001 = COPI14.TA001)  LEFT JOIN COPI01 ON COPI14.TA002 = COPI01.MA001)  LEFT JOIN ADMI03 ON COPI14.TA008 = ADMI03.MD001)  LEFT JOIN INVI15 ON COPI15.TB002 = INVI15.MB001  WHERE TB001='{0}'", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }

        /// <summary>
        /// Prints a COPI07/COPI08 document for one TD001, ordered by TD002 so the lines keep their
        /// sequence. QMD002 comes from the second ADMI03 join on TC009.
        /// </summary>
        private void COPI07_PRINT(string strCopID)
        {
            m_strID = SqlEscape(strCopID);
            string strReportTempName = string.Format("{0}copi07_A4.grf", m_strReportPath);
            m_strReportTemplBakPath = string.Format("{0}backup\\copi07_A4.grf", m_strReportPath);
            try
            {
                if (m_context.IsAccessDatabase)
                {
                    m_sqlBody = string.Format("SELECT COPI07.*,COPI08.*,MB002,MB003,MD002,MA002,MA005,MA006,MA010,QMD002, iif(TC008='Y','已审核',iif(TC008='N','未审核',iif(TC008='V','已作废'))) as QTC008  FROM ((((COPI08 LEFT JOIN COPI07 ON COPI08.TD001 = COPI07.TC001)  LEFT JOIN COPI01 ON COPI07.TC002 = COPI01.MA001)  LEFT JOIN ADMI03 ON COPI07.TC010 = ADMI03.MD001)  LEFT JOIN INVI15 ON COPI08.TD003 = INVI15.MB001)  LEFT JOIN (SELECT MD001 AS QMD001, MD002 AS QMD002 FROM ADMI03) AS QADMI03 ON COPI07.TC009 = QADMI03.QMD001  WHERE TD001='{0}' order by TD002", m_strID);
                }
                else
                {
                    m_sqlBody = string.Format("SELECT COPI07.*,COPI08.*,MB002,MB003,MD002,MA002,MA005,MA006,MA010,QMD002, QTC008=CASE TC008 when 'Y' then '已审核' when 'N' then '未审核' when 'V' then '已作废' end   FROM ((((COPI08 LEFT JOIN COPI07 ON COPI08.TD001 = COPI07.TC001)  LEFT JOIN COPI01 ON COPI07.TC002 = COPI01.MA001)  LEFT JOIN ADMI03 ON COPI07.TC010 = ADMI03.MD001)  LEFT JOIN INVI15 ON COPI08.TD003 = INVI15.MB001)  LEFT JOIN (SELECT MD001 AS QMD001, MD002 AS QMD002 FROM ADMI03) AS QADMI03 ON COPI07.TC009 = QADMI03.QMD001  WHERE TD001='{0}' order by TD002", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }

        /// <summary>
        /// Prints a COPI11/COPI12 document for one TJ001, with TI008 status and TI012 refund state
        /// turned into text.
        /// </summary>
        private void COPI11_PRINT(string strCopID)
        {
            m_strID = SqlEscape(strCopID);
            string strReportTempName = string.Format("{0}copi11_A4.grf", m_strReportPath);
            m_strReportTemplBakPath = string.Format("{0}backup\\copi11_A4.grf", m_strReportPath);
            try
            {
                if (m_context.IsAccessDatabase)
                {
                    m_sqlBody = string.Format("SELECT COPI11.*,COPI12.*,MB002,MB003,MD002,MA002,MA005,MA006,MA010, iif(TI008='Y','已审核',iif(TI008='N','未审核',iif(TI008='V','已作废'))) as QTI008, iif(TI012='Y','已退款',iif(TI012='N','未退款')) as QTI012 FROM (((COPI12 LEFT JOIN COPI11 ON COPI12.TJ001 = COPI11.TI001)  LEFT JOIN COPI01 ON COPI11.TI002 = COPI01.MA001)  LEFT JOIN ADMI03 ON COPI11.TI010 = ADMI03.MD001)  LEFT JOIN INVI15 ON COPI12.TJ003 = INVI15.MB001  WHERE TJ001='{0}'", m_strID);
                }
                else
                {
                    m_sqlBody = string.Format("SELECT COPI11.*,COPI12.*,MB002,MB003,MD002,MA002,MA005,MA006,MA010, QTI008=CASE TI008 WHEN 'Y' THEN '已审核' WHEN 'N' THEN '未审核' WHEN 'V' THEN '已作废' END, QTI012=CASE TI012 WHEN 'Y' THEN '已退款' WHEN 'N' THEN '未退款' END  FROM (((COPI12 LEFT JOIN COPI11 ON COPI12.TJ001 = COPI11.TI001)  LEFT JOIN COPI01 ON COPI11.TI002 = COPI01.MA001)  LEFT JOIN ADMI03 ON COPI11.TI010 = ADMI03.MD001)  LEFT JOIN INVI15 ON COPI12.TJ003 = INVI15.MB001  WHERE TJ001='{0}'", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }

        ///////////////////////////采购模块
        private void PURI01_PRINT(string strCopID)
        {
            // Prints a supplier record from PURI01 for one MA001, with MA023 turned into text.
            m_strID = SqlEscape(strCopID);
            string strReportTempName = string.Format("{0}puri01_A4.grf", m_strReportPath);
            m_strReportTemplBakPath = string.Format("{0}backup\\puri01_A4.grf", m_strReportPath);
            try
            {
                if (m_context.IsAccessDatabase) //往Acc数据库中取数
                {
                    m_sqlBody = string.Format("select PURI01.* , iif(MA023=1,'已停用',iif(MA023=0,'未停用')) as QMA023  FROM   PURI01 WHERE MA001='{0}'", m_strID);
                }
                else
                {
                    m_sqlBody = string.Format("select PURI01.* , QMA023=case MA023 when 1  then '已停用'   when 0 then '未停用' end  FROM  PURI01  WHERE MA001='{0}'", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }

        private void PURI14_PRINT(string strCopID)
        {
            // Prints a PURI14/PURI15 document for one TB001. PURI01.* brings in every supplier
            // column.
            m_strID = SqlEscape(strCopID);
            string strReportTempName = string.Format("{0}puri14_A4.grf", m_strReportPath);
            m_strReportTemplBakPath = string.Format("{0}backup\\puri14_A4.grf", m_strReportPath);
            try
            {
                if (m_context.IsAccessDatabase)
                {
                    m_sqlBody = string.Format("SELECT PURI15.*,PURI14.*,MB002,MB003,MD002,PURI01.*,  iif(TA005='Y','已审核',iif(TA005='N','未审核',iif(TA005='V','已作废'))) as QTA005  FROM (((PURI15 LEFT JOIN PURI14 ON PURI15.TB001 = PURI14.TA001)  LEFT JOIN PURI01 ON PURI14.TA002 =PURI01.MA001)  LEFT JOIN ADMI03 ON PURI14.TA008 = ADMI03.MD001)  LEFT JOIN INVI15 ON PURI15.TB002 = INVI15.MB001  WHERE TB001='{0}'", m_strID);
                }
                else
                {
                    m_sqlBody = string.Format("SELECT PURI15.*,PURI14.*,MB002,MB003,MD002,PURI01.*,  QTA005=CASE TA005 when 'Y' then '已审核' when 'N' then '未审核' when 'V' then '已作废' end   FROM (((PURI15 LEFT JOIN PURI14 ON PURI15.TB001 = PURI14.TA001)  LEFT JOIN PURI01 ON PURI14.TA002 = PURI01.MA001)  LEFT JOIN ADMI03 ON PURI14.TA008 = ADMI03.MD001)  LEFT JOIN INVI15 ON PURI15.TB002 = INVI15.MB001  WHERE TB001='{0}'", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }

        private void PURI07_PRINT(string strCopID)
        {
            // Prints a PURI07/PURI08 document for one TD001, ordered by TD002. The alias QADMI03
            // gives QMD002 for TC009.
            m_strID = SqlEscape(strCopID);
            string strReportTempName = string.Format("{0}PURI07_A4.grf", m_strReportPath);
            m_strReportTemplBakPath = string.Format("{0}backup\\PURI07_A4.grf", m_strReportPath);
            try
            {
                if (m_context.IsAccessDatabase)
                {
                    m_sqlBody = string.Format("SELECT PURI07.*,PURI08.*,MB002,MB003,MD002,PURI01.*,QMD002, iif(TC008='Y','已审核',iif(TC008='N','未审核',iif(TC008='V','已作废'))) as QTC008  FROM ((((PURI08 LEFT JOIN PURI07 ON PURI08.TD001 = PURI07.TC001)  LEFT JOIN PURI01 ON PURI07.TC002 = PURI01.MA001)  LEFT JOIN ADMI03 ON PURI07.TC010 = ADMI03.MD001)  LEFT JOIN INVI15 ON PURI08.TD003 = INVI15.MB001)  LEFT JOIN (SELECT MD001 AS QMD001, MD002 AS QMD002 FROM ADMI03) AS QADMI03 ON PURI07.TC009 = QADMI03.QMD001  WHERE TD001='{0}' order by TD002", m_strID);
                }
                else
                {
                    m_sqlBody = string.Format("SELECT PURI07.*,PURI08.*,MB002,MB003,MD002,PURI01.*,QMD002, QTC008=CASE TC008 when 'Y' then '已审核' when 'N' then '未审核' when 'V' then '已作废' end   FROM ((((PURI08 LEFT JOIN PURI07 ON PURI08.TD001 = PURI07.TC001)  LEFT JOIN PURI01 ON PURI07.TC002 = PURI01.MA001)  LEFT JOIN ADMI03 ON PURI07.TC010 = ADMI03.MD001)  LEFT JOIN INVI15 ON PURI08.TD003 = INVI15.MB001)  LEFT JOIN (SELECT MD001 AS QMD001, MD002 AS QMD002 FROM ADMI03) AS QADMI03 ON PURI07.TC009 = QADMI03.QMD001  WHERE TD001='{0}' order by TD002", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }


        private void PURI09_PRINT(string strCopID)
        {
            // Prints a PURI09/PURI10 document for one TH001, with TG012 turned into paid or unpaid
            // text. The first branch here is the SQL Server query.
            m_strID = SqlEscape(strCopID);
            string strReportTempName = string.Format("{0}puri09_A4.grf", m_strReportPath);
            m_strReportTemplBakPath = string.Format("{0}backup\\puri09_A4.grf", m_strReportPath);
            try
            {
                if (!m_context.IsAccessDatabase)
                {
                    m_sqlBody = string.Format("SELECT PURI09.*,PURI10.*,MB002,MB003,MD002,PURI01.*,QMD002, QTG008=CASE TG008 when 'Y' then '已审核' when 'N' then '未审核' when 'V' then '已作废' end , QTG012=CASE TG012 when 'Y' then '已付款' when 'N' then '未付款' end  FROM ((((PURI10 LEFT JOIN PURI09 ON PURI10.TH001 = PURI09.TG001)  LEFT JOIN PURI01 ON PURI09.TG002 = PURI01.MA001)  LEFT JOIN ADMI03 ON PURI09.TG010 = ADMI03.MD001)  LEFT JOIN INVI15 ON PURI10.TH003 = INVI15.MB001)   LEFT JOIN (SELECT MD001 AS QMD001, MD002 AS QMD002 FROM ADMI03) AS QADMI03 ON PURI09.TG009 = QADMI03.QMD001  WHERE TH001='{0}'", m_strID);

                }
                else
                {
                    m_sqlBody = string.Format("SELECT PURI09.*,PURI10.*,MB002,MB003,MD002,PURI01.*,QMD002, iif(TG008='Y','已审核',iif(TG008='N','未审核',iif(TG008='V','已作废'))) as QTG008, iif(TG012='Y','已付款',iif(TG012='N','未付款')) as QTG012 FROM ((((PURI10 LEFT JOIN PURI09 ON PURI10.TH001 = PURI09.TG001)  LEFT JOIN PURI01 ON PURI09.TG002 = PURI01.MA001)  LEFT JOIN ADMI03 ON PURI09.TG010 = ADMI03.MD001)  LEFT JOIN INVI15 ON PURI10.TH003 = INVI15.MB001)  LEFT JOIN (SELECT MD001 AS QMD001, MD002 AS QMD002 FROM ADMI03) AS QADMI03 ON PURI09.TG009 = QADMI03.QMD001  WHERE TH001='{0}'", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }

        private void PURI11_PRINT(string strCopID)
        {
            // Prints a PURI11/PURI12 document for one TJ001. Its MA columns come from the joined
            // PURI01.
            m_strID = SqlEscape(strCopID);
            string strReportTempName = string.Format("{0}PURI11_A4.grf", m_strReportPath);
            m_strReportTemplBakPath = string.Format("{0}backup\\PURI11_A4.grf", m_strReportPath);
            try
            {
                if (m_context.IsAccessDatabase) //往Acc数据库中取数
                {
                    m_sqlBody = string.Format("SELECT PURI11.*,PURI12.*,MB002,MB003,MD002,MA002,MA005,MA006,MA010, iif(TI008='Y','已审核',iif(TI008='N','未审核',iif(TI008='V','已作废'))) as QTI008, iif(TI012='Y','已退款',iif(TI012='N','未退款')) as QTI012 FROM (((PURI12 LEFT JOIN PURI11 ON PURI12.TJ001 = PURI11.TI001)  LEFT JOIN PURI01 ON PURI11.TI002 = PURI01.MA001)  LEFT JOIN ADMI03 ON PURI11.TI010 = ADMI03.MD001)  LEFT JOIN INVI15 ON PURI12.TJ003 = INVI15.MB001  WHERE TJ001='{0}'", m_strID);
                }
                else
                {
                    m_sqlBody = string.Format("SELECT PURI11.*,PURI12.*,MB002,MB003,MD002,MA002,MA005,MA006,MA010, QTI008=CASE TI008 WHEN 'Y' THEN '已审核' WHEN 'N' THEN '未审核' WHEN 'V' THEN '已作废' END, QTI012=CASE TI012 WHEN 'Y' THEN '已退款' WHEN 'N' THEN '未退款' END  FROM (((PURI12 LEFT JOIN PURI11 ON PURI12.TJ001 = PURI11.TI001)  LEFT JOIN PURI01 ON PURI11.TI002 = PURI01.MA001)  LEFT JOIN ADMI03 ON PURI11.TI010 = ADMI03.MD001)  LEFT JOIN INVI15 ON PURI12.TJ003 = INVI15.MB001  WHERE TJ001='{0}'", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }

        ////////商品信息
        private void INVI15_PRINT(string strCopID)
        {
            // Prints an item record from INVI15 for one MB001, with MB023 turned into text.
            m_strID = SqlEscape(strCopID);
            string strReportTempName = string.Format("{0}invi15_A4.grf", m_strReportPath);
            m_strReportTemplBakPath = string.Format("{0}backup\\invi15_A4.grf", m_strReportPath);
            try
            {
                if (m_context.IsAccessDatabase)
                {
                    m_sqlBody = string.Format("select INVI15.* , iif(MB023=1,'已停用',iif(MB023=0,'未停用')) as QMB023  FROM   INVI15 WHERE MB001='{0}'", m_strID);
                }
                else
                {
                    m_sqlBody = string.Format("select INVI15.* , QMB023=case MB023 when 1  then '已停用'   when 0 then '未停用' end  FROM  INVI15  WHERE MB001='{0}'", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }

        private void INVI15_BJ_A4(string strCopID)
        {
            // Prints price labels on A4 from INVI999. The ID is not escaped and is placed right
            // after FROM INVI999, so it is used as the rest of the statement; an empty string
            // selects every row.
            m_strID = strCopID;
            string strReportTempName = string.Format("{0}invi15_bj_A4.grf", m_strReportPath);
            m_strReportTemplBakPath = string.Format("{0}backup\\invi15_bj_A4.grf", m_strReportPath);
            try
            {
                if (m_context.IsAccessDatabase)
                {
                    m_sqlBody = string.Format("select INVI999.* , iif(MC024=1,'已启用',iif(MC024=0,'未启用')) as SMC024  FROM   INVI999  {0}", m_strID);
                }
                else
                {
                    m_sqlBody = string.Format("select INVI999.* , SMC024=case MC024 when 1  then '已启用'   when 0 then '未启用' end  FROM  INVI999   {0}", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }

        private void INVI15_BJ_PRINT(string strCopID)
        {
            // Same query and argument handling as INVI15_BJ_A4, but with the invi15_bj template.
            m_strID = strCopID;
            string strReportTempName = string.Format("{0}invi15_bj.grf", m_strReportPath);
            m_strReportTemplBakPath = string.Format("{0}backup\\invi15_bj.grf", m_strReportPath);
            try
            {
                if (m_context.IsAccessDatabase)
                {
                    m_sqlBody = string.Format("select INVI999.* , iif(MC024=1,'已启用',iif(MC024=0,'未启用')) as SMC024  FROM   INVI999  {0}", m_strID);
                }
                else
                {
                    m_sqlBody = string.Format("select INVI999.* , SMC024=case MC024 when 1  then '已启用'   when 0 then '未启用' end  FROM  INVI999   {0}", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }

        private void INVI89_PRINT(string strCopID)
        {
            // Prints an INVI89/INVI90 document for one IB001, sorted by IB005. QMD002 comes from a
            // second ADMI03 join on IA003.
            m_strID = SqlEscape(strCopID);
            string strReportTempName = string.Format("{0}invi89_A4.grf", m_strReportPath);
            m_strReportTemplBakPath = string.Format("{0}backup\\invi89_A4.grf", m_strReportPath);
            try
            {
                if (m_context.IsAccessDatabase)
                {
                    m_sqlBody = string.Format("SELECT INVI89.*,INVI90.*,MB002,MB003,MD002,QMD002 , iif(IA005='Y','已审核',iif(IA005='N','未审核',iif(IA005='V','已作废'))) as QIA005  FROM (((INVI90 LEFT JOIN INVI89 ON INVI90.IB001 = INVI89.IA001)  LEFT JOIN INVI15 ON INVI90.IB002 = INVI15.MB001)  LEFT JOIN ADMI03 ON INVI89.IA008 = ADMI03.MD001)  LEFT JOIN (SELECT MD001 AS QMD001, MD002 AS QMD002 FROM ADMI03) AS QADMI03 ON INVI89.IA003 = QADMI03.QMD001  WHERE IB001='{0}' ORDER BY IB005 ASC", m_strID);
                }
                else
                {
                    m_sqlBody = string.Format("SELECT INVI89.*,INVI90.*,MB002,MB003,MD002,QMD002 ,  QIA005= CASE IA005 WHEN 'Y' THEN '已审核' when 'N' then '未审核' end  FROM (((INVI90 LEFT JOIN INVI89 ON INVI90.IB001 = INVI89.IA001)  LEFT JOIN INVI15 ON INVI90.IB002 = INVI15.MB001)  LEFT JOIN ADMI03 ON INVI89.IA008 = ADMI03.MD001)  LEFT JOIN (SELECT MD001 AS QMD001, MD002 AS QMD002 FROM ADMI03) AS QADMI03 ON INVI89.IA003 = QADMI03.QMD001  WHERE IB001='{0}' ORDER BY IB005 ASC", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }

        private void INVI91_PRINT(string strCopID)
        {
            // Prints an INVI91/INVI92 document, built the same way as INVI89.
            m_strID = SqlEscape(strCopID);
            string strReportTempName = string.Format("{0}invi91_A4.grf", m_strReportPath);
            m_strReportTemplBakPath = string.Format("{0}backup\\invi91_A4.grf", m_strReportPath);
            try
            {
                if (m_context.IsAccessDatabase)
                {
                    m_sqlBody = string.Format("SELECT INVI91.*,INVI92.*,MB002,MB003,MD002,QMD002 , iif(IA005='Y','已审核',iif(IA005='N','未审核',iif(IA005='V','已作废'))) as QIA005  FROM (((INVI92 LEFT JOIN INVI91 ON INVI92.IB001 = INVI91.IA001)  LEFT JOIN INVI15 ON INVI92.IB002 = INVI15.MB001)  LEFT JOIN ADMI03 ON INVI91.IA008 = ADMI03.MD001)  LEFT JOIN (SELECT MD001 AS QMD001, MD002 AS QMD002 FROM ADMI03) AS QADMI03 ON INVI91.IA003 = QADMI03.QMD001  WHERE IB001='{0}' ORDER BY IB005 ASC", m_strID);
                }
                else
                {
                    m_sqlBody = string.Format("SELECT INVI91.*,INVI92.*,MB002,MB003,MD002,QMD002 ,  QIA005= CASE IA005 WHEN 'Y' THEN '已审核' when 'N' then '未审核' end  FROM (((INVI92 LEFT JOIN INVI91 ON INVI92.IB001 = INVI91.IA001)  LEFT JOIN INVI15 ON INVI92.IB002 = INVI15.MB001)  LEFT JOIN ADMI03 ON INVI91.IA008 = ADMI03.MD001)  LEFT JOIN (SELECT MD001 AS QMD001, MD002 AS QMD002 FROM ADMI03) AS QADMI03 ON INVI91.IA003 = QADMI03.QMD001  WHERE IB001='{0}' ORDER BY IB005 ASC", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }

        private void INVI97_PRINT(string strCopID)
        {
            // Prints an INVI97/INVI98 document, built the same way as INVI89.
            m_strID = SqlEscape(strCopID);
            string strReportTempName = string.Format("{0}invi97_A4.grf", m_strReportPath);
            m_strReportTemplBakPath = string.Format("{0}backup\\invi97_A4.grf", m_strReportPath);
            try
            {
                if (m_context.IsAccessDatabase)
                {
                    m_sqlBody = string.Format("SELECT INVI97.*,INVI98.*,MB002,MB003,MD002,QMD002 , iif(IA005='Y','已审核',iif(IA005='N','未审核',iif(IA005='V','已作废'))) as QIA005  FROM (((INVI98 LEFT JOIN INVI97 ON INVI98.IB001 = INVI97.IA001)  LEFT JOIN INVI15 ON INVI98.IB002 = INVI15.MB001)  LEFT JOIN ADMI03 ON INVI97.IA008 = ADMI03.MD001)  LEFT JOIN (SELECT MD001 AS QMD001, MD002 AS QMD002 FROM ADMI03) AS QADMI03 ON INVI97.IA003 = QADMI03.QMD001  WHERE IB001='{0}' ORDER BY IB005 ASC", m_strID);
                }
                else
                {
                    m_sqlBody = string.Format("SELECT INVI97.*,INVI98.*,MB002,MB003,MD002,QMD002 ,  QIA005= CASE IA005 WHEN 'Y' THEN '已审核' when 'N' then '未审核' end  FROM (((INVI98 LEFT JOIN INVI97 ON INVI98.IB001 = INVI97.IA001)  LEFT JOIN INVI15 ON INVI98.IB002 = INVI15.MB001)  LEFT JOIN ADMI03 ON INVI97.IA008 = ADMI03.MD001)  LEFT JOIN (SELECT MD001 AS QMD001, MD002 AS QMD002 FROM ADMI03) AS QADMI03 ON INVI97.IA003 = QADMI03.QMD001  WHERE IB001='{0}' ORDER BY IB005 ASC", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }
        private void INVI95_PRINT(string strCopID)
        {
            // Prints an INVI95/INVI96 document for one IB001. Unlike INVI89 it has no second
            // ADMI03 join.
            m_strID = SqlEscape(strCopID);
            string strReportTempName = string.Format("{0}invi95_A4.grf", m_strReportPath);
            m_strReportTemplBakPath = string.Format("{0}backup\\invi95_A4.grf", m_strReportPath);
            try
            {
                if (m_context.IsAccessDatabase)
                {
                    m_sqlBody = string.Format("SELECT INVI95.*,INVI96.*,MB002,MB003,MD002, iif(IA005='Y','已审核',iif(IA005='N','未审核',iif(IA005='V','已作废'))) as QIA005  FROM ((INVI96 LEFT JOIN INVI95 ON INVI96.IB001 = INVI95.IA001)  LEFT JOIN INVI15 ON INVI96.IB002 = INVI15.MB001)  LEFT JOIN ADMI03 ON INVI95.IA008 = ADMI03.MD001  WHERE IB001='{0}' ORDER BY IB005 ASC", m_strID);
                }
                else
                {
                    m_sqlBody = string.Format("SELECT INVI95.*,INVI96.*,MB002,MB003,MD002 ,  QIA005= CASE IA005 WHEN 'Y' THEN '已审核' when 'N' then '未审核' end  FROM  ((INVI96 LEFT JOIN INVI95 ON INVI96.IB001 = INVI95.IA001)  LEFT JOIN INVI15 ON INVI96.IB002 = INVI15.MB001)  LEFT JOIN ADMI03 ON INVI95.IA008 = ADMI03.MD001   WHERE IB001='{0}' ORDER BY IB005 ASC", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }

        private void INVI93_PRINT(string strCopID, int type)
        {
            // Prints an INVI93/INVI94 price sheet. Types 1 and 2 have their own templates, and any
            // other value uses the type 3 template.
            m_strID = SqlEscape(strCopID);
            string strReportTempName;
            if (type == 1)
            {
                strReportTempName = string.Format("{0}invi93_1_A4.grf", m_strReportPath);
                m_strReportTemplBakPath = string.Format("{0}backup\\invi93_1_A4.grf", m_strReportPath);
            }
            else if (type == 2)
            {
                strReportTempName = string.Format("{0}invi93_2_A4.grf", m_strReportPath);
                m_strReportTemplBakPath = string.Format("{0}backup\\invi93_2_A4.grf", m_strReportPath);
            }
            else
            {
                strReportTempName = string.Format("{0}invi93_3_A4.grf", m_strReportPath);
                m_strReportTemplBakPath = string.Format("{0}backup\\invi93_3_A4.grf", m_strReportPath);
            }
 
            try
            {
                // MB005 to MB008 come first and IB003 sits at position 10 because
                // FillRecordToReport_INVI93 reads unit data by position. Reordering these columns
                // changes the quantity text.
                if (m_context.IsAccessDatabase)
                {
                    m_sqlBody = string.Format("SELECT MB005,MB006,MB007,MB008,MB002,MB003,MD002,MD008,IB001,IB002,IB003,IB004,IB005,IB006,IB007,INVI93.*, iif(IA005='Y','已审核',iif(IA005='N','未审核',iif(IA005='V','已作废'))) as QIA005  FROM ((INVI94 LEFT JOIN INVI93 ON INVI94.IB001 = INVI93.IA001)  LEFT JOIN INVI15 ON INVI94.IB002 = INVI15.MB001)  LEFT JOIN ADMI03 ON INVI93.IA008 = ADMI03.MD001  WHERE IB001='{0}' ORDER BY IB006 ASC", m_strID);
                }
                else
                {
                    m_sqlBody = string.Format("SELECT MB005,MB006,MB007,MB008,MB002,MB003,MD002,MD008,IB001,IB002,IB003,IB004,IB005,IB006,IB007,INVI93.*,  QIA005= CASE IA005 WHEN 'Y' THEN '已审核' when 'N' then '未审核' end  FROM  ((INVI94 LEFT JOIN INVI93 ON INVI94.IB001 = INVI93.IA001)  LEFT JOIN INVI15 ON INVI94.IB002 = INVI15.MB001)  LEFT JOIN ADMI03 ON INVI93.IA008 = ADMI03.MD001   WHERE IB001='{0}' ORDER BY IB006 ASC", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }

        private void ACTI100F_PRINT(string strCopID, int type)
        {
            // Prints ACTI100 vouchers. Types 1 to 4 print one MI001, joined through MI007 to
            // PURI09, PURI11, COPI09 or COPI11. Types 5 to 8 use the same joins summed over
            // several IDs, and types 9 and 10 join PURI01 or COPI01 directly on MI022. Types 1, 4,
            // 5, 8 and 9 read MI009, while the others read MI008, each copied into an S alias and
            // a B alias.
            m_strID = SqlEscape(strCopID);
            string strReportTempName = "";
            // The templates come in pairs: 1 and 5 share the PURI09 template, 2 and 6 PURI11, 3
            // and 7 COPI09, and 4 and 8 COPI11.
            if (type == 1 || type == 5)
            {
                strReportTempName = string.Format("{0}ACT100_PURI09_A4.grf", m_strReportPath);
                m_strReportTemplBakPath = string.Format("{0}backup\\ACT100_PURI09_A4.grf", m_strReportPath);
            }
            else if (type == 2 || type == 6)
            {
                strReportTempName = string.Format("{0}ACT100_PURI11_A4.grf", m_strReportPath);
                m_strReportTemplBakPath = string.Format("{0}backup\\ACT100_PURI11_A4.grf", m_strReportPath);
            }
            else if (type == 3 || type == 7)
            {
                strReportTempName = string.Format("{0}ACT100_COPI09_A4.grf", m_strReportPath);
                m_strReportTemplBakPath = string.Format("{0}backup\\ACT100_COPI09_A4.grf", m_strReportPath);
            }
            else if (type == 4 || type == 8)
            {
                strReportTempName = string.Format("{0}ACT100_COPI11_A4.grf", m_strReportPath);
                m_strReportTemplBakPath = string.Format("{0}backup\\ACT100_COPI11_A4.grf", m_strReportPath);
            }
            else if (type == 9)
            {
                strReportTempName = string.Format("{0}ACT100_ACTI05_A4.grf", m_strReportPath);
                m_strReportTemplBakPath = string.Format("{0}backup\\ACT100_ACTI05_A4.grf", m_strReportPath);
            }
            else if (type == 10)
            {
                strReportTempName = string.Format("{0}ACT100_ACTI06_A4.grf", m_strReportPath);
                m_strReportTemplBakPath = string.Format("{0}backup\\ACT100_ACTI06_A4.grf", m_strReportPath);
            }

            // For the summed types the ID holds several MI001 values separated by semicolons, and
            // empty items are skipped. The text "A;B;" gives MI001='A' OR MI001='B'.
            string strWhere = "";
            if (strCopID != "" && type >= 5)
            {
                string[] array = strCopID.Split(';');
                foreach (string item in array)
                {
                    if (item != "")
                    {
                        if (strWhere == "") strWhere = string.Format("MI001='{0}'", SqlEscape(item));
                        else strWhere = strWhere + " OR " + string.Format("MI001='{0}'", SqlEscape(item));
                    }
                }
            }

            try
            {
                if (type == 1)
                {
                    m_sqlBody = string.Format("SELECT MI001 AS SMI001,MI004,MA001,MA002,MA003,MI002,MI010,MI020,MI009 AS SMI009,MI009 AS BMI009,MI012,MD002,MI003,MI017 FROM  ( ACTI100 LEFT JOIN ADMI03 ON ADMI03.MD001 = ACTI100.MI012)  LEFT JOIN (SELECT TG001,MA001,MA002,MA003 FROM PURI09 LEFT JOIN PURI01 ON PURI09.TG002 = PURI01.MA001) AS SPURI09 ON SPURI09.TG001=ACTI100.MI007   WHERE MI001='{0}' ", m_strID);
                }
                else if (type == 2)
                {
                    m_sqlBody = string.Format("SELECT MI001 AS SMI001 ,MI004,MA001,MA002,MA003,MI002,MI010,MI020,MI008 AS SMI008,MI008 AS BMI008,MI012,MD002,MI003,MI017 FROM  ( ACTI100 LEFT JOIN ADMI03 ON ADMI03.MD001 = ACTI100.MI012)  LEFT JOIN (SELECT TI001,MA001,MA002,MA003 FROM PURI11 LEFT JOIN PURI01 ON PURI11.TI002 = PURI01.MA001) AS SPURI11 ON SPURI11.TI001=ACTI100.MI007   WHERE MI001='{0}' ", m_strID);
                }
                else if (type == 3)
                {
                    m_sqlBody = string.Format("SELECT MI001 AS SMI001,MI004,MA001,MA002,MA003,MI002,MI010,MI020,MI008 AS SMI008,MI008 AS BMI008,MI012,MD002,MI003,MI017 FROM  ( ACTI100 LEFT JOIN ADMI03 ON ADMI03.MD001 = ACTI100.MI012)  LEFT JOIN (SELECT TG001,MA001,MA002,MA003 FROM COPI09 LEFT JOIN COPI01 ON COPI09.TG002 = COPI01.MA001) AS SCOPI09 ON SCOPI09.TG001=ACTI100.MI007   WHERE MI001='{0}' ", m_strID);
                }
                else if (type == 4)
                {
                    m_sqlBody = string.Format("SELECT MI001 AS SMI001,MI004,MA001,MA002,MA003,MI002,MI010,MI020,MI009 AS SMI009,MI009 AS BMI009,MI012,MD002,MI003,MI017 FROM  ( ACTI100 LEFT JOIN ADMI03 ON ADMI03.MD001 = ACTI100.MI012)  LEFT JOIN (SELECT TI001,MA001,MA002,MA003 FROM COPI11 LEFT JOIN COPI01 ON COPI11.TI002 = COPI01.MA001) AS SCOPI11 ON SCOPI11.TI001=ACTI100.MI007   WHERE MI001='{0}' ", m_strID);
                }
                else if (type == 5)
                {
                    // The whole escaped ID string becomes the SMI001 label. Grouping by the other
                    // columns adds up the amounts of all listed vouchers into one row per group.
                    m_sqlBody = string.Format("SELECT '{0}' AS SMI001,MI004,MA001,MA002,MA003,MI002,MI010,MI020,SUM(MI009) AS SMI009,SUM(MI009)  AS BMI009,MI012,MD002,MI003,MI017 FROM  ( ACTI100 LEFT JOIN ADMI03 ON ADMI03.MD001 = ACTI100.MI012)  LEFT JOIN (SELECT TG001,MA001,MA002,MA003 FROM PURI09 LEFT JOIN PURI01 ON PURI09.TG002 = PURI01.MA001) AS SPURI09 ON SPURI09.TG001=ACTI100.MI007   WHERE {1} GROUP BY  MI004,MA001,MA002,MA003,MI002,MI010,MI020,MI012,MD002,MI003,MI017", SqlEscape(strCopID), strWhere);
                }
                else if (type == 6)
                {
                    m_sqlBody = string.Format("SELECT '{0}' AS SMI001 ,MI004,MA001,MA002,MA003,MI002,MI010,MI020,SUM(MI008) AS SMI008,SUM(MI008) AS BMI008,MI012,MD002,MI003,MI017 FROM  ( ACTI100 LEFT JOIN ADMI03 ON ADMI03.MD001 = ACTI100.MI012)  LEFT JOIN (SELECT TI001,MA001,MA002,MA003 FROM PURI11 LEFT JOIN PURI01 ON PURI11.TI002 = PURI01.MA001) AS SPURI11 ON SPURI11.TI001=ACTI100.MI007   WHERE {1} GROUP BY  MI004,MA001,MA002,MA003,MI002,MI010,MI020,MI012,MD002,MI003,MI017", SqlEscape(strCopID), strWhere);
                }
                else if (type == 7)
                {
                    m_sqlBody = string.Format("SELECT '{0}' AS SMI001,MI004,MA001,MA002,MA003,MI002,MI010,MI020,SUM(MI008) AS SMI008,SUM(MI008) AS BMI008,MI012,MD002,MI003,MI017 FROM  ( ACTI100 LEFT JOIN ADMI03 ON ADMI03.MD001 = ACTI100.MI012)  LEFT JOIN (SELECT TG001,MA001,MA002,MA003 FROM COPI09 LEFT JOIN COPI01 ON COPI09.TG002 = COPI01.MA001) AS SCOPI09 ON SCOPI09.TG001=ACTI100.MI007   WHERE {1} GROUP BY  MI004,MA001,MA002,MA003,MI002,MI010,MI020,MI012,MD002,MI003,MI017", SqlEscape(strCopID), strWhere);
                }
                else if (type == 8)
                {
                    m_sqlBody = string.Format("SELECT '{0}' AS SMI001,MI004,MA001,MA002,MA003,MI002,MI010,MI020,SUM(MI009) AS SMI009,SUM(MI009) AS BMI009,MI012,MD002,MI003,MI017 FROM  ( ACTI100 LEFT JOIN ADMI03 ON ADMI03.MD001 = ACTI100.MI012)  LEFT JOIN (SELECT TI001,MA001,MA002,MA003 FROM COPI11 LEFT JOIN COPI01 ON COPI11.TI002 = COPI01.MA001) AS SCOPI11 ON SCOPI11.TI001=ACTI100.MI007   WHERE {1} GROUP BY  MI004,MA001,MA002,MA003,MI002,MI010,MI020,MI012,MD002,MI003,MI017", SqlEscape(strCopID), strWhere);
                }
                else if (type == 9)
                {
                    // Types 9 and 10 read the MA columns straight from the joined PURI01 or COPI01
                    // row.
                    m_sqlBody = string.Format("SELECT MI001 AS SMI001,MI004,MA001,MA002,MA003,MI002,MI010,MI020,MI009 AS SMI009,MI009 AS BMI009,MI012,MD002,MI003,MI017 FROM  ( ACTI100 LEFT JOIN ADMI03 ON ADMI03.MD001 = ACTI100.MI012)  LEFT JOIN PURI01 ON PURI01.MA001=ACTI100.MI022   WHERE MI001='{0}' ", m_strID);
                }
                else if (type == 10)
                {
                    m_sqlBody = string.Format("SELECT MI001 AS SMI001,MI004,MA001,MA002,MA003,MI002,MI010,MI020,MI008 AS SMI008,MI008 AS BMI008,MI012,MD002,MI003,MI017 FROM  ( ACTI100 LEFT JOIN ADMI03 ON ADMI03.MD001 = ACTI100.MI012)  LEFT JOIN COPI01 ON COPI01.MA001=ACTI100.MI022   WHERE MI001='{0}' ", m_strID);
                }

                PrintFiled(strReportTempName);
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "");
            }
        }
        /// <summary>
        /// Resets the ready flag and the timer, stores the repeat options that ReportFetchRecord
        /// reads later, then dispatches on the type code. A code that matches no case loads
        /// nothing, and the previous report stays bound to the viewer.
        /// </summary>
        public void OnInitReport(string strType, string strID,int iRepeatNumber,bool bRepeatWithMC015)
        {
            // Cleared before the new report fetches, so a running timer cannot print the old data.
            m_bInitOK = false;
            timer1.Enabled = false;
            // The timer is left disabled with a 100 ms interval. Once enabled, it prints as soon
            // as the records are ready.
            timer1.Interval = 100;
            m_strType = strType;
            m_bRepeatWithMC015 = bRepeatWithMC015;
            m_iRepeatNumber = iRepeatNumber;

            // The _A suffixes select the summed ACTI100 types 5 to 8.
            switch (strType)
            {
                ////////商品定价单
                case "INVI93_1":
                    INVI93_PRINT(strID,1);
                    break;
                case "INVI93_2":
                    INVI93_PRINT(strID,2);
                    break;
                case "INVI93_3":
                    INVI93_PRINT(strID,3);
                    break;
                case "INVI95":
                    INVI95_PRINT(strID);
                    break;
                case "INVI97":
                    INVI97_PRINT(strID);
                    break;
                case "INVI91":
                    INVI91_PRINT(strID);
                    break;
                case "INVI89":
                    INVI89_PRINT(strID);
                    break;
                case "INVI15":
                    INVI15_PRINT(strID);
                    break;
                case "INVI15BJ":
                    INVI15_BJ_PRINT(strID);
                    break;
                case "INVI15BJA4":
                    INVI15_BJ_A4(strID);
                    break;
                case "PURI01":
                    PURI01_PRINT(strID);
                    break;
                case "COPI01": //客户信息打印
                    COPI01_PRINT(strID);
                    break;
                case "PURI11":
                    PURI11_PRINT(strID);
                    break;
                case "PURI09":
                    PURI09_PRINT(strID);
                    break;
                case "PURI07":
                    PURI07_PRINT(strID);
                    break;
                case "PURI14":
                    PURI14_PRINT(strID);
                    break;
                case "COPI11":
                    COPI11_PRINT(strID);
                    break;
                case "COPI07":
                    COPI07_PRINT(strID);
                    break;
                case "COPI09":
                    COPI09_PRINT(strID);
                    break;
                case "SCOPI09":
                    SCOPI09_PRINT(strID);
                    break;
                case "COPI05":
                    COPI05_PRINT(strID);
                    break;
                case "COPI14":
                    COPI14_PRINT(strID);
                    break;
                case "ACTI100_PURI09":
                    ACTI100F_PRINT(strID, 1);
                    break;
                case "ACTI100_PURI09_A":
                    ACTI100F_PRINT(strID, 5);
                    break;
                case "ACTI100_PURI11":
                    ACTI100F_PRINT(strID, 2);
                    break;
                case "ACTI100_PURI11_A":
                    ACTI100F_PRINT(strID, 6);
                    break;
                case "ACTI100_COPI09":
                    ACTI100F_PRINT(strID, 3);
                    break;
                case "ACTI100_COPI09_A":
                    ACTI100F_PRINT(strID, 7);
                    break;
                case "ACTI100_COPI11":
                    ACTI100F_PRINT(strID, 4);
                    break;
                case "ACTI100_COPI11_A":
                    ACTI100F_PRINT(strID, 8);
                    break;
                case "ACTI100_ACTI05":
                    ACTI100F_PRINT(strID, 9);
                    break;
                case "ACTI100_ACTI06":
                    ACTI100F_PRINT(strID, 10);
                    break;
            }
        }

        /// <summary>
        /// Prints with the printer dialog, then closes the form. FormClosing turns the close into a
        /// hide unless m_bExitAll is set.
        /// </summary>
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            this.Report.Print(true);
            this.Close();
        }

        /// <summary>
        /// Wired to vistaButton5's Click. When the page setup dialog is confirmed, the viewer
        /// restarts so the preview picks up the new page settings.
        /// </summary>
        private void vistaButton2_Click(object sender, EventArgs e)
        {
            bool result=this.Report.Printer.PageSetupDialog();
            if (result)
            {
                axGRPrintViewer1.Stop();
                axGRPrintViewer1.Start();
            }
        }

        /// <summary>
        /// Prints the current report at once and stores the dialog choice for timer1_Tick. Report
        /// must already exist from an OnInitReport call that matched a type.
        /// </summary>
        public void PrintNow(bool bSelectDialog)
        {
            m_bSelectPrintDialog = bSelectDialog;
            this.Report.Print(bSelectDialog);
        }

        /// <summary>
        /// Each tick checks the ready flag. The timer is turned off before printing so the report
        /// prints only once.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (m_bInitOK)
            {
                timer1.Enabled = false;
                this.Report.Print(m_bSelectPrintDialog);
            }
        }

        /// <summary>
        /// Cancels the close and hides the form so it can be reused for the next document. The form
        /// closes only when m_bExitAll is set.
        /// </summary>
        private void frmPrintPreview_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!m_bExitAll)
            {
                e.Cancel = true;
                this.Visible = false;
            }
        }
        /// <summary>
        /// Reads company and receipt settings from SystemInfo into the fields used by PrintFiled
        /// and by the SCOPI09 and COPI09 paper size choice. It must run before OnInitReport for
        /// those values to apply.
        /// </summary>
        public void LoadPrintInfo()
        {
            //load 单位名称 
            string strSelectSql = "select N_0001,N_0002,N_0003,N_0004,N_0005,N_0006,S_0001,S_0002,S_0003,S_0004,S_0005,S_0006 from SystemInfo where S_CLASS='ALL_SETTING'";
            string strSql = strSelectSql;
            DataSet ds = m_context.m_IDataBase.GetDataSet(strSql);
            // If the ALL_SETTING row is missing, a row of default values is inserted and read
            // back. A null DataSet skips both this step and the reads below.
            if (ds != null && ds.Tables[0].Rows.Count == 0)
            {
                strSql = "insert into SystemInfo(S_CLASS,S_0001,S_0002,S_0003,S_0004,S_0005,S_0006,N_0001,N_0002,N_0003,N_0004,N_0005,N_0006) Values('ALL_SETTING','d:\\经典进销存备份\\','','','','','',1,1,1,0,0,1)";
                m_context.m_IDataBase.ExecuteNonquery(strSql);
                ds = m_context.m_IDataBase.GetDataSet(strSelectSql);
            }
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                // The indexes follow the select list: N_0001 to N_0006 are 0 to 5 and S_0001 to
                // S_0006 are 6 to 11, so 7 to 11 are S_0002 to S_0006.
                m_strCompanyName = ds.Tables[0].Rows[0][7].ToString(); //公司名称
                m_strCompanyAddr = ds.Tables[0].Rows[0][8].ToString(); //公司地址
                m_strCompanyContactPersion = ds.Tables[0].Rows[0][9].ToString(); //公司联系人
                m_strCompanyTel = ds.Tables[0].Rows[0][10].ToString(); //公司电话
                m_strCompanyFax = ds.Tables[0].Rows[0][11].ToString(); //公司传真
                ds.Dispose();
                ds = null;
            }

            // This method never creates a POS_SETTING row. If the row is missing, the title,
            // footer and paper size fields keep their current values.
            strSql = "select S_0003,S_0004,S_0005,S_0006,N_0003,N_0005,N_0006 from SystemInfo where S_CLASS='POS_SETTING'";
            ds = m_context.m_IDataBase.GetDataSet(strSql);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                m_strTitle1 = ds.Tables[0].Rows[0][0].ToString(); //小票第三行
                m_strTitle2 = ds.Tables[0].Rows[0][1].ToString(); //小票第四行
                m_strFoot1 = ds.Tables[0].Rows[0][2].ToString(); //小票尾行
                m_strFoot2 = ds.Tables[0].Rows[0][3].ToString(); //小票尾行
                // Column 5 is N_0005 and column 4 is N_0003.
                m_strSalePageIndex = ds.Tables[0].Rows[0][5].ToString(); //补打小票纸张大小
                m_strSalePageIndex2 = ds.Tables[0].Rows[0][4].ToString(); //补打小票打小票纸张大小
                m_strSplitPage = ds.Tables[0].Rows[0][6].ToString(); //小票像素调节
                ds.Dispose();
                ds = null;
            }
        }
        //自定义模板
        private void vistaButton3_Click(object sender, EventArgs e)
        {
            // Stops the viewer, hides the form and runs the template designer plugin on the
            // current template file. The file is then reloaded so the preview shows it as it
            // stands after the plugin call.
            axGRPrintViewer1.Stop();
            this.Close();
            m_context.evExcutePluginEx("PrintPlugin", "PRINT_DESIGNER", 0, m_strReportTemplPath, "", "", "", "", "", "", "");
            PrintFiled(m_strReportTemplPath);
            this.Visible = true; 
            axGRPrintViewer1.Start();
        }

        private void vistaButton4_Click(object sender, EventArgs e)
        {
            // Only an explicit No cancels.
            DialogResult retval= m_context.MessageBoxEx("将会把当前报表还原成系统的初始报表,\r\n\r\n你确定要这么做吗?","提示","2");
            if (retval == DialogResult.No)
            {
                return ;
            }
            else
            {
                this.Visible = false;
                axGRPrintViewer1.Stop();
                // The backup template overwrites the current one and is then reloaded. File.Copy
                // throws if the backup file does not exist.
                System.IO.File.Copy(m_strReportTemplBakPath, m_strReportTemplPath,true);
                PrintFiled(m_strReportTemplPath);
                this.Visible = true;
                axGRPrintViewer1.Start();
            }
        }

        /// <summary>
        /// Exports the current report to an XLS file the user picks, proposing today's date in
        /// yyyy-MM-dd form as the file name.
        /// </summary>
        private void vistaButton2_Click_1(object sender, EventArgs e)
        {
            saveFileDialog1.Filter = "Excel files(*.XLS)|*.XLS";
            saveFileDialog1.FilterIndex = 1;
            // Each part is zero-padded, so month 3 and day 5 become 03 and 05.
            string sysdate = string.Format("{0:0000}-{1:00}-{2:00}", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
            string FilePath2 = sysdate + ".xls";
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.FileName =sysdate+".xls";
            // The dialog's own overwrite prompt is off. An existing file gets the host's yes/no
            // message below instead, and only No cancels the export.
            saveFileDialog1.OverwritePrompt = false; 
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                GRExportType exType = GRExportType.gretXLS; //excel 格式
                bool bSelectPath = false; //是否弹出另存为对话框
                FilePath2 = saveFileDialog1.FileName.ToString();
                if (File.Exists(FilePath2)) //判断文件是否存在
                {
                    if (m_context.MessageBoxEx("文件已经存在,是否要覆盖文件?", "提示", "2") == DialogResult.No)
                    {
                        return;
                    }
                }
                // Passing bSelectPath as false stops the library from opening a second save
                // dialog, so the export goes straight to the chosen path.
                Report.ExportDirect(exType, FilePath2, bSelectPath, true);
            }
        }

        private void frmPrintPreview_Load(object sender, EventArgs e)
        {

        }
    }
}
