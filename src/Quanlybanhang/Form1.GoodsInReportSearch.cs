/*
 * Fills the import-orders grid with a filtered, date-bounded report read from the database, and
 * sums its totals into three text boxes. RefreshReport builds one SQL text from pooled fragments,
 * the customer filter chosen by comboBox07, the day-aligned range of two date pickers, an optional
 * group filter and one of two sort suffixes. It then walks the result rows. For each document it
 * adds a coloured header row and Teal-tinted detail rows whose layout depends on the kind code in
 * column 11. Running totals are kept in locals. The form fields resultTable, rowIndex and several
 * text fields are reused as the loop's scratch state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Resources;

namespace Quanlybanhang
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Rebuilds ImportOrdersGrid and the three total boxes from scratch on each call. The grid
		/// is cleared before the query, so a failed query leaves it empty or partly filled, never
		/// stale. Every added row has 19 cells. Columns 14 to 18 repeat the document key, the kind
		/// code, column 3 and the remaining text, so each row, header or detail, can be traced back
		/// to its document.
		/// </summary>
		private void RefreshReport()
		{
			// Set when a row's kind is 63473 or 71904; such rows are left out of totalSales and,
			// at the end, BuildReport is called instead of computing the balance here.
			bool requiresRebuild = false;
			string customerFilter = "";
			// Doubles each apostrophe, the usual way to place user text inside a quoted SQL string
			// literal.
			string searchText = importFilterTextBox.Text.Replace("'", "''");
			// Chooses the customer-filter fragment: cases 0, 2, 3 and 4 wrap the search text
			// between a prefix and the shared closing fragment 71158. Case 1 uses a fixed fragment
			// without the search text. Any other index leaves the filter empty.
			switch (comboBox07.SelectedIndex)
			{
			case 0:
				customerFilter = Resources.StringPool.ReadString(71111) + searchText + Resources.StringPool.ReadString(71158);
				break;
			case 1:
				customerFilter = Resources.StringPool.ReadString(71074);
				break;
			case 2:
				customerFilter = Resources.StringPool.ReadString(71165) + searchText + Resources.StringPool.ReadString(71158);
				break;
			case 4:
				customerFilter = Resources.StringPool.ReadString(71216) + searchText + Resources.StringPool.ReadString(71158);
				break;
			case 5:
				// Case 5 strips Vietnamese diacritics from the search text before embedding it, so
				// it matches text stored without accents.
				customerFilter = Resources.StringPool.ReadString(71257) + RemoveVietnameseDiacritics(searchText) + Resources.StringPool.ReadString(71158);
				break;
			case 3:
				customerFilter = Resources.StringPool.ReadString(71308) + searchText + Resources.StringPool.ReadString(71158);
				break;
			}
			// Snaps the range to whole days: the start becomes 00:00:00 and the end 23:59:59 of
			// their picked dates. The pickers themselves are rewritten, so the UI shows the
			// aligned values.
			printFromPicker.Value = new DateTime(printFromPicker.Value.Year, printFromPicker.Value.Month, printFromPicker.Value.Day, 0, 0, 0);
			printToPicker.Value = new DateTime(printToPicker.Value.Year, printToPicker.Value.Month, printToPicker.Value.Day, 23, 59, 59);
			TimeSpan timeSpan = printToPicker.Value - printFromPicker.Value;
			if (timeSpan.Seconds < 0)
			{
				// On a rejected range: shows the message, resets all three total boxes to pooled
				// string 1377, empties the grid, closes the connection and returns before the wait
				// cursor is set.
				ShowMessageDialog(Resources.StringPool.ReadString(71367), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
				creditTextBox.Text = Resources.StringPool.ReadString(1377);
				amountPaidBox.Text = Resources.StringPool.ReadString(1377);
				balanceTextBox.Text = Resources.StringPool.ReadString(1377);
				ImportOrdersGrid.Rows.Clear();
				dataAccess.CloseConnection();
				return;
			}
			Cursor = Cursors.WaitCursor;
			statusText = "";
			// Index 0 means no group filter; otherwise the group text, with apostrophes doubled,
			// is wrapped into an extra query fragment held in the statusText field.
			if (groupFilterComboBox.SelectedIndex != 0)
			{
				statusText = Resources.StringPool.ReadString(71434) + groupFilterComboBox.Text.Replace("'", "''") + Resources.StringPool.ReadString(1627);
			}
			// Report-wide accumulators. totalSales sums column 1 by kind, and totalRemaining sums
			// column 1 minus column 5. paidAmount is reset per row and later reused as scratch for
			// the balance.
			long totalRemaining = 0L;
			long paidAmount = 0L;
			long totalSales = 0L;
			string cmdText;
			// The two query variants are identical except for the last fragment (71780 or 71843),
			// which depends on the sort selection.
			if (sortOrderComboBox.SelectedIndex == 0)
			{
				// Parts in order: query head, formatted start date, middle fragment, formatted end
				// date, an empty slot, customer filter, group filter, sort tail. Both dates go
				// through the same format string 2407.
				string[] queryParts = new string[8]
				{
					Resources.StringPool.ReadString(72076),
					string.Format(Resources.StringPool.ReadString(2407), printFromPicker.Value),
					Resources.StringPool.ReadString(71765),
					string.Format(Resources.StringPool.ReadString(2407), printToPicker.Value),
					"",
					customerFilter,
					statusText,
					Resources.StringPool.ReadString(71780)
				};
				cmdText = string.Concat(queryParts);
			}
			else
			{
				string[] queryParts = new string[8]
				{
					Resources.StringPool.ReadString(72076),
					string.Format(Resources.StringPool.ReadString(2407), printFromPicker.Value),
					Resources.StringPool.ReadString(71765),
					string.Format(Resources.StringPool.ReadString(2407), printToPicker.Value),
					"",
					customerFilter,
					statusText,
					Resources.StringPool.ReadString(71843)
				};
				cmdText = string.Concat(queryParts);
			}
			ImportOrdersGrid.Rows.Clear();
			// Declared outside the loop, so if formatting a line total throws, the previous line's
			// text is shown again.
			string lineTotalText = "";
			try
			{
				// The result is kept in the resultTable field, and the rowIndex field serves as
				// the loop counter. Columns read are 0 key, 1 total, 3, 5 paid, 7 date, 8 item
				// details, 10, 11 kind, 13 pending data and 14 item code.
				resultTable = dataAccess.ExecuteQuery(cmdText);
				rowIndex = 0;
				while (rowIndex < resultTable.Rows.Count)
				{
					remark = resultTable.Rows[rowIndex][6].ToString();
					pendingCode = resultTable.Rows[rowIndex][13].ToString();
					itemCodeText = resultTable.Rows[rowIndex][14].ToString();
					documentKey = resultTable.Rows[rowIndex][0].ToString();
					string totalText = resultTable.Rows[rowIndex][1].ToString();
					// Kind decides how column 1 enters totalSales: 63473 and 71904 are skipped and
					// set requiresRebuild, 71907 is subtracted, and every other kind is added.
					// Example: an ordinary row of 500 and a 71907 row of 200 give totalSales =
					// 300.
					if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(63473))
					{
						requiresRebuild = true;
					}
					else if (resultTable.Rows[rowIndex][11].ToString() != Resources.StringPool.ReadString(71904))
					{
						if (resultTable.Rows[rowIndex][11].ToString() != Resources.StringPool.ReadString(71907))
						{
							totalSales += Convert.ToInt64(resultTable.Rows[rowIndex][1].ToString());
						}
						else
						{
							totalSales -= Convert.ToInt64(resultTable.Rows[rowIndex][1].ToString());
						}
					}
					else
					{
						requiresRebuild = true;
					}
					paidAmount = 0L;
					paidAmount = Convert.ToInt64(resultTable.Rows[rowIndex][5].ToString());
					// Remaining = total − paid. Example: total 1000 and paid 400 give 600, which
					// is added to totalRemaining. A non-numeric column 1 or 5 throws here and ends
					// the whole loop through the outer catch.
					long remaining = Convert.ToInt64(resultTable.Rows[rowIndex][1].ToString()) - Convert.ToInt64(resultTable.Rows[rowIndex][5].ToString());
					string remainingText = remaining.ToString();
					totalRemaining += Convert.ToInt64(remainingText);
					// A FormatAmount failure is swallowed, leaving the raw digits in totalText.
					try
					{
						totalText = FormatAmount(totalText);
					}
					catch
					{
					}
					try
					{
						remainingText = FormatAmount(remainingText);
					}
					catch
					{
					}
					// A formatted remaining equal to pooled string 1377 is blanked. The later
					// remainingText != "" tests then skip the paid and remaining rows for this
					// document.
					if (remainingText == Resources.StringPool.ReadString(1377))
					{
						remainingText = "";
					}
					// Column 7 is parsed as a date and reformatted with pooled format 1724 for the
					// header row.
					dateText = string.Format(Resources.StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[rowIndex][7].ToString()));
					// Each of the following kind branches adds the same header row. Column 0 is
					// the 1-based sequence number, 1 a checkbox image, 2 the date, 3 and 4 column
					// 3 and the key, and 5 the item code. Column 12 holds the total and the
					// remaining text joined by pooled string 2580. If the kind matches no branch,
					// no header is added here.
					if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1377))
					{
						ImportOrdersGrid.Rows.Add(new object[19]
						{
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
							string.Concat(totalText, Resources.StringPool.ReadString(2580), remainingText),
							Resources.StringPool.ReadString(2031),
							documentKey,
							resultTable.Rows[rowIndex][11].ToString(),
							resultTable.Rows[rowIndex][3].ToString(),
							resultTable.Rows[rowIndex][10].ToString(),
							remainingText
						});
					}
					else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1867))
					{
						ImportOrdersGrid.Rows.Add(new object[19]
						{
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
							string.Concat(totalText, Resources.StringPool.ReadString(2580), remainingText),
							Resources.StringPool.ReadString(2031),
							documentKey,
							resultTable.Rows[rowIndex][11].ToString(),
							resultTable.Rows[rowIndex][3].ToString(),
							resultTable.Rows[rowIndex][10].ToString(),
							remainingText
						});
					}
					else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1870))
					{
						ImportOrdersGrid.Rows.Add(new object[19]
						{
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
							string.Concat(totalText, Resources.StringPool.ReadString(2580), remainingText),
							Resources.StringPool.ReadString(2031),
							documentKey,
							resultTable.Rows[rowIndex][11].ToString(),
							resultTable.Rows[rowIndex][3].ToString(),
							resultTable.Rows[rowIndex][10].ToString(),
							remainingText
						});
					}
					else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1943) || resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1946))
					{
						ImportOrdersGrid.Rows.Add(new object[19]
						{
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
							string.Concat(totalText, Resources.StringPool.ReadString(2580), remainingText),
							Resources.StringPool.ReadString(2031),
							documentKey,
							resultTable.Rows[rowIndex][11].ToString(),
							resultTable.Rows[rowIndex][3].ToString(),
							resultTable.Rows[rowIndex][10].ToString(),
							remainingText
						});
					}
					else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(63473))
					{
						ImportOrdersGrid.Rows.Add(new object[19]
						{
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
							string.Concat(totalText, Resources.StringPool.ReadString(2580), remainingText),
							Resources.StringPool.ReadString(2031),
							documentKey,
							resultTable.Rows[rowIndex][11].ToString(),
							resultTable.Rows[rowIndex][3].ToString(),
							resultTable.Rows[rowIndex][10].ToString(),
							remainingText
						});
					}
					else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(71904))
					{
						ImportOrdersGrid.Rows.Add(new object[19]
						{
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
							string.Concat(totalText, Resources.StringPool.ReadString(2580), remainingText),
							Resources.StringPool.ReadString(2031),
							documentKey,
							resultTable.Rows[rowIndex][11].ToString(),
							resultTable.Rows[rowIndex][3].ToString(),
							resultTable.Rows[rowIndex][10].ToString(),
							remainingText
						});
					}
					else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(71907))
					{
						// The 71907 header differs only in putting pooled string 8063 into column
						// 6.
						ImportOrdersGrid.Rows.Add(new object[19]
						{
							(rowIndex + 1).ToString(),
							ImageResources.Checked_Checkbox_256,
							dateText,
							resultTable.Rows[rowIndex][3].ToString(),
							documentKey,
							itemCodeText,
							Resources.StringPool.ReadString(8063),
							"",
							"",
							"",
							"",
							"",
							string.Concat(totalText, Resources.StringPool.ReadString(2580), remainingText),
							Resources.StringPool.ReadString(2031),
							documentKey,
							resultTable.Rows[rowIndex][11].ToString(),
							resultTable.Rows[rowIndex][3].ToString(),
							resultTable.Rows[rowIndex][10].ToString(),
							remainingText
						});
					}
					// Colours the row just added as a header: white text on DeepSkyBlue. Detail
					// rows added later get Teal text, or keep the default colour.
					ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.White;
					ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.BackColor = Color.DeepSkyBlue;
					// These four kinds carry itemised lines in column 8.
					if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1377) || resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1867) || resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1870) || resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(71907))
					{
						// Column 8 is split on pooled separator 1856 into groups of seven fields.
						// j steps by 7, fields 0 to 5 of each group are read, and splitCount
						// counts the groups, which equals the number of item rows added.
						entryParts = resultTable.Rows[rowIndex][8].ToString().Split(new string[1] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);
						splitCount = 0;
						for (int j = 0; j < entryParts.Length; j += 7)
						{
							existingAmountText = entryParts[j].ToString();
							if (existingAmountText == Resources.StringPool.ReadString(1377))
							{
								existingAmountText = "";
							}
							itemName = entryParts[j + 1].ToString();
							itemUnit = entryParts[j + 2].ToString();
							// Pooled string 1765 is removed from price, quantity and the extra
							// field before they are parsed.
							currentValue = entryParts[j + 3].ToString().Replace(Resources.StringPool.ReadString(1765), "");
							amountText = entryParts[j + 4].ToString().Replace(Resources.StringPool.ReadString(1765), "");
							string extraText = entryParts[j + 5].ToString().Replace(Resources.StringPool.ReadString(1765), "");
							double lineValue;
							// Line value = price × quantity. For example, price 12.5 and quantity
							// 4 give 50. Any parse failure gives 0 rather than aborting the
							// report.
							try
							{
								lineValue = Convert.ToDouble(currentValue) * Convert.ToInt64(amountText);
							}
							catch
							{
								lineValue = 0.0;
							}
							try
							{
								currentValue = FormatCurrencyText(currentValue);
							}
							catch
							{
							}
							try
							{
								amountText = FormatAmount(amountText);
							}
							catch
							{
							}
							try
							{
								lineTotalText = FormatAmount(lineValue.ToString());
							}
							catch
							{
							}
							// For kind 71907 the price and line total are prefixed with pooled
							// string 1768; other kinds show them bare.
							if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(71907))
							{
								ImportOrdersGrid.Rows.Add(new object[19]
								{
									"",
									null,
									"",
									"",
									"",
									"",
									itemName,
									itemUnit,
									string.Concat(Resources.StringPool.ReadString(1768), currentValue),
									amountText,
									string.Concat(Resources.StringPool.ReadString(1768), lineTotalText),
									existingAmountText,
									"",
									"",
									documentKey,
									resultTable.Rows[rowIndex][11].ToString(),
									resultTable.Rows[rowIndex][3].ToString(),
									"",
									remainingText
								});
							}
							else
							{
								ImportOrdersGrid.Rows.Add(new object[19]
								{
									"",
									null,
									"",
									"",
									"",
									"",
									itemName,
									itemUnit,
									currentValue,
									amountText,
									lineTotalText,
									existingAmountText,
									"",
									"",
									documentKey,
									resultTable.Rows[rowIndex][11].ToString(),
									resultTable.Rows[rowIndex][3].ToString(),
									"",
									remainingText
								});
							}
							splitCount++;
						}
						// Pending data in column 13 is split on '#'. Part 0 selects the label
						// (whether it equals 1377), part 1 is wrapped into the label text, and
						// part 2 is the value shown next to it. Part 3 is shown only when there
						// are two or more items. Too few parts throw, and the catch drops the rest
						// of this block, keeping any rows already added.
						if (pendingCode != "")
						{
							try
							{
								splitParts = pendingCode.Split('#');
								// With two or more items, a 1873-labelled row showing part 3 comes
								// before the labelled part-2 row. With a single item, only the
								// labelled row is added and is followed by the document total row
								// here.
								if (splitCount >= 2)
								{
									if (splitParts[0].ToString() == Resources.StringPool.ReadString(1377))
									{
										ImportOrdersGrid.Rows.Add(new object[19]
										{
											"",
											null,
											"",
											"",
											"",
											"",
											"",
											"",
											"",
											Resources.StringPool.ReadString(1873),
											splitParts[3].ToString(),
											"",
											"",
											"",
											documentKey,
											resultTable.Rows[rowIndex][11].ToString(),
											resultTable.Rows[rowIndex][3].ToString(),
											"",
											remainingText
										});
										ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
										ImportOrdersGrid.Rows.Add(new object[19]
										{
											"",
											null,
											"",
											"",
											"",
											"",
											"",
											"",
											"",
											string.Concat(Resources.StringPool.ReadString(1896), splitParts[1].ToString(), Resources.StringPool.ReadString(1915)),
											splitParts[2].ToString(),
											"",
											"",
											"",
											documentKey,
											resultTable.Rows[rowIndex][11].ToString(),
											resultTable.Rows[rowIndex][3].ToString(),
											"",
											remainingText
										});
										ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
									}
									else
									{
										ImportOrdersGrid.Rows.Add(new object[19]
										{
											"",
											null,
											"",
											"",
											"",
											"",
											"",
											"",
											"",
											Resources.StringPool.ReadString(1873),
											splitParts[3].ToString(),
											"",
											"",
											"",
											documentKey,
											resultTable.Rows[rowIndex][11].ToString(),
											resultTable.Rows[rowIndex][3].ToString(),
											"",
											remainingText
										});
										ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
										ImportOrdersGrid.Rows.Add(new object[19]
										{
											"",
											null,
											"",
											"",
											"",
											"",
											"",
											"",
											"",
											string.Concat(Resources.StringPool.ReadString(71913), splitParts[1].ToString(), Resources.StringPool.ReadString(1915)),
											splitParts[2].ToString(),
											"",
											"",
											"",
											documentKey,
											resultTable.Rows[rowIndex][11].ToString(),
											resultTable.Rows[rowIndex][3].ToString(),
											"",
											remainingText
										});
										ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
									}
								}
								else
								{
									// Part 0 equal to pooled string 1377 chooses label prefix
									// 1896, and anything else chooses 71913. Both close with 1915.
									if (splitParts[0].ToString() == Resources.StringPool.ReadString(1377))
									{
										ImportOrdersGrid.Rows.Add(new object[19]
										{
											"",
											null,
											"",
											"",
											"",
											"",
											"",
											"",
											"",
											string.Concat(Resources.StringPool.ReadString(1896), splitParts[1].ToString(), Resources.StringPool.ReadString(1915)),
											splitParts[2].ToString(),
											"",
											"",
											"",
											documentKey,
											resultTable.Rows[rowIndex][11].ToString(),
											resultTable.Rows[rowIndex][3].ToString(),
											"",
											remainingText
										});
										ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
									}
									else
									{
										ImportOrdersGrid.Rows.Add(new object[19]
										{
											"",
											null,
											"",
											"",
											"",
											"",
											"",
											"",
											"",
											string.Concat(Resources.StringPool.ReadString(71913), splitParts[1].ToString(), Resources.StringPool.ReadString(1915)),
											splitParts[2].ToString(),
											"",
											"",
											"",
											documentKey,
											resultTable.Rows[rowIndex][11].ToString(),
											resultTable.Rows[rowIndex][3].ToString(),
											"",
											remainingText
										});
										ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
									}
									// The total row's label depends on whether anything was paid.
									// For example, total 1,000 and paid 0 make the remaining text
									// equal the total text, giving label 71926; otherwise label
									// 1922 is used.
									if (remainingText != "" && remainingText == totalText)
									{
										ImportOrdersGrid.Rows.Add(new object[19]
										{
											"",
											null,
											"",
											"",
											"",
											"",
											"",
											"",
											"",
											Resources.StringPool.ReadString(71926),
											totalText,
											"",
											"",
											"",
											documentKey,
											resultTable.Rows[rowIndex][11].ToString(),
											resultTable.Rows[rowIndex][3].ToString(),
											"",
											remainingText
										});
									}
									else
									{
										ImportOrdersGrid.Rows.Add(new object[19]
										{
											"",
											null,
											"",
											"",
											"",
											"",
											"",
											"",
											"",
											Resources.StringPool.ReadString(1922),
											totalText,
											"",
											"",
											"",
											documentKey,
											resultTable.Rows[rowIndex][11].ToString(),
											resultTable.Rows[rowIndex][3].ToString(),
											"",
											remainingText
										});
									}
									ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
								}
							}
							catch
							{
							}
						}
						// Multi-item documents get a closing total row. The kinds listed here are
						// 1377, 1867, 1870 and 71910, so a 71907 document takes the else branch
						// and its total is prefixed with pooled string 1768.
						if (splitCount >= 2)
						{
							if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1377) || resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1867) || resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1870) || resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(71910))
							{
								if (remainingText != "" && remainingText == totalText)
								{
									ImportOrdersGrid.Rows.Add(new object[19]
									{
										"",
										null,
										"",
										"",
										"",
										"",
										"",
										"",
										"",
										Resources.StringPool.ReadString(71926),
										totalText,
										"",
										"",
										"",
										documentKey,
										resultTable.Rows[rowIndex][11].ToString(),
										resultTable.Rows[rowIndex][3].ToString(),
										"",
										remainingText
									});
								}
								else
								{
									ImportOrdersGrid.Rows.Add(new object[19]
									{
										"",
										null,
										"",
										"",
										"",
										"",
										"",
										"",
										"",
										Resources.StringPool.ReadString(1922),
										totalText,
										"",
										"",
										"",
										documentKey,
										resultTable.Rows[rowIndex][11].ToString(),
										resultTable.Rows[rowIndex][3].ToString(),
										"",
										remainingText
									});
								}
							}
							else
							{
								ImportOrdersGrid.Rows.Add(new object[19]
								{
									"",
									null,
									"",
									"",
									"",
									"",
									"",
									"",
									"",
									Resources.StringPool.ReadString(1922),
									Resources.StringPool.ReadString(1768) + totalText,
									"",
									"",
									"",
									documentKey,
									resultTable.Rows[rowIndex][11].ToString(),
									resultTable.Rows[rowIndex][3].ToString(),
									"",
									remainingText
								});
							}
							ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
						}
						else if (remainingText != "")
						{
							if (remainingText == totalText && pendingCode == "")
							{
								ImportOrdersGrid.Rows.Add(new object[19]
								{
									"",
									null,
									"",
									"",
									"",
									"",
									"",
									"",
									"",
									Resources.StringPool.ReadString(71957),
									remainingText,
									"",
									"",
									"",
									documentKey,
									resultTable.Rows[rowIndex][11].ToString(),
									resultTable.Rows[rowIndex][3].ToString(),
									"",
									remainingText
								});
								ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
							}
						}
						// On a partial payment, two rows follow: the amount paid, then the amount
						// remaining. For example, total 1,000 and paid 400 show 400 and 600.
						if (remainingText != "" && remainingText != totalText)
						{
							ImportOrdersGrid.Rows.Add(new object[19]
							{
								"",
								null,
								"",
								"",
								"",
								"",
								"",
								"",
								"",
								Resources.StringPool.ReadString(71972),
								FormatAmount(paidAmount.ToString()),
								"",
								"",
								"",
								documentKey,
								resultTable.Rows[rowIndex][11].ToString(),
								resultTable.Rows[rowIndex][3].ToString(),
								"",
								remainingText
							});
							ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
							ImportOrdersGrid.Rows.Add(new object[19]
							{
								"",
								null,
								"",
								"",
								"",
								"",
								"",
								"",
								"",
								Resources.StringPool.ReadString(71957),
								remainingText,
								"",
								"",
								"",
								documentKey,
								resultTable.Rows[rowIndex][11].ToString(),
								resultTable.Rows[rowIndex][3].ToString(),
								"",
								remainingText
							});
							ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
						}
					}
					else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1943) || resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1946))
					{
						try
						{
							itemName = resultTable.Rows[rowIndex][8].ToString();
							if (itemName == "")
							{
								itemName = Resources.StringPool.ReadString(1949);
							}
						}
						catch
						{
							itemName = Resources.StringPool.ReadString(1949);
						}
						ImportOrdersGrid.Rows.Add(new object[19]
						{
							"",
							null,
							"",
							"",
							"",
							"",
							itemName,
							"",
							"",
							"",
							totalText,
							"",
							"",
							"",
							documentKey,
							resultTable.Rows[rowIndex][11].ToString(),
							resultTable.Rows[rowIndex][3].ToString(),
							"",
							remainingText
						});
						if (remainingText != "" && remainingText != totalText)
						{
							ImportOrdersGrid.Rows.Add(new object[19]
							{
								"",
								null,
								"",
								"",
								"",
								"",
								"",
								"",
								"",
								Resources.StringPool.ReadString(71972),
								FormatAmount(paidAmount.ToString()),
								"",
								"",
								"",
								documentKey,
								resultTable.Rows[rowIndex][11].ToString(),
								resultTable.Rows[rowIndex][3].ToString(),
								"",
								remainingText
							});
							ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
							ImportOrdersGrid.Rows.Add(new object[19]
							{
								"",
								null,
								"",
								"",
								"",
								"",
								"",
								"",
								"",
								Resources.StringPool.ReadString(71957),
								remainingText,
								"",
								"",
								"",
								documentKey,
								resultTable.Rows[rowIndex][11].ToString(),
								resultTable.Rows[rowIndex][3].ToString(),
								"",
								remainingText
							});
							ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
						}
					}
					else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(63473))
					{
						ImportOrdersGrid.Rows.Add(new object[19]
						{
							"",
							null,
							"",
							"",
							"",
							"",
							Resources.StringPool.ReadString(71995),
							"",
							"",
							"",
							Resources.StringPool.ReadString(1768) + totalText,
							"",
							"",
							"",
							documentKey,
							resultTable.Rows[rowIndex][11].ToString(),
							resultTable.Rows[rowIndex][3].ToString(),
							"",
							remainingText
						});
					}
					else
					{
						ImportOrdersGrid.Rows.Add(new object[19]
						{
							"",
							null,
							"",
							"",
							"",
							"",
							Resources.StringPool.ReadString(72012),
							"",
							"",
							"",
							totalText,
							"",
							"",
							"",
							documentKey,
							resultTable.Rows[rowIndex][11].ToString(),
							resultTable.Rows[rowIndex][3].ToString(),
							"",
							remainingText
						});
						if (remainingText != "" && remainingText != totalText)
						{
							ImportOrdersGrid.Rows.Add(new object[19]
							{
								"",
								null,
								"",
								"",
								"",
								"",
								"",
								"",
								"",
								Resources.StringPool.ReadString(71972),
								FormatAmount(paidAmount.ToString()),
								"",
								"",
								"",
								documentKey,
								resultTable.Rows[rowIndex][11].ToString(),
								resultTable.Rows[rowIndex][3].ToString(),
								"",
								remainingText
							});
							ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
							ImportOrdersGrid.Rows.Add(new object[19]
							{
								"",
								null,
								"",
								"",
								"",
								"",
								"",
								"",
								"",
								Resources.StringPool.ReadString(71957),
								remainingText,
								"",
								"",
								"",
								documentKey,
								resultTable.Rows[rowIndex][11].ToString(),
								resultTable.Rows[rowIndex][3].ToString(),
								"",
								remainingText
							});
							ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
						}
					}
					rowIndex++;
				}
			}
			catch (Exception ex)
			{
				// Any exception in the loop, such as a bad number or date, stops processing. The
				// rows added so far stay in the grid, and the totals cover only the rows that were
				// processed.
				ShowMessageDialog(ex.Message, "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
			}
			try
			{
				// Clears the automatic selection. CurrentRow can be null when the grid is empty,
				// and that exception is swallowed.
				ImportOrdersGrid.ClearSelection();
				ImportOrdersGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}
			// Totals are shown only when the grid has rows: creditTextBox gets totalSales and
			// amountPaidBox gets totalRemaining.
			if (ImportOrdersGrid.RowCount > 0)
			{
				creditTextBox.Text = FormatAmount(totalSales.ToString());
				amountPaidBox.Text = FormatAmount(totalRemaining.ToString());
				if (requiresRebuild)
				{
					BuildReport();
				}
				else
				{
					// The balance is totalSales − totalRemaining, computed in the reused
					// paidAmount. For example, 300 − 100 gives 200.
					paidAmount = totalSales - totalRemaining;
					balanceTextBox.Text = FormatAmount(paidAmount.ToString());
				}
				// Marks every grid item as selected; this flag is set only when the report
				// produced rows.
				itemsAllSelected = true;
			}
			else
			{
				// An empty result resets the three boxes to pooled string 1377 and shows the 72041
				// message in a narrower dialog.
				creditTextBox.Text = Resources.StringPool.ReadString(1377);
				amountPaidBox.Text = Resources.StringPool.ReadString(1377);
				balanceTextBox.Text = Resources.StringPool.ReadString(1377);
				ShowMessageDialog(Resources.StringPool.ReadString(72041), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
			}
			// Restores the cursor on every path that reaches the end, including after a caught
			// query error.
			Cursor = Cursors.Default;
		}
	}
}
