/*
 * Builds a per-item profit report for a date range and shows it in a grid with a running total.
 * RefreshSalesByDate and RefreshSalesByDateAndType follow the same steps and differ only in their
 * pickers, grid, total box, an optional type filter and the lookup query. Each one reads rows
 * through dataAccess and splits each row's packed item text into groups of seven fields. It
 * computes three amounts per group and writes one statement per group through a second
 * OleDbDataAccessBase connection. It then reads back a summary, compacts that database and fills
 * the grid. Both methods share the form fields sqlQuery, resultTable, rowIndex, pendingCode and
 * splitParts, so neither may run while the other is in progress.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Rebuilds resultGrid and totalBox for the range between fromPicker and toPicker. It gives
        /// up with a message if the range check fails, shows any exception's message with an empty
        /// grid, and shows a separate message when no grid rows result.
        /// </summary>
        private void RefreshSalesByDate()
        {
            // The start is moved to midnight and the end to 23:59:59 of its own day, so the whole
            // end day is covered. For example, an end of 14:30 on some day becomes 23:59:59 on
            // that day.
            fromPicker.Value = fromPicker.Value.Date;
            toPicker.Value = toPicker.Value.Date.Add(TimeSpan.Parse("23:59:59"));
            if ((toPicker.Value - fromPicker.Value).Seconds < 0)
            {
                ShowMessageDialog(StringPool.ReadString(71367), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
            }
            else
            {
                // The wait cursor set here is replaced by the form's default cursor at the end of
                // the method.
                Cursor.Current = Cursors.WaitCursor;
                resultGrid.Rows.Clear();
                // Both normalized dates are formatted with the same pooled pattern and joined
                // between pooled text fragments to make the query.
                sqlQuery = StringPool.ReadString(87751) +
                           string.Format(StringPool.ReadString(2407), fromPicker.Value) +
                           StringPool.ReadString(71765) +
                           string.Format(StringPool.ReadString(2407), toPicker.Value);
                // These accumulators live outside the try block so the total shown after a caught
                // exception can be reset to zero.
                double num = 0.0;
                double num2 = 0.0;
                long num3 = 0L;
                long num4 = 0L;
                double num5 = 0.0;
                double num6 = 0.0;
                double num7 = 0.0;
                try
                {
                    resultTable = dataAccess.ExecuteQuery(sqlQuery);
                    // A second connection is opened in protected mode, and a fixed pooled
                    // statement runs on it before any per-item statement is written.
                    OleDbDataAccessBase _modMaster = new OleDbDataAccessBase();
                    _modMaster.OpenProtectedConnection();
                    _modMaster.ExecuteUpdateRepairOnly(StringPool.ReadString(87211));
                    // rowIndex is a form field, not a local, and is advanced by hand at the bottom
                    // of the while loop.
                    rowIndex = 0;
                    while (rowIndex < resultTable.Rows.Count)
                    {
                        // Column 3 picks the branch. Rows whose column 3 does not equal the pooled
                        // value have their items expanded. Rows whose column 3 equals it take the
                        // else branch, which writes one statement built from column 4.
                        if (resultTable.Rows[rowIndex][3].ToString() != StringPool.ReadString(1946))
                        {
                            // Column 1 holds the packed item text. Each item takes seven
                            // consecutive fields, of which offsets 0, 3, 4 and 5 are read. A short
                            // final group throws IndexOutOfRange.
                            string[] items = resultTable.Rows[rowIndex][1].ToString().Split(new string[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
                            // Column 2 holds an adjustment code. Only the first group that parses
                            // without error uses it, because it is cleared only after a successful
                            // parse.
                            pendingCode = resultTable.Rows[rowIndex][2].ToString();
                            for (int i = 0; i < items.Length; i += 7)
                            {
                                if (pendingCode != "")
                                {
                                    try
                                    {
                                        // The code is split on '#'. Part 0 is compared with a
                                        // pooled value and part 2 is the amount to subtract.
                                        splitParts = pendingCode.Split("#".ToCharArray());
                                        // Any exception in this block is swallowed and pendingCode
                                        // is left unchanged, so the next group retries the
                                        // adjustment. The amount variables keep whatever they last
                                        // held, and a statement is still written for this group.
                                        num = Convert.ToDouble(items[i].Replace(StringPool.ReadString(1765), ""));
                                        num2 = Convert.ToDouble(items[i + 3].Replace(StringPool.ReadString(1765), ""));
                                        num3 = Convert.ToInt64(items[i + 4].Replace(StringPool.ReadString(1765), ""));
                                        num4 = Convert.ToInt64(items[i + 5].Replace(StringPool.ReadString(1765), ""));
                                        // Worked example: fields 2, 10, 3 and 1 at offsets 0, 3, 4
                                        // and 5 give num5 = 10*3 = 30, num6 = (10+2)*1 = 12 and
                                        // num7 = 30-12 = 18.
                                        num5 = num2 * num3;
                                        num6 = (num2 + num) * num4;
                                        num7 = num5 - num6;
                                        // When part 0 matches, part 2 is subtracted from both num7
                                        // and num5. In the example above, a part 2 of 5 gives num5
                                        // = 25 and num7 = 13.
                                        if (splitParts[0].ToString() == StringPool.ReadString(1377))
                                        {
                                            num7 -= Convert.ToInt64(splitParts[2].ToString().Replace(StringPool.ReadString(1765), ""));
                                            num5 -= Convert.ToInt64(splitParts[2].ToString().Replace(StringPool.ReadString(1765), ""));
                                        }
                                        pendingCode = "";
                                    }
                                    catch
                                    {
                                    }
                                }
                                else
                                {
                                    // This is the same calculation with no adjustment and no local
                                    // catch, so a bad number here reaches the outer catch, which
                                    // clears the grid and reports the error.
                                    num = Convert.ToDouble(items[i].Replace(StringPool.ReadString(1765), ""));
                                    num2 = Convert.ToDouble(items[i + 3].Replace(StringPool.ReadString(1765), ""));
                                    num3 = Convert.ToInt64(items[i + 4].Replace(StringPool.ReadString(1765), ""));
                                    num4 = Convert.ToInt64(items[i + 5].Replace(StringPool.ReadString(1765), ""));
                                    num5 = num2 * num3;
                                    num6 = (num2 + num) * num4;
                                    num7 = num5 - num6;
                                }
                                // For rows whose column 3 equals this pooled value, every written
                                // amount except the two counts is negated. The continue then skips
                                // the unnegated statement below, so each group writes exactly one
                                // statement.
                                if (resultTable.Rows[rowIndex][3].ToString() == StringPool.ReadString(71907))
                                {
                                    // The statement is pooled prefix, the key from column 0, then
                                    // num2, num3, num4, num5, num6 and num7 joined by the same
                                    // pooled separator, followed by a pooled suffix.
                                    object[] str = new object[15];
                                    str[0] = StringPool.ReadString(87278);
                                    str[1] = resultTable.Rows[rowIndex][0].ToString();
                                    str[2] = StringPool.ReadString(2848);
                                    str[3] = num2 * -1.0;
                                    str[4] = StringPool.ReadString(1765);
                                    str[5] = num3;
                                    str[6] = StringPool.ReadString(1765);
                                    str[7] = num4;
                                    str[8] = StringPool.ReadString(1765);
                                    str[9] = num5 * -1.0;
                                    str[10] = StringPool.ReadString(1765);
                                    str[11] = num6 * -1.0;
                                    str[12] = StringPool.ReadString(1765);
                                    str[13] = num7 * -1.0;
                                    str[14] = StringPool.ReadString(85607);
                                    _modMaster.ExecuteUpdateRepairOnly(string.Concat(str));
                                    continue;
                                }
                                // This has the same layout as the negated statement above but
                                // keeps the signs of every value.
                                object[] textArray3 = new object[15];
                                textArray3[0] = StringPool.ReadString(87278);
                                textArray3[1] = resultTable.Rows[rowIndex][0].ToString();
                                textArray3[2] = StringPool.ReadString(2848);
                                textArray3[3] = num2;
                                textArray3[4] = StringPool.ReadString(1765);
                                textArray3[5] = num3;
                                textArray3[6] = StringPool.ReadString(1765);
                                textArray3[7] = num4;
                                textArray3[8] = StringPool.ReadString(1765);
                                textArray3[9] = num5;
                                textArray3[10] = StringPool.ReadString(1765);
                                textArray3[11] = num6;
                                textArray3[12] = StringPool.ReadString(1765);
                                textArray3[13] = num7;
                                textArray3[14] = StringPool.ReadString(85607);
                                _modMaster.ExecuteUpdateRepairOnly(string.Concat(textArray3));
                            }
                        }
                        else
                        {
                            // For rows that take the else branch, column 4 is repeated in all
                            // three value positions, so no item calculation runs for them.
                            string[] textArray1 = new string[9];
                            textArray1[0] = StringPool.ReadString(87278);
                            textArray1[1] = resultTable.Rows[rowIndex][0].ToString();
                            textArray1[2] = StringPool.ReadString(85610);
                            textArray1[3] = resultTable.Rows[rowIndex][4].ToString();
                            textArray1[4] = StringPool.ReadString(82574);
                            textArray1[5] = resultTable.Rows[rowIndex][4].ToString();
                            textArray1[6] = StringPool.ReadString(82574);
                            textArray1[7] = resultTable.Rows[rowIndex][4].ToString();
                            textArray1[8] = StringPool.ReadString(85607);
                            _modMaster.ExecuteUpdateRepairOnly(string.Concat(textArray1));
                        }
                        rowIndex++;
                    }
                    // The summary is read back from the second connection before it is closed and
                    // compacted. The main connection is opened only afterwards for the name
                    // lookups.
                    resultTable = _modMaster.QueryTable(StringPool.ReadString(88127));
                    _modMaster.CloseConnection();
                    _modMaster.CompactBackupDatabase();
                    // num7 is reused here as the grand total, which sums column 3 of the summary
                    // rows.
                    num7 = 0.0;
                    dataAccess.OpenConnection();
                    for (int i = 0; i < resultTable.Rows.Count; i++)
                    {
                        // A lookup per summary row fetches the value shown in grid column 2, keyed
                        // by the row's column 0 placed between pooled fragments.
                        DataTable _dt1 = dataAccess.QueryTable(StringPool.ReadString(2583) + resultTable.Rows[i][0].ToString() + StringPool.ReadString(1627));
                        try
                        {
                            // The total is increased before the grid row is built. A row whose
                            // lookup returns nothing or whose value fails to convert still counts
                            // in the total but is skipped from the grid by the empty catch.
                            num7 += Convert.ToDouble(resultTable.Rows[i][3].ToString());
                            // The grid columns are the 1-based row number, the key, the looked-up
                            // value and summary columns 1, 2 and 3 as doubles.
                            resultGrid.Rows.Add(new object[]
                            {
                                (i + 1).ToString(),
                                resultTable.Rows[i][0].ToString(),
                                _dt1.Rows[0][0].ToString(),
                                Convert.ToDouble(resultTable.Rows[i][1].ToString()),
                                Convert.ToDouble(resultTable.Rows[i][2].ToString()),
                                Convert.ToDouble(resultTable.Rows[i][3].ToString())
                            });
                        }
                        catch
                        {
                        }
                    }
                    dataAccess.CloseConnection();
                }
                catch (Exception ex)
                {
                    // Any failure in the query or write phase zeroes the total and empties the
                    // grid before the exception message is shown.
                    num7 = 0.0;
                    resultGrid.Rows.Clear();
                    ShowMessageDialog(ex.Message, "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                }
                // This runs on both the success and the error path, so the box shows either the
                // summed total or zero.
                totalBox.Text = FormatAmount(num7.ToString());
                try
                {
                    // CurrentRow is null when the grid has no current row. The empty catch absorbs
                    // the resulting NullReferenceException.
                    resultGrid.ClearSelection();
                    resultGrid.CurrentRow.Selected = false;
                }
                catch
                {
                }
                // An empty grid, after either a failure or a query with no usable rows, produces
                // an extra pooled message with a narrower dialog width.
                if (resultGrid.RowCount <= 0)
                {
                    ShowMessageDialog(StringPool.ReadString(72041), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
                }
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Does the same work as RefreshSalesByDate but uses typeFromPicker, typeToPicker,
        /// typeResultGrid and typeTotalBox. It also adds an optional filter taken from
        /// productTypeBox.
        /// </summary>
        private void RefreshSalesByDateAndType()
        {
            typeFromPicker.Value = typeFromPicker.Value.Date;
            typeToPicker.Value = typeToPicker.Value.Date.Add(
                TimeSpan.Parse("23:59:59"));
            if ((typeToPicker.Value - typeFromPicker.Value).Seconds < 0)
            {
                ShowMessageDialog(StringPool.ReadString(71367), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                statusText = "";
                // An empty productTypeBox leaves statusText empty, so no filter is added.
                // Otherwise, single quotes are doubled before the text is placed between pooled
                // fragments. For example, O'Neil becomes O''Neil.
                if (productTypeBox.Text != "")
                {
                    statusText = StringPool.ReadString(71434) + productTypeBox.Text.Replace("'", "''") + StringPool.ReadString(1627);
                }
                typeResultGrid.Rows.Clear();
                // The filter fragment sits between the two pooled query prefixes, ahead of the
                // date range, which is built as in RefreshSalesByDate.
                sqlQuery = StringPool.ReadString(88415) + statusText + StringPool.ReadString(72746) +
                           string.Format(StringPool.ReadString(2407), typeFromPicker.Value) +
                           StringPool.ReadString(71765) +
                           string.Format(StringPool.ReadString(2407), typeToPicker.Value);
                double num = 0.0;
                double num2 = 0.0;
                long num3 = 0L;
                long num4 = 0L;
                double num5 = 0.0;
                double num6 = 0.0;
                double num7 = 0.0;
                try
                {
                    resultTable = dataAccess.ExecuteQuery(sqlQuery);
                    OleDbDataAccessBase _modMaster = new OleDbDataAccessBase();
                    _modMaster.OpenProtectedConnection();
                    _modMaster.ExecuteUpdateRepairOnly(StringPool.ReadString(87211));
                    rowIndex = 0;
                    // The expansion, adjustment, sign handling and statement layout below match
                    // RefreshSalesByDate step for step, including the shared form fields they use.
                    while (rowIndex < resultTable.Rows.Count)
                    {
                        if (resultTable.Rows[rowIndex][3].ToString() != StringPool.ReadString(1946))
                        {
                            string[] items = resultTable.Rows[rowIndex][1].ToString().Split(new string[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
                            pendingCode = resultTable.Rows[rowIndex][2].ToString();
                            for (int i = 0; i < items.Length; i += 7)
                            {
                                if (pendingCode != "")
                                {
                                    try
                                    {
                                        splitParts = pendingCode.Split("#".ToCharArray());
                                        num = Convert.ToDouble(items[i].Replace(StringPool.ReadString(1765), ""));
                                        num2 = Convert.ToDouble(items[i + 3].Replace(StringPool.ReadString(1765), ""));
                                        num3 = Convert.ToInt64(items[i + 4].Replace(StringPool.ReadString(1765), ""));
                                        num4 = Convert.ToInt64(items[i + 5].Replace(StringPool.ReadString(1765), ""));
                                        num5 = num2 * num3;
                                        num6 = (num2 + num) * num4;
                                        num7 = num5 - num6;
                                        if (splitParts[0].ToString() == StringPool.ReadString(1377))
                                        {
                                            num7 -= Convert.ToInt64(splitParts[2].ToString().Replace(StringPool.ReadString(1765), ""));
                                            num5 -= Convert.ToInt64(splitParts[2].ToString().Replace(StringPool.ReadString(1765), ""));
                                        }
                                        pendingCode = "";
                                    }
                                    catch
                                    {
                                    }
                                }
                                else
                                {
                                    num = Convert.ToDouble(items[i].Replace(StringPool.ReadString(1765), ""));
                                    num2 = Convert.ToDouble(items[i + 3].Replace(StringPool.ReadString(1765), ""));
                                    num3 = Convert.ToInt64(items[i + 4].Replace(StringPool.ReadString(1765), ""));
                                    num4 = Convert.ToInt64(items[i + 5].Replace(StringPool.ReadString(1765), ""));
                                    num5 = num2 * num3;
                                    num6 = (num2 + num) * num4;
                                    num7 = num5 - num6;
                                }
                                if (resultTable.Rows[rowIndex][3].ToString() == StringPool.ReadString(71907))
                                {
                                    object[] str = new object[15];
                                    str[0] = StringPool.ReadString(87278);
                                    str[1] = resultTable.Rows[rowIndex][0].ToString();
                                    str[2] = StringPool.ReadString(2848);
                                    str[3] = num2 * -1.0;
                                    str[4] = StringPool.ReadString(1765);
                                    str[5] = num3;
                                    str[6] = StringPool.ReadString(1765);
                                    str[7] = num4;
                                    str[8] = StringPool.ReadString(1765);
                                    str[9] = num5 * -1.0;
                                    str[10] = StringPool.ReadString(1765);
                                    str[11] = num6 * -1.0;
                                    str[12] = StringPool.ReadString(1765);
                                    str[13] = num7 * -1.0;
                                    str[14] = StringPool.ReadString(85607);
                                    _modMaster.ExecuteUpdateRepairOnly(string.Concat(str));
                                    continue;
                                }
                                object[] textArray3 = new object[15];
                                textArray3[0] = StringPool.ReadString(87278);
                                textArray3[1] = resultTable.Rows[rowIndex][0].ToString();
                                textArray3[2] = StringPool.ReadString(2848);
                                textArray3[3] = num2;
                                textArray3[4] = StringPool.ReadString(1765);
                                textArray3[5] = num3;
                                textArray3[6] = StringPool.ReadString(1765);
                                textArray3[7] = num4;
                                textArray3[8] = StringPool.ReadString(1765);
                                textArray3[9] = num5;
                                textArray3[10] = StringPool.ReadString(1765);
                                textArray3[11] = num6;
                                textArray3[12] = StringPool.ReadString(1765);
                                textArray3[13] = num7;
                                textArray3[14] = StringPool.ReadString(85607);
                                _modMaster.ExecuteUpdateRepairOnly(string.Concat(textArray3));
                            }
                        }
                        else
                        {
                            string[] textArray1 = new string[9];
                            textArray1[0] = StringPool.ReadString(87278);
                            textArray1[1] = resultTable.Rows[rowIndex][0].ToString();
                            textArray1[2] = StringPool.ReadString(85610);
                            textArray1[3] = resultTable.Rows[rowIndex][4].ToString();
                            textArray1[4] = StringPool.ReadString(82574);
                            textArray1[5] = resultTable.Rows[rowIndex][4].ToString();
                            textArray1[6] = StringPool.ReadString(82574);
                            textArray1[7] = resultTable.Rows[rowIndex][4].ToString();
                            textArray1[8] = StringPool.ReadString(85607);
                            _modMaster.ExecuteUpdateRepairOnly(string.Concat(textArray1));
                        }
                        rowIndex++;
                    }
                    // As in the other method, the summary is read and the second connection is
                    // closed and compacted before dataAccess is reopened.
                    resultTable = _modMaster.QueryTable(StringPool.ReadString(88127));
                    _modMaster.CloseConnection();
                    _modMaster.CompactBackupDatabase();
                    num7 = 0.0;
                    dataAccess.OpenConnection();
                    for (int i = 0; i < resultTable.Rows.Count; i++)
                    {
                        // The lookup here appends the key directly after a different pooled
                        // prefix, with no trailing fragment.
                        DataTable _dt1 = dataAccess.QueryTable(StringPool.ReadString(73596) + resultTable.Rows[i][0].ToString());
                        try
                        {
                            num7 += Convert.ToDouble(resultTable.Rows[i][3].ToString());
                            typeResultGrid.Rows.Add(new object[]
                            {
                                (i + 1).ToString(),
                                resultTable.Rows[i][0].ToString(),
                                _dt1.Rows[0][0].ToString(),
                                Convert.ToDouble(resultTable.Rows[i][1].ToString()),
                                Convert.ToDouble(resultTable.Rows[i][2].ToString()),
                                Convert.ToDouble(resultTable.Rows[i][3].ToString())
                            });
                        }
                        catch
                        {
                        }
                    }
                    dataAccess.CloseConnection();
                }
                catch (Exception ex)
                {
                    num7 = 0.0;
                    typeResultGrid.Rows.Clear();
                    ShowMessageDialog(ex.Message, "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                }
                // As before, the box shows the summed total, or zero after a caught exception.
                typeTotalBox.Text = FormatAmount(num7.ToString());
                try
                {
                    typeResultGrid.ClearSelection();
                    typeResultGrid.CurrentRow.Selected = false;
                }
                catch
                {
                }
                if (typeResultGrid.RowCount <= 0)
                {
                    ShowMessageDialog(StringPool.ReadString(72041), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
                }
                Cursor = Cursors.Default;
            }
        }
    }
}
