/*
 * Processes the sales order selected in SalesDetailGrid, after a permission flag check and a
 * confirmation dialog. HandleOrderAction reads the order's key and action type from the grid and
 * loads the order record. Depending on the action type, it either issues one or two update
 * statements per listed item, or rewrites a delimited list on a related record. It then writes a
 * log row, runs a final update keyed by the order key, reloads data and may rebuild a report. The
 * three grid handlers let a right-click select a customerGrid row, open the context menu only for
 * a selected row, and clear the selection when it closes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Security.Cryptography;
using Resources;
using Excel = Microsoft.Office.Interop.Excel;
using System.Linq;

namespace Quanlybanhang
{
	public partial class Form1 : System.Windows.Forms.Form
	{
        private void HandleOrderAction(object sender, EventArgs e)
        {
            // Without the permission flag the method shows a message and returns before the
            // connection is opened, so nothing is queried or changed.
            if (!bool_ManHinh_BanHang_XoaDonHang)
            {

                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }


            // Resetting this means only the first item statement of each run has its result
            // checked.
            deletePrompted = false;
            // From here on, every exit path closes the connection: the failure returns at 102 and
            // 124, and the normal end at 191.
            dataAccess.OpenConnection();

            // Columns 14 and 15 of the current row supply the key used in every query below and
            // the action type that picks the branch.
            logPrefix = SalesDetailGrid.CurrentRow.Cells[14].Value.ToString();
            actionType = SalesDetailGrid.CurrentRow.Cells[15].Value.ToString();
            itemsSummary = "";

            // Row 0 must exist: an empty result throws here, before any update runs. Its columns
            // are read as order key, date, delimited item list, two formatted amounts and a note.
            resultTable = dataAccess.QueryTable(Resources.StringPool.ReadString(73360) + logPrefix + Resources.StringPool.ReadString(1627));

            dateText = string.Format(Resources.StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[0][1].ToString()));
            orderKey = resultTable.Rows[0][0].ToString();
            customerInfo = resultTable.Rows[0][2].ToString();
            customerName = FormatAmount(resultTable.Rows[0][3].ToString());
            contactName = FormatAmount(resultTable.Rows[0][4].ToString());

            noteText = resultTable.Rows[0][5].ToString();

            resultTable = dataAccess.QueryTable(Resources.StringPool.ReadString(73596) + orderKey);
            documentNo = resultTable.Rows[0][0].ToString();

            // All fields are joined with one separator, and a substring in the note is replaced by
            // that same separator, so the note splits into further fields of the receipt.
            receiptBody = logPrefix + Resources.StringPool.ReadString(5562) + documentNo + Resources.StringPool.ReadString(5562) + dateText + Resources.StringPool.ReadString(5562) + actionType + Resources.StringPool.ReadString(5562) + customerName + Resources.StringPool.ReadString(5562) + contactName + Resources.StringPool.ReadString(5562) + noteText.Replace(Resources.StringPool.ReadString(2580), Resources.StringPool.ReadString(5562));

            // The dialog returns true only on confirmation, and only then is anything changed.
            // Otherwise control falls through to the final close.
            if (ShowMessageDialog(Resources.StringPool.ReadString(74755), Resources.StringPool.ReadString(73257), Resources.StringPool.ReadString(74828) + dateText, Resources.StringPool.ReadString(74853) + documentNo, Resources.StringPool.ReadString(74876) + logPrefix, Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 500, 200, true))
            {
                //QUAY XỬ LÝ
                if (actionType == Resources.StringPool.ReadString(1377) || actionType == Resources.StringPool.ReadString(1867) || actionType == Resources.StringPool.ReadString(1870) || actionType == Resources.StringPool.ReadString(71910) || actionType == Resources.StringPool.ReadString(71907))
                {
                    // Any exception while parsing or updating closes the connection, shows an
                    // error and returns, which skips the log row and the final update.
                    try
                    {
                        itemTable = new DataTable();
                        itemTable.Columns.Add(Resources.StringPool.ReadString(10244));
                        itemTable.Columns.Add(Resources.StringPool.ReadString(64099));
                        itemTable.Columns.Add(Resources.StringPool.ReadString(1472));
                        // The list is flat, with seven fields per item: [0] existing amount, [1]
                        // name, [2] unit, [3] current value. A length that is not a multiple of
                        // seven makes the indexing run past the end, and the outer catch aborts.
                        entryParts = customerInfo.Split(new string[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);

                        for (int i1 = 0; i1 < entryParts.Length; i1 += 7)
                        {
                            itemName = entryParts[i1 + 1].ToString();
                            itemsSummary = itemsSummary + StringPool.ReadString(1964) + itemName;

                            itemUnit = entryParts[i1 + 2].ToString();

                            currentValue = entryParts[i1 + 3].ToString().Replace(Resources.StringPool.ReadString(1765), "");

                            runningTotal = 0;

                            existingAmountText = entryParts[i1 + 0].ToString().Replace(Resources.StringPool.ReadString(1765), "");

                            // The current value must parse, but a failed parse of the existing
                            // amount is ignored. For example, "5" and "3" give 8, while "5" and ""
                            // give 5.
                            runningTotal = Convert.ToDouble(currentValue);

                            try
                            {
                                runningTotal = runningTotal + Convert.ToDouble(existingAmountText);
                            }
                            catch { }

                            itemTable.Rows.Add(itemName, runningTotal.ToString(), itemUnit);

                        }

                        rowIndex = 0;
                        while (rowIndex < itemTable.Rows.Count)
                        {
                            // The total is read back from its string form, with the same character
                            // stripped out as when it was built.
                            enteredValue = Convert.ToDouble(itemTable.Rows[rowIndex][1].ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                            // One action type chooses a different statement prefix. Both forms
                            // match the item by name, with single quotes doubled.
                            if (actionType == Resources.StringPool.ReadString(71907))
                            {
                                sqlQuery = Resources.StringPool.ReadString(73689) + enteredValue + Resources.StringPool.ReadString(73780) + itemTable.Rows[rowIndex][0].ToString().Replace("'", "''") + Resources.StringPool.ReadString(1627);

                            }
                            else
                            {
                                sqlQuery = Resources.StringPool.ReadString(73819) + enteredValue + Resources.StringPool.ReadString(73780) + itemTable.Rows[rowIndex][0].ToString().Replace("'", "''") + Resources.StringPool.ReadString(1627);

                            }
                            // If the first item's statement fails, the method closes the
                            // connection and returns before any other item is touched. Results for
                            // later items are not checked.
                            if (!deletePrompted)
                            {
                                if (!dataAccess.ExecuteUpdateRepairOnly(sqlQuery))
                                {
                                    dataAccess.CloseConnection();

                                    ShowMessageDialog(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                                    return;
                                }
                                deletePrompted = true;
                            }
                            else
                            {
                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                            }

                            // For this action type, each item also gets a second statement with
                            // the same value and name.
                            if (actionType == Resources.StringPool.ReadString(71910))
                            {
                                sqlQuery = Resources.StringPool.ReadString(73910) + enteredValue + Resources.StringPool.ReadString(73780) + itemTable.Rows[rowIndex][0].ToString().Replace("'", "''") + Resources.StringPool.ReadString(1627);
                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                            }
                            rowIndex = rowIndex + 1;
                        }
                    }
                    catch
                    {
                        dataAccess.CloseConnection();
                        ShowMessageDialog(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                        return;
                    }
                }

                // NGƯỜI MUA XỬ LÝ
                else if (actionType == Resources.StringPool.ReadString(63473))
                {
                    // Exceptions in this branch are swallowed, so the log row and the final update
                    // still run.
                    try
                    {
                        sqlQuery = Resources.StringPool.ReadString(74013) + logPrefix + Resources.StringPool.ReadString(1627);
                        resultTable = dataAccess.QueryTable(sqlQuery);

                        // Here the column that holds the item list in the other branch is used as
                        // the key of another record.
                        documentKey = customerInfo;
                        orderNumber = Convert.ToInt64(resultTable.Rows[0][0].ToString());

                        sqlQuery = Resources.StringPool.ReadString(74124) + documentKey + Resources.StringPool.ReadString(1627);
                        resultTable = dataAccess.QueryTable(sqlQuery);

                        statusText = resultTable.Rows[0][0].ToString();
                        // The stored list has five fields per entry, and field [4] is compared
                        // with the order key. Matching entries are dropped and the rest are
                        // rejoined with a trailing separator. For example, with 10 parts whose
                        // second entry matches, only the first five fields remain. An incomplete
                        // trailing entry is skipped by the inner catch.
                        splitParts = statusText.Split(new string[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);

                        statusText = "";
                        for (int i = 0; i < splitParts.Length; i += 5)
                        {
                            try
                            {
                                if (!(splitParts[i + 4].ToString() == logPrefix))
                                {
                                    statusText = statusText + splitParts[i].ToString() + Resources.StringPool.ReadString(1856) + splitParts[i + 1].ToString() + Resources.StringPool.ReadString(1856) + splitParts[i + 2].ToString() + Resources.StringPool.ReadString(1856) + splitParts[i + 3].ToString() + Resources.StringPool.ReadString(1856) + splitParts[i + 4].ToString() + Resources.StringPool.ReadString(1856);
                                }
                            }
                            catch { }
                        }

                        // Writes the number read above and the filtered list back to the record
                        // found by documentKey.
                        sqlQuery = Resources.StringPool.ReadString(74245) + orderNumber + Resources.StringPool.ReadString(74344) + statusText.Replace("'", "''") + Resources.StringPool.ReadString(74383) + documentKey + Resources.StringPool.ReadString(1627);
                        dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                    }
                    catch { }
                }

                //LƯU ĐƠN HÀNG BÁN

                logEntry = logPrefix + static_str_user + string.Format(Resources.StringPool.ReadString(5569), System.DateTime.Now);
                // Each text value has its quotes doubled before insertion. The document number and
                // item names are also stored in lowercase with Vietnamese diacritics removed. The
                // result of this insert is not checked.
                dataAccess.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(74428) + logEntry.Replace("'", "''") + Resources.StringPool.ReadString(2858) + static_str_user.Replace("'", "''") + Resources.StringPool.ReadString(2858) + orderKey.Replace("'", "''") + Resources.StringPool.ReadString(2858) + receiptBody.Replace("'", "''") + Resources.StringPool.ReadString(2858) + string.Format(Resources.StringPool.ReadString(2865), System.DateTime.Now) + Resources.StringPool.ReadString(2858) + customerInfo.Replace("'", "''") + Resources.StringPool.ReadString(74503) + RemoveVietnameseDiacritics(documentNo).ToLower().Replace("'", "''") + Resources.StringPool.ReadString(2858) + RemoveVietnameseDiacritics(itemsSummary).ToLower().Replace("'", "''") + Resources.StringPool.ReadString(6195));



                //CẬP NHẬT TRẠNG THÁI MẶT HÀNG ĐÃ XUẤT ĐƠN HÀNG RỒI
                sqlQuery = Resources.StringPool.ReadString(74516) + logPrefix + Resources.StringPool.ReadString(1627);
                // This runs for every action type once confirmed, including after the buyer branch
                // swallowed an error.
                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);

                //CHUYỂN THÔNG TIN LÊN MAN HÌNH
                LoadSalesData();
                // Both reloads run while the connection is still open.
                LoadSelectionResults();
                dataAccess.CloseConnection();
                // The report is chosen by comparing the form's mode string with the same pool
                // entries used for action types in the first branch.
                if (str_quanlybanhang == Resources.StringPool.ReadString(1377))
                {
                    BuildReport3();
                }
                else if (str_quanlybanhang == Resources.StringPool.ReadString(1867) || str_quanlybanhang == Resources.StringPool.ReadString(1870))
                {

                    RunReportQuery();
                }
            }
            // Reached both when the dialog is declined and after the confirmed path has already
            // closed the connection.
            dataAccess.CloseConnection();
        }

        /// <summary>
        /// A right-click makes the clicked cell current and its row selected, which lets the menu
        /// check below pass. A header click has a negative index, so it throws and is ignored.
        /// </summary>
        private void OnDetailGridCellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    customerGrid.CurrentCell = customerGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    customerGrid.Rows[e.RowIndex].Selected = true;
                    customerGrid.Focus();
                }
            }
            catch { }
        }

        /// <summary>
        /// The menu is cancelled unless the current row is selected. With no current row, the
        /// exception also cancels it.
        /// </summary>
        void OnContextMenuOpening2(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (!(customerGrid.CurrentRow.Selected))
                {
                    e.Cancel = true;
                }
            }
            catch
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Clearing the selection on close means the next menu opening needs another right-click on
        /// a row. Exceptions here are ignored.
        /// </summary>
        void OnContextMenuClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                customerGrid.ClearSelection();
                customerGrid.CurrentRow.Selected = false;
            }
            catch { }
        }

    }
}
