using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace IEZoneAnalyzer3
{
    public class CsvWriter
    {
        /// <summary>
        /// Asks for the .csv file to write; false when the user cancels.
        /// </summary>
        public static bool GetOutputFilePath(string sTitle, out string sFilePath)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = sTitle;
            sfd.DefaultExt = "csv";
            sfd.AddExtension = true;
            sfd.Filter = "CSV files|*.csv|All files|*.*";
            sfd.OverwritePrompt = true;

            DialogResult dr = sfd.ShowDialog();
            sFilePath = sfd.FileName;
            sfd.Dispose();
            return DialogResult.OK == dr;
        }

        /// <summary>
        /// Writes a line of the column headers, then one line per visible row.
        /// </summary>
        public static void WriteDataGridViewToCSV(DataGridView dgv, string sFilePath)
        {
            using (StreamWriter sw = new StreamWriter(sFilePath, false, Encoding.UTF8))
            {
                string[] asValues = new string[dgv.Columns.Count];
                for (int i = 0; i < dgv.Columns.Count; i++)
                    asValues[i] = Quote(dgv.Columns[i].HeaderText);
                sw.WriteLine(String.Join(",", asValues));

                foreach (DataGridViewRow row in dgv.Rows)
                {
                    if (!row.Visible)
                        continue;
                    for (int i = 0; i < dgv.Columns.Count; i++)
                        asValues[i] = Quote(row.Cells[i].Value == null ? "" : row.Cells[i].Value.ToString());
                    sw.WriteLine(String.Join(",", asValues));
                }
            }
        }

        // A value holding a comma, a quote or a line break is quoted, with its quotes doubled.
        private static string Quote(string sValue)
        {
            if (sValue.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0)
                return sValue;
            return "\"" + sValue.Replace("\"", "\"\"") + "\"";
        }
    }
}
