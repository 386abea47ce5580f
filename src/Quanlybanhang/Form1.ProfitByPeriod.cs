/*
 * Builds a profit-by-period report in reportGrid4, by year or by month, and puts the summed profit
 * in totalTextBox. Both methods move the chosen range to period starts and fetch raw rows through
 * dataAccess. They then split each row's packed item list into per-item quantity, price, revenue,
 * cost and profit records, which go to a separate OleDbDataAccessBase store. Finally they walk
 * from the end of the range back to its start, query the store once per period and add one grid
 * row per period, newest first. Both methods overwrite the shared form fields sqlQuery,
 * resultTable, pendingCode, splitParts and statusText. The monthly method also rebuilds itemTable.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Yearly variant: one query fetches raw rows for the whole range of years. Then each year,
        /// from the later picker back to the earlier one, gets one grid row.
        /// </summary>
        private void BuildYearlyReport()
        {
            // The grid is cleared before validation, so a rejected range leaves it empty.
            this.reportGrid4.Rows.Clear();
            this.reportGrid4.Columns[0].DefaultCellStyle.Format = Resources.StringPool.ReadString(41896);
            // Both pickers move to the first instant of their year, so stepping back one year from
            // the end lands exactly on the start year's first day.
            this.fromDatePicker6.Value = new System.DateTime(this.fromDatePicker6.Value.Year, 1, 1, 0, 0, 0);
            this.toDatePicker2.Value = new System.DateTime(this.toDatePicker2.Value.Year, 1, 1, 0, 0, 0);
            System.TimeSpan span = this.toDatePicker2.Value.Subtract(this.fromDatePicker6.Value);
            // A start later than the end gives negative days, so only the dialog is shown. Equal
            // years give zero days and still produce one row.
            if (span.Days < 0)
            {
                this.ShowMessageDialog(Resources.StringPool.ReadString(71367), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                return;
            }
            System.DateTime currentDate = this.toDatePicker2.Value;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // The two year numbers are joined straight into the query text. Result columns are
            // read by position: 0 is the packed item list, 1 is the first value of every insert, 2
            // is an adjustment code, 3 is compared against pooled values, and 4 is written for
            // rows that are not expanded.
            this.sqlQuery = Resources.StringPool.ReadString(88737) + this.fromDatePicker6.Value.Year + Resources.StringPool.ReadString(89127) + this.toDatePicker2.Value.Year;
            double bonusQuantity = 0, quantity = 0, salePrice = 0, costPrice = 0, revenue = 0, cost = 0, profit = 0, totalProfit = 0;
            int index = 0;
            this.resultTable = this.dataAccess.ExecuteQuery(this.sqlQuery);
            // This second connection receives the expanded per-item rows and later answers the
            // per-period totals. It stays open until every grid row is added.
            Resources.OleDbDataAccessBase store = new Resources.OleDbDataAccessBase();
            store.OpenProtectedConnection();
            // An exception that escapes the row loop is swallowed. Rows already inserted stay, the
            // remaining rows are skipped, and the totals below are still read.
            try
            {
                // This statement runs on the store connection before any expanded row is written
                // to it.
                store.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(89186));
                for (index = 0; index <= this.resultTable.Rows.Count - 1; index++)
                {
                    // Rows whose column 3 equals the pooled value at 1946 skip expansion and are
                    // written from column 4 alone in the else branch.
                    if (this.resultTable.Rows[index][3].ToString() != Resources.StringPool.ReadString(1946))
                    {
                        // Each item takes seven consecutive fields after the split. Positions 0,
                        // 1, 3, 4 and 5 are read into bonusQuantity, statusText, quantity,
                        // salePrice and costPrice.
                        string[] fields = this.resultTable.Rows[index][0].ToString().Split(new[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);
                        // pendingCode holds the row's adjustment code and is cleared after the
                        // first item that parses, so the adjustment reaches at most one item of
                        // the row.
                        this.pendingCode = this.resultTable.Rows[index][2].ToString();
                        for (int pos = 0; pos <= fields.Length - 1; pos += 7)
                        {
                            if (this.pendingCode != "")
                            {
                                // A parse or index failure here is swallowed and pendingCode stays
                                // set, so the next item tries the adjustment again. The insert
                                // below then uses whatever the variables last held.
                                try
                                {
                                    // The code is split on '#'. Part 0 decides whether the amount
                                    // in part 2 is deducted.
                                    this.splitParts = this.pendingCode.Split(new[] { '#' });
                                    bonusQuantity = System.Convert.ToDouble(fields[pos].Replace(Resources.StringPool.ReadString(1765), ""));
                                    this.statusText = fields[pos + 1].Replace(Resources.StringPool.ReadString(1765), "");
                                    quantity = System.Convert.ToDouble(fields[pos + 3].Replace(Resources.StringPool.ReadString(1765), ""));
                                    salePrice = System.Convert.ToDouble(fields[pos + 4].Replace(Resources.StringPool.ReadString(1765), ""));
                                    costPrice = System.Convert.ToDouble(fields[pos + 5].Replace(Resources.StringPool.ReadString(1765), ""));
                                    // Example: bonus 1, quantity 3, sale price 10 and cost price 6
                                    // give revenue 30, cost (3 + 1) × 6 = 24 and profit 6. Bonus
                                    // units add cost but no revenue.
                                    revenue = quantity * salePrice;
                                    cost = (quantity + bonusQuantity) * costPrice;
                                    profit = revenue - cost;
                                    // When part 0 matches, part 2 comes off profit and revenue but
                                    // not cost. With part 2 equal to 5, the example becomes
                                    // revenue 25, cost 24 and profit 1.
                                    if (this.splitParts[0].ToString() == Resources.StringPool.ReadString(1377))
                                    {
                                        profit -= System.Convert.ToDouble(this.splitParts[2].ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                                        revenue -= System.Convert.ToDouble(this.splitParts[2].ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                                    }
                                    this.pendingCode = "";
                                }
                                catch
                                {
                                }
                            }
                            else
                            {
                                // This branch has no local handler. A non-numeric field, or a last
                                // group with fewer than six fields, throws to the outer catch,
                                // which ends processing of all remaining rows.
                                this.statusText = fields[pos + 1].Replace(Resources.StringPool.ReadString(1765), "");
                                bonusQuantity = System.Convert.ToDouble(fields[pos].Replace(Resources.StringPool.ReadString(1765), ""));
                                quantity = System.Convert.ToDouble(fields[pos + 3].Replace(Resources.StringPool.ReadString(1765), ""));
                                salePrice = System.Convert.ToDouble(fields[pos + 4].Replace(Resources.StringPool.ReadString(1765), ""));
                                costPrice = System.Convert.ToDouble(fields[pos + 5].Replace(Resources.StringPool.ReadString(1765), ""));
                                revenue = quantity * salePrice;
                                cost = (quantity + bonusQuantity) * costPrice;
                                profit = revenue - cost;
                            }
                            // For rows whose column 3 equals the pooled value at 71907, quantity,
                            // revenue, cost and profit are negated while both prices keep their
                            // sign. The example item is written as -3, 10, 6, -30, -24, -6.
                            if (this.resultTable.Rows[index][3].ToString() == Resources.StringPool.ReadString(71907))
                            {
                                // Doubles are joined into the text with the current culture's
                                // number format. They are separated by the pooled string at 1765,
                                // the same string stripped from fields before parsing.
                                store.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(89233) + this.resultTable.Rows[index][1].ToString() + Resources.StringPool.ReadString(2848) + (quantity * -1) + Resources.StringPool.ReadString(1765) + salePrice + Resources.StringPool.ReadString(1765) + costPrice + Resources.StringPool.ReadString(1765) + (revenue * -1) + Resources.StringPool.ReadString(1765) + (cost * -1) + Resources.StringPool.ReadString(1765) + (profit * -1) + Resources.StringPool.ReadString(85607));
                            }
                            else
                            {
                                store.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(89233) + this.resultTable.Rows[index][1].ToString() + Resources.StringPool.ReadString(2848) + quantity + Resources.StringPool.ReadString(1765) + salePrice + Resources.StringPool.ReadString(1765) + costPrice + Resources.StringPool.ReadString(1765) + revenue + Resources.StringPool.ReadString(1765) + cost + Resources.StringPool.ReadString(1765) + profit + Resources.StringPool.ReadString(85607));
                            }
                        }
                    }
                    else
                    {
                        // Rows that are not expanded write column 1, then the text of column 4
                        // three times, separated by the pooled string at 82574.
                        store.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(89233) + this.resultTable.Rows[index][1].ToString() + Resources.StringPool.ReadString(85610) + this.resultTable.Rows[index][4].ToString() + Resources.StringPool.ReadString(82574) + this.resultTable.Rows[index][4].ToString() + Resources.StringPool.ReadString(82574) + this.resultTable.Rows[index][4].ToString() + Resources.StringPool.ReadString(85607));
                    }
                }
            }
            catch
            {
            }
            // Each pass queries one year, adds a grid row and steps back a year until the date is
            // before the start. With pickers two years apart, span.Days is non-negative on three
            // passes, giving three rows, newest year first.
            index = span.Days;
            while (index >= 0)
            {
                revenue = 0;
                cost = 0;
                profit = 0;
                // The year number goes into the pooled query text. Only the first result row is
                // read: columns 0 to 2 become revenue, cost and profit.
                this.sqlQuery = Resources.StringPool.ReadString(89298) + currentDate.Year + Resources.StringPool.ReadString(89514);
                this.resultTable = store.QueryTable(this.sqlQuery);
                // A missing row or unparsable value is swallowed. The year still gets a grid row,
                // with zero for any value not yet read, and adds to totalProfit only when all
                // three values parsed.
                try
                {
                    revenue = System.Convert.ToDouble(this.resultTable.Rows[0][0].ToString());
                    cost = System.Convert.ToDouble(this.resultTable.Rows[0][1].ToString());
                    profit = System.Convert.ToDouble(this.resultTable.Rows[0][2].ToString());
                    totalProfit += profit;
                }
                catch
                {
                }
                this.reportGrid4.Rows.Add(currentDate, revenue, cost, profit);
                currentDate = currentDate.AddYears(-1);
                span = currentDate.Subtract(this.fromDatePicker6.Value);
                index = span.Days;
            }
            // The store is closed before CompactBackupDatabase runs, after all totals are read.
            store.CloseConnection();
            store.CompactBackupDatabase();
            // The total is the sum of the year profits that parsed, passed to FormatAmount as the
            // default text of the double.
            this.totalTextBox.Text = FormatAmount(totalProfit.ToString());
            try
            {
                // CurrentRow can be null when no row is current, so deselection sits inside a
                // swallowed try.
                this.reportGrid4.ClearSelection();
                this.reportGrid4.CurrentRow.Selected = false;
            }
            catch
            {
            }
            if (this.reportGrid4.RowCount <= 0)
            {
                this.ShowMessageDialog(Resources.StringPool.ReadString(72041), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Monthly variant: raw rows are fetched month by month into itemTable before expansion,
        /// and the dataAccess connection is opened explicitly around that fetch.
        /// </summary>
        private void BuildMonthlyReport()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            double bonusQuantity = 0, quantity = 0, salePrice = 0, costPrice = 0, revenue = 0, cost = 0, profit = 0, totalProfit = 0;
            this.reportGrid4.Rows.Clear();
            this.reportGrid4.Columns[0].DefaultCellStyle.Format = Resources.StringPool.ReadString(42148);
            // The day is set to 1, so AddMonths(-1) stays on the first of each month and reaching
            // the start month gives exactly zero days. Pickers three months apart give four
            // months, newest first.
            this.monthFromPicker.Value = new System.DateTime(this.monthFromPicker.Value.Year, this.monthFromPicker.Value.Month, 1, 0, 0, 0);
            this.monthToPicker.Value = new System.DateTime(this.monthToPicker.Value.Year, this.monthToPicker.Value.Month, 1, 0, 0, 0);
            System.TimeSpan span = this.monthToPicker.Value.Subtract(this.monthFromPicker.Value);
            if (span.Days < 0)
            {
                this.ShowMessageDialog(Resources.StringPool.ReadString(71367), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
                return;
            }
            System.DateTime currentMonth = this.monthToPicker.Value;
            int index = span.Days;
            this.dataAccess.OpenConnection();
            // itemTable is rebuilt on every call. Columns.Add with a name creates string columns,
            // so each cell keeps the source text, and positions 0 to 4 match the columns read in
            // the yearly method.
            this.itemTable = new System.Data.DataTable();
            this.itemTable.Columns.Add(Resources.StringPool.ReadString(89577));
            this.itemTable.Columns.Add(Resources.StringPool.ReadString(89592));
            this.itemTable.Columns.Add(Resources.StringPool.ReadString(89607));
            this.itemTable.Columns.Add(Resources.StringPool.ReadString(89622));
            this.itemTable.Columns.Add(Resources.StringPool.ReadString(89637));
            // The loop condition re-reads span.Days, which the body recomputes after stepping back
            // a month. The loop ends once currentMonth falls before the start month.
            for (; index >= 0; index = span.Days)
            {
                this.sqlQuery = Resources.StringPool.ReadString(89652) + currentMonth.Month + Resources.StringPool.ReadString(84181) + currentMonth.Year;
                // A failing month query is swallowed and adds no rows. Rows gathered for other
                // months remain.
                try
                {
                    this.resultTable = this.dataAccess.QueryTable(this.sqlQuery);
                    int rowIndex = 0;
                    while (rowIndex < this.resultTable.Rows.Count)
                    {
                        this.itemTable.Rows.Add(this.resultTable.Rows[rowIndex][0].ToString(), this.resultTable.Rows[rowIndex][1].ToString(), this.resultTable.Rows[rowIndex][2].ToString(), this.resultTable.Rows[rowIndex][3].ToString(), this.resultTable.Rows[rowIndex][4].ToString());
                        rowIndex += 1;
                    }
                }
                catch
                {
                }
                currentMonth = currentMonth.AddMonths(-1);
                span = currentMonth.Subtract(this.monthFromPicker.Value);
            }
            this.dataAccess.CloseConnection();
            Resources.OleDbDataAccessBase store = new Resources.OleDbDataAccessBase();
            store.OpenProtectedConnection();
            // Unlike the yearly method, this runs outside the try, so its exception propagates to
            // the caller.
            store.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(89186));
            try
            {
                index = 0;
                while (index <= this.itemTable.Rows.Count - 1)
                {
                    // Same expansion as the yearly method, run over the collected itemTable. The
                    // item arithmetic and the negation are identical, so keeping yearly and
                    // monthly figures consistent means changing both.
                    if (this.itemTable.Rows[index][3].ToString() != Resources.StringPool.ReadString(1946))
                    {
                        string[] fields = this.itemTable.Rows[index][0].ToString().Split(new[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);
                        this.pendingCode = this.itemTable.Rows[index][2].ToString();
                        // As in the yearly loop, the pendingCode adjustment applies to at most one
                        // item per row.
                        for (int pos = 0; pos <= fields.Length - 1; pos += 7)
                        {
                            if (this.pendingCode != "")
                            {
                                try
                                {
                                    this.splitParts = this.pendingCode.Split(new[] { '#' });
                                    bonusQuantity = System.Convert.ToDouble(fields[pos].Replace(Resources.StringPool.ReadString(1765), ""));
                                    this.statusText = fields[pos + 1].Replace(Resources.StringPool.ReadString(1765), "");
                                    quantity = System.Convert.ToDouble(fields[pos + 3].Replace(Resources.StringPool.ReadString(1765), ""));
                                    salePrice = System.Convert.ToDouble(fields[pos + 4].Replace(Resources.StringPool.ReadString(1765), ""));
                                    costPrice = System.Convert.ToDouble(fields[pos + 5].Replace(Resources.StringPool.ReadString(1765), ""));
                                    revenue = quantity * salePrice;
                                    cost = (quantity + bonusQuantity) * costPrice;
                                    profit = revenue - cost;
                                    if (this.splitParts[0].ToString() == Resources.StringPool.ReadString(1377))
                                    {
                                        profit -= System.Convert.ToDouble(this.splitParts[2].ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                                        revenue -= System.Convert.ToDouble(this.splitParts[2].ToString().Replace(Resources.StringPool.ReadString(1765), ""));
                                    }
                                    this.pendingCode = "";
                                }
                                catch
                                {
                                }
                            }
                            else
                            {
                                // Same reads as the yearly else branch in a different order. With
                                // no local handler, a bad field ends the whole loop through the
                                // outer catch.
                                bonusQuantity = System.Convert.ToDouble(fields[pos].Replace(Resources.StringPool.ReadString(1765), ""));
                                this.statusText = fields[pos + 1].Replace(Resources.StringPool.ReadString(1765), "");
                                quantity = System.Convert.ToDouble(fields[pos + 3].Replace(Resources.StringPool.ReadString(1765), ""));
                                salePrice = System.Convert.ToDouble(fields[pos + 4].Replace(Resources.StringPool.ReadString(1765), ""));
                                costPrice = System.Convert.ToDouble(fields[pos + 5].Replace(Resources.StringPool.ReadString(1765), ""));
                                revenue = quantity * salePrice;
                                cost = (quantity + bonusQuantity) * costPrice;
                                profit = revenue - cost;
                            }
                            if (this.itemTable.Rows[index][3].ToString() == Resources.StringPool.ReadString(71907))
                            {
                                store.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(89233) + this.itemTable.Rows[index][1].ToString() + Resources.StringPool.ReadString(2848) + (quantity * -1) + Resources.StringPool.ReadString(1765) + salePrice + Resources.StringPool.ReadString(1765) + costPrice + Resources.StringPool.ReadString(1765) + (revenue * -1) + Resources.StringPool.ReadString(1765) + (cost * -1) + Resources.StringPool.ReadString(1765) + (profit * -1) + Resources.StringPool.ReadString(85607));
                            }
                            else
                            {
                                store.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(89233) + this.itemTable.Rows[index][1].ToString() + Resources.StringPool.ReadString(2848) + quantity + Resources.StringPool.ReadString(1765) + salePrice + Resources.StringPool.ReadString(1765) + costPrice + Resources.StringPool.ReadString(1765) + revenue + Resources.StringPool.ReadString(1765) + cost + Resources.StringPool.ReadString(1765) + profit + Resources.StringPool.ReadString(85607));
                            }
                        }
                    }
                    else
                    {
                        store.ExecuteUpdateRepairOnly(Resources.StringPool.ReadString(89233) + this.itemTable.Rows[index][1].ToString() + Resources.StringPool.ReadString(85610) + this.itemTable.Rows[index][4].ToString() + Resources.StringPool.ReadString(82574) + this.itemTable.Rows[index][4].ToString() + Resources.StringPool.ReadString(82574) + this.itemTable.Rows[index][4].ToString() + Resources.StringPool.ReadString(85607));
                    }
                    index += 1;
                }
            }
            catch
            {
            }
            // span and currentMonth are recomputed from the pickers because the fetch loop stepped
            // them back past the start.
            span = this.monthToPicker.Value.Subtract(this.monthFromPicker.Value);
            currentMonth = this.monthToPicker.Value;
            index = span.Days;
            while (index >= 0)
            {
                revenue = 0;
                cost = 0;
                profit = 0;
                // Month and year go into the pooled query text. The first result row gives
                // revenue, cost and profit. When it is missing or unparsable, zeros are kept and
                // nothing is added to the total.
                this.sqlQuery = Resources.StringPool.ReadString(90040) + currentMonth.Month + Resources.StringPool.ReadString(84181) + currentMonth.Year + Resources.StringPool.ReadString(89514);
                this.resultTable = store.QueryTable(this.sqlQuery);
                try
                {
                    revenue = System.Convert.ToDouble(this.resultTable.Rows[0][0].ToString());
                    cost = System.Convert.ToDouble(this.resultTable.Rows[0][1].ToString());
                    profit = System.Convert.ToDouble(this.resultTable.Rows[0][2].ToString());
                    totalProfit += profit;
                }
                catch
                {
                }
                // Every month in the range gets a row, including months whose totals stayed zero.
                this.reportGrid4.Rows.Add(currentMonth, revenue, cost, profit);
                currentMonth = currentMonth.AddMonths(-1);
                span = currentMonth.Subtract(this.monthFromPicker.Value);
                index = span.Days;
            }
            store.CloseConnection();
            store.CompactBackupDatabase();
            // The total is the sum of the month profits that parsed, passed to FormatAmount as the
            // default text of the double.
            this.totalTextBox.Text = FormatAmount(totalProfit.ToString());
            try
            {
                this.reportGrid4.ClearSelection();
                this.reportGrid4.CurrentRow.Selected = false;
            }
            catch
            {
            }
            if (this.reportGrid4.RowCount <= 0)
            {
                this.ShowMessageDialog(Resources.StringPool.ReadString(72041), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }
}
