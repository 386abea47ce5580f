// Stand-in for the Excel COM interop library: Excel is a host program that cannot run here. It keeps the
// cells that Resources.ExcelReport writes, and SaveAs writes them to the chosen file as CSV text, one
// line a row. Formatting (merges, colours, fonts, widths, number formats) is accepted and not kept.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1
    }

    public interface Application
    {
        bool Visible { get; set; }

        Workbooks Workbooks { get; }
    }

    public class ApplicationClass : Application
    {
        public bool Visible { get; set; }

        public Workbooks Workbooks { get; } = new Workbooks();
    }

    public class Workbooks
    {
        public object Add(object template) => new Workbook();
    }

    public class Workbook
    {
        private readonly Worksheet sheet = new Worksheet();

        public Sheets Sheets => new Sheets(sheet);

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            File.WriteAllText(Filename.ToString(), sheet.ToCsv(), Encoding.UTF8);
        }
    }

    public class Sheets
    {
        private readonly Worksheet sheet;

        internal Sheets(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public object this[object index] => sheet;
    }

    public class Worksheet
    {
        internal readonly SortedDictionary<int, SortedDictionary<int, object>> Rows = new SortedDictionary<int, SortedDictionary<int, object>>();

        public Cells Cells => new Cells(this);

        public Range get_Range(object Cell1, object Cell2) => new Range();

        internal string ToCsv()
        {
            StringBuilder csv = new StringBuilder();
            int columns = Rows.Values.Select(r => r.Keys.Max()).DefaultIfEmpty(0).Max();
            for (int row = 1; row <= (Rows.Count == 0 ? 0 : Rows.Keys.Max()); row++)
            {
                Rows.TryGetValue(row, out SortedDictionary<int, object> cells);
                csv.AppendLine(string.Join(",", Enumerable.Range(1, columns).Select(c => Quote(cells != null && cells.TryGetValue(c, out object v) ? v : null))));
            }
            return csv.ToString();
        }

        private static string Quote(object value)
        {
            string text = value?.ToString() ?? "";
            return text.IndexOfAny(new[] { ',', '"', '\n', '\r' }) < 0 ? text : "\"" + text.Replace("\"", "\"\"") + "\"";
        }
    }

    public class Cells
    {
        private readonly Worksheet sheet;

        internal Cells(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public object this[int row, int column]
        {
            set
            {
                if (!sheet.Rows.TryGetValue(row, out SortedDictionary<int, object> cells))
                {
                    sheet.Rows[row] = cells = new SortedDictionary<int, object>();
                }
                cells[column] = value;
            }
        }
    }

    public class Range
    {
        public Interior Interior { get; } = new Interior();

        public Font Font { get; } = new Font();

        public object ColumnWidth { get; set; }

        public object NumberFormat { get; set; }

        public object Merge(object Across) => null;
    }

    public class Interior
    {
        public object Color { get; set; }
    }

    public class Font
    {
        public object Bold { get; set; }

        public object Color { get; set; }
    }
}
