using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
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

        private static DataRow Row(string sql)
        {
            DataTable rows = new Resources.OleDbDataAccessBase().ExecuteQuery(sql);
            return rows.Rows.Count == 0 ? null : rows.Rows[0];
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
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 10, 3000)"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai) VALUES ('Nguyễn Văn An', '0901234567')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Find<CheckBox>(main, "cbChucNang_BanHang").Checked = true;
                TestData.Find<ComboBox>(main, "codeComboBox").SelectedItem = "Nguyễn Văn An";
                ClickCell(TestData.Find<DataGridView>(main, "ProductGrid"), 0, "Bút bi");
                TestData.Find<TextBox>(main, "NameTextBox").Text = "2";
                TestData.Find<Button>(main, "addSaleButton").PerformClick();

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
                Assert.Equal("0---->Bút bi---->Cây---->2---->5,000---->3,000---->", invoice["HangHoa"]);
                Assert.Equal("2", invoice["Loai"]);
                DataRow receipt = Row("SELECT * FROM BangHoaDon WHERE Loai = '3'");
                Assert.Equal(4000L, Convert.ToInt64(receipt["TongTien"]));
                Assert.Equal(invoice["Ma"], receipt["HangHoa"]);
                Assert.Equal(8.0, Convert.ToDouble(Row("SELECT SoLuong FROM HangHoa WHERE Ma = 'Bút bi'")[0]));
                Assert.Equal(0, TestData.Find<DataGridView>(main, "CartGrid").Rows.Count);
            }
            finally
            {
                main.Close();
                Form1.bool_ManHinhThanhToan_BanHang = false;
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
    }
}
