/*
 * Copies saved display settings, held in form-level bool and int fields, onto the form's controls
 * so the settings screen and the grids agree. Each bool shows or hides one grid column at a fixed
 * index and sets its check box to the same value. Each int becomes a combo box's SelectedIndex.
 * The fields must already hold their loaded values before any of these methods runs, and every
 * grid needs at least as many columns as the highest index used on it. ApplyDisplaySettings also
 * moves and resizes controls by fixed pixel amounts measured from where they currently are.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System.Management;

namespace Quanlybanhang
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region UpdateWarrantyStockColumns
        /// <summary>
        /// Syncs exportGrid columns 3, 4 and 8 with the three bool_BaoHanh_TonKho_ fields. Columns
        /// 0–2, 5–7 and any above 8 are left as they are. If the grid has fewer than 9 columns,
        /// Columns[8] throws ArgumentOutOfRangeException.
        /// </summary>
        private void UpdateWarrantyStockColumns()
        {
            // In every pair below, the column and its box take the same value. Setting Checked
            // raises the box's CheckedChanged event only when the value actually changes, so any
            // handler attached to the box also runs during this sync.
            if (bool_BaoHanh_TonKho_MaNhanVien)
            {
                exportGrid.Columns[3].Visible = true;
                cb_BaoHanh_TonKho_MaNhanVien.Checked = true;
            }
            else
            {
                exportGrid.Columns[3].Visible = false;
                cb_BaoHanh_TonKho_MaNhanVien.Checked = false;
            }
            // Column 4 is paired with bool_BaoHanh_TonKho_SoChungTu. The same index 4 carries this
            // setting's counterpart in every other grid in this file.
            if (bool_BaoHanh_TonKho_SoChungTu)
            {
                exportGrid.Columns[4].Visible = true;
                cb_BaoHanh_TonKho_SoChungTu.Checked = true;
            }
            else
            {
                exportGrid.Columns[4].Visible = false;
                cb_BaoHanh_TonKho_SoChungTu.Checked = false;
            }
            // Column 8 on this grid is paired with the bool_BaoHanh_TonKho_GhiChu setting. On the
            // other grids that setting's counterpart sits at 12, 15, 13, 17 or 16, so the indices
            // cannot be copied between methods.
            if (bool_BaoHanh_TonKho_GhiChu)
            {
                exportGrid.Columns[8].Visible = true;
                cb_BaoHanh_TonKho_GhiChu.Checked = true;
            }
            else
            {
                exportGrid.Columns[8].Visible = false;
                cb_BaoHanh_TonKho_GhiChu.Checked = false;
            }
        }
        #endregion
        #region UpdateSendWarrantyColumns
        /// <summary>
        /// Syncs eight warrantyGrid columns (3, 4, 7, 8, 10, 11, 12 and 17) with the
        /// bool_GuiBaoHanh_ fields. Because column 17 is used, the grid must have at least 18
        /// columns. Indices 5, 6, 9 and 13–16 are not touched.
        /// </summary>
        private void UpdateSendWarrantyColumns()
        {
            if (bool_GuiBaoHanh_MaNhanVien)
            {
                warrantyGrid.Columns[3].Visible = true;
                checkBoxEmployeeCode.Checked = true;
            }
            else
            {
                warrantyGrid.Columns[3].Visible = false;
                checkBoxEmployeeCode.Checked = false;
            }
            if (bool_GuiBaoHanh_SoChungTu)
            {
                warrantyGrid.Columns[4].Visible = true;
                checkBoxDocumentNumber.Checked = true;
            }
            else
            {
                warrantyGrid.Columns[4].Visible = false;
                checkBoxDocumentNumber.Checked = false;
            }
            // The index jumps from 4 to 7 here, so columns 5 and 6 keep whatever visibility they
            // already had.
            if (bool_GuiBaoHanh_SoSeri)
            {
                warrantyGrid.Columns[7].Visible = true;
                checkBoxSerial.Checked = true;
            }
            else
            {
                warrantyGrid.Columns[7].Visible = false;
                checkBoxSerial.Checked = false;
            }
            if (bool_GuiBaoHanh_MoTaLoi)
            {
                warrantyGrid.Columns[8].Visible = true;
                checkBoxDefect.Checked = true;
            }
            else
            {
                warrantyGrid.Columns[8].Visible = false;
                checkBoxDefect.Checked = false;
            }
            if (bool_GuiBaoHanh_PhuKien)
            {
                warrantyGrid.Columns[10].Visible = true;
                checkBoxAccessory.Checked = true;
            }
            else
            {
                warrantyGrid.Columns[10].Visible = false;
                checkBoxAccessory.Checked = false;
            }
            if (bool_GuiBaoHanh_NgayTra)
            {
                warrantyGrid.Columns[11].Visible = true;
                checkBoxReturnDate.Checked = true;
            }
            else
            {
                warrantyGrid.Columns[11].Visible = false;
                checkBoxReturnDate.Checked = false;
            }
            if (bool_GuiBaoHanh_GhiChu)
            {
                warrantyGrid.Columns[12].Visible = true;
                checkBoxNote.Checked = true;
            }
            else
            {
                warrantyGrid.Columns[12].Visible = false;
                checkBoxNote.Checked = false;
            }
            // Column 17 is paired with sendWarrantyCheckBox rather than a box named after the
            // bool_GuiBaoHanh_TraHang field. Changing either the field or the box means changing
            // this pair.
            if (bool_GuiBaoHanh_TraHang)
            {
                warrantyGrid.Columns[17].Visible = true;
                sendWarrantyCheckBox.Checked = true;
            }
            else
            {
                warrantyGrid.Columns[17].Visible = false;
                sendWarrantyCheckBox.Checked = false;
            }
        }
        #endregion
        #region ApplyReceiveWarrantyColumns
        /// <summary>
        /// Chooses one of two layouts from int_GiaoDienBaoHanh and syncs only that layout's grid.
        /// The other grid keeps its current column state, so switching layouts later needs this
        /// method to run again.
        /// </summary>
        private void ApplyReceiveWarrantyColumns()
        {
            // Only the exact value 1 selects resultGrid2 with the plain bool_NhanBaoHanh_ fields.
            // Any other value, for example 0, 2 or -1, falls to the else branch and uses
            // mainDataGrid.
            if (int_GiaoDienBaoHanh == 1)
            {
                if (bool_NhanBaoHanh_MaNhanVien)
                {
                    resultGrid2.Columns[3].Visible = true;
                    cb_NhanBaoHanh_MaNhanVien.Checked = true;
                }
                else
                {
                    resultGrid2.Columns[3].Visible = false;
                    cb_NhanBaoHanh_MaNhanVien.Checked = false;
                }
                if (bool_NhanBaoHanh_SoChungTu)
                {
                    resultGrid2.Columns[4].Visible = true;
                    cb_NhanBaoHanh_SoChungTu.Checked = true;
                }
                else
                {
                    resultGrid2.Columns[4].Visible = false;
                    cb_NhanBaoHanh_SoChungTu.Checked = false;
                }
                if (bool_NhanBaoHanh_SoSeri)
                {
                    resultGrid2.Columns[7].Visible = true;
                    cb_NhanBaoHanh_SoSeri.Checked = true;
                }
                else
                {
                    resultGrid2.Columns[7].Visible = false;
                    cb_NhanBaoHanh_SoSeri.Checked = false;
                }
                if (bool_NhanBaoHanh_MoTaLoi)
                {
                    resultGrid2.Columns[8].Visible = true;
                    cb_NhanBaoHanh_MoTaLoi.Checked = true;
                }
                else
                {
                    resultGrid2.Columns[8].Visible = false;
                    cb_NhanBaoHanh_MoTaLoi.Checked = false;
                }
                if (bool_NhanBaoHanh_GiaSuaChua)
                {
                    resultGrid2.Columns[10].Visible = true;
                    cb_NhanBaoHanh_GiaSuaChua.Checked = true;
                }
                else
                {
                    resultGrid2.Columns[10].Visible = false;
                    cb_NhanBaoHanh_GiaSuaChua.Checked = false;
                }
                // Indices here are not in field order. bool_NhanBaoHanh_NgayMua drives column 12
                // and the next block drives column 11, so reordering these blocks is harmless but
                // renumbering them is not.
                if (bool_NhanBaoHanh_NgayMua)
                {
                    resultGrid2.Columns[12].Visible = true;
                    cb_NhanBaoHanh_NgayMua.Checked = true;
                }
                else
                {
                    resultGrid2.Columns[12].Visible = false;
                    cb_NhanBaoHanh_NgayMua.Checked = false;
                }
                if (bool_NhanBaoHanh_PhuKien)
                {
                    resultGrid2.Columns[11].Visible = true;
                    cb_NhanBaoHanh_PhuKien.Checked = true;
                }
                else
                {
                    resultGrid2.Columns[11].Visible = false;
                    cb_NhanBaoHanh_PhuKien.Checked = false;
                }
                // Columns 13, 14 and 15 follow in sequence for the remaining date and note
                // settings.
                if (bool_NhanBaoHanh_NgayHenTra)
                {
                    resultGrid2.Columns[13].Visible = true;
                    cb_NhanBaoHanh_NgayHenTra.Checked = true;
                }
                else
                {
                    resultGrid2.Columns[13].Visible = false;
                    cb_NhanBaoHanh_NgayHenTra.Checked = false;
                }
                if (bool_NhanBaoHanh_NgayTra)
                {
                    resultGrid2.Columns[14].Visible = true;
                    cb_NhanBaoHanh_NgayTra.Checked = true;
                }
                else
                {
                    resultGrid2.Columns[14].Visible = false;
                    cb_NhanBaoHanh_NgayTra.Checked = false;
                }
                if (bool_NhanBaoHanh_GhiChu)
                {
                    resultGrid2.Columns[15].Visible = true;
                    cb_NhanBaoHanh_GhiChu.Checked = true;
                }
                else
                {
                    resultGrid2.Columns[15].Visible = false;
                    cb_NhanBaoHanh_GhiChu.Checked = false;
                }
                // Column 20 is the highest index on resultGrid2, so that grid needs at least 21
                // columns. It pairs with receiveWarrantyCheckBox.
                if (bool_NhanBaoHanh_TraHang)
                {
                    resultGrid2.Columns[20].Visible = true;
                    receiveWarrantyCheckBox.Checked = true;
                }
                else
                {
                    resultGrid2.Columns[20].Visible = false;
                    receiveWarrantyCheckBox.Checked = false;
                }
            }
            else
            {
                // This layout reads the _Moi fields plus bool_NhanBaoHanh_CauHinh. It drives
                // mainDataGrid columns 3, 4 and then 7 through 17 with one setting each, so
                // columns 0–2, 5 and 6 are never changed here.
                if (bool_NhanBaoHanh_MaNhanVien_Moi)
                {
                    mainDataGrid.Columns[3].Visible = true;
                    employeeIdCheck.Checked = true;
                }
                else
                {
                    mainDataGrid.Columns[3].Visible = false;
                    employeeIdCheck.Checked = false;
                }
                if (bool_NhanBaoHanh_SoChungTu_Moi)
                {
                    mainDataGrid.Columns[4].Visible = true;
                    documentNumberCheck.Checked = true;
                }
                else
                {
                    mainDataGrid.Columns[4].Visible = false;
                    documentNumberCheck.Checked = false;
                }
                if (bool_NhanBaoHanh_SoSeri_Moi)
                {
                    mainDataGrid.Columns[7].Visible = true;
                    serialNumberCheck.Checked = true;
                }
                else
                {
                    mainDataGrid.Columns[7].Visible = false;
                    serialNumberCheck.Checked = false;
                }
                // bool_NhanBaoHanh_CauHinh has no _Moi suffix, yet it is read only in this branch
                // and drives column 8, between the serial column at 7 and column 9.
                if (bool_NhanBaoHanh_CauHinh)
                {
                    mainDataGrid.Columns[8].Visible = true;
                    configurationCheck.Checked = true;
                }
                else
                {
                    mainDataGrid.Columns[8].Visible = false;
                    configurationCheck.Checked = false;
                }
                if (bool_NhanBaoHanh_LoiLucNhan_Moi)
                {
                    mainDataGrid.Columns[9].Visible = true;
                    reportedFaultCheck.Checked = true;
                }
                else
                {
                    mainDataGrid.Columns[9].Visible = false;
                    reportedFaultCheck.Checked = false;
                }
                if (bool_NhanBaoHanh_PhuKien_Moi)
                {
                    mainDataGrid.Columns[10].Visible = true;
                    accessoriesCheck.Checked = true;
                }
                else
                {
                    mainDataGrid.Columns[10].Visible = false;
                    accessoriesCheck.Checked = false;
                }
                if (bool_NhanBaoHanh_ChiPhi_Moi)
                {
                    mainDataGrid.Columns[11].Visible = true;
                    costCheck.Checked = true;
                }
                else
                {
                    mainDataGrid.Columns[11].Visible = false;
                    costCheck.Checked = false;
                }
                if (bool_NhanBaoHanh_BaoHanh_Moi)
                {
                    mainDataGrid.Columns[12].Visible = true;
                    warrantyPeriodCheck.Checked = true;
                }
                else
                {
                    mainDataGrid.Columns[12].Visible = false;
                    warrantyPeriodCheck.Checked = false;
                }
                if (bool_NhanBaoHanh_GhiChu_Moi)
                {
                    mainDataGrid.Columns[13].Visible = true;
                    notesCheck.Checked = true;
                }
                else
                {
                    mainDataGrid.Columns[13].Visible = false;
                    notesCheck.Checked = false;
                }
                if (bool_NhanBaoHanh_NgayMua_Moi)
                {
                    mainDataGrid.Columns[14].Visible = true;
                    purchaseDateCheck.Checked = true;
                }
                else
                {
                    mainDataGrid.Columns[14].Visible = false;
                    purchaseDateCheck.Checked = false;
                }
                if (bool_NhanBaoHanh_NgayHenTra_Moi)
                {
                    mainDataGrid.Columns[15].Visible = true;
                    returnDueDateCheck.Checked = true;
                }
                else
                {
                    mainDataGrid.Columns[15].Visible = false;
                    returnDueDateCheck.Checked = false;
                }
                if (bool_NhanBaoHanh_NgayTra_Moi)
                {
                    mainDataGrid.Columns[16].Visible = true;
                    returnDateCheck.Checked = true;
                }
                else
                {
                    mainDataGrid.Columns[16].Visible = false;
                    returnDateCheck.Checked = false;
                }
                // Column 17 is the highest used here, so mainDataGrid needs at least 18 columns.
                // That is three fewer than resultGrid2 needs in the other layout.
                if (bool_NhanBaoHanh_TraHang_Moi)
                {
                    mainDataGrid.Columns[17].Visible = true;
                    returnGoodsCheck.Checked = true;
                }
                else
                {
                    mainDataGrid.Columns[17].Visible = false;
                    returnGoodsCheck.Checked = false;
                }
            }
        }
        #endregion
        #region UpdateReportColumns
        /// <summary>
        /// Syncs SalesDetailGrid columns 3, 4, 11, 7 and 17 with the bool_BaoCao_ fields. The
        /// blocks are not in ascending column order: column 11 is set before column 7.
        /// </summary>
        private void UpdateReportColumns()
        {
            if (bool_BaoCao_MaNhanVien)
            {
                SalesDetailGrid.Columns[3].Visible = true;
                cb_BaoCao_MaNhanVien.Checked = true;
            }
            else
            {
                SalesDetailGrid.Columns[3].Visible = false;
                cb_BaoCao_MaNhanVien.Checked = false;
            }
            if (bool_BaoCao_SoChungTu)
            {
                SalesDetailGrid.Columns[4].Visible = true;
                cb_BaoCao_SoChungTu.Checked = true;
            }
            else
            {
                SalesDetailGrid.Columns[4].Visible = false;
                cb_BaoCao_SoChungTu.Checked = false;
            }
            if (bool_BaoCao_KhuyenMai)
            {
                SalesDetailGrid.Columns[11].Visible = true;
                cb_BaoCao_KhuyenMai.Checked = true;
            }
            else
            {
                SalesDetailGrid.Columns[11].Visible = false;
                cb_BaoCao_KhuyenMai.Checked = false;
            }
            // bool_BaoCao_DonViTinh drives column 7 on this grid. Its counterpart on orderGrid in
            // UpdateRefreshColumns is column 6, so the same kind of setting sits at different
            // indices on different grids.
            if (bool_BaoCao_DonViTinh)
            {
                SalesDetailGrid.Columns[7].Visible = true;
                cb_BaoCao_DonViTinh.Checked = true;
            }
            else
            {
                SalesDetailGrid.Columns[7].Visible = false;
                cb_BaoCao_DonViTinh.Checked = false;
            }
            // Column 17 is the highest here. SalesDetailGrid must have at least 18 columns.
            if (bool_BaoCao_GhiChu)
            {
                SalesDetailGrid.Columns[17].Visible = true;
                cb_BaoCao_GhiChu.Checked = true;
            }
            else
            {
                SalesDetailGrid.Columns[17].Visible = false;
                cb_BaoCao_GhiChu.Checked = false;
            }
        }
        #endregion
        #region UpdateRefreshColumns
        /// <summary>
        /// Syncs orderGrid with the bool_refresh_ fields using columns 3, 4, 10, 6 and 16. Past
        /// column 4, each index is one lower than the matching column on SalesDetailGrid (11→10,
        /// 7→6, 17→16).
        /// </summary>
        private void UpdateRefreshColumns()
        {
            if (bool_refresh_MaNhanVien)
            {
                orderGrid.Columns[3].Visible = true;
                cb_refresh_MaNhanVien.Checked = true;
            }
            else
            {
                orderGrid.Columns[3].Visible = false;
                cb_refresh_MaNhanVien.Checked = false;
            }
            if (bool_refresh_SoChungTu)
            {
                orderGrid.Columns[4].Visible = true;
                cb_refresh_SoChungTu.Checked = true;
            }
            else
            {
                orderGrid.Columns[4].Visible = false;
                cb_refresh_SoChungTu.Checked = false;
            }
            if (bool_refresh_KhuyenMai)
            {
                orderGrid.Columns[10].Visible = true;
                cb_refresh_KhuyenMai.Checked = true;
            }
            else
            {
                orderGrid.Columns[10].Visible = false;
                cb_refresh_KhuyenMai.Checked = false;
            }
            if (bool_refresh_DonViTinh)
            {
                orderGrid.Columns[6].Visible = true;
                cb_refresh_DonViTinh.Checked = true;
            }
            else
            {
                orderGrid.Columns[6].Visible = false;
                cb_refresh_DonViTinh.Checked = false;
            }
            // Column 16 is the highest on orderGrid here, so it needs at least 17 columns.
            if (bool_refresh_GhiChu)
            {
                orderGrid.Columns[16].Visible = true;
                cb_refresh_GhiChu.Checked = true;
            }
            else
            {
                orderGrid.Columns[16].Visible = false;
                cb_refresh_GhiChu.Checked = false;
            }
        }
        #endregion
        #region UpdateImportReportColumns
        /// <summary>
        /// Uses the same column layout as UpdateReportColumns (3, 4, 11, 7, 17), applied to
        /// ImportOrdersGrid and read from the _NhapHang fields. A change to one grid's column order
        /// needs the matching change in both methods.
        /// </summary>
        private void UpdateImportReportColumns()
        {
            if (bool_BaoCao_MaNhanVien_NhapHang)
            {
                ImportOrdersGrid.Columns[3].Visible = true;
                cb_BaoCao_MaNhanVien_NhapHang.Checked = true;
            }
            else
            {
                ImportOrdersGrid.Columns[3].Visible = false;
                cb_BaoCao_MaNhanVien_NhapHang.Checked = false;
            }
            if (bool_BaoCao_SoChungTu_NhapHang)
            {
                ImportOrdersGrid.Columns[4].Visible = true;
                cb_BaoCao_SoChungTu_NhapHang.Checked = true;
            }
            else
            {
                ImportOrdersGrid.Columns[4].Visible = false;
                cb_BaoCao_SoChungTu_NhapHang.Checked = false;
            }
            if (bool_BaoCao_KhuyenMai_NhapHang)
            {
                ImportOrdersGrid.Columns[11].Visible = true;
                cb_BaoCao_KhuyenMai_NhapHang.Checked = true;
            }
            else
            {
                ImportOrdersGrid.Columns[11].Visible = false;
                cb_BaoCao_KhuyenMai_NhapHang.Checked = false;
            }
            if (bool_BaoCao_DonViTinh_NhapHang)
            {
                ImportOrdersGrid.Columns[7].Visible = true;
                cb_BaoCao_DonViTinh_NhapHang.Checked = true;
            }
            else
            {
                ImportOrdersGrid.Columns[7].Visible = false;
                cb_BaoCao_DonViTinh_NhapHang.Checked = false;
            }
            // Column 17 on ImportOrdersGrid means at least 18 columns must exist.
            if (bool_BaoCao_GhiChu_NhapHang)
            {
                ImportOrdersGrid.Columns[17].Visible = true;
                cb_BaoCao_GhiChu_NhapHang.Checked = true;
            }
            else
            {
                ImportOrdersGrid.Columns[17].Visible = false;
                cb_BaoCao_GhiChu_NhapHang.Checked = false;
            }
        }
        #endregion
        #region UpdateImportRefreshColumns
        /// <summary>
        /// Uses the same column layout as UpdateRefreshColumns (3, 4, 10, 6, 16), applied to
        /// ImportDetailGrid with the bool_refresh_ …_NhapHang fields.
        /// </summary>
        private void UpdateImportRefreshColumns()
        {
            if (bool_refresh_MaNhanVien_NhapHang)
            {
                ImportDetailGrid.Columns[3].Visible = true;
                cb_refresh_MaNhanVien_NhapHang.Checked = true;
            }
            else
            {
                ImportDetailGrid.Columns[3].Visible = false;
                cb_refresh_MaNhanVien_NhapHang.Checked = false;
            }
            if (bool_refresh_SoChungTu_NhapHang)
            {
                ImportDetailGrid.Columns[4].Visible = true;
                cb_refresh_SoChungTu_NhapHang.Checked = true;
            }
            else
            {
                ImportDetailGrid.Columns[4].Visible = false;
                cb_refresh_SoChungTu_NhapHang.Checked = false;
            }
            if (bool_refresh_KhuyenMai_NhapHang)
            {
                ImportDetailGrid.Columns[10].Visible = true;
                cb_refresh_KhuyenMai_NhapHang.Checked = true;
            }
            else
            {
                ImportDetailGrid.Columns[10].Visible = false;
                cb_refresh_KhuyenMai_NhapHang.Checked = false;
            }
            if (bool_refresh_DonViTinh_NhapHang)
            {
                ImportDetailGrid.Columns[6].Visible = true;
                cb_refresh_DonViTinh_NhapHang.Checked = true;
            }
            else
            {
                ImportDetailGrid.Columns[6].Visible = false;
                cb_refresh_DonViTinh_NhapHang.Checked = false;
            }
            // Column 16 is the highest index used on ImportDetailGrid.
            if (bool_refresh_GhiChu_NhapHang)
            {
                ImportDetailGrid.Columns[16].Visible = true;
                cb_refresh_GhiChu_NhapHang.Checked = true;
            }
            else
            {
                ImportDetailGrid.Columns[16].Visible = false;
                cb_refresh_GhiChu_NhapHang.Checked = false;
            }
        }
        #endregion
        #region UpdateCustomerColumns
        // The customer and supplier list columns, and the option lists that the settings row keeps
        // (the number of slips, old or new report layout), as they were saved.
        private void UpdateCustomerColumns()
        {
            // shown and boxes are parallel arrays: slot i pairs the i-th flag with the i-th box.
            // Slots 0–5 are the BanHang customer fields and slots 6–11 the NhapHang ones. Any
            // entry added or moved must change both arrays at the same slot.
            bool[] shown = { bool_BanHang_KhacHang_Email, bool_BanHang_KhacHang_MaSoThue, bool_BanHang_KhacHang_SoTaiKhoan, bool_BanHang_KhacHang_NganHang, bool_BanHang_KhacHang_Fax, bool_BanHang_KhacHang_GhiChu,
                bool_NhapHang_KhacHang_Email, bool_NhapHang_KhacHang_MaSoThue, bool_NhapHang_KhacHang_SoTaiKhoan, bool_NhapHang_KhacHang_NganHang, bool_NhapHang_KhacHang_Fax, bool_NhapHang_KhacHang_GhiChu };
            // The loop bound comes from boxes.Length, so shown must be at least as long as boxes.
            // If shown is shorter, shown[i] throws IndexOutOfRangeException.
            CheckBox[] boxes = { saleEmailCheckBox, saleTaxCodeCheckBox, saleAccountNumberCheckBox, saleBankCheckBox, saleFaxCheckBox, saleNoteCheckBox,
                importEmailCheckBox, importTaxCodeCheckBox, importAccountNumberCheckBox, importBankCheckBox, importFaxCheckBox, importNoteCheckBox };
            // Slots below 6 go to customerGrid and the rest to ThirdCheckGrid. Column 7 + i % 6
            // gives columns 7 to 12 on both grids. For example, i = 8
            // (bool_NhapHang_KhacHang_SoTaiKhoan) picks ThirdCheckGrid and 8 % 6 = 2, so column 9.
            for (int i = 0; i < boxes.Length; i++)
            {
                (i < 6 ? customerGrid : ThirdCheckGrid).Columns[7 + i % 6].Visible = shown[i];
                // The box is given the same flag as its column, as in the if/else pairs above.
                boxes[i].Checked = shown[i];
            }
            // chosen and lists are parallel too. Each stored int is used directly as a
            // SelectedIndex.
            int[] chosen = { int_BanHang_SoTo, int_NhapHang_SoTo, int_BanHang_BaoCao_CuMoi, int_BanHang_CongNo_CuMoi, int_NhapHang_BaoCao_CuMoi, int_NhapHang_CongNo_CuMoi };
            ComboBox[] lists = { cboSalesTable, cboImportTable, cbB_BanHang_tonghop, comboBox_kieu_cn_KH, cbB_NhapHang_tonghop, comboBox_kieu_cn_NCC };
            for (int i = 0; i < lists.Length; i++)
            {
                // A value of -1 clears the selection, and a value below -1 or at or above the item
                // count throws ArgumentOutOfRangeException. The lists must therefore already hold
                // their items when this runs. A change raises SelectedIndexChanged.
                lists[i].SelectedIndex = chosen[i];
            }
        }
        #endregion
        #region ApplyDisplaySettings
        /// <summary>
        /// Besides setting boxes, this method rearranges the sales and import screens. The discount
        /// and menu-group moves add fixed pixel offsets to the controls' current sizes and
        /// positions. Calling it a second time with the same settings applies those offsets again.
        /// </summary>
        private void ApplyDisplaySettings()
        {
            // With sales discount off, CartGrid grows 65 px taller and the controls below it move
            // down 65 px. panel8 moves down 65 and shrinks 65, so its bottom edge stays put. For
            // example, Y 400 with height 200 (bottom 600) becomes Y 465 with height 135 (bottom
            // still 600).
            if (!bool_ChietKhau_BanHang)
            {
                cb_ChietKhau_BanHang.Checked = false;
                CartGrid.Size = new Size(CartGrid.Size.Width, CartGrid.Size.Height + 65);
                groupBox2.Location = new Point(groupBox2.Location.X, groupBox2.Location.Y + 65);
                AddressTextBox.Location = new Point(AddressTextBox.Location.X, AddressTextBox.Location.Y + 65);
                panel8.Location = new Point(panel8.Location.X, panel8.Location.Y + 65);
                panel8.Size = new Size(panel8.Size.Width, panel8.Size.Height - 65);
            }
            else
            {
                // With the discount on, only the box is set and the designer layout is kept
                // unchanged.
                cb_ChietKhau_BanHang.Checked = true;
            }
            // Same 65 px rearrangement for the import screen: ReceiptGrid grows, while groupBox7,
            // PhoneTextBox and panel10 move down and panel10 shrinks by the same amount.
            if (!bool_ChietKhau_NhapHang)
            {
                cb_ChietKhau_NhapHang.Checked = false;
                ReceiptGrid.Size = new Size(ReceiptGrid.Size.Width, ReceiptGrid.Size.Height + 65);
                groupBox7.Location = new Point(groupBox7.Location.X, groupBox7.Location.Y + 65);
                PhoneTextBox.Location = new Point(PhoneTextBox.Location.X, PhoneTextBox.Location.Y + 65);
                panel10.Location = new Point(panel10.Location.X, panel10.Location.Y + 65);
                panel10.Size = new Size(panel10.Size.Width, panel10.Size.Height - 65);
            }
            else
            {
                cb_ChietKhau_NhapHang.Checked = true;
            }
            UpdateSalesPromotionVisibility();
            UpdatePurchasePromotionVisibility();
            // Sales print options: the bool goes straight to the box and the int becomes
            // SelectedIndex, under the same range rule as the combo boxes above.
            cb_CauHinhInHoaDon_InTrucTienRaGiay.Checked = bool_CauHinhInHoaDon_InTrucTienRaGiay;
            cb_CauHinhInHoaDon_LoaiMayIn.SelectedIndex = int_CauHinhInHoaDon_LoaiMayIn;
            // LoadSaleDocumentCodes runs only when bool_luusoluong is true. With the flag false,
            // this method loads nothing and just clears the box.
            if (bool_luusoluong)
            {
                LoadSaleDocumentCodes();
                cb_luuSoLuong.Checked = true;
            }
            else
            {
                cb_luuSoLuong.Checked = false;
            }
            // bool_chinhsuadongia decides whether PriceTextBox can be typed in. The background
            // switches between SystemColors.Window and SystemColors.Control so the box's look
            // matches its ReadOnly state.
            if (bool_chinhsuadongia)
            {
                cb_ChinhSuaDonGia.Checked = true;
                PriceTextBox.ReadOnly = false;
                PriceTextBox.BackColor = SystemColors.Window;
            }
            else
            {
                cb_ChinhSuaDonGia.Checked = false;
                PriceTextBox.ReadOnly = true;
                PriceTextBox.BackColor = SystemColors.Control;
            }
            // Import print options use comboBox1 for the printer type. The same SelectedIndex
            // range rule applies.
            cb_CauHinhInHoaDon_InTrucTienRaGiay_NhapHang.Checked = bool_CauHinhInHoaDon_InTrucTienRaGiay_NhapHang;
            comboBox1.SelectedIndex = int_CauHinhInHoaDon_LoaiMayIn_NhapHang;
            // LoadImportDocumentCodes runs only when bool_luusoluong_NhapHang is true, matching
            // the sales-side pattern above.
            if (bool_luusoluong_NhapHang)
            {
                LoadImportDocumentCodes();
                cb_luuSoLuong_NhapHang.Checked = true;
            }
            else
            {
                cb_luuSoLuong_NhapHang.Checked = false;
            }
            // bool_chinhsuadongia_NhapHang toggles CustomerNameTextBox between editable (Window
            // colour) and read-only (Control colour), in the same way as PriceTextBox on the sales
            // side.
            if (bool_chinhsuadongia_NhapHang)
            {
                cb_ChinhSuaDonGia_NhapHang.Checked = true;
                CustomerNameTextBox.ReadOnly = false;
                CustomerNameTextBox.BackColor = SystemColors.Window;
            }
            else
            {
                cb_ChinhSuaDonGia_NhapHang.Checked = false;
                CustomerNameTextBox.ReadOnly = true;
                CustomerNameTextBox.BackColor = SystemColors.Control;
            }
            // When true, the menu-group combo and its label are hidden and splitSales moves to (0,
            // 5) and gains 34 px of height. The position is absolute, but the height is added to
            // the current value. When false, Panel1 is collapsed so only Panel2 shows and nothing
            // is moved.
            if (bool_NhomThucDon_BanHang)
            {
                chkSalesMenuGroup.Checked = true;
                cboMenuGroup.Hide();
                lblMenuGroup.Hide();
                splitSales.Location = new Point(0, 5);
                splitSales.Size = new Size(splitSales.Size.Width, splitSales.Size.Height + 34);
            }
            else
            {
                chkSalesMenuGroup.Checked = false;
                splitSales.Panel1Collapsed = true;
            }
            // Import-side counterpart: hides cboProductGroup and its label, moves splitImport to
            // (0, 5) and adds 32 px instead of 34. Otherwise it collapses splitImport's Panel1.
            if (bool_NhomSanPham_NhapHang)
            {
                chkImportProductGroup.Checked = true;
                cboProductGroup.Hide();
                lblProductGroup.Hide();
                splitImport.Location = new Point(0, 5);
                splitImport.Size = new Size(splitImport.Size.Width, splitImport.Size.Height + 32);
            }
            else
            {
                chkImportProductGroup.Checked = false;
                splitImport.Panel1Collapsed = true;
            }
            // When true, comboBox02 is hidden. When false, it is shown only if str_quanlybanhang
            // equals one exact text; == is a case-sensitive ordinal comparison. With any other
            // text, comboBox02 keeps whatever visibility it had before.
            if (bool_ManHinhThanhToan_BanHang)
            {
                cbChucNang_BanHang.Checked = true;
                comboBox02.Hide();
            }
            else
            {
                cbChucNang_BanHang.Checked = false;
                if (str_quanlybanhang == "MELTATEC Accounting")
                {
                    comboBox02.Show();
                }
            }
            // Same rule for the import screen with comboBox05 and bool_ManHinhThanhToan_NhapHang.
            // The same exact-text check on str_quanlybanhang decides whether comboBox05 is shown.
            if (bool_ManHinhThanhToan_NhapHang)
            {
                cbChucNang_NhapHang.Checked = true;
                comboBox05.Hide();
            }
            else
            {
                cbChucNang_NhapHang.Checked = false;
                if (str_quanlybanhang == "MELTATEC Accounting")
                {
                    comboBox05.Show();
                }
            }
        }
        #endregion
    }
}
