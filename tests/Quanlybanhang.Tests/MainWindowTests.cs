using System;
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
        public void AdminOpensOnTheSalesScreen()
        {
            TestData.NewDataFile();
            Form1 main = LogInAndOpen("admin", "admin");
            try
            {
                Assert.True(TestData.Find<TabControl>(main, "tabSales").Visible);
                Assert.False(TestData.Find<TabControl>(main, "tabGoods").Visible);
                Assert.Equal("Quản trị", TestData.Find<Label>(main, "lb_TenTruyCap").Text);
            }
            finally
            {
                main.Close();
            }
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
