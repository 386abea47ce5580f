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
    // ThuChi, NhatKyThuChi and NhomNhanVien as the cash-flow and staff screens open them.
    public class CashStaffFormTests
    {
        private static DataTable Query(string sql)
        {
            return new Resources.OleDbDataAccessBase().ExecuteQuery(sql);
        }

        private static string Amount(long amount)
        {
            return string.Format("{0:#,#}", amount);
        }

        private static string[] Column(DataGridView grid, int column)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
        }

        private static void SelectRow(DataGridView grid, int row)
        {
            grid.CurrentCell = grid.Rows[row].Cells[grid.Columns.Count > 1 ? 2 : 0];
            grid.Rows[row].Selected = true;
        }

        private static void ClickCell(DataGridView grid, int row, int column)
        {
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.Rows[row].Selected = true;
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row) });
        }

        private static void DoubleClickRow(DataGridView grid, int row)
        {
            SelectRow(grid, row);
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(2, row) });
        }

        // Answers the next message dialog with its first button and gives back its text.
        private static Func<string> AnswerMessage()
        {
            string message = null;
            TestData.Answer<ThongBao>(dialog =>
            {
                message = dialog.Controls["lblNoiDung"].Text;
                TestData.Find<Button>(dialog, "btnDongY").PerformClick();
            });
            return () => message;
        }

        // Closes a modal window that nothing answers (seen on two ticks) and keeps its text (a message's text), so that
        // the test fails instead of waiting for ever.
        private static Timer CloseStrayDialogs(List<string> stray)
        {
            HashSet<Form> seen = new HashSet<Form>();
            Timer timer = new Timer { Interval = 1500 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    if (!seen.Add(dialog))
                    {
                        stray.Add(dialog is ThongBao ? dialog.Controls["lblNoiDung"].Text : dialog.Text);
                        dialog.Close();
                    }
                }
            };
            timer.Start();
            return timer;
        }

        private static void AddEntry(Form1 main, int kind, string amount, string content, string partner)
        {
            TestData.Answer<ThuChi>(form =>
            {
                TestData.Find<ComboBox>(form, "cboLoai").SelectedIndex = kind;
                TestData.Find<TextBox>(form, "txtSoTien").Text = amount;
                TestData.Find<TextBox>(form, "txtNoiDung").Text = content;
                TestData.Find<TextBox>(form, "txtDoiTuong").Text = partner;
                TestData.Find<Button>(form, "btnLuu").PerformClick();
            });
            TestData.Find<Button>(main, "btnCashAdd").PerformClick();
        }

        private static void InsertEntry(string code, long amount, string content, string partner, int kind, int daysAgo = 0)
        {
            Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount("INSERT INTO ThuChi VALUES ('" + code + "', " + amount + ", '', '"
                + DateTime.Now.AddDays(-daysAgo).ToString("yyyy-MM-dd HH:mm:ss") + "', '', 'admin', '" + content + "', '" + partner + "', '', " + kind + ")"));
        }

        private static void Execute(string sql)
        {
            Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount(sql));
        }

        private static void ClickMenu(Form1 main, string name)
        {
            ((ToolStripMenuItem)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).PerformClick();
        }

        // Clicks, lets the program open the Print window, and returns the lines its report viewer shows.
        private static string[] Printed(Action click)
        {
            string page = null;
            TestData.Answer<Print>(window =>
            {
                page = TestData.Find<Microsoft.Reporting.WinForms.ReportViewer>(window, "reportViewer").LocalReport.ToString();
                window.Close();
            });
            click();
            Assert.NotNull(page);
            return page.Split('\n');
        }

        [Fact]
        public void AnEntryAddedOnTheCashScreenShowsInTheListAndItsTotals()
        {
            TestData.NewDataFile();
            List<string> stray = new List<string>();
            Timer guard = CloseStrayDialogs(stray);
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblExpenseTab"));
                AddEntry(main, 0, "1500000", "Bán giấy vụn", "Anh Ba");
                AddEntry(main, 1, "200000", "Tiền điện", "Điện lực");
                Assert.Empty(stray);

                string today = DateTime.Now.ToString("ddMMyyyy");
                DataGridView list = TestData.Find<DataGridView>(main, "FourthCheckGrid");
                Assert.Equal(2, list.RowCount);
                Assert.Equal(new[] { today + "PT1", today + "PC1" }, Column(list, 4).OrderByDescending(c => c.Contains("PT")).ToArray());
                DataGridViewRow receipt = list.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[4].Value.ToString() == today + "PT1");
                Assert.Equal(new object[] { "admin", "Bán giấy vụn", "Anh Ba", Amount(1500000) }, new[] { 3, 5, 6, 7 }.Select(i => receipt.Cells[i].Value).ToArray());
                Assert.Contains("- " + Amount(200000), Column(list, 7));
                Assert.Equal(Amount(1500000), TestData.Find<TextBox>(main, "reportSubtitleTextBox").Text);
                Assert.Equal(Amount(200000), TestData.Find<TextBox>(main, "reportTitleTextBox").Text);

                TestData.Find<TextBox>(main, "txtKeyword").Text = "giay vun";
                TestData.Find<Button>(main, "btnCashSearch").PerformClick();
                Assert.Equal(new[] { today + "PT1" }, Column(list, 4));

                // With a working date set, the add asks first and the entry takes that date.
                Form1.bool_ChinhSuaNgayLamViec = true;
                Form1.str_NgayLamViec = "2026-03-05 08:00:00";
                Func<string> question = AnswerMessage();
                AddEntry(main, 0, "50000", "Thu nợ cũ", "Chị Tư");
                Assert.Equal(Resources.StringPool.ReadString(81348), question().Split('\n')[0].TrimEnd('\r'));
                DataTable dated = Query("SELECT Ngay, TimKiem FROM ThuChi WHERE MaPhieu = '05032026PT1'");
                Assert.Single(dated.Rows);
                Assert.StartsWith("2026-03-05 ", dated.Rows[0][0].ToString());
                Assert.Equal("thu no cu chi tu 05032026pt1", dated.Rows[0][1]);

                // Answered No, the add stops there.
                TestData.Answer<ThongBao>(dialog => TestData.Find<Button>(dialog, "btnHuy").PerformClick());
                TestData.Find<Button>(main, "btnCashAdd").PerformClick();
                Assert.Empty(stray);
                Assert.Equal(3, Query("SELECT * FROM ThuChi").Rows.Count);
            }
            finally
            {
                guard.Stop();
                Form1.bool_ChinhSuaNgayLamViec = false;
                Form1.str_NgayLamViec = "";
                main.Close();
            }
        }

        [Fact]
        public void AnEditedEntryIsKept()
        {
            TestData.NewDataFile();
            InsertEntry("01012026PC1", 300000, "Mua văn phòng phẩm", "Nhà sách", 1);
            List<string> stray = new List<string>();
            Timer guard = CloseStrayDialogs(stray);
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblExpenseTab"));
                TestData.Find<Button>(main, "btnCashSearch").PerformClick();
                DataGridView list = TestData.Find<DataGridView>(main, "FourthCheckGrid");
                Assert.Empty(stray);
                SelectRow(list, 0);
                string shownAmount = null, shownContent = null;
                bool kindLocked = false;
                TestData.Answer<ThuChi>(form =>
                {
                    shownAmount = TestData.Find<TextBox>(form, "txtSoTien").Text;
                    shownContent = TestData.Find<TextBox>(form, "txtNoiDung").Text;
                    kindLocked = !TestData.Find<ComboBox>(form, "cboLoai").Enabled;
                    TestData.Find<TextBox>(form, "txtSoTien").Text = "350000";
                    TestData.Find<TextBox>(form, "txtNoiDung").Text = "Mua giấy in";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                ClickMenu(main, "mnuCashEdit");

                Assert.Equal(Amount(300000), shownAmount);
                Assert.Equal("Mua văn phòng phẩm", shownContent);
                Assert.True(kindLocked);
                DataTable saved = Query("SELECT SoTien, NoiDung, DoiTuong, Loai FROM ThuChi");
                Assert.Equal(new object[] { 350000L, "Mua giấy in", "Nhà sách", 1L }, saved.Rows[0].ItemArray);
                Assert.Equal("Mua giấy in", list.Rows[0].Cells[5].Value);
                Assert.Equal("- " + Amount(350000), list.Rows[0].Cells[7].Value);
                Assert.Equal(Amount(350000), TestData.Find<TextBox>(main, "reportTitleTextBox").Text);
                DataTable log = Query("SELECT NoiDung, ThaoTac FROM NhatKyThuChi");
                Assert.Equal(new object[] { "admin~|~01012026PC1~|~1~|~Mua văn phòng phẩm~|~Nhà sách~|~- " + Amount(300000) + "~|~~|~Mua giấy in~|~Nhà sách~|~- " + Amount(350000) + "~|~", "1" }, log.Rows[0].ItemArray);
            }
            finally
            {
                guard.Stop();
                main.Close();
            }
        }

        [Fact]
        public void ADeletedEntryMovesToTheLogAndTheLogShowsIt()
        {
            TestData.NewDataFile();
            InsertEntry("01012026PT1", 120000, "Thu tiền cọc", "Anh Năm", 0);
            InsertEntry("01012026PC1", 45000, "Tiền nước", "Cấp nước", 1);
            List<string> stray = new List<string>();
            Timer guard = CloseStrayDialogs(stray);
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblExpenseTab"));
                TestData.Find<Button>(main, "btnCashSearch").PerformClick();
                DataGridView list = TestData.Find<DataGridView>(main, "FourthCheckGrid");
                Assert.Empty(stray);
                SelectRow(list, Array.IndexOf(Column(list, 4), "01012026PC1"));
                ClickMenu(main, "mnuCashDelete");
                Assert.Equal(new[] { "01012026PT1" }, Column(list, 4));
                Assert.Equal("0", TestData.Find<TextBox>(main, "reportTitleTextBox").Text);
                TestData.Answer<ThuChi>(form =>
                {
                    TestData.Find<TextBox>(form, "txtDoiTuong").Text = "Anh Sáu";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                DoubleClickRow(list, 0);
                Assert.Equal("Anh Sáu", list.Rows[0].Cells[6].Value);

                list.Rows[0].Cells[1].Value = true;
                Func<string> empty = AnswerMessage();
                TestData.Find<Button>(main, "btnCashDelete").PerformClick();
                Assert.Equal(Resources.StringPool.ReadString(72041), empty());
                Assert.Equal(0, list.RowCount);
                Assert.Empty(Query("SELECT * FROM ThuChi").Rows);

                TestData.Find<TabControl>(main, "tabMain").SelectedIndex = 1;
                TestData.Find<Button>(main, "btnCashLogSearch").PerformClick();
                DataGridView log = TestData.Find<DataGridView>(main, "invoiceGrid");
                Assert.Equal(3, log.RowCount);
                DataGridViewRow[] deleted = log.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[8].Value.ToString() == "Xóa").OrderBy(r => r.Cells[3].Value).ToArray();
                Assert.Equal(new object[] { "admin", "01012026PC1", "Tiền nước", "Cấp nước", "- " + Amount(45000) }, new[] { 2, 3, 4, 5, 6 }.Select(i => deleted[0].Cells[i].Value).ToArray());
                Assert.Equal(new object[] { "admin", "01012026PT1", "Thu tiền cọc", "Anh Sáu", Amount(120000) }, new[] { 2, 3, 4, 5, 6 }.Select(i => deleted[1].Cells[i].Value).ToArray());

                int edited = log.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[8].Value.ToString() == "Cập nhật").Index;
                string[] shown = null;
                bool afterShown = false;
                TestData.Answer<NhatKyThuChi>(form =>
                {
                    shown = new[] { "txtNguoiSua", "txtSoPhieu", "txtLoai", "txtDoiTuongCu", "txtDoiTuongMoi", "txtSoTienMoi" }
                        .Select(n => TestData.Find<TextBox>(form, n).Text).ToArray();
                    afterShown = TestData.Find<GroupBox>(form, "grpSau").Visible;
                    TestData.Find<Button>(form, "btnDong").PerformClick();
                });
                DoubleClickRow(log, edited);
                Assert.Equal(new[] { "admin", "01012026PT1", "Phiếu thu", "Anh Năm", "Anh Sáu", Amount(120000) }, shown);
                Assert.True(afterShown);
            }
            finally
            {
                guard.Stop();
                main.Close();
            }
        }

        [Fact]
        public void AGroupGivenOnlyTheSalesPermissionLogsItsUserInToSalesAndIsRefusedGoods()
        {
            TestData.NewDataFile();
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblEmployeeTab"));
                TestData.Answer<NhomNhanVien>(form =>
                {
                    TestData.Find<TextBox>(form, "txtTen").Text = "Thu ngân";
                    TestData.Find<CheckBox>(form, "bool_ManHinh_BanHang").Checked = true;
                    TestData.Find<CheckBox>(form, "bool_ManHinh_BanHang_BanHang").Checked = true;
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnEmployeeGroupAdd").PerformClick();
                Assert.Contains("Thu ngân", Column(TestData.Find<DataGridView>(main, "EmployeeGrid"), 0));
            }
            finally
            {
                main.Close();
            }
            DataTable group = Query("SELECT * FROM group_users WHERE name = 'Thu ngân'");
            Assert.Equal(new[] { "bool_ManHinh_BanHang", "bool_ManHinh_BanHang_BanHang" },
                group.Columns.Cast<DataColumn>().Where(c => c.ColumnName.StartsWith("bool_ManHinh_") && Convert.ToInt64(group.Rows[0][c]) == 1).Select(c => c.ColumnName).ToArray());
            Assert.Equal("0", Query("SELECT ThaoTac FROM NhatKyThaoTac WHERE NoiDung = 'Thêm nhóm nhân viên: Thu ngân'").Rows[0][0]);

            Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount("INSERT INTO users (id, name, group_users, password) VALUES ('tn1', 'Thu ngân 1', 'Thu ngân', '123')"));
            main = MainWindowTests.LogInAndOpen("tn1", "123");
            try
            {
                Assert.True(TestData.Find<TabControl>(main, "tabSales").Visible);
                Func<string> refusal = AnswerMessage();
                TestData.Click(TestData.Find<Label>(main, "lblGoodsTab"));
                Assert.Equal(Resources.StringPool.ReadString(67613), refusal());
                Assert.False(TestData.Find<TabControl>(main, "tabGoods").Visible);
                Assert.True(TestData.Find<TabControl>(main, "tabSales").Visible);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void TheManagerGroupAndAGroupWithUsersCannotBeDeleted()
        {
            TestData.NewDataFile();
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblEmployeeTab"));
                TestData.Answer<NhomNhanVien>(form =>
                {
                    TestData.Find<TextBox>(form, "txtTen").Text = "Kho";
                    TestData.Find<CheckBox>(form, "bool_ManHinh_HangHoa").Checked = true;
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnEmployeeGroupAdd").PerformClick();
                Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount("INSERT INTO users (id, name, group_users, password) VALUES ('k1', 'Thủ kho', 'Kho', '123')"));
                DataGridView groups = TestData.Find<DataGridView>(main, "EmployeeGrid");

                // The manager group keeps its name and every permission in its window.
                SelectRow(groups, Array.IndexOf(Column(groups, 0), "Administrator"));
                bool allKept = false;
                TestData.Answer<NhomNhanVien>(form =>
                {
                    CheckBox[] boxes = form.Controls.OfType<GroupBox>().SelectMany(g => g.Controls.OfType<CheckBox>()).ToArray();
                    allKept = boxes.Length == 75 && boxes.All(b => b.Checked && !b.Enabled) && TestData.Find<TextBox>(form, "txtTen").ReadOnly
                        && !TestData.Find<Button>(form, "btnLuu").Enabled;
                    TestData.Find<Button>(form, "btnHuy").PerformClick();
                });
                TestData.Find<Button>(main, "btnEmployeeGroupEdit").PerformClick();
                Assert.True(allKept);

                Func<string> refusal = AnswerMessage();
                TestData.Find<Button>(main, "btnEmployeeGroupDelete").PerformClick();
                Assert.Equal(Resources.StringPool.ReadString(86768), refusal());

                SelectRow(groups, Array.IndexOf(Column(groups, 0), "Kho"));
                string failure = null;
                TestData.Answer<ThongBao>(question =>
                {
                    TestData.Answer<ThongBao>(dialog =>
                    {
                        failure = dialog.Controls["lblNoiDung"].Text;
                        TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                    });
                    TestData.Find<Button>(question, "btnDongY").PerformClick();
                });
                TestData.Find<Button>(main, "btnEmployeeGroupDelete").PerformClick();
                Assert.Equal(Resources.StringPool.ReadString(2949), failure);

                Assert.Equal(new[] { "Administrator", "Kho" }, Query("SELECT name FROM group_users ORDER BY name").Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray());
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void TheCashListShowsOneKindOrTheDateRangeAskedWithTheTotalsOfEach()
        {
            TestData.NewDataFile();
            InsertEntry("01012026PT1", 120000, "Thu tiền cọc", "Anh Năm", 0);
            InsertEntry("01012026PC1", 30000, "Mua nước", "Quán", 1);
            InsertEntry("01012026PT2", 70000, "Thu nợ", "Chị Hai", 0, 10);
            List<string> stray = new List<string>();
            Timer guard = CloseStrayDialogs(stray);
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblExpenseTab"));
                DataGridView list = TestData.Find<DataGridView>(main, "FourthCheckGrid");
                ComboBox kind = TestData.Find<ComboBox>(main, "cboTransactionType");
                Func<string[]> shown = () => Column(list, 4).OrderBy(c => c).Concat(new[] { TestData.Find<TextBox>(main, "reportSubtitleTextBox").Text,
                    TestData.Find<TextBox>(main, "reportTitleTextBox").Text }).ToArray();
                Button search = TestData.Find<Button>(main, "btnCashSearch");

                search.PerformClick();
                Assert.Equal(new[] { "01012026PC1", "01012026PT1", Amount(120000), Amount(30000) }, shown());
                kind.SelectedIndex = 1;
                search.PerformClick();
                Assert.Equal(new[] { "01012026PT1", Amount(120000), "0" }, shown());
                kind.SelectedIndex = 2;
                search.PerformClick();
                Assert.Equal(new[] { "01012026PC1", "0", Amount(30000) }, shown());
                kind.SelectedIndex = 0;
                TestData.Find<DateTimePicker>(main, "dtpFromDate").Value = DateTime.Today.AddDays(-15);
                search.PerformClick();
                Assert.Equal(new[] { "01012026PC1", "01012026PT1", "01012026PT2", Amount(190000), Amount(30000) }, shown());
                Assert.Empty(stray);

                TestData.Find<DateTimePicker>(main, "dtpFromDate").Value = DateTime.Today.AddDays(1);
                Func<string> wrongDates = AnswerMessage();
                search.PerformClick();
                Assert.Equal(Resources.StringPool.ReadString(71367), wrongDates());
            }
            finally
            {
                guard.Stop();
                main.Close();
            }
        }

        [Fact]
        public void TheCashListAndOneVoucherPrint()
        {
            TestData.NewDataFile();
            InsertEntry("01012026PT1", 120000, "Thu tiền cọc", "Anh Năm", 0);
            InsertEntry("01012026PC1", 30000, "Mua nước", "Quán", 1);
            List<string> stray = new List<string>();
            Timer guard = CloseStrayDialogs(stray);
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblExpenseTab"));
                TestData.Find<Button>(main, "btnCashSearch").PerformClick();
                DataGridView list = TestData.Find<DataGridView>(main, "FourthCheckGrid");
                string[] page = Printed(() => TestData.Find<Button>(main, "btnCashPrint").PerformClick());
                Assert.Equal("BaoCaoThuChi.rdlc", page[0]);
                Assert.Contains("TenPhieu: BÁO CÁO THU CHI", page);
                Assert.Contains("TongTien: " + Amount(120000), page);
                Assert.Contains("GhiChuPhieuIn: " + Amount(30000), page);
                Assert.Contains("TongCongNo: " + Amount(90000), page);
                Assert.Contains("TienBangChu: Chín mươi nghìn đồng.", page);
                string today = DateTime.Now.ToString("dd/MM/yyyy");
                Assert.Contains("1\t" + today + "\t01012026PT1\tadmin\t\tThu tiền cọc\tAnh Năm\t\t\t" + Amount(120000) + "\t", page);
                Assert.Contains("2\t" + today + "\t01012026PC1\tadmin\t\tMua nước\tQuán\t\t\t- " + Amount(30000) + "\t", page);

                SelectRow(list, Array.IndexOf(Column(list, 4), "01012026PC1"));
                page = Printed(() => ClickMenu(main, "mnuCashPrintVoucher"));
                Assert.Equal("PhieuThu.rdlc", page[0]);
                Assert.Contains("TenPhieu: " + Form1.static_PhieuChi, page);
                Assert.Contains("SoHoaDon: 01012026PC1", page);
                Assert.Contains("TenKH: Quán", page);
                Assert.Contains("TongTien: " + Amount(30000), page);
                Assert.Contains("TienBangChu: Ba mươi nghìn đồng.", page);
                Assert.Contains("1\t" + today + "\t\t\t\tMua nước\t\t\t\t" + Amount(30000) + "\t", page);
                Assert.Empty(stray);
            }
            finally
            {
                guard.Stop();
                main.Close();
            }
        }

        [Fact]
        public void AGroupsPermissionsAndNameAreEditedItsStaffListedAndItIsDeletedOnceEmpty()
        {
            TestData.NewDataFile();
            Execute("INSERT INTO group_users (name, bool_ManHinh_HangHoa) VALUES ('Kho', 1)");
            Execute("INSERT INTO group_users (name) VALUES ('Tạm')");
            Execute("INSERT INTO users (id, name, group_users, password) VALUES ('k1', 'Thủ kho', 'Kho', '123')");
            List<string> stray = new List<string>();
            Timer guard = CloseStrayDialogs(stray);
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblEmployeeTab"));
                DataGridView groups = TestData.Find<DataGridView>(main, "EmployeeGrid");
                DataGridView staff = TestData.Find<DataGridView>(main, "SecondCheckGrid");
                ClickCell(groups, Array.IndexOf(Column(groups, 0), "Kho"), 0);
                Assert.Equal(new[] { "k1" }, Column(staff, 1));
                ClickCell(groups, Array.IndexOf(Column(groups, 0), "Administrator"), 0);
                Assert.Equal(new[] { "admin" }, Column(staff, 1));
                ClickCell(groups, 0, 0);
                Assert.Equal(new[] { "admin", "k1" }, Column(staff, 1).OrderBy(c => c).ToArray());

                SelectRow(groups, Array.IndexOf(Column(groups, 0), "Kho"));
                TestData.Answer<NhomNhanVien>(form =>
                {
                    TestData.Find<CheckBox>(form, "bool_ManHinh_ThuChi").Checked = true;
                    TestData.Find<CheckBox>(form, "bool_ManHinh_ThuChi_ThuChi").Checked = true;
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnEmployeeGroupRights").PerformClick();
                SelectRow(groups, Array.IndexOf(Column(groups, 0), "Kho"));
                bool kept = false;
                TestData.Answer<NhomNhanVien>(form =>
                {
                    kept = TestData.Find<CheckBox>(form, "bool_ManHinh_HangHoa").Checked && TestData.Find<CheckBox>(form, "bool_ManHinh_ThuChi_ThuChi").Checked;
                    TestData.Find<TextBox>(form, "txtTen").Text = "Kho hàng";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnEmployeeGroupEdit").PerformClick();
                Assert.True(kept);
                DataTable group = Query("SELECT * FROM group_users WHERE name = 'Kho hàng'");
                Assert.Equal(new[] { "bool_ManHinh_HangHoa", "bool_ManHinh_ThuChi", "bool_ManHinh_ThuChi_ThuChi" },
                    group.Columns.Cast<DataColumn>().Where(c => c.ColumnName.StartsWith("bool_ManHinh_") && Convert.ToInt64(group.Rows[0][c]) == 1).Select(c => c.ColumnName).OrderBy(c => c).ToArray());
                Assert.Equal("Kho hàng", Query("SELECT group_users FROM users WHERE id = 'k1'").Rows[0][0]);
                ClickCell(groups, Array.IndexOf(Column(groups, 0), "Kho hàng"), 0);
                Assert.Equal(new[] { "k1" }, Column(staff, 1));

                SelectRow(groups, Array.IndexOf(Column(groups, 0), "Tạm"));
                TestData.Answer<ThongBao>(question => TestData.Find<Button>(question, "btnDongY").PerformClick());
                TestData.Find<Button>(main, "btnEmployeeGroupDelete").PerformClick();
                Assert.Empty(stray);
                Assert.Equal(new[] { "Tất cả", "Administrator", "Kho hàng" }, Column(groups, 0));
                Assert.Equal(new[] { "Administrator", "Kho hàng" }, Query("SELECT name FROM group_users ORDER BY name").Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray());
            }
            finally
            {
                guard.Stop();
                main.Close();
            }
        }

        [Fact]
        public void TheGroupMenuRenamesAGroupAndDeletesOnlyOneThatIsNotTheManagersAndHasNoStaff()
        {
            TestData.NewDataFile();
            Execute("INSERT INTO group_users (name) VALUES ('Kho')");
            Execute("INSERT INTO group_users (name) VALUES ('Tạm')");
            Execute("INSERT INTO users (id, name, group_users, password) VALUES ('k1', 'Thủ kho', 'Kho', '123')");
            List<string> stray = new List<string>();
            Timer guard = CloseStrayDialogs(stray);
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblEmployeeTab"));
                DataGridView groups = TestData.Find<DataGridView>(main, "EmployeeGrid");
                SelectRow(groups, Array.IndexOf(Column(groups, 0), "Tạm"));
                TestData.Answer<NhomNhanVien>(form =>
                {
                    TestData.Find<TextBox>(form, "txtTen").Text = "Thời vụ";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                ClickMenu(main, "mnuGroupEdit");
                Assert.Equal(new[] { "Tất cả", "Administrator", "Kho", "Thời vụ" }, Column(groups, 0));

                SelectRow(groups, Array.IndexOf(Column(groups, 0), "Administrator"));
                Func<string> refusal = AnswerMessage();
                ClickMenu(main, "mnuGroupDelete");
                Assert.Equal("Bạn không thể xóa nhóm Quản trị hệ thống cả.", refusal());
                SelectRow(groups, Array.IndexOf(Column(groups, 0), "Kho"));
                TestData.Answer<ThongBao>(question =>
                {
                    refusal = AnswerMessage();
                    TestData.Find<Button>(question, "btnDongY").PerformClick();
                });
                ClickMenu(main, "mnuGroupDelete");
                Assert.Equal("Cần xóa hết người dùng pần mềm trong nhóm này trước khi thực hiện lệnh này.", refusal());
                SelectRow(groups, Array.IndexOf(Column(groups, 0), "Thời vụ"));
                TestData.Answer<ThongBao>(question => TestData.Find<Button>(question, "btnDongY").PerformClick());
                ClickMenu(main, "mnuGroupDelete");
                Assert.Empty(stray);
                Assert.Equal(new[] { "Tất cả", "Administrator", "Kho" }, Column(groups, 0));
                Assert.Equal(new[] { "Administrator", "Kho" }, Query("SELECT name FROM group_users ORDER BY name").Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray());
            }
            finally
            {
                guard.Stop();
                main.Close();
            }
        }

        [Fact]
        public void TheChangeLogFindsAnActionByFieldAndDateAndDeletesTheCheckedOnes()
        {
            TestData.NewDataFile();
            Execute("INSERT INTO NhatKyThaoTac VALUES ('cu', 'nv1', 'Hàng hóa: Bút bi', '2025-01-02 08:00:00', '', 'hang hoa but bi', '2')");
            List<string> stray = new List<string>();
            Timer guard = CloseStrayDialogs(stray);
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblExpenseTab"));
                AddEntry(main, 0, "1500000", "Bán giấy vụn", "Anh Ba");
                string code = DateTime.Now.ToString("ddMMyyyy") + "PT1";

                TestData.Click(TestData.Find<Label>(main, "lblEmployeeTab"));
                TestData.Click(TestData.Find<Label>(main, "labelEmployeeListActive"));
                Assert.Equal(1, TestData.Find<TabControl>(main, "tabEmployee").SelectedIndex);
                DataGridView log = TestData.Find<DataGridView>(main, "reportGrid3");
                ComboBox field = TestData.Find<ComboBox>(main, "filterComboBox4");
                TextBox value = TestData.Find<TextBox>(main, "filterValueTextBox");
                Button search = TestData.Find<Button>(main, "btnEmployeeLogSearch");
                field.SelectedIndex = 0;
                value.Text = "giấy vụn";
                search.PerformClick();
                Assert.Equal(1, log.RowCount);
                Assert.Equal(new object[] { "admin", "Thêm phiếu thu " + code + ": Bán giấy vụn", "Thêm mới" }, new[] { 2, 3, 4 }.Select(i => log.Rows[0].Cells[i].Value).ToArray());
                field.SelectedIndex = 1;
                value.Text = "nv1";
                search.PerformClick();
                Assert.Equal(new[] { "Hàng hóa: Bút bi" }, Column(log, 3));
                Assert.Equal("Xóa", log.Rows[0].Cells[4].Value);
                value.Text = "";
                TestData.Find<CheckBox>(main, "useDateFilter").Checked = true;
                search.PerformClick();
                Assert.Equal(new[] { "Thêm phiếu thu " + code + ": Bán giấy vụn" }, Column(log, 3));
                TestData.Find<CheckBox>(main, "useDateFilter").Checked = false;
                search.PerformClick();
                Assert.Equal(2, log.RowCount);
                Assert.Empty(stray);

                Func<string> nothing = AnswerMessage();
                TestData.Find<Button>(main, "btnEmployeeLogDelete").PerformClick();
                Assert.Equal(Resources.StringPool.ReadString(79328), nothing());
                ClickCell(log, Array.IndexOf(Column(log, 2), "nv1"), 0);
                TestData.Find<Button>(main, "btnEmployeeLogDelete").PerformClick();
                Assert.Equal(new[] { "admin" }, Column(log, 2));
                Assert.Equal(new object[] { "admin" }, Query("SELECT NV FROM NhatKyThaoTac").Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
                Assert.Empty(stray);
            }
            finally
            {
                guard.Stop();
                main.Close();
            }
        }
    }
}
