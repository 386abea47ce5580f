/*
 * Manages one line item at a time in the sale cart (CartGrid) and the import receipt
 * (ReceiptGrid), with parallel methods for each. The item code comes from the selected cart or
 * receipt row, otherwise from the selected product or item grid. The line total is the product of
 * the two input boxes. An existing row with that code is overwritten, otherwise a row is appended.
 * The grand total is then recomputed, optionally through a discount path. Checkbox handlers copy
 * settings into form fields and write them back through Update_CauHinh(). The shared fields
 * rowIndex, resultTable, selectedItemCode and paymentTotal are reused across these methods, so
 * their values only hold until the next call.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        #region Control Events

        /// <summary>
        /// Runs when a code is picked from comboBox04: copies it into NameTextBox and closes the
        /// list. With price editing off, it saves at once, or first moves to BrandTextBox when
        /// bool_KhuyenMai_BanHang needs that extra cell. With price editing on, focus goes to
        /// PriceTextBox so the user can change the price before saving.
        /// </summary>
        private void OnSaleCodeSelected(object sender, EventArgs e)
        {
            NameTextBox.Text = comboBox04.Text;
            comboBox04.DroppedDown = false;
            if (bool_chinhsuadongia == false)
            {
                if (bool_KhuyenMai_BanHang)
                {
                    BrandTextBox.Focus();
                }
                else
                {
                    SaveSaleItem();
                }
            }
            else { PriceTextBox.Focus(); }
        }

        /// <summary>
        /// Toggles whether picked values are remembered in HangHoa_Thao for the current user. The
        /// connection is opened here because both branches and the config write run several
        /// commands in a row.
        /// </summary>
        private void OnQuantityCheckChanged(object sender, EventArgs e)
        {
            dataAccess.OpenConnection();
            if (cb_luuSoLuong.Checked == false)
            {
                bool_luusoluong = false;
                // Turning the option off removes every remembered row for this user, so comboBox04
                // offers none of them next time it is reloaded.
                dataAccess.ExecuteUpdateRepairOnly("DELETE FROM HangHoa_Thao WHERE TenDangNhap='" + QuoteSql(static_str_user) + "'");
            }
            else
            {
                bool_luusoluong = true;
                // Turning it on refills comboBox04 from the table; rows deleted earlier stay gone.
                LoadSaleDocumentCodes();
            }
            // Persists the flag just set; it must follow the assignment so Update_CauHinh() sees
            // the new value.
            dataAccess.ExecuteUpdateRepairOnly(Update_CauHinh());
            dataAccess.CloseConnection();

        }

        /// <summary>
        /// Unlocks PriceTextBox for typing and gives it the normal window background, or locks it
        /// with the control background, so the two states look different. The choice is then saved
        /// to config.
        /// </summary>
        private void OnEditPriceCheckChanged(object sender, EventArgs e)
        {
            if (cb_ChinhSuaDonGia.Checked == true)
            {
                bool_chinhsuadongia = true;

                PriceTextBox.ReadOnly = false;
                PriceTextBox.BackColor = SystemColors.Window;
            }
            else
            {
                bool_chinhsuadongia = false;

                PriceTextBox.ReadOnly = true;
                PriceTextBox.BackColor = SystemColors.Control;

            }
            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        /// <summary>
        /// Copies the checkbox state into the config field before building the update, so the
        /// stored config matches the screen.
        /// </summary>
        private void OnPrintReceiptCheckChanged(object sender, EventArgs e)
        {
            bool_CauHinhInHoaDon_InTrucTienRaGiay = cb_CauHinhInHoaDon_InTrucTienRaGiay.Checked;
            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());

        }

        /// <summary>
        /// Stores the selected index as is; -1 (no selection) would be saved unchanged.
        /// </summary>
        private void OnPrinterTypeChanged(object sender, EventArgs e)
        {
            int_CauHinhInHoaDon_LoaiMayIn = cb_CauHinhInHoaDon_LoaiMayIn.SelectedIndex;
            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        /// <summary>
        /// Loads the clicked cart row back into the inputs for editing: column 2 to name, 3 to
        /// price, 6 to brand. The other grids are deselected first so SaveSaleItem picks its code
        /// from CartGrid.
        /// </summary>
        private void OnSaleGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // CurrentRow may be null when a grid is empty; the resulting exception is
                // swallowed so one empty grid does not block the rest.
                OrderGrid.ClearSelection();
                OrderGrid.CurrentRow.Selected = false;
                ProductGrid.ClearSelection();
                ProductGrid.CurrentRow.Selected = false;
            }
            catch { }
            try
            {
                // A row without the seventh (brand) cell, or with a null value, throws here and
                // leaves the later boxes unchanged.
                NameTextBox.Text = CartGrid.CurrentRow.Cells[2].Value.ToString();
                PriceTextBox.Text = CartGrid.CurrentRow.Cells[3].Value.ToString();
                BrandTextBox.Text = CartGrid.CurrentRow.Cells[6].Value.ToString();
            }
            catch { }
            NameTextBox.Focus();
            NameTextBox.SelectAll();
        }

        /// <summary>
        /// Fetches the clicked product's row from HangHoa and picks a price tier by
        /// CurrentCustomerType: 2 uses GiaBan3, 1 uses GiaBan2, and any other value uses GiaBan1.
        /// It reads ProductGrid, even though the name mentions import.
        /// </summary>
        private void OnImportGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                resultTable = dataAccess.ExecuteQuery("SELECT DonViTinh,GiaBan1,GiaBan2,GiaBan3,BaoHanh FROM HangHoa WHERE Ma='" + QuoteSql(ProductGrid.CurrentRow.Cells[0].Value.ToString()) + "'");
                if (resultTable.Rows.Count > 0)
                {
                    // Column 4 (BaoHanh) goes into StaffCode and column 0 (DonViTinh) into
                    // EmployeeName. SaveSaleItem later writes these into cart cells 5 and 1 when
                    // it adds a new row.
                    StaffCode = resultTable.Rows[0][4].ToString();
                    EmployeeName = resultTable.Rows[0][0].ToString();
                    switch (CurrentCustomerType)
                    {
                        case 2:
                            PriceTextBox.Text = FormatAmount(resultTable.Rows[0][3].ToString());
                            break;
                        case 1:
                            PriceTextBox.Text = FormatAmount(resultTable.Rows[0][2].ToString());
                            break;
                        default:
                            PriceTextBox.Text = FormatAmount(resultTable.Rows[0][1].ToString());
                            break;
                    }
                }
            }
            catch { }
            try
            {
                // Clearing the other grids' selections makes SaveSaleItem fall through to
                // ProductGrid, since CartGrid has priority when its row is selected.
                OrderGrid.ClearSelection();
                OrderGrid.CurrentRow.Selected = false;
            }
            catch { }
            try
            {
                CartGrid.ClearSelection();
                CartGrid.CurrentRow.Selected = false;
            }
            catch { }
            NameTextBox.Focus();
            NameTextBox.SelectAll();
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal; for example
        /// O'Neil becomes O''Neil. Null is passed back, and concatenating it yields an empty
        /// string.
        /// </summary>
        private static string QuoteSql(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Commits the current inputs as a cart line. The code comes from the selected CartGrid row
        /// first, then the selected ProductGrid row; a blank result stops with a message.
        /// Validation stops early, without changing the grid, on a missing name, the "Hàng hóa"
        /// placeholder, or a missing price.
        /// </summary>
        private void SaveSaleItem()
        {
            selectedItemCode = "";
            try
            {
                // Only an explicitly selected row counts; CurrentRow alone is not enough, which is
                // why the click handlers manage selection.
                if (CartGrid.CurrentRow.Selected)
                {
                    selectedItemCode = CartGrid.CurrentRow.Cells[0].Value.ToString();
                }
            }
            catch { }
            if (selectedItemCode == "")
            {
                try
                {
                    if (ProductGrid.CurrentRow.Selected)
                    {
                        selectedItemCode = ProductGrid.CurrentRow.Cells[0].Value.ToString();
                    }
                }
                catch { }
            }
            if (selectedItemCode == "")
            {
                ShowMessageDialog("Không có hàng hóa nào được chọn!", "", "", "", "", "", "OK", 250, 147, false);

                return;
            }
            if (NameTextBox.Text == "Hàng hóa" || NameTextBox.Text == "")
            {
                ShowMessageDialog("Thiếu tên hàng hóa !", "", "", "", "", "", "OK", 250, 147, false);
                NameTextBox.Focus();
                return;
            }
            if (PriceTextBox.Text == "")
            {
                ShowMessageDialog("Thiếu đơn giá hàng hóa !", "", "", "", "", "", "OK", 250, 147, false);
                PriceTextBox.Focus();
                return;
            }
            try
            {
                // Both boxes are parsed after removing the group separator. If that separator is
                // ",", then "2" and "15,000" give 2 × 15000 = 30000. A parse failure refocuses the
                // name box and aborts with no grid change.
                paymentTotal = Convert.ToDouble(NameTextBox.Text.Replace(GroupSeparator(), "")) * Convert.ToInt64(PriceTextBox.Text.Replace(GroupSeparator(), ""));
            }
            catch { NameTextBox.Focus(); NameTextBox.SelectAll(); return; }
            ItemExists = false;
            // Matches on column 0, the item code. The first match is overwritten in place, so a
            // code occupies at most one row added through this method.
            for (rowIndex = 0; rowIndex < CartGrid.Rows.Count; rowIndex++)
            {
                if (CartGrid.Rows[rowIndex].Cells[0].Value.ToString() == selectedItemCode)
                {
                    ItemExists = true;
                    CartGrid.Rows[rowIndex].Cells[2].Value = NameTextBox.Text;
                    CartGrid.Rows[rowIndex].Cells[3].Value = PriceTextBox.Text;
                    CartGrid.Rows[rowIndex].Cells[4].Value = FormatAmount(paymentTotal.ToString());
                    CartGrid.Rows[rowIndex].Cells[6].Value = BrandTextBox.Text;
                    break;
                }
            }
            if (ItemExists == false)
            {
                // With bool_KhuyenMai_BanHang on, a seventh cell carries BrandTextBox; otherwise
                // the row has six values and the brand is dropped.
                if (bool_KhuyenMai_BanHang == false)
                {
                    CartGrid.Rows.Add(selectedItemCode, EmployeeName, NameTextBox.Text, PriceTextBox.Text, FormatAmount(paymentTotal.ToString()), StaffCode);
                }
                else { CartGrid.Rows.Add(selectedItemCode, EmployeeName, NameTextBox.Text, PriceTextBox.Text, FormatAmount(paymentTotal.ToString()), StaffCode, BrandTextBox.Text); }

            }
            // Remembers the name-box value per user. Deleting before inserting keeps at most one
            // copy, so picking the same value twice does not duplicate it in comboBox04.
            if (bool_luusoluong == true)
            {
                dataAccess.OpenConnection();
                sqlQuery = "Delete from HangHoa_Thao where MaHang='" + QuoteSql(NameTextBox.Text.Replace(GroupSeparator(), "")) + "' and HangHoa_Thao.TenDangNhap='" + QuoteSql(static_str_user) + "'";
                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                dataAccess.ExecuteUpdateRepairOnly("INSERT INTO HangHoa_Thao VALUES ('" + QuoteSql(NameTextBox.Text.Replace(GroupSeparator(), "")) + "','" + QuoteSql(static_str_user) + "')");
                // Reloads the combo list inside the open connection. It runs after the row loop
                // because it reuses the shared rowIndex field.
                LoadSaleDocumentCodes();
                dataAccess.CloseConnection();
            }
            try
            {
                // Clearing both selections keeps the next save from silently reusing the same
                // row's code.
                CartGrid.ClearSelection();
                CartGrid.CurrentRow.Selected = false;
            }
            catch { }
            try
            {
                ProductGrid.ClearSelection();
                ProductGrid.CurrentRow.Selected = false;
            }
            catch { }

            comboBox04.DroppedDown = false;
            // Inputs are emptied before the totals are recomputed; UpdateSaleTotals reads only the
            // grid, so the order does not change the sum.
            NameTextBox.Text = "";
            PriceTextBox.Text = "";
            BrandTextBox.Text = "";
            UpdateSaleTotals();
            RefreshSalesGrid();
            textSearchCategory.Focus();
            textSearchCategory.SelectAll();
        }

        /// <summary>
        /// Sums column 4 of every cart row as whole numbers after removing separators; rows of
        /// 30,000 and 12,500 give 42500. With the discount option on, ReferenceTextBox shows that
        /// subtotal. DescriptionTextBox gets the subtotal directly when RemainTextBox is empty,
        /// otherwise CalculatePercentAmount() sets it. An empty cart gives 0.
        /// </summary>
        private void UpdateSaleTotals()
        {
            orderNumber = 0;
            for (rowIndex = 0; rowIndex < CartGrid.Rows.Count; rowIndex++)
            {
                orderNumber = orderNumber + Convert.ToInt64(CartGrid.Rows[rowIndex].Cells[4].Value.ToString().Replace(GroupSeparator(), ""));
            }
            if (bool_ChietKhau_BanHang == true)
            {
                ReferenceTextBox.Text = FormatAmount(Convert.ToString(orderNumber));
                if (RemainTextBox.Text == "")
                {
                    DescriptionTextBox.Text = FormatAmount(Convert.ToString(orderNumber));
                }
                else { CalculatePercentAmount(); }
            }
            else
            {
                DescriptionTextBox.Text = FormatAmount(Convert.ToString(orderNumber));
            }
        }

        /// <summary>
        /// Import counterpart of SaveSaleItem, with ReceiptGrid and ItemGrid as sources.
        /// EmailTextBox and CustomerNameTextBox are the two multiplied inputs, and NoteTextBox
        /// fills the optional seventh cell. The same validation order and early returns apply.
        /// </summary>
        private void SaveImportItem()
        {
            selectedItemCode = "";
            try
            {
                if (ReceiptGrid.CurrentRow.Selected)
                {
                    selectedItemCode = ReceiptGrid.CurrentRow.Cells[0].Value.ToString();
                }
            }
            catch { }
            if (selectedItemCode == "")
            {
                try
                {
                    if (ItemGrid.CurrentRow.Selected)
                    {
                        selectedItemCode = ItemGrid.CurrentRow.Cells[0].Value.ToString();
                    }
                }
                catch { }
            }
            if (selectedItemCode == "")
            {
                ShowMessageDialog("Không có hàng hóa nào được chọn!", "", "", "", "", "", "OK", 250, 147, false);
                return;
            }
            if (EmailTextBox.Text == "Hàng hóa" || EmailTextBox.Text == "")
            {
                ShowMessageDialog("Thiếu tên hàng hóa !", "", "", "", "", "", "OK", 250, 147, false);
                EmailTextBox.Focus();
                return;
            }
            if (CustomerNameTextBox.Text == "")
            {
                ShowMessageDialog("Thiếu đơn giá hàng hóa !", "", "", "", "", "", "OK", 250, 147, false);
                CustomerNameTextBox.Focus();
                return;
            }
            try
            {
                paymentTotal = Convert.ToDouble(EmailTextBox.Text.Replace(GroupSeparator(), "")) * Convert.ToInt64(CustomerNameTextBox.Text.Replace(GroupSeparator(), ""));
            }
            catch { EmailTextBox.Focus(); EmailTextBox.SelectAll(); return; }
            ItemExists = false;
            for (rowIndex = 0; rowIndex < ReceiptGrid.Rows.Count; rowIndex++)
            {
                if (ReceiptGrid.Rows[rowIndex].Cells[0].Value.ToString() == selectedItemCode)
                {
                    ItemExists = true;
                    ReceiptGrid.Rows[rowIndex].Cells[2].Value = EmailTextBox.Text;
                    ReceiptGrid.Rows[rowIndex].Cells[3].Value = CustomerNameTextBox.Text;
                    ReceiptGrid.Rows[rowIndex].Cells[4].Value = FormatAmount(paymentTotal.ToString());
                    ReceiptGrid.Rows[rowIndex].Cells[6].Value = NoteTextBox.Text;
                    break;
                }
            }
            if (ItemExists == false)
            {
                if (bool_KhuyenMai_NhapHang == false)
                {
                    // New rows have single quotes removed from both text values. The in-place
                    // update above stores the raw text.
                    ReceiptGrid.Rows.Add(selectedItemCode, EmployeeName, EmailTextBox.Text.Replace("'", ""), CustomerNameTextBox.Text.Replace("'", ""), FormatAmount(paymentTotal.ToString()), StaffCode);
                }
                else { ReceiptGrid.Rows.Add(selectedItemCode, EmployeeName, EmailTextBox.Text.Replace("'", ""), CustomerNameTextBox.Text.Replace("'", ""), FormatAmount(paymentTotal.ToString()), StaffCode, NoteTextBox.Text); }

            }
            // Remembers the value per user in HangHoa_Thao_NhapHang with the same
            // delete-then-insert step, then refreshes quantityComboBox.
            if (bool_luusoluong_NhapHang == true)
            {
                dataAccess.OpenConnection();
                sqlQuery = "Delete from HangHoa_Thao_NhapHang where MaHang='" + QuoteSql(EmailTextBox.Text.Replace(GroupSeparator(), "")) + "' and TenDangNhap='" + QuoteSql(static_str_user) + "'";
                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                dataAccess.ExecuteUpdateRepairOnly("INSERT INTO HangHoa_Thao_NhapHang VALUES ('" + QuoteSql(EmailTextBox.Text.Replace(GroupSeparator(), "")) + "','" + QuoteSql(static_str_user) + "')");
                LoadImportDocumentCodes();
                dataAccess.CloseConnection();
            }
            try
            {
                ReceiptGrid.ClearSelection();
                ReceiptGrid.CurrentRow.Selected = false;
            }
            catch { }
            try
            {
                ItemGrid.ClearSelection();
                ItemGrid.CurrentRow.Selected = false;
            }
            catch { }

            // Resets the import inputs and selection, then recomputes totals and returns focus to
            // textSearchKeyword for the next lookup.
            quantityComboBox.DroppedDown = false;
            EmailTextBox.Text = "";
            CustomerNameTextBox.Text = "";
            NoteTextBox.Text = "";
            UpdateImportTotals();
            RefreshPurchaseGrid();
            textSearchKeyword.Focus();
            textSearchKeyword.SelectAll();
        }

        /// <summary>
        /// Same summing as UpdateSaleTotals over ReceiptGrid column 4. With bool_ChietKhau_NhapHang
        /// on, WarrantyTextBox gets the subtotal. BarcodeTextBox takes it directly unless
        /// ReturnReasonTextBox has text, in which case RecalculateDiscount() sets it.
        /// </summary>
        private void UpdateImportTotals()
        {
            orderNumber = 0;
            for (rowIndex = 0; rowIndex < ReceiptGrid.Rows.Count; rowIndex++)
            {
                orderNumber = orderNumber + Convert.ToInt64(ReceiptGrid.Rows[rowIndex].Cells[4].Value.ToString().Replace(GroupSeparator(), ""));
            }
            if (bool_ChietKhau_NhapHang == true)
            {

                WarrantyTextBox.Text = FormatAmount(Convert.ToString(orderNumber));
                if (ReturnReasonTextBox.Text == "")
                {
                    BarcodeTextBox.Text = FormatAmount(Convert.ToString(orderNumber));
                }
                else { RecalculateDiscount(); }
            }
            else
            {
                BarcodeTextBox.Text = FormatAmount(Convert.ToString(orderNumber));
            }
        }

        /// <summary>
        /// Rebuilds comboBox04 from this user's HangHoa_Thao rows, sorted by MaHang and passed
        /// through FormatAmount. Clearing first means no rows leaves an empty list. It overwrites
        /// the shared resultTable and rowIndex.
        /// </summary>
        private void LoadSaleDocumentCodes()
        {
            comboBox04.Items.Clear();

            resultTable = dataAccess.ExecuteQuery("SELECT MaHang FROM HangHoa_Thao WHERE TenDangNhap = '" + QuoteSql(static_str_user) + "' order by MaHang;");
            if (resultTable.Rows.Count > 0)
            {
                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                {
                    comboBox04.Items.Add(FormatAmount(resultTable.Rows[rowIndex][0].ToString()));
                }
            }
        }

        /// <summary>
        /// Same as LoadSaleDocumentCodes for quantityComboBox and HangHoa_Thao_NhapHang. It uses a
        /// local table, so resultTable is left intact, but rowIndex is still the shared field.
        /// </summary>
        private void LoadImportDocumentCodes()
        {
            quantityComboBox.Items.Clear();
            DataTable table = dataAccess.ExecuteQuery("SELECT MaHang FROM HangHoa_Thao_NhapHang WHERE TenDangNhap = '" + QuoteSql(static_str_user) + "' order by MaHang;");
            if (table.Rows.Count > 0)
            {
                for (rowIndex = 0; rowIndex < table.Rows.Count; rowIndex++)
                {
                    quantityComboBox.Items.Add(FormatAmount(table.Rows[rowIndex][0].ToString()));
                }
            }
        }

        #endregion
    }
}
