/*
 * Validates the current sale, checks each cart line against stock, writes the invoice into
 * BangHoaDon, subtracts sold quantities from HangHoa and offers to open the print form.
 * CheckoutAndPrintInvoice runs in a fixed order: an optional payment dialog, form checks, an
 * optional customer selection, a stock check for each row, one or two invoice inserts, the stock
 * updates, a list refresh and a print prompt. It exchanges data with the modal dialogs through
 * shared fields such as str_TienThanhToan_BanHang and sta_str_MaKH_BanHang, which are read back
 * after each dialog closes. No row is inserted until every cart line passes the stock loop, and
 * each early return inside the try closes the connection first.
 */
using System;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Management;
using System.Security.Cryptography;
using Excel = Microsoft.Office.Interop.Excel;
using System.Resources;
using System.Drawing.Imaging;

namespace Quanlybanhang
{
    public partial class Form1: Form
    {
        /// <summary>
        /// Produces one of four invoice shapes, chosen by flags and the payment result. It returns
        /// early on any declined prompt or failed check, and those returns leave the cart as it is.
        /// </summary>
        private void CheckoutAndPrintInvoice()
        {
            // Sets the shared payment field to pool string 1377 before any dialog opens, so the
            // later unpaid branch can tell whether the field still holds that starting value.
            str_TienThanhToan_BanHang = Resources.StringPool.ReadString(1377);
            // The payment dialog is shown only when bool_ManHinhThanhToan_BanHang is set, and the
            // same flag selects which group of branches builds the invoice below.
            if (bool_ManHinhThanhToan_BanHang)
            {
                // The dialog gets the description text and false; it is modal, so the check below
                // runs only after it closes.
                ThanhToanBanHang paymentForm = new ThanhToanBanHang(DescriptionTextBox.Text, false);
                paymentForm.ShowDialog();
                // The field is read after the dialog returns; when it holds pool string 81314,
                // checkout stops here, before a connection is opened or anything is written.
                if (str_TienThanhToan_BanHang == Resources.StringPool.ReadString(81314))
                {
                    return;
                }
            }
            // An address containing pool string 1627 is rejected, and focus goes back to the
            // address box so it can be corrected.
            if (AddressTextBox.Text.Contains(Resources.StringPool.ReadString(1627)))
            {
                ShowMessageDialog(Resources.StringPool.ReadString(5140), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                AddressTextBox.Focus();
                return;
            }
            // An empty cart cannot be checked out; this also guarantees that the row text built
            // below has at least one row before its tail is trimmed.
            if (CartGrid.Rows.Count == 0)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(81319), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                textSearchCategory.Focus();
                return;
            }
            // Cleared so that the value checked after the customer dialog, and before
            // ReloadAllLists, can only come from this checkout.
            sta_str_MaKH_BanHang = "";
            // When the working date has been edited, the user must confirm the date shown in
            // lblWorkDate; the invoice dates are then taken from workDatePicker instead of the
            // clock.
            if (bool_ChinhSuaNgayLamViec)
            {
                if (!ShowMessageDialog(Resources.StringPool.ReadString(81348), lblWorkDate.Text, Resources.StringPool.ReadString(81427), "", "", Resources.StringPool.ReadString(81482), Resources.StringPool.ReadString(67901), 450, 200, true))
                {
                    return;
                }
            }
            // An empty ProductNameTextBox leads to a confirmation prompt and then the customer
            // form, provided bool_ManHinh_BanHang_KhachHang_Them allows it.
            if (ProductNameTextBox.Text == "")
            {
                if (!ShowMessageDialog(Resources.StringPool.ReadString(81489), Resources.StringPool.ReadString(81532), "", "", "", Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 450, 200, true))
                {
                    return;
                }
                sta_str_MaKH_BanHang = "";
                // When that flag is off, checkout stops with a message, because no code can be
                // obtained for ProductNameTextBox.
                if (!bool_ManHinh_BanHang_KhachHang_Them)
                {
                    ShowMessageDialog(Resources.StringPool.ReadString(81609), Resources.StringPool.ReadString(81686), "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                    return;
                }
                // The customer form receives three text boxes from this form; its result is read
                // back from the shared static field once it closes.
                KhachHang_Auto customerForm = new KhachHang_Auto(ProductCodeTextBox.Text, UnitTextBox.Text, DiscountTextBox.Text);
                customerForm.ShowDialog();
                // A value that is still empty means the dialog closed without a selection, so
                // checkout stops with a message.
                if (sta_str_MaKH_BanHang == "")
                {
                    ShowMessageDialog(Resources.StringPool.ReadString(72527), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                    return;
                }
                // The selected code goes into ProductNameTextBox, and every main insert below
                // stores it in the seventh column.
                ProductNameTextBox.Text = sta_str_MaKH_BanHang;
            }
            // From here on, each early return calls CloseConnection first; the final close and
            // ResetSaleForm run after normal completion or after an exception caught at the end.
            dataAccess.OpenConnection();
            // ReloadAllLists runs only when a code was picked in the customer dialog during this
            // checkout.
            if (sta_str_MaKH_BanHang != "")
            {
                ReloadAllLists();
            }
            try
            {
                // These scratch fields are shared by both loops and by the inserts; itemName
                // collects the text of every cart row.
                itemName = "";
                formattedAmount = "";
                storedValue = 0;
                enteredValue = 0;
                rowIndex = 0;
                // First pass: every cart row is checked against HangHoa before anything is
                // written, so a rejected row leaves the database unchanged.
                while (rowIndex < CartGrid.RowCount)
                {
                    // Cell 0 holds the product code; its stored GiaMua and SoLuong are fetched
                    // with a parameterised query.
                    resultTable = dataAccess.QueryTable("SELECT GiaMua, SoLuong FROM HangHoa WHERE Ma = ?", CartGrid.Rows[rowIndex].Cells[0].Value.ToString());
                    if (resultTable.Rows.Count > 0)
                    {
                        // The row text stores this database GiaMua value, formatted by
                        // FormatAmount, in place of grid cell 4.
                        formattedAmount = FormatAmount(resultTable.Rows[0][0].ToString());
                        storedValue = Convert.ToDouble(resultTable.Rows[0][1].ToString());
                        // The requested quantity is cell 2 with pool string 1765 removed, plus
                        // cell 6 when it parses. An empty or null cell 6 throws and the error is
                        // ignored, so only cell 2 counts.
                        enteredValue = Convert.ToDouble(CartGrid.Rows[rowIndex].Cells[2].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                        try
                        {
                            enteredValue = enteredValue + Convert.ToDouble(CartGrid.Rows[rowIndex].Cells[6].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                        }
                        catch { }
                        // With bool_KiemTraSoLuongTrongKho set, a shortage only asks for
                        // confirmation; otherwise the else branch below blocks it.
                        // bool_KhuyenMai_BanHang only picks the label string, 82019 or 82093, in
                        // either case.
                        if (bool_KiemTraSoLuongTrongKho)
                        {
                            // Example: cell 2 "3", cell 6 "2" and SoLuong 4 give 5 > 4, so the
                            // prompt appears. A total of 3 + 1 = 4 passes, because equal
                            // quantities are allowed.
                            if (enteredValue > storedValue)
                            {
                                if (!bool_KhuyenMai_BanHang)
                                {
                                    // Declining closes the connection and returns; accepting falls
                                    // through, and the sale goes ahead with more than the stored
                                    // quantity.
                                    if (!ShowMessageDialog(Resources.StringPool.ReadString(81869), Resources.StringPool.ReadString(81986) + CartGrid.Rows[rowIndex].Cells[0].Value.ToString(), Resources.StringPool.ReadString(82019) + enteredValue.ToString(), Resources.StringPool.ReadString(82052) + storedValue.ToString(), "", Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 500, 250, true))
                                    {
                                        dataAccess.CloseConnection();
                                        return;
                                    }
                                }
                                else if (!ShowMessageDialog(Resources.StringPool.ReadString(81869), Resources.StringPool.ReadString(81986) + CartGrid.Rows[rowIndex].Cells[0].Value.ToString(), Resources.StringPool.ReadString(82093) + enteredValue.ToString(), Resources.StringPool.ReadString(82052) + storedValue.ToString(), "", Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 500, 250, true))
                                {
                                    dataAccess.CloseConnection();
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Without the stock-check flag, any shortage ends checkout after a
                            // message, and the connection is closed before the message is shown.
                            if (enteredValue > storedValue)
                            {
                                if (!bool_KhuyenMai_BanHang)
                                {
                                    dataAccess.CloseConnection();
                                    ShowMessageDialog(Resources.StringPool.ReadString(82154), Resources.StringPool.ReadString(81986) + CartGrid.Rows[rowIndex].Cells[0].Value.ToString(), Resources.StringPool.ReadString(82019) + enteredValue.ToString(), Resources.StringPool.ReadString(82052) + storedValue.ToString(), "", Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 400, 220, false);
                                    return;
                                }
                                // Same outcome as the branch above with the other label:
                                // connection closed, message shown, nothing written.
                                dataAccess.CloseConnection();
                                ShowMessageDialog(Resources.StringPool.ReadString(82154), Resources.StringPool.ReadString(81986) + CartGrid.Rows[rowIndex].Cells[0].Value.ToString(), Resources.StringPool.ReadString(82093) + enteredValue.ToString(), Resources.StringPool.ReadString(82052) + storedValue.ToString(), "", Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 400, 220, false);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // A code not found in HangHoa stops checkout, and the message includes
                        // that code.
                        ShowMessageDialog(Resources.StringPool.ReadString(82225), Resources.StringPool.ReadString(82272) + CartGrid.Rows[rowIndex].Cells[0].Value.ToString(), "", "", "", "", Resources.StringPool.ReadString(2203), 370, 147, false);
                        dataAccess.CloseConnection();
                        return;
                    }

                    // Each row adds cells 0, 1, 2 and 3, the formatted GiaMua and cell 5, each
                    // followed by pool string 1856. The row starts with cell 6 when it has text,
                    // or with pool string 82301 when it is empty.
                    try
                    {
                        if (CartGrid.Rows[rowIndex].Cells[6].Value.ToString() == "")
                        {
                            itemName = itemName + Resources.StringPool.ReadString(82301) + CartGrid.Rows[rowIndex].Cells[0].Value.ToString() + Resources.StringPool.ReadString(1856) + CartGrid.Rows[rowIndex].Cells[1].Value.ToString() + Resources.StringPool.ReadString(1856) + CartGrid.Rows[rowIndex].Cells[2].Value.ToString() + Resources.StringPool.ReadString(1856) + CartGrid.Rows[rowIndex].Cells[3].Value.ToString() + Resources.StringPool.ReadString(1856) + formattedAmount + Resources.StringPool.ReadString(1856) + CartGrid.Rows[rowIndex].Cells[5].Value.ToString() + Resources.StringPool.ReadString(1856);
                        }
                        else
                        {
                            itemName = itemName + CartGrid.Rows[rowIndex].Cells[6].Value.ToString() + Resources.StringPool.ReadString(1856) + CartGrid.Rows[rowIndex].Cells[0].Value.ToString() + Resources.StringPool.ReadString(1856) + CartGrid.Rows[rowIndex].Cells[1].Value.ToString() + Resources.StringPool.ReadString(1856) + CartGrid.Rows[rowIndex].Cells[2].Value.ToString() + Resources.StringPool.ReadString(1856) + CartGrid.Rows[rowIndex].Cells[3].Value.ToString() + Resources.StringPool.ReadString(1856) + formattedAmount + Resources.StringPool.ReadString(1856) + CartGrid.Rows[rowIndex].Cells[5].Value.ToString() + Resources.StringPool.ReadString(1856);
                        }
                    }
                    catch
                    {
                        // A null cell 6 makes ToString throw, and the row is then written with the
                        // same 82301 prefix as the empty case.
                        itemName = itemName + Resources.StringPool.ReadString(82301) + CartGrid.Rows[rowIndex].Cells[0].Value.ToString() + Resources.StringPool.ReadString(1856) + CartGrid.Rows[rowIndex].Cells[1].Value.ToString() + Resources.StringPool.ReadString(1856) + CartGrid.Rows[rowIndex].Cells[2].Value.ToString() + Resources.StringPool.ReadString(1856) + CartGrid.Rows[rowIndex].Cells[3].Value.ToString() + Resources.StringPool.ReadString(1856) + formattedAmount + Resources.StringPool.ReadString(1856) + CartGrid.Rows[rowIndex].Cells[5].Value.ToString() + Resources.StringPool.ReadString(1856);
                    }
                    rowIndex++;
                }
                // Drops the last five characters of the combined text; the empty-cart check above
                // guarantees at least one row was added.
                itemName = itemName.Remove(itemName.Length - 5);
                // This code is the invoice key: the first value of the main insert, the link
                // stored in the status '3' row and the argument to the print form.
                warrantyCode = GenerateOrderCode(false);
                // Date-only and date-time strings for the main invoice row.
                currentDate = DateTime.Now.ToString("yyyy-MM-dd");
                dateText = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // The one-second-later pair is used only by the status '3' row. For example,
                // 10:15:59 becomes 10:16:00, and 23:59:59 moves the date part to the next day.
                currentUserName = DateTime.Now.AddSeconds(1).ToString("yyyy-MM-dd");
                currentUserRole = DateTime.Now.AddSeconds(1).ToString("yyyy-MM-dd HH:mm:ss");
                if (bool_ChinhSuaNgayLamViec)
                {
                    // With an edited working date, str_NgayLamViec is passed through the picker,
                    // and all four strings use its Value, with the same one-second offset.
                    workDatePicker.Text = str_NgayLamViec;
                    currentDate = workDatePicker.Value.ToString("yyyy-MM-dd");
                    dateText = workDatePicker.Value.ToString("yyyy-MM-dd HH:mm:ss");
                    currentUserName = workDatePicker.Value.AddSeconds(1).ToString("yyyy-MM-dd");
                    currentUserRole = workDatePicker.Value.AddSeconds(1).ToString("yyyy-MM-dd HH:mm:ss");
                }
                // Every branch below assigns sqlQuery and sqlValues; the shared insert after them
                // writes the main invoice row.
                object[] sqlValues;
                // Without the payment screen, comboBox02 index 0 gives status '0', with the
                // description amount in both the second and sixth columns. Any other index gives
                // status '1', with a literal 0 in the sixth column.
                if (!bool_ManHinhThanhToan_BanHang)
                {
                    if (comboBox02.SelectedIndex == 0)
                    {
                        statusText = Resources.StringPool.ReadString(82314);
                        // The fourteenth column holds discount details only when CategoryComboBox
                        // has text and bool_ChietKhau_BanHang is set; otherwise it is an empty
                        // string.
                        if (CategoryComboBox.Text != "")
                        {
                            if (!bool_ChietKhau_BanHang)
                            {
                                sqlQuery = "INSERT INTO BangHoaDon VALUES(?,?,?,?,?,?,?,?,?,'',?,'0',?,'')";
                                // Column 12 is the status literal. Column 13 holds the address,
                                // then pool string 1964, then the same address passed through
                                // RemoveVietnameseDiacritics, so both forms are stored together.
                                sqlValues = new object[] { warrantyCode, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), currentDate, StaffCodeTextBox.Text, orderNumber, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), ProductNameTextBox.Text, dateText, itemName, AddressTextBox.Text, AddressTextBox.Text + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(AddressTextBox.Text) };
                            }
                            else
                            {
                                sqlQuery = "INSERT INTO BangHoaDon VALUES(?,?,?,?,?,?,?,?,?,'',?,'0',?,?)";
                                // The discount value is the selected discountTypeComboBox index,
                                // the category text with pool string 82494 removed, RemainTextBox
                                // and ReferenceTextBox, joined by pool string 2580.
                                sqlValues = new object[] { warrantyCode, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), currentDate, StaffCodeTextBox.Text, orderNumber, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), ProductNameTextBox.Text, dateText, itemName, AddressTextBox.Text, AddressTextBox.Text + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(AddressTextBox.Text), discountTypeComboBox.SelectedIndex.ToString() + Resources.StringPool.ReadString(2580) + CategoryComboBox.Text.Replace(Resources.StringPool.ReadString(82494), "") + Resources.StringPool.ReadString(2580) + RemainTextBox.Text + Resources.StringPool.ReadString(2580) + ReferenceTextBox.Text };
                            }
                        }
                        else
                        {
                            sqlQuery = "INSERT INTO BangHoaDon VALUES(?,?,?,?,?,?,?,?,?,'',?,'0',?,'')";
                            sqlValues = new object[] { warrantyCode, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), currentDate, StaffCodeTextBox.Text, orderNumber, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), ProductNameTextBox.Text, dateText, itemName, AddressTextBox.Text, AddressTextBox.Text + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(AddressTextBox.Text) };
                        }
                    }
                    else
                    {
                        statusText = Resources.StringPool.ReadString(82497);
                        if (CategoryComboBox.Text != "")
                        {
                            if (!bool_ChietKhau_BanHang)
                            {
                                // In the status '1' shape the sixth column is the literal 0 rather
                                // than the description amount, so sqlValues has ten elements
                                // instead of eleven.
                                sqlQuery = "INSERT INTO BangHoaDon VALUES(?,?,?,?,?,0,?,?,?,'',?,'1',?,'')";
                                sqlValues = new object[] { warrantyCode, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), currentDate, StaffCodeTextBox.Text, orderNumber, ProductNameTextBox.Text, dateText, itemName, AddressTextBox.Text, AddressTextBox.Text + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(AddressTextBox.Text) };
                            }
                            else
                            {
                                sqlQuery = "INSERT INTO BangHoaDon VALUES(?,?,?,?,?,0,?,?,?,'',?,'1',?,?)";
                                sqlValues = new object[] { warrantyCode, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), currentDate, StaffCodeTextBox.Text, orderNumber, ProductNameTextBox.Text, dateText, itemName, AddressTextBox.Text, AddressTextBox.Text + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(AddressTextBox.Text), discountTypeComboBox.SelectedIndex.ToString() + Resources.StringPool.ReadString(2580) + CategoryComboBox.Text.Replace(Resources.StringPool.ReadString(82494), "") + Resources.StringPool.ReadString(2580) + RemainTextBox.Text + Resources.StringPool.ReadString(2580) + ReferenceTextBox.Text };
                            }
                        }
                        else
                        {
                            sqlQuery = "INSERT INTO BangHoaDon VALUES(?,?,?,?,?,0,?,?,?,'',?,'1',?,'')";
                            sqlValues = new object[] { warrantyCode, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), currentDate, StaffCodeTextBox.Text, orderNumber, ProductNameTextBox.Text, dateText, itemName, AddressTextBox.Text, AddressTextBox.Text + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(AddressTextBox.Text) };
                        }
                    }
                }
                else
                {
                    // With the payment screen shown, a payment string equal to the description
                    // text takes the status '0' shape. The starting 1377 value takes the status
                    // '1' shape, and any other value splits the sale into two rows.
                    if (DescriptionTextBox.Text == str_TienThanhToan_BanHang)
                    {
                        statusText = Resources.StringPool.ReadString(82314);
                        if (CategoryComboBox.Text != "")
                        {
                            if (!bool_ChietKhau_BanHang)
                            {
                                sqlQuery = "INSERT INTO BangHoaDon VALUES(?,?,?,?,?,?,?,?,?,'',?,'0',?,'')";
                                sqlValues = new object[] { warrantyCode, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), currentDate, StaffCodeTextBox.Text, orderNumber, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), ProductNameTextBox.Text, dateText, itemName, AddressTextBox.Text, AddressTextBox.Text + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(AddressTextBox.Text) };
                            }
                            else
                            {
                                sqlQuery = "INSERT INTO BangHoaDon VALUES(?,?,?,?,?,?,?,?,?,'',?,'0',?,?)";
                                sqlValues = new object[] { warrantyCode, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), currentDate, StaffCodeTextBox.Text, orderNumber, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), ProductNameTextBox.Text, dateText, itemName, AddressTextBox.Text, AddressTextBox.Text + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(AddressTextBox.Text), discountTypeComboBox.SelectedIndex.ToString() + Resources.StringPool.ReadString(2580) + CategoryComboBox.Text.Replace(Resources.StringPool.ReadString(82494), "") + Resources.StringPool.ReadString(2580) + RemainTextBox.Text + Resources.StringPool.ReadString(2580) + ReferenceTextBox.Text };
                            }
                        }
                        else
                        {
                            sqlQuery = "INSERT INTO BangHoaDon VALUES(?,?,?,?,?,?,?,?,?,'',?,'0',?,'')";
                            sqlValues = new object[] { warrantyCode, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), currentDate, StaffCodeTextBox.Text, orderNumber, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), ProductNameTextBox.Text, dateText, itemName, AddressTextBox.Text, AddressTextBox.Text + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(AddressTextBox.Text) };
                        }
                    }
                    else
                    {
                        // A value equal to the one assigned before the dialog stores the invoice
                        // as status '1', with 0 in the sixth column.
                        if (str_TienThanhToan_BanHang == Resources.StringPool.ReadString(1377))
                        {
                            statusText = Resources.StringPool.ReadString(82497);
                            if (CategoryComboBox.Text != "")
                            {
                                if (!bool_ChietKhau_BanHang)
                                {
                                    sqlQuery = "INSERT INTO BangHoaDon VALUES(?,?,?,?,?,0,?,?,?,'',?,'1',?,'')";
                                    sqlValues = new object[] { warrantyCode, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), currentDate, StaffCodeTextBox.Text, orderNumber, ProductNameTextBox.Text, dateText, itemName, AddressTextBox.Text, AddressTextBox.Text + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(AddressTextBox.Text) };
                                }
                                else
                                {
                                    sqlQuery = "INSERT INTO BangHoaDon VALUES(?,?,?,?,?,0,?,?,?,'',?,'1',?,?)";
                                    sqlValues = new object[] { warrantyCode, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), currentDate, StaffCodeTextBox.Text, orderNumber, ProductNameTextBox.Text, dateText, itemName, AddressTextBox.Text, AddressTextBox.Text + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(AddressTextBox.Text), discountTypeComboBox.SelectedIndex.ToString() + Resources.StringPool.ReadString(2580) + CategoryComboBox.Text.Replace(Resources.StringPool.ReadString(82494), "") + Resources.StringPool.ReadString(2580) + RemainTextBox.Text + Resources.StringPool.ReadString(2580) + ReferenceTextBox.Text };
                                }
                            }
                            else
                            {
                                sqlQuery = "INSERT INTO BangHoaDon VALUES(?,?,?,?,?,0,?,?,?,'',?,'1',?,'')";
                                sqlValues = new object[] { warrantyCode, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), currentDate, StaffCodeTextBox.Text, orderNumber, ProductNameTextBox.Text, dateText, itemName, AddressTextBox.Text, AddressTextBox.Text + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(AddressTextBox.Text) };
                            }
                        }
                        else
                        {
                            // Any other amount first writes a status '3' row keyed by
                            // GenerateBillCode, then writes the main invoice as status '2'
                            // carrying that amount.
                            customerName = "";
                            try
                            {
                                // Looks up the name for StaffCodeTextBox in users; a failed query
                                // or a missing row leaves customerName empty.
                                resultTable = dataAccess.ExecuteQuery("SELECT name FROM users WHERE id = ?", StaffCodeTextBox.Text);
                                if (resultTable.Rows.Count > 0)
                                {
                                    customerName = resultTable.Rows[0][0].ToString();
                                }
                            }
                            catch { }
                            currentBranch = GenerateBillCode(false);
                            // Builds the tenth-column text of the status '2' row. It holds the
                            // invoice time, the amount with pool string 1768 removed, the staff
                            // code, the looked-up name and the new bill code, each followed by
                            // pool string 1856.
                            statusText = dateText + Resources.StringPool.ReadString(1856) + str_TienThanhToan_BanHang.Replace(Resources.StringPool.ReadString(1768), "") + Resources.StringPool.ReadString(1856) + StaffCodeTextBox.Text + Resources.StringPool.ReadString(1856) + customerName + Resources.StringPool.ReadString(1856) + currentBranch + Resources.StringPool.ReadString(1856);
                            sqlQuery = "INSERT INTO BangHoaDon VALUES(?,?,?,?,?,?,?,?,?,'','','3','','')";
                            // This row uses currentBranch as its key and the amount, with 1765
                            // removed, in columns 2 and 6. It has billNumber in column 5, the
                            // one-second-later strings in columns 3 and 8, and warrantyCode in
                            // column 9 as the link to the invoice.
                            sqlValues = new object[] { currentBranch, str_TienThanhToan_BanHang.Replace(Resources.StringPool.ReadString(1765), ""), currentUserName, StaffCodeTextBox.Text, billNumber, str_TienThanhToan_BanHang.Replace(Resources.StringPool.ReadString(1765), ""), ProductNameTextBox.Text, currentUserRole, warrantyCode };
                            // If this insert fails, nothing has been written and checkout stops.
                            // If it succeeds but the main insert below fails, this row remains,
                            // because nothing in this method removes it.
                            if (!dataAccess.ExecuteUpdateRepairOnly(sqlQuery, sqlValues))
                            {
                                dataAccess.CloseConnection();
                                ShowMessageDialog(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                                return;
                            }
                            // The status '2' row puts statusText in column 10 and the payment
                            // amount in column 6, while column 2 keeps the description amount.
                            if (CategoryComboBox.Text != "")
                            {
                                if (!bool_ChietKhau_BanHang)
                                {
                                    sqlQuery = "INSERT INTO BangHoaDon VALUES(?,?,?,?,?,?,?,?,?,?,?,'2',?,'')";
                                    sqlValues = new object[] { warrantyCode, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), currentDate, StaffCodeTextBox.Text, orderNumber, str_TienThanhToan_BanHang.Replace(Resources.StringPool.ReadString(1765), ""), ProductNameTextBox.Text, dateText, itemName, statusText, AddressTextBox.Text, AddressTextBox.Text + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(AddressTextBox.Text) };
                                }
                                else
                                {
                                    sqlQuery = "INSERT INTO BangHoaDon VALUES(?,?,?,?,?,?,?,?,?,?,?,'2',?,?)";
                                    sqlValues = new object[] { warrantyCode, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), currentDate, StaffCodeTextBox.Text, orderNumber, str_TienThanhToan_BanHang.Replace(Resources.StringPool.ReadString(1765), ""), ProductNameTextBox.Text, dateText, itemName, statusText, AddressTextBox.Text, AddressTextBox.Text + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(AddressTextBox.Text), discountTypeComboBox.SelectedIndex.ToString() + Resources.StringPool.ReadString(2580) + CategoryComboBox.Text.Replace(Resources.StringPool.ReadString(82494), "") + Resources.StringPool.ReadString(2580) + RemainTextBox.Text + Resources.StringPool.ReadString(2580) + ReferenceTextBox.Text };
                                }
                            }
                            else
                            {
                                sqlQuery = "INSERT INTO BangHoaDon VALUES(?,?,?,?,?,?,?,?,?,?,?,'2',?,'')";
                                sqlValues = new object[] { warrantyCode, DescriptionTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), currentDate, StaffCodeTextBox.Text, orderNumber, str_TienThanhToan_BanHang.Replace(Resources.StringPool.ReadString(1765), ""), ProductNameTextBox.Text, dateText, itemName, statusText, AddressTextBox.Text, AddressTextBox.Text + Resources.StringPool.ReadString(1964) + RemoveVietnameseDiacritics(AddressTextBox.Text) };
                            }
                            // statusText has already been copied into sqlValues, so it can now be
                            // replaced by the text for the final prompt.
                            statusText = Resources.StringPool.ReadString(82611);
                        }
                    }
                }
                // The main invoice insert for every branch. On failure stock is untouched, because
                // the decrement loop runs only after this succeeds.
                if (!dataAccess.ExecuteUpdateRepairOnly(sqlQuery, sqlValues))
                {
                    dataAccess.CloseConnection();
                    ShowMessageDialog(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                    return;
                }
                // Second pass: subtracts the same cell 2 plus cell 6 quantity for each row. When a
                // shortage was accepted above, SoLuong can drop below zero.
                rowIndex = 0;
                while (rowIndex < CartGrid.RowCount)
                {
                    enteredValue = Convert.ToDouble(CartGrid.Rows[rowIndex].Cells[2].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                    try
                    {
                        enteredValue = enteredValue + Convert.ToDouble(CartGrid.Rows[rowIndex].Cells[6].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                    }
                    catch { }
                    // The quantity is placed into the SQL text, while the product code is bound as
                    // a parameter; for example, 3 + 2 gives SoLuong - (5).
                    sqlQuery = "UPDATE HangHoa SET SoLuong = SoLuong - (" + enteredValue + ") WHERE Ma = ?";
                    dataAccess.ExecuteQuery(sqlQuery, CartGrid.Rows[rowIndex].Cells[0].Value.ToString());
                    rowIndex++;
                }
                // Runs after the stock updates and before the prompt, whether or not the user then
                // chooses to print.
                LoadSalesData();
                // statusText here is pool string 82314, 82497 or 82611, depending on the branch;
                // agreeing opens the print form for the invoice code.
                if (ShowMessageDialog(statusText, "", "", "", "", Resources.StringPool.ReadString(6652), Resources.StringPool.ReadString(2203), 400, 150, true))
                {
                    // The connection is closed before the modal print form opens, and
                    // CloseConnection is called again at the end afterward.
                    dataAccess.CloseConnection();
                    Print printForm = new Print(warrantyCode);
                    printForm.ShowDialog();
                    // Restores the printer-type combo to int_CauHinhInHoaDon_LoaiMayIn after the
                    // print form closes.
                    cb_CauHinhInHoaDon_LoaiMayIn.SelectedIndex = int_CauHinhInHoaDon_LoaiMayIn;
                }
            }
            catch { }
            // Reached after normal completion or after a swallowed exception; early returns inside
            // the try skip this line and the next, so the cart stays for correction.
            dataAccess.CloseConnection();
            // The sale form is cleared only on this path, never after a rejected check.
            ResetSaleForm();
        }
    }
}
