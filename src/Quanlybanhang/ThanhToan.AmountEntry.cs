/*
 * Payment-form handlers that work out the customer's change for two payment fields and create
 * numbered codes for each bill. Each payment box accepts only digits and Backspace. When the box
 * loses focus, its number gets thousands separators, and pressing Enter recalculates the change
 * and moves focus to a button. Each code generator reads the highest STT for the current month
 * from the cashier's own BangHoaDon table, adds one, and stores that number in a form field before
 * building the code string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class ThanhToan : Form
    {
        /// <summary>
        /// Closes the form without doing any calculation.
        /// </summary>
        private void HandleCancelClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Does the same as the cancel handler and closes the form.
        /// </summary>
        private void HandleExitClick(object sender, EventArgs e)
        {
            Close();
        }

        // Tính tiền khách trả
        private void CalculateChange()
        {
            // Any failure, such as text that is not a number, is swallowed silently. Because the
            // conversions come before any assignment, the controls then keep their old values.
            try
            {
                long Tonglai = 0;
                // Nếu nợ cũ ô thành tiền trống
                if ((textBoxPhone.Text != "") == false)
                {
                    // An empty paid box counts as zero paid, so the result is the whole total as a
                    // negative shortfall.
                    Tonglai = -Convert.ToInt64(TotalTextBox.Text.Replace((","), ""));
                }
                else
                {
                    // Commas are removed before conversion so text that has already been formatted
                    // can be parsed. For example, "500,000" paid minus "350,000" total gives
                    // 150000.
                    Tonglai = (Convert.ToInt64(textBoxPhone.Text.Replace((","), "")) - Convert.ToInt64(TotalTextBox.Text.Replace((","), "")));
                }
                // Gán giá trị
                textBoxCustomerCode.Text = Tonglai.ToString();
                // Runs the plain number through the string overload of FormatAmount before showing
                // it.
                textBoxCustomerCode.Text = FormatAmount(textBoxCustomerCode.Text);
                // A zero result leaves the text colour as it was, and any non-zero result turns it
                // red.
                if (Tonglai != 0)
                {
                    textBoxCustomerCode.ForeColor = Color.Red;
                }
                // Only a strictly positive result is change to give back. Zero falls through to
                // the shortfall label.
                if (Tonglai > 0)
                {
                    labelDate.Text = ("Tiền trả lại: ");
                    labelDate.ForeColor = Color.Black;
                }
                else
                {
                    labelDate.Text = ("Còn thiếu: ");
                    labelDate.ForeColor = Color.Red;
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Enter only recalculates once something has been typed. An empty box shows a notice and
        /// keeps focus where it is.
        /// </summary>
        private void HandlePaidKeyDown(object sender, KeyEventArgs e)
        {
            // Nếu nhấn phím Enter chuyển đến in bill
            if (e.KeyCode == Keys.Return)
            {
                if (textBoxPhone.Text == "")
                {
                    ShowNotice(("Nhập tiền khách trả đi chứ!"), "", "", "", "", "", ("Thông báo"), 250, 147, false);
                    return;
                }
                CalculateChange();
                btnPay.Focus(); // Chuyển Focus Chọn nút IN hóa đơn
            }
        }

        /// <summary>
        /// Lets only digits and Backspace (character code 8) through. Any other key is marked
        /// handled so it never reaches the box.
        /// </summary>
        private void HandlePaidKeyPress(object sender, KeyPressEventArgs e)
        {
            // Điều kiện nhập liệu
            if (!char.IsDigit(e.KeyChar))
            {
                // Nếu nhấn Backspace thì được sử dụng
                if (e.KeyChar != 8)
                {
                    e.Handled = true;
                }
            }
        }
        /// Phương thức giúp ngăn cache người dùng nhập số 0 vào đầu
        /// <param name="textBox"></param>
        private void FormatAmount(TextBox textBox)
        {
            // An empty box makes Text[0] throw. The empty catch block absorbs that, so "0" or
            // "000" ends up as an empty box.
            try
            {
                while (textBox.Text[0] == '0')
                {
                    textBox.Text = textBox.Text.Remove(0, 1);
                }

                // Short values of up to three digits need no separator and are left alone after
                // the zeros are stripped.
                if (textBox.Text.Length > 3)
                {


                    // The "0,0" pattern inserts group separators from the current culture, so
                    // "1234567" becomes "1,234,567" with comma grouping.
                    textBox.Text = string.Format(("{0:0,0}"), decimal.Parse(textBox.Text));

                    // Replacing Text moves the caret, so it is put back at the end so typing can
                    // continue.
                    textBox.SelectionStart = textBox.Text.Length;
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Formats the first payment box whenever it loses focus.
        /// </summary>
        private void HandlePaidLeave(object sender, EventArgs e)
        {
           FormatAmount(textBoxPhone);
        }

        private void HandleCashKeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Điều kiện nhập liệu
                if (!char.IsDigit(e.KeyChar))
                {
                    // Nếu nhấn Backspace thì được sử dụng
                    if (e.KeyChar != 8)
                    {
                        e.Handled = true;
                    }
                }
            }
            catch
            {

            }

        }

        // Tính tiền khách cuốn chiếu
        private void CalculateRefund()
        {
            // Works like CalculateChange, but for the second payment box and its own result box
            // and label.
            try
            {
                long Tonglai = 0;
                // Nếu nợ cũ ô thành tiền trống

                if ((textBoxAmountPaid.Text != "") == false)
                {
                    // With nothing entered in the paid box, the result is the subtotal minus the
                    // amount already paid.
                    Tonglai = Convert.ToInt64(SubtotalTextBox.Text.Replace((","), "")) - Convert.ToInt64(PaidTextBox.Text.Replace((","), ""));
                }
                else
                {
                    // For example, 200,000 entered minus 100,000 already paid plus 50,000 subtotal
                    // gives 150,000.
                    Tonglai = Convert.ToInt64(textBoxAmountPaid.Text.Replace((","), "")) - Convert.ToInt64(PaidTextBox.Text.Replace((","), "")) + Convert.ToInt64(SubtotalTextBox.Text.Replace((","), ""));
                }
                // Gán giá trị
                ChangeTextBox.Text = Tonglai.ToString();
                ChangeTextBox.Text = FormatAmount(ChangeTextBox.Text);
                if (Tonglai != 0)
                {
                    ChangeTextBox.ForeColor = Color.Red;
                }
                if (Tonglai > 0)
                {
                    labelAddress.Text = ("Tiền trả lại: ");
                    labelAddress.ForeColor = Color.Black;
                }
                else
                {
                    labelAddress.Text = ("Còn thiếu: ");
                    labelAddress.ForeColor = Color.Red;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Like HandlePaidKeyDown, but it recalculates with CalculateRefund and then moves focus to
        /// the print button.
        /// </summary>
        private void HandleCashKeyDown(object sender, KeyEventArgs e)
        {
            // Nếu nhấn phím Enter chuyển đến in bill
            if (e.KeyCode == Keys.Return)
            {
                if (textBoxAmountPaid.Text == "")
                {
                    ShowNotice(("Nhập tiền khách trả đi chứ!"), "", "", "", "", "", ("Thông báo"), 250, 147, false);
                    return;
                }
                CalculateRefund();
                btnPrint.Focus(); // Chuyển Focus Chọn nút IN hóa đơn
            }
        }

        private void HandleCashLeave(object sender, EventArgs e)
        {
            FormatAmount(textBoxAmountPaid);
        }

        /// <summary>
        /// Centres the form on the virtual screen, which spans all monitors. For example, a width
        /// of 3840 and a form 800 wide give x = 1920 - 400 = 1520.
        /// </summary>
        private void CenterFormOnScreen()
        {
            // CenterScreen
            StartPosition = FormStartPosition.CenterScreen;
            int f;
            int g;
            Rectangle s = SystemInformation.VirtualScreen;
            f = s.Width / 2 - Size.Width / 2;
            g = SystemInformation.VirtualScreen.Height / 2 - Size.Height / 2;
            Location = new Point(f, g);
        }

        private string GenerateInvoiceCode()
        {
            // The prefix depends on isCopy. The year, the number and the other parts of the code
            // are the same either way.
            string ctk = ("^TK^P^");
            if (isCopy)
            {
                ctk = ("^TK^KV^");
            }
            // The field is reset first, so if the query fails it stays at 1 and matches the "1"
            // suffix.
            invoiceSeqThree = 1;
            // tạo
            string pth = "";
            string ctg = string.Format(("{0:yyyy}"), System.DateTime.Now);
            try
            {
                // strftime compares only the month, so rows from the same month of any year are
                // counted. The table name is built by appending cashierName.
                resultTable = dataAccess.QueryTable(("Select  MAX(STT) from BangHoaDon" + this.cashierName + "  where  strftime('%m',ThoiGian)=strftime('%m','" + string.Format("{0:yyyy-MM-dd}", System.DateTime.Now) + "' ) "));
                // MAX returns one row even when nothing matches, and then its value is empty.
                // Converting an empty value throws, so the catch block supplies "1".
                if (resultTable.Rows.Count > 0)
                {
                    invoiceSeqThree = Convert.ToInt32(resultTable.Rows[0][0].ToString()) + 1;
                    // Removing "20" shortens the year, so 2024 becomes "24". With a maximum STT of
                    // 41 the code is "24^TK^P^42".
                    pth = ctg.Replace((("20")), ("")) + ctk + invoiceSeqThree.ToString();
                }
                else
                {
                    pth = ctg.Replace((("20")), ("")) + ctk + ("1");
                }
            }
            catch
            {
                pth = ctg.Replace((("20")), ("")) + ctk + ("1");
            }
            return pth;
        }

        private string GenerateReceiptCode()
        {
            string cph = ("HC/");
            if (isCopy)
            {
                cph = ("HC/KV/");
            }
            // Follows the same steps as GenerateInvoiceCode, but uses the "HC/" prefixes and
            // stores the number in invoiceSeqTwo.
            invoiceSeqTwo = 1;
            // tạo
            string pth = "";
            string ctg = string.Format(("{0:yyyy}"), System.DateTime.Now);
            try
            {
                string sql = "";
                sql = ("Select  MAX(STT) from BangHoaDon" + this.cashierName + "  where  strftime('%m',ThoiGian)=strftime('%m','" + string.Format("{0:yyyy-MM-dd}", System.DateTime.Now)) + "')";

                this.resultTable = this.dataAccess.QueryTable(sql);
                if (resultTable.Rows.Count > 0)
                {
                    invoiceSeqTwo = Convert.ToInt32(resultTable.Rows[0][0].ToString()) + 1;
                    pth = ctg.Replace((("20")), ("")) + cph + invoiceSeqTwo.ToString();
                }
                else
                {
                    pth = ctg.Replace((("20")), ("")) + cph + ("1");
                }
            }
            catch
            {
                pth = ctg.Replace((("20")), ("")) + cph + ("1");
            }
            return pth;
        }

        private string GenerateOrderCode()
        {
            string chd = ("^HD^P^");
            if (isCopy)
            {
                chd = ("^HD^KV^");
            }
            // The same steps again with the "^HD^" prefixes. Here the next number is stored in
            // currentPage.
            currentPage = 1;
            // tạo
            string pth = "";
            string ctg = string.Format(("{0:yyyy}"), System.DateTime.Now);
            try
            {
                resultTable = dataAccess.QueryTable(("Select  MAX(STT) from BangHoaDon" + this.cashierName + "  where  strftime('%m',ThoiGian)=strftime('%m','" + string.Format("{0:yyyy-MM-dd}", System.DateTime.Now) + "' ) "));
                if (resultTable.Rows.Count > 0)
                {
                    currentPage = Convert.ToInt32(resultTable.Rows[0][0].ToString()) + 1;
                    pth = ctg.Replace((("20")), ("")) + chd + currentPage.ToString();
                }
                else
                {
                    pth = ctg.Replace((("20")), ("")) + chd + ("1");
                }
            }
            catch
            {
                pth = ctg.Replace((("20")), ("")) + chd + ("1");
            }
            return pth;
        }
    }
}
