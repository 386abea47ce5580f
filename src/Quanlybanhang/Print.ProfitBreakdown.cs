/*
 * Fills a local report viewer with a profit breakdown taken from the rows of itemsGrid.
 * BuildReport2 picks a report definition and report name from reportKind, then copies each grid
 * row into reportTable, passing the numeric cells through FormatNumber. It pads the table to at
 * least five rows and fills reportParameters from form fields such as customerName,
 * totalAmountText and logoFileName. It then sets the parameters, attaches reportTable as the data
 * source and refreshes the viewer, so the table and the parameter array must be complete before
 * those last calls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Reporting.WinForms;
using System.Resources;
using Resources;

namespace Quanlybanhang
{
    public partial class Print : System.Windows.Forms.Form
    {
        /// <summary>
        /// Each kind check is a separate if rather than else-if, so a reportKind matching none of
        /// the three keys leaves ReportPath and reportName at whatever they held before.
        /// </summary>
        private void BuildReport2() // Đổ dữ liệu vào phiếu in
        {
            reportViewer.Clear();   // Xóa tồn tại của bảng báo cáo
            if (reportKind == StringPool.ReadString(1377))
            {
                reportViewer.LocalReport.ReportPath = StringPool.ReadString(140883);
                reportName = Form1.static_BaoCaoLoiNhuanKhachHang;
            }
            if (reportKind == StringPool.ReadString(1867))
            {
                reportViewer.LocalReport.ReportPath = StringPool.ReadString(140928);
                reportName = Form1.static_BaoCaoLoiNhuanHangHoa;
            }
            if (reportKind == StringPool.ReadString(1870))
            {
                reportViewer.LocalReport.ReportPath = StringPool.ReadString(140969);
                reportName = Form1.static_BaoCaoLoiNhuanNhanVien;
            }

            Size = new System.Drawing.Size(800, 550);           // Chuyển kích thước bảng báo cáo cho thích hợp
            // PrepareReportTable runs before reportTable.Clear, so the clear acts on the table it
            // prepares. Any exception from Clear is swallowed, and rows are still added.
            PrepareReportTable();
            
            try
            {
                reportTable.Clear();      // Xóa dữ liệu của bảng báo cáo trước
            }
            catch { }

            // rowIndex is declared outside the loop because its final value, the grid row count,
            // is reused by the padding loop below.
            int rowIndex = 0;

            for (rowIndex = 0; rowIndex < itemsGrid.Rows.Count; rowIndex++)
            {
                // Two of the three kinds share one column layout. Grid column 1 goes into the
                // sixth field, columns 4, 3 and 5 are formatted as numbers, and column 2 is copied
                // as text. The first field is always the one-based row number.
                if (reportKind == StringPool.ReadString(1377) || reportKind == StringPool.ReadString(1870))
                {
                    reportTable.Rows.Add(
                        (rowIndex + 1).ToString(),
                        "",
                        "",
                        "",
                        "",
                        itemsGrid.Rows[rowIndex].Cells[1].Value.ToString(),
                        FormatNumber(itemsGrid.Rows[rowIndex].Cells[4].Value.ToString()),
                        FormatNumber(itemsGrid.Rows[rowIndex].Cells[3].Value.ToString()),
                        itemsGrid.Rows[rowIndex].Cells[2].Value.ToString(),
                        FormatNumber(itemsGrid.Rows[rowIndex].Cells[5].Value.ToString()),
                        "");
                }
                else
                {
                    // In the other layout, a row with a non-empty column 3 whose column 1 differs
                    // from the string at 1377 switches ReportPath to another definition. Because
                    // this happens inside the loop, one such row changes the definition for the
                    // whole report.
                    if (itemsGrid.Rows[rowIndex].Cells[3].Value.ToString() != "")
                    {
                        if (itemsGrid.Rows[rowIndex].Cells[1].Value.ToString() != StringPool.ReadString(1377))
                        {
                            reportViewer.LocalReport.ReportPath = StringPool.ReadString(141012);
                        }
                    }
                    
                    // In this layout column 3 lands in the third field and columns 5, 4, 2 and 6
                    // are formatted, so it reads one more grid column than the other layout.
                    reportTable.Rows.Add((rowIndex + 1).ToString(),
                        "",
                        itemsGrid.Rows[rowIndex].Cells[3].Value.ToString(),
                        "",
                        "",
                        itemsGrid.Rows[rowIndex].Cells[1].Value.ToString(),
                        FormatNumber(itemsGrid.Rows[rowIndex].Cells[5].Value.ToString()),
                        FormatNumber(itemsGrid.Rows[rowIndex].Cells[4].Value.ToString()),
                        FormatNumber(itemsGrid.Rows[rowIndex].Cells[2].Value.ToString()),
                        FormatNumber(itemsGrid.Rows[rowIndex].Cells[6].Value.ToString()),
                        "");
                }
            }

            // Pads the table with blank numbered rows until it holds five. For a grid of 2 rows,
            // rows numbered 3, 4 and 5 are added; a grid of 5 or more rows adds nothing.
            while (rowIndex < 5)
            {
                rowIndex++;
                reportTable.Rows.Add(rowIndex.ToString(), "", "", "", "", "", "", "", "", "");
            }

            // These four values are passed to the report as empty strings.
            string TayTienHang = "", TayTienGiamGia = "", TayCongNo = "", TayThanhToan = "";

            // dateText joins three parts of the current time, each formatted from its own
            // DateTime.Now read, so the parts can come from slightly different instants.
            string dateText = StringPool.ReadString(111094)
                                     + String.Format(StringPool.ReadString(111105), DateTime.Now) +
                                      StringPool.ReadString(111118) +
                                       String.Format(StringPool.ReadString(111133), DateTime.Now) +
                                        StringPool.ReadString(111146) +
                                         String.Format(StringPool.ReadString(111157), DateTime.Now);
           
            reportParameters[0] = new ReportParameter(StringPool.ReadString(61538), TayTienHang);
            reportParameters[1] = new ReportParameter(StringPool.ReadString(61547), TayTienGiamGia);
            reportParameters[2] = new ReportParameter(StringPool.ReadString(61558), TayCongNo);
            reportParameters[3] = new ReportParameter(StringPool.ReadString(61571), TayThanhToan);
            reportParameters[4] = new ReportParameter(StringPool.ReadString(61590), dateText);    
            reportParameters[5] = new ReportParameter(StringPool.ReadString(61440), reportTitle);
            reportParameters[6] = new ReportParameter(StringPool.ReadString(61611), customerName);
            reportParameters[7] = new ReportParameter(StringPool.ReadString(61624), companyAddress);
            reportParameters[8] = new ReportParameter(StringPool.ReadString(61643), companyPhone);

            string logoPath = "";
            
            // With no logoFileName the logo parameter is an empty string. Otherwise the path is
            // built from the current working directory, so it depends on where the program was
            // started.
            if (logoFileName != "")
            {
                logoPath = StringPool.ReadString(111287) + System.IO.Directory.GetCurrentDirectory() + StringPool.ReadString(66419) + logoFileName;
            }
          
            // External images must be enabled for the report to load the logo from the path built
            // above.
            reportViewer.LocalReport.EnableExternalImages = true;
            reportParameters[9] = new ReportParameter(StringPool.ReadString(61668), logoPath);
            
            reportParameters[10] = new ReportParameter(StringPool.ReadString(61677), preparedBy);
            reportParameters[11] = new ReportParameter(StringPool.ReadString(61700), totalAmountText);
            reportParameters[12] = new ReportParameter(StringPool.ReadString(61717), "");
            // Parameter 13 gets the string at 61812 only when at least one of the customer,
            // address, phone, logo or extra-note fields is non-empty.
            if (customerName == "" && companyAddress == "" && companyPhone == "" && logoFileName == "" && extraNote == "")
            {
                reportParameters[13] = new ReportParameter(StringPool.ReadString(61744), "");
            }
            else
            {
                reportParameters[13] = new ReportParameter(StringPool.ReadString(61744), StringPool.ReadString(61812));
            }
            reportParameters[14] = new ReportParameter(StringPool.ReadString(61767), approver);
            reportParameters[15] = new ReportParameter(StringPool.ReadString(61815), extraNote);
            // Parameter 16 takes the string at 61840 for any reportMode other than the key at
            // 1377, and the string at 61812 for that key.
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
            reportParameters[23] = new ReportParameter(StringPool.ReadString(62022), "");
            // When totalAmountText contains the marker at 1768, the marker is removed before
            // NumberToWords converts the text, and the prefix at 91596 is put in front of the
            // words. Otherwise the text is converted as is.
            if (totalAmountText.Contains(StringPool.ReadString(1768)))
                reportParameters[24] = new ReportParameter(StringPool.ReadString(62035), StringPool.ReadString(91596) + database.NumberToWords(totalAmountText.Replace(StringPool.ReadString(1768), "")));
            else
                reportParameters[24] = new ReportParameter(StringPool.ReadString(62035), database.NumberToWords(totalAmountText));

            reportParameters[25] = new ReportParameter(StringPool.ReadString(62058), reportName);

            // The array is passed whole after entries 0 through 25 have been set above.
            reportViewer.LocalReport.SetParameters(reportParameters);
            reportViewer.ProcessingMode = ProcessingMode.Local;
            // The data source name must match the dataset name expected by the report definition
            // chosen above.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource(StringPool.ReadString(62104), reportTable));
            reportViewer.RefreshReport();
        }
    }
}
