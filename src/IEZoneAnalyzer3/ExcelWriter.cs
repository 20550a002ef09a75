using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace IEZoneAnalyzer3
{
    public class ExcelWriter
    {
        /// <summary>
        /// Copies the column headers and the visible rows into the first sheet of a new Excel
        /// workbook, then shows Excel.
        /// </summary>
        public static void WriteDataGridViewToExcel(DataGridView dgv)
        {
            dynamic excel = Interaction.CreateObject("Excel.Application");
            dynamic workbook = excel.Workbooks.Add();
            dynamic sheet = workbook.Worksheets[1];

            for (int i = 0; i < dgv.Columns.Count; i++)
                sheet.Cells[1, i + 1] = dgv.Columns[i].HeaderText;

            int iRow = 2;
            foreach (DataGridViewRow row in dgv.Rows)
            {
                if (!row.Visible)
                    continue;
                for (int i = 0; i < dgv.Columns.Count; i++)
                    sheet.Cells[iRow, i + 1] = row.Cells[i].Value == null ? "" : row.Cells[i].Value.ToString();
                iRow++;
            }

            excel.Visible = true;
        }
    }
}
