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

        // A user's click on a cell of the row whose nameColumn holds name: selects the cell and raises CellClick or CellContentClick.
        private static void ClickCell(DataGridView grid, string clickEvent, int column, int nameColumn, string name)
        {
            SelectRow(grid, nameColumn, name);
            grid.CurrentCell = grid.CurrentRow.Cells[column];
            typeof(DataGridView).GetMethod(clickEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, grid.CurrentRow.Index) });
        }

        // Clicks and returns the text of the message that the click shows (answered with its first button).
        private static string Message(System.Action click)
        {
            string message = null;
            TestData.Answer<ThongBao>(dialog =>
            {
                message = dialog.Controls["lblNoiDung"].Text;
                TestData.Find<Button>(dialog, "btnDongY").PerformClick();
            });
            click();
            return message;
        }

        // Clicks, lets the program open the Print window, and returns what its report viewer shows.
        private static string Printed(System.Action click)
        {
            string page = null;
            TestData.Answer<Print>(window =>
            {
                page = TestData.Find<Microsoft.Reporting.WinForms.ReportViewer>(window, "reportViewer").LocalReport.ToString();
                window.Close();
            });
            click();
            Assert.NotNull(page);
            return page;
        }

        private static string[] ReportRows(string page)
        {
            return page.Split('\n').SkipWhile(l => !l.StartsWith("STT\t")).Skip(1).TakeWhile(l => l != "").ToArray();
        }

        private static string Param(string page, string name)
        {
            return page.Split('\n').First(l => l.StartsWith(name + ": ")).Substring(name.Length + 2);
        }

        private static ToolStripMenuItem MenuItem(Form1 main, string name)
        {
            return (ToolStripMenuItem)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
        }

        private static Resources.OleDbDataAccessBase Data
        {
            get { return new Resources.OleDbDataAccessBase(); }
        }

        private static void AddGoods()
        {
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO NhomHang (Ten) VALUES ('Giấy'), ('Bút')"));
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, Nhom, SoLuong, GiaMua, GiaBan1, GiaBan2, GiaBan3, Ten_KhongDau) VALUES "
                + "('Vở 96 trang', 'Quyển', 'Giấy', 10, 5000, 7000, 6500, 6000, 'vo 96 trang'), ('Giấy in A4', 'Ram', 'Giấy', 2, 60000, 75000, 72000, 70000, 'giay in a4'), "
                + "('Bút bi', 'Cây', 'Bút', 4, 3000, 5000, 4500, 4000, 'but bi'), ('Thước kẻ', 'Cây', '', 1500, 2000, 3500, 3000, 2800, 'thuoc ke')"));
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
                Assert.Equal(new[] { "Bút bi Thiên Long" }, Column(TestData.Find<DataGridView>(main, "ProductGrid"), 0));
                Assert.Equal(new[] { "Bút bi Thiên Long" }, Column(TestData.Find<DataGridView>(main, "ItemGrid"), 0));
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

        // The window of the other mode for each button: SanPham_NullBaoHanh edits outside warranty mode, SanPham adds in it.
        [Fact]
        public void AnEditOutsideWarrantyModeAndAnAddInItAreKept()
        {
            TestData.NewDataFile();
            AddGoods();
            Form1 main = OpenGoodsScreen();
            try
            {
                string shownPrice = null;
                TestData.Answer<SanPham_NullBaoHanh>(form =>
                {
                    shownPrice = TestData.Find<TextBox>(form, "txtGiaBan1").Text;
                    TestData.Find<TextBox>(form, "txtGiaBan1").Text = "5,500";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                DataGridView products = TestData.Find<DataGridView>(main, "productGrid");
                SelectRow(products, 1, "Bút bi");
                TestData.Find<Button>(main, "btnGoodsEdit").PerformClick();
                Assert.Equal("5,000", shownPrice);
                Assert.Equal(5500L, System.Convert.ToInt64(Product("Bút bi")["GiaBan1"]));
                Assert.Equal("Bút", Product("Bút bi")["Nhom"]);

                Form1.bool_CheDoBaohanh = true;
                TestData.Answer<SanPham>(form =>
                {
                    TestData.Find<TextBox>(form, "txtTenHang").Text = "Máy in Canon";
                    TestData.Find<TextBox>(form, "txtBaoHanh").Text = "12 tháng";
                    TestData.Find<TextBox>(form, "txtGiaBan1").Text = "2,500,000";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnGoodsAdd").PerformClick();
                Assert.Equal("12 tháng", Product("Máy in Canon")["BaoHanh"]);
                Assert.Equal(2500000L, System.Convert.ToInt64(Product("Máy in Canon")["GiaBan1"]));
                Assert.Contains("Máy in Canon", Column(products, 1));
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

        // The group list's menu (Form1.ContextMenus.cs OnEditGroupClick2, OnDeleteGroupClick) renames and deletes as the buttons do.
        [Fact]
        public void TheGroupListsMenuRenamesAndDeletesAGroup()
        {
            TestData.NewDataFile();
            AddGoods();
            Form1 main = OpenGoodsScreen();
            try
            {
                DataGridView groups = TestData.Find<DataGridView>(main, "dgvSelected");
                TestData.Answer<NhomSanPham>(form =>
                {
                    TestData.Find<TextBox>(form, "txtTenNhom").Text = "Bút viết";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                SelectRow(groups, 0, "Bút");
                MenuItem(main, "cm06EditGroup").PerformClick();
                Assert.Equal("Bút viết", Product("Bút bi")["Nhom"]);

                SelectRow(groups, 0, "Bút viết");
                Assert.StartsWith("Bạn có chắc chắn muốn xóa", Message(() => MenuItem(main, "cm06DeleteGroup").PerformClick()));
                Assert.Equal(new[] { Form1.static_str_mauday, "Giấy" }, Column(groups, 0));
                Assert.Equal("", Product("Bút bi")["Nhom"]);
            }
            finally
            {
                main.Close();
            }
        }

        // A double click on a group (Form1.GoodsGroups.cs OnGroupCellDoubleClick) renames it as the menu does, and the product list follows.
        [Fact]
        public void AGroupRenamedByADoubleClickShowsInTheProductListAndListsItsProducts()
        {
            TestData.NewDataFile();
            AddGoods();
            Form1 main = OpenGoodsScreen();
            try
            {
                TestData.Answer<NhomSanPham>(form =>
                {
                    TestData.Find<TextBox>(form, "txtTenNhom").Text = "Bút viết";
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                ClickCell(TestData.Find<DataGridView>(main, "dgvSelected"), "OnCellDoubleClick", 0, 0, "Bút");
                DataGridView products = TestData.Find<DataGridView>(main, "productGrid");
                Assert.Contains("Bút viết", Column(products, 2));
                ClickCell(TestData.Find<DataGridView>(main, "dgvSelected"), "OnCellClick", 0, 0, "Bút viết");
                Assert.Equal(new[] { "Bút bi" }, Column(products, 1));
            }
            finally
            {
                main.Close();
            }
        }

        // With the group lists switched on for the sales and goods-in pickers (Form1.SearchBoxes.cs RefreshSalesGrid,
        // RefreshPurchaseGrid), a group lists its products and the first row ("Tất cả") every product.
        [Fact]
        public void TheGroupListsOfTheSalesAndGoodsInPickersFilterTheirProducts()
        {
            TestData.NewDataFile();
            AddGoods();
            Assert.True(Data.ExecuteUpdateWithCount("UPDATE CauHinh SET bool_NhomThucDon_BanHang = 1, bool_NhomSanPham_NhapHang = 1"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                foreach (string[] picker in new[] { new[] { "CustomerGrid", "ProductGrid" }, new[] { "SupplierGrid", "ItemGrid" } })
                {
                    DataGridView groups = TestData.Find<DataGridView>(main, picker[0]), products = TestData.Find<DataGridView>(main, picker[1]);
                    ClickCell(groups, "OnCellClick", 0, 0, "Giấy");
                    Assert.Equal(new[] { "Giấy in A4", "Vở 96 trang" }, Column(products, 0).OrderBy(n => n).ToArray());
                    ClickCell(groups, "OnCellClick", 0, 0, Form1.static_str_mauday);
                    Assert.Equal(4, products.RowCount);
                }
            }
            finally
            {
                Form1.bool_NhomThucDon_BanHang = Form1.bool_NhomSanPham_NhapHang = false;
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

                // The sales screen's product list opens the same description (ShowProductDescriptionFromCell0).
                TestData.Answer<MoTaSanPham>(form =>
                {
                    shown = TestData.Find<TextBox>(form, "txtMoTa").Text;
                    form.Close();
                });
                SelectRow(TestData.Find<DataGridView>(main, "ProductGrid"), 0, "Bút bi");
                MenuItem(main, "salesProductDescItem").PerformClick();
                Assert.Equal("Mực xanh, ngòi 0.5 mm", shown);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void TheListFollowsTheChosenGroupAndTheStockPageTotalsItsValue()
        {
            TestData.NewDataFile();
            AddGoods();
            Form1 main = OpenGoodsScreen();
            try
            {
                DataGridView products = TestData.Find<DataGridView>(main, "productGrid");
                Assert.Equal(new[] { "Bút bi", "Giấy in A4", "Thước kẻ", "Vở 96 trang" }, Column(products, 1));
                ClickCell(TestData.Find<DataGridView>(main, "dgvSelected"), "OnCellClick", 0, 0, "Giấy");
                Assert.Equal(new[] { "Giấy in A4", "Vở 96 trang" }, Column(products, 1));
                TestData.Find<TextBox>(main, "textSearchNote").Text = "vo";
                Assert.Equal(new[] { "Vở 96 trang" }, Column(products, 1));

                TestData.Click(TestData.Find<Label>(main, "labelProductExtraActive"));
                Assert.Equal(2, TestData.Find<TabControl>(main, "tabGoods").SelectedIndex);
                Assert.Equal("1,516", TestData.Find<Label>(main, "Lb_TongSanLuong").Text);
                Assert.Equal("3,182,000", TestData.Find<Label>(main, "Lb_TongGiaTri").Text);
                ClickCell(TestData.Find<DataGridView>(main, "dgvListNhomSP"), "OnCellClick", 0, 0, "Giấy");
                DataGridView stock = TestData.Find<DataGridView>(main, "DG_HangHoa_List");
                Assert.Equal(new[] { "Giấy in A4", "Vở 96 trang" }, Column(stock, 0));
                Assert.Equal("120000", Column(stock, 4)[0]);
                Assert.Equal("12", TestData.Find<Label>(main, "Lb_TongSanLuong").Text);
                Assert.Equal("170,000", TestData.Find<Label>(main, "Lb_TongGiaTri").Text);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void TheCheckedProductsAreDeletedAndLeaveAHistoryRow()
        {
            TestData.NewDataFile();
            AddGoods();
            Form1 main = OpenGoodsScreen();
            try
            {
                DataGridView products = TestData.Find<DataGridView>(main, "productGrid");
                ClickCell(products, "OnCellContentClick", 0, 1, "Bút bi");
                ClickCell(products, "OnCellContentClick", 0, 1, "Thước kẻ");
                Assert.Equal("Bạn có chắc muốn xóa các mặt hàng đã chọn?", Message(() => TestData.Find<Button>(main, "btnGoodsDelete").PerformClick()));

                Assert.Equal(new[] { "Giấy in A4", "Vở 96 trang" }, Column(products, 1));
                Assert.Null(Product("Bút bi"));
                Assert.NotNull(Product("Vở 96 trang"));
                DataTable history = Data.ExecuteQuery("SELECT NV, MaHang, Cu, TimKiem, ThaoTac FROM NhatKyHangHoa ORDER BY MaHang");
                Assert.Equal(new[] { "admin|Bút bi|Bút~|~Cây~|~4~|~3,000~|~5,000~|~4,500~|~4,000~|~~|~|but bi|2", "admin|Thước kẻ|~|~Cây~|~1,500~|~2,000~|~3,500~|~3,000~|~2,800~|~~|~|thuoc ke|2" },
                    history.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray());
            }
            finally
            {
                main.Close();
            }
        }

        // The rules the goods buttons and the product window rest on: nothing chosen, no name, a name taken, the "all" group.
        [Fact]
        public void TheGoodsScreenSaysWhatIsMissingAndKeepsTheAllGroup()
        {
            TestData.NewDataFile();
            AddGoods();
            Form1 main = OpenGoodsScreen();
            try
            {
                Assert.Equal("Chưa chọn dòng", Message(() => TestData.Find<Button>(main, "btnGoodsDelete").PerformClick()));
                TestData.Find<DataGridView>(main, "productGrid").ClearSelection();
                Assert.Equal("Chưa chọn dòng", Message(() => TestData.Find<Button>(main, "btnGoodsEdit").PerformClick()));
                string[] said = new string[2];
                TestData.Answer<SanPham_NullBaoHanh>(form =>
                {
                    said[0] = Message(() => TestData.Find<Button>(form, "btnLuu").PerformClick());
                    TestData.Find<TextBox>(form, "txtTenHang").Text = "Bút bi";
                    said[1] = Message(() => TestData.Find<Button>(form, "btnLuu").PerformClick());
                    form.Close();
                });
                TestData.Find<Button>(main, "btnGoodsAdd").PerformClick();
                Assert.Equal(new[] { "Bạn chưa nhập tên hàng!", "Tên hàng này đã có, xin nhập tên khác!" }, said);
                Assert.Equal(4, Data.ExecuteQuery("SELECT * FROM HangHoa").Rows.Count);

                DataGridView groups = TestData.Find<DataGridView>(main, "dgvSelected");
                SelectRow(groups, 0, Form1.static_str_mauday);
                Assert.Equal("Bạn không được phép sửa nhóm này!", Message(() => TestData.Find<Button>(main, "btnGoodsEditGroup").PerformClick()));
                Assert.Equal("Bạn không được phép sửa nhóm này!", Message(() => TestData.Find<Button>(main, "btnGoodsDeleteGroup").PerformClick()));
                Assert.Equal(new[] { Form1.static_str_mauday, "Bút", "Giấy" }, Column(groups, 0).OrderBy(g => g == Form1.static_str_mauday ? "" : g).ToArray());
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void AGroupWithOnlyTheGoodsScreenIsRefusedItsButtonsAndTheBuyPrices()
        {
            TestData.NewDataFile();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO group_users (name, bool_ManHinh_HangHoa) VALUES ('Kho', 1)"));
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO users (id, name, group_users, password) VALUES ('kho', 'Thủ kho', 'Kho', '123')"));
            Form1 main = MainWindowTests.LogInAndOpen("kho", "123");
            try
            {
                Assert.True(TestData.Find<TabControl>(main, "tabGoods").Visible);
                Assert.False(TestData.Find<CheckBox>(main, "checkBox03").Checked);
                Assert.False(TestData.Find<DataGridView>(main, "productGrid").Columns[5].Visible);
                foreach (string button in new[] { "btnGoodsAdd", "btnGoodsEdit", "btnGoodsDelete", "btnGoodsExport", "btnGoodsImport", "btnGoodsAddGroup", "btnGoodsEditGroup", "btnGoodsDeleteGroup" })
                {
                    Assert.StartsWith("Bạn không có quyền", Message(() => TestData.Find<Button>(main, button).PerformClick()));
                }
                Assert.StartsWith("Bạn không có quyền", Message(() => TestData.Click(TestData.Find<Label>(main, "labelProductExtraActive"))));
                Assert.Equal(0, TestData.Find<TabControl>(main, "tabGoods").SelectedIndex);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void HiddenColumnsAreSavedAndStayHiddenAtTheNextStart()
        {
            TestData.NewDataFile();
            Form1 main = OpenGoodsScreen();
            DataGridView products = TestData.Find<DataGridView>(main, "productGrid");
            try
            {
                Assert.True(TestData.Find<CheckBox>(main, "checkBox02").Checked);
                TestData.Click(TestData.Find<CheckBox>(main, "checkBox02"));
                TestData.Click(TestData.Find<CheckBox>(main, "checkBox_DataGridView_HangHoa_GhiChu"));
                Assert.False(products.Columns[3].Visible);
                Assert.False(products.Columns[10].Visible);
                Assert.Equal("0|0|1", string.Join("|", Data.ExecuteQuery("SELECT bool_HangHoa_DonViTinh, bool_HangHoa_GhiChu, bool_HangHoa_GiaBan1 FROM CauHinh").Rows[0].ItemArray));
            }
            finally
            {
                main.Close();
            }

            main = OpenGoodsScreen();
            products = TestData.Find<DataGridView>(main, "productGrid");
            try
            {
                Assert.False(TestData.Find<CheckBox>(main, "checkBox02").Checked);
                Assert.False(TestData.Find<CheckBox>(main, "checkBox_DataGridView_HangHoa_GhiChu").Checked);
                Assert.True(TestData.Find<CheckBox>(main, "checkBox04").Checked);
                Assert.Equal(new[] { true, true, false, true, true, true, true, true, false, false, true },
                    products.Columns.Cast<DataGridViewColumn>().Skip(1).Select(c => c.Visible).ToArray());
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void TheLowStockThresholdIsSavedCheckedAndShownAgainAtTheNextStart()
        {
            TestData.NewDataFile();
            AddGoods();
            Form1 main = OpenGoodsScreen();
            try
            {
                TestData.Click(TestData.Find<Label>(main, "labelProductExtraActive"));
                TextBox threshold = TestData.Find<TextBox>(main, "stockQuantityTextBox");
                threshold.Text = "1000";
                Assert.Equal("1,000", threshold.Text);
                typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(threshold, new object[] { System.EventArgs.Empty });
                Assert.Equal("1000", Data.ExecuteQuery("SELECT Str_KiemTraSoLuongTonKho FROM TenPhieuIn").Rows[0][0]);
                string[] listed = null;
                TestData.Answer<KiemTraSoLuongTonKho>(list =>
                {
                    listed = Column(TestData.Find<DataGridView>(list, "dgvHangHoa"), 0);
                    list.Close();
                });
                TestData.Find<Button>(main, "nextInputControl").PerformClick();
                Assert.Equal(new[] { "Giấy in A4", "Bút bi", "Vở 96 trang" }, listed);
            }
            finally
            {
                main.Close();
            }

            TestData.Answer<KiemTraSoLuongTonKho>(list => list.Close());
            main = OpenGoodsScreen();
            try
            {
                Assert.Equal("1,000", TestData.Find<TextBox>(main, "stockQuantityTextBox").Text);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void ThePriceListPrintsTheChosenGroupAtTheChosenCustomersPrices()
        {
            TestData.NewDataFile();
            AddGoods();
            Assert.True(Data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ma, Ten, LoaiKhach, DienThoai, DiaChi) VALUES (3, 'Nguyễn Văn An', 1, '0901234567', 'Hà Nội')"));
            Form1 main = OpenGoodsScreen();
            try
            {
                ClickCell(TestData.Find<DataGridView>(main, "dgvSelected"), "OnCellClick", 0, 0, "Giấy");
                TestData.Answer<ChuyenKhachHang>(pick =>
                {
                    ClickCell(TestData.Find<DataGridView>(pick, "dgvKhachHang"), "OnCellClick", 1, 1, "Nguyễn Văn An");
                    TestData.Find<Button>(pick, "btnSave").PerformClick();
                });
                string page = Printed(() => TestData.Find<Button>(main, "btnGoodsPriceList").PerformClick());

                Assert.Equal("00003", Param(page, "MaKH"));
                Assert.Equal("Nguyễn Văn An", Param(page, "TenKH"));
                Assert.Equal("0901234567", Param(page, "DienThoai"));
                Assert.Equal(new[] { "\t\tGiấy\t0\t0\t\t\t\t\t\t", "1\t\t\t\t\tGiấy in A4\tRam\t1\t72,000\t72,000\t", "2\t\t\t\t\tVở 96 trang\tQuyển\t1\t6,500\t6,500\t" }, ReportRows(page));
                Assert.Equal("78,500", Param(page, "TongTien"));
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void TheItemListOfTheWarrantyGoodsScreenPrintsTheChosenGroupsStock()
        {
            TestData.NewDataFile();
            AddGoods();
            Assert.True(Data.ExecuteUpdateWithCount("UPDATE TenPhieuIn SET bool_CheDoBaohanh = 1, int_GiaoDienBaoHanh = 1"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblWarrantyTab"));
                TestData.Click(TestData.Find<Label>(main, "warrantyToolbar"));
                ClickCell(TestData.Find<DataGridView>(main, "dgvSelectedLines"), "OnCellClick", 0, 0, "Giấy");
                string page = Printed(() => TestData.Find<Button>(main, "printItemListButton").PerformClick());

                Assert.Equal("BÁO CÁO TỒN KHO", Param(page, "TenPhieu"));
                Assert.Equal(new[] { "\t\tGiấy\t12\t170,000\t\t\t\t\t\t", "1\t\t\t\t\tGiấy in A4\tRam\t2\t60,000\t120,000\t", "2\t\t\t\t\tVở 96 trang\tQuyển\t10\t5,000\t50,000\t" }, ReportRows(page));
            }
            finally
            {
                Form1.bool_CheDoBaohanh = false;
                main.Close();
            }
        }
    }
}
