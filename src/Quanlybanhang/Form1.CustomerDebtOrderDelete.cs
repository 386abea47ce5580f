/*
 * Deletes the order or debt entry selected in the order grid after the user confirms, reverses its
 * effects in the database, writes a log row and reloads the views; it also drives the sales-detail
 * grid's context menu and row checkmarks. ProcessOrder reads the key and action type from the
 * selected row and loads the entry's details. It undoes per-item amounts for five action types, or
 * rewrites a delimited record list for one other type. It then logs the deletion, runs a final
 * statement keyed by the entry, and refreshes the data. The grid handlers share SalesDetailGrid's
 * current row; toggling a checkmark recalculates totals.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
	public partial class Form1 : Form
	{
		private void ProcessOrder(object sender, EventArgs e)
		{
			// When the permission flag is false, only a message is shown and no connection is
			// opened.
			if (!bool_ManHinh_BanHang_XoaDonHang)
			{
				ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
			}
			else
			{
				// deletePrompted is reset per call, so only the first item update of this deletion
				// has its result checked.
				deletePrompted = false;
				dataAccess.OpenConnection();
				// Column 13 holds the entry key used in every later query and in the log; column
				// 14 picks the branch below.
				logPrefix = orderGrid.CurrentRow.Cells[13].Value.ToString();
				actionType = orderGrid.CurrentRow.Cells[14].Value.ToString();
				itemsSummary = "";
				// The details query must return at least one row; an empty result throws here,
				// outside any try block.
				resultTable = dataAccess.QueryTable(StringPool.ReadString(73360) + logPrefix + StringPool.ReadString(1627));
				dateText = string.Format(StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[0][1].ToString()));
				orderKey = resultTable.Rows[0][0].ToString();
				customerInfo = resultTable.Rows[0][2].ToString();
				customerName = FormatAmount(resultTable.Rows[0][3].ToString());
				contactName = FormatAmount(resultTable.Rows[0][4].ToString());
				noteText = resultTable.Rows[0][5].ToString();
				resultTable = dataAccess.QueryTable(StringPool.ReadString(73596) + orderKey);
				documentNo = resultTable.Rows[0][0].ToString();
				// Every field is joined with the same separator, and that separator also replaces
				// the note's line marker, so the receipt text is one flat record.
				receiptBody = logPrefix + StringPool.ReadString(5562) + documentNo + StringPool.ReadString(5562) + dateText + StringPool.ReadString(5562) + actionType + StringPool.ReadString(5562) + customerName + StringPool.ReadString(5562) + contactName + StringPool.ReadString(5562) + noteText.Replace(StringPool.ReadString(2580), StringPool.ReadString(5562));
				// All database changes happen only when the dialog returns true; declining just
				// closes the connection.
				if (ShowMessageDialog(StringPool.ReadString(74755), StringPool.ReadString(73257), StringPool.ReadString(74828) + dateText, StringPool.ReadString(74853) + documentNo, StringPool.ReadString(74876) + orderGrid.CurrentRow.Cells[13].Value.ToString(), StringPool.ReadString(67896), StringPool.ReadString(67901), 500, 200, true))
				{
					if (actionType == StringPool.ReadString(1377) || actionType == StringPool.ReadString(1867) || actionType == StringPool.ReadString(1870) || actionType == StringPool.ReadString(71910) || actionType == StringPool.ReadString(71907))
					{
						try
						{
							itemTable = new DataTable();
							itemTable.Columns.Add(StringPool.ReadString(10244), typeof(string));
							itemTable.Columns.Add(StringPool.ReadString(64099), typeof(string));
							itemTable.Columns.Add(StringPool.ReadString(1472), typeof(string));
							// customerInfo is a flat list read in groups of seven: index 0 is an
							// amount already recorded, 1 the item name, 2 the unit, 3 the entry's
							// value.
							entryParts = customerInfo.Split(new string[]
							{
								StringPool.ReadString(1856)
							}, StringSplitOptions.None);
							for (int i = 0; i < entryParts.Length; i += 7)
							{
								itemName = entryParts[i + 1].ToString();
								itemsSummary = itemsSummary + StringPool.ReadString(1964) + itemName;
								itemUnit = entryParts[i + 2].ToString();
								currentValue = entryParts[i + 3].ToString().Replace(StringPool.ReadString(1765), "");
								runningTotal = 0.0;
								existingAmountText = entryParts[i].ToString().Replace(StringPool.ReadString(1765), "");
								// The restored amount is the value plus the existing amount when
								// that parses; for example, "5" and "2" give 7, while an
								// unparseable existing amount leaves 5.
								runningTotal = Convert.ToDouble(currentValue);
								try
								{
									runningTotal += Convert.ToDouble(existingAmountText);
								}
								catch
								{
								}
								itemTable.Rows.Add(new object[]
								{
									itemName,
									runningTotal.ToString(),
									itemUnit
								});
							}
							// Second pass: each item's total becomes one update statement, with a
							// different statement prefix for action 71907.
							rowIndex = 0;
							while (rowIndex < itemTable.Rows.Count)
							{
								enteredValue = Convert.ToDouble(itemTable.Rows[rowIndex][1].ToString().Replace(StringPool.ReadString(1765), ""));
								if (actionType == StringPool.ReadString(71907))
								{
									sqlQuery = StringPool.ReadString(73689) + enteredValue + StringPool.ReadString(73780) + EscapeSqlLiteral(itemTable.Rows[rowIndex][0].ToString()) + StringPool.ReadString(1627);
								}
								else
								{
									sqlQuery = StringPool.ReadString(73819) + enteredValue + StringPool.ReadString(73780) + EscapeSqlLiteral(itemTable.Rows[rowIndex][0].ToString()) + StringPool.ReadString(1627);
								}
								// Only the first update's result is checked; if it fails, the
								// connection closes and the method returns before logging or
								// refreshing. Later updates ignore their result.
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
								// Action 71910 runs one extra statement per item with the same
								// amount.
								if (actionType == StringPool.ReadString(71910))
								{
									sqlQuery = StringPool.ReadString(73910) + enteredValue + StringPool.ReadString(73780) + EscapeSqlLiteral(itemTable.Rows[rowIndex][0].ToString()) + StringPool.ReadString(1627);
									dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
								}
								rowIndex++;
							}
						}
						catch
						{
							dataAccess.CloseConnection();
							// Any parse or index error in the loops ends the deletion here;
							// updates already executed remain applied.
							ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
							return;
						}
					}
					else if (actionType == StringPool.ReadString(63473))
					{
						try
						{
							sqlQuery = StringPool.ReadString(74013) + logPrefix + StringPool.ReadString(1627);
							resultTable = dataAccess.QueryTable(sqlQuery);
							// In this branch customerInfo is treated as the key of another
							// document whose record list is edited.
							documentKey = customerInfo;
							orderNumber = Convert.ToInt64(resultTable.Rows[0][0].ToString());
							sqlQuery = StringPool.ReadString(74124) + documentKey + StringPool.ReadString(1627);
							resultTable = dataAccess.QueryTable(sqlQuery);
							statusText = resultTable.Rows[0][0].ToString();
							splitParts = statusText.Split(new string[]
							{
								StringPool.ReadString(1856)
							}, StringSplitOptions.None);
							statusText = "";
							// The record list is read in groups of five; groups whose fifth field
							// equals this entry's key are dropped, the rest are rebuilt with a
							// trailing separator. An incomplete trailing group throws and is
							// silently dropped.
							for (int j = 0; j < splitParts.Length; j += 5)
							{
								try
								{
									if (splitParts[j + 4].ToString() != logPrefix)
									{
										statusText = statusText + splitParts[j].ToString() + StringPool.ReadString(1856) + splitParts[j + 1].ToString() + StringPool.ReadString(1856) + splitParts[j + 2].ToString() + StringPool.ReadString(1856) + splitParts[j + 3].ToString() + StringPool.ReadString(1856) + splitParts[j + 4].ToString() + StringPool.ReadString(1856);
									}
								}
								catch
								{
								}
							}
							// Writes the number read above and the filtered list back. Failures in
							// this branch are swallowed and the deletion still continues to
							// logging.
							sqlQuery = StringPool.ReadString(74245) + orderNumber + StringPool.ReadString(74344) + EscapeSqlLiteral(statusText) + StringPool.ReadString(74383) + documentKey + StringPool.ReadString(1627);
							dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
						}
						catch
						{
						}
					}
					// The log key is the entry key followed by the user name and a formatted
					// timestamp.
					logEntry = logPrefix + Form1.static_str_user + string.Format(StringPool.ReadString(5569), DateTime.Now);
					// The document number and item summary are stored without Vietnamese
					// diacritics and in lower case, alongside the receipt text and original
					// details.
					dataAccess.ExecuteUpdateRepairOnly(StringPool.ReadString(74428) + EscapeSqlLiteral(logEntry) + StringPool.ReadString(2858) + EscapeSqlLiteral(Form1.static_str_user) + StringPool.ReadString(2858) + EscapeSqlLiteral(orderKey) + StringPool.ReadString(2858) + EscapeSqlLiteral(receiptBody) + StringPool.ReadString(2858) + string.Format(StringPool.ReadString(2865), DateTime.Now) + StringPool.ReadString(2858) + EscapeSqlLiteral(customerInfo) + StringPool.ReadString(74503) + EscapeSqlLiteral(RemoveVietnameseDiacritics(documentNo).ToLower()) + StringPool.ReadString(2858) + EscapeSqlLiteral(RemoveVietnameseDiacritics(itemsSummary).ToLower()) + StringPool.ReadString(6195));
					sqlQuery = StringPool.ReadString(74516) + logPrefix + StringPool.ReadString(1627);
					dataAccess.ExecuteUpdateRepairOnly(sqlQuery);
					LoadSalesData();
					LoadSelectionResults();
					// The connection is closed before LoadReport2 and closed again just below,
					// which runs on both the confirmed and the declined path.
					dataAccess.CloseConnection();
					LoadReport2();
				}
				dataAccess.CloseConnection();
			}
		}

		/// <summary>
		/// Rebuilds report 3 whenever this event fires.
		/// </summary>
		private void RefreshOnLoad(object sender, EventArgs e)
		{
			this.BuildReport3();
		}

		/// <summary>
		/// The context menu opens only when the current row is selected; with no current row the
		/// exception also cancels it.
		/// </summary>
		private void ValidateRowMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if (!this.SalesDetailGrid.CurrentRow.Selected)
				{
					e.Cancel = true;
				}
			}
			catch
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// After the menu closes, selection is cleared so no row stays highlighted; errors such as
		/// having no current row are ignored.
		/// </summary>
		private void ClearGridSelectionOnMenuClose(object sender, ToolStripDropDownClosingEventArgs e)
		{
			try
			{
				this.SalesDetailGrid.ClearSelection();
				this.SalesDetailGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Clears the selection first, then flips column 13 between two marker values, swaps the
		/// checkbox icon in column 1 and the row colours, and recalculates totals. A row with an
		/// empty column 13 only gets default colours and never changes totals.
		/// </summary>
		private void ToggleRowCheckmark(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				this.SalesDetailGrid.ClearSelection();
				this.SalesDetailGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}
			try
			{
				if (this.SalesDetailGrid.CurrentRow.Cells[13].Value.ToString() != "")
				{
					if (this.SalesDetailGrid.CurrentRow.Cells[13].Value.ToString() == StringPool.ReadString(73104))
					{
						this.SalesDetailGrid.CurrentRow.Cells[13].Value = StringPool.ReadString(2031);
						this.SalesDetailGrid.CurrentRow.Cells[1].Value = ImageResources.Checked_Checkbox_256;
						this.SalesDetailGrid.CurrentRow.DefaultCellStyle.BackColor = Color.DeepSkyBlue;
						this.SalesDetailGrid.CurrentRow.DefaultCellStyle.ForeColor = Color.White;
					}
					else
					{
						this.SalesDetailGrid.CurrentRow.Cells[13].Value = StringPool.ReadString(73104);
						this.SalesDetailGrid.CurrentRow.Cells[1].Value = ImageResources.Unchecked_Checkbox_256;
						this.SalesDetailGrid.CurrentRow.DefaultCellStyle.BackColor = Color.White;
						this.SalesDetailGrid.CurrentRow.DefaultCellStyle.ForeColor = Color.Black;
					}
					this.CalculateTotals();
				}
				else
				{
					this.SalesDetailGrid.CurrentRow.DefaultCellStyle.BackColor = Color.White;
					this.SalesDetailGrid.CurrentRow.DefaultCellStyle.ForeColor = Color.Black;
				}
			}
			catch
			{
			}
		}

		private void HandleFormLoad(object sender, EventArgs e)
		{
		}
	}
}
