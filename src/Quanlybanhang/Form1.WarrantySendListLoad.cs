/*
 * Fills warrantyGrid from BaoHanh_Gui_DS rows in a chosen date range: one blue header row per
 * record, then one row for each item packed into that record's column 8. It also keeps a running
 * total of item amounts in orderNumber. The mode combo picks an extra SQL condition and, in mode
 * 0, also filters items by name. A helper turns text into a numeric SQL literal, and a refresh
 * handler opens the data connection around RunReport. Each checkbox handler sets a configuration
 * flag, shows or hides one resultGrid2 column, and saves the configuration through Update_CauHinh.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rebuilds warrantyGrid from scratch on each call. It resets allSelected, the header
        /// checkbox image and orderNumber before querying, so the total covers only the rows now
        /// shown.
        /// </summary>
        private void SearchWarrantyRecords()
        {
            allSelected = true;
            searchCheckIconLabel.Image = Resources.ImageResources.Checked_Checkbox_256;
            orderNumber = 0;
            string LoaiTinhHang = "";
            // Each mode index appends one AND clause to the query, and single quotes in user text
            // are doubled so they stay inside the SQL string literal. Index 4, and any index above
            // 9, adds no condition.
            if (modeComboBox.SelectedIndex == 0)
            {
                // Mode 0 matches TimKiemHang against the search text with diacritics removed and
                // lowercased. The same text later filters each item by name.
                LoaiTinhHang = " AND TimKiemHang LIKE '%" + RemoveVietnameseDiacritics(searchTextBox7.Text).ToLower().Replace("'", "''") + "%' ";
            }
            else if (modeComboBox.SelectedIndex == 1)
            {
                // Modes 1 to 3 ignore the search text and filter Loai against a fixed pooled
                // string.
                LoaiTinhHang = " AND Loai = '" + Resources.StringPool.ReadString(71904) + "'";
            }
            else if (modeComboBox.SelectedIndex == 2)
            {
                LoaiTinhHang = " AND Loai = '" + Resources.StringPool.ReadString(63473) + "'";
            }
            else if (modeComboBox.SelectedIndex == 3)
            {
                LoaiTinhHang = " AND Loai = '" + Resources.StringPool.ReadString(1946) + "'";
            }
            else if (modeComboBox.SelectedIndex == 5)
            {
                LoaiTinhHang = " AND Ma LIKE '%" + searchTextBox7.Text.Replace("'", "''") + "%'";
            }
            else if (modeComboBox.SelectedIndex == 6)
            {
                LoaiTinhHang = " AND TenKH LIKE '%" + searchTextBox7.Text.Replace("'", "''") + "%'";
            }
            else if (modeComboBox.SelectedIndex == 7)
            {
                // Unlike mode 0, this text has its diacritics removed but is not lowercased.
                LoaiTinhHang = " AND TimKiem LIKE '%" + RemoveVietnameseDiacritics(searchTextBox7.Text).Replace("'", "''") + "%'";
            }
            else if (modeComboBox.SelectedIndex == 8)
            {
                LoaiTinhHang = " AND MaNV LIKE '%" + searchTextBox7.Text.Replace("'", "''") + "%'";
            }
            else if (modeComboBox.SelectedIndex == 9)
            {
                LoaiTinhHang = " AND HangHoa LIKE '%" + searchTextBox7.Text.Replace("'", "''") + "%'";
            }
            string Sql = "";

            // The range is widened to whole days: a start of 14:30 on the 5th becomes 00:00:00 on
            // the 5th, and the end becomes 23:59:59 on its own day. The pickers themselves are
            // rewritten with these values.
            dateTimeTSC.Value = new DateTime(dateTimeTSC.Value.Year, dateTimeTSC.Value.Month, dateTimeTSC.Value.Day, 0, 0, 0);
            dateTimeTSC2.Value = new DateTime(dateTimeTSC2.Value.Year, dateTimeTSC2.Value.Month, dateTimeTSC2.Value.Day, 23, 59, 59);
            TimeSpan diff = dateTimeTSC2.Value - dateTimeTSC.Value;
            if (diff.Seconds < 0)
            {
                ShowMessageDialog("Lỗi !", "", "", "", "", "", "OK", 400, 147, false);
                warrantyGrid.Rows.Clear();
                return;
            }
            if (modeComboBox.SelectedIndex == 1)
            {
                // Both bounds are inclusive and formatted as yyyy-MM-dd HH:mm:ss text, and the
                // newest rows come first.
                Sql = "SELECT * FROM BaoHanh_Gui_DS WHERE ThoiGian >= '" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", dateTimeTSC.Value) + "' AND ThoiGian <= '" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", dateTimeTSC2.Value) + "'" + LoaiTinhHang + " ORDER BY ThoiGian DESC";
            }
            else if (filterComboBox3.SelectedIndex == 2)
            {
                Sql = "SELECT * FROM BaoHanh_Gui_DS WHERE ThoiGian >= '" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", dateTimeTSC.Value) + "' AND ThoiGian <= '" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", dateTimeTSC2.Value) + "'" + LoaiTinhHang + " ORDER BY ThoiGian DESC";
            }
            else
            {
                Sql = "SELECT * FROM BaoHanh_Gui_DS WHERE ThoiGian >= '" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", dateTimeTSC.Value) + "' AND ThoiGian <= '" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", dateTimeTSC2.Value) + "'" + LoaiTinhHang + " ORDER BY ThoiGian DESC";
            }

            // The wait cursor is set before any work starts. Both the error path and the end of
            // the method set this.Cursor back to the default.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            warrantyGrid.Rows.Clear();

            try
            {
                resultTable = dataAccess.ExecuteQuery(Sql);
                rowIndex = 0;
                // Result columns 0, 3, 6, 7, 8, 10, 11 and 14 are read by position, so the table's
                // column order must match these indexes.
                while (rowIndex < resultTable.Rows.Count)
                {
                    remark = resultTable.Rows[rowIndex][6].ToString();
                    itemCodeText = resultTable.Rows[rowIndex][15].ToString();
                    documentKey = resultTable.Rows[rowIndex][0].ToString();
                    // Column 7 must convert to a date. A null or unparsable value throws, and the
                    // outer catch then clears the grid.
                    dateText = String.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(resultTable.Rows[rowIndex][7].ToString()));

                    // The date from column 14 is shown only when the status in column 11 equals
                    // pooled string 63473. Otherwise that cell stays empty.
                    if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(63473))
                    {
                        completedDateText = String.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(resultTable.Rows[rowIndex][14].ToString()));
                    }
                    else
                    {
                        completedDateText = "";
                    }

                    // The header row has 18 cells, and documentKey goes into both column 4 and
                    // column 14. Columns 14 to 16 repeat the key, the status and result column 3
                    // on every row, so item rows can be traced back to their record.
                    warrantyGrid.Rows.Add((rowIndex + 1).ToString(), Resources.ImageResources.Checked_Checkbox_256, dateText, resultTable.Rows[rowIndex][3].ToString(), documentKey, itemCodeText, "", "", "", "", "", completedDateText, resultTable.Rows[rowIndex][10].ToString(), Resources.StringPool.ReadString(2031), documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "");

                    // Header rows are styled white on DeepSkyBlue, while item rows keep the
                    // default style.
                    warrantyGrid.Rows[warrantyGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.White;
                    warrantyGrid.Rows[warrantyGrid.RowCount - 1].DefaultCellStyle.BackColor = Color.DeepSkyBlue;

                    // Column 8 holds items as one flat list cut by a pooled separator, with 12
                    // fields per item. The loop steps by 12, so d = 0, 12, 24 starts each item.
                    // Fields 0 to 6 and 8 are read, so a last group with fewer than 9 fields
                    // throws, and the outer catch handles it.
                    entryParts = resultTable.Rows[rowIndex][8].ToString().Split(new[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);
                    // splitCount ends as the number of item groups walked for this record.
                    splitCount = 0;
                    for (int d = 0; d < entryParts.Length; d += 12)
                    {
                        // In mode 0, only items whose name contains the search text (both without
                        // diacritics and lowercased) are added and counted in orderNumber. The
                        // header row is added either way.
                        if (modeComboBox.SelectedIndex == 0)
                        {
                            itemName = entryParts[d].ToString();

                            if (RemoveVietnameseDiacritics(itemName).ToLower().Contains(RemoveVietnameseDiacritics(searchTextBox7.Text).ToLower()))
                            {
                                splitDescription = entryParts[d + 1].ToString();
                                splitQuantity = entryParts[d + 2].ToString();
                                currentValue = entryParts[d + 3].ToString();
                                amountText = entryParts[d + 4].ToString();
                                try
                                {
                                    // Field 4 is an amount written with thousands separators:
                                    // "1,250,000" becomes 1250000 and is added to the total. Text
                                    // that won't parse is skipped without stopping the load.
                                    orderNumber += Convert.ToInt64(amountText.Replace(",", ""));
                                }
                                catch
                                {

                                }
                                splitNote = entryParts[d + 5].ToString();
                                splitStatus = entryParts[d + 6].ToString();

                                // When field 8 equals pooled string 2031, the item row gets pooled
                                // string 95661 in its last column; otherwise that cell is empty.
                                if (entryParts[d + 8].ToString() == Resources.StringPool.ReadString(2031))
                                {
                                    warrantyGrid.Rows.Add("", null, "", "", "", "", itemName, splitDescription, splitQuantity, currentValue, splitStatus, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), Resources.StringPool.ReadString(95661));
                                }
                                else
                                {
                                    warrantyGrid.Rows.Add("", null, "", "", "", "", itemName, splitDescription, splitQuantity, currentValue, splitStatus, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "");
                                }

                            }
                        }
                        else
                        {
                            // The other modes add every item of the record, using the same field
                            // layout and total as the mode 0 branch.
                            itemName = entryParts[d].ToString();
                            splitDescription = entryParts[d + 1].ToString();
                            splitQuantity = entryParts[d + 2].ToString();
                            currentValue = entryParts[d + 3].ToString();
                            amountText = entryParts[d + 4].ToString();
                            try
                            {
                                orderNumber += Convert.ToInt64(amountText.Replace(",", ""));
                            }
                            catch
                            {

                            }
                            splitNote = entryParts[d + 5].ToString();
                            splitStatus = entryParts[d + 6].ToString();

                            if (entryParts[d + 8].ToString() == Resources.StringPool.ReadString(2031))
                            {
                                warrantyGrid.Rows.Add("", null, "", "", "", "", itemName, splitDescription, splitQuantity, currentValue, splitStatus, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), Resources.StringPool.ReadString(95661));
                            }
                            else
                            {
                                warrantyGrid.Rows.Add("", null, "", "", "", "", itemName, splitDescription, splitQuantity, currentValue, splitStatus, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "");
                            }
                        }
                        splitCount++;
                    }
                    rowIndex++;
                }

            }
            catch (Exception ex)
            {
                // Any failure during the query or the parsing leaves no partial grid: rows are
                // cleared, the cursor is restored and the exception message is shown.
                warrantyGrid.Rows.Clear();
                this.Cursor = Cursors.Default;
                ShowMessageDialog(ex.Message, "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                return;
            }


            try
            {
                // CurrentRow is null when the grid has no rows, so the resulting
                // NullReferenceException is swallowed here.
                warrantyGrid.ClearSelection();
                warrantyGrid.CurrentRow.Selected = false;
            }
            catch
            {

            }


            // RowCount counts both header and item rows, so this message appears only when the
            // query returned no records.
            if (warrantyGrid.RowCount <= 0)
            {
                ShowMessageDialog("Không tìm thấy !", "", "", "", "", "", "OK", 250, 147, false);
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Returns the parsed long written back by ToString, or the bare word NULL, so the result
        /// can be placed into SQL without quotes. For example, "007" gives "7", and "12a" or ""
        /// gives "NULL".
        /// </summary>
        private static string ToSqlNumberLiteral(string text)
        {
            long number;
            return long.TryParse(text, out number) ? number.ToString() : "NULL";
        }

        /// <summary>
        /// Shows suggestionLabel when searchTextBox3 is left empty; nothing in this handler hides
        /// it again.
        /// </summary>
        private void OnSearchBoxLeave(object sender, EventArgs e)
        {
            if (searchTextBox3.Text == "")
            {
                suggestionLabel.Show();
            }
        }

        /// <summary>
        /// Keeps the data connection open only for the duration of RunReport.
        /// </summary>
        private void OnRefreshClick2(object sender, EventArgs e)
        {
            dataAccess.OpenConnection();
            RunReport();
            dataAccess.CloseConnection();
        }

        /// <summary>
        /// Every handler from here on follows one pattern. It copies the checkbox state into its
        /// bool_ flag, shows or hides the matching resultGrid2 column, then writes the whole
        /// configuration with the statement built by Update_CauHinh, so each toggle costs one
        /// database update. This one drives column 3.
        /// </summary>
        private void OnEmployeeCodeToggled(object sender, EventArgs e)
        {
            if (cb_NhanBaoHanh_MaNhanVien.Checked == true)
            {
                bool_NhanBaoHanh_MaNhanVien = true;
                resultGrid2.Columns[3].Visible = true;

            }
            else
            {
                bool_NhanBaoHanh_MaNhanVien = false;
                resultGrid2.Columns[3].Visible = false;
            }

            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        /// <summary>
        /// This checkbox drives column 4.
        /// </summary>
        private void OnVoucherNumberToggled(object sender, EventArgs e)
        {
            if (cb_NhanBaoHanh_SoChungTu.Checked == true)
            {
                bool_NhanBaoHanh_SoChungTu = true;
                resultGrid2.Columns[4].Visible = true;

            }
            else
            {
                bool_NhanBaoHanh_SoChungTu = false;
                resultGrid2.Columns[4].Visible = false;
            }

            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        /// <summary>
        /// This checkbox drives column 7.
        /// </summary>
        private void OnSerialNumberToggled(object sender, EventArgs e)
        {
            if (cb_NhanBaoHanh_SoSeri.Checked == true)
            {
                bool_NhanBaoHanh_SoSeri = true;
                resultGrid2.Columns[7].Visible = true;

            }
            else
            {
                bool_NhanBaoHanh_SoSeri = false;
                resultGrid2.Columns[7].Visible = false;
            }

            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        /// <summary>
        /// This checkbox drives column 8.
        /// </summary>
        private void OnFaultDescriptionToggled(object sender, EventArgs e)
        {
            if (cb_NhanBaoHanh_MoTaLoi.Checked == true)
            {
                bool_NhanBaoHanh_MoTaLoi = true;
                resultGrid2.Columns[8].Visible = true;

            }
            else
            {
                bool_NhanBaoHanh_MoTaLoi = false;
                resultGrid2.Columns[8].Visible = false;
            }

            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        /// <summary>
        /// This checkbox drives column 10.
        /// </summary>
        private void OnRepairPriceToggled(object sender, EventArgs e)
        {
            if (cb_NhanBaoHanh_GiaSuaChua.Checked == true)
            {
                bool_NhanBaoHanh_GiaSuaChua = true;
                resultGrid2.Columns[10].Visible = true;

            }
            else
            {
                bool_NhanBaoHanh_GiaSuaChua = false;
                resultGrid2.Columns[10].Visible = false;
            }

            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        /// <summary>
        /// This handler drives column 12 and the next one drives column 11, so column order differs
        /// from handler order here.
        /// </summary>
        private void OnPurchaseDateToggled(object sender, EventArgs e)
        {
            if (cb_NhanBaoHanh_NgayMua.Checked == true)
            {
                bool_NhanBaoHanh_NgayMua = true;
                resultGrid2.Columns[12].Visible = true;

            }
            else
            {
                bool_NhanBaoHanh_NgayMua = false;
                resultGrid2.Columns[12].Visible = false;
            }

            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        private void OnAccessoriesToggled(object sender, EventArgs e)
        {
            if (cb_NhanBaoHanh_PhuKien.Checked == true)
            {
                bool_NhanBaoHanh_PhuKien = true;
                resultGrid2.Columns[11].Visible = true;

            }
            else
            {
                bool_NhanBaoHanh_PhuKien = false;
                resultGrid2.Columns[11].Visible = false;
            }

            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        /// <summary>
        /// This handler and the next two drive columns 13, 14 and 15, in that order.
        /// </summary>
        private void OnReturnDueDateToggled(object sender, EventArgs e)
        {
            if (cb_NhanBaoHanh_NgayHenTra.Checked == true)
            {
                bool_NhanBaoHanh_NgayHenTra = true;
                resultGrid2.Columns[13].Visible = true;

            }
            else
            {
                bool_NhanBaoHanh_NgayHenTra = false;
                resultGrid2.Columns[13].Visible = false;
            }

            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        private void OnReturnDateToggled(object sender, EventArgs e)
        {
            if (cb_NhanBaoHanh_NgayTra.Checked == true)
            {
                bool_NhanBaoHanh_NgayTra = true;
                resultGrid2.Columns[14].Visible = true;

            }
            else
            {
                bool_NhanBaoHanh_NgayTra = false;
                resultGrid2.Columns[14].Visible = false;
            }

            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }

        /// <summary>
        /// As with the other toggles, the configuration is saved on every change, even when the
        /// grid column was already in the requested state.
        /// </summary>
        private void OnNoteToggled(object sender, EventArgs e)
        {
            if (cb_NhanBaoHanh_GhiChu.Checked == true)
            {
                bool_NhanBaoHanh_GhiChu = true;
                resultGrid2.Columns[15].Visible = true;

            }
            else
            {
                bool_NhanBaoHanh_GhiChu = false;
                resultGrid2.Columns[15].Visible = false;
            }

            dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
        }
    }
}
