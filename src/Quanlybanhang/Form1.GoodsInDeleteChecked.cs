/*
 * Deletes the goods-in orders that are marked in ImportOrdersGrid, and handles a few other toolbar
 * actions on the same form. A row counts as marked when its column 13 text equals the StringPool
 * entry 2031. ConfirmDeleteOrder first checks the permission flag, then checks that at least one
 * row is marked, then asks for confirmation. It then opens one dataAccess connection and, for each
 * marked row, reads the order, reverses or adjusts stock depending on the action type, writes a
 * log record and runs the delete. PrintReport4 and LockEditingClick reload grid data before
 * acting, and DateFilterCheckBox_CheckedChanged enables or disables the date pickers.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        private void ConfirmDeleteOrder(object sender, EventArgs e)
        {
            // When bool_ManHinh_NhapHang_XoaDonHang is false, only a message is shown and nothing
            // is queried or changed.
            if (!bool_ManHinh_NhapHang_XoaDonHang)
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
            }
            else
            {
                string text = "";
                bool flag2 = false;
                // rowIndex is a form field rather than a local, so both scans here share it with
                // PrintReport4, and each scan resets it to 0 before starting.
                rowIndex = 0;
                while (rowIndex < ImportOrdersGrid.RowCount)
                {
                    // A row whose column 13 Value is null throws on ToString; the empty catch
                    // treats that row as unmarked.
                    try
                    {
                        if (ImportOrdersGrid.Rows[rowIndex].Cells[13].Value.ToString() == StringPool.ReadString(2031))
                        {
                            flag2 = true;
                            break;
                        }
                    }
                    catch
                    {
                    }
                    rowIndex++;
                }
                // If no row is marked, the user is told so and no confirmation is asked.
                if (!flag2)
                {
                    ShowMessageDialog(StringPool.ReadString(73115), "", "", "", "", "", StringPool.ReadString(2203), 270, 147, false);
                }
                else if (ShowMessageDialog(StringPool.ReadString(73160), StringPool.ReadString(73257), "", "", "", StringPool.ReadString(67896), StringPool.ReadString(67901), 420, 147, true))
                {
                    // deletePrompted is reset once per confirmation, not once per row. As a
                    // result, only the first item update of the whole run is checked for failure,
                    // and every later update's result is ignored.
                    deletePrompted = false;
                    // This connection stays open across every row. It is closed either on the
                    // early abort below or after the loop, before the reports are refreshed.
                    dataAccess.OpenConnection();
                    rowIndex = 0;
                    while (rowIndex < ImportOrdersGrid.RowCount)
                    {
                        try
                        {
                            if (ImportOrdersGrid.Rows[rowIndex].Cells[13].Value.ToString() == StringPool.ReadString(2031))
                            {
                                logPrefix = ImportOrdersGrid.Rows[rowIndex].Cells[14].Value.ToString();
                                actionType = ImportOrdersGrid.Rows[rowIndex].Cells[15].Value.ToString();
                                itemsSummary = "";
                                // The first query is keyed by the row's column 14 text
                                // (logPrefix). Only row 0 of the result is read; an empty result
                                // throws and falls to the row-level catch.
                                resultTable = dataAccess.QueryTable(StringPool.ReadString(78095) + logPrefix + StringPool.ReadString(1627));
                                dateText = string.Format(StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[0][1].ToString()));
                                orderKey = resultTable.Rows[0][0].ToString();
                                customerInfo = resultTable.Rows[0][2].ToString();
                                // Columns 3 and 4 of the order are passed through FormatAmount
                                // before they are stored in customerName and contactName.
                                customerName = FormatAmount(resultTable.Rows[0][3].ToString());
                                contactName = FormatAmount(resultTable.Rows[0][4].ToString());
                                noteText = resultTable.Rows[0][5].ToString();
                                // A second lookup by orderKey supplies documentNo, which feeds
                                // both receiptBody and the log insert.
                                resultTable = dataAccess.QueryTable(StringPool.ReadString(78349) + orderKey);
                                documentNo = resultTable.Rows[0][0].ToString();
                                // receiptBody joins the fields with separator 5562, and every 2580
                                // inside noteText is also replaced with that separator. For
                                // example, fields A, B and C come out as A, sep, B, sep, C.
                                receiptBody = string.Concat(logPrefix, StringPool.ReadString(5562), documentNo, StringPool.ReadString(5562), dateText, StringPool.ReadString(5562), actionType, StringPool.ReadString(5562), customerName, StringPool.ReadString(5562), contactName, StringPool.ReadString(5562), noteText.Replace(StringPool.ReadString(2580), StringPool.ReadString(5562)));
                                // Only these five action types change stock per item. Type 63473
                                // instead rewrites a stored list. Any other type skips both steps
                                // but is still logged and deleted.
                                if (actionType == StringPool.ReadString(1377) || actionType == StringPool.ReadString(1867) || actionType == StringPool.ReadString(1870) || actionType == StringPool.ReadString(71910) || actionType == StringPool.ReadString(71907))
                                {
                                    try
                                    {
                                        itemTable = new DataTable();
                                        itemTable.Columns.Add(StringPool.ReadString(10244));
                                        itemTable.Columns.Add(StringPool.ReadString(64099));
                                        itemTable.Columns.Add(StringPool.ReadString(1472));
                                        // customerInfo is read in groups of seven fields. In each
                                        // group, field 0 is an existing amount, field 1 the name,
                                        // field 2 the unit and field 3 the current value.
                                        entryParts = customerInfo.Split(new string[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
                                        for (int i = 0; i < entryParts.Length; i += 7)
                                        {
                                            itemName = entryParts[i + 1];
                                            itemsSummary = itemsSummary + StringPool.ReadString(1964) + itemName;
                                            itemUnit = entryParts[i + 2];
                                            currentValue = entryParts[i + 3].Replace(StringPool.ReadString(1765), "");
                                            runningTotal = 0.0;
                                            existingAmountText = entryParts[i].Replace(StringPool.ReadString(1765), "");
                                            // For example, a group "2", "Pen", "box", "3", after
                                            // stripping 1765 from both numbers, gives runningTotal
                                            // 3 + 2 = 5. If field 0 does not parse, the total
                                            // stays at 3.
                                            runningTotal = Convert.ToDouble(currentValue);
                                            try
                                            {
                                                runningTotal += Convert.ToDouble(existingAmountText);
                                            }
                                            catch
                                            {
                                            }
                                            itemTable.Rows.Add(itemName, runningTotal.ToString(), itemUnit);
                                        }
                                        int itemIndex = 0;
                                        while (itemIndex < itemTable.Rows.Count)
                                        {
                                            // The total is read back from the table after
                                            // stripping 1765 again, and it becomes the quantity in
                                            // that item's stock statement.
                                            enteredValue = Convert.ToDouble(itemTable.Rows[itemIndex][1].ToString().Replace(StringPool.ReadString(1765), ""));
                                            if (actionType == StringPool.ReadString(71907))
                                            {
                                                // Action type 71907 uses statement prefix 73819,
                                                // while every other stock-changing type uses 73689.
                                                // Single quotes in the item name are doubled so the
                                                // name stays a valid SQL literal.
                                                sqlQuery = StringPool.ReadString(73819) + enteredValue + StringPool.ReadString(73780) + itemTable.Rows[itemIndex][0].ToString().Replace("'", "''") + StringPool.ReadString(1627);
                                            }
                                            else
                                            {
                                                sqlQuery = StringPool.ReadString(73689) + enteredValue + StringPool.ReadString(73780) + itemTable.Rows[itemIndex][0].ToString().Replace("'", "''") + StringPool.ReadString(1627);
                                            }
                                            if (!deletePrompted)
                                            {
                                                // If the first item update fails, the connection is
                                                // closed, an error is shown and the whole handler
                                                // returns. Rows not yet processed are left
                                                // untouched, and no reload or report refresh
                                                // happens.
                                                if (!dataAccess.ExecuteUpdateRepairOnly(sqlQuery))
                                                {
                                                    dataAccess.CloseConnection();
                                                    ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                                                    return;
                                                }
                                                deletePrompted = true;
                                            }
                                            else
                                            {
                                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                                            }
                                            // Type 71910 runs an additional statement with the
                                            // same quantity and item name after the main update.
                                            if (actionType == StringPool.ReadString(71910))
                                            {
                                                sqlQuery = StringPool.ReadString(73910) + enteredValue + StringPool.ReadString(73780) + itemTable.Rows[itemIndex][0].ToString().Replace("'", "''") + StringPool.ReadString(1627);
                                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                                            }
                                            itemIndex++;
                                        }
                                    }
                                    catch
                                    {
                                        throw;
                                    }
                                }
                                else if (actionType == StringPool.ReadString(63473))
                                {
                                    try
                                    {
                                        sqlQuery = StringPool.ReadString(78460) + logPrefix + StringPool.ReadString(1627);
                                        resultTable = dataAccess.QueryTable(sqlQuery);
                                        documentKey = customerInfo;
                                        // The first cell of the 78460 lookup must parse as an
                                        // Int64. Any failure in this branch is silently skipped,
                                        // and the row still goes on to logging and deletion.
                                        orderNumber = Convert.ToInt64(resultTable.Rows[0][0].ToString());
                                        sqlQuery = StringPool.ReadString(78590) + documentKey + StringPool.ReadString(1627);
                                        resultTable = dataAccess.QueryTable(sqlQuery);
                                        statusText = resultTable.Rows[0][0].ToString();
                                        splitParts = statusText.Split(new string[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
                                        statusText = "";
                                        // The stored list is read in groups of five fields. Groups
                                        // whose fifth field equals logPrefix are dropped, and the
                                        // rest are rebuilt with a separator after every field. For
                                        // example, groups X and Y, where Y ends in logPrefix,
                                        // leave only X followed by five separators.
                                        for (int j = 0; j < splitParts.Length; j += 5)
                                        {
                                            try
                                            {
                                                // A trailing incomplete group throws
                                                // index-out-of-range here and is skipped by the
                                                // empty catch.
                                                if (splitParts[j + 4] != logPrefix)
                                                {
                                                    statusText = string.Concat(statusText, splitParts[j], StringPool.ReadString(1856), splitParts[j + 1], StringPool.ReadString(1856), splitParts[j + 2], StringPool.ReadString(1856), splitParts[j + 3], StringPool.ReadString(1856), splitParts[j + 4], StringPool.ReadString(1856));
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        sqlQuery = StringPool.ReadString(78730) + orderNumber + StringPool.ReadString(74344) + statusText.Replace("'", "''") + StringPool.ReadString(74383) + documentKey + StringPool.ReadString(1627);
                                        dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                                    }
                                    catch
                                    {
                                    }
                                }
                                // logEntry is built from logPrefix, static_str_user and the
                                // current time formatted with pattern 5569.
                                logEntry = logPrefix + static_str_user + string.Format(StringPool.ReadString(5569), DateTime.Now);
                                // Every text value is quote-doubled before insertion. documentNo
                                // and itemsSummary are also passed through
                                // RemoveVietnameseDiacritics and lowercased.
                                dataAccess.ExecuteUpdateRepairOnly(string.Concat(StringPool.ReadString(78847), logEntry.Replace("'", "''"), StringPool.ReadString(2858), static_str_user.Replace("'", "''"), StringPool.ReadString(2858), orderKey.Replace("'", "''"), StringPool.ReadString(2858), receiptBody.Replace("'", "''"), StringPool.ReadString(2858), string.Format(StringPool.ReadString(2865), DateTime.Now), StringPool.ReadString(2858), customerInfo.Replace("'", "''"), StringPool.ReadString(74503), RemoveVietnameseDiacritics(documentNo).ToLower().Replace("'", "''"), StringPool.ReadString(2858), RemoveVietnameseDiacritics(itemsSummary).ToLower().Replace("'", "''"), StringPool.ReadString(6195)));
                                // This statement is keyed by the same logPrefix, and it runs only
                                // after the log insert for that row.
                                text = StringPool.ReadString(78940) + logPrefix + StringPool.ReadString(1627);
                                dataAccess.ExecuteUpdateCounted(text);
                            }
                        }
                        catch
                        {
                            // Convert.ToString returns empty for a null Value, so an error is
                            // shown only for marked rows whose processing threw. Unmarked rows
                            // that threw are passed over silently.
                            if (Convert.ToString(ImportOrdersGrid.Rows[rowIndex].Cells[13].Value) == StringPool.ReadString(2031))
                            {
                                ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                            }
                        }
                        rowIndex++;
                    }
                    // The grid is reloaded once after all rows are processed, and the connection
                    // is closed after that.
                    LoadSalesData();
                    dataAccess.CloseConnection();
                    // Which report is refreshed depends on str_quanlybanhang. For any value other
                    // than 1377, 1867 or 1870, no report refresh happens.
                    if (str_quanlybanhang == StringPool.ReadString(1377))
                    {
                        RefreshReport3();
                    }
                    else if (str_quanlybanhang == StringPool.ReadString(1867) || str_quanlybanhang == StringPool.ReadString(1870))
                    {
                        RefreshReport();
                    }
                }
            }
        }

        private void PrintReport4(object sender, EventArgs e)
        {
            // The select-all state and its icon are set, and RefreshReport3 runs, before counting.
            // The count therefore reflects the freshly loaded grid.
            selectAllChecked = true;
            checkboxLabel.Image = ImageResources.Checked_Checkbox_256;
            RefreshReport3();
            int num = 0;
            rowIndex = 0;
            while (rowIndex < ImportOrdersGrid.RowCount)
            {
                try
                {
                    // The count uses the same column 13 marker as ConfirmDeleteOrder; rows with a
                    // null Value are not counted.
                    if (ImportOrdersGrid.Rows[rowIndex].Cells[13].Value.ToString() == StringPool.ReadString(2031))
                    {
                        num++;
                    }
                }
                catch
                {
                }
                rowIndex++;
            }
            if (num == 0)
            {
                ShowMessageDialog(StringPool.ReadString(70380), "", "", "", "", "", StringPool.ReadString(2203), 200, 147, false);
            }
            else if (printFromPicker.Text == printToPicker.Text)
            {
                // The dialog receives the grid itself along with the credit, balance, paid and
                // note texts, and it is shown modally.
                Print form = new Print(3, printFromPicker.Text, ImportOrdersGrid, creditTextBox.Text, balanceTextBox.Text, amountPaidBox.Text, true, true, noteTextBox.Text);
                form.ShowDialog();
            }
            else
            {
                Print form2 = new Print(3, printFromPicker.Text + StringPool.ReadString(70409) + printToPicker.Text, ImportOrdersGrid, creditTextBox.Text, balanceTextBox.Text, amountPaidBox.Text, true, true, noteTextBox.Text);
                form2.ShowDialog();
            }
        }

        private void DateFilterCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Both date pickers follow the checkbox, so they can be edited only while the date
            // filter is on.
            if (dateFilterCheckBox.Checked)
            {
                dateFilterFromPicker.Enabled = true;
                dateFilterToPicker.Enabled = true;
            }
            else
            {
                dateFilterFromPicker.Enabled = false;
                dateFilterToPicker.Enabled = false;
            }
        }

        private void LockEditingClick(object sender, EventArgs e)
        {
            // While customerTextBox is still editable, a message is shown and the reload does not
            // happen.
            if (!customerTextBox.ReadOnly)
            {
                ShowMessageDialog(StringPool.ReadString(72527), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
                return;
            }
            // allChecked and its icon are set before LoadReportData runs, so the load sees the
            // all-checked state.
            allChecked = true;
            editIcon.Image = ImageResources.Checked_Checkbox_256;
            LoadReportData();
        }
    }
}
