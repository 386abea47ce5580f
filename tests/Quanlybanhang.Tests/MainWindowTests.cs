using System;
using System.Linq;
using System.Windows.Forms;
using Quanlybanhang;
using Xunit;

namespace Quanlybanhang.Tests
{
    public class MainWindowTests
    {
        // Logs in through Form2 as Main does, then opens the main window.
        internal static Form1 LogInAndOpen(string user, string password)
        {
            Form2.bool_dangnhap = false;
            TestData.Answer<Form2>(login =>
            {
                TestData.Find<TextBox>(login, "txtTenDangNhap").Text = user;
                TestData.Find<TextBox>(login, "txtMatKhau").Text = password;
                TestData.Find<Button>(login, "btnDangNhap").PerformClick();
            });
            Application.Run(new Form2());
            Assert.True(Form2.bool_dangnhap);
            Form1 main = new Form1();
            main.Show();
            Application.DoEvents();
            return main;
        }

        [Fact]
        public void AdminOpensOnTheSalesScreenWithTheListsLoaded()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 10, 3000)"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai) VALUES ('Nguyễn Văn An', '0901234567')"));
            Form1 main = LogInAndOpen("admin", "admin");
            try
            {
                Assert.True(TestData.Find<TabControl>(main, "tabSales").Visible);
                Assert.False(TestData.Find<TabControl>(main, "tabGoods").Visible);
                Assert.Equal("Quản trị", TestData.Find<Label>(main, "lb_TenTruyCap").Text);
                DataGridView stock = TestData.Find<DataGridView>(main, "DG_HangHoa_List");
                Assert.Equal("Bút bi", stock.Rows[0].Cells[0].Value);
                Assert.Equal(30000.0, System.Convert.ToDouble(stock.Rows[0].Cells[4].Value));
                DataGridView customers = TestData.Find<DataGridView>(main, "customerGrid");
                Assert.Equal("Nguyễn Văn An", customers.Rows[0].Cells[2].Value);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void TheMenuLabelsOpenEachScreenAndItsSubScreens()
        {
            TestData.NewDataFile();
            Form1 main = LogInAndOpen("admin", "admin");
            try
            {
                string[,] screens =
                {
                    { "lblImportTab", "tabImport" }, { "lblGoodsTab", "tabGoods" }, { "lblWarrantyTab", "tabControl01" },
                    { "lblExpenseTab", "tabMain" }, { "lblEmployeeTab", "tabEmployee" }, { "lblStatusOff", "tabSub" }, { "lblSalesTab", "tabSales" },
                };
                for (int i = 0; i < screens.GetLength(0); i++)
                {
                    TestData.Click(TestData.Find<Label>(main, screens[i, 0]));
                    Assert.True(TestData.Find<TabControl>(main, screens[i, 1]).Visible, screens[i, 0]);
                }
                TabControl sales = TestData.Find<TabControl>(main, "tabSales");
                TestData.Click(TestData.Find<Label>(main, "label12"));
                Assert.Equal(1, sales.SelectedIndex);
                TestData.Click(TestData.Find<Label>(main, "label11"));
                Assert.Equal(2, sales.SelectedIndex);
                TestData.Click(TestData.Find<Label>(main, "label10"));
                Assert.Equal(3, sales.SelectedIndex);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void TheCashEntriesLeaveTheSalesTabClickable()
        {
            TestData.NewDataFile();
            Form1 main = LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblExpenseTab"));
                TestData.Click(TestData.Find<Label>(main, "lblManagerTab"));
                TestData.Click(TestData.Find<Label>(main, "lblCashTab"));
                Assert.Equal(0, TestData.Find<TabControl>(main, "tabMain").SelectedIndex);
                Label sales = TestData.Find<Label>(main, "lblSalesTab");
                Assert.True(sales.Enabled);
                TestData.Click(sales);
                Assert.True(TestData.Find<TabControl>(main, "tabSales").Visible);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void TheStartListsTheProductsAtOrBelowTheStockThreshold()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("UPDATE TenPhieuIn SET Str_KiemTraSoLuongTonKho = '5'"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, SoLuong) VALUES ('Bút bi', 'Cây', 3), ('Vở', 'Quyển', 40)"));
            string[] listed = null;
            TestData.Answer<KiemTraSoLuongTonKho>(list =>
            {
                DataGridView grid = TestData.Find<DataGridView>(list, "dgvHangHoa");
                listed = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).ToArray();
                list.Close();
            });
            Form1 main = LogInAndOpen("admin", "admin");
            main.Close();

            Assert.Equal(new[] { "Bút bi" }, listed);
        }

        [Fact]
        public void AGroupWithoutTheGoodsPermissionIsRefusedTheGoodsScreen()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO group_users (name, bool_ManHinh_BanHang, bool_ManHinh_BanHang_BanHang) VALUES ('Bán hàng', 1, 1)"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO users (id, name, group_users, password) VALUES ('nv1', 'Nhân viên 1', 'Bán hàng', '123')"));
            Form1 main = LogInAndOpen("nv1", "123");
            try
            {
                string message = null;
                TestData.Answer<ThongBao>(dialog =>
                {
                    message = dialog.Controls["lblNoiDung"].Text;
                    TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                });
                TestData.Click(TestData.Find<Label>(main, "lblGoodsTab"));

                Assert.Equal(Resources.StringPool.ReadString(67613), message);
                Assert.False(TestData.Find<TabControl>(main, "tabGoods").Visible);
                Assert.True(TestData.Find<TabControl>(main, "tabSales").Visible);
            }
            finally
            {
                main.Close();
            }
        }
    }
}
