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
    str_ManHinhDoiMoiBaoHanh TEXT NOT NULL DEFAULT '1',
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

-- Product groups (nhóm hàng). Readers: Form1.MainFormInit.cs Loadcbbor_va_list_thuocnhom and NhapTuKhoHang.init_cbGuiHang
-- (literal "SELECT Ten FROM NhomHang"), pool 6322 (CapNhatDonHang.LoadComboBoxItems, CapNhatBaoHanh.LoadItemNames).
-- Writers: pool 79963 (Form1.ContextMenus.cs OnDeleteGroupClick), NhomSanPham (new form), Form1.GoodsGroups.cs
-- DeleteProductGroup (mended literal).
CREATE TABLE NhomHang (
    Ten TEXT PRIMARY KEY,
    GhiChu TEXT NOT NULL DEFAULT ''
);

-- Products (hàng hóa). The key Ma is the product's name as the user types it ("Tên hàng" in the grids and in the
-- Excel header 1455, 8 chars); DonViTinh is the second grid column ("Đơn vị tính").
-- SELECT * readers, by position: pool 6427 (Form1.CommonHelpers.cs ProcessSelectedRows [0..11];
-- CapNhatDonHang.LoadProductDetails [1][2][3][5][8][9]), pool 68695 (CapNhatDonHang.LoadOrder.cs LoadOrderRows
-- [0][1][6][7][10][12]), LoadSalesData (Form1.GoodsListLoad.cs, mended literal: [0]..[13]), RecalculateTotals
-- (Form1.GoodsGroups.cs, mended literals: [0][1][7][8]), NhapTuKhoHang.init_datagrid_hanghoa (mended literal:
-- [0][1][6][7][10][12]).
-- Explicit-list readers: the checkouts and CapNhatDonHang.SaveOrder, pool 81134, 82848, 93151, 93693, 69156, 129317,
-- 139355.., 139854.., 140026; writers: the same and pool 73689/73819/82672 on SoLuong/GiaMua, 73910/94295/129216 on
-- SoLuongGiu, 70021 (delete), 80054 (group).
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

-- The held-stock list of the warranty-mode goods screen (Form1.WarrantyGoodsList.cs LoadSelectionResults reads
-- [0] [1](Convert.ToInt64) [3] [7]). Pool 68972 has 48 chars for "SELECT ... WHERE Nhom='", too few for a column list.
CREATE VIEW HangHoa_Giu AS
    SELECT Ma, CAST(SoLuongGiu AS INTEGER) AS SoLuongGiu, BaoHanh, Nhom, GiaBan1, GhiChu, Ten_KhongDau, DonViTinh
    FROM HangHoa;

-- Customer groups. Readers: Form1.CustomerSupplierGroups.cs ReloadSalesGroups (literal "SELECT* FROM  KhachHang_Nhom",
-- reads [0]).
-- Writers: Form1.CustomerSupplierGroups.cs OnSalesGroupDeleteClicked (literal DELETE ... Where Nhom=), NhomKhachHang
-- (new form).
CREATE TABLE KhachHang_Nhom (
    Nhom TEXT PRIMARY KEY,
    GhiChu TEXT NOT NULL DEFAULT ''
);

-- Supplier groups. Readers: Form1.CustomerSupplierGroups.cs ReloadPurchaseGroups (literal "SELECT* FROM NhomCungCap",
-- reads [0]).
-- Writers: Form1.CustomerSupplierGroups.cs OnPurchaseGroupDeleteClicked (literal), NhomKhachHang(true) (new form).
CREATE TABLE NhomCungCap (
    Nhom TEXT PRIMARY KEY,
    GhiChu TEXT NOT NULL DEFAULT ''
);

-- Customers. Ma is a number shown padded to 5 digits by FormatCode ("00012"); statements append it unquoted.
-- SELECT * readers, by position: pool 66711 (Form1.CustomerCombosReload.cs ReloadAllLists -> CodeTable [0][1][2][3][5]),
-- pool 92707 (Form1.CustomerExport.cs ExportButtonClick [0]..[11],[13]).
-- Explicit-list readers: pool 66802 (ReloadAllLists -> ProductTable, 14 columns), 67912 (DeleteCustomersClick,
-- Form1.WarrantySendLookups.cs OnSaveOrderClick), 73596, 72560, 70489, 111174(+suffix), 126641, 140377; ChuyenKhachHang
-- (mended literal).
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
-- 111174/1697, ThanhToan.Load.cs, DanhSachNoTien 119511/119717); every customer/supplier pool pair
-- differs by exactly those 9 characters (66711/67144, 66802/67253, 92707/92843, 73596/78349, 68290/77721).
-- SELECT * readers: pool 67144 (Form1.CustomerList.cs LoadComboData -> customerListTable [0][1][3][5]),
-- pool 92843 (Form1.SupplierExport.cs OnExportCustomersClick [0]..[11],[13]).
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

-- Sales / goods-in area: proposal for src/Quanlybanhang/Data/vidu.sql (after the KhachHang tables).
-- Dates: Ngay is 'yyyy-MM-dd', ThoiGian is 'yyyy-MM-dd HH:mm:ss' (see mends.md for the writers that still
-- format dates with the culture). Packed text columns (HangHoa, ThanhToan, ChietKhau) are described in notes.md.

-- The sales ledger: one row per document. Loai (type code, pool 1-char entries):
--   '0' sale paid in cash (82468)      '1' sale on debt                '2' sale with payment history (3279)
--   '3' payment receipt (63473, 2912)  '4' several-invoice payment summary (71904, 3248)
--   '5' return (71907, TraHang 146608) '6' sale from held stock (71910) '7'/'8' warranty fees (1943/1946, warranty area)
-- Columns by position (every INSERT is "INSERT INTO BangHoaDon VALUES('...", 14 values, no column list):
--   [0] Ma code (GenerateOrderCode "ddMMyyyyHDn", GenerateBillCode "ddMMyyyyPTn", ThanhToan "25HC/n", "25^TK^P^n")
--   [1] TongTien total to pay   [2] Ngay 'yyyy-MM-dd'   [3] MaNV staff (users.id)   [4] STT running number of the code
--   [5] DaTra amount paid        [6] MaKH KhachHang.Ma   [7] ThoiGian 'yyyy-MM-dd HH:mm:ss'
--   [8] HangHoa packed lines (type 0,1,2,5,6) / the invoice code paid (type 3) / the paid invoices (type 4)
--   [9] ThanhToan packed payment history (type 2), the returned invoice's code (type 5), payment note (type 4)
--   [10] GhiChu note   [11] Loai type   [12] TimKiem = GhiChu + ' ' + GhiChu without diacritics
--   [13] ChietKhau packed discount "type#rate#amount#subtotal" ('' = none)
-- Writers: Form1.SalesCheckout.cs CheckoutAndPrintInvoice, Form1.WarrantyReceiveSave.cs, ThanhToan.PayUnpaid.cs
--   SubmitPayment, pool 82405 (TraHang.cs Checkout; warranty DoiMoiBaoHanh, CapNhatBaoHanh.SaveTicket.cs), 2784+2829
--   (ThanhToan.PayRemainder.cs SavePayment), 3022..3279 (payments), CapNhatDonHang.SaveOrder,
--   74245/74516 (deletes: Form1.SalesDeleteChecked.cs SendOrderReport, Form1.CustomerDebtOrderDelete.cs ProcessOrder,
--   Form1.SalesOrderDelete.cs HandleOrderAction), 146971 (TraHang refund), GhiChu (new form: UPDATE GhiChu/TimKiem),
--   ChuyenKhachHang (mended literal: UPDATE MaKH).
-- SELECT * readers by position: pool 1535 (Print.Invoice.cs BuildInvoiceReport: [1][3][5][6][7][8][9][10][11][13];
--   ThanhToan.Load.cs HandleFormLoad: [1][5][6][7][8][9][11][13]), 72667 (Form1.CustomerDebtReport.cs LoadReport2:
--   [0][1][3][5][7][8][10][11][13]), CapNhatDonHang.FormLoad.cs Load (mended literal: [1][3][6][7][8][10][13]).
-- Explicit-list readers: 73360, 74013, 74124, 138729, 110682, 146623, 2257 (MAX(STT)), 119511.. (DanhSachNoTien).
CREATE TABLE BangHoaDon (
    Ma TEXT NOT NULL DEFAULT '',                    -- [0]
    TongTien INTEGER NOT NULL DEFAULT 0,    -- [1]
    Ngay TEXT NOT NULL DEFAULT '',          -- [2]
    MaNV TEXT NOT NULL DEFAULT '',          -- [3]
    STT INTEGER NOT NULL DEFAULT 0,         -- [4]
    DaTra INTEGER NOT NULL DEFAULT 0,       -- [5]
    MaKH INTEGER NOT NULL DEFAULT 0,        -- [6]
    ThoiGian TEXT NOT NULL DEFAULT '',      -- [7]
    HangHoa TEXT NOT NULL DEFAULT '',       -- [8]
    ThanhToan TEXT NOT NULL DEFAULT '',     -- [9]
    GhiChu TEXT NOT NULL DEFAULT '',        -- [10]
    Loai TEXT NOT NULL DEFAULT '0',         -- [11]
    TimKiem TEXT NOT NULL DEFAULT '',       -- [12]
    ChietKhau TEXT NOT NULL DEFAULT ''      -- [13]
);
CREATE INDEX BangHoaDon_ThoiGian ON BangHoaDon (ThoiGian);
CREATE INDEX BangHoaDon_MaKH ON BangHoaDon (MaKH);

-- The goods-in ledger: the twin of BangHoaDon (name + pool 3352 "_NhapHang"), same columns and type codes; MaKH is
-- KhachHang_NhapHang.Ma (the supplier). Writers: Form1.GoodsInCheckout.cs ProcessCheckout, pool 82767 (TraHang(1, ..)),
-- 2784+"_NhapHang"+2829 / 3022+"_NhapHang" (ThanhToan(code, type, true) and ThanhToan(code, grid, true)),
-- CapNhatDonHang.SaveOrder (goods-in), 78730/78940 (Form1.SupplierDebtDeleteChecked.cs DeleteOrder,
-- Form1.GoodsInDeleteChecked.cs ConfirmDeleteOrder, Form1.StaffLogAndSlipDelete.cs ProcessSelectedOrder,
-- Form1.GoodsInSlipMenu.cs OnImportEditClick), 147113 (TraHang refund).
-- Readers: pool 1535+"_NhapHang" (Print, ThanhToan), 79045 (Form1.SupplierDebtReport.cs LoadReportData: same positions
-- as LoadReport2), 78095/78460/78590, 146761, 77907 (Form1.SupplierList.cs BuildReport [0][1][2]),
-- DanhSachNoTien(true), 83000..
CREATE TABLE BangHoaDon_NhapHang (
    Ma TEXT NOT NULL DEFAULT '',
    TongTien INTEGER NOT NULL DEFAULT 0,
    Ngay TEXT NOT NULL DEFAULT '',
    MaNV TEXT NOT NULL DEFAULT '',
    STT INTEGER NOT NULL DEFAULT 0,
    DaTra INTEGER NOT NULL DEFAULT 0,
    MaKH INTEGER NOT NULL DEFAULT 0,
    ThoiGian TEXT NOT NULL DEFAULT '',
    HangHoa TEXT NOT NULL DEFAULT '',
    ThanhToan TEXT NOT NULL DEFAULT '',
    GhiChu TEXT NOT NULL DEFAULT '',
    Loai TEXT NOT NULL DEFAULT '0',
    TimKiem TEXT NOT NULL DEFAULT '',
    ChietKhau TEXT NOT NULL DEFAULT ''
);
CREATE INDEX BangHoaDon_NhapHang_ThoiGian ON BangHoaDon_NhapHang (ThoiGian);
CREATE INDEX BangHoaDon_NhapHang_MaKH ON BangHoaDon_NhapHang (MaKH);

-- The invoice lists: the ledger row [0]..[13] followed by the partner's name [14] (shown in the "Khách hàng"
-- column), its name without diacritics, phone and group (the search fragments 71257, 71216 and the group filter
-- 71434 use them). Readers: pool 71463 (Form1.SalesReport.cs BuildReport3, Form1.SalesReportSearch.cs
-- RunReportQuery: [0][1][3][5][6][7][8][10][11][13][14]).
CREATE VIEW BangHoaDon_KH AS
    SELECT b.Ma, b.TongTien, b.Ngay, b.MaNV, b.STT, b.DaTra, b.MaKH, b.ThoiGian, b.HangHoa, b.ThanhToan, b.GhiChu,
           b.Loai, b.TimKiem, b.ChietKhau,
           IFNULL(k.Ten, '') AS TenKH, IFNULL(k.TenKhongDau, '') AS TenKhongDau, IFNULL(k.DienThoai, '') AS SDT,
           IFNULL(k.Nhom, '') AS Nhom
    FROM BangHoaDon b LEFT JOIN KhachHang k ON k.Ma = b.MaKH;

-- Readers: pool 72076 (Form1.GoodsInReport.cs RefreshReport3, Form1.GoodsInReportSearch.cs RefreshReport: same positions).
CREATE VIEW BangHoaDon_KH_NhapHang AS
    SELECT b.Ma, b.TongTien, b.Ngay, b.MaNV, b.STT, b.DaTra, b.MaKH, b.ThoiGian, b.HangHoa, b.ThanhToan, b.GhiChu,
           b.Loai, b.TimKiem, b.ChietKhau,
           IFNULL(k.Ten, '') AS TenKH, IFNULL(k.TenKhongDau, '') AS TenKhongDau, IFNULL(k.DienThoai, '') AS SDT,
           IFNULL(k.Nhom, '') AS Nhom
    FROM BangHoaDon_NhapHang b LEFT JOIN KhachHang_NhapHang k ON k.Ma = b.MaKH;



-- Quantities a user typed before ("Lưu số lượng", bool_luusoluong): offered again in the quantity combo.
-- MaHang is the quantity (the name is the first commit's literal SQL). A repeated quantity replaces the old row.
-- Readers: Form1.LineItemSave.cs LoadSaleDocumentCodes (literal, [0]), pool 124262+""+124335..80852 (CapNhatDonHang
-- LoadProductCombo). Writers: pool 124211+""+118818 (CapNhatDonHang CommitItem), Form1.LineItemSave.cs SaveSaleItem
-- (literal DELETE; see mends.md), OnQuantityCheckChanged (literal DELETE of the user's rows).
CREATE TABLE HangHoa_Thao (
    MaHang REAL NOT NULL DEFAULT 0,
    TenDangNhap TEXT NOT NULL DEFAULT '',
    UNIQUE (MaHang, TenDangNhap) ON CONFLICT REPLACE
);

-- The goods-in twin. Readers: Form1.LineItemSave.cs LoadImportDocumentCodes (literal), CapNhatDonHang (+"_NhapHang").
-- Writers: pool 83000 (Form1.GoodsInEntry.cs OnQuantityOptionChanged), 124211+"_NhapHang", Form1.LineItemSave.cs
-- SaveImportItem (mended literal).
CREATE TABLE HangHoa_Thao_NhapHang (
    MaHang REAL NOT NULL DEFAULT 0,
    TenDangNhap TEXT NOT NULL DEFAULT '',
    UNIQUE (MaHang, TenDangNhap) ON CONFLICT REPLACE
);

-- Cash entries, their deletion/edit log, the action (change) log, the customer / product / sales journals, the
-- company-info and backup-path views, and the staff-group guard. Appended to vidu.sql after the master tables
-- (it needs users, group_users and ThongTinCongTy). Dates are TEXT 'yyyy-MM-dd HH:mm:ss'.
-- Pool offsets below are the statements' first offsets; the whole texts are in pool.txt.

-- Cash in/out entries (thu chi). Loai 0 = receipt (thu), 1 = payment (chi); SoTien is always positive.
-- SELECT * readers, by position: pool 101171 + 100980.. + 71780 (Form1.CashFlow.cs
-- LoadTransactions: [0] [1] ToInt64 [3] ToDateTime [5] [6] [7] [8] [9] == "0"), pool 101171 + literal
-- " WHERE MaPhieu = '" (Print.Methods.cs PrintInvoice, Print 17: [1] [3] [5] [6] [7] [8] [9]).
-- Filters: 101003/101034 (Loai), 101065 (TimKiem), 101108 (Ngay). Sums: 83896/84009 (statistics "Thu khác" /
-- "Chi khác", Form1.RevenueStatistics.cs LoadDaily/Monthly/YearlyReport, + 71434 MaNV,
-- + 83485/84122/84181 Ngay). Writers: 101389 (delete by MaPhieu, Form1.CashFlowActions.cs DeleteSelectedTransactions /
-- DeleteCurrentTransaction); ThuChi form (new code: INSERT, UPDATE).
CREATE TABLE ThuChi (
    MaPhieu TEXT PRIMARY KEY,                  -- [0] voucher number ("Số phiếu"), FourthCheckGrid col 4
    SoTien INTEGER NOT NULL DEFAULT 0,         -- [1] amount, positive; payments are shown with the 91596 prefix
    TimKiem TEXT NOT NULL DEFAULT '',          -- [2] RemoveVietnameseDiacritics(content partner note code).ToLower()
    Ngay TEXT NOT NULL DEFAULT '',             -- [3] voucher date (the working date when one is set)
    ThoiGian TEXT NOT NULL DEFAULT '',         -- [4] when it was typed in (real clock); the list is ordered by it (71780)
    MaNV TEXT NOT NULL DEFAULT '',             -- [5] users.id of the staff member (static_str_user)
    NoiDung TEXT NOT NULL DEFAULT '',          -- [6] content ("Nội dung")
    DoiTuong TEXT NOT NULL DEFAULT '',         -- [7] payer / payee ("Đối tượng")
    GhiChu TEXT NOT NULL DEFAULT '',           -- [8] note
    Loai INTEGER NOT NULL DEFAULT 0            -- [9] 0 thu, 1 chi
);

-- The cash log: one row per deleted or edited entry. ThaoTac '0' = deleted (text 7128 "Xóa"), '1' = edited
-- (7174 "Cập nhật"; only these rows open NhatKyThuChi). NoiDung packs, separated by pool 5562:
-- user, MaPhieu, kind (0 thu / 1 chi), content, partner, amount (as shown), note [, for edits: the new content,
-- partner, amount, note].
-- SELECT * reader: pool 101220 + 100980.. + 75295 (Form1.CashFlowActions.cs LoadInvoiceGrid: [0] key, [1] date,
-- [2] split by 5562 -> parts 0,1,3,4,5,6, [3] action). Filters: 101065 (TimKiem), 75047 (Ngay).
-- Writers: 101474 + .. + 82468 + .. + 5471 (Form1.CashFlowActions.cs delete, ThaoTac '0'), 101279 (delete log rows),
-- ThuChi form (edit, ThaoTac '1'). Reader by key: NhatKyThuChi form (new).
CREATE TABLE NhatKyThuChi (
    Ma TEXT PRIMARY KEY,                       -- [0] content + user + time (pool 5569), invoiceGrid col 9
    Ngay TEXT NOT NULL DEFAULT '',             -- [1] when
    NoiDung TEXT NOT NULL DEFAULT '',          -- [2] packed record (5562)
    ThaoTac TEXT NOT NULL DEFAULT '0',         -- [3] '0' xóa, '1' cập nhật
    TimKiem TEXT NOT NULL DEFAULT ''           -- [4] packed record without diacritics, lower case, 5562 -> ' '
);

-- The action log ("Nhật ký thao tác"). ThaoTac: '0' 75348 "Thêm mới", '1' 7174 "Cập nhật", '2' 9184 "Xóa",
-- pool 1943's value -> 77559 "Khác", pool 63473's value -> 7128 "Xóa".
-- SELECT * reader: pool 77504 + 74949 [+ 77408 NoiDung | 77463 NV] [+ 75047 Ngay] + 75295
-- (Form1.StaffLists.cs LoadReport3: [0] key -> reportGrid3 col 5, [1], [2], [3] ToDateTime, [6]).
-- Writers: 79355 / 79434 (delete by Ma, Form1.StaffLogAndSlipDelete.cs ProcessCheckedRows / RemoveCheckedRows).
-- No statement of the first commit inserts into it: the triggers below copy every journal row into it (customer,
-- supplier, product, sales, goods-in and cash journals), and new code (NhomNhanVien, ThuChi, KhachHang_Form, SanPham,
-- Form2 ...) inserts its own actions with literal SQL (notes.md).
CREATE TABLE NhatKyThaoTac (
    Ma TEXT PRIMARY KEY,                       -- [0] key
    NV TEXT NOT NULL DEFAULT '',               -- [1] users.id
    NoiDung TEXT NOT NULL DEFAULT '',          -- [2] what was done, readable
    Ngay TEXT NOT NULL DEFAULT '',             -- [3]
    ChiTiet TEXT NOT NULL DEFAULT '',          -- [4] details (the record as it was)
    TimKiem TEXT NOT NULL DEFAULT '',          -- [5] NoiDung without diacritics, lower case
    ThaoTac TEXT NOT NULL DEFAULT '0'          -- [6] action code (above)
);

-- Customer journal. ThaoTac '0' 75348 "Thêm mới", '1' 7174 "Cập nhật", '2' 7128 "Xóa".
-- SELECT * reader: pool 100229 + 74949 [+ 74980 TenKD | 100135 MaKhach | 75018 NV] [+ 75047 Ngay] + 75295
-- (Form1.CustomerJournal.cs LoadSearchResults: [0] key, [1], [2], [3], [4] ToDateTime, [8]); Form1.Journals.cs
-- DeleteCheckedCustomers (mended literal). Writers: 68198 + .. + 68277 (Form1.CustomerList.cs
-- DeleteCustomersClick) and Form1.WarrantySendLookups.cs OnSaveOrderClick: 8 values then ThaoTac '2'; 100312 (delete by
-- Ma, Form1.CustomerJournal.cs SaveCheckedRowsClick); KhachHang_Form (new code: '0' adds and '1' edits).
-- Reader by key: NhatKyKhachHang form (new).
CREATE TABLE NhatKyKhachHang (
    Ma TEXT PRIMARY KEY,                       -- [0] name + user + time (5569)
    NV TEXT NOT NULL DEFAULT '',               -- [1] users.id (75018 has room for a 2-letter column name only)
    MaKhach TEXT NOT NULL DEFAULT '',          -- [2] customer code ("Mã KH")
    TenKhach TEXT NOT NULL DEFAULT '',         -- [3] customer name
    Ngay TEXT NOT NULL DEFAULT '',             -- [4]
    Cu TEXT NOT NULL DEFAULT '',               -- [5] the record before (fields joined by 5562)
    Moi TEXT NOT NULL DEFAULT '',              -- [6] the record after
    TenKD TEXT NOT NULL DEFAULT '',            -- [7] name without diacritics, lower case (74980: 5 letters max)
    ThaoTac TEXT NOT NULL DEFAULT '0'          -- [8]
);

-- Supplier journal: the goods-in twin (name + pool 3352 "_NhapHang"); read by NhatKyKhachHang(ma, true).
-- No first-commit statement writes it; KhachHang_Form(.., true) writes its adds and edits.
CREATE TABLE NhatKyKhachHang_NhapHang (
    Ma TEXT PRIMARY KEY,
    NV TEXT NOT NULL DEFAULT '',
    MaKhach TEXT NOT NULL DEFAULT '',
    TenKhach TEXT NOT NULL DEFAULT '',
    Ngay TEXT NOT NULL DEFAULT '',
    Cu TEXT NOT NULL DEFAULT '',
    Moi TEXT NOT NULL DEFAULT '',
    TenKD TEXT NOT NULL DEFAULT '',
    ThaoTac TEXT NOT NULL DEFAULT '0'
);

-- Product journal. Writer: 5624 + .. + 68277 (Form1.CommonHelpers.cs ProcessSelectedRows, deleted products: ThaoTac '2').
-- No list reader in the first commit (the action log shows its rows through the trigger below).
CREATE TABLE NhatKyHangHoa (
    Ma TEXT PRIMARY KEY,                       -- [0] product + user + time (5569)
    NV TEXT NOT NULL DEFAULT '',               -- [1]
    Ngay TEXT NOT NULL DEFAULT '',             -- [2]
    MaHang TEXT NOT NULL DEFAULT '',           -- [3] HangHoa.Ma
    Cu TEXT NOT NULL DEFAULT '',               -- [4] group#unit#stock#cost#price1#price2#price3#warranty#note (5562)
    Moi TEXT NOT NULL DEFAULT '',              -- [5]
    MoTaCu TEXT NOT NULL DEFAULT '',           -- [6] description
    MoTaMoi TEXT NOT NULL DEFAULT '',          -- [7]
    TimKiem TEXT NOT NULL DEFAULT '',          -- [8] HangHoa.Ma without diacritics, lower case
    ThaoTac TEXT NOT NULL DEFAULT '2'          -- [9] '0' thêm, '1' cập nhật, '2' xóa
);

-- Sales journal (deleted or edited sales vouchers). ThaoTac '0' 7174 "Cập nhật", '1' 7128 "Xóa", '2' 8352 "Khác".
-- SELECT * reader: pool 100446 + 74949 [+ 100401 TimKiem | 100135 MaKhach | 75018 NV] [+ 75047 Ngay] + 75295
-- (Form1.CustomerJournal.cs LoadSecondSearchResults: [0] key, [1], [2], [3] split by 5562 -> parts 0,1,3 (every row
-- needs at least 4 parts, or the listing stops at that row), [4] ToDateTime, [9]).
-- Writers: 74428 + .. + 74503 + .. + 6195 (deletes: Form1.SalesOrderDelete.cs HandleOrderAction,
-- Form1.CustomerDebtOrderDelete.cs ProcessOrder; ThaoTac '1'), CapNhatDonHang.SaveOrder.cs
-- SaveOrder (edits: ThaoTac '0'); Form1.Journals.cs DeleteCheckedInvoices (mended literal, delete by Ma).
-- Readers by key: NhatKyBanHang, NhatKyBanHang_CapNhat, _NullCongNo, _CapNhat_Null (new forms).
CREATE TABLE NhatKyBanHang (
    Ma TEXT NOT NULL DEFAULT '',                       -- [0] key (5569)
    NV TEXT NOT NULL DEFAULT '',               -- [1] users.id
    MaKhach TEXT NOT NULL DEFAULT '',          -- [2] customer code
    NoiDung TEXT NOT NULL DEFAULT '',          -- [3] voucher: code#partner name#date#type#... (5562)
    Ngay TEXT NOT NULL DEFAULT '',             -- [4]
    ChiTiet TEXT NOT NULL DEFAULT '',          -- [5] item lines as they were (1856-separated) / old customer (edits)
    ChiTietMoi TEXT NOT NULL DEFAULT '',       -- [6] '' on deletes (pool 74503) / staff (edits)
    TimKiem TEXT NOT NULL DEFAULT '',          -- [7] partner name without diacritics, lower case (100401)
    TimKiem2 TEXT NOT NULL DEFAULT '',         -- [8] items without diacritics, lower case
    ThaoTac TEXT NOT NULL DEFAULT '1'          -- [9]
);

-- Goods-in journal: the twin (+ 3352). Writers: 78847 + .. + 6195 (Form1.SupplierDebtDeleteChecked.cs DeleteOrder,
-- Form1.StaffLogAndSlipDelete.cs ProcessSelectedOrder, Form1.GoodsInDeleteChecked.cs ConfirmDeleteOrder,
-- Form1.GoodsInSlipMenu.cs OnImportEditClick: ThaoTac '1'), CapNhatDonHang SaveOrder (goods-in
-- edits: '0'). Read by key by NhatKyBanHang*(ma, true); listed, searched and deleted by Form1.Journals.cs
-- SearchRecords / DeleteCheckedEntriesAndRefresh ("Phiếu nhập đã xóa").
CREATE TABLE NhatKyBanHang_NhapHang (
    Ma TEXT NOT NULL DEFAULT '',
    NV TEXT NOT NULL DEFAULT '',
    MaKhach TEXT NOT NULL DEFAULT '',
    NoiDung TEXT NOT NULL DEFAULT '',
    Ngay TEXT NOT NULL DEFAULT '',
    ChiTiet TEXT NOT NULL DEFAULT '',
    ChiTietMoi TEXT NOT NULL DEFAULT '',
    TimKiem TEXT NOT NULL DEFAULT '',
    TimKiem2 TEXT NOT NULL DEFAULT '',
    ThaoTac TEXT NOT NULL DEFAULT '1'
);

-- Every journal row also lands in the action log (so the change log shows what was done in any screen).
-- The user of a cash-log row is the first 5562-field of its record; 5562 = '~|~' (pool.txt).
CREATE TRIGGER NhatKyKhachHang_ThaoTac AFTER INSERT ON NhatKyKhachHang BEGIN
    INSERT OR IGNORE INTO NhatKyThaoTac VALUES (NEW.Ma, NEW.NV, 'Khách hàng ' || NEW.MaKhach || ': ' || NEW.TenKhach,
        NEW.Ngay, replace(NEW.Cu, '~|~', ' | '), 'khach hang ' || NEW.MaKhach || ' ' || NEW.TenKD, NEW.ThaoTac);
END;
CREATE TRIGGER NhatKyKhachHang_NhapHang_ThaoTac AFTER INSERT ON NhatKyKhachHang_NhapHang BEGIN
    INSERT OR IGNORE INTO NhatKyThaoTac VALUES (NEW.Ma, NEW.NV, 'Nhà cung cấp ' || NEW.MaKhach || ': ' || NEW.TenKhach,
        NEW.Ngay, replace(NEW.Cu, '~|~', ' | '), 'nha cung cap ' || NEW.MaKhach || ' ' || NEW.TenKD, NEW.ThaoTac);
END;
CREATE TRIGGER NhatKyHangHoa_ThaoTac AFTER INSERT ON NhatKyHangHoa BEGIN
    INSERT OR IGNORE INTO NhatKyThaoTac VALUES (NEW.Ma, NEW.NV, 'Hàng hóa: ' || NEW.MaHang,
        NEW.Ngay, replace(NEW.Cu, '~|~', ' | '), 'hang hoa ' || NEW.TimKiem, NEW.ThaoTac);
END;
CREATE TRIGGER NhatKyBanHang_ThaoTac AFTER INSERT ON NhatKyBanHang BEGIN
    INSERT OR IGNORE INTO NhatKyThaoTac VALUES (NEW.Ma, NEW.NV, 'Bán hàng: ' || replace(NEW.NoiDung, '~|~', ' | '),
        NEW.Ngay, NEW.ChiTiet, 'ban hang ' || NEW.TimKiem || ' ' || NEW.TimKiem2,
        CASE NEW.ThaoTac WHEN '1' THEN '2' ELSE '1' END);
END;
CREATE TRIGGER NhatKyBanHang_NhapHang_ThaoTac AFTER INSERT ON NhatKyBanHang_NhapHang BEGIN
    INSERT OR IGNORE INTO NhatKyThaoTac VALUES (NEW.Ma, NEW.NV, 'Nhập hàng: ' || replace(NEW.NoiDung, '~|~', ' | '),
        NEW.Ngay, NEW.ChiTiet, 'nhap hang ' || NEW.TimKiem || ' ' || NEW.TimKiem2,
        CASE NEW.ThaoTac WHEN '1' THEN '2' ELSE '1' END);
END;
CREATE TRIGGER NhatKyThuChi_ThaoTac AFTER INSERT ON NhatKyThuChi BEGIN
    INSERT OR IGNORE INTO NhatKyThaoTac VALUES (NEW.Ma,
        CASE WHEN instr(NEW.NoiDung, '~|~') > 0 THEN substr(NEW.NoiDung, 1, instr(NEW.NoiDung, '~|~') - 1) ELSE '' END,
        'Thu chi: ' || replace(NEW.NoiDung, '~|~', ' | '), NEW.Ngay, '', 'thu chi ' || NEW.TimKiem,
        CASE NEW.ThaoTac WHEN '0' THEN '2' ELSE '1' END);
END;

-- Staff groups: the manager group (pool 6514 "Administrator") and a group that still has users cannot be deleted.
-- Form1.EditInvoiceMenus.cs OnDeleteEmployeeGroupClick runs 86984 (the DELETE) and reports 2949 when it fails;
-- Form1.StaffGroupsAndStatsPrint.cs DeleteEmployeeGroup checks users first (mended) and the DELETE literal meets the
-- same guard.
CREATE TRIGGER group_users_KhongXoa BEFORE DELETE ON group_users
WHEN OLD.name = 'Administrator' OR EXISTS (SELECT 1 FROM users WHERE users.group_users = OLD.name) BEGIN
    SELECT RAISE(ABORT, 'Nhóm quản trị hoặc nhóm còn nhân viên');
END;

-- Company info under the short column names ThongTinCongTy.cs writes (pool 117204 "UPDATE CongTy SET Ten =
-- '", 117275 "', DiaChi = '", 117302, 117598, 117621, 61329, 117335) and reads (117650: [0] [1] [2] [3] [5]).
-- The table keeps the static_* names that Form1.Load_CauHinh maps to the Form1 statics.
CREATE VIEW CongTy AS
    SELECT static_TenCongTy AS Ten, static_DiaChiCongTy AS DiaChi, static_DienThoaiCongTy AS DienThoai,
           static_LogoCongTy AS Logo, static_WebsiteCongTy AS Website
    FROM ThongTinCongTy;
CREATE TRIGGER CongTy_Sua INSTEAD OF UPDATE ON CongTy BEGIN
    UPDATE ThongTinCongTy SET static_TenCongTy = NEW.Ten, static_DiaChiCongTy = NEW.DiaChi,
        static_DienThoaiCongTy = NEW.DienThoai, static_LogoCongTy = NEW.Logo, static_WebsiteCongTy = NEW.Website;
END;

-- Each user's automatic-backup folder (users.DuongDan_Backup), one row per user that has one.
-- Readers: pool 66319 (SaoLuuPhucHoi.loadInformation / btnBackup_Click: [0], "a row" = auto-backup on).
-- Writers: 148603 + .. + 148684 (UPDATE), 148723 (INSERT), 148796 (DELETE), 148379 + .. + 148462 (no-op).
-- Form1.MainFormInit.cs:74 reads users.DuongDan_Backup directly (mended literal).
CREATE VIEW SaoLuu AS
    SELECT DuongDan_Backup AS DuongDan, id AS NguoiDung FROM users WHERE DuongDan_Backup <> '';
CREATE TRIGGER SaoLuu_Them INSTEAD OF INSERT ON SaoLuu BEGIN
    UPDATE users SET DuongDan_Backup = NEW.DuongDan WHERE id = NEW.NguoiDung;
END;
CREATE TRIGGER SaoLuu_Sua INSTEAD OF UPDATE ON SaoLuu BEGIN
    UPDATE users SET DuongDan_Backup = NEW.DuongDan WHERE id = OLD.NguoiDung;
END;
CREATE TRIGGER SaoLuu_Xoa INSTEAD OF DELETE ON SaoLuu BEGIN
    UPDATE users SET DuongDan_Backup = '' WHERE id = OLD.NguoiDung;
END;

-- Warranty area (issue 10): tables and views for src/Quanlybanhang/Data/vidu.sql (after the sales tables).
-- Column ORDER is part of the schema: the readers named above each table read result columns by position.
-- The first 13 columns of BaoHanh/BaoHanh_Gui carry the sales ledger's names (p_sales draft: BangHoaDon Ma, TongTien,
-- Ngay, MaNV, STT, DaTra, MaKH, ThoiGian, HangHoa, ThanhToan, GhiChu, Loai, TimKiem) because the INSERT fragments
-- (2848 2853 2858 1765 74503 82574 82468 5471) and the SQL fragments 2364, 3279, 71111, 71165, 71216,
-- 71257, 71308, 71765, 71780, 72486, 122907, 122936 are shared with the sales statements (notes.md §2).
-- Dates: TEXT 'yyyy-MM-dd HH:mm:ss' ('yyyy-MM-dd' for Ngay), after the mends in mends.md. 'True'/'False' flags are
-- C# bool.ToString() (pool 2031 / 73104).

-- Received warranty tickets (phiếu nhận bảo hành; the ReturnGrid form, layout 1). [0..12] = the sales ledger layout,
-- [13..16] = the warranty columns.
-- Writers: Form1.WarrantyReceiveSave.cs ProcessWarrantyOrder, 128597+122866+... (CapNhatBaoHanh.SaveTicket.cs
--   PrintWarrantySlip, the update), 97517 (Form1.WarrantyReceiveListMenu.cs DeleteWarrantyLabelClick),
--   Form1.WarrantySubTabs.cs SyncWarrantyData (mended literal DELETE), GhiChu(code, 2) (missing form: GhiChu, TimKiem).
-- Readers: view BaoHanh_KhachHang; pool 97270 (DeleteWarrantyLabelClick: [0] MaKH [1] ThoiGian), 97408 ([0] HangHoa:
--   DeleteWarrantyLabelClick, Print.Invoice.cs voucherType 1946, SyncWarrantyData mended literal), 70273
--   (Form1.CommonHelpers.cs GenerateTicketCode: MAX(STT) of the day), Print_PhieuBaoHanh types 1, 2, 5 (missing form).
CREATE TABLE BaoHanh (
    Ma TEXT PRIMARY KEY,                    -- [0]  ticket code: ddMMyyyy + pool 70242 + STT
    TongTien INTEGER NOT NULL DEFAULT 0,    -- [1]  repair total (sum of the lines' price; 0 when a price is not a number)
    Ngay TEXT NOT NULL DEFAULT '',          -- [2]  'yyyy-MM-dd' (GenerateTicketCode counts by it: pool 2364)
    MaNV TEXT NOT NULL DEFAULT '',          -- [3]  users.id (static_str_user); list column 3 "Mã NV"
    STT INTEGER NOT NULL DEFAULT 0,         -- [4]  number of the ticket in its day (loginLevel)
    DaTra INTEGER NOT NULL DEFAULT 0,       -- [5]  paid at once (= TongTien for cash, 0 for debt)
    MaKH INTEGER NOT NULL DEFAULT 0,        -- [6]  KhachHang.Ma
    ThoiGian TEXT NOT NULL DEFAULT '',      -- [7]  'yyyy-MM-dd HH:mm:ss' received; the list's date and date filter
    HangHoa TEXT NOT NULL DEFAULT '',       -- [8]  packed lines, 12 fields a line, separator pool 1856 (notes §3)
    ThanhToan TEXT NOT NULL DEFAULT '',     -- [9]  '' (the sales ledger's payment history; unused here)
    GhiChu TEXT NOT NULL DEFAULT '',        -- [10] ticket note
    Loai TEXT NOT NULL DEFAULT '0',         -- [11] status code (notes §4)
    TimKiem TEXT NOT NULL DEFAULT '',       -- [12] note + ' ' + note without diacritics
    HenTra TEXT NOT NULL DEFAULT 'False',   -- [13] 'True' = a return date was promised
    NgayHenTra TEXT NOT NULL DEFAULT '',    -- [14] promised return date 'yyyy-MM-dd HH:mm:ss'
    TimKiemHang TEXT NOT NULL DEFAULT '',   -- [15] ' code serial fault ...' of every line, lower case, no diacritics
    NgayTra TEXT NOT NULL DEFAULT ''        -- [16] set at creation; set again to the return time when all is returned
);
CREATE INDEX BaoHanh_ThoiGian ON BaoHanh (ThoiGian);

-- Items sent out for warranty (phiếu gửi bảo hành): the supplier-side twin of BaoHanh, same columns. The name is
-- BaoHanh + pool 70264 ("_Gui"), the suffix that GenerateTicketCode(true) appends (as goods-in appends 3352).
-- MaKH is KhachHang_NhapHang.Ma (the supplier). Loai: 71904 nothing back yet, 1946 part back, 63473 all back.
-- Writers: Form1.WarrantySendSave.cs SaveAndPrintWarranty (mended literal INSERT), CapNhatGuiBaoHanh (missing form),
--   Form1.WarrantySendList.cs DeleteWarrantyClick (mended literal DELETE), GhiChu(code, 3) (missing form).
-- Readers: view BaoHanh_Gui_DS; Form1.WarrantySendList.cs DeleteWarrantyClick (mended literals: [0] MaKH [1] ThoiGian;
--   [0] HangHoa); Form1.CommonHelpers.cs GenerateTicketCode(true) (pool 70273 + 70264); Print_PhieuBaoHanh type 3
--   (missing form).
CREATE TABLE BaoHanh_Gui (
    Ma TEXT PRIMARY KEY,                    -- [0]  ddMMyyyy + pool 70253 + STT
    TongTien INTEGER NOT NULL DEFAULT 0,    -- [1]  0
    Ngay TEXT NOT NULL DEFAULT '',          -- [2]
    MaNV TEXT NOT NULL DEFAULT '',          -- [3]
    STT INTEGER NOT NULL DEFAULT 0,         -- [4]
    DaTra INTEGER NOT NULL DEFAULT 0,       -- [5]  0
    MaKH INTEGER NOT NULL DEFAULT 0,        -- [6]  KhachHang_NhapHang.Ma
    ThoiGian TEXT NOT NULL DEFAULT '',      -- [7]
    HangHoa TEXT NOT NULL DEFAULT '',       -- [8]  packed lines, same format as BaoHanh
    ThanhToan TEXT NOT NULL DEFAULT '',     -- [9]
    GhiChu TEXT NOT NULL DEFAULT '',        -- [10]
    Loai TEXT NOT NULL DEFAULT '4',         -- [11] 71904 / 1946 / 63473
    TimKiem TEXT NOT NULL DEFAULT '',       -- [12]
    HenTra TEXT NOT NULL DEFAULT 'False',   -- [13]
    NgayHenTra TEXT NOT NULL DEFAULT '',    -- [14]
    TimKiemHang TEXT NOT NULL DEFAULT '',   -- [15]
    NgayTra TEXT NOT NULL DEFAULT ''        -- [16] the time everything came back
);
CREATE INDEX BaoHanh_Gui_ThoiGian ON BaoHanh_Gui (ThoiGian);

-- The received-ticket list and the update form: BaoHanh [0..16], then the customer's name [17], address [18],
-- phone [19] and unaccented name [20] (the shared filters 71216 "SDT" and 71257 "TenKhongDau" use them).
-- SELECT * readers: pool 95359 / 94749 / 95053 (Form1.WarrantyReceiveListLoad.cs RunReport:
--   [0][3][7][8][10][11][13][14][16][17]), CapNhatBaoHanh.LoadForm (CapNhatBaoHanh.cs, mended literal:
--   [0][6][8][10][11][13][14][17][18][19]).
CREATE VIEW BaoHanh_KhachHang AS
    SELECT b.Ma, b.TongTien, b.Ngay, b.MaNV, b.STT, b.DaTra, b.MaKH, b.ThoiGian, b.HangHoa, b.ThanhToan, b.GhiChu,
           b.Loai, b.TimKiem, b.HenTra, b.NgayHenTra, b.TimKiemHang, b.NgayTra,
           IFNULL(k.Ten, '') AS TenKH, IFNULL(k.DiaChi, '') AS DiaChi, IFNULL(k.DienThoai, '') AS SDT,
           IFNULL(k.TenKhongDau, '') AS TenKhongDau
    FROM BaoHanh b LEFT JOIN KhachHang k ON k.Ma = b.MaKH;

-- The sent list in the order Form1.WarrantySendListLoad.cs SearchWarrantyRecords reads (mended literal "SELECT * FROM
-- BaoHanh_Gui_DS ..."): [0] Ma [3] MaNV [6] MaKH [7] ThoiGian [8] HangHoa [10] GhiChu [11] Loai, [14] NgayTra (shown
-- when Loai = 63473), [15] the supplier's name (column 5 "Nơi bảo hành"); then the search columns.
CREATE VIEW BaoHanh_Gui_DS AS
    SELECT g.Ma, g.TongTien, g.Ngay, g.MaNV, g.STT, g.DaTra, g.MaKH, g.ThoiGian, g.HangHoa, g.ThanhToan, g.GhiChu,
           g.Loai, g.TimKiem, g.HenTra, g.NgayTra, IFNULL(n.Ten, '') AS TenKH, g.TimKiemHang, g.NgayHenTra
    FROM BaoHanh_Gui g LEFT JOIN KhachHang_NhapHang n ON n.Ma = g.MaKH;

-- Warranty stock documents (phiếu kho bảo hành): goods moved from the main stock into the held warranty stock
-- (LoaiPhieu '0': SoLuong -n, SoLuongGiu +n) or back (LoaiPhieu '1': SoLuong +n, SoLuongGiu -n). Table and column
-- names are the literal ones of NhapTuKhoHang (NhapTuKhoHang.cs).
-- Writers: NhapTuKhoHang.sanpham (literal INSERT/UPDATE, mended), pool 99791 (Form1.WarrantyStockDelete.cs
--   ProcessSelectedWarranty / ProcessCheckedWarranty), GhiChu(code, 4) (missing form: GhiChu, MaSoChungTu_KhongDau).
-- Readers: NhapTuKhoHang.MainScreen_Load (literal: [0] lines [1] note), view PhieuNhapHang_DS.
CREATE TABLE PhieuNhapHang (
    SoChungTu TEXT PRIMARY KEY,                        -- [0] ddMMyyyy/n
    NgayNhap TEXT NOT NULL DEFAULT '',                 -- [1] 'yyyy-MM-dd'
    NguoiMua TEXT NOT NULL DEFAULT '',                 -- [2] users.id (list column 3 "Mã NV")
    SoBan INTEGER NOT NULL DEFAULT 0,                  -- [3] number of the document in its day
    GioNhan TEXT NOT NULL DEFAULT '',                  -- [4] 'yyyy-MM-dd HH:mm:ss' (list date and filter)
    StrArr_HangHoaDieuChinh TEXT NOT NULL DEFAULT '',  -- [5] "code S qty S code S qty", S = pool 1856
    GhiChu TEXT NOT NULL DEFAULT '',                   -- [6] note (list column 8)
    MaSoChungTu_KhongDau TEXT NOT NULL DEFAULT '',     -- [7] note + '@' + note without diacritics
    LoaiPhieu TEXT NOT NULL DEFAULT '0'                -- [8] '0' into the warranty stock, '1' back to the main stock
);

-- LoadInventoryRows' list: PhieuNhapHang [0..8] in its own order, then aliases for the fragments shared with the
-- sales lists: ThoiGian (tail 71780), Ma = the lines (71111 "Ma LIKE": filter 5 "Tên hàng"), MaNV = the unaccented
-- note (71308 "MaNV LIKE": filter 8 "Ghi chú"), HangHoa = the lines (99657).
-- Readers: pool 99523 (Form1.WarrantyStock.cs LoadInventoryRows, SELECT *: [0][2][4][5][6][8]), 99657
--   (Form1.WarrantyStockDelete.cs: [0] lines); filters 99359, 99394, 99431, 99482, 71111, 71308.
CREATE VIEW PhieuNhapHang_DS AS
    SELECT SoChungTu, NgayNhap, NguoiMua, SoBan, GioNhan, StrArr_HangHoaDieuChinh, GhiChu, MaSoChungTu_KhongDau,
           LoaiPhieu, GioNhan AS ThoiGian, StrArr_HangHoaDieuChinh AS Ma, MaSoChungTu_KhongDau AS MaNV,
           StrArr_HangHoaDieuChinh AS HangHoa
    FROM PhieuNhapHang;

-- Warranty receipts of the "new" receive screen (layout 0: NhanBaoHanh, mainDataGrid): one item a row. Table and
-- column names are the literal ones of Form1.WarrantyGroupsAndTicketSearch.cs RunSearch (explicit list, read by position).
-- Writers: NhanBaoHanh (missing form; also HangHoa.SoLuongGiu +1), pool 103848 (Form1.WarrantyTickets.cs
--   OpenReceiptDocument / OpenSelectedReceiptDocuments).
-- Readers: RunSearch (literal: [0][3][6][7][8][11][12]), pool 103678 ([0] packed [1] Ngay_Goc [2] Pending),
--   view Hang_Bao_Hanh_Giu, Print_PhieuBaoHanh types 6 and 7 (missing form).
CREATE TABLE Hang_Bao_Hanh (
    So_HBH TEXT PRIMARY KEY,                      -- [0]  receipt code
    Ngay_Hang_Bao_Hanh TEXT NOT NULL DEFAULT '',  -- [1]  'yyyy-MM-dd'
    Ma_Hang_Bao_Hanh TEXT NOT NULL DEFAULT '',    -- [2]  item code (HangHoa.Ma); RunSearch searches lower(..)
    Ten_Hang_Bao_Hanh TEXT NOT NULL DEFAULT '',   -- [3]  users.id of the receiver (list column 3 "Mã NV")
    Khach_Hang TEXT NOT NULL DEFAULT '',          -- [4]  customer name (searched)
    Doi_Tuong TEXT NOT NULL DEFAULT '',           -- [5]  warranty group: Nhom_Bao_Hanh_Hang.Ten_Nhom
    Dien_Giai TEXT NOT NULL DEFAULT '',           -- [6]  description (searched)
    Ngay_Goc TEXT NOT NULL DEFAULT '',            -- [7]  'yyyy-MM-dd HH:mm:ss' received (list date and filter)
    MaBH_TenBH_Nhom_Cap TEXT NOT NULL DEFAULT '', -- [8]  packed 16 fields, separator pool 5562 (notes §3)
    S_Seri TEXT NOT NULL DEFAULT '',              -- [9]  serial
    Da_Nhap_Kho TEXT NOT NULL DEFAULT 'False',    -- [10] 'True' = put into the warranty stock
    Pending TEXT NOT NULL DEFAULT 'False',        -- [11] 'False' = held, 'True' = returned to the customer
    Ngay_Nhap_Kho TEXT NOT NULL DEFAULT '',       -- [12] return time when Pending = 'True'
    Accepted_Status TEXT NOT NULL DEFAULT '',     -- [13] free status text
    Ghi_Chu TEXT NOT NULL DEFAULT ''              -- [14] note (searched)
);

-- Held layout-0 receipts counted by item and warranty group.
-- Readers: pool 69428, 69586 + group + 69069 (Form1.WarrantyGoodsList.cs LoadShortSelectionResults: [0] item,
--   [1] count (Convert.ToInt64), [2] group), 69691 (its NameTable: [0] item [1] group [2] count).
CREATE VIEW Hang_Bao_Hanh_Giu AS
    SELECT Ma_Hang_Bao_Hanh AS Ma, COUNT(*) AS SoLuong, Doi_Tuong AS Nhom
    FROM Hang_Bao_Hanh WHERE Pending = 'False'
    GROUP BY Ma_Hang_Bao_Hanh, Doi_Tuong;

-- Warranty product groups (nhóm hàng bảo hành). Names are the literal ones of Form1.WarrantyGroupsAndTicketSearch.cs.
-- Readers: ReloadGroups (literal "select Ten_Nhom from Nhom_Bao_Hanh_Hang", [0]), NhomSanPhamBaoHanh(name) and
--   NhanBaoHanh.CapNhatNhomBaoHanh (missing forms). Writers: NhomSanPhamBaoHanh (missing form), OnDeleteGroupClick2
--   (literal delete, mended to Ten_Nhom: the grid cell it passes holds the name).
CREATE TABLE Nhom_Bao_Hanh_Hang (
    Ma_Nhom_Hang INTEGER PRIMARY KEY AUTOINCREMENT,
    Ten_Nhom TEXT NOT NULL UNIQUE,
    GhiChu TEXT NOT NULL DEFAULT ''
);

INSERT INTO group_users (name, bool_ManHinh_BanHang, bool_ManHinh_BanHang_BanHang, bool_ManHinh_BanHang_BaoCao, bool_ManHinh_BanHang_CapNhatCongNo, bool_ManHinh_BanHang_CapNhatDonHang, bool_ManHinh_BanHang_CongNo, bool_ManHinh_BanHang_KhachHang, bool_ManHinh_BanHang_KhachHang_Export, bool_ManHinh_BanHang_KhachHang_Import, bool_ManHinh_BanHang_KhachHang_Sua, bool_ManHinh_BanHang_KhachHang_SuaNhom, bool_ManHinh_BanHang_KhachHang_Them, bool_ManHinh_BanHang_KhachHang_ThemNhom, bool_ManHinh_BanHang_KhachHang_Xoa, bool_ManHinh_BanHang_KhachHang_XoaNhom, bool_ManHinh_BanHang_XoaDonHang, bool_ManHinh_BaoHanh, bool_ManHinh_BaoHanh_CapNhatGuiBaoHanh, bool_ManHinh_BaoHanh_CapNhatNhanBaoHanh, bool_ManHinh_BaoHanh_GuiBaoHanh, bool_ManHinh_BaoHanh_NhanBaoHanh, bool_ManHinh_BaoHanh_TonKho, bool_ManHinh_BaoHanh_TonKho_CapNhat, bool_ManHinh_BaoHanh_TonKho_Nhap, bool_ManHinh_BaoHanh_TonKho_Xoa, bool_ManHinh_BaoHanh_XoaGuiBaoHanh, bool_ManHinh_BaoHanh_XoaNhanBaoHanh, bool_ManHinh_HangHoa, bool_ManHinh_HangHoa_Export, bool_ManHinh_HangHoa_HangHoa, bool_ManHinh_HangHoa_HienThiGiaMua, bool_ManHinh_HangHoa_Import, bool_ManHinh_HangHoa_SuaHangHoa, bool_ManHinh_HangHoa_SuaNhom, bool_ManHinh_HangHoa_ThemHangHoa, bool_ManHinh_HangHoa_ThemNhom, bool_ManHinh_HangHoa_TonKho, bool_ManHinh_HangHoa_XoaHangHoa, bool_ManHinh_HangHoa_XoaNhom, bool_ManHinh_MayChuDuLieu, bool_ManHinh_NgayLamViec, bool_ManHinh_NhanVien, bool_ManHinh_NhanVien_NhanVien, bool_ManHinh_NhanVien_PhanQuyen, bool_ManHinh_NhanVien_SuaNhom, bool_ManHinh_NhanVien_ThemNhom, bool_ManHinh_NhanVien_XoaNhom, bool_ManHinh_NhapHang, bool_ManHinh_NhapHang_BaoCao, bool_ManHinh_NhapHang_CapNhatCongNo, bool_ManHinh_NhapHang_CapNhatDonHang, bool_ManHinh_NhapHang_CongNo, bool_ManHinh_NhapHang_KhachHang, bool_ManHinh_NhapHang_KhachHang_Export, bool_ManHinh_NhapHang_KhachHang_Import, bool_ManHinh_NhapHang_KhachHang_Sua, bool_ManHinh_NhapHang_KhachHang_SuaNhom, bool_ManHinh_NhapHang_KhachHang_Them, bool_ManHinh_NhapHang_KhachHang_ThemNhom, bool_ManHinh_NhapHang_KhachHang_Xoa, bool_ManHinh_NhapHang_KhachHang_XoaNhom, bool_ManHinh_NhapHang_NhapHang, bool_ManHinh_NhapHang_TraHang, bool_ManHinh_NhapHang_XoaDonHang, bool_ManHinh_PhucHoiDuLieu, bool_ManHinh_TenPhieuIn, bool_ManHinh_ThongKe, bool_ManHinh_ThongKe_DoanhSo, bool_ManHinh_ThongKe_DoanhThu, bool_ManHinh_ThongKe_LoiNhuan, bool_ManHinh_ThuChi, bool_ManHinh_ThuChi_SuaThuChi, bool_ManHinh_ThuChi_ThemThuChi, bool_ManHinh_ThuChi_ThuChi, bool_ManHinh_ThuChi_XoaThuChi) VALUES ('Administrator', 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
INSERT INTO users (id, name, NgayTao, group_users, password, loai_user) VALUES ('admin', 'Quản trị', '2026-01-01 00:00:00', 'Administrator', 'admin', '0');
