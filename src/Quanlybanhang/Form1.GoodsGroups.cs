/*
 * Handles the main form's events for goods groups, debts, the data folder, the working date and
 * sale entry. Several handlers check a permission flag and then open a modal dialog. The group
 * handlers reload the group lists once the dialog closes if the shared bool_refresh flag is set,
 * and then reset it to false. RecalculateTotals turns the selected rows of dgvListNhomSP into
 * HangHoa queries and fills DG_HangHoa_List with one value line per item plus two summed labels.
 * The remaining handlers format numeric text boxes and send Enter and Tab in the sale fields
 * either to SaveSaleItem or to the next field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Management;

using Microsoft.Reporting.WinForms;
using Excel = Microsoft.Office.Interop.Excel;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Opens the debt list modally with the constructor argument true and returns once the
        /// dialog closes.
        /// </summary>
        private void ShowDebtList(object sender, EventArgs e)
        {
            DanhSachNoTien thunotien = new DanhSachNoTien(true);
            thunotien.ShowDialog();
        }

        /// <summary>
        /// Sums TongTien and DaTra over every import invoice whose MaKH is the code in column 1 of
        /// ThirdCheckGrid's current row, and opens the debt-note form only while the two sums
        /// differ.
        /// </summary>
        private void OpenDebtPayment(object sender, EventArgs e)
        {
            // Doubling single quotes keeps a code that contains an apostrophe inside the SQL
            // string literal.
            string query = "select SUM(TongTien),SUM(DaTra) from BangHoaDon_NhapHang where MaKH = '" + ThirdCheckGrid.CurrentRow.Cells[1].Value.ToString().Replace("'", "''") + "'";
            DataTable dt = dataAccess.ExecuteQuery(query);
            if (dt.Rows.Count > 0)
            {
                // An aggregate without GROUP BY returns one row. The sums are compared as text:
                // 500000 against 500000 counts as settled. With no invoices both sums are DBNull,
                // both print as empty text, and the same message appears.
                if (dt.Rows[0][0].ToString() == dt.Rows[0][1].ToString())
                {
                    ShowMessageDialog("Phiếu báo nợ đã được xóa.", "", "", "", "", "", "Cancel", 350, 147, false);
                    return;
                }
                // This grid is never shown and only carries the customer code to PhieuBaoNo. Its
                // single row holds the literal MA_KHACH and then the code. AllowUserToAddRows is
                // off so the grid has no blank new row.
                DataGridView dt1 = new DataGridView();
                dt1.AllowUserToAddRows = false;
                dt1.Columns.Add("MA_KHACH", "MA_KHACH");
                dt1.Columns.Add("MA_PHIEU", "MA_PHIEU");
                dt1.Rows.Add("MA_KHACH", ThirdCheckGrid.CurrentRow.Cells[1].Value.ToString());
                PhieuBaoNo phieubaono = new PhieuBaoNo(dt1, true);
                phieubaono.ShowDialog();
            }

        }
        /// <summary>
        /// Runs only when the user has the data-server screen right and bool_maychu is true. The
        /// root of str_DuongDanDuLieu is then matched against the mapped network drives. A match
        /// sets int_MayChuDuLieu to 0 and stops; otherwise the DuongDanDuLieu dialog opens.
        /// </summary>
        private void CheckDataPathAndConfigure(object sender, EventArgs e)
        {
            if (!bool_ManHinh_MayChuDuLieu)
            {
                ShowMessageDialog("Bạn không có quyền truy cập tính năng này.", "", "", "", "", "", "Cancel", 450, 147, false);
                return;
            }
            try
            {
                if (!bool_maychu)
                {
                    ShowMessageDialog("Thư mục đang chứa tại Máy tính bạn!", "", "", "", "", "", "Cancel", 450, 147, false);
                    return;
                }
            }
            catch { }

            try
            {
                // For a path such as Z:\Data, GetPathRoot returns Z:\, which is the form
                // DriveInfo.Name takes, so the equality below works. A UNC root matches no drive
                // name.
                string drive = Path.GetPathRoot(str_DuongDanDuLieu);
                DriveInfo[] allDrives = DriveInfo.GetDrives();

                foreach (DriveInfo d in allDrives)
                {
                    if (d.DriveType == DriveType.Network)
                    {
                        if (drive == d.Name)
                        {
                            int_MayChuDuLieu = 0;
                            ShowMessageDialog("Thư mục đang chứa tại Máy tính bạn!", "", "", "", "", "", "Cancel", 450, 147, false);
                            return;
                        }
                    }
                }
            }
            catch
            {

            }
            {
                DuongDanDuLieu guilydulieu = new DuongDanDuLieu();
                guilydulieu.ShowDialog();
            }
        }

        /// <summary>
        /// After NgayLamViec closes, bool_ChinhSuaNgayLamViec chooses the display. When true, the
        /// label shows str_NgayLamViec as two-digit day, two-digit month and four-digit year, and
        /// the picture is hidden. When false, the label is emptied and hidden and the picture is
        /// shown.
        /// </summary>
        private void ShowWorkDateSettings(object sender, EventArgs e)
        {
            if (!bool_ManHinh_NgayLamViec)
            {
                ShowMessageDialog("Bạn không có quyền truy cập tính năng này.", "", "", "", "", "", "Cancel", 450, 147, false);
                return;
            }
            NgayLamViec ngaylamviec = new NgayLamViec();
            ngaylamviec.ShowDialog();
            {
                if (bool_ChinhSuaNgayLamViec)
                {
                    lblWorkDate.Text = "Ngày hiện hành: " + string.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(str_NgayLamViec));
                    lblWorkDate.Show();
                    picWorkDate.Hide();
                }
                else
                {
                    lblWorkDate.Text = "";
                    lblWorkDate.Hide();
                    picWorkDate.Show();
                }
            }
        }

        /// <summary>
        /// Copies the code, name, unit and discount of OrderGrid's current row (cells 0, 1, 3 and
        /// 4) into read-only boxes. Cell 2 must hold integer text for CurrentCustomerType. The
        /// selections in ProductGrid and CartGrid are cleared so that only this grid appears
        /// selected.
        /// </summary>
        private void OnProductRowSelected(object sender, DataGridViewCellEventArgs e)
        {
            ProductCodeTextBox.ReadOnly = true;
            ProductNameTextBox.ReadOnly = true;
            UnitTextBox.ReadOnly = true;
            DiscountTextBox.ReadOnly = true;
            ProductCodeTextBox.Text = OrderGrid.CurrentRow.Cells[0].Value.ToString();
            ProductNameTextBox.Text = OrderGrid.CurrentRow.Cells[1].Value.ToString();
            UnitTextBox.Text = OrderGrid.CurrentRow.Cells[3].Value.ToString();
            DiscountTextBox.Text = OrderGrid.CurrentRow.Cells[4].Value.ToString();
            CurrentCustomerType = Convert.ToInt32(OrderGrid.CurrentRow.Cells[2].Value.ToString());
            try
            {
                // CurrentRow is null when the grid has no current row. The NullReferenceException
                // that follows is swallowed, so an empty grid does not stop the handler.
                ProductGrid.ClearSelection();
                ProductGrid.CurrentRow.Selected = false;
            }
            catch { }
            try
            {
                CartGrid.ClearSelection();
                CartGrid.CurrentRow.Selected = false;
            }
            catch { }
            PriceTextBox.Text = "";
            NameTextBox.Text = "";
            IsProductSelected = true;
            DiscountTextBox.ReadOnly = true;
        }

        private void AddProductGroup(object sender, EventArgs e)
        {
            if (!bool_ManHinh_HangHoa_ThemNhom)
            {
                ShowMessageDialog("Bạn không có quyền truy cập tính năng này.", "", "", "", "", "", "Cancel", 450, 147, false);
                return;
            }
            NhomSanPham nhomsanpham = new NhomSanPham();
            nhomsanpham.ShowDialog();
            // Reloads the group lists between an open and close of the connection, then resets the
            // flag so the next dialog starts from false.
            if (bool_refresh)
            {
                dataAccess.OpenConnection();
                Loadcbbor_va_list_thuocnhom();
                dataAccess.CloseConnection();
            }
            bool_refresh = false;
        }

        private void EditProductGroup(object sender, EventArgs e)
        {
            if (!bool_ManHinh_HangHoa_SuaNhom)
            {
                ShowMessageDialog("Bạn không có quyền truy cập tính năng này.", "", "", "", "", "", "Cancel", 450, 147, false);
                return;
            }
            // The first row of dgvSelected is never editable. The dialog opens only when the
            // current row is also selected, with the group name from cell 0.
            if (dgvSelected.CurrentRow.Index == 0)
            {
                ShowMessageDialog("Bạn không được phép sửa nhóm này!", "", "", "", "", "", "Cancel", 250, 147, false);
                return;
            }
            if (dgvSelected.CurrentRow.Selected)
            {
                try
                {
                    NhomSanPham nhomsanpham = new NhomSanPham(dgvSelected.CurrentRow.Cells[0].Value.ToString());
                    nhomsanpham.ShowDialog();
                }
                catch
                {
                    ShowMessageDialog("Bạn không được phép sửa nhóm này!", "", "", "", "", "", "Cancel", 250, 147, false);
                }
            }
            else
            {
                ShowMessageDialog("Bạn không được phép sửa nhóm này!", "", "", "", "", "", "Cancel", 250, 147, false);
            }
            // Reached on every path past the row-0 check, including refusals. This reload also
            // rebuilds the sales data because goods may show the renamed group.
            if (bool_refresh)
            {
                dataAccess.OpenConnection();
                Loadcbbor_va_list_thuocnhom();
                LoadSalesData();
                dataAccess.CloseConnection();
            }
            bool_refresh = false;
        }

        /// <summary>
        /// Deletes the group named in cell 0 of the current, selected row of dgvSelected, but never
        /// the first row and only after the yes/no dialog returns true.
        /// </summary>
        private void DeleteProductGroup(object sender, EventArgs e)
        {
            if (!bool_ManHinh_HangHoa_XoaNhom)
            {
                ShowMessageDialog("Bạn không có quyền truy cập tính năng này.", "", "", "", "", "", "Cancel", 450, 147, false);
                return;
            }
            if (dgvSelected.CurrentRow.Index == 0)
            {
                ShowMessageDialog("Bạn không được phép sửa nhóm này!", "", "", "", "", "", "Cancel", 250, 147, false);
                return;
            }
            else
            {
                if (dgvSelected.CurrentRow.Selected)
                {
                    if (ShowMessageDialog("Bạn có chắc chắn muốn xóa nhóm", "hay không?", "", "", "", "", "", 450, 147, true))
                    {
                        dataAccess.OpenConnection();
                        // A false result is read as the group still holding data. The connection
                        // is closed here before returning, just as on the success path.
                        if (!dataAccess.ExecuteUpdateRepairOnly("Delete from NhomHang where Ten='" + dgvSelected.CurrentRow.Cells[0].Value.ToString().Replace("'", "''") + "'"))
                        {
                            dataAccess.CloseConnection();
                            ShowMessageDialog("Nhóm đang chứa dữ liệu, không thể xóa được!", "", "", "", "", "", "Cancel", 400, 147, false);
                            return;
                        }
                        else
                        {
                            // Runs after the NhomHang delete succeeds. Goods that named the
                            // deleted group get an empty Nhom, so none point to a group that is
                            // gone.
                            dataAccess.ExecuteUpdateWithCount("Update HangHoa set Nhom='' where Nhom='" + dgvSelected.CurrentRow.Cells[0].Value.ToString().Replace("'", "''") + "'");
                            Loadcbbor_va_list_thuocnhom();
                            LoadSalesData();
                            dataAccess.CloseConnection();
                        }

                    }
                }
                else
                {
                    ShowMessageDialog("Bạn không được phép sửa nhóm này!", "", "", "", "", "", "Cancel", 250, 147, false);
                }
            }
        }

        /// <summary>
        /// Any click on a cell of this grid recomputes the results through RefreshResults.
        /// </summary>
        private void OnSummaryCellClick(object sender, DataGridViewCellEventArgs e)
        {
            RefreshResults();
        }

        /// <summary>
        /// Rebuilds DG_HangHoa_List using form-level fields. totalAmount sums column 7 of HangHoa,
        /// and dbl_tongtienvon sums column 8 times column 7. Example: rows (10000, 3) and (5000, 2)
        /// give totalAmount 15000 and dbl_tongtienvon 30000 + 10000 = 40000. Both sums are reset
        /// first, so each call starts from zero.
        /// </summary>
        private void RecalculateTotals()
        {
            totalAmount = 0;
            dbl_tongtienvon = 0;
            DG_HangHoa_List.Rows.Clear();
            // Becomes true as soon as any selected row's text contains the approximate-search
            // phrase. The scan stops there, and that selection overrides any groups picked before
            // it.
            bool layma = false;
            itemTable = new DataTable();
            itemTable.Columns.Add("MA_SAN");
            rowIndex = 0;
            while (rowIndex < dgvListNhomSP.RowCount)
            {
                if (dgvListNhomSP.Rows[rowIndex].Selected)
                {
                    if (dgvListNhomSP.Rows[rowIndex].Cells[0].Value.ToString().Contains("Tìm kiếm gần đúng"))
                    {
                        layma = true;
                        break;
                    }
                    itemTable.Rows.Add(dgvListNhomSP.Rows[rowIndex].Cells[0].Value.ToString());
                }
                rowIndex = rowIndex + 1;
            }
            // With the approximate-search row selected, or with no row selected, every HangHoa row
            // is listed, ordered by Ma.
            if (layma || itemTable.Rows.Count == 0)
            {
                // One try covers the whole loop. A row whose column 7 or 8 fails to parse ends the
                // listing at that row, while the lines and sums already added remain.
                try
                {
                    resultTable = dataAccess.ExecuteQuery("Select * from HangHoa order by Ma");
                    rowIndex = 0;
                    while (rowIndex < resultTable.Rows.Count)
                    {
                        currentAmount = Convert.ToDouble(resultTable.Rows[rowIndex][7].ToString());
                        totalAmount = totalAmount + currentAmount;
                        itemQuantity = Convert.ToInt64(resultTable.Rows[rowIndex][8].ToString());
                        lineAmount = itemQuantity * currentAmount;
                        dbl_tongtienvon = dbl_tongtienvon + lineAmount;
                        DG_HangHoa_List.Rows.Add(resultTable.Rows[rowIndex][0].ToString(), resultTable.Rows[rowIndex][1].ToString(), currentAmount, itemQuantity, lineAmount);
                        rowIndex++;
                    }
                }
                catch
                {
                }
            }
            else
            {
                // Each selected group is queried in grid order. Its try block means a bad row
                // skips only the rest of that group, and the next group is still read.
                int itemIndex = 0;
                while (itemIndex < itemTable.Rows.Count)
                {
                    try
                    {
                        resultTable = dataAccess.ExecuteQuery("Select * from HangHoa where Nhom = '" + itemTable.Rows[itemIndex][0].ToString().Replace("'", "''") + "' order by Ma");

                        rowIndex = 0;
                        while (rowIndex < resultTable.Rows.Count)
                        {
                            currentAmount = Convert.ToDouble(resultTable.Rows[rowIndex][7].ToString());
                            totalAmount = totalAmount + currentAmount;
                            itemQuantity = Convert.ToInt64(resultTable.Rows[rowIndex][8].ToString());
                            lineAmount = itemQuantity * currentAmount;
                            dbl_tongtienvon = dbl_tongtienvon + lineAmount;
                            DG_HangHoa_List.Rows.Add(resultTable.Rows[rowIndex][0].ToString(), resultTable.Rows[rowIndex][1].ToString(), currentAmount, itemQuantity, lineAmount);
                            rowIndex++;
                        }
                    }
                    catch
                    {
                    }
                    itemIndex = itemIndex + 1;
                }
            }
            // The labels are filled from the two sums even when a query above failed part way
            // through.
            try
            {
                Lb_TongSanLuong.Text = FormatCurrencyText(totalAmount.ToString());
                Lb_TongGiaTri.Text = FormatAmount(dbl_tongtienvon.ToString());
            }
            catch
            {
            }
            try
            {
                DG_HangHoa_List.ClearSelection();
                DG_HangHoa_List.CurrentRow.Selected = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the group dialog for cell 0 of dgvSelected without the first-row and selection
        /// checks that EditProductGroup applies, then reloads the lists the same way when
        /// bool_refresh is set.
        /// </summary>
        private void OnGroupCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (!bool_ManHinh_HangHoa_SuaNhom)
            {
                ShowMessageDialog("Bạn không có quyền truy cập tính năng này.", "", "", "", "", "", "Cancel", 450, 147, false);
                return;
            }
            NhomSanPham nhomsanpham = new NhomSanPham(dgvSelected.CurrentRow.Cells[0].Value.ToString());
            nhomsanpham.ShowDialog();
            if (bool_refresh)
            {
                dataAccess.OpenConnection();
                Loadcbbor_va_list_thuocnhom();
                LoadSalesData();
                dataAccess.CloseConnection();
            }
            bool_refresh = false;
        }

        /// <summary>
        /// Warns whenever PriceTextBox is read-only at the moment this event fires; the text is not
        /// changed.
        /// </summary>
        private void WarnIfReadOnly(object sender, EventArgs e)
        {
            if (PriceTextBox.ReadOnly)
            {
                ShowMessageDialog("Số phiếu nhập chính xác tên nhà cung cấp", "", "", "", "", "", "Cancel", 450, 147, false);
            }
        }

        /// <summary>
        /// Reformats NameTextBox on every change. Setting Text inside FormatNumericText can raise
        /// this event again, and the second pass then sees already formatted text.
        /// </summary>
        private void OnAmountTextChanged(object sender, EventArgs e)
        {
            FormatNumericText(NameTextBox);
        }

        /// <summary>
        /// In a culture with comma grouping and point decimals: 1234.5 becomes 1,234.5, 1234.50
        /// keeps two decimals, and 1234.567 keeps between one and four. Text that ends in a point,
        /// or that has two points, is left alone so typing can go on.
        /// </summary>
        private void FormatNumericText(TextBox txt)
        {
            if (txt.Text.Contains("."))
            {
                if (txt.Text[txt.Text.Length - 1] != '.' && txt.Text.Split('.').Length == 2)
                {
                    splitParts = txt.Text.Split('.');
                    if (splitParts[1].Length == 1)
                    {
                        txt.Text = string.Format("{0:#,#.0}", double.Parse(txt.Text));
                    }
                    else if (splitParts[1].Length == 2)
                    {
                        txt.Text = string.Format("{0:#,#.#0}", double.Parse(txt.Text));
                    }
                    else
                    {
                        txt.Text = string.Format("{0:#,#.###0}", double.Parse(txt.Text));
                    }
                }
            }
            else
            {
                try
                {
                    // Strips leading zeros but keeps a lone 0, so 007 becomes 7. Empty text throws
                    // on Text[0], and the catch leaves it unchanged.
                    while (txt.Text[0] == '0' && txt.Text.Length > 1)
                    {
                        txt.Text = txt.Text.Remove(0, 1);
                    }
                    // Only whole numbers longer than three characters get grouping, so 12345
                    // becomes 12,345 and 123 stays as is.
                    if (txt.Text.Length > 3)
                    {
                        txt.Text = string.Format("{0:#,#}", decimal.Parse(txt.Text));
                    }
                }
                catch
                {

                }
            }
            // Assigning Text moves the caret to the start, so it is put back at the end for the
            // next keystroke.
            txt.SelectionStart = txt.Text.Length;
        }

        /// <summary>
        /// When bool_luusoluong is set, opens comboBox04's list if it has items and is closed, and
        /// selects all of NameTextBox so the next typing replaces it.
        /// </summary>
        private void OnQuantityEntered(object sender, EventArgs e)
        {
            if (bool_luusoluong)
            {
                if (comboBox04.Items.Count > 0 && !comboBox04.DroppedDown)
                {
                    comboBox04.DroppedDown = true;
                    NameTextBox.Select();
                    NameTextBox.SelectAll();
                }
            }

        }

        /// <summary>
        /// Enter saves the line directly only when neither unit-price editing nor sale promotions
        /// are on. Promotions move focus to BrandTextBox, and price editing moves it to
        /// PriceTextBox, with price editing taking precedence.
        /// </summary>
        private void OnInputKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (!bool_chinhsuadongia)
                {
                    if (!bool_KhuyenMai_BanHang)
                    {
                        SaveSaleItem();
                    }
                    else
                    {
                        comboBox04.DroppedDown = false;
                        BrandTextBox.Focus();
                    }
                }
                else
                {
                    comboBox04.DroppedDown = false;
                    PriceTextBox.Focus();
                }
            }
            // Tab follows the same precedence but never saves. Without either mode it moves to
            // addSaleButton; otherwise it closes the list and selects all of the target box.
            if (e.KeyCode == Keys.Tab)
            {
                if (!bool_chinhsuadongia)
                {
                    if (!bool_KhuyenMai_BanHang)
                    {
                        addSaleButton.Focus();
                    }
                    else
                    {
                        comboBox04.DroppedDown = false;
                        BrandTextBox.Focus();
                        BrandTextBox.SelectAll();
                    }
                }
                else
                {
                    comboBox04.DroppedDown = false;
                    PriceTextBox.Focus();
                    PriceTextBox.SelectAll();
                }
            }
        }

        /// <summary>
        /// Keystroke filtering is left entirely to AllowOnlyNumericKeys.
        /// </summary>
        private void OnInputKeyPress(object sender, KeyPressEventArgs e)
        {
            AllowOnlyNumericKeys(sender, e);
        }

        /// <summary>
        /// Clicking checkout saves the current line the same way a plain Enter does.
        /// </summary>
        private void OnCheckoutClick(object sender, EventArgs e)
        {
            SaveSaleItem();
        }
    }
}
