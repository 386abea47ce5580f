using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Quanlybanhang;
using Xunit;

namespace Quanlybanhang.Tests
{
    public class SalesFormTests
    {
        // A user's click on a grid cell (selects the row and raises CellClick).
        private static void ClickCell(DataGridView grid, int column, string value)
        {
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (r.Cells[column].Value ?? "").ToString() == value);
            grid.CurrentCell = row.Cells[column];
            row.Selected = true;
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row.Index) });
        }

        // A user's double click on a grid cell (CellClick, then CellDoubleClick).
        private static void DoubleClickCell(DataGridView grid, int column, string value)
        {
            ClickCell(grid, column, value);
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, grid.CurrentCell.RowIndex) });
        }

        private static DataRow Row(string sql)
        {
            DataTable rows = new Resources.OleDbDataAccessBase().ExecuteQuery(sql);
            return rows.Rows.Count == 0 ? null : rows.Rows[0];
        }

        // Answers the next message with No (or closes it), and keeps its first line.
        private static void AnswerNo(List<string> messages)
        {
            TestData.Answer<ThongBao>(dialog =>
            {
                messages.Add(dialog.Controls["lblNoiDung"].Text.Split('\r', '\n')[0]);
                Button no = TestData.Find<Button>(dialog, "btnHuy");
                (no.Visible ? no : TestData.Find<Button>(dialog, "btnDongY")).PerformClick();
            });
        }

        // Clicks, lets the program open the Print window (also behind other windows) and returns what its viewer shows.
        private static string Printed(Action click)
        {
            string page = null;
            TestData.Answer<Print>(window =>
            {
                page = TestData.Find<ReportViewer>(window, "reportViewer").LocalReport.ToString();
                window.Close();
            });
            click();
            return page;
        }

        // Answers the "saved, print it?" question with No, and keeps its text.
        private static void AnswerSavedMessage(string[] message)
        {
            TestData.Answer<ThongBao>(dialog =>
            {
                message[0] = dialog.Controls["lblNoiDung"].Text;
                TestData.Find<Button>(dialog, "btnHuy").PerformClick();
            });
        }

        [Fact]
        public void ASalePaidInPartThroughThePaymentDialogIsSavedAndLowersTheStock()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi ''Thiên Long''', 'Cây', 5000, 10, 3000)"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai) VALUES ('Nguyễn Văn An', '0901234567')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Find<CheckBox>(main, "cbChucNang_BanHang").Checked = true;
                TestData.Find<ComboBox>(main, "codeComboBox").SelectedItem = "Nguyễn Văn An";
                ClickCell(TestData.Find<DataGridView>(main, "ProductGrid"), 0, "Bút bi 'Thiên Long'");
                TestData.Find<TextBox>(main, "NameTextBox").Text = "2";
                TestData.Find<Button>(main, "addSaleButton").PerformClick();
                TestData.Find<ComboBox>(main, "StaffCodeTextBox").Text = "Lê O'Hara";

                string shownTotal = null, shownRest = null;
                string[] message = new string[1];
                TestData.Answer<ThanhToanBanHang>(pay =>
                {
                    shownTotal = TestData.Find<TextBox>(pay, "txtTongTien").Text;
                    TestData.Find<TextBox>(pay, "txtKhachTra").Text = "4000";
                    shownRest = TestData.Find<TextBox>(pay, "txtConLai").Text;
                    AnswerSavedMessage(message);
                    TestData.Find<Button>(pay, "btnThanhToan").PerformClick();
                });
                TestData.Find<Button>(main, "button09").PerformClick();

                Assert.Equal("10,000", shownTotal);
                Assert.Equal("6,000", shownRest);
                Assert.Equal("Đã lưu! Bạn có muốn in không?", message[0]);
                DataRow invoice = Row("SELECT * FROM BangHoaDon WHERE Ma LIKE '%HD%'");
                Assert.NotNull(invoice);
                Assert.Equal(10000L, Convert.ToInt64(invoice["TongTien"]));
                Assert.Equal(4000L, Convert.ToInt64(invoice["DaTra"]));
                Assert.Equal(1L, Convert.ToInt64(invoice["MaKH"]));
                Assert.Equal("0---->Bút bi 'Thiên Long'---->Cây---->2---->5,000---->3,000---->", invoice["HangHoa"]);
                Assert.Equal("2", invoice["Loai"]);
                DataRow receipt = Row("SELECT * FROM BangHoaDon WHERE Loai = '3'");
                Assert.Equal(4000L, Convert.ToInt64(receipt["TongTien"]));
                Assert.Equal(invoice["Ma"], receipt["HangHoa"]);
                Assert.Equal(new object[] { "Lê O'Hara", "Lê O'Hara" }, new[] { invoice["MaNV"], receipt["MaNV"] });
                Assert.Equal(8.0, Convert.ToDouble(Row("SELECT SoLuong FROM HangHoa WHERE Ma = 'Bút bi ''Thiên Long'''")[0]));
                Assert.Equal(0, TestData.Find<DataGridView>(main, "CartGrid").Rows.Count);

                // The sale in the invoice list and in the customer's history.
                TestData.Click(TestData.Find<Label>(main, "label11"));
                TestData.Find<Button>(main, "salesReportViewButton").PerformClick();
                Assert.Equal(new[] { receipt["Ma"].ToString(), invoice["Ma"].ToString(), "10,000", "4,000", "6,000" }, Listed(main));
                TestData.Click(TestData.Find<Label>(main, "label10"));
                TestData.Find<TextBox>(main, "amountTextBox").Text = "00001";
                TestData.Key(TestData.Find<TextBox>(main, "searchBox"), Keys.Return);
                Assert.Contains(TestData.Find<DataGridView>(main, "orderGrid").Rows.Cast<DataGridViewRow>(), r => Convert.ToString(r.Cells[4].Value) == invoice["Ma"].ToString());
            }
            finally
            {
                main.Close();
                Form1.bool_ManHinhThanhToan_BanHang = false;
            }
        }

        [Fact]
        public void ACustomerIsPickedByPhoneOrCodeAndAProductFoundBySearchGoesIntoTheCartWithEnterAtTheCustomersPrice()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, GiaBan2, SoLuong, GiaMua, Ten_KhongDau) VALUES ('Bút bi', 'Cây', 5000, 4500, 10, 3000, 'but bi'), ('Thước kẻ', 'Cái', 7000, 6500, 10, 4000, 'thuoc ke')"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, LoaiKhach, DienThoai) VALUES ('Nguyễn Văn An', 0, '0901234567'), ('Cửa hàng Bình Minh', 1, '0912345678')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                Func<string> picked = () => TestData.Find<TextBox>(main, "ProductNameTextBox").Text + " " + TestData.Find<TextBox>(main, "ProductCodeTextBox").Text;
                TestData.Find<ComboBox>(main, "PrimaryDetailCombo").SelectedItem = "0912345678";
                string byPhone = picked();
                TextBox search = TestData.Find<TextBox>(main, "textSearchCategory");
                search.Text = "thuoc";
                object[] found = TestData.Find<DataGridView>(main, "ProductGrid").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value).ToArray();
                TestData.Key(search, Keys.Return);
                TestData.Key(TestData.Find<TextBox>(main, "PriceTextBox"), Keys.Return);
                TestData.Find<ComboBox>(main, "NameComboBox").SelectedItem = "00001";

                Assert.Equal("00002 Cửa hàng Bình Minh", byPhone);
                Assert.Equal(new object[] { "Thước kẻ" }, found);
                Assert.Equal(new[] { "Thước kẻ 1 6,500" }, TestData.Find<DataGridView>(main, "CartGrid").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[2].Value + " " + r.Cells[3].Value).ToArray());
                Assert.Equal("00001 Nguyễn Văn An", picked());
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void GoodsInPaidInFullThroughThePaymentDialogAreSavedAndRaiseTheStock()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 10, 3000)"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang_NhapHang (Ten, DienThoai) VALUES ('Công ty Thiên Long', '0281234567')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblImportTab"));
                TestData.Find<CheckBox>(main, "cbChucNang_NhapHang").Checked = true;
                ClickCell(TestData.Find<DataGridView>(main, "SearchGrid"), 0, "Công ty Thiên Long");
                ClickCell(TestData.Find<DataGridView>(main, "ItemGrid"), 0, "Bút bi");
                TestData.Find<TextBox>(main, "EmailTextBox").Text = "5";
                TestData.Find<Button>(main, "addImportButton").PerformClick();

                string title = null, shownTotal = null;
                string[] message = new string[1];
                TestData.Answer<ThanhToanBanHang>(pay =>
                {
                    title = pay.Text;
                    shownTotal = TestData.Find<TextBox>(pay, "txtTongTien").Text;
                    AnswerSavedMessage(message);
                    TestData.Find<Button>(pay, "btnThanhToan").PerformClick();
                });
                TestData.Find<Button>(main, "btnImportCheckout").PerformClick();

                Assert.Equal("Thanh toán nhập hàng", title);
                Assert.Equal("15,000", shownTotal);
                Assert.Equal("Đã lưu hóa đơn! Bạn có muốn in hóa đơn không?", message[0]);
                DataRow slip = Row("SELECT * FROM BangHoaDon_NhapHang");
                Assert.NotNull(slip);
                Assert.Equal(15000L, Convert.ToInt64(slip["TongTien"]));
                Assert.Equal(15000L, Convert.ToInt64(slip["DaTra"]));
                Assert.Equal(1L, Convert.ToInt64(slip["MaKH"]));
                Assert.Equal("0---->Bút bi---->Cây---->5---->3,000---->0---->", slip["HangHoa"]);
                Assert.Equal("0", slip["Loai"]);
                Assert.Equal(15.0, Convert.ToDouble(Row("SELECT SoLuong FROM HangHoa WHERE Ma = 'Bút bi'")[0]));
            }
            finally
            {
                main.Close();
                Form1.bool_ManHinhThanhToan_NhapHang = false;
            }
        }

        [Fact]
        public void ANoteWrittenOnASalesOrderFromTheInvoiceListIsKept()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai) VALUES ('Nguyễn Văn An', '0901234567')"));
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO BangHoaDon VALUES ('01012026HD1', 10000, '" + now.Substring(0, 10) + "', 'admin', 1, 10000, 1, '" + now + "', '0---->Bút bi---->Cây---->2---->5,000---->3,000---->', '', '', '0', ' ', '')"));
            string edition = Form1.str_quanlybanhang;
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                // The main version's invoice list (BuildReport3); nothing loads this setting yet.
                Form1.str_quanlybanhang = "0";
                TestData.Click(TestData.Find<Label>(main, "label11"));
                TestData.Find<Button>(main, "salesReportViewButton").PerformClick();
                DataGridView invoices = TestData.Find<DataGridView>(main, "SalesDetailGrid");
                ClickCell(invoices, 14, "01012026HD1");

                TestData.Answer<GhiChu>(note =>
                {
                    TestData.Find<TextBox>(note, "txtGhiChu").Text = "Giao hàng trước 5 giờ chiều";
                    TestData.Find<Button>(note, "btnLuu").PerformClick();
                });
                ((ToolStripMenuItem)typeof(Form1).GetField("salesReportNoteItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).PerformClick();

                DataRow invoice = Row("SELECT GhiChu, TimKiem FROM BangHoaDon WHERE Ma = '01012026HD1'");
                Assert.Equal("Giao hàng trước 5 giờ chiều", invoice["GhiChu"]);
                Assert.Equal("Giao hàng trước 5 giờ chiều Giao hang truoc 5 gio chieu", invoice["TimKiem"]);
                Assert.Equal("Giao hàng trước 5 giờ chiều", invoices.Rows[0].Cells[17].Value);
                Assert.False(Form1.bool_refresh);
            }
            finally
            {
                main.Close();
                Form1.str_quanlybanhang = edition;
            }
        }
        [Fact]
        public void AWholesaleSaleWithAFreeItemAndATenPercentSurchargeIsSavedAtTheRaisedTotal()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, GiaBan2, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 4500, 10, 3000)"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, LoaiKhach, DienThoai) VALUES ('Cửa hàng Bình Minh', 1, '0901234567')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Find<CheckBox>(main, "checkBox_KhuyenMai_BanHang").Checked = true;
                TestData.Click(TestData.Find<CheckBox>(main, "cb_ChietKhau_BanHang"));
                TestData.Find<ComboBox>(main, "discountTypeComboBox").SelectedIndex = 1;
                TestData.Find<ComboBox>(main, "codeComboBox").SelectedItem = "Cửa hàng Bình Minh";
                ClickCell(TestData.Find<DataGridView>(main, "ProductGrid"), 0, "Bút bi");
                TextBox price = TestData.Find<TextBox>(main, "PriceTextBox");
                string shownPrice = price.Text;
                TestData.Find<TextBox>(main, "NameTextBox").Text = "4";
                TestData.Find<TextBox>(main, "BrandTextBox").Text = "1";
                TestData.Find<Button>(main, "addSaleButton").PerformClick();
                ComboBox percent = TestData.Find<ComboBox>(main, "CategoryComboBox");
                percent.Text = "10";
                TestData.Key(percent, Keys.Return);
                string subtotal = TestData.Find<TextBox>(main, "ReferenceTextBox").Text;
                string discount = TestData.Find<TextBox>(main, "RemainTextBox").Text;
                string total = TestData.Find<TextBox>(main, "DescriptionTextBox").Text;
                string[] message = new string[1];
                AnswerSavedMessage(message);
                TestData.Find<Button>(main, "button09").PerformClick();

                Assert.Equal("4,500", shownPrice);
                Assert.Equal("18,000", subtotal);
                Assert.Equal("1,800", discount);
                Assert.Equal("19,800", total);
                DataRow invoice = Row("SELECT * FROM BangHoaDon");
                Assert.Equal(19800L, Convert.ToInt64(invoice["TongTien"]));
                Assert.Equal(19800L, Convert.ToInt64(invoice["DaTra"]));
                Assert.Equal("1---->Bút bi---->Cây---->4---->4,500---->3,000---->", invoice["HangHoa"]);
                Assert.Equal("1#10#1,800#18,000", invoice["ChietKhau"]);
                Assert.Equal(5.0, Convert.ToDouble(Row("SELECT SoLuong FROM HangHoa")[0]));
            }
            finally
            {
                main.Close();
                Form1.bool_KhuyenMai_BanHang = false;
                Form1.bool_ChietKhau_BanHang = false;
            }
        }
        [Fact]
        public void ASaleToANewCustomerTypedOnTheOrderCreatesTheCustomerAndIsKeptOnDebtLessTheDiscount()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 10, 3000)"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<CheckBox>(main, "cb_ChietKhau_BanHang"));
                TestData.Find<TextBox>(main, "ProductCodeTextBox").Text = "Trần Thị Bình";
                TestData.Find<TextBox>(main, "UnitTextBox").Text = "0912345678";
                TestData.Find<TextBox>(main, "DiscountTextBox").Text = "5 Hai Bà Trưng";
                ClickCell(TestData.Find<DataGridView>(main, "ProductGrid"), 0, "Bút bi");
                TestData.Find<TextBox>(main, "NameTextBox").Text = "2";
                TestData.Find<Button>(main, "addSaleButton").PerformClick();
                TextBox amount = TestData.Find<TextBox>(main, "RemainTextBox");
                amount.Text = "2000";
                TestData.Key(amount, Keys.Return);
                string percent = TestData.Find<ComboBox>(main, "CategoryComboBox").Text;
                TestData.Find<ComboBox>(main, "comboBox02").SelectedIndex = 1;

                string[] shown = null;
                string[] message = new string[1];
                TestData.Answer<ThongBao>(ask =>
                {
                    TestData.Answer<KhachHang_Auto>(customer =>
                    {
                        shown = new[] { "txtTen", "txtDienThoai", "txtDiaChi" }.Select(n => TestData.Find<TextBox>(customer, n).Text).ToArray();
                        AnswerSavedMessage(message);
                        TestData.Find<Button>(customer, "btnLuu").PerformClick();
                    });
                    TestData.Find<Button>(ask, "btnDongY").PerformClick();
                });
                TestData.Find<Button>(main, "button09").PerformClick();

                Assert.Equal("20%", percent);
                Assert.Equal(new[] { "Trần Thị Bình", "0912345678", "5 Hai Bà Trưng" }, shown);
                Assert.Equal("Đã lưu công nợ! Bạn có muốn in không?", message[0]);
                DataRow customer = Row("SELECT Ma, Ten FROM KhachHang");
                Assert.Equal("Trần Thị Bình", customer["Ten"]);
                DataRow invoice = Row("SELECT * FROM BangHoaDon");
                Assert.Equal(8000L, Convert.ToInt64(invoice["TongTien"]));
                Assert.Equal(0L, Convert.ToInt64(invoice["DaTra"]));
                Assert.Equal("1", invoice["Loai"]);
                Assert.Equal(Convert.ToInt64(customer["Ma"]), Convert.ToInt64(invoice["MaKH"]));
                Assert.Equal("0#20#2,000#10,000", invoice["ChietKhau"]);
            }
            finally
            {
                main.Close();
                Form1.bool_ChietKhau_BanHang = false;
            }
        }

        [Fact]
        public void ACheckoutIsRefusedForAnEmptyCartForMoreThanTheStockAndWithoutACustomer()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 3, 3000)"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai) VALUES ('Nguyễn Văn An', '0901234567')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                List<string> messages = new List<string>();
                Button checkout = TestData.Find<Button>(main, "button09");
                AnswerNo(messages);
                checkout.PerformClick();
                ClickCell(TestData.Find<DataGridView>(main, "ProductGrid"), 0, "Bút bi");
                TestData.Find<TextBox>(main, "NameTextBox").Text = "5";
                TestData.Find<Button>(main, "addSaleButton").PerformClick();
                AnswerNo(messages);
                checkout.PerformClick();
                TestData.Find<ComboBox>(main, "codeComboBox").SelectedItem = "Nguyễn Văn An";
                AnswerNo(messages);
                checkout.PerformClick();

                Assert.Equal(new[] { "Giỏ hàng trống", "Chưa chọn khách hàng!", "Số lượng trong kho không đủ!" }, messages);
                Assert.Null(Row("SELECT * FROM BangHoaDon"));
                Assert.Equal(3.0, Convert.ToDouble(Row("SELECT SoLuong FROM HangHoa")[0]));
                Assert.Equal(1, TestData.Find<DataGridView>(main, "CartGrid").RowCount);
            }
            finally
            {
                main.Close();
            }
        }
        [Fact]
        public void DoubleClicksAddOneAtATimeARememberedQuantityIsOfferedAgainAndTheCartMenuRemovesALine()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 10, 3000), ('Thước kẻ', 'Cái', 7000, 10, 4000)"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                DataGridView products = TestData.Find<DataGridView>(main, "ProductGrid");
                DataGridView cart = TestData.Find<DataGridView>(main, "CartGrid");
                TextBox total = TestData.Find<TextBox>(main, "DescriptionTextBox");
                DoubleClickCell(products, 0, "Bút bi");
                DoubleClickCell(products, 0, "Bút bi");
                string[] pens = { Convert.ToString(cart.Rows[0].Cells[2].Value), Convert.ToString(cart.Rows[0].Cells[4].Value), total.Text };
                DoubleClickCell(cart, 0, "Bút bi");
                pens = pens.Concat(new[] { Convert.ToString(cart.Rows[0].Cells[2].Value), total.Text }).ToArray();

                TestData.Find<CheckBox>(main, "cb_luuSoLuong").Checked = true;
                ClickCell(products, 0, "Thước kẻ");
                TestData.Find<TextBox>(main, "NameTextBox").Text = "12";
                TestData.Find<Button>(main, "addSaleButton").PerformClick();
                ComboBox remembered = TestData.Find<ComboBox>(main, "comboBox04");
                string[] offered = remembered.Items.Cast<object>().Select(i => i.ToString()).ToArray();
                ClickCell(products, 0, "Bút bi");
                remembered.SelectedIndex = 0;
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(remembered, new object[] { EventArgs.Empty });
                string[] repicked = { Convert.ToString(cart.Rows[0].Cells[2].Value), Convert.ToString(cart.Rows[0].Cells[4].Value) };

                cart.CurrentCell = cart.Rows[0].Cells[0];
                typeof(DataGridView).GetMethod("OnCellMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cart, new object[] { new DataGridViewCellMouseEventArgs(0, 1, 0, 0, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)) });
                string rightClickedPrice = TestData.Find<TextBox>(main, "PriceTextBox").Text;
                ClickCell(cart, 0, "Thước kẻ");
                TestData.Find<ContextMenuStrip>(main, "salesCartMenu").Items["salesCartDeleteItem"].PerformClick();

                Assert.Equal(new[] { "2", "10,000", "10,000", "3", "15,000" }, pens);
                Assert.Equal(new[] { "12" }, offered);
                Assert.Equal(new[] { "12", "60,000" }, repicked);
                Assert.Equal("7,000", rightClickedPrice);
                Assert.Equal(new[] { "Bút bi" }, cart.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value).ToArray());
                Assert.Equal("60,000", total.Text);
            }
            finally
            {
                main.Close();
                Form1.bool_luusoluong = false;
            }
        }
        [Fact]
        public void EditingAnOrderFromTheInvoiceListChangesItsLinesTotalAndStockAndKeepsTheOldOrderInTheJournal()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 8, 3000), ('Thước kẻ ''Hồng Hà''', 'Cái', 7000, 10, 4000)"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai) VALUES ('Nhà sách O''Hara', '0901234567')"));
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // 2 pens less 10%, paid in full.
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO BangHoaDon VALUES ('HD1', 9000, '" + now.Substring(0, 10) + "', 'admin', 1, 9000, 1, '" + now + "', '0---->Bút bi---->Cây---->2---->5,000---->3,000---->', '', '', '0', '', '0#10#1,000#10,000')"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO users (id, name, group_users, password) VALUES ('O''Hara', 'Nhân viên O''Hara', 'Thu ngân', '123')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "label11"));
                TestData.Find<Button>(main, "salesReportViewButton").PerformClick();
                DataGridView invoices = TestData.Find<DataGridView>(main, "SalesDetailGrid");
                invoices.CurrentCell = invoices.Rows[0].Cells[2];

                string[] shown = null;
                string[] message = new string[1];
                TestData.Answer<CapNhatDonHang>(edit =>
                {
                    DataGridView lines = TestData.Find<DataGridView>(edit, "ItemGrid");
                    shown = lines.Rows.Cast<DataGridViewRow>().SelectMany(r => new[] { Convert.ToString(r.Cells[0].Value), Convert.ToString(r.Cells[2].Value), Convert.ToString(r.Cells[3].Value) })
                        .Concat(new[] { TestData.Find<TextBox>(edit, "balanceTextBox").Text }).ToArray();
                    ClickCell(lines, 0, "Bút bi");
                    TestData.Find<TextBox>(edit, "priceTextBox2").Text = "3";
                    TestData.Find<Button>(edit, "ActionButton").PerformClick();
                    ClickCell(TestData.Find<DataGridView>(edit, "OrderGrid"), 0, "Thước kẻ 'Hồng Hà'");
                    TestData.Find<TextBox>(edit, "priceTextBox2").Text = "1";
                    TestData.Find<Button>(edit, "ActionButton").PerformClick();
                    TestData.Find<ComboBox>(edit, "comboBoxUnit").SelectedItem = "O'Hara";
                    AnswerSavedMessage(message);
                    TestData.Find<Button>(edit, "buttonSave").PerformClick();
                });
                TestData.Find<ContextMenuStrip>(main, "salesReportMenu").Items["salesReportEditItem"].PerformClick();
                Assert.Equal(new[] { "Bút bi", "2", "5,000", "9,000" }, shown);
                Assert.Equal("Đã lưu! Bạn có muốn in không?", message[0]);
                DataRow invoice = Row("SELECT * FROM BangHoaDon WHERE Ma = 'HD1'");
                Assert.Equal(19800L, Convert.ToInt64(invoice["TongTien"]));
                Assert.Equal(19800L, Convert.ToInt64(invoice["DaTra"]));
                Assert.Equal("0#10#2,200#22,000", invoice["ChietKhau"]);
                Assert.Equal("0---->Bút bi---->Cây---->3---->5,000---->3,000---->---->0---->Thước kẻ 'Hồng Hà'---->Cái---->1---->7,000---->4,000---->", invoice["HangHoa"]);
                Assert.Equal("O'Hara", invoice["MaNV"]);
                Assert.Equal(7.0, Convert.ToDouble(Row("SELECT SoLuong FROM HangHoa WHERE Ma = 'Bút bi'")[0]));
                Assert.Equal(9.0, Convert.ToDouble(Row("SELECT SoLuong FROM HangHoa WHERE Ma = 'Thước kẻ ''Hồng Hà'''")[0]));
                DataRow journal = Row("SELECT * FROM NhatKyBanHang");
                Assert.Equal("0---->Bút bi---->Cây---->2---->5,000---->3,000---->", journal["ChiTiet"]);
                Assert.Equal("0", journal["ThaoTac"]);
                Assert.Equal("nha sach o'hara", journal["TimKiem"]);
            }
            finally
            {
                main.Close();
            }
        }
        // The invoice codes listed (the rows that carry a check marker) and the list's totals: sales, paid, owed.
        private static string[] Listed(Form1 main)
        {
            DataGridView invoices = TestData.Find<DataGridView>(main, "SalesDetailGrid");
            return invoices.Rows.Cast<DataGridViewRow>().Where(r => Convert.ToString(r.Cells[13].Value) != "").Select(r => Convert.ToString(r.Cells[14].Value))
                .Concat(new[] { "codeTextBox2", "balanceBox", "nameTextBox" }.Select(n => TestData.Find<TextBox>(main, n).Text)).ToArray();
        }

        [Fact]
        public void TheInvoiceListFiltersByDateStatusAndCustomerTotalsTheCheckedInvoicesAndPrintsThem()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai, TenKhongDau) VALUES ('Nguyễn Văn An', '0901234567', 'nguyen van an'), ('Trần Thị Bình', '0912345678', 'tran thi binh')"));
            string today = DateTime.Now.ToString("yyyy-MM-dd"), old = DateTime.Now.AddDays(-10).ToString("yyyy-MM-dd");
            string line = "0---->Bút bi---->Cây---->2---->5,000---->3,000---->";
            // HD1 paid in cash; HD2 owes 15,000 after the receipt PT1 of 5,000; HD0 is older than the range.
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO BangHoaDon VALUES "
                + "('HD0', 7000, '" + old + "', 'admin', 1, 7000, 1, '" + old + " 09:00:00', '" + line + "', '', '', '0', '', ''), "
                + "('HD1', 10000, '" + today + "', 'admin', 2, 10000, 1, '" + today + " 00:00:01', '" + line + "', '', '', '0', '', ''), "
                + "('HD2', 20000, '" + today + "', 'admin', 3, 5000, 2, '" + today + " 00:00:02', '" + line + "', '" + today + " 00:00:03---->5,000---->admin---->Quản trị---->PT1---->', '', '2', '', ''), "
                + "('PT1', 5000, '" + today + "', 'admin', 1, 5000, 2, '" + today + " 00:00:03', 'HD2', '', '', '3', '', '')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "label11"));
                Button view = TestData.Find<Button>(main, "salesReportViewButton");
                view.PerformClick();
                string[] all = Listed(main);
                ClickCell(TestData.Find<DataGridView>(main, "SalesDetailGrid"), 14, "HD2");
                string[] unchecked2 = Listed(main);
                ComboBox filter = TestData.Find<ComboBox>(main, "comboBox01");
                filter.SelectedIndex = 3;
                view.PerformClick();
                string[] owing = Listed(main);
                filter.SelectedIndex = 11;
                TestData.Find<TextBox>(main, "secondSearchTextBox").Text = "Bình";
                view.PerformClick();
                string[] binh = Listed(main);

                string page = Printed(TestData.Find<Button>(main, "salesReportPrintButton").PerformClick);

                Assert.Equal(new[] { "PT1", "HD2", "HD1", "30,000", "15,000", "15,000" }, all);
                Assert.Equal(new[] { "PT1", "HD2", "HD1", "10,000", "15,000", "0" }, unchecked2);
                Assert.Equal(new[] { "HD2", "20,000", "5,000", "15,000" }, owing);
                Assert.Equal(new[] { "PT1", "HD2", "20,000", "5,000", "15,000" }, binh);
                Assert.Contains("BÁO CÁO BÁN HÀNG", page);
                Assert.Contains("Tổng số: 15,000", page);
                Assert.Equal(2, page.Split('\n').Count(l => l.Contains("\tTrần Thị Bình\t")));
                Assert.Contains("\tCòn nợ:\t15,000\t", page);
            }
            finally
            {
                main.Close();
            }
        }
        [Fact]
        public void DeletingAReceiptPutsItsAmountBackOnTheInvoiceAndDeletingCheckedInvoicesRestoresTheirStock()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 6, 3000)"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai, TenKhongDau) VALUES ('Nguyễn Văn An', '0901234567', 'nguyen van an')"));
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            // HD1: 2 pens paid in cash; HD2: 2 pens (with 1 free) on debt, 4,000 of 10,000 paid by the receipt PT1.
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO BangHoaDon VALUES "
                + "('HD1', 10000, '" + today + "', 'admin', 1, 10000, 1, '" + today + " 00:00:01', '0---->Bút bi---->Cây---->2---->5,000---->3,000---->', '', '', '0', '', ''), "
                + "('HD2', 10000, '" + today + "', 'admin', 2, 4000, 1, '" + today + " 00:00:02', '1---->Bút bi---->Cây---->2---->5,000---->3,000---->', '" + today + " 00:00:03---->4,000---->admin---->Quản trị---->PT1---->', '', '2', '', ''), "
                + "('PT1', 4000, '" + today + "', 'admin', 1, 4000, 1, '" + today + " 00:00:03', 'HD2', '', '', '3', '', '')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "label11"));
                TestData.Find<Button>(main, "salesReportViewButton").PerformClick();
                DataGridView invoices = TestData.Find<DataGridView>(main, "SalesDetailGrid");
                List<string> messages = new List<string>();
                invoices.CurrentCell = invoices.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells[4].Value) == "PT1").Cells[2];
                TestData.Answer<ThongBao>(ask => TestData.Find<Button>(ask, "btnDongY").PerformClick());
                TestData.Find<ContextMenuStrip>(main, "salesReportMenu").Items["salesReportDeleteItem"].PerformClick();
                DataRow paidBack = Row("SELECT DaTra, ThanhToan FROM BangHoaDon WHERE Ma = 'HD2'");

                TestData.Click(TestData.Find<Label>(main, "selectAllItemsIcon"));
                AnswerNo(messages);
                TestData.Find<Button>(main, "salesReportDeleteButton").PerformClick();
                ClickCell(invoices, 14, "HD2");
                TestData.Answer<ThongBao>(ask => TestData.Find<Button>(ask, "btnDongY").PerformClick());
                TestData.Find<Button>(main, "salesReportDeleteButton").PerformClick();

                Assert.Equal(0L, Convert.ToInt64(paidBack["DaTra"]));
                Assert.Equal("", paidBack["ThanhToan"]);
                Assert.Equal(new[] { "Chưa chọn hóa đơn nào!" }, messages);
                Assert.Equal(new object[] { "HD1" }, new Resources.OleDbDataAccessBase().ExecuteQuery("SELECT Ma FROM BangHoaDon").Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
                Assert.Equal(9.0, Convert.ToDouble(Row("SELECT SoLuong FROM HangHoa")[0]));
                Assert.Equal(new object[] { "HD2", "PT1" }, new Resources.OleDbDataAccessBase().ExecuteQuery("SELECT substr(NoiDung, 1, 3) FROM NhatKyBanHang ORDER BY 1").Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
                Assert.Equal(new[] { "HD1", "10,000", "10,000", "0" }, Listed(main));
            }
            finally
            {
                main.Close();
            }
        }
        [Fact]
        public void AReceiptWhoseInvoiceIsGoneIsDeletedQuietlyAndEachDeletedInvoiceIsJournaledWithItsOwnItems()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 6, 3000), ('Vở', 'Quyển', 8000, 5, 6000)"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai, TenKhongDau) VALUES ('Nguyễn Văn An', '0901234567', 'nguyen van an')"));
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO BangHoaDon VALUES "
                + "('HD1', 8000, '" + today + "', 'admin', 1, 8000, 1, '" + today + " 00:00:01', '0---->Vở---->Quyển---->1---->8,000---->6,000---->', '', '', '0', '', ''), "
                + "('HD2', 10000, '" + today + "', 'admin', 1, 4000, 1, '" + today + " 00:00:02', '0---->Bút bi---->Cây---->2---->5,000---->3,000---->', '" + today + " 00:00:03---->4,000---->admin---->Quản trị---->PT1---->', '', '2', '', ''), "
                + "('PT1', 4000, '" + today + "', 'admin', 1, 4000, 1, '" + today + " 00:00:03', 'HD2', '', '', '3', '', '')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            List<string> messages = new List<string>();
            Timer answers = JournalTests.AnswerYes(messages);
            try
            {
                TestData.Click(TestData.Find<Label>(main, "label11"));
                TestData.Find<Button>(main, "salesReportViewButton").PerformClick();
                foreach (string code in new[] { "HD1", "HD2", "PT1" })
                {
                    TestData.Click(TestData.Find<Label>(main, "selectAllItemsIcon"));
                    ClickCell(TestData.Find<DataGridView>(main, "SalesDetailGrid"), 14, code);
                    TestData.Find<Button>(main, "salesReportDeleteButton").PerformClick();
                }

                Assert.DoesNotContain(messages, m => m.StartsWith("Có lỗi xảy ra"));
                Assert.Empty(new Resources.OleDbDataAccessBase().ExecuteQuery("SELECT Ma FROM BangHoaDon").Rows);
                Assert.Equal(" but bi", Row("SELECT TimKiem2 FROM NhatKyBanHang WHERE NoiDung LIKE 'HD2%'")[0]);
            }
            finally
            {
                answers.Dispose();
                main.Close();
            }
        }

        [Fact]
        public void AnOrderMovedToAnotherCustomerIsKeptUnderThatCustomerAndTheMoveIsJournaled()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai, TenKhongDau) VALUES ('Nguyễn Văn An', '0901234567', 'nguyen van an'), ('Trần Thị Bình', '0912345678', 'tran thi binh')"));
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO BangHoaDon VALUES ('HD1', 10000, '" + today + "', 'admin', 1, 4000, 1, '" + today + " 00:00:01', '0---->Bút bi---->Cây---->2---->5,000---->3,000---->', '', 'giao sáng', '1', '', '')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "label11"));
                TestData.Find<Button>(main, "salesReportViewButton").PerformClick();
                DataGridView invoices = TestData.Find<DataGridView>(main, "SalesDetailGrid");
                invoices.CurrentCell = invoices.Rows[0].Cells[2];
                string[] offered = null;
                TestData.Answer<ChuyenKhachHang>(move =>
                {
                    TestData.Find<TextBox>(move, "txtMKH").Text = "binh";
                    DataGridView customers = TestData.Find<DataGridView>(move, "dgvKhachHang");
                    offered = customers.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[1].Value).ToArray();
                    ClickCell(customers, 1, "Trần Thị Bình");
                    TestData.Find<Button>(move, "btnSave").PerformClick();
                });
                TestData.Find<ContextMenuStrip>(main, "salesReportMenu").Items["salesReportTransferItem"].PerformClick();

                Assert.Equal(new[] { "00002 Trần Thị Bình" }, offered);
                Assert.Equal(2L, Convert.ToInt64(Row("SELECT MaKH FROM BangHoaDon WHERE Ma = 'HD1'")[0]));
                Assert.Equal("Trần Thị Bình", invoices.Rows[0].Cells[5].Value);
                DataRow journal = Row("SELECT * FROM NhatKyBanHang");
                Assert.Equal("1", journal["MaKhach"]);
                Assert.StartsWith("HD1~|~Nguyễn Văn An~|~", journal["NoiDung"].ToString());
                Assert.EndsWith("~|~1~|~10,000~|~4,000~|~giao sáng~|~00002~|~Trần Thị Bình", journal["NoiDung"].ToString());
                Assert.Equal("0---->Bút bi---->Cây---->2---->5,000---->3,000---->", journal["ChiTiet"]);
                Assert.Equal("2", journal["ThaoTac"]);

                // An order whose customer is no longer listed is moved too.
                Assert.True(data.ExecuteUpdateWithCount("UPDATE BangHoaDon SET MaKH = 9 WHERE Ma = 'HD1'"));
                invoices.CurrentCell = invoices.Rows[0].Cells[2];
                TestData.Answer<ChuyenKhachHang>(move =>
                {
                    TestData.Find<TextBox>(move, "txtMKH").Text = "0901234567";
                    ClickCell(TestData.Find<DataGridView>(move, "dgvKhachHang"), 1, "Nguyễn Văn An");
                    TestData.Find<Button>(move, "btnSave").PerformClick();
                });
                TestData.Find<ContextMenuStrip>(main, "salesReportMenu").Items["salesReportTransferItem"].PerformClick();
                Assert.Equal(1L, Convert.ToInt64(Row("SELECT MaKH FROM BangHoaDon WHERE Ma = 'HD1'")[0]));
                Assert.StartsWith("HD1~|~~|~", Row("SELECT NoiDung FROM NhatKyBanHang WHERE MaKhach = '9'")[0].ToString());
            }
            finally
            {
                main.Close();
            }
        }
        [Fact]
        public void AQuoteFromTheCartIsPrintedForThePickedCustomerAndForANewOneAddedOnTheWay()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 10, 3000)"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai) VALUES ('Nguyễn Văn An', '0901234567')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Find<ComboBox>(main, "codeComboBox").SelectedItem = "Nguyễn Văn An";
                ClickCell(TestData.Find<DataGridView>(main, "ProductGrid"), 0, "Bút bi");
                TestData.Find<TextBox>(main, "NameTextBox").Text = "3";
                TestData.Find<Button>(main, "addSaleButton").PerformClick();
                Button quote = TestData.Find<Button>(main, "salesQuoteButton");
                string[] page = { Printed(quote.PerformClick), null };

                TestData.Find<Button>(main, "salesNewButton").PerformClick();
                ClickCell(TestData.Find<DataGridView>(main, "ProductGrid"), 0, "Bút bi");
                TestData.Find<TextBox>(main, "NameTextBox").Text = "1";
                TestData.Find<Button>(main, "addSaleButton").PerformClick();
                TestData.Find<TextBox>(main, "ProductCodeTextBox").Text = "Trần Thị Bình";
                TestData.Find<TextBox>(main, "UnitTextBox").Text = "0912345678";
                string[] shown = null;
                TestData.Answer<ThongBao>(ask =>
                {
                    TestData.Answer<KhachHang_Auto>(customer =>
                    {
                        shown = new[] { "txtTen", "txtDienThoai" }.Select(n => TestData.Find<TextBox>(customer, n).Text).ToArray();
                        TestData.Find<Button>(customer, "btnLuu").PerformClick();
                    });
                    TestData.Find<Button>(ask, "btnDongY").PerformClick();
                });
                page[1] = Printed(quote.PerformClick);

                string kept = TestData.Find<TextBox>(main, "ProductCodeTextBox").Text;

                // Without the right to add customers the slip is printed for the name typed on the order.
                TestData.Find<Button>(main, "salesNewButton").PerformClick();
                ClickCell(TestData.Find<DataGridView>(main, "ProductGrid"), 0, "Bút bi");
                TestData.Find<TextBox>(main, "NameTextBox").Text = "2";
                TestData.Find<Button>(main, "addSaleButton").PerformClick();
                TestData.Find<TextBox>(main, "ProductCodeTextBox").Text = "Lê Văn Cường";
                Form1.bool_ManHinh_BanHang_KhachHang_Them = false;
                List<string> refused = new List<string>();
                TestData.Answer<ThongBao>(ask =>
                {
                    AnswerNo(refused);
                    TestData.Find<Button>(ask, "btnDongY").PerformClick();
                });
                string typed = Printed(quote.PerformClick);

                Assert.StartsWith("BaoGia.rdlc\n", page[0]);
                Assert.Contains("\nTenKH: Nguyễn Văn An\n", page[0]);
                Assert.Contains("\n1\t\t\t\t\tBút bi\tCây\t3\t5,000\t15,000\t\n", page[0]);
                Assert.Equal(new[] { "Trần Thị Bình", "0912345678" }, shown);
                Assert.Contains("\nTenKH: Trần Thị Bình\n", page[1]);
                Assert.Contains("\nTongTien: 5,000\n", page[1]);
                Assert.Equal("Trần Thị Bình", Row("SELECT Ten FROM KhachHang WHERE Ma = 2")[0]);
                Assert.Equal("Trần Thị Bình", kept);
                Assert.Null(Row("SELECT * FROM BangHoaDon"));
                Assert.Equal(new[] { "Bạn không có quyền thêm khách hàng mới" }, refused);
                Assert.Contains("\nTenKH: Lê Văn Cường\n", typed);
                Assert.Contains("\nTongTien: 10,000\n", typed);
                Assert.Null(Row("SELECT * FROM KhachHang WHERE Ma = 3"));
            }
            finally
            {
                main.Close();
                Form1.bool_ManHinh_BanHang_KhachHang_Them = true;
            }
        }
        [Fact]
        public void AnOrderShowsInItsCustomersHistoryWhereANoteIsKeptAndTheStatementCountsItsReceiptOnce()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai, TenKhongDau) VALUES ('Nguyễn Văn An', '0901234567', 'nguyen van an'), ('Trần Thị Bình', '0912345678', 'tran thi binh')"));
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO BangHoaDon VALUES "
                + "('HD1', 10000, '" + today + "', 'admin', 1, 4000, 1, '" + today + " 00:00:01', '0---->Bút bi---->Cây---->2---->5,000---->3,000---->', '" + today + " 00:00:03---->4,000---->admin---->Quản trị---->PT1---->', '', '2', '', ''), "
                + "('PT1', 4000, '" + today + "', 'admin', 1, 4000, 1, '" + today + " 00:00:03', 'HD1', '', '', '3', '', ''), "
                + "('HD2', 7000, '" + today + "', 'admin', 2, 7000, 2, '" + today + " 00:00:02', '0---->Thước kẻ---->Cái---->1---->7,000---->4,000---->', '', '', '0', '', '')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                // The history of customer 00001, listed by Enter in the screen's search box.
                TestData.Click(TestData.Find<Label>(main, "label10"));
                TestData.Find<TextBox>(main, "amountTextBox").Text = "00001";
                TestData.Key(TestData.Find<TextBox>(main, "searchBox"), Keys.Return);
                DataGridView history = TestData.Find<DataGridView>(main, "orderGrid");
                string[] listed = history.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[4].Value) + Convert.ToString(r.Cells[5].Value)).Where(t => t != "").ToArray();
                history.CurrentCell = history.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells[4].Value) == "HD1").Cells[2];
                TestData.Answer<GhiChu>(note =>
                {
                    TestData.Find<TextBox>(note, "txtGhiChu").Text = "Giao trước 5 giờ";
                    TestData.Find<Button>(note, "btnLuu").PerformClick();
                });
                TestData.Find<ContextMenuStrip>(main, "salesDebtMenu").Items["salesDebtNoteItem"].PerformClick();
                string page = Printed(TestData.Find<Button>(main, "salesDebtPrintButton").PerformClick);

                Assert.Equal(new[] { "PT1", "Thu tiền", "HD1", "Bút bi" }, listed);
                Assert.Equal("Giao trước 5 giờ", Row("SELECT GhiChu FROM BangHoaDon WHERE Ma = 'HD1'")[0]);
                Assert.Equal("Giao trước 5 giờ", history.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells[4].Value) == "HD1").Cells[16].Value);
                // The statement of the checked invoice and receipt: sold 10,000, paid 4,000 (the receipt counted once).
                Assert.Contains("\nTongTien: 10,000\n", page);
                Assert.Contains("\nDuNoCu: Dư nợ cũ: 4,000\n", page);
            }
            finally
            {
                main.Close();
            }
        }
    }
}
