using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // Imports the list that the program's own Excel export writes (the Excel stand-in saves it as CSV text, the first
    // row the headers): Import_Excel(1) products into HangHoa (Form1.GoodsExport.cs ExportClick), Import_Excel()
    // customers into KhachHang (Form1.CustomerExport.cs ExportButtonClick), Import_Excel(true) suppliers into
    // KhachHang_NhapHang (Form1.SupplierExport.cs OnExportCustomersClick). Columns are matched by position; the first
    // row is skipped. A row whose key (the product name, the customer code) is already there updates that row. The
    // callers reload their lists and groups when the window closes.
    public class Import_Excel : Form
    {
        private Label lblTieuDe;
        private Label lblTep;
        private TextBox txtDuongDan;
        private Button btnChonTep;
        private Button btnNhap;
        private OpenFileDialog openFileDialog;

        private Resources.OleDbDataAccessBase dataAccess = new Resources.OleDbDataAccessBase();
        private bool bool_HangHoa;
        private bool bool_NhaCungCap;

        public Import_Excel()
        {
            InitializeComponent();
            lblTieuDe.Text = "Nhập danh sách khách hàng từ tệp Excel (CSV) đã xuất";
        }

        public Import_Excel(int loai)
        {
            InitializeComponent();
            bool_HangHoa = true;
            lblTieuDe.Text = "Nhập danh sách hàng hóa từ tệp Excel (CSV) đã xuất";
        }

        public Import_Excel(bool nhaCungCap)
        {
            InitializeComponent();
            bool_NhaCungCap = nhaCungCap;
            lblTieuDe.Text = nhaCungCap ? "Nhập danh sách nhà cung cấp từ tệp Excel (CSV) đã xuất" : "Nhập danh sách khách hàng từ tệp Excel (CSV) đã xuất";
        }

        private void btnChonTep_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                txtDuongDan.Text = openFileDialog.FileName;
            }
        }

        private void btnNhap_Click(object sender, EventArgs e)
        {
            string duongDan = txtDuongDan.Text.Trim();
            if (duongDan == "" || !File.Exists(duongDan))
            {
                new ThongBao("Hãy chọn tệp cần nhập!", "", "", "", "", "", "Chú ý", 450, 147, false).ShowDialog();
                txtDuongDan.Focus();
                return;
            }
            List<string[]> dong;
            try
            {
                string noiDung = File.ReadAllText(duongDan, Encoding.UTF8);
                if (noiDung.IndexOf('\0') >= 0)
                {
                    new ThongBao("Tệp không phải tệp CSV do chương trình xuất ra!", "", "", "", "", "", "Chú ý", 450, 147, false).ShowDialog();
                    return;
                }
                dong = DocCsv(noiDung);
            }
            catch (Exception ex)
            {
                new ThongBao("Không đọc được tệp:", ex.Message, "", "", "", "", "Lỗi", 450, 170, false).ShowDialog();
                return;
            }
            int soCot = dong.Count > 0 ? dong[0].Length : 0;
            if (bool_HangHoa ? soCot != 8 && soCot != 11 : soCot != 14)
            {
                new ThongBao("Tệp không theo mẫu mà chương trình xuất cho danh sách này!", "", "", "", "", "", "Chú ý", 450, 147, false).ShowDialog();
                return;
            }
            Cursor = Cursors.WaitCursor;
            int soDong;
            try
            {
                soDong = bool_HangHoa ? NhapHangHoa(dong) : NhapKhachHang(dong, bool_NhaCungCap ? "KhachHang_NhapHang" : "KhachHang", bool_NhaCungCap ? "NhomCungCap" : "KhachHang_Nhom");
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            new ThongBao("Đã nhập " + soDong + " dòng.", "", "", "", "", "", "Thông báo", 450, 147, false).ShowDialog();
            if (soDong > 0)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        // The product export (Form1.GoodsExport.cs ExportClick) writes 8 columns when str_quanlybanhang is "2": name,
        // unit, purchase price, price 1, stock, note, description, group; otherwise 11: name, unit, purchase price,
        // price 1, price 2, price 3, stock, warranty, note, description, group. The key is the name (HangHoa.Ma).
        private int NhapHangHoa(List<string[]> dong)
        {
            HashSet<string> daCo = DocKhoa("SELECT Ma FROM HangHoa");
            bool tamCot = dong[0].Length == 8;
            string ngayTao = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            int soDong = 0;
            for (int i = 1; i < dong.Count; i++)
            {
                string ma = Cot(dong[i], 0);
                if (ma.Trim() == "")
                {
                    continue;
                }
                string donViTinh = Cot(dong[i], 1);
                long giaMua = DocSo(Cot(dong[i], 2));
                long giaBan1 = DocSo(Cot(dong[i], 3));
                long giaBan2 = tamCot ? 0 : DocSo(Cot(dong[i], 4));
                long giaBan3 = tamCot ? 0 : DocSo(Cot(dong[i], 5));
                double soLuong = DocSoThuc(Cot(dong[i], tamCot ? 4 : 6));
                string baoHanh = tamCot ? "" : Cot(dong[i], 7);
                string ghiChu = Cot(dong[i], tamCot ? 5 : 8);
                string moTa = Cot(dong[i], tamCot ? 6 : 9);
                string nhom = Cot(dong[i], tamCot ? 7 : 10);
                string soLuongSql = soLuong.ToString("R", CultureInfo.InvariantCulture);
                string sql;
                if (daCo.Contains(ma))
                {
                    // A user who may not see purchase prices exports them as 0: such a file keeps the stored price.
                    sql = "UPDATE HangHoa SET DonViTinh='" + Sql(donViTinh) + "', GiaBan1=" + giaBan1
                        + (Form1.bool_ManHinh_HangHoa_HienThiGiaMua ? ", GiaMua=" + giaMua : "")
                        + (tamCot ? "" : ", GiaBan2=" + giaBan2 + ", GiaBan3=" + giaBan3 + ", BaoHanh='" + Sql(baoHanh) + "'")
                        + ", SoLuong=" + soLuongSql + ", GhiChu='" + Sql(ghiChu) + "', TuKhoa='" + Sql(Form1.BoDau(ghiChu).ToLower()) + "', MoTa='" + Sql(moTa)
                        + "', Nhom='" + Sql(nhom) + "' WHERE Ma='" + Sql(ma) + "'";
                }
                else
                {
                    sql = "INSERT INTO HangHoa (Ma, DonViTinh, GiaBan1, GiaBan2, GhiChu, GiaBan3, Ten_KhongDau, SoLuong, GiaMua, BaoHanh, Nhom, MoTa, TuKhoa, NgayTao) VALUES ('"
                        + Sql(ma) + "', '" + Sql(donViTinh) + "', " + giaBan1 + ", " + giaBan2 + ", '" + Sql(ghiChu) + "', " + giaBan3 + ", '" + Sql(Form1.BoDau(ma).ToLower()) + "', "
                        + soLuongSql + ", " + giaMua + ", '" + Sql(baoHanh) + "', '" + Sql(nhom) + "', '" + Sql(moTa) + "', '"
                        + Sql(Form1.BoDau(ghiChu).ToLower()) + "', '" + ngayTao + "')";
                }
                if (dataAccess.ExecuteUpdateWithCount(sql))
                {
                    daCo.Add(ma);
                    soDong++;
                    ThemNhom("NhomHang", "Ten", nhom);
                }
            }
            return soDong;
        }

        // The customer and supplier exports write 14 columns: row number, code, name, price tier (Bán lẻ, Bán sỉ,
        // Đại lý), phone, email, address, tax code, contact, account number, bank, fax, note, group. The key is the
        // code (Ma): a code that is there updates that row, a new code is kept, an empty one gets the next code.
        private int NhapKhachHang(List<string[]> dong, string bang, string bangNhom)
        {
            HashSet<string> daCo = DocKhoa("SELECT Ma FROM " + bang);
            string ngayTao = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            int soDong = 0;
            for (int i = 1; i < dong.Count; i++)
            {
                string ten = Cot(dong[i], 2);
                if (ten.Trim() == "")
                {
                    continue;
                }
                long ma;
                bool coMa = long.TryParse(Cot(dong[i], 1).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out ma) && ma > 0;
                string[] giaTri =
                {
                    Sql(ten), LoaiKhach(Cot(dong[i], 3)).ToString(), Sql(Cot(dong[i], 4)), Sql(Cot(dong[i], 5)), Sql(Cot(dong[i], 6)), Sql(Cot(dong[i], 7)),
                    Sql(Cot(dong[i], 8)), Sql(Cot(dong[i], 9)), Sql(Cot(dong[i], 10)), Sql(Cot(dong[i], 11)), Sql(Cot(dong[i], 12)), Sql(Form1.BoDau(ten).ToLower()), Sql(Cot(dong[i], 13)),
                };
                string sql;
                if (coMa && daCo.Contains(ma.ToString()))
                {
                    sql = "UPDATE " + bang + " SET Ten='" + giaTri[0] + "', LoaiKhach=" + giaTri[1] + ", DienThoai='" + giaTri[2] + "', Email='" + giaTri[3]
                        + "', DiaChi='" + giaTri[4] + "', MaSoThue='" + giaTri[5] + "', NguoiLienHe='" + giaTri[6] + "', SoTaiKhoan='" + giaTri[7]
                        + "', NganHang='" + giaTri[8] + "', Fax='" + giaTri[9] + "', GhiChu='" + giaTri[10] + "', TenKhongDau='" + giaTri[11]
                        + "', Nhom='" + giaTri[12] + "' WHERE Ma=" + ma;
                }
                else
                {
                    sql = "INSERT INTO " + bang + " (" + (coMa ? "Ma, " : "") + "Ten, LoaiKhach, DienThoai, Email, DiaChi, MaSoThue, NguoiLienHe, SoTaiKhoan, NganHang, Fax, GhiChu, TenKhongDau, Nhom, NgayTao) VALUES ("
                        + (coMa ? ma + ", " : "") + "'" + giaTri[0] + "', " + giaTri[1] + ", '" + string.Join("', '", giaTri, 2, 11) + "', '" + ngayTao + "')";
                }
                if (dataAccess.ExecuteUpdateWithCount(sql))
                {
                    if (coMa)
                    {
                        daCo.Add(ma.ToString());
                    }
                    soDong++;
                    ThemNhom(bangNhom, "Nhom", Cot(dong[i], 13));
                }
            }
            return soDong;
        }

        // A group named in the file that its group table lacks is added, so that the group lists show it.
        private void ThemNhom(string bangNhom, string cot, string nhom)
        {
            if (nhom.Trim() != "")
            {
                dataAccess.ExecuteUpdateWithCount("INSERT OR IGNORE INTO " + bangNhom + " (" + cot + ") VALUES ('" + Sql(nhom) + "')");
            }
        }

        private HashSet<string> DocKhoa(string sql)
        {
            HashSet<string> khoa = new HashSet<string>(StringComparer.Ordinal);
            DataTable bang = dataAccess.ExecuteQuery(sql);
            if (bang != null)
            {
                foreach (DataRow row in bang.Rows)
                {
                    khoa.Add(row[0].ToString());
                }
            }
            return khoa;
        }

        // The export writes the tier as the pool's "Bán lẻ" (0), "Bán sỉ" (1), "Đại lý" (2); a number is taken as it is.
        private static int LoaiKhach(string text)
        {
            text = text.Trim();
            if (text == Resources.StringPool.ReadString(15402) || text == "1")
            {
                return 1;
            }
            if (text == Resources.StringPool.ReadString(15415) || text == "2")
            {
                return 2;
            }
            return 0;
        }

        // Numbers as the lists show them: "," groups thousands, "." is the decimal point
        // (LocaleOverride.cs sets that culture).
        private static double DocSoThuc(string text)
        {
            double so;
            return double.TryParse(text.Replace(",", "").Replace(" ", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out so) ? so : 0;
        }

        private static long DocSo(string text)
        {
            return (long)Math.Round(DocSoThuc(text));
        }

        private static string Cot(string[] dong, int cot)
        {
            return cot < dong.Length ? dong[cot] : "";
        }

        private static string Sql(string text)
        {
            return text.Replace("'", "''");
        }

        // CSV as the Excel stand-in writes it: "," between cells, a cell with a comma, quote or line break in double
        // quotes (a quote doubled inside), one line a row.
        private static List<string[]> DocCsv(string text)
        {
            List<string[]> dong = new List<string[]>();
            List<string> o = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool trongNgoac = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (trongNgoac)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        trongNgoac = false;
                    }
                    else
                    {
                        cell.Append(c);
                    }
                }
                else if (c == '"')
                {
                    trongNgoac = true;
                }
                else if (c == ',')
                {
                    o.Add(cell.ToString());
                    cell.Clear();
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                    o.Add(cell.ToString());
                    cell.Clear();
                    dong.Add(o.ToArray());
                    o.Clear();
                }
                else
                {
                    cell.Append(c);
                }
            }
            if (cell.Length > 0 || o.Count > 0)
            {
                o.Add(cell.ToString());
                dong.Add(o.ToArray());
            }
            return dong;
        }

        private void InitializeComponent()
        {
            this.lblTieuDe = new Label();
            this.lblTep = new Label();
            this.txtDuongDan = new TextBox();
            this.btnChonTep = new Button();
            this.btnNhap = new Button();
            this.openFileDialog = new OpenFileDialog();
            this.SuspendLayout();
            this.lblTieuDe.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblTieuDe.Name = "lblTieuDe";
            this.lblTieuDe.SetBounds(12, 12, 476, 22);
            this.lblTep.Name = "lblTep";
            this.lblTep.SetBounds(12, 49, 40, 20);
            this.lblTep.Text = "Tệp:";
            this.txtDuongDan.Name = "txtDuongDan";
            this.txtDuongDan.SetBounds(55, 46, 333, 22);
            this.btnChonTep.Name = "btnChonTep";
            this.btnChonTep.SetBounds(396, 44, 92, 26);
            this.btnChonTep.Text = "Chọn tệp";
            this.btnChonTep.Click += new EventHandler(this.btnChonTep_Click);
            this.btnNhap.Name = "btnNhap";
            this.btnNhap.SetBounds(396, 84, 92, 28);
            this.btnNhap.Text = "Nhập";
            this.btnNhap.Click += new EventHandler(this.btnNhap_Click);
            this.openFileDialog.Filter = "Tệp CSV (*.csv;*.xls)|*.csv;*.xls|Tất cả (*.*)|*.*";
            this.openFileDialog.Title = "Chọn tệp cần nhập";
            this.AcceptButton = this.btnNhap;
            this.ClientSize = new System.Drawing.Size(500, 124);
            this.Controls.Add(this.lblTieuDe);
            this.Controls.Add(this.lblTep);
            this.Controls.Add(this.txtDuongDan);
            this.Controls.Add(this.btnChonTep);
            this.Controls.Add(this.btnNhap);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Import_Excel";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhập từ Excel";
            this.ResumeLayout(false);
        }
    }
}
