using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ERP.Plugins
{
    /// <summary>
    /// Writes a form's header, grid and footer to one sheet by row and column, then saves the sheet
    /// through ExcelWriter in EndWrite. Cells not written stay empty.
    /// </summary>
    public class MyExcelWriter
    {
        private string m_strFilePath;
        private SortedDictionary<int, SortedDictionary<int, string>> m_rows;

        public MyExcelWriter(string strFilePath)
        {
            m_strFilePath = strFilePath;
        }

        /// <summary>
        /// Takes the file to write, removing an older one; false when it can't be replaced.
        /// </summary>
        public bool ToExcel(string strFilePath)
        {
            m_strFilePath = strFilePath;
            try
            {
                if (File.Exists(m_strFilePath))
                {
                    File.Delete(m_strFilePath);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void BeginWrite()
        {
            m_rows = new SortedDictionary<int, SortedDictionary<int, string>>();
        }

        public void WriteString(short row, int col, string text)
        {
            if (!m_rows.TryGetValue(row, out SortedDictionary<int, string> cells))
            {
                cells = new SortedDictionary<int, string>();
                m_rows[row] = cells;
            }
            cells[col] = text ?? "";
        }

        /// <summary>
        /// Writes the visible columns' header texts at startRow and each row below it.
        /// </summary>
        public void ExplortDateGridView(DataGridView grid, short startRow)
        {
            short row = startRow;
            int col = 0;
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (column.Visible)
                {
                    WriteString(row, col++, column.HeaderText);
                }
            }
            foreach (DataGridViewRow gridRow in grid.Rows)
            {
                if (gridRow.IsNewRow)
                {
                    continue;
                }
                row++;
                col = 0;
                foreach (DataGridViewColumn column in grid.Columns)
                {
                    if (column.Visible)
                    {
                        object value = gridRow.Cells[column.Index].FormattedValue;
                        WriteString(row, col++, value == null ? "" : value.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// The number of rows up to the last one written.
        /// </summary>
        public short GetRowsCount()
        {
            int last = -1;
            foreach (int row in m_rows.Keys)
            {
                last = row;
            }
            return (short)(last + 1);
        }

        public void EndWrite()
        {
            ExcelWriter writer = new ExcelWriter();
            writer.CreateSheet("Sheet1");
            for (int row = 0; row < GetRowsCount(); row++)
            {
                writer.CreateRow();
                if (m_rows.TryGetValue(row, out SortedDictionary<int, string> cells))
                {
                    int col = 0;
                    foreach (KeyValuePair<int, string> cell in cells)
                    {
                        for (; col < cell.Key; col++)
                        {
                            writer.CreateCellString("");
                        }
                        writer.CreateCellString(cell.Value);
                        col++;
                    }
                }
            }
            writer.Save(m_strFilePath);
        }

        public string GetFilePath()
        {
            return m_strFilePath;
        }
    }
}
