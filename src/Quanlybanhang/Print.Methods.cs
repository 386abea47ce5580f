using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Resources;

namespace Quanlybanhang
{
    public partial class Print : Form
    {
        // Print's copy of Form1.ShowMessageDialog: the dialog's first button sets Form1.bool_ok.
        private bool ShowMessageBox(string message, string line2, string line3, string line4, string line5, string button1Text, string button2Text, int width, int height, bool isQuestion)
        {
            Form1.bool_ok = false;
            ThongBao dialog = new ThongBao(message, line2, line3, line4, line5, button1Text, button2Text, width, height, isQuestion);
            dialog.ShowDialog();
            return Form1.bool_ok;
        }

        private void PrintButton_Click(object sender, EventArgs e)
        {
            try
            {
                new Resources.ReportPrinter(reportViewer.LocalReport).Print();
            }
            catch
            {
                ShowMessageBox(StringPool.ReadString(137312), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
            }
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        // Type 12: the profit details of dgv_thongke (STT, Ngày, Nội dung, Tên hàng, Số lượng, SL tặng, Giá vốn,
        // Giá bán, Lợi nhuận). The grid's cells are already formatted, so they are copied as they are.
        private void LoadReport5()
        {
            reportName = Form1.static_BaoCaoLoiNhuan;
            reportViewer.Clear();
            reportViewer.LocalReport.ReportPath = "BaoCaoLoiNhuanChiTiet.rdlc";
            Size = new Size(850, 600);
            PrepareReportTable();
            try
            {
                reportTable.Clear();
            }
            catch
            {
            }
            int i = 0;
            for (i = 0; i < itemsGrid.Rows.Count; i++)
            {
                DataGridViewRow row = itemsGrid.Rows[i];
                reportTable.Rows.Add(CellText(row, 0), CellText(row, 1), CellText(row, 2), CellText(row, 5), "", CellText(row, 3), CellText(row, 6), CellText(row, 4), CellText(row, 7), CellText(row, 8), "");
            }
            while (i < 5)
            {
                i++;
                reportTable.Rows.Add(i.ToString(), "", "", "", "", "", "", "", "", "");
            }
            SetStandardParameters();
            reportParameters[11] = new ReportParameter(StringPool.ReadString(61700), fallbackAmount);
            reportParameters[24] = new ReportParameter(StringPool.ReadString(62035), AmountInWords(fallbackAmount));
            reportViewer.LocalReport.SetParameters(reportParameters);
            reportViewer.ProcessingMode = ProcessingMode.Local;
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource(StringPool.ReadString(62104), reportTable));
            reportViewer.RefreshReport();
        }

        // Type 16: the cash vouchers of FourthCheckGrid (STT, chk, Ngày, Nhân viên, Số phiếu, Nội dung, Đối tượng,
        // Số tiền, Ghi chú; payments carry their prefix already). totalAmountText = receipts, reportKind = payments.
        private void PrintItemsReport()
        {
            reportName = "BÁO CÁO THU CHI";
            reportViewer.Clear();
            reportViewer.LocalReport.ReportPath = "BaoCaoThuChi.rdlc";
            Size = new Size(800, 550);
            PrepareReportTable();
            try
            {
                reportTable.Clear();
            }
            catch
            {
            }
            int i = 0;
            for (i = 0; i < itemsGrid.Rows.Count; i++)
            {
                DataGridViewRow row = itemsGrid.Rows[i];
                reportTable.Rows.Add((i + 1).ToString(), CellText(row, 2), CellText(row, 4), CellText(row, 3), "", CellText(row, 5), CellText(row, 6), "", "", CellText(row, 7), CellText(row, 8));
            }
            while (i < 5)
            {
                i++;
                reportTable.Rows.Add(i.ToString(), "", "", "", "", "", "", "", "", "");
            }
            string balance = "0";
            try
            {
                balance = FormatNumber((Convert.ToInt64(totalAmountText.Replace(StringPool.ReadString(1765), "")) - Convert.ToInt64(reportKind.Replace(StringPool.ReadString(1765), ""))).ToString());
            }
            catch
            {
            }
            SetStandardParameters();
            reportParameters[12] = new ReportParameter(StringPool.ReadString(61717), reportKind);
            reportParameters[19] = new ReportParameter(StringPool.ReadString(61920), balance);
            reportParameters[20] = new ReportParameter(StringPool.ReadString(61941), balance);
            reportParameters[24] = new ReportParameter(StringPool.ReadString(62035), AmountInWords(balance));
            reportViewer.LocalReport.SetParameters(reportParameters);
            reportViewer.ProcessingMode = ProcessingMode.Local;
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource(StringPool.ReadString(62104), reportTable));
            reportViewer.RefreshReport();
        }

        // Type 17: one cash voucher, reportTitle = its number, laid out as BuildInvoiceReport's receipt/payment slip.
        private void PrintInvoice()
        {
            reportName = Form1.static_PhieuThu;
            reportViewer.Clear();
            reportViewer.LocalReport.ReportPath = StringPool.ReadString(138702);
            Size = new Size(760, 580);
            PrepareReportTable();
            try
            {
                reportTable.Clear();
            }
            catch
            {
            }
            string dateText = "";
            string staff = "";
            string content = "";
            string counterpart = "";
            string note = "";
            try
            {
                // Pool 101171 is LoadTransactions' read of the cash entries (SELECT * FROM the cash table).
                // Column order assumed, as LoadTransactions reads it: [0] voucher number (column MaPhieu), [1] amount,
                // [3] date, [5] staff, [6] content, [7] counterpart, [8] note, [9] "0" = receipt, otherwise payment.
                itemsTable = database.ExecuteQuery(StringPool.ReadString(101171) + " WHERE MaPhieu = '" + reportTitle.Replace("'", "''") + "'");
                if (itemsTable != null && itemsTable.Rows.Count > 0)
                {
                    DataRow row = itemsTable.Rows[0];
                    if (row[9].ToString() != StringPool.ReadString(1377))
                    {
                        reportName = Form1.static_PhieuChi;
                    }
                    totalAmountText = FormatNumber(row[1].ToString());
                    staff = row[5].ToString();
                    content = row[6].ToString();
                    counterpart = row[7].ToString();
                    note = row[8].ToString();
                    dateText = string.Format(StringPool.ReadString(1724), Convert.ToDateTime(row[3].ToString()));
                }
            }
            catch
            {
            }
            reportTable.Rows.Add("1", dateText, "", "", "", content, "", "", "", totalAmountText, note);
            int rowNumber = 1;
            while (rowNumber < 5)
            {
                rowNumber++;
                reportTable.Rows.Add(rowNumber.ToString(), "", "", "", "", "", "", "", "", "");
            }
            approver = Form1.bool_TenNhanVienPhieuIn ? staff : "";
            SetStandardParameters();
            reportParameters[1] = new ReportParameter(StringPool.ReadString(61547), counterpart);
            reportParameters[4] = new ReportParameter(StringPool.ReadString(61590), dateText);
            reportParameters[16] = new ReportParameter(StringPool.ReadString(61843), staff);
            reportParameters[21] = new ReportParameter(StringPool.ReadString(61950), StringPool.ReadString(61987));
            reportParameters[22] = new ReportParameter(StringPool.ReadString(61985), StringPool.ReadString(61987));
            reportViewer.LocalReport.SetParameters(reportParameters);
            reportViewer.ProcessingMode = ProcessingMode.Local;
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource(StringPool.ReadString(62104), reportTable));
            reportViewer.RefreshReport();
        }

        // The 26 parameters as BuildReport2/BuildReport4 set them; the builders above then replace the ones they fill.
        private void SetStandardParameters()
        {
            reportParameters[0] = new ReportParameter(StringPool.ReadString(61538), "");
            reportParameters[1] = new ReportParameter(StringPool.ReadString(61547), "");
            reportParameters[2] = new ReportParameter(StringPool.ReadString(61558), "");
            reportParameters[3] = new ReportParameter(StringPool.ReadString(61571), "");
            reportParameters[4] = new ReportParameter(StringPool.ReadString(61590), StringPool.ReadString(111094)
                + string.Format(StringPool.ReadString(111105), DateTime.Now) + StringPool.ReadString(111118)
                + string.Format(StringPool.ReadString(111133), DateTime.Now) + StringPool.ReadString(111146)
                + string.Format(StringPool.ReadString(111157), DateTime.Now));
            reportParameters[5] = new ReportParameter(StringPool.ReadString(61440), reportTitle);
            reportParameters[6] = new ReportParameter(StringPool.ReadString(61611), customerName);
            reportParameters[7] = new ReportParameter(StringPool.ReadString(61624), companyAddress);
            reportParameters[8] = new ReportParameter(StringPool.ReadString(61643), companyPhone);
            string logoPath = "";
            if (logoFileName != "")
            {
                logoPath = StringPool.ReadString(111287) + Directory.GetCurrentDirectory() + StringPool.ReadString(66419) + logoFileName;
            }
            reportViewer.LocalReport.EnableExternalImages = true;
            reportParameters[9] = new ReportParameter(StringPool.ReadString(61668), logoPath);
            reportParameters[10] = new ReportParameter(StringPool.ReadString(61677), preparedBy);
            reportParameters[11] = new ReportParameter(StringPool.ReadString(61700), totalAmountText);
            reportParameters[12] = new ReportParameter(StringPool.ReadString(61717), "");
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
            reportParameters[19] = new ReportParameter(StringPool.ReadString(61920), totalAmount);
            reportParameters[20] = new ReportParameter(StringPool.ReadString(61941), reportMode);
            reportParameters[21] = new ReportParameter(StringPool.ReadString(61950), StringPool.ReadString(61840));
            reportParameters[22] = new ReportParameter(StringPool.ReadString(61985), StringPool.ReadString(61812));
            reportParameters[23] = new ReportParameter(StringPool.ReadString(62022), "");
            reportParameters[24] = new ReportParameter(StringPool.ReadString(62035), AmountInWords(totalAmountText));
            reportParameters[25] = new ReportParameter(StringPool.ReadString(62058), reportName);
        }

        // The amount in words, a negative amount with the minus prefix as BuildReport2/BuildReport4 write it;
        // "" when the amount is not a number (an empty total, for example).
        private string AmountInWords(string amount)
        {
            try
            {
                if (amount.Contains(StringPool.ReadString(1768)))
                {
                    return StringPool.ReadString(91596) + database.NumberToWords(amount.Replace(StringPool.ReadString(1768), ""));
                }
                return database.NumberToWords(amount);
            }
            catch
            {
                return "";
            }
        }

        private static string CellText(DataGridViewRow row, int column)
        {
            return Convert.ToString(row.Cells[column].Value);
        }
    }
}
