using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Quanlybanhang
{
    // Adds a staff group (NhomNhanVien()) or edits one (NhomNhanVien(groupName)): its name and its permissions,
    // one check box per bool_ManHinh_* column of group_users (the box has the column's name), grouped by screen.
    // Form2 loads these columns into the Form1 flags of the same names at the next login of a user of the group.
    // The manager group "Administrator" keeps its name and every permission. A renamed group keeps its users
    // (users.group_users follows). Each save writes one row of the action log (NhatKyThaoTac) and sets
    // Form1.bool_refresh; the group list reloads on it.
    public class NhomNhanVien : Form
    {
        private const string NhomQuanTri = "Administrator";

        private Label lblTen;
        private TextBox txtTen;
        private GroupBox grpBanHang;
        private CheckBox bool_ManHinh_BanHang;
        private CheckBox bool_ManHinh_BanHang_BanHang;
        private CheckBox bool_ManHinh_BanHang_CapNhatDonHang;
        private CheckBox bool_ManHinh_BanHang_XoaDonHang;
        private CheckBox bool_ManHinh_BanHang_BaoCao;
        private CheckBox bool_ManHinh_BanHang_CongNo;
        private CheckBox bool_ManHinh_BanHang_CapNhatCongNo;
        private CheckBox bool_ManHinh_BanHang_KhachHang;
        private CheckBox bool_ManHinh_BanHang_KhachHang_Them;
        private CheckBox bool_ManHinh_BanHang_KhachHang_Sua;
        private CheckBox bool_ManHinh_BanHang_KhachHang_Xoa;
        private CheckBox bool_ManHinh_BanHang_KhachHang_ThemNhom;
        private CheckBox bool_ManHinh_BanHang_KhachHang_SuaNhom;
        private CheckBox bool_ManHinh_BanHang_KhachHang_XoaNhom;
        private CheckBox bool_ManHinh_BanHang_KhachHang_Import;
        private CheckBox bool_ManHinh_BanHang_KhachHang_Export;
        private GroupBox grpThuChi;
        private CheckBox bool_ManHinh_ThuChi;
        private CheckBox bool_ManHinh_ThuChi_ThuChi;
        private CheckBox bool_ManHinh_ThuChi_ThemThuChi;
        private CheckBox bool_ManHinh_ThuChi_SuaThuChi;
        private CheckBox bool_ManHinh_ThuChi_XoaThuChi;
        private GroupBox grpNhapHang;
        private CheckBox bool_ManHinh_NhapHang;
        private CheckBox bool_ManHinh_NhapHang_NhapHang;
        private CheckBox bool_ManHinh_NhapHang_TraHang;
        private CheckBox bool_ManHinh_NhapHang_CapNhatDonHang;
        private CheckBox bool_ManHinh_NhapHang_XoaDonHang;
        private CheckBox bool_ManHinh_NhapHang_BaoCao;
        private CheckBox bool_ManHinh_NhapHang_CongNo;
        private CheckBox bool_ManHinh_NhapHang_CapNhatCongNo;
        private CheckBox bool_ManHinh_NhapHang_KhachHang;
        private CheckBox bool_ManHinh_NhapHang_KhachHang_Them;
        private CheckBox bool_ManHinh_NhapHang_KhachHang_Sua;
        private CheckBox bool_ManHinh_NhapHang_KhachHang_Xoa;
        private CheckBox bool_ManHinh_NhapHang_KhachHang_ThemNhom;
        private CheckBox bool_ManHinh_NhapHang_KhachHang_SuaNhom;
        private CheckBox bool_ManHinh_NhapHang_KhachHang_XoaNhom;
        private CheckBox bool_ManHinh_NhapHang_KhachHang_Import;
        private CheckBox bool_ManHinh_NhapHang_KhachHang_Export;
        private GroupBox grpThongKe;
        private CheckBox bool_ManHinh_ThongKe;
        private CheckBox bool_ManHinh_ThongKe_DoanhSo;
        private CheckBox bool_ManHinh_ThongKe_DoanhThu;
        private CheckBox bool_ManHinh_ThongKe_LoiNhuan;
        private GroupBox grpHangHoa;
        private CheckBox bool_ManHinh_HangHoa;
        private CheckBox bool_ManHinh_HangHoa_HangHoa;
        private CheckBox bool_ManHinh_HangHoa_ThemHangHoa;
        private CheckBox bool_ManHinh_HangHoa_SuaHangHoa;
        private CheckBox bool_ManHinh_HangHoa_XoaHangHoa;
        private CheckBox bool_ManHinh_HangHoa_ThemNhom;
        private CheckBox bool_ManHinh_HangHoa_SuaNhom;
        private CheckBox bool_ManHinh_HangHoa_XoaNhom;
        private CheckBox bool_ManHinh_HangHoa_HienThiGiaMua;
        private CheckBox bool_ManHinh_HangHoa_TonKho;
        private CheckBox bool_ManHinh_HangHoa_Import;
        private CheckBox bool_ManHinh_HangHoa_Export;
        private GroupBox grpNhanVien;
        private CheckBox bool_ManHinh_NhanVien;
        private CheckBox bool_ManHinh_NhanVien_NhanVien;
        private CheckBox bool_ManHinh_NhanVien_ThemNhom;
        private CheckBox bool_ManHinh_NhanVien_SuaNhom;
        private CheckBox bool_ManHinh_NhanVien_XoaNhom;
        private CheckBox bool_ManHinh_NhanVien_PhanQuyen;
        private GroupBox grpBaoHanh;
        private CheckBox bool_ManHinh_BaoHanh;
        private CheckBox bool_ManHinh_BaoHanh_NhanBaoHanh;
        private CheckBox bool_ManHinh_BaoHanh_CapNhatNhanBaoHanh;
        private CheckBox bool_ManHinh_BaoHanh_XoaNhanBaoHanh;
        private CheckBox bool_ManHinh_BaoHanh_GuiBaoHanh;
        private CheckBox bool_ManHinh_BaoHanh_CapNhatGuiBaoHanh;
        private CheckBox bool_ManHinh_BaoHanh_XoaGuiBaoHanh;
        private CheckBox bool_ManHinh_BaoHanh_TonKho;
        private CheckBox bool_ManHinh_BaoHanh_TonKho_Nhap;
        private CheckBox bool_ManHinh_BaoHanh_TonKho_CapNhat;
        private CheckBox bool_ManHinh_BaoHanh_TonKho_Xoa;
        private GroupBox grpHeThong;
        private CheckBox bool_ManHinh_NgayLamViec;
        private CheckBox bool_ManHinh_TenPhieuIn;
        private CheckBox bool_ManHinh_MayChuDuLieu;
        private CheckBox bool_ManHinh_PhucHoiDuLieu;
        private Button btnLuu;
        private Button btnHuy;

        private Resources.OleDbDataAccessBase dataAccess = new Resources.OleDbDataAccessBase();
        private readonly string str_tenCu = "";
        private string str_quyenCu = "";

        // Add a group.
        public NhomNhanVien()
        {
            InitializeComponent();
            Text = "Thêm nhóm nhân viên";
        }

        // Edit the group with this name.
        public NhomNhanVien(string groupName)
        {
            str_tenCu = groupName ?? "";
            InitializeComponent();
            Text = "Sửa nhóm nhân viên";
        }

        // Every permission box, in screen order.
        private IEnumerable<CheckBox> Quyen
        {
            get
            {
                foreach (GroupBox grp in new[] { grpBanHang, grpNhapHang, grpHangHoa, grpBaoHanh, grpThuChi, grpThongKe, grpNhanVien, grpHeThong })
                {
                    foreach (Control control in grp.Controls)
                    {
                        if (control is CheckBox)
                        {
                            yield return (CheckBox)control;
                        }
                    }
                }
            }
        }

        private void NhomNhanVien_Load(object sender, EventArgs e)
        {
            if (str_tenCu == "")
            {
                txtTen.Select();
                return;
            }
            DataTable nhom = dataAccess.ExecuteQuery("SELECT * FROM group_users WHERE name = " + Form1.Sql(str_tenCu));
            if (nhom == null || nhom.Rows.Count == 0)
            {
                // "Tất cả" (the first row of the group list) or a group deleted meanwhile.
                ShowMessage("Hãy chọn một nhóm nhân viên!", 300);
                Close();
                return;
            }
            txtTen.Text = str_tenCu;
            foreach (CheckBox quyen in Quyen)
            {
                quyen.Checked = nhom.Columns.Contains(quyen.Name) && Convert.ToInt64(nhom.Rows[0][quyen.Name]) == 1;
            }
            str_quyenCu = DanhSachQuyen();
            if (str_tenCu == NhomQuanTri)
            {
                txtTen.ReadOnly = true;
                foreach (CheckBox quyen in Quyen)
                {
                    quyen.Checked = true;
                    quyen.Enabled = false;
                }
                btnLuu.Enabled = false;
            }
            txtTen.Select();
            txtTen.SelectAll();
        }

        private void btnLuu_Click(object sender, EventArgs e)
        {
            string ten = txtTen.Text.Trim();
            if (str_tenCu == NhomQuanTri)
            {
                return;
            }
            if (ten == "")
            {
                ShowMessage("Bạn chưa nhập tên nhóm!", 300);
                txtTen.Focus();
                return;
            }
            if (ten == Form1.static_str_mauday || ten == NhomQuanTri)
            {
                ShowMessage("Tên nhóm này không được dùng!", 300);
                txtTen.Focus();
                return;
            }
            if (ten != str_tenCu)
            {
                DataTable trung = dataAccess.ExecuteQuery("SELECT COUNT(*) FROM group_users WHERE name = " + Form1.Sql(ten));
                if (trung == null || trung.Rows.Count == 0 || Convert.ToInt64(trung.Rows[0][0]) > 0)
                {
                    ShowMessage("Tên nhóm này đã có!", 300);
                    txtTen.Focus();
                    return;
                }
            }

            string cot = "", giaTri = "", gan = "";
            foreach (CheckBox quyen in Quyen)
            {
                cot += ", " + quyen.Name;
                giaTri += ", " + (quyen.Checked ? "1" : "0");
                gan += ", " + quyen.Name + " = " + (quyen.Checked ? "1" : "0");
            }
            string chiTiet = str_tenCu == "" ? "Quyền: " + DanhSachQuyen() : "Quyền cũ: " + str_quyenCu + " | Quyền mới: " + DanhSachQuyen();

            string noiDung;
            string thaoTac;
            bool ok = dataAccess.BeginTran();
            if (ok)
            {
                if (str_tenCu == "")
                {
                    noiDung = "Thêm nhóm nhân viên: " + ten;
                    thaoTac = "0";
                    ok = dataAccess.ExecuteUpdateCounted("INSERT INTO group_users (name" + cot + ") VALUES (" + Form1.Sql(ten) + giaTri + ")");
                }
                else
                {
                    noiDung = "Sửa nhóm nhân viên: " + (ten == str_tenCu ? ten : str_tenCu + " -> " + ten);
                    thaoTac = "1";
                    // The group and its users' group_users change together or not at all.
                    ok = dataAccess.ExecuteUpdateCounted("UPDATE group_users SET name = " + Form1.Sql(ten) + gan + " WHERE name = " + Form1.Sql(str_tenCu))
                        && (ten == str_tenCu || dataAccess.ExecuteUpdateCounted("UPDATE users SET group_users = " + Form1.Sql(ten) + " WHERE group_users = " + Form1.Sql(str_tenCu)));
                }
                DateTime now = DateTime.Now;
                ok = ok && dataAccess.ExecuteUpdateCounted("INSERT INTO NhatKyThaoTac VALUES (" + Form1.Sql(noiDung + Form1.static_str_user + now.ToString("yyyy-MM-dd HH:mm:ss.fff")) + ", "
                    + Form1.Sql(Form1.static_str_user) + ", " + Form1.Sql(noiDung) + ", " + Form1.Sql(now.ToString("yyyy-MM-dd HH:mm:ss")) + ", " + Form1.Sql(chiTiet) + ", "
                    + Form1.Sql(Form1.BoDau(noiDung).ToLower()) + ", '" + thaoTac + "')");
                if (ok)
                {
                    ok = dataAccess.CommitTran();
                }
                else
                {
                    dataAccess.RoleBackTran();
                }
            }
            if (!ok)
            {
                ShowMessage("Có lỗi xảy ra, xin vui lòng thử lại!", 350);
                return;
            }
            if (str_tenCu != "" && Form1.static_str_user_nhom == str_tenCu)
            {
                Form1.static_str_user_nhom = ten;
            }
            Form1.bool_refresh = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnHuy_Click(object sender, EventArgs e)
        {
            Close();
        }

        // The checked permissions, readable: "screen: permission, ...".
        private string DanhSachQuyen()
        {
            string danhSach = "";
            foreach (CheckBox quyen in Quyen)
            {
                if (quyen.Checked)
                {
                    danhSach += (danhSach == "" ? "" : ", ") + quyen.Parent.Text + ": " + quyen.Text;
                }
            }
            return danhSach == "" ? "không có" : danhSach;
        }

        private void ShowMessage(string message, int width)
        {
            ThongBao thongBao = new ThongBao(message, "", "", "", "", "", "Chú ý", width, 147, false);
            thongBao.ShowDialog();
        }

        private void InitializeComponent()
        {
            this.lblTen = new Label();
            this.txtTen = new TextBox();
            this.grpBanHang = new GroupBox();
            this.bool_ManHinh_BanHang = new CheckBox();
            this.bool_ManHinh_BanHang_BanHang = new CheckBox();
            this.bool_ManHinh_BanHang_CapNhatDonHang = new CheckBox();
            this.bool_ManHinh_BanHang_XoaDonHang = new CheckBox();
            this.bool_ManHinh_BanHang_BaoCao = new CheckBox();
            this.bool_ManHinh_BanHang_CongNo = new CheckBox();
            this.bool_ManHinh_BanHang_CapNhatCongNo = new CheckBox();
            this.bool_ManHinh_BanHang_KhachHang = new CheckBox();
            this.bool_ManHinh_BanHang_KhachHang_Them = new CheckBox();
            this.bool_ManHinh_BanHang_KhachHang_Sua = new CheckBox();
            this.bool_ManHinh_BanHang_KhachHang_Xoa = new CheckBox();
            this.bool_ManHinh_BanHang_KhachHang_ThemNhom = new CheckBox();
            this.bool_ManHinh_BanHang_KhachHang_SuaNhom = new CheckBox();
            this.bool_ManHinh_BanHang_KhachHang_XoaNhom = new CheckBox();
            this.bool_ManHinh_BanHang_KhachHang_Import = new CheckBox();
            this.bool_ManHinh_BanHang_KhachHang_Export = new CheckBox();
            this.grpThuChi = new GroupBox();
            this.bool_ManHinh_ThuChi = new CheckBox();
            this.bool_ManHinh_ThuChi_ThuChi = new CheckBox();
            this.bool_ManHinh_ThuChi_ThemThuChi = new CheckBox();
            this.bool_ManHinh_ThuChi_SuaThuChi = new CheckBox();
            this.bool_ManHinh_ThuChi_XoaThuChi = new CheckBox();
            this.grpNhapHang = new GroupBox();
            this.bool_ManHinh_NhapHang = new CheckBox();
            this.bool_ManHinh_NhapHang_NhapHang = new CheckBox();
            this.bool_ManHinh_NhapHang_TraHang = new CheckBox();
            this.bool_ManHinh_NhapHang_CapNhatDonHang = new CheckBox();
            this.bool_ManHinh_NhapHang_XoaDonHang = new CheckBox();
            this.bool_ManHinh_NhapHang_BaoCao = new CheckBox();
            this.bool_ManHinh_NhapHang_CongNo = new CheckBox();
            this.bool_ManHinh_NhapHang_CapNhatCongNo = new CheckBox();
            this.bool_ManHinh_NhapHang_KhachHang = new CheckBox();
            this.bool_ManHinh_NhapHang_KhachHang_Them = new CheckBox();
            this.bool_ManHinh_NhapHang_KhachHang_Sua = new CheckBox();
            this.bool_ManHinh_NhapHang_KhachHang_Xoa = new CheckBox();
            this.bool_ManHinh_NhapHang_KhachHang_ThemNhom = new CheckBox();
            this.bool_ManHinh_NhapHang_KhachHang_SuaNhom = new CheckBox();
            this.bool_ManHinh_NhapHang_KhachHang_XoaNhom = new CheckBox();
            this.bool_ManHinh_NhapHang_KhachHang_Import = new CheckBox();
            this.bool_ManHinh_NhapHang_KhachHang_Export = new CheckBox();
            this.grpThongKe = new GroupBox();
            this.bool_ManHinh_ThongKe = new CheckBox();
            this.bool_ManHinh_ThongKe_DoanhSo = new CheckBox();
            this.bool_ManHinh_ThongKe_DoanhThu = new CheckBox();
            this.bool_ManHinh_ThongKe_LoiNhuan = new CheckBox();
            this.grpHangHoa = new GroupBox();
            this.bool_ManHinh_HangHoa = new CheckBox();
            this.bool_ManHinh_HangHoa_HangHoa = new CheckBox();
            this.bool_ManHinh_HangHoa_ThemHangHoa = new CheckBox();
            this.bool_ManHinh_HangHoa_SuaHangHoa = new CheckBox();
            this.bool_ManHinh_HangHoa_XoaHangHoa = new CheckBox();
            this.bool_ManHinh_HangHoa_ThemNhom = new CheckBox();
            this.bool_ManHinh_HangHoa_SuaNhom = new CheckBox();
            this.bool_ManHinh_HangHoa_XoaNhom = new CheckBox();
            this.bool_ManHinh_HangHoa_HienThiGiaMua = new CheckBox();
            this.bool_ManHinh_HangHoa_TonKho = new CheckBox();
            this.bool_ManHinh_HangHoa_Import = new CheckBox();
            this.bool_ManHinh_HangHoa_Export = new CheckBox();
            this.grpNhanVien = new GroupBox();
            this.bool_ManHinh_NhanVien = new CheckBox();
            this.bool_ManHinh_NhanVien_NhanVien = new CheckBox();
            this.bool_ManHinh_NhanVien_ThemNhom = new CheckBox();
            this.bool_ManHinh_NhanVien_SuaNhom = new CheckBox();
            this.bool_ManHinh_NhanVien_XoaNhom = new CheckBox();
            this.bool_ManHinh_NhanVien_PhanQuyen = new CheckBox();
            this.grpBaoHanh = new GroupBox();
            this.bool_ManHinh_BaoHanh = new CheckBox();
            this.bool_ManHinh_BaoHanh_NhanBaoHanh = new CheckBox();
            this.bool_ManHinh_BaoHanh_CapNhatNhanBaoHanh = new CheckBox();
            this.bool_ManHinh_BaoHanh_XoaNhanBaoHanh = new CheckBox();
            this.bool_ManHinh_BaoHanh_GuiBaoHanh = new CheckBox();
            this.bool_ManHinh_BaoHanh_CapNhatGuiBaoHanh = new CheckBox();
            this.bool_ManHinh_BaoHanh_XoaGuiBaoHanh = new CheckBox();
            this.bool_ManHinh_BaoHanh_TonKho = new CheckBox();
            this.bool_ManHinh_BaoHanh_TonKho_Nhap = new CheckBox();
            this.bool_ManHinh_BaoHanh_TonKho_CapNhat = new CheckBox();
            this.bool_ManHinh_BaoHanh_TonKho_Xoa = new CheckBox();
            this.grpHeThong = new GroupBox();
            this.bool_ManHinh_NgayLamViec = new CheckBox();
            this.bool_ManHinh_TenPhieuIn = new CheckBox();
            this.bool_ManHinh_MayChuDuLieu = new CheckBox();
            this.bool_ManHinh_PhucHoiDuLieu = new CheckBox();
            this.btnLuu = new Button();
            this.btnHuy = new Button();
            this.SuspendLayout();
            this.lblTen.Name = "lblTen";
            this.lblTen.SetBounds(12, 14, 80, 22);
            this.lblTen.Text = "Tên nhóm";
            this.lblTen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtTen.Name = "txtTen";
            this.txtTen.SetBounds(98, 14, 300, 22);
            this.grpBanHang.Name = "grpBanHang";
            this.grpBanHang.Text = "Bán hàng";
            this.grpBanHang.SetBounds(12, 50, 225, 350);
            this.bool_ManHinh_BanHang.Name = "bool_ManHinh_BanHang";
            this.bool_ManHinh_BanHang.Text = "Màn hình bán hàng";
            this.bool_ManHinh_BanHang.SetBounds(12, 22, 205, 20);
            this.grpBanHang.Controls.Add(this.bool_ManHinh_BanHang);
            this.bool_ManHinh_BanHang_BanHang.Name = "bool_ManHinh_BanHang_BanHang";
            this.bool_ManHinh_BanHang_BanHang.Text = "Bán hàng";
            this.bool_ManHinh_BanHang_BanHang.SetBounds(28, 42, 189, 20);
            this.grpBanHang.Controls.Add(this.bool_ManHinh_BanHang_BanHang);
            this.bool_ManHinh_BanHang_CapNhatDonHang.Name = "bool_ManHinh_BanHang_CapNhatDonHang";
            this.bool_ManHinh_BanHang_CapNhatDonHang.Text = "Sửa đơn hàng";
            this.bool_ManHinh_BanHang_CapNhatDonHang.SetBounds(28, 62, 189, 20);
            this.grpBanHang.Controls.Add(this.bool_ManHinh_BanHang_CapNhatDonHang);
            this.bool_ManHinh_BanHang_XoaDonHang.Name = "bool_ManHinh_BanHang_XoaDonHang";
            this.bool_ManHinh_BanHang_XoaDonHang.Text = "Xóa đơn hàng";
            this.bool_ManHinh_BanHang_XoaDonHang.SetBounds(28, 82, 189, 20);
            this.grpBanHang.Controls.Add(this.bool_ManHinh_BanHang_XoaDonHang);
            this.bool_ManHinh_BanHang_BaoCao.Name = "bool_ManHinh_BanHang_BaoCao";
            this.bool_ManHinh_BanHang_BaoCao.Text = "Báo cáo bán hàng";
            this.bool_ManHinh_BanHang_BaoCao.SetBounds(28, 102, 189, 20);
            this.grpBanHang.Controls.Add(this.bool_ManHinh_BanHang_BaoCao);
            this.bool_ManHinh_BanHang_CongNo.Name = "bool_ManHinh_BanHang_CongNo";
            this.bool_ManHinh_BanHang_CongNo.Text = "Công nợ khách hàng";
            this.bool_ManHinh_BanHang_CongNo.SetBounds(28, 122, 189, 20);
            this.grpBanHang.Controls.Add(this.bool_ManHinh_BanHang_CongNo);
            this.bool_ManHinh_BanHang_CapNhatCongNo.Name = "bool_ManHinh_BanHang_CapNhatCongNo";
            this.bool_ManHinh_BanHang_CapNhatCongNo.Text = "Cập nhật công nợ";
            this.bool_ManHinh_BanHang_CapNhatCongNo.SetBounds(28, 142, 189, 20);
            this.grpBanHang.Controls.Add(this.bool_ManHinh_BanHang_CapNhatCongNo);
            this.bool_ManHinh_BanHang_KhachHang.Name = "bool_ManHinh_BanHang_KhachHang";
            this.bool_ManHinh_BanHang_KhachHang.Text = "Khách hàng";
            this.bool_ManHinh_BanHang_KhachHang.SetBounds(28, 162, 189, 20);
            this.grpBanHang.Controls.Add(this.bool_ManHinh_BanHang_KhachHang);
            this.bool_ManHinh_BanHang_KhachHang_Them.Name = "bool_ManHinh_BanHang_KhachHang_Them";
            this.bool_ManHinh_BanHang_KhachHang_Them.Text = "Thêm khách hàng";
            this.bool_ManHinh_BanHang_KhachHang_Them.SetBounds(28, 182, 189, 20);
            this.grpBanHang.Controls.Add(this.bool_ManHinh_BanHang_KhachHang_Them);
            this.bool_ManHinh_BanHang_KhachHang_Sua.Name = "bool_ManHinh_BanHang_KhachHang_Sua";
            this.bool_ManHinh_BanHang_KhachHang_Sua.Text = "Sửa khách hàng";
            this.bool_ManHinh_BanHang_KhachHang_Sua.SetBounds(28, 202, 189, 20);
            this.grpBanHang.Controls.Add(this.bool_ManHinh_BanHang_KhachHang_Sua);
            this.bool_ManHinh_BanHang_KhachHang_Xoa.Name = "bool_ManHinh_BanHang_KhachHang_Xoa";
            this.bool_ManHinh_BanHang_KhachHang_Xoa.Text = "Xóa khách hàng";
            this.bool_ManHinh_BanHang_KhachHang_Xoa.SetBounds(28, 222, 189, 20);
            this.grpBanHang.Controls.Add(this.bool_ManHinh_BanHang_KhachHang_Xoa);
            this.bool_ManHinh_BanHang_KhachHang_ThemNhom.Name = "bool_ManHinh_BanHang_KhachHang_ThemNhom";
            this.bool_ManHinh_BanHang_KhachHang_ThemNhom.Text = "Thêm nhóm khách hàng";
            this.bool_ManHinh_BanHang_KhachHang_ThemNhom.SetBounds(28, 242, 189, 20);
            this.grpBanHang.Controls.Add(this.bool_ManHinh_BanHang_KhachHang_ThemNhom);
            this.bool_ManHinh_BanHang_KhachHang_SuaNhom.Name = "bool_ManHinh_BanHang_KhachHang_SuaNhom";
            this.bool_ManHinh_BanHang_KhachHang_SuaNhom.Text = "Sửa nhóm khách hàng";
            this.bool_ManHinh_BanHang_KhachHang_SuaNhom.SetBounds(28, 262, 189, 20);
            this.grpBanHang.Controls.Add(this.bool_ManHinh_BanHang_KhachHang_SuaNhom);
            this.bool_ManHinh_BanHang_KhachHang_XoaNhom.Name = "bool_ManHinh_BanHang_KhachHang_XoaNhom";
            this.bool_ManHinh_BanHang_KhachHang_XoaNhom.Text = "Xóa nhóm khách hàng";
            this.bool_ManHinh_BanHang_KhachHang_XoaNhom.SetBounds(28, 282, 189, 20);
            this.grpBanHang.Controls.Add(this.bool_ManHinh_BanHang_KhachHang_XoaNhom);
            this.bool_ManHinh_BanHang_KhachHang_Import.Name = "bool_ManHinh_BanHang_KhachHang_Import";
            this.bool_ManHinh_BanHang_KhachHang_Import.Text = "Nhập khách hàng từ Excel";
            this.bool_ManHinh_BanHang_KhachHang_Import.SetBounds(28, 302, 189, 20);
            this.grpBanHang.Controls.Add(this.bool_ManHinh_BanHang_KhachHang_Import);
            this.bool_ManHinh_BanHang_KhachHang_Export.Name = "bool_ManHinh_BanHang_KhachHang_Export";
            this.bool_ManHinh_BanHang_KhachHang_Export.Text = "Xuất khách hàng ra Excel";
            this.bool_ManHinh_BanHang_KhachHang_Export.SetBounds(28, 322, 189, 20);
            this.grpBanHang.Controls.Add(this.bool_ManHinh_BanHang_KhachHang_Export);
            this.grpThuChi.Name = "grpThuChi";
            this.grpThuChi.Text = "Thu chi";
            this.grpThuChi.SetBounds(12, 408, 225, 130);
            this.bool_ManHinh_ThuChi.Name = "bool_ManHinh_ThuChi";
            this.bool_ManHinh_ThuChi.Text = "Màn hình thu chi";
            this.bool_ManHinh_ThuChi.SetBounds(12, 22, 205, 20);
            this.grpThuChi.Controls.Add(this.bool_ManHinh_ThuChi);
            this.bool_ManHinh_ThuChi_ThuChi.Name = "bool_ManHinh_ThuChi_ThuChi";
            this.bool_ManHinh_ThuChi_ThuChi.Text = "Danh sách thu chi";
            this.bool_ManHinh_ThuChi_ThuChi.SetBounds(28, 42, 189, 20);
            this.grpThuChi.Controls.Add(this.bool_ManHinh_ThuChi_ThuChi);
            this.bool_ManHinh_ThuChi_ThemThuChi.Name = "bool_ManHinh_ThuChi_ThemThuChi";
            this.bool_ManHinh_ThuChi_ThemThuChi.Text = "Thêm thu chi";
            this.bool_ManHinh_ThuChi_ThemThuChi.SetBounds(28, 62, 189, 20);
            this.grpThuChi.Controls.Add(this.bool_ManHinh_ThuChi_ThemThuChi);
            this.bool_ManHinh_ThuChi_SuaThuChi.Name = "bool_ManHinh_ThuChi_SuaThuChi";
            this.bool_ManHinh_ThuChi_SuaThuChi.Text = "Sửa thu chi";
            this.bool_ManHinh_ThuChi_SuaThuChi.SetBounds(28, 82, 189, 20);
            this.grpThuChi.Controls.Add(this.bool_ManHinh_ThuChi_SuaThuChi);
            this.bool_ManHinh_ThuChi_XoaThuChi.Name = "bool_ManHinh_ThuChi_XoaThuChi";
            this.bool_ManHinh_ThuChi_XoaThuChi.Text = "Xóa thu chi";
            this.bool_ManHinh_ThuChi_XoaThuChi.SetBounds(28, 102, 189, 20);
            this.grpThuChi.Controls.Add(this.bool_ManHinh_ThuChi_XoaThuChi);
            this.grpNhapHang.Name = "grpNhapHang";
            this.grpNhapHang.Text = "Nhập hàng";
            this.grpNhapHang.SetBounds(245, 50, 225, 370);
            this.bool_ManHinh_NhapHang.Name = "bool_ManHinh_NhapHang";
            this.bool_ManHinh_NhapHang.Text = "Màn hình nhập hàng";
            this.bool_ManHinh_NhapHang.SetBounds(12, 22, 205, 20);
            this.grpNhapHang.Controls.Add(this.bool_ManHinh_NhapHang);
            this.bool_ManHinh_NhapHang_NhapHang.Name = "bool_ManHinh_NhapHang_NhapHang";
            this.bool_ManHinh_NhapHang_NhapHang.Text = "Nhập hàng";
            this.bool_ManHinh_NhapHang_NhapHang.SetBounds(28, 42, 189, 20);
            this.grpNhapHang.Controls.Add(this.bool_ManHinh_NhapHang_NhapHang);
            this.bool_ManHinh_NhapHang_TraHang.Name = "bool_ManHinh_NhapHang_TraHang";
            this.bool_ManHinh_NhapHang_TraHang.Text = "Trả hàng";
            this.bool_ManHinh_NhapHang_TraHang.SetBounds(28, 62, 189, 20);
            this.grpNhapHang.Controls.Add(this.bool_ManHinh_NhapHang_TraHang);
            this.bool_ManHinh_NhapHang_CapNhatDonHang.Name = "bool_ManHinh_NhapHang_CapNhatDonHang";
            this.bool_ManHinh_NhapHang_CapNhatDonHang.Text = "Sửa phiếu nhập";
            this.bool_ManHinh_NhapHang_CapNhatDonHang.SetBounds(28, 82, 189, 20);
            this.grpNhapHang.Controls.Add(this.bool_ManHinh_NhapHang_CapNhatDonHang);
            this.bool_ManHinh_NhapHang_XoaDonHang.Name = "bool_ManHinh_NhapHang_XoaDonHang";
            this.bool_ManHinh_NhapHang_XoaDonHang.Text = "Xóa phiếu nhập";
            this.bool_ManHinh_NhapHang_XoaDonHang.SetBounds(28, 102, 189, 20);
            this.grpNhapHang.Controls.Add(this.bool_ManHinh_NhapHang_XoaDonHang);
            this.bool_ManHinh_NhapHang_BaoCao.Name = "bool_ManHinh_NhapHang_BaoCao";
            this.bool_ManHinh_NhapHang_BaoCao.Text = "Báo cáo nhập hàng";
            this.bool_ManHinh_NhapHang_BaoCao.SetBounds(28, 122, 189, 20);
            this.grpNhapHang.Controls.Add(this.bool_ManHinh_NhapHang_BaoCao);
            this.bool_ManHinh_NhapHang_CongNo.Name = "bool_ManHinh_NhapHang_CongNo";
            this.bool_ManHinh_NhapHang_CongNo.Text = "Công nợ nhà cung cấp";
            this.bool_ManHinh_NhapHang_CongNo.SetBounds(28, 142, 189, 20);
            this.grpNhapHang.Controls.Add(this.bool_ManHinh_NhapHang_CongNo);
            this.bool_ManHinh_NhapHang_CapNhatCongNo.Name = "bool_ManHinh_NhapHang_CapNhatCongNo";
            this.bool_ManHinh_NhapHang_CapNhatCongNo.Text = "Cập nhật công nợ";
            this.bool_ManHinh_NhapHang_CapNhatCongNo.SetBounds(28, 162, 189, 20);
            this.grpNhapHang.Controls.Add(this.bool_ManHinh_NhapHang_CapNhatCongNo);
            this.bool_ManHinh_NhapHang_KhachHang.Name = "bool_ManHinh_NhapHang_KhachHang";
            this.bool_ManHinh_NhapHang_KhachHang.Text = "Nhà cung cấp";
            this.bool_ManHinh_NhapHang_KhachHang.SetBounds(28, 182, 189, 20);
            this.grpNhapHang.Controls.Add(this.bool_ManHinh_NhapHang_KhachHang);
            this.bool_ManHinh_NhapHang_KhachHang_Them.Name = "bool_ManHinh_NhapHang_KhachHang_Them";
            this.bool_ManHinh_NhapHang_KhachHang_Them.Text = "Thêm nhà cung cấp";
            this.bool_ManHinh_NhapHang_KhachHang_Them.SetBounds(28, 202, 189, 20);
            this.grpNhapHang.Controls.Add(this.bool_ManHinh_NhapHang_KhachHang_Them);
            this.bool_ManHinh_NhapHang_KhachHang_Sua.Name = "bool_ManHinh_NhapHang_KhachHang_Sua";
            this.bool_ManHinh_NhapHang_KhachHang_Sua.Text = "Sửa nhà cung cấp";
            this.bool_ManHinh_NhapHang_KhachHang_Sua.SetBounds(28, 222, 189, 20);
            this.grpNhapHang.Controls.Add(this.bool_ManHinh_NhapHang_KhachHang_Sua);
            this.bool_ManHinh_NhapHang_KhachHang_Xoa.Name = "bool_ManHinh_NhapHang_KhachHang_Xoa";
            this.bool_ManHinh_NhapHang_KhachHang_Xoa.Text = "Xóa nhà cung cấp";
            this.bool_ManHinh_NhapHang_KhachHang_Xoa.SetBounds(28, 242, 189, 20);
            this.grpNhapHang.Controls.Add(this.bool_ManHinh_NhapHang_KhachHang_Xoa);
            this.bool_ManHinh_NhapHang_KhachHang_ThemNhom.Name = "bool_ManHinh_NhapHang_KhachHang_ThemNhom";
            this.bool_ManHinh_NhapHang_KhachHang_ThemNhom.Text = "Thêm nhóm nhà cung cấp";
            this.bool_ManHinh_NhapHang_KhachHang_ThemNhom.SetBounds(28, 262, 189, 20);
            this.grpNhapHang.Controls.Add(this.bool_ManHinh_NhapHang_KhachHang_ThemNhom);
            this.bool_ManHinh_NhapHang_KhachHang_SuaNhom.Name = "bool_ManHinh_NhapHang_KhachHang_SuaNhom";
            this.bool_ManHinh_NhapHang_KhachHang_SuaNhom.Text = "Sửa nhóm nhà cung cấp";
            this.bool_ManHinh_NhapHang_KhachHang_SuaNhom.SetBounds(28, 282, 189, 20);
            this.grpNhapHang.Controls.Add(this.bool_ManHinh_NhapHang_KhachHang_SuaNhom);
            this.bool_ManHinh_NhapHang_KhachHang_XoaNhom.Name = "bool_ManHinh_NhapHang_KhachHang_XoaNhom";
            this.bool_ManHinh_NhapHang_KhachHang_XoaNhom.Text = "Xóa nhóm nhà cung cấp";
            this.bool_ManHinh_NhapHang_KhachHang_XoaNhom.SetBounds(28, 302, 189, 20);
            this.grpNhapHang.Controls.Add(this.bool_ManHinh_NhapHang_KhachHang_XoaNhom);
            this.bool_ManHinh_NhapHang_KhachHang_Import.Name = "bool_ManHinh_NhapHang_KhachHang_Import";
            this.bool_ManHinh_NhapHang_KhachHang_Import.Text = "Nhập nhà cung cấp từ Excel";
            this.bool_ManHinh_NhapHang_KhachHang_Import.SetBounds(28, 322, 189, 20);
            this.grpNhapHang.Controls.Add(this.bool_ManHinh_NhapHang_KhachHang_Import);
            this.bool_ManHinh_NhapHang_KhachHang_Export.Name = "bool_ManHinh_NhapHang_KhachHang_Export";
            this.bool_ManHinh_NhapHang_KhachHang_Export.Text = "Xuất nhà cung cấp ra Excel";
            this.bool_ManHinh_NhapHang_KhachHang_Export.SetBounds(28, 342, 189, 20);
            this.grpNhapHang.Controls.Add(this.bool_ManHinh_NhapHang_KhachHang_Export);
            this.grpThongKe.Name = "grpThongKe";
            this.grpThongKe.Text = "Thống kê";
            this.grpThongKe.SetBounds(245, 428, 225, 110);
            this.bool_ManHinh_ThongKe.Name = "bool_ManHinh_ThongKe";
            this.bool_ManHinh_ThongKe.Text = "Màn hình thống kê";
            this.bool_ManHinh_ThongKe.SetBounds(12, 22, 205, 20);
            this.grpThongKe.Controls.Add(this.bool_ManHinh_ThongKe);
            this.bool_ManHinh_ThongKe_DoanhSo.Name = "bool_ManHinh_ThongKe_DoanhSo";
            this.bool_ManHinh_ThongKe_DoanhSo.Text = "Doanh số";
            this.bool_ManHinh_ThongKe_DoanhSo.SetBounds(28, 42, 189, 20);
            this.grpThongKe.Controls.Add(this.bool_ManHinh_ThongKe_DoanhSo);
            this.bool_ManHinh_ThongKe_DoanhThu.Name = "bool_ManHinh_ThongKe_DoanhThu";
            this.bool_ManHinh_ThongKe_DoanhThu.Text = "Doanh thu";
            this.bool_ManHinh_ThongKe_DoanhThu.SetBounds(28, 62, 189, 20);
            this.grpThongKe.Controls.Add(this.bool_ManHinh_ThongKe_DoanhThu);
            this.bool_ManHinh_ThongKe_LoiNhuan.Name = "bool_ManHinh_ThongKe_LoiNhuan";
            this.bool_ManHinh_ThongKe_LoiNhuan.Text = "Lợi nhuận";
            this.bool_ManHinh_ThongKe_LoiNhuan.SetBounds(28, 82, 189, 20);
            this.grpThongKe.Controls.Add(this.bool_ManHinh_ThongKe_LoiNhuan);
            this.grpHangHoa.Name = "grpHangHoa";
            this.grpHangHoa.Text = "Hàng hóa";
            this.grpHangHoa.SetBounds(478, 50, 225, 270);
            this.bool_ManHinh_HangHoa.Name = "bool_ManHinh_HangHoa";
            this.bool_ManHinh_HangHoa.Text = "Màn hình hàng hóa";
            this.bool_ManHinh_HangHoa.SetBounds(12, 22, 205, 20);
            this.grpHangHoa.Controls.Add(this.bool_ManHinh_HangHoa);
            this.bool_ManHinh_HangHoa_HangHoa.Name = "bool_ManHinh_HangHoa_HangHoa";
            this.bool_ManHinh_HangHoa_HangHoa.Text = "Danh sách hàng hóa";
            this.bool_ManHinh_HangHoa_HangHoa.SetBounds(28, 42, 189, 20);
            this.grpHangHoa.Controls.Add(this.bool_ManHinh_HangHoa_HangHoa);
            this.bool_ManHinh_HangHoa_ThemHangHoa.Name = "bool_ManHinh_HangHoa_ThemHangHoa";
            this.bool_ManHinh_HangHoa_ThemHangHoa.Text = "Thêm hàng hóa";
            this.bool_ManHinh_HangHoa_ThemHangHoa.SetBounds(28, 62, 189, 20);
            this.grpHangHoa.Controls.Add(this.bool_ManHinh_HangHoa_ThemHangHoa);
            this.bool_ManHinh_HangHoa_SuaHangHoa.Name = "bool_ManHinh_HangHoa_SuaHangHoa";
            this.bool_ManHinh_HangHoa_SuaHangHoa.Text = "Sửa hàng hóa";
            this.bool_ManHinh_HangHoa_SuaHangHoa.SetBounds(28, 82, 189, 20);
            this.grpHangHoa.Controls.Add(this.bool_ManHinh_HangHoa_SuaHangHoa);
            this.bool_ManHinh_HangHoa_XoaHangHoa.Name = "bool_ManHinh_HangHoa_XoaHangHoa";
            this.bool_ManHinh_HangHoa_XoaHangHoa.Text = "Xóa hàng hóa";
            this.bool_ManHinh_HangHoa_XoaHangHoa.SetBounds(28, 102, 189, 20);
            this.grpHangHoa.Controls.Add(this.bool_ManHinh_HangHoa_XoaHangHoa);
            this.bool_ManHinh_HangHoa_ThemNhom.Name = "bool_ManHinh_HangHoa_ThemNhom";
            this.bool_ManHinh_HangHoa_ThemNhom.Text = "Thêm nhóm hàng";
            this.bool_ManHinh_HangHoa_ThemNhom.SetBounds(28, 122, 189, 20);
            this.grpHangHoa.Controls.Add(this.bool_ManHinh_HangHoa_ThemNhom);
            this.bool_ManHinh_HangHoa_SuaNhom.Name = "bool_ManHinh_HangHoa_SuaNhom";
            this.bool_ManHinh_HangHoa_SuaNhom.Text = "Sửa nhóm hàng";
            this.bool_ManHinh_HangHoa_SuaNhom.SetBounds(28, 142, 189, 20);
            this.grpHangHoa.Controls.Add(this.bool_ManHinh_HangHoa_SuaNhom);
            this.bool_ManHinh_HangHoa_XoaNhom.Name = "bool_ManHinh_HangHoa_XoaNhom";
            this.bool_ManHinh_HangHoa_XoaNhom.Text = "Xóa nhóm hàng";
            this.bool_ManHinh_HangHoa_XoaNhom.SetBounds(28, 162, 189, 20);
            this.grpHangHoa.Controls.Add(this.bool_ManHinh_HangHoa_XoaNhom);
            this.bool_ManHinh_HangHoa_HienThiGiaMua.Name = "bool_ManHinh_HangHoa_HienThiGiaMua";
            this.bool_ManHinh_HangHoa_HienThiGiaMua.Text = "Xem giá mua";
            this.bool_ManHinh_HangHoa_HienThiGiaMua.SetBounds(28, 182, 189, 20);
            this.grpHangHoa.Controls.Add(this.bool_ManHinh_HangHoa_HienThiGiaMua);
            this.bool_ManHinh_HangHoa_TonKho.Name = "bool_ManHinh_HangHoa_TonKho";
            this.bool_ManHinh_HangHoa_TonKho.Text = "Tồn kho";
            this.bool_ManHinh_HangHoa_TonKho.SetBounds(28, 202, 189, 20);
            this.grpHangHoa.Controls.Add(this.bool_ManHinh_HangHoa_TonKho);
            this.bool_ManHinh_HangHoa_Import.Name = "bool_ManHinh_HangHoa_Import";
            this.bool_ManHinh_HangHoa_Import.Text = "Nhập hàng hóa từ Excel";
            this.bool_ManHinh_HangHoa_Import.SetBounds(28, 222, 189, 20);
            this.grpHangHoa.Controls.Add(this.bool_ManHinh_HangHoa_Import);
            this.bool_ManHinh_HangHoa_Export.Name = "bool_ManHinh_HangHoa_Export";
            this.bool_ManHinh_HangHoa_Export.Text = "Xuất hàng hóa ra Excel";
            this.bool_ManHinh_HangHoa_Export.SetBounds(28, 242, 189, 20);
            this.grpHangHoa.Controls.Add(this.bool_ManHinh_HangHoa_Export);
            this.grpNhanVien.Name = "grpNhanVien";
            this.grpNhanVien.Text = "Nhân viên";
            this.grpNhanVien.SetBounds(478, 328, 225, 150);
            this.bool_ManHinh_NhanVien.Name = "bool_ManHinh_NhanVien";
            this.bool_ManHinh_NhanVien.Text = "Màn hình nhân viên";
            this.bool_ManHinh_NhanVien.SetBounds(12, 22, 205, 20);
            this.grpNhanVien.Controls.Add(this.bool_ManHinh_NhanVien);
            this.bool_ManHinh_NhanVien_NhanVien.Name = "bool_ManHinh_NhanVien_NhanVien";
            this.bool_ManHinh_NhanVien_NhanVien.Text = "Quản lý nhân viên";
            this.bool_ManHinh_NhanVien_NhanVien.SetBounds(28, 42, 189, 20);
            this.grpNhanVien.Controls.Add(this.bool_ManHinh_NhanVien_NhanVien);
            this.bool_ManHinh_NhanVien_ThemNhom.Name = "bool_ManHinh_NhanVien_ThemNhom";
            this.bool_ManHinh_NhanVien_ThemNhom.Text = "Thêm nhóm nhân viên";
            this.bool_ManHinh_NhanVien_ThemNhom.SetBounds(28, 62, 189, 20);
            this.grpNhanVien.Controls.Add(this.bool_ManHinh_NhanVien_ThemNhom);
            this.bool_ManHinh_NhanVien_SuaNhom.Name = "bool_ManHinh_NhanVien_SuaNhom";
            this.bool_ManHinh_NhanVien_SuaNhom.Text = "Sửa nhóm nhân viên";
            this.bool_ManHinh_NhanVien_SuaNhom.SetBounds(28, 82, 189, 20);
            this.grpNhanVien.Controls.Add(this.bool_ManHinh_NhanVien_SuaNhom);
            this.bool_ManHinh_NhanVien_XoaNhom.Name = "bool_ManHinh_NhanVien_XoaNhom";
            this.bool_ManHinh_NhanVien_XoaNhom.Text = "Xóa nhóm nhân viên";
            this.bool_ManHinh_NhanVien_XoaNhom.SetBounds(28, 102, 189, 20);
            this.grpNhanVien.Controls.Add(this.bool_ManHinh_NhanVien_XoaNhom);
            this.bool_ManHinh_NhanVien_PhanQuyen.Name = "bool_ManHinh_NhanVien_PhanQuyen";
            this.bool_ManHinh_NhanVien_PhanQuyen.Text = "Phân quyền";
            this.bool_ManHinh_NhanVien_PhanQuyen.SetBounds(28, 122, 189, 20);
            this.grpNhanVien.Controls.Add(this.bool_ManHinh_NhanVien_PhanQuyen);
            this.grpBaoHanh.Name = "grpBaoHanh";
            this.grpBaoHanh.Text = "Bảo hành";
            this.grpBaoHanh.SetBounds(711, 50, 225, 250);
            this.bool_ManHinh_BaoHanh.Name = "bool_ManHinh_BaoHanh";
            this.bool_ManHinh_BaoHanh.Text = "Màn hình bảo hành";
            this.bool_ManHinh_BaoHanh.SetBounds(12, 22, 205, 20);
            this.grpBaoHanh.Controls.Add(this.bool_ManHinh_BaoHanh);
            this.bool_ManHinh_BaoHanh_NhanBaoHanh.Name = "bool_ManHinh_BaoHanh_NhanBaoHanh";
            this.bool_ManHinh_BaoHanh_NhanBaoHanh.Text = "Nhận bảo hành";
            this.bool_ManHinh_BaoHanh_NhanBaoHanh.SetBounds(28, 42, 189, 20);
            this.grpBaoHanh.Controls.Add(this.bool_ManHinh_BaoHanh_NhanBaoHanh);
            this.bool_ManHinh_BaoHanh_CapNhatNhanBaoHanh.Name = "bool_ManHinh_BaoHanh_CapNhatNhanBaoHanh";
            this.bool_ManHinh_BaoHanh_CapNhatNhanBaoHanh.Text = "Sửa phiếu nhận";
            this.bool_ManHinh_BaoHanh_CapNhatNhanBaoHanh.SetBounds(28, 62, 189, 20);
            this.grpBaoHanh.Controls.Add(this.bool_ManHinh_BaoHanh_CapNhatNhanBaoHanh);
            this.bool_ManHinh_BaoHanh_XoaNhanBaoHanh.Name = "bool_ManHinh_BaoHanh_XoaNhanBaoHanh";
            this.bool_ManHinh_BaoHanh_XoaNhanBaoHanh.Text = "Xóa phiếu nhận";
            this.bool_ManHinh_BaoHanh_XoaNhanBaoHanh.SetBounds(28, 82, 189, 20);
            this.grpBaoHanh.Controls.Add(this.bool_ManHinh_BaoHanh_XoaNhanBaoHanh);
            this.bool_ManHinh_BaoHanh_GuiBaoHanh.Name = "bool_ManHinh_BaoHanh_GuiBaoHanh";
            this.bool_ManHinh_BaoHanh_GuiBaoHanh.Text = "Gửi bảo hành";
            this.bool_ManHinh_BaoHanh_GuiBaoHanh.SetBounds(28, 102, 189, 20);
            this.grpBaoHanh.Controls.Add(this.bool_ManHinh_BaoHanh_GuiBaoHanh);
            this.bool_ManHinh_BaoHanh_CapNhatGuiBaoHanh.Name = "bool_ManHinh_BaoHanh_CapNhatGuiBaoHanh";
            this.bool_ManHinh_BaoHanh_CapNhatGuiBaoHanh.Text = "Sửa phiếu gửi";
            this.bool_ManHinh_BaoHanh_CapNhatGuiBaoHanh.SetBounds(28, 122, 189, 20);
            this.grpBaoHanh.Controls.Add(this.bool_ManHinh_BaoHanh_CapNhatGuiBaoHanh);
            this.bool_ManHinh_BaoHanh_XoaGuiBaoHanh.Name = "bool_ManHinh_BaoHanh_XoaGuiBaoHanh";
            this.bool_ManHinh_BaoHanh_XoaGuiBaoHanh.Text = "Xóa phiếu gửi";
            this.bool_ManHinh_BaoHanh_XoaGuiBaoHanh.SetBounds(28, 142, 189, 20);
            this.grpBaoHanh.Controls.Add(this.bool_ManHinh_BaoHanh_XoaGuiBaoHanh);
            this.bool_ManHinh_BaoHanh_TonKho.Name = "bool_ManHinh_BaoHanh_TonKho";
            this.bool_ManHinh_BaoHanh_TonKho.Text = "Kho bảo hành";
            this.bool_ManHinh_BaoHanh_TonKho.SetBounds(28, 162, 189, 20);
            this.grpBaoHanh.Controls.Add(this.bool_ManHinh_BaoHanh_TonKho);
            this.bool_ManHinh_BaoHanh_TonKho_Nhap.Name = "bool_ManHinh_BaoHanh_TonKho_Nhap";
            this.bool_ManHinh_BaoHanh_TonKho_Nhap.Text = "Nhập kho bảo hành";
            this.bool_ManHinh_BaoHanh_TonKho_Nhap.SetBounds(28, 182, 189, 20);
            this.grpBaoHanh.Controls.Add(this.bool_ManHinh_BaoHanh_TonKho_Nhap);
            this.bool_ManHinh_BaoHanh_TonKho_CapNhat.Name = "bool_ManHinh_BaoHanh_TonKho_CapNhat";
            this.bool_ManHinh_BaoHanh_TonKho_CapNhat.Text = "Sửa kho bảo hành";
            this.bool_ManHinh_BaoHanh_TonKho_CapNhat.SetBounds(28, 202, 189, 20);
            this.grpBaoHanh.Controls.Add(this.bool_ManHinh_BaoHanh_TonKho_CapNhat);
            this.bool_ManHinh_BaoHanh_TonKho_Xoa.Name = "bool_ManHinh_BaoHanh_TonKho_Xoa";
            this.bool_ManHinh_BaoHanh_TonKho_Xoa.Text = "Xóa kho bảo hành";
            this.bool_ManHinh_BaoHanh_TonKho_Xoa.SetBounds(28, 222, 189, 20);
            this.grpBaoHanh.Controls.Add(this.bool_ManHinh_BaoHanh_TonKho_Xoa);
            this.grpHeThong.Name = "grpHeThong";
            this.grpHeThong.Text = "Hệ thống";
            this.grpHeThong.SetBounds(711, 308, 225, 110);
            this.bool_ManHinh_NgayLamViec.Name = "bool_ManHinh_NgayLamViec";
            this.bool_ManHinh_NgayLamViec.Text = "Ngày làm việc";
            this.bool_ManHinh_NgayLamViec.SetBounds(12, 22, 205, 20);
            this.grpHeThong.Controls.Add(this.bool_ManHinh_NgayLamViec);
            this.bool_ManHinh_TenPhieuIn.Name = "bool_ManHinh_TenPhieuIn";
            this.bool_ManHinh_TenPhieuIn.Text = "Tên phiếu in";
            this.bool_ManHinh_TenPhieuIn.SetBounds(12, 42, 205, 20);
            this.grpHeThong.Controls.Add(this.bool_ManHinh_TenPhieuIn);
            this.bool_ManHinh_MayChuDuLieu.Name = "bool_ManHinh_MayChuDuLieu";
            this.bool_ManHinh_MayChuDuLieu.Text = "Đường dẫn dữ liệu";
            this.bool_ManHinh_MayChuDuLieu.SetBounds(12, 62, 205, 20);
            this.grpHeThong.Controls.Add(this.bool_ManHinh_MayChuDuLieu);
            this.bool_ManHinh_PhucHoiDuLieu.Name = "bool_ManHinh_PhucHoiDuLieu";
            this.bool_ManHinh_PhucHoiDuLieu.Text = "Phục hồi dữ liệu";
            this.bool_ManHinh_PhucHoiDuLieu.SetBounds(12, 82, 205, 20);
            this.grpHeThong.Controls.Add(this.bool_ManHinh_PhucHoiDuLieu);
            this.btnLuu.Name = "btnLuu";
            this.btnLuu.SetBounds(766, 554, 80, 28);
            this.btnLuu.Text = "Lưu";
            this.btnLuu.Click += new EventHandler(this.btnLuu_Click);
            this.btnHuy.Name = "btnHuy";
            this.btnHuy.SetBounds(852, 554, 80, 28);
            this.btnHuy.Text = "Hủy";
            this.btnHuy.Click += new EventHandler(this.btnHuy_Click);
            this.AcceptButton = this.btnLuu;
            this.CancelButton = this.btnHuy;
            this.ClientSize = new System.Drawing.Size(944, 594);
            this.Controls.Add(this.lblTen);
            this.Controls.Add(this.txtTen);
            this.Controls.Add(this.grpBanHang);
            this.Controls.Add(this.grpThuChi);
            this.Controls.Add(this.grpNhapHang);
            this.Controls.Add(this.grpThongKe);
            this.Controls.Add(this.grpHangHoa);
            this.Controls.Add(this.grpNhanVien);
            this.Controls.Add(this.grpBaoHanh);
            this.Controls.Add(this.grpHeThong);
            this.Controls.Add(this.btnLuu);
            this.Controls.Add(this.btnHuy);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NhomNhanVien";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nhóm nhân viên";
            this.Load += new EventHandler(this.NhomNhanVien_Load);
            this.ResumeLayout(false);
        }
    }
}
