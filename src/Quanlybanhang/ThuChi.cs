using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // A cash entry (table ThuChi): ThuChi() adds one dated today, ThuChi("", workDate) adds one dated on the working
    // date (Form1.str_NgayLamViec, 'yyyy-MM-dd HH:mm:ss'; Form1.AddCashEntry has asked already), ThuChi(voucherNo, "")
    // edits the entry with that voucher number. A new entry gets the number ddMMyyyy + PT (receipt) / PC (payment) + n
    // and one row of the action log; an edit keeps the number and the kind and writes the entry before and after to
    // the cash log (NhatKyThuChi, ThaoTac '1'). A save sets Form1.bool_refresh; the cash list reloads on it.
    public class ThuChi : Form
    {
        private const string PhanCach = "~|~";

        private Label lblLoai;
        private ComboBox cboLoai;
        private Label lblSoPhieu;
        private TextBox txtSoPhieu;
        private Label lblNgay;
        private TextBox txtNgay;
        private Label lblSoTien;
        private TextBox txtSoTien;
        private Label lblNoiDung;
        private TextBox txtNoiDung;
        private Label lblDoiTuong;
        private TextBox txtDoiTuong;
        private Label lblGhiChu;
        private TextBox txtGhiChu;
        private Button btnLuu;
        private Button btnHuy;

        private Resources.OleDbDataAccessBase dataAccess = new Resources.OleDbDataAccessBase();
        private readonly string str_MaPhieu = "";
        private DateTime ngayPhieu = DateTime.Now;
        private DataRow phieuCu;

        // Add an entry dated today.
        public ThuChi()
        {
            InitializeComponent();
            Text = "Thêm phiếu thu chi";
        }

        // voucherNo "": add an entry dated on workDate ("" = today); otherwise edit the entry voucherNo.
        public ThuChi(string voucherNo, string workDate)
        {
            str_MaPhieu = voucherNo ?? "";
            InitializeComponent();
            Text = str_MaPhieu == "" ? "Thêm phiếu thu chi" : "Sửa phiếu thu chi";
            DateTime ngayLamViec;
            if (str_MaPhieu == "" && !string.IsNullOrEmpty(workDate) && TryDate(workDate, out ngayLamViec))
            {
                ngayPhieu = ngayLamViec.Date + DateTime.Now.TimeOfDay;
            }
        }

        private void ThuChi_Load(object sender, EventArgs e)
        {
            if (str_MaPhieu == "")
            {
                cboLoai.SelectedIndex = 0;
                txtNgay.Text = ngayPhieu.ToString("dd/MM/yyyy");
                txtSoTien.Select();
                return;
            }
            DataTable phieu = dataAccess.ExecuteQuery("SELECT * FROM ThuChi WHERE MaPhieu = " + Form1.Sql(str_MaPhieu));
            if (phieu == null || phieu.Rows.Count == 0)
            {
                ShowMessage("Không tìm thấy phiếu thu chi này!", 300);
                Close();
                return;
            }
            phieuCu = phieu.Rows[0];
            txtSoPhieu.Text = str_MaPhieu;
            DateTime ngay;
            txtNgay.Text = TryDate(phieuCu[3].ToString(), out ngay) ? ngay.ToString("dd/MM/yyyy") : phieuCu[3].ToString();
            cboLoai.SelectedIndex = phieuCu[9].ToString() == "1" ? 1 : 0;
            cboLoai.Enabled = false;
            txtSoTien.Text = phieuCu[1].ToString();
            txtNoiDung.Text = phieuCu[6].ToString();
            txtDoiTuong.Text = phieuCu[7].ToString();
            txtGhiChu.Text = phieuCu[8].ToString();
            txtSoTien.Select();
        }

        // Keeps the amount as digits with thousands separators while it is typed.
        private void txtSoTien_TextChanged(object sender, EventArgs e)
        {
            string digits = "";
            foreach (char c in txtSoTien.Text)
            {
                if (char.IsDigit(c) && digits.Length < 15)
                {
                    digits += c;
                }
            }
            string text = digits == "" ? "" : DinhDang(long.Parse(digits));
            if (txtSoTien.Text != text)
            {
                txtSoTien.Text = text;
                txtSoTien.SelectionStart = text.Length;
            }
        }

        private void btnLuu_Click(object sender, EventArgs e)
        {
            string digits = "";
            foreach (char c in txtSoTien.Text)
            {
                if (char.IsDigit(c))
                {
                    digits += c;
                }
            }
            long soTien = digits == "" || digits.Length > 15 ? 0 : long.Parse(digits);
            if (soTien <= 0)
            {
                ShowMessage("Bạn chưa nhập số tiền!", 300);
                txtSoTien.Focus();
                return;
            }
            string noiDung = txtNoiDung.Text.Trim();
            if (noiDung == "")
            {
                ShowMessage("Bạn chưa nhập nội dung!", 300);
                txtNoiDung.Focus();
                return;
            }
            string doiTuong = txtDoiTuong.Text.Trim();
            string ghiChu = txtGhiChu.Text.Trim();
            int loai = cboLoai.SelectedIndex == 1 ? 1 : 0;
            DateTime now = DateTime.Now;

            bool ok;
            if (str_MaPhieu == "")
            {
                string maPhieu = MaPhieuMoi(loai);
                string timKiem = TimKiem(noiDung, doiTuong, ghiChu, maPhieu);
                string hanhDong = "Thêm phiếu " + (loai == 0 ? "thu " : "chi ") + maPhieu + ": " + noiDung;
                ok = dataAccess.BeginTran();
                if (ok)
                {
                    ok = dataAccess.ExecuteUpdateCounted("INSERT INTO ThuChi (MaPhieu, SoTien, TimKiem, Ngay, ThoiGian, MaNV, NoiDung, DoiTuong, GhiChu, Loai) VALUES ("
                            + Form1.Sql(maPhieu) + ", " + soTien + ", " + Form1.Sql(timKiem) + ", " + Form1.Sql(ngayPhieu.ToString("yyyy-MM-dd HH:mm:ss")) + ", "
                            + Form1.Sql(now.ToString("yyyy-MM-dd HH:mm:ss")) + ", " + Form1.Sql(Form1.static_str_user) + ", " + Form1.Sql(noiDung) + ", " + Form1.Sql(doiTuong) + ", "
                            + Form1.Sql(ghiChu) + ", " + loai + ")")
                        && dataAccess.ExecuteUpdateCounted("INSERT INTO NhatKyThaoTac VALUES (" + Form1.Sql(hanhDong + Form1.static_str_user + now.ToString("yyyy-MM-dd HH:mm:ss.fff")) + ", "
                            + Form1.Sql(Form1.static_str_user) + ", " + Form1.Sql(hanhDong) + ", " + Form1.Sql(now.ToString("yyyy-MM-dd HH:mm:ss")) + ", "
                            + Form1.Sql("Số tiền: " + HienThi(soTien, loai) + " | Đối tượng: " + doiTuong + " | Ghi chú: " + ghiChu) + ", " + Form1.Sql(Form1.BoDau(hanhDong).ToLower()) + ", '0')");
                    if (ok)
                    {
                        ok = dataAccess.CommitTran();
                    }
                    else
                    {
                        dataAccess.RoleBackTran();
                    }
                }
            }
            else
            {
                if (phieuCu == null)
                {
                    return;
                }
                long soTienCu = Convert.ToInt64(phieuCu[1]);
                if (soTien == soTienCu && noiDung == phieuCu[6].ToString() && doiTuong == phieuCu[7].ToString() && ghiChu == phieuCu[8].ToString())
                {
                    Close();
                    return;
                }
                string timKiem = TimKiem(noiDung, doiTuong, ghiChu, str_MaPhieu);
                // user, code, kind, content / partner / amount / note before, then after (read by LoadInvoiceGrid and NhatKyThuChi).
                string nhatKy = Form1.static_str_user + PhanCach + str_MaPhieu + PhanCach + loai
                    + PhanCach + phieuCu[6] + PhanCach + phieuCu[7] + PhanCach + HienThi(soTienCu, loai) + PhanCach + phieuCu[8]
                    + PhanCach + noiDung + PhanCach + doiTuong + PhanCach + HienThi(soTien, loai) + PhanCach + ghiChu;
                ok = dataAccess.BeginTran();
                if (ok)
                {
                    ok = dataAccess.ExecuteUpdateCounted("UPDATE ThuChi SET SoTien = " + soTien + ", TimKiem = " + Form1.Sql(timKiem) + ", NoiDung = " + Form1.Sql(noiDung)
                            + ", DoiTuong = " + Form1.Sql(doiTuong) + ", GhiChu = " + Form1.Sql(ghiChu) + " WHERE MaPhieu = " + Form1.Sql(str_MaPhieu))
                        && dataAccess.ExecuteUpdateCounted("INSERT INTO NhatKyThuChi VALUES (" + Form1.Sql(phieuCu[6] + Form1.static_str_user + now.ToString("yyyy-MM-dd HH:mm:ss.fff")) + ", "
                            + Form1.Sql(now.ToString("yyyy-MM-dd HH:mm:ss")) + ", " + Form1.Sql(nhatKy) + ", '1', " + Form1.Sql(Form1.BoDau(nhatKy.Replace(PhanCach, " ")).ToLower()) + ")");
                    if (ok)
                    {
                        ok = dataAccess.CommitTran();
                    }
                    else
                    {
                        dataAccess.RoleBackTran();
                    }
                }
            }
            if (!ok)
            {
                ShowMessage("Có lỗi xảy ra, xin vui lòng thử lại!", 350);
                return;
            }
            Form1.bool_refresh = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnHuy_Click(object sender, EventArgs e)
        {
            Close();
        }

        // ddMMyyyy + PT/PC + the next number of that day and kind.
        private string MaPhieuMoi(int loai)
        {
            string dau = ngayPhieu.ToString("ddMMyyyy") + (loai == 0 ? "PT" : "PC");
            long so = 0;
            DataTable ma = dataAccess.ExecuteQuery("SELECT MaPhieu FROM ThuChi WHERE MaPhieu LIKE " + Form1.Sql(dau + "%"));
            if (ma != null)
            {
                foreach (DataRow row in ma.Rows)
                {
                    long n;
                    if (long.TryParse(row[0].ToString().Substring(dau.Length), out n) && n > so)
                    {
                        so = n;
                    }
                }
            }
            return dau + (so + 1);
        }

        // The search text of an entry (LoadTransactions looks for the keyword without diacritics, lower case).
        private static string TimKiem(params string[] phan)
        {
            return Form1.BoDau(string.Join(" ", phan.Where(p => p != ""))).ToLower();
        }

        // The amount as the cash list shows it: payments with the "- " prefix.
        private static string HienThi(long soTien, int loai)
        {
            string text = soTien.ToString().Length > 3 ? DinhDang(soTien) : soTien.ToString();
            return loai == 1 ? "- " + text : text;
        }

        private static string DinhDang(long soTien)
        {
            return soTien == 0 ? "0" : string.Format("{0:#,#}", soTien);
        }

        private static bool TryDate(string text, out DateTime date)
        {
            return DateTime.TryParseExact(text, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                || DateTime.TryParse(text, out date);
        }

        private void ShowMessage(string message, int width)
        {
            ThongBao thongBao = new ThongBao(message, "", "", "", "", "", "Chú ý", width, 147, false);
            thongBao.ShowDialog();
        }

        private void InitializeComponent()
        {
            this.lblLoai = new Label();
            this.cboLoai = new ComboBox();
            this.lblSoPhieu = new Label();
            this.txtSoPhieu = new TextBox();
            this.lblNgay = new Label();
            this.txtNgay = new TextBox();
            this.lblSoTien = new Label();
            this.txtSoTien = new TextBox();
            this.lblNoiDung = new Label();
            this.txtNoiDung = new TextBox();
            this.lblDoiTuong = new Label();
            this.txtDoiTuong = new TextBox();
            this.lblGhiChu = new Label();
            this.txtGhiChu = new TextBox();
            this.btnLuu = new Button();
            this.btnHuy = new Button();
            this.SuspendLayout();
            this.lblLoai.Name = "lblLoai";
            this.lblLoai.SetBounds(12, 12, 90, 22);
            this.lblLoai.Text = "Loại phiếu";
            this.lblLoai.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cboLoai.Name = "cboLoai";
            this.cboLoai.SetBounds(108, 12, 120, 22);
            this.cboLoai.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboLoai.Items.AddRange(new object[] { "Phiếu thu", "Phiếu chi" });
            this.lblSoPhieu.Name = "lblSoPhieu";
            this.lblSoPhieu.SetBounds(240, 12, 70, 22);
            this.lblSoPhieu.Text = "Số phiếu";
            this.lblSoPhieu.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtSoPhieu.Name = "txtSoPhieu";
            this.txtSoPhieu.SetBounds(316, 12, 144, 22);
            this.txtSoPhieu.ReadOnly = true;
            this.txtSoPhieu.TabStop = false;
            this.lblNgay.Name = "lblNgay";
            this.lblNgay.SetBounds(12, 40, 90, 22);
            this.lblNgay.Text = "Ngày";
            this.lblNgay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtNgay.Name = "txtNgay";
            this.txtNgay.SetBounds(108, 40, 120, 22);
            this.txtNgay.ReadOnly = true;
            this.txtNgay.TabStop = false;
            this.lblSoTien.Name = "lblSoTien";
            this.lblSoTien.SetBounds(12, 68, 90, 22);
            this.lblSoTien.Text = "Số tiền";
            this.lblSoTien.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtSoTien.Name = "txtSoTien";
            this.txtSoTien.SetBounds(108, 68, 200, 22);
            this.txtSoTien.TextAlign = HorizontalAlignment.Right;
            this.txtSoTien.TextChanged += new EventHandler(this.txtSoTien_TextChanged);
            this.lblNoiDung.Name = "lblNoiDung";
            this.lblNoiDung.SetBounds(12, 96, 90, 22);
            this.lblNoiDung.Text = "Nội dung";
            this.lblNoiDung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtNoiDung.Name = "txtNoiDung";
            this.txtNoiDung.SetBounds(108, 96, 352, 22);
            this.lblDoiTuong.Name = "lblDoiTuong";
            this.lblDoiTuong.SetBounds(12, 124, 90, 22);
            this.lblDoiTuong.Text = "Đối tượng";
            this.lblDoiTuong.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtDoiTuong.Name = "txtDoiTuong";
            this.txtDoiTuong.SetBounds(108, 124, 352, 22);
            this.lblGhiChu.Name = "lblGhiChu";
            this.lblGhiChu.SetBounds(12, 152, 90, 22);
            this.lblGhiChu.Text = "Ghi chú";
            this.lblGhiChu.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtGhiChu.Name = "txtGhiChu";
            this.txtGhiChu.SetBounds(108, 152, 352, 50);
            this.txtGhiChu.Multiline = true;
            this.btnLuu.Name = "btnLuu";
            this.btnLuu.SetBounds(294, 214, 80, 28);
            this.btnLuu.Text = "Lưu";
            this.btnLuu.Click += new EventHandler(this.btnLuu_Click);
            this.btnHuy.Name = "btnHuy";
            this.btnHuy.SetBounds(380, 214, 80, 28);
            this.btnHuy.Text = "Hủy";
            this.btnHuy.Click += new EventHandler(this.btnHuy_Click);
            this.AcceptButton = this.btnLuu;
            this.CancelButton = this.btnHuy;
            this.ClientSize = new System.Drawing.Size(472, 254);
            this.Controls.Add(this.lblLoai);
            this.Controls.Add(this.cboLoai);
            this.Controls.Add(this.lblSoPhieu);
            this.Controls.Add(this.txtSoPhieu);
            this.Controls.Add(this.lblNgay);
            this.Controls.Add(this.txtNgay);
            this.Controls.Add(this.lblSoTien);
            this.Controls.Add(this.txtSoTien);
            this.Controls.Add(this.lblNoiDung);
            this.Controls.Add(this.txtNoiDung);
            this.Controls.Add(this.lblDoiTuong);
            this.Controls.Add(this.txtDoiTuong);
            this.Controls.Add(this.lblGhiChu);
            this.Controls.Add(this.txtGhiChu);
            this.Controls.Add(this.btnLuu);
            this.Controls.Add(this.btnHuy);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ThuChi";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Thu chi";
            this.Load += new EventHandler(this.ThuChi_Load);
            this.ResumeLayout(false);
        }
    }
}
