/*
 * Builds a searchable report of documents and their line entries into resultGrid2 for a chosen
 * date range and filter. Pressing Return in the search box opens the data connection, runs
 * RunReport and closes the connection again, so RunReport expects an open connection from its
 * caller. RunReport turns the filter index and search text into a query fragment, queries a table,
 * and writes a coloured header row for each document followed by one row per packed entry. It
 * keeps its working values (result table, row index, running total and entry fields) in form
 * fields rather than locals, and orderNumber holds the running total that ends up in
 * totalTextBox4.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Resources;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        private void HandleSearchClick2(object sender, EventArgs e)
        {
            // A search text that contains the pooled marker string is rejected with a dialog and
            // focus goes back to the box; any other text goes on to ProcessWarrantyOrder.
            if (SearchTextBox.Text.Contains(StringPool.ReadString(1627)))
            {
                ShowMessageDialog(StringPool.ReadString(5140), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
                SearchTextBox.Focus();
            }
            else
            {
                ProcessWarrantyOrder();
            }
        }

        private void FocusSearchBox5(object sender, EventArgs e)
        {
            searchTextBox3.Select();
        }

        private void HideSuggestion(object sender, EventArgs e)
        {
            suggestionLabel.Hide();
        }

        /// <summary>
        /// Only the Return key triggers a search; the connection is opened before RunReport and
        /// closed after it returns, including after RunReport's early returns on a bad date range
        /// or a query error.
        /// </summary>
        private void HandleEnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                checkIconLabel.Image = ImageResources.Checked_Checkbox_256;
                dataAccess.OpenConnection();
                RunReport();
                dataAccess.CloseConnection();
            }
        }

        private void RunReport()
        {
            // orderNumber is reset here because the entry loop below only ever adds to it, so a
            // second search would otherwise keep the previous total.
            isSearching = true;
            checkIconLabel.Image = ImageResources.Checked_Checkbox_256;
            orderNumber = 0;
            string keyWord = "";
            // Each filter index picks a pooled query fragment; where search text is spliced in,
            // single quotes are doubled so the text stays inside its literal. Index 5 and any
            // index above 10 leave keyWord empty, so only the date range applies.
            if (filterComboBox3.SelectedIndex == 0)
            {
                // Index 0 strips diacritics and lowercases the text, while index 8 strips
                // diacritics without lowercasing, and 6, 7, 9 and 10 use the text as typed.
                keyWord = StringPool.ReadString(94398) + RemoveVietnameseDiacritics(searchTextBox3.Text).ToLower().Replace("'", "''") + StringPool.ReadString(71158);
            }
            else if (filterComboBox3.SelectedIndex == 1)
            {
                // Indices 1 to 4 use fixed fragments that ignore the search text; 2 and 4 share
                // the same fragment and differ only in the query prefix chosen further down.
                keyWord = StringPool.ReadString(94457);
            }
            else if (filterComboBox3.SelectedIndex == 2)
            {
                keyWord = StringPool.ReadString(94510);
            }
            else if (filterComboBox3.SelectedIndex == 3)
            {
                keyWord = StringPool.ReadString(94581);
            }
            else if (filterComboBox3.SelectedIndex == 4)
            {
                keyWord = StringPool.ReadString(94510);
            }
            else if (filterComboBox3.SelectedIndex == 6)
            {
                keyWord = StringPool.ReadString(71165) + searchTextBox3.Text.Replace("'", "''") + StringPool.ReadString(71158);
            }
            else if (filterComboBox3.SelectedIndex == 7)
            {
                keyWord = StringPool.ReadString(71216) + searchTextBox3.Text.Replace("'", "''") + StringPool.ReadString(71158);
            }
            else if (filterComboBox3.SelectedIndex == 8)
            {
                keyWord = StringPool.ReadString(71257) + RemoveVietnameseDiacritics(searchTextBox3.Text).Replace("'", "''") + StringPool.ReadString(71158);
            }
            else if (filterComboBox3.SelectedIndex == 9)
            {
                keyWord = StringPool.ReadString(72486) + searchTextBox3.Text.Replace("'", "''") + StringPool.ReadString(71158);
            }
            else if (filterComboBox3.SelectedIndex == 10)
            {
                keyWord = StringPool.ReadString(71308) + searchTextBox3.Text.Replace("'", "''") + StringPool.ReadString(71158);
            }
            // The range is widened to whole days: the start snaps to 00:00:00 and the end to
            // 23:59:59, so a single picked day covers all of it.
            fromDatePicker3.Value = new DateTime(fromDatePicker3.Value.Year, fromDatePicker3.Value.Month, fromDatePicker3.Value.Day, 0, 0, 0);
            toDatePicker7.Value = new DateTime(toDatePicker7.Value.Year, toDatePicker7.Value.Month, toDatePicker7.Value.Day, 23, 59, 59);
            TimeSpan check = toDatePicker7.Value - fromDatePicker3.Value;
            // After that normalisation a reversed range always gives a Seconds part of -1: from
            // day D to day D-1 differs by minus one second, and from day D+1 to day D-1 by minus
            // one day and one second. A forward range, even on the same day, gives 59, so only
            // reversed ranges hit this branch.
            if (check.Seconds < 0)
            {
                // On a reversed range the grid is emptied but totalTextBox4 keeps its previous
                // text, and no query is run.
                ShowMessageDialog(StringPool.ReadString(71367), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                resultGrid2.Rows.Clear();
                return;
            }
            string strQuery;
            int intForI;
            // Only the query prefix varies with the filter (2 has its own, 3 and 4 share one, all
            // others share a third). The rest is always prefix, formatted start, pooled middle,
            // formatted end, keyWord and pooled suffix, so keyWord is appended after the date
            // bounds.
            if (filterComboBox3.SelectedIndex == 2)
            {
                strQuery = StringPool.ReadString(94749)
                    + string.Format(StringPool.ReadString(2407), fromDatePicker3.Value)
                    + StringPool.ReadString(71765)
                    + string.Format(StringPool.ReadString(2407), toDatePicker7.Value)
                    + keyWord
                    + StringPool.ReadString(71780);
            }
            else if (filterComboBox3.SelectedIndex == 3)
            {
                strQuery = StringPool.ReadString(95053)
                    + string.Format(StringPool.ReadString(2407), fromDatePicker3.Value)
                    + StringPool.ReadString(71765)
                    + string.Format(StringPool.ReadString(2407), toDatePicker7.Value)
                    + keyWord
                    + StringPool.ReadString(71780);
            }
            else if (filterComboBox3.SelectedIndex == 4)
            {
                strQuery = StringPool.ReadString(95053)
                    + string.Format(StringPool.ReadString(2407), fromDatePicker3.Value)
                    + StringPool.ReadString(71765)
                    + string.Format(StringPool.ReadString(2407), toDatePicker7.Value)
                    + keyWord
                    + StringPool.ReadString(71780);
            }
            else
            {
                strQuery = StringPool.ReadString(95359)
                    + string.Format(StringPool.ReadString(2407), fromDatePicker3.Value)
                    + StringPool.ReadString(71765)
                    + string.Format(StringPool.ReadString(2407), toDatePicker7.Value)
                    + keyWord
                    + StringPool.ReadString(71780);
            }
            Cursor.Current = Cursors.WaitCursor;
            resultGrid2.Rows.Clear();
            try
            {
                // Columns are read by position below, so any change to the query's column order
                // has to be matched here: 0 is the document key, 3 a shown text, 7 the date, 8 the
                // packed entries, 10, 11, 13, 14, 16 and 17 the other header values.
                resultTable = dataAccess.QueryTable(strQuery);
                rowIndex = 0;
                while (rowIndex < resultTable.Rows.Count)
                {
                    remark = resultTable.Rows[rowIndex][6].ToString();
                    itemCodeText = resultTable.Rows[rowIndex][17].ToString();
                    documentKey = resultTable.Rows[rowIndex][0].ToString();
                    dateText = string.Format(StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[rowIndex][7].ToString()));
                    // The approved date from column 14 is shown only when column 13 equals pooled
                    // string 2031; otherwise that cell is blank, so column 14 is not parsed at
                    // all.
                    if (resultTable.Rows[rowIndex][13].ToString() == StringPool.ReadString(2031))
                    {
                        approvedDateText = string.Format(StringPool.ReadString(2228), Convert.ToDateTime(resultTable.Rows[rowIndex][14].ToString()));
                    }
                    else
                    {
                        approvedDateText = "";
                    }
                    // The completed date from column 16 is shown only when column 11 matches one
                    // of two pooled values.
                    if (resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(63473) || resultTable.Rows[rowIndex][11].ToString() == StringPool.ReadString(71904))
                    {
                        completedDateText = string.Format(StringPool.ReadString(2228), Convert.ToDateTime(resultTable.Rows[rowIndex][16].ToString()));
                    }
                    else
                    {
                        completedDateText = "";
                    }
                    // The header row takes all 21 cells: a 1-based serial number, the icon, the
                    // date, column 3, the key, the item code, seven blanks where entry rows put
                    // their values, the two dates, column 10, pooled string 2031, then the key,
                    // column 11 and column 3 again in the same trailing places that entry rows
                    // fill.
                    resultGrid2.Rows.Add(
                        (rowIndex + 1).ToString(),
                        ImageResources.Checked_Checkbox_256,
                        dateText,
                        resultTable.Rows[rowIndex][3].ToString(),
                        documentKey,
                        itemCodeText,
                        "",
                        "",
                        "",
                        "",
                        "",
                        "",
                        "",
                        approvedDateText,
                        completedDateText,
                        resultTable.Rows[rowIndex][10].ToString(),
                        StringPool.ReadString(2031),
                        documentKey,
                        resultTable.Rows[rowIndex][11].ToString(),
                        resultTable.Rows[rowIndex][3].ToString(),
                        ""
                    );
                    // RowCount - 1 is the row just added, so only header rows get the
                    // white-on-blue style and entry rows keep the default look.
                    resultGrid2.Rows[resultGrid2.RowCount - 1].DefaultCellStyle.ForeColor = Color.White;
                    resultGrid2.Rows[resultGrid2.RowCount - 1].DefaultCellStyle.BackColor = Color.DeepSkyBlue;
                    // Column 8 packs all entries of a document into one string; after splitting on
                    // the pooled separator each entry takes 12 consecutive fields, which is why
                    // the loop steps by 12.
                    entryParts = resultTable.Rows[rowIndex][8].ToString().Split(new[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
                    splitCount = 0;
                    // Each group reads field offsets 0 to 6 and 8; offsets 7 and 9 to 11 are
                    // skipped. A trailing group with fewer than nine fields throws past the end of
                    // entryParts, which lands in the outer catch and clears the whole grid.
                    for (intForI = 0; intForI < entryParts.Length; intForI = intForI + 12)
                    {
                        // With filter 0 only entries whose name contains the search text, both
                        // compared without diacritics and in lower case, are shown and added to
                        // the total. The document's header row has already been added, so a
                        // document with no matching entry still shows as a lone header.
                        if (filterComboBox3.SelectedIndex == 0)
                        {
                            itemName = entryParts[intForI].ToString();
                            if (RemoveVietnameseDiacritics(itemName).ToLower().Contains(RemoveVietnameseDiacritics(searchTextBox3.Text).ToLower()))
                            {
                                splitDescription = entryParts[intForI + 1].ToString();
                                splitQuantity = entryParts[intForI + 2].ToString();
                                currentValue = entryParts[intForI + 3].ToString();
                                amountText = entryParts[intForI + 4].ToString();
                                try
                                {
                                    // The amount has pooled string 1765 removed before parsing; if
                                    // it still does not parse as Int64 the empty catch leaves the
                                    // total unchanged, yet the entry row is still added with its
                                    // text as shown.
                                    orderNumber = orderNumber + Convert.ToInt64(amountText.Replace(StringPool.ReadString(1765), ""));
                                }
                                catch
                                {

                                }
                                splitNote = entryParts[intForI + 5].ToString();
                                splitStatus = entryParts[intForI + 6].ToString();
                                // Offset 8 equal to pooled string 2031 puts the pooled marker
                                // 95661 into the last cell; otherwise that cell is empty. The two
                                // Add calls differ only in that cell.
                                if (entryParts[intForI + 8].ToString() == StringPool.ReadString(2031))
                                {
                                    // Entry rows leave serial number, icon, date and header texts
                                    // blank, put the entry fields in the cells the header row
                                    // leaves empty, and repeat the document key, column 11 and
                                    // column 3 in the same trailing places as the header.
                                    resultGrid2.Rows.Add(
                                        "",
                                        null,
                                        "",
                                        "",
                                        "",
                                        "",
                                        itemName,
                                        splitDescription,
                                        splitQuantity,
                                        currentValue,
                                        amountText,
                                        splitStatus,
                                        splitNote,
                                        "",
                                        "",
                                        "",
                                        "",
                                        documentKey,
                                        resultTable.Rows[rowIndex][11].ToString(),
                                        resultTable.Rows[rowIndex][3].ToString(),
                                        StringPool.ReadString(95661)
                                    );
                                }
                                else
                                {
                                    resultGrid2.Rows.Add(
                                        "",
                                        null,
                                        "",
                                        "",
                                        "",
                                        "",
                                        itemName,
                                        splitDescription,
                                        splitQuantity,
                                        currentValue,
                                        amountText,
                                        splitStatus,
                                        splitNote,
                                        "",
                                        "",
                                        "",
                                        "",
                                        documentKey,
                                        resultTable.Rows[rowIndex][11].ToString(),
                                        resultTable.Rows[rowIndex][3].ToString(),
                                        ""
                                    );
                                }
                            }
                        }
                        else
                        {
                            // Every filter except 0 shows every entry of each returned document,
                            // so any narrowing for those filters comes only from the query.
                            itemName = entryParts[intForI].ToString();
                            splitDescription = entryParts[intForI + 1].ToString();
                            splitQuantity = entryParts[intForI + 2].ToString();
                            currentValue = entryParts[intForI + 3].ToString();
                            amountText = entryParts[intForI + 4].ToString();
                            try
                            {
                                orderNumber = orderNumber + Convert.ToInt64(amountText.Replace(StringPool.ReadString(1765), ""));
                            }
                            catch
                            {

                            }
                            splitNote = entryParts[intForI + 5].ToString();
                            splitStatus = entryParts[intForI + 6].ToString();
                            if (entryParts[intForI + 8].ToString() == StringPool.ReadString(2031))
                            {
                                resultGrid2.Rows.Add(
                                    "",
                                    null,
                                    "",
                                    "",
                                    "",
                                    "",
                                    itemName,
                                    splitDescription,
                                    splitQuantity,
                                    currentValue,
                                    amountText,
                                    splitStatus,
                                    splitNote,
                                    "",
                                    "",
                                    "",
                                    "",
                                    documentKey,
                                    resultTable.Rows[rowIndex][11].ToString(),
                                    resultTable.Rows[rowIndex][3].ToString(),
                                    StringPool.ReadString(95661)
                                );
                            }
                            else
                            {
                                resultGrid2.Rows.Add(
                                    "",
                                    null,
                                    "",
                                    "",
                                    "",
                                    "",
                                    itemName,
                                    splitDescription,
                                    splitQuantity,
                                    currentValue,
                                    amountText,
                                    splitStatus,
                                    splitNote,
                                    "",
                                    "",
                                    "",
                                    "",
                                    documentKey,
                                    resultTable.Rows[rowIndex][11].ToString(),
                                    resultTable.Rows[rowIndex][3].ToString(),
                                    ""
                                );
                            }
                        }
                        // splitCount counts the groups read for the current document and is reset
                        // to 0 before each document's loop.
                        splitCount++;
                    }
                    rowIndex++;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the query or in reading rows, such as a bad date in column 7,
                // discards the partial grid and blanks the total instead of leaving half a report,
                // then shows the exception text.
                resultGrid2.Rows.Clear();
                totalTextBox4.Text = "";
                Cursor = Cursors.Default;
                ShowMessageDialog(ex.Message, "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                return;
            }
            try
            {
                // With an empty grid CurrentRow is null and the second line throws; the empty
                // catch lets the method go on to set the total and show the no-results message.
                resultGrid2.ClearSelection();
                resultGrid2.CurrentRow.Selected = false;
            }
            catch
            {

            }
            // orderNumber holds the sum of the parsed amounts of every shown entry across all
            // documents, and FormatAmount turns it into the text shown.
            totalTextBox4.Text = FormatAmount(
                orderNumber.ToString()
            );
            // RowCount counts header rows as well, so this message appears only when the query
            // returned no documents, not when filter 0 matched no entries.
            if (resultGrid2.RowCount <= 0)
            {
                ShowMessageDialog(StringPool.ReadString(72041), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
            }
            Cursor = Cursors.Default;
        }
    }
}
