/*
 * Event handlers and helpers on the main form fill report and filter grids and toggle selection in
 * the order and sales-detail grids. They share form fields such as rowIndex, resultTable and
 * sqlQuery, so none of them can safely run nested inside another loop that uses rowIndex.
 * LoadReport3 builds one SQL query from the filter controls, runs it through dataAccess and copies
 * the result into reportGrid3. The two toggle handlers mark or unmark rows and then recalculate
 * totals. EditNote and ShowPrintDialog open modal dialogs for the current grid row, and EditNote
 * may rebuild a report after its dialog closes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds the query from three pieces: a base text, an optional search clause chosen by
        /// filterComboBox4, and an optional date-range clause. Any other combo index adds only the
        /// base text, so no search condition is applied.
        /// </summary>
        private void LoadReport3()
        {
            string cmd_xstk_timkiem = StringPool.ReadString(74949);
            if (filterComboBox4.SelectedIndex == 0)
            {
                // Single quotes in the typed text are doubled so the value stays inside its quoted
                // SQL literal; for example, O'Hara becomes O''Hara.
                cmd_xstk_timkiem = cmd_xstk_timkiem + StringPool.ReadString(77408) + filterValueTextBox.Text.Replace("'", "''") + StringPool.ReadString(75013);
            }
            else if (filterComboBox4.SelectedIndex == 1)
            {
                cmd_xstk_timkiem = cmd_xstk_timkiem + StringPool.ReadString(77463) + filterValueTextBox.Text.Replace("'", "''") + StringPool.ReadString(75013);
            }
            // The grid is cleared before validation, so an invalid date range below leaves it
            // empty rather than showing stale rows.
            reportGrid3.Rows.Clear();
            string cmd_xstk_loc = "";
            logEntry = "";
            if (useDateFilter.Checked)
            {
                // The start is pinned to 00:00:00 and the end to 23:59:59, so a range covers whole
                // days and both end days are included.
                fromDatePicker5.Value = new DateTime(fromDatePicker5.Value.Year, fromDatePicker5.Value.Month, fromDatePicker5.Value.Day, 0, 0, 0);
                toDatePicker6.Value = new DateTime(toDatePicker6.Value.Year, toDatePicker6.Value.Month, toDatePicker6.Value.Day, 23, 59, 59);
                TimeSpan ste2 = toDatePicker6.Value - fromDatePicker5.Value;
                // The check uses the Seconds component, which is negative whenever the end day is
                // before the start day. For example, from day 10 to day 9 gives a span of minus
                // one second, so Seconds is -1. From day 10 to day 10 gives 23:59:59, so Seconds
                // is 59 and the range passes.
                if (ste2.Seconds < 0)
                {
                    ShowMessageDialog(StringPool.ReadString(71367), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                    return;
                }
                cmd_xstk_loc = StringPool.ReadString(75047) + string.Format(StringPool.ReadString(75100), fromDatePicker5.Value) + StringPool.ReadString(71765) + string.Format(StringPool.ReadString(75100), toDatePicker6.Value);
            }
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The final query is the prefix, then the search clause, then the date clause,
                // then a closing text. Both clauses are empty strings when unused.
                sqlQuery = StringPool.ReadString(77504) + cmd_xstk_timkiem + cmd_xstk_loc + StringPool.ReadString(75295);
                resultTable = dataAccess.ExecuteQuery(sqlQuery);
                for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                {
                    // Column 6 of each result row is mapped to a display status. When no value
                    // matches, statusText keeps whatever it held from the previous row or call.
                    if (resultTable.Rows[rowIndex][6].ToString() == StringPool.ReadString(1377))
                    {
                        statusText = StringPool.ReadString(75348);
                    }
                    else if (resultTable.Rows[rowIndex][6].ToString() == StringPool.ReadString(1867))
                    {
                        statusText = StringPool.ReadString(7174);
                    }
                    else if (resultTable.Rows[rowIndex][6].ToString() == StringPool.ReadString(1870))
                    {
                        statusText = StringPool.ReadString(9184);
                    }
                    else if (resultTable.Rows[rowIndex][6].ToString() == StringPool.ReadString(1943))
                    {
                        statusText = StringPool.ReadString(77559);
                    }
                    else if (resultTable.Rows[rowIndex][6].ToString() == StringPool.ReadString(63473))
                    {
                        statusText = StringPool.ReadString(7128);
                    }
                    // cmd_xstk_loc is reused here to hold the formatted date from column 3. The
                    // date clause is no longer needed once the query has run.
                    cmd_xstk_loc = string.Format(StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[rowIndex][3].ToString()));
                    DataGridViewRowCollection rows = reportGrid3.Rows;
                    // The grid row is an unchecked checkbox, the date, columns 1 and 2, the
                    // status, and column 0 last.
                    object[] values = new object[6]
                    {
                        false,
                        cmd_xstk_loc,
                        resultTable.Rows[rowIndex][1].ToString(),
                        resultTable.Rows[rowIndex][2].ToString(),
                        statusText,
                        resultTable.Rows[rowIndex][0].ToString()
                    };
                    rows.Add(values);
                }
            }
            catch
            {
            }
            // Clearing the selection can throw when the grid has no current row. The empty catch
            // makes that harmless.
            try
            {
                reportGrid3.ClearSelection();
                reportGrid3.CurrentRow.Selected = false;
            }
            catch
            {
            }
            // Reached even when the query or row loop failed in the catch above. In that case any
            // rows added before the failure stay, and an empty grid shows the notice.
            if (reportGrid3.RowCount <= 0)
            {
                ShowMessageDialog(StringPool.ReadString(72041), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Rebuilds SecondCheckGrid from sourceTable on every call. It keeps rows whose column 8
        /// contains the search text after diacritics are removed and the text is lowercased. An
        /// empty search box matches every row, because Contains of an empty string is true.
        /// </summary>
        private void FilterSourceRows()
        {
            SecondCheckGrid.Rows.Clear();
            rowIndex = 0;
            while (rowIndex < sourceTable.Rows.Count)
            {
                if (sourceTable.Rows[rowIndex][8].ToString().Contains(RemoveVietnameseDiacritics(searchTextBox8.Text).ToLower()))
                {
                    try
                    {
                        // If the selected employee value equals static_str_mauday, every matching
                        // row is shown. Otherwise only rows whose column 7 equals that value are
                        // shown.
                        if (EmployeeGrid.CurrentRow.Cells[0].Value.ToString() == static_str_mauday)
                        {
                            DataGridViewRowCollection rows6 = SecondCheckGrid.Rows;
                            object[] values = new object[9]
                            {
                                StringPool.ReadString(1964),
                                sourceTable.Rows[rowIndex][0].ToString(),
                                sourceTable.Rows[rowIndex][1].ToString(),
                                StringPool.ReadString(1964),
                                sourceTable.Rows[rowIndex][2].ToString(),
                                sourceTable.Rows[rowIndex][3].ToString(),
                                sourceTable.Rows[rowIndex][4].ToString(),
                                sourceTable.Rows[rowIndex][5].ToString(),
                                sourceTable.Rows[rowIndex][6].ToString()
                            };
                            rows6.Add(values);
                        }
                        else if (sourceTable.Rows[rowIndex][7].ToString() == EmployeeGrid.CurrentRow.Cells[0].Value.ToString())
                        {
                            DataGridViewRowCollection rows7 = SecondCheckGrid.Rows;
                            object[] values = new object[9]
                            {
                                StringPool.ReadString(1964),
                                sourceTable.Rows[rowIndex][0].ToString(),
                                sourceTable.Rows[rowIndex][1].ToString(),
                                StringPool.ReadString(1964),
                                sourceTable.Rows[rowIndex][2].ToString(),
                                sourceTable.Rows[rowIndex][3].ToString(),
                                sourceTable.Rows[rowIndex][4].ToString(),
                                sourceTable.Rows[rowIndex][5].ToString(),
                                sourceTable.Rows[rowIndex][6].ToString()
                            };
                            rows7.Add(values);
                        }
                    }
                    catch
                    {
                        DataGridViewRowCollection rows8 = SecondCheckGrid.Rows;
                        // Nine cells: the same constant text at positions 0 and 3, with
                        // sourceTable columns 0 to 6 filling the rest.
                        object[] values = new object[9]
                        {
                            StringPool.ReadString(1964),
                            sourceTable.Rows[rowIndex][0].ToString(),
                            sourceTable.Rows[rowIndex][1].ToString(),
                            StringPool.ReadString(1964),
                            sourceTable.Rows[rowIndex][2].ToString(),
                            sourceTable.Rows[rowIndex][3].ToString(),
                            sourceTable.Rows[rowIndex][4].ToString(),
                            sourceTable.Rows[rowIndex][5].ToString(),
                            sourceTable.Rows[rowIndex][6].ToString()
                        };
                        rows8.Add(values);
                    }
                }
                rowIndex++;
            }
            try
            {
                SecondCheckGrid.ClearSelection();
                SecondCheckGrid.CurrentRow.Selected = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Both this click handler and the Enter key handler below run the same filter.
        /// </summary>
        private void HandleSearchClick(object sender, EventArgs e)
        {
            FilterSourceRows();
        }

        private void HandleSearchKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                FilterSourceRows();
            }
        }

        private void CopyCellText(object sender, EventArgs e)
        {
            // Copies column 1 of the selected customer row. With no current row this throws,
            // because nothing catches it.
            Clipboard.SetText(customerGrid.CurrentRow.Cells[1].Value.ToString());
        }

        private void HandleControlKey(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                Keys key_2 = e.KeyCode;
            }
        }

        /// <summary>
        /// isEditing works as the select-all state for orderGrid: each call flips it and restyles
        /// every eligible row to match.
        /// </summary>
        private void ToggleAllOrders(object sender, EventArgs e)
        {
            if (isEditing)
            {
                isEditing = false;
                amountBox.Text = StringPool.ReadString(1377);
                selectAllOrdersIcon.Image = ImageResources.Unchecked_Checkbox_256;
                for (rowIndex = 0; rowIndex < orderGrid.RowCount; rowIndex++)
                {
                    try
                    {
                        // Rows whose cell 12 is empty are left alone. Rows where that cell is null
                        // throw on ToString and are skipped by the empty catch.
                        if (orderGrid.Rows[rowIndex].Cells[12].Value.ToString() != "")
                        {
                            orderGrid.Rows[rowIndex].Cells[12].Value = StringPool.ReadString(73104);
                            orderGrid.Rows[rowIndex].Cells[1].Value = ImageResources.Unchecked_Checkbox_256;
                            orderGrid.Rows[rowIndex].DefaultCellStyle.BackColor = Color.White;
                            orderGrid.Rows[rowIndex].DefaultCellStyle.ForeColor = Color.Black;
                        }
                    }
                    catch
                    {
                    }
                }
                // The unselect path resets amountBox itself and returns early, so ShowAmountTotal
                // runs only after selecting.
                return;
            }
            isEditing = true;
            selectAllOrdersIcon.Image = ImageResources.Checked_Checkbox_256;
            for (rowIndex = 0; rowIndex < orderGrid.RowCount; rowIndex++)
            {
                try
                {
                    if (orderGrid.Rows[rowIndex].Cells[12].Value.ToString() != "")
                    {
                        // Cell 12 holds the selection marker, and cell 1 shows the matching
                        // checkbox image.
                        orderGrid.Rows[rowIndex].Cells[12].Value = StringPool.ReadString(2031);
                        orderGrid.Rows[rowIndex].Cells[1].Value = ImageResources.Checked_Checkbox_256;
                        orderGrid.Rows[rowIndex].DefaultCellStyle.BackColor = Color.DeepSkyBlue;
                        orderGrid.Rows[rowIndex].DefaultCellStyle.ForeColor = Color.White;
                    }
                }
                catch
                {
                }
            }
            ShowAmountTotal();
        }

        private void ShowPrintDialog(object sender, EventArgs e)
        {
            // Opens the print dialog modally for the value in column 13 of the current order row.
            Print print1 = new Print(orderGrid.CurrentRow.Cells[13].Value.ToString());
            print1.ShowDialog();
        }

        private void HandleEmptyClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Mirrors ToggleAllOrders for SalesDetailGrid. Here cell 13 holds the marker, and three
        /// summary boxes are reset on unselect. Only the select path calls CalculateTotals.
        /// </summary>
        private void ToggleAllItems(object sender, EventArgs e)
        {
            if (itemsAllSelected)
            {
                itemsAllSelected = false;
                codeTextBox2.Text = StringPool.ReadString(1377);
                nameTextBox.Text = StringPool.ReadString(1377);
                balanceBox.Text = StringPool.ReadString(1377);
                selectAllItemsIcon.Image = ImageResources.Unchecked_Checkbox_256;
                for (rowIndex = 0; rowIndex < SalesDetailGrid.RowCount; rowIndex++)
                {
                    try
                    {
                        if (SalesDetailGrid.Rows[rowIndex].Cells[13].Value.ToString() != "")
                        {
                            SalesDetailGrid.Rows[rowIndex].Cells[13].Value = StringPool.ReadString(73104);
                            SalesDetailGrid.Rows[rowIndex].Cells[1].Value = ImageResources.Unchecked_Checkbox_256;
                            SalesDetailGrid.Rows[rowIndex].DefaultCellStyle.BackColor = Color.White;
                            SalesDetailGrid.Rows[rowIndex].DefaultCellStyle.ForeColor = Color.Black;
                        }
                    }
                    catch
                    {
                    }
                }
                return;
            }
            itemsAllSelected = true;
            selectAllItemsIcon.Image = ImageResources.Checked_Checkbox_256;
            for (rowIndex = 0; rowIndex < SalesDetailGrid.RowCount; rowIndex++)
            {
                try
                {
                    if (SalesDetailGrid.Rows[rowIndex].Cells[13].Value.ToString() != "")
                    {
                        SalesDetailGrid.Rows[rowIndex].Cells[13].Value = StringPool.ReadString(2031);
                        SalesDetailGrid.Rows[rowIndex].Cells[1].Value = ImageResources.Checked_Checkbox_256;
                        SalesDetailGrid.Rows[rowIndex].DefaultCellStyle.BackColor = Color.DeepSkyBlue;
                        SalesDetailGrid.Rows[rowIndex].DefaultCellStyle.ForeColor = Color.White;
                    }
                }
                catch
                {
                }
            }
            CalculateTotals();
        }

        private void EditNote(object sender, EventArgs e)
        {
            // Opens the note dialog modally for column 14 of the current sales-detail row. The
            // code after it runs only once the dialog closes.
            GhiChu print2 = new GhiChu(SalesDetailGrid.CurrentRow.Cells[14].Value.ToString(), 0);
            print2.ShowDialog();
            // str_quanlybanhang decides which report is rebuilt. A value matching neither branch
            // refreshes nothing.
            if (bool_refresh)
            {
                if (str_quanlybanhang == StringPool.ReadString(1377))
                {
                    BuildReport3();
                }
                else if (str_quanlybanhang == StringPool.ReadString(1867) || str_quanlybanhang == StringPool.ReadString(1870))
                {
                    RunReportQuery();
                }
            }
            // Reset on every exit so a later EditNote call does not refresh unless the flag is set
            // again.
            bool_refresh = false;
        }
    }
}
