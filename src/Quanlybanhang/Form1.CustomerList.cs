/*
 * Loads the form's lookup combo boxes and two in-memory tables from two queries. It also handles
 * the customer grid: toggling a row's check box, opening the customer dialog to add or edit, and
 * deleting checked customers after writing a record of each one. Add, edit and delete each check a
 * permission flag first and show a message dialog when it is false. After the dialog closes, the
 * shared bool_refresh flag decides whether ReloadAllLists runs inside an open connection, while a
 * confirmed delete reloads unconditionally. The form fields resultTable and rowIndex are
 * overwritten by each query and loop here.
 */
using System;
using System.Windows.Forms;


namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted literal built by string
        /// concatenation, e.g. O'Hara becomes O''Hara; null becomes an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Rebuilds every lookup list from scratch; clearing first keeps repeated calls from
        /// duplicating items. DetailTable must be filled before the second loop copies its columns
        /// into the combos, and widths are fitted only after items exist.
        /// </summary>
        private void LoadComboData()
        {
            #region xoa cac item
            productNameComboB.Items.Clear();
            customerCodeComboA.Items.Clear();
            paymentMethodCombo.Items.Clear();

            // Both tables are cleared here because the loops below append rows rather than replace
            // them.
            DetailTable.Clear();
            customerListTable.Clear();

            ModelComboBox.Items.Clear();
            BrandComboBox.Items.Clear();
            GroupComboBox.Items.Clear();

            ComboBoxSearchCode.Items.Clear();
            ComboBoxSupplier.Items.Clear();
            StatusComboBox.Items.Clear();

            cboProductName.Items.Clear();
            cboProductCode.Items.Clear();
            cboCategory.Items.Clear();
            #endregion

            #region danh muc khach hang

            // Any exception in this block, such as a failed query or a row with too few columns,
            // is swallowed; rows added before the failure stay, and loading moves on to the second
            // query.
            try
            {
                resultTable = dataAccess.QueryTable(Resources.StringPool.ReadString(67144));
                // rowIndex is a form field, so this loop overwrites its value; with an empty
                // result the loop runs zero times.
                for (rowIndex = 0; rowIndex <= resultTable.Rows.Count - 1; rowIndex++)
                {
                    // Column 0, passed through FormatCode, goes to four combos and to the first
                    // column of customerListTable; columns 1, 3 and 5 fill the rest, and columns 2
                    // and 4 are not used.
                    customerCodeComboA.Items.Add(FormatCode(resultTable.Rows[rowIndex][0].ToString()));
                    cboProductCode.Items.Add(FormatCode(resultTable.Rows[rowIndex][0].ToString()));
                    BrandComboBox.Items.Add(FormatCode(resultTable.Rows[rowIndex][0].ToString()));
                    ComboBoxSupplier.Items.Add(FormatCode(resultTable.Rows[rowIndex][0].ToString()));
                    customerListTable.Rows.Add(FormatCode(resultTable.Rows[rowIndex][0].ToString()), resultTable.Rows[rowIndex][1].ToString(), resultTable.Rows[rowIndex][3].ToString(), resultTable.Rows[rowIndex][5].ToString());
                }
            }
            catch { }
            #endregion
            #region load danh muc hang hoa
            try
            {
                resultTable = dataAccess.QueryTable(Resources.StringPool.ReadString(67253));
                for (rowIndex = 0; rowIndex <= resultTable.Rows.Count - 1; rowIndex++)
                {
                    // Copies columns 0 to 13, with column 0 formatted and column 2 lowercased,
                    // then appends one search string: column 2 lowercased, followed by columns 3,
                    // 4 and 7 to 13, each lowercased once as is and once after
                    // RemoveVietnameseDiacritics, all joined by pooled string 1964. Columns 0, 1,
                    // 5 and 6 are left out of the search string.
                    DetailTable.Rows.Add(FormatCode(resultTable.Rows[rowIndex][0].ToString()), resultTable.Rows[rowIndex][1].ToString(), resultTable.Rows[rowIndex][2].ToString().ToLower(), resultTable.Rows[rowIndex][3].ToString(), resultTable.Rows[rowIndex][4].ToString(), resultTable.Rows[rowIndex][5].ToString(), resultTable.Rows[rowIndex][6].ToString(), resultTable.Rows[rowIndex][7].ToString(), resultTable.Rows[rowIndex][8].ToString(), resultTable.Rows[rowIndex][9].ToString(), resultTable.Rows[rowIndex][10].ToString(), resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][12].ToString(), resultTable.Rows[rowIndex][13].ToString(), resultTable.Rows[rowIndex][2].ToString().ToLower() + Resources.StringPool.ReadString(1964) + resultTable.Rows[rowIndex][3].ToString().ToLower() + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][3].ToString()).ToLower() + Resources.StringPool.ReadString(1964) + resultTable.Rows[rowIndex][4].ToString().ToLower() + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][4].ToString()).ToLower() + Resources.StringPool.ReadString(1964) + resultTable.Rows[rowIndex][7].ToString().ToLower() + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][7].ToString()).ToLower() + Resources.StringPool.ReadString(1964) + resultTable.Rows[rowIndex][8].ToString().ToLower() + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][8].ToString()).ToLower() + Resources.StringPool.ReadString(1964) + resultTable.Rows[rowIndex][9].ToString().ToLower() + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][9].ToString()).ToLower() + Resources.StringPool.ReadString(1964) + resultTable.Rows[rowIndex][10].ToString().ToLower() + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][10].ToString()).ToLower() + Resources.StringPool.ReadString(1964) + resultTable.Rows[rowIndex][11].ToString().ToLower() + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][11].ToString()).ToLower() + Resources.StringPool.ReadString(1964) + resultTable.Rows[rowIndex][12].ToString().ToLower() + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][12].ToString()).ToLower() + Resources.StringPool.ReadString(1964) + resultTable.Rows[rowIndex][13].ToString().ToLower() + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(resultTable.Rows[rowIndex][13].ToString()).ToLower());
                }
                // Reads back from DetailTable rather than resultTable, so combo items show the
                // stored copies rather than raw query values.
                for (int row = 0; row <= DetailTable.Rows.Count - 1; row++)
                {
                    // Column 1 feeds four combos with no duplicate check, so a repeated value
                    // appears as repeated items.
                    productNameComboB.Items.Add(DetailTable.Rows[row][1]);
                    ModelComboBox.Items.Add(DetailTable.Rows[row][1]);
                    ComboBoxSearchCode.Items.Add(DetailTable.Rows[row][1]);
                    cboProductName.Items.Add(DetailTable.Rows[row][1]);

                    // This inner try keeps a failure on one row from stopping the loop over the
                    // remaining rows.
                    try
                    {
                        // Rows with an empty column 3 are skipped, so these four combos can hold
                        // fewer items than the name combos and their indexes need not match
                        // DetailTable rows.
                        if (DetailTable.Rows[row][3].ToString() != "")
                        {
                            paymentMethodCombo.Items.Add(DetailTable.Rows[row][3]);
                            GroupComboBox.Items.Add(DetailTable.Rows[row][3]);
                            StatusComboBox.Items.Add(DetailTable.Rows[row][3]);
                            cboCategory.Items.Add(DetailTable.Rows[row][3]);
                        }
                    }
                    catch { }
                }
            }
            catch
            {
            }
            #endregion

            #region load data huong vao combobox
            // Only the four combos filled from column 1 get their drop-down width fitted.
            FitDropDownWidth(productNameComboB);
            FitDropDownWidth(ModelComboBox);
            FitDropDownWidth(ComboBoxSearchCode);
            FitDropDownWidth(cboProductName);
            // These calls run even if both loading blocks above failed and left the tables empty.
            FillFilteredSecondRows();
            #endregion

            RefreshGrid();
        }
        /// <summary>
        /// Flips the current cell's check value; if there is no current cell or its value is not a
        /// bool, the cast throws and the click is ignored.
        /// </summary>
        private void ToggleRowCheck(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (!(bool)customerGrid.CurrentCell.Value)
                {
                    customerGrid.CurrentCell.Value = true;
                }
                else
                {
                    customerGrid.CurrentCell.Value = false;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Stops with a message when the add permission flag is false. ShowDialog blocks until the
        /// dialog closes; bool_refresh is reset afterwards so the next click starts from false.
        /// </summary>
        private void AddCustomerClick2(object sender, EventArgs e)
        {
            if (bool_ManHinh_BanHang_KhachHang_Them == false)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            KhachHang_Form f1 = new KhachHang_Form();
            f1.ShowDialog();

            if (bool_refresh)
            {
                // The connection is held open only around the list reload.
                dataAccess.OpenConnection();
                ReloadAllLists();
                dataAccess.CloseConnection();
            }
            bool_refresh = false;
        }
        private void EditCustomerClick2(object sender, EventArgs e)
        {
            // Same permission pattern as adding, using the edit flag.
            if (bool_ManHinh_BanHang_KhachHang_Sua == false)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            // Editing requires the current row to also be selected; column 1 of that row is passed
            // to the dialog. A null cell value makes ToString throw, which shows the same message
            // as having no selection.
            if (customerGrid.CurrentRow != null && customerGrid.CurrentRow.Selected)
            {
                try
                {
                    KhachHang_Form f1 = new KhachHang_Form(customerGrid.CurrentRow.Cells[1].Value.ToString());
                    f1.ShowDialog();
                }
                catch { ShowMessageDialog(Resources.StringPool.ReadString(67696), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false); }
            }
            else
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67696), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
            }

            // Runs even when the dialog never opened; in that case bool_refresh keeps whatever
            // value it already had.
            if (bool_refresh)
            {
                dataAccess.OpenConnection();
                ReloadAllLists();
                dataAccess.CloseConnection();
            }
            bool_refresh = false;
        }
        private void DeleteCustomersClick(object sender, EventArgs e)
        {
            if (bool_ManHinh_BanHang_KhachHang_Xoa == false)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            // First pass only learns whether any row has column 0 checked; it keeps scanning after
            // a match, and nothing is deleted if none is checked.
            bool b = false;
            for (int row = customerGrid.RowCount - 1; row >= 0; row--)
            {
                if ((Boolean)customerGrid.Rows[row].Cells[0].Value == true)
                {
                    b = true;
                }
            }
            if (b == false)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67696), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                return;
            }

            // Deletion proceeds only when the confirmation dialog returns true.
            if (ShowMessageDialog(Resources.StringPool.ReadString(67729), Resources.StringPool.ReadString(67818), Resources.StringPool.ReadString(67833), "", "", Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 450, 200, true) == true)
            {
                // deletePrompted marks whether the first checked row has been handled; only that
                // row's first statement is checked for failure.
                deletePrompted = false;
                bool ok = dataAccess.OpenConnection();
                // Rows are walked from bottom to top.
                for (int row = customerGrid.RowCount - 1; row >= 0; row--)
                {
                    if ((Boolean)customerGrid.Rows[row].Cells[0].Value == true)
                    {
                        // Fetches the record for the code in column 1, and only the first returned
                        // row is used.
                        resultTable = dataAccess.QueryTable(Resources.StringPool.ReadString(67912) + EscapeSql(customerGrid.Rows[row].Cells[1].Value.ToString()));
                        // Picks a status text from column 1 with three comparisons; if none match,
                        // statusText keeps its previous value, possibly from an earlier row.
                        if (resultTable.Rows[0][1].ToString() == Resources.StringPool.ReadString(1377))
                        {
                            statusText = Resources.StringPool.ReadString(15389);
                        }
                        if (resultTable.Rows[0][1].ToString() == Resources.StringPool.ReadString(1867))
                        {
                            statusText = Resources.StringPool.ReadString(15402);
                        }
                        if (resultTable.Rows[0][1].ToString() == Resources.StringPool.ReadString(1870))
                        {
                            statusText = Resources.StringPool.ReadString(15415);
                        }
                        // Joins column 0, the status text and columns 2 to 11 with pooled string
                        // 5562, including a trailing separator.
                        string fullRecord = resultTable.Rows[0][0].ToString() + Resources.StringPool.ReadString(5562) + statusText + Resources.StringPool.ReadString(5562) + resultTable.Rows[0][2].ToString() + Resources.StringPool.ReadString(5562) + resultTable.Rows[0][3].ToString() + Resources.StringPool.ReadString(5562) + resultTable.Rows[0][4].ToString() + Resources.StringPool.ReadString(5562) + resultTable.Rows[0][5].ToString() + Resources.StringPool.ReadString(5562) + resultTable.Rows[0][6].ToString() + Resources.StringPool.ReadString(5562) + resultTable.Rows[0][7].ToString() + Resources.StringPool.ReadString(5562) + resultTable.Rows[0][8].ToString() + Resources.StringPool.ReadString(5562) + resultTable.Rows[0][9].ToString() + Resources.StringPool.ReadString(5562) + resultTable.Rows[0][10].ToString() + Resources.StringPool.ReadString(5562) + resultTable.Rows[0][11].ToString() + Resources.StringPool.ReadString(5562);
                        // Builds the entry from logPrefix, the current user and the current time
                        // formatted by pooled string 5569.
                        logEntry = logPrefix + static_str_user + string.Format(Resources.StringPool.ReadString(5569), DateTime.Now);

                        // Writes a record of the row before it is deleted: the entry, user, code,
                        // column 2, the current time, fullRecord twice and a lowercase
                        // diacritic-free column 2, each text value escaped. Its result is not
                        // checked.
                        dataAccess.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(68198) + EscapeSql(logEntry) + Resources.StringPool.ReadString(2858) + EscapeSql(static_str_user) + Resources.StringPool.ReadString(2858) + EscapeSql(customerGrid.Rows[row].Cells[1].Value.ToString()) + Resources.StringPool.ReadString(2858) + EscapeSql(resultTable.Rows[0][2].ToString()) + Resources.StringPool.ReadString(2858) + string.Format(Resources.StringPool.ReadString(2865), DateTime.Now) + Resources.StringPool.ReadString(2858) + EscapeSql(fullRecord) + Resources.StringPool.ReadString(2858) + EscapeSql(fullRecord) + Resources.StringPool.ReadString(2858) + EscapeSql(RemoveVietnameseDiacritics(resultTable.Rows[0][2].ToString()).ToLower()) + Resources.StringPool.ReadString(68277));

                        try
                        {
                            if (deletePrompted == false)
                            {
                                // For the first checked row only, a failure closes the connection,
                                // shows a message and returns, so ReloadAllLists is skipped and
                                // later rows are left untouched.
                                if (!dataAccess.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(68290) + EscapeSql(customerGrid.Rows[row].Cells[1].Value.ToString()))) { dataAccess.CloseConnection(); ShowMessageDialog(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false); return; }
                                ok = dataAccess.ExecuteUpdateCounted(Resources.StringPool.ReadString(68365) + EscapeSql(customerGrid.Rows[row].Cells[1].Value.ToString()));

                                deletePrompted = true;
                            }
                            else
                            {
                                // For later rows results are not checked and exceptions are
                                // swallowed, so one failing row does not stop the others.
                                ok = dataAccess.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(68290) + EscapeSql(customerGrid.Rows[row].Cells[1].Value.ToString()));
                                ok = dataAccess.ExecuteUpdateCounted(Resources.StringPool.ReadString(68365) + EscapeSql(customerGrid.Rows[row].Cells[1].Value.ToString()));

                            }
                        }
                        catch { }
                    }
                }

                // Reloads the lists while the connection is still open, then closes it.
                ReloadAllLists();
                dataAccess.CloseConnection();
            }
        }
    }
}
