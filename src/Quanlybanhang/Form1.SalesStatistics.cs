/*
 * Builds three report grids from sales data for date ranges picked on the form, plus a pair of
 * click handlers that swap which statistics control is visible. Each loader pins its start date to
 * 00:00:00 and its end date to 23:59:59, then builds query text from StringPool fragments and the
 * formatted dates. LoadSalesReport and LoadSummaryReport read rows through dataAccess and run two
 * extra lookups per row. LoadDetailedReport first writes per-item amounts into a separate
 * OleDbDataAccessBase store and then reads the sorted totals back from it. The loaders share the
 * form fields sqlQuery, resultTable, statusText, remark and itemCodeText, so each query overwrites
 * what the last one left there.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Resources;
using System.Management;

namespace Quanlybanhang
{
    public partial class Form1 : System.Windows.Forms.Form
    {
		#region baocaoqlbh
		/// <summary>
		/// Fills dgvSummary with one row per key returned by the first query and puts the grand
		/// total of the row amounts in txtSummaryTotal.
		/// </summary>
		private void LoadSalesReport()
        {
            // Widening both pickers to whole days makes a same-day range run from 00:00:00 to
            // 23:59:59, so that day's records fall inside it.
            dateTimePicker1.Value = new DateTime(dateTimePicker1.Value.Year, dateTimePicker1.Value.Month, dateTimePicker1.Value.Day, 0, 0, 0);
            dateTimePicker2.Value = new DateTime(dateTimePicker2.Value.Year, dateTimePicker2.Value.Month, dateTimePicker2.Value.Day, 23, 59, 59);
            TimeSpan ngaythanhtoan = dateTimePicker2.Value - dateTimePicker1.Value;
            // This tests only the Seconds component of the difference. An end day T before a start
            // day F gives (T−F) days plus 23:59:59. For example, T one day before F gives
            // −00:00:01, with Seconds −1, so the message shows and nothing loads.
            if (ngaythanhtoan.Seconds < 0)
            {
                ShowMessageDialog("Kiểm tra lại ngày !", "", "", "", "", "", "Ok", 400, 147, false);
                return;
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                // statusText is shared with LoadDetailedReport. Clearing it keeps a filter from an
                // earlier call out of this query when the combo box is empty.
                statusText = "";
                if (cboSummaryFilter.Text != "")
                {
                    // Doubling single quotes keeps the filter text inside the quoted literal that
                    // the pooled fragments wrap around it.
                    statusText = StringPool.ReadString(71434) + cboSummaryFilter.Text.Replace("'", "''") + StringPool.ReadString(1627);
                }
                dgvSummary.Rows.Clear();
                dataAccess.OpenConnection();
                // Both dates are sent as quoted 'yyyy-MM-dd HH:mm:ss' literals, so the day bounds
                // set above reach the query.
                sqlQuery = StringPool.ReadString(84238) + statusText + StringPool.ReadString(72746) + String.Format("'{0:yyyy-MM-dd HH:mm:ss}", dateTimePicker1.Value) + "'  AND '" + String.Format("{0:yyyy-MM-dd HH:mm:ss}'", dateTimePicker2.Value) + StringPool.ReadString(84504);
                double tongtien = 0;
                double tiencodinh = 0;
                try
                {
                    DataTable Sdo = dataAccess.QueryTable(sqlQuery);
                    for(int i = 0; i < Sdo.Rows.Count; i++)
                    {
						// Column 1 holds the starting amount for the row and column 0 holds the
						// key that the two follow-up queries are built from.
						tongtien = System.Convert.ToDouble(Sdo.Rows[i][1].ToString());
						remark = Sdo.Rows[i][0].ToString();
						try
						{
							// This subtracts the first cell of a second, per-key query for the
							// same range and filter. If that query fails or returns no row, the
							// empty catch keeps the unreduced amount.
							sqlQuery = StringPool.ReadString(84603) + statusText + StringPool.ReadString(72746) + String.Format("'{0:yyyy-MM-dd HH:mm:ss}", dateTimePicker1.Value) + "'  AND '" + String.Format("{0:yyyy-MM-dd HH:mm:ss}'", dateTimePicker2.Value) + StringPool.ReadString(84753) + remark + StringPool.ReadString(84782);
							resultTable = dataAccess.QueryTable(sqlQuery);
							tongtien -= System.Convert.ToDouble(resultTable.Rows[0][0].ToString());
						}
						catch
						{
						}
						// The total is added before the code lookup. A row whose lookup fails
						// still counts in txtSummaryTotal even though it gets no grid row.
						tiencodinh += tongtien;
						try
						{
							// The key is appended as read, with no quote doubling, and the first
							// cell of the result becomes the code column.
							sqlQuery = StringPool.ReadString(73596) + remark;
							resultTable = dataAccess.QueryTable(sqlQuery);
							itemCodeText = resultTable.Rows[0][0].ToString();
							// The row number is the source index plus one, so a skipped row leaves
							// a gap in the numbering.
							this.dgvSummary.Rows.Add((i + 1).ToString(), remark, itemCodeText, tongtien);
						}
						catch
						{
						}
					}
                }
                catch
                {
                }
                dataAccess.CloseConnection();
                // The connection is closed after the outer catch, so it also closes when the main
                // query throws.
                txtSummaryTotal.Text = FormatAmount(tiencodinh.ToString());
                try
                {
                    dgvSummary.ClearSelection();
                    // CurrentRow is null when the grid is empty, and the catch absorbs the
                    // resulting exception.
                    dgvSummary.CurrentRow.Selected = false;
                }
                catch
                {
                }
                // An empty grid, from no data or from every row failing, shows the not-found
                // dialog.
                if (dgvSummary.RowCount <= 0)
                {
                    ShowMessageDialog("Không tìm thấy thông tin cần tìm !", "", "", "", "", "", "Ok", 250, 147, false);
                }
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Fills dgvDetail with per-item totals. It stages every item line in the local store first
        /// and then reads the result back sorted by the order chosen in cboDetailSort.
        /// </summary>
        private void LoadDetailedReport()
        {
            dtpDetailFrom.Value = new DateTime(dtpDetailFrom.Value.Year, dtpDetailFrom.Value.Month, dtpDetailFrom.Value.Day, 0, 0, 0);
            dtpDetailTo.Value = new DateTime(dtpDetailTo.Value.Year, dtpDetailTo.Value.Month, dtpDetailTo.Value.Day, 23, 59, 59);
            TimeSpan ngaythanhtoan = dtpDetailTo.Value - dtpDetailFrom.Value;
            if (ngaythanhtoan.Seconds < 0)
            {
                ShowMessageDialog("Kiểm tra lại ngày !", "", "", "", "", "", "Ok", 400, 147, false);
                return;
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                dgvDetail.Rows.Clear();
                statusText = "";
                if (cboDetailFilter.Text != "")
                {
                    statusText = StringPool.ReadString(71434) + cboDetailFilter.Text.Replace("'", "''") + StringPool.ReadString(1627);
                }
                // With no product code, the query covers all items in the range. Otherwise the
                // escaped code is placed in a different pooled query before the filter and dates.
                if (txtProductCode.Text == "")
                {
                    sqlQuery = StringPool.ReadString(84817) + statusText + StringPool.ReadString(72746) + String.Format("'{0:yyyy-MM-dd HH:mm:ss}", dtpDetailFrom.Value) + "'  AND '" + String.Format("{0:yyyy-MM-dd HH:mm:ss}'", dtpDetailTo.Value);
                }
                else
                {
                    sqlQuery = StringPool.ReadString(85123) + txtProductCode.Text.Replace("'", "''") + statusText + StringPool.ReadString(85289) + String.Format("'{0:yyyy-MM-dd HH:mm:ss}", dtpDetailFrom.Value) + "'  AND '" + String.Format("{0:yyyy-MM-dd HH:mm:ss}'", dtpDetailTo.Value);
                }

                double tiencodinh = 0;
                double tongtien = 0;
                double tienhang = 0;
                try
                {
                    // This main query uses ExecuteQuery on dataAccess, unlike the QueryTable calls
                    // in the other two loaders.
                    resultTable = dataAccess.ExecuteQuery(sqlQuery);
                    OleDbDataAccessBase store = new OleDbDataAccessBase();
                    // The store is opened and given one pooled statement before any rows are
                    // written. All later writes and reads in this method go through this same
                    // store.
                    store.OpenProtectedConnection();
                    store.ExecuteUpdateRepairOnly(StringPool.ReadString(85511));
                    for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
                    {
                        // Column 2 picks how a row is handled. Rows equal to the 1946 value take a
                        // single amount from column 3, and the rest carry packed item lines in
                        // column 0.
                        if (resultTable.Rows[rowIndex][2].ToString() != StringPool.ReadString(1946))
                        {
                            // Rows matching the 71907 value are subtracted from the running total
                            // and written to the store with negated values.
                            if (resultTable.Rows[rowIndex][2].ToString() == StringPool.ReadString(71907))
                            {
                                string[] mahangsoquy;
                                mahangsoquy = resultTable.Rows[rowIndex][0].ToString().Split(new[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
                                // Column 0 is split into groups of seven fields. Field k+1 is the
                                // item, and fields k+3 and k+4 are multiplied to give the line
                                // amount. If a group lacks those fields, the index throws to the
                                // outer catch, which stops the whole load.
                                for (int k = 0; k < mahangsoquy.Length; k = k + 7)
                                {
                                    tienhang = System.Convert.ToDouble(mahangsoquy[k + 3].Replace(StringPool.ReadString(1765), ""));
                                    // Example: a field k+3 of 10000 and a field k+4 of 3 give
                                    // tienhang 10000 and tongtien 30000, which lowers tiencodinh
                                    // by 30000.
                                    tongtien = System.Convert.ToDouble(mahangsoquy[k + 3].Replace(StringPool.ReadString(1765), "")) * System.Convert.ToDouble(mahangsoquy[k + 4].Replace(StringPool.ReadString(1765), ""));
                                    tiencodinh -= tongtien;

                                    // The item text is quote-escaped before it goes into the
                                    // statement.
                                    store.ExecuteUpdateRepairOnly(StringPool.ReadString(85550) + mahangsoquy[k + 1].Replace("'", "''") + StringPool.ReadString(2848) + (tienhang * -1).ToString() + StringPool.ReadString(1765) + (tongtien * -1).ToString() + StringPool.ReadString(85607));
                                }
                            }
                            else
                            {
                                string[] mahangsoquy1;
                                mahangsoquy1 = resultTable.Rows[rowIndex][0].ToString().Split(new[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
                                // Column 1, when not empty, holds a '#'-separated adjustment. Part
                                // 0 chooses subtract or add, and part 1 is a percentage.
                                pendingCode = resultTable.Rows[rowIndex][1].ToString();
                                for (int k = 0; k < mahangsoquy1.Length; k = k + 7)
                                {
                                    // If parsing inside this try fails, the store write below
                                    // still runs with whatever tienhang and tongtien held from
                                    // before.
                                    if (pendingCode != "")
                                    {
                                        try
                                        {
                                            splitParts = pendingCode.Split('#');
                                            tienhang = System.Convert.ToDouble(mahangsoquy1[k + 3].Replace(StringPool.ReadString(1765), ""));
                                            tongtien = System.Convert.ToDouble(mahangsoquy1[k + 3].Replace(StringPool.ReadString(1765), "")) * System.Convert.ToDouble(mahangsoquy1[k + 4].Replace(StringPool.ReadString(1765), ""));
                                            if (splitParts[0].ToString() == StringPool.ReadString(1377))
                                            {
                                                // Example: a line amount of 30000 with part 1 equal
                                                // to 10 becomes 27000 on this branch and 33000 on
                                                // the other branch.
                                                tongtien = tongtien - (tongtien * System.Convert.ToDouble(splitParts[1].ToString().Replace(StringPool.ReadString(1765), "")) / 100);
                                            }
                                            else
                                            {
                                                tongtien = tongtien + (tongtien * System.Convert.ToDouble(splitParts[1].ToString().Replace(StringPool.ReadString(1765), "")) / 100);
                                            }
                                            tiencodinh += tongtien;
                                        }
                                        catch
                                        {
                                        }

                                    }
                                    else
                                    {
                                        tienhang = System.Convert.ToDouble(mahangsoquy1[k + 3].Replace(StringPool.ReadString(1765), ""));
                                        tongtien = System.Convert.ToDouble(mahangsoquy1[k + 3].Replace(StringPool.ReadString(1765), "")) * System.Convert.ToDouble(mahangsoquy1[k + 4].Replace(StringPool.ReadString(1765), ""));
                                        tiencodinh += tongtien;
                                    }

                                    store.ExecuteUpdateRepairOnly(StringPool.ReadString(85550) + mahangsoquy1[k + 1].Replace("'", "''") + StringPool.ReadString(2848) + tienhang + StringPool.ReadString(1765) + tongtien + StringPool.ReadString(85607));
                                }
                            }
                        }
                        else
                        {
                            // Here the amount comes straight from column 3, and the unescaped
                            // column 0 goes into a different pooled statement.
                            tongtien = System.Convert.ToDouble(resultTable.Rows[rowIndex][3].ToString());
                            tiencodinh += tongtien;
                            store.ExecuteUpdateRepairOnly(StringPool.ReadString(85550) + resultTable.Rows[rowIndex][0].ToString() + StringPool.ReadString(85610) + tongtien + StringPool.ReadString(85607));
                        }
                    }
                    // Index 0 of cboDetailSort selects the first pooled read query, and any other
                    // index selects the second.
                    if (cboDetailSort.SelectedIndex == 0)
                    {
                        resultTable = store.QueryTable(StringPool.ReadString(85619));
                    }
                    else
                    {
                        resultTable = store.QueryTable(StringPool.ReadString(85847));
                    }
                    store.CloseConnection();
                    // The store is closed before CompactBackupDatabase runs, and the rows to
                    // display are already held in resultTable.
                    store.CompactBackupDatabase();
                    // thanhtien is a form field reset only at this point. If an earlier step
                    // throws, txtDetailSum shows the value from the previous call.
                    thanhtien = 0;
                    for (int i = 0; i < resultTable.Rows.Count; i++)
                    {
                        try
                        {
                            // Only rows whose column 1 parses to a value above zero are shown and
                            // summed. A row that fails to parse is skipped by its own catch.
                            if (System.Convert.ToDouble(resultTable.Rows[i][1].ToString()) > 0)
                            {
                                thanhtien += System.Convert.ToDouble(resultTable.Rows[i][1].ToString());
                                this.dgvDetail.Rows.Add((i + 1).ToString(), resultTable.Rows[i][0].ToString(), FormatCurrencyText(resultTable.Rows[i][1].ToString()), System.Convert.ToDouble(resultTable.Rows[i][2].ToString()));
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
                // txtDetailTotal shows tiencodinh, the signed sum built while staging, and
                // txtDetailSum shows the sum of the displayed positive rows, so the two can
                // differ.
                txtDetailTotal.Text = FormatAmount(tiencodinh.ToString());
                txtDetailSum.Text = FormatCurrencyText(thanhtien.ToString());
                try
                {
                    dgvDetail.ClearSelection();
                    dgvDetail.CurrentRow.Selected = false;
                }
                catch
                {
                }
                if (dgvDetail.RowCount <= 0)
                {
                    ShowMessageDialog("Không tìm thấy thông tin cần tìm !", "", "", "", "", "", "Ok", 250, 147, false);
                }
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Same flow as LoadSalesReport, using the dateTimePicker6 to dateTimePicker5 range, with
        /// no filter text, and with results in dataGridView4 and label161.
        /// </summary>
        private void LoadSummaryReport()
        {
            dateTimePicker6.Value = new DateTime(dateTimePicker6.Value.Year, dateTimePicker6.Value.Month, dateTimePicker6.Value.Day, 0, 0, 0);
            dateTimePicker5.Value = new DateTime(dateTimePicker5.Value.Year, dateTimePicker5.Value.Month, dateTimePicker5.Value.Day, 23, 59, 59);
            TimeSpan ngaythanhtoan = dateTimePicker5.Value - dateTimePicker6.Value;
            if (ngaythanhtoan.Seconds < 0)
            {
                ShowMessageDialog("Kiểm tra lại ngày !", "", "", "", "", "", "Ok", 400, 147, false);
                return;
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                dataGridView4.Rows.Clear();
                dataAccess.OpenConnection();
                // Unlike the sales report, no statusText filter is inserted here, so only the date
                // range limits the query.
                sqlQuery = StringPool.ReadString(86077) + String.Format("'{0:yyyy-MM-dd HH:mm:ss}", dateTimePicker6.Value) + "'  AND '" + String.Format("{0:yyyy-MM-dd HH:mm:ss}'", dateTimePicker5.Value) + StringPool.ReadString(86397);
                double tongtien = 0;
                double tiencodinh = 0;
                try
                {
                    DataTable Sdo = dataAccess.QueryTable(sqlQuery);
                    for(int i = 0; i < Sdo.Rows.Count; i++)
                    {
						// Column 1 must parse as a whole number here. Otherwise the outer catch
						// ends the loop and keeps the rows added so far.
						tongtien = System.Convert.ToInt64(Sdo.Rows[i][1].ToString());
						remark = Sdo.Rows[i][0].ToString();
						try
						{
							// The key is placed before the dates in this follow-up query, and a
							// failure leaves the amount unreduced.
							sqlQuery = StringPool.ReadString(86496) + remark + StringPool.ReadString(86640) + String.Format("'{0:yyyy-MM-dd HH:mm:ss}", dateTimePicker6.Value) + "'  AND '" + String.Format("{0:yyyy-MM-dd HH:mm:ss}'", dateTimePicker5.Value) + StringPool.ReadString(86731);
							resultTable = dataAccess.QueryTable(sqlQuery);
							tongtien -= System.Convert.ToDouble(resultTable.Rows[0][0].ToString());
						}
						catch
						{
						}
						tiencodinh += tongtien;
						try
						{
							// The key is wrapped by two pooled fragments to fetch the code shown
							// in the third column.
							sqlQuery = StringPool.ReadString(2583) + remark + StringPool.ReadString(1627);
							resultTable = dataAccess.QueryTable(sqlQuery);
							itemCodeText = resultTable.Rows[0][0].ToString();
							this.dataGridView4.Rows.Add((i + 1).ToString(), remark, itemCodeText, tongtien);
						}
						catch
						{

						}
					}
                }
                catch
                {
                }
                dataAccess.CloseConnection();
                label161.Text = FormatAmount(tiencodinh.ToString());
                try
                {
                    dataGridView4.ClearSelection();
                    // This absorbs the null CurrentRow of an empty grid, in the same way as the
                    // other two loaders.
                    dataGridView4.CurrentRow.Selected = false;
                }
                catch
                {
                }
                if (dataGridView4.RowCount <= 0)
                {
                    ShowMessageDialog("Không tìm thấy thông tin cần tìm !", "", "", "", "", "", "Ok", 250, 147, false);
                }
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Pairs with ShowSecondPanelOnClick: this shows btnStat1 in place of lblStat1.
        /// </summary>
        private void ShowFirstPanelOnMouseClick(object sender, MouseEventArgs e)
        {
            btnStat1.Show();
            lblStat1.Hide();
        }
        /// <summary>
        /// Reverses ShowFirstPanelOnMouseClick, so only one of the two controls is visible at a
        /// time.
        /// </summary>
        private void ShowSecondPanelOnClick(object sender, EventArgs e)
        {
            lblStat1.Show();
            btnStat1.Hide();
        }
        #endregion
    }
}
