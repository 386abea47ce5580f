/*
 * Builds a local RDLC report from the rows of a grid and shows it in the report viewer. BindReport
 * picks the report name and template file, then walks the grid. Rows matching a marker string
 * start a new invoice, and the rows that follow with the same key in column 14 become its detail
 * lines. Amounts from those invoice rows are added into running totals, which are formatted and
 * passed along with header and flag values as 26 report parameters. The filled table is bound last
 * as the "DataSetOne" data source.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Microsoft.Reporting.WinForms;
using Microsoft.Office.Interop.Excel;

namespace Quanlybanhang
{
    public partial class Print : Form
    {
        private void BindReport()
        {
            if (!isImportReport)
            {
                // The report name is sent to the template as the last parameter.
                reportName = Form1.static_BaoCaoBanHang;
            }
            else
            {
                reportName = Form1.static_BaoCaoNhapHang;
            }
            // Any setting other than "Restaurant" uses the generic template.
            if (Form1.str_quanlybanhang != "Restaurant")
            {
                reportViewer.LocalReport.ReportPath = "Xuat_File_Mau_Tem.rdlc";
            }
            else
            {
                reportViewer.LocalReport.ReportPath = "Xuat_File_Mau_Tem_Ban_Hang.rdlc";
            }
            reportViewer.Clear();
            Size = new Size(850, 600);
            // The table is prepared first and then emptied, so rows from an earlier binding are
            // not repeated.
            PrepareReportTable();
            try
            {
                // Any exception while clearing is ignored, and binding carries on.
                reportTable.Clear();
            }
            catch
            {

            }
            long totalAmount = 0;
            long paidAmount = 0;
            // Holds the column 14 key of the most recent invoice row, and the else-if branch below
            // uses it to find that invoice's detail rows.
            string str_tra_hang = "";
            long invoiceCount = 0;
            string str_ten_KH = "";
            string invoiceTotal = "";
            string str_ten_Ban_Hang = "";
            int rowIndex = 0;
            for (rowIndex = 0; rowIndex < itemsGrid.RowCount; rowIndex++)
            {
                // A row whose column 13 equals pool string 2031 starts a new invoice and gets the
                // next sequence number.
                if (itemsGrid.Rows[rowIndex].Cells[13].Value.ToString() == Resources.StringPool.ReadString(2031))
                {
                    invoiceCount++;
                    str_tra_hang = itemsGrid.Rows[rowIndex].Cells[14].Value.ToString();
                    // Only the first ten characters of column 2 are kept for the report.
                    str_ten_KH = itemsGrid.Rows[rowIndex].Cells[2].Value.ToString().Substring(0, 10);
                    str_ten_Ban_Hang = itemsGrid.Rows[rowIndex].Cells[5].Value.ToString();
                    invoiceTotal = itemsGrid.Rows[rowIndex].Cells[11].Value.ToString();
                    // Column 12 holds two numbers joined by '#', with thousands separators. For
                    // example "1,500,000#200,000" becomes ["1500000", "200000"].
                    string[] amounts = itemsGrid.Rows[rowIndex].Cells[12].Value.ToString().Replace(",", "").Split('#');
                    long documentTotal = Convert.ToInt64(amounts[0]);
                    totalAmount += documentTotal;
                    // Adds the first number minus the second, treating an empty second part as
                    // zero. With the example, 1500000 goes to the total and 1300000 goes to the
                    // paid amount.
                    paidAmount += documentTotal - (amounts[1] == "" ? 0 : Convert.ToInt64(amounts[1]));
                    Boolean showDetails = true;
                    if (!isImportReport)
                    {
                        showDetails = Form1.bool_BaoCao_ChiTietHoaDon;
                    }
                    else
                    {
                        showDetails = Form1.bool_BaoCao_ChiTietHoaDon_NhapHang;
                    }
                    // Without details, each invoice becomes a single summary line with the value
                    // from column 11.
                    if (!showDetails)
                    {
                        reportTable.Rows.Add(invoiceCount.ToString(),
                            str_ten_KH, str_ten_Ban_Hang, "", "", "", "", "", "", invoiceTotal, "");
                    }
                    else
                    {
                        // With details, the grid row after the invoice row is taken as the first
                        // item and is printed on the same report line as the invoice header. The
                        // loop's own increment then moves past it.
                        rowIndex++;
                        reportTable.Rows.Add(invoiceCount.ToString(),
                        str_ten_KH, str_ten_Ban_Hang, "", "",
                        itemsGrid.Rows[rowIndex].Cells[6].Value.ToString(),
                        itemsGrid.Rows[rowIndex].Cells[7].Value.ToString(),
                        itemsGrid.Rows[rowIndex].Cells[8].Value.ToString(),
                        itemsGrid.Rows[rowIndex].Cells[9].Value.ToString(),
                        itemsGrid.Rows[rowIndex].Cells[10].Value.ToString(),
                        itemsGrid.Rows[rowIndex].Cells[11].Value.ToString());
                    }
                }
                else if (itemsGrid.Rows[rowIndex].Cells[14].Value.ToString() == str_tra_hang)
                {
                    reportTable.Rows.Add("", "", "",
                        "", "",
                        itemsGrid.Rows[rowIndex].Cells[6].Value.ToString(),
                        itemsGrid.Rows[rowIndex].Cells[7].Value.ToString(),
                        itemsGrid.Rows[rowIndex].Cells[8].Value.ToString(),
                        itemsGrid.Rows[rowIndex].Cells[9].Value.ToString(),
                        itemsGrid.Rows[rowIndex].Cells[10].Value.ToString(),
                        itemsGrid.Rows[rowIndex].Cells[11].Value.ToString());
                }
            }
            
                totalAmountText = FormatNumber(totalAmount.ToString());
                totalAmountWords =  totalAmountText + " mặt hàng - Tổng số tiền (Chưa VAT): " + database.NumberToWords(totalAmountText) + " Vnđ";
                // This equals the sum of the second '#' parts. In the example it is 1500000 -
                // 1300000 = 200000.
                long remainingAmount = totalAmount - paidAmount;
                footerNote = FormatNumber(remainingAmount.ToString());
                String headerLine1 = "";
                String headerLine2 = "";
                String headerLine3 = "";
                String headerLine4 = "";
                String titleText = reportTitle;
                // All three timestamps are read from the current clock at the moment of binding.
                String str_ngay_thang_nam = "Thời gian xuất báo cáo: " + System.DateTime.Now + "  Thời gian chốt số liệu báo cáo: " + System.DateTime.Now + "  Thời gian tạo mẫu in: " + System.DateTime.Now;
                String str_link_website_hinh_anh = "";

                // Parameters fill indices 0 to 25 in order, so the array must hold at least 26
                // entries. The names must match the parameters declared in the template.
                reportParameters[0] = new ReportParameter("str_negative_line_1", headerLine1);
                reportParameters[1] = new ReportParameter("str_negative_line_2", headerLine2);
                reportParameters[2] = new ReportParameter("str_negative_line_3", headerLine3);
                reportParameters[3] = new ReportParameter("str_negative_line_4", headerLine4);
                reportParameters[4] = new ReportParameter("str_negative_line_5", str_ngay_thang_nam);
                reportParameters[5] = new ReportParameter("str_negative_line_6", titleText);
                reportParameters[6] = new ReportParameter("str_negative_line_7", customerName);
                reportParameters[7] = new ReportParameter("str_negative_line_8", companyAddress);
                reportParameters[8] = new ReportParameter("str_negative_line_9", companyPhone);
                String logoPath = "";
                if (logoFileName != "")
                {
                     // The logo is given as a file URI built from the process's current working
                     // directory, not from the executable's folder.
                     logoPath = @"file:///" + System.IO.Directory.GetCurrentDirectory() + @"\" + logoFileName;
                }
                // This must be enabled, or the template cannot load the logo from a file path.
                reportViewer.LocalReport.EnableExternalImages = true;
                reportParameters[9] = new ReportParameter("str_negative_line_10", logoPath);
                reportParameters[10] = new ReportParameter("str_negative_line_11", preparedBy);
                reportParameters[11] = new ReportParameter("str_negative_line_12", fallbackAmount);
                reportParameters[12] = new ReportParameter("str_negative_line_13", str_link_website_hinh_anh);
                if (customerName == "" && companyAddress == ""
                    && companyPhone == "" && logoFileName == "" && extraNote == "")
                {
                    reportParameters[13] = new ReportParameter("str_negative_line_14", "");
                }
                else
                {
                    reportParameters[13] = new ReportParameter("str_negative_line_14", "true");
                }
                reportParameters[14] = new ReportParameter("str_negative_line_15", Form1.static_str_ten_user);
                reportParameters[15] = new ReportParameter("str_negative_line_16", "false");
                if (reportMode != "0")
                {
                    reportParameters[16] = new ReportParameter("str_negative_line_17", "false");
                }
                else
                {
                    reportParameters[16] = new ReportParameter("str_negative_line_17", "true");
                }
                reportParameters[17] = new ReportParameter("str_negative_line_18", "Tổng số: " + footerNote);
                reportParameters[18] = new ReportParameter("str_negative_line_19", cashAmount);
                reportParameters[19] = new ReportParameter("str_negative_line_20", approvalStatus);
                reportParameters[20] = new ReportParameter("str_negative_line_21", reportMode.ToString());
                reportParameters[21] = new ReportParameter("str_negative_line_22", "false");
                reportParameters[22] = new ReportParameter("str_negative_line_23", "true");
                reportParameters[23] = new ReportParameter("str_negative_line_24", approvedBy);
                reportParameters[24] = new ReportParameter("str_negative_line_25", database.NumberToWords(fallbackAmount));
                reportParameters[25] = new ReportParameter("str_negative_line_26", reportName);
                // The parameters are set before the data source is added and the viewer is
                // refreshed.
                reportViewer.LocalReport.SetParameters(reportParameters);

                reportViewer.ProcessingMode = Microsoft.Reporting.WinForms.ProcessingMode.Local;
                // The name "DataSetOne" must match the dataset name in the template.
                reportViewer.LocalReport.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("DataSetOne", reportTable));
                reportViewer.RefreshReport();
           

        }
    }
}
