-- The data file's schema and the rows a first start needs. The build creates bin/.../vidu.mdb (a SQLite
-- file) from this text when that file is missing. Dates are stored as 'yyyy-MM-dd HH:mm:ss' text.

-- Staff groups: each bool_ManHinh_* column is the Form1 permission of the same name (1 = allowed).
CREATE TABLE group_users (
    name TEXT PRIMARY KEY,
    bool_ManHinh_BanHang INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BanHang_BanHang INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BanHang_BaoCao INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BanHang_CapNhatCongNo INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BanHang_CapNhatDonHang INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BanHang_CongNo INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BanHang_KhachHang INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BanHang_KhachHang_Export INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BanHang_KhachHang_Import INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BanHang_KhachHang_Sua INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BanHang_KhachHang_SuaNhom INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BanHang_KhachHang_Them INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BanHang_KhachHang_ThemNhom INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BanHang_KhachHang_Xoa INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BanHang_KhachHang_XoaNhom INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BanHang_XoaDonHang INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BaoHanh INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BaoHanh_CapNhatGuiBaoHanh INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BaoHanh_CapNhatNhanBaoHanh INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BaoHanh_GuiBaoHanh INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BaoHanh_NhanBaoHanh INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BaoHanh_TonKho INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BaoHanh_TonKho_CapNhat INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BaoHanh_TonKho_Nhap INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BaoHanh_TonKho_Xoa INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BaoHanh_XoaGuiBaoHanh INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_BaoHanh_XoaNhanBaoHanh INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_HangHoa INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_HangHoa_Export INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_HangHoa_HangHoa INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_HangHoa_HienThiGiaMua INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_HangHoa_Import INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_HangHoa_SuaHangHoa INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_HangHoa_SuaNhom INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_HangHoa_ThemHangHoa INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_HangHoa_ThemNhom INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_HangHoa_TonKho INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_HangHoa_XoaHangHoa INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_HangHoa_XoaNhom INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_MayChuDuLieu INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NgayLamViec INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhanVien INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhanVien_NhanVien INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhanVien_PhanQuyen INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhanVien_SuaNhom INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhanVien_ThemNhom INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhanVien_XoaNhom INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhapHang INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhapHang_BaoCao INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhapHang_CapNhatCongNo INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhapHang_CapNhatDonHang INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhapHang_CongNo INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhapHang_KhachHang INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhapHang_KhachHang_Export INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhapHang_KhachHang_Import INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhapHang_KhachHang_Sua INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhapHang_KhachHang_SuaNhom INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhapHang_KhachHang_Them INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhapHang_KhachHang_ThemNhom INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhapHang_KhachHang_Xoa INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhapHang_KhachHang_XoaNhom INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhapHang_NhapHang INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhapHang_TraHang INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_NhapHang_XoaDonHang INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_PhucHoiDuLieu INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_TenPhieuIn INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_ThongKe INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_ThongKe_DoanhSo INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_ThongKe_DoanhThu INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_ThongKe_LoiNhuan INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_ThuChi INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_ThuChi_SuaThuChi INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_ThuChi_ThemThuChi INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_ThuChi_ThuChi INTEGER NOT NULL DEFAULT 0,
    bool_ManHinh_ThuChi_XoaThuChi INTEGER NOT NULL DEFAULT 0
);

-- Users: id is the login name; the list columns come first (Form1 ReloadAllLists2 reads them by position:
-- 0 id, 1 name, 2..6 shown in the staff list, 7 group); loai_user '0' is an administrator account.
CREATE TABLE users (
    id TEXT PRIMARY KEY,
    name TEXT NOT NULL DEFAULT '',
    DienThoai TEXT NOT NULL DEFAULT '',
    Email TEXT NOT NULL DEFAULT '',
    DiaChi TEXT NOT NULL DEFAULT '',
    NgayTao TEXT NOT NULL DEFAULT '',
    GhiChu TEXT NOT NULL DEFAULT '',
    group_users TEXT NOT NULL DEFAULT '',
    password TEXT NOT NULL DEFAULT '',
    loai_user TEXT NOT NULL DEFAULT '1',
    DuongDan_Backup TEXT NOT NULL DEFAULT ''
);

-- The settings row: each column holds the Form1 static of the same name (Form1.Load_CauHinh, Update_CauHinh).
CREATE TABLE CauHinh (
    bool_BaoCao_MaNhanVien INTEGER NOT NULL DEFAULT 1,
    bool_BaoCao_SoChungTu INTEGER NOT NULL DEFAULT 1,
    bool_BaoCao_DonViTinh INTEGER NOT NULL DEFAULT 1,
    bool_BaoCao_KhuyenMai INTEGER NOT NULL DEFAULT 1,
    bool_BaoCao_GhiChu INTEGER NOT NULL DEFAULT 1,
    bool_BaoCao_MaNhanVien_NhapHang INTEGER NOT NULL DEFAULT 1,
    bool_BaoCao_SoChungTu_NhapHang INTEGER NOT NULL DEFAULT 1,
    bool_BaoCao_DonViTinh_NhapHang INTEGER NOT NULL DEFAULT 1,
    bool_BaoCao_KhuyenMai_NhapHang INTEGER NOT NULL DEFAULT 1,
    bool_BaoCao_GhiChu_NhapHang INTEGER NOT NULL DEFAULT 1,
    bool_refresh_MaNhanVien INTEGER NOT NULL DEFAULT 1,
    bool_refresh_SoChungTu INTEGER NOT NULL DEFAULT 1,
    bool_refresh_DonViTinh INTEGER NOT NULL DEFAULT 1,
    bool_refresh_KhuyenMai INTEGER NOT NULL DEFAULT 1,
    bool_refresh_GhiChu INTEGER NOT NULL DEFAULT 1,
    bool_refresh_MaNhanVien_NhapHang INTEGER NOT NULL DEFAULT 1,
    bool_refresh_SoChungTu_NhapHang INTEGER NOT NULL DEFAULT 1,
    bool_refresh_DonViTinh_NhapHang INTEGER NOT NULL DEFAULT 1,
    bool_refresh_KhuyenMai_NhapHang INTEGER NOT NULL DEFAULT 1,
    bool_refresh_GhiChu_NhapHang INTEGER NOT NULL DEFAULT 1,
    bool_BanHang_KhacHang_Email INTEGER NOT NULL DEFAULT 1,
    bool_BanHang_KhacHang_MaSoThue INTEGER NOT NULL DEFAULT 1,
    bool_BanHang_KhacHang_SoTaiKhoan INTEGER NOT NULL DEFAULT 1,
    bool_BanHang_KhacHang_NganHang INTEGER NOT NULL DEFAULT 1,
    bool_BanHang_KhacHang_Fax INTEGER NOT NULL DEFAULT 1,
    bool_BanHang_KhacHang_GhiChu INTEGER NOT NULL DEFAULT 1,
    bool_NhapHang_KhacHang_Email INTEGER NOT NULL DEFAULT 1,
    bool_NhapHang_KhacHang_MaSoThue INTEGER NOT NULL DEFAULT 1,
    bool_NhapHang_KhacHang_SoTaiKhoan INTEGER NOT NULL DEFAULT 1,
    bool_NhapHang_KhacHang_NganHang INTEGER NOT NULL DEFAULT 1,
    bool_NhapHang_KhacHang_Fax INTEGER NOT NULL DEFAULT 1,
    bool_NhapHang_KhacHang_GhiChu INTEGER NOT NULL DEFAULT 1,
    bool_BaoHanh_TonKho_MaNhanVien INTEGER NOT NULL DEFAULT 1,
    bool_BaoHanh_TonKho_SoChungTu INTEGER NOT NULL DEFAULT 1,
    bool_BaoHanh_TonKho_GhiChu INTEGER NOT NULL DEFAULT 1,
    bool_GuiBaoHanh_MaNhanVien INTEGER NOT NULL DEFAULT 1,
    bool_GuiBaoHanh_SoChungTu INTEGER NOT NULL DEFAULT 1,
    bool_GuiBaoHanh_SoSeri INTEGER NOT NULL DEFAULT 1,
    bool_GuiBaoHanh_MoTaLoi INTEGER NOT NULL DEFAULT 1,
    bool_GuiBaoHanh_PhuKien INTEGER NOT NULL DEFAULT 1,
    bool_GuiBaoHanh_NgayTra INTEGER NOT NULL DEFAULT 1,
    bool_GuiBaoHanh_GhiChu INTEGER NOT NULL DEFAULT 1,
    bool_GuiBaoHanh_TraHang INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_MaNhanVien INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_SoChungTu INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_SoSeri INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_MoTaLoi INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_GiaSuaChua INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_NgayMua INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_PhuKien INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_NgayHenTra INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_NgayTra INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_GhiChu INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_TraHang INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_MaNhanVien_Moi INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_SoChungTu_Moi INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_SoSeri_Moi INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_CauHinh INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_LoiLucNhan_Moi INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_PhuKien_Moi INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_ChiPhi_Moi INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_BaoHanh_Moi INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_GhiChu_Moi INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_NgayMua_Moi INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_NgayHenTra_Moi INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_NgayTra_Moi INTEGER NOT NULL DEFAULT 1,
    bool_NhanBaoHanh_TraHang_Moi INTEGER NOT NULL DEFAULT 1,
    bool_HangHoa_DonViTinh INTEGER NOT NULL DEFAULT 1,
    bool_HangHoa_GiaMuaVao INTEGER NOT NULL DEFAULT 1,
    bool_HangHoa_GiaBan1 INTEGER NOT NULL DEFAULT 1,
    bool_HangHoa_GiaBan2 INTEGER NOT NULL DEFAULT 1,
    bool_HangHoa_GiaBan3 INTEGER NOT NULL DEFAULT 1,
    bool_HangHoa_GhiChu INTEGER NOT NULL DEFAULT 1,
    bool_HangHoa_MoTa INTEGER NOT NULL DEFAULT 1,
    bool_ChietKhau_BanHang INTEGER NOT NULL DEFAULT 0,
    bool_ChietKhau_NhapHang INTEGER NOT NULL DEFAULT 0,
    bool_KhuyenMai_BanHang INTEGER NOT NULL DEFAULT 0,
    bool_KhuyenMai_NhapHang INTEGER NOT NULL DEFAULT 0,
    bool_luusoluong INTEGER NOT NULL DEFAULT 0,
    bool_luusoluong_NhapHang INTEGER NOT NULL DEFAULT 0,
    bool_chinhsuadongia INTEGER NOT NULL DEFAULT 0,
    bool_chinhsuadongia_NhapHang INTEGER NOT NULL DEFAULT 0,
    bool_CauHinhInHoaDon_InTrucTienRaGiay INTEGER NOT NULL DEFAULT 0,
    bool_CauHinhInHoaDon_InTrucTienRaGiay_NhapHang INTEGER NOT NULL DEFAULT 0,
    int_CauHinhInHoaDon_LoaiMayIn INTEGER NOT NULL DEFAULT 0,
    int_CauHinhInHoaDon_LoaiMayIn_NhapHang INTEGER NOT NULL DEFAULT 0,
    bool_NhomThucDon_BanHang INTEGER NOT NULL DEFAULT 0,
    bool_NhomSanPham_NhapHang INTEGER NOT NULL DEFAULT 0,
    bool_ManHinhThanhToan_BanHang INTEGER NOT NULL DEFAULT 0,
    bool_ManHinhThanhToan_NhapHang INTEGER NOT NULL DEFAULT 0,
    int_BanHang_SoTo INTEGER NOT NULL DEFAULT 0,
    int_NhapHang_SoTo INTEGER NOT NULL DEFAULT 0,
    int_BanHang_BaoCao_CuMoi INTEGER NOT NULL DEFAULT 0,
    int_BanHang_CongNo_CuMoi INTEGER NOT NULL DEFAULT 0,
    int_NhapHang_BaoCao_CuMoi INTEGER NOT NULL DEFAULT 0,
    int_NhapHang_CongNo_CuMoi INTEGER NOT NULL DEFAULT 0,
    int_LoaiKhachHang INTEGER NOT NULL DEFAULT 0,
    bool_SaoLuu_BanHangPro INTEGER NOT NULL DEFAULT 0,
    bool_BaoCao_ChiTietHoaDon INTEGER NOT NULL DEFAULT 0,
    bool_BaoCao_ChiTietHoaDon_NhapHang INTEGER NOT NULL DEFAULT 0,
    bool_KiemTraSoLuongTrongKho INTEGER NOT NULL DEFAULT 0,
    bool_InCongNo_GhiChu INTEGER NOT NULL DEFAULT 0,
    bool_ChinhSuaNgayLamViec INTEGER NOT NULL DEFAULT 0,
    int_BaoGiaFull_SapXepTheo INTEGER NOT NULL DEFAULT 0,
    str_BaoCaoTuXa TEXT NOT NULL DEFAULT '',
    str_DoiMoiBaoHanh TEXT NOT NULL DEFAULT '',
    str_ManHinhDoiMoiBaoHanh TEXT NOT NULL DEFAULT '',
    str_Gia_SuaChuaBaoHanh TEXT NOT NULL DEFAULT '',
    str_NgayLamViec TEXT NOT NULL DEFAULT ''
);
INSERT INTO CauHinh DEFAULT VALUES;

-- The printed-slip titles and print options row (Form1.Load_CauHinh, Update_TenPhieuIn).
CREATE TABLE TenPhieuIn (
    static_PhieuXuatHang TEXT NOT NULL DEFAULT 'PHIẾU XUẤT HÀNG',
    static_PhieuNhapHang TEXT NOT NULL DEFAULT 'PHIẾU NHẬP HÀNG',
    static_PhieuBaoNo TEXT NOT NULL DEFAULT 'PHIẾU BÁO NỢ',
    static_PhieuNo TEXT NOT NULL DEFAULT 'PHIẾU NỢ',
    static_PhieuThu TEXT NOT NULL DEFAULT 'PHIẾU THU',
    static_PhieuChi TEXT NOT NULL DEFAULT 'PHIẾU CHI',
    static_NhieuDonHang TEXT NOT NULL DEFAULT 'DANH SÁCH ĐƠN HÀNG',
    static_PhieuBaoGia TEXT NOT NULL DEFAULT 'BẢNG BÁO GIÁ',
    static_BaoCaoChiTiet TEXT NOT NULL DEFAULT 'BÁO CÁO CHI TIẾT',
    static_BaoCaoBanHang TEXT NOT NULL DEFAULT 'BÁO CÁO BÁN HÀNG',
    static_BaoCaoNhapHang TEXT NOT NULL DEFAULT 'BÁO CÁO NHẬP HÀNG',
    static_BaoCaoDoanhThu TEXT NOT NULL DEFAULT 'BÁO CÁO DOANH THU',
    static_BaoCaoDoanhSoKhachHang TEXT NOT NULL DEFAULT 'DOANH SỐ THEO KHÁCH HÀNG',
    static_BaoCaoDoanhSoHangHoa TEXT NOT NULL DEFAULT 'DOANH SỐ THEO HÀNG HÓA',
    static_BaoCaoDoanhSoNhanVien TEXT NOT NULL DEFAULT 'DOANH SỐ THEO NHÂN VIÊN',
    static_BaoCaoLoiNhuan TEXT NOT NULL DEFAULT 'BÁO CÁO LỢI NHUẬN',
    static_BaoCaoLoiNhuanKhachHang TEXT NOT NULL DEFAULT 'LỢI NHUẬN THEO KHÁCH HÀNG',
    static_BaoCaoLoiNhuanHangHoa TEXT NOT NULL DEFAULT 'LỢI NHUẬN THEO HÀNG HÓA',
    static_BaoCaoLoiNhuanNhanVien TEXT NOT NULL DEFAULT 'LỢI NHUẬN THEO NHÂN VIÊN',
    static_PhieuNhanBaoHanh TEXT NOT NULL DEFAULT 'PHIẾU NHẬN BẢO HÀNH',
    static_PhieuTraBaoHanh TEXT NOT NULL DEFAULT 'PHIẾU TRẢ BẢO HÀNH',
    static_PhieuGuiBaoHanh TEXT NOT NULL DEFAULT 'PHIẾU GỬI BẢO HÀNH',
    static_TieuDe_BanHang TEXT NOT NULL DEFAULT 'HÓA ĐƠN BÁN HÀNG',
    static_NoiDung_BanHang TEXT NOT NULL DEFAULT 'BẢNG THỐNG KÊ TỔNG HỢP',
    static_TieuDe_BaoHanh TEXT NOT NULL DEFAULT 'PHIẾU BẢO HÀNH',
    static_NoiDung_BaoHanh TEXT NOT NULL DEFAULT 'Cảm ơn quý khách!',
    bool_NhanVienBanHang INTEGER NOT NULL DEFAULT 0,
    bool_TenNhanVienPhieuIn INTEGER NOT NULL DEFAULT 0,
    bool_CheDoBaohanh INTEGER NOT NULL DEFAULT 0,
    int_GiaoDienBaoHanh INTEGER NOT NULL DEFAULT 0,
    Str_KiemTraSoLuongTonKho TEXT NOT NULL DEFAULT ''
);
INSERT INTO TenPhieuIn DEFAULT VALUES;

-- The company shown on the print-outs (ThongTinCongTy; loaded with the settings).
CREATE TABLE ThongTinCongTy (
    static_TenCongTy TEXT NOT NULL DEFAULT 'CỬA HÀNG',
    static_DiaChiCongTy TEXT NOT NULL DEFAULT '',
    static_DienThoaiCongTy TEXT NOT NULL DEFAULT '',
    static_LogoCongTy TEXT NOT NULL DEFAULT '',
    static_WebsiteCongTy TEXT NOT NULL DEFAULT ''
);
INSERT INTO ThongTinCongTy DEFAULT VALUES;

-- When the data last changed: every write through OleDbDataAccessBase updates it.
CREATE TABLE DuLieuMoi (
    NgayCapNhat TEXT NOT NULL DEFAULT ''
);
INSERT INTO DuLieuMoi DEFAULT VALUES;

-- Product groups (nhóm hàng). Readers: FrmMain Loadcbbor_va_list_thuocnhom and NhapTuKhoHang.init_cbGuiHang
-- (literal "SELECT Ten FROM NhomHang"), pool 6322 (CapNhatDonHang.LoadComboBoxItems, CapNhatBaoHanh.LoadItemNames).
-- Writers: pool 79963 (Form1.6 OnDeleteGroupClick), NhomSanPham (new form), Source/Form1.cs.cs DeleteProductGroup (mended literal).
CREATE TABLE NhomHang (
    Ten TEXT PRIMARY KEY,
    GhiChu TEXT NOT NULL DEFAULT ''
);

-- Products (hàng hóa). The key Ma is the product's name as the user types it ("Tên hàng" in the grids and in the
-- Excel header 1455, 8 chars); DonViTinh is the second grid column ("Đơn vị tính").
-- SELECT * readers, by position: pool 6427 (Form1.cs ProcessSelectedRows [0..11]; CapNhatDonHang.LoadProductDetails
-- [1][2][3][5][8][9]), pool 68695 (FormSoftware/CapNhatDonHang.LoadOrderRows [0][1][6][7][10][12]),
-- LoadSalesData (Quanlybanhang/Form1.2.cs, mended literal: [0]..[13]), RecalculateTotals (Source/Form1.cs.cs, mended
-- literals: [0][1][7][8]), NhapTuKhoHang.init_datagrid_hanghoa (mended literal: [0][1][6][7][10][12]).
-- Explicit-list readers: pool 81737, 81134, 82848, 93151, 93693, 69156, 129317, 139355.., 139854.., 140026; writers:
-- pool 73689/73819/82672 (+5873) on SoLuong/GiaMua, 73910/94295/129216 on SoLuongGiu, 70021 (delete), 80054 (group).
CREATE TABLE HangHoa (
    Ma TEXT PRIMARY KEY,                       -- [0]  Tên hàng / mã hàng (the key)
    DonViTinh TEXT NOT NULL DEFAULT '',        -- [1]  unit
    GiaBan1 INTEGER NOT NULL DEFAULT 0,        -- [2]  price tier 0 (Bán lẻ)   productGrid col 6
    GiaBan2 INTEGER NOT NULL DEFAULT 0,        -- [3]  price tier 1 (Bán sỉ)   col 7
    GhiChu TEXT NOT NULL DEFAULT '',           -- [4]  note                    col 10
    GiaBan3 INTEGER NOT NULL DEFAULT 0,        -- [5]  price tier 2 (Đại lý)   col 8
    Ten_KhongDau TEXT NOT NULL DEFAULT '',     -- [6]  Ma without diacritics, lower case (search)
    SoLuong REAL NOT NULL DEFAULT 0,           -- [7]  stock                   col 4
    GiaMua INTEGER NOT NULL DEFAULT 0,         -- [8]  purchase (cost) price   col 5
    BaoHanh TEXT NOT NULL DEFAULT '',          -- [9]  warranty period         col 9 (warranty mode only)
    Nhom TEXT NOT NULL DEFAULT '',             -- [10] NhomHang.Ten, '' = no group   col 2
    MoTa TEXT NOT NULL DEFAULT '',             -- [11] description (MoTaSanPham)     col 11
    Barcode TEXT NOT NULL DEFAULT '',          -- [12] searched
    TuKhoa TEXT NOT NULL DEFAULT '',           -- [13] searched: extra words without diacritics (e.g. the note's)
    SoLuongGiu REAL NOT NULL DEFAULT 0,        -- [14] held / warranty stock (pool 73910, 94295, 129216; "slgiu")
    SoLuongChuyen REAL NOT NULL DEFAULT 0,     -- [15] NhapTuKhoHang literal (moved quantity)
    Anh TEXT NOT NULL DEFAULT '',              -- [16] picture file, NhapTuKhoHang literal
    An_MatHang TEXT NOT NULL DEFAULT '',       -- [17] 'da xoa' hides the product in NhapTuKhoHang
    NgayTao TEXT NOT NULL DEFAULT ''           -- [18] 'yyyy-MM-dd HH:mm:ss'
);

-- The held-stock list of the warranty-mode goods screen (BanHang/Quanlybanhang/Form1.cs LoadSelectionResults reads
-- [0] [1](Convert.ToInt64) [3] [7]). Pool 68972 has 48 chars for "SELECT ... WHERE Nhom='", too few for a column list.
CREATE VIEW HangHoa_Giu AS
    SELECT Ma, CAST(SoLuongGiu AS INTEGER) AS SoLuongGiu, BaoHanh, Nhom, GiaBan1, GhiChu, Ten_KhongDau, DonViTinh
    FROM HangHoa;

-- Customer groups. Readers: Permission_Nhom ReloadSalesGroups (literal "SELECT* FROM  KhachHang_Nhom", reads [0]).
-- Writers: Permission_Nhom OnSalesGroupDeleteClicked (literal DELETE ... Where Nhom=), NhomKhachHang (new form).
CREATE TABLE KhachHang_Nhom (
    Nhom TEXT PRIMARY KEY,
    GhiChu TEXT NOT NULL DEFAULT ''
);

-- Supplier groups. Readers: Permission_Nhom ReloadPurchaseGroups (literal "SELECT* FROM NhomCungCap", reads [0]).
-- Writers: Permission_Nhom OnPurchaseGroupDeleteClicked (literal), NhomKhachHang(true) (new form).
CREATE TABLE NhomCungCap (
    Nhom TEXT PRIMARY KEY,
    GhiChu TEXT NOT NULL DEFAULT ''
);

-- Customers. Ma is a number shown padded to 5 digits by FormatCode ("00012"); statements append it unquoted.
-- SELECT * readers, by position: pool 66711 (X_c.../Form1.cs ReloadAllLists -> CodeTable [0][1][2][3][5]),
-- pool 92707 (Quanlybanhang/Form1.10.cs ExportButtonClick [0]..[11],[13]).
-- Explicit-list readers: pool 66802 (ReloadAllLists -> ProductTable, 14 columns), 67912 (DeleteCustomersClick,
-- QLBH/Program.cs OnSaveOrderClick), 73596, 72560, 70489, 111174(+suffix), 126641, 140377; ChuyenKhachHang (mended literal).
-- Writers: pool 68290/68365 (deletes), 92190 (group removed); KhachHang_Form, KhachHang_Auto, Import_Excel() (new code).
CREATE TABLE KhachHang (
    Ma INTEGER PRIMARY KEY AUTOINCREMENT,      -- [0]  code
    Ten TEXT NOT NULL DEFAULT '',              -- [1]  name
    LoaiKhach INTEGER NOT NULL DEFAULT 0,      -- [2]  price tier: 0 Bán lẻ (GiaBan1), 1 Bán sỉ (GiaBan2), 2 Đại lý (GiaBan3)
    DienThoai TEXT NOT NULL DEFAULT '',        -- [3]
    Email TEXT NOT NULL DEFAULT '',            -- [4]
    DiaChi TEXT NOT NULL DEFAULT '',           -- [5]
    MaSoThue TEXT NOT NULL DEFAULT '',         -- [6]
    NguoiLienHe TEXT NOT NULL DEFAULT '',      -- [7]  contact (grid column 5, always shown)
    SoTaiKhoan TEXT NOT NULL DEFAULT '',       -- [8]
    NganHang TEXT NOT NULL DEFAULT '',         -- [9]
    Fax TEXT NOT NULL DEFAULT '',              -- [10]
    GhiChu TEXT NOT NULL DEFAULT '',           -- [11]
    TenKhongDau TEXT NOT NULL DEFAULT '',      -- [12] Ten without diacritics, lower case (search); not exported
    Nhom TEXT NOT NULL DEFAULT '',             -- [13] KhachHang_Nhom.Nhom, '' = no group
    NgayTao TEXT NOT NULL DEFAULT ''           -- [14] 'yyyy-MM-dd HH:mm:ss'
);

-- Suppliers: the goods-in twin of KhachHang, same columns. The name is KhachHang + the goods-in suffix (pool 3352,
-- "_NhapHang"), because the code builds partner-table names by appending that suffix (Print branchCode with pool
-- 111174/1697, QL_BanHang ThanhToan 1630/1697, DanhSachNoTien 119511/119717); every customer/supplier pool pair
-- differs by exactly those 9 characters (66711/67144, 66802/67253, 92707/92843, 73596/78349, 68290/77721).
-- SELECT * readers: pool 67144 (Quanlybanhang/Quanlybanhang/Form1.cs LoadComboData -> customerListTable [0][1][3][5]),
-- pool 92843 (Quanlybanhang/Form1.11.cs OnExportCustomersClick [0]..[11],[13]).
-- Explicit-list readers: pool 67253 (LoadComboData -> DetailTable), 78349. Writers: pool 77721/77814, 79142/79235,
-- 92388; KhachHang_Form(.., true), Import_Excel(true).
CREATE TABLE KhachHang_NhapHang (
    Ma INTEGER PRIMARY KEY AUTOINCREMENT,
    Ten TEXT NOT NULL DEFAULT '',
    LoaiKhach INTEGER NOT NULL DEFAULT 0,
    DienThoai TEXT NOT NULL DEFAULT '',
    Email TEXT NOT NULL DEFAULT '',
    DiaChi TEXT NOT NULL DEFAULT '',
    MaSoThue TEXT NOT NULL DEFAULT '',
    NguoiLienHe TEXT NOT NULL DEFAULT '',
    SoTaiKhoan TEXT NOT NULL DEFAULT '',
    NganHang TEXT NOT NULL DEFAULT '',
    Fax TEXT NOT NULL DEFAULT '',
    GhiChu TEXT NOT NULL DEFAULT '',
    TenKhongDau TEXT NOT NULL DEFAULT '',
    Nhom TEXT NOT NULL DEFAULT '',
    NgayTao TEXT NOT NULL DEFAULT ''
);

INSERT INTO group_users (name, bool_ManHinh_BanHang, bool_ManHinh_BanHang_BanHang, bool_ManHinh_BanHang_BaoCao, bool_ManHinh_BanHang_CapNhatCongNo, bool_ManHinh_BanHang_CapNhatDonHang, bool_ManHinh_BanHang_CongNo, bool_ManHinh_BanHang_KhachHang, bool_ManHinh_BanHang_KhachHang_Export, bool_ManHinh_BanHang_KhachHang_Import, bool_ManHinh_BanHang_KhachHang_Sua, bool_ManHinh_BanHang_KhachHang_SuaNhom, bool_ManHinh_BanHang_KhachHang_Them, bool_ManHinh_BanHang_KhachHang_ThemNhom, bool_ManHinh_BanHang_KhachHang_Xoa, bool_ManHinh_BanHang_KhachHang_XoaNhom, bool_ManHinh_BanHang_XoaDonHang, bool_ManHinh_BaoHanh, bool_ManHinh_BaoHanh_CapNhatGuiBaoHanh, bool_ManHinh_BaoHanh_CapNhatNhanBaoHanh, bool_ManHinh_BaoHanh_GuiBaoHanh, bool_ManHinh_BaoHanh_NhanBaoHanh, bool_ManHinh_BaoHanh_TonKho, bool_ManHinh_BaoHanh_TonKho_CapNhat, bool_ManHinh_BaoHanh_TonKho_Nhap, bool_ManHinh_BaoHanh_TonKho_Xoa, bool_ManHinh_BaoHanh_XoaGuiBaoHanh, bool_ManHinh_BaoHanh_XoaNhanBaoHanh, bool_ManHinh_HangHoa, bool_ManHinh_HangHoa_Export, bool_ManHinh_HangHoa_HangHoa, bool_ManHinh_HangHoa_HienThiGiaMua, bool_ManHinh_HangHoa_Import, bool_ManHinh_HangHoa_SuaHangHoa, bool_ManHinh_HangHoa_SuaNhom, bool_ManHinh_HangHoa_ThemHangHoa, bool_ManHinh_HangHoa_ThemNhom, bool_ManHinh_HangHoa_TonKho, bool_ManHinh_HangHoa_XoaHangHoa, bool_ManHinh_HangHoa_XoaNhom, bool_ManHinh_MayChuDuLieu, bool_ManHinh_NgayLamViec, bool_ManHinh_NhanVien, bool_ManHinh_NhanVien_NhanVien, bool_ManHinh_NhanVien_PhanQuyen, bool_ManHinh_NhanVien_SuaNhom, bool_ManHinh_NhanVien_ThemNhom, bool_ManHinh_NhanVien_XoaNhom, bool_ManHinh_NhapHang, bool_ManHinh_NhapHang_BaoCao, bool_ManHinh_NhapHang_CapNhatCongNo, bool_ManHinh_NhapHang_CapNhatDonHang, bool_ManHinh_NhapHang_CongNo, bool_ManHinh_NhapHang_KhachHang, bool_ManHinh_NhapHang_KhachHang_Export, bool_ManHinh_NhapHang_KhachHang_Import, bool_ManHinh_NhapHang_KhachHang_Sua, bool_ManHinh_NhapHang_KhachHang_SuaNhom, bool_ManHinh_NhapHang_KhachHang_Them, bool_ManHinh_NhapHang_KhachHang_ThemNhom, bool_ManHinh_NhapHang_KhachHang_Xoa, bool_ManHinh_NhapHang_KhachHang_XoaNhom, bool_ManHinh_NhapHang_NhapHang, bool_ManHinh_NhapHang_TraHang, bool_ManHinh_NhapHang_XoaDonHang, bool_ManHinh_PhucHoiDuLieu, bool_ManHinh_TenPhieuIn, bool_ManHinh_ThongKe, bool_ManHinh_ThongKe_DoanhSo, bool_ManHinh_ThongKe_DoanhThu, bool_ManHinh_ThongKe_LoiNhuan, bool_ManHinh_ThuChi, bool_ManHinh_ThuChi_SuaThuChi, bool_ManHinh_ThuChi_ThemThuChi, bool_ManHinh_ThuChi_ThuChi, bool_ManHinh_ThuChi_XoaThuChi) VALUES ('Administrator', 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
INSERT INTO users (id, name, NgayTao, group_users, password, loai_user) VALUES ('admin', 'Quản trị', '2026-01-01 00:00:00', 'Administrator', 'admin', '0');
