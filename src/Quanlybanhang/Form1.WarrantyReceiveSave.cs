/*
 * Saves a warranty intake built from the rows of ReturnGrid, after a chain of dialogs where any
 * step can stop the save. It first checks the grid and an optional work-date confirmation. It then
 * makes sure ColorTextBox holds a customer value, opening KhachHang_Auto and reading the shared
 * sta_str_MaKH_BanHang field back if it doesn't. When rowCheckBox is ticked, it either passes the
 * grid to DoiMoiBaoHanh or checks each row against a database lookup, writes a BangHoaDon record
 * and runs a per-row update. It then flattens the grid into text and inserts one BaoHanh record
 * whose status literal depends on LocationTextBox, comboBox12 and two checkboxes, followed by
 * optional extra rows, list refreshes and a print offer. Every early return after a connection is
 * opened closes it first, and only a run with no early return reaches ResetReturnForm.
 */
using System;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        //==Bảo hành===========================
        private void ProcessWarrantyOrder()
        {
            // An empty grid stops the method before any connection is opened, so none of the later
            // loops run on zero rows.
            if (ReturnGrid.Rows.Count == 0)
            {
                ShowMessageDialog(Resources.StringPool.ReadString(93628), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                return;
            }
            sta_str_MaKH_BanHang = "";
            // When bool_ChinhSuaNgayLamViec is set, the user must confirm the date shown in
            // lblWorkDate; a false result from the dialog cancels the save. The same flag later
            // makes the record dates come from workDatePicker.
            if (bool_ChinhSuaNgayLamViec == true)
            {
                if (!ShowMessageDialog(Resources.StringPool.ReadString(81348), lblWorkDate.Text, Resources.StringPool.ReadString(81427), "", "", Resources.StringPool.ReadString(81482), Resources.StringPool.ReadString(67901), 450, 200, true))
                {
                    return;
                }

            }
            // An empty ColorTextBox needs a confirmation, then permission through
            // bool_ManHinh_BanHang_KhachHang_Them, before the KhachHang_Auto dialog is offered.
            if (ColorTextBox.Text == "")
            {
                if (!ShowMessageDialog(Resources.StringPool.ReadString(81489), Resources.StringPool.ReadString(91642), "", "", "", Resources.StringPool.ReadString(81482), Resources.StringPool.ReadString(67901), 450, 200, true))
                {
                    return;
                }
                sta_str_MaKH_BanHang = "";
                if (bool_ManHinh_BanHang_KhachHang_Them == false)
                {
                    ShowMessageDialog(Resources.StringPool.ReadString(81609), Resources.StringPool.ReadString(81686), "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                    return;
                }
                // KhachHang_Auto is shown modally, and sta_str_MaKH_BanHang is read only after it
                // closes. If the field is still empty, the method stops; otherwise its value
                // becomes ColorTextBox.Text.
                KhachHang_Auto fr_KhachHang = new KhachHang_Auto(TextBoxBarcode.Text, ModelTextBox.Text, ImportPriceTextBox.Text);
                fr_KhachHang.ShowDialog();
                if (sta_str_MaKH_BanHang == "")
                {
                    ShowMessageDialog(Resources.StringPool.ReadString(72527), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                    return;
                }
                ColorTextBox.Text = sta_str_MaKH_BanHang;
            }
            if (rowCheckBox.Checked == true)
            {
                bool_refresh = false;
                // When str_ManHinhDoiMoiBaoHanh equals pooled string 1867, the whole grid goes to
                // the DoiMoiBaoHanh dialog and the database checks below are skipped.
                if (str_ManHinhDoiMoiBaoHanh == Resources.StringPool.ReadString(1867))
                {
                    DoiMoiBaoHanh fr_DoiMoiBaoHanh = new DoiMoiBaoHanh(TextBoxBarcode.Text, ColorTextBox.Text, ModelTextBox.Text, ImportPriceTextBox.Text, ReturnGrid);
                    fr_DoiMoiBaoHanh.ShowDialog();
                }
                else
                {
                    dataAccess.OpenConnection();
                    try
                    {
                        // itemName, storedValue and enteredValue are form fields that are reused,
                        // so they are reset before the row loop adds to them.
                        itemName = "";
                        storedValue = 0;
                        enteredValue = 0;
                        for (int i = 0; i < ReturnGrid.RowCount; i++)
                        {
                            // Each row's cell 0 is escaped and placed between pooled query
                            // fragments. Only the first result row is used: column 0 is parsed as
                            // storedValue, and columns 1 and 2 are added to the text below.
                            resultTable = dataAccess.QueryTable(Resources.StringPool.ReadString(93693) + EscapeSql(ReturnGrid.Rows[i].Cells[0].Value.ToString()) + Resources.StringPool.ReadString(1627));
                            if (resultTable.Rows.Count > 0)
                            {
                                storedValue = Convert.ToInt64(resultTable.Rows[0][0].ToString());
                                // The quantity comes from cell 3 with every occurrence of pooled
                                // string 1765 removed, then parsed as Int64. Text that doesn't
                                // parse throws, and the outer catch reports it.
                                enteredValue = Convert.ToInt64(ReturnGrid.Rows[i].Cells[3].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                                // When bool_KiemTraSoLuongTrongKho is true, asking for more than
                                // is stored only needs a confirmation. For example, stored 4 and
                                // entered 6 shows both numbers, and the save goes on if the user
                                // accepts. When the flag is false, the same case closes the
                                // connection and stops.
                                if (bool_KiemTraSoLuongTrongKho == true)
                                {
                                    if (enteredValue > storedValue)
                                    {
                                        if (ShowMessageDialog(Resources.StringPool.ReadString(81869), Resources.StringPool.ReadString(81986) + ReturnGrid.Rows[i].Cells[0].Value.ToString(), Resources.StringPool.ReadString(93841) + enteredValue.ToString(), Resources.StringPool.ReadString(82052) + storedValue.ToString(), "", Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 500, 250, true) == false)
                                        {
                                            dataAccess.CloseConnection();
                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    if (enteredValue > storedValue)
                                    {
                                        dataAccess.CloseConnection();
                                        ShowMessageDialog(Resources.StringPool.ReadString(82154), Resources.StringPool.ReadString(81986) + ReturnGrid.Rows[i].Cells[0].Value.ToString(), Resources.StringPool.ReadString(93841) + enteredValue.ToString(), Resources.StringPool.ReadString(82052) + storedValue.ToString(), "", Resources.StringPool.ReadString(67896), Resources.StringPool.ReadString(67901), 400, 220, false);
                                        return;
                                    }
                                }
                            }
                            else
                            {

                                // A code with no matching row stops the whole save at that row;
                                // nothing has been written yet at this point.
                                ShowMessageDialog(Resources.StringPool.ReadString(82225), Resources.StringPool.ReadString(82272) + ReturnGrid.Rows[i].Cells[0].Value.ToString(), "", "", "", "", Resources.StringPool.ReadString(2203), 370, 147, false);
                                dataAccess.CloseConnection();
                                return;
                            }
                            // An exception while building this row's text is swallowed, so that
                            // row adds no text and the loop goes on to the next row.
                            try
                            {
                                itemName = itemName + Resources.StringPool.ReadString(82301) + ReturnGrid.Rows[i].Cells[0].Value.ToString() + Resources.StringPool.ReadString(1856) + resultTable.Rows[0][1].ToString() + Resources.StringPool.ReadString(1856) + ReturnGrid.Rows[i].Cells[3].Value.ToString() + Resources.StringPool.ReadString(93900) + resultTable.Rows[0][2].ToString() + Resources.StringPool.ReadString(1856);
                            }
                            catch { }
                        }
                        // Drops the last five characters of the built text. If no row added any
                        // text, Remove throws and the outer catch handles it.
                        itemName = itemName.Remove(itemName.Length - 5);
                        warrantyCode = GenerateOrderCode(false);
                        currentDate = DateTime.Now.ToString("yyyy-MM-dd");
                        dateText = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        // Writes the BangHoaDon record with status literal '6'. The last parameter
                        // pairs the search text with its diacritic-free form, separated by a
                        // space.
                        sqlQuery = "INSERT INTO BangHoaDon VALUES(?,0,?,?,?,0,?,?,?,'',?,'6',?,'')";
                        if (dataAccess.ExecuteUpdateWithCount(sqlQuery, warrantyCode, currentDate, static_str_user, orderNumber, ColorTextBox.Text, dateText, itemName, SearchTextBox.Text, SearchTextBox.Text + " " + RemoveVietnameseDiacritics(SearchTextBox.Text)) == false)
                        {
                            dataAccess.CloseConnection();
                            ShowMessageDialog(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                            return;
                        }
                        // Runs only after the insert succeeds. Each row's parsed quantity and
                        // escaped code are placed into pooled fragments. The update's return value
                        // is not checked, so one failing row does not stop the others.
                        for (int a = 0; a < ReturnGrid.RowCount; a++)
                        {
                            enteredValue = Convert.ToInt64(ReturnGrid.Rows[a].Cells[3].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                            sqlQuery = Resources.StringPool.ReadString(82672) + enteredValue + Resources.StringPool.ReadString(73780) + EscapeSql(ReturnGrid.Rows[a].Cells[0].Value.ToString()) + Resources.StringPool.ReadString(1627);
                            dataAccess.ExecuteUpdateWithCount(sqlQuery);
                        }
                    }
                    catch
                    {
                        dataAccess.CloseConnection();
                        ShowMessageDialog(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                        return;
                    }
                    dataAccess.CloseConnection();
                    bool_refresh = true;
                }
                if (bool_refresh == false)
                {
                    return;
                }
            }
            // A new connection is opened for the save, which every path reaches unless rowCheckBox
            // is ticked and bool_refresh stayed false.
            dataAccess.OpenConnection();
            if (sta_str_MaKH_BanHang != "") { ReloadAllLists(); }
            try
            {

                itemName = "";
                itemNames = "";
                for (rowIndex = 0; rowIndex < ReturnGrid.RowCount; rowIndex++)
                {
                    try
                    {
                        // For each row, cells 0 to 7, pooled string 73104 and the literals "2",
                        // "3" and "4" are joined, each followed by pooled separator 1856.
                        // itemNames holds only cells 0, 1, 2 and 6, each preceded by pooled string
                        // 1964.
                        itemName = itemName + ReturnGrid.Rows[rowIndex].Cells[0].Value.ToString() + Resources.StringPool.ReadString(1856) + ReturnGrid.Rows[rowIndex].Cells[1].Value.ToString() + Resources.StringPool.ReadString(1856) + ReturnGrid.Rows[rowIndex].Cells[2].Value.ToString() + Resources.StringPool.ReadString(1856) + ReturnGrid.Rows[rowIndex].Cells[3].Value.ToString() + Resources.StringPool.ReadString(1856) + ReturnGrid.Rows[rowIndex].Cells[4].Value.ToString() + Resources.StringPool.ReadString(1856) + ReturnGrid.Rows[rowIndex].Cells[5].Value.ToString() + Resources.StringPool.ReadString(1856) + ReturnGrid.Rows[rowIndex].Cells[6].Value.ToString() + Resources.StringPool.ReadString(1856) + ReturnGrid.Rows[rowIndex].Cells[7].Value.ToString() + Resources.StringPool.ReadString(1856) + Resources.StringPool.ReadString(73104) + Resources.StringPool.ReadString(1856) + "2" + Resources.StringPool.ReadString(1856) + "3" + Resources.StringPool.ReadString(1856) + "4" + Resources.StringPool.ReadString(1856);
                        itemNames = itemNames + Resources.StringPool.ReadString(1964) + ReturnGrid.Rows[rowIndex].Cells[0].Value.ToString() + Resources.StringPool.ReadString(1964) + ReturnGrid.Rows[rowIndex].Cells[1].Value.ToString() + Resources.StringPool.ReadString(1964) + ReturnGrid.Rows[rowIndex].Cells[2].Value.ToString() + Resources.StringPool.ReadString(1964) + ReturnGrid.Rows[rowIndex].Cells[6].Value.ToString();
                    }
                    catch { }
                }
                itemName = itemName.Remove(itemName.Length - 5);
                // The combined itemNames text is lowercased with diacritics removed and stored as
                // the last-but-one BaoHanh parameter.
                itemNames = RemoveVietnameseDiacritics(itemNames).ToLower();

                warrantyCode = GenerateTicketCode(false);
                currentDate = DateTime.Now.ToString("yyyy-MM-dd");
                dateText = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                if (bool_ChinhSuaNgayLamViec == true)
                {
                    // Setting the picker's Text from str_NgayLamViec and then reading Value
                    // replaces both dates with the stored work date. The final parameter of each
                    // BaoHanh insert still uses DateTime.Now.
                    workDatePicker.Text = str_NgayLamViec;
                    currentDate = workDatePicker.Value.ToString("yyyy-MM-dd");
                    dateText = workDatePicker.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                // When LocationTextBox matches pooled string 93486, a notice is shown first. The
                // status literal is '2' for comboBox12 index 0 and '7' otherwise, and the insert
                // goes through ExecuteUpdateRepairOnly.
                if (LocationTextBox.Text == Resources.StringPool.ReadString(93486))
                {
                    ShowMessageDialog(Resources.StringPool.ReadString(93950), Resources.StringPool.ReadString(94041), "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
                    statusText = Resources.StringPool.ReadString(82611);

                    if (comboBox12.SelectedIndex == 0)
                    {
                        sqlQuery = "INSERT INTO BaoHanh VALUES(?,0,?,?,?,0,?,?,?,'',?,'2',?,?,?,?,?)";
                    }
                    else
                    {
                        sqlQuery = "INSERT INTO BaoHanh VALUES(?,0,?,?,?,0,?,?,?,'',?,'7',?,?,?,?,?)";
                    }
                    if (dataAccess.ExecuteUpdateRepairOnly(sqlQuery, warrantyCode, currentDate, static_str_user, loginLevel, ColorTextBox.Text, dateText, itemName, SearchTextBox.Text, SearchTextBox.Text + " " + RemoveVietnameseDiacritics(SearchTextBox.Text), warrantyCheckBox.Checked.ToString(), dt_NgayBaoHanh.Value.ToString("yyyy-MM-dd HH:mm:ss"), itemNames, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) == false)
                    {
                        dataAccess.CloseConnection();
                        ShowMessageDialog(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                        return;
                    }
                }
                else if (comboBox12.SelectedIndex == 0)
                {
                    // Status literal '3' if IsActiveCheckBox or rowCheckBox is ticked, else '0'.
                    // LocationTextBox, with pooled string 1765 removed, fills both the second and
                    // sixth columns.
                    if (IsActiveCheckBox.Checked == true || rowCheckBox.Checked == true)
                    {
                        sqlQuery = "INSERT INTO BaoHanh VALUES(?,?,?,?,?,?,?,?,?,'',?,'3',?,?,?,?,?)";
                    }
                    else
                    {
                        sqlQuery = "INSERT INTO BaoHanh VALUES(?,?,?,?,?,?,?,?,?,'',?,'0',?,?,?,?,?)";
                    }
                    statusText = Resources.StringPool.ReadString(82314);
                    if (!dataAccess.ExecuteUpdateWithCount(sqlQuery, warrantyCode, LocationTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), currentDate, static_str_user, loginLevel, LocationTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), ColorTextBox.Text, dateText, itemName, SearchTextBox.Text, SearchTextBox.Text + " " + RemoveVietnameseDiacritics(SearchTextBox.Text), warrantyCheckBox.Checked.ToString(), dt_NgayBaoHanh.Value.ToString("yyyy-MM-dd HH:mm:ss"), itemNames, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")))
                    {
                        dataAccess.CloseConnection();
                        ShowMessageDialog(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                        return;
                    }

                    // Unless LocationTextBox equals pooled string 1377, a second BangHoaDon row
                    // with status '8' and a fixed description literal is written under the same
                    // warrantyCode. Its result is not checked.
                    if (LocationTextBox.Text != Resources.StringPool.ReadString(1377))
                    {
                        sqlQuery = "INSERT INTO BangHoaDon VALUES(?,?,?,?,?,?,?,?,'Phí sửa chữa bảo hành','',?,'8',?,'')";
                        dataAccess.ExecuteUpdateWithCount(sqlQuery, warrantyCode, LocationTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), currentDate, static_str_user, loginLevel, LocationTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), ColorTextBox.Text, dateText, SearchTextBox.Text, SearchTextBox.Text + " " + RemoveVietnameseDiacritics(SearchTextBox.Text));
                    }
                }
                else
                {
                    // Other comboBox12 indexes use status '4' or '1' by the same checkbox test.
                    // The sixth column is a literal 0 instead of the location value.
                    if (IsActiveCheckBox.Checked == true || rowCheckBox.Checked == true)
                    {
                        sqlQuery = "INSERT INTO BaoHanh VALUES(?,?,?,?,?,0,?,?,?,'',?,'4',?,?,?,?,?)";
                    }
                    else
                    {
                        sqlQuery = "INSERT INTO BaoHanh VALUES(?,?,?,?,?,0,?,?,?,'',?,'1',?,?,?,?,?)";
                    }
                    statusText = Resources.StringPool.ReadString(82497);
                    if (!dataAccess.ExecuteUpdateWithCount(sqlQuery, warrantyCode, LocationTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), currentDate, static_str_user, loginLevel, ColorTextBox.Text, dateText, itemName, SearchTextBox.Text, SearchTextBox.Text + " " + RemoveVietnameseDiacritics(SearchTextBox.Text), warrantyCheckBox.Checked.ToString(), dt_NgayBaoHanh.Value.ToString("yyyy-MM-dd HH:mm:ss"), itemNames, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")))
                    {
                        dataAccess.CloseConnection();
                        ShowMessageDialog(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                        return;
                    }
                    if (LocationTextBox.Text != Resources.StringPool.ReadString(1377))
                    {
                        sqlQuery = "INSERT INTO BangHoaDon VALUES(?,?,?,?,?,0,?,?,'Phí sửa chữa bảo hành','',?,'8',?,'')";
                        dataAccess.ExecuteUpdateWithCount(sqlQuery, warrantyCode, LocationTextBox.Text.Replace(Resources.StringPool.ReadString(1765), ""), currentDate, static_str_user, loginLevel, ColorTextBox.Text, dateText, SearchTextBox.Text, SearchTextBox.Text + " " + RemoveVietnameseDiacritics(SearchTextBox.Text));
                    }
                }
                // The per-row update with pooled fragment 94295 runs only when neither checkbox is
                // ticked, the same case that chose status '0' or '1'.
                if (IsActiveCheckBox.Checked == false && rowCheckBox.Checked == false)
                {

                    for (rowIndex = 0; rowIndex < ReturnGrid.RowCount; rowIndex++)
                    {
                        sqlQuery = Resources.StringPool.ReadString(94295) + Convert.ToInt64(ReturnGrid.Rows[rowIndex].Cells[3].Value.ToString().Replace(Resources.StringPool.ReadString(1765), "")) + Resources.StringPool.ReadString(73780) + EscapeSql(ReturnGrid.Rows[rowIndex].Cells[0].Value.ToString()) + Resources.StringPool.ReadString(1627);
                        dataAccess.ExecuteUpdateWithCount(sqlQuery);
                    }
                }

                LoadSelectionResults();
                if (bool_refresh == true) { LoadSalesData(); }
                // If the user accepts, the connection is closed before the modal print form opens.
                // Print mode is 2 when either checkbox is ticked and 1 otherwise.
                if (ShowMessageDialog(statusText, "", "", "", "", Resources.StringPool.ReadString(6652), Resources.StringPool.ReadString(2203), 400, 150, true) == true)
                {
                    dataAccess.CloseConnection();
                    if (IsActiveCheckBox.Checked == true || rowCheckBox.Checked == true)
                    {
                        Print_PhieuBaoHanh fr_In = new Print_PhieuBaoHanh(warrantyCode, 2);
                        fr_In.ShowDialog();
                    }
                    else
                    {
                        Print_PhieuBaoHanh fr_In = new Print_PhieuBaoHanh(warrantyCode, 1);
                        fr_In.ShowDialog();
                    }
                }
            }
            catch
            {
                dataAccess.CloseConnection();
                ShowMessageDialog(Resources.StringPool.ReadString(2949), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                return;
            }
            dataAccess.CloseConnection();
            // Only reached when every step has succeeded; clears the return form for the next
            // entry.
            ResetReturnForm();
        }

    }
}
