using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
    // The session, the saved settings and the group permissions that every screen reads.
    public partial class Form1
    {
        public static string str_DuongDanDuLieu = DuongDanDuLieu.DuongDanDaLuu(Path.Combine(Application.StartupPath, "vidu.mdb"));

        public static string static_loai_user;
        public static string static_str_ten_user;
        public static string static_str_user;
        public static string static_str_user_nhom;
        public static bool bool_BaoCao_ChiTietHoaDon;
        public static bool bool_BaoCao_ChiTietHoaDon_NhapHang;
        public static bool bool_CauHinhInHoaDon_InTrucTienRaGiay;
        public static bool bool_CauHinhInHoaDon_InTrucTienRaGiay_NhapHang;
        public static bool bool_CheDoBaohanh;
        public static bool bool_ChietKhau_BanHang;
        public static bool bool_ChietKhau_NhapHang;
        public static bool bool_ChinhSuaNgayLamViec;
        public static bool bool_InCongNo_GhiChu;
        public static bool bool_KhuyenMai_BanHang;
        public static bool bool_KhuyenMai_NhapHang;
        public static bool bool_KiemTraSoLuongTrongKho;
        public static bool bool_ManHinh_BanHang;
        public static bool bool_ManHinh_BanHang_BanHang;
        public static bool bool_ManHinh_BanHang_BaoCao;
        public static bool bool_ManHinh_BanHang_CapNhatCongNo;
        public static bool bool_ManHinh_BanHang_CapNhatDonHang;
        public static bool bool_ManHinh_BanHang_CongNo;
        public static bool bool_ManHinh_BanHang_KhachHang;
        public static bool bool_ManHinh_BanHang_KhachHang_Export;
        public static bool bool_ManHinh_BanHang_KhachHang_Import;
        public static bool bool_ManHinh_BanHang_KhachHang_Sua;
        public static bool bool_ManHinh_BanHang_KhachHang_SuaNhom;
        public static bool bool_ManHinh_BanHang_KhachHang_Them;
        public static bool bool_ManHinh_BanHang_KhachHang_ThemNhom;
        public static bool bool_ManHinh_BanHang_KhachHang_Xoa;
        public static bool bool_ManHinh_BanHang_KhachHang_XoaNhom;
        public static bool bool_ManHinh_BanHang_XoaDonHang;
        public static bool bool_ManHinh_BaoHanh;
        public static bool bool_ManHinh_BaoHanh_CapNhatGuiBaoHanh;
        public static bool bool_ManHinh_BaoHanh_CapNhatNhanBaoHanh;
        public static bool bool_ManHinh_BaoHanh_GuiBaoHanh;
        public static bool bool_ManHinh_BaoHanh_NhanBaoHanh;
        public static bool bool_ManHinh_BaoHanh_TonKho;
        public static bool bool_ManHinh_BaoHanh_TonKho_CapNhat;
        public static bool bool_ManHinh_BaoHanh_TonKho_Nhap;
        public static bool bool_ManHinh_BaoHanh_TonKho_Xoa;
        public static bool bool_ManHinh_BaoHanh_XoaGuiBaoHanh;
        public static bool bool_ManHinh_BaoHanh_XoaNhanBaoHanh;
        public static bool bool_ManHinh_HangHoa;
        public static bool bool_ManHinh_HangHoa_Export;
        public static bool bool_ManHinh_HangHoa_HangHoa;
        public static bool bool_ManHinh_HangHoa_HienThiGiaMua;
        public static bool bool_ManHinh_HangHoa_Import;
        public static bool bool_ManHinh_HangHoa_SuaHangHoa;
        public static bool bool_ManHinh_HangHoa_SuaNhom;
        public static bool bool_ManHinh_HangHoa_ThemHangHoa;
        public static bool bool_ManHinh_HangHoa_ThemNhom;
        public static bool bool_ManHinh_HangHoa_TonKho;
        public static bool bool_ManHinh_HangHoa_XoaHangHoa;
        public static bool bool_ManHinh_HangHoa_XoaNhom;
        public static bool bool_ManHinh_MayChuDuLieu;
        public static bool bool_ManHinh_NgayLamViec;
        public static bool bool_ManHinh_NhanVien;
        public static bool bool_ManHinh_NhanVien_NhanVien;
        public static bool bool_ManHinh_NhanVien_PhanQuyen;
        public static bool bool_ManHinh_NhanVien_SuaNhom;
        public static bool bool_ManHinh_NhanVien_ThemNhom;
        public static bool bool_ManHinh_NhanVien_XoaNhom;
        public static bool bool_ManHinh_NhapHang;
        public static bool bool_ManHinh_NhapHang_BaoCao;
        public static bool bool_ManHinh_NhapHang_CapNhatCongNo;
        public static bool bool_ManHinh_NhapHang_CapNhatDonHang;
        public static bool bool_ManHinh_NhapHang_CongNo;
        public static bool bool_ManHinh_NhapHang_KhachHang;
        public static bool bool_ManHinh_NhapHang_KhachHang_Export;
        public static bool bool_ManHinh_NhapHang_KhachHang_Import;
        public static bool bool_ManHinh_NhapHang_KhachHang_SuaNhom;
        public static bool bool_ManHinh_NhapHang_KhachHang_Them;
        public static bool bool_ManHinh_NhapHang_KhachHang_ThemNhom;
        public static bool bool_ManHinh_NhapHang_KhachHang_XoaNhom;
        public static bool bool_ManHinh_NhapHang_NhapHang;
        public static bool bool_ManHinh_NhapHang_TraHang;
        public static bool bool_ManHinh_NhapHang_XoaDonHang;
        public static bool bool_ManHinh_PhucHoiDuLieu;
        public static bool bool_ManHinh_TenPhieuIn;
        public static bool bool_ManHinh_ThongKe;
        public static bool bool_ManHinh_ThongKe_DoanhSo;
        public static bool bool_ManHinh_ThongKe_DoanhThu;
        public static bool bool_ManHinh_ThongKe_LoiNhuan;
        public static bool bool_ManHinh_ThuChi;
        public static bool bool_ManHinh_ThuChi_SuaThuChi;
        public static bool bool_ManHinh_ThuChi_ThemThuChi;
        public static bool bool_ManHinh_ThuChi_ThuChi;
        public static bool bool_ManHinh_ThuChi_XoaThuChi;
        public static bool bool_NhanVienBanHang;
        public static bool bool_SaoLuu_BanHangPro;
        public static bool bool_TenNhanVienPhieuIn;
        public static bool bool_chinhsuadongia;
        public static bool bool_chinhsuadongia_NhapHang;
        public static bool bool_luusoluong;
        public static bool bool_luusoluong_NhapHang;
        public static bool bool_ok;
        public static int int_BanHang_SoTo;
        public static int int_BaoGiaFull_SapXepTheo;
        public static int int_CauHinhInHoaDon_LoaiMayIn;
        public static int int_CauHinhInHoaDon_LoaiMayIn_NhapHang;
        public static int int_LoaiKhachHang;
        public static int int_NhapHang_SoTo;
        public static string sta_str_MaKH_BanHang;
        public static string sta_str_MaKH_NhapHang;
        public static string static_BaoCaoBanHang;
        public static string static_BaoCaoChiTiet;
        public static string static_BaoCaoDoanhSoHangHoa;
        public static string static_BaoCaoDoanhSoKhachHang;
        public static string static_BaoCaoDoanhSoNhanVien;
        public static string static_BaoCaoDoanhThu;
        public static string static_BaoCaoLoiNhuan;
        public static string static_BaoCaoLoiNhuanHangHoa;
        public static string static_BaoCaoLoiNhuanKhachHang;
        public static string static_BaoCaoLoiNhuanNhanVien;
        public static string static_BaoCaoNhapHang;
        public static string static_DiaChiCongTy;
        public static string static_DienThoaiCongTy;
        public static string static_LogoCongTy;
        public static string static_NhieuDonHang;
        public static string static_NoiDung_BanHang;
        public static string static_NoiDung_BaoHanh;
        public static string static_PhieuBaoGia;
        public static string static_PhieuBaoNo;
        public static string static_PhieuChi;
        public static string static_PhieuGuiBaoHanh;
        public static string static_PhieuNhanBaoHanh;
        public static string static_PhieuNhapHang;
        public static string static_PhieuNo;
        public static string static_PhieuThu;
        public static string static_PhieuTraBaoHanh;
        public static string static_PhieuXuatHang;
        public static string static_Str_MKH;
        public static string static_TenCongTy;
        public static string static_TieuDe_BanHang;
        public static string static_TieuDe_BaoHanh;
        public static string static_WebsiteCongTy;
        public static int static_int_giamacdinh;
        public static string str_BaoCaoTuXa;
        public static string str_DoiMoiBaoHanh;
        public static string str_DuongDanBackUp;
        public static string str_Gia_SuaChuaBaoHanh;
        public static string str_ManHinhDoiMoiBaoHanh;
        public static string str_NgayLamViec;
        public static string str_quanlybanhang = "0";

		public static int int_NhapHang_BaoCao_CuMoi;

		public static bool bool_ManHinh_NhapHang_KhachHang_Sua;

		public static bool bool_ManHinh_NhapHang_KhachHang_Xoa;

		public static bool bool_refresh;

        public static int int_GiaoDienBaoHanh;
        public static string NgayHetHan = "";
        public static string Str_KiemTraSoLuongTonKho = "";
        public static bool bool_BanHang_KhacHang_Email;
        public static bool bool_BanHang_KhacHang_Fax;
        public static bool bool_BanHang_KhacHang_GhiChu;
        public static bool bool_BanHang_KhacHang_MaSoThue;
        public static bool bool_BanHang_KhacHang_NganHang;
        public static bool bool_BanHang_KhacHang_SoTaiKhoan;
        public static bool bool_BaoCao_DonViTinh;
        public static bool bool_BaoCao_DonViTinh_NhapHang;
        public static bool bool_BaoCao_GhiChu;
        public static bool bool_BaoCao_GhiChu_NhapHang;
        public static bool bool_BaoCao_KhuyenMai;
        public static bool bool_BaoCao_KhuyenMai_NhapHang;
        public static bool bool_BaoCao_MaNhanVien;
        public static bool bool_BaoCao_MaNhanVien_NhapHang;
        public static bool bool_BaoCao_SoChungTu;
        public static bool bool_BaoCao_SoChungTu_NhapHang;
        public static bool bool_BaoHanh_TonKho_GhiChu;
        public static bool bool_BaoHanh_TonKho_MaNhanVien;
        public static bool bool_BaoHanh_TonKho_SoChungTu;
        public static bool bool_GuiBaoHanh_GhiChu;
        public static bool bool_GuiBaoHanh_MaNhanVien;
        public static bool bool_GuiBaoHanh_MoTaLoi;
        public static bool bool_GuiBaoHanh_NgayTra;
        public static bool bool_GuiBaoHanh_PhuKien;
        public static bool bool_GuiBaoHanh_SoChungTu;
        public static bool bool_GuiBaoHanh_SoSeri;
        public static bool bool_GuiBaoHanh_TraHang;
        public static bool bool_HangHoa_DonViTinh;
        public static bool bool_HangHoa_GhiChu;
        public static bool bool_HangHoa_GiaBan1;
        public static bool bool_HangHoa_GiaBan2;
        public static bool bool_HangHoa_GiaBan3;
        public static bool bool_HangHoa_GiaMuaVao;
        public static bool bool_HangHoa_MoTa;
        public static bool bool_ManHinhThanhToan_BanHang;
        public static bool bool_ManHinhThanhToan_NhapHang;
        public static bool bool_NhanBaoHanh_BaoHanh_Moi;
        public static bool bool_NhanBaoHanh_CauHinh;
        public static bool bool_NhanBaoHanh_ChiPhi_Moi;
        public static bool bool_NhanBaoHanh_GhiChu;
        public static bool bool_NhanBaoHanh_GhiChu_Moi;
        public static bool bool_NhanBaoHanh_GiaSuaChua;
        public static bool bool_NhanBaoHanh_LoiLucNhan_Moi;
        public static bool bool_NhanBaoHanh_MaNhanVien;
        public static bool bool_NhanBaoHanh_MaNhanVien_Moi;
        public static bool bool_NhanBaoHanh_MoTaLoi;
        public static bool bool_NhanBaoHanh_NgayHenTra;
        public static bool bool_NhanBaoHanh_NgayHenTra_Moi;
        public static bool bool_NhanBaoHanh_NgayMua;
        public static bool bool_NhanBaoHanh_NgayMua_Moi;
        public static bool bool_NhanBaoHanh_NgayTra;
        public static bool bool_NhanBaoHanh_NgayTra_Moi;
        public static bool bool_NhanBaoHanh_PhuKien;
        public static bool bool_NhanBaoHanh_PhuKien_Moi;
        public static bool bool_NhanBaoHanh_SoChungTu;
        public static bool bool_NhanBaoHanh_SoChungTu_Moi;
        public static bool bool_NhanBaoHanh_SoSeri;
        public static bool bool_NhanBaoHanh_SoSeri_Moi;
        public static bool bool_NhanBaoHanh_TraHang;
        public static bool bool_NhanBaoHanh_TraHang_Moi;
        public static bool bool_NhapHang_KhacHang_Email;
        public static bool bool_NhapHang_KhacHang_Fax;
        public static bool bool_NhapHang_KhacHang_GhiChu;
        public static bool bool_NhapHang_KhacHang_MaSoThue;
        public static bool bool_NhapHang_KhacHang_NganHang;
        public static bool bool_NhapHang_KhacHang_SoTaiKhoan;
        public static bool bool_NhomSanPham_NhapHang;
        public static bool bool_NhomThucDon_BanHang;
        public static bool bool_maychu = true;
        public static bool bool_refresh_ChiTietHoaDon = true;
        public static bool bool_refresh_DonViTinh;
        public static bool bool_refresh_DonViTinh_NhapHang;
        public static bool bool_refresh_GhiChu;
        public static bool bool_refresh_GhiChu_NhapHang;
        public static bool bool_refresh_KhuyenMai;
        public static bool bool_refresh_KhuyenMai_NhapHang;
        public static bool bool_refresh_MaNhanVien;
        public static bool bool_refresh_MaNhanVien_NhapHang;
        public static bool bool_refresh_SoChungTu;
        public static bool bool_refresh_SoChungTu_NhapHang;
        public static int int_BanHang_BaoCao_CuMoi;
        public static int int_BanHang_CongNo_CuMoi;
        public static int int_BanQuyen;
        public static int int_MayChuDuLieu;
        public static int int_NhapHang_CongNo_CuMoi;
        public static int int_max_splitContainer1;
        public static int int_max_splitContainer2;
        public static int int_max_splitContainer4;
        public static int int_max_splitContainer5;
        public static int int_max_splitContainer7;
        public static int int_max_splitContainer8;
        public static string loc_dinhdangngaythangnam = "dd/MM/yyyy";
        public static string loc_dinhdangngaythangnamVIET = "dd/MM/yyyy";
        public static string static_color_giaodien = "";
        public static string static_str_MaDangKi = "";
        public static string static_str_mauday = "Tất cả";
        public static string static_str_quanlybanhang = "Bạn không có quyền sử dụng chức năng này!";
        public static string str_TienThanhToan_BanHang = "";
        public static string str_error = "Đóng";
        public static string str_quanlybanhangTEN = "";
    
        // The settings row (table CauHinh) and the slip-title row (table TenPhieuIn): each column holds
        // the static of the same name.
        private static readonly string[] CauHinh_Cot =
        {
            "bool_BaoCao_MaNhanVien", "bool_BaoCao_SoChungTu", "bool_BaoCao_DonViTinh", "bool_BaoCao_KhuyenMai",
            "bool_BaoCao_GhiChu", "bool_BaoCao_MaNhanVien_NhapHang", "bool_BaoCao_SoChungTu_NhapHang",
            "bool_BaoCao_DonViTinh_NhapHang", "bool_BaoCao_KhuyenMai_NhapHang", "bool_BaoCao_GhiChu_NhapHang",
            "bool_refresh_MaNhanVien", "bool_refresh_SoChungTu", "bool_refresh_DonViTinh", "bool_refresh_KhuyenMai",
            "bool_refresh_GhiChu", "bool_refresh_MaNhanVien_NhapHang", "bool_refresh_SoChungTu_NhapHang",
            "bool_refresh_DonViTinh_NhapHang", "bool_refresh_KhuyenMai_NhapHang", "bool_refresh_GhiChu_NhapHang",
            "bool_BanHang_KhacHang_Email", "bool_BanHang_KhacHang_MaSoThue", "bool_BanHang_KhacHang_SoTaiKhoan",
            "bool_BanHang_KhacHang_NganHang", "bool_BanHang_KhacHang_Fax", "bool_BanHang_KhacHang_GhiChu",
            "bool_NhapHang_KhacHang_Email", "bool_NhapHang_KhacHang_MaSoThue", "bool_NhapHang_KhacHang_SoTaiKhoan",
            "bool_NhapHang_KhacHang_NganHang", "bool_NhapHang_KhacHang_Fax", "bool_NhapHang_KhacHang_GhiChu",
            "bool_BaoHanh_TonKho_MaNhanVien", "bool_BaoHanh_TonKho_SoChungTu", "bool_BaoHanh_TonKho_GhiChu",
            "bool_GuiBaoHanh_MaNhanVien", "bool_GuiBaoHanh_SoChungTu", "bool_GuiBaoHanh_SoSeri",
            "bool_GuiBaoHanh_MoTaLoi", "bool_GuiBaoHanh_PhuKien", "bool_GuiBaoHanh_NgayTra", "bool_GuiBaoHanh_GhiChu",
            "bool_GuiBaoHanh_TraHang", "bool_NhanBaoHanh_MaNhanVien", "bool_NhanBaoHanh_SoChungTu",
            "bool_NhanBaoHanh_SoSeri", "bool_NhanBaoHanh_MoTaLoi", "bool_NhanBaoHanh_GiaSuaChua",
            "bool_NhanBaoHanh_NgayMua", "bool_NhanBaoHanh_PhuKien", "bool_NhanBaoHanh_NgayHenTra",
            "bool_NhanBaoHanh_NgayTra", "bool_NhanBaoHanh_GhiChu", "bool_NhanBaoHanh_TraHang",
            "bool_NhanBaoHanh_MaNhanVien_Moi", "bool_NhanBaoHanh_SoChungTu_Moi", "bool_NhanBaoHanh_SoSeri_Moi",
            "bool_NhanBaoHanh_CauHinh", "bool_NhanBaoHanh_LoiLucNhan_Moi", "bool_NhanBaoHanh_PhuKien_Moi",
            "bool_NhanBaoHanh_ChiPhi_Moi", "bool_NhanBaoHanh_BaoHanh_Moi", "bool_NhanBaoHanh_GhiChu_Moi",
            "bool_NhanBaoHanh_NgayMua_Moi", "bool_NhanBaoHanh_NgayHenTra_Moi", "bool_NhanBaoHanh_NgayTra_Moi",
            "bool_NhanBaoHanh_TraHang_Moi", "bool_HangHoa_DonViTinh", "bool_HangHoa_GiaMuaVao", "bool_HangHoa_GiaBan1",
            "bool_HangHoa_GiaBan2", "bool_HangHoa_GiaBan3", "bool_HangHoa_GhiChu", "bool_HangHoa_MoTa",
            "bool_ChietKhau_BanHang", "bool_ChietKhau_NhapHang", "bool_KhuyenMai_BanHang", "bool_KhuyenMai_NhapHang",
            "bool_luusoluong", "bool_luusoluong_NhapHang", "bool_chinhsuadongia", "bool_chinhsuadongia_NhapHang",
            "bool_CauHinhInHoaDon_InTrucTienRaGiay", "bool_CauHinhInHoaDon_InTrucTienRaGiay_NhapHang",
            "int_CauHinhInHoaDon_LoaiMayIn", "int_CauHinhInHoaDon_LoaiMayIn_NhapHang", "bool_NhomThucDon_BanHang",
            "bool_NhomSanPham_NhapHang", "bool_ManHinhThanhToan_BanHang", "bool_ManHinhThanhToan_NhapHang",
            "int_BanHang_SoTo", "int_NhapHang_SoTo", "int_BanHang_BaoCao_CuMoi", "int_BanHang_CongNo_CuMoi",
            "int_NhapHang_BaoCao_CuMoi", "int_NhapHang_CongNo_CuMoi", "int_LoaiKhachHang", "bool_SaoLuu_BanHangPro",
            "bool_BaoCao_ChiTietHoaDon", "bool_BaoCao_ChiTietHoaDon_NhapHang", "bool_KiemTraSoLuongTrongKho",
            "bool_InCongNo_GhiChu", "bool_ChinhSuaNgayLamViec", "int_BaoGiaFull_SapXepTheo", "str_BaoCaoTuXa",
            "str_DoiMoiBaoHanh", "str_ManHinhDoiMoiBaoHanh", "str_Gia_SuaChuaBaoHanh", "str_NgayLamViec"
        };

        private static readonly string[] TenPhieuIn_Cot =
        {
            "static_PhieuXuatHang", "static_PhieuNhapHang", "static_PhieuBaoNo", "static_PhieuNo", "static_PhieuThu",
            "static_PhieuChi", "static_NhieuDonHang", "static_PhieuBaoGia", "static_BaoCaoChiTiet",
            "static_BaoCaoBanHang", "static_BaoCaoNhapHang", "static_BaoCaoDoanhThu", "static_BaoCaoDoanhSoKhachHang",
            "static_BaoCaoDoanhSoHangHoa", "static_BaoCaoDoanhSoNhanVien", "static_BaoCaoLoiNhuan",
            "static_BaoCaoLoiNhuanKhachHang", "static_BaoCaoLoiNhuanHangHoa", "static_BaoCaoLoiNhuanNhanVien",
            "static_PhieuNhanBaoHanh", "static_PhieuTraBaoHanh", "static_PhieuGuiBaoHanh", "static_TieuDe_BanHang",
            "static_NoiDung_BanHang", "static_TieuDe_BaoHanh", "static_NoiDung_BaoHanh", "bool_NhanVienBanHang",
            "bool_TenNhanVienPhieuIn", "bool_CheDoBaohanh", "int_GiaoDienBaoHanh", "Str_KiemTraSoLuongTonKho"
        };

        // The UPDATE that saves the settings to their row.
        public static string Update_CauHinh()
        {
            return UpdateRow("CauHinh", CauHinh_Cot);
        }

        // The UPDATE that saves the slip titles to their row.
        public static string Update_TenPhieuIn()
        {
            return UpdateRow("TenPhieuIn", TenPhieuIn_Cot);
        }

        private static string UpdateRow(string table, string[] columns)
        {
            return "UPDATE " + table + " SET " + string.Join(", ", columns.Select(c => c + " = " + SqlValue(typeof(Form1).GetField(c).GetValue(null))));
        }

        private static string SqlValue(object value)
        {
            if (value is bool)
            {
                return (bool)value ? "1" : "0";
            }
            return value is int ? value.ToString() : "'" + (value ?? "").ToString().Replace("'", "''") + "'";
        }

        // Loads the settings row, the slip-title row and the company row into the statics of the same names.
        public static void Load_CauHinh()
        {
            OleDbDataAccessBase data = new OleDbDataAccessBase();
            foreach (string table in new[] { "CauHinh", "TenPhieuIn", "ThongTinCongTy" })
            {
                DataTable row = data.ExecuteQuery("SELECT * FROM " + table);
                if (row == null || row.Rows.Count == 0)
                {
                    continue;
                }
                foreach (DataColumn column in row.Columns)
                {
                    FieldInfo field = typeof(Form1).GetField(column.ColumnName);
                    object value = row.Rows[0][column];
                    if (field.FieldType == typeof(bool))
                    {
                        field.SetValue(null, Convert.ToInt64(value) == 1);
                    }
                    else if (field.FieldType == typeof(int))
                    {
                        field.SetValue(null, Convert.ToInt32(value));
                    }
                    else
                    {
                        field.SetValue(null, value.ToString());
                    }
                }
            }
        }
    }
}
