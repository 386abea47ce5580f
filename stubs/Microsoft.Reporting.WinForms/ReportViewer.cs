// Stand-in for Microsoft's ReportViewer (Microsoft.Reporting.WinForms), a report renderer that does not
// exist under Mono. It does not read the .rdlc layout that ReportPath names: RefreshReport shows what the
// program hands the report, its parameters and the rows of each data source, as plain text.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public enum ProcessingMode
    {
        Local,
        Remote
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }

    public class LocalReport
    {
        internal readonly Dictionary<string, string> Parameters = new Dictionary<string, string>();

        public string ReportPath { get; set; }

        public bool EnableExternalImages { get; set; }

        public Collection<ReportDataSource> DataSources { get; } = new Collection<ReportDataSource>();

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter parameter in parameters)
            {
                Parameters[parameter.Name] = parameter.Value;
            }
        }

        // The report as text: its file name, each parameter, then each data source's columns and rows.
        public override string ToString()
        {
            StringBuilder text = new StringBuilder(System.IO.Path.GetFileName(ReportPath ?? "")).AppendLine();
            foreach (KeyValuePair<string, string> parameter in Parameters)
            {
                text.Append(parameter.Key).Append(": ").AppendLine(parameter.Value);
            }
            foreach (ReportDataSource source in DataSources)
            {
                text.AppendLine().AppendLine(source.Name);
                if (source.Value is DataTable table)
                {
                    text.AppendLine(string.Join("\t", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                    foreach (DataRow row in table.Rows)
                    {
                        text.AppendLine(string.Join("\t", row.ItemArray));
                    }
                }
            }
            return text.ToString();
        }
    }

    public class ReportViewer : UserControl
    {
        // Shared by every viewer: a font per viewer would be left for the finalizer to free.
        private static readonly Font PageFont = new Font(FontFamily.GenericMonospace, 9f);

        private readonly TextBox page = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, BackColor = Color.White, Font = PageFont };

        public ReportViewer()
        {
            Controls.Add(page);
        }

        public LocalReport LocalReport { get; private set; } = new LocalReport();

        public ProcessingMode ProcessingMode { get; set; }

        public bool ShowToolBar { get; set; } = true;

        public void RefreshReport()
        {
            page.Text = LocalReport.ToString().Replace("\n", "\r\n").Replace("\r\r\n", "\r\n");
        }

        public void Clear()
        {
            page.Text = "";
        }
    }
}
