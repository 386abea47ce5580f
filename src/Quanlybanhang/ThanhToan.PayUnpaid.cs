/*
 * Records a payment for the current order and closes the form once the payment has been saved.
 * SubmitPayment reads the amounts typed on the form, opens the shared dataAccess connection, and
 * then takes one of two paths chosen by orderMode. When orderMode is 0 it inserts a type '3' row
 * that points at invoiceCode and updates that invoice. Otherwise it inserts a new type '4' invoice
 * carrying the ProductGrid items, a type '3' row pointing at it, and updates the marked rows of
 * gridSource. Each path that finishes its writes sets the static Form1.bool_refresh, which decides
 * at the end whether the form closes.
 */
using System;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class ThanhToan : Form
    {
        /// <summary>
        /// Button handler. textBoxCustomerCode must hold at least one character, because its first
        /// character is read without a length check. A leading '-' sends the submit through the
        /// confirmation branches below.
        /// </summary>
        private void SubmitPayment(object sender, EventArgs e)
        {
            // changeAmount starts as the ReadString(1377) text and keeps it unless the customer
            // code is positive. Later comparisons against the same text choose between the short
            // notice and the one that carries the change.
            string changeAmount = Resources.StringPool.ReadString(1377);
            // Only a code that starts with neither '-' nor '0' counts as change. It is copied to
            // changeAmount, and textBoxPhone is overwritten with the total so the amount written
            // below is the full total. For example, customer code "50000" gives changeAmount
            // "50000" and textBoxPhone = TotalTextBox.Text.
            if (textBoxCustomerCode.Text[0] != '-')
            {
                if (textBoxCustomerCode.Text[0] != '0')
                {
                    changeAmount = textBoxCustomerCode.Text;
                    textBoxPhone.Text = TotalTextBox.Text;
                }
            }
            string sql = "";
            string paymentMethodId = "";
            // The connection stays open across every query below. Each early return closes it
            // itself, because those returns skip the CloseConnection near the end.
            dataAccess.OpenConnection();
            try
            {
                // Looks up a single value keyed by the payment-method text. Any failure is
                // swallowed and paymentMethodId stays empty, so the payment note then carries an
                // empty field.
                resultTable = dataAccess.QueryTable("SELECT name FROM users WHERE id = ?", comboPaymentMethod.Text);
                if (resultTable.Rows.Count > 0)
                {
                    paymentMethodId = resultTable.Rows[0][0].ToString();
                }

            }
            catch
            {
            }
            // An empty textBoxPhone, or one still holding the ReadString(1377) text, stops the
            // submit with a notice and puts focus back on the box; nothing is written to the
            // database.
            if (textBoxPhone.Text == "" || textBoxPhone.Text == Resources.StringPool.ReadString(1377))
            {
                ShowNotice(Resources.StringPool.ReadString(2166), "", "", "", "", Resources.StringPool.ReadString(2672), Resources.StringPool.ReadString(2203), 250, 147, false);
                textBoxPhone.Focus();
            }
            else
            {
                // CalculateChange runs before labelChange.Text is read as a column value in the
                // inserts below.
                CalculateChange();
                string receiptCode = GenerateReceiptCode();
                long debtAmount = 0L;
                string timeStamp = string.Format(Resources.StringPool.ReadString(1724), System.DateTime.Now);
                string paymentNote = "";
                string paymentReceiptCode;
                string itemDetails;
                int itemIndex;
                int rowIndex;
                int rowPosition;
                // The note holds the timestamp, textBoxPhone with the ReadString(1768) text
                // removed, the payment method text, the looked-up value and the receipt code. Each
                // field is followed by the ReadString(1856) separator, so the note ends with a
                // separator.
                paymentNote = timeStamp + Resources.StringPool.ReadString(1856) + textBoxPhone.Text.Replace(Resources.StringPool.ReadString(1768), "") + Resources.StringPool.ReadString(1856) + comboPaymentMethod.Text + Resources.StringPool.ReadString(1856) + paymentMethodId + Resources.StringPool.ReadString(1856) + receiptCode + Resources.StringPool.ReadString(1856);
                // orderMode 0 pays against the existing invoiceCode. Any other value first creates
                // a new invoice for the grid items and then pays it.
                if (orderMode == 0)
                {
                    try
                    {
                        // A negative customer code holds the write until the user answers a yes/no
                        // confirmation.
                        if (textBoxCustomerCode.Text[0] == '-')
                        {
                            // debtAmount adds the negative code to the total, both with the
                            // ReadString(1765) text stripped. For example, total 500000 and code
                            // -200000 give 300000, which becomes DaTra on the invoice. A value
                            // that is not a plain integer throws FormatException, which the catch
                            // below shows with its message.
                            debtAmount = Convert.ToInt64(TotalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")) + Convert.ToInt64(textBoxCustomerCode.Text.Replace(Resources.StringPool.ReadString(1765), ""));
                            // ShowNotice with a final true returns the user's choice. Declining
                            // skips every write and leaves Form1.bool_refresh as it was.
                            if (ShowNotice(Resources.StringPool.ReadString(2679), "", "", "", "", Resources.StringPool.ReadString(2672), Resources.StringPool.ReadString(2203), 450, 147, true))
                            {
                                // This type '3' row binds nine values, the last being invoiceCode,
                                // which links the payment to the invoice. The literal values fill
                                // the remaining columns.
                                sql = "INSERT INTO BangHoaDon" + cashierName + " VALUES(?,?,?,?,?,?,?,?,?,'','','3','','')";
                                // This branch writes through ExecuteUpdateRepairOnly. A false
                                // result closes the connection, shows a notice and ends the
                                // handler before the invoice is updated.
                                if (!dataAccess.ExecuteUpdateRepairOnly(sql, receiptCode, textBoxPhone.Text.Replace(Resources.StringPool.ReadString(1765), ""), string.Format(Resources.StringPool.ReadString(2228), System.DateTime.Now), comboPaymentMethod.Text, invoiceSeqTwo, textBoxPhone.Text.Replace(Resources.StringPool.ReadString(1765), ""), labelChange.Text, string.Format(Resources.StringPool.ReadString(2865), System.DateTime.Now), invoiceCode))
                                {
                                    dataAccess.CloseConnection();
                                    ShowNotice(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                                    return;
                                }
                                // When orderType matches the ReadString(1867) text, the invoice is
                                // also set to Loai '2'. Otherwise only DaTra and ThanhToan change.
                                if (orderType == Resources.StringPool.ReadString(1867))
                                {
                                    sql = "UPDATE BangHoaDon" + cashierName + " SET DaTra = ?, ThanhToan = ?, Loai = '2' WHERE Ma = ?";
                                }
                                else
                                {
                                    sql = "UPDATE BangHoaDon" + cashierName + " SET DaTra = ?, ThanhToan = ? WHERE Ma = ?";
                                }
                                dataAccess.ExecuteUpdateWithCount(sql, debtAmount.ToString(), paymentNote, invoiceCode);
                                // The unchanged ReadString(1377) text means there is no change to
                                // report, so the short notice is shown. Otherwise the change
                                // amount is added as a second line.
                                if (changeAmount == Resources.StringPool.ReadString(1377))
                                {
                                    ShowNotice(Resources.StringPool.ReadString(3184), "", "", "", "", Resources.StringPool.ReadString(2672), Resources.StringPool.ReadString(2203), 250, 147, false);
                                }
                                else
                                {
                                    ShowNotice(Resources.StringPool.ReadString(3184), Resources.StringPool.ReadString(3199) + changeAmount, "", "", "", Resources.StringPool.ReadString(2672), Resources.StringPool.ReadString(2203), 450, 147, false);
                                }
                                // Setting the shared flag makes the form close at the end of the
                                // handler.
                                Form1.bool_refresh = true;
                            }
                        }
                        else
                        {
                            sql = "INSERT INTO BangHoaDon" + cashierName + " VALUES(?,?,?,?,?,?,?,?,?,'','','3','','')";
                            // This is the same type '3' insert, made without confirmation and
                            // written through ExecuteUpdateWithCount. A false result aborts in the
                            // same way.
                            if (!dataAccess.ExecuteUpdateWithCount(sql, receiptCode, textBoxPhone.Text.Replace(Resources.StringPool.ReadString(1765), ""), string.Format(Resources.StringPool.ReadString(2228), System.DateTime.Now), comboPaymentMethod.Text, invoiceSeqTwo, textBoxPhone.Text.Replace(Resources.StringPool.ReadString(1765), ""), labelChange.Text, string.Format(Resources.StringPool.ReadString(2865), System.DateTime.Now), invoiceCode))
                            {
                                dataAccess.CloseConnection();
                                ShowNotice(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                                return;
                            }
                            if (orderType == Resources.StringPool.ReadString(1867))
                            {
                                sql = "UPDATE BangHoaDon" + cashierName + " SET DaTra = ?, ThanhToan = ?, Loai = '2' WHERE Ma = ?";
                            }
                            else
                            {
                                sql = "UPDATE BangHoaDon" + cashierName + " SET DaTra = ?, ThanhToan = ? WHERE Ma = ?";
                            }
                            // With no debt, DaTra is set to the full total instead of debtAmount.
                            dataAccess.ExecuteUpdateWithCount(sql, TotalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), paymentNote, invoiceCode);
                            if (changeAmount == Resources.StringPool.ReadString(1377))
                            {
                                ShowNotice(Resources.StringPool.ReadString(3184), "", "", "", "", Resources.StringPool.ReadString(2672), Resources.StringPool.ReadString(2203), 250, 147, false);
                            }
                            else
                            {
                                ShowNotice(Resources.StringPool.ReadString(3184), Resources.StringPool.ReadString(3199) + changeAmount, "", "", "", Resources.StringPool.ReadString(2672), Resources.StringPool.ReadString(2203), 450, 147, false);
                            }
                            Form1.bool_refresh = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception in this mode lands here, including a bad number or a
                        // thrown database call. The handler then goes on to close the connection.
                        ShowNotice(Resources.StringPool.ReadString(2949), ex.Message, "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                    }
                }
                else
                {
                    try
                    {
                        // In this mode receiptCode becomes the code of the new invoice and
                        // paymentReceiptCode the code of its payment row. The code generated
                        // earlier is replaced.
                        receiptCode = GenerateInvoiceCode();
                        paymentReceiptCode = GenerateReceiptCode();
                        // The note is rebuilt so that it names the payment row's code rather than
                        // the invoice code.
                        paymentNote = timeStamp + Resources.StringPool.ReadString(1856) + textBoxPhone.Text.Replace(Resources.StringPool.ReadString(1768), "") + Resources.StringPool.ReadString(1856) + comboPaymentMethod.Text + Resources.StringPool.ReadString(1856) + paymentMethodId + Resources.StringPool.ReadString(1856) + paymentReceiptCode + Resources.StringPool.ReadString(1856);
                        itemDetails = "";
                        // itemDetails joins cells 0 to 4 of every ProductGrid row, each cell
                        // preceded by the ReadString(1856) separator, so the string starts with a
                        // separator. A null cell throws and drops to the catch below before
                        // anything is written.
                        for (itemIndex = 0; itemIndex < ProductGrid.RowCount; itemIndex++)
                        {
                            itemDetails = itemDetails + Resources.StringPool.ReadString(1856) + ProductGrid.Rows[itemIndex].Cells[0].Value.ToString() + Resources.StringPool.ReadString(1856) + ProductGrid.Rows[itemIndex].Cells[1].Value.ToString() + Resources.StringPool.ReadString(1856) + ProductGrid.Rows[itemIndex].Cells[2].Value.ToString() + Resources.StringPool.ReadString(1856) + ProductGrid.Rows[itemIndex].Cells[3].Value.ToString() + Resources.StringPool.ReadString(1856) + ProductGrid.Rows[itemIndex].Cells[4].Value.ToString();
                        }
                        // As in mode 0, a negative customer code asks for confirmation first. The
                        // amounts written below come from TotalTextBox, textBoxPhone and
                        // gridSource.
                        if (textBoxCustomerCode.Text[0] == '-')
                        {
                            debtAmount = Convert.ToInt64(TotalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), "")) + Convert.ToInt64(textBoxCustomerCode.Text.Replace(Resources.StringPool.ReadString(1765), ""));
                            if (ShowNotice(Resources.StringPool.ReadString(2679), "", "", "", "", Resources.StringPool.ReadString(2672), Resources.StringPool.ReadString(2203), 450, 147, true))
                            {
                                // The type '4' invoice row binds ten values: the new code, the
                                // total, two formatted timestamps, the method, invoiceSeqThree,
                                // the paid amount, the change, itemDetails and paymentNote.
                                sql = "INSERT INTO BangHoaDon" + cashierName + " VALUES(?,?,?,?,?,?,?,?,?,?,'','4','','')";
                                // A false result from this invoice insert closes the connection
                                // and returns before the payment row or the gridSource updates are
                                // written.
                                if (!dataAccess.ExecuteUpdateWithCount(sql, receiptCode, TotalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), string.Format(Resources.StringPool.ReadString(2228), System.DateTime.Now), comboPaymentMethod.Text, invoiceSeqThree, textBoxPhone.Text.Replace(Resources.StringPool.ReadString(1765), ""), labelChange.Text, string.Format(Resources.StringPool.ReadString(2865), System.DateTime.Now), itemDetails, paymentNote))
                                {
                                    dataAccess.CloseConnection();
                                    ShowNotice(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                                    return;
                                }
                                // The type '3' payment row is bound to invoiceSeqTwo and ends with
                                // receiptCode, so it refers to the invoice inserted just above.
                                sql = "INSERT INTO BangHoaDon" + cashierName + " VALUES(?,?,?,?,?,?,?,?,?,'','','3','','')";
                                dataAccess.ExecuteUpdateWithCount(sql, paymentReceiptCode, textBoxPhone.Text.Replace(Resources.StringPool.ReadString(1765), ""), string.Format(Resources.StringPool.ReadString(2228), System.DateTime.Now), comboPaymentMethod.Text, invoiceSeqTwo, textBoxPhone.Text.Replace(Resources.StringPool.ReadString(1765), ""), labelChange.Text, string.Format(Resources.StringPool.ReadString(2865), System.DateTime.Now), receiptCode);
                                // Walks gridSource and updates each row whose cell 12 equals the
                                // ReadString(2031) text. Each row has its own try, so a row that
                                // throws is skipped and the rest still update.
                                for (rowIndex = 0; rowIndex < gridSource.RowCount; rowIndex++)
                                {
                                    try
                                    {
                                        if (gridSource.Rows[rowIndex].Cells[12].Value.ToString() == Resources.StringPool.ReadString(2031))
                                        {
                                            // Cell 11 holds '#'-separated parts, stored in the
                                            // itemNames field. Only the first part, with the
                                            // ReadString(1765) text removed, is written as DaTra.
                                            // For example, "120000#x" gives "120000".
                                            itemNames = gridSource.Rows[rowIndex].Cells[11].Value.ToString().Split('#');
                                            // Cell 14 equal to the ReadString(1377) or
                                            // ReadString(1867) text also sets Loai '2' on the
                                            // invoice named by cell 13.
                                            if (gridSource.Rows[rowIndex].Cells[14].Value.ToString() == Resources.StringPool.ReadString(1377) || gridSource.Rows[rowIndex].Cells[14].Value.ToString() == Resources.StringPool.ReadString(1867))
                                            {
                                                sql = "UPDATE BangHoaDon" + cashierName + " SET DaTra = ?, Loai = '2' WHERE Ma = ?";
                                            }
                                            else
                                            {
                                                sql = "UPDATE BangHoaDon" + cashierName + " SET DaTra = ? WHERE Ma = ?";
                                            }
                                            dataAccess.ExecuteUpdateWithCount(sql, itemNames[0].ToString().Replace(Resources.StringPool.ReadString(1765), ""), gridSource.Rows[rowIndex].Cells[13].Value.ToString());
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                // Here the flag is set before the notice, while mode 0 sets it
                                // after.
                                Form1.bool_refresh = true;
                                if (changeAmount == Resources.StringPool.ReadString(1377))
                                {
                                    ShowNotice(Resources.StringPool.ReadString(3184), "", "", "", "", Resources.StringPool.ReadString(2672), Resources.StringPool.ReadString(2203), 250, 147, false);
                                }
                                else
                                {
                                    ShowNotice(Resources.StringPool.ReadString(3184), Resources.StringPool.ReadString(3199) + changeAmount, "", "", "", Resources.StringPool.ReadString(2672), Resources.StringPool.ReadString(2203), 450, 147, false);
                                }
                            }
                        }
                        else
                        {
                            sql = "INSERT INTO BangHoaDon" + cashierName + " VALUES(?,?,?,?,?,?,?,?,?,?,'','4','','')";
                            if (!dataAccess.ExecuteUpdateWithCount(sql, receiptCode, TotalTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), string.Format(Resources.StringPool.ReadString(2228), System.DateTime.Now), comboPaymentMethod.Text, invoiceSeqThree, textBoxPhone.Text.Replace(Resources.StringPool.ReadString(1765), ""), labelChange.Text, string.Format(Resources.StringPool.ReadString(2865), System.DateTime.Now), itemDetails, paymentNote))
                            {
                                dataAccess.CloseConnection();
                                ShowNotice(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                                return;
                            }
                            sql = "INSERT INTO BangHoaDon" + cashierName + " VALUES(?,?,?,?,?,?,?,?,?,'','','3','','')";
                            dataAccess.ExecuteUpdateWithCount(sql, paymentReceiptCode, textBoxPhone.Text.Replace(Resources.StringPool.ReadString(1765), ""), string.Format(Resources.StringPool.ReadString(2228), System.DateTime.Now), comboPaymentMethod.Text, invoiceSeqTwo, textBoxPhone.Text.Replace(Resources.StringPool.ReadString(1765), ""), labelChange.Text, string.Format(Resources.StringPool.ReadString(2865), System.DateTime.Now), receiptCode);
                            // This is the same marked-row update as in the confirmed branch, with
                            // the same per-row try.
                            for (rowPosition = 0; rowPosition < gridSource.RowCount; rowPosition++)
                            {
                                try
                                {
                                    if (gridSource.Rows[rowPosition].Cells[12].Value.ToString() == Resources.StringPool.ReadString(2031))
                                    {
                                        itemNames = gridSource.Rows[rowPosition].Cells[11].Value.ToString().Split('#');
                                        if (gridSource.Rows[rowPosition].Cells[14].Value.ToString() == Resources.StringPool.ReadString(1377) || gridSource.Rows[rowPosition].Cells[14].Value.ToString() == Resources.StringPool.ReadString(1867))
                                        {
                                            sql = "UPDATE BangHoaDon" + cashierName + " SET DaTra = ?, Loai = '2' WHERE Ma = ?";
                                        }
                                        else
                                        {
                                            sql = "UPDATE BangHoaDon" + cashierName + " SET DaTra = ? WHERE Ma = ?";
                                        }
                                        dataAccess.ExecuteUpdateWithCount(sql, itemNames[0].ToString().Replace(Resources.StringPool.ReadString(1765), ""), gridSource.Rows[rowPosition].Cells[13].Value.ToString());
                                    }
                                }
                                catch
                                {
                                }
                            }
                            Form1.bool_refresh = true;
                            if (changeAmount == Resources.StringPool.ReadString(1377))
                            {
                                ShowNotice(Resources.StringPool.ReadString(3184), "", "", "", "", Resources.StringPool.ReadString(2672), Resources.StringPool.ReadString(2203), 250, 147, false);
                            }
                            else
                            {
                                ShowNotice(Resources.StringPool.ReadString(3184), Resources.StringPool.ReadString(3199) + changeAmount, "", "", "", Resources.StringPool.ReadString(2672), Resources.StringPool.ReadString(2203), 450, 147, false);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ShowNotice(Resources.StringPool.ReadString(2949), ex.Message, "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                    }
                }
                // Reached after either mode finishes or its catch runs. The early returns closed
                // the connection themselves.
                dataAccess.CloseConnection();
                // Form1.bool_refresh is static and is not reset in this handler, so a value set
                // earlier also decides the close. After a declined confirmation or a caught
                // exception, the form stays open only if the flag was false.
                if (Form1.bool_refresh)
                {
                    Close();
                }
            }
        }
    }
}
