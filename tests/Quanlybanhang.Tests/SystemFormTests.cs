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

        // Once the file dialog is open (Mono shows it as a form of its own), types the file and clicks its Save/Open button.
        private static void AnswerFileDialog(FileDialog dialog, string file)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form form = (Form)typeof(CommonDialog).GetField("form", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                if (form != null && form.Visible)
                {
                    timer.Stop();
                    timer.Dispose();
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = file;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
                }
            };
            timer.Start();
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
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
                AnswerFileDialog(Field<SaveFileDialog>(saoLuu, "saveFileDlgSaoLuuGiaoDien"), backup);
                TestData.Find<Button>(saoLuu, "btnOpen").PerformClick();
                saoLuu.Close();
                Assert.True(File.Exists(backup));
                Assert.Contains("Sao lưu dữ liệu thành công!", messages);

                Assert.True(access.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, SoLuong) VALUES ('Vở', 'Quyển', 40)"));
                Assert.Equal(new[] { "Bút bi", "Vở" }, ProductCodes());

                string picked = null;
                TestData.Answer<PhucHoiDuLieu>(restore =>
                {
                    AnswerFileDialog(Field<OpenFileDialog>(restore, "ofdSaoLuu"), backup);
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
            TestData.NewDataFile();
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Answer<NgayLamViec>(form =>
                {
                    TestData.Find<CheckBox>(form, "chkChinhSuaNgayLamViec").Checked = true;
                    TestData.Find<DateTimePicker>(form, "dtpNgayLamViec").Value = new DateTime(2024, 3, 15, 9, 30, 0);
                    TestData.Find<Button>(form, "btnLuu").PerformClick();
                });
                TestData.Click(TestData.Find<PictureBox>(main, "picphantroi"));

                Assert.Equal("Ngày hiện hành: 15/03/2024", TestData.Find<Label>(main, "lblWorkDate").Text);
                DataTable saved = new Resources.OleDbDataAccessBase().ExecuteQuery("SELECT bool_ChinhSuaNgayLamViec, str_NgayLamViec FROM CauHinh");
                Assert.Equal(1L, Convert.ToInt64(saved.Rows[0][0]));
                Assert.Equal("2024-03-15 09:30:00", saved.Rows[0][1].ToString());

                // The next sale asks about the working date before it saves anything.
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

                // Once confirmed, the sale dates itself from the picker set to the saved text (Form1.3.cs CheckoutAndPrintInvoice).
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
    }
}
