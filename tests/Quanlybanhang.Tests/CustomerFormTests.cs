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
    // KhachHang_Form, KhachHang_Auto and NhomKhachHang as the customers, suppliers and sales screens open them.
    public class CustomerFormTests
    {
        private static DataTable Query(string sql)
        {
            return new Resources.OleDbDataAccessBase().ExecuteQuery(sql);
        }

        // A user's click on a grid row (fires the grid's CellClick handlers).
        private static void ClickRow(DataGridView grid, int row)
        {
            grid.CurrentCell = grid.Rows[row].Cells[0];
            grid.Rows[row].Selected = true;
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, row) });
        }

        private static int RowOf(DataGridView grid, int column, string text)
        {
            return grid.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells[column].Value) == text).Index;
        }

        private static string[] Column(DataGridView grid, int column)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
        }

        // The focus leaving a control (fires its Leave handlers).
        private static void Leave(Control control)
        {
            typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        private static string[] Messages(Action action)
        {
            List<string> messages = new List<string>();
            Timer answers = JournalTests.AnswerYes(messages);
            action();
            answers.Stop();
            answers.Dispose();
            return messages.ToArray();
        }

        private static void AddCustomerInGroup(Form1 main, string name, string group)
        {
            TestData.Answer<KhachHang_Form>(form =>
            {
                TestData.Find<TextBox>(form, "txtTen").Text = name;
                TestData.Find<ComboBox>(form, "cboNhom").SelectedItem = group;
                TestData.Find<Button>(form, "btnLuu").PerformClick();
            });
            TestData.Find<Button>(main, "btnCustomerAdd").PerformClick();
        }

        [Fact]
        public void ACustomerAddedOnTheCustomersScreenShowsInTheListAndTheSalesPickers()
        {
            TestData.NewDataFile();
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                // With no customer listed on the sales screen, its delete does nothing.
                TestData.Find<ContextMenuStrip>(main, "salesCustomerMenu").Items["salesCustomerDeleteItem"].PerformClick();
                TestData.Click(TestData.Find<Label>(main, "label12"));
                string refusal = null;
                TestData.Answer<KhachHang_Form>(form =>
                {
                    TestData.Answer<ThongBao>(dialog =>
                    {
                        refusal = dialog.Controls["lblNoiDung"].Text;
                        TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                    });
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                    TestData.Find<TextBox>(form, "txtTen").Text = "Trần Thị Bình";
                    TestData.Find<TextBox>(form, "txtDienThoai").Text = "0912345678";
                    TestData.Find<TextBox>(form, "txtDiaChi").Text = "5 Hàng Bông";
                    TestData.Find<ComboBox>(form, "cboLoaiKhach").SelectedIndex = 1;
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnCustomerAdd").PerformClick();

                Assert.Equal("Bạn chưa nhập tên khách hàng!", refusal);
                DataTable saved = Query("SELECT Ma, Ten, LoaiKhach, DienThoai, DiaChi, TenKhongDau FROM KhachHang");
                Assert.Single(saved.Rows);
                Assert.Equal(new object[] { 1L, "Trần Thị Bình", 1L, "0912345678", "5 Hàng Bông", "tran thi binh" }, saved.Rows[0].ItemArray);
                DataGridView customers = TestData.Find<DataGridView>(main, "customerGrid");
                Assert.Equal("00001", customers.Rows[0].Cells[1].Value);
                Assert.Equal("Trần Thị Bình", customers.Rows[0].Cells[2].Value);

                ComboBox names = TestData.Find<ComboBox>(main, "codeComboBox");
                Assert.Contains("00001", TestData.Find<ComboBox>(main, "NameComboBox").Items.Cast<object>().Select(o => o.ToString()));
                Assert.Contains("0912345678", TestData.Find<ComboBox>(main, "PrimaryDetailCombo").Items.Cast<object>().Select(o => o.ToString()));
                names.SelectedItem = names.Items.Cast<object>().First(o => o.ToString() == "Trần Thị Bình");
                Assert.Equal("00001", TestData.Find<TextBox>(main, "ProductNameTextBox").Text);
                Assert.Equal("0912345678", TestData.Find<TextBox>(main, "UnitTextBox").Text);
                Assert.Equal("5 Hàng Bông", TestData.Find<TextBox>(main, "DiscountTextBox").Text);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void AnEditedCustomerIsKept()
        {
            TestData.NewDataFile();
            Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai, TenKhongDau) VALUES ('Nguyễn Văn An', '0901234567', 'nguyen van an')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "label12"));
                DataGridView customers = TestData.Find<DataGridView>(main, "customerGrid");
                customers.CurrentCell = customers.Rows[0].Cells[1];
                customers.Rows[0].Selected = true;
                string shownName = null, shownCode = null;
                TestData.Answer<KhachHang_Form>(form =>
                {
                    shownCode = TestData.Find<TextBox>(form, "txtMa").Text;
                    shownName = TestData.Find<TextBox>(form, "txtTen").Text;
                    TestData.Find<TextBox>(form, "txtTen").Text = "Nguyễn Văn Ân";
                    TestData.Find<TextBox>(form, "txtDiaChi").Text = "12 Lê Lợi";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnCustomerEdit").PerformClick();

                Assert.Equal("00001", shownCode);
                Assert.Equal("Nguyễn Văn An", shownName);
                DataTable saved = Query("SELECT Ma, Ten, DienThoai, DiaChi, TenKhongDau FROM KhachHang");
                Assert.Single(saved.Rows);
                Assert.Equal(new object[] { 1L, "Nguyễn Văn Ân", "0901234567", "12 Lê Lợi", "nguyen van an" }, saved.Rows[0].ItemArray);
                Assert.Equal("Nguyễn Văn Ân", customers.Rows[0].Cells[2].Value);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ASupplierAddedOnTheSuppliersScreenShowsInTheListAndTheGoodsInPickers()
        {
            TestData.NewDataFile();
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblImportTab"));
                TestData.Click(TestData.Find<Label>(main, "labelImportListActive"));
                string title = null;
                TestData.Answer<KhachHang_Form>(form =>
                {
                    title = form.Text;
                    TestData.Find<TextBox>(form, "txtTen").Text = "Công ty Hòa Phát";
                    TestData.Find<TextBox>(form, "txtDienThoai").Text = "02438888888";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnSupplierAdd").PerformClick();

                Assert.Equal("Thêm nhà cung cấp", title);
                DataTable saved = Query("SELECT Ma, Ten, DienThoai, TenKhongDau FROM KhachHang_NhapHang");
                Assert.Single(saved.Rows);
                Assert.Equal(new object[] { 1L, "Công ty Hòa Phát", "02438888888", "cong ty hoa phat" }, saved.Rows[0].ItemArray);
                Assert.Empty(Query("SELECT Ma FROM KhachHang").Rows);
                DataGridView suppliers = TestData.Find<DataGridView>(main, "ThirdCheckGrid");
                Assert.Equal(new[] { "Công ty Hòa Phát" }, Column(suppliers, 2));
                Assert.Contains("Công ty Hòa Phát", TestData.Find<ComboBox>(main, "ModelComboBox").Items.Cast<object>().Select(o => o.ToString()));
                Assert.Contains("00001", TestData.Find<ComboBox>(main, "BrandComboBox").Items.Cast<object>().Select(o => o.ToString()));
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void AGroupAddedAndRenamedKeepsItsMembersAndFiltersTheList()
        {
            TestData.NewDataFile();
            Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, TenKhongDau) VALUES ('Lê Văn Cường', 'le van cuong')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "label12"));
                TestData.Answer<NhomKhachHang>(form =>
                {
                    TestData.Find<TextBox>(form, "txtTen").Text = "Khách sỉ";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnCustomerGroupAdd").PerformClick();
                DataGridView groups = TestData.Find<DataGridView>(main, "filterGrid");
                Assert.Contains("Khách sỉ", Column(groups, 0));

                AddCustomerInGroup(main, "Phạm Thị Dung", "Khách sỉ");
                DataGridView customers = TestData.Find<DataGridView>(main, "customerGrid");
                ClickRow(groups, RowOf(groups, 0, "Khách sỉ"));
                Assert.Equal(new[] { "Phạm Thị Dung" }, Column(customers, 2));

                string shownName = null;
                groups.CurrentCell = groups.Rows[RowOf(groups, 0, "Khách sỉ")].Cells[0];
                groups.CurrentRow.Selected = true;
                TestData.Answer<NhomKhachHang>(form =>
                {
                    shownName = TestData.Find<TextBox>(form, "txtTen").Text;
                    TestData.Find<TextBox>(form, "txtTen").Text = "Khách buôn";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnCustomerGroupEdit").PerformClick();

                Assert.Equal("Khách sỉ", shownName);
                Assert.Equal(new[] { "[ Tất cả ]", "Khách buôn" }, Column(groups, 0));
                Assert.Equal("Khách buôn", Query("SELECT Nhom FROM KhachHang WHERE Ten='Phạm Thị Dung'").Rows[0][0]);
                Assert.Equal("", Query("SELECT Nhom FROM KhachHang WHERE Ten='Lê Văn Cường'").Rows[0][0]);
            }
            finally
            {
                main.Close();
            }

            // The renamed group filters the list when the program starts again.
            main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "label12"));
                DataGridView groups = TestData.Find<DataGridView>(main, "filterGrid");
                ClickRow(groups, RowOf(groups, 0, "Khách buôn"));
                Assert.Equal(new[] { "Phạm Thị Dung" }, Column(TestData.Find<DataGridView>(main, "customerGrid"), 2));

                // Deleted, the group frees its members.
                Assert.StartsWith("Bạn có chắc chắn muốn xóa", Messages(TestData.Find<Button>(main, "btnCustomerGroupDelete").PerformClick).Single());
                Assert.Equal(new[] { "[ Tất cả ]" }, Column(groups, 0));
                Assert.Empty(Query("SELECT * FROM KhachHang_Nhom").Rows);
                Assert.Equal("", Query("SELECT Nhom FROM KhachHang WHERE Ten='Phạm Thị Dung'").Rows[0][0]);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ANewCustomerTypedOnASaleIsSavedAtCheckout()
        {
            TestData.NewDataFile();
            Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 10, 3000)"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Find<TextBox>(main, "ProductCodeTextBox").Text = "Hoàng Văn Em";
                TestData.Find<TextBox>(main, "UnitTextBox").Text = "0987654321";
                TestData.Find<TextBox>(main, "DiscountTextBox").Text = "7 Trần Phú";
                TestData.Find<DataGridView>(main, "CartGrid").Rows.Add("Bút bi", "Cây", "1", "5,000", "5,000", "", "");
                // The "no customer code: create one?" question is answered yes; the order's later messages no.
                int questions = 0;
                Timer answers = new Timer { Interval = 50 };
                answers.Tick += (sender, e) =>
                {
                    ThongBao dialog = Application.OpenForms.OfType<ThongBao>().LastOrDefault(f => f.Visible);
                    if (dialog != null)
                    {
                        Button no = TestData.Find<Button>(dialog, "btnHuy");
                        (questions++ == 0 || !no.Visible ? TestData.Find<Button>(dialog, "btnDongY") : no).PerformClick();
                    }
                };
                answers.Start();
                string[] shown = null;
                TestData.Answer<KhachHang_Auto>(form =>
                {
                    shown = new[] { "txtTen", "txtDienThoai", "txtDiaChi" }.Select(n => TestData.Find<TextBox>(form, n).Text).ToArray();
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "button09").PerformClick();
                answers.Stop();
                answers.Dispose();

                Assert.Equal(new[] { "Hoàng Văn Em", "0987654321", "7 Trần Phú" }, shown);
                Assert.Equal("00001", Form1.sta_str_MaKH_BanHang);
                DataTable saved = Query("SELECT Ma, Ten, DienThoai, DiaChi, TenKhongDau FROM KhachHang");
                Assert.Equal(new object[] { 1L, "Hoàng Văn Em", "0987654321", "7 Trần Phú", "hoang van em" }, saved.Rows[0].ItemArray);
                Assert.Contains("Hoàng Văn Em", TestData.Find<ComboBox>(main, "codeComboBox").Items.Cast<object>().Select(o => o.ToString()));
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ACustomerDeletedFromTheSalesScreensListLeavesAHistoryRow()
        {
            TestData.NewDataFile();
            Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai, TenKhongDau) VALUES ('Nhà sách O''Hara', '0901234567', 'nha sach o''hara'), ('Trần Thị Bình', '0912345678', 'tran thi binh')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                DataGridView list = TestData.Find<DataGridView>(main, "OrderGrid");
                list.CurrentCell = list.Rows[RowOf(list, 0, "Nhà sách O'Hara")].Cells[0];
                string[] messages = Messages(() => TestData.Find<ContextMenuStrip>(main, "salesCustomerMenu").Items["salesCustomerDeleteItem"].PerformClick());

                Assert.Equal(string.Join(Environment.NewLine, "Bạn có chắc chắn muốn xóa những mục đã chọn?", "Mã đối tác: 00001", "Tên đối tác:Nhà sách O'Hara", "Lưu ý :", "Dữ liệu sẽ không thể khôi phục!"), messages.Single());
                Assert.Equal(new object[] { "Trần Thị Bình" }, Query("SELECT Ten FROM KhachHang").Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
                Assert.Equal(new object[] { "admin", "00001", "Nhà sách O'Hara", "nha sach o'hara", "2" }, Query("SELECT NV, MaKhach, TenKhach, TenKD, ThaoTac FROM NhatKyKhachHang").Rows[0].ItemArray);
                Assert.Equal(new[] { "Trần Thị Bình" }, Column(list, 0));
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void AnAddedAndEditedCustomerAndAnAddedSupplierLeaveJournalEntries()
        {
            TestData.NewDataFile();
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblImportTab"));
                TestData.Click(TestData.Find<Label>(main, "labelImportListActive"));
                TestData.Answer<KhachHang_Form>(form =>
                {
                    TestData.Find<TextBox>(form, "txtTen").Text = "Công ty Hòa Phát";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnSupplierAdd").PerformClick();
                TestData.Click(TestData.Find<Label>(main, "lblSalesTab"));
                TestData.Click(TestData.Find<Label>(main, "label12"));
                AddCustomerInGroup(main, "Nguyễn Văn An", "");
                DataGridView customers = TestData.Find<DataGridView>(main, "customerGrid");
                customers.CurrentCell = customers.Rows[0].Cells[1];
                TestData.Answer<KhachHang_Form>(form =>
                {
                    TestData.Find<TextBox>(form, "txtDiaChi").Text = "12 Lê Lợi";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnCustomerEdit").PerformClick();

                string after = "1~|~Bán lẻ~|~Nguyễn Văn An~|~~|~~|~12 Lê Lợi" + string.Concat(Enumerable.Repeat("~|~", 7));
                Assert.Equal(new object[] { "admin", "00001", after.Replace("12 Lê Lợi", ""), after, "nguyen van an" }, Query("SELECT NV, MaKhach, Cu, Moi, TenKD FROM NhatKyKhachHang WHERE ThaoTac = '1'").Rows[0].ItemArray);
                Assert.Equal(new object[] { "00001", "Công ty Hòa Phát", "0" }, Query("SELECT MaKhach, TenKhach, ThaoTac FROM NhatKyKhachHang_NhapHang").Rows[0].ItemArray);
                TestData.Click(TestData.Find<Label>(main, "label30"));
                TestData.Find<ComboBox>(main, "searchFieldComboBox2").SelectedIndex = 0;
                TestData.Find<TextBox>(main, "searchValueTextBox").Text = "Văn An";
                TestData.Find<Button>(main, "btnCustomerJournalSearch").PerformClick();
                Assert.Equal(new[] { "Cập nhật", "Thêm mới" }, Column(TestData.Find<DataGridView>(main, "searchResultsGrid"), 5).OrderBy(t => t).ToArray());
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void TheCheckAllBoxChecksEveryCustomerForTheDeleteAndNoneCheckedIsRefused()
        {
            TestData.NewDataFile();
            Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, TenKhongDau) VALUES ('Nguyễn Văn An', 'nguyen van an'), ('Trần Thị Bình', 'tran thi binh')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "label12"));
                TextBox search = TestData.Find<TextBox>(main, "textSearchCustomer");
                search.Text = "bình";
                Assert.Equal(new[] { "Trần Thị Bình" }, Column(TestData.Find<DataGridView>(main, "customerGrid"), 2));
                search.Text = "";
                Button delete = TestData.Find<Button>(main, "btnCustomerDelete");
                Assert.Equal(new[] { "Bạn chưa chọn gì" }, Messages(delete.PerformClick));
                Assert.Equal(2, Query("SELECT * FROM KhachHang").Rows.Count);

                TestData.Find<CheckBox>(main, "checkAllCustomers").Checked = true;
                Assert.Equal(new[] { "True", "True" }, Column(TestData.Find<DataGridView>(main, "customerGrid"), 0));
                Assert.StartsWith("Bạn có chắc chắn muốn xóa", Messages(delete.PerformClick).Single());
                Assert.Empty(Query("SELECT * FROM KhachHang").Rows);
                Assert.Equal(2, Query("SELECT * FROM NhatKyKhachHang WHERE ThaoTac = '2'").Rows.Count);
                Assert.Equal(0, TestData.Find<DataGridView>(main, "customerGrid").RowCount);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void AGroupWithoutTheCustomerAndSupplierRightsIsRefusedEachChange()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO group_users (name, bool_ManHinh_BanHang, bool_ManHinh_BanHang_BanHang, bool_ManHinh_BanHang_KhachHang, bool_ManHinh_NhapHang, bool_ManHinh_NhapHang_KhachHang) VALUES ('Thu ngân', 1, 1, 1, 1, 1)"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO users (id, name, group_users, password) VALUES ('nv1', 'Nhân viên 1', 'Thu ngân', '123')"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten) VALUES ('Nguyễn Văn An')"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang_NhapHang (Ten) VALUES ('Công ty Hòa Phát')"));
            Form1 main = MainWindowTests.LogInAndOpen("nv1", "123");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "label12"));
                TestData.Find<DataGridView>(main, "customerGrid").Rows[0].Cells[0].Value = true;
                string[] customers = Messages(() =>
                {
                    foreach (string button in new[] { "btnCustomerAdd", "btnCustomerEdit", "btnCustomerDelete", "btnCustomerGroupAdd", "btnCustomerExport", "btnCustomerImport" })
                    {
                        TestData.Find<Button>(main, button).PerformClick();
                    }
                });
                TestData.Click(TestData.Find<Label>(main, "lblImportTab"));
                TestData.Click(TestData.Find<Label>(main, "labelImportListActive"));
                TestData.Find<DataGridView>(main, "ThirdCheckGrid").Rows[0].Cells[0].Value = true;
                string[] suppliers = Messages(() =>
                {
                    foreach (string button in new[] { "btnSupplierAdd", "btnSupplierEdit", "btnSupplierDelete", "btnSupplierGroupAdd", "btnSupplierExport", "btnSupplierImport" })
                    {
                        TestData.Find<Button>(main, button).PerformClick();
                    }
                });

                string refused = "Bạn không có quyền sử dụng chức năng này!";
                Assert.Equal(new[] { refused, refused, refused, refused, refused, "Xin cấp quyền để sử dụng chức năng import" }, customers);
                Assert.Equal(Enumerable.Repeat(refused, 6), suppliers);
                Assert.Equal(1, Query("SELECT * FROM KhachHang").Rows.Count);
                Assert.Equal(1, Query("SELECT * FROM KhachHang_NhapHang").Rows.Count);
                Assert.Empty(Application.OpenForms.OfType<KhachHang_Form>());
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ASupplierEditedIsKeptAndTheSearchAndDeleteWorkOnTheList()
        {
            TestData.NewDataFile();
            Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount("INSERT INTO KhachHang_NhapHang (Ten, DienThoai, TenKhongDau) VALUES ('Công ty Hòa Phát', '0243888', 'cong ty hoa phat'), ('Công ty Thiên Long', '0281234', 'cong ty thien long'), ('Nhà sách Fahasa', '0283888', 'nha sach fahasa')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblImportTab"));
                TestData.Click(TestData.Find<Label>(main, "labelImportListActive"));
                DataGridView suppliers = TestData.Find<DataGridView>(main, "ThirdCheckGrid");
                ClickRow(suppliers, RowOf(suppliers, 2, "Công ty Hòa Phát"));
                string shown = null;
                TestData.Answer<KhachHang_Form>(form =>
                {
                    shown = form.Text + "|" + TestData.Find<TextBox>(form, "txtTen").Text;
                    TestData.Find<TextBox>(form, "txtDiaChi").Text = "Phố Huế, Hà Nội";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnSupplierEdit").PerformClick();
                Assert.StartsWith("Sửa", shown);
                Assert.EndsWith("|Công ty Hòa Phát", shown);
                Assert.Equal("Phố Huế, Hà Nội", Query("SELECT DiaChi FROM KhachHang_NhapHang WHERE Ma = 1").Rows[0][0]);
                Assert.Equal("Phố Huế, Hà Nội", suppliers.Rows[RowOf(suppliers, 2, "Công ty Hòa Phát")].Cells[6].Value);
                // The list's menu (Form1.SupplierDebtDeleteChecked.cs EditCustomer) opens the same window.
                TestData.Answer<KhachHang_Form>(form =>
                {
                    TestData.Find<TextBox>(form, "txtDienThoai").Text = "0243999";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                suppliers.CurrentCell = suppliers.Rows[RowOf(suppliers, 2, "Công ty Hòa Phát")].Cells[1];
                ((ToolStripMenuItem)typeof(Form1).GetField("mnuSupplierEdit", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).PerformClick();
                Assert.Equal("0243999", Query("SELECT DienThoai FROM KhachHang_NhapHang WHERE Ma = 1").Rows[0][0]);

                TextBox search = TestData.Find<TextBox>(main, "searchTextBox6");
                search.Text = "cong ty";
                Assert.Equal(new[] { "Công ty Hòa Phát", "Công ty Thiên Long" }, Column(suppliers, 2));
                search.Text = "";

                suppliers.Rows[RowOf(suppliers, 2, "Công ty Thiên Long")].Cells[0].Value = true;
                Assert.StartsWith("Bạn có chắc chắn muốn xóa", Messages(TestData.Find<Button>(main, "btnSupplierDelete").PerformClick).Single());
                suppliers.CurrentCell = suppliers.Rows[RowOf(suppliers, 2, "Nhà sách Fahasa")].Cells[1];
                Assert.Contains("Tên đối tác:Nhà sách Fahasa", Messages(((ToolStripMenuItem)typeof(Form1).GetField("mnuSupplierDelete", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).PerformClick).Single());
                Assert.Equal(new object[] { "Công ty Hòa Phát" }, Query("SELECT Ten FROM KhachHang_NhapHang").Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
                Assert.Equal(new[] { "Công ty Hòa Phát" }, Column(suppliers, 2));
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ASupplierGroupFiltersItsMembersAndADeletedGroupFreesThem()
        {
            TestData.NewDataFile();
            Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount("INSERT INTO KhachHang_NhapHang (Ten, TenKhongDau) VALUES ('Công ty Hòa Phát', 'cong ty hoa phat')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblImportTab"));
                TestData.Click(TestData.Find<Label>(main, "labelImportListActive"));
                TestData.Answer<NhomKhachHang>(form =>
                {
                    TestData.Find<TextBox>(form, "txtTen").Text = "Thép";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnSupplierGroupAdd").PerformClick();
                DataGridView groups = TestData.Find<DataGridView>(main, "categoryGrid");
                Assert.Equal(new[] { "[ Tất cả ]", "Thép" }, Column(groups, 0));
                TestData.Answer<KhachHang_Form>(form =>
                {
                    TestData.Find<TextBox>(form, "txtTen").Text = "Thép Việt Nhật";
                    TestData.Find<ComboBox>(form, "cboNhom").SelectedItem = "Thép";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnSupplierAdd").PerformClick();
                DataGridView suppliers = TestData.Find<DataGridView>(main, "ThirdCheckGrid");
                ClickRow(groups, 1);
                Assert.Equal(new[] { "Thép Việt Nhật" }, Column(suppliers, 2));

                TestData.Answer<NhomKhachHang>(form =>
                {
                    TestData.Find<TextBox>(form, "txtTen").Text = "Thép xây dựng";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnSupplierGroupEdit").PerformClick();
                Assert.Equal(new[] { "[ Tất cả ]", "Thép xây dựng" }, Column(groups, 0));
                Assert.Equal("Thép xây dựng", Query("SELECT Nhom FROM KhachHang_NhapHang WHERE Ten = 'Thép Việt Nhật'").Rows[0][0]);

                groups.CurrentCell = groups.Rows[1].Cells[0];
                groups.CurrentRow.Selected = true;
                Assert.Equal("Bạn có chắc chắn muốn xóa" + Environment.NewLine + "Xoá", Messages(TestData.Find<Button>(main, "btnSupplierGroupDelete").PerformClick).Single());
                Assert.Equal(new[] { "[ Tất cả ]" }, Column(groups, 0));
                Assert.Empty(Query("SELECT * FROM NhomCungCap").Rows);
                Assert.Equal("", Query("SELECT Nhom FROM KhachHang_NhapHang WHERE Ten = 'Thép Việt Nhật'").Rows[0][0]);
                Assert.Equal(new[] { "Công ty Hòa Phát", "Thép Việt Nhật" }, Column(suppliers, 2));
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ACustomersHistoryListsTheirInvoicesAndWhatTheyOwe()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai, TenKhongDau) VALUES ('Nguyễn Văn An', '0901234567', 'nguyen van an'), ('Trần Thị Bình', '0912345678', 'tran thi binh')"));
            // Two pens on debt, 4,000 of 10,000 paid; a paid notebook; another customer's invoice.
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO BangHoaDon VALUES "
                + "('HD1', 10000, '2024-05-01', 'admin', 1, 4000, 1, '2024-05-01 09:00:00', '0---->Bút bi---->Cây---->2---->5,000---->3,000---->', '', '', '1', '', ''), "
                + "('HD2', 8000, '2024-05-02', 'admin', 2, 8000, 1, '2024-05-02 09:00:00', '0---->Vở---->Quyển---->1---->8,000---->6,000---->', '', '', '0', '', ''), "
                + "('HD3', 5000, '2024-05-02', 'admin', 3, 0, 2, '2024-05-02 10:00:00', '0---->Bút bi---->Cây---->1---->5,000---->3,000---->', '', '', '1', '', '')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "label10"));
                TextBox code = TestData.Find<TextBox>(main, "amountTextBox");
                TextBox search = TestData.Find<TextBox>(main, "searchBox");
                string[] refusals = Messages(() =>
                {
                    TestData.Key(search, Keys.Enter);
                    code.Text = "9";
                    TestData.Key(search, Keys.Enter);
                });
                Assert.Equal(new[] { "Chưa chọn khách!", "Không tìm thấy khách!" }, refusals);

                code.Text = "1";
                Leave(code);
                Assert.Equal("00001", code.Text);
                Assert.Equal("Nguyễn Văn An", TestData.Find<TextBox>(main, "codeTextBox").Text);
                TestData.Key(search, Keys.Enter);

                DataGridView history = TestData.Find<DataGridView>(main, "orderGrid");
                string[][] rows = history.Rows.Cast<DataGridViewRow>().Select(r => new[] { 4, 5, 7, 8, 9, 11 }.Select(c => Convert.ToString(r.Cells[c].Value)).ToArray()).ToArray();
                // Newest first: the paid notebook, then the pens with what was paid and what is owed.
                Assert.Equal(new[] { "HD2", "", "", "", "", "8,000#" }, rows[0]);
                Assert.Equal(new[] { "", "Vở", "1", "8,000", "8,000", "" }, rows[1]);
                Assert.Equal(new[] { "HD1", "", "", "", "", "10,000#6,000" }, rows[2]);
                Assert.Equal(new[] { "", "Bút bi", "2", "5,000", "10,000", "" }, rows[3]);
                Assert.Equal(new[] { "Thanh toán:|4,000", "Còn nợ:|6,000" }, rows.Skip(4).Select(r => r[3] + "|" + r[4]).ToArray());
                Assert.Equal("6,000", TestData.Find<TextBox>(main, "amountBox").Text);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ASuppliersHistoryListsTheirGoodsInSlipsAndWhatIsOwed()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang_NhapHang (Ten, DienThoai, DiaChi, TenKhongDau) VALUES ('Công ty Minh Phát', '0236123456', '12 Lê Lợi', 'cong ty minh phat')"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO BangHoaDon_NhapHang VALUES ('01032024NH1', 500000, '2024-03-01', 'admin', 1, 200000, 1, '2024-03-01 09:00:00', '0---->Thép---->cây---->10---->50,000---->0---->0', '', '', '1', '', '')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblImportTab"));
                TestData.Click(TestData.Find<Label>(main, "label17"));
                Button view = TestData.Find<Button>(main, "nextFieldControl");
                Assert.Equal(new[] { "Chưa chọn khách!" }, Messages(view.PerformClick));

                TextBox code = TestData.Find<TextBox>(main, "customerTextBox");
                code.Text = "1";
                TestData.Key(code, Keys.Enter);
                Assert.Equal(new[] { "00001", "Công ty Minh Phát", "0236123456", "12 Lê Lợi" }, new[] { "customerTextBox", "txtCustomerName", "txtCode", "txtPaid" }.Select(n => TestData.Find<TextBox>(main, n).Text).ToArray());
                view.PerformClick();

                DataGridView history = TestData.Find<DataGridView>(main, "ImportDetailGrid");
                string[][] rows = history.Rows.Cast<DataGridViewRow>().Select(r => new[] { 4, 5, 7, 8, 9, 11 }.Select(c => Convert.ToString(r.Cells[c].Value)).ToArray()).ToArray();
                Assert.Equal(new[] { "01032024NH1", "", "", "", "", "500,000#300,000" }, rows[0]);
                Assert.Equal(new[] { "", "Thép", "10", "50,000", "500,000", "" }, rows[1]);
                Assert.Contains(rows, r => r[3] == "Còn nợ:" && r[4] == "300,000");
                Assert.Equal("300,000", TestData.Find<TextBox>(main, "txtTotal2").Text);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void TheWarrantySendSlipPicksItsSupplierByCodeOrPhone()
        {
            TestData.NewDataFile();
            Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount("INSERT INTO KhachHang_NhapHang (Ten, DienThoai, DiaChi, TenKhongDau) VALUES ('Công ty Minh Phát', '0236123456', '12 Lê Lợi', 'cong ty minh phat'), ('Công ty Hòa Phát', '0243888888', '5 Phố Huế', 'cong ty hoa phat')"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblWarrantyTab"));
                TestData.Find<TabControl>(main, "tabControl01").SelectedIndex = 1;
                string[] boxes = { "OriginTextBox", "DebtAmountTextBox", "SalePriceTextBox", "PaidTextBox" };
                TextBox code = TestData.Find<TextBox>(main, "OriginTextBox");
                code.Text = "2";
                TestData.Key(code, Keys.Enter);
                Assert.Equal(new[] { "00002", "Công ty Hòa Phát", "0243888888", "5 Phố Huế" }, boxes.Select(n => TestData.Find<TextBox>(main, n).Text).ToArray());

                TestData.Find<ComboBox>(main, "StatusComboBox").SelectedItem = "0236123456";
                Assert.Equal(new[] { "00001", "Công ty Minh Phát", "0236123456", "12 Lê Lợi" }, boxes.Select(n => TestData.Find<TextBox>(main, n).Text).ToArray());
            }
            finally
            {
                main.Close();
            }
        }
    }
}
