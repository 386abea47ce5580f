/*
 * Fills the revenue report by copying the rows of the on-screen grid into a local data table and
 * showing it in the report viewer. It resets the viewer and the table, converts each grid row into
 * one report row, and adds blank rows so at least five appear. It then fills the shared
 * reportParameters array from form fields and pooled strings, attaches the table as a data source
 * and refreshes the viewer. The report definition has to be loaded before its parameters are set,
 * and the parameters have to be set before the refresh.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace Quanlybanhang
{
    public partial class Print : Form
    {
        /// <summary>
        /// Rebuilds the viewer contents from scratch each time it is called, using the grid, the
        /// report fields of the form and the shared reportTable and reportParameters.
        /// </summary>
        private void LoadReport4()
        {
            reportName = Form1.static_BaoCaoDoanhThu;

            // Clears the viewer before it loads the new report definition.
            reportViewer.Clear();

            reportViewer.LocalReport.ReportPath = "Quanlybanhang.rdlc";

            this.Size = new System.Drawing.Size(760, 550);

            PrepareReportTable();

            // Any exception from clearing the table is swallowed so loading still goes on.
            try
            {
                reportTable.Clear();
            }catch{ 
            }

            string tk = "";

            int i = 0;

            // The loop variable lives outside the loop because the padding step below starts from
            // the row count it ends on.
            for (i = 0; i < itemsGrid.Rows.Count; i++)
            {
                // The three branches add the same columns and differ only in the slice of the
                // first cell's text. For a text such as "AB/CD/EFGH", (0,10) keeps all of it,
                // (3,7) gives "CD/EFGH" and (6,4) gives "EFGH". A text shorter than the slice
                // makes Substring throw.
                if (reportKind == Resources.StringPool.ReadString(1377))
                {

                    reportTable.Rows.Add((i + 1).ToString(), itemsGrid.Rows[i].Cells[0]
                        .Value.ToString().Substring(0, 10), "", "", FormatNumber(itemsGrid.Rows[i].Cells[3].Value.ToString()), FormatNumber(itemsGrid.Rows[i].Cells[4].Value.ToString()), "", FormatNumber(itemsGrid.Rows[i].Cells[1].Value.ToString()),
                        FormatNumber(itemsGrid.Rows[i].Cells[2].Value.ToString()), FormatNumber(itemsGrid.Rows[i].Cells[5].Value.ToString()), "");

                }
                else if (reportKind == Resources.StringPool.ReadString(1867))
                {

                    reportTable.Rows.Add((i + 1).ToString(), itemsGrid.Rows[i].Cells[0].Value.ToString().Substring(3, 7), "", "", FormatNumber(itemsGrid.Rows[i].Cells[3].Value.ToString()), FormatNumber(itemsGrid.Rows[i].Cells[4].Value.ToString()), "", FormatNumber(itemsGrid.Rows[i].Cells[1].Value.ToString()),
                        FormatNumber(itemsGrid.Rows[i].Cells[2].Value.ToString()), FormatNumber(itemsGrid.Rows[i].Cells[5].Value.ToString()), "");

                }
                else
                {

                    reportTable.Rows.Add((i + 1).ToString(), itemsGrid.Rows[i].Cells[0].Value.ToString().Substring(6, 4), "", "", FormatNumber(itemsGrid.Rows[i].Cells[3].Value.ToString()), FormatNumber(itemsGrid.Rows[i].Cells[4].Value.ToString()), "", FormatNumber(itemsGrid.Rows[i].Cells[1].Value.ToString()),
                        FormatNumber(itemsGrid.Rows[i].Cells[2].Value.ToString()), FormatNumber(itemsGrid.Rows[i].Cells[5].Value.ToString()), "");

                }

            }

            // Adds numbered blank rows until the table has at least five. With 2 grid rows, rows
            // 3, 4 and 5 are added; with 5 or more rows, none are.
            while (i < 5)
            {
                i++;
                reportTable.Rows.Add(i.ToString(), "", "", "", "", "", "", "", "", "");

            }

            string IsTuNgay = "";
            string IsDenNgay = "";
            string IsTuKhoang = "";
            string IsDenKhoang = "";

            // Joins three fixed pooled texts with three formats of the current time to make the
            // printed-time parameter.
            string khoangtg = Resources.StringPool.ReadString(111094)
                + string.Format(Resources.StringPool.ReadString(111105), DateTime.Now)
                + Resources.StringPool.ReadString(111118)
                + string.Format(Resources.StringPool.ReadString(111133), DateTime.Now)
                + Resources.StringPool.ReadString(111146)
                + string.Format(Resources.StringPool.ReadString(111157), DateTime.Now);

            string tieu_de2 = reportTitle;

            string note = "";
            reportParameters[0] = new ReportParameter("IsTuNgay", IsTuNgay);
            reportParameters[1] = new ReportParameter("IsDenNgay", IsDenNgay);
            reportParameters[2] = new ReportParameter("IsTuKhoang", IsTuKhoang);
            reportParameters[3] = new ReportParameter("IsDenKhoang", IsDenKhoang);
            reportParameters[4] = new ReportParameter("ThoiGianIn", khoangtg);
            reportParameters[5] = new ReportParameter("pLoai", tieu_de2);
            reportParameters[6] = new ReportParameter("pCompany", customerName);
            reportParameters[7] = new ReportParameter("pAddress", companyAddress);
            reportParameters[8] = new ReportParameter("pTel", companyPhone);//pTel
            string hinhanh = "";
            if (logoFileName != "")
            {
                hinhanh = "file://" + System.IO.Directory.GetCurrentDirectory() + "\\Logo\\" + logoFileName;
            }
            reportViewer.LocalReport.EnableExternalImages = true;
            reportParameters[9] = new ReportParameter("pLogo", hinhanh);
            reportParameters[10] = new ReportParameter("pGhiChu", preparedBy);

            reportParameters[11] = new ReportParameter("pCongNo", totalAmountText);
            reportParameters[12] = new ReportParameter(Resources.StringPool.ReadString(61717), note);
            // The parameter gets an empty value only when all five header fields are empty, and a
            // pooled text otherwise.
            if (customerName == "" && companyAddress == "" && companyPhone == "" && logoFileName == "" && extraNote == "")
            {
                reportParameters[13] = new ReportParameter("pDasJaka", "");
            }
            else
            {
                reportParameters[13] = new ReportParameter("pDasJaka", Resources.StringPool.ReadString(61812));
            }

            reportParameters[14] = new ReportParameter("pTime", approver);
            reportParameters[15] = new ReportParameter("pEmail", extraNote);

            // The choice depends on reportMode, while the row layout above depends on reportKind,
            // so the two can differ.
            if (reportMode != Resources.StringPool.ReadString(1377))
            {
                reportParameters[16] = new ReportParameter("pTCong", Resources.StringPool.ReadString(61840));
            }
            else
            {
                reportParameters[16] = new ReportParameter("pTCong", Resources.StringPool.ReadString(61812));
            }

            reportParameters[17] = new ReportParameter("pTuNgay", Resources.StringPool.ReadString(91596) + footerNote);

            reportParameters[18] = new ReportParameter("IsCongnoVon", signerName);

            reportParameters[19] = new ReportParameter("pUaTien", totalAmount.ToString());

            reportParameters[20] = new ReportParameter("pConLai", reportMode.ToString());

            reportParameters[21] = new ReportParameter(Resources.StringPool.ReadString(61950), Resources.StringPool.ReadString(61840));

            reportParameters[22] = new ReportParameter("IsCongNoVon", Resources.StringPool.ReadString(61812));

            reportParameters[23] = new ReportParameter("IsTong", tk);

            // When the amount text contains the pooled marker, that marker is removed before the
            // number is turned into words and a pooled prefix goes in front. Otherwise the text is
            // converted as it is.
            if (totalAmountText.Contains(Resources.StringPool.ReadString(1768)))
                reportParameters[24] = new ReportParameter("pDenNgay", Resources.StringPool.ReadString(91596) + database.NumberToWords(totalAmountText.Replace(Resources.StringPool.ReadString(1768), "")));
            else
                reportParameters[24] = new ReportParameter("pDenNgay", database.NumberToWords(totalAmountText));

            reportParameters[25] = new ReportParameter("IsTongThanhTien", reportName);

      
            // Each name in the array has to match a parameter declared in the loaded report
            // definition.
            reportViewer.LocalReport.SetParameters(reportParameters);
            reportViewer.ProcessingMode = ProcessingMode.Local;

            // "CollectedDataSet" has to match the dataset name in the report definition, or the
            // table is not bound.
            reportViewer.LocalReport.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("CollectedDataSet", reportTable));

            reportViewer.RefreshReport();
        }
        
        }
}
