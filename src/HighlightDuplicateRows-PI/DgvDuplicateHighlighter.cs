/*
 * Marks repeated rows in a DataGridView. A first pass builds one text key per row from the chosen
 * cells and counts how often each key occurs. A second pass colours the rows whose key occurs more
 * than once and resets all the others. The counts live only for one call, so each call recolours
 * the whole grid from the current cell values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace HighlightDuplicateRows_PI
{
    public static class DgvDuplicateHighlighter
    {
        private static readonly Color _HighlightColor = Color.LightSalmon;

        // Highlights each row whose key, the text of its cells in the given columns (names or indexes), another row shares.
        // Every other row gets its normal colour back. Returns how many rows are highlighted.
        public static int HighlightDuplicates(DataGridView grid, bool caseSensitive, bool includeEmpty, object[] columns)
        {
            // Keys are compared according to caseSensitive. With it false, the keys A and a count
            // as one key.
            Dictionary<string, int> oKeyCounts = new Dictionary<string, int>(caseSensitive ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase);
            // A row whose key stays null is never a duplicate. This is the new row, and, when
            // includeEmpty is false, a row whose chosen cells are all empty.
            string[] strKeys = new string[grid.Rows.Count];
            int intHighlighted = 0;

            for (int intRow = 0; intRow < grid.Rows.Count; intRow++)
            {
                DataGridViewRow oRow = grid.Rows[intRow];
                if (oRow.IsNewRow)
                {
                    continue;
                }

                string[] strCells = new string[columns.Length];
                bool blnEmpty = true;
                for (int intColumn = 0; intColumn < columns.Length; intColumn++)
                {
                    DataGridViewCell oCell = columns[intColumn] is int ? oRow.Cells[(int)columns[intColumn]] : oRow.Cells[(string)columns[intColumn]];
                    // Both null and DBNull.Value give an empty string here, so both count as
                    // empty.
                    strCells[intColumn] = Convert.ToString(oCell.Value);
                    blnEmpty = blnEmpty && strCells[intColumn].Length == 0;
                }

                if (!blnEmpty || includeEmpty)
                {
                    // The separator keeps the cell texts apart in the key. For example, the cells
                    // "ab","c" and "a","bc" give different keys.
                    strKeys[intRow] = string.Join("\u001F", strCells);
                    int intCount;
                    oKeyCounts.TryGetValue(strKeys[intRow], out intCount);
                    oKeyCounts[strKeys[intRow]] = intCount + 1;
                }
            }

            for (int intRow = 0; intRow < grid.Rows.Count; intRow++)
            {
                bool blnDuplicate = strKeys[intRow] != null && oKeyCounts[strKeys[intRow]] > 1;
                // Color.Empty lets the row fall back to the grid's own style.
                grid.Rows[intRow].DefaultCellStyle.BackColor = blnDuplicate ? _HighlightColor : Color.Empty;
                if (blnDuplicate)
                {
                    intHighlighted++;
                }
            }

            return intHighlighted;
        }
    }
}
