/*
 * Handles grid actions on the main form: it reverses the current row of ImportDetailGrid, and runs
 * statements for the checked rows of reportGrid3. ProcessSelectedOrder reads two cells of the
 * current row and loads related records through dataAccess. It then asks for confirmation, issues
 * updates chosen by the row's action type, writes a log row and reloads data. ProcessCheckedRows
 * and RemoveCheckedRows run one pool-built statement per checked row, keyed by column 5, and then
 * call LoadReport3. The handlers share form fields such as sqlQuery, resultTable and
 * deletePrompted, which each handler resets or overwrites before it uses them.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Management;
using Resources;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        private void ProcessSelectedOrder(object sender, EventArgs e)
        {
            // Permission gate: without the flag a message is shown and the handler returns before
            // any connection is opened.
            if (!bool_ManHinh_NhapHang_XoaDonHang) { ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false); return; }
            // deletePrompted records whether the first update in this call has already succeeded,
            // so only that first statement's result is checked below.
            deletePrompted = false;
            dataAccess.OpenConnection();
            // Cell 13 supplies the key used by every lookup, and cell 14 the action type that
            // picks the branch below. These reads are outside any try, so a missing current row or
            // a null cell throws out of the handler.
            logPrefix = ImportDetailGrid.CurrentRow.Cells[13].Value.ToString();
            actionType = ImportDetailGrid.CurrentRow.Cells[14].Value.ToString();
            itemsSummary = "";
            // The lookup must return at least one row with six columns. An empty result throws at
            // Rows[0] before the connection is closed.
            resultTable = dataAccess.QueryTable(StringPool.ReadString(78095) + EscapeSqlText(logPrefix) + StringPool.ReadString(1627));
            dateText = string.Format(StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[0][1].ToString()));
            orderKey = resultTable.Rows[0][0].ToString();
            customerInfo = resultTable.Rows[0][2].ToString();
            customerName = FormatAmount(resultTable.Rows[0][3].ToString());
            contactName = FormatAmount(resultTable.Rows[0][4].ToString());
            noteText = resultTable.Rows[0][5].ToString();
            // A second lookup keyed by orderKey supplies documentNo, which is shown in the dialog
            // and stored in the log.
            resultTable = dataAccess.QueryTable(StringPool.ReadString(78349) + EscapeSqlText(orderKey));
            documentNo = resultTable.Rows[0][0].ToString();

            string receiptSeparator = StringPool.ReadString(5562);
            // Joins the fields with one separator. Occurrences of another pool string inside
            // noteText are replaced by that same separator.
            receiptBody = logPrefix + receiptSeparator + documentNo + receiptSeparator + dateText + receiptSeparator + actionType + receiptSeparator
                          + customerName + receiptSeparator + contactName + receiptSeparator
                          + noteText.Replace(StringPool.ReadString(2580), receiptSeparator);

            // The final true makes this a confirm dialog whose result decides whether anything is
            // changed. Declining only closes the connection.
            bool confirmed = ShowMessageDialog(StringPool.ReadString(74755), StringPool.ReadString(73257),
                StringPool.ReadString(74828) + dateText, StringPool.ReadString(74853) + documentNo, StringPool.ReadString(74876) + logPrefix,
                StringPool.ReadString(67896), StringPool.ReadString(67901), 500, 200, true);
            if (confirmed)
            {
                // Four action types share the per-item update path. The last of them, 71907,
                // selects a different statement prefix inside the loop.
                if (actionType == StringPool.ReadString(1377) || actionType == StringPool.ReadString(1867) ||
                    actionType == StringPool.ReadString(1870) || actionType == StringPool.ReadString(71907))
                {
                    try
                    {
                        itemTable = new DataTable();
                        itemTable.Columns.Add(StringPool.ReadString(10244));
                        itemTable.Columns.Add(StringPool.ReadString(64099));
                        itemTable.Columns.Add(StringPool.ReadString(1472));
                        // customerInfo is read as groups of seven parts: part 1 is the name, part
                        // 2 the unit, and parts 3 and 0 are amounts that are added together. For
                        // example, parts 3 = 5 and 0 = 3 give a row total of 8. A part count that
                        // is not a multiple of seven throws, and the outer catch handles it.
                        entryParts = customerInfo.Split(new string[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
                        for (int a = 0; a < entryParts.Length; a += 7)
                        {
                            itemName = entryParts[a + 1];
                            itemUnit = entryParts[a + 2];
                            currentValue = entryParts[a + 3].Replace(StringPool.ReadString(1765), "");
                            existingAmountText = entryParts[a].Replace(StringPool.ReadString(1765), "");
                            runningTotal = Convert.ToDouble(currentValue);
                            try
                            {
                                // If part 0 does not convert, the exception is swallowed and the
                                // total stays at part 3 alone, e.g. 5.
                                runningTotal += Convert.ToDouble(existingAmountText);
                            }
                            catch { }
                            itemTable.Rows.Add(itemName, runningTotal.ToString(), itemUnit);
                        }

                        rowIndex = 0;
                        while (rowIndex < itemTable.Rows.Count)
                        {
                            // The total is parsed back from the string stored in column 1, with
                            // the same pool string removed first.
                            enteredValue = Convert.ToDouble(itemTable.Rows[rowIndex][1].ToString().Replace(StringPool.ReadString(1765), ""));
                            string rowItemName = EscapeSqlText(itemTable.Rows[rowIndex][0].ToString());
                            if (actionType == StringPool.ReadString(71907))
                            {
                                sqlQuery = StringPool.ReadString(73819) + enteredValue + StringPool.ReadString(73780) + rowItemName + StringPool.ReadString(1627);
                            }
                            else
                            {
                                sqlQuery = StringPool.ReadString(73689) + enteredValue + StringPool.ReadString(73780) + rowItemName + StringPool.ReadString(1627);
                            }

                            // Only the first statement's result is checked. A failure there closes
                            // the connection and returns before any later row runs, while later
                            // results are ignored.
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
                            rowIndex++;
                        }
                    }
                    catch
                    {
                        // Any exception in either loop ends the handler here, so the log row is
                        // not written.
                        dataAccess.CloseConnection();
                        ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                        return;
                    }
                }
                else if (actionType == StringPool.ReadString(63473))
                {
                    try
                    {
                        // This branch rebuilds a stored list without the groups tagged with this
                        // row's key.
                        sqlQuery = StringPool.ReadString(78460) + EscapeSqlText(logPrefix) + StringPool.ReadString(1627);
                        resultTable = dataAccess.QueryTable(sqlQuery);
                        documentKey = customerInfo;
                        orderNumber = Convert.ToInt64(resultTable.Rows[0][0].ToString());
                        sqlQuery = StringPool.ReadString(78590) + EscapeSqlText(documentKey) + StringPool.ReadString(1627);
                        resultTable = dataAccess.QueryTable(sqlQuery);
                        statusText = resultTable.Rows[0][0].ToString();
                        // The stored text is read as groups of five parts, and part 4 of each
                        // group is compared with logPrefix. With ten parts, groups 0–4 and 5–9 are
                        // tested; a trailing empty part from a final separator throws inside the
                        // inner try and is skipped.
                        splitParts = statusText.Split(new string[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
                        statusText = "";
                        for (int b = 0; b < splitParts.Length; b += 5)
                        {
                            try
                            {
                                if (splitParts[b + 4] != logPrefix)
                                {
                                    string partSeparator = StringPool.ReadString(1856);
                                    // Each kept group is re-emitted with a separator after every
                                    // part, including the last one.
                                    statusText = statusText + splitParts[b] + partSeparator + splitParts[b + 1] + partSeparator + splitParts[b + 2] + partSeparator
                                                 + splitParts[b + 3] + partSeparator + splitParts[b + 4] + partSeparator;
                                }
                            }
                            catch { }
                        }
                        // Writes orderNumber and the rebuilt text back, keyed by documentKey. Any
                        // failure in this branch is swallowed, so the log row below is still
                        // written.
                        sqlQuery = StringPool.ReadString(78730) + orderNumber + StringPool.ReadString(74344) + EscapeSqlText(statusText)
                                   + StringPool.ReadString(74383) + EscapeSqlText(documentKey) + StringPool.ReadString(1627);
                        dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                    }
                    catch { }
                }

                // The log key is logPrefix, the user and a formatted current time, concatenated
                // without separators.
                logEntry = logPrefix + static_str_user + string.Format(StringPool.ReadString(5569), DateTime.Now);
                string fieldSeparator = StringPool.ReadString(2858);
                // The last two values are passed through RemoveVietnameseDiacritics and lowercased
                // before they are stored.
                dataAccess.ExecuteUpdateRepairOnly(StringPool.ReadString(78847) + EscapeSqlText(logEntry) + fieldSeparator + EscapeSqlText(static_str_user) + fieldSeparator
                    + EscapeSqlText(orderKey) + fieldSeparator + EscapeSqlText(receiptBody) + fieldSeparator + string.Format(StringPool.ReadString(2865), DateTime.Now)
                    + fieldSeparator + EscapeSqlText(customerInfo) + StringPool.ReadString(74503) + EscapeSqlText(RemoveVietnameseDiacritics(documentNo).ToLower())
                    + fieldSeparator + EscapeSqlText(RemoveVietnameseDiacritics(itemsSummary).ToLower()) + StringPool.ReadString(6195));
                // This final statement keyed by logPrefix runs after the log insert, and its
                // result is not checked.
                sqlQuery = StringPool.ReadString(78940) + EscapeSqlText(logPrefix) + StringPool.ReadString(1627);
                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                // LoadSalesData runs while the connection is still open, and LoadReportData runs
                // after it is closed.
                LoadSalesData();
                dataAccess.CloseConnection();
                LoadReportData();
            }
            else
            {
                dataAccess.CloseConnection();
            }
            dataAccess.CloseConnection();
        }

        private void OnRefreshClick7(object sender, EventArgs e)
        {
            LoadReport3();
        }

        private void ToggleInputControls(object sender, EventArgs e)
        {
            // The date pickers are enabled only while the filter box is checked.
            if (useDateFilter.Checked == true)
            {
                fromDatePicker5.Enabled = true;
                toDatePicker6.Enabled = true;
            }
            else
            {
                fromDatePicker5.Enabled = false;
                toDatePicker6.Enabled = false;
            }
        }

        private void ToggleCheckCell(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // If the cell value is not a bool, such as null or a text cell, the cast throws,
                // the catch swallows it and nothing changes.
                if (!(bool)reportGrid3.CurrentCell.Value)
                {
                    reportGrid3.CurrentCell.Value = true;
                }
                else
                {
                    reportGrid3.CurrentCell.Value = false;
                }
            }
            catch { }
        }

        private void SelectRowOnRightClick6(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // On a right click the clicked cell becomes current and its row is selected, so
                // later row actions use that row. Header clicks pass index -1, which throws and is
                // swallowed.
                if (e.Button == MouseButtons.Right)
                {
                    reportGrid3.CurrentCell = reportGrid3.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    reportGrid3.Rows[e.RowIndex].Selected = true;
                    reportGrid3.Focus();
                }
            }
            catch { }
        }

        private void OnEnterKeyPressed(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                LoadReport3();
            }
        }

        private void ProcessCheckedRows(object sender, EventArgs e)
        {
            bool bool_1 = false;
            // Pre-scan for any checked row. Cell 0 must hold a bool on every row, because this
            // cast is not inside a try.
            for (int i = reportGrid3.RowCount - 1; i >= 0; i--)
            {
                if ((bool)reportGrid3.Rows[i].Cells[0].Value) { bool_1 = true; }
            }
            if (bool_1 == false)
            {
                ShowMessageDialog(StringPool.ReadString(79328), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
            }
            else
            {
                deletePrompted = false; dataAccess.OpenConnection();
                // Walks from the last row to the first and runs one statement per checked row,
                // keyed by the text in cell 5.
                for (int i = reportGrid3.RowCount - 1; i >= 0; i--)
                {
                    if ((bool)reportGrid3.Rows[i].Cells[0].Value)
                    {
                        try
                        {
                            sqlQuery = StringPool.ReadString(79355) + EscapeSqlText(reportGrid3.Rows[i].Cells[5].Value.ToString()) + StringPool.ReadString(1627);
                            // As elsewhere, only the first statement's result is checked. A
                            // failure closes the connection and aborts, while later results and
                            // exceptions are ignored.
                            if (!deletePrompted) { if (!dataAccess.ExecuteUpdateRepairOnly(sqlQuery)) { dataAccess.CloseConnection(); ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false); return; } deletePrompted = true; }
                            else { dataAccess.ExecuteUpdateRepairOnly(sqlQuery); }
                        }
                        catch { }
                    }
                }
                dataAccess.CloseConnection();
            }
            // The report reloads whether or not anything was checked.
            LoadReport3();
        }

        private void OnReloadClick(object sender, EventArgs e)
        {
            LoadReport3();
        }

        private void RemoveCheckedRows(object sender, EventArgs e)
        {
            bool bool_1 = false;
            for (int i = reportGrid3.RowCount - 1; i >= 0; i--)
            {
                if ((bool)reportGrid3.Rows[i].Cells[0].Value) { bool_1 = true; }
            }
            if (bool_1 == false)
            {
                ShowMessageDialog(StringPool.ReadString(79328), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
            }
            else
            {
                deletePrompted = false; dataAccess.OpenConnection();
                // Iterating backwards keeps the indices of rows not yet visited valid while rows
                // are removed with RemoveAt.
                for (int i = reportGrid3.RowCount - 1; i >= 0; i--)
                {
                    if ((bool)reportGrid3.Rows[i].Cells[0].Value)
                    {
                        try
                        {
                            // When the first statement succeeds, only deletePrompted is set. Each
                            // later checked row is also removed from the grid right after its
                            // statement runs, and LoadReport3 then rebuilds the grid.
                            if (!deletePrompted) { if (!dataAccess.ExecuteUpdateRepairOnly(StringPool.ReadString(79434) + EscapeSqlText(reportGrid3.Rows[i].Cells[5].Value.ToString()) + StringPool.ReadString(1627))) { dataAccess.CloseConnection(); ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false); return; } deletePrompted = true; }
                            else
                            {
                                dataAccess.ExecuteUpdateRepairOnly(StringPool.ReadString(79434) + EscapeSqlText(reportGrid3.Rows[i].Cells[5].Value.ToString()) + StringPool.ReadString(1627));
                                reportGrid3.Rows.RemoveAt(i);
                            }
                        }
                        catch { }
                    }
                }
                dataAccess.CloseConnection();
            }
            LoadReport3();
        }

        private void ShowPrintNameDialog(object sender, EventArgs e)
        {
            // Same permission gate as above. The TenPhieuIn form opens modally, so this handler
            // waits until it closes.
            if (!bool_ManHinh_TenPhieuIn) { ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false); return; }
            TenPhieuIn frm = new TenPhieuIn(); frm.ShowDialog();
        }
    }
}
