/*
 * Records a payment for the current order when the save handler runs. It reads the paid, subtotal
 * and change boxes, looks up extra text for the chosen employee, checks that an amount was
 * entered, and builds a note string. It then runs SQL statements through dataAccess. Order mode 0
 * writes a receipt tied to the existing invoiceCode plus one follow-up statement; any other mode
 * generates a new invoice code and writes an invoice with its item lines, a receipt, and one
 * statement per matching gridSource row. The method opens the shared connection early and closes
 * it on every return path; Form1.bool_refresh decides whether the form closes at the end.
 */
using System;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class ThanhToan : Form
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// a'b becomes a''b. A null value is returned unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds each SQL statement by concatenating string-pool fragments with form values, and
        /// runs them in order. A failed first write stops the method before any dependent write
        /// runs. Later writes are not checked. Success is signalled to the rest of the app only
        /// through Form1.bool_refresh.
        /// </summary>
        private void SavePayment(object sender, EventArgs e)
        {
            // changeText keeps the pool value 1377 unless the change box shows a positive amount.
            // The final notice compares against that same value to decide whether to add a change
            // line.
            string changeText = Resources.StringPool.ReadString(1377);
            long difference;
            // The change box must hold at least one character. Index 0 is read here outside any
            // try block, so an empty box throws before the connection is opened.
            if (ChangeTextBox.Text[0] != '-')
            {
                // A first character that is neither '-' nor '0' is treated as a positive change
                // amount, which is kept for the final notice.
                if (ChangeTextBox.Text[0] != '0')
                {
                    changeText = ChangeTextBox.Text;
                    difference = 0L;
                    // Pool value 1765 is stripped from both boxes before parsing them as Int64.
                    // For example, paid 150000 and subtotal 120000 give 30000. Text that is not
                    // numeric throws here, outside any try.
                    difference =
                        System.Convert.ToInt64(
                            PaidTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")
                        )
                        - System.Convert.ToInt64(
                            SubtotalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")
                        );
                    // Overwrites the amount-paid box with the formatted difference. Every later
                    // read of textBoxAmountPaid, including the validation check below, sees this
                    // value.
                    textBoxAmountPaid.Text = this.FormatAmount(difference.ToString());
                }
            }
            string sql = "";
            // Each early return below calls CloseConnection before leaving, and the normal path
            // closes the connection at the end of the method.
            dataAccess.OpenConnection();
            // Stays empty when the lookup throws or returns no rows. The note is still built with
            // an empty field in that case.
            string employeeInfo = "";
            dataAccess.OpenConnection();
            try
            {
                // The employee combo text is escaped and wrapped between pool fragments 2583 and
                // 1627. Only the first cell of the first row is used, and the surrounding empty
                // catch turns any query error into an empty employeeInfo.
                this.resultTable = dataAccess.QueryTable(
                    Resources.StringPool.ReadString(2583)
                        + EscapeSql(comboEmployee.Text)
                        + Resources.StringPool.ReadString(1627)
                );
                if (this.resultTable.Rows.Count > 0)
                {
                    employeeInfo = this.resultTable.Rows[0][0].ToString();
                }
            }
            catch { }
            // An empty amount, or one equal to pool value 1377, aborts before any write. The user
            // gets notice 2166 and the cursor returns to the amount box.
            if (
                textBoxAmountPaid.Text == ""
                || textBoxAmountPaid.Text == Resources.StringPool.ReadString(1377)
            )
            {
                this.ShowNotice(
                    Resources.StringPool.ReadString(2166),
                    "",
                    "",
                    "",
                    "",
                    Resources.StringPool.ReadString(2672),
                    Resources.StringPool.ReadString(2203),
                    250,
                    147,
                    false
                );
                textBoxAmountPaid.Focus();
                dataAccess.CloseConnection();
                return;
            }
            // Called after validation and before any code generation. Its effect is not visible
            // here.
            this.CalculateRefund();
            // In orderMode 0 this code becomes the receipt's own code. The other branch replaces
            // it with an invoice code and makes a separate receipt code.
            string documentCode = this.GenerateReceiptCode();
            long refundAmount = 0L;
            // Pool format 1724 is applied to the current time. The result is the first field of
            // the note.
            string timestamp = string.Format(Resources.StringPool.ReadString(1724), DateTime.Now);
            string note = "";
            if (textBoxAmountPaid.Text != "")
            {
                // The note is five fields joined by separator 1856: time, amount with pool value
                // 1768 removed, employee name, employeeInfo and documentCode. lastSearchKeyword is
                // appended right after the note in the SQL, so a trailing separator is added only
                // when that keyword is non-empty.
                if (this.lastSearchKeyword == "")
                {
                    note =
                        timestamp
                        + Resources.StringPool.ReadString(1856)
                        + textBoxAmountPaid.Text.Replace(Resources.StringPool.ReadString(1768), "")
                        + Resources.StringPool.ReadString(1856)
                        + comboEmployee.Text
                        + Resources.StringPool.ReadString(1856)
                        + employeeInfo
                        + Resources.StringPool.ReadString(1856)
                        + documentCode;
                }
                else
                {
                    note =
                        timestamp
                        + Resources.StringPool.ReadString(1856)
                        + textBoxAmountPaid.Text.Replace(Resources.StringPool.ReadString(1768), "")
                        + Resources.StringPool.ReadString(1856)
                        + comboEmployee.Text
                        + Resources.StringPool.ReadString(1856)
                        + employeeInfo
                        + Resources.StringPool.ReadString(1856)
                        + documentCode
                        + Resources.StringPool.ReadString(1856);
                }
            }
            // Mode 0 writes against the existing this.invoiceCode. Any other value creates a new
            // invoice record from the product grid.
            if (this.orderMode == 0)
            {
                // The empty catch at the end of this branch abandons the remaining statements on
                // any exception. Statements already executed stay in effect, and the form stays
                // open unless bool_refresh was set before the throw.
                try
                {
                    // A change value starting with '-' takes the confirmation path. refundAmount
                    // is paid plus the negative change, for example 100000 + (-30000) = 70000.
                    if (ChangeTextBox.Text[0] == '-')
                    {
                        refundAmount =
                            System.Convert.ToInt64(
                                PaidTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")
                            )
                            + System.Convert.ToInt64(
                                ChangeTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")
                            );
                        // ShowNotice with true as its last argument returns the user's answer.
                        // Declining skips all writes, so nothing is stored and bool_refresh is
                        // left as it was.
                        if (
                            this.ShowNotice(
                                Resources.StringPool.ReadString(2679),
                                "",
                                "",
                                "",
                                "",
                                Resources.StringPool.ReadString(2672),
                                Resources.StringPool.ReadString(2203),
                                450,
                                147,
                                true
                            )
                        )
                        {
                            // Receipt statement fields, in order: cashierName, documentCode, the
                            // amount paid as an integer, now formatted with pool 2228, the escaped
                            // employee name, invoiceSeqTwo, the amount paid again, labelChange
                            // text, now formatted with pool 2865, and the invoice code it belongs
                            // to.
                            sql =
                                Resources.StringPool.ReadString(2784)
                                + cashierName
                                + Resources.StringPool.ReadString(2829)
                                + documentCode
                                + Resources.StringPool.ReadString(2848)
                                + System.Convert.ToInt64(textBoxAmountPaid.Text.Replace(Resources.StringPool.ReadString(1765), ""))
                                + Resources.StringPool.ReadString(2853)
                                + string.Format(Resources.StringPool.ReadString(2228), DateTime.Now)
                                + Resources.StringPool.ReadString(2858)
                                + EscapeSql(comboEmployee.Text)
                                + Resources.StringPool.ReadString(2848)
                                + this.invoiceSeqTwo
                                + Resources.StringPool.ReadString(1765)
                                + System.Convert.ToInt64(textBoxAmountPaid.Text.Replace(Resources.StringPool.ReadString(1765), ""))
                                + Resources.StringPool.ReadString(1765)
                                + labelChange.Text
                                + Resources.StringPool.ReadString(2853)
                                + string.Format(Resources.StringPool.ReadString(2865), DateTime.Now)
                                + Resources.StringPool.ReadString(2858)
                                + this.invoiceCode
                                + Resources.StringPool.ReadString(2912);
                            // If this first write reports failure, the connection is closed and
                            // notice 2949 is shown. The method then returns before the follow-up
                            // statement, without setting bool_refresh.
                            if (!dataAccess.ExecuteUpdateWithCount(sql))
                            {
                                dataAccess.CloseConnection();
                                this.ShowNotice(
                                    Resources.StringPool.ReadString(2949),
                                    "",
                                    "",
                                    "",
                                    "",
                                    "",
                                    Resources.StringPool.ReadString(2203),
                                    400,
                                    147,
                                    false
                                );
                                return;
                            }
                            if (this.orderType == Resources.StringPool.ReadString(1870))
                            {
                                // Follow-up statement keyed on invoiceCode. It carries
                                // cashierName, refundAmount, and the escaped note directly
                                // followed by the escaped lastSearchKeyword.
                                sql =
                                    Resources.StringPool.ReadString(3022)
                                    + cashierName
                                    + Resources.StringPool.ReadString(3057)
                                    + refundAmount
                                    + Resources.StringPool.ReadString(3096)
                                    + EscapeSql(note)
                                    + EscapeSql(this.lastSearchKeyword)
                                    + Resources.StringPool.ReadString(3137)
                                    + this.invoiceCode
                                    + Resources.StringPool.ReadString(1627);
                            }
                            else
                            {
                                sql =
                                    Resources.StringPool.ReadString(3022)
                                    + cashierName
                                    + Resources.StringPool.ReadString(3057)
                                    + refundAmount
                                    + Resources.StringPool.ReadString(3096)
                                    + EscapeSql(note)
                                    + EscapeSql(this.lastSearchKeyword)
                                    + Resources.StringPool.ReadString(3137)
                                    + this.invoiceCode
                                    + Resources.StringPool.ReadString(1627);
                            }
                            // The result is not checked, so the success notice below appears even
                            // if this statement changes nothing.
                            dataAccess.ExecuteUpdateWithCount(sql);
                            // The short notice, 250 wide, is shown when no positive change was
                            // captured. Otherwise a wider notice, 450 wide, adds pool text 3199
                            // followed by the change amount.
                            if (changeText == Resources.StringPool.ReadString(1377))
                            {
                                this.ShowNotice(
                                    Resources.StringPool.ReadString(3184),
                                    "",
                                    "",
                                    "",
                                    "",
                                    Resources.StringPool.ReadString(2672),
                                    Resources.StringPool.ReadString(2203),
                                    250,
                                    147,
                                    false
                                );
                            }
                            else
                            {
                                this.ShowNotice(
                                    Resources.StringPool.ReadString(3184),
                                    Resources.StringPool.ReadString(3199) + changeText,
                                    "",
                                    "",
                                    "",
                                    Resources.StringPool.ReadString(2672),
                                    Resources.StringPool.ReadString(2203),
                                    450,
                                    147,
                                    false
                                );
                            }
                            // Setting the flag here makes the end of the method close the form. It
                            // is also visible to other code through the static Form1 field.
                            Form1.bool_refresh = true;
                        }
                    }
                    else
                    {
                        // Zero or positive change: the receipt is written without asking for
                        // confirmation. The statement has the same shape as the one above.
                        sql =
                            Resources.StringPool.ReadString(2784)
                            + cashierName
                            + Resources.StringPool.ReadString(2829)
                            + documentCode
                            + Resources.StringPool.ReadString(2848)
                            + System.Convert.ToInt64(textBoxAmountPaid.Text.Replace(Resources.StringPool.ReadString(1765), ""))
                            + Resources.StringPool.ReadString(2853)
                            + string.Format(Resources.StringPool.ReadString(2228), DateTime.Now)
                            + Resources.StringPool.ReadString(2858)
                            + EscapeSql(comboEmployee.Text)
                            + Resources.StringPool.ReadString(2848)
                            + this.invoiceSeqTwo
                            + Resources.StringPool.ReadString(1765)
                            + System.Convert.ToInt64(textBoxAmountPaid.Text.Replace(Resources.StringPool.ReadString(1765), ""))
                            + Resources.StringPool.ReadString(1765)
                            + labelChange.Text
                            + Resources.StringPool.ReadString(2853)
                            + string.Format(Resources.StringPool.ReadString(2865), DateTime.Now)
                            + Resources.StringPool.ReadString(2858)
                            + this.invoiceCode
                            + Resources.StringPool.ReadString(2912);
                        // Same failure handling as the confirmed path: close the connection, show
                        // notice 2949, and return before any follow-up write.
                        if (!dataAccess.ExecuteUpdateWithCount(sql))
                        {
                            dataAccess.CloseConnection();
                            this.ShowNotice(
                                Resources.StringPool.ReadString(2949),
                                "",
                                "",
                                "",
                                "",
                                "",
                                Resources.StringPool.ReadString(2203),
                                400,
                                147,
                                false
                            );
                            return;
                        }
                        // Here the flag is set right after the receipt succeeds, before the
                        // follow-up statement runs, so the form closes even if that statement
                        // fails.
                        Form1.bool_refresh = true;
                        string paymentSql = "";
                        // Unlike the negative path, the amount is the paid-box text with pool
                        // value 1765 removed, inserted as text rather than parsed to a number.
                        paymentSql =
                            Resources.StringPool.ReadString(3022)
                            + cashierName
                            + Resources.StringPool.ReadString(3057)
                            + PaidTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")
                            + Resources.StringPool.ReadString(3096)
                            + EscapeSql(note)
                            + EscapeSql(this.lastSearchKeyword)
                            + Resources.StringPool.ReadString(3137)
                            + this.invoiceCode
                            + Resources.StringPool.ReadString(1627);
                        dataAccess.ExecuteUpdateWithCount(paymentSql);
                        if (changeText == Resources.StringPool.ReadString(1377))
                        {
                            this.ShowNotice(
                                Resources.StringPool.ReadString(3184),
                                "",
                                "",
                                "",
                                "",
                                Resources.StringPool.ReadString(2672),
                                Resources.StringPool.ReadString(2203),
                                250,
                                147,
                                false
                            );
                        }
                        else
                        {
                            this.ShowNotice(
                                Resources.StringPool.ReadString(3184),
                                Resources.StringPool.ReadString(3199) + changeText,
                                "",
                                "",
                                "",
                                Resources.StringPool.ReadString(2672),
                                Resources.StringPool.ReadString(2203),
                                450,
                                147,
                                false
                            );
                        }
                    }
                }
                catch { }
            }
            else
            {
                try
                {
                    // A new invoice code replaces the receipt code from above. A separate receipt
                    // code is generated for the payment record that refers to this invoice.
                    documentCode = this.GenerateInvoiceCode();
                    string receiptCode = this.GenerateReceiptCode();
                    // The note is rebuilt with receiptCode in place of documentCode. It always
                    // ends with separator 1856, whatever lastSearchKeyword holds.
                    note =
                        timestamp
                        + Resources.StringPool.ReadString(1856)
                        + textBoxAmountPaid.Text.Replace(Resources.StringPool.ReadString(1768), "")
                        + Resources.StringPool.ReadString(1856)
                        + comboEmployee.Text
                        + Resources.StringPool.ReadString(1856)
                        + employeeInfo
                        + Resources.StringPool.ReadString(1856)
                        + receiptCode
                        + Resources.StringPool.ReadString(1856);
                    // Each ProductGrid row adds five fields (cells 0 to 4), each preceded by
                    // separator 1856. Two rows therefore give ten separated fields. A null cell
                    // throws into the branch's catch before any write happens.
                    string itemLines = "";
                    for (int i = 0; i < ProductGrid.RowCount; i++)
                    {
                        itemLines =
                            itemLines
                            + Resources.StringPool.ReadString(1856)
                            + ProductGrid.Rows[i].Cells[0].Value.ToString()
                            + Resources.StringPool.ReadString(1856)
                            + ProductGrid.Rows[i].Cells[1].Value.ToString()
                            + Resources.StringPool.ReadString(1856)
                            + ProductGrid.Rows[i].Cells[2].Value.ToString()
                            + Resources.StringPool.ReadString(1856)
                            + ProductGrid.Rows[i].Cells[3].Value.ToString()
                            + Resources.StringPool.ReadString(1856)
                            + ProductGrid.Rows[i].Cells[4].Value.ToString();
                    }
                    // A negative change again requires confirmation before anything is written in
                    // this mode.
                    if (ChangeTextBox.Text[0] == '-')
                    {
                        refundAmount =
                            System.Convert.ToInt64(
                                PaidTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")
                            )
                            + System.Convert.ToInt64(
                                ChangeTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")
                            );
                        if (
                            this.ShowNotice(
                                Resources.StringPool.ReadString(2679),
                                "",
                                "",
                                "",
                                "",
                                Resources.StringPool.ReadString(2672),
                                Resources.StringPool.ReadString(2203),
                                450,
                                147,
                                true
                            )
                        )
                        {
                            // balance is paid minus subtotal, for example 100000 - 130000 =
                            // -30000. It is stored as the invoice amount.
                            long balance =
                                System.Convert.ToInt64(
                                    PaidTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")
                                )
                                - System.Convert.ToInt64(
                                    SubtotalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")
                                );
                            // Invoice statement: cashierName, the new documentCode, balance, the
                            // order date from dateTimePickerOrder (date only), the escaped
                            // employee name, invoiceSeqThree, the escaped amount-paid text,
                            // labelChange, the order date with time, the escaped item lines, then
                            // the escaped note and keyword.
                            sql =
                                Resources.StringPool.ReadString(2784)
                                + cashierName
                                + Resources.StringPool.ReadString(2829)
                                + documentCode
                                + Resources.StringPool.ReadString(2848)
                                + balance.ToString()
                                + Resources.StringPool.ReadString(2853)
                                + this.dateTimePickerOrder.Value.ToString("yyyy-MM-dd")
                                + Resources.StringPool.ReadString(2858)
                                + EscapeSql(comboEmployee.Text)
                                + Resources.StringPool.ReadString(2848)
                                + invoiceSeqThree
                                + Resources.StringPool.ReadString(2853)
                                + EscapeSql(textBoxAmountPaid.Text.Replace(Resources.StringPool.ReadString(1765), ""))
                                + Resources.StringPool.ReadString(2848)
                                + labelChange.Text
                                + Resources.StringPool.ReadString(2853)
                                + this.dateTimePickerOrder.Value.ToString("yyyy-MM-dd HH:mm:ss")
                                + Resources.StringPool.ReadString(2858)
                                + EscapeSql(itemLines)
                                + Resources.StringPool.ReadString(2858)
                                + EscapeSql(note)
                                + EscapeSql(this.lastSearchKeyword)
                                + Resources.StringPool.ReadString(3248);
                            // If the invoice write fails, the method returns before the receipt
                            // and the per-row statements, so no receipt exists for a missing
                            // invoice.
                            if (!dataAccess.ExecuteUpdateWithCount(sql))
                            {
                                dataAccess.CloseConnection();
                                this.ShowNotice(
                                    Resources.StringPool.ReadString(2949),
                                    "",
                                    "",
                                    "",
                                    "",
                                    "",
                                    Resources.StringPool.ReadString(2203),
                                    400,
                                    147,
                                    false
                                );
                                return;
                            }
                            // The receipt uses receiptCode as its own code and documentCode as the
                            // invoice it belongs to, linking it to the invoice just written.
                            sql =
                                Resources.StringPool.ReadString(2784)
                                + cashierName
                                + Resources.StringPool.ReadString(2829)
                                + receiptCode
                                + Resources.StringPool.ReadString(2848)
                                + System.Convert.ToInt64(textBoxAmountPaid.Text.Replace(Resources.StringPool.ReadString(1765), ""))
                                + Resources.StringPool.ReadString(2853)
                                + string.Format(Resources.StringPool.ReadString(2228), DateTime.Now)
                                + Resources.StringPool.ReadString(2858)
                                + EscapeSql(comboEmployee.Text)
                                + Resources.StringPool.ReadString(2848)
                                + this.invoiceSeqTwo
                                + Resources.StringPool.ReadString(1765)
                                + System.Convert.ToInt64(textBoxAmountPaid.Text.Replace(Resources.StringPool.ReadString(1765), ""))
                                + Resources.StringPool.ReadString(1765)
                                + labelChange.Text
                                + Resources.StringPool.ReadString(2853)
                                + string.Format(Resources.StringPool.ReadString(2865), DateTime.Now)
                                + Resources.StringPool.ReadString(2858)
                                + documentCode
                                + Resources.StringPool.ReadString(2912);
                            // The result is unchecked. The grid statements below run even if the
                            // receipt write fails.
                            dataAccess.ExecuteUpdateWithCount(sql);
                            // Only gridSource rows whose cell 12 equals pool value 2031 get a
                            // statement. Each row has its own try, so a row with a null cell is
                            // skipped and the loop continues.
                            for (int j = 0; j < gridSource.RowCount; j++)
                            {
                                try
                                {
                                    if (
                                        gridSource.Rows[j].Cells[12].Value.ToString()
                                        == Resources.StringPool.ReadString(2031)
                                    )
                                    {
                                        // Cell 11 is split on '#', and only the first piece is
                                        // used, with pool value 1765 removed. For example "500#x"
                                        // gives "500". itemNames is a field and keeps the last
                                        // matched row's pieces after the loop.
                                        this.itemNames = gridSource.Rows[j].Cells[11].Value.ToString().Split(
                                            new char[] { '#' }
                                        );
                                        // When cell 14 equals pool value 1377 or 1867, the
                                        // statement ends with fragment 3279. Otherwise it ends
                                        // with 3137. Cell 13 supplies the key in both cases.
                                        if (
                                            gridSource.Rows[j].Cells[14].Value.ToString() == Resources.StringPool.ReadString(1377)
                                            || gridSource.Rows[j].Cells[14].Value.ToString() == Resources.StringPool.ReadString(1867)
                                        )
                                        {
                                            sql =
                                                Resources.StringPool.ReadString(3022)
                                                + cashierName
                                                + Resources.StringPool.ReadString(3057)
                                                + this.itemNames[0].ToString().Replace(Resources.StringPool.ReadString(1765), "")
                                                + Resources.StringPool.ReadString(3279)
                                                + gridSource.Rows[j].Cells[13].Value.ToString()
                                                + Resources.StringPool.ReadString(1627);
                                        }
                                        else
                                        {
                                            sql =
                                                Resources.StringPool.ReadString(3022)
                                                + cashierName
                                                + Resources.StringPool.ReadString(3057)
                                                + this.itemNames[0].ToString().Replace(Resources.StringPool.ReadString(1765), "")
                                                + Resources.StringPool.ReadString(3137)
                                                + gridSource.Rows[j].Cells[13].Value.ToString()
                                                + Resources.StringPool.ReadString(1627);
                                        }
                                        // Each row's statement runs on its own, and its result is
                                        // ignored.
                                        dataAccess.ExecuteUpdateWithCount(sql);
                                    }
                                }
                                catch { }
                            }
                            // The flag is set only after every grid row is processed, so an
                            // exception that escapes to the branch catch leaves the form open.
                            Form1.bool_refresh = true;
                            if (changeText == Resources.StringPool.ReadString(1377))
                            {
                                this.ShowNotice(
                                    Resources.StringPool.ReadString(3184),
                                    "",
                                    "",
                                    "",
                                    "",
                                    Resources.StringPool.ReadString(2672),
                                    Resources.StringPool.ReadString(2203),
                                    250,
                                    147,
                                    false
                                );
                            }
                            else
                            {
                                // The change line is shown only when the opening check captured a
                                // positive change.
                                this.ShowNotice(
                                    Resources.StringPool.ReadString(3184),
                                    Resources.StringPool.ReadString(3199) + changeText,
                                    "",
                                    "",
                                    "",
                                    Resources.StringPool.ReadString(2672),
                                    Resources.StringPool.ReadString(2203),
                                    450,
                                    147,
                                    false
                                );
                            }
                        }
                    }
                    else
                    {
                        // Zero or positive change: no confirmation. balance fills both the invoice
                        // amount and the field where the confirmed path puts the amount-paid text.
                        long balance =
                            System.Convert.ToInt64(
                                PaidTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")
                            )
                            - System.Convert.ToInt64(
                                SubtotalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")
                            );
                        sql =
                            Resources.StringPool.ReadString(2784)
                            + cashierName
                            + Resources.StringPool.ReadString(2829)
                            + documentCode
                            + Resources.StringPool.ReadString(2848)
                            + balance.ToString()
                            + Resources.StringPool.ReadString(2853)
                            + this.dateTimePickerOrder.Value.ToString("yyyy-MM-dd")
                            + Resources.StringPool.ReadString(2858)
                            + EscapeSql(comboEmployee.Text)
                            + Resources.StringPool.ReadString(2848)
                            + invoiceSeqThree
                            + Resources.StringPool.ReadString(2853)
                            + balance.ToString()
                            + Resources.StringPool.ReadString(2848)
                            + labelChange.Text
                            + Resources.StringPool.ReadString(2853)
                            + this.dateTimePickerOrder.Value.ToString("yyyy-MM-dd HH:mm:ss")
                            + Resources.StringPool.ReadString(2858)
                            + EscapeSql(itemLines)
                            + Resources.StringPool.ReadString(2858)
                            + EscapeSql(note)
                            + EscapeSql(this.lastSearchKeyword)
                            + Resources.StringPool.ReadString(3248);
                        // An invoice write failure returns before the receipt and grid statements,
                        // just as on the confirmed path.
                        if (!dataAccess.ExecuteUpdateWithCount(sql))
                        {
                            dataAccess.CloseConnection();
                            this.ShowNotice(
                                Resources.StringPool.ReadString(2949),
                                "",
                                "",
                                "",
                                "",
                                "",
                                Resources.StringPool.ReadString(2203),
                                400,
                                147,
                                false
                            );
                            return;
                        }
                        // The receipt links receiptCode to the new documentCode, matching the
                        // confirmed path.
                        sql =
                            Resources.StringPool.ReadString(2784)
                            + cashierName
                            + Resources.StringPool.ReadString(2829)
                            + receiptCode
                            + Resources.StringPool.ReadString(2848)
                            + System.Convert.ToInt64(textBoxAmountPaid.Text.Replace(Resources.StringPool.ReadString(1765), ""))
                            + Resources.StringPool.ReadString(2853)
                            + string.Format(Resources.StringPool.ReadString(2228), DateTime.Now)
                            + Resources.StringPool.ReadString(2858)
                            + EscapeSql(comboEmployee.Text)
                            + Resources.StringPool.ReadString(2848)
                            + this.invoiceSeqTwo
                            + Resources.StringPool.ReadString(1765)
                            + System.Convert.ToInt64(textBoxAmountPaid.Text.Replace(Resources.StringPool.ReadString(1765), ""))
                            + Resources.StringPool.ReadString(1765)
                            + labelChange.Text
                            + Resources.StringPool.ReadString(2853)
                            + string.Format(Resources.StringPool.ReadString(2865), DateTime.Now)
                            + Resources.StringPool.ReadString(2858)
                            + documentCode
                            + Resources.StringPool.ReadString(2912);
                        dataAccess.ExecuteUpdateWithCount(sql);
                        // The same per-row rule as the confirmed path: cell 12 filters rows, cell
                        // 11's first '#' piece is the amount, cell 14 picks the fragment, and cell
                        // 13 is the key.
                        for (int i = 0; i < gridSource.RowCount; i++)
                        {
                            try
                            {
                                if (
                                    gridSource.Rows[i].Cells[12].Value.ToString()
                                    == Resources.StringPool.ReadString(2031)
                                )
                                {
                                    this.itemNames = gridSource.Rows[i].Cells[11].Value.ToString().Split(
                                        new char[] { '#' }
                                    );
                                    if (
                                        gridSource.Rows[i].Cells[14].Value.ToString() == Resources.StringPool.ReadString(1377)
                                        || gridSource.Rows[i].Cells[14].Value.ToString() == Resources.StringPool.ReadString(1867)
                                    )
                                    {
                                        sql =
                                            Resources.StringPool.ReadString(3022)
                                            + cashierName
                                            + Resources.StringPool.ReadString(3057)
                                            + this.itemNames[0].ToString().Replace(Resources.StringPool.ReadString(1765), "")
                                            + Resources.StringPool.ReadString(3279)
                                            + gridSource.Rows[i].Cells[13].Value.ToString()
                                            + Resources.StringPool.ReadString(1627);
                                    }
                                    else
                                    {
                                        sql =
                                            Resources.StringPool.ReadString(3022)
                                            + cashierName
                                            + Resources.StringPool.ReadString(3057)
                                            + this.itemNames[0].ToString().Replace(Resources.StringPool.ReadString(1765), "")
                                            + Resources.StringPool.ReadString(3137)
                                            + gridSource.Rows[i].Cells[13].Value.ToString()
                                            + Resources.StringPool.ReadString(1627);
                                    }
                                    dataAccess.ExecuteUpdateWithCount(sql);
                                }
                            }
                            catch { }
                        }
                        // The flag is set after the grid loop, so reaching this point is what
                        // makes the form close below.
                        Form1.bool_refresh = true;
                        if (changeText == Resources.StringPool.ReadString(1377))
                        {
                            this.ShowNotice(
                                Resources.StringPool.ReadString(3184),
                                "",
                                "",
                                "",
                                "",
                                Resources.StringPool.ReadString(2672),
                                Resources.StringPool.ReadString(2203),
                                250,
                                147,
                                false
                            );
                        }
                        else
                        {
                            this.ShowNotice(
                                Resources.StringPool.ReadString(3184),
                                Resources.StringPool.ReadString(3199) + changeText,
                                "",
                                "",
                                "",
                                Resources.StringPool.ReadString(2672),
                                Resources.StringPool.ReadString(2203),
                                450,
                                147,
                                false
                            );
                        }
                    }
                }
                catch { }
            }
            // Closes the connection opened at the start on the normal path, including after a
            // declined confirmation or a swallowed exception.
            dataAccess.CloseConnection();
            // The form closes only when Form1.bool_refresh is true, so a declined or failed save
            // leaves it open for another try. Because the flag is static, a value left true by
            // earlier code also closes the form.
            if (Form1.bool_refresh)
            {
                this.Close();
            }
        }
    }
}
