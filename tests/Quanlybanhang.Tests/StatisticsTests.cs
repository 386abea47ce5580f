using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Quanlybanhang;
using Xunit;

namespace Quanlybanhang.Tests
{
    // The statistics screens (revenue by customer / product / staff, profit, income and expense) and their prints and
    // Excel exports, on sales, goods-in and cash entries made through the program or written in its ledger format.
    public class StatisticsTests
    {
        private readonly List<string> stray = new List<string>();

        // Logs in, and closes any message or Print window that nothing answers (seen on two ticks of the guard),
        // keeping its text in stray, so that a broken report fails its test instead of waiting for ever.
        private Form1 LogIn(string user, string password)
        {
            HashSet<Form> seen = new HashSet<Form>();
            Timer guard = new Timer { Interval = 1500 };
            guard.Tick += (sender, e) =>
            {
                foreach (Form window in Application.OpenForms.Cast<Form>().Where(f => f.Visible && (f is ThongBao || f is Print)).ToList())
                {
                    if (!seen.Add(window))
                    {
                        stray.Add(window.Controls.ContainsKey("lblNoiDung") ? window.Controls["lblNoiDung"].Text : window.Text);
                        window.Close();
                    }
                }
            };
            guard.Start();
            Form1 main = MainWindowTests.LogInAndOpen(user, password);
            main.FormClosed += (sender, e) => guard.Dispose();
            return main;
        }

        private static void Sql(params string[] statements)
        {
            foreach (string sql in statements)
            {
                Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount(sql), sql);
            }
        }

        // A ledger row as the sales writer leaves it (14 values); Loai 0-2 sale, 3 payment, 5 return, 8 warranty fee.
        private static string Ledger(string code, long total, DateTime time, string staff, int customer, string lines, string kind, string discount)
        {
            return "INSERT INTO BangHoaDon VALUES ('" + code + "', " + total + ", '" + time.ToString("yyyy-MM-dd") + "', '" + staff + "', 1, " + total + ", "
                + customer + ", '" + time.ToString("yyyy-MM-dd HH:mm:ss") + "', '" + lines + "', '', '', '" + kind + "', '', '" + discount + "')";
        }

        // An invoice line: free quantity, name, unit, quantity, price, purchase price, warranty.
        private static string Line(int free, string name, int quantity, long price, long cost)
        {
            return free + "---->" + name + "---->Cái---->" + quantity + "---->" + price.ToString("#,0") + "---->" + cost.ToString("#,0") + "---->";
        }

        private static void ClickCell(DataGridView grid, int column, string value)
        {
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (r.Cells[column].Value ?? "").ToString() == value);
            grid.CurrentCell = row.Cells[column];
            row.Selected = true;
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row.Index) });
        }

        // A sale on the sales screen, paid in full, not printed.
        private static void Sell(Form1 main, string customer, string product, string quantity)
        {
            TestData.Find<CheckBox>(main, "cbChucNang_BanHang").Checked = true;
            TestData.Find<ComboBox>(main, "codeComboBox").SelectedItem = customer;
            ClickCell(TestData.Find<DataGridView>(main, "ProductGrid"), 0, product);
            TestData.Find<TextBox>(main, "NameTextBox").Text = quantity;
            TestData.Find<Button>(main, "addSaleButton").PerformClick();
            CheckOut(main, "button09");
        }

        private static void CheckOut(Form1 main, string button)
        {
            TestData.Answer<ThanhToanBanHang>(pay =>
            {
                TestData.Answer<ThongBao>(dialog => TestData.Find<Button>(dialog, "btnHuy").PerformClick());
                TestData.Find<Button>(pay, "btnThanhToan").PerformClick();
            });
            TestData.Find<Button>(main, button).PerformClick();
        }

        // The grid's rows as shown: the visible cells' texts joined by '|'.
        private static string[] Shown(Form1 main, string grid)
        {
            return TestData.Find<DataGridView>(main, grid).Rows.Cast<DataGridViewRow>()
                .Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Where(c => c.OwningColumn.Visible).Select(c => c.FormattedValue))).ToArray();
        }

        private static string Text(Form1 main, string control)
        {
            return TestData.Find<Control>(main, control).Text;
        }

        private static void Show(Form1 main, string picker, DateTime value)
        {
            TestData.Find<DateTimePicker>(main, picker).Value = value;
        }

        private static void Press(Form1 main, string button)
        {
            TestData.Find<Button>(main, button).PerformClick();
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

        // A print's title and total.
        private static string[] Printed(Form1 main, string button)
        {
            string page = Printed(() => Press(main, button));
            return new[] { Param(page, "TenPhieu"), Param(page, "TongTien") };
        }

        private static string Param(string page, string name)
        {
            return page.Split('\n').First(l => l.StartsWith(name + ": ")).Substring(name.Length + 2);
        }

        // Answers the next message dialog with its first button and gives back its text.
        private static Func<string> AnswerMessage()
        {
            string message = null;
            TestData.Answer<ThongBao>(dialog =>
            {
                message = dialog.Controls["lblNoiDung"].Text + dialog.Text;
                TestData.Find<Button>(dialog, "btnDongY").PerformClick();
            });
            return () => message;
        }

        // Clicks an export button, answers Mono's save dialog with a new file and returns the file's lines.
        private static string[] Exported(Form1 main, string button)
        {
            string file = Path.Combine(Path.GetTempPath(), "qlbh-stats-" + Guid.NewGuid().ToString("N") + ".xls");
            SaveFileDialog dialog = (SaveFileDialog)typeof(Form1).GetField("saveFileDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
            TestData.AnswerFileDialog(dialog, file);
            Press(main, button);
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            return lines;
        }

        [Fact]
        public void RevenueByCustomerProductAndStaffIsTheSalesLessReturnsInsideTheDatesAndPrints()
        {
            TestData.NewDataFile();
            Sql("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 50, 3000), ('Vở', 'Quyển', 10000, 50, 8000)",
                "INSERT INTO KhachHang (Ten) VALUES ('Nguyễn Văn An'), ('Trần Thị Tư')",
                "INSERT INTO KhachHang_NhapHang (Ten) VALUES ('Công ty Thiên Long'), ('Công ty Hồng Hà')",
                "INSERT INTO users (id, name, group_users, password) VALUES ('nv1', 'Nguyễn Văn Một', 'Administrator', '1')");
            DateTime today = DateTime.Today;
            Form1 main = LogIn("admin", "admin");
            try
            {
                Sell(main, "Nguyễn Văn An", "Bút bi", "2");
                Sell(main, "Nguyễn Văn An", "Vở", "3");
                Sql(Ledger("T-HD1", 27000, today, "nv1", 2, Line(0, "Vở", 3, 10000, 8000), "1", "0#10#3,000#30,000"),
                    Ledger("T-TH1", 5000, today.AddHours(12), "admin", 1, Line(0, "Bút bi", 1, 5000, 3000), "5", ""),
                    Ledger("T-PT1", 10000, today.AddHours(13), "nv1", 2, "T-HD1", "3", ""),
                    Ledger("T-HD0", 10000, today.AddSeconds(-1), "admin", 1, Line(0, "Vở", 1, 10000, 8000), "0", ""),
                    Ledger("T-HD9", 5000, today.AddDays(1), "nv1", 2, Line(0, "Bút bi", 1, 5000, 3000), "0", ""));
                TestData.Click(TestData.Find<Label>(main, "lblStatusOff"));
                TestData.Click(TestData.Find<Label>(main, "btnStat1"));

                Show(main, "dateTimePicker1", today);
                Show(main, "dateTimePicker2", today);
                Press(main, "btnFirst");
                Assert.Equal(new[] { "1|1|Nguyễn Văn An|35000", "2|2|Trần Thị Tư|27000" }, Shown(main, "dgvSummary"));
                Assert.Equal("62,000", Text(main, "txtSummaryTotal"));
                string page = Printed(() => Press(main, "btnStatsCustomerPrint"));
                Assert.Equal("DOANH SỐ THEO KHÁCH HÀNG", Param(page, "TenPhieu"));
                Assert.Equal("62,000", Param(page, "TongTien"));
                Assert.Contains("1\t\tNguyễn Văn An\t1\t\t\t\t\t\t35,000\t", page.Split('\n'));

                TestData.Find<ComboBox>(main, "cboSummaryFilter").SelectedItem = "nv1";
                Assert.Equal("Nguyễn Văn Một", Text(main, "txt_tk_g_tel_filter_from"));
                Press(main, "btnFirst");
                Assert.Equal(new[] { "1|2|Trần Thị Tư|27000" }, Shown(main, "dgvSummary"));

                TestData.Click(TestData.Find<Label>(main, "lblDetailOff"));
                Show(main, "dtpDetailFrom", today);
                Show(main, "dtpDetailTo", today);
                Press(main, "btnConfirm");
                Assert.Equal(new[] { "1|Vở|6|57000", "2|Bút bi|1|5000" }, Shown(main, "dgvDetail"));
                Assert.Equal("62,000", Text(main, "txtDetailTotal"));
                Assert.Equal("7", Text(main, "txtDetailSum"));
                // The picker takes a customer (code, name): the view and its print keep to that customer's sales.
                TextBox customerCode = TestData.Find<TextBox>(main, "txtProductCode");
                customerCode.Text = "2";
                TestData.Key(customerCode, Keys.Return);
                Assert.Equal("Trần Thị Tư", Text(main, "txtProductName"));
                page = Printed(() => Press(main, "btnStatsProductPrint"));
                Assert.Equal(new[] { "1|Vở|3|27000" }, Shown(main, "dgvDetail"));
                Assert.Equal(new[] { "Trần Thị Tư", "27,000", "DOANH SỐ THEO HÀNG HÓA" }, new[] { "TenKH", "TongTien", "TenPhieu" }.Select(p => Param(page, p)));
                Assert.Contains("1\t\t3\tVở\t\t\t\t\t\t27,000\t", page.Split('\n'));

                TestData.Click(TestData.Find<Label>(main, "lblMenu2"));
                Show(main, "dateTimePicker6", today);
                Show(main, "dateTimePicker5", today);
                Press(main, "entryFocusBox");
                Assert.Equal(new[] { "1|admin|Quản trị|35000", "2|nv1|Nguyễn Văn Một|27000" }, Shown(main, "dataGridView4"));
                Assert.Equal("62,000", Text(main, "label161"));
                page = Printed(() => Press(main, "btnStatsStaffPrint"));
                Assert.Equal(new[] { "DOANH SỐ THEO NHÂN VIÊN", "62,000" }, new[] { "TenPhieu", "TongTien" }.Select(p => Param(page, p)));
                Assert.Contains("2\t\tNguyễn Văn Một\tnv1\t\t\t\t\t\t27,000\t", page.Split('\n'));
                Assert.Empty(stray);
            }
            finally
            {
                main.Close();
                Form1.bool_ManHinhThanhToan_BanHang = false;
            }
        }

        [Fact]
        public void EveryProfitViewIsRevenueLessCostLessTheInvoiceDiscountWithReturnsTakenOff()
        {
            TestData.NewDataFile();
            Sql("INSERT INTO KhachHang (Ma, Ten) VALUES (1, 'Anh Ba'), (2, 'Chị Tư')",
                "INSERT INTO users (id, name, group_users, password) VALUES ('nv1', 'Nguyễn Văn Một', 'Administrator', '1')",
                Ledger("05032024HD1", 20000, new DateTime(2024, 3, 5, 10, 0, 0), "admin", 1, Line(0, "Bút", 2, 5000, 3000) + "---->" + Line(0, "Vở", 1, 10000, 8000), "0", ""),
                Ledger("05032024HD2", 27000, new DateTime(2024, 3, 5, 11, 0, 0), "nv1", 2, Line(0, "Vở", 3, 10000, 8000), "1", "0#10#3,000#30,000"),
                Ledger("06032024HD1", 20000, new DateTime(2024, 3, 6, 9, 0, 0), "admin", 1, Line(1, "Bút", 4, 5000, 3000), "2", ""),
                Ledger("06032024HD2", 5000, new DateTime(2024, 3, 6, 15, 0, 0), "admin", 1, Line(0, "Bút", 1, 5000, 3000), "5", ""),
                Ledger("06032024PT1", 10000, new DateTime(2024, 3, 6, 16, 0, 0), "nv1", 2, "05032024HD2", "3", ""),
                Ledger("07032024BH1", 50000, new DateTime(2024, 3, 7, 8, 0, 0), "admin", 2, "Phí sửa chữa", "8", ""),
                Ledger("01042024HD1", 50000, new DateTime(2024, 4, 1), "nv1", 1, Line(0, "Bút", 10, 5000, 3000), "0", ""),
                Ledger("31122023HD1", 10000, new DateTime(2023, 12, 31, 23, 59, 59), "admin", 1, Line(0, "Vở", 1, 10000, 8000), "0", ""));
            DateTime from = new DateTime(2024, 3, 5), to = new DateTime(2024, 3, 7);
            Form1 main = LogIn("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblStatusOff"));
                TestData.Click(TestData.Find<Label>(main, "btnStat2"));
                TabControl views = TestData.Find<TabControl>(main, "tabProfit");

                Show(main, "fromDatePicker2", from);
                Show(main, "toDatePicker3", to);
                Press(main, "btnProfitProductView");
                Assert.Equal(new[] { "1|Phí sửa chữa|1||50000|0|50000", "2|Vở|4||40000|32000|8000", "3|Bút|5|1|25000|18000|7000",
                    "|||||Tổng tiền:|65,000", "|||||Giảm giá|3,000", "|||||Lợi nhuận:|62,000" }, Shown(main, "reportGrid2"));
                string page = Printed(() => Press(main, "btnProfitProductPrint"));
                Assert.Equal("LỢI NHUẬN THEO HÀNG HÓA", Param(page, "TenPhieu"));
                Assert.Equal("62,000", Param(page, "TongTien"));

                views.SelectedIndex = 1;
                Show(main, "typeFromPicker", from);
                Show(main, "typeToPicker", to);
                Press(main, "btnProfitCustomerView");
                Assert.Equal(new[] { "1|2|Chị Tư|77000|24000|53000", "2|1|Anh Ba|35000|26000|9000" }, Shown(main, "typeResultGrid"));
                Assert.Equal("62,000", Text(main, "typeTotalBox"));
                Assert.Equal(new[] { "LỢI NHUẬN THEO KHÁCH HÀNG", "62,000" }, Printed(main, "btnProfitCustomerPrint"));

                views.SelectedIndex = 2;
                Show(main, "fromPicker", from);
                Show(main, "toPicker", to);
                Press(main, "btnProfitStaffView");
                Assert.Equal(new[] { "1|admin|Quản trị|85000|26000|59000", "2|nv1|Nguyễn Văn Một|27000|24000|3000" }, Shown(main, "resultGrid"));
                Assert.Equal("62,000", Text(main, "totalBox"));
                Assert.Equal(new[] { "LỢI NHUẬN THEO NHÂN VIÊN", "62,000" }, Printed(main, "btnProfitStaffPrint"));

                views.SelectedIndex = 3;
                ComboBox period = TestData.Find<ComboBox>(main, "cb_thongkeCommand");
                period.SelectedIndex = 0;
                Show(main, "fromDatePicker6", new DateTime(2023, 1, 1));
                Show(main, "toDatePicker2", new DateTime(2024, 1, 1));
                Press(main, "btnProfitYearView");
                Assert.Equal(new[] { "2024|162000|80000|82000", "2023|10000|8000|2000" }, Shown(main, "reportGrid4"));
                Assert.Equal("84,000", Text(main, "totalTextBox"));
                Assert.Equal(new[] { "BÁO CÁO LỢI NHUẬN", "84,000" }, Printed(main, "btnProfitYearPrint"));
                period.SelectedIndex = 1;
                Show(main, "monthFromPicker", new DateTime(2024, 2, 1));
                Show(main, "monthToPicker", new DateTime(2024, 4, 1));
                Press(main, "btnProfitMonthView");
                Assert.Equal(new[] { "04/2024|50000|30000|20000", "03/2024|112000|50000|62000", "02/2024|0|0|0" }, Shown(main, "reportGrid4"));
                Assert.Equal("82,000", Text(main, "totalTextBox"));
                Assert.Equal(new[] { "BÁO CÁO LỢI NHUẬN", "82,000" }, Printed(main, "btnProfitMonthPrint"));
                period.SelectedIndex = 2;
                Show(main, "dtpk_thongke_tungay", from);
                Show(main, "dtpk_thongke_denngay", to);
                Press(main, "btnProfitDayView");
                string[] days = Shown(main, "dgv_thongke");
                Assert.Equal(new[] { "1|05/03/2024|05032024HD1", "2|05/03/2024|05032024HD2", "3|06/03/2024|06032024HD1", "4|06/03/2024|06032024HD2", "5|07/03/2024|07032024BH1" },
                    days.Where(r => r[0] != '|').Select(r => string.Join("|", r.Split('|').Take(3))));
                Assert.Contains("|||||||Khuyến mại : 10 % |3,000", days);
                Assert.Contains("|||||||Tiền đã trả Tổng|-2,000", days);
                Assert.Equal("62,000", Text(main, "lbl_thongke_tongtien"));
                Assert.Equal(new[] { "BÁO CÁO LỢI NHUẬN", "62,000" }, Printed(main, "btnProfitDayPrint"));
                Assert.Empty(stray);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void AFractionalQuantityOrFreeQuantityCountsInTheProductAndMonthlyProfit()
        {
            TestData.NewDataFile();
            Sql("INSERT INTO KhachHang (Ma, Ten) VALUES (1, 'Anh Ba')",
                Ledger("05032024HD1", 18000, new DateTime(2024, 3, 5, 10, 0, 0), "admin", 1, "0.5---->Vở---->Quyển---->2---->10,000---->8,000---->", "0", "0#10#2,000#20,000"),
                Ledger("02042024HD1", 5000, new DateTime(2024, 4, 2, 10, 0, 0), "admin", 1, "0---->Bút---->Cây---->1.5---->3,333---->2,000---->", "0", ""));
            Form1 main = LogIn("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblStatusOff"));
                TestData.Click(TestData.Find<Label>(main, "btnStat2"));
                Show(main, "fromDatePicker2", new DateTime(2024, 4, 2));
                Show(main, "toDatePicker3", new DateTime(2024, 4, 2));
                Press(main, "btnProfitProductView");
                Assert.Equal(new[] { "1|Bút|1.5|5000|3000|2000" }, Shown(main, "reportGrid2"));
                Show(main, "fromDatePicker2", new DateTime(2024, 3, 5));
                Show(main, "toDatePicker3", new DateTime(2024, 3, 5));
                Press(main, "btnProfitProductView");
                Assert.Equal("1|Vở|2|0.5|20000|20000|0", Shown(main, "reportGrid2")[0]);
                Assert.Equal("-2,000", Text(main, "totalTextBox5"));

                TestData.Find<TabControl>(main, "tabProfit").SelectedIndex = 3;
                TestData.Find<ComboBox>(main, "cb_thongkeCommand").SelectedIndex = 1;
                Show(main, "monthFromPicker", new DateTime(2024, 3, 1));
                Show(main, "monthToPicker", new DateTime(2024, 3, 1));
                Press(main, "btnProfitMonthView");
                Assert.Equal(new[] { "03/2024|18000|20000|-2000" }, Shown(main, "reportGrid4"));
                Assert.Empty(stray);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void IncomeAndExpenseAddSalesGoodsInAndCashEntriesByDayMonthAndYearForAllOrOneStaffMember()
        {
            TestData.NewDataFile();
            Sql("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 10, 3000)",
                "INSERT INTO KhachHang (Ten) VALUES ('Nguyễn Văn An')",
                "INSERT INTO KhachHang_NhapHang (Ten) VALUES ('Công ty Thiên Long')",
                "INSERT INTO users (id, name, group_users, password) VALUES ('nv1', 'Nguyễn Văn Một', 'Administrator', '1')");
            DateTime today = DateTime.Today;
            Form1 main = LogIn("admin", "admin");
            try
            {
                Sell(main, "Nguyễn Văn An", "Bút bi", "2");
                TestData.Click(TestData.Find<Label>(main, "lblImportTab"));
                TestData.Find<CheckBox>(main, "cbChucNang_NhapHang").Checked = true;
                ClickCell(TestData.Find<DataGridView>(main, "SearchGrid"), 0, "Công ty Thiên Long");
                ClickCell(TestData.Find<DataGridView>(main, "ItemGrid"), 0, "Bút bi");
                TestData.Find<TextBox>(main, "EmailTextBox").Text = "5";
                Press(main, "addImportButton");
                CheckOut(main, "btnImportCheckout");
                TestData.Click(TestData.Find<Label>(main, "lblExpenseTab"));
                foreach (string[] entry in new[] { new[] { "0", "100000", "Thu tiền thuê mặt bằng" }, new[] { "1", "40000", "Tiền điện" } })
                {
                    TestData.Answer<ThuChi>(form =>
                    {
                        TestData.Find<ComboBox>(form, "cboLoai").SelectedIndex = int.Parse(entry[0]);
                        TestData.Find<TextBox>(form, "txtSoTien").Text = entry[1];
                        TestData.Find<TextBox>(form, "txtNoiDung").Text = entry[2];
                        TestData.Find<Button>(form, "btnLuu").PerformClick();
                    });
                    Press(main, "btnCashAdd");
                }
                string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                Sql("INSERT INTO ThuChi (MaPhieu, SoTien, Ngay, ThoiGian, MaNV, NoiDung, Loai) VALUES ('T-PT1', 20000, '" + now + "', '" + now + "', 'nv1', 'Thu hộ', 0)");
                TestData.Click(TestData.Find<Label>(main, "lblStatusOff"));
                TestData.Click(TestData.Find<Label>(main, "lblPanelOn"));

                string sums = "|10000|-15000|120000|-40000|75000";
                Show(main, "fromDatePicker4", today);
                Show(main, "toDatePicker", today);
                Press(main, "btnRevenueDayView");
                Assert.Equal(new[] { today.ToString("dd/MM/yyyy") + sums }, Shown(main, "reportGrid"));
                Assert.Equal("75,000", Text(main, "totalTextBox3"));
                ComboBox mode = TestData.Find<ComboBox>(main, "cboMode");
                mode.SelectedIndex = 1;
                Show(main, "fromMonthPicker", today);
                Show(main, "toMonthPicker", today);
                Press(main, "btnRevenueMonthView");
                Assert.Equal(new[] { today.ToString("MM/yyyy") + sums }, Shown(main, "reportGrid"));
                mode.SelectedIndex = 2;
                Show(main, "fromYearPicker", today);
                Show(main, "toYearPicker", today);
                Press(main, "btnRevenueYearView");
                Assert.Equal(new[] { today.ToString("yyyy") + sums }, Shown(main, "reportGrid"));

                TestData.Find<ComboBox>(main, "filterComboBox").SelectedItem = "admin";
                Press(main, "btnRevenueYearView");
                Assert.Equal(new[] { today.ToString("yyyy") + "|10000|-15000|100000|-40000|55000" }, Shown(main, "reportGrid"));
                Assert.Equal("55,000", Text(main, "totalTextBox3"));
                Assert.Empty(stray);
            }
            finally
            {
                main.Close();
                Form1.bool_ManHinhThanhToan_BanHang = false;
                Form1.bool_ManHinhThanhToan_NhapHang = false;
            }
        }

        [Fact]
        public void TheReportGridsAndTheSalesListsExportToExcel()
        {
            TestData.NewDataFile();
            Sql("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 10, 3000)",
                "INSERT INTO KhachHang (Ten) VALUES ('Nguyễn Văn An')");
            Form1 main = LogIn("admin", "admin");
            try
            {
                Sell(main, "Nguyễn Văn An", "Bút bi", "2");
                TestData.Click(TestData.Find<Label>(main, "label11"));
                Press(main, "salesReportViewButton");
                string code = new Resources.OleDbDataAccessBase().ExecuteQuery("SELECT Ma FROM BangHoaDon WHERE Loai = '0'").Rows[0][0].ToString();
                Assert.Equal(new[] { "1," + DateTime.Today.ToString("dd/MM/yyyy") + ",admin," + code + ",Nguyễn Văn An,,,,,,,", ",,,,,Bút bi,Cây,2,\"5,000\",\"10,000\",,",
                    ",,,,,,,,,,,", ",,,,,,,,,,,", ",,,,,,,,Tổng tiền:,\"10,000\",,", ",,,,,,,,Đã thanh toán:,\"10,000\",,", ",,,,,,,,Công nợ:,0,," },
                    Exported(main, "salesReportExportButton").Skip(1));

                TestData.Click(TestData.Find<Label>(main, "label10"));
                Assert.Contains(",,,,,,,Công nợ:,,,", Exported(main, "salesDebtExportButton"));

                TestData.Click(TestData.Find<Label>(main, "lblStatusOff"));
                TestData.Click(TestData.Find<Label>(main, "btnStat1"));
                Press(main, "btnFirst");
                Assert.Equal(new[] { "STT,Mã khách hàng,Khách hàng,Doanh số", "1,1,Nguyễn Văn An,10000", ",,,", ",,Tổng tiền:,\"10,000\"" },
                    Exported(main, "btnStatsCustomerExcel"));
                Assert.Empty(stray);
            }
            finally
            {
                main.Close();
                Form1.bool_ManHinhThanhToan_BanHang = false;
            }
        }

        [Fact]
        public void AGroupWithoutTheSalesAndProfitStatisticsIsRefusedThemAndAnEmptyReportIsNeitherPrintedNorExported()
        {
            TestData.NewDataFile();
            Sql("INSERT INTO group_users (name, bool_ManHinh_BanHang, bool_ManHinh_BanHang_BanHang, bool_ManHinh_ThongKe, bool_ManHinh_ThongKe_DoanhThu) VALUES ('Kế toán', 1, 1, 1, 1)",
                "INSERT INTO users (id, name, group_users, password) VALUES ('kt1', 'Kế toán 1', 'Kế toán', '123')");
            Form1 main = LogIn("kt1", "123");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblStatusOff"));
                TabControl screens = TestData.Find<TabControl>(main, "tabSub");
                Func<string> refusal = AnswerMessage();
                TestData.Click(TestData.Find<Label>(main, "btnStat1"));
                Assert.Equal(Resources.StringPool.ReadString(67613) + Resources.StringPool.ReadString(2203), refusal());
                refusal = AnswerMessage();
                TestData.Click(TestData.Find<Label>(main, "btnStat2"));
                Assert.Equal("Bạn không thể truy cập.", refusal());
                Assert.Equal(0, screens.SelectedIndex);
                Assert.Empty(stray);
            }
            finally
            {
                main.Close();
            }

            main = LogIn("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblStatusOff"));
                TestData.Click(TestData.Find<Label>(main, "btnStat1"));
                TestData.Click(TestData.Find<Label>(main, "lblDetailOff"));
                TestData.Find<TextBox>(main, "txtProductCode").Text = "7";
                Func<string> message = AnswerMessage();
                Press(main, "btnStatsProductPrint");
                Assert.Equal(Resources.StringPool.ReadString(72527) + Resources.StringPool.ReadString(2203), message());
                TestData.Click(TestData.Find<Label>(main, "lblMenu2"));
                message = AnswerMessage();
                Press(main, "btnStatsStaffPrint");
                Assert.Equal(Resources.StringPool.ReadString(72041) + Resources.StringPool.ReadString(2203), message());
                message = AnswerMessage();
                Press(main, "btnStatsStaffExcel");
                Assert.Equal(Resources.StringPool.ReadString(72041) + Resources.StringPool.ReadString(2203), message());
                Assert.Empty(stray);
            }
            finally
            {
                main.Close();
            }
        }
    }
}
