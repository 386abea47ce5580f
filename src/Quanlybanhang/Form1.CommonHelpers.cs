/*
 * Helpers for the sales form: deleting the checked products after a permission check and a
 * confirmation, formatting amounts, generating per-day sequential codes for sales, returns,
 * payment and receipt slips, a modal message helper, diacritic stripping, and handlers for debt
 * reports, printing, payment and keyboard or mouse focus. Most helpers share form fields such as
 * resultTable, the dataAccess connection and the counters billNumber, orderNumber and loginLevel.
 * ShowMessageDialog is the single path for user messages, and its result comes back through the
 * static Form1.bool_ok. The delete path opens one connection, records and deletes each checked
 * row, reloads the sales data, then closes the connection.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        //Xóa các hàng hóa đã chọn
        private void ProcessSelectedRows(object sender, System.EventArgs e)
        {
            // Without delete permission the user only sees a message, and nothing is read or
            // changed in the database.
            if (!bool_ManHinh_HangHoa_XoaHangHoa)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }

            bool anyChecked = false;
            // Column 0 holds the checkbox value. Column 1 holds the product code used as the key
            // in every query below.
            for (int i = productGrid.RowCount - 1; i >= 0; i--)
            {
                if ((bool)productGrid.Rows[i].Cells[0].Value)
                {
                    anyChecked = true;
                }
            }

            if (!anyChecked)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(69907), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                return;
            }

            // Continues only when the question dialog returns true, that is, when Form1.bool_ok
            // was set while it was open.
            if (ShowMessageDialog(Resources.StringPool.ReadString(69936), "", "", "", "", Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 450, 147, true))
            {
                deletePrompted = false;
                dataAccess.OpenConnection();
                // Walks the rows from last to first.
                for (int row = productGrid.RowCount - 1; row >= 0; row--)
                {
                    if ((bool)productGrid.Rows[row].Cells[0].Value)
                    {
                        try
                        {
                            // Looks up the product by its escaped code and reads only row 0. An
                            // empty result throws here, the empty catch takes it, and that row is
                            // skipped without a log or a delete.
                            resultTable = dataAccess.QueryTable(Resources.StringPool.ReadString(6427) + EscapeSql(productGrid.Rows[row].Cells[1].Value.ToString()) + Resources.StringPool.ReadString(1627));
                            string detail = resultTable.Rows[0][11].ToString();
                            // Joins columns 10, 1, 7, 8, 2, 3, 5, 9 and 4 of the product row with
                            // the same pooled separator. Columns 7, 8, 2, 3 and 5 go through
                            // FormatAmount first, so amounts get grouped only when longer than
                            // three characters.
                            this.itemName = resultTable.Rows[0][10].ToString() + Resources.StringPool.ReadString(5562) + resultTable.Rows[0][1].ToString() + Resources.StringPool.ReadString(5562) + FormatAmount(resultTable.Rows[0][7].ToString()) + Resources.StringPool.ReadString(5562) + FormatAmount(resultTable.Rows[0][8].ToString()) + Resources.StringPool.ReadString(5562) + FormatAmount(resultTable.Rows[0][2].ToString()) + Resources.StringPool.ReadString(5562) + FormatAmount(resultTable.Rows[0][3].ToString()) + Resources.StringPool.ReadString(5562) + FormatAmount(resultTable.Rows[0][5].ToString()) + Resources.StringPool.ReadString(5562) + resultTable.Rows[0][9].ToString() + Resources.StringPool.ReadString(5562) + resultTable.Rows[0][4].ToString();
                            // The status text is the product code, then the current user, then the
                            // current time formatted by a pooled pattern.
                            this.statusText = productGrid.Rows[row].Cells[1].Value.ToString() + static_str_user + string.Format(Resources.StringPool.ReadString(5569), System.DateTime.Now);
                            // Writes a record of the product before it is deleted. It holds the
                            // status text, the user, a timestamp, the code, itemName twice, detail
                            // twice, and the lowercase diacritic-free code. The return value of
                            // this write is not checked.
                            dataAccess.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(5624) + EscapeSql(statusText) + Resources.StringPool.ReadString(2858) + EscapeSql(static_str_user) + Resources.StringPool.ReadString(2858) + string.Format(Resources.StringPool.ReadString(2865), System.DateTime.Now) + Resources.StringPool.ReadString(2858) + EscapeSql(productGrid.Rows[row].Cells[1].Value.ToString()) + Resources.StringPool.ReadString(2858) + EscapeSql(this.itemName) + Resources.StringPool.ReadString(2858) + EscapeSql(this.itemName) + Resources.StringPool.ReadString(2858) + EscapeSql(detail) + Resources.StringPool.ReadString(2858) + EscapeSql(detail) + Resources.StringPool.ReadString(2858) + EscapeSql(RemoveVietnameseDiacritics(productGrid.Rows[row].Cells[1].Value.ToString()).ToLower()) + Resources.StringPool.ReadString(68277));
                            if (!deletePrompted)
                            {
                                if (!dataAccess.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(70021) + EscapeSql(productGrid.Rows[row].Cells[1].Value.ToString()) + Resources.StringPool.ReadString(1627)))
                                {
                                    dataAccess.CloseConnection();
                                    ShowMessageDialog(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                                    return;
                                }
                                deletePrompted = true;
                            }
                            else
                            {
                                // After one delete has succeeded, later deletes run without a
                                // result check.
                                dataAccess.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(70021) + EscapeSql(productGrid.Rows[row].Cells[1].Value.ToString()) + Resources.StringPool.ReadString(1627));
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // The reload runs while the batch connection is still open.
                LoadSalesData();
                dataAccess.CloseConnection();
            }
        }

        //Định dạng số tiền chỉ nhập số
        private void FormatCurrencyInput(System.Windows.Forms.TextBox textBox)
        {
            // Any exception, for example from empty text at Text[0] or from a failed
            // decimal.Parse, leaves the text as it was.
            try
            {
                // Strips leading zeros but keeps one digit: "007" becomes "7" and "0" stays "0".
                while (textBox.Text[0] == '0' && textBox.Text.Length > 1)
                {
                    textBox.Text = textBox.Text.Remove(0, 1);
                }

                // Text of three characters or fewer is left unformatted. Longer text is parsed and
                // reformatted with the pooled pattern.
                if (textBox.Text.Length > 3)
                {
                    textBox.Text = string.Format(Resources.StringPool.ReadString(1359), decimal.Parse(textBox.Text));
                    // Assigning Text moves the caret, so it is put back at the end and typing
                    // continues after the last digit.
                    textBox.SelectionStart = textBox.Text.Length;
                }
            }
            catch
            {
            }
        }

        //Định dạng số tiền
        private string FormatAmount(string value)
        {
            try
            {
                // Values of three characters or fewer come back unchanged. A longer value that
                // does not parse as a decimal is also returned unchanged through the empty catch.
                if (value.Length > 3)
                {
                    value = string.Format(Resources.StringPool.ReadString(1359), decimal.Parse(value));
                }
            }
            catch
            {
            }

            return value;
        }

        //Tạo SoHoaDon cho phiếu bán hàng và phiếu trả hàng
        private string GenerateBillCode(bool isReturn)
        {
            // For returns, the query gets the pooled filter and the code gets the return prefix.
            // Otherwise the filter stays empty and the sales prefix is used.
            string filter = "";
            string prefix = Resources.StringPool.ReadString(2476);
            if (isReturn)
            {
                prefix = Resources.StringPool.ReadString(2481);
                filter = Resources.StringPool.ReadString(3352);
            }

            // billNumber stays 1 when no row is found or the lookup fails.
            this.billNumber = 1;
            string result = "";
            // datePart selects the day's slips in the query, and shortDate with a pooled substring
            // removed starts the code. Both come from the clock unless the working date is being
            // edited.
            string datePart = string.Format(Resources.StringPool.ReadString(2407), System.DateTime.Now);
            string shortDate = System.DateTime.Now.ToShortDateString();
            if (bool_ChinhSuaNgayLamViec)
            {
                // Side effect: the picker's text is overwritten with str_NgayLamViec, and its
                // parsed value supplies the date.
                workDatePicker.Text = str_NgayLamViec;
                datePart = string.Format(Resources.StringPool.ReadString(2407), workDatePicker.Value);
                shortDate = workDatePicker.Value.ToShortDateString();
            }

            try
            {
                result = Resources.StringPool.ReadString(2257) + filter + Resources.StringPool.ReadString(2364) + datePart + Resources.StringPool.ReadString(2533);
                this.resultTable = dataAccess.QueryTable(result);
                if (this.resultTable.Rows.Count > 0)
                {
                    // The next number is the first cell of the first row plus one. For example, 41
                    // gives a code of shortDate without the removed substring, then the prefix,
                    // then "42".
                    this.billNumber = System.Convert.ToInt32(this.resultTable.Rows[0][0].ToString()) + 1;
                    result = shortDate.Replace(Resources.StringPool.ReadString(2473), "") + prefix + this.billNumber.ToString();
                }
                else
                {
                    // No row found: the code ends with the pooled starting suffix instead of a
                    // number.
                    result = shortDate.Replace(Resources.StringPool.ReadString(2473), "") + prefix + Resources.StringPool.ReadString(1867);
                }
            }
            catch
            {
                // Any failure, such as an empty or non-numeric first cell that Convert.ToInt32
                // rejects, falls back to the same starting suffix.
                result = shortDate.Replace(Resources.StringPool.ReadString(2473), "") + prefix + Resources.StringPool.ReadString(1867);
            }

            return result;
        }

        //Tạo SoHoaDon cho phiếu chi
        private string GenerateOrderCode(bool useAlternatePrefix)
        {
            // Same scheme as GenerateBillCode, with its own prefixes and query ending. It reuses
            // the bill query's start and the same alternate filter, and its counter goes into
            // orderNumber.
            string datePart = string.Format(Resources.StringPool.ReadString(2407), System.DateTime.Now);
            string shortDate = System.DateTime.Now.ToShortDateString();
            if (bool_ChinhSuaNgayLamViec)
            {
                workDatePicker.Text = str_NgayLamViec;
                datePart = string.Format(Resources.StringPool.ReadString(2407), workDatePicker.Value);
                shortDate = workDatePicker.Value.ToShortDateString();
            }

            string filter = "";
            string prefix = Resources.StringPool.ReadString(2570);
            if (useAlternatePrefix)
            {
                prefix = Resources.StringPool.ReadString(2575);
                filter = Resources.StringPool.ReadString(3352);
            }

            this.orderNumber = 1;
            string result = "";
            try
            {
                result = Resources.StringPool.ReadString(2257) + filter + Resources.StringPool.ReadString(2364) + datePart + Resources.StringPool.ReadString(70104);
                this.resultTable = dataAccess.QueryTable(result);
                if (this.resultTable.Rows.Count > 0)
                {
                    // orderNumber is the latest number found plus one, and it stays 1 on the empty
                    // and failure branches.
                    this.orderNumber = System.Convert.ToInt32(this.resultTable.Rows[0][0].ToString()) + 1;
                    result = shortDate.Replace(Resources.StringPool.ReadString(2473), "") + prefix + this.orderNumber.ToString();
                }
                else
                {
                    result = shortDate.Replace(Resources.StringPool.ReadString(2473), "") + prefix + Resources.StringPool.ReadString(1867);
                }
            }
            catch
            {
                result = shortDate.Replace(Resources.StringPool.ReadString(2473), "") + prefix + Resources.StringPool.ReadString(1867);
            }

            return result;
        }

        //Tạo SoHoaDon cho phiếu thu
        private string GenerateTicketCode(bool useAlternatePrefix)
        {
            // Same scheme again, with its own query start, prefixes and filter. The counter is
            // stored in loginLevel, which this method overwrites every time it runs.
            string datePart = string.Format(Resources.StringPool.ReadString(2407), System.DateTime.Now);
            string shortDate = System.DateTime.Now.ToShortDateString();
            if (bool_ChinhSuaNgayLamViec)
            {
                workDatePicker.Text = str_NgayLamViec;
                datePart = string.Format(Resources.StringPool.ReadString(2407), workDatePicker.Value);
                shortDate = workDatePicker.Value.ToShortDateString();
            }

            string filter = "";
            string prefix = Resources.StringPool.ReadString(70242);
            if (useAlternatePrefix)
            {
                prefix = Resources.StringPool.ReadString(70253);
                filter = Resources.StringPool.ReadString(70264);
            }

            this.loginLevel = 1;
            string result = "";
            try
            {
                result = Resources.StringPool.ReadString(70273) + filter + Resources.StringPool.ReadString(2364) + datePart + Resources.StringPool.ReadString(2533);
                this.resultTable = dataAccess.QueryTable(result);
                if (this.resultTable.Rows.Count > 0)
                {
                    // loginLevel is the latest number found plus one, and it stays 1 when no row
                    // is found or the lookup fails.
                    this.loginLevel = System.Convert.ToInt32(this.resultTable.Rows[0][0].ToString()) + 1;
                    result = shortDate.Replace(Resources.StringPool.ReadString(2473), "") + prefix + this.loginLevel.ToString();
                }
                else
                {
                    result = shortDate.Replace(Resources.StringPool.ReadString(2473), "") + prefix + Resources.StringPool.ReadString(1867);
                }
            }
            catch
            {
                result = shortDate.Replace(Resources.StringPool.ReadString(2473), "") + prefix + Resources.StringPool.ReadString(1867);
            }

            return result;
        }

        //Hàm nhắc nhở 
        private bool ShowMessageDialog(string message, string line2, string line3, string line4, string line5, string button1Text, string button2Text, int width, int height, bool isQuestion)
        {
            // bool_ok is cleared first, so a dialog closed without setting it yields false.
            Form1.bool_ok = false;
            ThongBao dialog = new ThongBao(message, line2, line3, line4, line5, button1Text, button2Text, width, height, isQuestion);
            // ShowDialog blocks until the ThongBao window closes. The result is whatever
            // Form1.bool_ok holds at that point.
            dialog.ShowDialog();
            return Form1.bool_ok;
        }

        //Bỏ tất cả dấu trong chuỗi
        private string RemoveVietnameseDiacritics(string text)
        {
            // The two pooled strings are used as parallel tables: a character at index i of the
            // first is replaced by the character at index i of the second. The loop state is kept
            // in fields, not locals.
            this.diacriticIndex = -1;
            char[] diacriticChars = Resources.StringPool.ReadString(4197).ToCharArray();
            // Each pass finds one table character still in the text and replaces every occurrence
            // of it. The loop ends when no character from the first table remains.
            while ((this.diacriticIndex = text.IndexOfAny(diacriticChars)) != -1)
            {
                this.replacementIndex = Resources.StringPool.ReadString(4197).IndexOf(text[this.diacriticIndex]);
                text = text.Replace(text[this.diacriticIndex], Resources.StringPool.ReadString(4467)[this.replacementIndex]);
            }

            return text;
        }

        //Hiển thị công nợ NCC
        private void OnCheckboxChecked(object sender, System.EventArgs e)
        {
            // Sets the select-all flag and the checked icon, then builds the report.
            itemsAllSelected = true;
            selectAllItemsIcon.Image = Resources.ImageResources.Checked_Checkbox_256;
            BuildReport3();
        }

        //Hiển thị công nợ khách hàng
        private void PrintReport_Click(object sender, System.EventArgs e)
        {
            itemsAllSelected = true;
            selectAllItemsIcon.Image = Resources.ImageResources.Checked_Checkbox_256;
            // Chooses the report builder by comparing str_quanlybanhang with pooled values. Any
            // other value rebuilds nothing, and the grid is printed as it already is.
            if (str_quanlybanhang == Resources.StringPool.ReadString(1377))
            {
                BuildReport3();
            }
            else if (str_quanlybanhang == Resources.StringPool.ReadString(1867) || str_quanlybanhang == Resources.StringPool.ReadString(1870))
            {
                RunReportQuery();
            }

            //In báo cáo
            int matchCount = 0;
            // Counts rows whose column 13 equals a pooled value. Rows whose cell is null throw and
            // are skipped by the catch. The field rowIndex serves as the loop variable.
            for (this.rowIndex = 0; this.rowIndex < SalesDetailGrid.RowCount; this.rowIndex++)
            {
                try
                {
                    if (SalesDetailGrid.Rows[this.rowIndex].Cells[13].Value.ToString() == Resources.StringPool.ReadString(2031))
                    {
                        matchCount++;
                    }
                }
                catch
                {
                }
            }

            // With no matching row, a message is shown and no print form opens.
            if (matchCount == 0)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(70380), "", "", "", "", "", Resources.StringPool.ReadString(2203), 200, 147, false);
                return;
            }

            // Equal from and to dates give a single-date label. Otherwise both dates are joined
            // with a pooled separator.
            if (this.fromDatePicker.Text == this.toDatePicker.Text)
            {
                Print printForm = new Print(3, this.fromDatePicker.Text, this.SalesDetailGrid, this.codeTextBox2.Text, this.balanceBox.Text, this.nameTextBox.Text, false, false, this.noteTextBox.Text);
                printForm.ShowDialog();
            }
            else
            {
                Print printForm = new Print(3, this.fromDatePicker.Text + Resources.StringPool.ReadString(70409) + this.toDatePicker.Text, this.SalesDetailGrid, this.codeTextBox2.Text, this.balanceBox.Text, this.nameTextBox.Text, false, false, this.noteTextBox.Text);
                printForm.ShowDialog();
            }
        }

        //Click chuột phải vào datagridview bán hàng
        private void SelectRowOnRightClick2(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            // A right click makes the clicked cell current and selects its row, so later actions
            // apply to that row. Header clicks carry index -1, so the lookup throws and the click
            // is ignored.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                try
                {
                    SalesDetailGrid.CurrentCell = SalesDetailGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    SalesDetailGrid.Rows[e.RowIndex].Selected = true;
                    SalesDetailGrid.Focus();
                }
                catch
                {
                }
            }
        }

        //Thanh toán công nợ khách hàng
        private void OpenPaymentDialog_Click(object sender, System.EventArgs e)
        {
            // Without permission to update debts, only a message is shown.
            if (!bool_ManHinh_BanHang_CapNhatCongNo)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }

            try
            {
                if (SalesDetailGrid.CurrentRow.Cells[18].Value.ToString() == "" || SalesDetailGrid.CurrentRow.Cells[18].Value.ToString() == Resources.StringPool.ReadString(1377))
                {
                    ShowMessageDialog(Resources.StringPool.ReadString(70416), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                    return;
                }

                // Columns 14 and 15 of the current row are passed to the payment dialog.
                ThanhToan paymentForm = new ThanhToan(SalesDetailGrid.CurrentRow.Cells[14].Value.ToString(), SalesDetailGrid.CurrentRow.Cells[15].Value.ToString());
                paymentForm.ShowDialog();
                // The report is rebuilt only if bool_refresh is true after the dialog closes. It
                // is then cleared so the next dialog starts from false.
                if (bool_refresh)
                {
                    BuildReport3();
                }

                bool_refresh = false;
            }
            catch
            {
                ShowMessageDialog(Resources.StringPool.ReadString(70380), "", "", "", "", "", Resources.StringPool.ReadString(2203), 200, 147, false);
            }
        }

        //Nhấn Enter để chuyển sang ô tiếp theo
        private void FocusOnEnterKey2(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter moves focus to the end-date picker. The key press itself is not marked as
            // handled.
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                try
                {
                    this.toDatePicker.Focus();
                }
                catch
                {
                }
            }
        }

        //Nhấn Enter để chuyển sang ô tiếp theo
        private void ConfirmOnEnterKey(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                try
                {
                    // Enter moves focus to the report view button.
                    this.salesReportViewButton.Focus();
                }
                catch
                {
                }
            }
        }
    }
}
