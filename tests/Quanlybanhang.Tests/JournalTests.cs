using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quanlybanhang;
using Xunit;

namespace Quanlybanhang.Tests
{
    // The customer and sales journals of the sales screen ("Hóa đơn đã xóa": label30): what a delete leaves there, the
    // searches, the entry windows (NhatKyKhachHang, NhatKyBanHang) and the delete of the checked entries.
    public class JournalTests
    {
        private static DataTable Query(string sql)
        {
            return new Resources.OleDbDataAccessBase().ExecuteQuery(sql);
        }

        // Says yes to every message the program shows until stopped, and keeps their texts.
        internal static Timer AnswerYes(List<string> messages)
        {
            HashSet<Form> seen = new HashSet<Form>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                ThongBao dialog = Application.OpenForms.OfType<ThongBao>().LastOrDefault(f => f.Visible && !seen.Contains(f));
                if (dialog != null)
                {
                    seen.Add(dialog);
                    messages.Add(dialog.Controls["lblNoiDung"].Text);
                    TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                }
            };
            timer.Start();
            return timer;
        }

        // A user's double click on a grid row (fires the grid's CellDoubleClick handlers).
        private static void DoubleClickRow(DataGridView grid, int row)
        {
            grid.CurrentCell = grid.Rows[row].Cells[1];
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(1, row) });
        }

        // A user's click on a row's check box (the sales journal toggles it in its CellClick handler).
        private static void ClickCheckBox(DataGridView grid, int row)
        {
            grid.CurrentCell = grid.Rows[row].Cells[0];
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, row) });
        }

        private static string[] Cells(DataGridViewRow row)
        {
            return row.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray();
        }

        private static void OpenJournals(Form1 main, int page)
        {
            TestData.Click(TestData.Find<Label>(main, "label30"));
            TestData.Find<TabControl>(main, "tabSalesJournal").SelectedIndex = page;
        }

        [Fact]
        public void ADeletedCustomerLeavesAJournalEntryThatTheSearchFindsAndOpens()
        {
            TestData.NewDataFile();
            Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, LoaiKhach, DienThoai, DiaChi, TenKhongDau) VALUES ('Nguyễn Văn An', 1, '0901234567', '12 Lê Lợi', 'nguyen van an')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "label12"));
                TestData.Find<DataGridView>(main, "customerGrid").Rows[0].Cells[0].Value = true;
                List<string> messages = new List<string>();
                Timer answers = AnswerYes(messages);
                TestData.Find<Button>(main, "btnCustomerDelete").PerformClick();
                answers.Stop();
                answers.Dispose();
                Assert.Equal(0, Query("SELECT * FROM KhachHang").Rows.Count);

                OpenJournals(main, 0);
                TestData.Find<ComboBox>(main, "searchFieldComboBox2").SelectedIndex = 0;
                TestData.Find<TextBox>(main, "searchValueTextBox").Text = "Văn An";
                TestData.Find<Button>(main, "btnCustomerJournalSearch").PerformClick();
                DataGridView journal = TestData.Find<DataGridView>(main, "searchResultsGrid");
                Assert.Equal(1, journal.RowCount);
                Assert.Equal(new[] { "admin", "00001", "Nguyễn Văn An", "Xóa" }, Cells(journal.Rows[0]).Skip(2).Take(4).ToArray());

                string[] shown = null;
                string[][] record = null;
                bool afterShown = true;
                TestData.Answer<NhatKyKhachHang>(form =>
                {
                    shown = new[] { "txtMaKhach", "txtTenKhach", "txtThaoTac", "txtNguoiThucHien" }.Select(n => TestData.Find<TextBox>(form, n).Text).ToArray();
                    DataGridView fields = TestData.Find<DataGridView>(form, "dgvThongTin");
                    record = fields.Rows.Cast<DataGridViewRow>().Select(r => new[] { Convert.ToString(r.Cells[0].Value), Convert.ToString(r.Cells[1].Value) }).ToArray();
                    afterShown = fields.Columns["colMoi"].Visible;
                    TestData.Find<Button>(form, "btnDong").PerformClick();
                });
                DoubleClickRow(journal, 0);

                Assert.Equal(new[] { "00001", "Nguyễn Văn An", "Xóa", "admin" }, shown);
                Assert.False(afterShown);
                Assert.Equal(new[] { "Loại khách", "Bán sỉ" }, record[1]);
                Assert.Equal(new[] { "Điện thoại", "0901234567" }, record[3]);
                Assert.Equal(new[] { "Địa chỉ", "12 Lê Lợi" }, record[5]);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ADeletedSalesOrderLeavesAJournalEntryThatTheSearchFindsAndOpens()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 8, 3000)"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai, TenKhongDau) VALUES ('Nguyễn Văn An', '0901234567', 'nguyen van an')"));
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // An order of 2 pens on debt (type 1), 4,000 of 10,000 paid.
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO BangHoaDon VALUES ('HD1', 10000, '" + now.Substring(0, 10) + "', 'admin', 1, 4000, 1, '" + now + "', '0---->Bút bi---->Cây---->2---->5,000---->3,000---->', '', 'giao sáng', '1', 'giao sáng giao sang', '')"));
            // The sales list follows the edition setting (no start-up code loads it yet): "0" lists with debts.
            string edition = Form1.str_quanlybanhang;
            Form1.str_quanlybanhang = "0";
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "label11"));
                TestData.Find<Button>(main, "salesReportViewButton").PerformClick();
                DataGridView orders = TestData.Find<DataGridView>(main, "SalesDetailGrid");
                orders.CurrentCell = orders.Rows[0].Cells[2];
                List<string> messages = new List<string>();
                Timer answers = AnswerYes(messages);
                TestData.Find<ContextMenuStrip>(main, "salesReportMenu").Items["salesReportDeleteItem"].PerformClick();
                answers.Stop();
                answers.Dispose();
                Assert.StartsWith("Bạn có chắc chắn muốn xóa hóa đơn?", messages[0]);
                Assert.Equal(0, Query("SELECT * FROM BangHoaDon").Rows.Count);

                OpenJournals(main, 1);
                TestData.Find<ComboBox>(main, "secondSearchFieldComboBox").SelectedIndex = 0;
                TestData.Find<TextBox>(main, "secondSearchValueTextBox").Text = "văn an";
                TestData.Find<Button>(main, "btnSalesJournalSearch").PerformClick();
                DataGridView journal = TestData.Find<DataGridView>(main, "secondSearchResultsGrid");
                Assert.Equal(1, journal.RowCount);
                Assert.Equal(new[] { "admin", "1", "Nguyễn Văn An", "HD1", "Xóa" }, Cells(journal.Rows[0]).Skip(2).Take(5).ToArray());
                Assert.Equal(new[] { "Người thực hiện", "Mã KH", "Tên khách hàng", "Mã hóa đơn", "Thao tác" }, journal.Columns.Cast<DataGridViewColumn>().Skip(2).Take(5).Select(c => c.HeaderText).ToArray());

                string[] shown = null;
                string[][] lines = null;
                TestData.Answer<NhatKyBanHang>(form =>
                {
                    shown = new[] { "txtMaPhieu", "txtTenKhach", "txtThaoTac", "txtTongTien", "txtDaTra", "txtConNo", "txtGhiChu" }.Select(n => TestData.Find<TextBox>(form, n).Text).ToArray();
                    lines = TestData.Find<DataGridView>(form, "dgvHangHoa").Rows.Cast<DataGridViewRow>().Select(Cells).ToArray();
                    TestData.Find<Button>(form, "btnDong").PerformClick();
                });
                DoubleClickRow(journal, 0);

                Assert.Equal(new[] { "HD1", "Nguyễn Văn An", "Xóa", "10,000", "4,000", "6,000", "giao sáng" }, shown);
                Assert.Single(lines);
                Assert.Equal(new[] { "Bút bi", "Cây", "2", "", "5,000", "10,000", "" }, lines[0]);
            }
            finally
            {
                Form1.str_quanlybanhang = edition;
                main.Close();
            }
        }

        [Fact]
        public void TheCheckedJournalEntriesAreDeleted()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            string record = "~|~Bán lẻ~|~Nguyễn Văn An~|~0901234567~|~~|~~|~~|~~|~~|~~|~~|~~|~";
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO NhatKyKhachHang VALUES ('k1', 'admin', '00001', 'Nguyễn Văn An', '2024-05-01 08:00:00', '1" + record + "', '1" + record + "', 'nguyen van an', '2'), ('k2', 'admin', '00002', 'Trần Thị Bình', '2024-05-02 08:00:00', '2', '2', 'tran thi binh', '2')"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO NhatKyBanHang VALUES ('b1', 'admin', '1', 'HD1~|~Nguyễn Văn An~|~01/05/2024~|~0~|~5,000~|~5,000~|~', '2024-05-01 09:00:00', '0---->Bút bi---->Cây---->1---->5,000---->3,000---->', '', 'nguyen van an', ' but bi', '1'), ('b2', 'admin', '2', 'HD2~|~Trần Thị Bình~|~02/05/2024~|~0~|~5,000~|~5,000~|~', '2024-05-02 09:00:00', '0---->Bút bi---->Cây---->1---->5,000---->3,000---->', '', 'tran thi binh', ' but bi', '1')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                OpenJournals(main, 0);
                TestData.Find<Button>(main, "btnCustomerJournalSearch").PerformClick();
                DataGridView customers = TestData.Find<DataGridView>(main, "searchResultsGrid");
                Assert.Equal(2, customers.RowCount);
                string refusal = null;
                TestData.Answer<ThongBao>(dialog =>
                {
                    refusal = dialog.Controls["lblNoiDung"].Text;
                    TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                });
                TestData.Find<Button>(main, "btnCustomerJournalDelete").PerformClick();
                Assert.Equal("Chưa chọn mục", refusal);
                Assert.Equal(2, Query("SELECT * FROM NhatKyKhachHang").Rows.Count);
                int binh = customers.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells[6].Value) == "k2").Index;
                customers.Rows[binh].Cells[0].Value = true;
                TestData.Find<Button>(main, "btnCustomerJournalDelete").PerformClick();
                Assert.Equal(new object[] { "k1" }, Query("SELECT Ma FROM NhatKyKhachHang").Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
                Assert.Equal(new[] { "k1" }, customers.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[6].Value)).ToArray());

                OpenJournals(main, 1);
                TestData.Find<Button>(main, "btnSalesJournalSearch").PerformClick();
                DataGridView sales = TestData.Find<DataGridView>(main, "secondSearchResultsGrid");
                Assert.Equal(2, sales.RowCount);
                ClickCheckBox(sales, sales.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells[7].Value) == "b1").Index);
                TestData.Find<Button>(main, "btnSalesJournalDelete").PerformClick();
                Assert.Equal(new object[] { "b2" }, Query("SELECT Ma FROM NhatKyBanHang").Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
                Assert.Equal(new[] { "b2" }, sales.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[7].Value)).ToArray());
            }
            finally
            {
                main.Close();
            }
        }

        // The edition setting (pool 1377/1867/1870: "0" with debts, "1" and "2" without) picks the window of an entry:
        // deletes open NhatKyBanHang, or NhatKyBanHang_NullCongNo without debts; edits open NhatKyBanHang_CapNhat, or
        // NhatKyBanHang_CapNhat_Null in edition "2".
        [Fact]
        public void TheEditionPicksTheWindowThatOpensASalesJournalEntry()
        {
            TestData.NewDataFile();
            Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount("INSERT INTO NhatKyBanHang VALUES "
                + "('b1', 'admin', '1', 'HD1~|~Nguyễn Văn An~|~01/05/2024~|~0~|~5,000~|~5,000~|~', '2024-05-01 09:00:00', '0---->Bút bi---->Cây---->1---->5,000---->3,000---->', '', 'nguyen van an', ' but bi', '1'), "
                + "('b2', 'admin', '1', 'HD2 _____Nguyễn Văn An _____02/05/2024____10,000~|~15,000~|~#~|~#~|~', '2024-05-02 09:00:00', '0---->Bút bi---->Cây---->2---->5,000---->3,000---->', '0---->Bút bi---->Cây---->3---->5,000---->3,000---->', 'nguyen van an', ' but bi', '0')"));
            string edition = Form1.str_quanlybanhang;
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                OpenJournals(main, 1);
                TestData.Find<Button>(main, "btnSalesJournalSearch").PerformClick();
                DataGridView journal = TestData.Find<DataGridView>(main, "secondSearchResultsGrid");
                Func<string, string, string> open = (entry, setting) =>
                {
                    Form1.str_quanlybanhang = setting;
                    string shown = null;
                    TestData.Answer<Form>(form =>
                    {
                        shown = form.GetType().Name + "|" + TestData.Find<TextBox>(form, "txtMaPhieu").Text;
                        form.Close();
                    });
                    DoubleClickRow(journal, journal.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells[7].Value) == entry).Index);
                    return shown;
                };

                Assert.Equal("NhatKyBanHang|HD1", open("b1", "0"));
                Assert.Equal("NhatKyBanHang_NullCongNo|HD1", open("b1", "1"));
                Assert.Equal("NhatKyBanHang_NullCongNo|HD1", open("b1", "2"));
                Assert.Equal("NhatKyBanHang_CapNhat|HD2", open("b2", "1"));
                Assert.Equal("NhatKyBanHang_CapNhat_Null|HD2", open("b2", "2"));
            }
            finally
            {
                Form1.str_quanlybanhang = edition;
                main.Close();
            }
        }

        [Fact]
        public void TheCustomerJournalSearchKeepsToTheDateRange()
        {
            TestData.NewDataFile();
            Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount("INSERT INTO NhatKyKhachHang VALUES ('k1', 'admin', '00001', 'Nguyễn Văn An', '2024-05-01 08:00:00', '1', '1', 'nguyen van an', '2'), ('k2', 'admin', '00002', 'Trần Thị Bình', '2024-05-03 08:00:00', '2', '2', 'tran thi binh', '2')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                OpenJournals(main, 0);
                TestData.Find<CheckBox>(main, "dateRangeCheckBox").Checked = true;
                DateTimePicker from = TestData.Find<DateTimePicker>(main, "startDatePicker"), to = TestData.Find<DateTimePicker>(main, "endDatePicker");
                from.Value = new DateTime(2024, 5, 3);
                to.Value = new DateTime(2024, 5, 3);
                TestData.Find<Button>(main, "btnCustomerJournalSearch").PerformClick();
                DataGridView journal = TestData.Find<DataGridView>(main, "searchResultsGrid");
                Assert.Equal(new[] { "k2" }, journal.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[6].Value)).ToArray());

                to.Value = new DateTime(2024, 5, 2);
                List<string> messages = new List<string>();
                Timer answers = AnswerYes(messages);
                TestData.Find<Button>(main, "btnCustomerJournalSearch").PerformClick();
                answers.Stop();
                answers.Dispose();
                Assert.Equal(new[] { "Từ ngày phải nhỏ hơn đến ngày!" }, messages);
            }
            finally
            {
                main.Close();
            }
        }
    }
}
