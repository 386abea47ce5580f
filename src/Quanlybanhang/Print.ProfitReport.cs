/*
 * Builds a profit report in the form's report viewer from the rows currently shown in itemsGrid.
 * BuildReport4 loads a report definition, copies each grid row into reportTable with a period
 * label cut from the first cell, and pads the table to at least five rows. It then fills
 * reportParameters from the form's header, footer and total fields and attaches reportTable as the
 * data source. Fields such as reportKind, reportMode, customerName and totalAmountText must be set
 * on the form before this runs.
 */
namespace Quanlybanhang
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Microsoft.Reporting.WinForms;
    using Resources;

    public partial class Print : Form
    {
        private void BuildReport4()
        {
            this.reportName = Form1.static_BaoCaoLoiNhuan;
            this.reportViewer.Clear();
            // The report path is set before SetParameters is called, because LocalReport checks
            // parameter names against the loaded definition.
            this.reportViewer.LocalReport.ReportPath = StringPool.ReadString(140856);
            this.Size = new Size(760, 550);
            // PrepareReportTable runs before the rows are cleared, and any exception thrown by
            // Clear is ignored, so a table that cannot be cleared does not stop the build.
            this.PrepareReportTable();
            try
            {
                this.reportTable.Clear();
            }
            catch
            {
            }
            string MaBan = "";
            int index = 0;
            for (; index < this.itemsGrid.Rows.Count; ++index)
            {
                DataGridViewRow gridRow = this.itemsGrid.Rows[index];
                string period;
                // The period label is chosen by comparing reportKind with pooled strings. For cell
                // text "05/03/2024 10:00", the first branch gives "05/03/2024", the second gives
                // "03/2024", and the default gives "2024". The cell text must be at least 10
                // characters long, or Substring throws.
                if (this.reportKind == StringPool.ReadString(1377))
                {
                    period = gridRow.Cells[0].Value.ToString().Substring(0, 10);
                }
                else if (this.reportKind == StringPool.ReadString(1867))
                {
                    period = gridRow.Cells[0].Value.ToString().Substring(3, 7);
                }
                else
                {
                    period = gridRow.Cells[0].Value.ToString().Substring(6, 4);
                }
                // Only the row number, the period and grid columns 1 to 3 (passed through
                // FormatNumber) carry data. The remaining report columns stay empty.
                this.reportTable.Rows.Add(new object[]
                {
                    (index + 1).ToString(),
                    period,
                    "",
                    "",
                    "",
                    "",
                    "",
                    this.FormatNumber(gridRow.Cells[1].Value.ToString()),
                    this.FormatNumber(gridRow.Cells[2].Value.ToString()),
                    this.FormatNumber(gridRow.Cells[3].Value.ToString()),
                    ""
                });
            }
            // This pads the table with blank numbered rows up to five. With 3 grid rows, rows "4"
            // and "5" are added. With 5 or more grid rows, none are added.
            while (index < 5)
            {
                ++index;
                this.reportTable.Rows.Add(new object[] { index.ToString(), "", "", "", "", "", "", "", "", "" });
            }
            // The timestamp text joins pooled literals with three formats of the same DateTime.Now
            // value.
            string Datetimenow = StringPool.ReadString(111094)
               + string.Format(StringPool.ReadString(111105), DateTime.Now)
               + StringPool.ReadString(111118)
               + string.Format(StringPool.ReadString(111133), DateTime.Now)
               + StringPool.ReadString(111146)
               + string.Format(StringPool.ReadString(111157), DateTime.Now);
            this.reportParameters[0] = new ReportParameter(StringPool.ReadString(61538), "");
            this.reportParameters[1] = new ReportParameter(StringPool.ReadString(61547), "");
            this.reportParameters[2] = new ReportParameter(StringPool.ReadString(61558), "");
            this.reportParameters[3] = new ReportParameter(StringPool.ReadString(61571), "");
            this.reportParameters[4] = new ReportParameter(StringPool.ReadString(61590), Datetimenow);
            this.reportParameters[5] = new ReportParameter(StringPool.ReadString(61440), this.reportTitle);
            this.reportParameters[6] = new ReportParameter(StringPool.ReadString(61611), this.customerName);
            this.reportParameters[7] = new ReportParameter(StringPool.ReadString(61624), this.companyAddress);
            this.reportParameters[8] = new ReportParameter(StringPool.ReadString(61643), this.companyPhone);
            string logoPath = "";
            // The logo path is built only when a file name is set, from a pooled prefix, the
            // process's current working directory, a separator and the file name. An empty
            // logoFileName leaves the parameter empty.
            if (this.logoFileName != "")
            {
                logoPath = StringPool.ReadString(111287)
                   + Directory.GetCurrentDirectory()
                   + StringPool.ReadString(66419)
                   + this.logoFileName;
            }
            // External images must be enabled for the report to load the logo from the file path
            // passed in parameter 9.
            this.reportViewer.LocalReport.EnableExternalImages = true;
            this.reportParameters[9] = new ReportParameter(StringPool.ReadString(61668), logoPath);
            this.reportParameters[10] = new ReportParameter(StringPool.ReadString(61677), this.preparedBy);
            this.reportParameters[11] = new ReportParameter(StringPool.ReadString(61700), this.totalAmountText);
            this.reportParameters[12] = new ReportParameter(StringPool.ReadString(61717), "");
            // Parameter 13 takes one of two pooled values. It is empty only when all five header
            // fields are empty.
            if (this.customerName == "" && this.companyAddress == ""
                && this.companyPhone == ""
                && this.logoFileName == ""
                && this.extraNote == "")
            {
                this.reportParameters[13] = new ReportParameter(StringPool.ReadString(61744), "");
            }
            else
            {
                this.reportParameters[13] = new ReportParameter(StringPool.ReadString(61744),
                   StringPool.ReadString(61812));
            }
            this.reportParameters[14] = new ReportParameter(StringPool.ReadString(61767),
                StringPool.ReadString(61840));
            this.reportParameters[15] = new ReportParameter(StringPool.ReadString(61815), this.extraNote);
            // Parameter 16 depends on reportMode being compared with the same pooled string that
            // selects the first period format.
            if (this.reportMode != StringPool.ReadString(1377))
                this.reportParameters[16] = new ReportParameter(StringPool.ReadString(61843),
              StringPool.ReadString(61840));
            else
                this.reportParameters[16] = new ReportParameter(StringPool.ReadString(61843),
              StringPool.ReadString(61812));
            this.reportParameters[17] = new ReportParameter(StringPool.ReadString(61866), StringPool.ReadString(91596) + this.footerNote);
            this.reportParameters[18] = new ReportParameter(StringPool.ReadString(61897),
                this.signerName);
            this.reportParameters[19] = new ReportParameter(StringPool.ReadString(61920), this.totalAmount.ToString());
            this.reportParameters[20] = new ReportParameter(StringPool.ReadString(61941), this.reportMode.ToString());
            this.reportParameters[21] = new ReportParameter(StringPool.ReadString(61950),
                StringPool.ReadString(61840));
            this.reportParameters[22] = new ReportParameter(StringPool.ReadString(61985),
              StringPool.ReadString(61812));
            this.reportParameters[23] = new ReportParameter(StringPool.ReadString(62022), MaBan);
            // When totalAmountText contains the pooled marker, the marker is removed before
            // NumberToWords is called, and the same prefix used in parameter 17 is added to the
            // result. Otherwise the text is converted as it is.
            if (this.totalAmountText.Contains(StringPool.ReadString(1768)))
                this.reportParameters[24] = new ReportParameter(StringPool.ReadString(62035),
                  StringPool.ReadString(91596) + this.database.NumberToWords(this.totalAmountText.Replace(StringPool.ReadString(1768), "")));
            else
                this.reportParameters[24] = new ReportParameter(StringPool.ReadString(62035),
                  this.database.NumberToWords(this.totalAmountText));
            this.reportParameters[25] = new ReportParameter(StringPool.ReadString(62058), this.reportName);
            // All 26 parameters, indexes 0 to 25, are assigned above, so the whole array is passed
            // in a single call.
            this.reportViewer.LocalReport.SetParameters(this.reportParameters);
            this.reportViewer.ProcessingMode = ProcessingMode.Local;
            // The data source is added after the parameters are set, and RefreshReport then
            // renders the report with both.
            this.reportViewer.LocalReport.DataSources.Add(new ReportDataSource(StringPool.ReadString(62104), this.reportTable));
            this.reportViewer.RefreshReport();
        }
    }
}
