/*
 * Drives type-ahead lookups for the warranty form. Each text box is paired with a combo box and a
 * DataTable (ProductTable, CodeTable, NameTable or DetailTable). A Populate method refills the
 * combo with the rows whose column contains the typed text. Enter opens that list only if it holds
 * real matches, and Down defers to SelectFirstMatch. Return or a combo pick copies one row's
 * columns into the related text boxes, locks them read-only and moves focus on, and once locked
 * the Populate and Enter handlers do nothing. Every loop resets and reuses the form-level rowIndex
 * field as its counter.
 */
using System;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Handles a pick from ComboBoxCode. The chosen text goes into TextBoxBarcode, and the
        /// first ProductTable row whose column 1 equals it exactly fills the model, import price
        /// and ColorTextBox (column 0) fields. The four boxes are locked first.
        /// </summary>
        private void OnCodeComboChanged(object sender, EventArgs e)
        {
            try
            {
                TextBoxBarcode.ReadOnly = true;
                ColorTextBox.ReadOnly = true;
                ModelTextBox.ReadOnly = true;
                ImportPriceTextBox.ReadOnly = true;
                TextBoxBarcode.Text = ComboBoxCode.Text;
                rowIndex = 0;
                // This is a linear scan. If no row matches exactly, the loop runs to Rows.Count
                // and the other three boxes keep whatever they held before.
                while (rowIndex < ProductTable.Rows.Count)
                {
                    if (ProductTable.Rows[rowIndex][1].ToString() == ComboBoxCode.Text)
                    {
                        ModelTextBox.Text = ProductTable.Rows[rowIndex][3].ToString();
                        ImportPriceTextBox.Text = ProductTable.Rows[rowIndex][4].ToString();
                        ColorTextBox.Text = ProductTable.Rows[rowIndex][0].ToString();
                        break;
                    }
                    rowIndex++;
                }
                // Focus moves to the receive-save button whether or not a row matched. Any
                // exception in the handler is swallowed by the empty catch.
                btnWReceiveSave.Focus();
            }
            catch
            {
            }
        }
        /// <summary>
        /// While ColorTextBox is still editable it takes focus with its text selected, so the next
        /// keystroke replaces the previous search.
        /// </summary>
        private void OnProductCodeEnter3(object sender, EventArgs e)
        {
            try
            {
                if (!ColorTextBox.ReadOnly)
                {
                    ColorTextBox.Focus();
                    ColorTextBox.SelectAll();
                }
                // The list opens only when its first item is not the placeholder that
                // PopulateProductNames adds for no matches. An empty item list makes Items[0]
                // throw, and the empty catch then leaves the list closed.
                if (!ColorTextBox.ReadOnly && ComboBoxProductName.Items[0].ToString() != Resources.StringPool.ReadString(72041))
                {
                    ComboBoxProductName.DroppedDown = true;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Down defers to SelectFirstMatch with the placeholder text. Return commits the first
        /// CodeTable row whose column 0 contains ColorTextBox.Text.
        /// </summary>
        private void OnProductNameKeyDown3(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                SelectFirstMatch(ComboBoxProductName, Resources.StringPool.ReadString(72041));
                return;
            }
            if (e.KeyCode == Keys.Return)
            {
                rowIndex = 0;
                // Contains is case-sensitive and the first hit wins. Typing "ab" commits the
                // earliest row containing "ab", and an empty box commits row 0. Unlike
                // OnGroupKeyDown, no catch wraps this loop.
                while (rowIndex < CodeTable.Rows.Count)
                {
                    if (CodeTable.Rows[rowIndex][0].ToString().Contains(ColorTextBox.Text))
                    {
                        // The fields are locked before the Text writes, so PopulateProductNames,
                        // which works only while ColorTextBox is editable, does nothing if those
                        // writes trigger it.
                        TextBoxBarcode.ReadOnly = true;
                        ColorTextBox.ReadOnly = true;
                        ModelTextBox.ReadOnly = true;
                        ImportPriceTextBox.ReadOnly = true;
                        TextBoxBarcode.Text = CodeTable.Rows[rowIndex][1].ToString();
                        ModelTextBox.Text = CodeTable.Rows[rowIndex][2].ToString();
                        ImportPriceTextBox.Text = CodeTable.Rows[rowIndex][3].ToString();
                        ColorTextBox.Text = CodeTable.Rows[rowIndex][0].ToString();
                        ComboBoxProductName.DroppedDown = false;
                        btnWReceiveSave.Focus();
                        return;
                    }
                    rowIndex++;
                }
                // This is reached only when no row matched, so the fields stay editable and the
                // user can retype.
                ShowMessageDialog(Resources.StringPool.ReadString(98824), "", "", "", "", "", Resources.StringPool.ReadString(2203), 300, 147, false);
            }
        }
        /// <summary>
        /// Rebuilds the drop-down from CodeTable column 0 values that contain ColorTextBox.Text.
        /// One item is added per matching row, so a repeated value appears repeatedly.
        /// </summary>
        private void PopulateProductNames(object sender, EventArgs e)
        {
            if (!ColorTextBox.ReadOnly)
            {
                try
                {
                    ComboBoxProductName.Items.Clear();
                    rowIndex = 0;
                    while (rowIndex < CodeTable.Rows.Count)
                    {
                        if (CodeTable.Rows[rowIndex][0].ToString().Contains(ColorTextBox.Text))
                        {
                            ComboBoxProductName.Items.Add(CodeTable.Rows[rowIndex][0].ToString());
                        }
                        rowIndex++;
                    }
                    // With no matches, the list holds only the placeholder, which the Enter
                    // handler checks at Items[0] before opening the list.
                    if (ComboBoxProductName.Items.Count == 0)
                    {
                        ComboBoxProductName.Items.Add(Resources.StringPool.ReadString(72041));
                        ComboBoxProductName.DroppedDown = false;
                    }
                    else
                    {
                        FitDropDownWidth(ComboBoxProductName);
                        ComboBoxProductName.DroppedDown = true;
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Mirrors OnCodeComboChanged for the name combo. The chosen name goes into ColorTextBox,
        /// and the first ProductTable row whose column 0 equals it supplies columns 3, 4 and 1.
        /// </summary>
        private void OnProductNameComboChanged(object sender, EventArgs e)
        {
            try
            {
                TextBoxBarcode.ReadOnly = true;
                ColorTextBox.ReadOnly = true;
                ModelTextBox.ReadOnly = true;
                ImportPriceTextBox.ReadOnly = true;
                ColorTextBox.Text = ComboBoxProductName.Text;
                rowIndex = 0;
                while (rowIndex < ProductTable.Rows.Count)
                {
                    if (ProductTable.Rows[rowIndex][0].ToString() == ComboBoxProductName.Text)
                    {
                        ModelTextBox.Text = ProductTable.Rows[rowIndex][3].ToString();
                        ImportPriceTextBox.Text = ProductTable.Rows[rowIndex][4].ToString();
                        TextBoxBarcode.Text = ProductTable.Rows[rowIndex][1].ToString();
                        break;
                    }
                    rowIndex++;
                }
                btnWReceiveSave.Focus();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Same behaviour as OnProductCodeEnter3, applied to ModelTextBox and ColorComboBox.
        /// </summary>
        private void OnGroupTextBoxEnter(object sender, EventArgs e)
        {
            try
            {
                if (!ModelTextBox.ReadOnly)
                {
                    ModelTextBox.Focus();
                    ModelTextBox.SelectAll();
                }
                if (!ModelTextBox.ReadOnly && ColorComboBox.Items[0].ToString() != Resources.StringPool.ReadString(72041))
                {
                    ColorComboBox.DroppedDown = true;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Return matches ModelTextBox.Text as a substring of ProductTable column 3 and, on the
        /// first hit, fills all four fields from that row. A failure inside the loop is swallowed
        /// rather than shown.
        /// </summary>
        private void OnGroupKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                SelectFirstMatch(ColorComboBox, Resources.StringPool.ReadString(72041));
                return;
            }
            if (e.KeyCode == Keys.Return)
            {
                try
                {
                    rowIndex = 0;
                    while (rowIndex < ProductTable.Rows.Count)
                    {
                        if (ProductTable.Rows[rowIndex][3].ToString().Contains(ModelTextBox.Text))
                        {
                            TextBoxBarcode.ReadOnly = true;
                            ColorTextBox.ReadOnly = true;
                            ModelTextBox.ReadOnly = true;
                            ImportPriceTextBox.ReadOnly = true;
                            ColorTextBox.Text = ProductTable.Rows[rowIndex][0].ToString();
                            ModelTextBox.Text = ProductTable.Rows[rowIndex][3].ToString();
                            ImportPriceTextBox.Text = ProductTable.Rows[rowIndex][4].ToString();
                            TextBoxBarcode.Text = ProductTable.Rows[rowIndex][1].ToString();
                            ColorComboBox.DroppedDown = false;
                            btnWReceiveSave.Focus();
                            return;
                        }
                        rowIndex++;
                    }
                    // This is reached only after every row has been scanned without a hit.
                    ShowMessageDialog(Resources.StringPool.ReadString(98940), "", "", "", "", "", Resources.StringPool.ReadString(2203), 300, 147, false);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Lists ProductTable column 3 values that contain the typed text, so the same column is
        /// both searched and shown. OnGroupComboChanged later matches the pick against that column
        /// exactly.
        /// </summary>
        private void PopulateGroups(object sender, EventArgs e)
        {
            if (!ModelTextBox.ReadOnly)
            {
                try
                {
                    ColorComboBox.Items.Clear();
                    rowIndex = 0;
                    while (rowIndex < ProductTable.Rows.Count)
                    {
                        if (ProductTable.Rows[rowIndex][3].ToString().Contains(ModelTextBox.Text))
                        {
                            ColorComboBox.Items.Add(ProductTable.Rows[rowIndex][3].ToString());
                        }
                        rowIndex++;
                    }
                    if (ColorComboBox.Items.Count == 0)
                    {
                        ColorComboBox.Items.Add(Resources.StringPool.ReadString(72041));
                        ColorComboBox.DroppedDown = false;
                    }
                    else
                    {
                        FitDropDownWidth(ColorComboBox);
                        ColorComboBox.DroppedDown = true;
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Exact-match counterpart of OnGroupKeyDown. The picked column 3 value is written to
        /// ModelTextBox, then the first row with that exact value supplies columns 1, 4 and 0.
        /// </summary>
        private void OnGroupComboChanged(object sender, EventArgs e)
        {
            try
            {
                TextBoxBarcode.ReadOnly = true;
                ColorTextBox.ReadOnly = true;
                ModelTextBox.ReadOnly = true;
                ImportPriceTextBox.ReadOnly = true;
                ModelTextBox.Text = ColorComboBox.Text;
                rowIndex = 0;
                while (rowIndex < ProductTable.Rows.Count)
                {
                    if (ProductTable.Rows[rowIndex][3].ToString() == ColorComboBox.Text)
                    {
                        TextBoxBarcode.Text = ProductTable.Rows[rowIndex][1].ToString();
                        ImportPriceTextBox.Text = ProductTable.Rows[rowIndex][4].ToString();
                        ColorTextBox.Text = ProductTable.Rows[rowIndex][0].ToString();
                        break;
                    }
                    rowIndex++;
                }
                btnWReceiveSave.Focus();
            }
            catch
            {
            }
        }
        /// <summary>
        /// This handler has no ReadOnly check, so CodeTextBox always takes focus and CategoryCombo
        /// opens whenever its first item is not the placeholder.
        /// </summary>
        private void OnSearchNameEnter(object sender, EventArgs e)
        {
            try
            {
                CodeTextBox.Focus();
                CodeTextBox.SelectAll();
                if (CategoryCombo.Items[0].ToString() != Resources.StringPool.ReadString(72041))
                {
                    CategoryCombo.DroppedDown = true;
                }
            }
            catch
            {
            }
        }
        private void OnSearchNameKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                // This call passes an extra message string to SelectFirstMatch, which the other
                // Down handlers omit.
                SelectFirstMatch(CategoryCombo, Resources.StringPool.ReadString(72041), "Không tìm thấy tên nhà cung cấp");
                return;
            }
            if (e.KeyCode == Keys.Return)
            {
                rowIndex = 0;
                while (rowIndex < NameTable.Rows.Count)
                {
                    // Only the typed text is lowered, not column 1. Typing "ABC" searches for
                    // "abc", so only a row whose column 1 contains that lowercase text can match.
                    if (NameTable.Rows[rowIndex][1].ToString().Contains(CodeTextBox.Text.ToLower()))
                    {
                        // On a hit, the box is replaced with column 0 and PriceTextBox2 receives
                        // column 3 passed through FormatAmount. Focus then moves to NameTextBox2
                        // rather than a save button.
                        CodeTextBox.Text = NameTable.Rows[rowIndex][0].ToString();
                        CategoryCombo.DroppedDown = false;
                        NameTextBox2.Focus();
                        PriceTextBox2.Text = FormatAmount(NameTable.Rows[rowIndex][3].ToString());
                        return;
                    }
                    rowIndex++;
                }
                ShowMessageDialog(Resources.StringPool.ReadString(98997), "", "", "", "", "", Resources.StringPool.ReadString(2203), 300, 147, false);
            }
        }
        /// <summary>
        /// Activated fires each time the form becomes active, so FillFilterResults is called on
        /// every activation for as long as IsLoaded stays false.
        /// </summary>
        private void OnFormActivated(object sender, EventArgs e)
        {
            if (!IsLoaded)
            {
                FillFilterResults();
            }
        }
        /// <summary>
        /// Send-side enter handler, pairing DebtAmountTextBox with ComboBoxSearchCode in the same
        /// way as the receive-side handlers.
        /// </summary>
        private void OnSupplierTextBoxEnter(object sender, EventArgs e)
        {
            try
            {
                if (!DebtAmountTextBox.ReadOnly)
                {
                    DebtAmountTextBox.Focus();
                    DebtAmountTextBox.SelectAll();
                }
                if (!DebtAmountTextBox.ReadOnly && ComboBoxSearchCode.Items[0].ToString() != Resources.StringPool.ReadString(72041))
                {
                    ComboBoxSearchCode.DroppedDown = true;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Return searches DetailTable column 2. On the first hit it locks the four send fields,
        /// fills them from columns 1, 3, 4 and 0, and moves focus to the send-save button.
        /// </summary>
        private void OnSupplierKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                SelectFirstMatch(ComboBoxSearchCode, Resources.StringPool.ReadString(72041));
                return;
            }
            if (e.KeyCode == Keys.Return)
            {
                rowIndex = 0;
                while (rowIndex < DetailTable.Rows.Count)
                {
                    // The input goes through RemoveVietnameseDiacritics and is then lowered, while
                    // column 2 is used unchanged. A row therefore matches only if column 2
                    // contains that normalised, lowercased text.
                    if (DetailTable.Rows[rowIndex][2].ToString().Contains(RemoveVietnameseDiacritics(DebtAmountTextBox.Text).ToLower()))
                    {
                        DebtAmountTextBox.ReadOnly = true;
                        OriginTextBox.ReadOnly = true;
                        SalePriceTextBox.ReadOnly = true;
                        PaidTextBox.ReadOnly = true;
                        DebtAmountTextBox.Text = DetailTable.Rows[rowIndex][1].ToString();
                        SalePriceTextBox.Text = DetailTable.Rows[rowIndex][3].ToString();
                        PaidTextBox.Text = DetailTable.Rows[rowIndex][4].ToString();
                        OriginTextBox.Text = DetailTable.Rows[rowIndex][0].ToString();
                        ComboBoxSearchCode.DroppedDown = false;
                        btnWSendSave.Focus();
                        return;
                    }
                    rowIndex++;
                }
                ShowMessageDialog(Resources.StringPool.ReadString(98881), "", "", "", "", "", Resources.StringPool.ReadString(2203), 300, 147, false);
            }
        }
        /// <summary>
        /// Searches column 2 but lists column 1, so the drop-down shows different values from the
        /// ones typed against. OnSupplierComboChanged then looks the pick up in column 1.
        /// </summary>
        private void PopulateSuppliers(object sender, EventArgs e)
        {
            if (!DebtAmountTextBox.ReadOnly)
            {
                try
                {
                    ComboBoxSearchCode.Items.Clear();
                    rowIndex = 0;
                    while (rowIndex < DetailTable.Rows.Count)
                    {
                        if (DetailTable.Rows[rowIndex][2].ToString().Contains(RemoveVietnameseDiacritics(DebtAmountTextBox.Text).ToLower()))
                        {
                            ComboBoxSearchCode.Items.Add(DetailTable.Rows[rowIndex][1].ToString());
                        }
                        rowIndex++;
                    }
                    // As on the receive side, the placeholder is added only when nothing matched,
                    // which keeps OnSupplierTextBoxEnter from reopening an empty list.
                    if (ComboBoxSearchCode.Items.Count == 0)
                    {
                        ComboBoxSearchCode.Items.Add(Resources.StringPool.ReadString(72041));
                        ComboBoxSearchCode.DroppedDown = false;
                    }
                    else
                    {
                        FitDropDownWidth(ComboBoxSearchCode);
                        ComboBoxSearchCode.DroppedDown = true;
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Copies the picked column 1 value into DebtAmountTextBox and fills sale price, paid and
        /// origin from the first row whose column 1 equals it. With no exact match, those three
        /// keep their previous text.
        /// </summary>
        private void OnSupplierComboChanged(object sender, EventArgs e)
        {
            try
            {
                DebtAmountTextBox.ReadOnly = true;
                OriginTextBox.ReadOnly = true;
                SalePriceTextBox.ReadOnly = true;
                PaidTextBox.ReadOnly = true;
                DebtAmountTextBox.Text = ComboBoxSearchCode.Text;
                rowIndex = 0;
                while (rowIndex < DetailTable.Rows.Count)
                {
                    if (DetailTable.Rows[rowIndex][1].ToString() == ComboBoxSearchCode.Text)
                    {
                        SalePriceTextBox.Text = DetailTable.Rows[rowIndex][3].ToString();
                        PaidTextBox.Text = DetailTable.Rows[rowIndex][4].ToString();
                        OriginTextBox.Text = DetailTable.Rows[rowIndex][0].ToString();
                        break;
                    }
                    rowIndex++;
                }
                btnWSendSave.Focus();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Pairs OriginTextBox with ComboBoxSupplier. The list opens only while OriginTextBox is
        /// editable and its first item is not the no-match placeholder.
        /// </summary>
        private void OnCategoryTextBoxEnter(object sender, EventArgs e)
        {
            try
            {
                if (!OriginTextBox.ReadOnly)
                {
                    OriginTextBox.Focus();
                    OriginTextBox.SelectAll();
                }
                if (!OriginTextBox.ReadOnly && ComboBoxSupplier.Items[0].ToString() != Resources.StringPool.ReadString(72041))
                {
                    ComboBoxSupplier.DroppedDown = true;
                }
            }
            catch
            {
            }
        }
    }
}
