/*
 * Holds Form1 event handlers for a date-range report, several filter panels, and sales and import
 * settings. LoadDailyReport2 runs one grouped query over the picked date range. For each row it
 * runs a second query to subtract a value and a third to look up a display text, then fills
 * dataGridView4 and a grand total that PrintReport2 later prints. Most filter handlers share one
 * pattern: they put the combo's text between two string-pool fragments, query, and copy the first
 * cell into a text box. They all reuse the shared sqlQuery, resultTable and dataAccess fields. The
 * toggle handlers flip a flag, update the UI, and save settings through Update_TenPhieuIn or
 * Update_CauHinh.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO.Compression;
using System.Management;
using System.Media;
using System.Net.Mail;
using System.Windows.Forms;
using Resources;
using Microsoft.Office.Interop.Excel;

namespace Quanlybanhang
{
	public partial class Form1 : Form
	{
		private void LoadDailyReport2()
		{
			// The start is moved to 00:00:00 and the end to 23:59:59, so the range covers both
			// whole days and the same date can be picked for start and end.
			dateTimePicker1.Value = new DateTime(dateTimePicker1.Value.Year, dateTimePicker1.Value.Month, dateTimePicker1.Value.Day, 0, 0, 0);
			dateTimePicker2.Value = new DateTime(dateTimePicker2.Value.Year, dateTimePicker2.Value.Month, dateTimePicker2.Value.Day, 23, 59, 59);
			TimeSpan timeSpan = dateTimePicker2.Value - dateTimePicker1.Value;
			// Example: a start of day 5 00:00:00 and an end of day 3 23:59:59 give a span of minus
			// 1 day 00:00:01, so Seconds is -1 and the warning shows. A single day gives 23:59:59,
			// so Seconds is 59.
			if (timeSpan.Seconds < 0)
			{
				ShowMessageDialog(Resources.StringPool.ReadString(71367), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			dataGridView4.Rows.Clear();
			dataAccess.OpenConnection();
			// Both dates are formatted with the same string-pool format so the query gets them in
			// matching form.
			sqlQuery = Resources.StringPool.ReadString(102507) + string.Format(Resources.StringPool.ReadString(2407), dateTimePicker1.Value) + Resources.StringPool.ReadString(71765) + string.Format(Resources.StringPool.ReadString(2407), dateTimePicker2.Value) + Resources.StringPool.ReadString(86397);
			// num holds the value for the current row. num2 is the running grand total shown in
			// label161.
			long num = 0L;
			long num2 = 0L;
			try
			{
				System.Data.DataTable dataTable = dataAccess.ExecuteQuery(sqlQuery);
				for (int i = 0; i < dataTable.Rows.Count; i++)
				{
					// Column 1 gives the starting value and column 0 gives the key. The key is
					// kept in the shared remark field for the two follow-up queries.
					num = Convert.ToInt64(dataTable.Rows[i][1].ToString());
					remark = dataTable.Rows[i][0].ToString();
					try
					{
						// Single quotes in the key are doubled so it can sit inside a quoted SQL
						// literal. The same date bounds as the outer query are used.
						sqlQuery = Resources.StringPool.ReadString(102845) + remark.Replace("'", "''") + Resources.StringPool.ReadString(86640) + string.Format(Resources.StringPool.ReadString(2407), dateTimePicker1.Value) + Resources.StringPool.ReadString(71765) + string.Format(Resources.StringPool.ReadString(2407), dateTimePicker2.Value) + Resources.StringPool.ReadString(86731);
						resultTable = dataAccess.ExecuteQuery(sqlQuery);
						// If this query fails or returns no rows, the exception is swallowed and
						// num keeps its unadjusted value.
						num -= Convert.ToInt64(resultTable.Rows[0][0].ToString());
					}
					catch
					{
					}
					// The total is added before the display lookup, so a row whose lookup fails
					// still counts in label161 but gets no grid row.
					num2 += num;
					try
					{
						sqlQuery = Resources.StringPool.ReadString(2583) + remark.Replace("'", "''") + Resources.StringPool.ReadString(1627);
						resultTable = dataAccess.ExecuteQuery(sqlQuery);
						itemCodeText = resultTable.Rows[0][0].ToString();
						// The sequence number comes from the loop index i, so a row skipped by a
						// failed lookup leaves a gap in the numbering.
						dataGridView4.Rows.Add((i + 1).ToString(), remark, itemCodeText, num);
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
			// This call sits outside the try, so the connection is closed even when the main query
			// throws.
			dataAccess.CloseConnection();
			label161.Text = FormatAmount(num2.ToString());
			try
			{
				dataGridView4.ClearSelection();
				// CurrentRow is null when the grid is empty. The resulting exception is caught
				// here.
				dataGridView4.CurrentRow.Selected = false;
			}
			catch
			{
			}
			if (dataGridView4.RowCount <= 0)
			{
				ShowMessageDialog(Resources.StringPool.ReadString(72041), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
			}
			Cursor = Cursors.Default;
		}

		private void PrintReport2(object sender, EventArgs e)
		{
			// An empty grid shows the same no-data message as LoadDailyReport2 and opens no print
			// dialog.
			if (dataGridView4.RowCount == 0)
			{
				ShowMessageDialog(Resources.StringPool.ReadString(72041), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
			}
			else if (dateTimePicker1.Text == dateTimePicker2.Text)
			{
				new Print(9, dateTimePicker1.Text, dataGridView4, label161.Text, Resources.StringPool.ReadString(1870), true, "", true, "").ShowDialog();
			}
			else
			{
				new Print(9, dateTimePicker1.Text + Resources.StringPool.ReadString(70409) + dateTimePicker2.Text, dataGridView4, label161.Text, Resources.StringPool.ReadString(1870), true, "", true, "").ShowDialog();
			}
		}

		private void SetFirstLabelFromLookup(object sender, EventArgs e)
		{
			// This does the same lookup into the same box as FillPhoneFromCode. If no row comes
			// back, the text box keeps its old value.
			resultTable = dataAccess.ExecuteQuery(Resources.StringPool.ReadString(2583) + cboSummaryFilter.Text.Replace("'", "''") + Resources.StringPool.ReadString(1627));
			if (resultTable.Rows.Count > 0)
			{
				txt_tk_g_tel_filter_from.Text = resultTable.Rows[0][0].ToString();
			}
		}

		private void SetSecondLabelFromLookup(object sender, EventArgs e)
		{
			// This matches FillNameFromCode: the first cell of the first result row goes into
			// cb_tel_filter_to.
			resultTable = dataAccess.ExecuteQuery(Resources.StringPool.ReadString(2583) + cboDetailFilter.Text.Replace("'", "''") + Resources.StringPool.ReadString(1627));
			if (resultTable.Rows.Count > 0)
			{
				cb_tel_filter_to.Text = resultTable.Rows[0][0].ToString();
			}
		}

		private void SetThirdLabelFromLookup(object sender, EventArgs e)
		{
			resultTable = dataAccess.ExecuteQuery(Resources.StringPool.ReadString(2583) + filterComboBox2.Text.Replace("'", "''") + Resources.StringPool.ReadString(1627));
			if (resultTable.Rows.Count > 0)
			{
				txt_tk_g_addr_from.Text = resultTable.Rows[0][0].ToString();
			}
		}

		/// <summary>
		/// Clears the grid, the selection, the looked-up text and the total so the panel starts
		/// empty. SelectedIndex -1 means no item is selected.
		/// </summary>
		private void ResetFirstFilter(object sender, EventArgs e)
		{
			reportGrid2.Rows.Clear();
			filterComboBox2.SelectedIndex = -1;
			txt_tk_g_addr_from.Text = "";
			totalTextBox5.Text = "";
		}

		private void FillFourthLabelFromLookup(object sender, EventArgs e)
		{
			resultTable = dataAccess.ExecuteQuery(Resources.StringPool.ReadString(2583) + productTypeBox.Text.Replace("'", "''") + Resources.StringPool.ReadString(1627));
			if (resultTable.Rows.Count > 0)
			{
				typeAddressTextBox.Text = resultTable.Rows[0][0].ToString();
			}
		}

		private void ResetSecondFilter(object sender, EventArgs e)
		{
			typeResultGrid.Rows.Clear();
			productTypeBox.SelectedIndex = -1;
			typeAddressTextBox.Text = "";
			typeTotalBox.Text = "";
		}

		private void ToggleSalesEmployeeOption(object sender, EventArgs e)
		{
			// Only users whose static_str_user_nhom equals this string-pool value may change the
			// option. Everyone else gets a message and nothing changes.
			if (static_str_user_nhom != Resources.StringPool.ReadString(6514))
			{
				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
				return;
			}
			// Flips the flag and swaps the checkbox image. The staff and cashier boxes are hidden
			// and disabled, or shown and enabled, to match.
			if (bool_NhanVienBanHang)
			{
				pb_NhanVienBanHang.Image = ImageResources.Unchecked_Checkbox_256;
				bool_NhanVienBanHang = false;
				StaffCodeTextBox.Enabled = false;
				StaffCodeTextBox.Hide();
				CashierTextBox.Enabled = false;
				CashierTextBox.Hide();
				// The update is built after the flag changes, and ExecuteUpdateWithCount runs it
				// in both branches.
				dataAccess.ExecuteUpdateWithCount(Update_TenPhieuIn());
			}
			else
			{
				pb_NhanVienBanHang.Image = ImageResources.Checked_Checkbox_256;
				bool_NhanVienBanHang = true;
				StaffCodeTextBox.Enabled = true;
				StaffCodeTextBox.Show();
				CashierTextBox.Enabled = true;
				CashierTextBox.Show();
				dataAccess.ExecuteUpdateWithCount(Update_TenPhieuIn());
			}
		}

		private void ToggleReceiptEmployeeName(object sender, EventArgs e)
		{
			// Uses the same group check as ToggleSalesEmployeeOption. Only the flag and button12's
			// image change before the same save call.
			if (static_str_user_nhom != Resources.StringPool.ReadString(6514))
			{
				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
			}
			else if (bool_TenNhanVienPhieuIn)
			{
				button12.Image = ImageResources.Unchecked_Checkbox_256;
				bool_TenNhanVienPhieuIn = false;
				dataAccess.ExecuteUpdateWithCount(Update_TenPhieuIn());
			}
			else
			{
				button12.Image = ImageResources.Checked_Checkbox_256;
				bool_TenNhanVienPhieuIn = true;
				dataAccess.ExecuteUpdateWithCount(Update_TenPhieuIn());
			}
		}

		private void SaveComboSelections(object sender, EventArgs e)
		{
			// The four combo indexes are copied into settings fields before Update_CauHinh is
			// built. An unselected combo stores -1.
			int_BanHang_BaoCao_CuMoi = cbB_BanHang_tonghop.SelectedIndex;
			int_BanHang_CongNo_CuMoi = comboBox_kieu_cn_KH.SelectedIndex;
			int_NhapHang_BaoCao_CuMoi = cbB_NhapHang_tonghop.SelectedIndex;
			int_NhapHang_CongNo_CuMoi = comboBox_kieu_cn_NCC.SelectedIndex;
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		private void OnCategoryChanged(object sender, EventArgs e)
		{
			// Index 0 clears the text box and skips the database query.
			if (comboBox32.SelectedIndex == 0)
			{
				txt_tel_nguoinhan_banhang.Text = "";
				return;
			}
			resultTable = dataAccess.ExecuteQuery(Resources.StringPool.ReadString(2583) + comboBox32.Text.Replace("'", "''") + Resources.StringPool.ReadString(1627));
			if (resultTable.Rows.Count > 0)
			{
				txt_tel_nguoinhan_banhang.Text = resultTable.Rows[0][0].ToString();
			}
		}

		private void OnGroupChanged(object sender, EventArgs e)
		{
			if (comboBox7.SelectedIndex == 0)
			{
				noteTextBox.Text = "";
				return;
			}
			resultTable = dataAccess.ExecuteQuery(Resources.StringPool.ReadString(2583) + comboBox7.Text.Replace("'", "''") + Resources.StringPool.ReadString(1627));
			if (resultTable.Rows.Count > 0)
			{
				noteTextBox.Text = resultTable.Rows[0][0].ToString();
			}
		}

		private void HandleTabPreviewKey(object sender, PreviewKeyDownEventArgs e)
		{
			// Marking Tab as an input key sends it to the KeyDown handlers below instead of
			// letting WinForms move focus by itself.
			if (e.KeyCode == Keys.Tab)
			{
				e.IsInputKey = true;
			}
		}

		private void FocusNextControlOnEnter(object sender, KeyEventArgs e)
		{
			// Return and Tab both move focus to button09. Tab only reaches this handler when a
			// PreviewKeyDown handler has marked it as an input key.
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab)
			{
				button09.Focus();
			}
		}

		private void FocusTextBoxOnEnter(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab)
			{
				NameTextBox.Focus();
				// SelectAll selects the existing text, so the next typed input replaces it.
				NameTextBox.SelectAll();
			}
		}

		private void FocusAndSelectComboOnEnter(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab)
			{
				EmailTextBox.Focus();
				EmailTextBox.SelectAll();
			}
		}

		private void ShowHintIfEmpty(object sender, EventArgs e)
		{
			// The hint is shown only while the box is empty. This handler never hides it.
			if (ReceiptNoTextBox.Text == "")
			{
				labelHintBrand.Show();
			}
		}

		private void FocusNextOnEnterKey(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab)
			{
				button21.Focus();
			}
		}

		private void FillCodeFromSelection(object sender, EventArgs e)
		{
			resultTable = dataAccess.ExecuteQuery(Resources.StringPool.ReadString(2583) + filterComboBox.Text.Replace("'", "''") + Resources.StringPool.ReadString(1627));
			if (resultTable.Rows.Count > 0)
			{
				selectedCodeTextBox.Text = resultTable.Rows[0][0].ToString();
			}
		}

		private void ReopenDropDown(object sender, EventArgs e)
		{
			// Hides textBox35 while the list is open. ResetDropDownPanel shows it again.
			textBox35.Hide();
			filterComboBox.DroppedDown = true;
		}

		private void ResetDropDownPanel(object sender, EventArgs e)
		{
			// Clears the results and selection and shows textBox35 again, undoing ReopenDropDown.
			reportGrid.Rows.Clear();
			filterComboBox.SelectedIndex = -1;
			selectedCodeTextBox.Text = "";
			totalTextBox3.Text = "";
			textBox35.Show();
		}

		private void FillNameFromCode(object sender, EventArgs e)
		{
			resultTable = dataAccess.ExecuteQuery(Resources.StringPool.ReadString(2583) + cboDetailFilter.Text.Replace("'", "''") + Resources.StringPool.ReadString(1627));
			if (resultTable.Rows.Count > 0)
			{
				cb_tel_filter_to.Text = resultTable.Rows[0][0].ToString();
			}
		}

		private void FillPhoneFromCode(object sender, EventArgs e)
		{
			resultTable = dataAccess.ExecuteQuery(Resources.StringPool.ReadString(2583) + cboSummaryFilter.Text.Replace("'", "''") + Resources.StringPool.ReadString(1627));
			if (resultTable.Rows.Count > 0)
			{
				txt_tk_g_tel_filter_from.Text = resultTable.Rows[0][0].ToString();
			}
		}

		private void ResetPanelOne(object sender, EventArgs e)
		{
			dgvDetail.Rows.Clear();
			cboDetailFilter.SelectedIndex = -1;
			cb_tel_filter_to.Text = "";
			txtDetailTotal.Text = "";
		}

		private void ResetPanelTwo(object sender, EventArgs e)
		{
			dgvSummary.Rows.Clear();
			cboSummaryFilter.SelectedIndex = -1;
			txt_tk_g_tel_filter_from.Text = "";
			txtSummaryTotal.Text = "";
		}

		private void FillAddressFromCode(object sender, EventArgs e)
		{
			resultTable = dataAccess.ExecuteQuery(Resources.StringPool.ReadString(2583) + productTypeBox.Text.Replace("'", "''") + Resources.StringPool.ReadString(1627));
			if (resultTable.Rows.Count > 0)
			{
				typeAddressTextBox.Text = resultTable.Rows[0][0].ToString();
			}
		}

		private void ResetPanelThree(object sender, EventArgs e)
		{
			typeResultGrid.Rows.Clear();
			productTypeBox.SelectedIndex = -1;
			typeAddressTextBox.Text = "";
			typeTotalBox.Text = "";
		}

		private void ToggleSalesScreenPayment(object sender, EventArgs e)
		{
			// When checked, the payment-screen flag is set and comboBox02 is hidden. When
			// unchecked, comboBox02 comes back only if str_quanlybanhang matches the string-pool
			// value.
			if (cbChucNang_BanHang.Checked)
			{
				bool_ManHinhThanhToan_BanHang = true;
				comboBox02.Hide();
			}
			else
			{
				bool_ManHinhThanhToan_BanHang = false;
				if (str_quanlybanhang == Resources.StringPool.ReadString(1377))
				{
					comboBox02.Show();
				}
			}
			// The settings are saved whichever way the checkbox ends up.
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		private void ToggleImportScreenPayment(object sender, EventArgs e)
		{
			// Works the same way as ToggleSalesScreenPayment, but for the import side, using
			// comboBox05 and its own flag.
			if (cbChucNang_NhapHang.Checked)
			{
				bool_ManHinhThanhToan_NhapHang = true;
				comboBox05.Hide();
			}
			else
			{
				bool_ManHinhThanhToan_NhapHang = false;
				if (str_quanlybanhang == Resources.StringPool.ReadString(1377))
				{
					comboBox05.Show();
				}
			}
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}
	}
}
