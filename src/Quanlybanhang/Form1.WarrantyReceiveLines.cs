/*
 * Handles entry of line items into ReturnGrid and a few setting and dialog handlers on the same
 * form. Enter-key handlers each move focus to a fixed next field, and key filters stop non-digit
 * typing in quantity and price. ValidateAndSave screens the text fields, then SaveProductRecord
 * looks the code up through dataAccess and either overwrites the grid row with that code or
 * appends a new eight-cell row. After either, it resets the inputs and recomputes the total, while
 * clicking a row copies it back into the fields for editing. Many of these methods share the
 * rowIndex field as a loop counter, and several set IsLoaded true while they write text fields
 * programmatically.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Sets the fields read-only and sets IsProductSelected before the lookup, so they stay set
        /// even when no row matches. The first ProductTable row whose column 3 equals the combo
        /// text supplies the customer type (column 5), name (0), discount (4) and code (1). If
        /// nothing matches, only UnitTextBox changes. Any exception, such as column 5 not parsing
        /// as an integer, is swallowed, and then the focus move to button09 is skipped.
        /// </summary>
        private void LoadMatchingRecord(object sender, EventArgs e)
        {
            try
            {
                ProductCodeTextBox.ReadOnly = true;
                ProductNameTextBox.ReadOnly = true;
                UnitTextBox.ReadOnly = true;
                IsProductSelected = true;
                DiscountTextBox.ReadOnly = true;
                UnitTextBox.Text = PrimaryDetailCombo.Text;
                // rowIndex is a shared field, so this loop overwrites any value another method
                // left in it.
                for (rowIndex = 0;rowIndex < ProductTable.Rows.Count;rowIndex++)
                {
                    if (ProductTable.Rows[rowIndex][3].ToString() == PrimaryDetailCombo.Text)
                    {
                        CurrentCustomerType = Convert.ToInt32(ProductTable.Rows[rowIndex][5].ToString());
                        ProductNameTextBox.Text = ProductTable.Rows[rowIndex][0].ToString();
                        DiscountTextBox.Text = ProductTable.Rows[rowIndex][4].ToString();
                        ProductCodeTextBox.Text = ProductTable.Rows[rowIndex][1].ToString();
                        break;
                    }
                }
                button09.Select();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Only the Enter key does anything here; it sends focus to button09.
        /// </summary>
        private void SelectOnEnterKey(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                button09.Select();
            }
        }
        /// <summary>
        /// CurrentCustomerType follows the combo only while no product name is filled in, so a type
        /// already taken from a matched product row is kept. The choice is then persisted through
        /// Update_CauHinh.
        /// </summary>
        private void CustomerTypeChanged(object sender, EventArgs e)
        {
            int_LoaiKhachHang = comboBox11.SelectedIndex;
            if (ProductNameTextBox.Text == "")
            {
                CurrentCustomerType = int_LoaiKhachHang;
            }
            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }
        /// <summary>
        /// The checkbox state is saved to the settings before column 11 of productGrid is shown or
        /// hidden. That index must match the grid's column layout.
        /// </summary>
        private void ToggleDescriptionColumn(object sender, EventArgs e)
        {
            bool_HangHoa_MoTa = showDescriptionCheckBox.Checked;
            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
            if (bool_HangHoa_MoTa)
            {
                productGrid.Columns[11].Visible = true;
            }
            else
            {
                productGrid.Columns[11].Visible = false;
            }
        }
        private void ShowProductDescriptionFromCell1(object sender, EventArgs e)
        {
            // ShowDialog blocks until the dialog closes, so bool_refresh is read only after the
            // dialog has had its chance to set it.
            MoTaSanPham descriptionForm = new MoTaSanPham(productGrid.CurrentRow.Cells[1].Value.ToString());
            descriptionForm.ShowDialog();
            // Only this variant also calls RefreshResults after reloading. The connection is
            // opened around the reload and closed after it.
            if (bool_refresh)
            {
                dataAccess.OpenConnection();
                LoadSalesData();
                RefreshResults();
                dataAccess.CloseConnection();
            }
            // Reset unconditionally so the next dialog starts from false.
            bool_refresh = false;
        }
        private void ShowProductDescriptionFromCell0(object sender, EventArgs e)
        {
            // Same flow as the productGrid variant, but the key comes from cell 0 of ProductGrid
            // and there is no RefreshResults call.
            MoTaSanPham descriptionForm = new MoTaSanPham(ProductGrid.CurrentRow.Cells[0].Value.ToString());
            descriptionForm.ShowDialog();
            if (bool_refresh)
            {
                dataAccess.OpenConnection();
                LoadSalesData();
                dataAccess.CloseConnection();
            }
            bool_refresh = false;
        }
        private void ShowSelectedProductDescription(object sender, EventArgs e)
        {
            // Same flow again, keyed by cell 0 of the current ItemGrid row.
            MoTaSanPham descriptionForm = new MoTaSanPham(ItemGrid.CurrentRow.Cells[0].Value.ToString());
            descriptionForm.ShowDialog();
            if (bool_refresh)
            {
                dataAccess.OpenConnection();
                LoadSalesData();
                dataAccess.CloseConnection();
            }
            bool_refresh = false;
        }
        private void ClearGridSelection(object sender, EventArgs e)
        {
            // With an empty grid, CurrentRow is null and the exception is swallowed, so the
            // handler does nothing visible.
            try
            {
                ReturnGrid.ClearSelection();
                ReturnGrid.CurrentRow.Selected = false;
            }
            catch
            {
            }
        }
        private void ToggleControlEnabled(object sender, EventArgs e)
        {
            // The date picker is usable only while the checkbox is ticked; it is disabled again
            // when the box is cleared.
            if (warrantyCheckBox.Checked)
            {
                dt_NgayBaoHanh.Enabled = true;
            }
            else
            {
                dt_NgayBaoHanh.Enabled = false;
            }
        }
        private void SyncFieldAndFocus(object sender, EventArgs e)
        {
            // IsLoaded brackets the write to searchTextBox4, so anything reacting to that change
            // sees the flag set. Selecting all the name text lets the next keystrokes replace it.
            IsLoaded = true;
            searchTextBox4.Text = suggestionComboBox.Text;
            itemNameTextBox.Focus();
            itemNameTextBox.SelectAll();
            IsLoaded = false;
        }
        private void FocusNextInputOnEnter(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // The unit is entered in the free-text box when the unit combo has no items,
                // otherwise in the combo. SaveProductRecord and ValidateAndSave use the same test.
                if (unitComboBox.Items.Count == 0)
                {
                    unitInputTextBox.Focus();
                    unitInputTextBox.SelectAll();
                }
                else
                {
                    unitComboBox.Focus();
                }
            }
        }
        private void SelectSecondFieldOnEnter(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                searchBox2.Focus();
                searchBox2.SelectAll();
            }
        }
        private void SelectThirdFieldOnEnter(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                quantityTextBox.Focus();
                quantityTextBox.SelectAll();
            }
        }
        private void SelectFourthFieldOnEnter(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                priceTextBox.Focus();
                priceTextBox.SelectAll();
            }
        }
        private void FocusFifthFieldOnEnter(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                noteTextBox.Focus();
            }
        }
        /// <summary>
        /// Digits and backspace (character code 8) pass through. Any other key is marked handled,
        /// so it is not inserted.
        /// </summary>
        private void AllowDigitsOnlyKeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar))
            {
                if (e.KeyChar != 8)
                {
                    e.Handled = true;
                }
            }
        }
        private void NormalizeFieldText(object sender, EventArgs e)
        {
            // Reformats the quantity box through FormatCurrencyInput each time this event fires.
            FormatCurrencyInput(quantityTextBox);
        }
        private void AllowDigitsOnlyForPrice(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar))
            {
                if (e.KeyChar != 8)
                {
                    e.Handled = true;
                }
            }
        }
        private void NormalizeOtherFieldText(object sender, EventArgs e)
        {
            // Same reformatting for the price box.
            FormatCurrencyInput(priceTextBox);
        }
        /// <summary>
        /// Adds or updates one ReturnGrid line. An empty code is rejected. Then the code must
        /// return at least one row from the lookup query, and the first cell of that row becomes
        /// itemUnit. Quantity must be neither empty nor the pooled string 1377. Rows are matched on
        /// cell 0: saving code "A1" when an "A1" row exists overwrites cells 1 to 6 of the first
        /// such row, while "B2" appends a new row.
        /// </summary>
        private void SaveProductRecord()
        {
            if (searchTextBox4.Text == "")
            {
                ShowMessageDialog(StringPool.ReadString(93122), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
                searchTextBox4.Focus();
                searchTextBox4.Select();
            }
            else
            {
                itemUnit = "";
                // Single quotes in the code are doubled before concatenation, so "A'B" is sent as
                // "A''B" between the pooled prefix and suffix.
                resultTable = dataAccess.ExecuteQuery(StringPool.ReadString(93151) + searchTextBox4.Text.Replace("'", "''") + StringPool.ReadString(1627));
                if (resultTable.Rows.Count > 0)
                {
                    itemUnit = resultTable.Rows[0][0].ToString();
                }
                else
                {
                    // The entered code is kept in statusText and shown in the message. The method
                    // returns without touching the grid.
                    statusText = searchTextBox4.Text;
                    searchTextBox4.Focus();
                    searchTextBox4.SelectAll();
                    ShowMessageDialog(StringPool.ReadString(93254), statusText, "", "", "", "", StringPool.ReadString(2203), 350, 147, false);
                    return;
                }
                if (quantityTextBox.Text == "" || quantityTextBox.Text == StringPool.ReadString(1377))
                {
                    ShowMessageDialog(StringPool.ReadString(80527), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
                    quantityTextBox.Focus();
                    quantityTextBox.Select();
                }
                else
                {
                    // ItemExists decides between updating an existing row and appending a new one.
                    ItemExists = false;
                    for (rowIndex = 0;rowIndex < ReturnGrid.Rows.Count;rowIndex++)
                    {
                        if (ReturnGrid.Rows[rowIndex].Cells[0].Value.ToString() == searchTextBox4.Text)
                        {
                            ItemExists = true;
                            // An update leaves cell 7 holding the itemUnit stored when the row was
                            // first added. The newly looked-up value is not written here.
                            ReturnGrid.Rows[rowIndex].Cells[1].Value = itemNameTextBox.Text;
                            if (unitComboBox.Items.Count == 0)
                            {
                                ReturnGrid.Rows[rowIndex].Cells[2].Value = unitInputTextBox.Text;
                            }
                            else
                            {
                                ReturnGrid.Rows[rowIndex].Cells[2].Value = unitComboBox.Text;
                            }
                            ReturnGrid.Rows[rowIndex].Cells[3].Value = quantityTextBox.Text;
                            ReturnGrid.Rows[rowIndex].Cells[4].Value = priceTextBox.Text;
                            ReturnGrid.Rows[rowIndex].Cells[5].Value = noteTextBox.Text;
                            ReturnGrid.Rows[rowIndex].Cells[6].Value = searchBox2.Text;
                            break;
                        }
                    }
                    // Both append branches build the same eight values and differ only in which
                    // unit control fills cell 2.
                    if (!ItemExists)
                    {
                        if (unitComboBox.Items.Count == 0)
                        {
                            DataGridViewRowCollection rows = ReturnGrid.Rows;
                            object[] values = new object[8];
                            values[0] = searchTextBox4.Text;
                            values[1] = itemNameTextBox.Text;
                            values[2] = unitInputTextBox.Text;
                            values[3] = quantityTextBox.Text;
                            values[4] = priceTextBox.Text;
                            values[5] = noteTextBox.Text;
                            values[6] = searchBox2.Text;
                            values[7] = itemUnit;
                            rows.Add(values);
                        }
                        else
                        {
                            DataGridViewRowCollection rows = ReturnGrid.Rows;
                            object[] values = new object[8];
                            values[0] = searchTextBox4.Text;
                            values[1] = itemNameTextBox.Text;
                            values[2] = unitComboBox.Text;
                            values[3] = quantityTextBox.Text;
                            values[4] = priceTextBox.Text;
                            values[5] = noteTextBox.Text;
                            values[6] = searchBox2.Text;
                            values[7] = itemUnit;
                            rows.Add(values);
                        }
                    }
                    // Reset runs before the total, so the fields are cleared even if summing then
                    // fails.
                    ResetInputFields();
                    CalculateTotalAmount();
                }
            }
        }
        /// <summary>
        /// Checks the name, the active unit control, SearchTextBox and the note, in that order, for
        /// the pooled string that also closes the lookup query. It stops at the first hit, shows
        /// its message and focuses that field. Only when all of them pass is SaveProductRecord
        /// called. The code field is not checked here; its quotes are doubled in the query instead.
        /// </summary>
        private void ValidateAndSave(object sender, EventArgs e)
        {
            if (itemNameTextBox.Text.Contains(StringPool.ReadString(1627)))
            {
                ShowMessageDialog(StringPool.ReadString(93303), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                itemNameTextBox.Focus();
            }
            else
            {
                if (unitComboBox.Items.Count == 0)
                {
                    if (unitInputTextBox.Text.Contains(StringPool.ReadString(1627)))
                    {
                        ShowMessageDialog(StringPool.ReadString(93362), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                        unitInputTextBox.Focus();
                        return;
                    }
                }
                else
                {
                    if (unitComboBox.Text.Contains(StringPool.ReadString(1627)))
                    {
                        ShowMessageDialog(StringPool.ReadString(93362), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                        unitComboBox.Focus();
                        return;
                    }
                }
                if (SearchTextBox.Text.Contains(StringPool.ReadString(1627)))
                {
                    ShowMessageDialog(StringPool.ReadString(5140), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                    SearchTextBox.Focus();
                }
                else if (noteTextBox.Text.Contains(StringPool.ReadString(1627)))
                {
                    ShowMessageDialog(StringPool.ReadString(93425), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                    noteTextBox.Focus();
                }
                else
                {
                    SaveProductRecord();
                }
            }
        }
        /// <summary>
        /// Sums cell 4 of every row as Int64 into orderNumber after removing the pooled string 1765
        /// from each value. For example, cleaned values "15000" and "2500" give 17500, which is
        /// passed to FormatAmount. An empty grid gives 0.
        /// </summary>
        private void CalculateTotalAmount()
        {
            orderNumber = 0;
            for (rowIndex = 0;rowIndex < ReturnGrid.Rows.Count;rowIndex++)
            {
                try
                {
                    // Any row whose value is null, empty, non-numeric or too large throws here and
                    // ends the whole sum.
                    orderNumber += Convert.ToInt64(ReturnGrid.Rows[rowIndex].Cells[4].Value.ToString().Replace(StringPool.ReadString(1765), ""));
                }
                catch
                {
                    // On failure, the total box gets a pooled message instead of a number. If
                    // IsActiveCheckBox was ticked, it is unticked with a message. The method then
                    // returns without writing a total.
                    LocationTextBox.Text = StringPool.ReadString(93486);
                    if (IsActiveCheckBox.Checked)
                    {
                        IsActiveCheckBox.Checked = false;
                        ShowMessageDialog(StringPool.ReadString(93513), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                    }
                    return;
                }
            }
            LocationTextBox.Text = FormatAmount(orderNumber.ToString());
        }
        /// <summary>
        /// Copies cells 0 to 6 of the clicked row into the input fields; cell 7 (itemUnit) is not
        /// loaded. The unit goes into both unit controls because either may be the active one.
        /// Saving afterwards with the same code overwrites this row.
        /// </summary>
        private void LoadRowIntoFields(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                IsLoaded = true;
                searchTextBox4.Text = ReturnGrid.CurrentRow.Cells[0].Value.ToString();
                itemNameTextBox.Text = ReturnGrid.CurrentRow.Cells[1].Value.ToString();
                unitInputTextBox.Text = ReturnGrid.CurrentRow.Cells[2].Value.ToString();
                unitComboBox.Text = ReturnGrid.CurrentRow.Cells[2].Value.ToString();
                quantityTextBox.Text = ReturnGrid.CurrentRow.Cells[3].Value.ToString();
                priceTextBox.Text = ReturnGrid.CurrentRow.Cells[4].Value.ToString();
                noteTextBox.Text = ReturnGrid.CurrentRow.Cells[5].Value.ToString();
                searchBox2.Text = ReturnGrid.CurrentRow.Cells[6].Value.ToString();
                IsLoaded = false;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Clears the code field, then rebuilds the suggestion list from itemsTable using that
        /// now-empty text as the filter. When the category index is 0, the category filter is
        /// skipped. Otherwise column 4 must equal the category text. An empty result adds a pooled
        /// placeholder item and closes the dropdown; otherwise the dropdown width is fitted.
        /// </summary>
        private void ResetInputFields()
        {
            IsLoaded = true;
            searchTextBox4.Text = "";
            try
            {
                suggestionComboBox.Items.Clear();
                for (rowIndex = 0;rowIndex < itemsTable.Rows.Count;rowIndex++)
                {
                    // Contains is case-sensitive, so column 3 is tested against text that is
                    // lowered after RemoveVietnameseDiacritics.
                    if (itemsTable.Rows[rowIndex][3].ToString().Contains(RemoveVietnameseDiacritics(searchTextBox4.Text).ToLower()))
                    {
                        if (categoryFilterComboBox.SelectedIndex == 0)
                        {
                            suggestionComboBox.Items.Add(itemsTable.Rows[rowIndex][0].ToString());
                        }
                        else if (itemsTable.Rows[rowIndex][4].ToString() == categoryFilterComboBox.Text)
                        {
                            suggestionComboBox.Items.Add(itemsTable.Rows[rowIndex][0].ToString());
                        }
                    }
                }
                if (suggestionComboBox.Items.Count == 0)
                {
                    suggestionComboBox.Items.Add(StringPool.ReadString(72041));
                    suggestionComboBox.DroppedDown = false;
                }
                else
                {
                    FitDropDownWidth(suggestionComboBox);
                }
            }
            catch
            {
            }
            // IsLoaded stays set across both the code clearing and the list rebuild, and is
            // cleared only afterwards.
            IsLoaded = false;
            itemNameTextBox.Text = "";
            unitInputTextBox.Text = "";
            quantityTextBox.Text = "";
            // The price box is reset to str_Gia_SuaChuaBaoHanh rather than emptied. If that
            // assignment throws, the stored value is set to an empty string instead.
            try
            {
                priceTextBox.Text = str_Gia_SuaChuaBaoHanh;
            }
            catch
            {
                str_Gia_SuaChuaBaoHanh = "";
            }
            // The unit combo and note box are not cleared, so their values carry over to the next
            // line.
            searchBox2.Text = "";
            // Same guarded deselection as ClearGridSelection, so an empty grid is tolerated.
            try
            {
                ReturnGrid.ClearSelection();
                ReturnGrid.CurrentRow.Selected = false;
            }
            catch
            {
            }
            // Focus goes back to the code field, ready for the next line.
            searchTextBox4.Focus();
        }
    }
}
