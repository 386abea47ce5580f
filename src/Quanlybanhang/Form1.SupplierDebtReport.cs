/*
 * Fills ImportDetailGrid with a per-document debt report for the code typed in customerTextBox. It
 * first runs one query to check that the code exists. It then builds a second query from pooled
 * SQL fragments, the report-type combo, the optional date range and ComboBox5. Each returned
 * document becomes a colored header row followed by item, payment and summary rows. Working values
 * are kept in Form1 fields shared with the rest of the class, such as resultTable, rowIndex and
 * ConvertInt, so each call overwrites them. The remainders of the listed documents are summed into
 * txtTotal2.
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
        /// Runs the whole report in one pass with no parameters. It returns early with a dialog
        /// when the code box is empty, when the code is not found, when the existence query throws,
        /// or when the date range is reversed. In those cases the grid keeps its old rows, except
        /// after a reversed range, where it is cleared.
        /// </summary>
        private void LoadReportData()
        {
            // Holds the paid amount of the current document so that the "paid" summary rows can
            // show it.
            long paidAmount = 0L;
            // Stays empty for combo indexes 0, 1, 7 and any index above 11, so those choices add
            // no extra condition to the query.
            string filterCondition = "";
            // Doubles each single quote before the search text is joined into the query text.
            string filterText = secondarySearchBox.Text.Replace("'", "''");
            // Indexes 2 to 6 choose a fixed pooled condition. Indexes 8 to 11 wrap the search text
            // between a pooled prefix and the same pooled closing fragment.
            if (secondaryReportTypeCombo.SelectedIndex == 2)
            {
                filterCondition = StringPool.ReadString(70608);
            }
            else if (secondaryReportTypeCombo.SelectedIndex == 3)
            {
                filterCondition = StringPool.ReadString(70746);
            }
            else if (secondaryReportTypeCombo.SelectedIndex == 4)
            {
                filterCondition = StringPool.ReadString(70809);
            }
            else if (secondaryReportTypeCombo.SelectedIndex == 5)
            {
                filterCondition = StringPool.ReadString(71037);
            }
            else if (secondaryReportTypeCombo.SelectedIndex == 6)
            {
                filterCondition = StringPool.ReadString(71074);
            }
            else if (secondaryReportTypeCombo.SelectedIndex == 8)
            {
                filterCondition = StringPool.ReadString(71111) + filterText + StringPool.ReadString(71158);
            }
            else if (secondaryReportTypeCombo.SelectedIndex == 9)
            {
                filterCondition = StringPool.ReadString(71165) + filterText + StringPool.ReadString(71158);
            }
            else if (secondaryReportTypeCombo.SelectedIndex == 10)
            {
                filterCondition = StringPool.ReadString(72486) + filterText + StringPool.ReadString(71158);
            }
            else if (secondaryReportTypeCombo.SelectedIndex == 11)
            {
                filterCondition = StringPool.ReadString(71308) + filterText + StringPool.ReadString(71158);
            }
            // This check comes before any database work. An empty code clears both boxes and moves
            // focus to txtCustomerName.
            if (customerTextBox.Text == "")
            {
                ShowMessageDialog(StringPool.ReadString(72527), "", "", "", "", "", StringPool.ReadString(2203), 270, 147, false);
                txtCustomerName.Text = "";
                customerTextBox.Text = "";
                txtCustomerName.Focus();
                return;
            }
            // Escaped the same way as the search text, because it is joined directly after a
            // pooled query prefix.
            string customerCode = customerTextBox.Text.Replace("'", "''");
            string sql = "";
            // These locals are declared outside the try blocks because both query stages use them.
            TimeSpan KhoangThoiGian;
            long TongTienHang;
            int j;
            try
            {
                // An existence check: at least one row must come back before the report query is
                // built.
                resultTable = dataAccess.ExecuteQuery(StringPool.ReadString(78349) + customerCode);
                if (resultTable.Rows.Count > 0)
                {
                    // Without the date filter, the query is just the base fragment, the code, the
                    // type condition and one of two pooled endings.
                    if (dateFilterCheckBox.Checked)
                    {
                        // Moves the start to midnight and the end to 23:59:59 and writes both back
                        // to the pickers, so every selected day is covered in full.
                        dateFilterFromPicker.Value = new DateTime(dateFilterFromPicker.Value.Year, dateFilterFromPicker.Value.Month, dateFilterFromPicker.Value.Day, 0, 0, 0);
                        dateFilterToPicker.Value = new DateTime(dateFilterToPicker.Value.Year, dateFilterToPicker.Value.Month, dateFilterToPicker.Value.Day, 23, 59, 59);
                        // Example: a start of day D and an end of day D−1 give 23:59:59 − 24:00:00
                        // = −00:00:01. Seconds is then −1, so the reversed range is rejected.
                        KhoangThoiGian = dateFilterToPicker.Value - dateFilterFromPicker.Value;
                        if (KhoangThoiGian.Seconds < 0)
                        {
                            ShowMessageDialog(StringPool.ReadString(71367), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                            txtTotal2.Text = StringPool.ReadString(1377);
                            ImportDetailGrid.Rows.Clear();
                            return;
                        }
                        // ComboBox5 index 0 uses one pooled query ending and any other index uses
                        // a second one. Everything before the ending is identical.
                        if (ComboBox5.SelectedIndex == 0)
                        {
                            // Both dates are formatted with the same pooled format string and
                            // placed around a pooled separator fragment. The type condition comes
                            // after the date range.
                            sql = StringPool.ReadString(79045) + customerCode + StringPool.ReadString(72746) + string.Format(StringPool.ReadString(2407), dateFilterFromPicker.Value) + StringPool.ReadString(71765) + string.Format(StringPool.ReadString(2407), dateFilterToPicker.Value) + filterCondition + StringPool.ReadString(71780);
                        }
                        else
                        {
                            sql = StringPool.ReadString(79045) + customerCode + StringPool.ReadString(72746) + string.Format(StringPool.ReadString(2407), dateFilterFromPicker.Value) + StringPool.ReadString(71765) + string.Format(StringPool.ReadString(2407), dateFilterToPicker.Value) + filterCondition + StringPool.ReadString(71843);
                        }
                    }
                    else if (ComboBox5.SelectedIndex == 0)
                    {
                        sql = StringPool.ReadString(79045) + customerCode + filterCondition + StringPool.ReadString(71780);
                    }
                    else
                    {
                        sql = StringPool.ReadString(79045) + customerCode + filterCondition + StringPool.ReadString(71843);
                    }
                }
                else
                {
                    ShowMessageDialog(StringPool.ReadString(72801), "", "", "", "", "", StringPool.ReadString(2203), 270, 147, false);
                    txtCustomerName.Text = "";
                    customerTextBox.Text = "";
                    txtCustomerName.Focus();
                    return;
                }
            }
            catch
            {
                ShowMessageDialog(StringPool.ReadString(72801), "", "", "", "", "", StringPool.ReadString(2203), 270, 147, false);
                txtCustomerName.Text = "";
                customerTextBox.Text = "";
                txtCustomerName.Focus();
                return;
            }

            // The wait cursor is set only after validation succeeds. The final line of the method
            // restores it, because the report-loop catch does not rethrow.
            Cursor.Current = Cursors.WaitCursor;
            ImportDetailGrid.Rows.Clear();
            // Running total of the remainders of the documents listed in the grid.
            TongTienHang = 0L;
            try
            {
                resultTable = dataAccess.ExecuteQuery(sql);
                // rowIndex is a Form1 field, not a local variable. It also numbers the header rows
                // from 1.
                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                {
                    DataRow row = resultTable.Rows[rowIndex];
                    remark = row[6].ToString();
                    pendingCode = row[13].ToString();
                    documentKey = row[0].ToString();
                    TenHang = row[1].ToString();
                    paidAmount = 0L;
                    // Column 5 holds the paid amount and column 1 the document total. Example:
                    // total 500000 and paid 200000 give a remainder of 300000, which is added to
                    // the running total.
                    paidAmount = Convert.ToInt64(row[5].ToString());
                    remainingDebt = Convert.ToInt64(row[1].ToString()) - Convert.ToInt64(row[5].ToString());
                    ConvertInt = remainingDebt.ToString();
                    TongTienHang = TongTienHang + Convert.ToInt64(ConvertInt);
                    try
                    {
                        // A formatting failure is ignored and the raw text is kept. The same holds
                        // for the remainder below.
                        TenHang = FormatAmount(TenHang);
                    }
                    catch
                    {
                    }

                    try
                    {
                        ConvertInt = FormatAmount(ConvertInt);
                    }
                    catch
                    {
                    }

                    // A remainder that formats to this pooled string is blanked. A blank remainder
                    // suppresses every "paid / remaining" row further down.
                    if (ConvertInt == StringPool.ReadString(1377))
                    {
                        ConvertInt = "";
                    }

                    // Column 7 must parse as a date. If it does not, the outer catch shows the
                    // error and stops the loop, and the rows added so far stay in the grid.
                    dateText = string.Format(StringPool.ReadString(1724), Convert.ToDateTime(row[7].ToString()));
                    string status = row[11].ToString();
                    string owner = row[3].ToString();
                    // Only the statuses in this list and the status in the next branch get a
                    // header row. The header carries the row number, a checkbox image, the date,
                    // the owner, the key and "total + separator + remainder".
                    if (status == StringPool.ReadString(1377) || status == StringPool.ReadString(1867) || status == StringPool.ReadString(1870) || status == StringPool.ReadString(1943) || status == StringPool.ReadString(1946) || status == StringPool.ReadString(63473) || status == StringPool.ReadString(71904))
                    {
                        // The trailing six values are the key, status, owner, column 10 and the
                        // remainder. Every detail row below repeats the key, status, owner and
                        // remainder, so each row can be traced back to its document.
                        ImportDetailGrid.Rows.Add((rowIndex + 1).ToString(), ImageResources.Checked_Checkbox_256, dateText, owner, documentKey, "", "", "", "", "", "", TenHang + StringPool.ReadString(2580) + ConvertInt, StringPool.ReadString(2031), documentKey, status, owner, row[10].ToString(), ConvertInt);
                    }
                    else if (status == StringPool.ReadString(71907))
                    {
                        ImportDetailGrid.Rows.Add((rowIndex + 1).ToString(), ImageResources.Checked_Checkbox_256, dateText, owner, documentKey, StringPool.ReadString(8063), "", "", "", "", "", TenHang + StringPool.ReadString(2580) + ConvertInt, StringPool.ReadString(2031), documentKey, status, owner, row[10].ToString(), ConvertInt);
                    }
                    // Styles the grid's last row, which is the header when one of the two branches
                    // above has just added it.
                    ImportDetailGrid.Rows[ImportDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.White;
                    ImportDetailGrid.Rows[ImportDetailGrid.RowCount - 1].DefaultCellStyle.BackColor = Color.DeepSkyBlue;

                    // These statuses store their line items in column 8 as a flat list split by a
                    // pooled separator.
                    if (status == StringPool.ReadString(1377) || status == StringPool.ReadString(1867) || status == StringPool.ReadString(1870) || status == StringPool.ReadString(71907))
                    {
                        // Each item uses 7 consecutive fields, and only fields 0 to 5 are read. If
                        // fewer than six fields remain at a step, indexing throws and the outer
                        // catch ends the report.
                        entryParts = row[8].ToString().Split(new string[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
                        // Counts the items. Two or more items trigger a separate total row below.
                        splitCount = 0;
                        for (j = 0; j < entryParts.Length; j += 7)
                        {
                            existingAmountText = entryParts[j].ToString();
                            if (existingAmountText == StringPool.ReadString(1377))
                            {
                                existingAmountText = "";
                            }

                            itemName = entryParts[j + 1].ToString();
                            itemUnit = entryParts[j + 2].ToString();
                            // A pooled substring is removed from the price, quantity and tax text
                            // before they are parsed and formatted.
                            currentValue = entryParts[j + 3].ToString().Replace(StringPool.ReadString(1765), "");
                            amountText = entryParts[j + 4].ToString().Replace(StringPool.ReadString(1765), "");
                            Thue = entryParts[j + 5].ToString().Replace(StringPool.ReadString(1765), "");

                            try
                            {
                                // The line amount is price × quantity, taken from the text before
                                // formatting. Example: 2.5 × 4 = 10. Text that cannot be parsed
                                // gives 0.
                                importLineAmount = Convert.ToDouble(currentValue) * Convert.ToInt64(amountText);
                            }
                            catch
                            {
                                importLineAmount = 0.0d;
                            }

                            try
                            {
                                currentValue = FormatCurrencyText(currentValue);
                            }
                            catch
                            {
                            }

                            try
                            {
                                amountText = FormatAmount(amountText);
                            }
                            catch
                            {
                            }

                            try
                            {
                                importLineAmountText = FormatAmount(importLineAmount.ToString());
                            }
                            catch
                            {
                            }

                            // Documents with this status show the price and line amount with a
                            // pooled prefix. Other statuses show them bare.
                            if (status == StringPool.ReadString(71907))
                            {
                                ImportDetailGrid.Rows.Add("", null, "", "", "", itemName, itemUnit, StringPool.ReadString(1768) + currentValue, amountText, StringPool.ReadString(1768) + importLineAmountText, existingAmountText, "", "", documentKey, status, owner, "", ConvertInt);
                            }
                            else
                            {
                                ImportDetailGrid.Rows.Add("", null, "", "", "", itemName, itemUnit, currentValue, amountText, importLineAmountText, existingAmountText, "", "", documentKey, status, owner, "", ConvertInt);
                            }

                            splitCount = splitCount + 1;
                        }

                        // Column 13, when it is not empty, holds '#'-separated fields. Field 0
                        // chooses between two pooled labels, field 1 is placed between label
                        // fragments, and fields 2 and 3 are the values shown.
                        if (pendingCode != "")
                        {
                            try
                            {
                                splitParts = pendingCode.Split('#');
                                // With two or more items, an extra row shows field 3 before the
                                // field 1/field 2 row. With a single item, that row is followed by
                                // a total row instead.
                                if (splitCount >= 2)
                                {
                                    if (splitParts[0].ToString() == StringPool.ReadString(1377))
                                    {
                                        ImportDetailGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(1873), splitParts[3].ToString(), "", "", "", documentKey, status, owner, "", ConvertInt);
                                        ImportDetailGrid.Rows[ImportDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                        ImportDetailGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(1896) + splitParts[1].ToString() + StringPool.ReadString(1915), splitParts[2].ToString(), "", "", "", documentKey, status, owner, "", ConvertInt);
                                        ImportDetailGrid.Rows[ImportDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                    }
                                    else
                                    {
                                        ImportDetailGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(1873), splitParts[3].ToString(), "", "", "", documentKey, status, owner, "", ConvertInt);
                                        ImportDetailGrid.Rows[ImportDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                        ImportDetailGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71913) + splitParts[1].ToString() + StringPool.ReadString(1915), splitParts[2].ToString(), "", "", "", documentKey, status, owner, "", ConvertInt);
                                        ImportDetailGrid.Rows[ImportDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                    }
                                }
                                else
                                {
                                    if (splitParts[0].ToString() == StringPool.ReadString(1377))
                                    {
                                        ImportDetailGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(1896) + splitParts[1].ToString() + StringPool.ReadString(1915), splitParts[2].ToString(), "", "", "", documentKey, status, owner, "", ConvertInt);
                                        ImportDetailGrid.Rows[ImportDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                    }
                                    else
                                    {
                                        ImportDetailGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71913) + splitParts[1].ToString() + StringPool.ReadString(1915), splitParts[2].ToString(), "", "", "", documentKey, status, owner, "", ConvertInt);
                                        ImportDetailGrid.Rows[ImportDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                    }

                                    // The formatted remainder equals the formatted total only when
                                    // column 5 is zero. That case selects a different pooled label
                                    // for the total row.
                                    if (ConvertInt != "" && ConvertInt == TenHang)
                                    {
                                        ImportDetailGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71926), TenHang, "", "", "", documentKey, status, owner, "", ConvertInt);
                                    }
                                    else
                                    {
                                        ImportDetailGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(1922), TenHang, "", "", "", documentKey, status, owner, "", ConvertInt);
                                    }
                                    ImportDetailGrid.Rows[ImportDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                }
                            }
                            catch
                            {
                            }
                        }

                        // Adds the total row for multi-item documents. The status from the
                        // separate branch gets the pooled prefix on its total.
                        if (splitCount >= 2)
                        {
                            if (status == StringPool.ReadString(1377) || status == StringPool.ReadString(1867) || status == StringPool.ReadString(1870))
                            {
                                if (ConvertInt != "" && ConvertInt == TenHang)
                                {
                                    ImportDetailGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71926), TenHang, "", "", "", documentKey, status, owner, "", ConvertInt);
                                }
                                else
                                {
                                    ImportDetailGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(1922), TenHang, "", "", "", documentKey, status, owner, "", ConvertInt);
                                }
                            }
                            else
                            {
                                ImportDetailGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(1922), StringPool.ReadString(1768) + TenHang, "", "", "", documentKey, status, owner, "", ConvertInt);
                            }
                            ImportDetailGrid.Rows[ImportDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                        }
                        else if (ConvertInt != "" && ConvertInt == TenHang)
                        {
                            ImportDetailGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71957), ConvertInt, "", "", "", documentKey, status, owner, "", ConvertInt);
                            ImportDetailGrid.Rows[ImportDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                        }

                        // A partial payment adds two rows: the paid amount from column 5, then the
                        // remaining amount. FormatAmount is not guarded here, so a failure ends
                        // the report through the outer catch.
                        if (ConvertInt != "" && ConvertInt != TenHang)
                        {
                            ImportDetailGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71972), FormatAmount(paidAmount.ToString()), "", "", "", documentKey, status, owner, "", ConvertInt);
                            ImportDetailGrid.Rows[ImportDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                            ImportDetailGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71957), ConvertInt, "", "", "", documentKey, status, owner, "", ConvertInt);
                            ImportDetailGrid.Rows[ImportDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                        }
                    }
                    else if (status == StringPool.ReadString(1943) || status == StringPool.ReadString(1946))
                    {
                        try
                        {
                            itemName = row[8].ToString();
                            if (itemName == "")
                            {
                                itemName = StringPool.ReadString(1949);
                            }
                        }
                        catch
                        {
                            itemName = StringPool.ReadString(1949);
                        }

                        ImportDetailGrid.Rows.Add("", null, "", "", "", itemName, "", "", "", TenHang, "", "", "", documentKey, status, owner, "", ConvertInt);
                        if (ConvertInt != "" && ConvertInt != TenHang)
                        {
                            ImportDetailGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71972), FormatAmount(paidAmount.ToString()), "", "", "", documentKey, status, owner, "", ConvertInt);
                            ImportDetailGrid.Rows[ImportDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                            ImportDetailGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71957), ConvertInt, "", "", "", documentKey, status, owner, "", ConvertInt);
                            ImportDetailGrid.Rows[ImportDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                        }
                    }
                    else if (status == StringPool.ReadString(63473))
                    {
                        ImportDetailGrid.Rows.Add("", null, "", "", "", StringPool.ReadString(71995), "", "", "", StringPool.ReadString(1768) + TenHang, "", "", "", documentKey, status, owner, "", ConvertInt);
                    }
                    else
                    {
                        ImportDetailGrid.Rows.Add("", null, "", "", "", StringPool.ReadString(72012), "", "", "", TenHang, "", "", "", documentKey, status, owner, "", ConvertInt);
                        if (ConvertInt != "")
                        {
                            if (ConvertInt != TenHang)
                            {
                                ImportDetailGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71972), FormatAmount(paidAmount.ToString()), "", "", "", documentKey, status, owner, "", ConvertInt);
                                ImportDetailGrid.Rows[ImportDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                ImportDetailGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71957), ConvertInt, "", "", "", documentKey, status, owner, "", ConvertInt);
                                ImportDetailGrid.Rows[ImportDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessageDialog(ex.Message, "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
            }

            // bo chon dong
            try
            {
                // CurrentRow can be null on an empty grid. The catch covers that case.
                ImportDetailGrid.ClearSelection();
                ImportDetailGrid.CurrentRow.Selected = false;
            }
            catch
            {
            }

            // isEditing is set only when at least one row was listed. An empty result shows a
            // pooled total text and a message instead.
            if (ImportDetailGrid.RowCount > 0)
            {
                // Shows the sum of the remainders, formatted the same way as the row amounts.
                txtTotal2.Text = FormatAmount(TongTienHang.ToString());
                isEditing = true;
            }
            else
            {
                txtTotal2.Text = StringPool.ReadString(1377);
                ShowMessageDialog(StringPool.ReadString(72041), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
            }

            // Restores the cursor on every path that reached the wait cursor, including after a
            // report-loop error.
            Cursor.Current = Cursors.Default;
        }
    }
}
