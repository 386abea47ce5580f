/*
 * Drives keyboard lookups on the form. Each group pairs a text box with a combo box, rebuilds the
 * combo's items from a DataTable by substring match, and opens the list on entry unless it holds
 * only the "Không tìm thấy tên nhà cung cấp" placeholder. On Enter or a list pick, one row's
 * columns are copied into several text boxes, which are then made read-only, and the fill methods
 * skip read-only boxes. Every scan uses the shared rowIndex field as its counter, so afterwards it
 * holds either the row where a scan stopped or the row count. Most handlers swallow exceptions in
 * empty catch blocks, keeping whatever changes were already made.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Excel = Microsoft.Office.Interop.Excel;
using JRO;
using System.Data.OleDb;
using System.Drawing.Drawing2D;
namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// On entry, selects all text in customerTextBox when it is editable and opens
        /// customerCodeComboA, unless its first item is the placeholder. If the list is empty,
        /// reading Items[0] throws and the empty catch leaves the list closed.
        /// </summary>
        void OnProductNameEnter(object sender, EventArgs e)
        {
            try
            {
    			if(!customerTextBox.ReadOnly){
    				switch(true){
    					case true:
    						customerTextBox.Focus();						customerTextBox.SelectAll();						
    						break;
    				}
    			}
                
                if (!customerTextBox.ReadOnly)
                {
                    if (customerCodeComboA.Items[0].ToString() != "Không tìm thấy tên nhà cung cấp") customerCodeComboA.DroppedDown = true;
                }
            }
            catch
            {
            }
        }

        void OnProductNameKeyDown2(object sender, KeyEventArgs e)
        {
            // Down hands list navigation to SelectFirstMatch with the placeholder text. Enter
            // resolves the typed text directly against customerListTable, without going through
            // the list.
            if (e.KeyCode == Keys.Down)
            {
                SelectFirstMatch(customerCodeComboA, "Không tìm thấy tên nhà cung cấp");
            }
            else if (e.KeyCode == Keys.Enter)
            {
                // Takes the first row whose column 0 contains the typed text, using a
                // case-sensitive substring test. For example, with text "AB" and rows "XAB" then
                // "AB1", row 0 wins and the box becomes "XAB". Empty text matches row 0.
                for (rowIndex = 0; rowIndex < customerListTable.Rows.Count; rowIndex++)
                {
                    if (customerListTable.Rows[rowIndex][0].ToString().Contains(customerTextBox.Text))
                    {
                        // The four boxes are locked before their text is replaced.
                        // FillProductNameList returns early for a read-only customerTextBox, so it
                        // will not rebuild the list from the new text if it runs.
                        txtCustomerName.ReadOnly = true;
                        customerTextBox.ReadOnly = true;
                        txtCode.ReadOnly = true;
                        txtPaid.ReadOnly = true;

                        // From the matched row, columns 1 to 3 go to the name, code and paid
                        // boxes, and column 0 replaces the partial text the user typed.
                        txtCustomerName.Text = customerListTable.Rows[rowIndex][1].ToString();
                        txtCode.Text = customerListTable.Rows[rowIndex][2].ToString();
                        txtPaid.Text = customerListTable.Rows[rowIndex][3].ToString();
                        customerTextBox.Text = customerListTable.Rows[rowIndex][0].ToString();
                        customerCodeComboA.DroppedDown = false;
                        nextFieldControl.Focus();
                        return;
                    }
                }
                // Reached only when no row contains the text. All four boxes stay editable, so the
                // user can retype.
                ShowMessageDialog("Không tìm thấy tên nhà cung cấp", "", "", "", "", "", "Không", 300, 147, false);
            }
        }

        /// <summary>
        /// Rebuilds customerCodeComboA's items from column 0 of every customerListTable row
        /// containing the current text, keeping duplicates and table order.
        /// </summary>
        void FillProductNameList(object sender, EventArgs e)
        {
            if (!customerTextBox.ReadOnly)
            {
                try
                {
                    customerCodeComboA.Items.Clear();
                    for (rowIndex = 0; rowIndex < customerListTable.Rows.Count; rowIndex++)
                    {
                        if (customerListTable.Rows[rowIndex][0].ToString().Contains(customerTextBox.Text))
                        {
                            customerCodeComboA.Items.Add(customerListTable.Rows[rowIndex][0].ToString());
                        }
                    }
                    // With no matches, the placeholder becomes the only item and the list stays
                    // closed. That is exactly what the Items[0] checks in the entry handlers test
                    // for.
                    if (customerCodeComboA.Items.Count == 0)
                    {
                        customerCodeComboA.Items.Add("Không tìm thấy tên nhà cung cấp");
                        customerCodeComboA.DroppedDown = false;
                    }
                    else
                    {
                        FitDropDownWidth(customerCodeComboA);
                        customerCodeComboA.DroppedDown = true;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Mirrors OnProductNameEnter for txtCode and paymentMethodCombo, with the same placeholder
        /// check and the same silent handling of an empty list.
        /// </summary>
        void OnProductCodeEnter(object sender, EventArgs e)
        {
            try
            {
    			if(!txtCode.ReadOnly){
    				switch(true){
    					case true:
    						txtCode.Focus();						txtCode.SelectAll();						
    						break;
    				}
    			}
                
                if (!txtCode.ReadOnly)
                {
                    if (paymentMethodCombo.Items[0].ToString() != "Không tìm thấy tên nhà cung cấp") paymentMethodCombo.DroppedDown = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Enter resolves the code against DetailTable rather than customerListTable. It uses the
        /// same first-substring-match rule, but inside a try, so a missing column ends the handler
        /// quietly.
        /// </summary>
        void OnProductCodeKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                SelectFirstMatch(paymentMethodCombo, "Không tìm thấy tên nhà cung cấp");
            }
            else if (e.KeyCode == Keys.Enter)
            {
                try
                {
                    for (rowIndex = 0; rowIndex < DetailTable.Rows.Count; rowIndex++)
                    {
                        // Column 3 of DetailTable holds the searched value. Columns 0, 1 and 4
                        // fill customerTextBox, txtCustomerName and txtPaid; column 2 is not read.
                        if (DetailTable.Rows[rowIndex][3].ToString().Contains(txtCode.Text))
                        {
                            txtCustomerName.ReadOnly = true;
                            customerTextBox.ReadOnly = true;
                            txtCode.ReadOnly = true;
                            txtPaid.ReadOnly = true;

                            customerTextBox.Text = DetailTable.Rows[rowIndex][0].ToString();
                            txtCode.Text = DetailTable.Rows[rowIndex][3].ToString();
                            txtPaid.Text = DetailTable.Rows[rowIndex][4].ToString();
                            txtCustomerName.Text = DetailTable.Rows[rowIndex][1].ToString();
                            paymentMethodCombo.DroppedDown = false;
                            nextFieldControl.Focus();
                            return;
                        }
                    }
                    // The dialog text here is a separate literal from the placeholder placed in
                    // paymentMethodCombo, so changing one does not affect the other.
                    ShowMessageDialog("Không tìm thấy tên sản phẩm", "", "", "", "", "", "Không", 300, 147, false);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Lists column 3 of each DetailTable row that contains txtCode's text. The rebuild happens
        /// only while txtCode is editable, so once a row is chosen the list is frozen.
        /// </summary>
        void FillProductCodeList(object sender, EventArgs e)
        {
            if (!txtCode.ReadOnly)
            {
                try
                {
                    paymentMethodCombo.Items.Clear();
                    for (rowIndex = 0; rowIndex < DetailTable.Rows.Count; rowIndex++)
                    {
                        if (DetailTable.Rows[rowIndex][3].ToString().Contains(txtCode.Text))
                        {
                            paymentMethodCombo.Items.Add(DetailTable.Rows[rowIndex][3].ToString());
                        }
                    }
                    // Same placeholder convention as FillProductNameList, which keeps
                    // OnProductCodeEnter from opening a list that holds only the placeholder.
                    if (paymentMethodCombo.Items.Count == 0)
                    {
                        paymentMethodCombo.Items.Add("Không tìm thấy tên nhà cung cấp");
                        paymentMethodCombo.DroppedDown = false;
                    }
                    else
                    {
                        FitDropDownWidth(paymentMethodCombo);
                        paymentMethodCombo.DroppedDown = true;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Locks all four boxes first and copies productNameComboB's text into txtCustomerName
        /// unconditionally. It then looks for an exact, case-sensitive match in column 1 of
        /// DetailTable.
        /// </summary>
        void LoadProductFromCustomerBox(object sender, EventArgs e)
        {
            try
            {
                txtCustomerName.ReadOnly = true;
                customerTextBox.ReadOnly = true;
                txtCode.ReadOnly = true;
                txtPaid.ReadOnly = true;

                txtCustomerName.Text = productNameComboB.Text;
                for (rowIndex = 0; rowIndex < DetailTable.Rows.Count; rowIndex++)
                {
                    // The first equal row wins through break. If no row is equal, txtCode, txtPaid
                    // and customerTextBox keep their earlier values while all four boxes remain
                    // locked.
                    if (DetailTable.Rows[rowIndex][1].ToString() == productNameComboB.Text)
                    {
                        txtCode.Text = DetailTable.Rows[rowIndex][3].ToString();
                        txtPaid.Text = DetailTable.Rows[rowIndex][4].ToString();
                        customerTextBox.Text = DetailTable.Rows[rowIndex][0].ToString();
                        break;
                    }
                }
                nextFieldControl.Focus();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same pattern keyed on customerCodeComboA. Its items come from customerListTable, but
        /// this match runs against column 0 of DetailTable, so the other boxes change only when
        /// DetailTable holds that exact value.
        /// </summary>
        void SelectProductByName(object sender, EventArgs e)
        {
            try
            {
                txtCustomerName.ReadOnly = true;
                customerTextBox.ReadOnly = true;
                txtCode.ReadOnly = true;
                txtPaid.ReadOnly = true;

                customerTextBox.Text = customerCodeComboA.Text;
                for (rowIndex = 0; rowIndex < DetailTable.Rows.Count; rowIndex++)
                {
                    if (DetailTable.Rows[rowIndex][0].ToString() == customerCodeComboA.Text)
                    {
                        txtCode.Text = DetailTable.Rows[rowIndex][3].ToString();
                        txtPaid.Text = DetailTable.Rows[rowIndex][4].ToString();
                        txtCustomerName.Text = DetailTable.Rows[rowIndex][1].ToString();
                        break;
                    }
                }
                nextFieldControl.Focus();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same pattern keyed on paymentMethodCombo and DetailTable column 3. Focus then moves to
        /// salesDebtViewButton instead of nextFieldControl.
        /// </summary>
        void SelectProductByCode(object sender, EventArgs e)
        {
            try
            {
                txtCustomerName.ReadOnly = true;
                customerTextBox.ReadOnly = true;
                txtCode.ReadOnly = true;
                txtPaid.ReadOnly = true;

                txtCode.Text = paymentMethodCombo.Text;
                for (rowIndex = 0; rowIndex < DetailTable.Rows.Count; rowIndex++)
                {
                    if (DetailTable.Rows[rowIndex][3].ToString() == paymentMethodCombo.Text)
                    {
                        txtCustomerName.Text = DetailTable.Rows[rowIndex][1].ToString();
                        txtPaid.Text = DetailTable.Rows[rowIndex][4].ToString();
                        customerTextBox.Text = DetailTable.Rows[rowIndex][0].ToString();
                        break;
                    }
                }
                salesDebtViewButton.Focus();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Enter copies the combo's current text into searchTextBox4. IsLoaded is raised around the
        /// assignment; OnSearchTextChanged checks this flag, so the assignment does not refill the
        /// suggestion list while it is set.
        /// </summary>
        void OnSearchKeyDown5(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                IsLoaded = true;
                searchTextBox4.Text = suggestionComboBox.Text;
                itemNameTextBox.Focus();
                itemNameTextBox.SelectAll();
                IsLoaded = false;
            }
        }
        /// <summary>
        /// Unlike the other entry handlers, this one has no read-only check: it always selects the
        /// text and opens the list unless the first item is the placeholder.
        /// </summary>
        void OnSearchEnter(object sender, EventArgs e)
        {
            try
            {
                searchTextBox4.Focus();
                searchTextBox4.SelectAll();
                if (suggestionComboBox.Items[0].ToString() != "Không tìm thấy tên nhà cung cấp")
                {
                    suggestionComboBox.DroppedDown = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Down passes SelectFirstMatch the placeholder plus an extra string read from the resource
        /// pool, which the other Down handlers do not supply.
        /// </summary>
        void OnSearchComboKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                SelectFirstMatch(suggestionComboBox, "Không tìm thấy tên nhà cung cấp", Resources.StringPool.ReadString(72041));
            }
            else if (e.KeyCode == Keys.Enter)
            {
                // The comparison runs against column 3 using the typed text after diacritic
                // removal and then lowercasing, while column 0 is written back into the box.
                // Column 3 must therefore hold text in that reduced form for anything to match.
                for (rowIndex = 0; rowIndex < itemsTable.Rows.Count; rowIndex++)
                {
                    // This scan ignores categoryFilterComboBox, so Enter can pick a row that
                    // FillSearchResults would have filtered out.
                    if (itemsTable.Rows[rowIndex][3].ToString().Contains(RemoveVietnameseDiacritics(searchTextBox4.Text).ToLower()))
                    {
                        searchTextBox4.Text = itemsTable.Rows[rowIndex][0].ToString();
                        suggestionComboBox.DroppedDown = false;
                        itemNameTextBox.Focus();
                        return;
                    }
                }
                ShowMessageDialog("Không tìm thấy tên nhà cung cấp", "", "", "", "", "", "Không", 300, 147, false);
            }
        }

        /// <summary>
        /// Rebuilds suggestions on every text change except while IsLoaded is true, as it is during
        /// OnSearchKeyDown5's programmatic assignment.
        /// </summary>
        void OnSearchTextChanged(object sender, EventArgs e)
        {
            if (!IsLoaded)
            {
                FillSearchResults();
            }
        }

        /// <summary>
        /// Lists column 0 of each itemsTable row whose column 3 contains the reduced search text
        /// and which passes the category filter.
        /// </summary>
        private void FillSearchResults()
        {
            try
            {
                suggestionComboBox.Items.Clear();
                for (rowIndex = 0; rowIndex < itemsTable.Rows.Count; rowIndex++)
                {
                    if (itemsTable.Rows[rowIndex][3].ToString().Contains(RemoveVietnameseDiacritics(searchTextBox4.Text).ToLower()))
                    {
                        // Index 0 of the category combo disables filtering. Any other selection
                        // requires column 4 to equal the combo's text exactly; for example,
                        // choosing the third entry keeps only rows whose column 4 equals that
                        // entry's text.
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
                // An empty result installs the placeholder and closes the list. OnSearchEnter then
                // sees the placeholder at Items[0] and keeps the list shut.
                if (suggestionComboBox.Items.Count == 0)
                {
                    suggestionComboBox.Items.Add("Không tìm thấy tên nhà cung cấp");
                    suggestionComboBox.DroppedDown = false;
                }
                else
                {
                    FitDropDownWidth(suggestionComboBox);
                    suggestionComboBox.DroppedDown = true;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Same algorithm over NameTable: column 1 is matched against CodeTextBox's reduced text,
        /// column 2 against the selected category, and column 0 is listed in CategoryCombo. No
        /// read-only check gates the rebuild.
        /// </summary>
        private void FillFilterResults()
        {
            try
            {
                CategoryCombo.Items.Clear();
                for (rowIndex = 0; rowIndex < NameTable.Rows.Count; rowIndex++)
                {
                    if (NameTable.Rows[rowIndex][1].ToString().Contains(RemoveVietnameseDiacritics(CodeTextBox.Text).ToLower()))
                    {
                        if (categoryComboBox.SelectedIndex == 0)
                        {
                            CategoryCombo.Items.Add(NameTable.Rows[rowIndex][0].ToString());
                        }
                        else if (NameTable.Rows[rowIndex][2].ToString() == categoryComboBox.Text)
                        {
                            CategoryCombo.Items.Add(NameTable.Rows[rowIndex][0].ToString());
                        }
                    }
                }
                if (CategoryCombo.Items.Count == 0)
                {
                    CategoryCombo.Items.Add("Không tìm thấy tên nhà cung cấp");
                    CategoryCombo.DroppedDown = false;
                }
                else
                {
                    FitDropDownWidth(CategoryCombo);
                    CategoryCombo.DroppedDown = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Entry handler for TextBoxBarcode and ComboBoxCode, following the same read-only and
        /// placeholder rules as OnProductNameEnter.
        /// </summary>
        void OnCustomerNameEnter(object sender, EventArgs e)
        {
            try
            {
    			if(!TextBoxBarcode.ReadOnly){
    				switch(true){
    					case true:
    						TextBoxBarcode.Focus();						TextBoxBarcode.SelectAll();						
    						break;
    				}
    			}
                
                if (!TextBoxBarcode.ReadOnly)
                {
                    if (ComboBoxCode.Items[0].ToString() != "Không tìm thấy tên nhà cung cấp") ComboBoxCode.DroppedDown = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Down delegates to SelectFirstMatch. Enter searches ProductTable by the reduced text and
        /// fills the receiving fields from the first matching row.
        /// </summary>
        void OnCustomerNameKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                SelectFirstMatch(ComboBoxCode, "Không tìm thấy tên nhà cung cấp");
            }
            else if (e.KeyCode == Keys.Enter)
            {
                for (rowIndex = 0; rowIndex < ProductTable.Rows.Count; rowIndex++)
                {
                    // Matches on column 2 but writes column 1 back into TextBoxBarcode.
                    // ColorTextBox, ModelTextBox and ImportPriceTextBox are filled from columns 0,
                    // 3 and 4, after which focus jumps to btnWReceiveSave.
                    if (ProductTable.Rows[rowIndex][2].ToString().Contains(RemoveVietnameseDiacritics(TextBoxBarcode.Text).ToLower()))
                    {
                        TextBoxBarcode.ReadOnly = true;
                        ColorTextBox.ReadOnly = true;
                        ModelTextBox.ReadOnly = true;
                        ImportPriceTextBox.ReadOnly = true;

                        TextBoxBarcode.Text = ProductTable.Rows[rowIndex][1].ToString();
                        ModelTextBox.Text = ProductTable.Rows[rowIndex][3].ToString();
                        ImportPriceTextBox.Text = ProductTable.Rows[rowIndex][4].ToString();
                        ColorTextBox.Text = ProductTable.Rows[rowIndex][0].ToString();
                        ComboBoxCode.DroppedDown = false;
                        btnWReceiveSave.Focus();
                        return;
                    }
                }
                ShowMessageDialog("Không tìm thấy tên khách hàng", "", "", "", "", "", "Không", 300, 147, false);
            }
        }

        /// <summary>
        /// Lists column 1 while matching column 2 in reduced form, so the shown items can differ
        /// from the text the user typed.
        /// </summary>
        void FillCustomerNameList(object sender, EventArgs e)
        {
            if (!TextBoxBarcode.ReadOnly)
            {
                try
                {
                    ComboBoxCode.Items.Clear();
                    for (rowIndex = 0; rowIndex < ProductTable.Rows.Count; rowIndex++)
                    {
                        if (ProductTable.Rows[rowIndex][2].ToString().Contains(RemoveVietnameseDiacritics(TextBoxBarcode.Text).ToLower()))
                        {
                            ComboBoxCode.Items.Add(ProductTable.Rows[rowIndex][1].ToString());
                        }
                    }
                    if (ComboBoxCode.Items.Count == 0)
                    {
                        ComboBoxCode.Items.Add("Không tìm thấy tên nhà cung cấp");
                        ComboBoxCode.DroppedDown = false;
                    }
                    else
                    {
                        FitDropDownWidth(ComboBoxCode);
                        ComboBoxCode.DroppedDown = true;
                    }
                }
                catch
                {
                }
            }
        }
    }
}
