/*
 * Builds revenue statistics in reportGrid for a range of days, months or years. It walks from the
 * end of the range back to its start and adds one row per period. Each loader normalizes its
 * pickers, checks their order and builds an optional filter clause in the shared statusText field.
 * It then opens the dataAccess connection and, for each period, runs six scalar queries through
 * the shared sqlQuery and resultTable fields. The six values give a subtotal per row, the
 * subtotals are summed into totalTextBox3, and the connection is closed after the loop.
 */
using System;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills one grid row per calendar day, newest first, from the to-date back to the
        /// from-date. For a range from the 1st to the 3rd, Days.Days is 2 and the loop runs three
        /// times.
        /// </summary>
        private void LoadDailyReport()
        {
            reportGrid.Rows.Clear();
            this.reportGrid.Columns[0].DefaultCellStyle.Format = StringPool.ReadString(1027);
            // Pinning the start to midnight and the end to 23:59:59 makes the span below whole
            // days plus 23:59:59, so its Days part counts the days after the first.
            fromDatePicker4.Value = new DateTime(fromDatePicker4.Value.Year, fromDatePicker4.Value.Month, fromDatePicker4.Value.Day, 0, 0, 0);
            toDatePicker.Value = new DateTime(toDatePicker.Value.Year, toDatePicker.Value.Month, toDatePicker.Value.Day, 23, 59, 59);
            TimeSpan Days = toDatePicker.Value - fromDatePicker4.Value;
            // This tests the Seconds component, not the total. An end day one day before the start
            // gives a span of minus one second, and two days before gives minus one day and one
            // second, so Seconds is -1 in both cases. Any valid range has Seconds 59.
            if (Days.Seconds < 0) // Kiểm tra hợp lệ thông tin đầu vào.
            {
                ShowMessageDialog(StringPool.ReadString(71367), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                return;
            }

            statusText = "";
            // An empty combo box leaves statusText empty, so the queries run without the extra
            // condition. Otherwise single quotes in the text are doubled, which is how SQL keeps a
            // quote inside a quoted literal.
            if (filterComboBox.Text != "")
            {
                statusText = StringPool.ReadString(71434) + filterComboBox.Text.Replace("'", "''") + StringPool.ReadString(1627);
            }

            // Date starts at the end of the range and moves back one day per pass. Its 23:59:59
            // time is dropped by the yyyy-MM-dd format used in the queries.
            DateTime Date = toDatePicker.Value;
            Cursor.Current = Cursors.WaitCursor;

            reportGrid.Rows.Clear();
            // One open connection serves every query of the loop and is closed only after the last
            // period.
            dataAccess.OpenConnection();
            long Total_Revenue = 0;
            long GoodsRevenue = 0;
            long Sale = 0;
            long Purchase = 0;
            long No = 0;
            long Subtotal = 0;
            // Counting i down from Days.Days to 0 gives Days.Days + 1 passes, and Date moves back
            // one day on each pass.
            for (int i = Days.Days; i >= 0; i--)
            {
                // The per-period amounts are reset here because each query below sits in an empty
                // catch. A failed query leaves its variable unchanged, so without the reset it
                // would carry the previous day's value.
                GoodsRevenue = 0;
                Sale = 0;
                Subtotal = 0;
                Purchase = 0;
                No = 0;
                // Each amount is read from the first cell of the first row of its result. The day
                // is appended as quoted yyyy-MM-dd text followed by %.
                this.sqlQuery = StringPool.ReadString(83113) + statusText + StringPool.ReadString(83331) + string.Format("'{0:yyyy-MM-dd}%'", Date);
                try
                {
                    this.resultTable = dataAccess.QueryTable(sqlQuery);
                    // If the table has no rows, or the cell is DBNull (whose ToString is empty and
                    // makes Convert.ToInt64 throw), the exception is swallowed and GoodsRevenue
                    // stays 0.
                    GoodsRevenue = Convert.ToInt64(resultTable.Rows[0][0].ToString());
                }
                catch { }
                this.sqlQuery = StringPool.ReadString(83368) + statusText + StringPool.ReadString(83485) + string.Format("'{0:yyyy-MM-dd}%'", Date);
                try
                {
                    this.resultTable = dataAccess.QueryTable(sqlQuery);
                    // The second result is subtracted from the first, so 500 followed by 120 gives
                    // 380. If only this query fails, GoodsRevenue keeps the full 500.
                    GoodsRevenue -= Convert.ToInt64(resultTable.Rows[0][0].ToString());
                }
                catch { }
                this.sqlQuery = StringPool.ReadString(83524) + statusText + StringPool.ReadString(83485) + string.Format("'{0:yyyy-MM-dd}%'", Date);
                try
                {
                    this.resultTable = dataAccess.QueryTable(sqlQuery);
                    Sale = Convert.ToInt64(resultTable.Rows[0][0].ToString());
                }
                catch { }
                this.sqlQuery = StringPool.ReadString(83760) + statusText + StringPool.ReadString(83485) + string.Format("'{0:yyyy-MM-dd}%'", Date);

                try
                {
                    this.resultTable = dataAccess.QueryTable(sqlQuery);
                    // Sale is built the same way, as the third result minus the fourth.
                    Sale -= Convert.ToInt64(resultTable.Rows[0][0].ToString());
                }
                catch { }
                this.sqlQuery = StringPool.ReadString(83896) + statusText + StringPool.ReadString(83485) + string.Format("'{0:yyyy-MM-dd}%'", Date);

                try
                {
                    this.resultTable = dataAccess.QueryTable(sqlQuery);
                    Purchase = Convert.ToInt64(resultTable.Rows[0][0].ToString());
                }
                catch { }
                this.sqlQuery = StringPool.ReadString(84009) + statusText + StringPool.ReadString(83485) + string.Format("'{0:yyyy-MM-dd}%'", Date);

                try
                {
                    this.resultTable = dataAccess.QueryTable(sqlQuery);
                    No = Convert.ToInt64(resultTable.Rows[0][0].ToString());
                }
                catch { }
                // Sale and No count against the subtotal and Purchase counts toward it. With
                // GoodsRevenue 380, Sale 50, Purchase 20 and No 10, the subtotal is 380 - 50 + 20
                // - 10 = 340.
                Subtotal = GoodsRevenue - Sale + Purchase - No;

                Total_Revenue += Subtotal;
                // Sale and No are shown negated, so a row's four amount columns add up to its
                // Subtotal column.
                reportGrid.Rows.Add(Date, GoodsRevenue, -Sale, Purchase, -No, Subtotal);
                Date = Date.AddDays(-1);
            }

            dataAccess.CloseConnection();
            // The grand total is the sum of all row subtotals, passed as text through FormatAmount
            // before display.
            totalTextBox3.Text = FormatAmount(Total_Revenue.ToString());

            try
            {
                // When there is no current row, CurrentRow is null and the next line throws. The
                // empty catch covers that case.
                reportGrid.ClearSelection();
                reportGrid.CurrentRow.Selected = false;
            }
            catch { }
            if (reportGrid.RowCount <= 0)
            {
                ShowMessageDialog(StringPool.ReadString(72041), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
            }
            this.Cursor = Cursors.Default; //Trở lại biểu tượng chuột mặc định 
        }

        /// <summary>
        /// Builds the same report per calendar month, one row per month from toMonthPicker back to
        /// fromMonthPicker.
        /// </summary>
        private void LoadMonthlyReport()
        {
            reportGrid.Rows.Clear();
            this.reportGrid.Columns[0].DefaultCellStyle.Format = StringPool.ReadString(42148);
            // Both pickers are moved to the first of their month at midnight, so that stepping
            // back by whole months lands exactly on the start month.
            fromMonthPicker.Value = new DateTime(fromMonthPicker.Value.Year, fromMonthPicker.Value.Month, 1, 0, 0, 0);
            toMonthPicker.Value = new DateTime(toMonthPicker.Value.Year, toMonthPicker.Value.Month, 1, 0, 0, 0);
            TimeSpan Days = toMonthPicker.Value - fromMonthPicker.Value;
            // Here the Days component is tested. Because both ends sit on the first of a month, it
            // is negative only when the end month comes before the start month.
            if (Days.Days < 0)  // Kiểm tra hợp lệ thông tin đầu vào.
            {
                ShowMessageDialog(StringPool.ReadString(71367), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                return;
            }

            statusText = "";
            if (filterComboBox.Text != "")
            {
                statusText = StringPool.ReadString(71434) + filterComboBox.Text.Replace("'", "''") + StringPool.ReadString(1627);
            }

            DateTime Date = toMonthPicker.Value;
            Cursor.Current = Cursors.WaitCursor;

            reportGrid.Rows.Clear();
            dataAccess.OpenConnection();
            long Total_Revenue = 0;
            long GoodsRevenue = 0;
            long Sale = 0;
            long Purchase = 0;
            long No = 0;
            long Subtotal = 0;
            // The counter is not stepped but reloaded from Days, which the body recomputes after
            // moving Date back a month. From March 1 to May 1, Days is 61, then 31 after May, then
            // 0 after April, then negative after March, so three rows are added: May, April and
            // March.
            for (int i = Days.Days; i >= 0; i = Days.Days)
            {
                GoodsRevenue = 0;
                Sale = 0;
                Subtotal = 0;
                Purchase = 0;
                No = 0;
                // The month and the year are appended as plain integers in separate pieces of the
                // query, so March is written as 3, not 03.
                this.sqlQuery = StringPool.ReadString(83113) + statusText + StringPool.ReadString(84122) + Date.Month + StringPool.ReadString(84181) + Date.Year;
                try
                {
                    this.resultTable = dataAccess.QueryTable(sqlQuery);
                    GoodsRevenue = Convert.ToInt64(resultTable.Rows[0][0].ToString());
                }
                catch { }
                this.sqlQuery = StringPool.ReadString(83368) + statusText + StringPool.ReadString(84122) + Date.Month + StringPool.ReadString(84181) + Date.Year;
                try
                {
                    this.resultTable = dataAccess.QueryTable(sqlQuery);
                    GoodsRevenue -= Convert.ToInt64(resultTable.Rows[0][0].ToString());
                }
                catch { }
                this.sqlQuery = StringPool.ReadString(83524) + statusText + StringPool.ReadString(84122) + Date.Month + StringPool.ReadString(84181) + Date.Year;
                try
                {
                    this.resultTable = dataAccess.QueryTable(sqlQuery);
                    Sale = Convert.ToInt64(resultTable.Rows[0][0].ToString());
                }
                catch { }

                this.sqlQuery = StringPool.ReadString(83760) + statusText + StringPool.ReadString(84122) + Date.Month + StringPool.ReadString(84181) + Date.Year;
                try
                {
                    this.resultTable = dataAccess.QueryTable(sqlQuery);
                    Sale -= Convert.ToInt64(resultTable.Rows[0][0].ToString());
                }
                catch { }
                this.sqlQuery = StringPool.ReadString(83896) + statusText + StringPool.ReadString(84122) + Date.Month + StringPool.ReadString(84181) + Date.Year;
                try
                {
                    this.resultTable = dataAccess.QueryTable(sqlQuery);
                    Purchase = Convert.ToInt64(resultTable.Rows[0][0].ToString());
                }
                catch { }
                this.sqlQuery = StringPool.ReadString(84009) + statusText + StringPool.ReadString(84122) + Date.Month + StringPool.ReadString(84181) + Date.Year;
                try
                {
                    this.resultTable = dataAccess.QueryTable(sqlQuery);
                    No = Convert.ToInt64(resultTable.Rows[0][0].ToString());
                }
                catch { }

                Subtotal = GoodsRevenue - Sale + Purchase - No;

                Total_Revenue += Subtotal;
                reportGrid.Rows.Add(Date, GoodsRevenue, -Sale, Purchase, -No, Subtotal);
                Date = Date.AddMonths(-1);
                // Recomputing Days here is what ends the loop. Without it, i would keep its first
                // non-negative value and the loop would never stop.
                Days = Date - fromMonthPicker.Value;
            }

            dataAccess.CloseConnection();
            totalTextBox3.Text = FormatAmount(Total_Revenue.ToString());

            try
            {
                reportGrid.ClearSelection();
                reportGrid.CurrentRow.Selected = false;
            }
            catch { }
            if (reportGrid.RowCount <= 0)
            {
                ShowMessageDialog(StringPool.ReadString(72041), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Builds the same report per calendar year, one row per year from toYearPicker back to
        /// fromYearPicker.
        /// </summary>
        private void LoadYearlyReport()
        {
            reportGrid.Rows.Clear();
            this.reportGrid.Columns[0].DefaultCellStyle.Format = StringPool.ReadString(41896);
            // Moving both ends to January 1 makes each AddYears(-1) step land exactly on the start
            // year.
            fromYearPicker.Value = new DateTime(fromYearPicker.Value.Year, 1, 1, 0, 0, 0);
            toYearPicker.Value = new DateTime(toYearPicker.Value.Year, 1, 1, 0, 0, 0);
            TimeSpan Days = toYearPicker.Value - fromYearPicker.Value;
            if (Days.Days < 0)  // Kiểm tra hợp lệ thông tin đầu vào.
            {
                ShowMessageDialog(StringPool.ReadString(71367), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
                return;
            }

            statusText = "";
            if (filterComboBox.Text != "")
            {
                statusText = StringPool.ReadString(71434) + filterComboBox.Text.Replace("'", "''") + StringPool.ReadString(1627);
            }

            DateTime Date = toYearPicker.Value;
            Cursor.Current = Cursors.WaitCursor;

            reportGrid.Rows.Clear();
            dataAccess.OpenConnection();
            long Total_Revenue = 0;
            long GoodsRevenue = 0;
            long Sale = 0;
            long Purchase = 0;
            long No = 0;
            long Subtotal = 0;
            // As in the monthly report, i is reloaded from Days, which is recomputed at the end of
            // the body. From 2021 to 2023, Days is positive for 2023 and 2022, zero for 2021 and
            // then negative, giving three rows.
            for (int i = Days.Days; i >= 0; i = Days.Days)
            {
                Sale = 0;
                Subtotal = 0;
                GoodsRevenue = 0;
                Purchase = 0;
                No = 0;
                // Only the year is appended to each query here, so the year alone selects the
                // period for the six amounts.
                this.sqlQuery = StringPool.ReadString(83113) + statusText + StringPool.ReadString(84181) + Date.Year;
                try
                {
                    this.resultTable = dataAccess.QueryTable(sqlQuery);
                    GoodsRevenue = Convert.ToInt64(resultTable.Rows[0][0].ToString());
                }
                catch { }
                this.sqlQuery = StringPool.ReadString(83368) + statusText + StringPool.ReadString(84181) + Date.Year;
                try
                {
                    this.resultTable = dataAccess.QueryTable(sqlQuery);
                    GoodsRevenue -= Convert.ToInt64(resultTable.Rows[0][0].ToString());
                }
                catch { }
                this.sqlQuery = StringPool.ReadString(83524) + statusText + StringPool.ReadString(84181) + Date.Year;
                try
                {
                    this.resultTable = dataAccess.QueryTable(sqlQuery);
                    Sale = Convert.ToInt64(resultTable.Rows[0][0].ToString());
                }
                catch { }

                this.sqlQuery = StringPool.ReadString(83760) + statusText + StringPool.ReadString(84181) + Date.Year;
                try
                {
                    this.resultTable = dataAccess.QueryTable(sqlQuery);
                    Sale -= Convert.ToInt64(resultTable.Rows[0][0].ToString());
                }
                catch { }
                this.sqlQuery = StringPool.ReadString(83896) + statusText + StringPool.ReadString(84181) + Date.Year;
                try
                {
                    this.resultTable = dataAccess.QueryTable(sqlQuery);
                    Purchase = Convert.ToInt64(resultTable.Rows[0][0].ToString());
                }
                catch { }
                this.sqlQuery = StringPool.ReadString(84009) + statusText + StringPool.ReadString(84181) + Date.Year;
                try
                {
                    this.resultTable = dataAccess.QueryTable(sqlQuery);
                    No = Convert.ToInt64(resultTable.Rows[0][0].ToString());
                }
                catch { }

                Subtotal = GoodsRevenue - Sale + Purchase - No;

                Total_Revenue += Subtotal;
                reportGrid.Rows.Add(Date, GoodsRevenue, -Sale, Purchase, -No, Subtotal);
                // Stepping Date back a year and recomputing Days below is what moves the loop
                // toward its end.
                Date = Date.AddYears(-1);
                Days = Date - fromYearPicker.Value;
            }

            dataAccess.CloseConnection();
            // The total is formatted the same way as in the daily and monthly reports.
            totalTextBox3.Text = FormatAmount(Total_Revenue.ToString());

            try
            {
                reportGrid.ClearSelection();
                reportGrid.CurrentRow.Selected = false;
            }
            catch { }
            if (reportGrid.RowCount <= 0)
            {
                ShowMessageDialog(StringPool.ReadString(72041), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
            }
            this.Cursor = Cursors.Default; //Trở lại biểu tượng chuột mặc định 
        }
    }
}
