/*
 * Builds a printable debt or goods statement from the rows of itemsGrid and from database lookups,
 * then shows it in reportViewer. Two flag files under Data pick the mode, and a "V" in the first
 * file takes precedence over the second. In summary mode each grid row is written through store,
 * and aggregated rows are then read back into the report. Otherwise a header row opens a group
 * keyed by column 13, and the rows that follow with the same key become its detail lines. Totals,
 * customer details and 26 positional report parameters are then set before the data source is
 * bound and the report is refreshed.
 */
using System;
using System.Data;

using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using System.Drawing.Printing;
using System.Drawing;
using System.IO;
using Resources;

namespace Quanlybanhang
{
    public partial class Print : System.Windows.Forms.Form
    {

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted literal in the query text
        /// built below. For example, O'Hara becomes O''Hara, and null is passed back unchanged.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Expects itemsGrid, branchCode, customerCode and the other fields used below to be set
        /// first. reportParameters must have at least 26 slots, because indexes 0 to 25 are
        /// assigned.
        /// </summary>
        private void PrepareReport2()
        {
            string s_read = "";
            // b_enable means the first flag file exists, b_enable_dg means its first line is "V",
            // and b_enable_g means the second file's first line is "V".
            bool b_enable = false;
            bool b_enable_dg = false;
            bool b_enable_g = false;
            try
            {
                // Only the file's existence is checked here, and it only decides whether the
                // checkbox is shown; its content is read separately below.
                if (File.Exists(@"Data\SetThePrint.txt"))
                {
                    b_enable = true;
                    checkBoxFirstFlag.Show();
                }

            }
            catch { }
            try
            {
                StreamReader strReader;
                // If the file is missing, the constructor throws and the empty catch leaves
                // b_enable_dg false. An empty file makes ReadLine return null, which is also not
                // "V".
                strReader = new StreamReader(@"Data\SetThePrint.txt");
                s_read = strReader.ReadLine();
                strReader.Close();
                if (s_read == "V")
                {
                    checkBoxFirstFlag.Checked = true;
                    b_enable_dg = true;
                }
                else { b_enable_dg = false; }
            }
            catch { }
            try
            {
                // The second checkbox appears only when the first flag is not "V". Every later use
                // of b_enable_g is also paired with b_enable_dg being false.
                if (File.Exists(@"Data\SetTheRePrint.txt") && (b_enable_dg == false))
                {
                    checkBoxSecondFlag.Show();
                }
            }
            catch { }
            try
            {
                StreamReader strReader;
                strReader = new StreamReader(@"Data\SetTheRePrint.txt");
                s_read = strReader.ReadLine();
                strReader.Close();
                if (s_read == "V")
                {
                    checkBoxSecondFlag.Checked = true;
                    b_enable_g = true;
                }
                else { b_enable_g = false; }
            }
            catch { }
            reportName = Form1.static_BaoCaoChiTiet;
            reportViewer.Clear();
            // The default layout, replaced just below when the Form1 flag asks for the multi-line
            // confirmation layout.
            reportViewer.LocalReport.ReportPath = "report1.rdlc";
           
            if (Form1.bool_InCongNo_GhiChu) 
            {
                reportViewer.LocalReport.ReportPath = "report_xacnhancongno_nhieu.rdlc";
            }
            this.Size = new System.Drawing.Size(850, 600);
            PrepareReportTable();
            try
            {
                // Clearing the table keeps rows from an earlier call from being repeated in the
                // report.
                reportTable.Clear();
            }
            catch { }
            // l_temp sums amounts in summary mode, and l_tempCK stays 0, so subtracting it changes
            // nothing. l_tempTTstt sums column 7 of detail rows. l_tempSTT first counts groups and
            // is later reused for computed balances.
            long l_temp = 0;
            long l_tempCK = 0;
            double l_tempTTstt = 0;
            long l_tempSTT = 0;
            string s_NgayBH = "";
            string s_TenKh = "";

            OleDbDataAccessBase store = new OleDbDataAccessBase();
            if (b_enable_dg == false && b_enable_g == true)
            {
                // Summary mode opens a connection and runs one statement before the loop; that
                // connection is closed only after the aggregated rows are read back.
                store.OpenProtectedConnection();
                store.ExecuteUpdateRepairOnly(StringPool.ReadString(137599));
            }
            int i_rows_dg = 0;
            for (i_rows_dg = 0; i_rows_dg < itemsGrid.RowCount; i_rows_dg++)
            {
                if (b_enable_dg == false && b_enable_g != false)
                {
                    // Commas are stripped from columns 7 and 9 so that, for example, "1,250,000"
                    // is written as 1250000, and the two values are joined by a comma.
                    store.ExecuteUpdateRepairOnly(StringPool.ReadString(137644) + EscapeSqlText(itemsGrid.Rows[i_rows_dg].Cells[5].Value.ToString()) + StringPool.ReadString(2858)
                                            + EscapeSqlText(itemsGrid.Rows[i_rows_dg].Cells[6].Value.ToString()) + StringPool.ReadString(2848)
                                            + EscapeSqlText(itemsGrid.Rows[i_rows_dg].Cells[7].Value.ToString().Replace(",", "")) + ","
                                            + EscapeSqlText(itemsGrid.Rows[i_rows_dg].Cells[9].Value.ToString().Replace(",", "")) + StringPool.ReadString(85607));
                }
                else if (itemsGrid.Rows[i_rows_dg].Cells[12].Value.ToString() == StringPool.ReadString(2031))
                {
                    // This is a header row, because column 12 matches the marker string. Its
                    // column 13 value is kept in s_read (reusing the file-line variable) so that
                    // later rows carrying the same key are treated as its details. The date is the
                    // first 10 characters of column 2.
                    l_tempSTT++;
                    s_read = itemsGrid.Rows[i_rows_dg].Cells[13].Value.ToString();
                    s_NgayBH = itemsGrid.Rows[i_rows_dg].Cells[2].Value.ToString().Substring(0, 10);
                    s_TenKh = itemsGrid.Rows[i_rows_dg].Cells[10].Value.ToString();
                    approvedBy = itemsGrid.Rows[i_rows_dg].Cells[16].Value.ToString();
                    bool bool_temp_InChiTietHang = true;
                    // Import reports and sales reports each take their own Form1 switch for
                    // printing item details.
                    if (!isImportReport)
                    { bool_temp_InChiTietHang = Form1.bool_BaoCao_ChiTietHoaDon; }
                    else
                    { bool_temp_InChiTietHang = Form1.bool_BaoCao_ChiTietHoaDon_NhapHang; }
                    if ( bool_temp_InChiTietHang == false)
                    {
                        // Without details, each group produces one line: the group number, the
                        // date, and the customer name in the tenth column.
                        reportTable.Rows.Add(l_tempSTT.ToString(), s_NgayBH, "", "", "", "", "", "", "", s_TenKh, approvedBy);
                    }
                    else
                    {
                        // With details, the index is advanced so the header line takes cells 5 to
                        // 9 from the next grid row. The loop's own increment then moves past that
                        // row.
                        i_rows_dg++;
                        reportTable.Rows.Add(l_tempSTT.ToString(), s_NgayBH, "", "", "",
                                            itemsGrid.Rows[i_rows_dg].Cells[5].Value.ToString(), itemsGrid.Rows[i_rows_dg].Cells[6].Value.ToString(),
                                            itemsGrid.Rows[i_rows_dg].Cells[7].Value.ToString(), itemsGrid.Rows[i_rows_dg].Cells[8].Value.ToString(),
                                             itemsGrid.Rows[i_rows_dg].Cells[9].Value.ToString(), approvedBy);
                    }
                }
                else if (itemsGrid.Rows[i_rows_dg].Cells[13].Value.ToString() == s_read)
                {
                    try
                    {
                        // Text that does not parse as a number is skipped by the catch rather than
                        // ending the loop.
                        l_tempTTstt = l_tempTTstt + System.Convert.ToDouble(itemsGrid.Rows[i_rows_dg].Cells[7].Value.ToString());
                    }
                    catch { }
                    // When the first flag file exists but is not "V", rows with both column 4 and
                    // column 5 empty are left out. Otherwise both branches add the same detail
                    // line.
                    if (b_enable == true && b_enable_dg == false)
                    {
                        if (itemsGrid.Rows[i_rows_dg].Cells[4].Value.ToString() == "" &&
                            itemsGrid.Rows[i_rows_dg].Cells[5].Value.ToString() == "")
                        { continue; }
                        reportTable.Rows.Add("", "", "", "", "",
                                             itemsGrid.Rows[i_rows_dg].Cells[5].Value.ToString(), itemsGrid.Rows[i_rows_dg].Cells[6].Value.ToString(),
                                             itemsGrid.Rows[i_rows_dg].Cells[7].Value.ToString(), itemsGrid.Rows[i_rows_dg].Cells[8].Value.ToString(),
                                               itemsGrid.Rows[i_rows_dg].Cells[9].Value.ToString(), approvedBy);
                    }
                    else
                    {
                        reportTable.Rows.Add("", "", "", "", "",
                                            itemsGrid.Rows[i_rows_dg].Cells[5].Value.ToString(), itemsGrid.Rows[i_rows_dg].Cells[6].Value.ToString(),
                                            itemsGrid.Rows[i_rows_dg].Cells[7].Value.ToString(), itemsGrid.Rows[i_rows_dg].Cells[8].Value.ToString(),
                                             itemsGrid.Rows[i_rows_dg].Cells[9].Value.ToString(), approvedBy);
                    }
                }
            }
            if (b_enable_dg == false)
            {
                if (b_enable_g == true)
                {
                    // Each aggregated row holds a key in column 0, a quantity in column 1 and an
                    // amount in column 2.
                    itemsTable = store.QueryTable(StringPool.ReadString(137707));
                    long ft_temp = 0;
                    string s_donggoi = "";
                    l_temp = 0;
                    for (i_rows_dg = 0; i_rows_dg < itemsTable.Rows.Count; i_rows_dg++)
                    {
                        s_donggoi = "";
                        try
                        {
                            try
                            {
                                // A per-row lookup takes the first cell of the first result.
                                // s_donggoi stays empty when the lookup fails or returns no rows.
                                DataTable dt_temp_x = store.QueryTable(StringPool.ReadString(137936) + EscapeSqlText(itemsTable.Rows[i_rows_dg][0].ToString()) + "'");
                                s_donggoi = dt_temp_x.Rows[0][0].ToString();
                            }
                            catch { }
                            l_temp = l_temp + System.Convert.ToInt64(itemsTable.Rows[i_rows_dg][2].ToString());
                            // Integer division gives the unit value, so an amount of 250000 and a
                            // quantity of 3 give 83333. Any row that throws here or while being
                            // added is left out of the report.
                            ft_temp = System.Convert.ToInt64(itemsTable.Rows[i_rows_dg][2].ToString()) / System.Convert.ToInt64(itemsTable.Rows[i_rows_dg][1].ToString());
                            // Lines are numbered from the loop index plus one.
                            reportTable.Rows.Add((i_rows_dg + 1).ToString(), "", "", "", "", itemsTable.Rows[i_rows_dg][0].ToString(), s_donggoi
                                                , FormatNumber(itemsTable.Rows[i_rows_dg][1].ToString()), FormatNumber(ft_temp.ToString()),
                                                FormatNumber(itemsTable.Rows[i_rows_dg][2].ToString()), "");
                        }
                        catch { }
                    }
                    // The connection opened before the grid loop is closed here, and only after
                    // that is CompactBackupDatabase called.
                    store.CloseConnection();
                    store.CompactBackupDatabase();
                }
            }

            // In modes other than summary, l_temp is still 0, so this text shows zero. The amount
            // in words comes from database.NumberToWords, followed by the currency name.
            totalAmountText = FormatNumber(l_temp.ToString());
            totalAmountWords = totalAmountText + " (" + database.NumberToWords(totalAmountText) + " việt nam đồng)";

            l_tempSTT = l_temp - l_tempCK;
            footerNote = FormatNumber(l_tempSTT.ToString());
            database.OpenConnection();
            // s_NgayBH is reused to hold the balance query, which is built from the branch and
            // customer codes.
            s_NgayBH = StringPool.ReadString(110682) + EscapeSqlText(branchCode) + StringPool.ReadString(110854) + EscapeSqlText(customerCode);
            itemsTable = database.QueryTable(s_NgayBH);
            if (itemsTable.Rows.Count > 0)
            {
                // The balance is column 1 minus column 0 after commas are removed. For example,
                // "5,000,000" and "2,000,000" give 3000000. When no row is returned, reportMode
                // keeps its earlier value, which the NoConLai parameter below still converts to
                // Int64.
                l_tempSTT = System.Convert.ToInt64(itemsTable.Rows[0][1].ToString().Replace(",", "")) - System.Convert.ToInt64(itemsTable.Rows[0][0].ToString().Replace(",", ""));
                totalAmount = l_tempSTT.ToString();
                l_tempSTT = System.Convert.ToInt64(totalAmount.Replace(",", "")) - l_tempCK;
                reportMode = FormatNumber(l_tempSTT.ToString());
                totalAmount = FormatNumber(totalAmount);
            }
            string s_NgayGiao = "";
            string s_diachi = "";
            string s_dienthoai = "";
            string s_donvi = "";
            // The place line is built from today's day, month and year around a fixed city name.
            string s_NgayCN = "Đà Nẵng, ngày " + string.Format("{0:dd}", DateTime.Now).ToString() + " tháng " + string.Format("{0:MM}", DateTime.Now).ToString() + " năm " + string.Format("{0:yyyy}", DateTime.Now).ToString();
            string s_tieude = reportTitle;
            string s_ghichu = "";
            // Customer details are fetched only when a customer code is set. Columns 0, 1 and 2
            // give the address, unit and phone, and the NgayGiao parameter carries the code
            // itself.
            if (customerCode != "")
            {
                try
                {
                    itemsTable = new DataTable();
                    itemsTable = database.QueryTable(StringPool.ReadString(111174) + EscapeSqlText(branchCode) + StringPool.ReadString(1697) + EscapeSqlText(customerCode));
                    if (itemsTable.Rows.Count > 0)
                    {
                        s_NgayGiao = customerCode;
                        s_diachi = itemsTable.Rows[0][0].ToString();
                        s_donvi = itemsTable.Rows[0][1].ToString();
                        s_dienthoai = itemsTable.Rows[0][2].ToString();
                    }
                }
                catch { }
            }
            // Parameters are passed by position, and each name must match a parameter declared in
            // the RDLC file loaded above.
            reportParameters[0] = new Microsoft.Reporting.WinForms.ReportParameter("NgayGiao", s_NgayGiao);
            reportParameters[1] = new Microsoft.Reporting.WinForms.ReportParameter("DiaChi", s_diachi);
            reportParameters[2] = new Microsoft.Reporting.WinForms.ReportParameter("DienThoai", s_dienthoai);
            reportParameters[3] = new Microsoft.Reporting.WinForms.ReportParameter("DonVi", s_donvi);
            reportParameters[4] = new Microsoft.Reporting.WinForms.ReportParameter("GhiChuPhieu", s_NgayCN);
            reportParameters[5] = new Microsoft.Reporting.WinForms.ReportParameter("NgayIn", s_tieude);
            reportParameters[6] = new Microsoft.Reporting.WinForms.ReportParameter("TenCongTy", customerName);
            reportParameters[7] = new Microsoft.Reporting.WinForms.ReportParameter("TenFax", companyAddress);
            reportParameters[8] = new Microsoft.Reporting.WinForms.ReportParameter("TenMaSoThue", companyPhone);
            string s_tempDir = "";
            if (logoFileName != "")
            {
                // A file URL pointing into the current directory. EnableExternalImages is required
                // for the report to load an image from outside the report itself.
                s_tempDir = "file:///" + Directory.GetCurrentDirectory() + @"/" + logoFileName;
            }
            reportViewer.LocalReport.EnableExternalImages = true;
            reportParameters[9] = new Microsoft.Reporting.WinForms.ReportParameter("DiaChiImage", s_tempDir);

            reportParameters[10] = new Microsoft.Reporting.WinForms.ReportParameter("DienThoaiTenCongTy", preparedBy);

            // Summary mode prints the total computed above; every other mode prints
            // fallbackAmount.
            if (b_enable_dg == false && b_enable_g != false)
            {
                reportParameters[11] = new Microsoft.Reporting.WinForms.ReportParameter("TongTien", FormatNumber(l_temp.ToString()));
            }
            else
            {
                reportParameters[11] = new Microsoft.Reporting.WinForms.ReportParameter("TongTien", fallbackAmount);
            }
            reportParameters[12] = new Microsoft.Reporting.WinForms.ReportParameter("GhiChu", s_ghichu);
            // TonKhoCuoi is empty only when the customer name, address, phone, logo file and extra
            // note are all empty; any one of them being set gives "1".
            if ((customerName == "") && (companyAddress == "") && (companyPhone == ""))
            {
                if ((logoFileName == "") && (extraNote == ""))
                {
                    reportParameters[13] = new Microsoft.Reporting.WinForms.ReportParameter("TonKhoCuoi", "");
                }
                else
                {
                    reportParameters[13] = new Microsoft.Reporting.WinForms.ReportParameter("TonKhoCuoi", "1");
                }
            }
            else
            {
                reportParameters[13] = new Microsoft.Reporting.WinForms.ReportParameter("TonKhoCuoi", "1");
            }
            reportParameters[14] = new Microsoft.Reporting.WinForms.ReportParameter("HoTenNgIn", Form1.static_str_ten_user);
            reportParameters[15] = new Microsoft.Reporting.WinForms.ReportParameter("hinhnhanvien", extraNote);
            // The comparison is an exact text match, so only a balance formatted as "0" selects
            // the second branch.
            if (reportMode != "0")
            {
                reportParameters[16] = new Microsoft.Reporting.WinForms.ReportParameter("NoHienTai", "0");
            }
            else
            {
                reportParameters[16] = new Microsoft.Reporting.WinForms.ReportParameter("NoHienTai", "1"); //an ten truong
            }
            reportParameters[17] = new Microsoft.Reporting.WinForms.ReportParameter("DuNoCu", "Dư nợ cũ: " + cashAmount);
            reportParameters[18] = new Microsoft.Reporting.WinForms.ReportParameter("DuNoMoi", approvalStatus);
            // In the mode where the first flag file exists but is not "V", An is forced to "0";
            // otherwise it carries the formatted balance.
            if (b_enable == true && b_enable_dg == false)
            {
                reportParameters[19] = new Microsoft.Reporting.WinForms.ReportParameter("An", "0");
            }
            else
            {
                reportParameters[19] = new Microsoft.Reporting.WinForms.ReportParameter("An", reportMode);
            }
            // The remaining debt is the balance minus approvalStatus after commas are removed. For
            // example, "3,000,000" minus "500,000" gives 2,500,000 once formatted.
            reportParameters[20] = new Microsoft.Reporting.WinForms.ReportParameter("NoConLai", FormatNumber((Convert.ToInt64(reportMode.Replace(",", "")) - Convert.ToInt64(approvalStatus.Replace(",", ""))).ToString()));
            reportParameters[21] = new Microsoft.Reporting.WinForms.ReportParameter("Ank", "0");
            reportParameters[22] = new Microsoft.Reporting.WinForms.ReportParameter("Ank2", "1");
            // The sum of column 7 across detail rows, formatted as currency.
            reportParameters[23] = new Microsoft.Reporting.WinForms.ReportParameter("cknhapsau", FormatCurrency(l_tempTTstt.ToString()));
            if (b_enable_dg == false && b_enable_g != false)
            {
                // The amount in words follows the same mode choice as TongTien above.
                reportParameters[24] = new Microsoft.Reporting.WinForms.ReportParameter("hdn", database.NumberToWords(l_temp.ToString()));
            }
            else
            {
                reportParameters[24] = new Microsoft.Reporting.WinForms.ReportParameter("hdn", database.NumberToWords(fallbackAmount));
            }
            reportParameters[25] = new Microsoft.Reporting.WinForms.ReportParameter("Email", reportName);

            // Parameters are set before the data source is added, and RefreshReport then renders
            // using both.
            reportViewer.LocalReport.SetParameters(reportParameters);
            reportViewer.ProcessingMode = Microsoft.Reporting.WinForms.ProcessingMode.Local;
            // The data source name must match the dataset name inside the RDLC file, otherwise the
            // table is not bound.
            reportViewer.LocalReport.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("WelraDorDataSet", reportTable));
            reportViewer.RefreshReport();
            // Closes the database connection that was opened for the balance and customer queries.
            database.CloseConnection();
        }
    }
}
