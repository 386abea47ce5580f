/*
 * Filters the shared itemsTable into the purchase and sales item grids, handles keys pressed in
 * the purchase and sales search boxes, and shows or hides the placeholder labels on the search
 * text boxes. RefreshPurchaseGrid and RefreshSalesGrid rebuild ItemGrid and ProductGrid by
 * matching a keyword against column 3 and a group against column 4. The group comes from a combo
 * box or from the current row of SupplierGrid or CustomerGrid, depending on a form flag. On Enter,
 * when the filter left exactly one row, the key handlers look that item up through dataAccess,
 * fill form fields from the result and move focus to the next input.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        #region Combobox_Loc_DSDH

        /// <summary>
        /// Rebuilds ItemGrid from scratch, so rows left over from an earlier filter never survive a
        /// refresh. Each kept row shows columns 0, 1 and 2 of itemsTable.
        /// </summary>
        private void RefreshPurchaseGrid()
        {
            ItemGrid.Rows.Clear();

            // When the flag is false the group filter comes from cboProductGroup; otherwise it
            // comes from the selected row of SupplierGrid.
            if (bool_NhomSanPham_NhapHang == false)
            {
                // rowIndex is a form-level field rather than a local, so it is reset here before
                // each scan.
                rowIndex = 0;
                while (rowIndex < itemsTable.Rows.Count)
                {
                    // The keyword goes through RemoveVietnameseDiacritics and is lower-cased, then
                    // tested with the ordinal, case-sensitive Contains against column 3 as stored.
                    // An empty keyword matches every row, because any string contains "". For
                    // example, with no keyword and SelectedIndex 0, all rows of itemsTable are
                    // copied.
                    if (itemsTable.Rows[rowIndex][3].ToString().Contains(RemoveVietnameseDiacritics(textSearchKeyword.Text).ToLower()))
                    {
                        // Index 0 of the combo box means no group filter.
                        if (cboProductGroup.SelectedIndex == 0)
                        {
                            ItemGrid.Rows.Add(itemsTable.Rows[rowIndex][0].ToString(), itemsTable.Rows[rowIndex][1].ToString(), itemsTable.Rows[rowIndex][2].ToString());
                        }
                        else
                        {
                            // Otherwise the row's group in column 4 must equal the combo text
                            // exactly, including case.
                            if (itemsTable.Rows[rowIndex][4].ToString() == cboProductGroup.Text)
                            {
                                ItemGrid.Rows.Add(itemsTable.Rows[rowIndex][0].ToString(), itemsTable.Rows[rowIndex][1].ToString(), itemsTable.Rows[rowIndex][2].ToString());
                            }
                        }
                    }
                    rowIndex++;
                }
            }
            else
            {
                rowIndex = 0;
                while (rowIndex < itemsTable.Rows.Count)
                {
                    if (itemsTable.Rows[rowIndex][3].ToString().Contains(RemoveVietnameseDiacritics(textSearchKeyword.Text).ToLower()))
                    {
                        // Precondition: SupplierGrid needs a current row whenever some row passes
                        // the keyword test, since this check sits outside any try block. A first
                        // cell equal to pooled string 68809 disables the group filter.
                        if (SupplierGrid.CurrentRow.Cells[0].Value.ToString() == Resources.StringPool.ReadString(68809))
                        {
                            ItemGrid.Rows.Add(itemsTable.Rows[rowIndex][0].ToString(), itemsTable.Rows[rowIndex][1].ToString(), itemsTable.Rows[rowIndex][2].ToString());
                        }
                        else
                        {
                            if (itemsTable.Rows[rowIndex][4].ToString() == SupplierGrid.CurrentRow.Cells[0].Value.ToString())
                            {
                                ItemGrid.Rows.Add(itemsTable.Rows[rowIndex][0].ToString(), itemsTable.Rows[rowIndex][1].ToString(), itemsTable.Rows[rowIndex][2].ToString());
                            }
                        }
                    }
                    rowIndex++;
                }
            }
            try
            {
                // With no current row, CurrentRow is null and the next line throws. The empty
                // catch absorbs this, and ClearSelection has already run by then.
                ItemGrid.ClearSelection();
                ItemGrid.CurrentRow.Selected = false;
            }

            catch
            {
            }
        }

        /// <summary>
        /// The sales counterpart of RefreshPurchaseGrid. It fills ProductGrid using the
        /// textSearchCategory keyword, cboMenuGroup, and the current row of CustomerGrid when
        /// bool_NhomThucDon_BanHang is set.
        /// </summary>
        private void RefreshSalesGrid()
        {
            ProductGrid.Rows.Clear();

            if (bool_NhomThucDon_BanHang == false)
            {
                rowIndex = 0;
                while (rowIndex < itemsTable.Rows.Count)
                {
                    if (itemsTable.Rows[rowIndex][3].ToString().Contains(RemoveVietnameseDiacritics(textSearchCategory.Text).ToLower()))
                    {
                        if (cboMenuGroup.SelectedIndex == 0)
                        {
                            ProductGrid.Rows.Add(itemsTable.Rows[rowIndex][0].ToString(), itemsTable.Rows[rowIndex][1].ToString(), itemsTable.Rows[rowIndex][2].ToString());
                        }
                        else
                        {
                            if (itemsTable.Rows[rowIndex][4].ToString() == cboMenuGroup.Text)
                            {
                                ProductGrid.Rows.Add(itemsTable.Rows[rowIndex][0].ToString(), itemsTable.Rows[rowIndex][1].ToString(), itemsTable.Rows[rowIndex][2].ToString());
                            }
                        }
                    }
                    rowIndex++;
                }
            }
            else
            {
                rowIndex = 0;
                while (rowIndex < itemsTable.Rows.Count)
                {
                    if (itemsTable.Rows[rowIndex][3].ToString().Contains(RemoveVietnameseDiacritics(textSearchCategory.Text).ToLower()))
                    {
                        // As in the purchase path, CustomerGrid must have a current row here, and
                        // pooled string 68809 in its first cell means no group filter.
                        if (CustomerGrid.CurrentRow.Cells[0].Value.ToString() == Resources.StringPool.ReadString(68809))
                        {
                            ProductGrid.Rows.Add(itemsTable.Rows[rowIndex][0].ToString(), itemsTable.Rows[rowIndex][1].ToString(), itemsTable.Rows[rowIndex][2].ToString());
                        }
                        else
                        {
                            if (itemsTable.Rows[rowIndex][4].ToString() == CustomerGrid.CurrentRow.Cells[0].Value.ToString())
                            {
                                ProductGrid.Rows.Add(itemsTable.Rows[rowIndex][0].ToString(), itemsTable.Rows[rowIndex][1].ToString(), itemsTable.Rows[rowIndex][2].ToString());
                            }
                        }
                    }
                    rowIndex++;
                }
            }
            try
            {
                ProductGrid.ClearSelection();
                ProductGrid.CurrentRow.Selected = false;
            }

            catch
            {
            }
        }
        #endregion Combobox_Loc_DSDH


        #region NhapHang_KeyDown
        /// <summary>
        /// Key handler for the purchase search box.
        /// </summary>
        private void OnPurchaseKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                try
                {
                    // Down moves focus into the grid and selects its first row. An empty grid
                    // makes Rows[0] throw, and the catch leaves focus in the grid with nothing
                    // selected.
                    ItemGrid.Focus();
                    ItemGrid.Rows[0].Selected = true;
                }

                catch
                {
                }
            }
            else if (e.KeyCode == Keys.Enter)
            {
                // Enter acts only when the filter left exactly one row, so the lookup never has to
                // choose between candidates.
                if (ItemGrid.RowCount == 1)
                {
                    try
                    {
                        // An empty code returns from the whole method, so the SearchGrid and
                        // ReceiptGrid clears below are skipped too. A null cell value throws
                        // instead and is caught, and the clears still run.
                        if (ItemGrid.CurrentRow.Cells[0].Value.ToString() == "")
                        {
                            return;
                        }

                        ItemGrid.Rows[0].Selected = true;

                        // Single quotes in the code are doubled, so an apostrophe in it stays
                        // inside the quoted SQL string literal built between pooled strings 82848
                        // and 1627.
                        resultTable = dataAccess.ExecuteQuery(Resources.StringPool.ReadString(82848) + ItemGrid.CurrentRow.Cells[0].Value.ToString().Replace("'", "''") + Resources.StringPool.ReadString(1627));

                        if (resultTable.Rows.Count > 0)
                        {
                            // Columns used from the first result row: 2 into StaffCode, 0 into
                            // EmployeeName, and 1 passed through FormatAmount into
                            // CustomerNameTextBox. With no rows these fields keep their previous
                            // values.
                            StaffCode = resultTable.Rows[0][2].ToString();
                            EmployeeName = resultTable.Rows[0][0].ToString();
                            CustomerNameTextBox.Text = FormatAmount(resultTable.Rows[0][1].ToString());
                        }

                        // Suppressing the key press keeps the Enter from also reaching the control
                        // as a character. SelectAll lets the next keystrokes replace the preset
                        // text in EmailTextBox.
                        e.SuppressKeyPress = true;
                        EmailTextBox.Text = Resources.StringPool.ReadString(1867);
                        EmailTextBox.Focus();
                        EmailTextBox.SelectAll();
                    }

                    catch
                    {
                    }

                    // Each grid's selection is cleared in its own try block, so a missing current
                    // row in one grid does not stop the other from being cleared.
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
                }
            }
            else if (e.KeyCode == Keys.Tab)
            {
                // Shift+Tab jumps back to searchTextBox6 and selects its text.
                if (e.Modifiers == Keys.Shift)
                {
                    searchTextBox6.Focus();
                    searchTextBox6.SelectAll();
                }
            }
        }

        #endregion NhapHang_KeyDown

        #region BanHang_KeyDown
        /// <summary>
        /// Sales version of the key handler. It reads the code from Rows[0] directly rather than
        /// CurrentRow, and picks a price column by customer type.
        /// </summary>
        private void OnSalesKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                try
                {
                    ProductGrid.Focus();
                    ProductGrid.Rows[0].Selected = true;
                }

                catch
                {
                }
            }
            else if (e.KeyCode == Keys.Enter)
            {
                if (ProductGrid.RowCount == 1)
                {
                    try
                    {
                        if (ProductGrid.Rows[0].Cells[0].Value.ToString() == "")
                        {
                            return;
                        }

                        ProductGrid.Rows[0].Selected = true;

                        resultTable = dataAccess.ExecuteQuery(Resources.StringPool.ReadString(81134) + ProductGrid.Rows[0].Cells[0].Value.ToString().Replace("'", "''") + Resources.StringPool.ReadString(1627));

                        if (resultTable.Rows.Count > 0)
                        {
                            // Here StaffCode comes from column 4, not column 2 as in the purchase
                            // query, because this query is built from pooled string 81134 and its
                            // columns differ.
                            StaffCode = resultTable.Rows[0][4].ToString();
                            EmployeeName = resultTable.Rows[0][0].ToString();

                            // Price column by CurrentCustomerType: 2 reads column 3, 1 reads
                            // column 2, and any other value reads column 1. For example, type 0
                            // shows FormatAmount of column 1 in PriceTextBox.
                            if (CurrentCustomerType == 2)
                            {
                                PriceTextBox.Text = FormatAmount(resultTable.Rows[0][3].ToString());
                            }
                            else if (CurrentCustomerType == 1)
                            {
                                PriceTextBox.Text = FormatAmount(resultTable.Rows[0][2].ToString());
                            }
                            else
                            {
                                PriceTextBox.Text = FormatAmount(resultTable.Rows[0][1].ToString());
                            }
                        }

                        e.SuppressKeyPress = true;
                        NameTextBox.Text = Resources.StringPool.ReadString(1867);
                        NameTextBox.Focus();
                        NameTextBox.SelectAll();
                    }

                    catch
                    {
                    }

                    try
                    {
                        OrderGrid.ClearSelection();
                        OrderGrid.CurrentRow.Selected = false;
                    }

                    catch
                    {
                    }

                    try
                    {
                        CartGrid.ClearSelection();
                        CartGrid.CurrentRow.Selected = false;
                    }

                    catch
                    {
                    }
                }
            }
            else if (e.KeyCode == Keys.Tab)
            {
                if (e.Modifiers == Keys.Shift)
                {
                    CustomerCodeTextBox.Focus();
                    CustomerCodeTextBox.SelectAll();
                }
            }
        }

        #endregion BanHang_KeyDown

        #region TimKiem_Hint
        /// <summary>
        /// These handlers keep a placeholder label over each search box: Enter passes focus to the
        /// box, the Hide handlers remove the label, and Leave shows it again only if the box is
        /// still empty.
        /// </summary>
        private void OnNameBoxEnter(object sender, EventArgs e)
        {
            searchBox.Select();
        }

        private void OnNameBoxLeave(object sender, EventArgs e)
        {
            // A box holding only spaces counts as non-empty, so the hint stays hidden.
            if (searchBox.Text == "")
            {
                suggestionList.Show();
            }
        }

        private void HideNameHint(object sender, EventArgs e)
        {
            suggestionList.Hide();
        }

        private void OnCodeBoxEnter(object sender, EventArgs e)
        {
            CustomerCodeTextBox.Select();
        }

        private void HideCodeHint(object sender, EventArgs e)
        {
            labelHintCode.Hide();
        }

        private void OnCodeBoxLeave(object sender, EventArgs e)
        {
            if (CustomerCodeTextBox.Text == "")
            {
                labelHintCode.Show();
            }
        }

        private void OnCategoryBoxEnter(object sender, EventArgs e)
        {
            textSearchCategory.Select();
        }

        private void HideCategoryHint(object sender, EventArgs e)
        {
            labelHintCategory.Hide();
        }

        private void OnCategoryBoxLeave(object sender, EventArgs e)
        {
            if (textSearchCategory.Text == "")
            {
                labelHintCategory.Show();
            }
        }

        /// <summary>
        /// This pair only selects ReceiptNoTextBox and hides labelHintBrand; no handler here shows
        /// labelHintBrand again.
        /// </summary>
        private void OnBrandBoxEnter(object sender, EventArgs e)
        {
            ReceiptNoTextBox.Select();
        }

        private void HideBrandHint(object sender, EventArgs e)
        {
            labelHintBrand.Hide();
        }

        private void OnKeywordBoxEnter(object sender, EventArgs e)
        {
            textSearchKeyword.Select();
        }

        private void HideKeywordHint(object sender, EventArgs e)
        {
            labelHintKeyword.Hide();
        }

        private void OnKeywordBoxLeave(object sender, EventArgs e)
        {
            if (textSearchKeyword.Text == "")
            {
                labelHintKeyword.Show();
            }
        }

        private void OnUnitBoxEnter(object sender, EventArgs e)
        {
            searchTextBox6.Select();
        }

        private void HideUnitHint(object sender, EventArgs e)
        {
            labelHintUnit.Hide();
        }

        private void OnUnitBoxLeave(object sender, EventArgs e)
        {
            if (searchTextBox6.Text == "")
            {
                labelHintUnit.Show();
            }
        }

        /// <summary>
        /// Enter in a search box re-runs RefreshGrid. Other keys do not refresh.
        /// </summary>
        private void OnSearchBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                RefreshGrid();
            }
        }

        private void OnNoteBoxEnter(object sender, EventArgs e)
        {
            textSearchNote.Select();
        }

        private void HideNoteHint(object sender, EventArgs e)
        {
            labelHintNote.Hide();
        }

        private void OnNoteBoxLeave(object sender, EventArgs e)
        {
            if (textSearchNote.Text == "")
            {
                labelHintNote.Show();
            }
        }

        #endregion TimKiem_Hint
    }
}
