/*
 * Fills a checkbox invoice grid from a database query with optional text and date filters, and
 * runs one update per ticked invoice row. It deletes ticked or current rows of a second grid,
 * FourthCheckGrid, and writes a log record for each deletion. Dialogs for journal, edit and print
 * are opened from the current row, and right-click and context-menu handlers manage that row's
 * selection. The methods share form fields (sqlQuery, resultTable, statusText, logEntry,
 * deletePrompted), so each one overwrites what the last left there. The batch methods open the
 * data connection before their loop and close it on every exit.
 */
using Resources;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quanlybanhang
{
	public partial class Form1 : Form
	{










		/// <summary>
		/// Rebuilds invoiceGrid from scratch: the grid is cleared first, so any early return leaves
		/// it empty.
		/// </summary>
		private void LoadInvoiceGrid()
		{
			string condition = StringPool.ReadString(100980);
			invoiceGrid.Rows.Clear();
			string text = "";
			logEntry = "";
			// Quotes are doubled so a typed apostrophe stays inside the SQL string literal; the
			// search text is lowercased before matching.
			if (searchTextBox5.Text != "")
			{
				condition = condition + StringPool.ReadString(101065) + searchTextBox5.Text.ToLower().Replace("'", "''") + StringPool.ReadString(75013);
			}
			if (chkFilterByDate.Checked)
			{
				// The end picker is snapped to midnight and the start picker to 23:59:59, and the
				// end value is written first in the date clause. Example: end on the 5th and start
				// on the 4th gives 4th 23:59:59 minus 5th 00:00:00 = -1 s, so Seconds is -1 and
				// the load stops with a message.
				dtpOptionalEnd.Value = new DateTime(dtpOptionalEnd.Value.Year, dtpOptionalEnd.Value.Month, dtpOptionalEnd.Value.Day, 0, 0, 0);
				dtpOptionalStart.Value = new DateTime(dtpOptionalStart.Value.Year, dtpOptionalStart.Value.Month, dtpOptionalStart.Value.Day, 23, 59, 59);
				TimeSpan timeSpan = dtpOptionalStart.Value - dtpOptionalEnd.Value;
				if (timeSpan.Seconds < 0)
				{
					ShowMessageDialog(StringPool.ReadString(71367), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
					return;
				}
				text = StringPool.ReadString(75047) + string.Format(StringPool.ReadString(75100), dtpOptionalEnd.Value) + StringPool.ReadString(71765) + string.Format(StringPool.ReadString(75100), dtpOptionalStart.Value);
			}
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// The query is built before the loop, so reusing text below for each row's date
				// does not change it.
				sqlQuery = StringPool.ReadString(101220) + condition + text + StringPool.ReadString(75295);
				resultTable = dataAccess.ExecuteQuery(sqlQuery);
				for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
				{
					// Column 3 picks the status label. A value matching neither case leaves
					// statusText with whatever the previous row or method stored.
					if (resultTable.Rows[rowIndex][3].ToString() == StringPool.ReadString(1377))
					{
						statusText = StringPool.ReadString(7128);
					}
					else if (resultTable.Rows[rowIndex][3].ToString() == StringPool.ReadString(1867))
					{
						statusText = StringPool.ReadString(7174);
					}
					// Column 2 holds a delimited record. Parts 0, 1 and 3 to 6 fill the grid and
					// part 2 is skipped. A record with fewer than seven parts throws, and the
					// empty catch stops the loop with the rows added so far.
					splitParts = resultTable.Rows[rowIndex][2].ToString().Split(new string[1] { StringPool.ReadString(5562) }, StringSplitOptions.None);
					text = string.Format(StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[rowIndex][1].ToString()));
					// The row layout sets the column indexes used elsewhere: 0 is the unticked
					// checkbox, 8 the status label and 9 the record key.
					invoiceGrid.Rows.Add(false, text, splitParts[0].ToString(), splitParts[1].ToString(), splitParts[3].ToString(), splitParts[4].ToString(), splitParts[5].ToString(), splitParts[6].ToString(), statusText, resultTable.Rows[rowIndex][0].ToString());
				}
			}
			catch
			{
			}
			try
			{
				invoiceGrid.ClearSelection();
				// CurrentRow is null on an empty grid; the catch absorbs that.
				invoiceGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}
			if (invoiceGrid.RowCount <= 0)
			{
				ShowMessageDialog(StringPool.ReadString(72041), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Flips the current cell's bool. A cell whose value is not a bool throws on the cast and
		/// is left unchanged.
		/// </summary>
		private void ToggleCheckCell2(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				if (!(bool)invoiceGrid.CurrentCell.Value)
				{
					invoiceGrid.CurrentCell.Value = true;
				}
				else
				{
					invoiceGrid.CurrentCell.Value = false;
				}
			}
			catch
			{
			}
		}

		private void OpenJournalDialog(object sender, DataGridViewCellEventArgs e)
		{
			// Only rows whose status label equals the second status string open the journal
			// dialog, keyed by column 9.
			if (invoiceGrid.CurrentRow.Cells[8].Value.ToString() == StringPool.ReadString(7174))
			{
				NhatKyThuChi nhatKyThuChi = new NhatKyThuChi(invoiceGrid.CurrentRow.Cells[9].Value.ToString());
				nhatKyThuChi.ShowDialog();
			}
		}

		/// <summary>
		/// The first pass only checks whether any row is ticked, so the message can be shown before
		/// a connection is opened.
		/// </summary>
		private void PostSelectedInvoices(object sender, EventArgs e)
		{
			bool flag = false;
			for (int num = invoiceGrid.RowCount - 1; num >= 0; num--)
			{
				if ((bool)invoiceGrid.Rows[num].Cells[0].Value)
				{
					flag = true;
				}
			}
			if (!flag)
			{
				ShowMessageDialog(StringPool.ReadString(79328), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
			}
			else
			{
				// The first statement in a batch must succeed or the batch aborts. After that,
				// deletePrompted takes each result, so one failure makes the next ticked row act
				// as a first row again. Example: rows A ok, B fails, C fails gives an abort at C.
				deletePrompted = false;
				dataAccess.OpenConnection();
				for (int num = invoiceGrid.RowCount - 1; num >= 0; num--)
				{
					if (!(bool)invoiceGrid.Rows[num].Cells[0].Value)
					{
						continue;
					}
					try
					{
						sqlQuery = StringPool.ReadString(101279) + invoiceGrid.Rows[num].Cells[9].Value.ToString().Replace("'", "''") + StringPool.ReadString(1627);
						if (!deletePrompted)
						{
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
							deletePrompted = dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
						}
					}
					catch
					{
					}
				}
				dataAccess.CloseConnection();
			}
			// Runs even when nothing was ticked, reloading the grid and clearing the ticks.
			LoadInvoiceGrid();
		}

		private void DeleteSelectedTransactions(object sender, EventArgs e)
		{
			// The permission flag is checked before any grid access.
			if (!bool_ManHinh_ThuChi_XoaThuChi)
			{
				ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
				return;
			}
			bool flag = false;
			for (int num = FourthCheckGrid.RowCount - 1; num >= 0; num--)
			{
				// This grid keeps its checkbox in column 1 and the transaction key in column 4.
				if ((bool)FourthCheckGrid.Rows[num].Cells[1].Value)
				{
					flag = true;
				}
			}
			if (!flag)
			{
				ShowMessageDialog(StringPool.ReadString(101362), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
			}
			else
			{
				deletePrompted = false;
				dataAccess.OpenConnection();
				for (int num = FourthCheckGrid.RowCount - 1; num >= 0; num--)
				{
					if (!(bool)FourthCheckGrid.Rows[num].Cells[1].Value)
					{
						continue;
					}
					try
					{
						sqlQuery = StringPool.ReadString(101389) + FourthCheckGrid.Rows[num].Cells[4].Value.ToString().Replace("'", "''") + StringPool.ReadString(1627);
						if (!deletePrompted)
						{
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
							deletePrompted = dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
						}
						// The log text is column 5, then the current user, then a formatted
						// timestamp.
						logEntry = FourthCheckGrid.Rows[num].Cells[5].Value.ToString() + static_str_user + string.Format(StringPool.ReadString(5569), DateTime.Now);
						splitCount = 0;
						// splitCount becomes 1 when column 7 contains the marker string, else 0,
						// and is written into the logged record.
						if (FourthCheckGrid.Rows[num].Cells[7].Value.ToString().Contains(StringPool.ReadString(1768)))
						{
							splitCount = 1;
						}
						// Joins user, key, flag and columns 5 to 8 with the same separator that
						// LoadInvoiceGrid splits on.
						statusText = static_str_user + StringPool.ReadString(5562) + FourthCheckGrid.Rows[num].Cells[4].Value.ToString() + StringPool.ReadString(5562) + splitCount + StringPool.ReadString(5562) + FourthCheckGrid.Rows[num].Cells[5].Value.ToString() + StringPool.ReadString(5562) + FourthCheckGrid.Rows[num].Cells[6].Value.ToString() + StringPool.ReadString(5562) + FourthCheckGrid.Rows[num].Cells[7].Value.ToString() + StringPool.ReadString(5562) + FourthCheckGrid.Rows[num].Cells[8].Value.ToString();
						// The log insert also stores a search copy of the record: separators are
						// replaced, diacritics removed and the text lowercased. Its own result is
						// not checked.
						dataAccess.ExecuteUpdateRepairOnly(StringPool.ReadString(101474) + logEntry.Replace("'", "''") + StringPool.ReadString(2858) + string.Format(StringPool.ReadString(2865), DateTime.Now) + StringPool.ReadString(2858) + statusText.Replace("'", "''") + StringPool.ReadString(82468) + RemoveVietnameseDiacritics(statusText.Replace(StringPool.ReadString(5562), StringPool.ReadString(1964))).ToLower() + StringPool.ReadString(5471));
					}
					catch
					{
					}
				}
				dataAccess.CloseConnection();
			}
			LoadTransactions();
		}

		private void SelectRowOnRightClick3(object sender, DataGridViewCellMouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Right)
				{
					// A header click has RowIndex -1, so the indexer throws and the catch skips
					// selection.
					FourthCheckGrid.CurrentCell = FourthCheckGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
					FourthCheckGrid.Rows[e.RowIndex].Selected = true;
					FourthCheckGrid.Focus();
				}
			}
			catch
			{
			}
		}

		private void ValidateContextMenuOpening(object sender, CancelEventArgs e)
		{
			try
			{
				// The menu opens only when the current row is selected, which the right-click
				// handler sets; with no current row the catch also cancels.
				if (!FourthCheckGrid.CurrentRow.Selected)
				{
					e.Cancel = true;
				}
			}
			catch
			{
				e.Cancel = true;
			}
		}

		private void ClearGridSelection(object sender, ToolStripDropDownClosingEventArgs e)
		{
			try
			{
				FourthCheckGrid.ClearSelection();
				FourthCheckGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}
		}

		private void EditTransaction(object sender, EventArgs e)
		{
			if (!bool_ManHinh_ThuChi_SuaThuChi)
			{
				ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
				return;
			}
			// The dialog gets the key from column 4. The grid is reloaded only when bool_refresh
			// is set on return, and the flag is then cleared.
			ThuChi thuChi = new ThuChi(FourthCheckGrid.CurrentRow.Cells[4].Value.ToString(), "");
			thuChi.ShowDialog();
			if (bool_refresh)
			{
				dataAccess.OpenConnection();
				LoadTransactions();
				dataAccess.CloseConnection();
			}
			bool_refresh = false;
		}

		private void DeleteCurrentTransaction(object sender, EventArgs e)
		{
			if (!bool_ManHinh_ThuChi_XoaThuChi)
			{
				ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
				return;
			}
			dataAccess.OpenConnection();
			try
			{
				sqlQuery = StringPool.ReadString(101389) + FourthCheckGrid.CurrentRow.Cells[4].Value.ToString().Replace("'", "''") + StringPool.ReadString(1627);
				// deletePrompted is not reset here, so its value comes from earlier operations.
				// When it is already true, the delete result is ignored and the log is still
				// written.
				if (!deletePrompted)
				{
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
				logEntry = FourthCheckGrid.CurrentRow.Cells[5].Value.ToString() + static_str_user + string.Format(StringPool.ReadString(5569), DateTime.Now);
				splitCount = 0;
				if (FourthCheckGrid.CurrentRow.Cells[7].Value.ToString().Contains(StringPool.ReadString(1768)))
				{
					splitCount = 1;
				}
				statusText = static_str_user + StringPool.ReadString(5562) + FourthCheckGrid.CurrentRow.Cells[4].Value.ToString() + StringPool.ReadString(5562) + splitCount + StringPool.ReadString(5562) + FourthCheckGrid.CurrentRow.Cells[5].Value.ToString() + StringPool.ReadString(5562) + FourthCheckGrid.CurrentRow.Cells[6].Value.ToString() + StringPool.ReadString(5562) + FourthCheckGrid.CurrentRow.Cells[7].Value.ToString() + StringPool.ReadString(5562) + FourthCheckGrid.CurrentRow.Cells[8].Value.ToString();
				dataAccess.ExecuteUpdateRepairOnly(StringPool.ReadString(101474) + logEntry.Replace("'", "''") + StringPool.ReadString(2858) + string.Format(StringPool.ReadString(2865), DateTime.Now) + StringPool.ReadString(2858) + statusText.Replace("'", "''") + StringPool.ReadString(82468) + RemoveVietnameseDiacritics(statusText.Replace(StringPool.ReadString(5562), StringPool.ReadString(1964))).ToLower() + StringPool.ReadString(5471));
			}
			catch
			{
			}
			dataAccess.CloseConnection();
			LoadTransactions();
		}

		private void PrintReport(object sender, EventArgs e)
		{
			if (FourthCheckGrid.RowCount == 0)
			{
				ShowMessageDialog(StringPool.ReadString(72041), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
				return;
			}
			// Identical picker texts print a single date; otherwise the two dates are joined by a
			// separator string.
			if (dtpFromDate.Text == dtpToDate.Text)
			{
				Print printView = new Print(true, 16, dtpFromDate.Text, FourthCheckGrid, reportSubtitleTextBox.Text, reportTitleTextBox.Text, "");
				printView.ShowDialog();
				return;
			}
			Print printView2 = new Print(true, 16, dtpFromDate.Text + StringPool.ReadString(70409) + dtpToDate.Text, FourthCheckGrid, reportSubtitleTextBox.Text, reportTitleTextBox.Text, "");
			printView2.ShowDialog();
		}

		private void PrintTransactionVoucher(object sender, EventArgs e)
		{
			// Prints only the current row's voucher, selected by its key in column 4.
			Print printView = new Print(17, FourthCheckGrid.CurrentRow.Cells[4].Value.ToString());
			printView.ShowDialog();
		}

		private void OnGridCellClickRefresh(object sender, DataGridViewCellEventArgs e)
		{
			RefreshSalesGrid();
		}
	}
}
