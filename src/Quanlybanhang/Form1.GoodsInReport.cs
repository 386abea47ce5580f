/*
 * Builds the goods-in report shown in ImportOrdersGrid. It reads the filter, group, sort and
 * date-range controls, joins pooled SQL fragments into one query and runs it through dataAccess.
 * Each returned document becomes a coloured header row followed by item, note and summary rows,
 * and the totals are accumulated along the way. After the loop the totals go into the credit, paid
 * and balance boxes, unless a flagged document type was seen, in which case BuildReport runs in
 * place of the balance calculation. Form fields such as resultTable, rowIndex, entryParts,
 * splitCount and statusText are overwritten on every call.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Media;
using System.Net.NetworkInformation;
using System.Net.Mail;
using Microsoft.Win32;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Management;

namespace Quanlybanhang
{
    public partial class Form1 : Form
    {
		/// <summary>
		/// Doubles each single quote so user text can sit inside a quoted SQL literal, turning it's
		/// into it''s. A null value becomes an empty string, so callers can pass control text
		/// without checking it first.
		/// </summary>
		private static string EscapeSqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		//get list information sales detail
		private void RefreshReport3()
		{
			// Set when any row's type column matches the value read for 63473 or 71904. At the end
			// it decides whether BuildReport replaces the plain balance calculation.
			bool isNegativeOrCurencyDocument = false;
			string filterCondition = "";
			// The comboBox03 index picks the WHERE fragment. Index 0, 1 and 7, and any index above
			// 12, leave filterCondition empty, so only the date and group limits apply.
			if (comboBox03.SelectedIndex == 2) {
				filterCondition = Resources.StringPool.ReadString(70608);
			} else if (comboBox03.SelectedIndex == 3) {
				filterCondition = Resources.StringPool.ReadString(70746);
			} else if (comboBox03.SelectedIndex == 4) {
				filterCondition = Resources.StringPool.ReadString(70809);
			} else if (comboBox03.SelectedIndex == 5) {
				filterCondition = Resources.StringPool.ReadString(71037);
			} else if (comboBox03.SelectedIndex == 6) {
				filterCondition = Resources.StringPool.ReadString(71074);
			} else if (comboBox03.SelectedIndex == 8) {
				// Indexes 8 to 12 place the escaped importFilterTextBox text between a prefix that
				// differs per index and the same closing fragment.
				filterCondition = Resources.StringPool.ReadString(71111) + EscapeSqlText(importFilterTextBox.Text) + Resources.StringPool.ReadString(71158);
			} else if (comboBox03.SelectedIndex == 9) {
				filterCondition = Resources.StringPool.ReadString(71165) + EscapeSqlText(importFilterTextBox.Text) + Resources.StringPool.ReadString(71158);
			} else if (comboBox03.SelectedIndex == 10) {
				filterCondition = Resources.StringPool.ReadString(71216) + EscapeSqlText(importFilterTextBox.Text) + Resources.StringPool.ReadString(71158);
			} else if (comboBox03.SelectedIndex == 11) {
				// Only this index passes the filter text through RemoveVietnameseDiacritics before
				// escaping it.
				filterCondition = Resources.StringPool.ReadString(71257) + EscapeSqlText(RemoveVietnameseDiacritics(importFilterTextBox.Text)) + Resources.StringPool.ReadString(71158);
			} else if (comboBox03.SelectedIndex == 12) {
				filterCondition = Resources.StringPool.ReadString(71308) + EscapeSqlText(importFilterTextBox.Text) + Resources.StringPool.ReadString(71158);
			}
			string myquery = "";
			// Both pickers are snapped to whole days and written back to the controls. A from
			// value of 14:20 becomes 00:00:00 of that day, and the to value becomes 23:59:59, so
			// both end days are fully included.
			printFromPicker.Value = new DateTime(printFromPicker.Value.Year, printFromPicker.Value.Month, printFromPicker.Value.Day, 0, 0, 0);
			printToPicker.Value = new DateTime(printToPicker.Value.Year, printToPicker.Value.Month, printToPicker.Value.Day, 23, 59, 59);
			TimeSpan differenceTime = printToPicker.Value - printFromPicker.Value;
			// Because of the snapping, the span's seconds component is 59 whenever the to day is
			// on or after the from day. It is -1 when the to day is earlier, for example -1 day +
			// 23:59:59 = -1s, so this catches a reversed range.
			if (differenceTime.Seconds < 0) {
				ShowMessageDialog(Resources.StringPool.ReadString(71367), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
				creditTextBox.Text = Resources.StringPool.ReadString(1377);
				amountPaidBox.Text = Resources.StringPool.ReadString(1377);
				balanceTextBox.Text = Resources.StringPool.ReadString(1377);
				// The early exit resets the three total boxes and empties the grid. It returns
				// before the wait cursor is set, so no cursor restore is needed.
				ImportOrdersGrid.Rows.Clear();
				dataAccess.CloseConnection();
				return;
			}
			this.Cursor = Cursors.WaitCursor;
			statusText = "";
			// Index 0 of groupFilterComboBox means no group limit. Any other choice appends the
			// escaped combo text as an extra clause, stored in the shared statusText field.
			if (groupFilterComboBox.SelectedIndex != 0) {
				statusText = Resources.StringPool.ReadString(71434) + EscapeSqlText(groupFilterComboBox.Text) + Resources.StringPool.ReadString(1627);
			}
			// Both queries share the prefix, the two date bounds formatted with the same pooled
			// pattern, and the filter and group clauses. Only the closing fragment differs, chosen
			// by whether sort index 0 is selected.
			if (sortOrderComboBox.SelectedIndex == 0) {
				myquery = Resources.StringPool.ReadString(72076) +
					string.Format(Resources.StringPool.ReadString(2407), printFromPicker.Value) +
					Resources.StringPool.ReadString(71765) +
					string.Format(Resources.StringPool.ReadString(2407), printToPicker.Value) +
					filterCondition + statusText + Resources.StringPool.ReadString(71780);
			} else {
				myquery = Resources.StringPool.ReadString(72076) +
					string.Format(Resources.StringPool.ReadString(2407), printFromPicker.Value) +
					Resources.StringPool.ReadString(71765) +
					string.Format(Resources.StringPool.ReadString(2407), printToPicker.Value) +
					filterCondition + statusText + Resources.StringPool.ReadString(71843);
			}
			ImportOrdersGrid.Rows.Clear();
			// totalbill sums each row's column 1 minus column 5. totalmoney sums column 1 with a
			// sign that depends on type. totalpurchasemoney holds only the current row's column 5,
			// for the summary rows.
			Int64 totalbill = 0;
			Int64 totalmoney = 0;
			Int64 totalpurchasemoney = 0;
			try {
				// Any exception from the query or from the loop jumps to the outer catch. Rows and
				// totals built before the failure remain and are still shown by the code after the
				// try.
				resultTable = dataAccess.ExecuteQuery(myquery);
				for (rowIndex = 0; rowIndex < resultTable.Rows.Count; rowIndex++) {
					remark = resultTable.Rows[rowIndex][6].ToString();
					pendingCode = resultTable.Rows[rowIndex][13].ToString();
					itemCodeText = resultTable.Rows[rowIndex][14].ToString();
					// Column 0 is the document key. It is repeated in a trailing cell of every
					// grid row added for the document, so detail rows can be traced back to their
					// header.
					documentKey = resultTable.Rows[rowIndex][0].ToString();
					string billcode = resultTable.Rows[rowIndex][1].ToString();
					// Column 11 is the document type. The 63473 and 71904 types only raise the
					// flag, the 71907 type subtracts column 1 from totalmoney, and every other
					// type adds it. For example, 500 on a plain row and 200 on a 71907 row give
					// totalmoney 300.
					if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(63473)) {
						isNegativeOrCurencyDocument = true;
					} else if (resultTable.Rows[rowIndex][11].ToString() != Resources.StringPool.ReadString(71904)) {
						if (resultTable.Rows[rowIndex][11].ToString() != Resources.StringPool.ReadString(71907)) {
							totalmoney = totalmoney + Convert.ToInt64(resultTable.Rows[rowIndex][1].ToString());
						} else {
							totalmoney = totalmoney - Convert.ToInt64(resultTable.Rows[rowIndex][1].ToString());
						}
					} else {
						isNegativeOrCurencyDocument = true;
					}
					totalpurchasemoney = 0;
					totalpurchasemoney = Convert.ToInt64(resultTable.Rows[rowIndex][5].ToString());
					// The gap is column 1 minus column 5. With 1000 and 600 it is 400, which is
					// added to totalbill. Round-tripping through a string leaves the value
					// unchanged.
					Int64 gapmoney = Convert.ToInt64(resultTable.Rows[rowIndex][1].ToString()) - Convert.ToInt64(resultTable.Rows[rowIndex][5].ToString());
					string tempgapmoney = gapmoney.ToString();
					totalbill += Convert.ToInt64(tempgapmoney);
					// format money
					try {
						// If formatting fails, the raw digit string stays, and the comparisons
						// between billcode and tempgapmoney below still work on it.
						billcode = FormatAmount(billcode);
					} catch { }
					try {
						tempgapmoney = FormatAmount(tempgapmoney);
					} catch { }
					// A formatted gap equal to the pooled 1377 text is blanked. An empty
					// tempgapmoney tells every later check that there is no separate gap to show.
					if (tempgapmoney == Resources.StringPool.ReadString(1377)) {
						tempgapmoney = "";
					}
					// Column 7 is parsed as a date and re-rendered with a pooled pattern for the
					// header's date cell.
					dateText = string.Format(Resources.StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[rowIndex][7].ToString()));
					// Header row per type: the branches build identical rows, except the 71907
					// branch, which also fills cell 6 with pooled text 8063. The combined cell
					// shows the bill and the gap joined by a pooled separator.
					if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1377)) {
						ImportOrdersGrid.Rows.Add((rowIndex + 1).ToString(), Resources.ImageResources.Checked_Checkbox_256, dateText, resultTable.Rows[rowIndex][3].ToString(), documentKey, itemCodeText, "", "", "", "", "", "", billcode + Resources.StringPool.ReadString(2580) + tempgapmoney, Resources.StringPool.ReadString(2031), documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), resultTable.Rows[rowIndex][10].ToString(), tempgapmoney);
					} else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1867)) {
						ImportOrdersGrid.Rows.Add((rowIndex + 1).ToString(), Resources.ImageResources.Checked_Checkbox_256, dateText, resultTable.Rows[rowIndex][3].ToString(), documentKey, itemCodeText, "", "", "", "", "", "", billcode + Resources.StringPool.ReadString(2580) + tempgapmoney, Resources.StringPool.ReadString(2031), documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), resultTable.Rows[rowIndex][10].ToString(), tempgapmoney);
					} else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1870)) {
						ImportOrdersGrid.Rows.Add((rowIndex + 1).ToString(), Resources.ImageResources.Checked_Checkbox_256, dateText, resultTable.Rows[rowIndex][3].ToString(), documentKey, itemCodeText, "", "", "", "", "", "", billcode + Resources.StringPool.ReadString(2580) + tempgapmoney, Resources.StringPool.ReadString(2031), documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), resultTable.Rows[rowIndex][10].ToString(), tempgapmoney);
					} else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1943) || resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1946)) {
						ImportOrdersGrid.Rows.Add((rowIndex + 1).ToString(), Resources.ImageResources.Checked_Checkbox_256, dateText, resultTable.Rows[rowIndex][3].ToString(), documentKey, itemCodeText, "", "", "", "", "", "", billcode + Resources.StringPool.ReadString(2580) + tempgapmoney, Resources.StringPool.ReadString(2031), documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), resultTable.Rows[rowIndex][10].ToString(), tempgapmoney);
					} else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(63473)) {
						ImportOrdersGrid.Rows.Add((rowIndex + 1).ToString(), Resources.ImageResources.Checked_Checkbox_256, dateText, resultTable.Rows[rowIndex][3].ToString(), documentKey, itemCodeText, "", "", "", "", "", "", billcode + Resources.StringPool.ReadString(2580) + tempgapmoney, Resources.StringPool.ReadString(2031), documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), resultTable.Rows[rowIndex][10].ToString(), tempgapmoney);
					} else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(71904)) {
						ImportOrdersGrid.Rows.Add((rowIndex + 1).ToString(), Resources.ImageResources.Checked_Checkbox_256, dateText, resultTable.Rows[rowIndex][3].ToString(), documentKey, itemCodeText, "", "", "", "", "", "", billcode + Resources.StringPool.ReadString(2580) + tempgapmoney, Resources.StringPool.ReadString(2031), documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), resultTable.Rows[rowIndex][10].ToString(), tempgapmoney);
					} else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(71907)) {
						ImportOrdersGrid.Rows.Add((rowIndex + 1).ToString(), Resources.ImageResources.Checked_Checkbox_256, dateText, resultTable.Rows[rowIndex][3].ToString(), documentKey, itemCodeText, Resources.StringPool.ReadString(8063), "", "", "", "", "", billcode + Resources.StringPool.ReadString(2580) + tempgapmoney, Resources.StringPool.ReadString(2031), documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), resultTable.Rows[rowIndex][10].ToString(), tempgapmoney);
					}
					// Whatever row is last in the grid at this point gets the white-on-blue header
					// styling.
					ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.White;
					ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.BackColor = Color.DeepSkyBlue;
					// These four types carry item lines packed into column 8. Each line becomes
					// its own grid row, followed by note and summary rows.
					if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1377) ||
						resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1867) ||
						resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1870) ||
						resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(71907)) {
						// Column 8 is split on a pooled separator into groups of seven fields, of
						// which fields 0 to 5 are read. Fourteen parts give two items and
						// splitCount 2. A trailing group shorter than six fields throws, and the
						// outer catch stops the whole loop.
						entryParts = resultTable.Rows[rowIndex][8].ToString().Split(new string[] { Resources.StringPool.ReadString(1856) }, StringSplitOptions.None);
						splitCount = 0;
						for (int j = 0; j < entryParts.Length; j += 7) {
							existingAmountText = entryParts[j].ToString();
							if (existingAmountText == Resources.StringPool.ReadString(1377)) {
								existingAmountText = "";
							}
							itemName = entryParts[j + 1].ToString();
							itemUnit = entryParts[j + 2].ToString();
							// Price, quantity and discount have the pooled 1765 text removed
							// before they are parsed or formatted.
							currentValue = entryParts[j + 3].ToString().Replace(Resources.StringPool.ReadString(1765), "");
							amountText = entryParts[j + 4].ToString().Replace(Resources.StringPool.ReadString(1765), "");
							string tempsaleoff = entryParts[j + 5].ToString().Replace(Resources.StringPool.ReadString(1765), "");
							double temptotal = 0;
							try {
								// The line total is price times quantity, so 12.5 × 4 gives 50.
								// Any parse failure, including a non-integer quantity, makes the
								// total 0 rather than aborting the row.
								temptotal = Convert.ToDouble(currentValue) * Convert.ToInt64(amountText);
							} catch {
								temptotal = 0d;
							}
							try {
								currentValue = FormatCurrencyText(currentValue);
							} catch { }
							try {
								amountText = FormatAmount(amountText);
							} catch { }
							string templinetotal = "";
							try {
								templinetotal = FormatAmount(temptotal.ToString());
							} catch { }
							// On the 71907 type, the price and line-total cells are prefixed with
							// pooled text 1768. The other types show them bare.
							if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(71907)) {
								ImportOrdersGrid.Rows.Add("", null, "", "", "", "",
									itemName, itemUnit, Resources.StringPool.ReadString(1768) + currentValue,
									amountText, Resources.StringPool.ReadString(1768) + templinetotal,
									existingAmountText, "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(),
									resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
							} else {
								ImportOrdersGrid.Rows.Add("", null, "", "", "", "", itemName,
									itemUnit, currentValue, amountText, templinetotal, existingAmountText, "", "",
									documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(),
									"", tempgapmoney);
							}
							// splitCount records how many item groups were rendered. A value of
							// two or more switches the note and summary layout below.
							splitCount++;
						}
						//Add info
						if (pendingCode != "") {
							try {
								// pendingCode is split on '#'. Part 0 picks the label, 1896 when
								// it equals the pooled 1377 text and 71913 otherwise, and parts 1,
								// 2 and 3 supply the texts. Too few parts throw inside this try,
								// which is swallowed, so any rows already added stay.
								splitParts = pendingCode.Split('#');
								// With two or more items, the part-3 row comes first and then the
								// labelled part-1/part-2 row. The bill row for this case is added
								// further down.
								if (splitCount >= 2) {
									if (splitParts[0].ToString() == Resources.StringPool.ReadString(1377)) {
										ImportOrdersGrid.Rows.Add("", null, "", "", "", "", "", "", "", Resources.StringPool.ReadString(1873), splitParts[3].ToString(), "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
										ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
										ImportOrdersGrid.Rows.Add("", null, "", "", "", "", "", "", "", Resources.StringPool.ReadString(1896) + splitParts[1].ToString() + Resources.StringPool.ReadString(1915), splitParts[2].ToString(), "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
										ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;

									} else {
										ImportOrdersGrid.Rows.Add("", null, "", "", "", "", "", "", "", Resources.StringPool.ReadString(1873), splitParts[3].ToString(), "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
										ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
										ImportOrdersGrid.Rows.Add("", null, "", "", "", "", "", "", "", Resources.StringPool.ReadString(71913) + splitParts[1].ToString() + Resources.StringPool.ReadString(1915), splitParts[2].ToString(), "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
										ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
									}
								} else {
									if (splitParts[0].ToString() == Resources.StringPool.ReadString(1377)) {
										ImportOrdersGrid.Rows.Add("", null, "", "", "", "", "", "", "", Resources.StringPool.ReadString(1896) + splitParts[1].ToString() + Resources.StringPool.ReadString(1915), splitParts[2].ToString(), "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
										ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
									} else {
										ImportOrdersGrid.Rows.Add("", null, "", "", "", "", "", "", "", Resources.StringPool.ReadString(71913) + splitParts[1].ToString() + Resources.StringPool.ReadString(1915), splitParts[2].ToString(), "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
										ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
									}
									// With fewer than two items, the bill row is added here, right
									// after the note. Label 71926 is used when the gap equals the
									// bill, and 1922 otherwise.
									if (tempgapmoney != "" && tempgapmoney == billcode) {
										ImportOrdersGrid.Rows.Add("", null, "", "", "", "", "", "", "", Resources.StringPool.ReadString(71926), billcode, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
									} else {
										ImportOrdersGrid.Rows.Add("", null, "", "", "", "", "", "", "", Resources.StringPool.ReadString(1922), billcode, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
									}
									ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
								}
							} catch { }
						}
						// Multi-item documents end with a bill row. Types matching none of these
						// four values take the else branch, which always uses label 1922 and
						// prefixes the bill with 1768.
						if (splitCount >= 2) {
							if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1377) ||
								resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1867) ||
								resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1870) ||
								resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(71910)) {
								if (tempgapmoney != "" && tempgapmoney == billcode) {
									ImportOrdersGrid.Rows.Add("", null, "", "", "", "", "", "", "", Resources.StringPool.ReadString(71926), billcode, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
								} else {
									ImportOrdersGrid.Rows.Add("", null, "", "", "", "", "", "", "", Resources.StringPool.ReadString(1922), billcode, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
								}
							} else {
								ImportOrdersGrid.Rows.Add("", null, "", "", "", "", "", "", "", Resources.StringPool.ReadString(1922), Resources.StringPool.ReadString(1768) + billcode, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
							}
							ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
						} else {
							// For a single-item document with no pendingCode, a gap-only row
							// appears when the gap equals the bill. For example, column 1 is 700
							// and column 5 is 0.
							if (tempgapmoney != "") {
								if (tempgapmoney == billcode) {
									if (pendingCode == "") {
										ImportOrdersGrid.Rows.Add("", null, "", "", "", "", "", "", "", Resources.StringPool.ReadString(71957), tempgapmoney, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
										ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
									}
								}
							}
						}
						// When the gap differs from the bill, two rows follow: column 5 under
						// label 71972 and then the gap under 71957. A bill of 1000 with 600 in
						// column 5 shows 600 and then 400.
						if (tempgapmoney != "" && tempgapmoney != billcode) {
							ImportOrdersGrid.Rows.Add("", null, "", "", "", "", "", "", "", Resources.StringPool.ReadString(71972), FormatAmount(totalpurchasemoney.ToString()), "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
							ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
							ImportOrdersGrid.Rows.Add("", null, "", "", "", "", "", "", "", Resources.StringPool.ReadString(71957), tempgapmoney, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
							ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
						}
					} else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1943) || resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(1946)) {
						try {
							// For these two types, column 8 is shown as one descriptive line. An
							// empty value, or a failure reading it, falls back to pooled text
							// 1949.
							itemName = resultTable.Rows[rowIndex][8].ToString();
							if (itemName == "") {
								itemName = Resources.StringPool.ReadString(1949);
							}
						} catch {
							itemName = Resources.StringPool.ReadString(1949);
						}
						ImportOrdersGrid.Rows.Add("",
								null, "", "", "",
								"", itemName, "", "", "",
								billcode, "", "", "",
								documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
						if (tempgapmoney != "" && tempgapmoney != billcode) {
							ImportOrdersGrid.Rows.Add("", null, "", "", "", "", "", "", "", Resources.StringPool.ReadString(71972), FormatAmount(totalpurchasemoney.ToString()), "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
							ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
							ImportOrdersGrid.Rows.Add("", null, "", "", "", "", "", "", "", Resources.StringPool.ReadString(71957), tempgapmoney, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
							ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
						}
					} else if (resultTable.Rows[rowIndex][11].ToString() == Resources.StringPool.ReadString(63473)) {
						// The 63473 type gets a single row with a fixed label and a 1768-prefixed
						// bill, and no gap rows.
						ImportOrdersGrid.Rows.Add("", null, "", "", "", "", Resources.StringPool.ReadString(71995), "", "", "", Resources.StringPool.ReadString(1768) + billcode, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
					} else {
						// Any other type gets a generic labelled bill row, plus the same two gap
						// rows when the gap differs from the bill.
						ImportOrdersGrid.Rows.Add("", null, "", "", "", "", Resources.StringPool.ReadString(72012), "", "", "", billcode, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
						if (tempgapmoney != "" && tempgapmoney != billcode) {
							ImportOrdersGrid.Rows.Add("", null, "", "", "", "", "", "", "", Resources.StringPool.ReadString(71972), FormatAmount(totalpurchasemoney.ToString()), "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
							ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
							ImportOrdersGrid.Rows.Add("", null, "", "", "", "", "", "", "", Resources.StringPool.ReadString(71957), tempgapmoney, "", "", "", documentKey, resultTable.Rows[rowIndex][11].ToString(), resultTable.Rows[rowIndex][3].ToString(), "", tempgapmoney);
							ImportOrdersGrid.Rows[ImportOrdersGrid.RowCount - 1].DefaultCellStyle.ForeColor = Color.Teal;
						}
					}
				}
			} catch (Exception ex) {
				ShowMessageDialog(ex.Message, "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
			}
			try {
				ImportOrdersGrid.ClearSelection();
				// CurrentRow is null when the grid has no current row. The resulting exception is
				// swallowed, so clearing the selection never stops the refresh.
				ImportOrdersGrid.CurrentRow.Selected = false;
			} catch { }
			// The totals are shown only when the grid is not empty. With totalmoney 1000 and
			// totalbill 400, the balance shows 600.
			if (ImportOrdersGrid.RowCount > 0) {
				creditTextBox.Text = FormatAmount(totalmoney.ToString());
				amountPaidBox.Text = FormatAmount(totalbill.ToString());
				if (isNegativeOrCurencyDocument) {
					// When the flag is set, the balance box is not written here, and BuildReport
					// runs in its place.
					BuildReport();
				} else {
					Int64 gapmoney = totalmoney - totalbill;
					balanceTextBox.Text = FormatAmount(gapmoney.ToString());
				}
				// itemsAllSelected is set to true whenever the grid has rows after a refresh.
				itemsAllSelected = true;
			} else {
				// With no rows, all three boxes get the pooled 1377 text, the same reset used on
				// the reversed-range exit, and a pooled message is shown.
				creditTextBox.Text = Resources.StringPool.ReadString(1377);
				amountPaidBox.Text = Resources.StringPool.ReadString(1377);
				balanceTextBox.Text = Resources.StringPool.ReadString(1377);
				ShowMessageDialog(Resources.StringPool.ReadString(72041), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
			}
			// This runs after both success and a caught exception, because the catch sits inside
			// the method rather than around the cursor change.
			this.Cursor = Cursors.Default;
		}
	}
}
