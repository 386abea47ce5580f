using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quanlybanhang;
using Xunit;

namespace Quanlybanhang.Tests
{
    public class GoodsFormTests
    {
        // Logs in as the admin and opens the goods screen.
        private static Form1 OpenGoodsScreen()
        {
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            TestData.Click(TestData.Find<Label>(main, "lblGoodsTab"));
            Assert.True(TestData.Find<TabControl>(main, "tabGoods").Visible);
            return main;
        }

        private static DataRow Product(string ma)
        {
            DataTable rows = new Resources.OleDbDataAccessBase().ExecuteQuery("SELECT * FROM HangHoa WHERE Ma = '" + ma + "'");
            return rows.Rows.Count == 0 ? null : rows.Rows[0];
        }

        private static void SelectRow(DataGridView grid, int column, string value)
        {
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (r.Cells[column].Value ?? "").ToString() == value);
            grid.CurrentCell = row.Cells[column];
            row.Selected = true;
        }

        private static string[] Column(DataGridView grid, int column)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => (r.Cells[column].Value ?? "").ToString()).ToArray();
        }

        [Fact]
        public void AProductAddedWithTheAddButtonShowsInTheProductListAndItsSearch()
        {
            TestData.NewDataFile();
            Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount("INSERT INTO NhomHang (Ten) VALUES ('Văn phòng phẩm')"));
            Form1 main = OpenGoodsScreen();
            try
            {
                TestData.Answer<SanPham_NullBaoHanh>(form =>
                {
                    TestData.Find<TextBox>(form, "txtTenHang").Text = "Bút bi Thiên Long";
                    TestData.Find<ComboBox>(form, "cbbNhomHang").SelectedItem = "Văn phòng phẩm";
                    TestData.Find<ComboBox>(form, "cbbDonViTinh").Text = "Cây";
                    TestData.Find<TextBox>(form, "txtSoLuong").Text = "10";
                    TestData.Find<TextBox>(form, "txtGiaMua").Text = "3,000";
                    TestData.Find<TextBox>(form, "txtGiaBan1").Text = "5,000";
                    TestData.Find<TextBox>(form, "txtGiaBan2").Text = "4,500";
                    TestData.Find<TextBox>(form, "txtGiaBan3").Text = "4,000";
                    TestData.Find<TextBox>(form, "txtGhiChu").Text = "Mực xanh";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnGoodsAdd").PerformClick();

                DataRow row = Product("Bút bi Thiên Long");
                Assert.NotNull(row);
                Assert.Equal("but bi thien long", row["Ten_KhongDau"]);
                Assert.Equal("muc xanh", row["TuKhoa"]);
                Assert.Equal(5000L, System.Convert.ToInt64(row["GiaBan1"]));
                Assert.Equal(3000L, System.Convert.ToInt64(row["GiaMua"]));
                Assert.Equal(10.0, System.Convert.ToDouble(row["SoLuong"]));

                DataGridView products = TestData.Find<DataGridView>(main, "productGrid");
                Assert.Equal(new[] { "Bút bi Thiên Long" }, Column(products, 1));
                Assert.Equal("Văn phòng phẩm", products.Rows[0].Cells[2].Value);
                Assert.Equal("Cây", products.Rows[0].Cells[3].Value);
                Assert.Equal("5,000", products.Rows[0].Cells[6].Value);
                TestData.Find<TextBox>(main, "textSearchNote").Text = "thien long";
                Assert.Equal(new[] { "Bút bi Thiên Long" }, Column(products, 1));
                TestData.Find<TextBox>(main, "textSearchNote").Text = "vở";
                Assert.Empty(Column(products, 1));
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void AnEditInWarrantyModeIsKeptAndShown()
        {
            TestData.NewDataFile();
            Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua, Ten_KhongDau) VALUES ('Chuột không dây', 'Cái', 150000, 4, 100000, 'chuot khong day')"));
            Form1 main = OpenGoodsScreen();
            try
            {
                // Warranty mode switched on once the window is open.
                Form1.bool_CheDoBaohanh = true;
                string shownName = null, shownPrice = null;
                bool nameLocked = false;
                TestData.Answer<SanPham>(form =>
                {
                    shownName = TestData.Find<TextBox>(form, "txtTenHang").Text;
                    nameLocked = TestData.Find<TextBox>(form, "txtTenHang").ReadOnly;
                    shownPrice = TestData.Find<TextBox>(form, "txtGiaBan1").Text;
                    TestData.Find<TextBox>(form, "txtGiaBan1").Text = "165,000";
                    TestData.Find<TextBox>(form, "txtBaoHanh").Text = "12 tháng";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                DataGridView products = TestData.Find<DataGridView>(main, "productGrid");
                SelectRow(products, 1, "Chuột không dây");
                TestData.Find<Button>(main, "btnGoodsEdit").PerformClick();

                Assert.Equal("Chuột không dây", shownName);
                Assert.True(nameLocked);
                Assert.Equal("150,000", shownPrice);
                DataRow row = Product("Chuột không dây");
                Assert.Equal(165000L, System.Convert.ToInt64(row["GiaBan1"]));
                Assert.Equal("12 tháng", row["BaoHanh"]);
                Assert.Equal(100000L, System.Convert.ToInt64(row["GiaMua"]));
                Assert.Equal(4.0, System.Convert.ToDouble(row["SoLuong"]));
                Assert.Equal("165,000", products.Rows[0].Cells[6].Value);
                Assert.Equal("12 tháng", products.Rows[0].Cells[9].Value);
            }
            finally
            {
                Form1.bool_CheDoBaohanh = false;
                main.Close();
            }
        }

        [Fact]
        public void AGroupIsAddedRenamedWithItsProductsAndDeleted()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Form1 main = OpenGoodsScreen();
            try
            {
                DataGridView groups = TestData.Find<DataGridView>(main, "dgvSelected");
                TestData.Answer<NhomSanPham>(form =>
                {
                    TestData.Find<TextBox>(form, "txtTenNhom").Text = "Giấy";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnGoodsAddGroup").PerformClick();
                Assert.Equal(new[] { Form1.static_str_mauday, "Giấy" }, Column(groups, 0));

                Assert.True(data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, Nhom) VALUES ('Vở 96 trang', 'Quyển', 'Giấy')"));
                string shownName = null;
                TestData.Answer<NhomSanPham>(form =>
                {
                    shownName = TestData.Find<TextBox>(form, "txtTenNhom").Text;
                    TestData.Find<TextBox>(form, "txtTenNhom").Text = "Giấy vở";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                SelectRow(groups, 0, "Giấy");
                TestData.Find<Button>(main, "btnGoodsEditGroup").PerformClick();
                Assert.Equal("Giấy", shownName);
                Assert.Equal(new[] { Form1.static_str_mauday, "Giấy vở" }, Column(groups, 0));
                Assert.Equal("Giấy vở", Product("Vở 96 trang")["Nhom"]);

                TestData.Answer<ThongBao>(dialog => TestData.Find<Button>(dialog, "btnDongY").PerformClick());
                SelectRow(groups, 0, "Giấy vở");
                TestData.Find<Button>(main, "btnGoodsDeleteGroup").PerformClick();
                Assert.Equal(new[] { Form1.static_str_mauday }, Column(groups, 0));
                Assert.Equal(0, data.ExecuteQuery("SELECT * FROM NhomHang").Rows.Count);
                Assert.Equal("", Product("Vở 96 trang")["Nhom"]);
                DataGridView products = TestData.Find<DataGridView>(main, "productGrid");
                Assert.Equal("", products.Rows[0].Cells[2].Value);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void TheDescriptionIsShownEditedAndListed()
        {
            TestData.NewDataFile();
            Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, MoTa) VALUES ('Bút bi', 'Cây', 'Mực xanh')"));
            Form1 main = OpenGoodsScreen();
            try
            {
                string shown = null;
                TestData.Answer<MoTaSanPham>(form =>
                {
                    shown = TestData.Find<TextBox>(form, "txtMoTa").Text;
                    TestData.Find<TextBox>(form, "txtMoTa").Text = "Mực xanh, ngòi 0.5 mm";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                DataGridView products = TestData.Find<DataGridView>(main, "productGrid");
                SelectRow(products, 1, "Bút bi");
                ((ToolStripMenuItem)typeof(Form1).GetField("cm01Description", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).PerformClick();

                Assert.Equal("Mực xanh", shown);
                Assert.Equal("Mực xanh, ngòi 0.5 mm", Product("Bút bi")["MoTa"]);
                Assert.Equal("Mực xanh, ngòi 0.5 mm", products.Rows[0].Cells[11].Value);
            }
            finally
            {
                main.Close();
            }
        }
    }
}
