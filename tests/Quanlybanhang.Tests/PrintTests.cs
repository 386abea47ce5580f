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

        // Sets the culture that Resources.LocaleOverride.Main sets before the login (the reports read the grids' dates in it)
        // and returns the one it replaces.
        private static CultureInfo ProgramCulture()
        {
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            CultureInfo culture = new CultureInfo(Resources.StringPool.ReadString(149355), true);
            culture.DateTimeFormat.ShortDatePattern = Resources.StringPool.ReadString(1027);
            culture.NumberFormat.NumberDecimalSeparator = ".";
            culture.NumberFormat.NumberGroupSeparator = ",";
            Thread.CurrentThread.CurrentCulture = culture;
            return before;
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
            CultureInfo before = ProgramCulture();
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
        public void TheProfitByTimeTabPrintsItsYearsMonthsAndTheDaysInvoiceLines()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ma, Ten) VALUES (1, 'Anh Ba')"));
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO BangHoaDon VALUES ('05032024HD1', 20000, '2024-03-05', 'admin', 1, 20000, 1, '2024-03-05 10:00:00', "
                + "'0---->Bút---->Cái---->4---->5,000---->3,000---->', '', '', '0', '', '')"));
            CultureInfo before = ProgramCulture();
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblStatusOff"));
                TestData.Click(TestData.Find<Label>(main, "btnStat2"));
                TestData.Find<TabControl>(main, "tabProfit").SelectedIndex = 3;
                ComboBox period = TestData.Find<ComboBox>(main, "cb_thongkeCommand");
                period.SelectedIndex = 0;
                TestData.Find<DateTimePicker>(main, "fromDatePicker6").Value = new DateTime(2024, 1, 1);
                TestData.Find<DateTimePicker>(main, "toDatePicker2").Value = new DateTime(2024, 1, 1);
                TestData.Find<Button>(main, "btnProfitYearView").PerformClick();
                string years = Printed(() => TestData.Find<Button>(main, "btnProfitYearPrint").PerformClick());
                period.SelectedIndex = 1;
                TestData.Find<DateTimePicker>(main, "monthFromPicker").Value = new DateTime(2024, 3, 1);
                TestData.Find<DateTimePicker>(main, "monthToPicker").Value = new DateTime(2024, 3, 1);
                TestData.Find<Button>(main, "btnProfitMonthView").PerformClick();
                string months = Printed(() => TestData.Find<Button>(main, "btnProfitMonthPrint").PerformClick());
                period.SelectedIndex = 2;
                TestData.Find<DateTimePicker>(main, "dtpk_thongke_tungay").Value = new DateTime(2024, 3, 5);
                TestData.Find<DateTimePicker>(main, "dtpk_thongke_denngay").Value = new DateTime(2024, 3, 5);
                string days = Printed(() => TestData.Find<Button>(main, "btnProfitDayPrint").PerformClick());

                Assert.StartsWith("LoiNhuan.rdlc\n", years);
                Assert.Equal("BÁO CÁO LỢI NHUẬN", Param(years, "TenPhieu"));
                Assert.Equal("2024", Param(years, "NgayThongKe"));
                Assert.Equal(new[] { "1\t2024\t\t\t\t\t\t20,000\t12,000\t8,000\t", Blank(2), Blank(3), Blank(4), Blank(5) }, Rows(years));
                Assert.Equal("03/2024", Param(months, "NgayThongKe"));
                Assert.Equal("1\t03/2024\t\t\t\t\t\t20,000\t12,000\t8,000\t", Rows(months)[0]);
                Assert.Equal("8,000", Param(months, "TongTien"));
                Assert.Equal("Tám nghìn đồng.", Param(months, "TienBangChu"));
                Assert.StartsWith("BaoCaoLoiNhuanChiTiet.rdlc\n", days);
                Assert.Equal("05/03/2024", Param(days, "NgayThongKe"));
                Assert.Equal(new[] { "1\t05/03/2024\t05032024HD1\t\t\t\t\t\t\t\t", "\t\t\t\t\tBút\t3,000\t4\t5,000\t8,000\t",
                    "\t\t\t\t\t\t\t\tTiền đã trả Tổng\t8,000\t", Blank(4), Blank(5) }, Rows(days));
                Assert.Equal("8,000", Param(days, "TongTien"));
            }
            finally
            {
                main.Close();
                Thread.CurrentThread.CurrentCulture = before;
            }
        }

        [Fact]
        public void AQuoteForANewCustomerByAUserWhoMayNotAddCustomersCarriesTheTypedNamePhoneAndAddress()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 10, 3000)"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                ClickCell(TestData.Find<DataGridView>(main, "ProductGrid"), 0, "Bút bi");
                TestData.Find<TextBox>(main, "NameTextBox").Text = "3";
                TestData.Find<Button>(main, "addSaleButton").PerformClick();
                TestData.Find<TextBox>(main, "ProductCodeTextBox").Text = "Trần Thị Bình";
                TestData.Find<TextBox>(main, "UnitTextBox").Text = "0912345678";
                TestData.Find<TextBox>(main, "DiscountTextBox").Text = "Hải Phòng";
                Form1.bool_ManHinh_BanHang_KhachHang_Them = false;
                string[] messages = new string[2];
                TestData.Answer<ThongBao>(ask =>
                {
                    messages[0] = ask.Controls["lblNoiDung"].Text;
                    TestData.Answer<ThongBao>(refused =>
                    {
                        messages[1] = refused.Controls["lblNoiDung"].Text;
                        TestData.Find<Button>(refused, "btnDongY").PerformClick();
                    });
                    TestData.Find<Button>(ask, "btnDongY").PerformClick();
                });
                string page = Printed(() => TestData.Find<Button>(main, "salesQuoteButton").PerformClick());

                Assert.StartsWith("Bạn có muốn thêm khách hàng mới không?", messages[0].Split('\n')[1]);
                Assert.StartsWith("Bạn không có quyền thêm khách hàng mới", messages[1]);
                Assert.StartsWith("BaoGia.rdlc\n", page);
                Assert.Equal(new[] { "BẢNG BÁO GIÁ", "", "Trần Thị Bình", "0912345678", "Hải Phòng", "15,000", "Mười lăm nghìn đồng." },
                    new[] { "TenPhieu", "MaKH", "TenKH", "DienThoai", "DiaChi", "TongTien", "TienBangChu" }.Select(n => Param(page, n)).ToArray());
                Assert.Equal(new[] { "1\t\t\t\t\tBút bi\tCây\t3\t5,000\t15,000\t", Blank(2), Blank(3), Blank(4), Blank(5) }, Rows(page));
                Assert.Equal(0, Data.ExecuteQuery("SELECT * FROM KhachHang WHERE Ten = 'Trần Thị Bình'").Rows.Count);
            }
            finally
            {
                main.Close();
                Form1.bool_ManHinh_BanHang_KhachHang_Them = true;
            }
        }

        [Fact]
        public void TheGoodsInQuotationShowsItsPricesOnceTheUserAsksForThem()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 10, 3000)"));
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO KhachHang_NhapHang (Ten, DienThoai) VALUES ('Công ty Thiên Long', '0281234567')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblImportTab"));
                ClickCell(TestData.Find<DataGridView>(main, "SearchGrid"), 0, "Công ty Thiên Long");
                ClickCell(TestData.Find<DataGridView>(main, "ItemGrid"), 0, "Bút bi");
                TestData.Find<TextBox>(main, "EmailTextBox").Text = "5";
                TestData.Find<Button>(main, "addImportButton").PerformClick();
                string page = null;
                TestData.Answer<Print>(window =>
                {
                    TestData.Find<ComboBox>(window, "paperSizeComboBox").SelectedItem = "In hiện giá tiền";
                    page = TestData.Find<ReportViewer>(window, "reportViewer").LocalReport.ToString();
                    window.Close();
                });
                TestData.Find<Button>(main, "btnImportQuote").PerformClick();

                Assert.Equal(new[] { "1\t\t\t\t\tBút bi\tCây\t5\t3000\t15000\t" }, Rows(page));
                Assert.Equal("15,000", Param(page, "TongTien"));
            }
            finally
            {
                main.Close();
            }
        }

        // The text of the warranty slip window that the click opens, which is then closed.
        private static string Slip(Action click)
        {
            string page = null;
            TestData.Answer<Print_PhieuBaoHanh>(window =>
            {
                page = TestData.Find<ReportViewer>(window, "reportViewer").LocalReport.ToString();
                window.Close();
            });
            click();
            Assert.NotNull(page);
            return page;
        }

        private static void ClickMenu(Form1 main, string name, DataGridView grid, int row)
        {
            grid.CurrentCell = grid.Rows[row].Cells[4];
            grid.Rows[row].Selected = true;
            ((ToolStripMenuItem)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).PerformClick();
        }

        [Fact]
        public void TheTicketListsReturnSlipShowsEveryLineOfATicketReturnedWholeAndOnlyTheLinesGivenBackOfOneReturnedInPart()
        {
            TestData.NewDataFile();
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai) VALUES ('Nguyễn Văn An', '0901234567')"));
            foreach (string[] ticket in new[] { new[] { "BH2", "3", "True", "True" }, new[] { "BH3", "8", "False", "True" } })
            {
                Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO BaoHanh (Ma, TongTien, Ngay, MaNV, STT, MaKH, ThoiGian, HangHoa, Loai, HenTra, NgayHenTra, NgayTra) VALUES ('"
                    + ticket[0] + "', 170000, '" + now.Substring(0, 10) + "', 'admin', 1, 1, '" + now + "', 'Máy in Canon---->CN-1---->Kẹt giấy---->1---->150,000---->---->---->Cái---->"
                    + ticket[2] + "---->2---->3---->4---->Hộp mực---->---->Mờ---->2---->20,000---->---->---->Hộp---->" + ticket[3] + "---->2---->3---->4', '" + ticket[1] + "', 'False', '" + now + "', '" + now + "')"));
            }
            Assert.True(Data.ExecuteUpdateWithCount("UPDATE TenPhieuIn SET bool_CheDoBaohanh = 1, int_GiaoDienBaoHanh = 1"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblWarrantyTab"));
                TestData.Find<TabControl>(main, "tabControl02").SelectedIndex = 1;
                DataGridView tickets = TestData.Find<DataGridView>(main, "resultGrid2");
                TestData.Find<ComboBox>(main, "filterComboBox3").SelectedIndex = 0;
                TestData.Find<Button>(main, "btnWReceiveListSearch").PerformClick();
                string[] codes = tickets.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[4].Value)).ToArray();
                string returned = Slip(() => ClickMenu(main, "mnuWReceiveListPrintSlip", tickets, Array.IndexOf(codes, "BH2")));
                string partly = Slip(() => ClickMenu(main, "mnuWReceiveListPrintSlip", tickets, Array.IndexOf(codes, "BH3")));

                string canon = "1\tMáy in Canon\tCN-1\tKẹt giấy\t1\tCái\t150,000\t\t\t\t", ink = "\tHộp mực\t\tMờ\t2\tHộp\t20,000\t\t\t\t";
                Assert.StartsWith("PhieuTraBaoHanh.rdlc\n", returned);
                Assert.Equal(new[] { "PHIẾU TRẢ BẢO HÀNH", "BH2", "Nguyễn Văn An", "0901234567", "170,000" },
                    new[] { "TieuDe", "SoPhieu", "KhachHang", "DienThoai", "TongTien" }.Select(n => Param(returned, n)).ToArray());
                Assert.NotEqual("", Param(returned, "NgayTra"));
                Assert.Equal(new[] { canon, "2" + ink, Blank(3), Blank(4), Blank(5) }, Rows(returned));
                Assert.Equal(new[] { "PHIẾU TRẢ BẢO HÀNH", "BH3" }, new[] { "TieuDe", "SoPhieu" }.Select(n => Param(partly, n)).ToArray());
                Assert.Equal(new[] { "1" + ink, Blank(2), Blank(3), Blank(4), Blank(5) }, Rows(partly));
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void TheReceiptListPrintsTheReturnSlipOfAReturnedItemAndRefusesOneStillHeld()
        {
            TestData.NewDataFile();
            DateTime time = DateTime.Now;
            string now = time.ToString("yyyy-MM-dd HH:mm:ss");
            foreach (string[] receipt in new[] { new[] { "NBH1", "False", "" }, new[] { "NBH2", "True", now } })
            {
                Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO Hang_Bao_Hanh (So_HBH, Ngay_Hang_Bao_Hanh, Ma_Hang_Bao_Hanh, Ten_Hang_Bao_Hanh, Khach_Hang, Ngay_Goc, "
                    + "MaBH_TenBH_Nhom_Cap, S_Seri, Pending, Ngay_Nhap_Kho, Ghi_Chu) VALUES ('" + receipt[0] + "', '" + now.Substring(0, 10) + "', 'Chuột không dây', 'admin', "
                    + "'Nguyễn Văn An', '" + now + "', 'Nguyễn Văn An~|~0901234567~|~Hà Nội~|~1~|~Chuột không dây~|~SN-0042~|~~|~~|~Không nhận chuột~|~Đầu thu USB~|~~|~"
                    + "Chuột~|~~|~12 tháng~|~admin~|~50000', 'SN-0042', '" + receipt[1] + "', '" + receipt[2] + "', 'Đã thay đầu thu')"));
            }
            Assert.True(Data.ExecuteUpdateWithCount("UPDATE TenPhieuIn SET bool_CheDoBaohanh = 1, int_GiaoDienBaoHanh = 0"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblWarrantyTab"));
                TestData.Find<TabControl>(main, "tabControl03").SelectedIndex = 1;
                TestData.Find<Button>(main, "btnWTicketSearch").PerformClick();
                DataGridView receipts = TestData.Find<DataGridView>(main, "mainDataGrid");
                string[] codes = receipts.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[4].Value)).ToArray();
                string refused = null;
                TestData.Answer<ThongBao>(dialog =>
                {
                    refused = dialog.Controls["lblNoiDung"].Text;
                    TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                });
                ClickMenu(main, "mnuWTicketPrintReturn", receipts, Array.IndexOf(codes, "NBH1"));
                string slip = Slip(() => ClickMenu(main, "mnuWTicketPrintReturn", receipts, Array.IndexOf(codes, "NBH2")));

                Assert.Equal("Phiếu chưa trả hàng cho khách, chưa thể in phiếu trả hàng!", refused);
                Assert.StartsWith("PhieuTraBaoHanh_Moi.rdlc\n", slip);
                Assert.Equal(new[] { "PHIẾU TRẢ BẢO HÀNH", "NBH2", "Nguyễn Văn An", "0901234567", "Hà Nội", "50,000", "Đã thay đầu thu" },
                    new[] { "TieuDe", "SoPhieu", "KhachHang", "DienThoai", "DiaChi", "TongTien", "GhiChu" }.Select(n => Param(slip, n)).ToArray());
                Assert.Equal(time.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture), Param(slip, "NgayTra"));
                Assert.Equal(new[] { "1\tChuột không dây\tSN-0042\tKhông nhận chuột\t1\t\t50,000\t\tĐầu thu USB\t\t12 tháng", Blank(2), Blank(3), Blank(4), Blank(5) }, Rows(slip));
            }
            finally
            {
                main.Close();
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
