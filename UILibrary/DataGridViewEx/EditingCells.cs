using System;
using System.Windows.Forms;

namespace UILibrary.DataGridViewEx
{
    // Shared set-up of the editors of the text cells in this namespace. Under Mono the text box
    // cell's own InitializeEditingControl puts Mono's shared text box editor in place of the
    // cell's EditType, so there the editor is set up here without it.
    internal static class EditingCells
    {
        private static readonly bool RunsOnMono = Type.GetType("Mono.Runtime") != null;

        public static void Initialize(TextBox editor, IDataGridViewEditingControl editing, DataGridView grid, int rowIndex,
            object initialFormattedValue, DataGridViewCellStyle style, Action<int, object, DataGridViewCellStyle> baseInitialize)
        {
            if (!RunsOnMono)
                baseInitialize(rowIndex, initialFormattedValue, style);
            editing.EditingControlDataGridView = grid;
            editing.EditingControlRowIndex = rowIndex;
            editing.ApplyCellStyleToEditingControl(style);
            editor.Text = initialFormattedValue == null ? "" : initialFormattedValue.ToString();
        }
    }
}
