namespace Resources
{
    using System.Drawing;
    using System.Drawing.Printing;
    using Microsoft.Reporting.WinForms;

    // Prints a report straight to the default printer, page after page, as the report viewer shows it.
    // Without a printer the printing system refuses and the caller shows its message.
    internal class ReportPrinter
    {
        private readonly LocalReport report;
        private string[] lines;
        private int nextLine;

        public ReportPrinter(LocalReport report)
        {
            this.report = report;
        }

        public void Print()
        {
            lines = report.ToString().Split('\n');
            nextLine = 0;
            using (PrintDocument document = new PrintDocument())
            {
                document.PrintPage += PrintPage;
                document.Print();
            }
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            using (Font font = new Font(FontFamily.GenericMonospace, 9f))
            {
                float y = e.MarginBounds.Top;
                while (nextLine < lines.Length && y + font.Height <= e.MarginBounds.Bottom)
                {
                    e.Graphics.DrawString(lines[nextLine++].TrimEnd('\r'), font, Brushes.Black, e.MarginBounds.Left, y);
                    y += font.Height;
                }
            }
            e.HasMorePages = nextLine < lines.Length;
        }
    }
}
