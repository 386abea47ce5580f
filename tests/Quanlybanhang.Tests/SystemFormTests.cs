using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quanlybanhang;
using Xunit;

namespace Quanlybanhang.Tests
{
    public class SystemFormTests
    {
        // Answers every message dialog with its first button and keeps the messages, until the timer is stopped.
        private static Timer AnswerEveryMessage(List<string> messages)
        {
            HashSet<ThongBao> answered = new HashSet<ThongBao>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                ThongBao dialog = Application.OpenForms.OfType<ThongBao>().LastOrDefault(f => f.Visible && !answered.Contains(f));
                if (dialog != null)
                {
                    answered.Add(dialog);
                    messages.Add(dialog.Controls["lblNoiDung"].Text);
                    TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                }
            };
            timer.Start();
            return timer;
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        // Closes the main window and starts again as a new process would: Form1's statics begin anew, on the same data file.
        private static Form1 Restart(Form1 main, string data)
        {
            main.Close();
            typeof(Form1).TypeInitializer.Invoke(null, null);
            Form1.str_DuongDanDuLieu = data;
            return MainWindowTests.LogInAndOpen("admin", "admin");
        }

        // Sells two pens to a customer through the payment screen and returns what the printed invoice shows.
        private static string PrintedInvoice(Form1 main)
        {
            TestData.Find<CheckBox>(main, "cbChucNang_BanHang").Checked = true;
            TestData.Find<ComboBox>(main, "codeComboBox").SelectedItem = "Nguyễn Văn An";
            DataGridView products = TestData.Find<DataGridView>(main, "ProductGrid");
            products.CurrentCell = products.Rows[0].Cells[0];
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(products, new object[] { new DataGridViewCellEventArgs(0, 0) });
            TestData.Find<TextBox>(main, "NameTextBox").Text = "2";
            TestData.Find<Button>(main, "addSaleButton").PerformClick();
            TestData.Answer<ThanhToanBanHang>(pay =>
            {
                TestData.Answer<ThongBao>(dialog => TestData.Find<Button>(dialog, "btnDongY").PerformClick());
                TestData.Find<Button>(pay, "btnThanhToan").PerformClick();
            });
            string page = null;
            TestData.Answer<Print>(window =>
            {
                page = TestData.Find<Microsoft.Reporting.WinForms.ReportViewer>(window, "reportViewer").LocalReport.ToString();
                window.Close();
            });
            TestData.Find<Button>(main, "button09").PerformClick();
            return page;
        }

        private static string Param(string page, string name)
        {
            return page.Split('\n').First(l => l.StartsWith(name + ": ")).Substring(name.Length + 2);
        }

        private static string NewDataFileWithAPenAndACustomer()
        {
            string data = TestData.NewDataFile();
            Resources.OleDbDataAccessBase access = new Resources.OleDbDataAccessBase();
            Assert.True(access.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong, GiaMua) VALUES ('Bút bi', 'Cây', 5000, 10, 3000)"));
            Assert.True(access.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ten, DienThoai) VALUES ('Nguyễn Văn An', '0901234567')"));
            return data;
        }

        private static string[] ProductCodes()
        {
            return new Resources.OleDbDataAccessBase().ExecuteQuery("SELECT Ma FROM HangHoa ORDER BY Ma").Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
        }

        [Fact]
        public void ABackupSavedAndRestoredIsTheDataInUse()
        {
            string data = TestData.NewDataFile();
            Resources.OleDbDataAccessBase access = new Resources.OleDbDataAccessBase();
            Assert.True(access.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, SoLuong) VALUES ('Bút bi', 'Cây', 10)"));
            string folder = Path.Combine(Path.GetTempPath(), "qlbh-saoluu-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string backup = Path.Combine(folder, "SaoLuu_15_3_2024_9_30_0");
            List<string> messages = new List<string>();
            Timer answers = AnswerEveryMessage(messages);
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                // The backup: SaoLuuPhucHoi's "Sao lưu ngay" button (btnOpen) saves the data file through KetNoiDuLieu.CompressFile.
                SaoLuuPhucHoi saoLuu = new SaoLuuPhucHoi();
                saoLuu.Show();
                TestData.AnswerFileDialog(Field<SaveFileDialog>(saoLuu, "saveFileDlgSaoLuuGiaoDien"), backup);
                TestData.Find<Button>(saoLuu, "btnOpen").PerformClick();
                saoLuu.Close();
                Assert.True(File.Exists(backup));
                Assert.Contains("Sao lưu dữ liệu thành công!", messages);

                Assert.True(access.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, SoLuong) VALUES ('Vở', 'Quyển', 40)"));
                Assert.Equal(new[] { "Bút bi", "Vở" }, ProductCodes());

                string picked = null;
                TestData.Answer<PhucHoiDuLieu>(restore =>
                {
                    TestData.AnswerFileDialog(Field<OpenFileDialog>(restore, "ofdSaoLuu"), backup);
                    TestData.Find<Button>(restore, "btnChon").PerformClick();
                    picked = TestData.Find<TextBox>(restore, "txtTepSaoLuu").Text;
                    TestData.Find<Button>(restore, "btnPhucHoi").PerformClick();
                });
                TestData.Find<Button>(main, "btnTopRestore").PerformClick();

                Assert.Equal(backup, picked);
                Assert.Contains("Phục hồi dữ liệu thành công!", messages.Last());
                Assert.Equal(data, Form1.str_DuongDanDuLieu);
                Assert.Equal(new[] { "Bút bi" }, ProductCodes());
                Assert.False(File.Exists(data + ".phuchoi"));
            }
            finally
            {
                answers.Stop();
                main.Close();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TheWorkingDateSetIsTheOneTheNextSaleAsksAbout()
        {
            string data = TestData.NewDataFile();
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Answer<NgayLamViec>(form =>
                {
                    TestData.Find<CheckBox>(form, "chkChinhSuaNgayLamViec").Checked = true;
                    TestData.Find<DateTimePicker>(form, "dtpNgayLamViec").Value = new DateTime(2024, 3, 15, 9, 30, 0);
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Click(TestData.Find<PictureBox>(main, "picWorkDate"));

                Assert.Equal("Ngày hiện hành: 15/03/2024", TestData.Find<Label>(main, "lblWorkDate").Text);
                DataTable saved = new Resources.OleDbDataAccessBase().ExecuteQuery("SELECT bool_ChinhSuaNgayLamViec, str_NgayLamViec FROM CauHinh");
                Assert.Equal(1L, Convert.ToInt64(saved.Rows[0][0]));
                Assert.Equal("2024-03-15 09:30:00", saved.Rows[0][1].ToString());

                // After a restart the working date is still shown, and the next sale asks about it before it saves anything.
                main = Restart(main, data);
                Assert.True(TestData.Find<Label>(main, "lblWorkDate").Visible);
                Assert.Equal("Ngày hiện hành: 15/03/2024", TestData.Find<Label>(main, "lblWorkDate").Text);
                TestData.Find<DataGridView>(main, "CartGrid").Rows.Add("Bút bi", "Bút bi", "1", "5,000", "5,000", "Cây", "");
                string question = null;
                TestData.Answer<ThongBao>(dialog =>
                {
                    question = dialog.Controls["lblNoiDung"].Text;
                    TestData.Find<Button>(dialog, "btnHuy").PerformClick();
                });
                TestData.Find<Button>(main, "button09").PerformClick();
                Assert.StartsWith(Resources.StringPool.ReadString(81348), question);
                Assert.Contains("Ngày hiện hành: 15/03/2024", question);

                // Once confirmed, the sale dates itself from the picker set to the saved text (Form1.SalesCheckout.cs CheckoutAndPrintInvoice).
                DateTimePicker picker = TestData.Find<DateTimePicker>(main, "workDatePicker");
                picker.Text = Form1.str_NgayLamViec;
                Assert.Equal(new DateTime(2024, 3, 15), picker.Value.Date);
            }
            finally
            {
                main.Close();
                Form1.bool_ChinhSuaNgayLamViec = false;
                Form1.str_NgayLamViec = "";
            }
        }

        [Fact]
        public void TheDataFileChosenIsTheOneTheNextStartUses()
        {
            string first = TestData.NewDataFile();
            string chosen = Path.Combine(Path.GetTempPath(), "qlbh-" + Guid.NewGuid().ToString("N") + ".mdb");
            File.Copy(first, chosen);
            Form1.str_DuongDanDuLieu = chosen;
            Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, SoLuong) VALUES ('Chỉ có ở tệp mới', 'Cái', 1)"));
            Form1.str_DuongDanDuLieu = first;
            string kept = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DuongDanDuLieu.txt");
            List<string> messages = new List<string>();
            Timer answers = AnswerEveryMessage(messages);
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                string shown = null;
                TestData.Answer<DuongDanDuLieu>(form =>
                {
                    shown = TestData.Find<TextBox>(form, "txtDuongDan").Text;
                    TestData.Find<TextBox>(form, "txtDuongDan").Text = chosen;
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnTopDataServer").PerformClick();
                main.Close();

                Assert.Equal(first, shown);
                Assert.Equal("Đã đổi dữ liệu!", messages.Last().Split('\n')[0].TrimEnd('\r'));
                Assert.Equal(chosen, File.ReadAllText(kept).Trim());

                // The next start: Form1's statics begin again, as in a new process.
                typeof(Form1).TypeInitializer.Invoke(null, null);
                Assert.Equal(chosen, Form1.str_DuongDanDuLieu);
                main = MainWindowTests.LogInAndOpen("admin", "admin");
                DataGridView stock = TestData.Find<DataGridView>(main, "DG_HangHoa_List");
                Assert.Contains("Chỉ có ở tệp mới", stock.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            }
            finally
            {
                answers.Stop();
                main.Close();
                File.Delete(kept);
            }
        }

        [Fact]
        public void ColumnsAndOptionsSetAreTheOnesTheNextStartShows()
        {
            string data = TestData.NewDataFile();
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                // Hide the staff column of the sales order list, the note column of the goods-in list and the customers' e-mail.
                TestData.Click(TestData.Find<CheckBox>(main, "cb_refresh_MaNhanVien"));
                TestData.Click(TestData.Find<CheckBox>(main, "cb_BaoCao_GhiChu_NhapHang"));
                TestData.Click(TestData.Find<CheckBox>(main, "saleEmailCheckBox"));
                Assert.False(TestData.Find<DataGridView>(main, "orderGrid").Columns[3].Visible);
                // Screen options: the discount box, goods-in slips printed directly on the K80, two copies, the new
                // layouts of the sales report and of the customer debts, the sales staff box.
                TestData.Click(TestData.Find<CheckBox>(main, "cb_ChietKhau_BanHang"));
                int[] discountBox = { TestData.Find<Panel>(main, "panel8").Top, TestData.Find<Panel>(main, "panel8").Height };
                TestData.Click(TestData.Find<CheckBox>(main, "cb_CauHinhInHoaDon_InTrucTienRaGiay_NhapHang"));
                TestData.Find<ComboBox>(main, "comboBox1").SelectedIndex = 2;
                TestData.Find<ComboBox>(main, "cboSalesTable").SelectedIndex = 1;
                TestData.Find<ComboBox>(main, "cbB_BanHang_tonghop").SelectedIndex = 1;
                TestData.Find<ComboBox>(main, "comboBox_kieu_cn_KH").SelectedIndex = 1;
                TestData.Find<Button>(main, "pb_NhanVienBanHang").PerformClick();
                // The sales screen's price edit, print-directly, printer type, menu-group and payment-window options.
                TestData.Find<CheckBox>(main, "cb_ChinhSuaDonGia").Checked = true;
                TestData.Find<CheckBox>(main, "cb_CauHinhInHoaDon_InTrucTienRaGiay").Checked = true;
                TestData.Find<ComboBox>(main, "cb_CauHinhInHoaDon_LoaiMayIn").SelectedIndex = 1;
                bool menuGroup = !TestData.Find<CheckBox>(main, "chkSalesMenuGroup").Checked;
                TestData.Click(TestData.Find<CheckBox>(main, "chkSalesMenuGroup"));
                TestData.Find<CheckBox>(main, "cbChucNang_BanHang").Checked = true;

                main = Restart(main, data);
                Assert.True(TestData.Find<CheckBox>(main, "cb_ChinhSuaDonGia").Checked);
                Assert.False(TestData.Find<TextBox>(main, "PriceTextBox").ReadOnly);
                Assert.True(TestData.Find<CheckBox>(main, "cb_CauHinhInHoaDon_InTrucTienRaGiay").Checked);
                Assert.Equal(1, TestData.Find<ComboBox>(main, "cb_CauHinhInHoaDon_LoaiMayIn").SelectedIndex);
                Assert.Equal(menuGroup, TestData.Find<CheckBox>(main, "chkSalesMenuGroup").Checked);
                Assert.True(TestData.Find<CheckBox>(main, "cbChucNang_BanHang").Checked);

                string[,] hidden = { { "orderGrid", "3", "cb_refresh_MaNhanVien" }, { "ImportOrdersGrid", "17", "cb_BaoCao_GhiChu_NhapHang" }, { "customerGrid", "7", "saleEmailCheckBox" } };
                for (int i = 0; i < hidden.GetLength(0); i++)
                {
                    Assert.False(TestData.Find<DataGridView>(main, hidden[i, 0]).Columns[int.Parse(hidden[i, 1])].Visible, hidden[i, 0]);
                    Assert.False(TestData.Find<CheckBox>(main, hidden[i, 2]).Checked, hidden[i, 2]);
                }
                Assert.True(TestData.Find<CheckBox>(main, "cb_ChietKhau_BanHang").Checked);
                Assert.Equal(discountBox, new[] { TestData.Find<Panel>(main, "panel8").Top, TestData.Find<Panel>(main, "panel8").Height });
                Assert.True(TestData.Find<CheckBox>(main, "cb_CauHinhInHoaDon_InTrucTienRaGiay_NhapHang").Checked);
                Assert.True(Form1.bool_CauHinhInHoaDon_InTrucTienRaGiay_NhapHang);
                Assert.False(Form1.bool_ManHinhThanhToan_NhapHang);
                Assert.Equal(2, TestData.Find<ComboBox>(main, "comboBox1").SelectedIndex);
                Assert.Equal(1, TestData.Find<ComboBox>(main, "cboSalesTable").SelectedIndex);
                Assert.Equal(1, TestData.Find<ComboBox>(main, "cbB_BanHang_tonghop").SelectedIndex);
                Assert.Equal(1, TestData.Find<ComboBox>(main, "comboBox_kieu_cn_KH").SelectedIndex);
                Assert.True(Form1.bool_NhanVienBanHang);
            }
            finally
            {
                main.Close();
                Form1.bool_ManHinhThanhToan_BanHang = false;
            }
        }

        [Fact]
        public void TheWarrantyModeTurnedOnIsTheOneTheNextStartOpensIn()
        {
            string data = TestData.NewDataFile();
            List<string> messages = new List<string>();
            Timer answers = AnswerEveryMessage(messages);
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                // The goods screen's warranty box (label04), shown to the admin group: on, the program says so and closes.
                TestData.Click(TestData.Find<Label>(main, "lblGoodsTab"));
                Assert.True(TestData.Find<Label>(main, "label04").Visible);
                TestData.Click(TestData.Find<Label>(main, "label04"));
                Assert.Equal(new[] { "Đã kích hoạt chế độ bảo hành" }, messages);
                Assert.True(main.IsDisposed);
                main = Restart(main, data);

                Assert.True(Form1.bool_CheDoBaohanh);
                Assert.True(TestData.Find<DataGridView>(main, "productGrid").Columns[9].Visible);
                // The admin picks the old layout ("Giao diện bảo hành"); the program saves it and closes.
                TestData.Click(TestData.Find<Label>(main, "lblWarrantyTab"));
                ComboBox layout = TestData.Find<ComboBox>(main, "comboBox13");
                Assert.True(layout.Enabled);
                layout.SelectedIndex = 1;
                TestData.Find<Button>(main, "btnWLayoutApply").PerformClick();
                Assert.True(main.IsDisposed);
                main = Restart(main, data);
                Assert.Equal(1, Form1.int_GiaoDienBaoHanh);
            }
            finally
            {
                answers.Stop();
                main.Close();
            }
        }

        [Fact]
        public void ASlipTitleChangedIsTheOneTheNextPrintShows()
        {
            string data = NewDataFileWithAPenAndACustomer();
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Answer<TenPhieuIn>(form =>
                {
                    TestData.Find<TextBox>(form, "txtCacPhieuXuatHang").Text = "HÓA ĐƠN BÁN LẺ";
                    TestData.Answer<ThongBao>(dialog => TestData.Find<Button>(dialog, "btnDongY").PerformClick());
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Find<Button>(main, "btnTopPrintNames").PerformClick();
                // The sales screen's "In tên nhân viên trên phiếu" (button12): the staff name on the slips.
                TestData.Find<Button>(main, "button12").PerformClick();
                main = Restart(main, data);

                string page = PrintedInvoice(main);
                Assert.Equal("HÓA ĐƠN BÁN LẺ", Param(page, "TenPhieu"));
                Assert.Equal("Quản trị", Param(page, "TenNhanVienTrenPhieuIn"));
            }
            finally
            {
                main.Close();
                Form1.bool_ManHinhThanhToan_BanHang = false;
            }
        }

        [Fact]
        public void TheCompanySavedIsWhatTheNextPrintShows()
        {
            string data = NewDataFileWithAPenAndACustomer();
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                // Nothing opens ThongTinCongTy; its "Lưu" button (button_Huy) saves the company.
                ThongTinCongTy company = new ThongTinCongTy();
                company.Show();
                TestData.Find<TextBox>(company, "textBox_Ten_Cong_Ty").Text = "Văn phòng phẩm Hồng Hà";
                TestData.Find<TextBox>(company, "textBox_Dia_Chi").Text = "25 Lý Thường Kiệt, Hà Nội";
                TestData.Find<TextBox>(company, "textBox_Dien_Thoai").Text = "024 3825 1234";
                TestData.Answer<ThongBao>(dialog => TestData.Find<Button>(dialog, "btnDongY").PerformClick());
                TestData.Find<Button>(company, "button_Huy").PerformClick();
                Assert.True(company.IsDisposed);
                main = Restart(main, data);

                string page = PrintedInvoice(main);
                Assert.Equal("Văn phòng phẩm Hồng Hà", Param(page, "CongTy"));
                Assert.Equal("25 Lý Thường Kiệt, Hà Nội", Param(page, "DiaChiCty"));
                Assert.Equal("024 3825 1234", Param(page, "DienThoaiCty"));
            }
            finally
            {
                main.Close();
                Form1.bool_ManHinhThanhToan_BanHang = false;
            }
        }

        [Fact]
        public void TheHelpButtonOpensTheHelpPageInABrowser()
        {
            TestData.NewDataFile();
            // No Firefox here: the program falls back to the desktop's opener, a stand-in that notes what it was asked to open.
            string bin = Path.Combine(Path.GetTempPath(), "qlbh-bin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(bin);
            string opened = Path.Combine(bin, "opened");
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$@\" > " + opened + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Find<Button>(main, "btnTopHelp").PerformClick();
                for (int i = 0; i < 100 && (!File.Exists(opened) || new FileInfo(opened).Length == 0); i++)
                {
                    System.Threading.Thread.Sleep(50);
                }
                Assert.Equal(Resources.StringPool.ReadString(75931), File.ReadAllText(opened).Trim());
            }
            finally
            {
                main.Close();
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(bin, true);
            }
        }

        [Fact]
        public void TheSystemSettingsRefuseAUserWithoutTheRight()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase access = new Resources.OleDbDataAccessBase();
            Assert.True(access.ExecuteUpdateWithCount("INSERT INTO group_users (name, bool_ManHinh_BanHang, bool_ManHinh_BanHang_BanHang) VALUES ('Bán hàng', 1, 1)"));
            Assert.True(access.ExecuteUpdateWithCount("INSERT INTO users (id, name, group_users, password) VALUES ('nv1', 'Nhân viên 1', 'Bán hàng', '123')"));
            List<string> messages = new List<string>();
            Timer answers = AnswerEveryMessage(messages);
            Form1 main = MainWindowTests.LogInAndOpen("nv1", "123");
            try
            {
                TestData.Find<Button>(main, "btnTopPrintNames").PerformClick();
                TestData.Find<Button>(main, "btnTopRestore").PerformClick();
                TestData.Find<Button>(main, "pb_NhanVienBanHang").PerformClick();
                TestData.Find<Button>(main, "btnTopDataServer").PerformClick();
                TestData.Click(TestData.Find<PictureBox>(main, "picWorkDate"));
                ThongTinCongTy company = new ThongTinCongTy();
                company.Show();
                TestData.Find<TextBox>(company, "textBox_Ten_Cong_Ty").Text = "Công ty khác";
                TestData.Find<Button>(company, "button_Huy").PerformClick();
                company.Close();

                string refused = Resources.StringPool.ReadString(67613);
                Assert.Equal(new[] { refused, refused, refused, "Bạn không có quyền truy cập tính năng này.", "Bạn không có quyền truy cập tính năng này.", Resources.StringPool.ReadString(117545) }, messages);
                Assert.False(Form1.bool_NhanVienBanHang);
                Assert.Equal("CỬA HÀNG", access.ExecuteQuery("SELECT static_TenCongTy FROM ThongTinCongTy").Rows[0][0]);
            }
            finally
            {
                answers.Stop();
                main.Close();
            }
        }
    }
}
