/*
 * Checks the rows of recordsGrid against the database, writes them back as a batch of text
 * commands, and opens a print dialog. PrintWarrantySlip opens one connection, checks each row's
 * amount against a queried reserve and the matching summaryTable row, and stops with a
 * notification on the first failure. It then gathers the rows into recordCode and lastName and
 * picks a command template from totalTextBox, categoryComboBox, selectAllCheckBox and the states
 * in grid column 8. After that it runs per-row amount commands whose shape depends on editMode.
 * Text from text boxes and grid cells goes through EscapeSql before it is spliced into command
 * text, and amounts are parsed to long first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quanlybanhang
{
	public partial class CapNhatBaoHanh : Form
	{
		/// <summary>
		/// Runs the whole save as one pass over a single open connection, in this order: validate
		/// every row, build and execute the header command, run the optional second command, run
		/// the per-row amount commands, then print. Fields such as lastCode, paidAmount,
		/// remainingAmount and isSubmitted act as scratch state shared between the steps. A
		/// validation failure returns before any command executes, while a failed header command
		/// returns after validation. In both cases the form stays open. Only the normal path and
		/// the catch path reach the form close at the end.
		/// </summary>
		private void PrintWarrantySlip()
		{
            // With no rows there is nothing to validate or save, so the method returns before
            // opening the connection and no close is needed.
            if (this.recordsGrid.Rows.Count == 0)
            {
                // The two trailing numbers passed to ShowNotification here and below look like a
                // width and height. The last argument is false for plain messages and true only
                // for the final prompt, whose result decides whether printing happens.
                this.ShowNotification(Resources.StringPool.ReadString(93628), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            // Both timestamps are taken once, so every command in this save carries the same
            // moment. lastAddress holds the full date and time, and lastPhone holds the date only;
            // both are spliced into the second command further down.
            this.lastAddress = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            this.lastPhone = DateTime.Now.ToString("yyyy-MM-dd");
            // Every early return inside the try closes this connection itself, because those
            // returns skip the closing lines after the catch.
            this.dataAccess.OpenConnection();
            try
            {
                // recordCode and lastName are accumulators filled row by row below, so they must
                // start empty on each call.
                this.recordCode = "";
                this.lastName = "";
                int i = 0;
                // The validation and accumulation loop. Each row's code in cell 0 is looked up
                // before the row is appended, and the first row that fails aborts the whole save.
                while (i < this.recordsGrid.RowCount)
                {
                    // Looks up the code from cell 0, with quotes doubled by EscapeSql. The first
                    // column of the first returned row is then read as the available reserve.
                    this.queryResult = this.dataAccess.QueryTable(Resources.StringPool.ReadString(128437) + EscapeSql(this.recordsGrid.Rows[i].Cells[0].Value.ToString()) + Resources.StringPool.ReadString(1627));
                    if (this.queryResult.Rows.Count > 0)
                    {
                        // Convert.ToInt64 throws on a non-numeric value, and the outer catch turns
                        // that into an error notification.
                        this.reserveAmount = Convert.ToInt64(this.queryResult.Rows[0][0].ToString());
                        // The grid amount in cell 3 has a pooled separator string stripped out
                        // before parsing. The same stripping is applied to every amount parsed in
                        // this method.
                        this.paidAmount = Convert.ToInt64(this.recordsGrid.Rows[i].Cells[3].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                        // Despite its name, hasParseError here only records whether a summaryTable
                        // row with the same code exists.
                        this.hasParseError = false;
                        for (int j = 0; j < this.summaryTable.Rows.Count; j++)
                        {
                            if (this.summaryTable.Rows[j][0].ToString() == this.recordsGrid.Rows[i].Cells[0].Value.ToString())
                            {
                                this.hasParseError = true;
                                // remainingAmount is the summary amount in column 1 minus this
                                // row's amount. For example, a summary amount of 10 and a row
                                // amount of 3 give 7. Only the first matching summary row is used
                                // because of the break.
                                this.remainingAmount = Convert.ToInt64(this.summaryTable.Rows[j][1].ToString()) - this.paidAmount;
                                break;
                            }
                        }
                        // The check applies only when a summary row matched. With the example
                        // above and a reserve of 5, 7 > 5 shows the notification with the code,
                        // the remaining amount and the reserve, then aborts. A reserve of 7 or
                        // more lets the row pass.
                        if (this.hasParseError && this.remainingAmount > this.reserveAmount)
                        {
                            this.ShowNotification(Resources.StringPool.ReadString(97945), Resources.StringPool.ReadString(81986) + this.recordsGrid.Rows[i].Cells[0].Value.ToString(), Resources.StringPool.ReadString(128554) + this.remainingAmount.ToString(), Resources.StringPool.ReadString(98085) + this.reserveAmount.ToString(), "", Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 500, 250, false);
                            this.dataAccess.CloseConnection();
                            return;
                        }
                    }
                    else
                    {
                        // A code the lookup does not find also aborts the whole save, so nothing
                        // is written for any row.
                        this.ShowNotification(Resources.StringPool.ReadString(82225), Resources.StringPool.ReadString(82272) + this.recordsGrid.Rows[i].Cells[0].Value.ToString(), "", "", "", "", Resources.StringPool.ReadString(2203), 370, 147, false);
                        this.dataAccess.CloseConnection();
                        return;
                    }
                    // Any exception while building the two strings is swallowed and the loop moves
                    // on. recordCode is assigned before lastName is built, so an exception in the
                    // second Concat leaves the row in recordCode only.
                    try
                    {
                        // Appends the nine escaped cells 0 to 8, then the constants 2, 3 and 4,
                        // each followed by the same pooled separator. The result is one
                        // fixed-width group of twelve values per row.
                        this.recordCode = string.Concat(new object[]
                        {
                            this.recordCode,
                            EscapeSql(this.recordsGrid.Rows[i].Cells[0].Value.ToString()),
                            Resources.StringPool.ReadString(1856),
                            EscapeSql(this.recordsGrid.Rows[i].Cells[1].Value.ToString()),
                            Resources.StringPool.ReadString(1856),
                            EscapeSql(this.recordsGrid.Rows[i].Cells[2].Value.ToString()),
                            Resources.StringPool.ReadString(1856),
                            EscapeSql(this.recordsGrid.Rows[i].Cells[3].Value.ToString()),
                            Resources.StringPool.ReadString(1856),
                            EscapeSql(this.recordsGrid.Rows[i].Cells[4].Value.ToString()),
                            Resources.StringPool.ReadString(1856),
                            EscapeSql(this.recordsGrid.Rows[i].Cells[5].Value.ToString()),
                            Resources.StringPool.ReadString(1856),
                            EscapeSql(this.recordsGrid.Rows[i].Cells[6].Value.ToString()),
                            Resources.StringPool.ReadString(1856),
                            EscapeSql(this.recordsGrid.Rows[i].Cells[7].Value.ToString()),
                            Resources.StringPool.ReadString(1856),
                            EscapeSql(this.recordsGrid.Rows[i].Cells[8].Value.ToString()),
                            Resources.StringPool.ReadString(1856),
                            2,
                            Resources.StringPool.ReadString(1856),
                            3,
                            Resources.StringPool.ReadString(1856),
                            4,
                            Resources.StringPool.ReadString(1856)
                        });
                        // Appends cells 0, 1, 2 and 6, each preceded by a pooled separator. This
                        // builds the text that is stripped of accents below.
                        this.lastName = string.Concat(new string[]
                        {
                            this.lastName,
                            Resources.StringPool.ReadString(1964),
                            EscapeSql(this.recordsGrid.Rows[i].Cells[0].Value.ToString()),
                            Resources.StringPool.ReadString(1964),
                            EscapeSql(this.recordsGrid.Rows[i].Cells[1].Value.ToString()),
                            Resources.StringPool.ReadString(1964),
                            EscapeSql(this.recordsGrid.Rows[i].Cells[2].Value.ToString()),
                            Resources.StringPool.ReadString(1964),
                            EscapeSql(this.recordsGrid.Rows[i].Cells[6].Value.ToString())
                        });
                    }
                    catch
                    {
                    }
                    i++;
                }
                // Drops the last five characters, meaning the tail of the final row's trailing
                // separator. If no row was appended, the text is shorter than five and Remove
                // throws into the outer catch.
                this.recordCode = this.recordCode.Remove(this.recordCode.Length - 5);
                // Only the accumulated lastName text is accent-stripped here. The product name
                // gets its own RemoveAccents copy inside each command.
                this.lastName = this.RemoveAccents(this.lastName);
                // A total equal to this pooled value selects a branch that builds a command
                // without the total fields. Its template differs between category 0 and other
                // categories only in the piece before orderCode.
                if (this.totalTextBox.Text == Resources.StringPool.ReadString(93486))
                {
                    // This notification is shown before the command is built or run. The message
                    // the user finally sees comes from formattedTotal.
                    this.ShowNotification(Resources.StringPool.ReadString(93950), Resources.StringPool.ReadString(94041), "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                    // formattedTotal is passed as the message of the final prompt, so each branch
                    // sets it to its own pooled text.
                    this.formattedTotal = Resources.StringPool.ReadString(82611);
                    if (this.categoryComboBox.SelectedIndex == 0)
                    {
                        this.lastCode = Resources.StringPool.ReadString(128597) + this.recordCode + Resources.StringPool.ReadString(122866) + this.lastName + Resources.StringPool.ReadString(122907) + EscapeSql(this.productNameTextBox.Text) + Resources.StringPool.ReadString(122936) + EscapeSql(this.productNameTextBox.Text) + Resources.StringPool.ReadString(1964) + EscapeSql(this.RemoveAccents(this.productNameTextBox.Text)) + Resources.StringPool.ReadString(128666) + this.hasReturnDateCheckBox.Checked + Resources.StringPool.ReadString(128703) + this.returnDatePicker.Value.ToString("yyyy-MM-dd HH:mm:ss") + Resources.StringPool.ReadString(3279) + this.orderCode + Resources.StringPool.ReadString(1627);
                    }
                    else
                    {
                        this.lastCode = Resources.StringPool.ReadString(128597) + this.recordCode + Resources.StringPool.ReadString(122866) + this.lastName + Resources.StringPool.ReadString(122907) + EscapeSql(this.productNameTextBox.Text) + Resources.StringPool.ReadString(122936) + EscapeSql(this.productNameTextBox.Text) + Resources.StringPool.ReadString(1964) + EscapeSql(this.RemoveAccents(this.productNameTextBox.Text)) + Resources.StringPool.ReadString(128666) + this.hasReturnDateCheckBox.Checked + Resources.StringPool.ReadString(128703) + this.returnDatePicker.Value.ToString("yyyy-MM-dd HH:mm:ss") + Resources.StringPool.ReadString(128738) + this.orderCode + Resources.StringPool.ReadString(1627);
                    }
                    // A false result is treated as failure: the connection is closed, an error is
                    // shown, and the method returns without running the amount commands or
                    // printing.
                    if (!this.dataAccess.ExecuteUpdateWithCount(this.lastCode))
                    {
                        this.dataAccess.CloseConnection();
                        this.ShowNotification(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                        return;
                    }
                }
                else if (this.categoryComboBox.SelectedIndex == 0)
                {
                    // Checking selectAllCheckBox picks a template that also embeds the current
                    // time, taken fresh rather than from lastAddress, and skips the mixed-state
                    // count below.
                    if (this.selectAllCheckBox.Checked)
                    {
                        this.lastCode = Resources.StringPool.ReadString(128597) + this.recordCode + Resources.StringPool.ReadString(122866) + this.lastName + Resources.StringPool.ReadString(128811) + EscapeSql(this.totalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")) + Resources.StringPool.ReadString(127861) + EscapeSql(this.totalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")) + Resources.StringPool.ReadString(128840) + EscapeSql(this.productNameTextBox.Text) + Resources.StringPool.ReadString(122936) + EscapeSql(this.productNameTextBox.Text) + Resources.StringPool.ReadString(1964) + EscapeSql(this.RemoveAccents(this.productNameTextBox.Text)) + Resources.StringPool.ReadString(128666) + this.hasReturnDateCheckBox.Checked + Resources.StringPool.ReadString(128703) + this.returnDatePicker.Value.ToString("yyyy-MM-dd HH:mm:ss") + Resources.StringPool.ReadString(122977) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + Resources.StringPool.ReadString(128867) + this.orderCode + Resources.StringPool.ReadString(1627);
                    }
                    else
                    {
                        // Counts the rows whose cell 8 equals one pooled state. The result decides
                        // whether the rows are mixed.
                        int num3 = 0;
                        for (int k = 0; k < this.recordsGrid.RowCount; k++)
                        {
                            if (this.recordsGrid.Rows[k].Cells[8].Value.ToString() == Resources.StringPool.ReadString(73104))
                            {
                                num3++;
                            }
                        }
                        // isSubmitted becomes true only for a mix of states. With 3 rows, 1
                        // matching gives true, while 0 or 3 matching leave it unchanged. Only the
                        // assignment to true appears here.
                        if (num3 != 0 && num3 < this.recordsGrid.RowCount)
                        {
                            this.isSubmitted = true;
                        }
                        // The two templates differ only in the pooled piece before orderCode, so
                        // the mixed case is recorded in the command text.
                        if (!this.isSubmitted)
                        {
                            this.lastCode = Resources.StringPool.ReadString(128597) + this.recordCode + Resources.StringPool.ReadString(122866) + this.lastName + Resources.StringPool.ReadString(128811) + EscapeSql(this.totalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")) + Resources.StringPool.ReadString(127861) + EscapeSql(this.totalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")) + Resources.StringPool.ReadString(128840) + EscapeSql(this.productNameTextBox.Text) + Resources.StringPool.ReadString(122936) + EscapeSql(this.productNameTextBox.Text) + Resources.StringPool.ReadString(1964) + EscapeSql(this.RemoveAccents(this.productNameTextBox.Text)) + Resources.StringPool.ReadString(128666) + this.hasReturnDateCheckBox.Checked + Resources.StringPool.ReadString(128703) + this.returnDatePicker.Value.ToString("yyyy-MM-dd HH:mm:ss") + Resources.StringPool.ReadString(123087) + this.orderCode + Resources.StringPool.ReadString(1627);
                        }
                        else
                        {
                            this.lastCode = Resources.StringPool.ReadString(128597) + this.recordCode + Resources.StringPool.ReadString(122866) + this.lastName + Resources.StringPool.ReadString(128811) + EscapeSql(this.totalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")) + Resources.StringPool.ReadString(127861) + EscapeSql(this.totalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")) + Resources.StringPool.ReadString(128840) + EscapeSql(this.productNameTextBox.Text) + Resources.StringPool.ReadString(122936) + EscapeSql(this.productNameTextBox.Text) + Resources.StringPool.ReadString(1964) + EscapeSql(this.RemoveAccents(this.productNameTextBox.Text)) + Resources.StringPool.ReadString(128666) + this.hasReturnDateCheckBox.Checked + Resources.StringPool.ReadString(128703) + this.returnDatePicker.Value.ToString("yyyy-MM-dd HH:mm:ss") + Resources.StringPool.ReadString(128940) + this.orderCode + Resources.StringPool.ReadString(1627);
                        }
                    }
                    this.formattedTotal = Resources.StringPool.ReadString(82314);
                    // Same failure handling as the earlier header command.
                    if (!this.dataAccess.ExecuteUpdateWithCount(this.lastCode))
                    {
                        this.dataAccess.CloseConnection();
                        this.ShowNotification(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                        return;
                    }
                    // A second command runs only when the total differs from this pooled value.
                    // Its result is ignored, so a failure here does not stop the save.
                    if (this.totalTextBox.Text != Resources.StringPool.ReadString(1377))
                    {
                        // Combines orderCode, the escaped total, the date in lastPhone, the static
                        // user name, defaultStatus, the total again, the phone, the full timestamp
                        // in lastAddress, and the product name plain and accent-stripped.
                        // orderCode and the user name are spliced without EscapeSql.
                        this.lastCode = string.Concat(new object[]
                        {
                            Resources.StringPool.ReadString(82405),
                            this.orderCode,
                            Resources.StringPool.ReadString(2848),
                            EscapeSql(this.totalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")),
                            Resources.StringPool.ReadString(2853),
                            this.lastPhone,
                            Resources.StringPool.ReadString(2858),
                            Form1.static_str_user,
                            Resources.StringPool.ReadString(2848),
                            this.defaultStatus,
                            Resources.StringPool.ReadString(1765),
                            EscapeSql(this.totalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")),
                            Resources.StringPool.ReadString(2853),
                            EscapeSql(this.phoneTextBox.Text),
                            Resources.StringPool.ReadString(2858),
                            this.lastAddress,
                            Resources.StringPool.ReadString(94195),
                            EscapeSql(this.productNameTextBox.Text),
                            Resources.StringPool.ReadString(94256),
                            EscapeSql(this.productNameTextBox.Text),
                            Resources.StringPool.ReadString(1964),
                            EscapeSql(this.RemoveAccents(this.productNameTextBox.Text)),
                            Resources.StringPool.ReadString(82483)
                        });
                        this.dataAccess.ExecuteUpdateWithCount(this.lastCode);
                    }
                }
                else
                {
                    if (this.selectAllCheckBox.Checked)
                    {
                        this.lastCode = Resources.StringPool.ReadString(128597) + this.recordCode + Resources.StringPool.ReadString(122866) + this.lastName + Resources.StringPool.ReadString(128811) + EscapeSql(this.totalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")) + Resources.StringPool.ReadString(129013) + EscapeSql(this.productNameTextBox.Text) + Resources.StringPool.ReadString(122936) + EscapeSql(this.productNameTextBox.Text) + Resources.StringPool.ReadString(1964) + EscapeSql(this.RemoveAccents(this.productNameTextBox.Text)) + Resources.StringPool.ReadString(128666) + this.hasReturnDateCheckBox.Checked + Resources.StringPool.ReadString(128703) + this.returnDatePicker.Value.ToString("yyyy-MM-dd HH:mm:ss") + Resources.StringPool.ReadString(122977) + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + Resources.StringPool.ReadString(129070) + this.orderCode + Resources.StringPool.ReadString(1627);
                    }
                    else
                    {
                        // Same mixed-state count as in the category 0 branch. Its result sets
                        // isSubmitted in the same way.
                        int num4 = 0;
                        for (int k = 0; k < this.recordsGrid.RowCount; k++)
                        {
                            if (this.recordsGrid.Rows[k].Cells[8].Value.ToString() == Resources.StringPool.ReadString(73104))
                            {
                                num4++;
                            }
                        }
                        if (num4 != 0 && num4 < this.recordsGrid.RowCount)
                        {
                            this.isSubmitted = true;
                        }
                        if (!this.isSubmitted)
                        {
                            this.lastCode = Resources.StringPool.ReadString(128597) + this.recordCode + Resources.StringPool.ReadString(122866) + this.lastName + Resources.StringPool.ReadString(128811) + EscapeSql(this.totalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")) + Resources.StringPool.ReadString(129013) + EscapeSql(this.productNameTextBox.Text) + Resources.StringPool.ReadString(122936) + EscapeSql(this.productNameTextBox.Text) + Resources.StringPool.ReadString(1964) + EscapeSql(this.RemoveAccents(this.productNameTextBox.Text)) + Resources.StringPool.ReadString(128666) + this.hasReturnDateCheckBox.Checked + Resources.StringPool.ReadString(128703) + this.returnDatePicker.Value.ToString("yyyy-MM-dd HH:mm:ss") + Resources.StringPool.ReadString(123014) + this.orderCode + Resources.StringPool.ReadString(1627);
                        }
                        else
                        {
                            this.lastCode = Resources.StringPool.ReadString(128597) + this.recordCode + Resources.StringPool.ReadString(122866) + this.lastName + Resources.StringPool.ReadString(128811) + EscapeSql(this.totalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")) + Resources.StringPool.ReadString(129013) + EscapeSql(this.productNameTextBox.Text) + Resources.StringPool.ReadString(122936) + EscapeSql(this.productNameTextBox.Text) + Resources.StringPool.ReadString(1964) + EscapeSql(this.RemoveAccents(this.productNameTextBox.Text)) + Resources.StringPool.ReadString(128666) + this.hasReturnDateCheckBox.Checked + Resources.StringPool.ReadString(128703) + this.returnDatePicker.Value.ToString("yyyy-MM-dd HH:mm:ss") + Resources.StringPool.ReadString(129143) + this.orderCode + Resources.StringPool.ReadString(1627);
                        }
                    }
                    this.formattedTotal = Resources.StringPool.ReadString(82497);
                    // A false result closes the connection, reports the error and returns before
                    // any per-row amount command.
                    if (!this.dataAccess.ExecuteUpdateWithCount(this.lastCode))
                    {
                        this.dataAccess.CloseConnection();
                        this.ShowNotification(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                        return;
                    }
                    if (this.totalTextBox.Text != Resources.StringPool.ReadString(1377))
                    {
                        // Unlike the category 0 version, a different pooled piece follows
                        // defaultStatus and the total is not repeated before the phone.
                        this.lastCode = string.Concat(new object[]
                        {
                            Resources.StringPool.ReadString(82405),
                            this.orderCode,
                            Resources.StringPool.ReadString(2848),
                            EscapeSql(this.totalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")),
                            Resources.StringPool.ReadString(2853),
                            this.lastPhone,
                            Resources.StringPool.ReadString(2858),
                            Form1.static_str_user,
                            Resources.StringPool.ReadString(2848),
                            this.defaultStatus,
                            Resources.StringPool.ReadString(94286),
                            EscapeSql(this.phoneTextBox.Text),
                            Resources.StringPool.ReadString(2858),
                            this.lastAddress,
                            Resources.StringPool.ReadString(94195),
                            EscapeSql(this.productNameTextBox.Text),
                            Resources.StringPool.ReadString(94256),
                            EscapeSql(this.productNameTextBox.Text),
                            Resources.StringPool.ReadString(1964),
                            EscapeSql(this.RemoveAccents(this.productNameTextBox.Text)),
                            Resources.StringPool.ReadString(82483)
                        });
                        this.dataAccess.ExecuteUpdateWithCount(this.lastCode);
                    }
                }
                // editMode 6 applies only the change between each row's stored state and its new
                // state. Any other mode applies every grid amount and every summary amount in
                // full.
                if (this.editMode == 6)
                {
                    // paidAmount is reset for each row. A row without a matching summary row
                    // therefore produces no command.
                    for (int l = 0; l < this.recordsGrid.RowCount; l++)
                    {
                        this.paidAmount = 0L;
                        for (int m = 0; m < this.summaryTable.Rows.Count; m++)
                        {
                            if (this.summaryTable.Rows[m][0].ToString() == this.recordsGrid.Rows[l].Cells[0].Value.ToString())
                            {
                                // When the summary state in column 2 and the grid state in cell 8
                                // are the same (both one pooled value or both the other), the
                                // change is 0.
                                if ((this.summaryTable.Rows[m][2].ToString() == Resources.StringPool.ReadString(2031) && this.recordsGrid.Rows[l].Cells[8].Value.ToString() == Resources.StringPool.ReadString(2031)) || (this.summaryTable.Rows[m][2].ToString() == Resources.StringPool.ReadString(73104) && this.recordsGrid.Rows[l].Cells[8].Value.ToString() == Resources.StringPool.ReadString(73104)))
                                {
                                    this.paidAmount = 0L;
                                    break;
                                }
                                // Summary in the second state and grid in the first gives the
                                // negated amount. For example, a cell value of 5 yields -5.
                                if (this.summaryTable.Rows[m][2].ToString() == Resources.StringPool.ReadString(73104) && this.recordsGrid.Rows[l].Cells[8].Value.ToString() == Resources.StringPool.ReadString(2031))
                                {
                                    this.paidAmount = -Convert.ToInt64(this.recordsGrid.Rows[l].Cells[3].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                                    break;
                                }
                                // The reverse change gives the positive amount. Any other pair of
                                // states falls to the break below with paidAmount still 0.
                                if (this.summaryTable.Rows[m][2].ToString() == Resources.StringPool.ReadString(2031) && this.recordsGrid.Rows[l].Cells[8].Value.ToString() == Resources.StringPool.ReadString(73104))
                                {
                                    this.paidAmount = Convert.ToInt64(this.recordsGrid.Rows[l].Cells[3].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                                    break;
                                }
                                break;
                            }
                        }
                        // Zero means no change for this row, so no command is run for it.
                        if (this.paidAmount != 0L)
                        {
                            // The sign picks the template prefix. The negative number is spliced
                            // into the text as is, minus sign included.
                            if (this.paidAmount <= 0L)
                            {
                                this.lastCode = Resources.StringPool.ReadString(129216) + this.paidAmount + Resources.StringPool.ReadString(73780) + EscapeSql(this.recordsGrid.Rows[l].Cells[0].Value.ToString()) + Resources.StringPool.ReadString(1627);
                            }
                            else
                            {
                                this.lastCode = Resources.StringPool.ReadString(94295) + this.paidAmount + Resources.StringPool.ReadString(73780) + EscapeSql(this.recordsGrid.Rows[l].Cells[0].Value.ToString()) + Resources.StringPool.ReadString(1627);
                            }
                            this.dataAccess.ExecuteUpdateWithCount(this.lastCode);
                        }
                    }
                }
                else
                {
                    // Outside mode 6, each grid row's full cell 3 amount is applied with the same
                    // prefix used for positive changes, whatever the row's state.
                    for (int n = 0; n < this.recordsGrid.RowCount; n++)
                    {
                        this.lastCode = Resources.StringPool.ReadString(94295) + Convert.ToInt64(this.recordsGrid.Rows[n].Cells[3].Value.ToString().Replace(Resources.StringPool.ReadString(1765), "")) + Resources.StringPool.ReadString(73780) + EscapeSql(this.recordsGrid.Rows[n].Cells[0].Value.ToString()) + Resources.StringPool.ReadString(1627);
                        this.dataAccess.ExecuteUpdateWithCount(this.lastCode);
                    }
                    // Each summaryTable row's column 1 amount is then applied under its own code
                    // with a separate prefix. The results of both loops are ignored.
                    for (int j = 0; j < this.summaryTable.Rows.Count; j++)
                    {
                        this.lastCode = Resources.StringPool.ReadString(73910) + Convert.ToInt64(this.summaryTable.Rows[j][1].ToString().Replace(Resources.StringPool.ReadString(1765), "")) + Resources.StringPool.ReadString(73780) + EscapeSql(this.summaryTable.Rows[j][0].ToString()) + Resources.StringPool.ReadString(1627);
                        this.dataAccess.ExecuteUpdateWithCount(this.lastCode);
                    }
                }
                // The final prompt shows the branch's formattedTotal. Printing happens only when
                // it returns true, and the connection is closed first because the print dialog is
                // modal.
                if (this.ShowNotification(this.formattedTotal, "", "", "", "", Resources.StringPool.ReadString(6652), Resources.StringPool.ReadString(2203), 400, 150, true))
                {
                    this.dataAccess.CloseConnection();
                    // isSubmitted is checked before selectAllCheckBox, so mixed rows print with
                    // mode 5 even if the checkbox is ticked. Otherwise the checkbox chooses mode 2
                    // over mode 1.
                    if (this.isSubmitted)
                    {
                        new Print_PhieuBaoHanh(this.orderCode, 5).ShowDialog();
                    }
                    else if (this.selectAllCheckBox.Checked)
                    {
                        new Print_PhieuBaoHanh(this.orderCode, 2).ShowDialog();
                    }
                    else
                    {
                        new Print_PhieuBaoHanh(this.orderCode, 1).ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any step, including parsing, Remove or a command, lands here
                // after whatever commands already ran. Execution then continues to the closing
                // lines below, so the form still closes.
                this.dataAccess.CloseConnection();
                this.ShowNotification(Resources.StringPool.ReadString(2949), ex.Message, "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
            }
            // Reached after the normal path and after the catch, but not after the early returns
            // above.
            this.dataAccess.CloseConnection();
            // Sets the static flag on Form1 before closing this form.
            Form1.bool_refresh = true;
            base.Close();
        }

		/// <summary>
		/// Doubles each single quote so the value can sit inside a single-quoted literal in the
		/// command text, for example O'Hara becomes O''Hara. A null value comes back as null.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}
	}
}
