/*
 * Event handlers for the import screen that delete marked order rows, edit or delete customers,
 * copy a code, and open payment, payment-input and print dialogs for the selected grid row. Most
 * handlers first check a permission flag field and, when it is false, show a denial dialog and
 * return before touching data. DeleteOrder finds rows whose column 12 matches a pooled marker and
 * asks for confirmation. For each marked row it then reads the stored record, reverses item
 * amounts or prunes a linked entry list, writes a log row and deletes the record. Database work
 * sits between dataAccess.OpenConnection and CloseConnection. Handlers share form fields such as
 * rowIndex, sqlQuery and bool_refresh.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Management;
using Resources;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The first scan only decides whether any row is marked, so an empty selection gets a
        /// message instead of a confirmation. The second scan repeats the same test and does the
        /// deletion.
        /// </summary>
        private void DeleteOrder(object sender, EventArgs e)
        {
            // A false flag shows the denial text and ends the handler before any grid or database
            // access.
            if (!bool_ManHinh_NhapHang_XoaDonHang)
            {
                ShowMessageDialog(StringPool.ReadString(67613),
                    "", "", "", "",
                    "",
                    StringPool.ReadString(2203),
                    450, 147,
                    false
                    );
                return;
            }

            string cmd = "";

            bool flag = false;

            // rowIndex is a form field rather than a local, so it is reset before each scan. A
            // null cell makes ToString throw, and the empty catch just moves on to the next row.
            rowIndex = 0;
            while (rowIndex < ImportDetailGrid.RowCount)
            {
                try
                {
                    if (ImportDetailGrid.Rows[rowIndex].Cells[12].Value.ToString() == StringPool.ReadString(2031))
                    {
                        flag = true;
                        break;
                    }
                }
                catch { }
                rowIndex++;
            }

            if (!flag)
            {
                ShowMessageDialog(StringPool.ReadString(73115),
                    "", "", "", "",
                    "",
                    StringPool.ReadString(2203),
                    270, 147,
                    false
                    );
                return;
            }

            // The returned bool is the user's answer. On false nothing is opened or changed.
            bool dong = ShowMessageDialog(StringPool.ReadString(73160),
                StringPool.ReadString(73257),
                "",
                "", "",
                StringPool.ReadString(67896),
                StringPool.ReadString(67901),
                420, 147,
                true);

            if (dong)
            {
                // This is reset once per run rather than per row, so the checked-update branch
                // below applies only to the first item update of the whole run.
                deletePrompted = false;
                dataAccess.OpenConnection();

                rowIndex = 0;
                while (rowIndex < ImportDetailGrid.RowCount)
                {
                    try
                    {
                        if (ImportDetailGrid.Rows[rowIndex].Cells[12].Value.ToString() == StringPool.ReadString(2031))
                        {
                            // Column 13 gives the key used in every later query for this row, and
                            // column 14 gives the action type that picks the branch.
                            logPrefix = ImportDetailGrid.Rows[rowIndex].Cells[13].Value.ToString();
                            actionType = ImportDetailGrid.Rows[rowIndex].Cells[14].Value.ToString();
                            itemsSummary = "";
                            resultTable = dataAccess.QueryTable(StringPool.ReadString(78095) + logPrefix + StringPool.ReadString(1627));
                            // Row 0 supplies the fields: 0 the order key, 1 a date reformatted
                            // with a pooled pattern, 2 a delimited entry list, 3 and 4 amounts
                            // passed through FormatAmount, and 5 a note. If the query returns no
                            // rows, Rows[0] throws and the outer catch skips this grid row, so it
                            // is neither logged nor deleted.
                            dateText = String.Format(StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[0][1].ToString()));
                            orderKey = resultTable.Rows[0][0].ToString();
                            customerInfo = resultTable.Rows[0][2].ToString();
                            customerName = FormatAmount(resultTable.Rows[0][3].ToString());
                            contactName = FormatAmount(resultTable.Rows[0][4].ToString());
                            noteText = resultTable.Rows[0][5].ToString();

                            resultTable = dataAccess.QueryTable(StringPool.ReadString(78349) + orderKey);
                            documentNo = resultTable.Rows[0][0].ToString();

                            // The fields are joined with one pooled separator. The trailing
                            // Replace binds only to noteText, so only the note has another pooled
                            // string turned into that separator.
                            this.receiptBody = logPrefix
                                + StringPool.ReadString(5562)
                                + documentNo
                                + StringPool.ReadString(5562)
                                + dateText
                                + StringPool.ReadString(5562)
                                + actionType
                                + StringPool.ReadString(5562)
                                + customerName
                                + StringPool.ReadString(5562)
                                + contactName
                                + StringPool.ReadString(5562)
                                + noteText
                                .Replace(StringPool.ReadString(2580), StringPool.ReadString(5562));

                            // Four action types reverse item amounts, and type 63473 edits a
                            // linked document's list. Any other type goes straight to logging and
                            // deletion.
                            if (actionType == StringPool.ReadString(1377)
                                || actionType == StringPool.ReadString(1867)
                                || actionType == StringPool.ReadString(1870)
                                || actionType == StringPool.ReadString(71907))
                            {
                                try
                                {
                                    itemTable = new DataTable();
                                    itemTable.Columns.Add(StringPool.ReadString(10244));
                                    itemTable.Columns.Add(StringPool.ReadString(64099));
                                    itemTable.Columns.Add(StringPool.ReadString(1472));
                                    // The entry list is read in groups of seven parts: part 0 is
                                    // an existing amount, 1 a name, 2 a unit and 3 a current
                                    // value; the other three are not used here. For example, 14
                                    // parts give two item rows. A count that is not a multiple of
                                    // seven throws on a missing index. The rethrow then reaches
                                    // the outer catch, which skips this row's log and delete.
                                    entryParts = customerInfo.Split(new[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
                                    for (int i = 0; i < entryParts.Length; i += 7)
                                    {
                                        itemName = entryParts[i + 1].ToString();
                                        itemUnit = entryParts[i + 2].ToString();
                                        currentValue = entryParts[i + 3].ToString().Replace(StringPool.ReadString(1765), "");

                                        runningTotal = 0;

                                        existingAmountText = entryParts[i].ToString().Replace(StringPool.ReadString(1765), "");
                                        // The total is the current value plus the existing amount,
                                        // with the pooled character removed from both first.
                                        // Current 5 and existing 3 give 8. An existing amount that
                                        // fails to parse adds nothing, so 5 and an empty string
                                        // give 5.
                                        runningTotal = Convert.ToDouble(currentValue);
                                        try { runningTotal += Convert.ToDouble(existingAmountText); } catch { }

                                        itemTable.Rows.Add(new object[] { itemName, runningTotal.ToString(), itemUnit });
                                    }
                                    // Each total is parsed back and placed in an update statement.
                                    // Type 71907 uses a different leading fragment from the other
                                    // three. Single quotes in the name are doubled so it stays
                                    // inside its quoted SQL literal.
                                    for (int i = 0; i < itemTable.Rows.Count; i++)
                                    {
                                        enteredValue = Convert.ToDouble(itemTable.Rows[i][1].ToString().Replace(StringPool.ReadString(1765), ""));
                                        if (actionType == StringPool.ReadString(71907))
                                        {
                                            sqlQuery = StringPool.ReadString(73819) + enteredValue + StringPool.ReadString(73780)
                                                + itemTable.Rows[i][0].ToString().Replace("'", "''") + StringPool.ReadString(1627);
                                        }
                                        else
                                        {
                                            sqlQuery = StringPool.ReadString(73689) + enteredValue + StringPool.ReadString(73780)
                                                + itemTable.Rows[i][0].ToString().Replace("'", "''") + StringPool.ReadString(1627);
                                        }
                                        // Only the first update is checked. If it fails, the
                                        // connection is closed, an error is shown and the handler
                                        // returns without LoadSalesData or LoadReportData. Later
                                        // updates run unchecked.
                                        if (deletePrompted == false)
                                        {
                                            if (!dataAccess.ExecuteUpdateRepairOnly(sqlQuery))
                                            {
                                                dataAccess.CloseConnection();
                                                ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "",
                                                    "",
                                                    StringPool.ReadString(2203),
                                                    400, 147,
                                                    false
                                                    );
                                                return;
                                            }
                                            else { deletePrompted = true; }
                                        }
                                        else
                                        {
                                            dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                                        }
                                    }
                                }
                                catch { throw; }
                            }
                            else if (actionType == StringPool.ReadString(63473))
                            {
                                try
                                {
                                    // For this type, the query keyed by logPrefix gives the number
                                    // written back later. customerInfo is used as the key of the
                                    // other document whose list is edited.
                                    sqlQuery = StringPool.ReadString(78460) + logPrefix + StringPool.ReadString(1627);
                                    resultTable = dataAccess.QueryTable(sqlQuery);

                                    documentKey = customerInfo;
                                    orderNumber = Convert.ToInt64(resultTable.Rows[0][0].ToString());

                                    sqlQuery = StringPool.ReadString(78590) + documentKey + StringPool.ReadString(1627);
                                    resultTable = dataAccess.QueryTable(sqlQuery);

                                    statusText = resultTable.Rows[0][0].ToString();

                                    // The stored list is read in groups of five. Any group whose
                                    // fifth part equals logPrefix is dropped, and each kept part
                                    // is rewritten followed by the delimiter. For example, ten
                                    // parts where only the second group names logPrefix leave the
                                    // first group's five parts. A short tail group, such as the
                                    // lone empty element after a trailing delimiter, throws on
                                    // index and is silently left out.
                                    splitParts = statusText.Split(new[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
                                    statusText = "";
                                    for (int i = 0; i < splitParts.Length; i += 5)
                                    {
                                        try
                                        {
                                            if (splitParts[i + 4].ToString() != logPrefix)
                                            statusText += splitParts[i].ToString()
                                                + StringPool.ReadString(1856)
                                                + splitParts[i + 1].ToString()
                                                + StringPool.ReadString(1856)
                                                + splitParts[i + 2].ToString()
                                                + StringPool.ReadString(1856)
                                                + splitParts[i + 3].ToString()
                                                + StringPool.ReadString(1856)
                                                + splitParts[i + 4].ToString()
                                                + StringPool.ReadString(1856);
                                        }
                                        catch { }
                                    }

                                    // The number and the pruned list are written back for
                                    // documentKey. Any failure in this branch is swallowed, and
                                    // the row is still logged and deleted.
                                    sqlQuery = StringPool.ReadString(78730)
                                        + orderNumber + StringPool.ReadString(74344)
                                        + statusText.Replace("'", "''") + StringPool.ReadString(74383)
                                        + documentKey + StringPool.ReadString(1627);

                                    dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                                }
                                catch { }
                            }

                            // The log key combines the record key, the current user and a
                            // timestamp formatted with a pooled pattern.
                            logEntry = logPrefix + static_str_user + string.Format(StringPool.ReadString(5569), DateTime.Now);

                            // Fields are joined with a pooled separator, and free text has its
                            // quotes doubled. documentNo is stripped of diacritics and lowercased
                            // for searching. itemsSummary is set to empty for every row in this
                            // method, so its field is always written empty.
                            dataAccess.ExecuteUpdateRepairOnly(StringPool.ReadString(78847)
                                    + logEntry
                                    + StringPool.ReadString(2858)
                                    + static_str_user
                                    + StringPool.ReadString(2858)
                                    + orderKey
                                    + StringPool.ReadString(2858)
                                    + receiptBody.Replace("'", "''")
                                    + StringPool.ReadString(2858)
                                    + string.Format(StringPool.ReadString(2865), DateTime.Now)
                                    + StringPool.ReadString(2858)
                                    + customerInfo.Replace("'", "''")
                                    + StringPool.ReadString(74503)
                                    + RemoveVietnameseDiacritics(documentNo).ToLower().Replace("'", "''")
                                    + StringPool.ReadString(2858)
                                    + RemoveVietnameseDiacritics(itemsSummary).ToLower()
                                    + StringPool.ReadString(6195));

                            // The record is deleted only after its log row is written. The result
                            // of the counted update is not checked.
                            cmd = StringPool.ReadString(78940) + logPrefix + StringPool.ReadString(1627);
                            dataAccess.ExecuteUpdateCounted(cmd);
                        }
                    }
                    catch { }

                    rowIndex++;
                }

                // LoadSalesData runs while the connection is still open, and LoadReportData runs
                // after it is closed.
                LoadSalesData();
                dataAccess.CloseConnection();
                LoadReportData();
            }
        }

        private void CopyCodeToClipboard(object sender, EventArgs e)
        {
            // This copies column 1 of the current ThirdCheckGrid row. There is no try here, so a
            // missing row or null cell raises an exception.
            Clipboard.SetText(ThirdCheckGrid.CurrentRow.Cells[1].Value.ToString());
        }

        private void ShowPaymentInput(object sender, EventArgs e)
        {
            try
            {
                // The dialog gets columns 1 and 2 plus true. Any exception, such as having no
                // current row, is swallowed without a message.
                NhapSoTienTra nhaptratienkhach = new NhapSoTienTra(ThirdCheckGrid.CurrentRow.Cells[1].Value.ToString(),
                    ThirdCheckGrid.CurrentRow.Cells[2].Value.ToString(), true);
                nhaptratienkhach.ShowDialog();
            }
            catch { }
        }

        private void EditCustomer(object sender, EventArgs e)
        {
            if (!bool_ManHinh_NhapHang_KhachHang_Sua)
            {
            ShowMessageDialog(StringPool.ReadString(67613),
                "", "", "", "",
                "",
                    StringPool.ReadString(2203),
                450, 147,
                false);
                return;
            }

            // The customer form is keyed by column 1 and shown modally. Afterwards bool_refresh
            // decides whether the combo data is reloaded, and it is reset to false either way.
            KhachHang_Form formKH = new KhachHang_Form(ThirdCheckGrid.CurrentRow.Cells[1].Value.ToString(), true);
            formKH.ShowDialog();

            if (bool_refresh)
            {
                dataAccess.OpenConnection();
                LoadComboData();
                dataAccess.CloseConnection();
            }
            bool_refresh = false;
        }

        private void DeleteCustomer(object sender, EventArgs e)
        {
            if (!bool_ManHinh_NhapHang_KhachHang_Xoa)
            {
                ShowMessageDialog(StringPool.ReadString(67613),
                    "", "", "", "",
                    "",
                    StringPool.ReadString(2203),
                    450, 147,
                    false);
                return;
            }

            // The confirmation shows the row's column 1 and column 2 values after pooled labels,
            // and the dialog is larger than the other prompts.
            bool dong = ShowMessageDialog(StringPool.ReadString(67729),
                StringPool.ReadString(74899)
                + ThirdCheckGrid.CurrentRow.Cells[1].Value.ToString(),
                StringPool.ReadString(74924)
                + ThirdCheckGrid.CurrentRow.Cells[2].Value.ToString(),
                StringPool.ReadString(67818),
                StringPool.ReadString(67833),
                StringPool.ReadString(67896),
                StringPool.ReadString(67901),
                600, 200,
                true);

            if (dong)
            {
                dataAccess.OpenConnection();
                sqlQuery = StringPool.ReadString(79142) + ThirdCheckGrid.CurrentRow.Cells[1].Value.ToString();
                // Only the first statement is checked. On failure the connection is closed before
                // the error dialog, and the second statement never runs.
                if (!dataAccess.ExecuteUpdateRepairOnly(sqlQuery))
                {
                    dataAccess.CloseConnection();
                    ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "",
                        "",
                        StringPool.ReadString(2203),
                        400, 147,
                        false
                        );
                    return;
                }

                // The second statement for the same key is counted but its result is not checked.
                // LoadComboData runs before the connection is closed.
                sqlQuery = StringPool.ReadString(79235)
                    + ThirdCheckGrid.CurrentRow.Cells[1].Value.ToString();
                dataAccess.ExecuteUpdateCounted(sqlQuery);

                LoadComboData();
                dataAccess.CloseConnection();
            }
        }
        private void OpenPayment(object sender, EventArgs e)
        {
            if (!bool_ManHinh_NhapHang_CapNhatCongNo)
            {
                ShowMessageDialog(StringPool.ReadString(67613),
                        "", "", "", "",
                        "",
                        StringPool.ReadString(2203),
                        450, 147,
                        false);
                return;
            }
            try
            {

                // Payment is refused when column 18 is empty or equals pooled string 1377.
                if (ImportOrdersGrid.CurrentRow.Cells[18].Value.ToString() == "" || ImportOrdersGrid.CurrentRow.Cells[18].Value.ToString() == StringPool.ReadString(1377))
                {
                    ShowMessageDialog(StringPool.ReadString(70416),
                        "", "", "", "",
                        "",
                        StringPool.ReadString(2203),
                        400, 147,
                        false);
                    return;
                }
                // The payment dialog gets columns 14 and 15 plus true. After it closes,
                // RefreshReport3 runs only if bool_refresh is set, and the flag is then cleared.
                ThanhToan cn = new ThanhToan(ImportOrdersGrid.CurrentRow.Cells[14].Value.ToString(), ImportOrdersGrid.CurrentRow.Cells[15].Value.ToString(), true);
                cn.ShowDialog();
                if (bool_refresh)
                {
                    RefreshReport3();
                }
                bool_refresh = false;
            }
            catch 
            {
                // Any exception in the try, including a missing current row or null cell, ends up
                // here with one generic message.
                ShowMessageDialog(StringPool.ReadString(70380),
                    "", "", "", "",
                    "",
                    StringPool.ReadString(2203),
                    200, 147,
                    false);
            }
        }

        private void PrintInvoice(object sender, EventArgs e)
        {
            // The print view is keyed by column 14 of the current import row, with no permission
            // check and no try.
            Print xemin_congno = new Print(ImportOrdersGrid.CurrentRow.Cells[14].Value.ToString(), true);
            xemin_congno.ShowDialog();
        }
    }
}
