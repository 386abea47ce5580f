/*
 * Renders one of three sales-statistics reports in the form's report viewer. The report kind picks
 * the RDL file and report name. Grid rows are copied into reportTable and padded to five. Receipt
 * details are looked up when customerCode is set, 26 report parameters are filled, and reportTable
 * is bound as "RptData". PrepareReportTable must run before rows are added, and the parameters are
 * set before the viewer refreshes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using Microsoft.Reporting.WinForms;
using System.Data;
using System.IO;
using System.Drawing.Drawing2D;

namespace Quanlybanhang
{
    public partial class Print : Form
    {
        private void PrepareReport()
        {
            // Stays empty unless the product kind supplies it; it feeds the "Pro" parameter.
            string productName = "";
            
            reportViewer.Clear();

            // The kind checks are independent ifs, so a kind that matches none leaves ReportPath
            // and reportName unchanged.
            if (reportKind == "Customer")//Khach hang
            {
                reportViewer.LocalReport.ReportPath = "Print\\Hang_Hoa_Khach_Hang.rdl";
                reportName = Form1.static_BaoCaoDoanhSoKhachHang;
            }
            if (reportKind == "Doanh số theo hàng hóa")
            {
                // For this kind totalAmountText holds two fields joined by '#': "1500000#Rice"
                // gives total "1500000" and product "Rice". Without a '#', reading amountParts[1]
                // throws IndexOutOfRangeException.
                this.amountParts = totalAmountText.Split(new char[] { '#' });
                // From here on, totalAmountText holds only the total, which feeds "TuNgay" and the
                // amount in words.
                totalAmountText = amountParts[0];
                productName = amountParts[1];

                reportViewer.LocalReport.ReportPath = "Print\\Doanh_So_Hang_Hoa.rdl";
                reportName = Form1.static_BaoCaoDoanhSoHangHoa;
            }
            if (reportKind == "Doanh số nhân viên")//Nhan vien
            {
                reportViewer.LocalReport.ReportPath = "Print\\Doanh_So_Nhan_Vien.rdl";
                reportName = Form1.static_BaoCaoDoanhSoNhanVien;
            }
            Size = new Size(760, 550);
            this.PrepareReportTable();
           
            // Any exception from Clear is swallowed.
            try { reportTable.Clear(); } catch { }
            int rowIndex = 0;
            for (int i = 0; i < itemsGrid.Rows.Count; i++)
            {
                // For the customer and employee kinds, grid cells 2 and 1 are copied as raw text.
                // For the product kind they also go through FormatNumber. Cell 3 is always
                // formatted and lands in the tenth column.
                if (reportKind == "Customer" || reportKind == "Doanh số nhân viên")
                {
                    
                    reportTable.Rows.Add(new object[] { (rowIndex + 1).ToString(), "", itemsGrid.Rows[rowIndex].Cells[2].Value.ToString(), itemsGrid.Rows[rowIndex].Cells[1].Value.ToString(), "", "", "", "", "", FormatNumber(itemsGrid.Rows[rowIndex].Cells[3].Value.ToString()), "" });
                }
                else
                {
                    
                    reportTable.Rows.Add(new object[] { (rowIndex + 1).ToString(), "", FormatNumber(itemsGrid.Rows[rowIndex].Cells[2].Value.ToString()), FormatNumber(itemsGrid.Rows[rowIndex].Cells[1].Value.ToString()), "", "", "", "", "", FormatNumber(itemsGrid.Rows[rowIndex].Cells[3].Value.ToString()), "" });
                }
                // rowIndex advances with i, so after the loop it equals the number of grid rows.
                rowIndex++;
            }
            // Pads the table to at least five numbered rows: with two grid rows, blank rows 3, 4
            // and 5 are added. With five or more grid rows, none are added.
            while (rowIndex < 5)
            {
                rowIndex++;
                reportTable.Rows.Add(new object[] { rowIndex.ToString(), "", "", "", "", "", "", "", "", "" });
            }
            // These stay empty unless the receipt lookup below finds a row.
            string receiptNumber = "", address = "", phone = "", date = "";
            string header = "STORE INFORMATION\n" +
                string.Format("Print Date: {0}\n", DateTime.Now) +
                "INFO\n" + string.Format("Print Date: {0}\n", DateTime.Now) +
                "INFO\n" + string.Format("Print Date: {0}", DateTime.Now);
            string title = this.reportTitle;
            string toDate = "";
            // long.Parse throws on a non-numeric code, and the catch leaves the four fields empty.
            if (customerCode != "")
            {
                try
                {
                    this.itemsTable = new DataTable();
                    this.itemsTable = this.database.ExecuteQuery("SELECT ID,Address,Phone,Date FROM NHAPHANG WHERE ID=" + long.Parse(customerCode));
                    if (itemsTable.Rows.Count > 0)
                    {
                       receiptNumber = customerCode;
                       // Indexes follow the SELECT column order ID, Address, Phone, Date.
                       phone = this.itemsTable.Rows[0][2].ToString();
                       date = this.itemsTable.Rows[0][3].ToString();
                       address = this.itemsTable.Rows[0][1].ToString();
                    }
                } catch { }
            }
            // reportParameters must hold at least 26 slots, since indexes 0 to 25 are filled.
            reportParameters[0] = new ReportParameter("RetNumber", receiptNumber);
            reportParameters[1] = new ReportParameter("RetPhone", phone);
            reportParameters[2] = new ReportParameter("RetAddress", address);
            reportParameters[3] = new ReportParameter("RetDate", date);
            reportParameters[4] = new ReportParameter("RetHeader", header);
            reportParameters[5] = new ReportParameter("RetTitle", title);
            reportParameters[6] = new ReportParameter("RetAddress3", customerName);
            reportParameters[7] = new ReportParameter("RetAddress4", companyAddress);
            reportParameters[8] = new ReportParameter("RetAddress5", companyPhone);
            string logoPath = "";
            if (logoFileName != "")
            {
                // The logo is loaded from the Image folder under the current working directory,
                // not the executable's folder.
                logoPath = "file:\\" + System.IO.Directory.GetCurrentDirectory() +
                    "\\Image\\" + logoFileName;
            }
            // Without this, the report cannot load the file-based logo path.
            reportViewer.LocalReport.EnableExternalImages = true;
            reportParameters[9] = new ReportParameter("RetLogo", logoPath);
            reportParameters[10] = new ReportParameter("RetUser", preparedBy);
            reportParameters[11] = new ReportParameter("TuNgay", totalAmountText);
            reportParameters[12] = new ReportParameter("DenNgay", toDate);
            // "IN" is empty only when all five optional store fields are empty; any one filled
            // sets it to "checked".
            if (customerName == "" && companyAddress == ""
                && companyPhone == "" && logoFileName == "" && extraNote == "")
            {
                reportParameters[13] = new ReportParameter("IN",
                        "");
            }
            else
                reportParameters[13] = new ReportParameter("IN",
                    "checked");
            reportParameters[14] = new ReportParameter("Website", approver);
            reportParameters[15] = new ReportParameter("RetAddress6", extraNote);
            // IsDebt is "checked" only when reportMode is exactly "Customer", and "1" otherwise.
            if (reportMode != "Customer")
                reportParameters[16] = new ReportParameter("IsDebt", "1");
            else
                reportParameters[16] = new ReportParameter("IsDebt", "checked");
            reportParameters[17] = new ReportParameter("RetName", "" + footerNote);
            reportParameters[18] = new ReportParameter("Company", signerName);
            reportParameters[19] = new ReportParameter("RetPageWidth", totalAmount.ToString());
            reportParameters[20] = new ReportParameter("RetPagePrinter", reportMode.ToString());
            reportParameters[21] = new ReportParameter("GiaBanSiKhac", "1");
            reportParameters[22] = new ReportParameter("Fial", "checked");
            reportParameters[23] = new ReportParameter("Pro", productName);
            // Spells out the total, already stripped of any product name, in words.
            reportParameters[24] = new ReportParameter("OtMay", database.NumberToWords(totalAmountText));
            reportParameters[25] = new ReportParameter("PrintType", reportName);
            reportViewer.LocalReport.SetParameters(reportParameters);
            reportViewer.ProcessingMode = ProcessingMode.Local;
            // "RptData" must match the dataset name used inside the RDL files.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("RptData", reportTable));
            reportViewer.RefreshReport();
        }
    }
}
