/*
 * Handles the context-menu actions for goods-in slips listed in two grids: opening note and
 * payment dialogs, printing, and an edit action that changes stored data. Each dialog handler
 * builds a modal form from a cell of the grid's current row. It reloads data only if the shared
 * static Form1.bool_refresh flag is set when the form closes, then clears that flag. The edit
 * handler reads the slip's stored record and then, depending on the slip's action type, runs one
 * SQL update per item or rewrites a related record. It then writes a log row, runs a final update
 * keyed by the slip identifier and reloads. Its database work runs between
 * dataAccess.OpenConnection and CloseConnection, and intermediate values pass between steps
 * through instance fields.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Security.Principal;
using System.Runtime;
using System.Security.Cryptography;
using System.Security;
using System.Data.OleDb;
using Resources;

namespace Quanlybanhang
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Opens the note dialog for the import grid's current row, passing cell 14 and mode 1.
		/// Afterwards it picks which report to refresh by comparing Form1.str_quanlybanhang with
		/// pooled strings.
		/// </summary>
		private void OnImportNoteClick(object sender, EventArgs e)
		{
			GhiChu ghiChu = new GhiChu(this.ImportOrdersGrid.CurrentRow.Cells[14].Value.ToString(), 1);
			ghiChu.ShowDialog();
			// The dialog is modal, so the flag is read only after it closes; the dialog is what
			// may set it.
			if (Form1.bool_refresh)
			{
				bool flag = Form1.str_quanlybanhang == StringPool.ReadString(1377);
				if (flag)
				{
					this.RefreshReport3();
				}
				else
				{
					bool flag2 = Form1.str_quanlybanhang == StringPool.ReadString(1867) || Form1.str_quanlybanhang == StringPool.ReadString(1870);
					if (flag2)
					{
						this.RefreshReport();
					}
				}
			}
			// Reset on every path so the next dialog starts from false.
			Form1.bool_refresh = false;
		}

		private void OnImportEditClick(object sender, EventArgs e)
		{
			// Without this permission only a 450x147 message is shown and nothing is touched.
			bool flag = !Form1.bool_ManHinh_NhapHang_XoaDonHang;
			if (flag)
			{
				this.ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
			}
			else
			{
				// Stays false until the first item update succeeds; only a failure of that first
				// update aborts the action.
				this.deletePrompted = false;
				this.dataAccess.OpenConnection();
				// Cell 14 is the slip identifier used as logPrefix; cell 15 is the action type
				// that selects the branch below.
				this.logPrefix = this.ImportOrdersGrid.CurrentRow.Cells[14].Value.ToString();
				this.actionType = this.ImportOrdersGrid.CurrentRow.Cells[15].Value.ToString();
				this.itemsSummary = "";
				// The first query's row supplies columns 0 to 5; columns 3 and 4 go through
				// FormatAmount.
				this.resultTable = this.dataAccess.QueryTable(StringPool.ReadString(78095) + this.logPrefix + StringPool.ReadString(1627));
				this.dateText = string.Format(StringPool.ReadString(1724), Convert.ToDateTime(this.resultTable.Rows[0][1].ToString()));
				this.orderKey = this.resultTable.Rows[0][0].ToString();
				this.customerInfo = this.resultTable.Rows[0][2].ToString();
				this.customerName = this.FormatAmount(this.resultTable.Rows[0][3].ToString());
				this.contactName = this.FormatAmount(this.resultTable.Rows[0][4].ToString());
				this.noteText = this.resultTable.Rows[0][5].ToString();
				// The second query, keyed by orderKey, yields documentNo for the dialog and the
				// log.
				this.resultTable = this.dataAccess.QueryTable(StringPool.ReadString(78349) + this.orderKey);
				this.documentNo = this.resultTable.Rows[0][0].ToString();
				// All fields are joined with one pooled separator. Occurrences of another pooled
				// string in the note are replaced by that separator, so the body is delimited the
				// same way throughout.
				this.receiptBody = this.logPrefix + StringPool.ReadString(5562) + this.documentNo + StringPool.ReadString(5562) + this.dateText + StringPool.ReadString(5562) + this.actionType + StringPool.ReadString(5562) + this.customerName + StringPool.ReadString(5562) + this.contactName + StringPool.ReadString(5562) + this.noteText.Replace(StringPool.ReadString(2580), StringPool.ReadString(5562));
				// Everything below runs only when this confirmation dialog returns true.
				bool flag2 = this.ShowMessageDialog(StringPool.ReadString(74755), StringPool.ReadString(73257), StringPool.ReadString(74828) + this.dateText, StringPool.ReadString(74853) + this.documentNo, StringPool.ReadString(74876) + this.logPrefix, StringPool.ReadString(67896), StringPool.ReadString(67901), 500, 200, true);
				if (flag2)
				{
					// Four action types take the per-item path. One other type takes the
					// record-rewrite path, and any other type goes straight to logging.
					bool flag3 = this.actionType == StringPool.ReadString(1377) || this.actionType == StringPool.ReadString(1867) || this.actionType == StringPool.ReadString(1870) || this.actionType == StringPool.ReadString(71907);
					if (flag3)
					{
						try
						{
							this.itemTable = new DataTable();
							this.itemTable.Columns.Add(StringPool.ReadString(10244));
							this.itemTable.Columns.Add(StringPool.ReadString(64099));
							this.itemTable.Columns.Add(StringPool.ReadString(1472));
							// customerInfo holds records of 7 fields each: 0 is an existing
							// amount, 1 the name, 2 the unit, 3 a value. Example:
							// "2","Pen","box","5",… gives the row Pen, 7, box. A part count that
							// is not a multiple of 7 indexes past the end and lands in the outer
							// catch.
							this.entryParts = this.customerInfo.Split(new string[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
							for (int i = 0; i < this.entryParts.Length; i += 7)
							{
								this.itemName = this.entryParts[i + 1].ToString();
								this.itemUnit = this.entryParts[i + 2].ToString();
								this.currentValue = this.entryParts[i + 3].ToString().Replace(StringPool.ReadString(1765), "");
								this.runningTotal = 0.0;
								this.existingAmountText = this.entryParts[i].ToString().Replace(StringPool.ReadString(1765), "");
								// A non-numeric value throws into the outer catch. A non-numeric
								// existing amount is ignored, leaving the total equal to the value
								// alone.
								this.runningTotal = Convert.ToDouble(this.currentValue);
								try
								{
									this.runningTotal += Convert.ToDouble(this.existingAmountText);
								}
								catch
								{
								}
								DataRowCollection rows = this.itemTable.Rows;
								object[] array = new object[3];
								array[0] = this.itemName;
								array[1] = this.runningTotal.ToString();
								array[2] = this.itemUnit;
								rows.Add(array);
							}
							this.rowIndex = 0;
							while (this.rowIndex < this.itemTable.Rows.Count)
							{
								this.enteredValue = Convert.ToDouble(this.itemTable.Rows[this.rowIndex][1].ToString().Replace(StringPool.ReadString(1765), ""));
								// This one action type uses a different SQL prefix. Both forms
								// embed the quantity and the item name with single quotes doubled.
								bool flag4 = this.actionType == StringPool.ReadString(71907);
								if (flag4)
								{
									this.sqlQuery = StringPool.ReadString(73819) + this.enteredValue.ToString() + StringPool.ReadString(73780) + this.itemTable.Rows[this.rowIndex][0].ToString().Replace("'", "''") + StringPool.ReadString(1627);
								}
								else
								{
									this.sqlQuery = StringPool.ReadString(73689) + this.enteredValue.ToString() + StringPool.ReadString(73780) + this.itemTable.Rows[this.rowIndex][0].ToString().Replace("'", "''") + StringPool.ReadString(1627);
								}
								// Only the first update's result is checked. If it fails, the
								// connection is closed, an error is shown and the method returns
								// before logging. Later update results are ignored.
								bool flag5 = !this.deletePrompted;
								if (flag5)
								{
									bool flag6 = !this.dataAccess.ExecuteUpdateRepairOnly(this.sqlQuery);
									if (flag6)
									{
										this.dataAccess.CloseConnection();
										this.ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
										return;
									}
									this.deletePrompted = true;
								}
								else
								{
									this.dataAccess.ExecuteUpdateRepairOnly(this.sqlQuery);
								}
								this.rowIndex++;
							}
						}
						catch
						{
							this.dataAccess.CloseConnection();
							this.ShowMessageDialog(StringPool.ReadString(2949), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
							return;
						}
					}
					else
					{
						bool flag8 = this.actionType == StringPool.ReadString(63473);
						if (flag8)
						{
							try
							{
								// Reads the number to store back. The related record is found by
								// customerInfo, held as documentKey.
								this.sqlQuery = StringPool.ReadString(78460) + this.logPrefix + StringPool.ReadString(1627);
								this.resultTable = this.dataAccess.QueryTable(this.sqlQuery);
								this.documentKey = this.customerInfo;
								this.orderNumber = Convert.ToInt64(this.resultTable.Rows[0][0].ToString());
								this.sqlQuery = StringPool.ReadString(78590) + this.documentKey + StringPool.ReadString(1627);
								this.resultTable = this.dataAccess.QueryTable(this.sqlQuery);
								this.statusText = this.resultTable.Rows[0][0].ToString();
								this.splitParts = this.statusText.Split(new string[] { StringPool.ReadString(1856) }, StringSplitOptions.None);
								this.statusText = "";
								// Rebuilds the stored list from 5-field records and drops those
								// whose fifth field equals logPrefix. An incomplete tail, such as
								// the empty element after a trailing separator, throws
								// IndexOutOfRange and is skipped by the inner catch.
								for (int i = 0; i < this.splitParts.Length; i += 5)
								{
									try
									{
										bool flag9 = this.splitParts[i + 4].ToString() != this.logPrefix;
										if (flag9)
										{
											this.statusText = this.statusText + this.splitParts[i].ToString() + StringPool.ReadString(1856) + this.splitParts[i + 1].ToString() + StringPool.ReadString(1856) + this.splitParts[i + 2].ToString() + StringPool.ReadString(1856) + this.splitParts[i + 3].ToString() + StringPool.ReadString(1856) + this.splitParts[i + 4].ToString() + StringPool.ReadString(1856);
										}
									}
									catch
									{
									}
								}
								// Writes the number and the rebuilt list back. Any failure in this
								// branch is swallowed and flow continues to logging.
								this.sqlQuery = StringPool.ReadString(78730) + this.orderNumber.ToString() + StringPool.ReadString(74344) + this.statusText.Replace("'", "''") + StringPool.ReadString(74383) + this.documentKey + StringPool.ReadString(1627);
								this.dataAccess.ExecuteUpdateRepairOnly(this.sqlQuery);
							}
							catch
							{
							}
						}
					}
					// The entry combines the slip identifier, the current user and the current
					// time formatted by a pooled pattern.
					this.logEntry = this.logPrefix + Form1.static_str_user + string.Format(StringPool.ReadString(5569), DateTime.Now);
					// documentNo and itemsSummary are stored lowercased with diacritics removed.
					// itemsSummary is still the empty string set above, because nothing in this
					// method assigns it.
					this.dataAccess.ExecuteUpdateRepairOnly(StringPool.ReadString(78847) + this.logEntry.Replace("'", "''") + StringPool.ReadString(2858) + Form1.static_str_user.Replace("'", "''") + StringPool.ReadString(2858) + this.orderKey.Replace("'", "''") + StringPool.ReadString(2858) + this.receiptBody.Replace("'", "''") + StringPool.ReadString(2858) + string.Format(StringPool.ReadString(2865), DateTime.Now) + StringPool.ReadString(2858) + this.customerInfo.Replace("'", "''") + StringPool.ReadString(74503) + this.RemoveVietnameseDiacritics(this.documentNo).ToLower().Replace("'", "''") + StringPool.ReadString(2858) + this.RemoveVietnameseDiacritics(this.itemsSummary).ToLower().Replace("'", "''") + StringPool.ReadString(6195));
					this.sqlQuery = StringPool.ReadString(78940) + this.logPrefix + StringPool.ReadString(1627);
					this.dataAccess.ExecuteUpdateRepairOnly(this.sqlQuery);
					// Data is reloaded while the connection is still open.
					this.LoadSalesData();
					this.dataAccess.CloseConnection();
					bool flag13 = Form1.str_quanlybanhang == StringPool.ReadString(1377);
					if (flag13)
					{
						this.RefreshReport3();
					}
					else
					{
						bool flag14 = Form1.str_quanlybanhang == StringPool.ReadString(1867) || Form1.str_quanlybanhang == StringPool.ReadString(1870);
						if (flag14)
						{
							this.RefreshReport();
						}
					}
				}
				// Also runs when the confirmation is declined; on the confirmed path the
				// connection is closed a second time.
				this.dataAccess.CloseConnection();
			}
		}

		/// <summary>
		/// Opens the payment dialog for the detail grid's current row after two guards: the
		/// permission flag, and cell 17 being neither empty nor equal to a pooled value. Any
		/// exception inside the try, such as a null cell value, shows a 200x147 message instead.
		/// </summary>
		private void OnPaymentClick(object sender, EventArgs e)
		{
			bool flag = !Form1.bool_ManHinh_NhapHang_CapNhatCongNo;
			if (flag)
			{
				this.ShowMessageDialog(StringPool.ReadString(67613), "", "", "", "", "", StringPool.ReadString(2203), 450, 147, false);
			}
			else
			{
				try
				{
					bool flag2 = this.ImportDetailGrid.CurrentRow.Cells[17].Value.ToString() == "" || this.ImportDetailGrid.CurrentRow.Cells[17].Value.ToString() == StringPool.ReadString(1377);
					if (flag2)
					{
						this.ShowMessageDialog(StringPool.ReadString(70416), "", "", "", "", "", StringPool.ReadString(2203), 400, 147, false);
					}
					else
					{
						ThanhToan thanhToan = new ThanhToan(this.ImportDetailGrid.CurrentRow.Cells[13].Value.ToString(), this.ImportDetailGrid.CurrentRow.Cells[14].Value.ToString(), true);
						thanhToan.ShowDialog();
						bool flag3 = Form1.bool_refresh;
						if (flag3)
						{
							this.LoadReportData();
						}
						Form1.bool_refresh = false;
					}
				}
				catch
				{
					this.ShowMessageDialog(StringPool.ReadString(70380), "", "", "", "", "", StringPool.ReadString(2203), 200, 147, false);
				}
			}
		}

		/// <summary>
		/// Opens the print form for cell 13 of the detail grid's current row; no refresh follows.
		/// </summary>
		private void OnPrintClick(object sender, EventArgs e)
		{
			Print print = new Print(this.ImportDetailGrid.CurrentRow.Cells[13].Value.ToString(), true);
			print.ShowDialog();
		}

		/// <summary>
		/// Works like the import-grid note handler but uses cell 13 of the detail grid and reloads
		/// through LoadReportData.
		/// </summary>
		private void OnPaymentNoteClick(object sender, EventArgs e)
		{
			GhiChu ghiChu = new GhiChu(this.ImportDetailGrid.CurrentRow.Cells[13].Value.ToString(), 1);
			ghiChu.ShowDialog();
			bool flag = Form1.bool_refresh;
			if (flag)
			{
				this.LoadReportData();
			}
			Form1.bool_refresh = false;
		}
	}
}
