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
    public class WarrantyFormTests
    {
        // Saves warranty mode with the one-item receive screen (layout 0), logs in as the admin and opens the warranty screen.
        private static Form1 OpenWarrantyScreen()
        {
            Assert.True(Data.ExecuteUpdateWithCount("UPDATE TenPhieuIn SET bool_CheDoBaohanh = 1, int_GiaoDienBaoHanh = 0"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            Assert.True(Form1.bool_CheDoBaohanh);
            TestData.Click(TestData.Find<Label>(main, "lblWarrantyTab"));
            Assert.True(TestData.Find<TabControl>(main, "tabControl01").Visible);
            return main;
        }

        private static Resources.OleDbDataAccessBase Data
        {
            get { return new Resources.OleDbDataAccessBase(); }
        }

        private static DataRow Row(string sql)
        {
            DataTable rows = Data.ExecuteQuery(sql);
            return rows.Rows.Count == 0 ? null : rows.Rows[0];
        }

        private static void SelectRow(DataGridView grid, int index)
        {
            grid.CurrentCell = grid.Rows[index].Cells[0];
            grid.Rows[index].Selected = true;
        }

        // A context-menu item of the main window by its field name (menu items are not controls).
        private static ToolStripMenuItem MenuItem(Form1 main, string name)
        {
            return (ToolStripMenuItem)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(main);
        }

        private static string[] Column(DataGridView grid, int column)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => (r.Cells[column].Value ?? "").ToString()).ToArray();
        }

        [Fact]
        public void AnItemReceivedForWarrantyGetsATicketThatTheListFindsAndTheSlipShows()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, SoLuong) VALUES ('Chuột không dây', 'Cái', 5)"));
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai, DiaChi) VALUES ('Nguyễn Văn An', '0901234567', 'Hà Nội')"));
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO Nhom_Bao_Hanh_Hang (Ten_Nhom) VALUES ('Chuột')"));
            Form1 main = OpenWarrantyScreen();
            try
            {
                NhanBaoHanh form = TestData.Find<NhanBaoHanh>(main, "warrantyForm");
                Button save = TestData.Find<Button>(main, "button36");
                Assert.Same(TestData.Find<TabControl>(main, "tabControl03").TabPages[0], form.Parent);
                Assert.Same(form.panel1, save.Parent);
                TestData.Find<ComboBox>(form, "cbbKhachHang").SelectedItem = "Nguyễn Văn An";
                Assert.Equal("0901234567", TestData.Find<TextBox>(form, "txtDienThoai").Text);
                TestData.Find<ComboBox>(form, "cbbMaHang").Text = "Chuột không dây";
                TestData.Find<TextBox>(form, "txtSoSeri").Text = "SN-0042";
                TestData.Find<TextBox>(form, "txtLoiLucNhan").Text = "Không nhận chuột";
                TestData.Find<TextBox>(form, "txtPhuKien").Text = "Đầu thu USB";
                TestData.Find<ComboBox>(form, "cbbNhomBaoHanh").SelectedItem = "Chuột";
                TestData.Find<TextBox>(form, "txtChiPhi").Text = "50000";
                string saved = null;
                TestData.Answer<ThongBao>(dialog =>
                {
                    saved = dialog.Controls["lblNoiDung"].Text;
                    TestData.Find<Button>(dialog, "btnHuy").PerformClick();
                });
                save.PerformClick();

                DataRow receipt = Row("SELECT * FROM Hang_Bao_Hanh");
                Assert.NotNull(receipt);
                string code = receipt["So_HBH"].ToString();
                Assert.Equal(DateTime.Now.ToString("ddMMyyyy") + "NBH1", code);
                Assert.Contains(code, saved);
                Assert.Equal("Chuột không dây", receipt["Ma_Hang_Bao_Hanh"]);
                Assert.Equal("admin", receipt["Ten_Hang_Bao_Hanh"]);
                Assert.Equal("Nguyễn Văn An", receipt["Khach_Hang"]);
                Assert.Equal("Chuột", receipt["Doi_Tuong"]);
                Assert.Equal("False", receipt["Pending"]);
                string[] packed = receipt["MaBH_TenBH_Nhom_Cap"].ToString().Split(new[] { "~|~" }, StringSplitOptions.None);
                Assert.Equal(new[] { "Nguyễn Văn An", "0901234567", "Hà Nội", "1", "Chuột không dây", "SN-0042", "", "", "Không nhận chuột", "Đầu thu USB", "", "Chuột", "", "", "admin", "50000" }, packed);
                Assert.Equal(1.0, Convert.ToDouble(Row("SELECT SoLuongGiu FROM HangHoa WHERE Ma = 'Chuột không dây'")[0]));
                Assert.Equal("", TestData.Find<ComboBox>(form, "cbbMaHang").Text);
                DataGridView held = TestData.Find<DataGridView>(main, "dgvShortResults");
                Assert.Equal(new[] { "Chuột", "Chuột không dây", "1" }, held.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value.ToString()).ToArray());

                TestData.Find<TabControl>(main, "tabControl03").SelectedIndex = 1;
                TestData.Find<Button>(main, "btnWTicketSearch").PerformClick();
                DataGridView tickets = TestData.Find<DataGridView>(main, "mainDataGrid");
                Assert.Equal(new[] { code, "" }, Column(tickets, 4));
                Assert.Equal("Nguyễn Văn An", tickets.Rows[0].Cells[5].Value);
                Assert.Equal("Chuột không dây", tickets.Rows[1].Cells[6].Value);
                Assert.Equal("SN-0042", tickets.Rows[1].Cells[7].Value);

                string slip = null;
                TestData.Answer<Print_PhieuBaoHanh>(window =>
                {
                    slip = TestData.Find<ReportViewer>(window, "reportViewer").LocalReport.ToString();
                    window.Close();
                });
                SelectRow(tickets, 0);
                MenuItem(main, "mnuWTicketPrint").PerformClick();
                Assert.Contains("TieuDe: PHIẾU NHẬN BẢO HÀNH", slip);
                Assert.Contains("SoPhieu: " + code, slip);
                Assert.Contains("KhachHang: Nguyễn Văn An", slip);
                Assert.Contains("TongTien: 50,000", slip);
                Assert.Contains("1\tChuột không dây\tSN-0042\tKhông nhận chuột\t1", slip);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void AnItemSentOutIsUpdatedWhenItsLinesComeBack()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh) VALUES ('Ổ cứng 1TB', 'Cái'), ('Bàn phím', 'Cái')"));
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO KhachHang_NhapHang (Ten) VALUES ('Công ty Minh Phát')"));
            // A ticket as the send screen saves it: two lines (code, serial, fault, qty, price, purchase date, accessories,
            // unit, returned, 2, 3, 4), nothing back yet.
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string lines = string.Join("---->", "Ổ cứng 1TB", "HD1", "Hỏng", "2", "0", "", "", "Cái", "False", "2", "3", "4",
                "Bàn phím", "BP7", "Liệt phím", "1", "0", "", "Dây cáp", "Cái", "False", "2", "3", "4");
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO BaoHanh_Gui VALUES ('01012026GBH1', 0, '" + now.Substring(0, 10) + "', 'admin', 1, 0, 1, '"
                + now + "', '" + lines + "', '', 'Gửi hãng', '4', 'Gửi hãng Gui hang', 'False', '', '-o cung 1tb-hd1-hong-', '" + now + "')"));
            Form1 main = OpenWarrantyScreen();
            try
            {
                TestData.Find<TabControl>(main, "tabControl01").SelectedIndex = 1;
                TestData.Find<TabControl>(main, "tabControl04").SelectedIndex = 1;
                TestData.Find<Button>(main, "btnWSendListSearch").PerformClick();
                DataGridView sent = TestData.Find<DataGridView>(main, "warrantyGrid");
                Assert.Equal("01012026GBH1", sent.Rows[0].Cells[14].Value);

                TestData.Answer<CapNhatGuiBaoHanh>(form =>
                {
                    DataGridView items = TestData.Find<DataGridView>(form, "dgvHangHoa");
                    Assert.Equal(new[] { "Ổ cứng 1TB", "Bàn phím" }, Column(items, 0));
                    items.Rows[0].Cells[5].Value = true;
                    TestData.Find<TextBox>(form, "txtGhiChu").Text = "Đã nhận ổ cứng";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                SelectRow(sent, 0);
                MenuItem(main, "mnuWSendListUpdate").PerformClick();

                DataRow ticket = Row("SELECT * FROM BaoHanh_Gui");
                Assert.Equal("8", ticket["Loai"]);
                Assert.Equal("Đã nhận ổ cứng", ticket["GhiChu"]);
                Assert.Equal("Đã nhận ổ cứng Da nhan o cung", ticket["TimKiem"]);
                string[] parts = ticket["HangHoa"].ToString().Split(new[] { "---->" }, StringSplitOptions.None);
                Assert.Equal(24, parts.Length);
                Assert.Equal("True", parts[8]);
                Assert.Equal("False", parts[20]);
                Assert.Equal(2.0, Convert.ToDouble(Row("SELECT SoLuongGiu FROM HangHoa WHERE Ma = 'Ổ cứng 1TB'")[0]));
                Assert.Equal(0.0, Convert.ToDouble(Row("SELECT SoLuongGiu FROM HangHoa WHERE Ma = 'Bàn phím'")[0]));
                Assert.Equal("8", sent.Rows[0].Cells[15].Value);
                Assert.Equal("Đã nhận ổ cứng", sent.Rows[0].Cells[12].Value);
                Assert.Equal(new[] { "", "Đã trả", "" }, Column(sent, 17));

                TestData.Answer<CapNhatGuiBaoHanh>(form =>
                {
                    DataGridView items = TestData.Find<DataGridView>(form, "dgvHangHoa");
                    Assert.Equal(true, items.Rows[0].Cells[5].Value);
                    items.Rows[1].Cells[5].Value = true;
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                SelectRow(sent, 0);
                MenuItem(main, "mnuWSendListUpdate").PerformClick();

                ticket = Row("SELECT * FROM BaoHanh_Gui");
                Assert.Equal("3", ticket["Loai"]);
                Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), ticket["NgayTra"].ToString().Substring(0, 10));
                Assert.Equal(1.0, Convert.ToDouble(Row("SELECT SoLuongGiu FROM HangHoa WHERE Ma = 'Bàn phím'")[0]));
                Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), sent.Rows[0].Cells[11].Value);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void AWarrantyGroupIsAddedRenamedWithItsReceiptsAndDeleted()
        {
            TestData.NewDataFile();
            Form1 main = OpenWarrantyScreen();
            try
            {
                TestData.Find<TabControl>(main, "tabControl01").SelectedIndex = 2;
                DataGridView groups = TestData.Find<DataGridView>(main, "dgvSelectedReturns");
                ComboBox receiptGroups = TestData.Find<ComboBox>(TestData.Find<NhanBaoHanh>(main, "warrantyForm"), "cbbNhomBaoHanh");
                TestData.Answer<NhomSanPhamBaoHanh>(form =>
                {
                    TestData.Find<TextBox>(form, "txtTenNhom").Text = "Máy in";
                    TestData.Find<TextBox>(form, "txtGhiChu").Text = "Máy in laser";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnWGroupAdd").PerformClick();
                Assert.Equal("Máy in laser", Row("SELECT GhiChu FROM Nhom_Bao_Hanh_Hang WHERE Ten_Nhom = 'Máy in'")[0]);
                Assert.Equal(new[] { "Tất cả", "Máy in" }, Column(groups, 0));
                Assert.Contains("Máy in", receiptGroups.Items.Cast<string>());

                Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO Hang_Bao_Hanh (So_HBH, Ma_Hang_Bao_Hanh, Doi_Tuong) VALUES ('01012026NBH1', 'Canon 2900', 'Máy in')"));
                string shown = null;
                TestData.Answer<NhomSanPhamBaoHanh>(form =>
                {
                    shown = TestData.Find<TextBox>(form, "txtGhiChu").Text;
                    TestData.Find<TextBox>(form, "txtTenNhom").Text = "Máy in văn phòng";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                SelectRow(groups, 1);
                TestData.Find<Button>(main, "btnWGroupEdit").PerformClick();
                Assert.Equal("Máy in laser", shown);
                Assert.Equal(new[] { "Tất cả", "Máy in văn phòng" }, Column(groups, 0));
                Assert.Equal("Máy in văn phòng", Row("SELECT Doi_Tuong FROM Hang_Bao_Hanh")[0]);

                TestData.Answer<ThongBao>(dialog => TestData.Find<Button>(dialog, "btnDongY").PerformClick());
                SelectRow(groups, 1);
                TestData.Find<Button>(main, "btnWGroupDelete").PerformClick();
                Assert.Null(Row("SELECT * FROM Nhom_Bao_Hanh_Hang"));
                Assert.Equal(new[] { "Tất cả" }, Column(groups, 0));
                Assert.DoesNotContain("Máy in văn phòng", receiptGroups.Items.Cast<string>());
            }
            finally
            {
                main.Close();
            }
        }
    }
}
