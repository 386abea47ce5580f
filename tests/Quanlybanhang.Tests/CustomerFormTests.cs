using System;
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
    }
}
