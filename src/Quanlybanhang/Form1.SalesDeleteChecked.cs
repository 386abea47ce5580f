/*
 * Deletes the invoices ticked in either of two grids, and also handles opening the payment dialog,
 * printing, date filter toggling and right-click row selection. For each ticked row,
 * SendOrderReport loads the order record. Depending on the row's action type, it either sends one
 * update per item in the order or rewrites a packed status record with this invoice removed. It
 * then inserts a log row and runs a final statement keyed by the row's key. Form fields such as
 * rowIndex, resultTable, sqlQuery and deletePrompted are shared scratch state, overwritten on
 * every row and by every handler here. One database connection stays open across the whole delete
 * loop.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Resources;
namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        private void SendOrderReport(object sender, EventArgs e)
        {
            // Without this permission flag the handler only shows a message and returns, before
            // either grid is read.
            if (!bool_ManHinh_BanHang_XoaDonHang)
            {
                ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            // The invoice list (SalesDetailGrid) has a customer column more than the customer history (orderGrid).
            DataGridView grid = sender == salesReportDeleteButton ? SalesDetailGrid : orderGrid;
            // The shift moves every column index by one for SalesDetailGrid. The tick marker is
            // read from column 13 there and from column 12 in orderGrid; key and action type
            // follow at 14/15 or 13/14.
            int shift = grid == SalesDetailGrid ? 1 : 0;
            bool hasSelection = false;
            rowIndex = 0;
            // This first pass only checks whether any row is ticked, and stops at the first match.
            // Nothing is changed yet.
            while (rowIndex < grid.RowCount)
            {
                // A cell whose Value is null throws on ToString. The empty catch treats such a row
                // as not ticked.
                try
                {
                    if (grid.Rows[rowIndex].Cells[12 + shift].Value.ToString() == StringPool.ReadString(2031))
                    {
                        hasSelection = true;
                        break;
                    }
                }
                catch
                {
                }
                rowIndex++;
            }
            if (!hasSelection)
            {
                ShowMessageDialog(StringPool.ReadString(73115), "", "", "", "", "", StringPool.ReadString(2203), 270, 147, false);
                return;
            }
            // Work starts only if the confirmation dialog returns true. Its extra lines tell the
            // user that debt figures are recalculated, stock goes back up and the invoice moves to
            // the trash.
            if (ShowMessageDialog(StringPool.ReadString(73160), StringPool.ReadString(73257), "1. Hệ thống sẽ cập nhật lại tình trạng công nợ và các thông số trong cơ sở dữ liệu của hệ thống", "2. Dữ liệu hàng trong kho sẽ tăng lên do hàng hóa trong hóa đơn được trả lại kho", "3. Sẽ xóa dữ liệu của hóa đơn, hóa đơn được chọn sẽ chuyển vào thùng rác", StringPool.ReadString(67896), StringPool.ReadString(67901), 420, 200, true))
            {
                deletePrompted = false;
                dataAccess.OpenConnection();
                rowIndex = 0;
                while (rowIndex < grid.RowCount)
                {
                    try
                    {
                        if (grid.Rows[rowIndex].Cells[12 + shift].Value.ToString() == StringPool.ReadString(2031))
                        {
                            // The key from column 13+shift is used as the lookup filter, the start
                            // of the log key and the first field of the receipt body. Column
                            // 14+shift holds the action type that picks the branch below.
                            logPrefix = grid.Rows[rowIndex].Cells[13 + shift].Value.ToString();
                            actionType = grid.Rows[rowIndex].Cells[14 + shift].Value.ToString();
                            itemsSummary = "";
                            resultTable = dataAccess.QueryTable(StringPool.ReadString(73360) + EscapeSqlLiteral(logPrefix) + StringPool.ReadString(1627));
                            dateText = string.Format(StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[0][1].ToString()));
                            orderKey = resultTable.Rows[0][0].ToString();
                            customerInfo = resultTable.Rows[0][2].ToString();
                            customerName = FormatAmount(resultTable.Rows[0][3].ToString());
                            contactName = FormatAmount(resultTable.Rows[0][4].ToString());
                            noteText = resultTable.Rows[0][5].ToString();
                            // A second lookup by the order key yields the document number, which
                            // is used in the receipt body and the search field of the log row.
                            resultTable = dataAccess.QueryTable(StringPool.ReadString(73596) + EscapeSqlLiteral(orderKey));
                            documentNo = resultTable.Rows[0][0].ToString();
                            // The receipt body is one record with every field joined by the same
                            // pooled separator. Occurrences of another pooled string inside the
                            // note are replaced by that separator too, so the note's pieces become
                            // further fields.
                            receiptBody = string.Concat(new string[]
                            {
                                logPrefix,
                                StringPool.ReadString(5562),
                                documentNo,
                                StringPool.ReadString(5562),
                                dateText,
                                StringPool.ReadString(5562),
                                actionType,
                                StringPool.ReadString(5562),
                                customerName,
                                StringPool.ReadString(5562),
                                contactName,
                                StringPool.ReadString(5562),
                                noteText.Replace(StringPool.ReadString(2580), StringPool.ReadString(5562))
                            });
                            // Five action types take the per-item path and one other takes the
                            // status-record path. Any other type goes straight to logging with an
                            // empty itemsSummary.
                            if (actionType == StringPool.ReadString(1377) || (actionType == StringPool.ReadString(1867) || (actionType == StringPool.ReadString(1870) || (actionType == StringPool.ReadString(71910) || actionType == StringPool.ReadString(71907)))))
                            {
                                try
                                {
                                    itemTable = new DataTable();
                                    itemTable.Columns.Add(StringPool.ReadString(10244));
                                    itemTable.Columns.Add(StringPool.ReadString(64099));
                                    itemTable.Columns.Add(StringPool.ReadString(1472));
                                    entryParts = customerInfo.Split(new string[]
                                    {
                                        StringPool.ReadString(1856)
                                    }, StringSplitOptions.None);
                                    for (int entryIndex = 0; entryIndex < entryParts.Length; entryIndex += 7)
                                    {
                                        itemName = entryParts[entryIndex + 1].ToString();
                                        // Each item name is appended after a pooled prefix. The
                                        // result is stored lower-cased and without diacritics as a
                                        // search field of the log row.
                                        itemsSummary = itemsSummary + StringPool.ReadString(1964) + itemName;
                                        itemUnit = entryParts[entryIndex + 2].ToString();
                                        currentValue = entryParts[entryIndex + 3].ToString().Replace(StringPool.ReadString(1765), "");
                                        runningTotal = 0.0;
                                        existingAmountText = entryParts[entryIndex].ToString().Replace(StringPool.ReadString(1765), "");
                                        // The total is the value at offset 3 plus the amount at
                                        // offset 0 when the latter parses. For example, "5" and
                                        // "2" give 7, while "5" and unparsable text give 5. An
                                        // unparsable offset 3 throws to the outer catch.
                                        runningTotal = Convert.ToDouble(currentValue);
                                        try
                                        {
                                            runningTotal += Convert.ToDouble(existingAmountText);
                                        }
                                        catch
                                        {
                                        }
                                        itemTable.Rows.Add(new object[]
                                        {
                                            itemName,
                                            runningTotal.ToString(),
                                            itemUnit
                                        });
                                    }
                                    // This pass sends one statement per item with the total and a
                                    // name filter. Action type 71907 uses one template, every
                                    // other per-item type uses another.
                                    int itemRowIndex = 0;
                                    while (itemRowIndex < itemTable.Rows.Count)
                                    {
                                        enteredValue = Convert.ToDouble(itemTable.Rows[itemRowIndex][1].ToString().Replace(StringPool.ReadString(1765), ""));
                                        if (actionType == StringPool.ReadString(71907))
                                        {
                                            sqlQuery = string.Concat(new object[]
                                            {
                                                StringPool.ReadString(73689),
                                                enteredValue,
                                                StringPool.ReadString(73780),
                                                EscapeSqlLiteral(itemTable.Rows[itemRowIndex][0].ToString()),
                                                StringPool.ReadString(1627)
                                            });
                                        }
                                        else
                                        {
                                            sqlQuery = string.Concat(new object[]
                                            {
                                                StringPool.ReadString(73819),
                                                enteredValue,
                                                StringPool.ReadString(73780),
                                                EscapeSqlLiteral(itemTable.Rows[itemRowIndex][0].ToString()),
                                                StringPool.ReadString(1627)
                                            });
                                        }
                                        // Only the first item update after confirmation has its
                                        // result checked. If it returns false, the connection is
                                        // closed, an error is shown and the whole handler returns
                                        // without the reloads, so rows not yet reached stay
                                        // untouched. Later results are not checked.
                                        if (!deletePrompted)
                                        {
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
                                        // Action type 71910 also sends a second statement per item
                                        // from another template, with the same total and name
                                        // filter.
                                        if (actionType == StringPool.ReadString(71910))
                                        {
                                            sqlQuery = string.Concat(new object[]
                                            {
                                                StringPool.ReadString(73910),
                                                enteredValue,
                                                StringPool.ReadString(73780),
                                                EscapeSqlLiteral(itemTable.Rows[itemRowIndex][0].ToString()),
                                                StringPool.ReadString(1627)
                                            });
                                            dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                                        }
                                        itemRowIndex++;
                                    }
                                }
                                catch
                                {
                                    // The rethrow hands any failure in the per-item path to the
                                    // outer catch. There the row is reported and skipped, while
                                    // updates already sent for it stay in effect.
                                    throw;
                                }
                            }
                            else if (actionType == StringPool.ReadString(63473))
                            {
                                try
                                {
                                    // The status path reads a number keyed by the row key and
                                    // treats the packed item text as the key of a status record,
                                    // whose packed text is then read.
                                    sqlQuery = StringPool.ReadString(74013) + EscapeSqlLiteral(logPrefix) + StringPool.ReadString(1627);
                                    resultTable = dataAccess.QueryTable(sqlQuery);
                                    documentKey = customerInfo;
                                    orderNumber = Convert.ToInt64(resultTable.Rows[0][0].ToString());
                                    sqlQuery = StringPool.ReadString(74124) + EscapeSqlLiteral(documentKey) + StringPool.ReadString(1627);
                                    resultTable = dataAccess.QueryTable(sqlQuery);
                                    statusText = resultTable.Rows[0][0].ToString();
                                    splitParts = statusText.Split(new string[]
                                    {
                                        StringPool.ReadString(1856)
                                    }, StringSplitOptions.None);
                                    statusText = "";
                                    // The status text is parsed in groups of five parts, and a
                                    // group is dropped when its fifth part equals the row key.
                                    // With S as the separator, "a S b S c S d S K1 S a2 S b2 S c2
                                    // S d2 S K2 S" and key K1 keep only the K2 group, rebuilt with
                                    // a trailing S. The trailing separator leaves a short final
                                    // group; its index overflow is swallowed by the inner catch.
                                    for (int partIndex = 0; partIndex < splitParts.Length; partIndex += 5)
                                    {
                                        try
                                        {
                                            if (splitParts[partIndex + 4].ToString() != logPrefix)
                                            {
                                                statusText = string.Concat(new string[]
                                                {
                                                    statusText,
                                                    splitParts[partIndex].ToString(),
                                                    StringPool.ReadString(1856),
                                                    splitParts[partIndex + 1].ToString(),
                                                    StringPool.ReadString(1856),
                                                    splitParts[partIndex + 2].ToString(),
                                                    StringPool.ReadString(1856),
                                                    splitParts[partIndex + 3].ToString(),
                                                    StringPool.ReadString(1856),
                                                    splitParts[partIndex + 4].ToString(),
                                                    StringPool.ReadString(1856)
                                                });
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // The number and the filtered text are written back to the
                                    // same status record. Any failure in this branch is swallowed
                                    // and the row still goes on to logging.
                                    sqlQuery = string.Concat(new object[]
                                    {
                                        StringPool.ReadString(74245),
                                        orderNumber,
                                        StringPool.ReadString(74344),
                                        EscapeSqlLiteral(statusText),
                                        StringPool.ReadString(74383),
                                        EscapeSqlLiteral(documentKey),
                                        StringPool.ReadString(1627)
                                    });
                                    dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                                }
                                catch
                                {
                                }
                            }
                            // The log key is the row key, the user name and the current time
                            // formatted by a pooled pattern. Two deletions in the same formatted
                            // instant would therefore share a key.
                            logEntry = logPrefix + static_str_user + string.Format(StringPool.ReadString(5569), DateTime.Now);
                            // The log row stores the log key, the user, the order key, the receipt
                            // body, the current time, the packed item text and two search fields:
                            // the document number and the item summary, both lower-cased without
                            // diacritics. Every text value passes through EscapeSqlLiteral.
                            dataAccess.ExecuteUpdateRepairOnly(string.Concat(new string[]
                            {
                                StringPool.ReadString(74428),
                                EscapeSqlLiteral(logEntry),
                                StringPool.ReadString(2858),
                                EscapeSqlLiteral(static_str_user),
                                StringPool.ReadString(2858),
                                EscapeSqlLiteral(orderKey),
                                StringPool.ReadString(2858),
                                EscapeSqlLiteral(receiptBody),
                                StringPool.ReadString(2858),
                                string.Format(StringPool.ReadString(2865), DateTime.Now),
                                StringPool.ReadString(2858),
                                EscapeSqlLiteral(customerInfo),
                                StringPool.ReadString(74503),
                                EscapeSqlLiteral(RemoveVietnameseDiacritics(documentNo).ToLower()),
                                StringPool.ReadString(2858),
                                EscapeSqlLiteral(RemoveVietnameseDiacritics(itemsSummary).ToLower()),
                                StringPool.ReadString(6195)
                            }));
                            // A final statement keyed by the row key runs only after the log
                            // insert, so a row whose earlier steps threw never reaches it.
                            sqlQuery = StringPool.ReadString(74516) + EscapeSqlLiteral(logPrefix) + StringPool.ReadString(1627);
                            dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                        }
                    }
                    catch
                    {
                        // Convert.ToString tolerates a null Value here. An error dialog appears
                        // only for a ticked row, one per failing row, and the loop continues.
                        if (Convert.ToString(grid.Rows[rowIndex].Cells[12 + shift].Value) == StringPool.ReadString(2031))
                        {
                            ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                        }
                    }
                    rowIndex++;
                }
                // The data is reloaded only after every row has been handled. The connection
                // closes after these two loads, then the source grid's own view is refreshed.
                LoadSalesData();
                LoadSelectionResults();
                dataAccess.CloseConnection();
                if (grid == orderGrid)
                {
                    LoadReport2();
                }
                else
                {
                    ApplySecondRoleView(sender, e);
                }
            }
        }
        private void RefreshOrderGrid(object sender, EventArgs e)
        {
            LoadReport2();
        }
        /// <summary>
        /// Counts ticked rows in orderGrid at fixed columns, with no shift. Rows whose status in
        /// column 17 is a pooled value or "Yêu cầu xuất hàng" are left out. The id and type kept
        /// are those of the last counted row.
        /// </summary>
        private void OpenPaymentForm(object sender, EventArgs e)
        {
            string selectedId = "";
            string selectedType = "";
            int selectedCount = 0;
            rowIndex = 0;
            while (rowIndex < orderGrid.RowCount)
            {
                try
                {
                    if (orderGrid.Rows[rowIndex].Cells[12].Value.ToString() == StringPool.ReadString(2031))
                    {
                        if (orderGrid.Rows[rowIndex].Cells[17].Value.ToString() != StringPool.ReadString(1377))
                        {
                            if (orderGrid.Rows[rowIndex].Cells[17].Value.ToString() != "Yêu cầu xuất hàng")
                            {
                                selectedId = orderGrid.Rows[rowIndex].Cells[13].Value.ToString();
                                selectedType = orderGrid.Rows[rowIndex].Cells[14].Value.ToString();
                                selectedCount++;
                            }
                        }
                    }
                }
                catch
                {
                }
                rowIndex++;
            }
            // With no counted row, only a message is shown.
            if (selectedCount == 0)
            {
                ShowMessageDialog(StringPool.ReadString(70380), "", "", "", "", "", StringPool.ReadString(2203), 200, 147, false);
                return;
            }
            if (selectedCount == 1)
            {
                // Both payment paths are refused while amountBox holds the pooled value 1377. The
                // single and batch cases then show different messages.
                if (amountBox.Text != StringPool.ReadString(1377))
                {
                    // A pooled string is removed from the id before it is passed to the
                    // single-invoice payment form.
                    ThanhToan paymentForm = new ThanhToan(selectedId.Replace(StringPool.ReadString(2580), ""), selectedType);
                    paymentForm.ShowDialog();
                    // After the modal dialog closes, the grid is reloaded only if bool_refresh is
                    // true. The flag is then cleared so the next payment starts false.
                    if (bool_refresh)
                    {
                        LoadReport2();
                    }
                    bool_refresh = false;
                    return;
                }
                ShowMessageDialog(StringPool.ReadString(74603), "", "", "", "", "", StringPool.ReadString(2203), 300, 147, false);
                return;
            }
            if (amountBox.Text != StringPool.ReadString(1377))
            {
                // With two or more counted rows, the batch form gets amountTextBox's text and the
                // whole orderGrid rather than the collected id.
                ThanhToan batchPaymentForm = new ThanhToan(amountTextBox.Text, orderGrid);
                batchPaymentForm.ShowDialog();
                if (bool_refresh)
                {
                    LoadReport2();
                }
                bool_refresh = false;
                return;
            }
            ShowMessageDialog(StringPool.ReadString(74674), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
        }
        private void ShowPrintForm(object sender, EventArgs e)
        {
            // Column 14 of SalesDetailGrid is the same column SendOrderReport reads as 13 + shift,
            // the row key.
            Print printForm = new Print(SalesDetailGrid.CurrentRow.Cells[14].Value.ToString());
            printForm.ShowDialog();
        }
        private void UpdateControlsEnabled(object sender, EventArgs e)
        {
            // Both date pickers follow the check box, so dates can only be changed while date
            // filtering is on.
            if (dateFilterCheckBox.Checked)
            {
                startDatePicker.Enabled = true;
                datePicker.Enabled = true;
            }
            else
            {
                startDatePicker.Enabled = false;
                datePicker.Enabled = false;
            }
        }
        /// <summary>
        /// A right click makes the clicked cell current and selects its row, so later actions that
        /// read CurrentRow or selection act on the clicked row.
        /// </summary>
        private void SelectRowOnRightClick5(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                try
                {
                    // A header click has index -1 and throws here. The outer empty catch makes
                    // that a no-op.
                    orderGrid.CurrentCell = orderGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    orderGrid.Rows[e.RowIndex].Selected = true;
                    orderGrid.Focus();
                    try
                    {
                        bool rowSelected = orderGrid.CurrentRow.Selected;
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Doubles each single quote so that a value placed between quotes in the concatenated SQL
        /// stays one literal. For example, O'Hara becomes O''Hara. A null passes through as null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
