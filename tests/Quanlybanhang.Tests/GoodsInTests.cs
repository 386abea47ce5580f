using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Quanlybanhang;
using Xunit;

namespace Quanlybanhang.Tests
{
    // Goods-in from the main window: receiving goods, the goods-in list, editing, deleting, returns and quotations.
    public class GoodsInTests
    {
        private static Resources.OleDbDataAccessBase Data
        {
            get { return new Resources.OleDbDataAccessBase(); }
        }

        private static object Value(string sql)
        {
            DataTable rows = Data.ExecuteQuery(sql);
            return rows.Rows.Count == 0 ? null : rows.Rows[0][0];
        }

        // A user's click on a grid cell (selects the row and raises CellClick).
        private static void ClickCell(DataGridView grid, int column, string value)
        {
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (r.Cells[column].Value ?? "").ToString() == value);
            grid.CurrentCell = row.Cells[column];
            row.Selected = true;
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row.Index) });
        }

        // A user's event on a control that has no public trigger (Leave).
        private static void Raise(Control control, string method)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(EventArgs) }, null).Invoke(control, new object[] { EventArgs.Empty });
        }

        private static ToolStripMenuItem MenuItem(Form1 main, string name)
        {
            return (ToolStripMenuItem)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(main);
        }

        // Answers the next message with Yes (or No / OK) and keeps its text.
        private static void Reply(string[] text, int index, bool yes)
        {
            TestData.Answer<ThongBao>(dialog =>
            {
                text[index] = dialog.Controls["lblNoiDung"].Text;
                TestData.Find<Button>(dialog, yes ? "btnDongY" : "btnHuy").PerformClick();
            });
        }

        // Lets the program open the Print window and returns what its report viewer shows.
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

        private static string Param(string page, string name)
        {
            return page.Split('\n').First(l => l.StartsWith(name + ": ")).Substring(name.Length + 2);
        }

        // The report's data rows, cells joined by tabs, without the blank filler rows.
        private static string[] Rows(string page)
        {
            return page.Split('\n').SkipWhile(l => !l.StartsWith("STT\t")).Skip(1).TakeWhile(l => l != "").Where(l => l.Trim('\t', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9') != "").ToArray();
        }

        // Two products and a supplier, then the admin's main window on the goods-in screen.
        private static Form1 OpenGoodsIn()
        {
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 10, 3000)"));
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Thước kẻ', 'Cái', 8000, 4, 6000)"));
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO KhachHang_NhapHang (Ten, DienThoai, TenKhongDau) VALUES ('Công ty Thiên Long', '0281234567', 'cong ty thien long')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            TestData.Click(TestData.Find<Label>(main, "lblImportTab"));
            return main;
        }

        // Picks a product, types the quantity (and the promotion when given) and adds it to the slip.
        private static void AddLine(Form1 main, string product, string quantity, string promotion)
        {
            ClickCell(TestData.Find<DataGridView>(main, "ItemGrid"), 0, product);
            TestData.Find<TextBox>(main, "EmailTextBox").Text = quantity;
            if (promotion != null)
            {
                TestData.Find<TextBox>(main, "NoteTextBox").Text = promotion;
            }
            TestData.Find<Button>(main, "addImportButton").PerformClick();
        }

        // Receives 5 'Bút bi' and 2 'Thước kẻ' (27,000) from the supplier, paid in cash (0) or on debt (1).
        private static void Receive(Form1 main, int payment)
        {
            ClickCell(TestData.Find<DataGridView>(main, "SearchGrid"), 0, "Công ty Thiên Long");
            AddLine(main, "Bút bi", "5", null);
            AddLine(main, "Thước kẻ", "2", null);
            TestData.Find<ComboBox>(main, "comboBox05").SelectedIndex = payment;
            Reply(new string[1], 0, false);
            TestData.Find<Button>(main, "btnImportCheckout").PerformClick();
        }

        // Opens the goods-in list and shows today's slips.
        private static DataGridView ShowList(Form1 main)
        {
            TestData.Click(TestData.Find<Label>(main, "labelImportSupplierActive"));
            TestData.Find<Button>(main, "btnImportReportView").PerformClick();
            return TestData.Find<DataGridView>(main, "ImportOrdersGrid");
        }

        private static void SelectSlip(DataGridView list, string code)
        {
            list.CurrentCell = list.Rows.Cast<DataGridViewRow>().First(r => (r.Cells[4].Value ?? "").ToString() == code).Cells[2];
        }

        private static long Debt()
        {
            return Convert.ToInt64(Value("SELECT SUM(TongTien - DaTra) FROM BangHoaDon_NhapHang WHERE MaKH = 1"));
        }

        [Fact]
        public void GoodsReceivedOnDebtWithPromotionAndDiscountRaiseTheStockAndShowInTheListAndTheSuppliersDebt()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Thước kẻ ''nhựa''', 'Cái', 8000, 4, 6000)"));
            Form1 main = OpenGoodsIn();
            try
            {
                TestData.Click(TestData.Find<CheckBox>(main, "cb_ChietKhau_NhapHang"));
                TestData.Find<CheckBox>(main, "checkBox_KhuyenMai_NhapHang").Checked = true;
                TestData.Find<CheckBox>(main, "cb_ChinhSuaDonGia_NhapHang").Checked = true;
                ClickCell(TestData.Find<DataGridView>(main, "SearchGrid"), 0, "Công ty Thiên Long");
                TextBox price = TestData.Find<TextBox>(main, "CustomerNameTextBox");
                ClickCell(TestData.Find<DataGridView>(main, "ItemGrid"), 0, "Bút bi");
                Assert.Equal("3,000", price.Text);
                price.Text = "3500";
                TestData.Find<TextBox>(main, "EmailTextBox").Text = "5";
                TestData.Find<TextBox>(main, "NoteTextBox").Text = "1";
                TestData.Find<Button>(main, "addImportButton").PerformClick();
                AddLine(main, "Thước kẻ 'nhựa'", "2", null);
                ComboBox rate = TestData.Find<ComboBox>(main, "SupplierComboBox");
                rate.Text = "10";
                Raise(rate, "OnLeave");
                Assert.Equal("29,500", TestData.Find<TextBox>(main, "WarrantyTextBox").Text);
                Assert.Equal("2,950", TestData.Find<TextBox>(main, "ReturnReasonTextBox").Text);
                Assert.Equal("26,550", TestData.Find<TextBox>(main, "BarcodeTextBox").Text);
                TestData.Find<ComboBox>(main, "comboBox05").SelectedIndex = 1;
                TestData.Find<ComboBox>(main, "CashierTextBox").Text = "Lê O'Hara";
                string[] message = new string[1];
                Reply(message, 0, false);
                TestData.Find<Button>(main, "btnImportCheckout").PerformClick();

                Assert.Equal("Đã lưu công nợ! Bạn có muốn in không?", message[0]);
                DataTable slip = Data.ExecuteQuery("SELECT Ma, TongTien, DaTra, MaKH, HangHoa, Loai, ChietKhau FROM BangHoaDon_NhapHang");
                string code = slip.Rows[0][0].ToString();
                Assert.EndsWith("NH1", code);
                Assert.Equal(new object[] { code, 26550L, 0L, 1L, "1---->Bút bi---->Cây---->5---->3,500---->0---->---->0---->Thước kẻ 'nhựa'---->Cái---->2---->6,000---->0---->", "1", "0#10#2,950#29,500" },
                    slip.Rows.Cast<DataRow>().Single().ItemArray);
                Assert.Equal("Lê O'Hara", Value("SELECT MaNV FROM BangHoaDon_NhapHang"));
                Assert.Equal("16.0 3500", Value("SELECT SoLuong || ' ' || GiaMua FROM HangHoa WHERE Ma = 'Bút bi'"));
                Assert.Equal(6.0, Convert.ToDouble(Value("SELECT SoLuong FROM HangHoa WHERE Ma = 'Thước kẻ ''nhựa'''")));
                Assert.Equal(0, TestData.Find<DataGridView>(main, "ReceiptGrid").RowCount);
                ClickCell(TestData.Find<DataGridView>(main, "ItemGrid"), 0, "Bút bi");
                Assert.Equal("3,500", price.Text);

                DataGridView list = ShowList(main);
                Assert.Equal(new object[] { code, "Công ty Thiên Long", "26,550#26,550" }, new[] { 4, 5, 12 }.Select(c => list.Rows[0].Cells[c].Value).ToArray());
                Assert.Equal("Giảm giá 10 %:", list.Rows[4].Cells[9].Value);
                Assert.Equal("26,550", TestData.Find<TextBox>(main, "amountPaidBox").Text);

                TestData.Click(TestData.Find<Label>(main, "label17"));
                TestData.Find<TextBox>(main, "customerTextBox").Text = "1";
                TestData.Find<ComboBox>(main, "customerCodeComboA").SelectedIndex = 0;
                TestData.Find<Button>(main, "nextFieldControl").PerformClick();
                Assert.Equal("26,550", TestData.Find<TextBox>(main, "txtTotal2").Text);
                Assert.Equal(code, TestData.Find<DataGridView>(main, "ImportDetailGrid").Rows[0].Cells[13].Value);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void APartPaymentWithAnAmountDiscountLeavesTheRestAsSupplierDebt()
        {
            TestData.NewDataFile();
            Form1 main = OpenGoodsIn();
            try
            {
                TestData.Find<CheckBox>(main, "cbChucNang_NhapHang").Checked = true;
                TestData.Click(TestData.Find<CheckBox>(main, "cb_ChietKhau_NhapHang"));
                ClickCell(TestData.Find<DataGridView>(main, "SearchGrid"), 0, "Công ty Thiên Long");
                AddLine(main, "Bút bi", "5", null);
                TestData.Find<TextBox>(main, "ReturnReasonTextBox").Text = "1500";
                TestData.Find<Button>(main, "btnGoodsImCalc").PerformClick();
                Assert.Equal("10%", TestData.Find<ComboBox>(main, "SupplierComboBox").Text);
                Assert.Equal("13,500", TestData.Find<TextBox>(main, "BarcodeTextBox").Text);
                string shownTotal = null, shownRest = null;
                string[] message = new string[1];
                TestData.Answer<ThanhToanBanHang>(pay =>
                {
                    shownTotal = TestData.Find<TextBox>(pay, "txtTongTien").Text;
                    TestData.Find<TextBox>(pay, "txtKhachTra").Text = "4000";
                    shownRest = TestData.Find<TextBox>(pay, "txtConLai").Text;
                    Reply(message, 0, false);
                    TestData.Find<Button>(pay, "btnThanhToan").PerformClick();
                });
                TestData.Find<Button>(main, "btnImportCheckout").PerformClick();

                Assert.Equal(new[] { "13,500", "9,500", "Đã lưu! Bạn có muốn in không?" }, new[] { shownTotal, shownRest, message[0] });
                DataTable slips = Data.ExecuteQuery("SELECT Ma, TongTien, DaTra, HangHoa, ThanhToan, Loai, ChietKhau FROM BangHoaDon_NhapHang ORDER BY Loai");
                Assert.Equal(new object[] { 13500L, 4000L, "2", "0#10#1,500#15,000" }, new[] { 1, 2, 5, 6 }.Select(c => slips.Rows[0][c]).ToArray());
                Assert.Equal(new object[] { 4000L, 4000L, slips.Rows[0][0], "3" }, new[] { 1, 2, 3, 5 }.Select(c => slips.Rows[1][c]).ToArray());
                string[] history = slips.Rows[0][4].ToString().Split(new[] { "---->" }, StringSplitOptions.None);
                Assert.Equal(new[] { "4,000", "admin", "Quản trị", slips.Rows[1][0].ToString(), "" }, history.Skip(1).ToArray());
                Assert.Equal(9500L, Debt());
                Assert.Equal(15.0, Convert.ToDouble(Value("SELECT SoLuong FROM HangHoa WHERE Ma = 'Bút bi'")));
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void TheEmptyCartAndAMissingSupplierAreRefusedAndASupplierTypedAtCheckoutIsSaved()
        {
            TestData.NewDataFile();
            Form1 main = OpenGoodsIn();
            try
            {
                Button checkout = TestData.Find<Button>(main, "btnImportCheckout");
                string[] messages = new string[5];
                Reply(messages, 0, true);
                checkout.PerformClick();
                AddLine(main, "Bút bi", "5", null);
                TestData.Find<TextBox>(main, "SaleCodeTextBox").Text = "Công ty Hồng Hà";
                TestData.Find<TextBox>(main, "QuantityTextBox").Text = "0243456789";
                Form1.bool_ManHinh_NhapHang_KhachHang_Them = false;
                TestData.Answer<ThongBao>(dialog =>
                {
                    messages[1] = dialog.Controls["lblNoiDung"].Text;
                    Reply(messages, 2, true);
                    TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                });
                checkout.PerformClick();
                Form1.bool_ManHinh_NhapHang_KhachHang_Them = true;
                string offeredName = null;
                TestData.Answer<ThongBao>(dialog =>
                {
                    TestData.Answer<KhachHang_Auto>(form =>
                    {
                        offeredName = TestData.Find<TextBox>(form, "txtTen").Text;
                        Reply(messages, 3, true);
                        TestData.Find<Button>(form, "btnHuy").PerformClick();
                    });
                    TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                });
                checkout.PerformClick();
                Assert.Equal(0L, Convert.ToInt64(Value("SELECT COUNT(*) FROM BangHoaDon_NhapHang")));

                TestData.Answer<ThongBao>(dialog =>
                {
                    TestData.Answer<KhachHang_Auto>(form =>
                    {
                        Reply(messages, 4, false);
                        TestData.Find<Button>(form, "btnLuu").PerformClick();
                    });
                    TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                });
                checkout.PerformClick();

                Assert.Equal(new[] { "Giỏ hàng trống", "Chưa chọn khách hàng!", "Bạn không có quyền thêm khách hàng mới", "Chưa chọn khách!", "Đã lưu hóa đơn! Bạn có muốn in hóa đơn không?" },
                    messages.Select(m => m == null ? null : m.Split('\n')[0]).ToArray());
                Assert.Equal("Công ty Hồng Hà", offeredName);
                Assert.Equal("2 Công ty Hồng Hà 0243456789", Value("SELECT Ma || ' ' || Ten || ' ' || DienThoai FROM KhachHang_NhapHang WHERE Ma = 2"));
                Assert.Equal("2 15000 15000 0", Value("SELECT MaKH || ' ' || TongTien || ' ' || DaTra || ' ' || Loai FROM BangHoaDon_NhapHang"));
            }
            finally
            {
                main.Close();
                Form1.bool_ManHinh_NhapHang_KhachHang_Them = true;
            }
        }

        // A goods-in ledger row (the schema's 14 columns) with one line of 'Bút bi'.
        private static void AddSlip(string code, long total, long paid, int supplier, string time, string type)
        {
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO BangHoaDon_NhapHang VALUES('" + code + "'," + total + ",'" + time.Substring(0, 10) + "','admin',1," + paid + "," + supplier + ",'" + time
                + "','0---->Bút bi---->Cây---->" + total / 3000 + "---->3,000---->0---->','','','" + type + "','','')"));
        }

        [Fact]
        public void TheGoodsInListFiltersByStatusAndSearchWithTotalsAndPrints()
        {
            TestData.NewDataFile();
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO KhachHang_NhapHang (Ten, DienThoai, TenKhongDau, Nhom) VALUES ('Công ty Hồng Hà', '0243456789', 'cong ty hong ha', 'Giấy')"));
            AddSlip("NH-A", 15000, 15000, 2, today + " 08:00:00", "0");
            AddSlip("NH-B", 21000, 6000, 1, today + " 09:00:00", "1");
            AddSlip("NH-C", 9000, 0, 2, "2020-01-02 10:00:00", "1");
            Form1 main = OpenGoodsIn();
            try
            {
                DataGridView list = ShowList(main);
                Func<string[]> shown = () => list.Rows.Cast<DataGridViewRow>().Where(r => (r.Cells[0].Value ?? "").ToString() != "").Select(r => r.Cells[4].Value.ToString()).ToArray();
                Func<string[]> totals = () => new[] { "creditTextBox", "balanceTextBox", "amountPaidBox" }.Select(n => TestData.Find<TextBox>(main, n).Text).ToArray();
                Button view = TestData.Find<Button>(main, "btnImportReportView");
                Assert.Equal(new[] { "NH-B", "NH-A" }, shown());
                Assert.Equal(new[] { "36,000", "21,000", "15,000" }, totals());
                Assert.Equal(new object[] { "Bút bi", "Cây", "7", "3,000", "21,000" }, new[] { 6, 7, 8, 9, 10 }.Select(c => list.Rows[1].Cells[c].Value).ToArray());

                ComboBox filter = TestData.Find<ComboBox>(main, "comboBox03");
                filter.SelectedIndex = 3;
                view.PerformClick();
                Assert.Equal(new[] { "NH-B" }, shown());
                Assert.Equal(new[] { "21,000", "6,000", "15,000" }, totals());

                string page = Printed(() => TestData.Find<Button>(main, "btnImportReportPrint").PerformClick());
                Assert.Contains(": BÁO CÁO NHẬP HÀNG\n", page);
                Assert.Contains("1\t" + DateTime.Now.ToString("dd/MM/yyyy") + "\tCông ty Hồng Hà\t", page);
                Assert.Contains("\tBút bi\tCây\t7\t3,000\t21,000\t\n", page);
                Assert.Contains("\tCòn nợ:\t15,000\t", page);
                filter.SelectedIndex = 11;
                TestData.Find<TextBox>(main, "importFilterTextBox").Text = "Thiên Long";
                view.PerformClick();
                Assert.Equal(new[] { "NH-A" }, shown());
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void DeletedSlipsPutTheStockBackCorrectTheSuppliersDebtAndLeaveHistoryRows()
        {
            TestData.NewDataFile();
            Form1 main = OpenGoodsIn();
            try
            {
                Receive(main, 0);
                TestData.Find<CheckBox>(main, "cbChucNang_NhapHang").Checked = true;
                ClickCell(TestData.Find<DataGridView>(main, "SearchGrid"), 0, "Công ty Thiên Long");
                AddLine(main, "Bút bi", "5", null);
                TestData.Answer<ThanhToanBanHang>(pay =>
                {
                    TestData.Find<TextBox>(pay, "txtKhachTra").Text = "4000";
                    Reply(new string[1], 0, false);
                    TestData.Find<Button>(pay, "btnThanhToan").PerformClick();
                });
                TestData.Find<Button>(main, "btnImportCheckout").PerformClick();
                Assert.Equal(11000L, Debt());
                Assert.Equal(20.0, Convert.ToDouble(Value("SELECT SoLuong FROM HangHoa WHERE Ma = 'Bút bi'")));
                string receipt = Value("SELECT Ma FROM BangHoaDon_NhapHang WHERE Loai = '3'").ToString();

                DataGridView list = ShowList(main);
                SelectSlip(list, receipt);
                string[] messages = new string[4];
                Reply(messages, 0, true);
                MenuItem(main, "miImportOrderDelete").PerformClick();
                Assert.Equal(15000L, Debt());
                Assert.Equal("0 ", Value("SELECT DaTra || ' ' || ThanhToan FROM BangHoaDon_NhapHang WHERE Loai = '2'"));

                Form1.bool_ManHinh_NhapHang_XoaDonHang = false;
                Reply(messages, 1, true);
                TestData.Find<Button>(main, "btnImportReportDelete").PerformClick();
                Form1.bool_ManHinh_NhapHang_XoaDonHang = true;
                Assert.Equal(2L, Convert.ToInt64(Value("SELECT COUNT(*) FROM BangHoaDon_NhapHang")));
                TestData.Answer<ThongBao>(dialog =>
                {
                    messages[2] = dialog.Controls["lblNoiDung"].Text;
                    Reply(messages, 3, true);
                    TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                });
                TestData.Find<Button>(main, "btnImportReportDelete").PerformClick();

                Assert.Equal(new[] { "Bạn có chắc chắn muốn xóa hóa đơn?", "Bạn không có quyền sử dụng chức năng này!", "Bạn có chắc chắn muốn xóa các hóa đơn đã chọn?", "Không có dữ liệu!" },
                    messages.Select(m => m.Split('\n')[0]).ToArray());
                Assert.Equal(0L, Convert.ToInt64(Value("SELECT COUNT(*) FROM BangHoaDon_NhapHang")));
                Assert.Equal(new object[] { 10.0, 4.0 }, Data.ExecuteQuery("SELECT SoLuong FROM HangHoa ORDER BY Ma").Rows.Cast<DataRow>().Select(r => (object)Convert.ToDouble(r[0])).ToArray());
                Assert.Equal(3L, Convert.ToInt64(Value("SELECT COUNT(*) FROM NhatKyBanHang_NhapHang WHERE ThaoTac = '1'")));
                Assert.Equal(3L, Convert.ToInt64(Value("SELECT COUNT(*) FROM NhatKyThaoTac WHERE NoiDung LIKE 'Nhập hàng: %Công ty Thiên Long%' AND ThaoTac = '2'")));
                Assert.Equal(0, list.RowCount);

                // "Phiếu nhập đã xóa" lists them from the goods-in journal, and deletes the checked entry.
                TestData.Click(TestData.Find<Label>(main, "label32"));
                Assert.Equal(4, TestData.Find<TabControl>(main, "tabImport").SelectedIndex);
                TestData.Find<Button>(main, "btnImportJournalSearch").PerformClick();
                DataGridView journal = TestData.Find<DataGridView>(main, "dgv_khachhang");
                Assert.Equal(3, journal.RowCount);
                Assert.Equal(new object[] { "Công ty Thiên Long", "Xóa" }, new[] { 4, 6 }.Select(i => journal.Rows[0].Cells[i].Value).ToArray());
                journal.Rows[0].Cells[0].Value = true;
                TestData.Find<Button>(main, "btnImportJournalDelete").PerformClick();
                Assert.Equal(2, journal.RowCount);
                Assert.Equal(2L, Convert.ToInt64(Value("SELECT COUNT(*) FROM NhatKyBanHang_NhapHang")));
            }
            finally
            {
                main.Close();
                Form1.bool_ManHinh_NhapHang_XoaDonHang = true;
            }
        }

        [Fact]
        public void ACheckedSlipDeletedElsewhereSinceTheListWasShownIsReportedAsAnError()
        {
            TestData.NewDataFile();
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO BangHoaDon_NhapHang VALUES('PC1',4000,'" + today + "','admin',1,4000,1,'" + today + " 00:00:01','NH1','','','3','','')"));
            Form1 main = OpenGoodsIn();
            try
            {
                ShowList(main);
                Assert.True(Data.ExecuteUpdateWithCount("DELETE FROM BangHoaDon_NhapHang"));
                string[] messages = new string[2];
                TestData.Answer<ThongBao>(dialog =>
                {
                    TestData.Answer<ThongBao>(error =>
                    {
                        messages[0] = error.Controls["lblNoiDung"].Text;
                        Reply(messages, 1, true);
                        TestData.Find<Button>(error, "btnDongY").PerformClick();
                    });
                    TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                });
                TestData.Find<Button>(main, "btnImportReportDelete").PerformClick();
                Assert.Equal(new[] { "Có lỗi xảy ra, xin vui lòng thử lại!", "Không có dữ liệu!" }, messages);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void GoodsReturnedToTheSupplierLowerTheStockAndTheDebt()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO BangHoaDon_NhapHang VALUES('PC-CU',4000,'2020-01-02','admin',1,4000,1,'2020-01-02 10:00:00','NH-CU','','','3','','')"));
            Form1 main = OpenGoodsIn();
            try
            {
                Receive(main, 1);
                string order = Value("SELECT Ma FROM BangHoaDon_NhapHang WHERE Loai = '1'").ToString();
                DataGridView list = ShowList(main);
                SelectSlip(list, order);
                string[] shown = null;
                string quantityLabel = null;
                string[] messages = new string[3];
                TestData.Answer<TraHang>(form =>
                {
                    quantityLabel = TestData.Find<Label>(form, "label828").Text;
                    DataGridView lines = TestData.Find<DataGridView>(form, "dataGridView1");
                    shown = lines.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[2].Value + " " + r.Cells[3].Value).ToArray();
                    ClickCell(lines, 0, "Bút bi");
                    TestData.Find<TextBox>(form, "textBox427").Text = "6";
                    Reply(messages, 0, true);
                    TestData.Find<Button>(form, "button213").PerformClick();
                    TestData.Find<TextBox>(form, "textBox427").Text = "2";
                    TestData.Find<Button>(form, "button213").PerformClick();
                    Reply(messages, 1, true);
                    TestData.Find<Button>(form, "button212").PerformClick();
                });
                MenuItem(main, "miImportOrderReturn").PerformClick();

                Assert.Equal(new[] { "Bút bi 5 3,000", "Thước kẻ 2 6,000" }, shown);
                Assert.Equal("Số lượng:", quantityLabel);
                Assert.Equal(13.0, Convert.ToDouble(Value("SELECT SoLuong FROM HangHoa WHERE Ma = 'Bút bi'")));
                Assert.Equal(21000L, Debt());
                Assert.Equal("27000 6000", Value("SELECT TongTien || ' ' || DaTra FROM BangHoaDon_NhapHang WHERE Loai = '2'"));
                Assert.Equal(new object[] { 6000L, 6000L, "0---->Bút bi---->Cây---->2---->3,000---->0---->0", order },
                    Data.ExecuteQuery("SELECT TongTien, DaTra, HangHoa, ThanhToan FROM BangHoaDon_NhapHang WHERE Loai = '5'").Rows[0].ItemArray);
                DataTable receipts = Data.ExecuteQuery("SELECT Ma, STT, TongTien, HangHoa FROM BangHoaDon_NhapHang WHERE Loai = '3' ORDER BY STT");
                Assert.Equal(new object[] { 2L, 6000L, order }, receipts.Rows[1].ItemArray.Skip(1).ToArray());
                string[] history = Value("SELECT ThanhToan FROM BangHoaDon_NhapHang WHERE Loai = '2'").ToString().Split(new[] { "---->" }, StringSplitOptions.None);
                Assert.Equal(new[] { "6,000", "admin", "Quản trị", receipts.Rows[1][0].ToString(), "" }, history.Skip(1).ToArray());
                Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), Convert.ToDateTime(history[0]).ToString("yyyy-MM-dd"));
                Assert.Contains(list.Rows.Cast<DataGridViewRow>(), r => (r.Cells[9].Value ?? "").ToString() == "Còn nợ:" && (string)r.Cells[10].Value == "21,000");
                Assert.Contains(list.Rows.Cast<DataGridViewRow>(), r => (r.Cells[6].Value ?? "").ToString() == "Bút bi" && (string)r.Cells[8].Value == "-2");

                SelectSlip(list, receipts.Rows[1][0].ToString());
                Reply(messages, 2, true);
                MenuItem(main, "miImportOrderReturn").PerformClick();
                Assert.Equal(new[] { "Số lượng trả không thể lớn hơn số lượng khi bán !", "Thanh toán thành công", "Chỉ trả hàng được cho phiếu nhập hàng (tiền mặt hoặc công nợ)!" }, messages);
            }
            finally
            {
                main.Close();
            }
        }

        // A fractional quantity is returned; a return worth more than the slip still owes is refused before anything is written.
        [Fact]
        public void AFractionalReturnLowersTheStockAndAReturnAboveWhatIsOwedIsRefused()
        {
            TestData.NewDataFile();
            Form1 main = OpenGoodsIn();
            try
            {
                foreach (string quantity in new[] { "2.5", "5" })
                {
                    ClickCell(TestData.Find<DataGridView>(main, "SearchGrid"), 0, "Công ty Thiên Long");
                    AddLine(main, "Bút bi", quantity, null);
                    TestData.Find<ComboBox>(main, "comboBox05").SelectedIndex = 1;
                    Reply(new string[1], 0, false);
                    TestData.Find<Button>(main, "btnImportCheckout").PerformClick();
                }
                Assert.True(Data.ExecuteUpdateWithCount("UPDATE BangHoaDon_NhapHang SET DaTra = 14000 WHERE TongTien = 15000"));
                DataGridView list = ShowList(main);
                string[] returns = { "7500", "1.5", "Thanh toán thành công", "15000", "2", "Sai số lượng trả !\nVui lòng kiểm tra lại" };
                for (int i = 0; i < returns.Length; i += 3)
                {
                    string[] message = new string[1];
                    SelectSlip(list, Value("SELECT Ma FROM BangHoaDon_NhapHang WHERE TongTien = " + returns[i]).ToString());
                    TestData.Answer<TraHang>(form =>
                    {
                        ClickCell(TestData.Find<DataGridView>(form, "dataGridView1"), 0, "Bút bi");
                        TestData.Find<TextBox>(form, "textBox427").Text = returns[i + 1];
                        TestData.Find<Button>(form, "button213").PerformClick();
                        Reply(message, 0, true);
                        TestData.Find<Button>(form, "button212").PerformClick();
                        form.Close();
                    });
                    MenuItem(main, "miImportOrderReturn").PerformClick();
                    Assert.Equal(returns[i + 2], message[0]);
                    Assert.Equal(16.0, Convert.ToDouble(Value("SELECT SoLuong FROM HangHoa WHERE Ma = 'Bút bi'")));
                    Assert.Equal(1L, Value("SELECT COUNT(*) FROM BangHoaDon_NhapHang WHERE Loai = '5'"));
                }
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void QuotationsForAKnownAndANewSupplierAndTheSlipPrintFromTheList()
        {
            TestData.NewDataFile();
            Form1 main = OpenGoodsIn();
            try
            {
                Button quote = TestData.Find<Button>(main, "btnImportQuote");
                string[] messages = new string[3];
                Reply(messages, 0, true);
                quote.PerformClick();
                ClickCell(TestData.Find<DataGridView>(main, "SearchGrid"), 0, "Công ty Thiên Long");
                AddLine(main, "Bút bi", "5", null);
                string page = Printed(() => quote.PerformClick());
                Assert.StartsWith("DatHang.rdlc\n", page);
                Assert.Equal(new[] { "PHIẾU ĐẶT HÀNG", "Công ty Thiên Long", "0281234567" }, new[] { "TenPhieu", "TenKH", "DienThoai" }.Select(n => Param(page, n)).ToArray());
                Assert.Equal(new[] { "1\t\t\t\t\tBút bi\tCây\t5\t0\t0\t" }, Rows(page));

                TestData.Find<Button>(main, "btnImportReset").PerformClick();
                AddLine(main, "Thước kẻ", "2", null);
                TestData.Find<TextBox>(main, "SaleCodeTextBox").Text = "Công ty Hồng Hà";
                TestData.Find<TextBox>(main, "QuantityTextBox").Text = "0243456789";
                Form1.bool_ManHinh_NhapHang_KhachHang_Them = false;
                TestData.Answer<ThongBao>(dialog =>
                {
                    messages[1] = dialog.Controls["lblNoiDung"].Text;
                    Reply(messages, 2, true);
                    TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                });
                page = Printed(() => quote.PerformClick());
                Assert.Equal(new[] { "Chưa nhập số phiếu!", "Chưa chọn khách hàng!", "Bạn không có quyền thêm khách hàng mới" }, messages.Select(m => m.Split('\n')[0]).ToArray());
                Assert.Equal(new[] { "Công ty Hồng Hà", "0243456789" }, new[] { "TenKH", "DienThoai" }.Select(n => Param(page, n)).ToArray());
                Assert.Equal(new[] { "1\t\t\t\t\tThước kẻ\tCái\t2\t0\t0\t" }, Rows(page));
                Form1.bool_ManHinh_NhapHang_KhachHang_Them = true;
                Assert.Equal(0L, Convert.ToInt64(Value("SELECT COUNT(*) FROM BangHoaDon_NhapHang")));

                TestData.Find<Button>(main, "btnImportReset").PerformClick();
                TestData.Find<ComboBox>(main, "comboBox1").SelectedIndex = 1;
                Receive(main, 0);
                DataGridView list = ShowList(main);
                SelectSlip(list, Value("SELECT Ma FROM BangHoaDon_NhapHang").ToString());
                page = Printed(() => MenuItem(main, "miImportOrderPrint").PerformClick());
                Assert.StartsWith("HoaDonNhap(A5).rdlc\n", page);
                Assert.Equal(new[] { "PHIẾU NHẬP HÀNG", "Công ty Thiên Long", "27,000" }, new[] { "TenPhieu", "TenKH", "TongTien" }.Select(n => Param(page, n)).ToArray());
                Assert.Equal(new[] { "1\t\t\t\t\tBút bi\tCây\t5\t3,000\t15,000\t", "2\t\t\t\t\tThước kẻ\tCái\t2\t6,000\t12,000\t" }, Rows(page));
                main.Close();

                main = MainWindowTests.LogInAndOpen("admin", "admin");
                Assert.Equal(1, TestData.Find<ComboBox>(main, "comboBox1").SelectedIndex);
            }
            finally
            {
                main.Close();
                Form1.bool_ManHinh_NhapHang_KhachHang_Them = true;
                Form1.int_CauHinhInHoaDon_LoaiMayIn_NhapHang = 0;
            }
        }

        [Fact]
        public void AnEditedGoodsInOrderChangesItsLinesStockAndDebtAndKeepsTheOldOrderInTheJournal()
        {
            TestData.NewDataFile();
            Form1 main = OpenGoodsIn();
            try
            {
                Receive(main, 1);
                string order = Value("SELECT Ma FROM BangHoaDon_NhapHang").ToString();
                DataGridView list = ShowList(main);
                SelectSlip(list, order);
                string[] messages = new string[2];
                Form1.bool_ManHinh_NhapHang_CapNhatDonHang = false;
                Reply(messages, 0, true);
                MenuItem(main, "miImportOrderEdit").PerformClick();
                Form1.bool_ManHinh_NhapHang_CapNhatDonHang = true;
                string[] shown = null;
                TestData.Answer<CapNhatDonHang>(edit =>
                {
                    DataGridView lines = TestData.Find<DataGridView>(edit, "ItemGrid");
                    shown = lines.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[2].Value + " " + r.Cells[3].Value)
                        .Concat(new[] { TestData.Find<TextBox>(edit, "balanceTextBox").Text }).ToArray();
                    ClickCell(lines, 0, "Bút bi");
                    TestData.Find<TextBox>(edit, "priceTextBox2").Text = "3";
                    TestData.Find<Button>(edit, "ActionButton").PerformClick();
                    Reply(messages, 1, false);
                    TestData.Find<Button>(edit, "buttonSave").PerformClick();
                });
                MenuItem(main, "miImportOrderEdit").PerformClick();

                Assert.Equal(new[] { "Bút bi 5 3,000", "Thước kẻ 2 6,000", "27,000" }, shown);
                Assert.Equal(new[] { "Bạn không có quyền sử dụng chức năng này!", "Đã lưu! Bạn có muốn in không?" }, messages);
                Assert.Equal(new object[] { 21000L, 0L, "1", "0---->Bút bi---->Cây---->3---->3,000---->---->---->0---->Thước kẻ---->Cái---->2---->6,000---->---->" },
                    Data.ExecuteQuery("SELECT TongTien, DaTra, Loai, HangHoa FROM BangHoaDon_NhapHang").Rows[0].ItemArray);
                Assert.Equal(new object[] { 13.0, 6.0 }, Data.ExecuteQuery("SELECT SoLuong FROM HangHoa ORDER BY Ma").Rows.Cast<DataRow>().Select(r => (object)Convert.ToDouble(r[0])).ToArray());
                Assert.Equal(21000L, Debt());
                Assert.Equal(new object[] { "0---->Bút bi---->Cây---->5---->3,000---->0---->---->0---->Thước kẻ---->Cái---->2---->6,000---->0---->", "0" },
                    Data.ExecuteQuery("SELECT ChiTiet, ThaoTac FROM NhatKyBanHang_NhapHang").Rows[0].ItemArray);
                Assert.Contains(list.Rows.Cast<DataGridViewRow>(), r => (r.Cells[4].Value ?? "").ToString() == order && (string)r.Cells[12].Value == "21,000#21,000");
            }
            finally
            {
                main.Close();
                Form1.bool_ManHinh_NhapHang_CapNhatDonHang = true;
            }
        }

        [Fact]
        public void TheSuppliersDebtScreenPrintsEditsAndDeletesItsSlips()
        {
            TestData.NewDataFile();
            Form1 main = OpenGoodsIn();
            try
            {
                Receive(main, 1);
                Receive(main, 0);
                string debtSlip = Value("SELECT Ma FROM BangHoaDon_NhapHang WHERE Loai = '1'").ToString();
                TestData.Click(TestData.Find<Label>(main, "label17"));
                TestData.Find<TextBox>(main, "customerTextBox").Text = "1";
                TestData.Find<ComboBox>(main, "customerCodeComboA").SelectedIndex = 0;
                TestData.Find<Button>(main, "nextFieldControl").PerformClick();
                Assert.Equal("27,000", TestData.Find<TextBox>(main, "txtTotal2").Text);
                DataGridView slips = TestData.Find<DataGridView>(main, "ImportDetailGrid");
                slips.CurrentCell = slips.Rows.Cast<DataGridViewRow>().First(r => (r.Cells[13].Value ?? "").ToString() == debtSlip).Cells[2];

                string page = Printed(() => MenuItem(main, "miImportDebtPrint").PerformClick());
                Assert.Equal(new[] { "PHIẾU NHẬP HÀNG", "27,000", "27,000" }, new[] { "TenPhieu", "TongTien", "SoTienConNo" }.Select(n => Param(page, n)).ToArray());
                string shownTotal = null;
                TestData.Answer<CapNhatDonHang>(edit =>
                {
                    shownTotal = TestData.Find<TextBox>(edit, "balanceTextBox").Text;
                    edit.Close();
                });
                MenuItem(main, "miImportDebtEdit").PerformClick();
                Assert.Equal("27,000", shownTotal);

                string[] messages = new string[3];
                Reply(messages, 0, true);
                MenuItem(main, "miImportDebtDelete").PerformClick();
                Assert.Equal(0L, Debt());
                Assert.Equal(1L, Convert.ToInt64(Value("SELECT COUNT(*) FROM BangHoaDon_NhapHang")));
                Assert.Equal(15.0, Convert.ToDouble(Value("SELECT SoLuong FROM HangHoa WHERE Ma = 'Bút bi'")));
                TestData.Answer<ThongBao>(dialog =>
                {
                    messages[1] = dialog.Controls["lblNoiDung"].Text;
                    Reply(messages, 2, true);
                    TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                });
                TestData.Find<Button>(main, "btnImportDebtDelete").PerformClick();

                Assert.Equal(new[] { "Bạn có chắc chắn muốn xóa hóa đơn?", "Bạn có chắc chắn muốn xóa các hóa đơn đã chọn?" }, messages.Take(2).Select(m => m.Split('\n')[0]).ToArray());
                Assert.Equal(0L, Convert.ToInt64(Value("SELECT COUNT(*) FROM BangHoaDon_NhapHang")));
                Assert.Equal(new object[] { 10.0, 4.0 }, Data.ExecuteQuery("SELECT SoLuong FROM HangHoa ORDER BY Ma").Rows.Cast<DataRow>().Select(r => (object)Convert.ToDouble(r[0])).ToArray());
                Assert.Equal(2L, Convert.ToInt64(Value("SELECT COUNT(*) FROM NhatKyBanHang_NhapHang")));
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ASlipOfASupplierWithAnApostropheInItsNameIsJournaledWhenDeleted()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO KhachHang_NhapHang (Ten, DienThoai, TenKhongDau) VALUES ('Nhà sách O''Reilly', '0287654321', 'nha sach o''reilly')"));
            AddSlip("NH1", 9000, 0, 1, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "1");
            Form1 main = OpenGoodsIn();
            try
            {
                TestData.Click(TestData.Find<Label>(main, "label17"));
                TestData.Find<TextBox>(main, "customerTextBox").Text = "1";
                TestData.Find<ComboBox>(main, "customerCodeComboA").SelectedIndex = 0;
                TestData.Find<Button>(main, "nextFieldControl").PerformClick();
                TestData.Answer<ThongBao>(ask =>
                {
                    Reply(new string[1], 0, true);
                    TestData.Find<Button>(ask, "btnDongY").PerformClick();
                });
                TestData.Find<Button>(main, "btnImportDebtDelete").PerformClick();

                Assert.Equal(0L, Convert.ToInt64(Value("SELECT COUNT(*) FROM BangHoaDon_NhapHang")));
                Assert.Equal(1L, Convert.ToInt64(Value("SELECT COUNT(*) FROM NhatKyBanHang_NhapHang")));
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void AProductFoundBySearchIsOfferedAtItsLastPriceWithEnterAndALineIsRemovedFromTheSlip()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua, Ten_KhongDau) VALUES ('Tẩy', 'Cục', 2000, 3, 1000, 'tay')"));
            Form1 main = OpenGoodsIn();
            try
            {
                TextBox search = TestData.Find<TextBox>(main, "textSearchKeyword");
                search.Text = "tay";
                object[] found = TestData.Find<DataGridView>(main, "ItemGrid").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value).ToArray();
                TestData.Key(search, Keys.Return);
                string[] offered = { TestData.Find<TextBox>(main, "CustomerNameTextBox").Text, TestData.Find<TextBox>(main, "EmailTextBox").Text };
                TestData.Find<Button>(main, "addImportButton").PerformClick();
                search.Text = "";
                AddLine(main, "Bút bi", "5", null);
                DataGridView slip = TestData.Find<DataGridView>(main, "ReceiptGrid");
                ClickCell(slip, 0, "Tẩy");
                MenuItem(main, "miReceiptDeleteRow").PerformClick();

                Assert.Equal(new object[] { "Tẩy" }, found);
                Assert.Equal(new[] { "1,000", "1" }, offered);
                Assert.Equal(new object[] { "Bút bi" }, slip.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value).ToArray());
                Assert.Equal("15,000", TestData.Find<TextBox>(main, "BarcodeTextBox").Text);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void QuantitiesTypedOnTheGoodsInScreenAreOfferedAgain()
        {
            TestData.NewDataFile();
            Form1 main = OpenGoodsIn();
            try
            {
                TestData.Find<CheckBox>(main, "cb_luuSoLuong_NhapHang").Checked = true;
                AddLine(main, "Bút bi", "12", null);
                ComboBox quantities = TestData.Find<ComboBox>(main, "quantityComboBox");
                Assert.Equal(new object[] { "12" }, quantities.Items.Cast<object>().ToArray());
                ClickCell(TestData.Find<DataGridView>(main, "ItemGrid"), 0, "Thước kẻ");
                quantities.SelectedIndex = 0;
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(quantities, new object[] { EventArgs.Empty });
                DataGridView slip = TestData.Find<DataGridView>(main, "ReceiptGrid");
                Assert.Equal(new[] { "Bút bi 12", "Thước kẻ 12" }, slip.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[2].Value).ToArray());
                Assert.Equal("12.0 admin", Value("SELECT MaHang || ' ' || TenDangNhap FROM HangHoa_Thao_NhapHang"));
                Assert.Equal(0L, Convert.ToInt64(Value("SELECT COUNT(*) FROM HangHoa_Thao")));
            }
            finally
            {
                main.Close();
            }
        }
    }
}
