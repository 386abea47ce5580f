/*
 * Builds a sales detail report in SalesDetailGrid for the date range and filters chosen on the
 * form. A query is assembled from pooled text fragments and run through dataAccess.ExecuteQuery.
 * Each returned document becomes a blue header row followed by teal rows for its items, extra
 * charges, totals, payment and debt. Sales and debt totals are accumulated during the loop and
 * written to three text boxes at the end; if an adjustment row was seen, BuildReport2 is called
 * instead of computing the balance here. Much of the working state (resultTable, rowIndex,
 * totalText, debtText and others) is not declared in the method, so it persists after the method
 * returns and is overwritten on each call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Management;

namespace Quanlybanhang
{
	public partial class Form1
	{
		/// <summary>
		/// Takes no arguments and reads all its inputs from form controls: comboBox01 and
		/// secondSearchTextBox for the row filter, filterComboBox for a second condition, the two
		/// date pickers for the range and orderComboBox for the sort branch.
		/// </summary>
		private void BuildReport3()
		{
			// Set when any row's type column (index 11) equals pooled string 63473 or 71904. At
			// the end it decides between calling BuildReport2 and computing the balance from the
			// local totals.
			bool hasAdjustment = false;
			string filterCondition = "";
			// Maps comboBox01.SelectedIndex to an extra query condition. Indexes 2 to 6 use a
			// fixed fragment, and 8 to 12 wrap the search text between two fragments. Any other
			// index, including 0, 1 and 7, leaves the condition empty so no extra filter is added.
			if (comboBox01.SelectedIndex == 2)
			{
				filterCondition = Resources.StringPool.ReadString(70608);
			}
			else
			{
				if (comboBox01.SelectedIndex == 3)
				{
					filterCondition = Resources.StringPool.ReadString(70746);
				}
				else
				{
					if (comboBox01.SelectedIndex == 4)
					{
						filterCondition = Resources.StringPool.ReadString(70809);
					}
					else
					{
						if (comboBox01.SelectedIndex == 5)
						{
							filterCondition = Resources.StringPool.ReadString(71037);
						}
						else
						{
							if (comboBox01.SelectedIndex == 6)
							{
								filterCondition = Resources.StringPool.ReadString(71074);
							}
							else
							{
								if (comboBox01.SelectedIndex == 8)
								{
									// Single quotes in the search text are doubled before
									// concatenation, so O'Hara becomes O''Hara inside the quoted
									// query literal.
									filterCondition = Resources.StringPool.ReadString(71111) + secondSearchTextBox.Text.Replace("'", "''") + Resources.StringPool.ReadString(71158);
								}
								else
								{
									if (comboBox01.SelectedIndex == 9)
									{
										filterCondition = Resources.StringPool.ReadString(71165) + secondSearchTextBox.Text.Replace("'", "''") + Resources.StringPool.ReadString(71158);
									}
									else
									{
										if (comboBox01.SelectedIndex == 10)
										{
											filterCondition = Resources.StringPool.ReadString(71216) + secondSearchTextBox.Text.Replace("'", "''") + Resources.StringPool.ReadString(71158);
										}
										else
										{
											if (comboBox01.SelectedIndex == 11)
											{
												// Index 11 is the only branch that first passes the
												// search text through RemoveVietnameseDiacritics,
												// then doubles quotes like the others.
												filterCondition = Resources.StringPool.ReadString(71257) + RemoveVietnameseDiacritics(secondSearchTextBox.Text).Replace("'", "''") + Resources.StringPool.ReadString(71158);
											}
											else
											{
												if (comboBox01.SelectedIndex == 12)
												{
													filterCondition = Resources.StringPool.ReadString(71308) + secondSearchTextBox.Text.Replace("'", "''") + Resources.StringPool.ReadString(71158);
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			string query = "";
			// The pickers are written back with the start pinned to 00:00:00 and the end to
			// 23:59:59, so the query covers whole days. Setting Value on a DateTimePicker raises
			// ValueChanged when the value actually changes.
			fromDatePicker.Value = new DateTime(fromDatePicker.Value.Year, fromDatePicker.Value.Month, fromDatePicker.Value.Day, 0, 0, 0);
			toDatePicker.Value = new DateTime(toDatePicker.Value.Year, toDatePicker.Value.Month, toDatePicker.Value.Day, 23, 59, 59);
			TimeSpan range = toDatePicker.Value - fromDatePicker.Value;
			// TimeSpan.Seconds is only the seconds component, but the normalised times make it
			// work as a direction test. The same day gives 23:59:59, so Seconds is 59. An end date
			// one day before the start gives -00:00:01, so Seconds is -1. An end date three days
			// earlier gives -2.00:00:01, so Seconds is still -1.
			if (range.Seconds < 0)
			{
				// For a reversed range, the method shows a message, puts pooled string 1377 into
				// the three total boxes and empties the grid. No query runs.
				ShowMessageDialog(Resources.StringPool.ReadString(71367), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
				codeTextBox2.Text = Resources.StringPool.ReadString(1377);
				nameTextBox.Text = Resources.StringPool.ReadString(1377);
				balanceBox.Text = Resources.StringPool.ReadString(1377);
				SalesDetailGrid.Rows.Clear();
			}
			else
			{
				statusText = "";
				// statusText is a field. It gets a quote-doubled condition from filterComboBox's
				// text, or stays empty when that text is empty. It is the seventh part of the
				// query.
				if (filterComboBox.Text != "")
				{
					statusText = Resources.StringPool.ReadString(71434) + filterComboBox.Text.Replace("'", "''") + Resources.StringPool.ReadString(1627);
				}
				long totalDebt;
				long totalSales;
				long paidAmount;
				int partIndex;
				// Both branches build the same eight parts and differ only in the last fragment
				// (71780 or 71843). The date parts are formatted with pooled format 2407, and part
				// 4 is always empty.
				if (orderComboBox.SelectedIndex == 0)
				{
					string[] queryParts = new string[8];
					queryParts[0] = Resources.StringPool.ReadString(71463);
					queryParts[1] = String.Format(Resources.StringPool.ReadString(2407), fromDatePicker.Value);
					queryParts[2] = Resources.StringPool.ReadString(71765);
					queryParts[3] = String.Format(Resources.StringPool.ReadString(2407), toDatePicker.Value);
					queryParts[4] = "";
					queryParts[5] = filterCondition;
					queryParts[6] = statusText;
					queryParts[7] = Resources.StringPool.ReadString(71780);
					query = String.Concat(queryParts);
				}
				else
				{
					string[] queryParts = new string[8];
					queryParts[0] = Resources.StringPool.ReadString(71463);
					queryParts[1] = String.Format(Resources.StringPool.ReadString(2407), fromDatePicker.Value);
					queryParts[2] = Resources.StringPool.ReadString(71765);
					queryParts[3] = String.Format(Resources.StringPool.ReadString(2407), toDatePicker.Value);
					queryParts[4] = "";
					queryParts[5] = filterCondition;
					queryParts[6] = statusText;
					queryParts[7] = Resources.StringPool.ReadString(71843);
					query = String.Concat(queryParts);
				}
				// The grid and all three totals are reset before the query, so an earlier run
				// never adds to this one.
				Cursor.Current = Cursors.WaitCursor;
				SalesDetailGrid.Rows.Clear();
				totalDebt = 0;
				totalSales = 0;
				paidAmount = 0;
				try
				{
					// Columns read from each row: 0 document key, 1 total, 3 and 10 copied into
					// the grid, 5 paid amount, 7 date, 8 packed item list or item name, 11 row
					// type, 13 the '#'-separated extra string and 14 item code. A failure anywhere
					// in this try, such as a non-numeric column 1 or 5, jumps to the catch below
					// and discards every row built so far.
					resultTable = dataAccess.ExecuteQuery(query);
					for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++)
					{
						remark = resultTable.Rows[rowIndex][6].ToString();
						pendingCode = resultTable.Rows[rowIndex][13].ToString();
						itemCodeText = resultTable.Rows[rowIndex][14].ToString();
						documentKey = resultTable.Rows[rowIndex][0].ToString();
						totalText = resultTable.Rows[rowIndex][1].ToString();
						// Accounting by type: 63473 and 71904 add nothing to totalSales and only
						// set hasAdjustment. 71907 subtracts column 1, and every other type adds
						// it. For example, types 1377, 71907 and 1867 with totals 500, 200 and 300
						// give totalSales 600.
						if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(63473))
						{
							hasAdjustment = true;
						}
						else
						{
							if (resultTable.Rows[rowIndex][11].ToString() != Resources.StringPool.ReadString(71904))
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
								hasAdjustment = true;
							}
						}
						// Debt is column 1 minus column 5 for every row type, adjustments
						// included. A total of 500000 with 200000 paid gives debtValue 300000,
						// which is added to totalDebt. paidAmount keeps this row's column 5 for
						// the payment line further down.
						paidAmount = 0;
						paidAmount = Convert.ToInt64(resultTable.Rows[rowIndex][5].ToString());
						debtValue = Convert.ToInt64(resultTable.Rows[rowIndex][1].ToString()) - Convert.ToInt64(resultTable.Rows[rowIndex][5].ToString());
						debtText = debtValue.ToString();
						totalDebt += Convert.ToInt64(debtText);
						// Each formatting call has an empty catch, so if FormatAmount throws, the
						// raw digit text stays in totalText or debtText.
						try
						{
							totalText = FormatAmount(totalText);
						}
						catch
						{
						}
						try
						{
							debtText = FormatAmount(debtText);
						}
						catch
						{
						}
						// A formatted debt equal to pooled string 1377 is blanked. An empty
						// debtText is what suppresses the payment, debt and fully-unpaid rows
						// below.
						if (debtText == Resources.StringPool.ReadString(1377))
						{
							debtText = "";
						}
						// Column 7 must parse with Convert.ToDateTime. A value that fails to parse
						// throws into the outer catch.
						dateText = String.Format(Resources.StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[rowIndex][7].ToString()));
						// Header row layout, which all header branches share: cell 0 is the
						// 1-based result row number, cell 1 a checkbox image, cells 2 to 5 date,
						// column 3, key and item code, and cells 6 to 11 empty. Cell 12 holds
						// total and debt joined by pooled 2580. Cells 14 to 18 repeat key, type,
						// column 3, column 10 and debt; every detail row also fills cells 14 to 16
						// and 18, so each grid row carries its document.
						if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1377) || resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(71910))
						{
							SalesDetailGrid.Rows.Add(new object[] {
								(rowIndex + 1).ToString(),
								Resources.ImageResources.Checked_Checkbox_256,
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
								totalText + Resources.StringPool.ReadString(2580) + debtText,
								Resources.StringPool.ReadString(2031),
								documentKey,
								resultTable.Rows[rowIndex][11].ToString(),
								resultTable.Rows[rowIndex][3].ToString(),
								resultTable.Rows[rowIndex][10].ToString(),
								debtText});
						}
						else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1867))
						{
							SalesDetailGrid.Rows.Add(new object[] {
								(rowIndex + 1).ToString(),
								Resources.ImageResources.Checked_Checkbox_256,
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
								totalText + Resources.StringPool.ReadString(2580) + debtText,
								Resources.StringPool.ReadString(2031),
								documentKey,
								resultTable.Rows[rowIndex][11].ToString(),
								resultTable.Rows[rowIndex][3].ToString(),
								resultTable.Rows[rowIndex][10].ToString(),
								debtText});
						}
						else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1870))
						{
							SalesDetailGrid.Rows.Add(new object[] {
								(rowIndex + 1).ToString(),
								Resources.ImageResources.Checked_Checkbox_256,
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
								totalText + Resources.StringPool.ReadString(2580) + debtText,
								Resources.StringPool.ReadString(2031),
								documentKey,
								resultTable.Rows[rowIndex][11].ToString(),
								resultTable.Rows[rowIndex][3].ToString(),
								resultTable.Rows[rowIndex][10].ToString(),
								debtText});
						}
						else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1943) || resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1946))
						{
							SalesDetailGrid.Rows.Add(new object[] {
								(rowIndex + 1).ToString(),
								Resources.ImageResources.Checked_Checkbox_256,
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
								totalText + Resources.StringPool.ReadString(2580) + debtText,
								Resources.StringPool.ReadString(2031),
								documentKey,
								resultTable.Rows[rowIndex][11].ToString(),
								resultTable.Rows[rowIndex][3].ToString(),
								resultTable.Rows[rowIndex][10].ToString(),
								debtText});
						}
						else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(63473))
						{
							SalesDetailGrid.Rows.Add(new object[] {
								(rowIndex + 1).ToString(),
								Resources.ImageResources.Checked_Checkbox_256,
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
								totalText + Resources.StringPool.ReadString(2580) + debtText,
								Resources.StringPool.ReadString(2031),
								documentKey,
								resultTable.Rows[rowIndex][11].ToString(),
								resultTable.Rows[rowIndex][3].ToString(),
								resultTable.Rows[rowIndex][10].ToString(),
								debtText});
						}
						else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(71904))
						{
							SalesDetailGrid.Rows.Add(new object[] {
								(rowIndex + 1).ToString(),
								Resources.ImageResources.Checked_Checkbox_256,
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
								totalText + Resources.StringPool.ReadString(2580) + debtText,
								Resources.StringPool.ReadString(2031),
								documentKey,
								resultTable.Rows[rowIndex][11].ToString(),
								resultTable.Rows[rowIndex][3].ToString(),
								resultTable.Rows[rowIndex][10].ToString(),
								debtText});
						}
						else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(71907))
						{
							// Type 71907 differs from the other header branches only by pooled
							// string 8063 in cell 6.
							SalesDetailGrid.Rows.Add(new object[] {
								(rowIndex + 1).ToString(),
								Resources.ImageResources.Checked_Checkbox_256,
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
								totalText + Resources.StringPool.ReadString(2580) + debtText,
								Resources.StringPool.ReadString(2031),
								documentKey,
								resultTable.Rows[rowIndex][11].ToString(),
								resultTable.Rows[rowIndex][3].ToString(),
								resultTable.Rows[rowIndex][10].ToString(),
								debtText});
						}
						// The last grid row is recoloured white on DeepSkyBlue to mark it as a
						// header. A type matching none of the branches above adds no header, so
						// this styles whichever row is last at that point.
						SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.White;
						SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.BackColor = Color.DeepSkyBlue;
						// Types 1377, 1867, 1870, 71910 and 71907 get a per-item breakdown from
						// column 8. Types 1943 and 1946, type 63473 and all remaining types, 71904
						// included, take the shorter branches further down.
						if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1377) || (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1867) || (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1870) || (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(71910) || resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(71907)))))
						{
							// Column 8 is split on pooled separator 1856 into flat groups of seven
							// fields. Fields 0 to 5 of each group are used and field 6 is skipped.
							this.entryParts = resultTable.Rows[rowIndex][8].ToString().Split(new string[] {
								Resources.StringPool.ReadString(1856)
							}, StringSplitOptions.None);
							splitCount = 0;
							// The loop steps by seven, so 14 fields give two items. A trailing
							// group with fewer than six fields throws IndexOutOfRangeException
							// into the outer catch, which empties the whole grid.
							for (partIndex = 0; partIndex < entryParts.Length; partIndex = partIndex + 7)
							{
								existingAmountText = entryParts[partIndex].ToString();
								// Field 0 of a group is shown in cell 11. It is blanked when it
								// equals pooled string 1377.
								if (existingAmountText == Resources.StringPool.ReadString(1377))
								{
									existingAmountText = "";
								}
								itemName = entryParts[partIndex + 1].ToString();
								itemUnit = entryParts[partIndex + 2].ToString();
								// Pooled string 1765 is stripped from price, quantity and the
								// sixth field before any numeric parsing.
								currentValue = entryParts[partIndex + 3].ToString().Replace(Resources.StringPool.ReadString(1765), "");
								amountText = entryParts[partIndex + 4].ToString().Replace(Resources.StringPool.ReadString(1765), "");
								itemExtraText = entryParts[partIndex + 5].ToString().Replace(Resources.StringPool.ReadString(1765), "");
								// The line total is price parsed as double times quantity parsed
								// as Int64, for example "12000" times "3" gives 36000. If either
								// value fails to parse, the line total is 0.
								try
								{
									lineTotal = Convert.ToDouble(currentValue) * Convert.ToInt64(amountText);
								}
								catch
								{
									lineTotal = 0;
								}
								// The price goes through FormatCurrencyText and the quantity and
								// line total through FormatAmount. On failure the unformatted text
								// is kept; lineTotalText is not reset and would keep its earlier
								// value.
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
									lineTotalText = FormatAmount(lineTotal.ToString());
								}
								catch
								{
								}
								// For type 71907, the detail row prefixes price and line total
								// with pooled string 1768. The other types show them bare.
								if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(71907))
								{
									SalesDetailGrid.Rows.Add(new object[] {
										"",
										null,
										"",
										"",
										"",
										"",
										itemName,
										itemUnit,
										Resources.StringPool.ReadString(1768) + currentValue,
										amountText,
										Resources.StringPool.ReadString(1768) + lineTotalText,
										existingAmountText,
										"",
										"",
										documentKey,
										resultTable.Rows[rowIndex][11].ToString(),
										resultTable.Rows[rowIndex][3].ToString(),
										"",
										debtText});
								}
								else
								{
									SalesDetailGrid.Rows.Add(new object[] {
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
										debtText});
								}
								// splitCount counts item groups. Two or more switches the layout
								// below to use a separate total row.
								splitCount++;
							}
							// pendingCode comes from column 13 and is split on '#'. Any failure
							// here, such as too few parts, is swallowed, and the extra rows for
							// that document are simply missing.
							if (pendingCode != "")
							{
								try
								{
									this.splitParts = pendingCode.Split('#');
									// With two or more items, a row labelled 1873 showing part 3
									// comes first, then a row for part 1 and part 2. This branch
									// therefore needs at least four parts, while the single-item
									// branch needs three.
									if (splitCount >= 2)
									{
										// When part 0 equals pooled 1377 the label uses prefix
										// 1896, otherwise 71913; both close with 1915.
										if (splitParts[0].ToString() == Resources.StringPool.ReadString(1377))
										{
											SalesDetailGrid.Rows.Add(new object[] {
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
												debtText});
											SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
											SalesDetailGrid.Rows.Add(new object[] {
												"",
												null,
												"",
												"",
												"",
												"",
												"",
												"",
												"",
												Resources.StringPool.ReadString(1896) + splitParts[1].ToString() + Resources.StringPool.ReadString(1915),
												splitParts[2].ToString(),
												"",
												"",
												"",
												documentKey,
												resultTable.Rows[rowIndex][11].ToString(),
												resultTable.Rows[rowIndex][3].ToString(),
												"",
												debtText});
											SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
										}
										else
										{
											SalesDetailGrid.Rows.Add(new object[] {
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
												debtText});
											SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
											SalesDetailGrid.Rows.Add(new object[] {
												"",
												null,
												"",
												"",
												"",
												"",
												"",
												"",
												"",
												Resources.StringPool.ReadString(71913) + splitParts[1].ToString() + Resources.StringPool.ReadString(1915),
												splitParts[2].ToString(),
												"",
												"",
												"",
												documentKey,
												resultTable.Rows[rowIndex][11].ToString(),
												resultTable.Rows[rowIndex][3].ToString(),
												"",
												debtText});
											SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
										}
									}
									else
									{
										// With fewer than two items, the part-1 and part-2 row is
										// followed directly by the document total row. The total
										// is not repeated by the splitCount check below.
										if (splitParts[0].ToString() == Resources.StringPool.ReadString(1377))
										{
											SalesDetailGrid.Rows.Add(new object[] {
												"",
												null,
												"",
												"",
												"",
												"",
												"",
												"",
												"",
												Resources.StringPool.ReadString(1896) + splitParts[1].ToString() + Resources.StringPool.ReadString(1915),
												splitParts[2].ToString(),
												"",
												"",
												"",
												documentKey,
												resultTable.Rows[rowIndex][11].ToString(),
												resultTable.Rows[rowIndex][3].ToString(),
												"",
												debtText});
											SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
										}
										else
										{
											SalesDetailGrid.Rows.Add(new object[] {
												"",
												null,
												"",
												"",
												"",
												"",
												"",
												"",
												"",
												Resources.StringPool.ReadString(71913) + splitParts[1].ToString() + Resources.StringPool.ReadString(1915),
												splitParts[2].ToString(),
												"",
												"",
												"",
												documentKey,
												resultTable.Rows[rowIndex][11].ToString(),
												resultTable.Rows[rowIndex][3].ToString(),
												"",
												debtText});
											SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
										}
										// A non-empty debt equal to the total means nothing was
										// paid. For example, total 500000 with column 5 at 0 gives
										// label 71926; any other case gives label 1922.
										if (debtText != "" && debtText == totalText)
										{
											SalesDetailGrid.Rows.Add(new object[] {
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
												debtText});
										}
										else
										{
											SalesDetailGrid.Rows.Add(new object[] {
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
												debtText});
										}
										SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
									}
								}
								catch
								{
								}
							}
							// For multi-item documents the total row is added here. Types 1377,
							// 1867, 1870 and 71910 choose between labels 71926 and 1922 as above,
							// and type 71907 always uses 1922 with a 1768-prefixed total.
							if (splitCount >= 2)
							{
								if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1377) || (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1867) || (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1870) || resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(71910))))
								{
									if (debtText != "" && debtText == totalText)
									{
										SalesDetailGrid.Rows.Add(new object[] {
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
											debtText});
									}
									else
									{
										SalesDetailGrid.Rows.Add(new object[] {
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
											debtText});
									}
								}
								else
								{
									SalesDetailGrid.Rows.Add(new object[] {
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
										debtText});
								}
								SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
							}
							else
							{
								// For a single-item document without an extra string, a fully
								// unpaid debt adds one row with label 71957. When the extra string
								// exists, the total row above already carries label 71926.
								if (debtText != "")
								{
									if (debtText == totalText && pendingCode == "")
									{
										SalesDetailGrid.Rows.Add(new object[] {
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
											debtText,
											"",
											"",
											"",
											documentKey,
											resultTable.Rows[rowIndex][11].ToString(),
											resultTable.Rows[rowIndex][3].ToString(),
											"",
											debtText});
										SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
									}
								}
							}
							// A partial payment adds two rows: paid amount (label 71972) and
							// remaining debt (label 71957). For example, total 500000 and paid
							// 200000 show 200000 and 300000. If the formatted debt equals the
							// total, or is blank, neither row is added.
							if (debtText != "")
							{
								if (debtText != totalText)
								{
									SalesDetailGrid.Rows.Add(new object[] {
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
										debtText});
									SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
									SalesDetailGrid.Rows.Add(new object[] {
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
										debtText,
										"",
										"",
										"",
										documentKey,
										resultTable.Rows[rowIndex][11].ToString(),
										resultTable.Rows[rowIndex][3].ToString(),
										"",
										debtText});
									SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
								}
							}
						}
						else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1943) || resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1946))
						{
							// Types 1943 and 1946 treat column 8 as a single name rather than a
							// packed list. An empty name, or an exception while reading it, falls
							// back to pooled string 1949.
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
							SalesDetailGrid.Rows.Add(new object[] {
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
								debtText});
							if (debtText != "")
							{
								if (debtText != totalText)
								{
									SalesDetailGrid.Rows.Add(new object[] {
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
										debtText});
									SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
									SalesDetailGrid.Rows.Add(new object[] {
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
										debtText,
										"",
										"",
										"",
										documentKey,
										resultTable.Rows[rowIndex][11].ToString(),
										resultTable.Rows[rowIndex][3].ToString(),
										"",
										debtText});
									SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
								}
							}
						}
						else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(63473))
						{
							// An adjustment row (type 63473) adds one line with label 71995 and a
							// 1768-prefixed total. It never shows paid or debt rows.
							SalesDetailGrid.Rows.Add(new object[] {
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
								debtText});
						}
						else
						{
							// Every other type, 71904 included, gets a line labelled 72012 with
							// the total. It adds the same paid and debt pair when part of the
							// amount is paid.
							SalesDetailGrid.Rows.Add(new object[] {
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
								debtText});
							if (debtText != "")
							{
								if (debtText != totalText)
								{
									SalesDetailGrid.Rows.Add(new object[] {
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
										debtText});
									SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
									SalesDetailGrid.Rows.Add(new object[] {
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
										debtText,
										"",
										"",
										"",
										documentKey,
										resultTable.Rows[rowIndex][11].ToString(),
										resultTable.Rows[rowIndex][3].ToString(),
										"",
										debtText});
									SalesDetailGrid.Rows[SalesDetailGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					// Any failure while reading results discards all rows and both totals and
					// shows the exception text. The empty grid then also triggers the no-rows
					// message below, so the user sees two dialogs.
					SalesDetailGrid.Rows.Clear();
					totalSales = 0;
					totalDebt = 0;
					ShowMessageDialog(ex.Message, "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
				}
				try
				{
					// CurrentRow is null on an empty grid; the resulting exception is swallowed by
					// the empty catch.
					SalesDetailGrid.ClearSelection();
					SalesDetailGrid.CurrentRow.Selected = false;
				}
				catch
				{
				}
				// Totals are shown only when the grid has rows. Both numbers were accumulated as
				// Int64 and formatted once here.
				if (SalesDetailGrid.RowCount > 0)
				{
					codeTextBox2.Text = FormatAmount(totalSales.ToString());
					nameTextBox.Text = FormatAmount(totalDebt.ToString());
					if (hasAdjustment)
					{
						BuildReport2();
					}
					else
					{
						// paidAmount is reused as the balance, totalSales minus totalDebt. For
						// example, sales 1000000 and debt 300000 show 700000.
						paidAmount = totalSales - totalDebt;
						balanceBox.Text = FormatAmount(paidAmount.ToString());
					}
					itemsAllSelected = true;
				}
				else
				{
					// No rows means the totals boxes get pooled string 1377 and message 72041 is
					// shown. itemsAllSelected keeps whatever value it had before.
					codeTextBox2.Text = Resources.StringPool.ReadString(1377);
					nameTextBox.Text = Resources.StringPool.ReadString(1377);
					balanceBox.Text = Resources.StringPool.ReadString(1377);
					ShowMessageDialog(Resources.StringPool.ReadString(72041), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
				}
				// Sets the form's own Cursor property back to the default. The wait cursor at the
				// start was set through Cursor.Current instead.
				this.Cursor = Cursors.Default;
			}
		}
	}
}
