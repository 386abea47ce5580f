using System;
using System.Data;
using System.Drawing.Printing;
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

        [Fact]
        public void TheDebtListOfTheSalesScreenShowsWhoOwesAndPrintsTheirNotice()
        {
            TestData.NewDataFile();
            AddSupplier();
            AddImport("01032024NH1", 500000, 0, "2024-03-01 09:00:00", "1");
            AddImport("02032024NH1", 300000, 100000, "2024-03-02 10:00:00", "2");
            AddImport("03032024NH1", 200000, 200000, "2024-03-03 11:00:00", "0");
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "label10"));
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
            }
            finally
            {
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
                string shownName = null, shownDebt = null, typed = null;
                string[] refusals = new string[2];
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
                    save.PerformClick();
                });
                MenuItem(main, "mnuSupplierPay").PerformClick();

                Assert.Equal("Công ty Minh Phát", shownName);
                Assert.Equal("800,000", shownDebt);
                Assert.Equal(new[] { "Chưa nhập số tiền!", "Số tiền trả lớn hơn số tiền còn nợ (800,000)!" }, refusals);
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
    }
}
