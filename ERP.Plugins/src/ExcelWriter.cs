/*
 * Builds a workbook in the XML Spreadsheet format in memory and saves it to a file. The
 * constructor loads a fixed skeleton with one default style. CreateSheet appends a Worksheet
 * holding an empty Table and makes it current. CreateColumn and CreateRow append to that Table,
 * and CreateCell appends to the row made last. Both current fields start null, so a sheet must be
 * created before columns or rows, and a row before any cell.
 */
namespace ERP.Plugins
{
    using System;
    using System.Globalization;
    using System.Text;
    using System.Xml;

    public class ExcelWriter
    {
        /// <summary>
        /// Row that CreateCell appends to; it is null until the first CreateRow call and is
        /// replaced by each later one.
        /// </summary>
        private XmlNode _currentRow;
        /// <summary>
        /// Current Worksheet; its first child is the Table that CreateSheet adds, which
        /// CreateColumn and CreateRow reach as ChildNodes[0].
        /// </summary>
        private XmlNode _currentSheet;
        private string ssns = "urn:schemas-microsoft-com:office:spreadsheet";
        private XmlDocument _doc = new XmlDocument();
        private string xmlns = "urn:schemas-microsoft-com:office:spreadsheet";

        public ExcelWriter()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\"?>\n");
            sb.Append("<?mso-application progid=\"Excel.Sheet\"?>\n");
            sb.Append("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\"\n");
            sb.Append("xmlns:o=\"urn:schemas-microsoft-com:office:office\"\n");
            sb.Append("xmlns:x=\"urn:schemas-microsoft-com:office:excel\"\n");
            sb.Append("xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"\n");
            sb.Append("xmlns:HTML=\"http://www.w3.org/TR/REC-HTML40\">\n");
            sb.Append("<Styles>\n");
            sb.Append("<Style ss:ID=\"Default\" ss:Name=\"Normal\">\n");
            sb.Append("<Alignment ss:Vertical=\"Center\"/>\n");
            sb.Append("<Borders/>\n");
            sb.Append("<Font ss:FontName=\"宋体\" x:CharSet=\"134\" ss:Size=\"10\"/>\n");
            sb.Append("<Interior/>\n");
            sb.Append("<NumberFormat/>\n");
            sb.Append("<Protection/>\n");
            sb.Append("</Style>\n");
            sb.Append("</Styles>\n");
            sb.Append("</Workbook>\n");
            // LoadXml drops the whitespace between the top-level nodes, so the document's children
            // are the declaration, the mso-application instruction and then Workbook, which
            // CreateSheet reaches as ChildNodes[2].
            this._doc.LoadXml(sb.ToString());
        }

        public void CreateCell(object value, string Type, string Expression, int rowSpan, int colSpan)
        {
            XmlAttribute attr = null;
            // The cell is attached to the row first, and its attributes and Data child are filled
            // in afterwards.
            XmlNode node = this._doc.CreateNode(XmlNodeType.Element, "Cell", this.xmlns);
            this._currentRow.AppendChild(node);
            if (!string.IsNullOrEmpty(Expression))
            {
                attr = this._doc.CreateAttribute("ss", "Formula", this.xmlns);
                attr.Value = "=" + Expression;
                node.Attributes.Append(attr);
            }
            // Spans count the cell itself, while MergeAcross and MergeDown count only the extra
            // cells; colSpan 3 writes MergeAcross 2, and a span of 1 or less writes no attribute.
            colSpan--;
            if (colSpan > 0)
            {
                attr = this._doc.CreateAttribute("ss", "MergeAcross", this.xmlns);
                attr.Value = colSpan.ToString();
                node.Attributes.Append(attr);
            }
            rowSpan--;
            if (rowSpan > 0)
            {
                attr = this._doc.CreateAttribute("ss", "MergeDown", this.xmlns);
                attr.Value = rowSpan.ToString();
                node.Attributes.Append(attr);
            }
            XmlNode innerNode = this._doc.CreateNode(XmlNodeType.Element, "Data", this.xmlns);
            attr = this._doc.CreateAttribute("ss", "Type", this.xmlns);
            attr.Value = Type;
            innerNode.Attributes.Append(attr);
            // Numbers use the invariant culture, so 1.5 is written as "1.5" even where the current
            // culture uses a decimal comma; other types use value.ToString(), which throws on a
            // null value.
            innerNode.InnerText = Type == "Number" ? Convert.ToString(value, CultureInfo.InvariantCulture) : value.ToString();
            node.AppendChild(innerNode);
        }

        public void CreateCellNumber(double value)
        {
            this.CreateCell(value, "Number", null, 1, 1);
        }

        public void CreateCellString(string value)
        {
            this.CreateCell(value, "String", null, 1, 1);
        }

        public void CreateColumn(int index, float width)
        {
            XmlNode node = this._doc.CreateNode(XmlNodeType.Element, "Column", this.xmlns);
            XmlAttribute attr = this._doc.CreateAttribute("ss", "Index", this.xmlns);
            attr.Value = index.ToString();
            node.Attributes.Append(attr);
            attr = this._doc.CreateAttribute("ss", "Width", this.xmlns);
            attr.Value = width.ToString();
            node.Attributes.Append(attr);
            // Columns and rows share the same Table, so the call order alone decides where a
            // Column sits relative to the Rows.
            this._currentSheet.ChildNodes[0].AppendChild(node);
        }

        public void CreateRow()
        {
            XmlNode node = this._doc.CreateNode(XmlNodeType.Element, "Row", this.xmlns);
            this._currentSheet.ChildNodes[0].AppendChild(node);
            this._currentRow = node;
        }

        public void CreateSheet(string sheetName)
        {
            // ssns holds the same namespace as xmlns, so the Worksheet joins the default namespace
            // used by every other element.
            XmlNode node = this._doc.CreateNode(XmlNodeType.Element, "Worksheet", this.ssns);
            XmlAttribute attr = this._doc.CreateAttribute("ss", "Name", this.xmlns);
            attr.Value = sheetName;
            node.Attributes.Append(attr);
            this._doc.ChildNodes[2].AppendChild(node);
            // The Table is added as the Worksheet's first child, which is the position
            // CreateColumn and CreateRow index into.
            node.AppendChild(this._doc.CreateNode(XmlNodeType.Element, "Table", this.xmlns));
            this._currentSheet = node;
        }

        public void Save(string strFile)
        {
            // Writes the whole tree, including the declaration and the processing instruction, to
            // the given path.
            this._doc.Save(strFile);
        }
    }
}
