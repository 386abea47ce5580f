/*
 * Builds and shows a quote in the form's report viewer. It picks a report definition from Form1's
 * warranty-mode and printer-type settings. It then fills reportTable from itemsGrid, padded to at
 * least five lines, and looks up three header values from the database when customerCode is set.
 * Next it fills slots 0 to 25 of reportParameters from the form's fields, and finally binds the
 * table and refreshes. PrepareReportTable runs before the table is cleared and filled, and
 * SetParameters runs before the data source is added.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Microsoft.Reporting.WinForms;
using Resources;

namespace Quanlybanhang
{
    public partial class Print : Form
    {
        /// <summary>
        /// Reads itemsGrid and many form fields, and writes reportName, itemsTable, reportTable and
        /// reportParameters, which are all shared with the rest of the partial class.
        /// </summary>
        private void PrintQuote()
        {
            // reportName is later passed to the report as parameter 25.
            reportName = Form1.static_PhieuBaoGia;
            reportViewer.Clear();

            // This size stays in use unless the form is out of warranty mode and the printer type
            // is not 0, in which case the smaller window is set below.
            this.Size = new System.Drawing.Size(760, 580);
            // There are three layouts: warranty mode always uses one path whatever the printer
            // type, otherwise printer type 0 gets one path and every other type gets another.
            if (Form1.bool_CheDoBaohanh == false)
            {
                if (Form1.int_CauHinhInHoaDon_LoaiMayIn == 0)
                {
                    reportViewer.LocalReport.ReportPath = StringPool.ReadString(139080);
                }
                else
                {
                    reportViewer.LocalReport.ReportPath = StringPool.ReadString(139103);
                    this.Size = new System.Drawing.Size(600, 550);
                }
            }
            else
            {
                reportViewer.LocalReport.ReportPath = StringPool.ReadString(139130);
            }

            PrepareReportTable();
            // Any exception from Clear is ignored, and filling goes on with whatever rows the
            // table holds.
            try { reportTable.Clear(); } catch { }

            int dem = 0;
            dem = 0;
            while (dem < itemsGrid.Rows.Count)
            {
                // Each grid row becomes a table row: a 1-based line number, four empty columns,
                // then grid cells 0 to 5 as strings.
                reportTable.Rows.Add(new Object[] { (dem + 1).ToString(), "", "", "", "", itemsGrid.Rows[dem].Cells[0].Value.ToString(), itemsGrid.Rows[dem].Cells[1].Value.ToString(), itemsGrid.Rows[dem].Cells[2].Value.ToString(), itemsGrid.Rows[dem].Cells[3].Value.ToString(), itemsGrid.Rows[dem].Cells[4].Value.ToString(), itemsGrid.Rows[dem].Cells[5].Value.ToString() });
                dem = dem + 1;
            }

            // Pads the table to at least five rows, continuing the numbering. For example, with 2
            // grid rows dem is 2 here, so rows numbered 3, 4 and 5 are added; with 7 grid rows
            // nothing is added.
            while (dem < 5)
            {
                dem = dem + 1;
                reportTable.Rows.Add(dem.ToString(), "", "", "", "", "", "", "", "", "");
            }

            string str_MaPhieu = "";
            string str_PartnerID = "";
            string str_TrangThai = "";
            string str_NhanVienChoTra = "";
            // The lookup runs only for a non-empty customerCode. Single quotes in both codes are
            // doubled before they are joined into the query text. The result replaces itemsTable.
            // If no row comes back or the query throws, all four values stay empty.
            if (customerCode != "")
            {
                try
                {
                    itemsTable = database.ExecuteQuery(StringPool.ReadString(111174) + (branchCode ?? "").Replace("'", "''") + StringPool.ReadString(1697) + (customerCode ?? "").Replace("'", "''"));
                    if (itemsTable.Rows.Count > 0)
                    {
                        str_MaPhieu = customerCode;
                        // Columns 0, 1 and 2 of the first row feed parameters 1, 3 and 2
                        // respectively.
                        str_PartnerID = itemsTable.Rows[0][0].ToString();
                        str_NhanVienChoTra = itemsTable.Rows[0][1].ToString();
                        str_TrangThai = itemsTable.Rows[0][2].ToString();
                    }
                }
                catch { }
            }
            // Joins three fixed strings, each followed by the current time in a different pool
            // format.
            string prints = StringPool.ReadString(111094) + string.Format(StringPool.ReadString(111105), DateTime.Now) +
                            StringPool.ReadString(111118) + string.Format(StringPool.ReadString(111133), DateTime.Now) +
                            StringPool.ReadString(111146) + string.Format(StringPool.ReadString(111157), DateTime.Now);

            string str_Status = reportTitle;
            string str_BaoHanhTheoNgay = "";

            // With an approver, slot 10 gets discountAmount, slot 21 gets approverTitle, and slot
            // 22 gets the name between a prefix and suffix. Without one, slot 10 gets preparedBy
            // and slots 21 and 22 are empty.
            if (approverName != "")
            {
                try
                {
                    // For the role matching this pool string, the prefix also depends on whether
                    // the printer type is 3.
                    if (approverRole == StringPool.ReadString(1377))
                    {
                        reportParameters[10] = new ReportParameter(StringPool.ReadString(61677), discountAmount);
                        reportParameters[21] = new ReportParameter(StringPool.ReadString(61950), approverTitle);
                        if (Form1.int_CauHinhInHoaDon_LoaiMayIn == 3)
                        {
                            reportParameters[22] = new ReportParameter(StringPool.ReadString(61985), StringPool.ReadString(136488) + approverName + StringPool.ReadString(139167));
                        }
                        else
                        {
                            reportParameters[22] = new ReportParameter(StringPool.ReadString(61985), StringPool.ReadString(1896) + approverName + StringPool.ReadString(139167));
                        }
                    }
                    else
                    {
                        reportParameters[10] = new ReportParameter(StringPool.ReadString(61677), discountAmount);
                        reportParameters[21] = new ReportParameter(StringPool.ReadString(61950), approverTitle);
                        reportParameters[22] = new ReportParameter(StringPool.ReadString(61985), StringPool.ReadString(71913) + approverName + StringPool.ReadString(139167));
                    }
                }
                catch { }
            }
            else
            {
                reportParameters[10] = new ReportParameter(StringPool.ReadString(61677), preparedBy);
                reportParameters[21] = new ReportParameter(StringPool.ReadString(61950), "");
                reportParameters[22] = new ReportParameter(StringPool.ReadString(61985), "");
            }

            {
                // Parameter 0 is blank when Form1.str_quanlybanhang matches the pool string.
                // Otherwise it is the code found by the lookup, which is still empty if the lookup
                // found nothing.
                if (Form1.str_quanlybanhang == StringPool.ReadString(1870)) { reportParameters[0] = new ReportParameter(StringPool.ReadString(61538), ""); } else { reportParameters[0] = new ReportParameter(StringPool.ReadString(61538), str_MaPhieu); }
                reportParameters[1] = new ReportParameter(StringPool.ReadString(61547), str_PartnerID);
                reportParameters[2] = new ReportParameter(StringPool.ReadString(61558), str_TrangThai);
                reportParameters[3] = new ReportParameter(StringPool.ReadString(61571), str_NhanVienChoTra);
                reportParameters[4] = new ReportParameter(StringPool.ReadString(61590), prints);
            }
            reportParameters[5] = new ReportParameter(StringPool.ReadString(61440), str_Status);
            reportParameters[6] = new ReportParameter(StringPool.ReadString(61611), customerName);
            reportParameters[7] = new ReportParameter(StringPool.ReadString(61624), companyAddress);
            reportParameters[8] = new ReportParameter(StringPool.ReadString(61643), companyPhone);
            string img_thanhtoan = "";
            if (logoFileName != "")
            {
                // The image path is a prefix, then the current working directory, a separator and
                // the logo file name. EnableExternalImages below lets the report load that file.
                img_thanhtoan = StringPool.ReadString(111287) + Directory.GetCurrentDirectory() + StringPool.ReadString(66419) + logoFileName;
            }
            reportViewer.LocalReport.EnableExternalImages = true;
            reportParameters[9] = new ReportParameter(StringPool.ReadString(61668), img_thanhtoan);

            reportParameters[11] = new ReportParameter(StringPool.ReadString(61700), totalAmountText);
            reportParameters[12] = new ReportParameter(StringPool.ReadString(61717), str_BaoHanhTheoNgay);
            // Parameter 13 is empty only when customerName, companyAddress, companyPhone,
            // logoFileName and extraNote are all empty; any non-empty one gives the fixed pool
            // string.
            if (customerName == "" && companyAddress == "")
            {
                if (companyPhone == "" && logoFileName == "" && extraNote == "")
                {
                    reportParameters[13] = new ReportParameter(StringPool.ReadString(61744), "");
                }
                else { reportParameters[13] = new ReportParameter(StringPool.ReadString(61744), StringPool.ReadString(61812)); }
            }
            else { reportParameters[13] = new ReportParameter(StringPool.ReadString(61744), StringPool.ReadString(61812)); }

            reportParameters[14] = new ReportParameter(StringPool.ReadString(61767), StringPool.ReadString(61840));
            reportParameters[15] = new ReportParameter(StringPool.ReadString(61815), extraNote);
            reportParameters[16] = new ReportParameter(StringPool.ReadString(61843), "");
            reportParameters[17] = new ReportParameter(StringPool.ReadString(61866), StringPool.ReadString(91596) + footerNote);
            reportParameters[18] = new ReportParameter(StringPool.ReadString(61897), signerName);
            reportParameters[19] = new ReportParameter(StringPool.ReadString(61920), totalAmount.ToString());
            reportParameters[20] = new ReportParameter(StringPool.ReadString(61941), reportMode);
            reportParameters[23] = new ReportParameter(StringPool.ReadString(62022), approvedBy);
            // Parameter 24 holds totalAmountText turned into words by database.NumberToWords.
            reportParameters[24] = new ReportParameter(StringPool.ReadString(62035), database.NumberToWords(totalAmountText));
            reportParameters[25] = new ReportParameter(StringPool.ReadString(62058), reportName);
            // The whole array is sent in one call, so each slot filled above reaches the report
            // together.
            reportViewer.LocalReport.SetParameters(reportParameters);

            reportViewer.ProcessingMode = ProcessingMode.Local;
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource(StringPool.ReadString(62104), reportTable));
            reportViewer.RefreshReport();
            // The connection is closed whether or not the customer lookup ran.
            database.CloseConnection();
        }
    }
}
