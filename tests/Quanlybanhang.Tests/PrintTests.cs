using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Quanlybanhang;
using Xunit;

namespace Quanlybanhang.Tests
{
    public class PrintTests
    {
        private static Resources.OleDbDataAccessBase Data
        {
            get { return new Resources.OleDbDataAccessBase(); }
        }

        // A user's click on a grid cell (selects the row and raises CellClick).
        private static void ClickCell(DataGridView grid, int column, string value)
        {
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (r.Cells[column].Value ?? "").ToString() == value);
            grid.CurrentCell = row.Cells[column];
            row.Selected = true;
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row.Index) });
        }

        // Clicks, lets the program open the Print window, and returns what its report viewer shows.
        private static string Printed(Action click)
        {
            string page = null;
            TestData.Answer<Print>(window =>
            {
                page = TestData.Find<ReportViewer>(window, "reportViewer").LocalReport.ToString();
                window.Close();
            });
            click();
            Assert.NotNull(page);
            return page;
        }

        // Pays the checkout that the click opens (the amount typed, or the whole total) and answers Yes to "print it?".
        private static string CheckOutAndPrint(Form1 main, string button, string paid)
        {
            TestData.Answer<ThanhToanBanHang>(pay =>
            {
                if (paid != null)
                {
                    TestData.Find<TextBox>(pay, "txtKhachTra").Text = paid;
                }
                TestData.Answer<ThongBao>(dialog => TestData.Find<Button>(dialog, "btnDongY").PerformClick());
                TestData.Find<Button>(pay, "btnThanhToan").PerformClick();
            });
            return Printed(() => TestData.Find<Button>(main, button).PerformClick());
        }

        private static string Param(string page, string name)
        {
            return page.Split('\n').First(l => l.StartsWith(name + ": ")).Substring(name.Length + 2);
        }

        // The report's data rows, cells joined by tabs (the lines after the column names).
        private static string[] Rows(string page)
        {
            string[] lines = page.Split('\n');
            return lines.SkipWhile(l => !l.StartsWith("STT\t")).Skip(1).TakeWhile(l => l != "").ToArray();
        }

        private static string Blank(int number)
        {
            return number + new string('\t', 10);
        }

        [Fact]
        public void AnInvoicePrintedAfterASaleShowsItsLinesAndTotals()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 10, 3000)"));
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai) VALUES ('Nguyễn Văn An', '0901234567')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Find<CheckBox>(main, "cbChucNang_BanHang").Checked = true;
                TestData.Find<ComboBox>(main, "codeComboBox").SelectedItem = "Nguyễn Văn An";
                ClickCell(TestData.Find<DataGridView>(main, "ProductGrid"), 0, "Bút bi");
                TestData.Find<TextBox>(main, "NameTextBox").Text = "2";
                TestData.Find<Button>(main, "addSaleButton").PerformClick();
                string page = CheckOutAndPrint(main, "button09", "4000");

                Assert.StartsWith("HoaDonBan.rdlc\n", page);
                Assert.Equal("PHIẾU XUẤT HÀNG", Param(page, "TenPhieu"));
                Assert.Equal("01", Param(page, "SoHoaDon"));
                Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), Param(page, "ThoiGianIn"));
                Assert.Equal("Nguyễn Văn An", Param(page, "TenKH"));
                Assert.Equal("0901234567", Param(page, "DienThoai"));
                Assert.Equal(new[] { "1\t\t\t\t\tBút bi\tCây\t2\t5,000\t10,000\t", Blank(2), Blank(3), Blank(4), Blank(5) }, Rows(page));
                Assert.Equal("10,000", Param(page, "TongTien"));
                Assert.Equal("Mười nghìn đồng.", Param(page, "TienBangChu"));
                Assert.Equal("- 4,000", Param(page, "TienDaThanhToan"));
                Assert.Equal("6,000", Param(page, "SoTienConNo"));
                Assert.EndsWith("##2", Param(page, "GhiChu"));
            }
            finally
            {
                main.Close();
                Form1.bool_ManHinhThanhToan_BanHang = false;
            }
        }

        [Fact]
        public void AGoodsInSlipOnTheK80PrinterHasItsOwnLayoutNoBlankRowsAndLeavesTheSalesPrinterAlone()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 10, 3000)"));
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO KhachHang_NhapHang (Ten, DienThoai) VALUES ('Công ty Thiên Long', '0281234567')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblImportTab"));
                TestData.Find<ComboBox>(main, "comboBox1").SelectedIndex = 2;
                TestData.Find<CheckBox>(main, "cbChucNang_NhapHang").Checked = true;
                ClickCell(TestData.Find<DataGridView>(main, "SearchGrid"), 0, "Công ty Thiên Long");
                ClickCell(TestData.Find<DataGridView>(main, "ItemGrid"), 0, "Bút bi");
                TestData.Find<TextBox>(main, "EmailTextBox").Text = "5";
                TestData.Find<Button>(main, "addImportButton").PerformClick();
                string page = CheckOutAndPrint(main, "btnImportCheckout", null);

                Assert.StartsWith("HDNhap_K80.rdlc\n", page);
                Assert.Equal("PHIẾU NHẬP HÀNG", Param(page, "TenPhieu"));
                Assert.Equal("(" + DateTime.Now.ToString("dd/MM/yyyy") + ")", Param(page, "ThoiGianIn"));
                Assert.Equal("Công ty Thiên Long", Param(page, "TenKH"));
                Assert.Equal(new[] { "1\t\t\t\t\tBút bi\tCây\t5\t3,000\t15,000\t" }, Rows(page));
                Assert.Equal("15,000", Param(page, "TongTien"));
                Assert.Equal(0, TestData.Find<ComboBox>(main, "cb_CauHinhInHoaDon_LoaiMayIn").SelectedIndex);
                Assert.Equal(0L, Convert.ToInt64(Data.ExecuteQuery("SELECT int_CauHinhInHoaDon_LoaiMayIn FROM CauHinh").Rows[0][0]));
            }
            finally
            {
                main.Close();
                Form1.bool_ManHinhThanhToan_NhapHang = false;
                Form1.int_CauHinhInHoaDon_LoaiMayIn = 0;
                Form1.int_CauHinhInHoaDon_LoaiMayIn_NhapHang = 0;
            }
        }

        [Fact]
        public void TheRevenueReportWritesEachRowsPeriodAsTheDayMonthOrYearButtonAsks()
        {
            TestData.NewDataFile();
            // The culture that Resources.LocaleOverride.Main sets before the login: the report reads the grid's dates in it.
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            CultureInfo culture = new CultureInfo(Resources.StringPool.ReadString(149355), true);
            culture.DateTimeFormat.ShortDatePattern = Resources.StringPool.ReadString(1027);
            culture.NumberFormat.NumberDecimalSeparator = ".";
            culture.NumberFormat.NumberGroupSeparator = ",";
            Thread.CurrentThread.CurrentCulture = culture;
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblStatusOff"));
                TestData.Find<DateTimePicker>(main, "fromDatePicker4").Value = new DateTime(2026, 3, 13);
                TestData.Find<DateTimePicker>(main, "toDatePicker").Value = new DateTime(2026, 3, 14);
                string days = Printed(() => TestData.Find<Button>(main, "btnRevenueDayPrint").PerformClick());
                ComboBox mode = TestData.Find<ComboBox>(main, "cboMode");
                mode.SelectedIndex = 1;
                TestData.Find<DateTimePicker>(main, "fromMonthPicker").Value = new DateTime(2026, 3, 1);
                TestData.Find<DateTimePicker>(main, "toMonthPicker").Value = new DateTime(2026, 3, 1);
                string months = Printed(() => TestData.Find<Button>(main, "btnRevenueMonthPrint").PerformClick());
                mode.SelectedIndex = 2;
                TestData.Find<DateTimePicker>(main, "fromYearPicker").Value = new DateTime(2026, 1, 1);
                TestData.Find<DateTimePicker>(main, "toYearPicker").Value = new DateTime(2026, 1, 1);
                string years = Printed(() => TestData.Find<Button>(main, "btnRevenueYearPrint").PerformClick());

                Assert.StartsWith("Quanlybanhang.rdlc\n", days);
                Assert.Equal("BÁO CÁO DOANH THU", Param(days, "IsTongThanhTien"));
                Assert.Equal("13/03/2026 - 14/03/2026", Param(days, "pGhiChu"));
                Assert.Equal(new[] { "14/03/2026", "13/03/2026", "", "", "" }, Rows(days).Select(r => r.Split('\t')[1]));
                Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Rows(days).Select(r => r.Split('\t')[0]));
                Assert.Equal("03/2026", Param(months, "pGhiChu"));
                Assert.Equal(new[] { "03/2026", "", "", "", "" }, Rows(months).Select(r => r.Split('\t')[1]));
                Assert.Equal("2026", Param(years, "pGhiChu"));
                Assert.Equal(new[] { "2026", "", "", "", "" }, Rows(years).Select(r => r.Split('\t')[1]));
                Assert.Equal("0", Param(years, "pCongNo"));
                Assert.Equal("Không đồng", Param(years, "pDenNgay"));
            }
            finally
            {
                main.Close();
                Thread.CurrentThread.CurrentCulture = before;
            }
        }

        [Fact]
        public void AmountsAreWrittenInVietnameseWords()
        {
            Resources.OleDbDataAccessBase data = Data;
            Assert.Equal("Mười lăm đồng.", data.NumberToWords("15"));
            Assert.Equal("Hai mươi một đồng.", data.NumberToWords("21"));
            Assert.Equal("Năm nghìn đồng.", data.NumberToWords("5,000"));
            Assert.Equal("Một nghìn không trăm lẻ năm đồng.", data.NumberToWords("1,005"));
            Assert.Equal("Một trăm nghìn đồng.", data.NumberToWords("100,000"));
            Assert.Equal("Một triệu đồng.", data.NumberToWords("1,000,000"));
            Assert.Equal("Hai triệu năm trăm hai mươi một nghìn đồng.", data.NumberToWords("2,521,000"));
        }
    }
}
