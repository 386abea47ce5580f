/*
 * Runs a date-ranged report query and shows each result record in SalesDetailGrid as a coloured
 * header row followed by detail rows whose leading cells are blank. RunReportQuery builds the SQL
 * text from pooled fragments, the search-box text, the normalized date range, the status filter
 * and an ordering choice, then runs it through dataAccess.ExecuteQuery into the shared
 * resultTable. While walking the records it sums TongThu and TongChi and uses many form-level
 * fields (rowIndex, Tondd_Str, itemName and others) as scratch state, so they keep the last
 * record's values afterwards. After the loop it fills the three total boxes, or calls BuildReport2
 * for the balance when an adjustment-type record was seen.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using StringPool = global::Resources.StringPool;
using ImageResources = global::Resources.ImageResources;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Works in a fixed order: search condition, date normalization and range check, status
        /// filter, full SQL text, query, then one pass over the rows that adds grid rows and sums
        /// totals, and finally the totals and selection reset. Grid contents and the three total
        /// boxes are replaced on every call, including the early return for a bad range.
        /// </summary>
        private void RunReportQuery()
        {
            // Set when any record has type pool string 63473 or 71904. It makes the end of the
            // method call BuildReport2 instead of computing TongThu minus TongChi here.
            bool hasAdjustment = false;
            string dk_TK = "";
            // The index of comboBox06 picks which condition fragment wraps the search text. Any
            // index not listed, such as -1 when nothing is selected, leaves dk_TK empty, so no
            // extra condition is added. Every branch doubles each apostrophe so the typed text
            // stays inside one quoted SQL literal.
            if (comboBox06.SelectedIndex == 0)
            {
                dk_TK = StringPool.ReadString(71111) + secondSearchTextBox.Text.Replace("'", "''") + StringPool.ReadString(71158);
            }
            else if (comboBox06.SelectedIndex == 1)
            {
                // Index 1 uses a fixed fragment and ignores secondSearchTextBox.
                dk_TK = StringPool.ReadString(71074);
            }
            else if (comboBox06.SelectedIndex == 2)
            {
                dk_TK = StringPool.ReadString(71165) + secondSearchTextBox.Text.Replace("'", "''") + StringPool.ReadString(71158);
            }
            else if (comboBox06.SelectedIndex == 4)
            {
                dk_TK = StringPool.ReadString(71216) + secondSearchTextBox.Text.Replace("'", "''") + StringPool.ReadString(71158);
            }
            else if (comboBox06.SelectedIndex == 5)
            {
                // Index 5 removes Vietnamese diacritics from the text before quoting, so the match
                // runs on the unaccented form.
                dk_TK = StringPool.ReadString(71257) + RemoveVietnameseDiacritics(secondSearchTextBox.Text).Replace("'", "''") + StringPool.ReadString(71158);
            }
            else if (comboBox06.SelectedIndex == 3)
            {
                dk_TK = StringPool.ReadString(71308) + secondSearchTextBox.Text.Replace("'", "''") + StringPool.ReadString(71158);
            }

            string dieukien_SQL = "";
            // Widens the range to whole days and writes it back to the pickers, so the controls
            // show the adjusted times. For example, a from value of 14:30 on day 5 becomes
            // 00:00:00 on day 5, and a to value on day 8 becomes 23:59:59 on day 8.
            fromDatePicker.Value = new DateTime(fromDatePicker.Value.Year, fromDatePicker.Value.Month, fromDatePicker.Value.Day, 0, 0, 0);
            toDatePicker.Value = new DateTime(toDatePicker.Value.Year, toDatePicker.Value.Month, toDatePicker.Value.Day, 23, 59, 59);

            // Because of that normalization, the span is always whole days plus 86399 seconds, so
            // its Seconds part is 59 for a valid range and -1 when the to-day comes first. For
            // example, from day 10 at 00:00:00 to day 8 at 23:59:59 gives -1 day 00:00:01, so
            // Seconds is -1.
            TimeSpan ngayTK = (toDatePicker.Value - fromDatePicker.Value);
            if (ngayTK.Seconds < 0)
            {
                // Shows the range message, puts pool string 1377 in the three total boxes and
                // clears the grid, then returns before any query is built.
                ShowMessageDialog(StringPool.ReadString(71367), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                codeTextBox2.Text = StringPool.ReadString(1377);
                nameTextBox.Text = StringPool.ReadString(1377);
                balanceBox.Text = StringPool.ReadString(1377);
                SalesDetailGrid.Rows.Clear();

                return;
            }

            // statusText is a form field, so it is reset here; otherwise a filter from an earlier
            // run would be added to this query even after filterComboBox is cleared.
            statusText = "";
            if (filterComboBox.Text != "")
            {
                statusText = StringPool.ReadString(71434) + filterComboBox.Text.Replace("'", "''") + StringPool.ReadString(1627);
            }

            long TongThu = 0;
            long TongChi = 0;
            long SoDu_SD = 0;
            int i;

            // Both branches build the same prefix, the two dates formatted with pool format 2407,
            // the search condition and the status filter. They differ only in the trailing
            // fragment chosen by orderComboBox.
            if (orderComboBox.SelectedIndex == 0)
            {
                dieukien_SQL = StringPool.ReadString(71463) +
                    string.Format(StringPool.ReadString(2407), fromDatePicker.Value) + StringPool.ReadString(71765) +
                    string.Format(StringPool.ReadString(2407), toDatePicker.Value) + dk_TK + statusText + StringPool.ReadString(71780);
            }
            else
            {
                dieukien_SQL = StringPool.ReadString(71463) +
                    string.Format(StringPool.ReadString(2407), fromDatePicker.Value) + StringPool.ReadString(71765) +
                    string.Format(StringPool.ReadString(2407), toDatePicker.Value) + dk_TK + statusText + StringPool.ReadString(71843);
            }

            Cursor.Current = Cursors.WaitCursor;
            SalesDetailGrid.Rows.Clear();

            // The totals are zeroed again just before the query, so they only ever hold sums from
            // this run's rows.
            TongChi = 0;
            TongThu = 0;
            SoDu_SD = 0;

            try
            {
                // rowIndex is a form field used as the loop counter, and its value also numbers
                // the header rows as rowIndex + 1. Columns read by position: 0 key, 1 amount, 3
                // and 10 shown as text, 5 the value subtracted from the amount, 6, 7 date, 8 item
                // list, 11 type, 13 the '#' code, 14 item code.
                resultTable = dataAccess.ExecuteQuery(dieukien_SQL);
                rowIndex = 0;
                while (rowIndex < resultTable.Rows.Count)
                {
                    DataRow dong = resultTable.Rows[rowIndex];
                    remark = dong[6].ToString();
                    pendingCode = dong[13].ToString();
                    itemCodeText = dong[14].ToString();
                    documentKey = dong[0].ToString();
                    giatriCol2 = dong[1].ToString();
                    string loaiGD = dong[11].ToString();
                    // Sorts the record type for the TongThu sum. Types 63473 and 71904 only set
                    // hasAdjustment, type 71907 subtracts column 1, and every other type adds it.
                    // For example, one other-type row of 500 and one 71907 row of 200 give TongThu
                    // 300.
                    if (loaiGD == StringPool.ReadString(63473))
                    {
                        hasAdjustment = true;
                    }
                    else if (loaiGD != StringPool.ReadString(71904))
                    {
                        if (loaiGD != StringPool.ReadString(71907))
                        {
                            TongThu = TongThu + Convert.ToInt64(dong[1].ToString());
                        }
                        else
                        {
                            TongThu = TongThu - Convert.ToInt64(dong[1].ToString());
                        }
                    }
                    else
                    {
                        hasAdjustment = true;
                    }

                    // Tondd_Tam is column 1 minus column 5 and is added to TongChi for every
                    // record, adjustment types included. For example, an amount of 1000 with 600
                    // in column 5 gives 400, so TongChi grows by 400. A non-numeric value in
                    // either column throws and ends the loop through the outer catch.
                    SoDu_SD = 0;
                    SoDu_SD = Convert.ToInt64(dong[5].ToString());

                    Tondd_Tam = Convert.ToInt64(dong[1].ToString()) - Convert.ToInt64(dong[5].ToString());
                    Tondd_Str = Tondd_Tam.ToString();
                    TongChi = TongChi + Convert.ToInt64(Tondd_Str);
                    try
                    {
                        // If FormatAmount throws, giatriCol2 keeps the raw column 1 text. Later
                        // equality tests compare these formatted strings, not numbers.
                        giatriCol2 = FormatAmount(giatriCol2);
                    }
                    catch
                    {
                    }

                    try
                    {
                        Tondd_Str = FormatAmount(Tondd_Str);
                    }
                    catch
                    {
                    }

                    // A difference that formats to pool string 1377 is blanked. An empty Tondd_Str
                    // is what the later branches use to skip the difference rows.
                    if (Tondd_Str == StringPool.ReadString(1377))
                    {
                        Tondd_Str = "";
                    }

                    // Convert.ToDateTime throws on an unparseable column 7 value. The outer catch
                    // then shows the message and stops the loop, but the rows already added stay
                    // in the grid.
                    dateText = string.Format(StringPool.ReadString(1724), Convert.ToDateTime(dong[7].ToString()));

                    // Only these types get a numbered header row with the checkbox image. Its last
                    // five cells repeat the key, type, column 3, column 10 and difference, and
                    // detail rows repeat the key, type, column 3 and difference in the same
                    // positions.
                    if (loaiGD == StringPool.ReadString(1377) || loaiGD == StringPool.ReadString(71910)
                        || loaiGD == StringPool.ReadString(1867)
                        || loaiGD == StringPool.ReadString(1870)
                        || loaiGD == StringPool.ReadString(1943) || loaiGD == StringPool.ReadString(1946)
                        || loaiGD == StringPool.ReadString(63473)
                        || loaiGD == StringPool.ReadString(71904))
                    {
                        SalesDetailGrid.Rows.Add((rowIndex + 1).ToString(),
                            ImageResources.Checked_Checkbox_256,
                            dateText,
                            dong[3].ToString(),
                            documentKey,
                            itemCodeText,
                            "",
                            "",
                            "",
                            "",
                            "",
                            "",
                            giatriCol2 + StringPool.ReadString(2580) + Tondd_Str,
                            StringPool.ReadString(2031),
                            documentKey,
                            loaiGD,
                            dong[3].ToString(),
                            dong[10].ToString(),
                            Tondd_Str);
                    }
                    else if (loaiGD == StringPool.ReadString(71907))
                    {
                        // Type 71907 gets the same header layout, except that cell 6 holds pool
                        // string 8063.
                        SalesDetailGrid.Rows.Add((rowIndex + 1).ToString(),
                            ImageResources.Checked_Checkbox_256,
                            dateText,
                            dong[3].ToString(),
                            documentKey,
                            itemCodeText,
                            StringPool.ReadString(8063),
                            "",
                            "",
                            "",
                            "",
                            "",
                            giatriCol2 + StringPool.ReadString(2580) + Tondd_Str,
                            StringPool.ReadString(2031),
                            documentKey,
                            loaiGD,
                            dong[3].ToString(),
                            dong[10].ToString(),
                            Tondd_Str);
                    }

                    // Colours the grid's last row, which is the header just added for the types
                    // listed above.
                    SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.White;
                    SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.BackColor = Color.DeepSkyBlue;

                    // Item-list types: column 8 is split on pool separator 1856 into groups of
                    // seven fields. Fields 0 to 5 of each group are read and the seventh is
                    // skipped. A trailing group with fewer fields makes entryParts[i + k] throw,
                    // and the outer catch then stops the record loop.
                    if (loaiGD == StringPool.ReadString(1377) || loaiGD == StringPool.ReadString(1867) || loaiGD == StringPool.ReadString(1870) || loaiGD == StringPool.ReadString(71910) || loaiGD == StringPool.ReadString(71907))
                    {
                        entryParts = dong[8].ToString().Split(new string[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
                        splitCount = 0;
                        for (i = 0; i < entryParts.Length; i = i + 7)
                        {
                            existingAmountText = entryParts[i].ToString();
                            if (existingAmountText == StringPool.ReadString(1377))
                            {
                                existingAmountText = "";
                            }

                            itemName = entryParts[i + 1].ToString();
                            itemUnit = entryParts[i + 2].ToString();
                            // Pool string 1765 is removed from the price, quantity and extra
                            // fields before they are parsed or formatted.
                            currentValue = entryParts[i + 3].ToString().Replace(StringPool.ReadString(1765), "");
                            amountText = entryParts[i + 4].ToString().Replace(StringPool.ReadString(1765), "");
                            extraText = entryParts[i + 5].ToString().Replace(StringPool.ReadString(1765), "");
                            try
                            {
                                // The line total is price times quantity, for example 12.5 times 4
                                // gives 50. If either value fails to convert, the total is 0.
                                lineTotal = Convert.ToDouble(currentValue) * Convert.ToInt64(amountText);
                            }
                            catch
                            {
                                lineTotal = 0d;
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
                                lineTotalText = FormatAmount(lineTotal.ToString());
                            }
                            catch
                            {
                            }

                            // For type 71907, the price and line total cells carry the pool 1768
                            // prefix. Other types show them without it.
                            if (loaiGD == StringPool.ReadString(71907))
                            {
                                SalesDetailGrid.Rows.Add("", null, "", "", "", "",
                                    itemName,
                                    itemUnit,
                                    StringPool.ReadString(1768) + currentValue,
                                    amountText,
                                    StringPool.ReadString(1768) + lineTotalText,
                                    existingAmountText,
                                    "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                            }
                            else
                            {
                                SalesDetailGrid.Rows.Add("", null, "", "", "", "",
                                    itemName,
                                    itemUnit,
                                    currentValue,
                                    amountText,
                                    lineTotalText,
                                    existingAmountText,
                                    "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                            }

                            // splitCount counts the item groups. Two or more groups bring in the
                            // subtotal rows added below.
                            splitCount++;
                        }

                        // Column 13 is split on '#', and parts 0 to 3 are used. If there are fewer
                        // parts, the inner catch stops this block quietly, so only the rows added
                        // before the failing index remain.
                        if (pendingCode != "")
                        {
                            try
                            {
                                splitParts = pendingCode.Split(new char[] { '#' });
                                if (splitCount >= 2)
                                {
                                    // With two or more items, a row with pool label 1873 shows
                                    // part 3 first. Then part 1 is shown wrapped in label 1896 or
                                    // 71913, picked by whether part 0 equals pool string 1377,
                                    // with part 2 as the value.
                                    SalesDetailGrid.Rows.Add("", null, "", "", "", "", "", "", "",
                                        StringPool.ReadString(1873),
                                        splitParts[3].ToString(),
                                        "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                                    SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;

                                    if (splitParts[0].ToString() == StringPool.ReadString(1377))
                                    {
                                        SalesDetailGrid.Rows.Add("", null, "", "", "", "", "", "", "",
                                            StringPool.ReadString(1896) + splitParts[1].ToString() + StringPool.ReadString(1915),
                                            splitParts[2].ToString(),
                                            "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                                    }
                                    else
                                    {
                                        SalesDetailGrid.Rows.Add("", null, "", "", "", "", "", "", "",
                                            StringPool.ReadString(71913) + splitParts[1].ToString() + StringPool.ReadString(1915),
                                            splitParts[2].ToString(),
                                            "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                                    }
                                    SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                }
                                else
                                {
                                    if (splitParts[0].ToString() == StringPool.ReadString(1377))
                                    {
                                        SalesDetailGrid.Rows.Add("", null, "", "", "", "", "", "", "",
                                            StringPool.ReadString(1896) + splitParts[1].ToString() + StringPool.ReadString(1915),
                                            splitParts[2].ToString(),
                                            "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                                    }
                                    else
                                    {
                                        SalesDetailGrid.Rows.Add("", null, "", "", "", "", "", "", "",
                                            StringPool.ReadString(71913) + splitParts[1].ToString() + StringPool.ReadString(1915),
                                            splitParts[2].ToString(),
                                            "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                                    }
                                    SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;

                                    // With fewer than two items, the amount row is added here
                                    // instead of in the splitCount block below. Its label is 71926
                                    // when the difference equals the amount, which happens when
                                    // column 5 is 0 (1000 minus 0 formats the same as 1000);
                                    // otherwise the label is 1922.
                                    if (Tondd_Str != "" && Tondd_Str == giatriCol2)
                                    {
                                        SalesDetailGrid.Rows.Add("", null, "", "", "", "", "", "", "",
                                            StringPool.ReadString(71926),
                                            giatriCol2,
                                            "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                                    }
                                    else
                                    {
                                        SalesDetailGrid.Rows.Add("", null, "", "", "", "", "", "", "",
                                            StringPool.ReadString(1922),
                                            giatriCol2,
                                            "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                                    }
                                    SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                }
                            }
                            catch
                            {
                            }
                        }

                        // For several items, every type except 71907 gets the 71926 or 1922 amount
                        // row by the same comparison. Type 71907 always gets label 1922 with the
                        // 1768 prefix on the amount.
                        if (splitCount >= 2)
                        {
                            if (loaiGD == StringPool.ReadString(1377) || loaiGD == StringPool.ReadString(1867) || loaiGD == StringPool.ReadString(1870) || loaiGD == StringPool.ReadString(71910))
                            {
                                if (Tondd_Str != "" && Tondd_Str == giatriCol2)
                                {
                                    SalesDetailGrid.Rows.Add("", null, "", "", "", "", "", "", "",
                                        StringPool.ReadString(71926),
                                        giatriCol2,
                                        "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                                }
                                else
                                {
                                    SalesDetailGrid.Rows.Add("", null, "", "", "", "", "", "", "",
                                        StringPool.ReadString(1922),
                                        giatriCol2,
                                        "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                                }
                            }
                            else
                            {
                                SalesDetailGrid.Rows.Add("", null, "", "", "", "", "", "", "",
                                    StringPool.ReadString(1922),
                                    StringPool.ReadString(1768) + giatriCol2,
                                    "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                            }
                            SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                        }
                        else if (Tondd_Str != "" && Tondd_Str == giatriCol2 && pendingCode == "")
                        {
                            SalesDetailGrid.Rows.Add("", null, "", "", "", "", "", "", "",
                                StringPool.ReadString(71957),
                                Tondd_Str,
                                "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                            SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                        }

                        // When the difference is non-empty and differs from the amount, two rows
                        // follow: column 5 formatted under label 71972, then the difference under
                        // label 71957. This FormatAmount call has no local catch, so a failure
                        // here ends the loop.
                        if (Tondd_Str != "" && Tondd_Str != giatriCol2)
                        {
                            SalesDetailGrid.Rows.Add("", null, "", "", "", "", "", "", "",
                                StringPool.ReadString(71972),
                                FormatAmount(SoDu_SD.ToString()),
                                "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                            SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;

                            SalesDetailGrid.Rows.Add("", null, "", "", "", "", "", "", "",
                                StringPool.ReadString(71957),
                                Tondd_Str,
                                "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                            SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                        }
                    }
                    else if (loaiGD == StringPool.ReadString(1943) || loaiGD == StringPool.ReadString(1946))
                    {
                        try
                        {
                            itemName = dong[8].ToString();
                            if (itemName == "")
                            {
                                itemName = StringPool.ReadString(1949);
                            }
                        }
                        catch
                        {
                            itemName = StringPool.ReadString(1949);
                        }

                        SalesDetailGrid.Rows.Add("", null, "", "", "", "",
                            itemName,
                            "", "", "",
                            giatriCol2,
                            "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);

                        if (Tondd_Str != "" && Tondd_Str != giatriCol2)
                        {
                            SalesDetailGrid.Rows.Add("", null, "", "", "", "", "", "", "",
                                StringPool.ReadString(71972),
                                FormatAmount(SoDu_SD.ToString()),
                                "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                            SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;

                            SalesDetailGrid.Rows.Add("", null, "", "", "", "", "", "", "",
                                StringPool.ReadString(71957),
                                Tondd_Str,
                                "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                            SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                        }
                    }
                    else if (loaiGD == StringPool.ReadString(63473))
                    {
                        SalesDetailGrid.Rows.Add("", null, "", "", "", "",
                            StringPool.ReadString(71995),
                            "", "", "",
                            StringPool.ReadString(1768) + giatriCol2,
                            "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                    }
                    else
                    {
                        SalesDetailGrid.Rows.Add("", null, "", "", "", "",
                            StringPool.ReadString(72012),
                            "", "", "",
                            giatriCol2,
                            "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);

                        if (Tondd_Str != "")
                        {
                            if (Tondd_Str != giatriCol2)
                            {
                                SalesDetailGrid.Rows.Add("", null, "", "", "", "", "", "", "",
                                    StringPool.ReadString(71972),
                                    FormatAmount(SoDu_SD.ToString()),
                                    "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                                SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;

                                SalesDetailGrid.Rows.Add("", null, "", "", "", "", "", "", "",
                                    StringPool.ReadString(71957),
                                    Tondd_Str,
                                    "", "", "", documentKey, loaiGD, dong[3].ToString(), "", Tondd_Str);
                                SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                            }
                        }
                    }

                    rowIndex++;
                }
            }
            catch (Exception ex)
            {
                // A failure in any record stops the whole pass. Rows and totals from earlier
                // records are kept and still reach the summary below.
                ShowMessageDialog(ex.Message, "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
            }

            try
            {
                // CurrentRow is null when the grid is empty, so the deselect throws and the empty
                // catch ignores it.
                SalesDetailGrid.ClearSelection();
                SalesDetailGrid.CurrentRow.Selected = false;
            }
            catch
            {
            }

            // Rows added before an exception still count here, so totals show even after an error
            // message.
            if (SalesDetailGrid.RowCount > 0)
            {
                codeTextBox2.Text = FormatAmount(TongThu.ToString());
                nameTextBox.Text = FormatAmount(TongChi.ToString());

                // When an adjustment-type record was seen, balanceBox is left to BuildReport2.
                // Otherwise the balance is TongThu minus TongChi, for example 300 minus 400 gives
                // -100.
                if (hasAdjustment)
                {
                    BuildReport2();
                }
                else
                {
                    SoDu_SD = TongThu - TongChi;
                    balanceBox.Text = FormatAmount(SoDu_SD.ToString());
                }

                itemsAllSelected = true;
            }
            else
            {
                // With no rows at all, the three boxes get the same pool 1377 text as the
                // bad-range case, and pool message 72041 is shown.
                codeTextBox2.Text = StringPool.ReadString(1377);
                nameTextBox.Text = StringPool.ReadString(1377);
                balanceBox.Text = StringPool.ReadString(1377);

                ShowMessageDialog(StringPool.ReadString(72041), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
            }

            // Resets the form's own Cursor property. The wait cursor was set through
            // Cursor.Current before the query.
            Cursor = Cursors.Default;
        }
    }
}
