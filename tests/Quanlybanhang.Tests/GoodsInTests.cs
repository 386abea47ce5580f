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
            Form1 main = OpenGoodsIn();
            try
            {
                TestData.Find<CheckBox>(main, "cb_ChietKhau_NhapHang").Checked = true;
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
                AddLine(main, "Thước kẻ", "2", null);
                ComboBox rate = TestData.Find<ComboBox>(main, "SupplierComboBox");
                rate.Text = "10";
                Raise(rate, "OnLeave");
                Assert.Equal("29,500", TestData.Find<TextBox>(main, "WarrantyTextBox").Text);
                Assert.Equal("2,950", TestData.Find<TextBox>(main, "ReturnReasonTextBox").Text);
                Assert.Equal("26,550", TestData.Find<TextBox>(main, "BarcodeTextBox").Text);
                TestData.Find<ComboBox>(main, "comboBox05").SelectedIndex = 1;
                string[] message = new string[1];
                Reply(message, 0, false);
                TestData.Find<Button>(main, "btnImportCheckout").PerformClick();

                Assert.Equal("Đã lưu công nợ! Bạn có muốn in không?", message[0]);
                DataTable slip = Data.ExecuteQuery("SELECT Ma, TongTien, DaTra, MaKH, HangHoa, Loai, ChietKhau FROM BangHoaDon_NhapHang");
                string code = slip.Rows[0][0].ToString();
                Assert.EndsWith("NH1", code);
                Assert.Equal(new object[] { code, 26550L, 0L, 1L, "1---->Bút bi---->Cây---->5---->3,500---->0---->---->0---->Thước kẻ---->Cái---->2---->6,000---->0---->", "1", "0#10#2,950#29,500" },
                    slip.Rows.Cast<DataRow>().Single().ItemArray);
                Assert.Equal("16.0 3500", Value("SELECT SoLuong || ' ' || GiaMua FROM HangHoa WHERE Ma = 'Bút bi'"));
                Assert.Equal(6.0, Convert.ToDouble(Value("SELECT SoLuong FROM HangHoa WHERE Ma = 'Thước kẻ'")));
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
    }
}
