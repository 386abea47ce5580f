/*
 * Builds and runs a report query for one entered code, then fills orderGrid with the matching
 * records and shows their running balance total in amountBox. LoadReport2 first picks a filter
 * fragment from reportTypeCombo, checks that the code in amountTextBox returns rows, and then
 * assembles the main query from that code, an optional whole-day date range and a closing fragment
 * chosen by cbTT. Each result record gives a blue summary row when column 11 matches one of the
 * listed values. When bool_refresh_ChiTietHoaDon is true, teal detail, note and balance rows
 * follow, with their layout chosen by column 11. The method works through form-level fields such
 * as resultTable, rowIndex, lai and tongSi, so their values are overwritten on every call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
    /// <summary>
    /// Main window.
    /// </summary>
    public partial class Form1 : System.Windows.Forms.Form
    {
		
        #region Events
		
		#region Buttons and Tabpages        
        /// <summary>
        /// Runs in three stages: validate the code and build the query text, load and render every
        /// record, then clear the selection and show the summed balance. It leaves early only in
        /// the first stage, before the wait cursor is set, so no return path leaves the cursor
        /// changed.
        /// </summary>
        private void LoadReport2()
        {
            // Get the payment type and save to a string.
            long long_giother = 0;
            // Stays empty for combo indexes 0, 1, 7 and anything above 11, so those report types
            // append no extra filter to the main query.
            string stringSQL = "";
            if (reportTypeCombo.SelectedIndex == 2)
            {
                stringSQL = StringPool.ReadString(70608);
            }
            else if (reportTypeCombo.SelectedIndex == 3)
            {
                stringSQL = StringPool.ReadString(70746);
            }
            else if (reportTypeCombo.SelectedIndex == 4)
            {
                stringSQL = StringPool.ReadString(70809);
            }
            else if (reportTypeCombo.SelectedIndex == 5)
            {
                stringSQL = StringPool.ReadString(71037);
            }
            else if (reportTypeCombo.SelectedIndex == 6)
            {
                stringSQL = StringPool.ReadString(71074);
            }
            else if (reportTypeCombo.SelectedIndex == 8)
            {
                // Indexes 8 to 11 place the searchBox text between two pooled pieces, doubling
                // each single quote first; for example, O'Hara becomes O''Hara inside the query
                // text.
                stringSQL = StringPool.ReadString(71111) + searchBox.Text.Replace("'", "''") + StringPool.ReadString(71158);
            }
            else if (reportTypeCombo.SelectedIndex == 9)
            {
                stringSQL = StringPool.ReadString(71165) + searchBox.Text.Replace("'", "''") + StringPool.ReadString(71158);
            }
            else if (reportTypeCombo.SelectedIndex == 10)
            {
                stringSQL = StringPool.ReadString(72486) + searchBox.Text.Replace("'", "''") + StringPool.ReadString(71158);
            }
            else if (reportTypeCombo.SelectedIndex == 11)
            {
                stringSQL = StringPool.ReadString(71308) + searchBox.Text.Replace("'", "''") + StringPool.ReadString(71158);
            }

            // If the search field is empty then give error and reset the values.
            if (amountTextBox.Text == "")
            {
                // After the message, both text boxes are cleared and focus returns to codeTextBox,
                // so the user starts the entry again from the code field.
                ShowMessageDialog(StringPool.ReadString(72527), "", "", "", "", "", StringPool.ReadString(2203), 270, 147, false);
                codeTextBox.Text = "";
                amountTextBox.Text = "";
                codeTextBox.Focus();
                return;
            }

            string sqlS = "";
            TimeSpan worktime;
            long long_tongTM;
            int tt;
            try
            {
                resultTable = dataAccess.ExecuteQuery(StringPool.ReadString(72560) + amountTextBox.Text.Replace("'", "''"));
                if (resultTable.Rows.Count > 0)
                {
                    if (dateCheckBox.Checked)
                    {
                        // Moves the start to midnight and the end to 23:59:59, so both boundary
                        // days are fully included; for example, from 5th 14:30 and to 7th 09:00
                        // become 5th 00:00:00 and 7th 23:59:59.
                        dateFrom.Value = new DateTime(dateFrom.Value.Year, dateFrom.Value.Month, dateFrom.Value.Day, 0, 0, 0);
                        datePicker.Value = new DateTime(datePicker.Value.Year, datePicker.Value.Month, datePicker.Value.Day, 23, 59, 59);
                        worktime = datePicker.Value - dateFrom.Value;
                        // Compares only the Seconds component of the span. After the normalization
                        // above, a valid range gives 59, for example 2 days 23:59:59. An end day
                        // earlier than the start day gives -1, for example from 7th 00:00:00 to
                        // 5th 23:59:59 is -1 day 00:00:01.
                        if (worktime.Seconds < 0)
                        {
                            ShowMessageDialog(StringPool.ReadString(71367), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                            // Resets the total box to the same pooled value used when no rows are
                            // found, and empties the grid so no stale report stays visible.
                            amountBox.Text = StringPool.ReadString(1377);
                            orderGrid.Rows.Clear();
                            return;
                        }
                        else
                        {
                            // cbTT index 0 ends the query with fragment 71780 and any other index
                            // with 71843. The rest of the query is the same, with both dates
                            // formatted through pattern 2407.
                            if (cbTT.SelectedIndex == 0)
                            {
                                sqlS = StringPool.ReadString(72667) + amountTextBox.Text.Replace("'", "''") + StringPool.ReadString(72746) + string.Format(StringPool.ReadString(2407), dateFrom.Value) + StringPool.ReadString(71765) + string.Format(StringPool.ReadString(2407), datePicker.Value) + stringSQL + StringPool.ReadString(71780);
                            }
                            else
                            {
                                sqlS = StringPool.ReadString(72667) + amountTextBox.Text.Replace("'", "''") + StringPool.ReadString(72746) + string.Format(StringPool.ReadString(2407), dateFrom.Value) + StringPool.ReadString(71765) + string.Format(StringPool.ReadString(2407), datePicker.Value) + stringSQL + StringPool.ReadString(71843);
                            }
                        }
                    }
                    else
                    {
                        // Without the date check the date portion is left out entirely. The code,
                        // the report filter and the cbTT ending are still joined in the same
                        // order.
                        if (cbTT.SelectedIndex == 0)
                        {
                            sqlS = StringPool.ReadString(72667) + amountTextBox.Text.Replace("'", "''") + stringSQL + StringPool.ReadString(71780);
                        }
                        else
                        {
                            sqlS = StringPool.ReadString(72667) + amountTextBox.Text.Replace("'", "''") + stringSQL + StringPool.ReadString(71843);
                        }
                    }
                }
                else
                {
                    ShowMessageDialog(StringPool.ReadString(72801), "", "", "", "", "", StringPool.ReadString(2203), 270, 147, false);
                    codeTextBox.Text = "";
                    amountTextBox.Text = "";
                    codeTextBox.Focus();
                    return;
                }
            }
            catch
            {
                ShowMessageDialog(StringPool.ReadString(72801), "", "", "", "", "", StringPool.ReadString(2203), 270, 147, false);
                codeTextBox.Text = "";
                amountTextBox.Text = "";
                codeTextBox.Focus();
                return;
            }

            // The grid and the running total are reset only after the query text is built and
            // checked, so a failed check leaves the previous report on screen.
            Cursor.Current = Cursors.WaitCursor;
            orderGrid.Rows.Clear();
            long_tongTM = 0;

            try
            {
                resultTable = dataAccess.ExecuteQuery(sqlS);
                // Uses the form-level rowIndex as the loop counter, so its last value after the
                // loop is the count of records processed.
                for (rowIndex = 0; rowIndex <= resultTable.Rows.Count - 1; rowIndex++)
                {
                    remark = resultTable.Rows[rowIndex][6].ToString();
                    // Column 13 is an optional '#'-separated note. It is split and shown further
                    // down only when it is non-empty.
                    pendingCode = resultTable.Rows[rowIndex][13].ToString();
                    documentKey = resultTable.Rows[rowIndex][0].ToString();
                    tongSi = resultTable.Rows[rowIndex][1].ToString();
                    long_giother = 0;
                    long_giother = Convert.ToInt64(resultTable.Rows[rowIndex][5].ToString());
                    // Balance is column 1 minus column 5; for example, 500000 - 200000 = 300000,
                    // which is added to long_tongTM. Non-integer text in either column throws and
                    // ends the loop through the outer catch.
                    long_lai = Convert.ToInt64(resultTable.Rows[rowIndex][1].ToString()) - Convert.ToInt64(resultTable.Rows[rowIndex][5].ToString());
                    lai = long_lai.ToString();
                    long_tongTM += Convert.ToInt64(lai);

                    try
                    {
                        // Formatting failures are swallowed, so tongSi and lai then keep their
                        // plain digit text.
                        tongSi = FormatAmount(tongSi);
                    } catch { }
                    try
                    {
                        lai = FormatAmount(lai);
                    } catch { }
                    // A formatted balance equal to pooled value 1377 is blanked. The later checks
                    // of lai against "" then skip every balance row for this record.
                    if (lai == StringPool.ReadString(1377)) { lai=""; }
                    // Column 7 is parsed as a date and shown with pattern 1724. A value that
                    // cannot be parsed throws into the outer catch.
                    dateText = (string.Format(StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[rowIndex][7].ToString())));

                    // Column 11 selects the branch. Every branch adds the same 18-cell row:
                    // ordinal, checkbox image, date, column 3, key, blanks, "amount + separator +
                    // balance", a pooled label, then hidden copies of the key, column 11, column
                    // 3, column 10 and lai.
                    if (resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(1377) || resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(71910))
                    {
                        orderGrid.Rows.Add((rowIndex + 1).ToString(), ImageResources.Checked_Checkbox_256, dateText, resultTable.Rows[rowIndex][3].ToString(), documentKey, "", "", "", "", "", "", tongSi + StringPool.ReadString(2580) + lai, StringPool.ReadString(2031), documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), resultTable.Rows[rowIndex][10].ToString(), lai);
                    }
                    else if (resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(1867))
                    {
                        orderGrid.Rows.Add((rowIndex + 1).ToString(), ImageResources.Checked_Checkbox_256, dateText, resultTable.Rows[rowIndex][3].ToString(), documentKey, "", "", "", "", "", "", tongSi + StringPool.ReadString(2580) + lai, StringPool.ReadString(2031), documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), resultTable.Rows[rowIndex][10].ToString(), lai);
                    }
                    else if (resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(1870))
                    {
                        orderGrid.Rows.Add((rowIndex + 1).ToString(), ImageResources.Checked_Checkbox_256, dateText, resultTable.Rows[rowIndex][3].ToString(), documentKey, "", "", "", "", "", "", tongSi + StringPool.ReadString(2580) + lai, StringPool.ReadString(2031), documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), resultTable.Rows[rowIndex][10].ToString(), lai);
                    }
                    else if (resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(1943) || resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(1946))
                    {
                        orderGrid.Rows.Add((rowIndex + 1).ToString(), ImageResources.Checked_Checkbox_256, dateText, resultTable.Rows[rowIndex][3].ToString(), documentKey, "", "", "", "", "", "", tongSi + StringPool.ReadString(2580) + lai, StringPool.ReadString(2031), documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), resultTable.Rows[rowIndex][10].ToString(), lai);
                    }
                    else if (resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(63473))
                    {
                        orderGrid.Rows.Add((rowIndex + 1).ToString(), ImageResources.Checked_Checkbox_256, dateText, resultTable.Rows[rowIndex][3].ToString(), documentKey, "", "", "", "", "", "", tongSi + StringPool.ReadString(2580) + lai, StringPool.ReadString(2031), documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), resultTable.Rows[rowIndex][10].ToString(), lai);
                    }
                    else if (resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(71904))
                    {
                        orderGrid.Rows.Add((rowIndex + 1).ToString(), ImageResources.Checked_Checkbox_256, dateText, resultTable.Rows[rowIndex][3].ToString(), documentKey, "", "", "", "", "", "", tongSi + StringPool.ReadString(2580) + lai, StringPool.ReadString(2031), documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), resultTable.Rows[rowIndex][10].ToString(), lai);
                    }
                    else if (resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(71907))
                    {
                        // This one type is the only summary row that puts pooled text 8063 in the
                        // sixth cell instead of leaving it blank.
                        orderGrid.Rows.Add((rowIndex + 1).ToString(), ImageResources.Checked_Checkbox_256, dateText, resultTable.Rows[rowIndex][3].ToString(), documentKey, StringPool.ReadString(8063), "", "", "", "", "", tongSi + StringPool.ReadString(2580) + lai, StringPool.ReadString(2031), documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), resultTable.Rows[rowIndex][10].ToString(), lai);
                    }

                    // Colours the row added last, the summary row just added, white on deep sky
                    // blue, which sets it apart from the teal and default detail rows below it.
                    orderGrid.Rows[orderGrid.RowCount - 1].DefaultCellStyle.ForeColor = System.Drawing.Color.White;
                    orderGrid.Rows[orderGrid.RowCount - 1].DefaultCellStyle.BackColor = System.Drawing.Color.DeepSkyBlue;

                    // Detail rows are added only when this flag is set. Otherwise the grid holds
                    // summary rows alone, and the total is still summed the same way.
                    if (bool_refresh_ChiTietHoaDon == true)
                    {
                        if (resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(1377) || resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(1867) || resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(1870) || resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(71910) || resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(71907))
                        {
                            // For these five types column 8 holds item entries joined by pooled
                            // delimiter 1856. They are read in groups of seven pieces, and only
                            // pieces 0 to 5 of each group are used.
                            entryParts = resultTable.Rows[rowIndex][8].ToString().Split(new string[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
                            splitCount = 0;
                            // A final group shorter than six pieces makes entryParts[tt + n]
                            // throw. The outer catch then ends the load for all remaining records.
                            for (tt = 0; tt < entryParts.Length; tt += 7)
                            {
                                // Piece 0 is shown in the eleventh cell, and it is blanked when it
                                // equals pooled value 1377.
                                existingAmountText = entryParts[tt].ToString();
                                if (existingAmountText == StringPool.ReadString(1377))
                                {
                                    existingAmountText = "";
                                }

                                itemName = entryParts[tt + 1].ToString();
                                itemUnit = entryParts[tt + 2].ToString();
                                // Pieces 3 to 5 have pooled text 1765 stripped, so the remaining
                                // digits can be converted below.
                                currentValue = entryParts[tt + 3].ToString().Replace(StringPool.ReadString(1765), "");
                                amountText = entryParts[tt + 4].ToString().Replace(StringPool.ReadString(1765), "");
                                giaBanHang = entryParts[tt + 5].ToString().Replace(StringPool.ReadString(1765), "");

                                try
                                {
                                    // Line total is piece 3 as a double times piece 4 as a long;
                                    // for example, "12.5" and "4" give 50. Either conversion
                                    // failing sets the total to 0.
                                    doubleTongCong = Convert.ToDouble(currentValue) * Convert.ToInt64(amountText);
                                }
                                catch
                                {
                                    doubleTongCong = 0;
                                }

                                try
                                {
                                    currentValue = FormatCurrencyText(currentValue);
                                }
                                catch { }
                                try
                                {
                                    amountText = FormatAmount(amountText);
                                }
                                catch { }
                                try
                                {
                                    // ttc is not reset for each group, so if formatting fails here
                                    // the row shows the ttc value left from earlier.
                                    ttc = FormatAmount(doubleTongCong.ToString());
                                }
                                catch { }

                                // For type 71907 the unit price and the line total are prefixed
                                // with pooled text 1768. Other types show the bare formatted
                                // values.
                                if (resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(71907))
                                {
                                    orderGrid.Rows.Add("", null, "", "", "", itemName, itemUnit, StringPool.ReadString(1768) + currentValue, amountText, StringPool.ReadString(1768) + ttc, existingAmountText, "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                }
                                else
                                {
                                    orderGrid.Rows.Add("", null, "", "", "", itemName, itemUnit, currentValue, amountText, ttc, existingAmountText, "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                }
                                splitCount += 1;
                            }

                            // If the special note is not empty then add it to the rows.
                            if (pendingCode != "")
                            {
                                try
                                {
                                    // The note needs at least four parts when there are two or
                                    // more groups (parts 0 to 3), and three parts otherwise. A
                                    // shorter note throws into the empty catch, so only the note
                                    // rows added before the throw remain.
                                    splitParts = pendingCode.Split('#');
                                    // With several items, part 3 is shown first under label 1873.
                                    // Part 0 then picks the label, 1896 or 71913, for the row
                                    // built from part 1 and part 2.
                                    if (splitCount >= 2)
                                    {
                                        if (splitParts[0].ToString() == StringPool.ReadString(1377))
                                        {
                                            orderGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(1873), splitParts[3].ToString(), "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                            orderGrid.Rows[orderGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                            orderGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(1896) + splitParts[1].ToString() + StringPool.ReadString(1915), splitParts[2].ToString(), "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                            orderGrid.Rows[orderGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                        }
                                        else
                                        {
                                            orderGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(1873), splitParts[3].ToString(), "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                            orderGrid.Rows[orderGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                            orderGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71913) + splitParts[1].ToString() + StringPool.ReadString(1915), splitParts[2].ToString(), "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                            orderGrid.Rows[orderGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                        }
                                    }
                                    else
                                    {
                                        if (splitParts[0].ToString() == StringPool.ReadString(1377))
                                        {
                                            orderGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(1896) + splitParts[1].ToString() + StringPool.ReadString(1915), splitParts[2].ToString(), "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                            orderGrid.Rows[orderGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                        }
                                        else
                                        {
                                            orderGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71913) + splitParts[1].ToString() + StringPool.ReadString(1915), splitParts[2].ToString(), "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                            orderGrid.Rows[orderGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                        }

                                        // Formatted balance equals formatted amount when column 5
                                        // is 0; for example, 300000 - 0 gives equal strings and
                                        // label 71926, otherwise label 1922.
                                        if (lai != "" && lai == tongSi)
                                        {
                                            orderGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71926), tongSi, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                        }
                                        else
                                        {
                                            orderGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(1922), tongSi, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                        }
                                        orderGrid.Rows[orderGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                    }
                                }
                                catch
                                {
                                }
                            }

                            // Subtotal for multi-item records. The first four types pick the label
                            // by comparing balance and amount, and type 71907 always uses label
                            // 1922 with the 1768 prefix.
                            if (splitCount >= 2)
                            {
                                if (resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(1377) || resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(1867) || resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(1870) || resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(71910))
                                {
                                    if (lai != "" && lai == tongSi)
                                    {
                                        orderGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71926), tongSi, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                    }
                                    else
                                    {
                                        orderGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(1922), tongSi, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                    }
                                }
                                else
                                {
                                    orderGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(1922), StringPool.ReadString(1768) + tongSi, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                }
                                orderGrid.Rows[orderGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                            }
                            else if (lai != "")
                            {
                                if (lai == tongSi && pendingCode == "")
                                {
                                    orderGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71957), lai, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                    orderGrid.Rows[orderGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                }
                            }

                            // The single & still gives the same true or false result as && because
                            // both sides are bools. A partly settled record, for example 500000
                            // with 200000 in column 5, adds a row showing 200000 and a row showing
                            // 300000.
                            if (lai != "" & lai != tongSi)
                            {
                                orderGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71972), FormatAmount(long_giother.ToString()), "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                orderGrid.Rows[orderGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                orderGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71957), lai, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                orderGrid.Rows[orderGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                            }
                        }
                        else if (resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(1943) || resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(1946))
                        {
                            try
                            {
                                // Column 8 gives the row's description, and pooled text 1949 is
                                // used when it is empty or cannot be read.
                                itemName = resultTable.Rows[rowIndex][8].ToString();
                                if (itemName == "")
                                {
                                    itemName = StringPool.ReadString(1949);
                                }
                            }
                            catch
                            {
                                itemName = StringPool.ReadString(1949);
                            }
                            orderGrid.Rows.Add("", null, "", "", "", itemName, "", "", "", tongSi, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);

                            // Same pair of balance rows as for itemised records, shown only when
                            // something was deducted and a balance is left.
                            if (lai != "" && lai != tongSi)
                            {
                                orderGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71972), FormatAmount(long_giother.ToString()), "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                orderGrid.Rows[orderGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                orderGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71957), lai, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                orderGrid.Rows[orderGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                            }
                        }
                        else if (resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(63473))
                        {
                            // Type 63473 gets one fixed-label row with the amount prefixed by
                            // pooled text 1768, and no balance rows.
                            orderGrid.Rows.Add("", null, "", "", "", StringPool.ReadString(71995), "", "", "", StringPool.ReadString(1768) + tongSi, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                        }
                        else
                        {
                            // Reached by type 71904 and by any column 11 value not matched above,
                            // so unmatched records still get a generic detail row.
                            orderGrid.Rows.Add("", null, "", "", "", StringPool.ReadString(72012), "", "", "", tongSi, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);

                            if (lai != "")
                            {
                                // Balance rows appear only when the balance differs from the
                                // amount. A record with nothing deducted shows just the generic
                                // row.
                                if (lai != tongSi)
                                {
                                    orderGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71972), FormatAmount(long_giother.ToString()), "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                    orderGrid.Rows[orderGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                    orderGrid.Rows.Add("", null, "", "", "", "", "", "", StringPool.ReadString(71957), lai, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", lai);
                                    orderGrid.Rows[orderGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows the exception text. Rows and the total built up to this point are kept and
                // still displayed below.
                ShowMessageDialog(ex.Message, "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
            }

            // Remove the dark blue highlights so the result is cleaner
            try
            {
                // CurrentRow is null when the grid is empty, so setting Selected on it can throw.
                // The empty catch absorbs that, leaving no row highlighted.
                orderGrid.ClearSelection();
                orderGrid.CurrentRow.Selected = false;
            }
            catch
            {

            }

            // Display total.
            if (orderGrid.RowCount > 0)
            {
                // Shows the sum of all balances; for example, records with balances 300000 and 0
                // give 300000. isEditing is set only when at least one row exists.
                amountBox.Text = FormatAmount(long_tongTM.ToString());
                isEditing = true;
            }
            else
            {
                // No rows means the total box shows the pooled reset value, followed by a message.
                amountBox.Text = StringPool.ReadString(1377);
                ShowMessageDialog(StringPool.ReadString(72041), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
            }
            Cursor.Current = Cursors.Default;
        }
	#endregion
        #endregion
    }
}
