/*
 * Formats amount and number strings for display, and prepares the print form before it is shown.
 * ConfigureReportOptions hides the optional controls, reads two flag files and the company details
 * kept in Form1, and makes the shared report table. It then sets up controls for the current
 * reportType and calls the builder for that kind. Selection-change handlers are attached only
 * after that first build. From then on, RebuildReport clears the viewer's data sources and runs
 * the same builder again.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Resources;
using Microsoft.Reporting.WinForms;

namespace Quanlybanhang
{
    public partial class Print : Form
    {
        private string FormatCurrency(string amount)
        {
            // A string containing the pooled text is treated as having a fractional part after
            // '.'. The count of digits after the point picks one of four pooled format strings.
            if (amount.Contains(StringPool.ReadString(1374)))
            {
                amountParts = amount.Split('.');
                // A single digit equal to the pooled value gets the same decimal format as whole
                // numbers. Any other single digit uses its own format.
                if (amountParts[1].Length == 1 && amountParts[1] == StringPool.ReadString(1377))
                {
                    amount = string.Format(StringPool.ReadString(1359), decimal.Parse(amount));
                }
                else if (amountParts[1].Length == 1)
                {
                    amount = string.Format(StringPool.ReadString(1380), double.Parse(amount));
                }
                else if (amountParts[1].Length == 2)
                {
                    amount = string.Format(StringPool.ReadString(1403), double.Parse(amount));
                }
                else
                {
                    amount = string.Format(StringPool.ReadString(1428), double.Parse(amount));
                }
            }
            else
            {
                try
                {
                    // Strips leading zeros but keeps one character, so "0042" becomes "42" and
                    // "000" becomes "0". An empty string throws on amount[0], and the catch
                    // returns it unchanged.
                    while (amount[0] == '0' && amount.Length > 1)
                    {
                        amount = amount.Remove(0, 1);
                    }
                    // Only values longer than three digits are reformatted. For example, "950" is
                    // returned as is, while "1500" goes through the pooled format. If
                    // decimal.Parse fails, the zero-stripped text is returned.
                    if (amount.Length > 3)
                    {
                        amount = string.Format(StringPool.ReadString(1359), decimal.Parse(amount));
                    }
                }
                catch
                {
                }
            }
            return amount;
        }

        private string FormatNumber(string number)
        {
            try
            {
                // Strings of three characters or fewer are returned untouched. A parse failure, or
                // a null input, falls into the catch and the value comes back as it was given.
                if (number.Length > 3)
                {
                    number = string.Format(StringPool.ReadString(1359), decimal.Parse(number));
                }
            }
            catch
            {
            }
            return number;
        }

        private void ConfigureReportOptions(object sender, EventArgs e)
        {
            // Every optional control starts hidden. The reportType branches below show only the
            // controls their kind uses.
            noteCheckBox.Hide();
            dateLabel.Hide();
            optionComboBox.Hide();
            checkBoxFirstFlag.Hide();
            printOnPaperCheckBox.Hide();
            printOptionCheckBox.Hide();
            checkBoxSecondFlag.Hide();
            try
            {
                // fileExists records whether the first flag file is present. When it is missing or
                // cannot be checked, printOptionCheckBox moves to (150, 10).
                if (File.Exists(StringPool.ReadString(137190)))
                {
                    fileExists = true;
                }
                else
                {
                    printOptionCheckBox.Location = new Point(150, 10);
                }
            }
            catch
            {
                printOptionCheckBox.Location = new Point(150, 10);
            }
            try
            {
                // Only the first line of the flag file matters. If it equals the pooled text,
                // isCustomerReport is set. A missing or unreadable file is swallowed, and
                // isCustomerReport keeps whatever value it already had.
                StreamReader streamReader = new StreamReader(StringPool.ReadString(137190));
                string text = streamReader.ReadLine();
                streamReader.Close();
                if (text == StringPool.ReadString(1867))
                {
                    isCustomerReport = true;
                }
                else
                {
                    isCustomerReport = false;
                }
            }
            catch
            {
            }
            Cursor.Current = Cursors.WaitCursor;
            // Company details are copied from Form1's static settings into fields before any
            // builder runs.
            customerName = Form1.static_TenCongTy;
            companyAddress = Form1.static_DiaChiCongTy;
            companyPhone = Form1.static_DienThoaiCongTy;
            logoFileName = Form1.static_LogoCongTy;
            extraNote = Form1.static_WebsiteCongTy;
            // The table must exist before the kind-specific builders below fill it.
            PrepareReportTable();
            // Kinds 14 and 141 replace the paper-size list with two pooled entries. Each also sets
            // SelectedIndex 0 in its own block further down.
            if (reportType == 14 || reportType == 141)
            {
                paperSizeComboBox.Items.Clear();
                paperSizeComboBox.Items.Add(StringPool.ReadString(137217));
                paperSizeComboBox.Items.Add(StringPool.ReadString(137262));
            }
            if (reportType == 2)
            {
                // printOnPaperCheckBox appears only when the first flag file exists. Its checked
                // state follows isCustomerReport.
                if (fileExists)
                {
                    printOnPaperCheckBox.Show();
                }
                if (isCustomerReport)
                {
                    printOnPaperCheckBox.Checked = true;
                }
                else
                {
                    printOnPaperCheckBox.Checked = false;
                    printOptionCheckBox.Hide();
                }
                try
                {
                    // A second flag file decides whether printOptionCheckBox starts checked. It
                    // uses the same first-line comparison and also ignores read failures.
                    StreamReader streamReader2 = new StreamReader(StringPool.ReadString(137295));
                    string text2 = streamReader2.ReadLine();
                    streamReader2.Close();
                    if (text2 == StringPool.ReadString(1867))
                    {
                        printOptionCheckBox.Checked = true;
                    }
                    else
                    {
                        printOptionCheckBox.Checked = false;
                    }
                }
                catch
                {
                }
                if (!fileExists || isCustomerReport)
                {
                    printOptionCheckBox.Show();
                }
                // isImportReport selects which set of Form1 settings is used: printer kind,
                // direct-print switch and copy count.
                if (!isImportReport)
                {
                    paperSizeComboBox.SelectedIndex = Form1.int_CauHinhInHoaDon_LoaiMayIn;
                    BuildInvoiceReport();
                    if (Form1.bool_CauHinhInHoaDon_InTrucTienRaGiay)
                    {
                        try
                        {
                            // The loop runs from 0 to the copy count inclusive, so a count of 1
                            // prints two copies and 0 prints one. An exception stops the remaining
                            // copies and shows a message. The form then closes in both cases.
                            for (int i = 0; i <= Form1.int_BanHang_SoTo; i++)
                            {
                                Resources.ReportPrinter printer = new Resources.ReportPrinter(reportViewer.LocalReport);
                                printer.Print();
                            }
                        }
                        catch
                        {
                            ShowMessageBox(StringPool.ReadString(137312), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                        }
                        Close();
                    }
                }
                else
                {
                    paperSizeComboBox.SelectedIndex = Form1.int_CauHinhInHoaDon_LoaiMayIn_NhapHang;
                    BuildInvoiceReport();
                    if (Form1.bool_CauHinhInHoaDon_InTrucTienRaGiay_NhapHang)
                    {
                        try
                        {
                            for (int j = 0; j <= Form1.int_NhapHang_SoTo; j++)
                            {
                                Resources.ReportPrinter printer2 = new Resources.ReportPrinter(reportViewer.LocalReport);
                                printer2.Print();
                            }
                        }
                        catch
                        {
                            ShowMessageBox(StringPool.ReadString(137312), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                        }
                        Close();
                    }
                }
            }
            if (reportType == 4)
            {
                // Kind 4 shows the note option and checks it only when Form1.bool_InCongNo_GhiChu
                // is set. Paper size is fixed at index 0 and disabled.
                noteCheckBox.Show();
                if (Form1.bool_InCongNo_GhiChu)
                {
                    noteCheckBox.Checked = true;
                }
                paperSizeComboBox.SelectedIndex = 0;
                paperSizeComboBox.Enabled = false;
                PrepareReport2();
            }
            // These are separate if statements, not else-if. Each reportType value matches one
            // builder block here, and kinds 14 and 141 also match the list setup above. Kinds 9
            // and 99 share BuildReport.
            if (reportType == 3)
            {
                paperSizeComboBox.Hide();
                BindReport();
            }
            if (reportType == 7)
            {
                paperSizeComboBox.Hide();
                PrintQuote();
            }
            if (reportType == 71)
            {
                paperSizeComboBox.Hide();
                LoadReport();
            }
            if (reportType == 8)
            {
                paperSizeComboBox.Hide();
                LoadReport4();
            }
            if (reportType == 9)
            {
                paperSizeComboBox.Hide();
                BuildReport();
            }
            if (reportType == 99)
            {
                paperSizeComboBox.Hide();
                BuildReport();
            }
            if (reportType == 10)
            {
                paperSizeComboBox.Hide();
                BuildReport4();
            }
            if (reportType == 11)
            {
                paperSizeComboBox.Hide();
                BuildReport2();
            }
            if (reportType == 12)
            {
                paperSizeComboBox.Hide();
                LoadReport5();
            }
            if (reportType == 13)
            {
                // For kind 13, the paper-size list is filled and shown only when
                // Form1.bool_ManHinh_HangHoa_HienThiGiaMua is set. Otherwise it keeps the items
                // and visibility it had.
                if (Form1.bool_ManHinh_HangHoa_HienThiGiaMua)
                {
                    paperSizeComboBox.Items.Clear();
                    paperSizeComboBox.Items.Add(StringPool.ReadString(137217));
                    paperSizeComboBox.Items.Add(StringPool.ReadString(137262));
                    paperSizeComboBox.Show();
                    paperSizeComboBox.SelectedIndex = 0;
                    paperSizeComboBox.Size = new Size(200, 28);
                }
                BindReport2();
            }
            if (reportType == 14)
            {
                paperSizeComboBox.Show();
                paperSizeComboBox.SelectedIndex = 0;
                paperSizeComboBox.Size = new Size(200, 28);
                LoadReport2();
            }
            if (reportType == 141)
            {
                paperSizeComboBox.Show();
                paperSizeComboBox.SelectedIndex = 0;
                paperSizeComboBox.Size = new Size(200, 28);
                BuildReport3();
            }
            if (reportType == 15)
            {
                // Kind 15 takes its paper size from the sales-invoice printer setting. It also
                // shows the sort option, preset from Form1.int_BaoGiaFull_SapXepTheo.
                paperSizeComboBox.SelectedIndex = Form1.int_CauHinhInHoaDon_LoaiMayIn;
                dateLabel.Show();
                optionComboBox.Show();
                optionComboBox.SelectedIndex = Form1.int_BaoGiaFull_SapXepTheo;
                LoadReport3();
            }
            if (reportType == 16)
            {
                paperSizeComboBox.Hide();
                PrintItemsReport();
            }
            if (reportType == 17)
            {
                paperSizeComboBox.Hide();
                PrintInvoice();
            }
            printButton.Focus();
            printButton.Select();
            Cursor.Current = Cursors.Default;
            // The handlers are attached after all the SelectedIndex assignments above. Because of
            // this, presetting the lists during setup does not fire RebuildReport and build the
            // report a second time.
            paperSizeComboBox.SelectedIndexChanged += new EventHandler(RebuildReport);
            optionComboBox.SelectedIndexChanged += new EventHandler(RebuildReport);
        }

        // The user's change of an option builds the page again with the builder that Load called for this kind.
        private void RebuildReport(object sender, EventArgs e)
        {
            // The data sources are cleared so the builder starts from an empty list. For any other
            // kind, a selection change builds nothing here.
            if (reportType == 13 || reportType == 14 || reportType == 141 || reportType == 15)
            {
                reportViewer.LocalReport.DataSources.Clear();
            }
            if (reportType == 13)
            {
                BindReport2();
            }
            if (reportType == 14)
            {
                LoadReport2();
            }
            if (reportType == 141)
            {
                BuildReport3();
            }
            if (reportType == 15)
            {
                LoadReport3();
            }
        }

        // Makes the report table with its 11 columns, once: the builders call it after sizing the window and
        // fill it themselves (BuildInvoiceReport calls it again after adding lines, so it keeps the rows).
        private void PrepareReportTable()
        {
            // Returning early keeps the existing table and its rows whenever eleven columns are
            // already present.
            if (reportTable != null && reportTable.Columns.Count == 11)
            {
                return;
            }
            // The new table is placed in a new local DataSet. Its columns, added without a type,
            // hold strings.
            reportTable = new DataTable();
            DataSet value = new DataSet();
            value.Tables.Add(reportTable);
            reportTable.Columns.Add(StringPool.ReadString(61376));
            reportTable.Columns.Add(StringPool.ReadString(61383));
            reportTable.Columns.Add(StringPool.ReadString(61392));
            reportTable.Columns.Add(StringPool.ReadString(61417));
            reportTable.Columns.Add(StringPool.ReadString(61440));
            reportTable.Columns.Add(StringPool.ReadString(61457));
            reportTable.Columns.Add(StringPool.ReadString(61472));
            reportTable.Columns.Add(StringPool.ReadString(61491));
            reportTable.Columns.Add(StringPool.ReadString(61506));
            reportTable.Columns.Add(StringPool.ReadString(61519));
            reportTable.Columns.Add(StringPool.ReadString(49154));
            // Columns 7 to 9 become long for kinds 14 and 141, so their values are stored and
            // compared as numbers instead of text. The type can be changed here because the table
            // has no rows yet.
            if (reportType == 14 || reportType == 141)
            {
                reportTable.Columns[7].DataType = typeof(long);
                reportTable.Columns[8].DataType = typeof(long);
                reportTable.Columns[9].DataType = typeof(long);
            }
        }
    }
}
