using System.Windows.Forms;
using Quanlybanhang;
using Xunit;

namespace Quanlybanhang.Tests
{
    public class LoginTests
    {
        private static void TypeLogin(Form2 login, string user, string password)
        {
            TestData.Find<TextBox>(login, "txtTenDangNhap").Text = user;
            TestData.Find<TextBox>(login, "txtMatKhau").Text = password;
            TestData.Find<Button>(login, "btnDangNhap").PerformClick();
        }

        [Fact]
        public void AdminLogsInWithTheGroupsPermissions()
        {
            TestData.NewDataFile();
            Form2.bool_dangnhap = false;
            Form1.bool_ManHinh_BanHang = false;
            TestData.Answer<Form2>(login => TypeLogin(login, "admin", "admin"));
            Application.Run(new Form2());

            Assert.True(Form2.bool_dangnhap);
            Assert.Equal("admin", Form1.static_str_user);
            Assert.Equal("Administrator", Form1.static_str_user_nhom);
            Assert.Equal("0", Form1.static_loai_user);
            Assert.True(Form1.bool_ManHinh_BanHang);
        }

        [Fact]
        public void WrongPasswordIsRefusedAndTheFormStaysOpen()
        {
            TestData.NewDataFile();
            Form2.bool_dangnhap = false;
            string message = null;
            bool stillOpen = false;
            TestData.Answer<ThongBao>(dialog =>
            {
                message = dialog.Controls["lblNoiDung"].Text;
                TestData.Find<Button>(dialog, "btnDongY").PerformClick();
            });
            TestData.Answer<Form2>(login =>
            {
                TypeLogin(login, "admin", "sai");
                stillOpen = login.Visible;
                login.Close();
            });
            Application.Run(new Form2());

            Assert.False(Form2.bool_dangnhap);
            Assert.True(stillOpen);
            Assert.Contains("không đúng", message);
        }
    }
}
