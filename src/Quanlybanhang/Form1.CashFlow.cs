/*
 * Handles the cash income and expense screen of the main form: tab-label switching gated by user
 * permissions, live formatting of amount text boxes, and a filtered transaction list with running
 * totals. LoadTransactions builds a query from the type combo, keyword and date pickers, fills
 * FourthCheckGrid and splits amounts into the orderNumber and paymentTotal totals. The add and
 * edit handlers open a ThuChi dialog modally, reload the list only when bool_refresh is set
 * afterwards, then clear that flag. The keyword and search boxes share a show-hint-when-empty and
 * hide-on-focus pattern.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Windows.Forms;

namespace Quanlybanhang
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Reformats the box in place while the user types. Text holding the pooled marker goes
		/// through double.Parse, unless it ends in '.'. Other text first loses leading zeros down
		/// to one character ("007" becomes "7", "000" becomes "0"), then is reformatted through
		/// decimal.Parse once longer than three characters. Empty text makes the [0] index throw,
		/// and unparsable text makes the parse throw; the empty catch swallows both and leaves the
		/// text as typed.
		/// </summary>
		private void FormatAmountTextBox(TextBox tbText)
		{
			if (tbText.Text.Contains(Resources.StringPool.ReadString(1374)))
			{
				if (tbText.Text[tbText.Text.Length - 1] != '.')
				{
					tbText.Text = string.Format(Resources.StringPool.ReadString(1380), double.Parse(tbText.Text));
				}
			}
			else
			{
				try
				{
					while (tbText.Text[0] == '0' && tbText.Text.Length > 1)
					{
						tbText.Text = tbText.Text.Remove(0, 1);
					}

					if (tbText.Text.Length > 3)
					{
						tbText.Text = string.Format(Resources.StringPool.ReadString(1359), decimal.Parse(tbText.Text));
					}
				}
				catch
				{
				}
			}

			// Assigning Text resets the caret, so it is moved back to the end so typing can
			// continue.
			tbText.SelectionStart = tbText.Text.Length;
		}

		private void PaintIncomeTabBorder(object sender, PaintEventArgs e)
		{
			PaintLabelBottomBorder(lblIncomeTab, sender, e);
		}

		/// <summary>
		/// Each Show* handler shows one tab label and hides its partner label.
		/// </summary>
		private void ShowIncomeTab(object sender, System.EventArgs e)
		{
			lblIncomeTab.Show();
			lblExpenseTab.Hide();
		}

		private void PaintExpenseTabBorder(object sender, PaintEventArgs e)
		{
			PaintLabelBorderWithoutBottom(lblExpenseTab, sender, e);
		}

		private void ShowExpenseTab(object sender, MouseEventArgs e)
		{
			lblExpenseTab.Show();
			lblIncomeTab.Hide();
		}

		private void ShowSalesTab(object sender, MouseEventArgs e)
		{
			lblCashTab.Show();
			lblPurchaseTab.Hide();
		}

		/// <summary>
		/// Requires the cash-screen permission and puts the form on tab page 0 in mode 0. Only a
		/// user whose group matches the pooled value also gets the manager label enabled and the
		/// staff label shown.
		/// </summary>
		private void ApplyTabPermissions(object sender, System.EventArgs e)
		{
			if (!bool_ManHinh_ThuChi_ThuChi)
			{
				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
				return;
			}

			currentMode = 0;
			tabMain.SelectedIndex = 0;
			lblCashTab.Enabled = false;
			lblPurchaseTab.Hide();
			if (static_str_user_nhom == Resources.StringPool.ReadString(6514))
			{
				lblManagerTab.Enabled = true;
				lblStaffTab.Show();
			}
		}

		private void ShowPurchaseTab(object sender, System.EventArgs e)
		{
			lblPurchaseTab.Show();
			lblCashTab.Hide();
		}

		private void PaintSalesTabBorder(object sender, PaintEventArgs e)
		{
			ControlPaint.DrawBorder(e.Graphics, lblCashTab.ClientRectangle, Color.WhiteSmoke, ButtonBorderStyle.Solid);
		}

		private void ShowManagerTab(object sender, MouseEventArgs e)
		{
			lblManagerTab.Show();
			lblStaffTab.Hide();
		}

		/// <summary>
		/// Only users in the pooled group may reach tab page 1. Other users get the same denial
		/// dialog used by the permission checks.
		/// </summary>
		private void SwitchToSalesTab(object sender, System.EventArgs e)
		{
			if (static_str_user_nhom != Resources.StringPool.ReadString(6514))
			{
				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
				return;
			}

			currentMode = 0;
			tabMain.SelectedIndex = 1;
			lblCashTab.Enabled = true;
			lblManagerTab.Enabled = false;
			lblPurchaseTab.Show();
			lblStaffTab.Hide();
		}

		private void ShowStaffTab(object sender, System.EventArgs e)
		{
			lblStaffTab.Show();
			lblManagerTab.Hide();
		}

		private void PaintManagerTabBorder(object sender, PaintEventArgs e)
		{
			ControlPaint.DrawBorder(e.Graphics, lblManagerTab.ClientRectangle, Color.WhiteSmoke, ButtonBorderStyle.Solid);
		}

		/// <summary>
		/// When the working date is editable, the user must confirm the date shown in lblWorkDate.
		/// Declining returns early without touching bool_refresh. Confirming passes str_NgayLamViec
		/// to ThuChi.
		/// </summary>
		private void AddCashEntry(object sender, System.EventArgs e)
		{
			if (!bool_ManHinh_ThuChi_ThemThuChi)
			{
				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
				return;
			}

			if (bool_ChinhSuaNgayLamViec)
			{
				if (ShowMessageDialog(Resources.StringPool.ReadString(81348), lblWorkDate.Text, Resources.StringPool.ReadString(81427), "", "", Resources.StringPool.ReadString(81482), Resources.StringPool.ReadString(67901), 450, 200, true))
				{
					var thuChi = new ThuChi("", str_NgayLamViec);
					thuChi.ShowDialog();
				}
				else
				{
					return;
				}
			}
			else
			{
				var thuChi2 = new ThuChi();
				thuChi2.ShowDialog();
			}

			// The reload runs only if bool_refresh is set when the modal dialog closes. It is
			// wrapped in OpenConnection and CloseConnection.
			if (bool_refresh)
			{
				dataAccess.OpenConnection();
				LoadTransactions();
				dataAccess.CloseConnection();
			}

			bool_refresh = false;
		}

		private void FocusKeywordBox(object sender, EventArgs e)
		{
			txtKeyword.Select();
		}

		private void HideKeywordHint2(object sender, EventArgs e)
		{
			lblKeywordHint.Hide();
		}

		private void SearchOnEnter(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				LoadTransactions();
			}
		}

		/// <summary>
		/// Both totals and the grid are cleared first, so each call rebuilds the list from scratch.
		/// </summary>
		private void LoadTransactions()
		{
			orderNumber = 0.0;
			paymentTotal = 0.0;
			FourthCheckGrid.Rows.Clear();
			string cmdText = Resources.StringPool.ReadString(100980);
			// Combo index 0 adds no type filter, while indices 1 and 2 each append their own
			// fragment.
			if (cboTransactionType.SelectedIndex == 1)
			{
				cmdText += Resources.StringPool.ReadString(101003);
			}
			else if (cboTransactionType.SelectedIndex == 2)
			{
				cmdText += Resources.StringPool.ReadString(101034);
			}

			if (txtKeyword.Text != "")
			{
				// The keyword has its diacritics removed and is lower-cased, and single quotes are
				// doubled so it can sit inside a quoted SQL literal.
				cmdText = cmdText + Resources.StringPool.ReadString(101065) + RemoveVietnameseDiacritics(txtKeyword.Text).ToLower().Replace("'", "''") + Resources.StringPool.ReadString(75013);
			}

			// The range is widened to whole days: the start becomes 00:00:00 and the end 23:59:59
			// of the chosen dates.
			dtpFromDate.Value = new DateTime(dtpFromDate.Value.Year, dtpFromDate.Value.Month, dtpFromDate.Value.Day, 0, 0, 0);
			dtpToDate.Value = new DateTime(dtpToDate.Value.Year, dtpToDate.Value.Month, dtpToDate.Value.Day, 23, 59, 59);
			if ((dtpToDate.Value - dtpFromDate.Value).Seconds < 0)
			{
				ShowMessageDialog(Resources.StringPool.ReadString(71367), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
				return;
			}

			cmdText = cmdText + Resources.StringPool.ReadString(101108) + string.Format(Resources.StringPool.ReadString(75100), dtpFromDate.Value) + Resources.StringPool.ReadString(71765) + string.Format(Resources.StringPool.ReadString(75100), dtpToDate.Value);
			try
			{
				resultTable = dataAccess.QueryTable(Resources.StringPool.ReadString(101171) + cmdText + Resources.StringPool.ReadString(71780));
				rowIndex = 0;
				while (rowIndex < resultTable.Rows.Count)
				{
					dateText = string.Format(Resources.StringPool.ReadString(1724), Convert.ToDateTime(resultTable.Rows[rowIndex][3].ToString()));
					// Column 9 decides the sign. A row matching the pooled value adds column 1 to
					// orderNumber. Any other row adds it to paymentTotal, and its amount cell gets
					// the pooled prefix.
					if (resultTable.Rows[rowIndex][9].ToString() == Resources.StringPool.ReadString(1377))
					{
						orderNumber += Convert.ToInt64(resultTable.Rows[rowIndex][1].ToString());
						// Grid cell 4 receives the row's column 0, which EditSelectedEntry later
						// reads to open that entry.
						FourthCheckGrid.Rows.Add((rowIndex + 1).ToString(), false, dateText, resultTable.Rows[rowIndex][5].ToString(), resultTable.Rows[rowIndex][0].ToString(), resultTable.Rows[rowIndex][6].ToString(), resultTable.Rows[rowIndex][7].ToString(), FormatAmount(resultTable.Rows[rowIndex][1].ToString()), resultTable.Rows[rowIndex][8].ToString());
					}
					else
					{
						paymentTotal += Convert.ToInt64(resultTable.Rows[rowIndex][1].ToString());
						FourthCheckGrid.Rows.Add((rowIndex + 1).ToString(), false, dateText, resultTable.Rows[rowIndex][5].ToString(), resultTable.Rows[rowIndex][0].ToString(), resultTable.Rows[rowIndex][6].ToString(), resultTable.Rows[rowIndex][7].ToString(), Resources.StringPool.ReadString(91596) + FormatAmount(resultTable.Rows[rowIndex][1].ToString()), resultTable.Rows[rowIndex][8].ToString());
					}

					rowIndex++;
				}
			}
			catch (Exception ex)
			{
				// A non-integer amount or a query error stops the loop here. Rows already added
				// stay in the grid, and the totals keep what they had summed so far.
				ShowMessageDialog(ex.Message, "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
			}

			try
			{
				FourthCheckGrid.ClearSelection();
				// CurrentRow is null on an empty grid; the resulting exception is swallowed.
				FourthCheckGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}

			if (FourthCheckGrid.RowCount <= 0)
			{
				ShowMessageDialog(Resources.StringPool.ReadString(72041), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
			}

			// Totals are written even when the load failed or returned no rows, so they show
			// whatever was summed.
			reportSubtitleTextBox.Text = FormatCurrencyText(orderNumber.ToString());
			reportTitleTextBox.Text = FormatCurrencyText(paymentTotal.ToString());
		}

		private void ShowKeywordHintIfEmpty(object sender, EventArgs e)
		{
			if (txtKeyword.Text == "")
			{
				lblKeywordHint.Show();
			}
		}

		private void ReloadTransactions(object sender, EventArgs e)
		{
			LoadTransactions();
		}

		/// <summary>
		/// Flips the checkbox in the current cell. A cell whose value is null or not a bool fails
		/// the cast, and the click is silently ignored.
		/// </summary>
		private void ToggleCheckCell3(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				if (!(bool)FourthCheckGrid.CurrentCell.Value)
				{
					FourthCheckGrid.CurrentCell.Value = true;
				}
				else
				{
					FourthCheckGrid.CurrentCell.Value = false;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Needs the edit permission and a current row. Cell 4 identifies the entry, and the empty
		/// second argument means no working date is passed.
		/// </summary>
		private void EditSelectedEntry(object sender, DataGridViewCellEventArgs e)
		{
			if (!bool_ManHinh_ThuChi_SuaThuChi)
			{
				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
				return;
			}

			if (FourthCheckGrid.CurrentRow == null)
			{
				return;
			}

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

		/// <summary>
		/// The two optional date pickers are editable only while the date filter box is checked.
		/// </summary>
		private void ToggleDateFilter(object sender, System.EventArgs e)
		{
			if (chkFilterByDate.Checked)
			{
				dtpOptionalEnd.Enabled = true;
				dtpOptionalStart.Enabled = true;
			}
			else
			{
				dtpOptionalEnd.Enabled = false;
				dtpOptionalStart.Enabled = false;
			}
		}

		private void FocusSearchBox7(object sender, System.EventArgs e)
		{
			searchTextBox5.Select();
		}

		private void HideSearchHint5(object sender, System.EventArgs e)
		{
			lblSearchHint3.Hide();
		}

		/// <summary>
		/// Enter in the second search box and the Search handler both reload the invoice grid.
		/// </summary>
		private void SearchOnEnterKey2(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				LoadInvoiceGrid();
			}
		}

		private void ShowSearchHintIfEmpty2(object sender, System.EventArgs e)
		{
			if (searchTextBox5.Text == "")
			{
				lblSearchHint3.Show();
			}
		}

		private void Search(object sender, System.EventArgs e)
		{
			LoadInvoiceGrid();
		}
	}
}
