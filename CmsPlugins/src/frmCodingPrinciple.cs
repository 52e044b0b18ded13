/*
 * Edits and applies numbering rules for document types, kept one row per type key in table CMSI02.
 * Clicking a leaf in the tree, whose Tag holds the type key, loads that row into the editor
 * controls. Every control change re-renders a preview with serial 1, and the apply button writes
 * the row back by update-then-insert. To issue numbers, GetCodingNow reads the row, resets the
 * serial when the date stamp for the rule's period has changed, and returns the next code and its
 * serial. It never stores the increment itself, so the caller must then pass that serial to
 * UseCodeing; both take a transaction id, with -1 meaning none.
 */
using System;
using System.Windows.Forms;
using System.Data;

using ERP.Plugins;
using UILibrary.SkinForm;

namespace CmsPlugins
{
    public partial class frmCodingPrinciple : VistaSkinForm
    {
        /// <summary>
        /// Plugin host context; supplies the database used by every query here and the permission
        /// check done before saving.
        /// </summary>
        public IPluginContext m_context = null;
        public bool m_bDataChanged = false;
        public frmCodingPrinciple(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null stays null.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Expands every group node of the type tree so all leaves are visible.
        /// </summary>
        public void LoadData()
        {
            this.treeViewEx1.ExpandAll();
        }

        /// <summary>
        /// Stores codingIndex as the type's current serial MJ007, placed into the SQL unquoted;
        /// returns true when at least one row changed. TransID -1 runs outside a transaction, any
        /// other value runs within the given transaction.
        /// </summary>
        public bool UseCodeing(string CODETYPE, string codingIndex, int TransID)
        {
            string szSql = string.Format("UPDATE CMSI02 SET MJ007={0} where MJ001='{1}'", codingIndex, SqlEscape(CODETYPE));
            bool bUpdated = false;
            if (TransID == -1)
            {
                bUpdated = m_context.m_IDataBase.ExecuteNonquery(szSql) > 0 ? true : false;
            }
            else
            {
                bUpdated = m_context.m_IDataBase.ExecuteNonquery(szSql, TransID) > 0 ? true : false;
            }
            return bUpdated;
        }

        public string GetCodingNow(string CODETYPE, ref int CodingIndexRet, int TransID)
        {
            string codeString = "";
            string gz = "";
            int codingIndex = 1;
            string strType = "";
            string szChar1 = "";
            string szChar2 = "";
            string szUseChar2 = "";
            string strIndex = "";
            string strCurIndex = "";
            string strDate = "";
            DataSet objDataSet = null;
            // Columns by position: key, rule index, prefix, text before the serial, flag for that
            // text, serial width, current serial, period stamp.
            string szSql = string.Format("select TOP 1 MJ001, MJ002, MJ003, MJ004, MJ005, MJ006, MJ007,MJ008 from CMSI02 where MJ001='{0}'", SqlEscape(CODETYPE));
            if (TransID == -1)
                objDataSet = m_context.m_IDataBase.GetDataSet(szSql);
            else
                objDataSet = m_context.m_IDataBase.GetDataSet(szSql, TransID);
            // With no matching row the caller gets an empty code and serial 0.
            CodingIndexRet = 0;
            if (objDataSet != null && objDataSet.Tables[0].Rows.Count > 0)
            {
                strType = objDataSet.Tables[0].Rows[0][0].ToString();
                gz = objDataSet.Tables[0].Rows[0][1].ToString();
                szChar1 = objDataSet.Tables[0].Rows[0][2].ToString();
                szChar2 = objDataSet.Tables[0].Rows[0][3].ToString();
                szUseChar2 = objDataSet.Tables[0].Rows[0][4].ToString();
                strIndex = objDataSet.Tables[0].Rows[0][5].ToString();
                strCurIndex = objDataSet.Tables[0].Rows[0][6].ToString();
                strDate = objDataSet.Tables[0].Rows[0][7].ToString();
                objDataSet.Dispose();
                objDataSet = null;
            }
            else
            {
                return "";
            }
            // Builds the period stamp for the rule: rules 0 and 3 use year, month and day, 1 and 4
            // year and month, 2, 5 and 6 year only; any other rule, such as 7, leaves it empty.
            switch (gz)
            {
                case "0":
                case "3":
                    codeString = string.Format("{0:D4}{1:D2}{2:D2}", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
                    break;
                case "1":
                case "4":
                    codeString = string.Format("{0:D4}{1:D2}",
                        System.DateTime.Now.Year, System.DateTime.Now.Month);
                    break;
                case "2":
                case "5":
                case "6":
                    codeString = string.Format("{0:D4}", System.DateTime.Now.Year);
                    break;
            }
            // Same period as the stored stamp: continue from the stored serial, e.g. stored 41
            // gives 42. A new period resets the stored serial to 0, saves the new stamp, and this
            // call issues 1. Rule 6 is stamped by year too, so its serial restarts each year even
            // though its code shows no year.
            if (codeString == strDate)
            {
                codingIndex = Int32.Parse(strCurIndex) + 1;
            }
            else
            {
                codingIndex = 1;
                szSql = string.Format("UPDATE CMSI02 SET MJ007=0,MJ008='{0}' where MJ001='{1}'",
                    codeString, SqlEscape(CODETYPE));
                if (TransID == -1)
                    m_context.m_IDataBase.ExecuteNonquery(szSql);
                else
                    m_context.m_IDataBase.ExecuteNonquery(szSql, TransID);
            }
            int type = 0;
            string szPreChar = szChar1;
            string szPostChar = szChar2;
            bool useChar2 = szUseChar2 == "1" ? true : false;
            // Fallbacks if parsing fails: rule 0 and width 3. If the rule value fails to parse,
            // the width is never read and stays 3.
            int indexLen = 3;
            try
            {
                type = Int32.Parse(gz);
                indexLen = Int32.Parse(strIndex);
            }
            catch
            { }
            // The serial is only returned here; persisting it is left to UseCodeing.
            CodingIndexRet = codingIndex;
            return GetCodingString(type, szPreChar, szPostChar, useChar2, codingIndex, indexLen);
        }
        /// <summary>
        /// Formats a code as optional prefix, date part, optional text before the serial, then the
        /// serial zero-padded to at least indexLen digits (wider serials are not cut, so 12345 at
        /// width 3 stays 12345). Rules 0–2 ignore szChar1, 3–5 put it first, and 6 emits only the
        /// optional text and serial. Any other rule, including -1 from an empty combo box, yields
        /// an empty string.
        /// </summary>
        public string GetCodingString(int type, string szChar1,
            string szChar2, bool useChar2, int index, int indexLen)
        {

            string returnString = "";
            string szUseChar2 = "";
            string szPreChar = "";
            string strFormatItem = "";
            string strFormat = "";
            switch (type)
            {
                case 0:
                    if (useChar2) szUseChar2 = szChar2;
                    // The last placeholder is built with the width at run time, e.g. indexLen 4
                    // gives {5:D4}, so serial 7 prints as 0007.
                    strFormatItem = string.Format("5:D{0}", indexLen);
                    strFormat = "{0}{1:D4}{2:D2}{3:D2}{4}{" + strFormatItem + "}";
                    returnString = string.Format(strFormat, szPreChar, System.DateTime.Now.Year,
                        System.DateTime.Now.Month, System.DateTime.Now.Day, szUseChar2, index);
                    break;
                case 1:
                    if (useChar2) szUseChar2 = szChar2;
                    strFormatItem = string.Format("4:D{0}", indexLen);
                    strFormat = "{0}{1:D4}{2:D2}{3}{" + strFormatItem + "}";
                    returnString = string.Format(strFormat, szPreChar, System.DateTime.Now.Year,
                        System.DateTime.Now.Month, szUseChar2, index);
                    break;
                case 2:
                    if (useChar2) szUseChar2 = szChar2;
                    strFormatItem = string.Format("3:D{0}", indexLen);
                    strFormat = "{0}{1:D4}{2}{" + strFormatItem + "}";
                    returnString = string.Format(strFormat, szPreChar, System.DateTime.Now.Year,
                        szUseChar2, index);
                    break;
                case 3:
                    if (useChar2) szUseChar2 = szChar2;
                    szPreChar = szChar1;
                    strFormatItem = string.Format("5:D{0}", indexLen);
                    strFormat = "{0}{1:D4}{2:D2}{3:D2}{4}{" + strFormatItem + "}";
                    returnString = string.Format(strFormat, szPreChar, System.DateTime.Now.Year,
                        System.DateTime.Now.Month, System.DateTime.Now.Day, szUseChar2, index);
                    break;
                case 4:
                    if (useChar2) szUseChar2 = szChar2;
                    szPreChar = szChar1;
                    strFormatItem = string.Format("4:D{0}", indexLen);
                    // Example: prefix PO, text - enabled, serial 7, width 4 gives PO, the
                    // four-digit year, the two-digit month, then -0007.
                    strFormat = "{0}{1:D4}{2:D2}{3}{" + strFormatItem + "}";
                    returnString = string.Format(strFormat, szPreChar, System.DateTime.Now.Year,
                        System.DateTime.Now.Month, szUseChar2, index);
                    break;
                case 5:
                    if (useChar2) szUseChar2 = szChar2;
                    szPreChar = szChar1;
                    strFormatItem = string.Format("3:D{0}", indexLen);
                    strFormat = "{0}{1:D4}{2}{" + strFormatItem + "}";
                    returnString = string.Format(strFormat, szPreChar, System.DateTime.Now.Year,
                        szUseChar2, index);
                    break;
                case 6:
                    if (useChar2) szUseChar2 = szChar2;
                    szPreChar = szChar1;
                    strFormatItem = string.Format("1:D{0}", indexLen);
                    strFormat = "{0}{" + strFormatItem + "}";
                    returnString = string.Format(strFormat, szUseChar2, index);
                    break;
            }
            return returnString;
        }

        /// <summary>
        /// The preview always uses serial 1, so it shows the first code of a period, not the next
        /// real one.
        /// </summary>
        void ShowCoding()
        {
            this.textBoxEx3.Text = GetCodingString(this.comboBoxEx1.SelectedIndex, this.textBoxEx1.Text,
                this.textBoxEx2.Text, this.checkBox1.Checked, 1, GetCodeLen());
        }

        /// <summary>
        /// The minimum serial width typed in numTextBox1; empty or non-numeric text counts as 3.
        /// </summary>
        int GetCodeLen()
        {
            int indexLen;
            if (!Int32.TryParse(this.numTextBox1.Text, out indexLen))
                indexLen = 3;
            return indexLen;
        }

        private void comboBoxEx1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rules 3–5 show the prefix field and 0–2 hide it; rules 6 and 7 leave its visibility
            // as it was.
            switch (this.comboBoxEx1.SelectedIndex)
            {
                case 0:
                case 1:
                case 2:
                    this.textBoxEx1.Visible = false;
                    this.label1.Visible = false;
                    break;
                case 3:
                case 4:
                case 5:
                    this.textBoxEx1.Visible = true;
                    this.label1.Visible = true;
                    break;
            }
            ShowCoding();
        }

        private void textBoxEx1_TextChanged(object sender, EventArgs e)
        {
            ShowCoding();
        }

        private void numTextBox1_TextChanged(object sender, EventArgs e)
        {
            ShowCoding();
        }

        private void textBoxEx2_TextChanged(object sender, EventArgs e)
        {
            ShowCoding();
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            ShowCoding();
        }

        private void vistaButton2_Click(object sender, EventArgs e)
        {
            // Issues a code for the fixed key PURI07 outside a transaction and shows the code and
            // its serial; nothing is stored beyond a possible period reset.
            int codingIndex = 0;
            textBoxEx5.Text = GetCodingNow("PURI07", ref codingIndex, -1);
            textBoxEx4.Text = codingIndex.ToString();
        }

        private void vistaButton3_Click(object sender, EventArgs e)
        {
            // Commits the serial shown in textBoxEx4 for PURI07; text that is not a number is
            // ignored.
            int nIndex;
            if (Int32.TryParse(textBoxEx4.Text, out nIndex))
                UseCodeing("PURI07", nIndex.ToString(), -1);
        }

        private void treeViewEx1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            string szText = e.Node.Text;
            string TypeCode = "";
            // Group nodes have no Tag, so ToString throws and is swallowed, leaving an empty key;
            // the editor then loads whatever row matches the empty key, or defaults.
            try
            {
                TypeCode = e.Node.Tag.ToString();
            }
            catch
            { }
            this.groupBox1.Text = szText;
            // The key kept here is the one the apply button saves under.
            this.groupBox1.Tag = TypeCode;
            LoadCodingInfo(TypeCode);
            
        }

        /// <summary>
        /// Loads the row for CODETYPE into the editor; with no row the rule defaults to 0 and the
        /// text fields clear. Each assignment below fires its change handler, so the preview
        /// refreshes several times and is correct after the last one.
        /// </summary>
        private void LoadCodingInfo(string CODETYPE)
        {
            string szSql = "";
            string CODING_TYPE = "";
            string TYPE_GZ = "0";
            string TYPE_CHAR1 = "";
            string TYPE_CHAR2 = "";
            string CHAR2_USED = "";
            string CODE_LEN = "";
            string CURRENT_DATE = "";
            string CURRENT_INDEX = "";
            szSql = string.Format("select TOP 1 MJ001, MJ002, MJ003, MJ004, MJ005, MJ006, MJ007,MJ008 from CMSI02 where MJ001='{0}'", SqlEscape(CODETYPE));
            DataSet objDataSet = m_context.m_IDataBase.GetDataSet(szSql);
            if (objDataSet != null && objDataSet.Tables[0].Rows.Count > 0)
            {
                CODING_TYPE = objDataSet.Tables[0].Rows[0][0].ToString();
                TYPE_GZ = objDataSet.Tables[0].Rows[0][1].ToString();
                TYPE_CHAR1 = objDataSet.Tables[0].Rows[0][2].ToString();
                TYPE_CHAR2 = objDataSet.Tables[0].Rows[0][3].ToString();
                CHAR2_USED = objDataSet.Tables[0].Rows[0][4].ToString();
                CODE_LEN = objDataSet.Tables[0].Rows[0][5].ToString();
                CURRENT_INDEX = objDataSet.Tables[0].Rows[0][6].ToString();
                CURRENT_DATE = objDataSet.Tables[0].Rows[0][7].ToString();
                objDataSet.Dispose();
                objDataSet = null;
            }
            // Setting the rule first lets its handler set the prefix field's visibility before the
            // values are filled in.
            this.comboBoxEx1.SelectedIndex = Int32.Parse(TYPE_GZ);
            this.textBoxEx1.Text = TYPE_CHAR1;
            this.numTextBox1.Text = CODE_LEN;
            this.checkBox1.Checked = CHAR2_USED == "1" ? true : false;
            this.textBoxEx2.Text = TYPE_CHAR2;
        }

        private void frmCodingPrinciple_Load(object sender, EventArgs e)
        {

        }

        private void vistaButton1_Click(object sender, EventArgs e)
        {
            string szSql = "";

            // Does nothing without modify permission on CMSI02, or before a document type has been
            // picked in the tree.
            if (!m_context.evGetUserQuanXian("CMSI02", "MODIFY")) return;
            if (this.groupBox1.Tag == null) return;

            int nCodeLen = GetCodeLen();

            // Updates the existing rule first and inserts one only when no row matched, so each
            // key has one row. The insert leaves MJ007 and MJ008 to column defaults, and an
            // empty or non-numeric length is saved as 3, as in the preview.
            szSql = string.Format("UPDATE CMSI02 SET MJ002={0}, MJ003='{1}', MJ004='{2}', MJ005={3}, MJ006={4} WHERE MJ001='{5}'", 
                this.comboBoxEx1.SelectedIndex, SqlEscape(this.textBoxEx1.Text), SqlEscape(textBoxEx2.Text), checkBox1.Checked ? 1 : 0,
                nCodeLen, SqlEscape(this.groupBox1.Tag.ToString()));
            if (m_context.m_IDataBase.ExecuteNonquery(szSql) <= 0)
            {
                szSql = string.Format("INSERT INTO CMSI02(MJ001, MJ002, MJ003, MJ004, MJ005, MJ006) VALUES('{0}',{1},'{2}', '{3}', {4}, {5})", SqlEscape(this.groupBox1.Tag.ToString()),
                this.comboBoxEx1.SelectedIndex, SqlEscape(this.textBoxEx1.Text), SqlEscape(textBoxEx2.Text), checkBox1.Checked ? 1 : 0,
                nCodeLen);
                m_context.m_IDataBase.ExecuteNonquery(szSql);
            }
        }

        /// <summary>
        /// Writes a rule for strType from context values: FromWhere as the rule index, placed
        /// unquoted, TransString2 as prefix, TransString3 as the text before the serial, flag off
        /// and width 4. It uses the same update-then-insert as the apply button; an update leaves
        /// the current serial and stamp untouched.
        /// </summary>
        public void SetDefaultCodeRule(string strType)
        {
            string szSql = "";
            szSql = string.Format("UPDATE CMSI02 SET MJ002={0}, MJ003='{1}', MJ004='{2}', MJ005={3}, MJ006={4} WHERE MJ001='{5}'",
                this.m_context.FromWhere, SqlEscape(this.m_context.TransString2), SqlEscape(this.m_context.TransString3), 0,
                "4", SqlEscape(strType));
            if (m_context.m_IDataBase.ExecuteNonquery(szSql) <= 0)
            {
                szSql = string.Format("INSERT INTO CMSI02(MJ001, MJ002, MJ003, MJ004, MJ005, MJ006) VALUES('{0}',{1},'{2}', '{3}', {4}, {5})", 
                    SqlEscape(strType),
                    this.m_context.FromWhere, SqlEscape(this.m_context.TransString2), SqlEscape(this.m_context.TransString3), 0,
                "4");
                m_context.m_IDataBase.ExecuteNonquery(szSql);
            }
        }
    }
}
