/*
 * Builds and shows a purchase-order printout in the form's report viewer. It picks a report layout
 * and window size from a printer-type setting, copies every row of the items grid into the report
 * table while summing two numeric columns, and looks up details for the current customer code in
 * the database. It then fills the shared reportParameters array by fixed index, attaches the
 * parameters and the table, and refreshes the viewer. The parameter names, the data source name
 * and the layout paths all come from the string pool.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using System.Data;
using System.Drawing;
using Resources;

namespace Quanlybanhang
{
    public partial class Print : Form
    {




















        /// <summary>
        /// Renders from the current form state, so itemsGrid, paperSizeComboBox and the customer
        /// and company fields must be filled before it runs.
        /// </summary>
        private void LoadReport2()
        {
            reportName = StringPool.ReadString(140294);
            reportViewer.Clear();
            // This size holds for printer type 0; any other type loads the second layout and
            // shrinks the window to 600 by 550.
            base.Size = new Size(760, 580);
            if (Form1.int_CauHinhInHoaDon_LoaiMayIn_NhapHang == 0)
            {
                reportViewer.LocalReport.ReportPath = StringPool.ReadString(140323);
            }
            else
            {
                reportViewer.LocalReport.ReportPath = StringPool.ReadString(140348);
                base.Size = new Size(600, 550);
            }
            // Emptying the table means a repeat print does not append rows to the previous run's
            // rows; any exception from Clear is ignored.
            PrepareReportTable();
            try
            {
                reportTable.Clear();
            }
            catch
            {
            }
            // num sums grid column 2 and num2 sums grid column 4, after a pooled string is removed
            // from the text; for example, column-2 values "3" and "5" give num = 8.
            long num = 0L;
            long num2 = 0L;
            string text = "";
            for (int i = 0; i < itemsGrid.Rows.Count; i++)
            {
                // A cell whose value is null, or whose text is not an integer once the pooled
                // string is removed, throws here and stops the render.
                num += Convert.ToInt64(itemsGrid.Rows[i].Cells[2].Value.ToString().Replace(StringPool.ReadString(1765), ""));
                num2 += Convert.ToInt64(itemsGrid.Rows[i].Cells[4].Value.ToString().Replace(StringPool.ReadString(1765), ""));
                // Paper-size choice 0 sends zeros in place of grid columns 3 and 4, so that layout
                // gets no per-line values for them.
                if (paperSizeComboBox.SelectedIndex == 0)
                {
                    // Each row has 11 fields: a 1-based line number, four empty strings, grid
                    // columns 0 to 2, two more values and grid column 5.
                    reportTable.Rows.Add(new object[11]
                    {
                        (i + 1).ToString(),
                        "",
                        "",
                        "",
                        "",
                        itemsGrid.Rows[i].Cells[0].Value.ToString(),
                        itemsGrid.Rows[i].Cells[1].Value.ToString(),
                        itemsGrid.Rows[i].Cells[2].Value.ToString().Replace(StringPool.ReadString(1765), ""),
                        0,
                        0,
                        itemsGrid.Rows[i].Cells[5].Value.ToString()
                    });
                }
                else
                {
                    reportTable.Rows.Add(new object[11]
                    {
                        (i + 1).ToString(),
                        "",
                        "",
                        "",
                        "",
                        itemsGrid.Rows[i].Cells[0].Value.ToString(),
                        itemsGrid.Rows[i].Cells[1].Value.ToString(),
                        itemsGrid.Rows[i].Cells[2].Value.ToString().Replace(StringPool.ReadString(1765), ""),
                        itemsGrid.Rows[i].Cells[3].Value.ToString().Replace(StringPool.ReadString(1765), ""),
                        itemsGrid.Rows[i].Cells[4].Value.ToString().Replace(StringPool.ReadString(1765), ""),
                        itemsGrid.Rows[i].Cells[5].Value.ToString()
                    });
                }
            }
            string text2 = "";
            string text3 = "";
            string text4 = "";
            string text5 = "";
            // The four customer fields stay empty when there is no code, the query returns no row,
            // or it throws.
            if (customerCode != "")
            {
                try
                {
                    // The code has each single quote doubled before it is added to the pooled
                    // query text.
                    itemsTable = database.ExecuteQuery(StringPool.ReadString(140377) + (customerCode ?? "").Replace("'", "''"));
                    if (itemsTable.Rows.Count > 0)
                    {
                        text2 = customerCode;
                        // Result column 0 goes to parameter 1, column 2 to parameter 2 and column
                        // 1 to parameter 3.
                        text3 = itemsTable.Rows[0][0].ToString();
                        text5 = itemsTable.Rows[0][1].ToString();
                        text4 = itemsTable.Rows[0][2].ToString();
                    }
                }
                catch
                {
                }
            }
            // Joins pooled text with three formats of the same current time into one print-time
            // string.
            string text6 = StringPool.ReadString(111094) + string.Format(StringPool.ReadString(111105), DateTime.Now) + StringPool.ReadString(111118) + string.Format(StringPool.ReadString(111133), DateTime.Now) + StringPool.ReadString(111146) + string.Format(StringPool.ReadString(111157), DateTime.Now);
            string text7 = reportTitle;
            // Slots 0 to 25 are filled by index, and SetParameters needs each name to match a
            // parameter in the loaded layout.
            reportParameters[0] = new ReportParameter(StringPool.ReadString(61538), text2);
            reportParameters[1] = new ReportParameter(StringPool.ReadString(61547), text3);
            reportParameters[2] = new ReportParameter(StringPool.ReadString(61558), text4);
            reportParameters[3] = new ReportParameter(StringPool.ReadString(61571), text5);
            reportParameters[4] = new ReportParameter(StringPool.ReadString(61590), text6);
            reportParameters[5] = new ReportParameter(StringPool.ReadString(61440), text7);
            reportParameters[6] = new ReportParameter(StringPool.ReadString(61611), customerName);
            reportParameters[7] = new ReportParameter(StringPool.ReadString(61624), companyAddress);
            reportParameters[8] = new ReportParameter(StringPool.ReadString(61643), companyPhone);
            string text8 = "";
            // With no logo file the image parameter is an empty string; otherwise the path is
            // built from the current working directory.
            if (logoFileName != "")
            {
                text8 = StringPool.ReadString(111287) + Directory.GetCurrentDirectory() + StringPool.ReadString(66419) + logoFileName;
            }
            // The viewer only loads the external logo path when this flag is on.
            reportViewer.LocalReport.EnableExternalImages = true;
            reportParameters[9] = new ReportParameter(StringPool.ReadString(61668), text8);
            reportParameters[10] = new ReportParameter(StringPool.ReadString(61677), preparedBy);
            if (paperSizeComboBox.SelectedIndex == 0)
            {
                reportParameters[11] = new ReportParameter(StringPool.ReadString(61700), StringPool.ReadString(1377));
            }
            else
            {
                // The column-4 total is shown only outside paper-size 0; choice 0 gets a fixed
                // pooled string.
                reportParameters[11] = new ReportParameter(StringPool.ReadString(61700), FormatNumber(num2.ToString()));
            }
            reportParameters[12] = new ReportParameter(StringPool.ReadString(61717), FormatNumber(num.ToString()));
            // Parameter 13 gets a pooled value when any of customer name, address, phone, logo or
            // extra note is set, and an empty string when all five are empty.
            if (customerName == "" && companyAddress == "" && companyPhone == "" && logoFileName == "" && extraNote == "")
            {
                reportParameters[13] = new ReportParameter(StringPool.ReadString(61744), "");
            }
            else
            {
                reportParameters[13] = new ReportParameter(StringPool.ReadString(61744), StringPool.ReadString(61812));
            }
            reportParameters[14] = new ReportParameter(StringPool.ReadString(61767), StringPool.ReadString(61840));
            reportParameters[15] = new ReportParameter(StringPool.ReadString(61815), extraNote);
            // reportMode decides parameter 16 and is also passed on unchanged as parameter 20.
            if (reportMode != StringPool.ReadString(1377))
            {
                reportParameters[16] = new ReportParameter(StringPool.ReadString(61843), StringPool.ReadString(61840));
            }
            else
            {
                reportParameters[16] = new ReportParameter(StringPool.ReadString(61843), StringPool.ReadString(61812));
            }
            reportParameters[17] = new ReportParameter(StringPool.ReadString(61866), StringPool.ReadString(91596) + footerNote);
            reportParameters[18] = new ReportParameter(StringPool.ReadString(61897), signerName);
            reportParameters[19] = new ReportParameter(StringPool.ReadString(61920), totalAmount.ToString());
            reportParameters[20] = new ReportParameter(StringPool.ReadString(61941), reportMode.ToString());
            reportParameters[21] = new ReportParameter(StringPool.ReadString(61950), StringPool.ReadString(61840));
            reportParameters[22] = new ReportParameter(StringPool.ReadString(61985), StringPool.ReadString(61812));
            // text is never changed after it is declared, so this parameter always gets an empty
            // string.
            reportParameters[23] = new ReportParameter(StringPool.ReadString(62022), text);
            reportParameters[24] = new ReportParameter(StringPool.ReadString(62035), StringPool.ReadString(1377));
            reportParameters[25] = new ReportParameter(StringPool.ReadString(62058), reportName);
            reportViewer.LocalReport.SetParameters(reportParameters);
            reportViewer.ProcessingMode = ProcessingMode.Local;
            // The table is bound under a pooled data-source name, which must match the dataset
            // name in the layout.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource(StringPool.ReadString(62104), reportTable));
            reportViewer.RefreshReport();
        }
    }
}
