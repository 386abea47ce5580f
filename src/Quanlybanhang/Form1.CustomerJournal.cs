/*
 * Backs two search panels of the form, each with a results grid. Each loader builds a query from a
 * search field choice, the typed text and an optional day range, runs it through dataAccess, and
 * fills its grid with one row per record, starting with an unchecked box. Key and button handlers
 * start the first loader, hint labels hide and reappear around the text boxes, and clicking a
 * result opens a NhatKyKhachHang dialog. Checked rows of the first grid are sent as per-row
 * updates, and the grid is then reloaded. The methods share form fields such as sqlQuery,
 * resultTable, rowIndex and statusText.
 */
using System;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        private void LoadSearchResults()
        {
            // Index 0 strips diacritics and lowercases the text, while indexes 1 and 2 use it as
            // typed. Any other index leaves only the base fragment. Single quotes are doubled so
            // the text stays inside a quoted SQL literal.
            string where1 = StringPool.ReadString(74949);

            if (searchFieldComboBox2.SelectedIndex == 0)
            {
                where1 = where1 + StringPool.ReadString(74980) + RemoveVietnameseDiacritics(searchValueTextBox.Text).ToLower().Replace("'", "''") + StringPool.ReadString(75013);
            }
            else if (searchFieldComboBox2.SelectedIndex == 1)
            {
                where1 = where1 + StringPool.ReadString(100135) + searchValueTextBox.Text.Replace("'", "''") + StringPool.ReadString(75013);
            }
            else if (searchFieldComboBox2.SelectedIndex == 2)
            {
                where1 = where1 + StringPool.ReadString(75018) + searchValueTextBox.Text.Replace("'", "''") + StringPool.ReadString(75013);
            }

            // The grid is cleared before any check, so a rejected date range leaves it empty.
            searchResultsGrid.Rows.Clear();
            string wheredate = "";
            logEntry = "";
            if (dateRangeCheckBox.Checked)
            {
                // Start is moved to 00:00:00 and end to 23:59:59, so the whole end day is
                // included. The pickers themselves are rewritten, not just the values used in the
                // query.
                startDatePicker.Value = new DateTime(startDatePicker.Value.Year, startDatePicker.Value.Month, startDatePicker.Value.Day, 0, 0, 0);
                endDatePicker.Value = new DateTime(endDatePicker.Value.Year, endDatePicker.Value.Month, endDatePicker.Value.Day, 23, 59, 59);
                TimeSpan t = endDatePicker.Value - startDatePicker.Value;
                // Because of those bounds, the span is a whole number of days plus 86,399 seconds.
                // Its Seconds component is 59 when the end day is on or after the start day, and
                // -1 otherwise. For example, start on day 5 and end on day 2 gives -3 days +
                // 86,399 s = -2 days -1 s.
                if (t.Seconds < 0)
                {
                    ShowMessageDialog(StringPool.ReadString(71367), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                    return;
                }
                wheredate = StringPool.ReadString(75047) + string.Format(StringPool.ReadString(75100), startDatePicker.Value) + StringPool.ReadString(71765) + string.Format(StringPool.ReadString(75100), endDatePicker.Value);
            }
            // The wait cursor is reset at the end of the method, but not on the early return
            // above.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // where1 and wheredate are concatenated between two pooled fragments. wheredate is
                // empty when the range box is unchecked.
                sqlQuery = StringPool.ReadString(100229) + where1 + wheredate + StringPool.ReadString(75295);
                resultTable = dataAccess.ExecuteQuery(sqlQuery);
                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                {
                    // Column 8 is mapped to display text by comparing it with three pooled values.
                    // If none match, statusText keeps whatever it held from the previous row or an
                    // earlier call.
                    string trangthai = resultTable.Rows[rowIndex][8].ToString();
                    if (trangthai == StringPool.ReadString(1377))
                    {
                        statusText = StringPool.ReadString(75348);
                    }
                    else if (trangthai == StringPool.ReadString(1867))
                    {
                        statusText = StringPool.ReadString(7174);
                    }
                    else if (trangthai == StringPool.ReadString(1870))
                    {
                        statusText = StringPool.ReadString(7128);
                    }
                    // Column 4 must convert to DateTime. If it does not, the exception is
                    // swallowed and filling stops, leaving only the rows added so far.
                    string ngay = string.Format(StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[rowIndex][4].ToString()));

                    // Grid cell 6 receives the record key from column 0. SaveCheckedRowsClick and
                    // OpenCustomerDiaryOnCellClick read it back from there.
                    searchResultsGrid.Rows.Add(false, ngay, resultTable.Rows[rowIndex][1].ToString(), resultTable.Rows[rowIndex][2].ToString(), resultTable.Rows[rowIndex][3].ToString(), statusText, resultTable.Rows[rowIndex][0].ToString());
                }
            }
            catch { }
            try
            {
                // CurrentRow is null when the grid is empty, so the second statement can throw.
                // The try keeps that from reaching the caller.
                searchResultsGrid.ClearSelection(); searchResultsGrid.CurrentRow.Selected = false;
            }
            catch { }

            if (searchResultsGrid.RowCount <= 0)
            {
                ShowMessageDialog(StringPool.ReadString(72041), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
            }

            Cursor.Current = Cursors.Default;
        }

        private void SearchTextBoxEnter(object sender, EventArgs e)
        {
            searchValueTextBox.Select();
        }

        private void HideSearchHint(object sender, EventArgs e)
        {
            searchHintLabel2.Hide();
        }

        private void SearchTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                LoadSearchResults();
            }
        }

        private void ShowSearchHintIfEmpty3(object sender, EventArgs e)
        {
            if (searchValueTextBox.Text == "")
            {
                searchHintLabel2.Show();
            }
        }

        private void SearchButtonClick(object sender, EventArgs e)
        {
            LoadSearchResults();
        }

        /// <summary>
        /// Cells[0] holds the checkbox value that LoadSearchResults adds as false, so the cast to
        /// bool matches those rows.
        /// </summary>
        private void SaveCheckedRowsClick(object sender, EventArgs e)
        {
            bool ischecked = false;
            for (int i = searchResultsGrid.RowCount - 1; i >= 0; i--)
            {
                if ((bool)searchResultsGrid.Rows[i].Cells[0].Value == true)
                {
                    ischecked = true;
                }
            }
            if (ischecked == false)
            {
                ShowMessageDialog(StringPool.ReadString(79328), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
            }
            else
            {
                // deletePrompted marks whether the first update has already succeeded. Only that
                // first result is checked, and later updates ignore their return value.
                deletePrompted = false;
                dataAccess.OpenConnection();
                for (int i = searchResultsGrid.RowCount - 1; i >= 0; i--)
                {
                    if ((bool)searchResultsGrid.Rows[i].Cells[0].Value == true)
                    {
                        try
                        {
                            // The statement is built from the key in grid cell 6, wrapped between
                            // two pooled fragments.
                            sqlQuery = StringPool.ReadString(100312) + searchResultsGrid.Rows[i].Cells[6].Value.ToString() + StringPool.ReadString(1627);
                            if (deletePrompted == false)
                            {
                                // If the first update reports failure, the connection is closed
                                // and a message shown. The method returns without reloading the
                                // grid.
                                if (!dataAccess.ExecuteUpdateRepairOnly(sqlQuery))
                                {
                                    dataAccess.CloseConnection();
                                    ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                                    return;
                                }
                                deletePrompted = true;
                            }
                            else
                            {
                                dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
                            }
                        }
                        catch { }
                    }
                }
                dataAccess.CloseConnection();
            }
            // Reached both after the updates and after the nothing-checked message, so the grid is
            // refreshed and checkboxes reset in either case.
            LoadSearchResults();
        }

        private void OpenCustomerDiaryOnCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on the header row has RowIndex -1 and opens nothing.
            if (e.RowIndex < 0)
            {
                return;
            }
            // The dialog gets the record key from cell 6 and false, and is shown modally, so the
            // form waits until it closes.
            NhatKyKhachHang nhatkycongviec = new NhatKyKhachHang(searchResultsGrid.Rows[e.RowIndex].Cells[6].Value.ToString(), false);
            nhatkycongviec.ShowDialog();
        }

        private void SecondSearchTextBoxEnter(object sender, EventArgs e)
        {
            secondSearchValueTextBox.Select();
        }

        private void HideSecondSearchHint(object sender, EventArgs e)
        {
            secondSearchHintLabel.Hide();
        }

        /// <summary>
        /// Follows LoadSearchResults but uses the second panel's controls. It uses different query
        /// fragments, reads status from column 9 and maps it to a shifted set of texts, and splits
        /// column 3 into several grid cells.
        /// </summary>
        private void LoadSecondSearchResults()
        {
            string where1 = StringPool.ReadString(74949);

            if (secondSearchFieldComboBox.SelectedIndex == 0)
            {
                where1 = where1 + StringPool.ReadString(100401) + RemoveVietnameseDiacritics(secondSearchValueTextBox.Text).ToLower().Replace("'", "''") + StringPool.ReadString(75013);
            }
            else if (secondSearchFieldComboBox.SelectedIndex == 1)
            {
                where1 = where1 + StringPool.ReadString(100135) + secondSearchValueTextBox.Text.Replace("'", "''") + StringPool.ReadString(75013);
            }
            else if (secondSearchFieldComboBox.SelectedIndex == 2)
            {
                where1 = where1 + StringPool.ReadString(75018) + secondSearchValueTextBox.Text.Replace("'", "''") + StringPool.ReadString(75013);
            }

            secondSearchResultsGrid.Rows.Clear();
            string wheredate = "";
            logEntry = "";
            if (secondDateRangeCheckBox.Checked)
            {
                secondStartDatePicker.Value = new DateTime(secondStartDatePicker.Value.Year, secondStartDatePicker.Value.Month, secondStartDatePicker.Value.Day, 0, 0, 0);
                secondEndDatePicker.Value = new DateTime(secondEndDatePicker.Value.Year, secondEndDatePicker.Value.Month, secondEndDatePicker.Value.Day, 23, 59, 59);
                TimeSpan t = secondEndDatePicker.Value - secondStartDatePicker.Value;
                if (t.Seconds < 0)
                {
                    ShowMessageDialog(StringPool.ReadString(71367), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                    return;
                }
                wheredate = StringPool.ReadString(75047) + string.Format(StringPool.ReadString(75100), secondStartDatePicker.Value) + StringPool.ReadString(71765) + string.Format(StringPool.ReadString(75100), secondEndDatePicker.Value);
            }
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                sqlQuery = StringPool.ReadString(100446) + where1 + wheredate + StringPool.ReadString(75295);
                resultTable = dataAccess.ExecuteQuery(sqlQuery);
                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                {
                    // Like the first loader, an unmatched status keeps the previous statusText.
                    string trangthai = resultTable.Rows[rowIndex][9].ToString();
                    if (trangthai == StringPool.ReadString(1377))
                    {
                        statusText = StringPool.ReadString(7174);
                    }
                    else if (trangthai == StringPool.ReadString(1867))
                    {
                        statusText = StringPool.ReadString(7128);
                    }
                    else if (trangthai == StringPool.ReadString(1870))
                    {
                        statusText = StringPool.ReadString(8352);
                    }
                    string ngay = string.Format(StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[rowIndex][4].ToString()));
                    // Column 3 is split on a pooled separator with empty parts kept. At least four
                    // parts are needed, because index 3 is read below. A shorter value throws, and
                    // filling stops at that row.
                    splitParts = resultTable.Rows[rowIndex][3].ToString().Split(new string[] { StringPool.ReadString(5562) }, StringSplitOptions.None);

                    // Parts 1 and 0 fill two adjacent cells in swapped order, and part 3 goes
                    // last, after the record key from column 0.
                    secondSearchResultsGrid.Rows.Add(false, ngay, resultTable.Rows[rowIndex][1].ToString(), resultTable.Rows[rowIndex][2].ToString(), splitParts[1], splitParts[0], statusText, resultTable.Rows[rowIndex][0].ToString(), splitParts[3]);
                }
            }
            catch { }
            try
            {
                secondSearchResultsGrid.ClearSelection(); secondSearchResultsGrid.CurrentRow.Selected = false;
            }
            catch { }

            if (secondSearchResultsGrid.RowCount <= 0)
            {
                ShowMessageDialog(StringPool.ReadString(72041), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
            }

            Cursor.Current = Cursors.Default;
        }
    }
}
