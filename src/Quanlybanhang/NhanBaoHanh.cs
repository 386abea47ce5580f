using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // The warranty receipt of the "new" receive screen (layout 0, Form1.int_GiaoDienBaoHanh = 0): one item a receipt,
    // a row of Hang_Bao_Hanh. NhanBaoHanh() is embedded by Form1 (warrantyForm) as the new-receipt page: Form1 hides
    // button_luu, puts its own save button in panel1, and calls Luu_NhanBaoHanh() then XoaTatCa_NhanBaoHanh();
    // CapNhatNhomBaoHanh() reloads the warranty groups after the group screen changes them. NhanBaoHanh(soPhieu)
    // edits a receipt (Form1.WarrantyTickets.cs EditWarrantyReceipt) and gives it back to the customer. A received item is
    // held: HangHoa.SoLuongGiu + 1, given back: - 1. A save sets Form1.bool_refresh.
    // MaBH_TenBH_Nhom_Cap packs 16 fields joined by "~|~": [0] customer name, [1] phone, [2] address,
    // [3] customer code, [4] item code, [5] serial, [6] purchase date, [7] configuration, [8] fault at receipt,
    // [9] accessories, [10] note, [11] warranty group, [12] promised return date, [13] warranty period,
    // [14] receiver (users.id), [15] cost (a plain number).
    public class NhanBaoHanh : Form
    {
        private const string PhanCach = "~|~";

        private Resources.OleDbDataAccessBase DataAccess = new Resources.OleDbDataAccessBase();
        private DataTable dtKhachHang = new DataTable();
        private string str_SoPhieu;
        private string str_MaHangCu = "";
        private string str_NhanVien = "";
        private bool bool_DaTra;

        public Panel panel1;
        public Button button_luu;
        private Label lblKhachHang;
        private ComboBox cbbKhachHang;
        private Label lblDienThoai;
        private TextBox txtDienThoai;
        private Label lblDiaChi;
        private TextBox txtDiaChi;
        private Label lblMaHang;
        private ComboBox cbbMaHang;
        private Label lblSoSeri;
        private TextBox txtSoSeri;
        private Label lblNgayMua;
        private TextBox txtNgayMua;
        private Label lblCauHinh;
        private TextBox txtCauHinh;
        private Label lblLoiLucNhan;
        private TextBox txtLoiLucNhan;
        private Label lblPhuKien;
        private TextBox txtPhuKien;
        private Label lblNhomBaoHanh;
        private ComboBox cbbNhomBaoHanh;
        private Label lblBaoHanh;
        private TextBox txtBaoHanh;
        private CheckBox chkHenTra;
        private DateTimePicker dtpNgayHenTra;
        private Label lblChiPhi;
        private TextBox txtChiPhi;
        private Label lblDienGiai;
        private TextBox txtDienGiai;
        private Label lblGhiChu;
        private TextBox txtGhiChu;
        private CheckBox chkDaTra;

        public NhanBaoHanh()
        {
            InitializeComponent();
            chkDaTra.Hide();
        }

        public NhanBaoHanh(string So_HBH)
        {
            InitializeComponent();
            str_SoPhieu = So_HBH;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = true;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Cập nhật phiếu nhận bảo hành " + So_HBH;
        }

        private void NhanBaoHanh_Load(object sender, EventArgs e)
        {
            // Embedded, the page is centred on a tab that may not have its final width yet: keep it inside.
            if (!TopLevel && Left < 0)
            {
                Left = 0;
            }
            CapNhatNhomBaoHanh();
            NapDanhSach();
            if (str_SoPhieu != null)
            {
                NapPhieu();
            }
        }

        // Saves the receipt: a new one (the embedded page) or the one being edited. Sets Form1.bool_refresh when saved.
        public void Luu_NhanBaoHanh()
        {
            string maHang = cbbMaHang.Text.Trim();
            string tenKhach = cbbKhachHang.Text.Trim();
            if (tenKhach == "")
            {
                ShowThongBao("Bạn chưa nhập tên khách hàng!", 300);
                cbbKhachHang.Focus();
                return;
            }
            if (maHang == "")
            {
                ShowThongBao("Bạn chưa chọn mã hàng!", 300);
                cbbMaHang.Focus();
                return;
            }
            DataTable hang = DataAccess.ExecuteQuery("SELECT Ma FROM HangHoa WHERE Ma = '" + maHang.Replace("'", "''") + "'");
            if (hang == null || hang.Rows.Count == 0)
            {
                ShowThongBao("Mã hàng này không có trong danh sách hàng hóa!", 400);
                cbbMaHang.Focus();
                return;
            }
            string chiPhi = txtChiPhi.Text.Replace(",", "").Trim();
            double soTien = 0;
            if (chiPhi != "" && !double.TryParse(chiPhi, NumberStyles.Float, CultureInfo.InvariantCulture, out soTien))
            {
                ShowThongBao("Chi phí phải là số!", 300);
                txtChiPhi.Focus();
                return;
            }
            chiPhi = soTien.ToString(CultureInfo.InvariantCulture);

            DateTime now = DateTime.Now;
            string soPhieu = str_SoPhieu ?? SoPhieuMoi(now);
            string nhanVien = str_SoPhieu == null ? (Form1.static_str_user ?? "") : str_NhanVien;
            string[] truong =
            {
                tenKhach, txtDienThoai.Text.Trim(), txtDiaChi.Text.Trim(), MaKhachHang(tenKhach, txtDienThoai.Text.Trim()),
                maHang, txtSoSeri.Text.Trim(), txtNgayMua.Text.Trim(), txtCauHinh.Text.Trim(), txtLoiLucNhan.Text.Trim(),
                txtPhuKien.Text.Trim(), txtGhiChu.Text.Trim(), cbbNhomBaoHanh.Text,
                chkHenTra.Checked ? dtpNgayHenTra.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) : "", txtBaoHanh.Text.Trim(), nhanVien, chiPhi
            };
            for (int i = 0; i < truong.Length; i++)
            {
                truong[i] = truong[i].Replace(PhanCach, "");
            }
            string dongGoi = string.Join(PhanCach, truong);

            bool luu = DataAccess.BeginTran();
            bool daTra = chkDaTra.Checked;
            if (str_SoPhieu == null)
            {
                luu = luu
                    && DataAccess.ExecuteUpdateCounted("INSERT INTO Hang_Bao_Hanh VALUES (" + Form1.Sql(soPhieu) + ", " + Form1.Sql(now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)) + ", "
                        + Form1.Sql(maHang) + ", " + Form1.Sql(nhanVien) + ", " + Form1.Sql(tenKhach) + ", " + Form1.Sql(cbbNhomBaoHanh.Text) + ", "
                        + Form1.Sql(txtDienGiai.Text.Trim()) + ", " + Form1.Sql(now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)) + ", " + Form1.Sql(dongGoi) + ", "
                        + Form1.Sql(txtSoSeri.Text.Trim()) + ", 'False', 'False', '', '', " + Form1.Sql(txtGhiChu.Text.Trim()) + ")")
                    && DataAccess.ExecuteUpdateCounted("UPDATE HangHoa SET SoLuongGiu = SoLuongGiu + 1 WHERE Ma = " + Form1.Sql(maHang));
            }
            else
            {
                string traHang = "";
                if (daTra && !bool_DaTra)
                {
                    traHang = ", Pending = 'True', Ngay_Nhap_Kho = " + Form1.Sql(now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                }
                else if (!daTra && bool_DaTra)
                {
                    traHang = ", Pending = 'False', Ngay_Nhap_Kho = ''";
                }
                luu = luu
                    && DataAccess.ExecuteUpdateCounted("UPDATE Hang_Bao_Hanh SET Ma_Hang_Bao_Hanh = " + Form1.Sql(maHang) + ", Khach_Hang = " + Form1.Sql(tenKhach)
                        + ", Doi_Tuong = " + Form1.Sql(cbbNhomBaoHanh.Text) + ", Dien_Giai = " + Form1.Sql(txtDienGiai.Text.Trim())
                        + ", MaBH_TenBH_Nhom_Cap = " + Form1.Sql(dongGoi) + ", S_Seri = " + Form1.Sql(txtSoSeri.Text.Trim())
                        + ", Ghi_Chu = " + Form1.Sql(txtGhiChu.Text.Trim()) + traHang + " WHERE So_HBH = " + Form1.Sql(soPhieu));
                // The held stock follows the item: the old one is released while held, the new one held while not given back.
                if (!bool_DaTra)
                {
                    luu = luu && DataAccess.ExecuteUpdateCounted("UPDATE HangHoa SET SoLuongGiu = SoLuongGiu - 1 WHERE Ma = " + Form1.Sql(str_MaHangCu));
                }
                if (!daTra)
                {
                    luu = luu && DataAccess.ExecuteUpdateCounted("UPDATE HangHoa SET SoLuongGiu = SoLuongGiu + 1 WHERE Ma = " + Form1.Sql(maHang));
                }
            }
            if (luu)
            {
                luu = DataAccess.CommitTran();
            }
            else
            {
                DataAccess.RoleBackTran();
            }
            if (!luu)
            {
                ShowThongBao("Có lỗi xảy ra, xin vui lòng thử lại!", 350);
                return;
            }
            Form1.bool_refresh = true;

            if (str_SoPhieu == null)
            {
                if (ShowThongBao("Đã lưu phiếu nhận bảo hành số " + soPhieu + ".", "Bạn có muốn in phiếu không?", "In phiếu", "Không", 400, 150, true))
                {
                    new Print_PhieuBaoHanh(soPhieu, 6).ShowDialog();
                }
                return;
            }
            if (daTra && !bool_DaTra && ShowThongBao("Đã trả hàng cho khách.", "Bạn có muốn in phiếu trả không?", "In phiếu", "Không", 400, 150, true))
            {
                new Print_PhieuBaoHanh(soPhieu, 7).ShowDialog();
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        // Clears the page for the next receipt.
        public void XoaTatCa_NhanBaoHanh()
        {
            cbbKhachHang.SelectedIndex = -1;
            cbbKhachHang.Text = "";
            txtDienThoai.Text = "";
            txtDiaChi.Text = "";
            cbbMaHang.SelectedIndex = -1;
            cbbMaHang.Text = "";
            txtSoSeri.Text = "";
            txtNgayMua.Text = "";
            txtCauHinh.Text = "";
            txtLoiLucNhan.Text = "";
            txtPhuKien.Text = "";
            txtBaoHanh.Text = "";
            chkHenTra.Checked = false;
            dtpNgayHenTra.Value = DateTime.Now;
            txtChiPhi.Text = "";
            txtDienGiai.Text = "";
            txtGhiChu.Text = "";
            if (cbbNhomBaoHanh.Items.Count > 0)
            {
                cbbNhomBaoHanh.SelectedIndex = 0;
            }
            NapDanhSach();
            cbbKhachHang.Focus();
        }

        // Reloads the warranty groups (Nhom_Bao_Hanh_Hang), "" first; the chosen group stays chosen while it exists.
        public void CapNhatNhomBaoHanh()
        {
            string nhom = cbbNhomBaoHanh.Text;
            cbbNhomBaoHanh.Items.Clear();
            cbbNhomBaoHanh.Items.Add("");
            DataTable dt = DataAccess.ExecuteQuery("select Ten_Nhom from Nhom_Bao_Hanh_Hang");
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    cbbNhomBaoHanh.Items.Add(row[0].ToString());
                }
            }
            int i = cbbNhomBaoHanh.Items.IndexOf(nhom);
            cbbNhomBaoHanh.SelectedIndex = i >= 0 ? i : 0;
        }

        // The customer and item pickers.
        private void NapDanhSach()
        {
            string khach = cbbKhachHang.Text;
            string hang = cbbMaHang.Text;
            dtKhachHang = DataAccess.ExecuteQuery("SELECT Ma, Ten, DienThoai, DiaChi FROM KhachHang ORDER BY Ten") ?? new DataTable();
            cbbKhachHang.Items.Clear();
            foreach (DataRow row in dtKhachHang.Rows)
            {
                cbbKhachHang.Items.Add(row[1].ToString());
            }
            cbbMaHang.Items.Clear();
            DataTable dt = DataAccess.ExecuteQuery("SELECT Ma FROM HangHoa ORDER BY Ma");
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    cbbMaHang.Items.Add(row[0].ToString());
                }
            }
            cbbKhachHang.Text = khach;
            cbbMaHang.Text = hang;
        }

        private void NapPhieu()
        {
            DataTable dt = DataAccess.ExecuteQuery("SELECT * FROM Hang_Bao_Hanh WHERE So_HBH = " + Form1.Sql(str_SoPhieu));
            if (dt == null || dt.Rows.Count == 0)
            {
                ShowThongBao("Không tìm thấy phiếu nhận bảo hành " + str_SoPhieu + "!", 400);
                button_luu.Enabled = false;
                return;
            }
            DataRow row = dt.Rows[0];
            string[] truong = row[8].ToString().Split(new[] { PhanCach }, StringSplitOptions.None);
            Array.Resize(ref truong, Math.Max(truong.Length, 16));
            for (int i = 0; i < truong.Length; i++)
            {
                truong[i] = truong[i] ?? "";
            }
            str_MaHangCu = row[2].ToString();
            str_NhanVien = truong[14] != "" ? truong[14] : row[3].ToString();
            bool_DaTra = row[11].ToString() == "True";
            cbbKhachHang.Text = row[4].ToString();
            txtDienThoai.Text = truong[1];
            txtDiaChi.Text = truong[2];
            cbbMaHang.Text = str_MaHangCu;
            txtSoSeri.Text = row[9].ToString();
            txtNgayMua.Text = truong[6];
            txtCauHinh.Text = truong[7];
            txtLoiLucNhan.Text = truong[8];
            txtPhuKien.Text = truong[9];
            txtGhiChu.Text = row[14].ToString();
            if (cbbNhomBaoHanh.Items.IndexOf(row[5].ToString()) < 0)
            {
                cbbNhomBaoHanh.Items.Add(row[5].ToString());
            }
            cbbNhomBaoHanh.SelectedItem = row[5].ToString();
            DateTime henTra;
            if (truong[12] != "" && DateTime.TryParseExact(truong[12], "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out henTra))
            {
                chkHenTra.Checked = true;
                dtpNgayHenTra.Value = henTra;
            }
            txtBaoHanh.Text = truong[13];
            txtChiPhi.Text = truong[15] == "0" ? "" : truong[15];
            txtDienGiai.Text = row[6].ToString();
            chkDaTra.Checked = bool_DaTra;
        }

        // The code of the customer picked from the list (same name and phone), "" for a name typed freely.
        private string MaKhachHang(string ten, string dienThoai)
        {
            foreach (DataRow row in dtKhachHang.Rows)
            {
                if (row[1].ToString() == ten && row[2].ToString() == dienThoai)
                {
                    return row[0].ToString();
                }
            }
            return "";
        }

        // ddMMyyyy + "NBH" + the next number of the day.
        private string SoPhieuMoi(DateTime ngay)
        {
            string dau = ngay.ToString("ddMMyyyy") + "NBH";
            int so = 0;
            DataTable dt = DataAccess.ExecuteQuery("SELECT So_HBH FROM Hang_Bao_Hanh WHERE So_HBH LIKE " + Form1.Sql(dau + "%"));
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    int n;
                    if (int.TryParse(row[0].ToString().Substring(dau.Length), out n) && n > so)
                    {
                        so = n;
                    }
                }
            }
            return dau + (so + 1);
        }

        private void cbbKhachHang_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = cbbKhachHang.SelectedIndex;
            if (i >= 0 && i < dtKhachHang.Rows.Count)
            {
                txtDienThoai.Text = dtKhachHang.Rows[i][2].ToString();
                txtDiaChi.Text = dtKhachHang.Rows[i][3].ToString();
            }
        }

        private void chkHenTra_CheckedChanged(object sender, EventArgs e)
        {
            dtpNgayHenTra.Enabled = chkHenTra.Checked;
        }

        private void txtChiPhi_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)Keys.Back)
            {
                e.Handled = true;
            }
        }

        private void button_luu_Click(object sender, EventArgs e)
        {
            Luu_NhanBaoHanh();
        }

        private void ShowThongBao(string noiDung, int rong)
        {
            ShowThongBao(noiDung, "", "", "Chú ý", rong, 147, false);
        }

        private bool ShowThongBao(string noiDung, string dong2, string nutDongY, string tieuDe, int rong, int cao, bool cauHoi)
        {
            Form1.bool_ok = false;
            ThongBao thongBao = new ThongBao(noiDung, dong2, "", "", "", nutDongY, tieuDe, rong, cao, cauHoi);
            thongBao.ShowDialog();
            return Form1.bool_ok;
        }

        private void InitializeComponent()
        {
            this.lblKhachHang = new Label();
            this.cbbKhachHang = new ComboBox();
            this.lblDienThoai = new Label();
            this.txtDienThoai = new TextBox();
            this.lblDiaChi = new Label();
            this.txtDiaChi = new TextBox();
            this.lblMaHang = new Label();
            this.cbbMaHang = new ComboBox();
            this.lblSoSeri = new Label();
            this.txtSoSeri = new TextBox();
            this.lblNgayMua = new Label();
            this.txtNgayMua = new TextBox();
            this.lblCauHinh = new Label();
            this.txtCauHinh = new TextBox();
            this.lblLoiLucNhan = new Label();
            this.txtLoiLucNhan = new TextBox();
            this.lblPhuKien = new Label();
            this.txtPhuKien = new TextBox();
            this.lblNhomBaoHanh = new Label();
            this.cbbNhomBaoHanh = new ComboBox();
            this.lblBaoHanh = new Label();
            this.txtBaoHanh = new TextBox();
            this.chkHenTra = new CheckBox();
            this.dtpNgayHenTra = new DateTimePicker();
            this.lblChiPhi = new Label();
            this.txtChiPhi = new TextBox();
            this.lblDienGiai = new Label();
            this.txtDienGiai = new TextBox();
            this.lblGhiChu = new Label();
            this.txtGhiChu = new TextBox();
            this.chkDaTra = new CheckBox();
            this.panel1 = new Panel();
            this.button_luu = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // left column: the customer and the item
            this.lblKhachHang.Name = "lblKhachHang";
            this.lblKhachHang.SetBounds(12, 15, 100, 22);
            this.lblKhachHang.Text = "Khách hàng";
            this.cbbKhachHang.Name = "cbbKhachHang";
            this.cbbKhachHang.SetBounds(115, 12, 230, 22);
            this.cbbKhachHang.DropDownStyle = ComboBoxStyle.DropDown;
            this.cbbKhachHang.SelectedIndexChanged += new EventHandler(this.cbbKhachHang_SelectedIndexChanged);
            this.lblDienThoai.Name = "lblDienThoai";
            this.lblDienThoai.SetBounds(12, 45, 100, 22);
            this.lblDienThoai.Text = "Điện thoại";
            this.txtDienThoai.Name = "txtDienThoai";
            this.txtDienThoai.SetBounds(115, 42, 230, 22);
            this.lblDiaChi.Name = "lblDiaChi";
            this.lblDiaChi.SetBounds(12, 75, 100, 22);
            this.lblDiaChi.Text = "Địa chỉ";
            this.txtDiaChi.Name = "txtDiaChi";
            this.txtDiaChi.SetBounds(115, 72, 230, 22);
            this.lblMaHang.Name = "lblMaHang";
            this.lblMaHang.SetBounds(12, 105, 100, 22);
            this.lblMaHang.Text = "Mã hàng";
            this.cbbMaHang.Name = "cbbMaHang";
            this.cbbMaHang.SetBounds(115, 102, 230, 22);
            this.cbbMaHang.DropDownStyle = ComboBoxStyle.DropDown;
            this.lblSoSeri.Name = "lblSoSeri";
            this.lblSoSeri.SetBounds(12, 135, 100, 22);
            this.lblSoSeri.Text = "Số seri";
            this.txtSoSeri.Name = "txtSoSeri";
            this.txtSoSeri.SetBounds(115, 132, 230, 22);
            this.lblNgayMua.Name = "lblNgayMua";
            this.lblNgayMua.SetBounds(12, 165, 100, 22);
            this.lblNgayMua.Text = "Ngày mua";
            this.txtNgayMua.Name = "txtNgayMua";
            this.txtNgayMua.SetBounds(115, 162, 230, 22);
            this.lblCauHinh.Name = "lblCauHinh";
            this.lblCauHinh.SetBounds(12, 195, 100, 22);
            this.lblCauHinh.Text = "Cấu hình";
            this.txtCauHinh.Name = "txtCauHinh";
            this.txtCauHinh.SetBounds(115, 192, 230, 22);
            this.lblLoiLucNhan.Name = "lblLoiLucNhan";
            this.lblLoiLucNhan.SetBounds(12, 225, 100, 22);
            this.lblLoiLucNhan.Text = "Lỗi lúc nhận";
            this.txtLoiLucNhan.Name = "txtLoiLucNhan";
            this.txtLoiLucNhan.SetBounds(115, 222, 230, 22);
            this.lblPhuKien.Name = "lblPhuKien";
            this.lblPhuKien.SetBounds(12, 255, 100, 22);
            this.lblPhuKien.Text = "Phụ kiện";
            this.txtPhuKien.Name = "txtPhuKien";
            this.txtPhuKien.SetBounds(115, 252, 230, 22);
            // right column: the warranty
            this.lblNhomBaoHanh.Name = "lblNhomBaoHanh";
            this.lblNhomBaoHanh.SetBounds(365, 15, 100, 22);
            this.lblNhomBaoHanh.Text = "Nhóm hàng";
            this.cbbNhomBaoHanh.Name = "cbbNhomBaoHanh";
            this.cbbNhomBaoHanh.SetBounds(468, 12, 230, 22);
            this.cbbNhomBaoHanh.DropDownStyle = ComboBoxStyle.DropDownList;
            this.lblBaoHanh.Name = "lblBaoHanh";
            this.lblBaoHanh.SetBounds(365, 45, 100, 22);
            this.lblBaoHanh.Text = "Bảo hành";
            this.txtBaoHanh.Name = "txtBaoHanh";
            this.txtBaoHanh.SetBounds(468, 42, 230, 22);
            this.chkHenTra.Name = "chkHenTra";
            this.chkHenTra.SetBounds(365, 72, 100, 22);
            this.chkHenTra.Text = "Hẹn trả";
            this.chkHenTra.CheckedChanged += new EventHandler(this.chkHenTra_CheckedChanged);
            this.dtpNgayHenTra.Name = "dtpNgayHenTra";
            this.dtpNgayHenTra.SetBounds(468, 72, 230, 22);
            this.dtpNgayHenTra.Format = DateTimePickerFormat.Custom;
            this.dtpNgayHenTra.CustomFormat = "dd/MM/yyyy";
            this.dtpNgayHenTra.Enabled = false;
            this.lblChiPhi.Name = "lblChiPhi";
            this.lblChiPhi.SetBounds(365, 105, 100, 22);
            this.lblChiPhi.Text = "Chi phí";
            this.txtChiPhi.Name = "txtChiPhi";
            this.txtChiPhi.SetBounds(468, 102, 230, 22);
            this.txtChiPhi.TextAlign = HorizontalAlignment.Right;
            this.txtChiPhi.KeyPress += new KeyPressEventHandler(this.txtChiPhi_KeyPress);
            this.lblDienGiai.Name = "lblDienGiai";
            this.lblDienGiai.SetBounds(365, 135, 100, 22);
            this.lblDienGiai.Text = "Diễn giải";
            this.txtDienGiai.Name = "txtDienGiai";
            this.txtDienGiai.SetBounds(468, 132, 230, 52);
            this.txtDienGiai.Multiline = true;
            this.lblGhiChu.Name = "lblGhiChu";
            this.lblGhiChu.SetBounds(365, 195, 100, 22);
            this.lblGhiChu.Text = "Ghi chú";
            this.txtGhiChu.Name = "txtGhiChu";
            this.txtGhiChu.SetBounds(468, 192, 230, 52);
            this.txtGhiChu.Multiline = true;
            this.chkDaTra.Name = "chkDaTra";
            this.chkDaTra.SetBounds(468, 252, 230, 22);
            this.chkDaTra.Text = "Đã trả hàng cho khách";
            // panel1: the save button (the embedded page puts Form1's own save button in its place)
            this.panel1.Name = "panel1";
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Height = 46;
            this.button_luu.Name = "button_luu";
            this.button_luu.SetBounds(598, 8, 100, 30);
            this.button_luu.Text = "Lưu";
            this.button_luu.Click += new EventHandler(this.button_luu_Click);
            this.panel1.Controls.Add(this.button_luu);
            this.ClientSize = new Size(712, 336);
            this.Controls.Add(this.lblKhachHang);
            this.Controls.Add(this.cbbKhachHang);
            this.Controls.Add(this.lblDienThoai);
            this.Controls.Add(this.txtDienThoai);
            this.Controls.Add(this.lblDiaChi);
            this.Controls.Add(this.txtDiaChi);
            this.Controls.Add(this.lblMaHang);
            this.Controls.Add(this.cbbMaHang);
            this.Controls.Add(this.lblSoSeri);
            this.Controls.Add(this.txtSoSeri);
            this.Controls.Add(this.lblNgayMua);
            this.Controls.Add(this.txtNgayMua);
            this.Controls.Add(this.lblCauHinh);
            this.Controls.Add(this.txtCauHinh);
            this.Controls.Add(this.lblLoiLucNhan);
            this.Controls.Add(this.txtLoiLucNhan);
            this.Controls.Add(this.lblPhuKien);
            this.Controls.Add(this.txtPhuKien);
            this.Controls.Add(this.lblNhomBaoHanh);
            this.Controls.Add(this.cbbNhomBaoHanh);
            this.Controls.Add(this.lblBaoHanh);
            this.Controls.Add(this.txtBaoHanh);
            this.Controls.Add(this.chkHenTra);
            this.Controls.Add(this.dtpNgayHenTra);
            this.Controls.Add(this.lblChiPhi);
            this.Controls.Add(this.txtChiPhi);
            this.Controls.Add(this.lblDienGiai);
            this.Controls.Add(this.txtDienGiai);
            this.Controls.Add(this.lblGhiChu);
            this.Controls.Add(this.txtGhiChu);
            this.Controls.Add(this.chkDaTra);
            this.Controls.Add(this.panel1);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NhanBaoHanh";
            this.Text = "Nhận bảo hành";
            this.Load += new EventHandler(this.NhanBaoHanh_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
