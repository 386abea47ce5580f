/*
 * Builds a stock report in the Print form by choosing a local report definition, filling
 * reportTable from per-code database queries and passing a fixed parameter set to reportViewer.
 * Each queried code adds one group row with its summed quantity and summed quantity-times-price,
 * followed by numbered detail rows for the returned items. When any code contains a marker string,
 * the loop starts at the second code row and a further query without a code adds one more group at
 * the end. The running totals TongCong and thanhtien feed the parameters, which are set before the
 * data source is attached and the viewer refreshed.
 */
using Microsoft.Reporting.WinForms;
using Resources;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class Print : Form
    {
        #region [CRUD]

        /// <summary>
        /// reportParameters is written at indexes 0 through 25, so it must hold at least 26
        /// entries, and codeTable must already hold the codes to report.
        /// </summary>
        private void BindReport2()
        {
            // reportName is passed to the report as the last parameter, at index 25.
            reportName = StringPool.ReadString(139771);
            reportViewer.Clear();

            // The first path is used only when the purchase-price flag is true and the second
            // paper size is selected; every other combination uses the same second path.
            if (Form1.bool_ManHinh_HangHoa_HienThiGiaMua == true)
            {
                // Nếu có hiển thị giá mua
                if (paperSizeComboBox.SelectedIndex == 1)
                {
                    reportViewer.LocalReport.ReportPath = StringPool.ReadString(139802);
                }
                else
                {
                    reportViewer.LocalReport.ReportPath = StringPool.ReadString(139825);
                }
            }
            else
            {
                reportViewer.LocalReport.ReportPath = StringPool.ReadString(139825);
            }
            this.Size = new Size(750, 600);

            // The Clear is wrapped so that any exception it throws is ignored and building
            // continues.
            PrepareReportTable();
            try
            {
                reportTable.Clear();
            }
            catch { }
            // soluong and thanhtienNho are reset for each group, while TongCong sums quantity
            // times price over all groups and thanhtien sums only quantities over all groups.
            double soluong = 0;
            double thanhtien = 0;
            double thanhtienNho = 0;
            double TongCong = 0;
            int IntDem = 0;


            // flat becomes true if the first column of any code row contains the marker; the scan
            // checks every row and does not stop at the first match.
            bool flat = false;
            while (IntDem < codeTable.Rows.Count)
            {
                if ((codeTable.Rows[IntDem][0].ToString().Contains(StringPool.ReadString(68809))) == true)
                {
                    flat = true;
                }
                IntDem += 1;
            }
            // One connection serves every query below and is closed once they have all run.
            database.OpenConnection();

            if (flat)
            {
                // This starts at index 1, so the first code row gets no query of its own in this
                // branch.
                for (int i = 1; i < codeTable.Rows.Count; i++)
                {
                    soluong = 0;
                    thanhtienNho = 0;

                    itemsTable = database.QueryTable(StringPool.ReadString(139854) + codeTable.Rows[i][0].ToString().Replace("'", "''") + StringPool.ReadString(80319));
                    // A first pass totals the group so its header row can be added before the
                    // details. For items (quantity 2, price 5) and (3, 4), this gives soluong 5
                    // and thanhtienNho 10 + 12 = 22.
                    for (int j = 0; j < itemsTable.Rows.Count; j++)
                    {
                        soluong += Convert.ToDouble(itemsTable.Rows[j][2].ToString());
                        thanhtienNho += (Convert.ToDouble(itemsTable.Rows[j][2].ToString()) * Convert.ToDouble(itemsTable.Rows[j][3].ToString()));
                    }

                    // Group row over 11 columns: the code goes in column 2, soluong through
                    // FormatCurrency in column 3, and the group amount through FormatNumber in
                    // column 4.
                    reportTable.Rows.Add("", "", codeTable.Rows[i][0].ToString(), FormatCurrency((soluong).ToString()), FormatNumber((thanhtienNho).ToString()), "", "", "", "", "", "");

                    // A second pass over the same rows reuses thanhtienNho as the line amount. In
                    // the example above, the lines are 10 and 12, TongCong grows by 22 and
                    // thanhtien grows by 5.
                    for (int j = 0; j < itemsTable.Rows.Count; j++)
                    {
                        thanhtienNho = Convert.ToDouble(itemsTable.Rows[j][2].ToString()) * Convert.ToDouble(itemsTable.Rows[j][3].ToString());
                        TongCong += thanhtienNho;
                        thanhtien += (Convert.ToDouble(itemsTable.Rows[j][2].ToString()));
                        // Detail row: the number, counted from 1 within each group, goes in column
                        // 0; item columns 0 and 1 go in columns 5 and 6, followed by quantity,
                        // price and line amount in columns 7 to 9.
                        reportTable.Rows.Add((j + 1).ToString(), "", "", "", "", itemsTable.Rows[j][0].ToString(), itemsTable.Rows[j][1].ToString(), FormatCurrency(itemsTable.Rows[j][2].ToString()), FormatNumber(itemsTable.Rows[j][3].ToString()), FormatNumber((thanhtienNho).ToString()), "");
                    }
                }
                soluong = 0;
                thanhtienNho = 0;
                // This query takes no code, and its group is added only when it returns rows, so
                // an empty result adds nothing to the report.
                itemsTable = database.QueryTable(StringPool.ReadString(140026));
                if (itemsTable.Rows.Count > 0)
                {
                    for (int i = 0; i < itemsTable.Rows.Count; i++)
                    {
                        soluong += Convert.ToDouble(itemsTable.Rows[i][2].ToString());
                        thanhtienNho += (Convert.ToDouble(itemsTable.Rows[i][2].ToString()) * Convert.ToDouble(itemsTable.Rows[i][3].ToString()));
                    }
                    // A fixed label takes the place of the code in this group's header row.
                    reportTable.Rows.Add("", "", StringPool.ReadString(139717), FormatCurrency((soluong).ToString()), FormatNumber((thanhtienNho).ToString()), "", "", "", "", "", "");
                    for (int i = 0; i < itemsTable.Rows.Count; i++)
                    {
                        thanhtienNho = Convert.ToDouble(itemsTable.Rows[i][2].ToString()) * Convert.ToDouble(itemsTable.Rows[i][3].ToString());
                        TongCong += thanhtienNho;
                        thanhtien += (Convert.ToDouble(itemsTable.Rows[i][2].ToString()));
                        reportTable.Rows.Add((i + 1).ToString(), "", "", "", "", itemsTable.Rows[i][0].ToString(), itemsTable.Rows[i][1].ToString(), FormatCurrency(itemsTable.Rows[i][2].ToString()), FormatNumber(itemsTable.Rows[i][3].ToString()), FormatNumber((thanhtienNho).ToString()), "");
                    }
                }
            }
            else
            {
                // Ngược lại                                        
                for (int i = 0; i < codeTable.Rows.Count; i++)
                {
                    soluong = 0;
                    thanhtienNho = 0;
                    itemsTable = database.QueryTable(StringPool.ReadString(139854) + codeTable.Rows[i][0].ToString().Replace("'", "''") + StringPool.ReadString(80319));

                    for (int j = 0; j < itemsTable.Rows.Count; j++)
                    {
                        soluong += Convert.ToDouble(itemsTable.Rows[j][2].ToString());
                        thanhtienNho += (Convert.ToDouble(itemsTable.Rows[j][2].ToString()) * Convert.ToDouble(itemsTable.Rows[j][3].ToString()));
                    }

                    reportTable.Rows.Add("", "", codeTable.Rows[i][0].ToString(), FormatCurrency((soluong).ToString()), FormatNumber((thanhtienNho).ToString()), "", "", "", "", "", "");

                    for (int j = 0; j < itemsTable.Rows.Count; j++)
                    {
                        thanhtienNho = Convert.ToDouble(itemsTable.Rows[j][2].ToString()) * Convert.ToDouble(itemsTable.Rows[j][3].ToString());
                        TongCong += thanhtienNho;
                        thanhtien += (Convert.ToDouble(itemsTable.Rows[j][2].ToString()));
                        reportTable.Rows.Add((j + 1).ToString(), "", "", "", "", itemsTable.Rows[j][0].ToString(), itemsTable.Rows[j][1].ToString(), FormatCurrency(itemsTable.Rows[j][2].ToString()), FormatNumber(itemsTable.Rows[j][3].ToString()), FormatNumber((thanhtienNho).ToString()), "");
                    }
                }
            }

            database.CloseConnection();
            #region Pa
            // These four strings stay empty and are passed as parameters 0 to 3.
            string In_Hinh_CuaHangSieuThi = "";
            string In_Hinh_DiaChi = "";
            string In_Hinh_DienThoai = "";
            string In_Hinh_Email = "";
            string In_Hinh_NoiDung = StringPool.ReadString(1964);


            // This replaces the value assigned at declaration with three fixed fragments, each
            // followed by the current time in its own format.
            In_Hinh_NoiDung = StringPool.ReadString(111094) + string.Format(StringPool.ReadString(111105), DateTime.Now) + StringPool.ReadString(111118) + string.Format(StringPool.ReadString(111133), DateTime.Now) + StringPool.ReadString(111146) + string.Format(StringPool.ReadString(111157), DateTime.Now);

            string In_Hinh_TieuDePhu = "";
            reportParameters[0] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61538), (In_Hinh_CuaHangSieuThi));
            reportParameters[1] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61547), (In_Hinh_DiaChi));
            reportParameters[2] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61558), (In_Hinh_DienThoai));
            reportParameters[3] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61571), (In_Hinh_Email));
            reportParameters[4] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61590), (In_Hinh_NoiDung));
            // Parameter 5 carries thanhtien, the total quantity, formatted through FormatCurrency.
            reportParameters[5] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61440), FormatCurrency(thanhtien.ToString()));
            reportParameters[6] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61611), (customerName));
            reportParameters[7] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61624), (companyAddress));
            reportParameters[8] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61643), (companyPhone));
            string In_Hinh_TitleImage = "";
            // An image path is built only when a logo file name is set, from a prefix, the
            // process's current working directory, a separator and the file name.
            if (logoFileName != "")
            {
                In_Hinh_TitleImage = StringPool.ReadString(111287) + Directory.GetCurrentDirectory() + StringPool.ReadString(66419) + logoFileName;
            }
            // The local report loads images from outside the report definition only with this
            // enabled, which the logo path needs.
            reportViewer.LocalReport.EnableExternalImages = true;

            reportParameters[9] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61668), In_Hinh_TitleImage);

            reportParameters[10] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61677), string.Format(StringPool.ReadString(1724), DateTime.Now));
            // TongCong, the grand total of quantity times price, is formatted with FormatNumber.
            reportParameters[11] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61700), FormatNumber(TongCong.ToString()));

            reportParameters[12] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61717), (In_Hinh_TieuDePhu));
            // Parameter 13 is empty only when customerName, companyAddress, companyPhone,
            // logoFileName and extraNote are all empty; otherwise it receives the shared value.
            if ((customerName == "") && (companyAddress == "") && companyPhone == "")
            {
                if ((logoFileName == "") && (extraNote == ""))
                {
                    reportParameters[13] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61744), "");
                }
                else
                {
                    reportParameters[13] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61744), StringPool.ReadString(61812));
                }
            }
            else
            {
                reportParameters[13] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61744), StringPool.ReadString(61812));
            }
            // Parameter 14 gets the alternate value only when fallbackAmount equals cashAmount and
            // approvalStatus equals the compared string; every other case gets the shared value.
            if (fallbackAmount == cashAmount)
            {
                if (approvalStatus == StringPool.ReadString(1377))
                {
                    reportParameters[14] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61767), StringPool.ReadString(61840));
                }
                else
                {
                    reportParameters[14] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61767), StringPool.ReadString(61812));
                }
            }
            else
            {
                reportParameters[14] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61767), StringPool.ReadString(61812));
            }
            reportParameters[15] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61815), StringPool.ReadString(61840));
            // Parameter 16 takes the alternate value when reportMode differs from the compared
            // string, which is the reverse of the approvalStatus test above.
            if (reportMode != StringPool.ReadString(1377))
            {
                reportParameters[16] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61843), StringPool.ReadString(61840));
            }
            else
            {
                reportParameters[16] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61843), StringPool.ReadString(61812));
            }
            // footerNote is appended after a fixed prefix.
            reportParameters[17] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61866), StringPool.ReadString(91596) + footerNote);
            reportParameters[18] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61897), cashAmount);
            reportParameters[19] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61920), approvalStatus);
            reportParameters[20] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61941), (reportMode.ToString()));
            reportParameters[21] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61950), StringPool.ReadString(61840));
            reportParameters[22] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(61985), StringPool.ReadString(61812));

            reportParameters[23] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(62022), approvedBy);

            // TongCong is passed as a string to database.NumberToWords.
            reportParameters[24] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(62035), database.NumberToWords(TongCong.ToString()));

            reportParameters[25] = new Microsoft.Reporting.WinForms.ReportParameter(StringPool.ReadString(62058), reportName);
            #endregion Pa
            // Parameters are set after the report path is chosen and before the data source is
            // added.
            reportViewer.LocalReport.SetParameters(reportParameters);
            reportViewer.ProcessingMode = ProcessingMode.Local;

            // The data source name must match the dataset name in the report definition, and the
            // rows added above are bound through reportTable.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource(StringPool.ReadString(62104), reportTable));

            // The report is rendered only here, after path, parameters and data are all in place.
            this.reportViewer.RefreshReport();
        }
        #endregion [CRUD]
    }
}
