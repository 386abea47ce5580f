/*
 * Handles events for the sale cart and the goods-in entry area of Form1. This covers removing cart
 * rows, printing a sale order, sizing search boxes to grid columns when splitters move, routing
 * focus on Return and Tab, filtering keys to digits, and saving two settings checkboxes. In the
 * goods-in flow, a click in ItemGrid (LoadProductDetails) loads a price into CustomerNameTextBox
 * and stores StaffCode and EmployeeName; AddOrUpdateGridRow or SaveImportItem then records the
 * item in ReceiptGrid. Handlers share form fields such as rowIndex, runningTotal, orderNumber and
 * ItemExists, which each call overwrites. The flags bool_chinhsuadongia_NhapHang and
 * bool_KhuyenMai_NhapHang decide whether Return saves at once or moves focus to the price or note
 * box.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Does nothing when the cart has no current row; otherwise it deletes that row and only
        /// then recomputes totals, so the recount sees the smaller row set.
        /// </summary>
        private void RemoveSelectedRow(object sender, System.EventArgs e)
        {
            if (CartGrid.CurrentRow == null)
            {
                return;
            }
            CartGrid.Rows.RemoveAt(CartGrid.CurrentRow.Index);
            UpdateSaleTotals();
        }

        /// <summary>
        /// Stops with a message when the cart is empty. Dialogs created with a final argument of
        /// true return the user's answer, and declining any of them ends the method without
        /// printing.
        /// </summary>
        private void PrintSaleOrder()
        {
            if (CartGrid.Rows.Count == 0)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(81319), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                textSearchCategory.Focus();
                return;
            }
            // Cleared here so a value left by an earlier call can't be mistaken for a choice made
            // in the KhachHang_Auto dialog below, and so the list reload further down runs only
            // when a value was chosen in this call.
            sta_str_MaKH_BanHang = "";
            if (bool_ChinhSuaNgayLamViec)
            {
                if (!ShowMessageDialog(Resources.StringPool.ReadString(81348), lblWorkDate.Text, Resources.StringPool.ReadString(81427), "", "", Resources.StringPool.ReadString(81482), Resources.StringPool.ReadString(67901), 450, 200, true))
                {
                    return;
                }
            }
            if (ProductNameTextBox.Text == "")
            {
                if (!ShowMessageDialog(Resources.StringPool.ReadString(81489), Resources.StringPool.ReadString(81532), "", "", "", Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 450, 200, true))
                {
                    return;
                }
                sta_str_MaKH_BanHang = "";
                // When this flag is false, the message is shown and execution continues with
                // ProductNameTextBox still empty, so the shorter Print overload is used.
                if (!bool_ManHinh_BanHang_KhachHang_Them)
                {
                    ShowMessageDialog(Resources.StringPool.ReadString(81609), Resources.StringPool.ReadString(81686), "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                }
                else
                {
                    // The dialog is modal; its outcome is read afterwards from the shared
                    // sta_str_MaKH_BanHang field, and if that is still empty the method reports it
                    // and returns without printing.
                    KhachHang_Auto a = new KhachHang_Auto(ProductCodeTextBox.Text, UnitTextBox.Text, DiscountTextBox.Text);
                    a.ShowDialog();
                    if (sta_str_MaKH_BanHang == "")
                    {
                        ShowMessageDialog(Resources.StringPool.ReadString(72527), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                        return;
                    }
                    // Filling ProductNameTextBox here makes the fuller Print overload run below.
                    ProductNameTextBox.Text = sta_str_MaKH_BanHang;
                    codeComboBox.Hide();
                    NameComboBox.Hide();
                    PrimaryDetailCombo.Hide();
                }
            }
            // The connection is opened and closed around ReloadAllLists only when a value was
            // picked in this call.
            if (sta_str_MaKH_BanHang != "")
            {
                dataAccess.OpenConnection();
                ReloadAllLists();
                dataAccess.CloseConnection();
            }
            // With an empty name box the cart prints with the code, unit, discount and description
            // fields. Otherwise it also passes the discount type's index as text, plus category,
            // remain, reference and address.
            if (ProductNameTextBox.Text == "")
            {
                Print b = new Print(CartGrid, ProductCodeTextBox.Text, UnitTextBox.Text, DiscountTextBox.Text, DescriptionTextBox.Text);
                b.ShowDialog();
                return;
            }
            Print c = new Print(CartGrid, ProductNameTextBox.Text, DescriptionTextBox.Text, discountTypeComboBox.SelectedIndex.ToString(), CategoryComboBox.Text, RemainTextBox.Text, ReferenceTextBox.Text, AddressTextBox.Text);
            c.ShowDialog();
        }

        private void HandlePrintClick(object sender, System.EventArgs e)
        {
            PrintSaleOrder();
        }

        /// <summary>
        /// Sets isLoggedIn, then sizes each search box to its grid's first column minus 2 pixels; a
        /// 120-pixel column gives a 118-pixel box. Each assignment has its own try, so a grid with
        /// no columns skips only its own box.
        /// </summary>
        private void ResizeLeftPanelOnSplit(object sender, SplitterEventArgs e)
        {
            isLoggedIn = true;
            try
            {
                textSearchCategory.Width = ProductGrid.Columns[0].Width - 2;
            }
            catch
            {
            }
            try
            {
                CustomerCodeTextBox.Width = OrderGrid.Columns[0].Width - 2;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same steps as ResizeLeftPanelOnSplit, wired to the other splitter.
        /// </summary>
        private void ResizeRightPanelOnSplit(object sender, SplitterEventArgs e)
        {
            isLoggedIn = true;
            try
            {
                textSearchCategory.Width = ProductGrid.Columns[0].Width - 2;
            }
            catch
            {
            }
            try
            {
                CustomerCodeTextBox.Width = OrderGrid.Columns[0].Width - 2;
            }
            catch
            {
            }
        }

        private void MarkSplitterMoved(object sender, SplitterEventArgs e)
        {
            isLoggedIn = true;
        }

        /// <summary>
        /// Copies the picked quantity into EmailTextBox and closes the list. With price editing on,
        /// focus goes to the price box; otherwise, with the KhuyenMai flag on, focus goes to the
        /// note box; with neither flag, the item is saved straight away.
        /// </summary>
        private void OnComboSelectionCommitted(object sender, System.EventArgs e)
        {
            EmailTextBox.Text = quantityComboBox.Text;
            quantityComboBox.DroppedDown = false;
            if (!bool_chinhsuadongia_NhapHang)
            {
                if (!bool_KhuyenMai_NhapHang)
                {
                    SaveImportItem();
                    return;
                }
                NoteTextBox.Focus();
                return;
            }
            CustomerNameTextBox.Focus();
        }

        /// <summary>
        /// The warning appears only while the price box is read-only, which OnPriceEditToggled sets
        /// when price editing is switched off.
        /// </summary>
        private void ShowReadOnlyWarning(object sender, System.EventArgs e)
        {
            if (CustomerNameTextBox.ReadOnly)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(80370), Resources.StringPool.ReadString(80415), "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
            }
        }

        /// <summary>
        /// Copies the first four cells of SearchGrid's current row into four read-only boxes. It
        /// clears selection in the two other grids, empties the price and quantity boxes, and sets
        /// IsOrderSaved.
        /// </summary>
        private void LoadRowIntoInputs(object sender, DataGridViewCellEventArgs e)
        {
            SaleCodeTextBox.ReadOnly = true;
            StockTextBox.ReadOnly = true;
            QuantityTextBox.ReadOnly = true;
            ExpiryTextBox.ReadOnly = true;
            SaleCodeTextBox.Text = SearchGrid.CurrentRow.Cells[0].Value.ToString();
            StockTextBox.Text = SearchGrid.CurrentRow.Cells[1].Value.ToString();
            QuantityTextBox.Text = SearchGrid.CurrentRow.Cells[2].Value.ToString();
            ExpiryTextBox.Text = SearchGrid.CurrentRow.Cells[3].Value.ToString();
            // CurrentRow is null when a grid has no rows; the empty catch lets the rest of the
            // method run anyway.
            try
            {
                ItemGrid.ClearSelection();
                ItemGrid.CurrentRow.Selected = false;
            }
            catch
            {
            }
            try
            {
                ReceiptGrid.ClearSelection();
                ReceiptGrid.CurrentRow.Selected = false;
            }
            catch
            {
            }
            CustomerNameTextBox.Text = "";
            EmailTextBox.Text = "";
            IsOrderSaved = true;
            ExpiryTextBox.ReadOnly = true;
        }

        /// <summary>
        /// Looks up the clicked ItemGrid code. From the first result row, column 2 goes to
        /// StaffCode, column 0 to EmployeeName and column 1, formatted, to the price box. With no
        /// rows these keep earlier values; any exception is ignored.
        /// </summary>
        private void LoadProductDetails(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Single quotes in the code are doubled so the value stays inside the SQL string
                // literal.
                resultTable = dataAccess.ExecuteQuery(Resources.StringPool.ReadString(82848) + ItemGrid.CurrentRow.Cells[0].Value.ToString().Replace("'", "''") + Resources.StringPool.ReadString(1627));
                if (resultTable.Rows.Count > 0)
                {
                    StaffCode = resultTable.Rows[0][2].ToString();
                    EmployeeName = resultTable.Rows[0][0].ToString();
                    CustomerNameTextBox.Text = FormatAmount(resultTable.Rows[0][1].ToString());
                }
            }
            catch
            {
            }
            try
            {
                SearchGrid.ClearSelection();
                SearchGrid.CurrentRow.Selected = false;
            }
            catch
            {
            }
            try
            {
                ReceiptGrid.ClearSelection();
                ReceiptGrid.CurrentRow.Selected = false;
            }
            catch
            {
            }
            // Selecting the quantity text lets the next keystrokes replace it.
            EmailTextBox.Focus();
            EmailTextBox.SelectAll();
        }

        /// <summary>
        /// Adds one unit of ItemGrid's current item to ReceiptGrid. The first pass reads the
        /// existing quantity from column 2 of the matching row, with the ReadString(1765) text
        /// removed. A missing row or unparsable text leaves 0. For example, quantity 2 becomes 3,
        /// and a price of 15000 gives an amount of 45000.
        /// </summary>
        private void AddOrUpdateGridRow(object sender, DataGridViewCellEventArgs e)
        {
            runningTotal = 0d;
            try
            {
                rowIndex = 0;
                while (rowIndex < ReceiptGrid.Rows.Count)
                {
                    if (ReceiptGrid.Rows[rowIndex].Cells[0].Value.ToString() == ItemGrid.CurrentRow.Cells[0].Value.ToString())
                    {
                        // Stops at the first match, so with duplicate codes only the first row is
                        // counted.
                        runningTotal = Convert.ToInt64(ReceiptGrid.Rows[rowIndex].Cells[2].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                        break;
                    }
                    rowIndex++;
                }
            }
            catch
            {
            }
            runningTotal += 1d;
            orderNumber = 0d;
            try
            {
                // If the price box can't be parsed, orderNumber stays 0 and the row gets a zero
                // amount.
                orderNumber = runningTotal * Convert.ToInt64(CustomerNameTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""));
            }
            catch
            {
            }
            // A second pass finds the same row to overwrite quantity, price and amount. If none
            // matches, a six-value row is appended with EmployeeName and StaffCode from
            // LoadProductDetails.
            ItemExists = false;
            rowIndex = 0;
            while (rowIndex < ReceiptGrid.Rows.Count)
            {
                if (ReceiptGrid.Rows[rowIndex].Cells[0].Value.ToString() == ItemGrid.CurrentRow.Cells[0].Value.ToString())
                {
                    ItemExists = true;
                    ReceiptGrid.Rows[rowIndex].Cells[2].Value = FormatAmount(runningTotal.ToString());
                    ReceiptGrid.Rows[rowIndex].Cells[3].Value = CustomerNameTextBox.Text;
                    ReceiptGrid.Rows[rowIndex].Cells[4].Value = FormatAmount(orderNumber.ToString());
                    break;
                }
                rowIndex++;
            }
            if (!ItemExists)
            {
                ReceiptGrid.Rows.Add(new object[]
                {
                    ItemGrid.CurrentRow.Cells[0].Value.ToString(),
                    EmployeeName,
                    FormatAmount(runningTotal.ToString()),
                    CustomerNameTextBox.Text.Replace(Resources.StringPool.ReadString(1627), ""),
                    FormatAmount(orderNumber.ToString()),
                    StaffCode
                });
            }
            try
            {
                ReceiptGrid.ClearSelection();
                ReceiptGrid.CurrentRow.Selected = false;
            }
            catch
            {
            }
            try
            {
                ItemGrid.ClearSelection();
                ItemGrid.CurrentRow.Selected = false;
            }
            catch
            {
            }
            // The inputs are cleared before UpdateImportTotals runs, after the grid already holds
            // its new values.
            EmailTextBox.Text = "";
            CustomerNameTextBox.Text = "";
            UpdateImportTotals();
        }

        /// <summary>
        /// All three selection clears share one try, so a null CurrentRow in SearchGrid also skips
        /// clearing the later grids. It then loads quantity (column 2), price (column 3) and note
        /// (column 6) from ReceiptGrid.
        /// </summary>
        private void FillInputsFromGrid(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                SearchGrid.ClearSelection();
                SearchGrid.CurrentRow.Selected = false;
                ItemGrid.ClearSelection();
                ItemGrid.CurrentRow.Selected = false;
                categoryGrid.ClearSelection();
                categoryGrid.CurrentRow.Selected = false;
            }
            catch
            {
            }
            try
            {
                EmailTextBox.Text = ReceiptGrid.CurrentRow.Cells[2].Value.ToString();
                CustomerNameTextBox.Text = ReceiptGrid.CurrentRow.Cells[3].Value.ToString();
                NoteTextBox.Text = ReceiptGrid.CurrentRow.Cells[6].Value.ToString();
            }
            catch
            {
            }
            EmailTextBox.Focus();
            EmailTextBox.SelectAll();
        }

        /// <summary>
        /// On right-click, makes the clicked cell current and its row selected, and copies the
        /// row's price into CustomerNameTextBox. Header clicks give a RowIndex of -1, and the catch
        /// ignores the resulting exception.
        /// </summary>
        private void SelectRowOnRightClick7(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    CustomerNameTextBox.Text = ReceiptGrid.Rows[e.RowIndex].Cells[3].Value.ToString();
                    ReceiptGrid.CurrentCell = ReceiptGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    ReceiptGrid.Rows[e.RowIndex].Selected = true;
                    ReceiptGrid.Focus();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The list opens only when bool_luusoluong_NhapHang is set and holds items; EmailTextBox
        /// keeps its selection so typing still goes there.
        /// </summary>
        private void ShowQuantityDropDown(object sender, System.EventArgs e)
        {
            if (bool_luusoluong_NhapHang)
            {
                if (quantityComboBox.Items.Count > 0)
                {
                    quantityComboBox.DroppedDown = true;
                    EmailTextBox.Select();
                    EmailTextBox.SelectAll();
                }
            }
        }

        /// <summary>
        /// Return and Tab follow the same flag order: price editing first, then KhuyenMai. With
        /// neither flag set, Return saves while Tab only moves focus to addImportButton. Other keys
        /// are ignored.
        /// </summary>
        private void HandlePriceComboKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (!bool_chinhsuadongia_NhapHang)
                {
                    if (!bool_KhuyenMai_NhapHang)
                    {
                        SaveImportItem();
                        return;
                    }
                    quantityComboBox.DroppedDown = false;
                    NoteTextBox.Focus();
                    return;
                }
                else
                {
                    quantityComboBox.DroppedDown = false;
                    CustomerNameTextBox.Focus();
                    return;
                }
            }
            else if (e.KeyCode == Keys.Tab)
            {
                if (!bool_chinhsuadongia_NhapHang)
                {
                    if (!bool_KhuyenMai_NhapHang)
                    {
                        addImportButton.Focus();
                        return;
                    }
                    quantityComboBox.DroppedDown = false;
                    NoteTextBox.Focus();
                    NoteTextBox.SelectAll();
                    return;
                }
                else
                {
                    quantityComboBox.DroppedDown = false;
                    CustomerNameTextBox.Focus();
                    CustomerNameTextBox.SelectAll();
                    return;
                }
            }
        }

        private void ForwardKeyPressToFilter(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            AllowOnlyNumericKeys(sender, e);
        }

        private void SelectTextOnEnter(object sender, System.EventArgs e)
        {
            FormatNumericText(EmailTextBox);
        }

        private void SelectAllOnFocus2(object sender, System.EventArgs e)
        {
            FormatCurrencyInput(PriceTextBox);
        }

        /// <summary>
        /// Sale-side routing: with bool_KhuyenMai_BanHang off, Return saves via SaveSaleItem and
        /// Tab moves to addSaleButton. With it on, both keys move to BrandTextBox.
        /// </summary>
        private void HandleDiscountKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (!bool_KhuyenMai_BanHang)
                {
                    SaveSaleItem();
                    return;
                }
                BrandTextBox.Focus();
                return;
            }
            else
            {
                // Shift+Tab is tested before plain Tab because both report KeyCode Tab; it moves
                // back to NameTextBox.
                if (e.Modifiers == Keys.Shift)
                {
                    if (e.KeyCode == Keys.Tab)
                    {
                        NameTextBox.Focus();
                        NameTextBox.SelectAll();
                        return;
                    }
                }
                if (e.KeyCode == Keys.Tab)
                {
                    if (!bool_KhuyenMai_BanHang)
                    {
                        addSaleButton.Focus();
                        return;
                    }
                    BrandTextBox.Focus();
                    BrandTextBox.SelectAll();
                    return;
                }
                return;
            }
        }

        /// <summary>
        /// Setting Handled drops every key except digits and backspace.
        /// </summary>
        private void AllowDigitsOnlyKeyPress2(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar))
            {
                if (e.KeyChar != '\b')
                {
                    e.Handled = true;
                }
            }
        }

        private void SelectPriceOnFocus(object sender, System.EventArgs e)
        {
            FormatCurrencyInput(CustomerNameTextBox);
        }

        /// <summary>
        /// Same shape as HandleDiscountKeyDown for goods-in: Return saves unless the KhuyenMai flag
        /// sends focus to NoteTextBox, and Shift+Tab returns to EmailTextBox.
        /// </summary>
        private void HandleImportKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (!bool_KhuyenMai_NhapHang)
                {
                    SaveImportItem();
                    return;
                }
                NoteTextBox.Focus();
                return;
            }
            else
            {
                if (e.Modifiers == Keys.Shift)
                {
                    if (e.KeyCode == Keys.Tab)
                    {
                        EmailTextBox.Focus();
                        EmailTextBox.SelectAll();
                        return;
                    }
                }
                if (e.KeyCode == Keys.Tab)
                {
                    if (!bool_KhuyenMai_NhapHang)
                    {
                        addImportButton.Focus();
                        return;
                    }
                    NoteTextBox.Focus();
                    NoteTextBox.SelectAll();
                    return;
                }
                return;
            }
        }

        private void AllowDigitsOnlyImportKeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar))
            {
                if (e.KeyChar != '\b')
                {
                    e.Handled = true;
                }
            }
        }

        private void OnCommitImportClick(object sender, System.EventArgs e)
        {
            SaveImportItem();
        }

        private void OnRefreshClick4(object sender, System.EventArgs e)
        {
            ResetReceiptForm();
        }

        private void OnSaveSettingsClick(object sender, System.EventArgs e)
        {
            ProcessCheckout();
        }

        /// <summary>
        /// Both branches run inside one open/close pair. Unchecking clears the flag and runs a
        /// statement built around static_str_user with quotes doubled; checking sets the flag and
        /// reloads import codes. Either way, Update_CauHinh's statement runs before the connection
        /// closes.
        /// </summary>
        private void OnQuantityOptionChanged(object sender, System.EventArgs e)
        {
            dataAccess.OpenConnection();
            if (!cb_luuSoLuong_NhapHang.Checked)
            {
                bool_luusoluong_NhapHang = false;
                dataAccess.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(83000) + static_str_user.Replace("'", "''") + Resources.StringPool.ReadString(1627));
            }
            else
            {
                bool_luusoluong_NhapHang = true;
                LoadImportDocumentCodes();
            }
            dataAccess.ExecuteUpdateRepairOnly(Update_CauHinh());
            dataAccess.CloseConnection();
        }

        /// <summary>
        /// Toggles whether the price box is editable and shades it to match. It then writes
        /// Update_CauHinh's statement through ExecuteUpdateWithCount, with no open or close call in
        /// this method.
        /// </summary>
        private void OnPriceEditToggled(object sender, System.EventArgs e)
        {
            if (cb_ChinhSuaDonGia_NhapHang.Checked)
            {
                bool_chinhsuadongia_NhapHang = true;
                CustomerNameTextBox.ReadOnly = false;
                CustomerNameTextBox.BackColor = SystemColors.Window;
            }
            else
            {
                bool_chinhsuadongia_NhapHang = false;
                CustomerNameTextBox.ReadOnly = true;
                CustomerNameTextBox.BackColor = SystemColors.Control;
            }
            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }
    }
}
