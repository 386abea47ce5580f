using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quanlybanhang;
using Xunit;

namespace Quanlybanhang.Tests
{
    public class ExcelImportTests
    {
        private const string CustomerHeadings = "STT,Mã số,Tên,Loại KH,Điện thoại,Mail,Địa chỉ,Mã số thuế,Người liên hệ,Số tài khoản,Ngân hàng,Fax,Ghi chú,Nhóm";

        // Answers the main window's save dialog (Mono's own file dialog) with a file name.
        private static void AnswerSaveDialog(Form1 main, string file)
        {
            SaveFileDialog dialog = (SaveFileDialog)typeof(Form1).GetField("saveFileDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
            TestData.AnswerFileDialog(dialog, file);
        }

        // Clicks an export button; the export ends in ExcelReport.ReleaseComObjects, which may throw on the stand-in's
        // objects (not COM objects) once the file is written.
        internal static void Export(Form1 main, string button, string file)
        {
            AnswerSaveDialog(main, file);
            try
            {
                TestData.Find<Button>(main, button).PerformClick();
            }
            catch (ArgumentException)
            {
            }
            Assert.True(File.Exists(file));
        }

        // Opens Import_Excel through the main window's button, types the file name, clicks "Nhập" and reads the count.
        private static string Import(Form1 main, string button, string file)
        {
            string message = null;
            TestData.Answer<Import_Excel>(form =>
            {
                TestData.Answer<ThongBao>(dialog =>
                {
                    message = dialog.Controls["lblNoiDung"].Text;
                    TestData.Find<Button>(dialog, "btnDongY").PerformClick();
                });
                TestData.Find<TextBox>(form, "txtDuongDan").Text = file;
                TestData.Find<Button>(form, "btnNhap").PerformClick();
                if (form.Visible)
                {
                    form.Close();
                }
            });
            TestData.Find<Button>(main, button).PerformClick();
            return message;
        }

        private static string[] Rows(string sql)
        {
            DataTable table = new Resources.OleDbDataAccessBase().ExecuteQuery(sql);
            return table.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray.Select(v => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)))).ToArray();
        }

        [Fact]
        public void ExportedProductsImportBackIntoAnEmptyCopy()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO NhomHang (Ten) VALUES ('Văn phòng phẩm')"));
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, GiaBan2, GiaBan3, SoLuong, GiaMua, GhiChu, MoTa, Nhom) VALUES "
                + "('Bút bi, xanh', 'Cây', 5000, 4500, 4000, 12.5, 3000, 'Hàng \"mới\"', 'Mực xanh', 'Văn phòng phẩm'), "
                + "('Máy in Canon', 'Cái', 2500000, 2400000, 2300000, 3, 2000000, '', '', '')"));
            string[] expected = Rows("SELECT Ma, DonViTinh, GiaBan1, GiaBan2, GiaBan3, SoLuong, GiaMua, GhiChu, MoTa, Nhom FROM HangHoa ORDER BY Ma");
            string file = Path.Combine(Path.GetTempPath(), "qlbh-hanghoa-" + Guid.NewGuid().ToString("N") + ".xls");
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblGoodsTab"));
                Export(main, "btnGoodsExport", file);
                Assert.Equal("Tên hàng,Đơn vị tính,Giá mua,Giá bán 1,Giá bán 2,Giá bán 3,Số lượng,Bảo hành,Ghi chú,Mô tả,Nhóm", File.ReadLines(file).First());
            }
            finally
            {
                main.Close();
            }

            TestData.NewDataFile();
            main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblGoodsTab"));
                Assert.Equal("Đã nhập 2 dòng.", Import(main, "btnGoodsImport", file));

                Assert.Equal(expected, Rows("SELECT Ma, DonViTinh, GiaBan1, GiaBan2, GiaBan3, SoLuong, GiaMua, GhiChu, MoTa, Nhom FROM HangHoa ORDER BY Ma"));
                Assert.Equal(new[] { "but bi, xanh|1" }, Rows("SELECT Ten_KhongDau, (NgayTao <> '') FROM HangHoa WHERE Nhom <> ''"));
                Assert.Equal(new[] { "Văn phòng phẩm" }, Rows("SELECT Ten FROM NhomHang"));
                Assert.Contains("Văn phòng phẩm", TestData.Find<DataGridView>(main, "dgvSelected").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                DataGridView grid = TestData.Find<DataGridView>(main, "productGrid");
                Assert.Equal(new[] { "Bút bi, xanh", "Máy in Canon" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value.ToString()).ToArray());
            }
            finally
            {
                main.Close();
                File.Delete(file);
            }
        }

        [Fact]
        public void ExportedCustomersImportBackIntoAnEmptyCopy()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang (Ma, Ten, LoaiKhach, DienThoai, Email, DiaChi, MaSoThue, NguoiLienHe, SoTaiKhoan, NganHang, Fax, GhiChu, Nhom) VALUES "
                + "(3, 'Nguyễn Văn An', 1, '0901234567', 'an@example.com', '12 Lê Lợi, Quận 1\nTP HCM', '0312', 'Chị Bình', '123456', 'Vietcombank', '028', 'Khách \"quen\"', 'Khách sỉ'), "
                + "(7, 'Trần Thị Cúc', 2, '', '', '', '', '', '', '', '', '', '')"));
            string[] expected = Rows("SELECT Ma, Ten, LoaiKhach, DienThoai, Email, DiaChi, MaSoThue, NguoiLienHe, SoTaiKhoan, NganHang, Fax, GhiChu, Nhom FROM KhachHang ORDER BY Ma");
            string file = Path.Combine(Path.GetTempPath(), "qlbh-khachhang-" + Guid.NewGuid().ToString("N") + ".xls");
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Find<TabControl>(main, "tabSales").SelectedIndex = 1;
                Export(main, "btnCustomerExport", file);
                Assert.Equal(CustomerHeadings, File.ReadLines(file).First());
            }
            finally
            {
                main.Close();
            }

            TestData.NewDataFile();
            main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Find<TabControl>(main, "tabSales").SelectedIndex = 1;
                Assert.Equal("Đã nhập 2 dòng.", Import(main, "btnCustomerImport", file));

                Assert.Equal(expected, Rows("SELECT Ma, Ten, LoaiKhach, DienThoai, Email, DiaChi, MaSoThue, NguoiLienHe, SoTaiKhoan, NganHang, Fax, GhiChu, Nhom FROM KhachHang ORDER BY Ma"));
                Assert.Equal(new[] { "nguyen van an", "tran thi cuc" }, Rows("SELECT TenKhongDau FROM KhachHang ORDER BY Ma"));
                Assert.Equal(new[] { "Khách sỉ" }, Rows("SELECT Nhom FROM KhachHang_Nhom"));
                DataGridView customers = TestData.Find<DataGridView>(main, "customerGrid");
                Assert.Contains(customers.Rows.Cast<DataGridViewRow>(), r => r.Cells[2].Value.ToString() == "Trần Thị Cúc");
            }
            finally
            {
                main.Close();
                File.Delete(file);
            }
        }

        [Fact]
        public void ExportedSuppliersImportBackIntoAnEmptyCopy()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO KhachHang_NhapHang (Ma, Ten, LoaiKhach, DienThoai, DiaChi, Nhom) VALUES "
                + "(2, 'Công ty Thiên Long', 0, '0281234567', 'KCN Tân Tạo, Bình Tân', 'Văn phòng phẩm')"));
            string[] expected = Rows("SELECT Ma, Ten, LoaiKhach, DienThoai, DiaChi, Nhom FROM KhachHang_NhapHang ORDER BY Ma");
            string file = Path.Combine(Path.GetTempPath(), "qlbh-nhacungcap-" + Guid.NewGuid().ToString("N") + ".xls");
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblImportTab"));
                TestData.Find<TabControl>(main, "tabImport").SelectedIndex = 1;
                Export(main, "btnSupplierExport", file);
                Assert.Equal(CustomerHeadings, File.ReadLines(file).First());
            }
            finally
            {
                main.Close();
            }

            TestData.NewDataFile();
            main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                TestData.Click(TestData.Find<Label>(main, "lblImportTab"));
                TestData.Find<TabControl>(main, "tabImport").SelectedIndex = 1;
                Assert.Equal("Đã nhập 1 dòng.", Import(main, "btnSupplierImport", file));

                Assert.Equal(expected, Rows("SELECT Ma, Ten, LoaiKhach, DienThoai, DiaChi, Nhom FROM KhachHang_NhapHang ORDER BY Ma"));
                Assert.Empty(Rows("SELECT * FROM KhachHang"));
                Assert.Equal(new[] { "Văn phòng phẩm" }, Rows("SELECT Nhom FROM NhomCungCap"));
            }
            finally
            {
                main.Close();
                File.Delete(file);
            }
        }

        // The Excel stand-in keeps what ExcelReport writes and saves it as CSV that Import_Excel reads back cell for
        // cell (commas, quotes, line breaks); a name that is already there is updated, not added twice.
        [Fact]
        public void TheExcelStandInRoundTripsCellsThroughExcelReport()
        {
            TestData.NewDataFile();
            Resources.OleDbDataAccessBase data = new Resources.OleDbDataAccessBase();
            Assert.True(data.ExecuteUpdateWithCount("INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, SoLuong) VALUES ('Vở 96 trang', 'Quyển', 7000, 40)"));
            string file = Path.Combine(Path.GetTempPath(), "qlbh-excel-" + Guid.NewGuid().ToString("N") + ".xls");
            string[][] cells =
            {
                new[] { "Tên hàng", "Đơn vị tính", "Giá mua", "Giá bán 1", "Giá bán 2", "Giá bán 3", "Tồn kho", "Bảo hành", "Ghi chú", "Mô tả", "Nhóm hàng" },
                new[] { "Vở 96 trang", "Quyển", "5,000", "8,000", "7,500", "7,000", "35", "", "", "", "" },
                new[] { "Thước \"kẻ\", 30cm", "Cây", "2,000", "3,500", "3,000", "2,800", "1,200.5", "6 tháng", "dòng 1\ndòng 2", "Nhựa, dẻo", "Học cụ" },
            };
            Resources.ExcelReport report = new Resources.ExcelReport();
            report.HideExcel();
            for (int c = 0; c < cells[0].Length; c++)
            {
                report.WriteMergedHeader(1, c + 1, cells[0][c], "A1", "A1", 0, "", true, 10, "");
            }
            for (int r = 1; r < cells.Length; r++)
            {
                for (int c = 0; c < cells[r].Length; c++)
                {
                    report.WriteCellWithFormat(r + 1, c + 1, cells[r][c], "A" + (r + 1), "A" + (r + 1), "");
                }
            }
            report.SaveWorkbook(file);
            Assert.StartsWith("Tên hàng,Đơn vị tính,", File.ReadAllText(file));

            Import_Excel form = new Import_Excel(1);
            string message = null;
            TestData.Answer<ThongBao>(dialog =>
            {
                message = dialog.Controls["lblNoiDung"].Text;
                TestData.Find<Button>(dialog, "btnDongY").PerformClick();
            });
            form.Show();
            TestData.Find<TextBox>(form, "txtDuongDan").Text = file;
            TestData.Find<Button>(form, "btnNhap").PerformClick();
            form.Dispose();
            File.Delete(file);

            Assert.Equal("Đã nhập 2 dòng.", message);
            Assert.Equal(new[]
            {
                "Thước \"kẻ\", 30cm|Cây|2000|3500|3000|2800|1200.5|6 tháng|dòng 1\ndòng 2|Nhựa, dẻo|Học cụ",
                "Vở 96 trang|Quyển|5000|8000|7500|7000|35||||",
            }, Rows("SELECT Ma, DonViTinh, GiaMua, GiaBan1, GiaBan2, GiaBan3, SoLuong, BaoHanh, GhiChu, MoTa, Nhom FROM HangHoa ORDER BY Ma"));
        }

        // A file of another list (here the customers' 14 columns) is refused by the product import and writes nothing.
        [Fact]
        public void AFileOfAnotherListIsRefused()
        {
            TestData.NewDataFile();
            string file = Path.Combine(Path.GetTempPath(), "qlbh-excel-" + Guid.NewGuid().ToString("N") + ".xls");
            File.WriteAllText(file, ",,,,,,,,,,,,,\n1,3,Nguyễn Văn An,Bán lẻ,,,,,,,,,,\n", System.Text.Encoding.UTF8);
            Import_Excel form = new Import_Excel(1);
            string message = null;
            TestData.Answer<ThongBao>(dialog =>
            {
                message = dialog.Controls["lblNoiDung"].Text;
                TestData.Find<Button>(dialog, "btnDongY").PerformClick();
            });
            form.Show();
            TestData.Find<TextBox>(form, "txtDuongDan").Text = file;
            TestData.Find<Button>(form, "btnNhap").PerformClick();
            Assert.True(form.Visible);
            form.Dispose();
            File.Delete(file);

            Assert.Equal("Tệp không theo mẫu mà chương trình xuất cho danh sách này!", message);
            Assert.Empty(Rows("SELECT * FROM HangHoa"));
        }
    }
}
