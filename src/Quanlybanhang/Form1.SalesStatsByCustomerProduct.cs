/*
 * Builds two date-range reports into grids and prints them. The summary grid runs one range query
 * and, for each returned key, runs two more queries: one for an amount to subtract and one for a
 * code to show. The detail grid parses packed line fields from each returned row, adjusts each
 * line's amount by its row type, and writes every line into a second store. It then reads an
 * aggregated, sorted table back from that store and shows its positive rows. The methods share the
 * fields sqlQuery, statusText, resultTable and rowIndex, and each method overwrites them before
 * use.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Fills dgvSummary and txtSummaryTotal for the picker range. Errors inside the loading
        /// block are caught and ignored, so a failure leaves a partial or empty grid instead of an
        /// exception.
        /// </summary>
        private void LoadSummaryGrid()
        {
            // The start is snapped to midnight here and the end to 23:59:59 on the next line, so
            // both whole days are covered. The new values are written back into the pickers.
            this.dateTimePicker1.Value = new DateTime(this.dateTimePicker1.Value.Year, this.dateTimePicker1.Value.Month, this.dateTimePicker1.Value.Day, 0, 0, 0);
            this.dateTimePicker2.Value = new DateTime(this.dateTimePicker2.Value.Year, this.dateTimePicker2.Value.Month, this.dateTimePicker2.Value.Day, 23, 59, 59);
            TimeSpan value = this.dateTimePicker2.Value - this.dateTimePicker1.Value;
            // After the snap, from Jan 1 to Jan 3 gives a span of 2d 23:59:59, whose Seconds is
            // 59. From Jan 3 to Jan 1 gives -(1d 00:00:01), whose Seconds is -1. So Seconds is
            // negative exactly when the start day is after the end day.
            if (value.Seconds < 0)
            {
                this.ShowMessageDialog(Resources.StringPool.ReadString(71367), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                // statusText is reset so a filter from an earlier call does not carry over. Only a
                // non-empty combo adds the clause, with single quotes doubled so the text stays
                // inside the SQL string literal.
                this.statusText = "";
                if (this.cboSummaryFilter.Text != "")
                {
                    this.statusText = Resources.StringPool.ReadString(71434) + this.cboSummaryFilter.Text.Replace("'", "''") + Resources.StringPool.ReadString(1627);
                }
                // The grid is cleared before querying, so if the query fails the row count is zero
                // and the no-data message near the end is shown.
                this.dgvSummary.Rows.Clear();
                // One connection is opened for the outer query and all per-row queries. Because
                // every exception in between is caught, the close call after the loop is still
                // reached.
                this.dataAccess.OpenConnection();
                this.sqlQuery = string.Concat(new string[]
                {
                    Resources.StringPool.ReadString(101547),
                    this.statusText,
                    Resources.StringPool.ReadString(72746),
                    string.Format(Resources.StringPool.ReadString(2407), this.dateTimePicker1.Value),
                    Resources.StringPool.ReadString(71765),
                    string.Format(Resources.StringPool.ReadString(2407), this.dateTimePicker2.Value),
                    Resources.StringPool.ReadString(84504)
                });
                // Amounts are parsed with Convert.ToInt64 from the cell text. A failed parse of
                // the outer amount is not inside the inner try blocks, so it ends the whole loop
                // and keeps the rows added so far.
                long amount = 0L;
                long total = 0L;
                try
                {
                    DataTable dataTable = this.dataAccess.QueryTable(this.sqlQuery);
                    int index = 0;
                    while (index < dataTable.Rows.Count)
                    {
                        amount = Convert.ToInt64(dataTable.Rows[index][1].ToString());
                        this.remark = dataTable.Rows[index][0].ToString();
                        try
                        {
                            // This query repeats the outer query's fragments and range, then
                            // narrows them to the current key. Its first cell is subtracted: an
                            // outer amount of 500 and an inner amount of 120 give 380. If no row
                            // comes back, the exception is swallowed and the amount stays
                            // unreduced.
                            this.sqlQuery = Resources.StringPool.ReadString(101831) + this.statusText + Resources.StringPool.ReadString(72746) + string.Format(Resources.StringPool.ReadString(2407), this.dateTimePicker1.Value) + Resources.StringPool.ReadString(71765) + string.Format(Resources.StringPool.ReadString(2407), this.dateTimePicker2.Value) + Resources.StringPool.ReadString(84753) + this.remark.Replace("'", "''") + Resources.StringPool.ReadString(84782);
                            this.resultTable = this.dataAccess.QueryTable(this.sqlQuery);
                            amount -= Convert.ToInt64(this.resultTable.Rows[0][0].ToString());
                        }
                        catch
                        {
                        }
                        // The total grows before the code lookup. A key whose lookup fails still
                        // counts toward the total, even though it gets no grid row.
                        total += amount;
                        try
                        {
                            this.sqlQuery = Resources.StringPool.ReadString(78349) + this.remark.Replace("'", "''");
                            this.resultTable = this.dataAccess.QueryTable(this.sqlQuery);
                            this.itemCodeText = this.resultTable.Rows[0][0].ToString();
                            object[] array = new object[4];
                            // The row number comes from the loop index, not from the grid count,
                            // so skipped keys leave gaps in the numbering.
                            array[0] = (index + 1).ToString();
                            array[1] = this.remark;
                            array[2] = this.itemCodeText;
                            array[3] = amount;
                            this.dgvSummary.Rows.Add(array);
                        }
                        catch
                        {
                        }
                        index++;
                    }
                }
                catch
                {
                }
                this.dataAccess.CloseConnection();
                this.txtSummaryTotal.Text = this.FormatAmount(total.ToString());
                try
                {
                    // CurrentRow is null when the grid is empty, and that throw is swallowed.
                    this.dgvSummary.ClearSelection();
                    this.dgvSummary.CurrentRow.Selected = false;
                }
                catch
                {
                }
                if (this.dgvSummary.RowCount <= 0)
                {
                    this.ShowMessageDialog(Resources.StringPool.ReadString(72041), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                }
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Reloads first so the printout matches the current pickers, and prints only when rows
        /// exist. The title is the single date when both pickers display the same text; otherwise
        /// it is the start text, a pool separator and the end text.
        /// </summary>
        private void PrintSummary_Click(object sender, EventArgs e)
        {
            this.LoadSummaryGrid();
            if (this.dgvSummary.RowCount != 0)
            {
                if (this.dateTimePicker1.Text == this.dateTimePicker2.Text)
                {
                    Print print = new Print(9, this.dateTimePicker1.Text, this.dgvSummary, this.txtSummaryTotal.Text, Resources.StringPool.ReadString(1377), true, "", true, this.txtSummaryNote.Text);
                    print.ShowDialog();
                }
                else
                {
                    Print print2 = new Print(9, this.dateTimePicker1.Text + Resources.StringPool.ReadString(70409) + this.dateTimePicker2.Text, this.dgvSummary, this.txtSummaryTotal.Text, Resources.StringPool.ReadString(1377), true, "", true, this.txtSummaryNote.Text);
                    print2.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Refills the three combos from DetailTable columns 0, 1 and 3, skipping empty column-3
        /// values. Duplicates are not removed. It then clears the detail inputs, grid, filter and
        /// note. The text boxes are read-only only while the lists are filled, and are editable
        /// again at the end.
        /// </summary>
        private void LoadLookups(object sender, EventArgs e)
        {
            this.txtProductName.ReadOnly = true;
            this.txtProductCode.ReadOnly = true;
            this.txtCategory.ReadOnly = true;
            this.txtUnit.ReadOnly = true;
            this.cboProductCode.Items.Clear();
            this.cboProductName.Items.Clear();
            this.cboCategory.Items.Clear();
            this.rowIndex = 0;
            while (this.rowIndex < this.DetailTable.Rows.Count)
            {
                this.cboProductCode.Items.Add(this.DetailTable.Rows[this.rowIndex][0].ToString());
                this.cboProductName.Items.Add(this.DetailTable.Rows[this.rowIndex][1].ToString());
                if (this.DetailTable.Rows[this.rowIndex][3].ToString() != "")
                {
                    this.cboCategory.Items.Add(this.DetailTable.Rows[this.rowIndex][3].ToString());
                }
                this.rowIndex++;
            }
            this.txtProductName.Text = "";
            this.txtProductCode.Text = "";
            this.txtCategory.Text = "";
            this.txtUnit.Text = "";
            this.txtProductName.ReadOnly = false;
            this.txtProductCode.ReadOnly = false;
            this.txtCategory.ReadOnly = false;
            this.txtUnit.ReadOnly = false;
            this.txtDetailTotal.Text = "";
            this.dgvDetail.Rows.Clear();
            this.cboDetailFilter.SelectedIndex = -1;
            this.txtDetailNote.Text = "";
        }

        /// <summary>
        /// If the product code box is editable and not empty, a message is shown and nothing is
        /// printed. The code continues only when the box is empty or read-only. The footer joins
        /// the net total and the positive sum with a pool separator, and the product code is passed
        /// along.
        /// </summary>
        private void PrintDetail_Click(object sender, EventArgs e)
        {
            if (!this.txtProductCode.ReadOnly)
            {
                if (this.txtProductCode.Text != "")
                {
                    this.ShowMessageDialog(Resources.StringPool.ReadString(72527), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                    return;
                }
            }
            this.LoadDetailGrid();
            if (this.dgvDetail.RowCount != 0)
            {
                if (this.dtpDetailFrom.Text == this.dtpDetailTo.Text)
                {
                    Print print = new Print(9, this.dtpDetailFrom.Text, this.dgvDetail, this.txtDetailTotal.Text + Resources.StringPool.ReadString(2580) + this.txtDetailSum.Text, Resources.StringPool.ReadString(1867), true, this.txtProductCode.Text, true, this.txtDetailNote.Text);
                    print.ShowDialog();
                }
                else
                {
                    Print print2 = new Print(9, this.dtpDetailFrom.Text + Resources.StringPool.ReadString(70409) + this.dtpDetailTo.Text, this.dgvDetail, this.txtDetailTotal.Text + Resources.StringPool.ReadString(2580) + this.txtDetailSum.Text, Resources.StringPool.ReadString(1867), true, this.txtProductCode.Text, true, this.txtDetailNote.Text);
                    print2.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Applies the same product-code guard as the print handler, then loads the grid without
        /// printing.
        /// </summary>
        private void ValidateDetailSearch(object sender, EventArgs e)
        {
            if (!this.txtProductCode.ReadOnly)
            {
                if (this.txtProductCode.Text != "")
                {
                    this.ShowMessageDialog(Resources.StringPool.ReadString(72527), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                    return;
                }
            }
            this.LoadDetailGrid();
        }

        /// <summary>
        /// Fills dgvDetail, txtDetailTotal and txtDetailSum. It uses the same day snapping and
        /// reversed-range check as the summary, and catches and ignores every error inside the
        /// loading block.
        /// </summary>
        private void LoadDetailGrid()
        {
            this.dtpDetailFrom.Value = new DateTime(this.dtpDetailFrom.Value.Year, this.dtpDetailFrom.Value.Month, this.dtpDetailFrom.Value.Day, 0, 0, 0);
            this.dtpDetailTo.Value = new DateTime(this.dtpDetailTo.Value.Year, this.dtpDetailTo.Value.Month, this.dtpDetailTo.Value.Day, 23, 59, 59);
            TimeSpan value = this.dtpDetailTo.Value - this.dtpDetailFrom.Value;
            if (value.Seconds < 0)
            {
                this.ShowMessageDialog(Resources.StringPool.ReadString(71367), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                this.dgvDetail.Rows.Clear();
                this.statusText = "";
                if (this.cboDetailFilter.Text != "")
                {
                    this.statusText = Resources.StringPool.ReadString(71434) + this.cboDetailFilter.Text.Replace("'", "''") + Resources.StringPool.ReadString(1627);
                }
                string[] parts;
                // Without a product code, the query is the filter plus the range. With a code, the
                // code is inserted before the filter and a different fragment precedes the dates.
                if (this.txtProductCode.Text == "")
                {
                    this.sqlQuery = Resources.StringPool.ReadString(101999) + this.statusText + Resources.StringPool.ReadString(72746) + string.Format(Resources.StringPool.ReadString(2407), this.dtpDetailFrom.Value) + Resources.StringPool.ReadString(71765) + string.Format(Resources.StringPool.ReadString(2407), this.dtpDetailTo.Value);
                }
                else
                {
                    this.sqlQuery = Resources.StringPool.ReadString(102323) + this.txtProductCode.Text.Replace("'", "''") + this.statusText + Resources.StringPool.ReadString(85289) + string.Format(Resources.StringPool.ReadString(2407), this.dtpDetailFrom.Value) + Resources.StringPool.ReadString(71765) + string.Format(Resources.StringPool.ReadString(2407), this.dtpDetailTo.Value);
                }
                double unitPrice = 0.0;
                double lineAmount = 0.0;
                double totalAmount = 0.0;
                try
                {
                    this.resultTable = this.dataAccess.ExecuteQuery(this.sqlQuery);
                    // A second store is opened, and a fixed statement is run on it before any
                    // per-line statements are sent.
                    Resources.OleDbDataAccessBase store = new Resources.OleDbDataAccessBase();
                    store.OpenProtectedConnection();
                    store.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(85511));
                    this.rowIndex = 0;
                    while (this.rowIndex < this.resultTable.Rows.Count)
                    {
                        // Column 2 selects one of three cases. One pool value takes a single
                        // amount from column 3. A second value negates every packed line. Any
                        // other value adjusts each line by a percentage held in column 1.
                        if (this.resultTable.Rows[this.rowIndex][2].ToString() != Resources.StringPool.ReadString(1946))
                        {
                            if (this.resultTable.Rows[this.rowIndex][2].ToString() == Resources.StringPool.ReadString(71907))
                            {
                                // Column 0 holds packed fields split on a pool separator, taken
                                // seven at a time. Field i+1 is the line key, i+3 the price and
                                // i+4 the quantity, with a pool fragment stripped before parsing.
                                // A trailing group too short to reach i+4 throws, and the outer
                                // catch ends all processing.
                                parts = this.resultTable.Rows[this.rowIndex][0].ToString().Split(new string[1]
                                {
                                    Resources.StringPool.ReadString(1856)
                                }, StringSplitOptions.None);
                                for (int i = 0; i < parts.Length; i += 7)
                                {
                                    unitPrice = Convert.ToDouble(parts[i + 3].Replace(Resources.StringPool.ReadString(1765), ""));
                                    // With price 20000 and quantity 3, lineAmount is 60000 and
                                    // totalAmount falls by 60000. The store receives -20000 and
                                    // -60000.
                                    lineAmount = Convert.ToDouble(parts[i + 3].Replace(Resources.StringPool.ReadString(1765), "")) * Convert.ToInt64(parts[i + 4].Replace(Resources.StringPool.ReadString(1765), ""));
                                    totalAmount -= lineAmount;
                                    store.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(85550) + parts[i + 1].Replace("'", "''") + Resources.StringPool.ReadString(2848) + (unitPrice * -1.0).ToString() + Resources.StringPool.ReadString(1765) + (lineAmount * -1.0).ToString() + Resources.StringPool.ReadString(85607));
                                }
                            }
                            else
                            {
                                parts = this.resultTable.Rows[this.rowIndex][0].ToString().Split(new string[1]
                                {
                                    Resources.StringPool.ReadString(1856)
                                }, StringSplitOptions.None);
                                // Column 1 is split on '#'. The first part is compared with a pool
                                // value and the second part is a whole-number percent. With price
                                // 100, quantity 2 and percent 10, a matching first part gives 200
                                // - 20 = 180, and any other gives 220. A parse failure here skips
                                // only the total.
                                this.pendingCode = this.resultTable.Rows[this.rowIndex][1].ToString();
                                for (int i = 0; i < parts.Length; i += 7)
                                {
                                    if (this.pendingCode != "")
                                    {
                                        char[] separator = new char[] { '#' };
                                        try
                                        {
                                            this.splitParts = this.pendingCode.Split(separator);
                                            unitPrice = Convert.ToDouble(parts[i + 3].Replace(Resources.StringPool.ReadString(1765), ""));
                                            lineAmount = Convert.ToDouble(parts[i + 3].Replace(Resources.StringPool.ReadString(1765), "")) * Convert.ToInt64(parts[i + 4].Replace(Resources.StringPool.ReadString(1765), ""));
                                            if (this.splitParts[0].ToString() == Resources.StringPool.ReadString(1377))
                                            {
                                                lineAmount -= lineAmount * Convert.ToInt64(this.splitParts[1].ToString().Replace(Resources.StringPool.ReadString(1765), "")) / 100.0;
                                            }
                                            else
                                            {
                                                lineAmount += lineAmount * Convert.ToInt64(this.splitParts[1].ToString().Replace(Resources.StringPool.ReadString(1765), "")) / 100.0;
                                            }
                                            totalAmount += lineAmount;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    else
                                    {
                                        unitPrice = Convert.ToDouble(parts[i + 3].Replace(Resources.StringPool.ReadString(1765), ""));
                                        lineAmount = Convert.ToDouble(parts[i + 3].Replace(Resources.StringPool.ReadString(1765), "")) * Convert.ToInt64(parts[i + 4].Replace(Resources.StringPool.ReadString(1765), ""));
                                        totalAmount += lineAmount;
                                    }
                                    store.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(85550) + parts[i + 1].Replace("'", "''") + Resources.StringPool.ReadString(2848) + unitPrice.ToString() + Resources.StringPool.ReadString(1765) + lineAmount.ToString() + Resources.StringPool.ReadString(85607));
                                }
                            }
                        }
                        else
                        {
                            // The column 3 amount is recorded against the column 0 key with a
                            // different fragment and no unit price.
                            lineAmount = Convert.ToInt64(this.resultTable.Rows[this.rowIndex][3].ToString());
                            totalAmount += lineAmount;
                            store.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(85550) + this.resultTable.Rows[this.rowIndex][0].ToString().Replace("'", "''") + Resources.StringPool.ReadString(85610) + lineAmount + Resources.StringPool.ReadString(85607));
                        }
                        this.rowIndex++;
                    }
                    // Sort index 0 reads back with one query; any other index, including -1 when
                    // nothing is selected, uses the other.
                    if (this.cboDetailSort.SelectedIndex == 0)
                    {
                        this.resultTable = store.QueryTable(Resources.StringPool.ReadString(85619));
                    }
                    else
                    {
                        this.resultTable = store.QueryTable(Resources.StringPool.ReadString(85847));
                    }
                    // The store is closed and CompactBackupDatabase is called before the grid is
                    // filled from the table already read.
                    store.CloseConnection();
                    store.CompactBackupDatabase();
                    // detailSum adds only rows whose column 1 is above zero, so items netting to
                    // zero or less are neither shown nor summed. The row numbers follow the table
                    // index, so those skipped rows leave gaps.
                    this.detailSum = 0.0;
                    int row = 0;
                    while (row < this.resultTable.Rows.Count)
                    {
                        try
                        {
                            if (Convert.ToDouble(this.resultTable.Rows[row][1].ToString()) > 0.0)
                            {
                                this.detailSum += Convert.ToDouble(this.resultTable.Rows[row][1].ToString());
                                object[] array2 = new object[4];
                                array2[0] = (row + 1).ToString();
                                array2[1] = this.resultTable.Rows[row][0].ToString();
                                array2[2] = this.FormatCurrencyText(this.resultTable.Rows[row][1].ToString());
                                // Column 2 must parse as Int64; otherwise the row is skipped,
                                // although its amount was already added to detailSum.
                                array2[3] = Convert.ToInt64(this.resultTable.Rows[row][2].ToString());
                                this.dgvDetail.Rows.Add(array2);
                            }
                        }
                        catch
                        {
                        }
                        row++;
                    }
                }
                catch
                {
                }
                // The net total from the parsed lines and the sum of the shown rows come from
                // different sources, so they can differ when some items net negative.
                this.txtDetailTotal.Text = this.FormatAmount(totalAmount.ToString());
                this.txtDetailSum.Text = this.FormatCurrencyText(this.detailSum.ToString());
                try
                {
                    this.dgvDetail.ClearSelection();
                    this.dgvDetail.CurrentRow.Selected = false;
                }
                catch
                {
                }
                if (this.dgvDetail.RowCount <= 0)
                {
                    this.ShowMessageDialog(Resources.StringPool.ReadString(72041), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
                }
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Reloads a report by calling LoadDailyReport2.
        /// </summary>
        private void RefreshView_Click(object sender, EventArgs e)
        {
            this.LoadDailyReport2();
        }
    }
}
