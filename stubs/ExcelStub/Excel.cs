// Stand-in for Microsoft Excel's automation object "Excel.Application", which cannot run here.
// It has only the members that IEZoneAnalyzer3's ExcelWriter calls, keeps every cell it is given
// and, when made visible, prints the first sheet as tab-separated lines on standard output.
// Microsoft.VisualBasic.Interaction.CreateObject finds it under Mono when this dll lies beside
// IEZoneAnalyzer3.exe; on Windows the real Excel is created instead.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ExcelStub
{
    [ProgId("Excel.Application")]
    public class Application
    {
        private readonly Workbooks m_workbooks = new Workbooks();
        private bool m_bVisible;

        public Workbooks Workbooks
        {
            get { return m_workbooks; }
        }

        public bool Visible
        {
            get { return m_bVisible; }
            set
            {
                m_bVisible = value;
                if (value)
                    foreach (Workbook workbook in m_workbooks.m_list)
                        Console.Write(workbook.Worksheets[1].Cells.ToText());
            }
        }
    }

    public class Workbooks
    {
        internal readonly List<Workbook> m_list = new List<Workbook>();

        public Workbook Add()
        {
            Workbook workbook = new Workbook();
            m_list.Add(workbook);
            return workbook;
        }
    }

    public class Workbook
    {
        private readonly Sheets m_sheets = new Sheets();

        public Sheets Worksheets
        {
            get { return m_sheets; }
        }
    }

    public class Sheets
    {
        private readonly Worksheet m_first = new Worksheet();

        // A new workbook has one sheet; sheets are numbered from 1.
        public Worksheet this[int index]
        {
            get
            {
                if (index != 1)
                    throw new ArgumentOutOfRangeException("index");
                return m_first;
            }
        }
    }

    public class Worksheet
    {
        private readonly Range m_cells = new Range();

        public Range Cells
        {
            get { return m_cells; }
        }
    }

    public class Range
    {
        private readonly SortedDictionary<int, SortedDictionary<int, object>> m_rows = new SortedDictionary<int, SortedDictionary<int, object>>();

        // Rows and columns are numbered from 1, as in Excel.
        public object this[int row, int column]
        {
            get
            {
                SortedDictionary<int, object> cells;
                object value;
                return m_rows.TryGetValue(row, out cells) && cells.TryGetValue(column, out value) ? value : null;
            }
            set
            {
                if (row < 1 || column < 1)
                    throw new ArgumentOutOfRangeException(row < 1 ? "row" : "column");
                SortedDictionary<int, object> cells;
                if (!m_rows.TryGetValue(row, out cells))
                    m_rows.Add(row, cells = new SortedDictionary<int, object>());
                cells[column] = value;
            }
        }

        internal string ToText()
        {
            int iLastColumn = 0;
            foreach (SortedDictionary<int, object> cells in m_rows.Values)
                foreach (int column in cells.Keys)
                    iLastColumn = Math.Max(iLastColumn, column);

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (int row in m_rows.Keys)
            {
                string[] asValues = new string[iLastColumn];
                for (int column = 1; column <= iLastColumn; column++)
                    asValues[column - 1] = Convert.ToString(this[row, column]);
                sb.Append(String.Join("\t", asValues)).Append('\n');
            }
            return sb.ToString();
        }
    }
}
