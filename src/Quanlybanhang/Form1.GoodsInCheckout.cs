/*
 * Completes a goods-receipt checkout on the main form. It checks the phone field, the receipt
 * grid, an optional work-date override and the StockTextBox code, then writes one or two rows to
 * BangHoaDon_NhapHang and adds each grid row's quantity to HangHoa. ProcessCheckout relies on
 * form-level fields (str_TienThanhToan_BanHang, sta_str_MaKH_NhapHang and several bool_ flags), so
 * the order of steps matters: a field is reset before a dialog opens and read after the dialog
 * closes. Which INSERT runs depends on bool_ManHinhThanhToan_NhapHang and then on either a combo
 * index or the value left in str_TienThanhToan_BanHang. The connection is opened once before the
 * writes and closed on every exit after that point.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using StringPool = Resources.StringPool;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        void ProcessCheckout()
        {
            // Reset before the payment dialog, so the comparisons after it see either this pooled
            // default or a value set during the dialog, never a value left over from an earlier
            // checkout. The "still equal to the default" test further down relies on this reset.
            str_TienThanhToan_BanHang = StringPool.ReadString(1377);
            // The payment dialog is only shown when this flag is set. Otherwise the payment kind
            // comes from comboBox05 further down.
            if (bool_ManHinhThanhToan_NhapHang)
            {
                //mở thanh toán
                ThanhToanBanHang paymentForm = new ThanhToanBanHang(BarcodeTextBox.Text, true);
                // ShowDialog blocks until the payment form closes, so str_TienThanhToan_BanHang is
                // read only after the user has finished with it.
                paymentForm.ShowDialog();
                // A match with pooled string 81314 means the checkout stops here with nothing
                // written and the connection never opened.
                if (str_TienThanhToan_BanHang == StringPool.ReadString(81314))
                {
                    //sự kiện đóng chứ ko phải save
                    return;
                }
            }
            // A phone entry containing pooled string 1627 blocks checkout. The user gets a message
            // and focus returns to the phone box so it can be corrected.
            if (PhoneTextBox.Text.Contains(StringPool.ReadString(1627)))
            {
                // The calls that end in false are the ones whose return value is ignored. The
                // calls that end in true are tested as confirmations.
                ShowMessageDialog(StringPool.ReadString(5140), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                PhoneTextBox.Focus();
                return;
            }
            // An empty receipt grid stops checkout. This check also guarantees that the item-list
            // loop below appends at least one entry before its tail is trimmed.
            if (ReceiptGrid.Rows.Count == 0)
            {
                ShowMessageDialog(StringPool.ReadString(81319), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
                textSearchKeyword.Focus();
                return;
            }
            //nếu ko có chọn khách hàng
            sta_str_MaKH_NhapHang = "";
            // When the work date has been changed, the user must confirm it (lblWorkDate text is
            // shown). Declining cancels the checkout before anything is written.
            if (bool_ChinhSuaNgayLamViec)
            {
                if (!ShowMessageDialog(StringPool.ReadString(81348), lblWorkDate.Text, StringPool.ReadString(81427), "", "", StringPool.ReadString(81482), StringPool.ReadString(67901), 450, 200, true))
                {
                    return;
                }
            }
            // An empty StockTextBox starts a prompt-and-pick sequence. The user confirms, the add
            // permission flag is checked, then KhachHang_Auto is opened. The checkout continues
            // only if a code was produced.
            if (StockTextBox.Text == "")
            {
                if (!ShowMessageDialog(StringPool.ReadString(81489), StringPool.ReadString(81532), "", "", "", StringPool.ReadString(67896), StringPool.ReadString(67901), 450, 200, true))
                {
                    return;
                }
                // Cleared again right before the dialog, so a non-empty value afterwards can only
                // come from this dialog run.
                sta_str_MaKH_NhapHang = "";
                // Without this permission the picker is never opened and the checkout ends with a
                // message.
                if (!bool_ManHinh_NhapHang_KhachHang_Them)
                {
                    ShowMessageDialog(StringPool.ReadString(81609), StringPool.ReadString(81686), "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                    return;
                }
                KhachHang_Auto customerForm = new KhachHang_Auto(SaleCodeTextBox.Text, QuantityTextBox.Text, ExpiryTextBox.Text, true);
                customerForm.ShowDialog();
                // Still empty after the picker closes means nothing was chosen, so the checkout
                // ends with a message.
                if (sta_str_MaKH_NhapHang == "")
                {
                    ShowMessageDialog(StringPool.ReadString(72527), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
                    return;
                }
                // Copies the picked code into StockTextBox, where every INSERT below reads it.
                StockTextBox.Text = sta_str_MaKH_NhapHang;
            }
            // From here on, each exit closes the connection, both the early returns on failed
            // writes and the shared end of the method.
            dataAccess.OpenConnection();
            // sta_str_MaKH_NhapHang is non-empty only when a code was picked in this run, so the
            // combo data is reloaded only in that case.
            if (sta_str_MaKH_NhapHang != "")
            {
                LoadComboData();
            }
            // Any exception inside this block jumps to the empty catch. Execution then continues
            // to the final close and form reset, with no message shown.
            try
            {
                // These shared fields are reset on each checkout, because the loops and INSERTs
                // below accumulate into them or read them.
                itemName = "";
                defaultItemValue = StringPool.ReadString(1377);
                storedValue = 0;
                enteredValue = 0;//thành tiền
                rowIndex = 0;
                // Builds itemName by appending one entry per grid row. Each entry is a prefix
                // followed by columns 0, 1, 2, 3 and 5, with defaultItemValue in place of column
                // 4, and every part is followed by pooled separator 1856.
                while (rowIndex < ReceiptGrid.RowCount)
                {
                    try
                    {
                        // Column 6 supplies the entry prefix when it has text. When it is empty,
                        // the fixed pooled prefix 82301 is used instead.
                        if (ReceiptGrid.Rows[rowIndex].Cells[6].Value.ToString() == "")
                        {
                            itemName += StringPool.ReadString(82301) + ReceiptGrid.Rows[rowIndex].Cells[0].Value.ToString() + StringPool.ReadString(1856) + ReceiptGrid.Rows[rowIndex].Cells[1].Value.ToString() + StringPool.ReadString(1856) + ReceiptGrid.Rows[rowIndex].Cells[2].Value.ToString() + StringPool.ReadString(1856) + ReceiptGrid.Rows[rowIndex].Cells[3].Value.ToString() + StringPool.ReadString(1856) + defaultItemValue + StringPool.ReadString(1856) + ReceiptGrid.Rows[rowIndex].Cells[5].Value.ToString() + StringPool.ReadString(1856);
                        }
                        else
                        {
                            // The whole right-hand side is built before += assigns it. So if a
                            // cell read throws partway through, nothing from this row has been
                            // appended yet and the catch can append a full entry.
                            itemName += ReceiptGrid.Rows[rowIndex].Cells[6].Value.ToString() + StringPool.ReadString(1856) + ReceiptGrid.Rows[rowIndex].Cells[0].Value.ToString() + StringPool.ReadString(1856) + ReceiptGrid.Rows[rowIndex].Cells[1].Value.ToString() + StringPool.ReadString(1856) + ReceiptGrid.Rows[rowIndex].Cells[2].Value.ToString() + StringPool.ReadString(1856) + ReceiptGrid.Rows[rowIndex].Cells[3].Value.ToString() + StringPool.ReadString(1856) + defaultItemValue + StringPool.ReadString(1856) + ReceiptGrid.Rows[rowIndex].Cells[5].Value.ToString() + StringPool.ReadString(1856);
                        }
                    }
                    catch
                    {
                        // Reached when reading column 6 throws, for example when its Value is
                        // null. The row gets the same entry as the empty-column-6 case. An
                        // exception thrown here goes to the outer catch.
                        itemName += StringPool.ReadString(82301) + ReceiptGrid.Rows[rowIndex].Cells[0].Value.ToString() + StringPool.ReadString(1856) + ReceiptGrid.Rows[rowIndex].Cells[1].Value.ToString() + StringPool.ReadString(1856) + ReceiptGrid.Rows[rowIndex].Cells[2].Value.ToString() + StringPool.ReadString(1856) + ReceiptGrid.Rows[rowIndex].Cells[3].Value.ToString() + StringPool.ReadString(1856) + defaultItemValue + StringPool.ReadString(1856) + ReceiptGrid.Rows[rowIndex].Cells[5].Value.ToString() + StringPool.ReadString(1856);
                    }
                    rowIndex++;
                }
                // Removes the last five characters from the joined text, which cuts the tail of
                // the last row's entry. The non-empty grid check above ensures there is at least
                // one entry to trim.
                itemName = itemName.Remove(itemName.Length - 5);
                //lấy dữ liệu lưu lịch sử
                warrantyCode = GenerateOrderCode(true);
                // Four time strings are built. currentDate is date only and dateText is a full
                // timestamp. currentUserName and currentUserRole are the same two formats taken
                // about one second later. For example, at 23:59:59 the later pair already carries
                // the next day's date.
                DateTime dt = DateTime.Now;
                currentDate = dt.ToString("yyyy-MM-dd");
                DateTime dt1 = DateTime.Now;
                dateText = dt1.ToString("yyyy-MM-dd HH:mm:ss");
                DateTime dt2 = DateTime.Now.AddSeconds(1);
                currentUserName = dt2.ToString("yyyy-MM-dd");
                DateTime dt3 = DateTime.Now.AddSeconds(1);
                currentUserRole = dt3.ToString("yyyy-MM-dd HH:mm:ss");
                //nếu có cập nhật ngày làm việc 
                if (bool_ChinhSuaNgayLamViec)
                {
                    // Setting the picker's Text makes it parse str_NgayLamViec. Its Value then
                    // replaces "now" in all four strings, keeping the same one-second offset for
                    // the second pair.
                    workDatePicker.Text = str_NgayLamViec;
                    DateTime dttt = workDatePicker.Value;
                    currentDate = dttt.ToString("yyyy-MM-dd");
                    DateTime dt1ttt = workDatePicker.Value;
                    dateText = dt1ttt.ToString("yyyy-MM-dd HH:mm:ss");
                    DateTime dt2ttt = workDatePicker.Value.AddSeconds(1);
                    currentUserName = dt2ttt.ToString("yyyy-MM-dd");
                    DateTime dt3ttt = workDatePicker.Value.AddSeconds(1);
                    currentUserRole = dt3ttt.ToString("yyyy-MM-dd HH:mm:ss");
                }
                // Every branch below assigns both sqlQuery and sqlValues, so the shared execute
                // step always has a statement to run.
                object[] sqlValues;
                // không lấy thông tin thanh toán ở màn hình thanh toán khi không phải nhập hàng
                if (!bool_ManHinhThanhToan_NhapHang)
                {
                    // With no payment screen, index 0 selects the row with status '0', where the
                    // sixth column repeats the cleaned BarcodeTextBox value. Any other index
                    // selects status '1', with a literal 0 in that column and one fewer parameter.
                    if (comboBox05.SelectedIndex == 0)
                    {
                        //tiền
                        statusText = StringPool.ReadString(82314);
                        // The longer INSERT, with the fourteenth column filled, is used only when
                        // SupplierComboBox has text and bool_ChietKhau_NhapHang is set. In every
                        // other case that column is written as an empty literal.
                        if (SupplierComboBox.Text != "")
                        {
                            if (!bool_ChietKhau_NhapHang)
                            {
                                // Eleven placeholders and eleven values. The values are the order
                                // code, the BarcodeTextBox text with pooled string 1765 removed,
                                // the date, cashier, orderNumber, the cleaned value again, the
                                // stock code, the timestamp, itemName, the phone text, and the
                                // phone text plus its RemoveVietnameseDiacritics form.
                                sqlQuery = "INSERT INTO BangHoaDon_NhapHang VALUES(?,?,?,?,?,?,?,?,?,'',?,'0',?,'')";
                                sqlValues = new object[] { warrantyCode, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), currentDate, CashierTextBox.Text, orderNumber, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), StockTextBox.Text, dateText, itemName, PhoneTextBox.Text, PhoneTextBox.Text + StringPool.ReadString(1964) + RemoveVietnameseDiacritics(PhoneTextBox.Text) };
                            }
                            else
                            {
                                sqlQuery = "INSERT INTO BangHoaDon_NhapHang VALUES(?,?,?,?,?,?,?,?,?,'',?,'0',?,?)";
                                // The twelfth value joins four parts with pooled separator 2580:
                                // the DiscountTypeComboBox index, the SupplierComboBox text with
                                // pooled string 82494 removed, ReturnReasonTextBox and
                                // WarrantyTextBox.
                                sqlValues = new object[] { warrantyCode, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), currentDate, CashierTextBox.Text, orderNumber, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), StockTextBox.Text, dateText, itemName, PhoneTextBox.Text, PhoneTextBox.Text + StringPool.ReadString(1964) + RemoveVietnameseDiacritics(PhoneTextBox.Text), DiscountTypeComboBox.SelectedIndex.ToString() + StringPool.ReadString(2580) + SupplierComboBox.Text.Replace(StringPool.ReadString(82494), "") + StringPool.ReadString(2580) + ReturnReasonTextBox.Text + StringPool.ReadString(2580) + WarrantyTextBox.Text };
                            }
                        }
                        else
                        {
                            sqlQuery = "INSERT INTO BangHoaDon_NhapHang VALUES(?,?,?,?,?,?,?,?,?,'',?,'0',?,'')";
                            sqlValues = new object[] { warrantyCode, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), currentDate, CashierTextBox.Text, orderNumber, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), StockTextBox.Text, dateText, itemName, PhoneTextBox.Text, PhoneTextBox.Text + StringPool.ReadString(1964) + RemoveVietnameseDiacritics(PhoneTextBox.Text) };
                        }
                    }
                    else
                    {//chuyển khoản
                        statusText = StringPool.ReadString(82497);
                        if (SupplierComboBox.Text != "")
                        {
                            if (!bool_ChietKhau_NhapHang)
                            {
                                // Ten placeholders here, because the literal 0 takes the sixth
                                // column. The value list drops the repeated cleaned BarcodeTextBox
                                // entry to match.
                                sqlQuery = "INSERT INTO BangHoaDon_NhapHang VALUES(?,?,?,?,?,0,?,?,?,'',?,'1',?,'')";
                                sqlValues = new object[] { warrantyCode, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), currentDate, CashierTextBox.Text, orderNumber, StockTextBox.Text, dateText, itemName, PhoneTextBox.Text, PhoneTextBox.Text + StringPool.ReadString(1964) + RemoveVietnameseDiacritics(PhoneTextBox.Text) };
                            }
                            else
                            {
                                sqlQuery = "INSERT INTO BangHoaDon_NhapHang VALUES(?,?,?,?,?,0,?,?,?,'',?,'1',?,?)";
                                sqlValues = new object[] { warrantyCode, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), currentDate, CashierTextBox.Text, orderNumber, StockTextBox.Text, dateText, itemName, PhoneTextBox.Text, PhoneTextBox.Text + StringPool.ReadString(1964) + RemoveVietnameseDiacritics(PhoneTextBox.Text), DiscountTypeComboBox.SelectedIndex.ToString() + StringPool.ReadString(2580) + SupplierComboBox.Text.Replace(StringPool.ReadString(82494), "") + StringPool.ReadString(2580) + ReturnReasonTextBox.Text + StringPool.ReadString(2580) + WarrantyTextBox.Text };
                            }
                        }
                        else
                        {
                            sqlQuery = "INSERT INTO BangHoaDon_NhapHang VALUES(?,?,?,?,?,0,?,?,?,'',?,'1',?,'')";
                            sqlValues = new object[] { warrantyCode, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), currentDate, CashierTextBox.Text, orderNumber, StockTextBox.Text, dateText, itemName, PhoneTextBox.Text, PhoneTextBox.Text + StringPool.ReadString(1964) + RemoveVietnameseDiacritics(PhoneTextBox.Text) };
                        }
                    }
                }
                else
                {

                    // With the payment screen, the branches are tested in order. First,
                    // BarcodeTextBox equal to the returned payment text gives a status '0' row.
                    // Next, a field still holding the pooled default from the start gives a status
                    // '1' row. Any other value falls to the last branch.
                    if (BarcodeTextBox.Text == str_TienThanhToan_BanHang)
                    {
                        //tiền
                        statusText = StringPool.ReadString(82314);
                        if (SupplierComboBox.Text != "")
                        {
                            if (!bool_ChietKhau_NhapHang)
                            {
                                sqlQuery = "INSERT INTO BangHoaDon_NhapHang VALUES(?,?,?,?,?,?,?,?,?,'',?,'0',?,'')";
                                sqlValues = new object[] { warrantyCode, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), currentDate, CashierTextBox.Text, orderNumber, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), StockTextBox.Text, dateText, itemName, PhoneTextBox.Text, PhoneTextBox.Text + StringPool.ReadString(1964) + RemoveVietnameseDiacritics(PhoneTextBox.Text) };
                            }
                            else
                            {
                                sqlQuery = "INSERT INTO BangHoaDon_NhapHang VALUES(?,?,?,?,?,?,?,?,?,'',?,'0',?,?)";
                                sqlValues = new object[] { warrantyCode, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), currentDate, CashierTextBox.Text, orderNumber, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), StockTextBox.Text, dateText, itemName, PhoneTextBox.Text, PhoneTextBox.Text + StringPool.ReadString(1964) + RemoveVietnameseDiacritics(PhoneTextBox.Text), DiscountTypeComboBox.SelectedIndex.ToString() + StringPool.ReadString(2580) + SupplierComboBox.Text.Replace(StringPool.ReadString(82494), "") + StringPool.ReadString(2580) + ReturnReasonTextBox.Text + StringPool.ReadString(2580) + WarrantyTextBox.Text };
                            }
                        }
                        else
                        {
                            sqlQuery = "INSERT INTO BangHoaDon_NhapHang VALUES(?,?,?,?,?,?,?,?,?,'',?,'0',?,'')";
                            sqlValues = new object[] { warrantyCode, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), currentDate, CashierTextBox.Text, orderNumber, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), StockTextBox.Text, dateText, itemName, PhoneTextBox.Text, PhoneTextBox.Text + StringPool.ReadString(1964) + RemoveVietnameseDiacritics(PhoneTextBox.Text) };
                        }
                    }
                    else if (str_TienThanhToan_BanHang == StringPool.ReadString(1377))
                    {
                        //chuyển khoản
                        statusText = StringPool.ReadString(82497);
                        if (SupplierComboBox.Text != "")
                        {
                            if (!bool_ChietKhau_NhapHang)
                            {
                                sqlQuery = "INSERT INTO BangHoaDon_NhapHang VALUES(?,?,?,?,?,0,?,?,?,'',?,'1',?,'')";
                                sqlValues = new object[] { warrantyCode, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), currentDate, CashierTextBox.Text, orderNumber, StockTextBox.Text, dateText, itemName, PhoneTextBox.Text, PhoneTextBox.Text + StringPool.ReadString(1964) + RemoveVietnameseDiacritics(PhoneTextBox.Text) };
                            }
                            else
                            {
                                sqlQuery = "INSERT INTO BangHoaDon_NhapHang VALUES(?,?,?,?,?,0,?,?,?,'',?,'1',?,?)";
                                sqlValues = new object[] { warrantyCode, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), currentDate, CashierTextBox.Text, orderNumber, StockTextBox.Text, dateText, itemName, PhoneTextBox.Text, PhoneTextBox.Text + StringPool.ReadString(1964) + RemoveVietnameseDiacritics(PhoneTextBox.Text), DiscountTypeComboBox.SelectedIndex.ToString() + StringPool.ReadString(2580) + SupplierComboBox.Text.Replace(StringPool.ReadString(82494), "") + StringPool.ReadString(2580) + ReturnReasonTextBox.Text + StringPool.ReadString(2580) + WarrantyTextBox.Text };
                            }
                        }
                        else
                        {
                            sqlQuery = "INSERT INTO BangHoaDon_NhapHang VALUES(?,?,?,?,?,0,?,?,?,'',?,'1',?,'')";
                            sqlValues = new object[] { warrantyCode, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), currentDate, CashierTextBox.Text, orderNumber, StockTextBox.Text, dateText, itemName, PhoneTextBox.Text, PhoneTextBox.Text + StringPool.ReadString(1964) + RemoveVietnameseDiacritics(PhoneTextBox.Text) };
                        }

                    }
                    else
                    {
                        //tiền khách nợ
                        cashierCode = "";
                        try
                        {
                            // Looks up the name for the id in CashierTextBox. A failed query or no
                            // matching row leaves cashierCode empty, and the checkout carries on.
                            resultTable = dataAccess.QueryTable("SELECT name FROM users WHERE id = ?", CashierTextBox.Text);
                            if (resultTable.Rows.Count > 0)
                            {
                                cashierCode = resultTable.Rows[0][0].ToString();
                            }
                        }
                        catch
                        {
                        }
                        // The status '3' row gets a separate code from GenerateBillCode. It stores
                        // warrantyCode in its ninth column, which ties it to the main row that
                        // uses warrantyCode as its own first value.
                        currentBranch = GenerateBillCode(true);
                        // Detail text made of the timestamp, the paid text with pooled string 1768
                        // removed, the cashier id, the cashier name and the bill code, each
                        // followed by separator 1856. It goes into the tenth column of the status
                        // '2' row.
                        statusText = dateText + StringPool.ReadString(1856) + str_TienThanhToan_BanHang.Replace(StringPool.ReadString(1768), "") + StringPool.ReadString(1856) + CashierTextBox.Text + StringPool.ReadString(1856) + cashierCode + StringPool.ReadString(1856) + currentBranch + StringPool.ReadString(1856);
                        sqlQuery = "INSERT INTO BangHoaDon_NhapHang VALUES(?,?,?,?,?,?,?,?,?,'','','3','','')";
                        // Nine values for nine placeholders. They include the one-second-later
                        // date and timestamp, so this row's times sit about a second after the
                        // main row's, even though it is inserted first.
                        sqlValues = new object[] { currentBranch, str_TienThanhToan_BanHang.Replace(StringPool.ReadString(1765), ""), currentUserName, CashierTextBox.Text, billNumber, str_TienThanhToan_BanHang.Replace(StringPool.ReadString(1765), ""), StockTextBox.Text, currentUserRole, warrantyCode };
                        // This row is written straight away through a different data-access call.
                        // If it fails, the connection is closed, a message is shown and the
                        // checkout stops before the main row.
                        if (!dataAccess.ExecuteUpdateRepairOnly(sqlQuery, sqlValues))
                        {
                            dataAccess.CloseConnection();
                            ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                            return;
                        }
                        if (SupplierComboBox.Text != "")
                        {
                            if (!bool_ChietKhau_NhapHang)
                            {
                                sqlQuery = "INSERT INTO BangHoaDon_NhapHang VALUES(?,?,?,?,?,?,?,?,?,?,?,'2',?,'')";
                                // Twelve values. Compared with the status '0' row, the sixth
                                // column holds the paid text with pooled string 1765 removed
                                // instead of the barcode value, and the tenth column holds the
                                // detail text instead of an empty literal.
                                sqlValues = new object[] { warrantyCode, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), currentDate, CashierTextBox.Text, orderNumber, str_TienThanhToan_BanHang.Replace(StringPool.ReadString(1765), ""), StockTextBox.Text, dateText, itemName, statusText, PhoneTextBox.Text, PhoneTextBox.Text + StringPool.ReadString(1964) + RemoveVietnameseDiacritics(PhoneTextBox.Text) };
                            }
                            else
                            {
                                sqlQuery = "INSERT INTO BangHoaDon_NhapHang VALUES(?,?,?,?,?,?,?,?,?,?,?,'2',?,?)";
                                sqlValues = new object[] { warrantyCode, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), currentDate, CashierTextBox.Text, orderNumber, str_TienThanhToan_BanHang.Replace(StringPool.ReadString(1765), ""), StockTextBox.Text, dateText, itemName, statusText, PhoneTextBox.Text, PhoneTextBox.Text + StringPool.ReadString(1964) + RemoveVietnameseDiacritics(PhoneTextBox.Text), DiscountTypeComboBox.SelectedIndex.ToString() + StringPool.ReadString(2580) + SupplierComboBox.Text.Replace(StringPool.ReadString(82494), "") + StringPool.ReadString(2580) + ReturnReasonTextBox.Text + StringPool.ReadString(2580) + WarrantyTextBox.Text };
                            }
                        }
                        else
                        {
                            sqlQuery = "INSERT INTO BangHoaDon_NhapHang VALUES(?,?,?,?,?,?,?,?,?,?,?,'2',?,'')";
                            sqlValues = new object[] { warrantyCode, BarcodeTextBox.Text.Replace(StringPool.ReadString(1765), ""), currentDate, CashierTextBox.Text, orderNumber, str_TienThanhToan_BanHang.Replace(StringPool.ReadString(1765), ""), StockTextBox.Text, dateText, itemName, statusText, PhoneTextBox.Text, PhoneTextBox.Text + StringPool.ReadString(1964) + RemoveVietnameseDiacritics(PhoneTextBox.Text) };
                        }
                        // sqlValues already holds the detail string, so replacing statusText here
                        // changes only the message shown after saving. The stored row keeps the
                        // detail text.
                        statusText = StringPool.ReadString(82611);
                    }

                }
                // Runs whichever main INSERT was chosen. If it fails, the connection is closed and
                // the method returns without ResetReceiptForm, so the grid stays filled.
                if (!dataAccess.ExecuteUpdateWithCount(sqlQuery, sqlValues))
                {
                    dataAccess.CloseConnection();
                    ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                    return;
                }

                // Second pass over the grid, updating stock for each row in HangHoa, matched by
                // column 0 as Ma.
                rowIndex = 0;
                while (rowIndex < ReceiptGrid.RowCount)
                {
                    // The quantity comes from column 2, with pooled string 1765 removed, parsed as
                    // a double. A value that cannot be parsed throws to the outer catch.
                    enteredValue = System.Convert.ToDouble(ReceiptGrid.Rows[rowIndex].Cells[2].Value.ToString().Replace(StringPool.ReadString(1765), ""));
                    try
                    {
                        // Column 6 is added as an integer when it parses. An empty, null or
                        // non-numeric cell is skipped. For example, "10" and "2" add 12 to
                        // SoLuong, while "10" and an empty cell add 10.
                        enteredValue += System.Convert.ToInt64(ReceiptGrid.Rows[rowIndex].Cells[6].Value.ToString().Replace(StringPool.ReadString(1765), ""));
                    }
                    catch
                    {
                    }
                    // The quantity is placed into the SQL text. GiaMua and Ma are passed as
                    // parameters: column 3 with pooled string 1765 removed, and column 0.
                    sqlQuery = "UPDATE HangHoa SET SoLuong = SoLuong + (" + enteredValue + "), GiaMua = (?) WHERE Ma = ?";
                    dataAccess.ExecuteUpdateWithCount(sqlQuery, ReceiptGrid.Rows[rowIndex].Cells[3].Value.ToString().Replace(StringPool.ReadString(1765), ""), ReceiptGrid.Rows[rowIndex].Cells[0].Value.ToString());
                    rowIndex++;
                }
                // Reloads the sales data so the form reflects the rows and stock just written.
                LoadSalesData();
                // Shows the result text. Confirming closes the connection and opens the print form
                // for warrantyCode, then restores comboBox1 to
                // int_CauHinhInHoaDon_LoaiMayIn_NhapHang.
                if (ShowMessageDialog(statusText, "", "", "", "", StringPool.ReadString(6652), StringPool.ReadString(2203), 400, 150, true))
                {
                    dataAccess.CloseConnection();
                    Print printForm = new Print(warrantyCode, true);
                    printForm.ShowDialog();
                    comboBox1.SelectedIndex = int_CauHinhInHoaDon_LoaiMayIn_NhapHang;
                }
            }
            catch
            {
            }
            // Shared end for a successful save and for any exception caught above. Both close the
            // connection and then clear the receipt form through ResetReceiptForm.
            dataAccess.CloseConnection();
            ResetReceiptForm();
        }
    }
}
