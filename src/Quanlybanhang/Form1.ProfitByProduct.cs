/*
 * Builds a profit-by-product report for a date range and an optional employee code, and shows it
 * in reportGrid2 and totalTextBox5. RefreshReport2 reads sales rows through dataAccess. It unpacks
 * each row's packed detail text into per-item revenue, cost and profit, and writes these into a
 * temporary table on a second connection. It then groups them by item code and fills the grid. It
 * reuses the form fields statusText, sqlQuery, resultTable, rowIndex, pendingCode and splitParts
 * as scratch storage, so their earlier values are overwritten.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Resources;


namespace Quanlybanhang
{
    public partial class Form1 : Form
    {












        /// <summary>
        /// Rebuilds the grid from scratch on each call. Any exception from the query or the
        /// temporary-table work clears the grid and the total, shows the message and returns early.
        /// </summary>
        private void RefreshReport2()
        {
            // Widens the range to whole days: the from date is moved to 00:00:00 and the to date
            // to 23:59:59.
            fromDatePicker2.Value = new DateTime(fromDatePicker2.Value.Year, fromDatePicker2.Value.Month, fromDatePicker2.Value.Day, 0, 0, 0);
            toDatePicker3.Value = new DateTime(toDatePicker3.Value.Year, toDatePicker3.Value.Month, toDatePicker3.Value.Day, 23, 59, 59);
            TimeSpan ts = toDatePicker3.Value - fromDatePicker2.Value;
            // Only the Seconds component of the span is tested here, not its total length.
            if (ts.Seconds < 0) {
                ShowMessageDialog("Đơn vị tính này đang tồn tại dữ liệu, bạn không thể chỉnh sửa nó.", "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            reportGrid2.Rows.Clear();
            statusText = "";
            // statusText first holds the optional employee filter clause, with single quotes
            // doubled. Later in the loop it is reused for each item code.
            if (filterComboBox2.Text != "") {
                statusText = " and MaNV='" + filterComboBox2.Text.Replace("'", "''") + "'";
            }
            sqlQuery = StringPool.ReadString(84817) + statusText + StringPool.ReadString(72746) + string.Format(StringPool.ReadString(2407), fromDatePicker2.Value) + StringPool.ReadString(71765) + string.Format(StringPool.ReadString(2407), toDatePicker3.Value);
            bool exsistLai = false;
            double thulai = 0;
            double soluong = 0;
            Int64 giaban = 0;
            Int64 giavon = 0;
            double thanhtien = 0;
            double tienvon = 0;
            double loinhuan = 0;
            Int64 chitietthulai = 0;
            try {
                resultTable = dataAccess.ExecuteQuery(sqlQuery);
                // The temporary table lives on this separate connection, so every insert and the
                // grouping query must use lenh before it is closed.
                OleDbDataAccessBase lenh = new OleDbDataAccessBase();
                bool khoiTao = lenh.OpenProtectedConnection();
                lenh.ExecuteUpdateRepairOnly("Create temp table taptin(mahang, soluong, thulai, giavon, thanhtien, tienvon, loinhuan)");
                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++) {
                    // Rows whose column 2 differs from this pooled value carry a packed detail
                    // list in column 0. Rows that match take the else branch, which inserts column
                    // 0 as the item code and column 3 as values.
                    if (resultTable.Rows[rowIndex][2].ToString() != StringPool.ReadString(1946)) {
                        string[] chiTiet = resultTable.Rows[rowIndex][0].ToString().Split(new[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
                        pendingCode = resultTable.Rows[rowIndex][1].ToString();
                        // Column 1 may hold '#'-separated text. When its first part matches, the
                        // third part is added to chitietthulai. Malformed text is ignored.
                        if (pendingCode != "") {
                            try {
                                splitParts = pendingCode.Split('#');
                                if (splitParts[0].ToString() == StringPool.ReadString(1377)) {
                                    chitietthulai += Convert.ToInt64(splitParts[2].ToString().Replace(StringPool.ReadString(1765), ""));
                                }
                            } catch {
                            }
                        }
                        // Column 0 splits into groups of seven fields: 0 is thulai, 1 is the item
                        // code, 3 is quantity, 4 is sale price and 5 is cost price. Fields 2 and 6
                        // are not read.
                        for (int b = 0; b < chiTiet.Length; b += 7) {
                            thulai = Convert.ToDouble(chiTiet[b].Replace(StringPool.ReadString(1765), ""));
                            if (thulai != 0) {
                                exsistLai = true;
                            }
                            statusText = chiTiet[b + 1].Replace(StringPool.ReadString(1765), "");
                            soluong = Convert.ToDouble(chiTiet[b + 3].Replace(StringPool.ReadString(1765), ""));
                            giaban = Convert.ToInt64(chiTiet[b + 4].Replace(StringPool.ReadString(1765), ""));
                            giavon = Convert.ToInt64(chiTiet[b + 5].Replace(StringPool.ReadString(1765), ""));
                            // Example: quantity 2, price 15000, cost 10000 and thulai 1 give
                            // thanhtien 30000, tienvon (2+1)*10000 = 30000 and profit 0.
                            thanhtien = giaban * soluong;
                            tienvon = (soluong + thulai) * giavon;
                            loinhuan = thanhtien - tienvon;
                            // For rows whose column 2 equals this pooled value, quantity, revenue,
                            // cost and profit are stored negated, so they subtract from the same
                            // item's totals.
                            if (resultTable.Rows[rowIndex][2].ToString() == StringPool.ReadString(71907)) {
                                khoiTao = lenh.ExecuteUpdateRepairOnly("insert into taptin values('" + statusText.Replace("'", "''") + "'," + soluong * -1 + StringPool.ReadString(82574) + giavon + StringPool.ReadString(1765) + thanhtien * -1 + StringPool.ReadString(1765) + tienvon * -1 + StringPool.ReadString(1765) + loinhuan * -1 + ")");
                            } else {
                                khoiTao = lenh.ExecuteUpdateRepairOnly("insert into taptin values('" + statusText.Replace("'", "''") + "'," + soluong + StringPool.ReadString(1765) + thulai + StringPool.ReadString(1765) + giavon + StringPool.ReadString(1765) + thanhtien + StringPool.ReadString(1765) + tienvon + StringPool.ReadString(1765) + loinhuan + ")");
                            }
                        }
                    } else {
                        lenh.ExecuteUpdateRepairOnly("insert into taptin values('" + resultTable.Rows[rowIndex][0].ToString().Replace("'", "''") + StringPool.ReadString(85610) + "0,0," + resultTable.Rows[rowIndex][3].ToString().Replace("'", "''") + StringPool.ReadString(82574) + resultTable.Rows[rowIndex][3].ToString().Replace("'", "''") + ")");
                    }
                }
                // One row per item code with summed columns, ordered by total quantity ascending.
                resultTable = lenh.QueryTable("select mahang, sum(soluong), sum(thulai), sum(thanhtien), sum(tienvon), sum(loinhuan) from taptin group by mahang order by sum(soluong)");
                lenh.CloseConnection();
                lenh.CompactBackupDatabase();
                loinhuan = 0;
                // Every grouped row's profit adds to loinhuan, but only rows with a positive
                // summed quantity get a grid line. A row that fails to parse is skipped silently.
                for (int n = 0; n < resultTable.Rows.Count; n++) {
                    try {
                        loinhuan += Convert.ToDouble(resultTable.Rows[n][5].ToString());
                        if (Convert.ToDouble(resultTable.Rows[n][1].ToString()) > 0) {
                            // Column 3 is left blank when the summed thulai text equals this
                            // pooled value. Otherwise it is shown formatted.
                            if (resultTable.Rows[n][2].ToString() != StringPool.ReadString(1377)) {
                                reportGrid2.Rows.Add((n + 1).ToString(), resultTable.Rows[n][0].ToString(), FormatCurrencyText(resultTable.Rows[n][1].ToString()), FormatAmount(resultTable.Rows[n][2].ToString()), Convert.ToInt64(Convert.ToDouble(resultTable.Rows[n][3].ToString())), Convert.ToInt64(Convert.ToDouble(resultTable.Rows[n][4].ToString())), Convert.ToInt64(Convert.ToDouble(resultTable.Rows[n][5].ToString())));
                            } else {
                                reportGrid2.Rows.Add((n + 1).ToString(), resultTable.Rows[n][0].ToString(), FormatCurrencyText(resultTable.Rows[n][1].ToString()), "", Convert.ToInt64(Convert.ToDouble(resultTable.Rows[n][3].ToString())), Convert.ToInt64(Convert.ToDouble(resultTable.Rows[n][4].ToString())), Convert.ToInt64(Convert.ToDouble(resultTable.Rows[n][5].ToString())));
                            }
                        }
                    } catch {
                    }
                }
            } catch (Exception ex) {
                reportGrid2.Rows.Clear();
                totalTextBox5.Text = "";
                Cursor = Cursors.Default;
                ShowMessageDialog(ex.Message, "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                return;
            }
            // When chitietthulai is non-zero, three teal summary rows are added: the gross profit,
            // the chitietthulai amount, and the profit after subtracting it. The total box then
            // shows the reduced figure.
            if (chitietthulai != 0) {
                reportGrid2.Rows.Add("", "", "", "", "", StringPool.ReadString(1922), FormatAmount(loinhuan.ToString()));
                reportGrid2.Rows[reportGrid2.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                loinhuan -= chitietthulai;
                reportGrid2.Rows.Add("", "", "", "", "", StringPool.ReadString(87713), FormatAmount(chitietthulai.ToString()));
                reportGrid2.Rows[reportGrid2.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                reportGrid2.Rows.Add("", "", "", "", "", StringPool.ReadString(87730), FormatAmount(loinhuan.ToString()));
                reportGrid2.Rows[reportGrid2.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
            }
            totalTextBox5.Text = FormatAmount(loinhuan.ToString());
            // Clearing the selection is wrapped in try because CurrentRow can be null on an empty
            // grid.
            try {
                reportGrid2.ClearSelection();
                reportGrid2.CurrentRow.Selected = false;
            } catch {
            }
            // Column 3 is shown only if at least one detail group had a non-zero thulai.
            if (!exsistLai) {
                reportGrid2.Columns[3].Visible = false;
            } else {
                reportGrid2.Columns[3].Visible = true;
            }
            // An empty grid after all processing brings up a message, but the cursor is still
            // reset afterwards.
            if (reportGrid2.RowCount <= 0) {
                ShowMessageDialog("Không thể chánh truy vấn dổ liệu", "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
            }
            Cursor = Cursors.Default;
        }
    }
}
