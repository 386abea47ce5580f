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
                TestData.Find<ComboBox>(main, "searchFieldComboBox").SelectedIndex = 1;
                TestData.Find<TextBox>(main, "searchTextBox").Text = "sn-0042";
                TestData.Key(TestData.Find<TextBox>(main, "searchTextBox"), Keys.Return);
                Assert.Equal(new[] { code, "" }, Column(tickets, 4));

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
                Assert.True(TestData.Find<Label>(main, "panelBHoverLabel").Visible);
                TestData.Click(TestData.Find<Label>(main, "warrantyToolbar"));
                Assert.Equal(2, TestData.Find<TabControl>(main, "tabControl01").SelectedIndex);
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

        // Saves warranty mode with the ticket screen (layout 1), logs in as the admin and opens the warranty screen.
        private static Form1 OpenTicketScreen()
        {
            Assert.True(Data.ExecuteUpdateWithCount("UPDATE TenPhieuIn SET bool_CheDoBaohanh = 1, int_GiaoDienBaoHanh = 1"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            TestData.Click(TestData.Find<Label>(main, "lblWarrantyTab"));
            Assert.True(TestData.Find<TabControl>(main, "tabControl02").Visible);
            return main;
        }

        // In the ticket layout the stock list is page 2, as "Tồn kho bảo hành" selects it; "Kho bảo hành" still opens the goods page.
        [Fact]
        public void TheTicketLayoutsStockEntryOpensTheStockListAndItsGoodsEntryTheGoods()
        {
            TestData.NewDataFile();
            Form1 main = OpenTicketScreen();
            try
            {
                TabControl pages = TestData.Find<TabControl>(main, "tabControl01");
                TestData.Click(TestData.Find<Label>(main, "cbPhieuBaoHanhChitiet"));
                Assert.Same(TestData.Find<TabPage>(main, "tabPageWarrantyStock"), pages.SelectedTab);
                TestData.Click(TestData.Find<Label>(main, "warrantyToolbar"));
                Assert.Same(TestData.Find<TabPage>(main, "tabPageWarrantyGoods"), pages.SelectedTab);
            }
            finally
            {
                main.Close();
            }
        }

        // A line of the ticket screen: item code, serial, fault, quantity, repair price, purchase date, accessories.
        private static void AddTicketLine(Form1 main, params string[] line)
        {
            string[] boxes = { "searchTextBox4", "itemNameTextBox", "unitInputTextBox", "quantityTextBox", "priceTextBox", "noteTextBox", "searchBox2" };
            for (int i = 0; i < boxes.Length; i++)
            {
                TestData.Find<TextBox>(main, boxes[i]).Text = i < line.Length ? line[i] : "";
            }
            TestData.Find<Button>(main, "button31").PerformClick();
        }

        // Answers the next message box with Yes (btnDongY) or No, keeping its text; then the answer to what follows it.
        private static void Answer(List<string> messages, bool yes, Action then = null)
        {
            TestData.Answer<ThongBao>(dialog =>
            {
                messages.Add(dialog.Controls["lblNoiDung"].Text);
                then?.Invoke();
                TestData.Find<Button>(dialog, yes ? "btnDongY" : "btnHuy").PerformClick();
            });
        }

        // The text of the slip window that opens next, which is then closed.
        private static void ReadSlip(List<string> slips)
        {
            TestData.Answer<Print_PhieuBaoHanh>(window =>
            {
                slips.Add(TestData.Find<ReportViewer>(window, "reportViewer").LocalReport.ToString());
                window.Close();
            });
        }

        // A user's click on a grid cell (makes it current and raises CellClick).
        private static void ClickCell(DataGridView grid, int row, int column)
        {
            grid.CurrentCell = grid.Rows[row].Cells[column];
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row) });
        }

        private static string Lines(params string[][] lines)
        {
            return string.Join("---->", lines.Select(l => string.Join("---->", l)));
        }

        // A ticket as the ticket screen saves it (code, customer, status, lines of 12 fields), its items held.
        private static void InsertTicket(string code, int customer, string status, params string[][] lines)
        {
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO BaoHanh (Ma, TongTien, Ngay, MaNV, STT, MaKH, ThoiGian, HangHoa, Loai, HenTra, NgayHenTra, NgayTra) VALUES ('"
                + code + "', 0, '" + now.Substring(0, 10) + "', 'admin', 1, " + customer + ", '" + now + "', '" + Lines(lines) + "', '" + status + "', 'False', '" + now + "', '" + now + "')"));
            foreach (string[] line in lines.Where(l => l[8] == "False"))
            {
                Assert.True(Data.ExecuteUpdateWithCount("UPDATE HangHoa SET SoLuongGiu = SoLuongGiu + " + line[3] + " WHERE Ma = '" + line[0] + "'"));
            }
        }

        private static double Held(string code)
        {
            return Convert.ToDouble(Row("SELECT SoLuongGiu FROM HangHoa WHERE Ma = '" + code + "'")[0]);
        }

        private static void SearchTickets(Form1 main, int filter)
        {
            TestData.Find<TabControl>(main, "tabControl02").SelectedIndex = 1;
            TestData.Find<ComboBox>(main, "filterComboBox3").SelectedIndex = filter;
            TestData.Find<Button>(main, "btnWReceiveListSearch").PerformClick();
        }

        [Fact]
        public void ATicketOfSeveralLinesForANewCustomerIsSavedHeldAndItsSlipOffered()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, SoLuong) VALUES ('Máy in Canon', 'Cái', 5), ('Hộp mực', 'Hộp', 9)"));
            Form1 main = OpenTicketScreen();
            try
            {
                AddTicketLine(main, "Máy in Canon", "CN-1", "Kẹt giấy", "1", "150000", "01/2026", "Dây nguồn");
                AddTicketLine(main, "Hộp mực", "", "Mờ", "2", "20000", "", "Vỏ hộp 'zin'");
                Assert.Equal("170,000", TestData.Find<TextBox>(main, "LocationTextBox").Text);
                TestData.Find<TextBox>(main, "TextBoxBarcode").Text = "Trần Thị Bình";
                TestData.Find<TextBox>(main, "ModelTextBox").Text = "0912000111";
                TestData.Find<TextBox>(main, "ImportPriceTextBox").Text = "Đà Nẵng";
                TestData.Find<TextBox>(main, "SearchTextBox").Text = "Khách gửi kèm hộp";
                DateTimePicker promised = TestData.Find<DateTimePicker>(main, "dt_NgayBaoHanh");
                Assert.False(promised.Enabled);
                TestData.Find<CheckBox>(main, "warrantyCheckBox").Checked = true;
                Assert.True(promised.Enabled);
                promised.Value = new DateTime(2026, 12, 20);
                List<string> messages = new List<string>(), slips = new List<string>();
                TestData.Answer<ThongBao>(noCustomer =>
                {
                    messages.Add(noCustomer.Controls["lblNoiDung"].Text);
                    TestData.Answer<KhachHang_Auto>(customer =>
                    {
                        Answer(messages, true);
                        ReadSlip(slips);
                        TestData.Find<Button>(customer, "btnLuu").PerformClick();
                    });
                    TestData.Find<Button>(noCustomer, "btnDongY").PerformClick();
                });
                TestData.Find<Button>(main, "btnWReceiveSave").PerformClick();

                Assert.Equal(new[] { "Chưa chọn khách hàng!\nBạn có muốn thêm mới không?", "Đã lưu hóa đơn! Bạn có muốn in hóa đơn không?" }, messages);
                DataRow customerRow = Row("SELECT Ma, DienThoai, DiaChi FROM KhachHang WHERE Ten = 'Trần Thị Bình'");
                Assert.Equal("0912000111", customerRow[1]);
                DataRow ticket = Row("SELECT * FROM BaoHanh");
                string code = ticket["Ma"].ToString();
                Assert.EndsWith("BH1", code);
                Assert.Equal(170000L, Convert.ToInt64(ticket["TongTien"]));
                Assert.Equal(Convert.ToInt64(customerRow[0]), Convert.ToInt64(ticket["MaKH"]));
                Assert.Equal("0", ticket["Loai"]);
                Assert.Equal("Khách gửi kèm hộp", ticket["GhiChu"]);
                Assert.Equal("True", ticket["HenTra"]);
                Assert.StartsWith("2026-12-20", ticket["NgayHenTra"].ToString());
                Assert.Equal(Lines(new[] { "Máy in Canon", "CN-1", "Kẹt giấy", "1", "150,000", "01/2026", "Dây nguồn", "Cái", "False", "2", "3", "4" },
                    new[] { "Hộp mực", "", "Mờ", "2", "20,000", "", "Vỏ hộp 'zin'", "Hộp", "False", "2", "3", "4" }), ticket["HangHoa"]);
                Assert.Equal(1.0, Held("Máy in Canon"));
                Assert.Equal(2.0, Held("Hộp mực"));
                Assert.Equal("8", Row("SELECT Loai FROM BangHoaDon WHERE Ma = '" + code + "'")[0]);
                Assert.Contains("TieuDe: PHIẾU NHẬN BẢO HÀNH", slips[0]);
                Assert.Contains("KhachHang: Trần Thị Bình", slips[0]);
                Assert.Contains("1\tMáy in Canon\tCN-1\tKẹt giấy\t1\tCái\t150,000\t01/2026\tDây nguồn", slips[0]);
                Assert.Equal(0, TestData.Find<DataGridView>(main, "ReturnGrid").Rows.Count);

                TestData.Find<TextBox>(main, "searchTextBox3").Text = "canon";
                SearchTickets(main, 0);
                DataGridView tickets = TestData.Find<DataGridView>(main, "resultGrid2");
                Assert.Equal(new[] { code, "" }, Column(tickets, 4));
                Assert.Equal("Trần Thị Bình", tickets.Rows[0].Cells[5].Value);
                Assert.Equal("CN-1", tickets.Rows[1].Cells[7].Value);
                Assert.Equal("Dây nguồn", tickets.Rows[1].Cells[11].Value);
                Assert.Equal("150,000", TestData.Find<TextBox>(main, "totalTextBox4").Text);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ACustomerTypedByPartOfTheNameIsFilledInOnReturn()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, TenKhongDau, DienThoai) VALUES ('Trần Thị Bình', 'tran thi binh', '0912345678')"));
            Form1 main = OpenTicketScreen();
            try
            {
                TextBox name = TestData.Find<TextBox>(main, "TextBoxBarcode");
                name.Text = "Trần Thị";
                List<string> messages = new List<string>();
                Timer answers = JournalTests.AnswerYes(messages);
                TestData.Key(name, Keys.Return);
                answers.Stop();
                answers.Dispose();
                Assert.Empty(messages);
                Assert.Equal("0912345678", TestData.Find<TextBox>(main, "ModelTextBox").Text);
                Assert.Equal("00001", TestData.Find<TextBox>(main, "ColorTextBox").Text);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ATicketReturnedLineByLineInTheUpdateFormReleasesItsHeldStock()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, SoLuong) VALUES ('Máy in Canon', 'Cái', 5), ('Hộp mực', 'Hộp', 9)"));
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai) VALUES ('Nguyễn Văn An', '0901234567')"));
            InsertTicket("01012026BH1", 1, "0", new[] { "Máy in Canon", "CN-1", "Kẹt giấy", "1", "150,000", "", "", "Cái", "False", "2", "3", "4" },
                new[] { "Hộp mực", "", "Mờ", "2", "20,000", "", "", "Hộp", "False", "2", "3", "4" });
            Form1 main = OpenTicketScreen();
            try
            {
                SearchTickets(main, 1);
                DataGridView tickets = TestData.Find<DataGridView>(main, "resultGrid2");
                List<string> messages = new List<string>(), slips = new List<string>();
                TestData.Answer<CapNhatBaoHanh>(form =>
                {
                    DataGridView lines = TestData.Find<DataGridView>(form, "recordsGrid");
                    Assert.Equal(new[] { "Máy in Canon", "Hộp mực" }, Column(lines, 0));
                    Assert.Equal("170,000", TestData.Find<TextBox>(form, "totalTextBox").Text);
                    ClickCell(lines, 1, 8);
                    TestData.Find<TextBox>(form, "productNameTextBox").Text = "Đã thay mực";
                    Answer(messages, true);
                    ReadSlip(slips);
                    TestData.Find<Button>(form, "updateButton").PerformClick();
                });
                SelectRow(tickets, 0);
                MenuItem(main, "mnuWReceiveListEdit").PerformClick();

                DataRow ticket = Row("SELECT * FROM BaoHanh");
                Assert.Equal("8", ticket["Loai"]);
                Assert.Equal("Đã thay mực", ticket["GhiChu"]);
                Assert.Equal(new[] { "False", "True" }, ticket["HangHoa"].ToString().Split(new[] { "---->" }, StringSplitOptions.None).Where((f, i) => i % 12 == 8));
                Assert.Equal(1.0, Held("Máy in Canon"));
                Assert.Equal(0.0, Held("Hộp mực"));
                Assert.Contains("TieuDe: PHIẾU TRẢ BẢO HÀNH", slips[0]);
                Assert.Equal("8", tickets.Rows[0].Cells[18].Value);

                TestData.Answer<CapNhatBaoHanh>(form =>
                {
                    DataGridView lines = TestData.Find<DataGridView>(form, "recordsGrid");
                    Assert.Equal(new object[] { false, true }, lines.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[8].Value));
                    ClickCell(lines, 0, 8);
                    Assert.True(TestData.Find<CheckBox>(form, "selectAllCheckBox").Checked);
                    Answer(messages, false, () => Answer(messages, true));
                    TestData.Find<Button>(form, "updateButton").PerformClick();
                });
                SelectRow(tickets, 0);
                MenuItem(main, "mnuWReceiveListEdit").PerformClick();

                ticket = Row("SELECT * FROM BaoHanh");
                Assert.Equal("3", ticket["Loai"]);
                Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), ticket["NgayTra"].ToString().Substring(0, 10));
                Assert.Equal(0.0, Held("Máy in Canon"));
                Assert.Equal(0.0, Held("Hộp mực"));
                Assert.Equal("Không có dữ liệu!", messages.Last());
                SearchTickets(main, 2);
                Assert.Equal("01012026BH1", tickets.Rows[0].Cells[4].Value);
                Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), tickets.Rows[0].Cells[14].Value);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void TicketsAreNotedExportedAndDeletedWithTheirHeldStockPutBack()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, SoLuong) VALUES ('Máy in Canon', 'Cái', 5), ('Hộp mực', 'Hộp', 9)"));
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai) VALUES ('Nguyễn Văn An', '0901234567')"));
            InsertTicket("01012026BH1", 1, "0", new[] { "Máy in Canon", "CN-1", "Kẹt giấy", "1", "150,000", "", "", "Cái", "False", "2", "3", "4" });
            InsertTicket("01012026BH2", 1, "8", new[] { "Máy in Canon", "CN-2", "", "2", "0", "", "", "Cái", "False", "2", "3", "4" },
                new[] { "Hộp mực", "", "Mờ", "3", "20,000", "", "", "Hộp", "True", "2", "3", "4" });
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "qlbh-baohanh-" + Guid.NewGuid().ToString("N") + ".xls");
            Form1 main = OpenTicketScreen();
            try
            {
                SearchTickets(main, 1);
                DataGridView tickets = TestData.Find<DataGridView>(main, "resultGrid2");
                Assert.Equal(new[] { "01012026BH2", "", "", "01012026BH1", "" }, Column(tickets, 4));
                TestData.Answer<GhiChu>(note =>
                {
                    TestData.Find<TextBox>(note, "txtGhiChu").Text = "Gọi khách ngày mai";
                    TestData.Find<Button>(note, "btnLuu").PerformClick();
                });
                SelectRow(tickets, 3);
                MenuItem(main, "mnuWReceiveListNote").PerformClick();
                Assert.Equal("Gọi khách ngày mai", Row("SELECT GhiChu FROM BaoHanh WHERE Ma = '01012026BH1'")[0]);
                Assert.Equal("Gọi khách ngày mai", tickets.Rows[3].Cells[15].Value);

                ExcelImportTests.Export(main, "btnWReceiveListExport", file);
                string[] exported = System.IO.File.ReadAllLines(file);
                Assert.Equal(6, exported.Length);
                Assert.Contains("01012026BH1", exported[4]);
                Assert.Contains("Hộp mực", exported[3]);

                List<string> messages = new List<string>();
                Answer(messages, true);
                SelectRow(tickets, 3);
                MenuItem(main, "mnuWReceiveListDelete").PerformClick();
                Assert.Null(Row("SELECT * FROM BaoHanh WHERE Ma = '01012026BH1'"));
                Assert.Equal(2.0, Held("Máy in Canon"));
                Assert.Equal(new[] { "01012026BH2", "", "" }, Column(tickets, 4));

                Answer(messages, true, () => Answer(messages, true));
                TestData.Find<Button>(main, "btnWReceiveListDeleteChecked").PerformClick();
                Assert.Null(Row("SELECT * FROM BaoHanh"));
                Assert.Equal(0.0, Held("Máy in Canon"));
                Assert.Equal(0.0, Held("Hộp mực"));
                Assert.Equal("Không có dữ liệu!", messages.Last());
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void TheTicketScreenRefusesEmptyLinesUnknownItemsAndUpdatesThatTheStatusForbids()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, SoLuong) VALUES ('Máy in Canon', 'Cái', 5)"));
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten) VALUES ('Nguyễn Văn An')"));
            InsertTicket("01012026BH1", 1, "0", new[] { "Máy in Canon", "", "", "1", "0", "", "", "Cái", "False", "2", "3", "4" });
            InsertTicket("01012026BH2", 1, "3", new[] { "Máy in Canon", "", "", "1", "0", "", "", "Cái", "True", "2", "3", "4" });
            Form1 main = OpenTicketScreen();
            try
            {
                List<string> messages = new List<string>();
                Answer(messages, true);
                TestData.Find<Button>(main, "btnWReceiveSave").PerformClick();
                Answer(messages, true);
                AddTicketLine(main, "Máy in HP", "", "", "1");
                Answer(messages, true);
                AddTicketLine(main, "Máy in Canon", "", "", "");
                Assert.Equal(0, TestData.Find<DataGridView>(main, "ReturnGrid").Rows.Count);

                DataGridView tickets = TestData.Find<DataGridView>(main, "resultGrid2");
                SearchTickets(main, 1);
                Answer(messages, true);
                SelectRow(tickets, 0);
                MenuItem(main, "mnuWReceiveListPrintSlip").PerformClick();
                SearchTickets(main, 2);
                Answer(messages, true);
                SelectRow(tickets, 0);
                MenuItem(main, "mnuWReceiveListEdit").PerformClick();

                Assert.Equal(new[] { "Danh sách hàng bảo hành trống!", "Không tìm thấy mã hàng!\nMáy in HP", "Thiếu số lượng",
                    "Phiếu chưa trả hàng cho khách, chưa thể in phiếu trả hàng!", "Phiếu đã trả khách xong, không thể cập nhật!" }, messages);
                Assert.Equal(1.0, Held("Máy in Canon"));
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ItemsSentOutForANewSupplierLeaveTheHeldStockAndComeBackWhenTheTicketIsDeleted()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, SoLuongGiu) VALUES ('Ổ cứng 1TB', 'Cái', 3)"));
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "qlbh-guibaohanh-" + Guid.NewGuid().ToString("N") + ".xls");
            Form1 main = OpenTicketScreen();
            try
            {
                TestData.Find<TabControl>(main, "tabControl01").SelectedIndex = 1;
                TestData.Find<TextBox>(main, "CodeTextBox").Text = "Ổ cứng 1TB";
                TestData.Find<TextBox>(main, "NameTextBox2").Text = "HD1";
                TestData.Find<TextBox>(main, "TypeTextBox").Text = "Bad sector";
                TestData.Find<TextBox>(main, "PriceTextBox2").Text = "2";
                TestData.Find<TextBox>(main, "NoteTextBox2").Text = "Cáp SATA";
                TestData.Find<Button>(main, "button32").PerformClick();
                Assert.Equal(new[] { "Ổ cứng 1TB" }, Column(TestData.Find<DataGridView>(main, "itemsGrid"), 0));
                TestData.Find<TextBox>(main, "DebtAmountTextBox").Text = "Công ty Minh Phát";
                TestData.Find<TextBox>(main, "ExtraTextBox").Text = "Gửi hãng";
                List<string> messages = new List<string>(), slips = new List<string>();
                TestData.Answer<ThongBao>(noSupplier =>
                {
                    TestData.Answer<KhachHang_Auto>(supplier =>
                    {
                        Answer(messages, false);
                        TestData.Find<Button>(supplier, "btnLuu").PerformClick();
                    });
                    TestData.Find<Button>(noSupplier, "btnDongY").PerformClick();
                });
                TestData.Find<Button>(main, "btnWSendSave").PerformClick();

                DataRow ticket = Row("SELECT * FROM BaoHanh_Gui_DS");
                string code = ticket["Ma"].ToString();
                Assert.Equal("Công ty Minh Phát", ticket["TenKH"]);
                Assert.Equal("4", ticket["Loai"]);
                Assert.Equal(Lines(new[] { "Ổ cứng 1TB", "HD1", "Bad sector", "2", "0", "", "Cáp SATA", "Cái", "False", "2", "3", "4" }), ticket["HangHoa"]);
                Assert.Equal(1.0, Held("Ổ cứng 1TB"));
                Assert.Equal(0, TestData.Find<DataGridView>(main, "itemsGrid").Rows.Count);

                TestData.Find<TabControl>(main, "tabControl04").SelectedIndex = 1;
                TestData.Find<Button>(main, "btnWSendListSearch").PerformClick();
                DataGridView sent = TestData.Find<DataGridView>(main, "warrantyGrid");
                Assert.Equal(new[] { code, "" }, Column(sent, 4));
                Assert.Equal("Công ty Minh Phát", sent.Rows[0].Cells[5].Value);
                Assert.Equal(new[] { "", "Cáp SATA" }, Column(sent, 10));
                ReadSlip(slips);
                SelectRow(sent, 0);
                MenuItem(main, "mnuWSendListPrint").PerformClick();
                Assert.Contains("SoPhieu: " + code, slips[0]);
                Assert.Contains("Công ty Minh Phát", slips[0]);
                TestData.Answer<GhiChu>(note =>
                {
                    TestData.Find<TextBox>(note, "txtGhiChu").Text = "Hãng hẹn 7 ngày";
                    TestData.Find<Button>(note, "btnLuu").PerformClick();
                });
                SelectRow(sent, 0);
                MenuItem(main, "mnuWSendListNote").PerformClick();
                Assert.Equal("Hãng hẹn 7 ngày", Row("SELECT GhiChu FROM BaoHanh_Gui")[0]);
                ExcelImportTests.Export(main, "btnWSendListExport", file);
                Assert.Contains("Cáp SATA", System.IO.File.ReadAllText(file));

                Answer(messages, true, () => Answer(messages, true));
                SelectRow(sent, 0);
                MenuItem(main, "mnuWSendListDelete").PerformClick();
                Assert.Null(Row("SELECT * FROM BaoHanh_Gui"));
                Assert.Equal(3.0, Held("Ổ cứng 1TB"));
                Assert.Equal("Không tìm thấy !", messages.Last());
            }
            finally
            {
                main.Close();
            }
        }

        // Picks an item in the warranty stock form, types its quantity and adds it to the document.
        private static void AddStockLine(NhapTuKhoHang form, string code, string quantity)
        {
            DataGridView goods = TestData.Find<DataGridView>(form, "datagrid_hanghoa");
            DataGridViewRow row = goods.Rows.Cast<DataGridViewRow>().First(r => r.Cells[0].Value.ToString() == code);
            goods.CurrentCell = row.Cells[0];
            row.Selected = true;
            TestData.Find<TextBox>(form, "txtDoanhThuThuc").Text = quantity;
            TestData.Find<Button>(form, "but_nhaphangcu").PerformClick();
        }

        [Fact]
        public void GoodsTakenIntoTheWarrantyStockAreListedEditedAndDeletedWithTheStockReversed()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, SoLuong) VALUES ('Chuột không dây', 'Cái', 10), ('Bàn phím', 'Cái', 4)"));
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "qlbh-khobaohanh-" + Guid.NewGuid().ToString("N") + ".xls");
            Form1 main = OpenWarrantyScreen();
            try
            {
                TestData.Click(TestData.Find<Label>(main, "cbPhieuBaoHanhChitiet"));
                Assert.Equal(3, TestData.Find<TabControl>(main, "tabControl01").SelectedIndex);
                List<string> messages = new List<string>();
                TestData.Answer<NhapTuKhoHang>(form =>
                {
                    AddStockLine(form, "Chuột không dây", "3");
                    AddStockLine(form, "Bàn phím", "1");
                    TestData.Find<TextBox>(form, "txt_thanhtien").Text = "Hàng trưng bày";
                    Answer(messages, true);
                    TestData.Find<Button>(form, "button6").PerformClick();
                });
                TestData.Find<Button>(main, "btnWStockImport").PerformClick();

                Assert.Equal("Ban đã nhập hàng thành công.", messages.Last());
                DataRow document = Row("SELECT * FROM PhieuNhapHang");
                string code = document["SoChungTu"].ToString();
                Assert.Equal("Chuột không dây---->3---->Bàn phím---->1", document["StrArr_HangHoaDieuChinh"]);
                Assert.Equal("0", document["LoaiPhieu"]);
                Assert.Equal(7.0, Convert.ToDouble(Row("SELECT SoLuong FROM HangHoa WHERE Ma = 'Chuột không dây'")[0]));
                Assert.Equal(3.0, Held("Chuột không dây"));
                Assert.Equal(1.0, Held("Bàn phím"));

                TestData.Find<Button>(main, "btnWStockRefresh").PerformClick();
                DataGridView documents = TestData.Find<DataGridView>(main, "exportGrid");
                Assert.Equal(new[] { code, "", "" }, Column(documents, 4));
                Assert.Equal(new[] { "Nhập", "", "" }, Column(documents, 5));
                Assert.Equal(new[] { "", "Chuột không dây", "Bàn phím" }, Column(documents, 6));
                Assert.Equal("Hàng trưng bày", documents.Rows[0].Cells[8].Value);

                TestData.Answer<NhapTuKhoHang>(form =>
                {
                    DataGridView lines = TestData.Find<DataGridView>(form, "datagrid_donhang");
                    Assert.Equal(new[] { "Chuột không dây", "Bàn phím" }, Column(lines, 0));
                    lines.Rows.RemoveAt(1);
                    AddStockLine(form, "Chuột không dây", "5");
                    Answer(messages, true);
                    TestData.Find<Button>(form, "button6").PerformClick();
                });
                SelectRow(documents, 0);
                MenuItem(main, "mnuWStockEdit").PerformClick();
                Assert.Equal("Chuột không dây---->5", Row("SELECT StrArr_HangHoaDieuChinh FROM PhieuNhapHang")[0]);
                Assert.Equal(5.0, Convert.ToDouble(Row("SELECT SoLuong FROM HangHoa WHERE Ma = 'Chuột không dây'")[0]));
                Assert.Equal(5.0, Held("Chuột không dây"));
                Assert.Equal(0.0, Held("Bàn phím"));
                Assert.Equal(new[] { "", "Chuột không dây" }, Column(documents, 6));

                Assert.True(TestData.Find<CheckBox>(main, "cb_BaoHanh_TonKho_GhiChu").Checked);
                TestData.Find<CheckBox>(main, "cb_BaoHanh_TonKho_GhiChu").Checked = false;
                Assert.False(documents.Columns[8].Visible);
                Assert.Equal(0L, Convert.ToInt64(Row("SELECT bool_BaoHanh_TonKho_GhiChu FROM CauHinh")[0]));
                ExcelImportTests.Export(main, "btnWStockExport", file);
                Assert.Contains("Chuột không dây", System.IO.File.ReadAllText(file));

                Answer(messages, true, () => Answer(messages, true));
                SelectRow(documents, 0);
                MenuItem(main, "mnuWStockDelete").PerformClick();
                Assert.Equal("Không có dữ liệu!", messages.Last());
                Assert.Null(Row("SELECT * FROM PhieuNhapHang"));
                Assert.Equal(10.0, Convert.ToDouble(Row("SELECT SoLuong FROM HangHoa WHERE Ma = 'Chuột không dây'")[0]));
                Assert.Equal(0.0, Held("Chuột không dây"));
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void OnlyTheCheckedStockDocumentsAreDeletedEachReversedByItsKindAndNoneCheckedIsRefused()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, SoLuong, SoLuongGiu) VALUES ('Chuột không dây', 'Cái', 8, 2), ('Bàn phím', 'Cái', 5, 0)"));
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), before = DateTime.Today.ToString("yyyy-MM-dd HH:mm:ss");
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO PhieuNhapHang VALUES ('A/1', '" + now.Substring(0, 10) + "', 'admin', 1, '" + now + "', 'Chuột không dây---->2', '', '@', '0'), "
                + "('B/2', '" + now.Substring(0, 10) + "', 'admin', 2, '" + before + "', 'Bàn phím---->1', '', '@', '1')"));
            Form1 main = OpenWarrantyScreen();
            try
            {
                TestData.Click(TestData.Find<Label>(main, "cbPhieuBaoHanhChitiet"));
                TestData.Find<Button>(main, "btnWStockRefresh").PerformClick();
                DataGridView documents = TestData.Find<DataGridView>(main, "exportGrid");
                Assert.Equal(new[] { "A/1", "", "B/2", "" }, Column(documents, 4));
                ClickCell(documents, 0, 0);
                Assert.Equal("False", documents.Rows[0].Cells[9].Value);
                List<string> messages = new List<string>();
                Answer(messages, true);
                TestData.Find<Button>(main, "btnWStockDeleteChecked").PerformClick();

                Assert.Equal("Bạn có chắc chắn muốn xóa các hóa đơn đã chọn?", messages.Last());
                Assert.Equal("A/1", Row("SELECT group_concat(SoChungTu) FROM PhieuNhapHang")[0]);
                Assert.Equal(new[] { "A/1", "" }, Column(documents, 4));
                Assert.Equal(1.0, Held("Bàn phím"));
                Assert.Equal(4.0, Convert.ToDouble(Row("SELECT SoLuong FROM HangHoa WHERE Ma = 'Bàn phím'")[0]));
                Assert.Equal(2.0, Held("Chuột không dây"));

                ClickCell(documents, 0, 0);
                Answer(messages, true);
                TestData.Find<Button>(main, "btnWStockDeleteChecked").PerformClick();
                Assert.Equal("Chưa chọn hóa đơn nào!", messages.Last());
                Assert.NotNull(Row("SELECT * FROM PhieuNhapHang"));
            }
            finally
            {
                main.Close();
            }
        }

        // The stock list reads its own keyword box and the shared date pickers, which its page holds.
        [Fact]
        public void TheStockListIsFilteredByTheKeywordAndTheDatesOnItsPage()
        {
            TestData.NewDataFile();
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), before = DateTime.Today.AddDays(-3).ToString("yyyy-MM-dd HH:mm:ss");
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO PhieuNhapHang VALUES ('A/1', '', 'admin', 1, '" + now + "', 'Chuột không dây---->2', '', '@', '0'), "
                + "('B/2', '', 'admin', 2, '" + before + "', 'Bàn phím---->1---->Chuột bi---->4', '', '@', '1')"));
            Form1 main = OpenWarrantyScreen();
            try
            {
                TestData.Click(TestData.Find<Label>(main, "cbPhieuBaoHanhChitiet"));
                DateTimePicker from = TestData.Find<DateTimePicker>(main, "fromDatePicker");
                Assert.True(from.Visible && TestData.Find<DateTimePicker>(main, "toDatePicker").Visible);
                from.Value = DateTime.Today.AddDays(-5);
                TestData.Find<ComboBox>(main, "filterModeComboBox").SelectedIndex = 5;
                TextBox keyword = TestData.Find<TextBox>(main, "txtWStockKeyword");
                Assert.True(keyword.Visible);
                keyword.Text = "Chuột";
                TestData.Key(keyword, Keys.Return);
                DataGridView documents = TestData.Find<DataGridView>(main, "exportGrid");
                Assert.Equal(new[] { "", "Chuột không dây", "", "Chuột bi" }, Column(documents, 6));

                from.Value = DateTime.Today;
                TestData.Find<Button>(main, "btnWStockSearch").PerformClick();
                Assert.Equal(new[] { "A/1", "" }, Column(documents, 4));

                List<string> messages = new List<string>();
                Answer(messages, true);
                from.Value = DateTime.Today.AddDays(1);
                TestData.Find<Button>(main, "btnWStockSearch").PerformClick();
                Assert.Equal("Từ ngày phải nhỏ hơn đến ngày!", messages.Last());
                Assert.Equal(0, documents.RowCount);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void AReplacementIsTakenFromTheHeldStockAndRecordedBeforeTheTicketIsSaved()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, SoLuong, SoLuongGiu, BaoHanh) VALUES ('Máy in Canon', 'Cái', 5, 3, '12')"));
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai) VALUES ('Nguyễn Văn An', '0901234567')"));
            Assert.True(Data.ExecuteUpdateWithCount("UPDATE CauHinh SET str_ManHinhDoiMoiBaoHanh = '1'"));
            Form1 main = OpenTicketScreen();
            try
            {
                AddTicketLine(main, "Máy in Canon", "CN-1", "Hỏng nguồn", "1", "0");
                TestData.Find<TextBox>(main, "ColorTextBox").Text = "1";
                TestData.Find<CheckBox>(main, "rowCheckBox").Checked = true;
                List<string> messages = new List<string>();
                double heldAfterReplacement = -1;
                TestData.Answer<DoiMoiBaoHanh>(form =>
                {
                    Assert.Equal(new[] { "Máy in Canon" }, Column(TestData.Find<DataGridView>(form, "dataGridView1"), 0));
                    TestData.Find<TextBox>(form, "textBox3").Text = "Đổi máy mới";
                    TestData.Find<Button>(form, "button2").PerformClick();
                    heldAfterReplacement = Held("Máy in Canon");
                    Answer(messages, false);
                });
                TestData.Find<Button>(main, "btnWReceiveSave").PerformClick();

                Assert.Equal(2.0, heldAfterReplacement);
                DataRow replacement = Row("SELECT * FROM BangHoaDon WHERE Loai = '6'");
                Assert.Contains("Doimoibaohanh-1", replacement["Ma"].ToString());
                Assert.Equal("0---->Máy in Canon---->Cái---->1---->0---->0---->12", replacement["HangHoa"]);
                Assert.Equal("Đổi máy mới Doi may moi", replacement["TimKiem"]);
                Assert.Equal(1L, Convert.ToInt64(replacement["MaKH"]));
                Assert.Equal("3", Row("SELECT Loai FROM BaoHanh")[0]);
                Assert.Equal(new[] { "Đã lưu hóa đơn! Bạn có muốn in hóa đơn không?" }, messages);
                Assert.Equal(2.0, Held("Máy in Canon"));
                Assert.Equal(5.0, Convert.ToDouble(Row("SELECT SoLuong FROM HangHoa WHERE Ma = 'Máy in Canon'")[0]));
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void AnItemGivenBackAtOnceIsNotHeld()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, SoLuong) VALUES ('Máy in Canon', 'Cái', 5)"));
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai) VALUES ('Nguyễn Văn An', '0901234567')"));
            Form1 main = OpenTicketScreen();
            try
            {
                AddTicketLine(main, "Máy in Canon", "CN-1", "Kẹt giấy", "1", "150000");
                TestData.Find<TextBox>(main, "ColorTextBox").Text = "1";
                TestData.Find<CheckBox>(main, "IsActiveCheckBox").Checked = true;
                List<string> messages = new List<string>();
                Answer(messages, false);
                TestData.Find<Button>(main, "btnWReceiveSave").PerformClick();

                Assert.Equal(new[] { "Đã lưu hóa đơn! Bạn có muốn in hóa đơn không?" }, messages);
                Assert.Equal(0.0, Held("Máy in Canon"));
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void AReplacementTickedFromTheStartOpensItsWindowAndOnceTheUserTurnsItOffIsSavedWithoutIt()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, SoLuong, SoLuongGiu, BaoHanh) VALUES ('Máy in Canon', 'Cái', 5, 3, '12 tháng ''chính hãng''')"));
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai) VALUES ('Nguyễn Văn An', '0901234567')"));
            Form1 main = OpenTicketScreen();
            try
            {
                AddTicketLine(main, "Máy in Canon", "CN-1", "Hỏng nguồn", "1", "0");
                TestData.Find<TextBox>(main, "ColorTextBox").Text = "1";
                TestData.Find<CheckBox>(main, "rowCheckBox").Checked = true;
                List<string> messages = new List<string>(), slips = new List<string>();
                Answer(messages, true, () => ReadSlip(slips));
                TestData.Answer<DoiMoiBaoHanh>(form =>
                {
                    TestData.Click(TestData.Find<CheckBox>(form, "checkBox1"));
                    form.Close();
                });
                TestData.Find<Button>(main, "btnWReceiveSave").PerformClick();
                Assert.Equal("0", Row("SELECT str_ManHinhDoiMoiBaoHanh FROM CauHinh")[0]);
                TestData.Find<Button>(main, "btnWReceiveSave").PerformClick();

                Assert.Equal(new[] { "Đã lưu hóa đơn! Bạn có muốn in hóa đơn không?" }, messages);
                Assert.Equal(1L, Convert.ToInt64(Row("SELECT STT FROM BangHoaDon WHERE Loai = '6'")[0]));
                Assert.Equal("0---->Máy in Canon---->Cái---->1---->0---->0---->12 tháng 'chính hãng'", Row("SELECT HangHoa FROM BangHoaDon WHERE Loai = '6'")[0]);
                Assert.Equal("3", Row("SELECT Loai FROM BaoHanh")[0]);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void TheTicketLinesAreHeadedByWhatTheyHold()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, SoLuong) VALUES ('Máy in Canon', 'Cái', 5)"));
            Form1 main = OpenTicketScreen();
            try
            {
                var received = new Dictionary<string, string> { { "Mã hàng", "Máy in Canon" }, { "Số seri", "CN-1" }, { "Mô tả lỗi", "Kẹt giấy" },
                    { "Phụ kiện", "Dây nguồn" }, { "Số lượng", "1" }, { "Giá sửa chữa", "150000" }, { "Ngày mua", "01/2026" } };
                TypeByLabelsAndFindUnderHeaders(main, "grpWReceiveLine", "button31", "ReturnGrid", received);
                TestData.Find<TabControl>(main, "tabControl01").SelectedIndex = 1;
                var sent = new Dictionary<string, string> { { "Mã hàng", "Máy in Canon" }, { "Số seri", "CN-2" }, { "Mô tả lỗi", "Mất nguồn" },
                    { "Số lượng", "1" }, { "Phụ kiện", "Hộp mực" } };
                TypeByLabelsAndFindUnderHeaders(main, "grpWSendLine", "button32", "itemsGrid", sent);
            }
            finally
            {
                main.Close();
            }
        }

        // Types each value into the box right of the label of that name (same row), adds the line, and finds each value
        // in the grid's column headed by the same words.
        private static void TypeByLabelsAndFindUnderHeaders(Form1 main, string group, string add, string grid, Dictionary<string, string> byLabel)
        {
            GroupBox line = TestData.Find<GroupBox>(main, group);
            var typed = new Dictionary<string, string>();
            foreach (Label label in line.Controls.OfType<Label>().Where(l => byLabel.ContainsKey(l.Text)))
            {
                TextBox box = (TextBox)line.Controls.Cast<Control>().Where(c => !(c is Label) && c.Top == label.Top && c.Left > label.Left).OrderBy(c => c.Left).First();
                box.Text = byLabel[label.Text];
                typed[label.Text] = box.Text;
            }
            Assert.Equal(byLabel.Keys.OrderBy(k => k), typed.Keys.OrderBy(k => k));
            TestData.Find<Button>(main, add).PerformClick();
            DataGridView lines = TestData.Find<DataGridView>(main, grid);
            Assert.Equal(typed.Values, typed.Keys.Select(h => lines.Rows[0].Cells[lines.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == h).Index].Value));
        }
    }
}
