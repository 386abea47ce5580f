using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Quanlybanhang;
using Xunit;

namespace Quanlybanhang.Tests
{
    // The debt list (DanhSachNoTien) with its notice (PhieuBaoNo), and a supplier's payment (NhapSoTienTra),
    // as the main window opens them.
    public class DebtFormTests
    {
        private static Resources.OleDbDataAccessBase Data()
        {
            return new Resources.OleDbDataAccessBase();
        }

        // A goods-in ledger row: 14 values in the schema's order (Ma, TongTien, Ngay, MaNV, STT, DaTra, MaKH,
        // ThoiGian, HangHoa, ThanhToan, GhiChu, Loai, TimKiem, ChietKhau).
        private static void AddImport(string ma, long tongTien, long daTra, string thoiGian, string loai)
        {
            Assert.True(Data().ExecuteUpdateWithCount("INSERT INTO BangHoaDon_NhapHang VALUES('" + ma + "'," + tongTien + ",'" + thoiGian.Substring(0, 10)
                + "','admin',1," + daTra + ",1,'" + thoiGian + "','0---->Thép---->cây---->10---->" + tongTien / 10 + "---->0---->0','','','" + loai + "','','')"));
        }

        private static void AddSupplier()
        {
            Assert.True(Data().ExecuteUpdateWithCount("INSERT INTO KhachHang_NhapHang (Ten, DienThoai, DiaChi, TenKhongDau) VALUES ('Công ty Minh Phát', '0236123456', '12 Lê Lợi', 'cong ty minh phat')"));
        }

        // A main-window menu item by its field name (menu items are not controls).
        private static ToolStripMenuItem MenuItem(Form1 main, string name)
        {
            return (ToolStripMenuItem)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(main);
        }

        private static string[] Column(DataTable table, int column)
        {
            return table.Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray();
        }

        // A sale on debt (Loai 1) of partner 1, made today at the hour, in the ledger of the suffix ("" or "_NhapHang").
        private static void AddSale(string ma, long tongTien, int hour, string suffix = "")
        {
            string thoiGian = DateTime.Today.AddHours(hour).ToString("yyyy-MM-dd HH:mm:ss");
            Assert.True(Data().ExecuteUpdateWithCount("INSERT INTO BangHoaDon" + suffix + " VALUES('" + ma + "'," + tongTien + ",'" + thoiGian.Substring(0, 10)
                + "','admin',1,0,1,'" + thoiGian + "','0---->Bút bi---->Cây---->" + tongTien / 1000 + "---->1,000---->0---->','','','1','','')"));
        }

        // The receipt code ThanhToan gives (year, HC/, the month's highest STT + 1).
        private static string ReceiptCode(string kind, int number)
        {
            return DateTime.Now.ToString("yy") + kind + number;
        }

        private static void AddCustomer()
        {
            Assert.True(Data().ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai) VALUES ('Nguyễn Văn An', '0901234567')"));
        }

        // A user's click on the grid row whose cell holds the value (selects the row and raises CellClick).
        private static void ClickRow(DataGridView grid, int column, string value)
        {
            DataGridViewRow row = Select(grid, column, value);
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row.Index) });
        }

        // Makes the first row whose cell holds the value the current row.
        private static DataGridViewRow Select(DataGridView grid, int column, string value)
        {
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (r.Cells[column].Value ?? "").ToString() == value);
            grid.CurrentCell = row.Cells[0];
            return row;
        }

        // The customer-debt screen of the sales tab, listing customer 1's invoices (Enter in its search box).
        private static DataGridView OpenCustomerDebts(Form1 main)
        {
            TestData.Click(TestData.Find<Label>(main, "label10"));
            TestData.Find<TextBox>(main, "amountTextBox").Text = "1";
            TestData.Key(TestData.Find<TextBox>(main, "searchBox"), Keys.Return);
            return TestData.Find<DataGridView>(main, "orderGrid");
        }

        // Once the window's save dialog (Mono's own file dialog) is open, types the file and clicks its Save button.
        private static void AnswerSaveDialog(Form owner, string field, string file)
        {
            FileDialog dialog = (FileDialog)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
            TestData.AnswerFileDialog(dialog, file);
        }

        // Answers the next message and keeps its text.
        private static void AnswerMessage(string[] texts, int index)
        {
            TestData.Answer<ThongBao>(dialog =>
            {
                texts[index] = dialog.Controls["lblNoiDung"].Text;
                TestData.Find<Button>(dialog, "btnDongY").PerformClick();
            });
        }

        [Fact]
        public void TheDebtListOfTheSupplierDebtScreenShowsWhoOwesPrintsTheirNoticeAndExportsIt()
        {
            TestData.NewDataFile();
            AddSupplier();
            AddImport("01032024NH1", 500000, 0, "2024-03-01 09:00:00", "1");
            AddImport("02032024NH1", 300000, 100000, "2024-03-02 10:00:00", "2");
            AddImport("03032024NH1", 200000, 200000, "2024-03-03 11:00:00", "0");
            string file = Path.Combine(Path.GetTempPath(), "qlbh-no-" + Guid.NewGuid().ToString("N") + ".xls");
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblImportTab"));
                TestData.Click(TestData.Find<Label>(main, "label17"));
                string[] listed = null;
                string total = null;
                DataTable partners = null, invoices = null;
                string report = null, printMessage = null;
                TestData.Answer<DanhSachNoTien>(list =>
                {
                    DataGridView grid = TestData.Find<DataGridView>(list, "dgvDanhSach");
                    listed = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value + "|" + r.Cells[2].Value + "|" + r.Cells[3].Value).ToArray();
                    total = TestData.Find<TextBox>(list, "txtdata").Text;
                    TestData.Answer<PhieuBaoNo>(notice =>
                    {
                        LocalReport shown = TestData.Find<ReportViewer>(notice, "reportViewer").LocalReport;
                        partners = (DataTable)shown.DataSources.Single(d => d.Name == "DanhSachNo").Value;
                        invoices = (DataTable)shown.DataSources.Single(d => d.Name == "ChiTietNo").Value;
                        report = shown.ToString();
                        if (PrinterSettings.InstalledPrinters.Count == 0)
                        {
                            TestData.Answer<ThongBao>(dialog =>
                            {
                                printMessage = dialog.Controls["lblNoiDung"].Text;
                                TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                            });
                            TestData.Find<Button>(notice, "btnIn").PerformClick();
                        }
                        notice.Close();
                    });
                    TestData.Find<Button>(list, "btnInPhieu").PerformClick();
                    AnswerSaveDialog(list, "saveFileDialog1", file);
                    try
                    {
                        TestData.Find<Button>(list, "btnExcell").PerformClick();
                    }
                    catch (ArgumentException)
                    {
                        // ExcelReport.ReleaseComObjects on the stand-in's objects, once the file is written.
                    }
                    list.Close();
                });
                TestData.Find<Button>(main, "salesDebtListButton").PerformClick();

                // Form1 opens the list with (true): the goods-in ledger, so the partner is a supplier.
                Assert.Equal(new[] { "1|Công ty Minh Phát|700,000" }, listed);
                Assert.Equal("700,000", total);
                Assert.Equal(new object[] { "1", "Công ty Minh Phát", "0236123456", "12 Lê Lợi", "700,000" }, partners.Rows.Cast<DataRow>().Single().ItemArray);
                Assert.Equal(new[] { "01032024NH1", "02032024NH1" }, Column(invoices, 2));
                Assert.Equal(new[] { "01/03/2024", "02/03/2024" }, Column(invoices, 3));
                Assert.Equal(new[] { "500,000", "200,000" }, Column(invoices, 6));
                Assert.Contains("TieuDe: " + Form1.static_PhieuNo, report);
                Assert.Contains("TongNo: 700,000", report);
                if (PrinterSettings.InstalledPrinters.Count == 0)
                {
                    Assert.Equal("Không in được, hãy kiểm tra máy in!", printMessage);
                }
                Assert.Equal(new[] { "STT,Mã số,Tên,Số tiền", "1,1,Công ty Minh Phát,700000" }, File.ReadAllLines(file));
            }
            finally
            {
                main.Close();
                File.Delete(file);
            }
        }

        [Fact]
        public void TheViewButtonListsTheInvoicesOfTheTypedCustomer()
        {
            TestData.NewDataFile();
            AddCustomer();
            AddSale("HD1", 500000, 9);
            AddSale("HD2", 300000, 10);
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            List<string> messages = new List<string>();
            Timer answers = JournalTests.AnswerYes(messages);
            try
            {
                TestData.Click(TestData.Find<Label>(main, "label10"));
                TestData.Find<TextBox>(main, "amountTextBox").Text = "1";
                TestData.Find<Button>(main, "salesDebtViewButton").PerformClick();
                Assert.Empty(messages);
                Assert.Equal(new[] { "HD2", "HD1" }, TestData.Find<DataGridView>(main, "orderGrid").Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[4].Value)).Where(v => v != "").ToArray());
            }
            finally
            {
                answers.Dispose();
                main.Close();
            }
        }

        [Fact]
        public void ASuppliersPaymentSettlesItsOldestInvoicesFirstAndLowersItsDebt()
        {
            TestData.NewDataFile();
            AddSupplier();
            AddImport("01032024NH1", 300000, 0, "2024-03-01 09:00:00", "1");
            AddImport("02032024NH1", 500000, 0, "2024-03-02 10:00:00", "1");
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblImportTab"));
                TestData.Click(TestData.Find<Label>(main, "labelImportListActive"));
                DataGridView suppliers = TestData.Find<DataGridView>(main, "ThirdCheckGrid");
                suppliers.CurrentCell = suppliers.Rows[0].Cells[1];
                string shownName = null, shownDebt = null, typed = null, afterFailure = null;
                string[] refusals = new string[3];
                TestData.Answer<NhapSoTienTra>(form =>
                {
                    shownName = TestData.Find<TextBox>(form, "txtTen").Text;
                    shownDebt = TestData.Find<TextBox>(form, "txtConNo").Text;
                    TextBox amount = TestData.Find<TextBox>(form, "txtSoTien");
                    Button save = TestData.Find<Button>(form, "btnLuu");
                    TestData.Answer<ThongBao>(dialog =>
                    {
                        refusals[0] = dialog.Controls["lblNoiDung"].Text;
                        TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                    });
                    save.PerformClick();
                    amount.Text = "900000";
                    TestData.Answer<ThongBao>(dialog =>
                    {
                        refusals[1] = dialog.Controls["lblNoiDung"].Text;
                        TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                    });
                    save.PerformClick();
                    amount.Text = "400000";
                    typed = amount.Text;
                    // A write that fails at the second invoice leaves nothing of the payment.
                    Assert.True(Data().ExecuteUpdateWithCount("CREATE TRIGGER Loi BEFORE UPDATE OF DaTra ON BangHoaDon_NhapHang WHEN OLD.Ma = '02032024NH1' BEGIN SELECT RAISE(ABORT, 'Loi'); END"));
                    TestData.Answer<ThongBao>(dialog =>
                    {
                        refusals[2] = dialog.Controls["lblNoiDung"].Text;
                        TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                    });
                    save.PerformClick();
                    afterFailure = Data().ExecuteQuery("SELECT COUNT(*) || ' ' || SUM(DaTra) FROM BangHoaDon_NhapHang").Rows[0][0].ToString();
                    Assert.True(Data().ExecuteUpdateWithCount("DROP TRIGGER Loi"));
                    save.PerformClick();
                });
                MenuItem(main, "mnuSupplierPay").PerformClick();

                Assert.Equal("Công ty Minh Phát", shownName);
                Assert.Equal("800,000", shownDebt);
                Assert.Equal(new[] { "Chưa nhập số tiền!", "Số tiền trả lớn hơn số tiền còn nợ (800,000)!", "Lỗi ghi dữ liệu!" }, refusals);
                Assert.Equal("2 0", afterFailure);
                Assert.Equal("400,000", typed);
                Assert.Equal(400000L, Data().ExecuteQuery("SELECT SUM(TongTien) - SUM(DaTra) FROM BangHoaDon_NhapHang WHERE MaKH = 1").Rows[0][0]);

                DataTable receipts = Data().ExecuteQuery("SELECT Ma, TongTien, DaTra, MaKH, HangHoa, MaNV FROM BangHoaDon_NhapHang WHERE Loai = '3' ORDER BY STT");
                string code = DateTime.Now.ToString("ddMMyyyy") + "PC";
                Assert.Equal(new object[] { code + "1", 300000L, 300000L, 1L, "01032024NH1", "admin" }, receipts.Rows[0].ItemArray);
                Assert.Equal(new object[] { code + "2", 100000L, 100000L, 1L, "02032024NH1", "admin" }, receipts.Rows[1].ItemArray);
                Assert.Equal(2, receipts.Rows.Count);

                DataTable paid = Data().ExecuteQuery("SELECT DaTra, Loai, ThanhToan FROM BangHoaDon_NhapHang WHERE Loai <> '3' ORDER BY ThoiGian");
                Assert.Equal(new object[] { 300000L, "2" }, paid.Rows[0].ItemArray.Take(2).ToArray());
                Assert.Equal(new object[] { 100000L, "2" }, paid.Rows[1].ItemArray.Take(2).ToArray());
                string[] history = paid.Rows[0][2].ToString().Split(new[] { "---->" }, StringSplitOptions.None);
                Assert.Equal(new[] { "300,000", "admin", "Quản trị", code + "1", "" }, history.Skip(1).ToArray());
                Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), history[0]);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void TheSupplierMenuShowsTheNoticeOfASupplierWhoOwesAndRefusesOneWhoDoesNot()
        {
            TestData.NewDataFile();
            AddSupplier();
            Assert.True(Data().ExecuteUpdateWithCount("INSERT INTO KhachHang_NhapHang (Ten, TenKhongDau) VALUES ('Cửa hàng Bình An', 'cua hang binh an')"));
            AddImport("01032024NH1", 500000, 100000, "2024-03-01 09:00:00", "2");
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblImportTab"));
                TestData.Click(TestData.Find<Label>(main, "labelImportListActive"));
                DataGridView suppliers = TestData.Find<DataGridView>(main, "ThirdCheckGrid");
                string[] messages = new string[1];
                AnswerMessage(messages, 0);
                Select(suppliers, 2, "Cửa hàng Bình An");
                MenuItem(main, "mnuSupplierDebtNote").PerformClick();
                Assert.Equal("Phiếu báo nợ đã được xóa.", messages[0]);

                object[] partner = null;
                TestData.Answer<PhieuBaoNo>(notice =>
                {
                    DataTable partners = (DataTable)TestData.Find<ReportViewer>(notice, "reportViewer").LocalReport.DataSources.Single(d => d.Name == "DanhSachNo").Value;
                    partner = partners.Rows.Cast<DataRow>().Single().ItemArray;
                    notice.Close();
                });
                Select(suppliers, 2, "Công ty Minh Phát");
                MenuItem(main, "mnuSupplierDebtNote").PerformClick();
                Assert.Equal(new object[] { "00001", "Công ty Minh Phát", "0236123456", "12 Lê Lợi", "400,000" }, partner);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ACustomersPaymentForOneCheckedInvoiceLowersItsDebtWritesTheReceiptAndShowsTheChange()
        {
            TestData.NewDataFile();
            AddCustomer();
            AddSale("HD1", 500000, 9);
            AddSale("HD2", 300000, 10);
            // An invoice code and a cashier's name with an apostrophe.
            Assert.True(Data().ExecuteUpdateWithCount("UPDATE BangHoaDon SET Ma = 'HD''1' WHERE Ma = 'HD1'"));
            Assert.True(Data().ExecuteUpdateWithCount("UPDATE users SET name = 'Quản trị O''Hara' WHERE id = 'admin'"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                DataGridView invoices = OpenCustomerDebts(main);
                TextBox total = TestData.Find<TextBox>(main, "amountBox");
                Assert.Equal("800,000", total.Text);
                ClickRow(invoices, 13, "HD'1");
                Assert.Equal("300,000", total.Text);
                ClickRow(invoices, 13, "HD'1");
                ClickRow(invoices, 13, "HD2");
                Assert.Equal("500,000", total.Text);

                string shownTotal = null, shownChange = null, changeLabel = null;
                string[] messages = new string[1];
                TestData.Answer<ThanhToan>(pay =>
                {
                    shownTotal = TestData.Find<TextBox>(pay, "TotalTextBox").Text;
                    TextBox paid = TestData.Find<TextBox>(pay, "textBoxPhone");
                    paid.Text = "600000";
                    TestData.Key(paid, Keys.Return);
                    shownChange = TestData.Find<TextBox>(pay, "textBoxCustomerCode").Text;
                    changeLabel = TestData.Find<Label>(pay, "labelDate").Text;
                    AnswerMessage(messages, 0);
                    TestData.Find<Button>(pay, "btnPay").PerformClick();
                });
                TestData.Find<Button>(main, "salesDebtPayButton").PerformClick();

                Assert.Equal("500,000", shownTotal);
                Assert.Equal("100,000", shownChange);
                Assert.Equal("Tiền trả lại: ", changeLabel);
                Assert.Equal("Đã lưu!" + Environment.NewLine + "Tiền thừa trả khách: 100,000", messages[0]);
                DataTable paidInvoice = Data().ExecuteQuery("SELECT DaTra, Loai, ThanhToan FROM BangHoaDon WHERE Ma = 'HD''1'");
                Assert.Equal(new object[] { 500000L, "2" }, paidInvoice.Rows[0].ItemArray.Take(2).ToArray());
                string code = ReceiptCode("HC/", 2);
                Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy") + "---->500,000---->admin---->Quản trị O'Hara---->" + code + "---->", paidInvoice.Rows[0][2]);
                DataTable receipt = Data().ExecuteQuery("SELECT Ma, TongTien, DaTra, MaKH, HangHoa, MaNV FROM BangHoaDon WHERE Loai = '3'");
                Assert.Equal(new object[] { code, 500000L, 500000L, 1L, "HD'1", "admin" }, receipt.Rows.Cast<DataRow>().Single().ItemArray);
                Assert.Equal("300,000", total.Text);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void APartialPaymentIsConfirmedAndKeptAndTheNextPaymentSettlesTheRest()
        {
            TestData.NewDataFile();
            AddCustomer();
            AddSale("HD1", 500000, 9);
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                DataGridView invoices = OpenCustomerDebts(main);
                string[] messages = new string[4];
                string shownRest = null, restLabel = null;
                TestData.Answer<ThanhToan>(pay =>
                {
                    TextBox paid = TestData.Find<TextBox>(pay, "textBoxPhone");
                    paid.Text = "";
                    AnswerMessage(messages, 0);
                    TestData.Find<Button>(pay, "btnPay").PerformClick();
                    paid.Text = "200000";
                    TestData.Key(paid, Keys.Return);
                    shownRest = TestData.Find<TextBox>(pay, "textBoxCustomerCode").Text;
                    restLabel = TestData.Find<Label>(pay, "labelDate").Text;
                    TestData.Answer<ThongBao>(question =>
                    {
                        messages[1] = question.Controls["lblNoiDung"].Text;
                        AnswerMessage(messages, 2);
                        TestData.Find<Button>(question, "btnDongY").PerformClick();
                    });
                    TestData.Find<Button>(pay, "btnPay").PerformClick();
                });
                Select(invoices, 13, "HD1");
                MenuItem(main, "salesDebtPayItem").PerformClick();

                Assert.Equal("Chưa nhập số tiền!", messages[0]);
                Assert.Equal("-300,000", shownRest);
                Assert.Equal("Còn thiếu: ", restLabel);
                Assert.Equal(new[] { "Bạn có chắc chắn muốn lưu phiếu thanh toán không?", "Đã lưu!" }, messages.Skip(1).Take(2).ToArray());
                Assert.Equal("300,000", TestData.Find<TextBox>(main, "amountBox").Text);

                // The invoice is now paid in part: the form's other panel (SavePayment) shows its payments and takes the rest.
                string[] shown = null, history = null;
                TestData.Answer<ThanhToan>(pay =>
                {
                    shown = new[] { "PaidTextBox", "SubtotalTextBox", "textBoxAmountPaid" }.Select(n => TestData.Find<TextBox>(pay, n).Text).ToArray();
                    history = TestData.Find<DataGridView>(pay, "BillGrid").Rows[0].Cells.Cast<DataGridViewCell>().Skip(1).Select(c => c.Value.ToString()).ToArray();
                    AnswerMessage(messages, 3);
                    TestData.Find<Button>(pay, "btnPrint").PerformClick();
                });
                Select(invoices, 13, "HD1");
                MenuItem(main, "salesDebtPayItem").PerformClick();

                string first = ReceiptCode("HC/", 2), second = ReceiptCode("HC/", 3), day = DateTime.Now.ToString("dd/MM/yyyy");
                Assert.Equal(new[] { "500,000", "200,000", "300,000" }, shown);
                Assert.Equal(new[] { "200,000", "admin", "Quản trị", first }, history);
                Assert.Equal("Đã lưu!", messages[3]);
                DataTable invoice = Data().ExecuteQuery("SELECT DaTra, ThanhToan FROM BangHoaDon WHERE Ma = 'HD1'");
                Assert.Equal(500000L, invoice.Rows[0][0]);
                Assert.Equal(day + "---->300,000---->admin---->Quản trị---->" + second + "---->" + day + "---->200,000---->admin---->Quản trị---->" + first + "---->", invoice.Rows[0][1]);
                DataTable receipts = Data().ExecuteQuery("SELECT Ma, TongTien, HangHoa FROM BangHoaDon WHERE Loai = '3' ORDER BY STT");
                Assert.Equal(new[] { first + "|200000|HD1", second + "|300000|HD1" }, receipts.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray());
                Assert.Equal("0", TestData.Find<TextBox>(main, "amountBox").Text);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void PayingSeveralCheckedInvoicesAtOnceSettlesEach()
        {
            TestData.NewDataFile();
            AddCustomer();
            AddSale("HD1", 500000, 9);
            AddSale("HD2", 300000, 10);
            Assert.True(Data().ExecuteUpdateWithCount("UPDATE users SET name = 'Quản trị O''Hara' WHERE id = 'admin'"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                OpenCustomerDebts(main);
                string[] lines = null, messages = new string[1];
                string shownTotal = null, customer = null;
                TestData.Answer<ThanhToan>(pay =>
                {
                    lines = TestData.Find<DataGridView>(pay, "ProductGrid").Rows.Cast<DataGridViewRow>()
                        .Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Skip(1).Select(c => c.Value))).ToArray();
                    shownTotal = TestData.Find<TextBox>(pay, "textBoxPhone").Text;
                    customer = TestData.Find<Label>(pay, "labelDiscount").Text;
                    AnswerMessage(messages, 0);
                    TestData.Find<Button>(pay, "btnPay").PerformClick();
                });
                TestData.Find<Button>(main, "salesDebtPayButton").PerformClick();

                Assert.Equal(new[] { "HD2|300,000|0|300,000", "HD1|500,000|0|500,000" }, lines);
                Assert.Equal("800,000", shownTotal);
                Assert.Equal("Nguyễn Văn An", customer);
                Assert.Equal("Đã lưu!", messages[0]);
                DataTable invoices = Data().ExecuteQuery("SELECT Ma, TongTien - DaTra, Loai FROM BangHoaDon WHERE Ma LIKE 'HD_' ORDER BY Ma");
                Assert.Equal(new[] { "HD1|0|2", "HD2|0|2" }, invoices.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray());
                string summary = DateTime.Now.ToString("yy") + "^TK^P^2", receipt = ReceiptCode("HC/", 2);
                DataTable paid = Data().ExecuteQuery("SELECT Ma, TongTien, DaTra, Loai, HangHoa FROM BangHoaDon WHERE Loai IN ('3', '4') ORDER BY Loai DESC");
                Assert.Equal(new object[] { summary, 800000L, 800000L, "4" }, paid.Rows[0].ItemArray.Take(4).ToArray());
                Assert.Contains("---->HD1---->500,000---->0---->500,000", paid.Rows[0][4].ToString());
                Assert.Equal(new object[] { receipt, 800000L, 800000L, "3", summary }, paid.Rows[1].ItemArray);
                Assert.Equal("0", TestData.Find<TextBox>(main, "amountBox").Text);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ASupplierInvoiceIsPaidFromTheGoodsInListAndTheRestFromTheSupplierDebtScreen()
        {
            TestData.NewDataFile();
            AddSupplier();
            AddSale("NH1", 500000, 9, "_NhapHang");
            AddSale("NH2", 300000, 10, "_NhapHang");
            AddSale("NH3", 100000, 11, "_NhapHang");
            Assert.True(Data().ExecuteUpdateWithCount("UPDATE BangHoaDon_NhapHang SET DaTra = TongTien, Loai = '5' WHERE Ma = 'NH3'"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblImportTab"));
                TestData.Click(TestData.Find<Label>(main, "labelImportSupplierActive"));
                TestData.Find<Button>(main, "btnImportReportView").PerformClick();
                DataGridView list = TestData.Find<DataGridView>(main, "ImportOrdersGrid");
                Func<string> totals = () => string.Join("|", new[] { "creditTextBox", "amountPaidBox", "balanceTextBox" }.Select(n => TestData.Find<TextBox>(main, n).Text));
                Assert.Equal("700,000|800,000|-100,000", totals());
                Label checkAll = TestData.Find<Label>(main, "checkboxLabel");
                TestData.Click(checkAll);
                Assert.Equal("0|0|0", totals());
                TestData.Click(checkAll);
                Assert.Equal("700,000|800,000|-100,000", totals());

                string[] messages = new string[3];
                string supplier = null;
                TestData.Answer<ThanhToan>(pay =>
                {
                    supplier = TestData.Find<Label>(pay, "labelDiscount").Text;
                    TextBox paid = TestData.Find<TextBox>(pay, "textBoxPhone");
                    paid.Text = "200000";
                    TestData.Key(paid, Keys.Return);
                    TestData.Answer<ThongBao>(question =>
                    {
                        AnswerMessage(messages, 0);
                        TestData.Find<Button>(question, "btnDongY").PerformClick();
                    });
                    TestData.Find<Button>(pay, "btnPay").PerformClick();
                });
                Select(list, 14, "NH1");
                MenuItem(main, "miImportOrderPay").PerformClick();
                Assert.Equal("Công ty Minh Phát", supplier);
                Assert.Equal("Đã lưu!", messages[0]);
                Assert.Equal("600,000", TestData.Find<TextBox>(main, "amountPaidBox").Text);

                TestData.Click(TestData.Find<Label>(main, "label17"));
                TestData.Find<TextBox>(main, "customerTextBox").Text = "1";
                TestData.Key(TestData.Find<TextBox>(main, "secondarySearchBox"), Keys.Return);
                TestData.Answer<ThanhToan>(pay =>
                {
                    TestData.Find<TextBox>(pay, "textBoxAmountPaid").Text = "400000";
                    TestData.Key(TestData.Find<TextBox>(pay, "textBoxAmountPaid"), Keys.Return);
                    AnswerMessage(messages, 1);
                    TestData.Find<Button>(pay, "btnPrint").PerformClick();
                });
                Select(TestData.Find<DataGridView>(main, "ImportDetailGrid"), 13, "NH1");
                TestData.Find<Button>(main, "btnImportDebtPay").PerformClick();

                Assert.Equal("Đã lưu!" + Environment.NewLine + "Tiền thừa trả khách: 100,000", messages[1]);
                Assert.Equal(500000L, Data().ExecuteQuery("SELECT DaTra FROM BangHoaDon_NhapHang WHERE Ma = 'NH1'").Rows[0][0]);
                DataTable receipts = Data().ExecuteQuery("SELECT Ma, TongTien, HangHoa FROM BangHoaDon_NhapHang WHERE Loai = '3' ORDER BY STT");
                Assert.Equal(new[] { ReceiptCode("HC/KV/", 2) + "|200000|NH1", ReceiptCode("HC/KV/", 3) + "|300000|NH1" },
                    receipts.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray());
                Assert.Equal(0L, Data().ExecuteQuery("SELECT COUNT(*) FROM BangHoaDon").Rows[0][0]);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void TheInvoiceListPaysAnOwedInvoiceAndRefusesAPaidOneAndAGroupWithoutTheDebtPermission()
        {
            TestData.NewDataFile();
            AddCustomer();
            AddSale("HD1", 500000, 9);
            Assert.True(Data().ExecuteUpdateWithCount("UPDATE BangHoaDon SET DaTra = TongTien, Loai = '0'"));
            AddSale("HD2", 300000, 10);
            Assert.True(Data().ExecuteUpdateWithCount("INSERT INTO group_users (name, bool_ManHinh_BanHang, bool_ManHinh_BanHang_BanHang, bool_ManHinh_BanHang_CongNo) VALUES ('Bán hàng', 1, 1, 1)"));
            Assert.True(Data().ExecuteUpdateWithCount("INSERT INTO users (id, name, group_users, password) VALUES ('nv1', 'Nhân viên 1', 'Bán hàng', '123')"));
            string edition = Form1.str_quanlybanhang;
            string[] messages = new string[2];
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                Form1.str_quanlybanhang = "0";
                TestData.Click(TestData.Find<Label>(main, "label11"));
                TestData.Find<Button>(main, "salesReportViewButton").PerformClick();
                DataGridView invoices = TestData.Find<DataGridView>(main, "SalesDetailGrid");
                AnswerMessage(messages, 0);
                Select(invoices, 14, "HD1");
                MenuItem(main, "salesReportPayItem").PerformClick();
                string total = null, saved = null;
                TestData.Answer<ThanhToan>(pay =>
                {
                    total = TestData.Find<TextBox>(pay, "TotalTextBox").Text;
                    TextBox paid = TestData.Find<TextBox>(pay, "textBoxPhone");
                    paid.Text = "300000";
                    TestData.Key(paid, Keys.Return);
                    TestData.Answer<ThongBao>(dialog =>
                    {
                        saved = dialog.Controls["lblNoiDung"].Text;
                        TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                    });
                    TestData.Find<Button>(pay, "btnPay").PerformClick();
                });
                Select(invoices, 14, "HD2");
                MenuItem(main, "salesReportPayItem").PerformClick();
                Assert.Equal("Hóa đơn này đã được thanh toán đủ!", messages[0]);
                Assert.Equal("300,000", total);
                Assert.Equal("Đã lưu!", saved);
                Assert.Equal(new object[] { 300000L, "2" }, Data().ExecuteQuery("SELECT DaTra, Loai FROM BangHoaDon WHERE Ma = 'HD2'").Rows[0].ItemArray);
                Assert.Equal(1L, Data().ExecuteQuery("SELECT COUNT(*) FROM BangHoaDon WHERE Loai = '3'").Rows[0][0]);
            }
            finally
            {
                main.Close();
                Form1.str_quanlybanhang = edition;
            }

            main = MainWindowTests.LogInAndOpen("nv1", "123");
            try
            {
                DataGridView invoices = OpenCustomerDebts(main);
                AnswerMessage(messages, 1);
                Select(invoices, 13, "HD2");
                MenuItem(main, "salesDebtPayItem").PerformClick();
                Assert.Equal("Bạn không có quyền sử dụng chức năng này!", messages[1]);
            }
            finally
            {
                main.Close();
            }
        }
    }
}
