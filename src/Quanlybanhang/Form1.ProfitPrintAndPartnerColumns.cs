/*
 * Handles part of Form1's interface: hover buttons for sub-tabs 2 to 4 of tabSub, print buttons
 * that pass a report grid to a modal Print dialog, and check boxes that control partner columns 7
 * to 12 of customerGrid and ThirdCheckGrid. The tab handlers swap a plain control for a hover
 * control on mouse move and leave. A click on a hover control selects its tab page, disables the
 * clicked control, re-enables the others and focuses a first control on that page. Each print
 * handler titles the report with one picker's text when both pickers match, or with both texts
 * joined by a pooled separator. Each check box handler stores its state in a field, runs the
 * Update_CauHinh statement through dataAccess, then shows or hides one column.
 */
using Resources;
using Microsoft.Win32;
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DataGridViewCheckBoxColumn = System.Windows.Forms.DataGridViewCheckBoxColumn;
using Excel = Microsoft.Office.Interop.Excel;

namespace Quanlybanhang
{
    public partial class Form1 : Form
	{
		/// <summary>
		/// Moving over the plain tab 2 control shows btnStat2 and hides lblStat2.
		/// tab2HoverButton_MouseLeave reverses this, so only one of the pair is visible at a time.
		/// </summary>
		private void tab2Button_MouseMove(object sender, MouseEventArgs e)
		{
			btnStat2.Show();
			lblStat2.Hide();
		}

		private void tab2HoverButton_Click(object sender, EventArgs e)
		{
			// Tab page index 2 is selected. The tab 2 control is disabled so it cannot be clicked
			// again, while the tab 3 and tab 4 controls are re-enabled and shown.
			tabSub.SelectedIndex = 2;
			btnStat1.Enabled = true;
			btnStat2.Enabled = false;
			tab3HoverButton.Enabled = true;
			lblStat1.Show();
			lblStat2.Hide();
			tab3Button.Show();
			tab4HoverButton.Enabled = true;
			tab4Button.Show();
			// label12 and label15 are turned on only when str_quanlybanhang differs from pooled
			// string 1870. Nothing here turns them off again, so once shown they stay shown.
			if (str_quanlybanhang != StringPool.ReadString(1870))
			{
				label12.Enabled = true;
				label15.Show();
			}
			// Select moves keyboard focus onto the newly shown page instead of leaving it on the
			// hover button.
			tab2FirstControl.Select();
		}

		private void tab2HoverButton_MouseLeave(object sender, EventArgs e)
		{
			lblStat2.Show();
			btnStat2.Hide();
		}

		private void tab2HoverButton_Paint(object sender, PaintEventArgs e)
		{
			// Draws a gray solid border on every repaint, using btnStat2's client rectangle as the
			// outline.
			ControlPaint.DrawBorder(e.Graphics, btnStat2.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
		}

		private void tab3Button_MouseMove(object sender, MouseEventArgs e)
		{
			tab3HoverButton.Show();
			tab3Button.Hide();
		}

		private void tab3HoverButton_Click(object sender, EventArgs e)
		{
			// Handles tab 3 the same way as tab 2. Here both stat controls are re-enabled and
			// tab3Button is hidden, because tab 3 is now the current tab.
			tabSub.SelectedIndex = 3;
			btnStat1.Enabled = true;
			btnStat2.Enabled = true;
			tab3HoverButton.Enabled = false;
			lblStat1.Show();
			lblStat2.Show();
			tab3Button.Hide();
			tab4HoverButton.Enabled = true;
			tab4Button.Show();
			if (str_quanlybanhang != StringPool.ReadString(1870))
			{
				label12.Enabled = true;
				label15.Show();
			}
			tab3FirstControl.Select();
		}

		private void tab3HoverButton_MouseLeave(object sender, EventArgs e)
		{
			tab3Button.Show();
			tab3HoverButton.Hide();
		}

		private void tab3HoverButton_Paint(object sender, PaintEventArgs e)
		{
			ControlPaint.DrawBorder(e.Graphics, tab3HoverButton.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
		}

		private void printDayReportButton_Click(object sender, EventArgs e)
		{
			// An empty grid shows the pooled message dialog and prints nothing.
			if (reportGrid4.RowCount == 0)
			{
				ShowMessageDialog(StringPool.ReadString(72041), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
				return;
			}
			Print printForm;
			// The pickers are compared by displayed Text, not by date value. Pickers showing the
			// same text give a single-date title. Different texts give "from" + pooled separator
			// 70409 + "to".
			if (fromDatePicker6.Text == toDatePicker2.Text)
			{
				// The grid, its total text and a pooled caption go to Print, which is shown
				// modally so this handler waits until the preview closes.
				printForm = new Print(10, fromDatePicker6.Text, reportGrid4, totalTextBox.Text, StringPool.ReadString(1870), 0);
				printForm.ShowDialog();
				return;
			}
			Print rangePrintForm = new Print(10, fromDatePicker6.Text + StringPool.ReadString(70409) + toDatePicker2.Text, reportGrid4, totalTextBox.Text, StringPool.ReadString(1870), 0);
			rangePrintForm.ShowDialog();
		}

		private void printReport2Button_Click(object sender, EventArgs e)
		{
			// The report is refreshed before RowCount is checked, so the printout reflects the
			// current filters. An empty result returns silently, with no message dialog.
			RefreshReport2();
			if (reportGrid2.RowCount == 0)
			{
				return;
			}
			Print printForm;
			if (fromDatePicker2.Text == toDatePicker3.Text)
			{
				// This Print overload also receives a flag, a numeric argument and the shared
				// headerTextBox text.
				printForm = new Print(9, fromDatePicker2.Text, reportGrid2, totalTextBox5.Text, StringPool.ReadString(1867), true, 1, headerTextBox.Text);
				printForm.ShowDialog();
				return;
			}
			Print rangePrintForm = new Print(9, fromDatePicker2.Text + StringPool.ReadString(70409) + toDatePicker3.Text, reportGrid2, totalTextBox5.Text, StringPool.ReadString(1867), true, 1, headerTextBox.Text);
			rangePrintForm.ShowDialog();
		}

		private void printTypeReportButton_Click(object sender, EventArgs e)
		{
			// Works like the report 2 print, but rebuilds the by-date-and-type result first and
			// uses the type pickers, total box and header box.
			RefreshSalesByDateAndType();
			if (typeResultGrid.RowCount == 0)
			{
				return;
			}
			Print printForm;
			if (typeFromPicker.Text == typeToPicker.Text)
			{
				printForm = new Print(9, typeFromPicker.Text, typeResultGrid, typeTotalBox.Text, StringPool.ReadString(1377), true, 1, typeHeaderTextBox.Text);
				printForm.ShowDialog();
				return;
			}
			Print rangePrintForm = new Print(9, typeFromPicker.Text + StringPool.ReadString(70409) + typeToPicker.Text, typeResultGrid, typeTotalBox.Text, StringPool.ReadString(1377), true, 1, typeHeaderTextBox.Text);
			rangePrintForm.ShowDialog();
		}

		private void printResultButton_Click(object sender, EventArgs e)
		{
			// Prints resultGrid without refreshing it first, so it prints whatever the grid
			// currently holds.
			if (resultGrid.RowCount == 0)
			{
				ShowMessageDialog(StringPool.ReadString(72041), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
				return;
			}
			Print printForm;
			if (fromPicker.Text == toPicker.Text)
			{
				printForm = new Print(9, fromPicker.Text, resultGrid, totalBox.Text, StringPool.ReadString(1870), true, 1, headerTextBox.Text);
				printForm.ShowDialog();
				return;
			}
			Print rangePrintForm = new Print(9, fromPicker.Text + StringPool.ReadString(70409) + toPicker.Text, resultGrid, totalBox.Text, StringPool.ReadString(1870), true, 1, headerTextBox.Text);
			rangePrintForm.ShowDialog();
		}

		private void printMonthReportButton_Click(object sender, EventArgs e)
		{
			// Uses the same reportGrid4 and totalTextBox as the day report; only the month pickers
			// and the pooled caption differ.
			if (reportGrid4.RowCount == 0)
			{
				ShowMessageDialog(StringPool.ReadString(72041), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
				return;
			}
			Print printForm;
			if (monthFromPicker.Text == monthToPicker.Text)
			{
				printForm = new Print(10, monthFromPicker.Text, reportGrid4, totalTextBox.Text, StringPool.ReadString(1867), 0);
				printForm.ShowDialog();
				return;
			}
			Print rangePrintForm = new Print(10, monthFromPicker.Text + StringPool.ReadString(70409) + monthToPicker.Text, reportGrid4, totalTextBox.Text, StringPool.ReadString(1867), 0);
			rangePrintForm.ShowDialog();
		}

		private void printPeriodReportButton_Click(object sender, EventArgs e)
		{
			// Also uses reportGrid4, but takes its dates from the dtpk_thongke pickers, which the
			// profit print uses as well.
			if (reportGrid4.RowCount == 0)
			{
				ShowMessageDialog(StringPool.ReadString(72041), "", "", "", "", "", StringPool.ReadString(2203), 250, 147, false);
				return;
			}
			Print printForm;
			if (dtpk_thongke_tungay.Text == dtpk_thongke_denngay.Text)
			{
				printForm = new Print(10, dtpk_thongke_tungay.Text, reportGrid4, totalTextBox.Text, StringPool.ReadString(1377), 0);
				printForm.ShowDialog();
				return;
			}
			Print rangePrintForm = new Print(10, dtpk_thongke_tungay.Text + StringPool.ReadString(70409) + dtpk_thongke_denngay.Text, reportGrid4, totalTextBox.Text, StringPool.ReadString(1377), 0);
			rangePrintForm.ShowDialog();
		}

		private void profitReportButton_Click(object sender, EventArgs e)
		{
			// Only rebuilds the profit grid and totals, without printing.
			BuildProfitReport();
		}

		private void printProfitReportButton_Click(object sender, EventArgs e)
		{
			// BuildProfitReport fills dgv_thongke, so an empty period ends here without a dialog.
			BuildProfitReport();
			if (dgv_thongke.RowCount == 0)
			{
				return;
			}
			Print printForm;
			if (dtpk_thongke_tungay.Text == dtpk_thongke_denngay.Text)
			{
				// This overload receives both the total label text and profitAmountBox.Text, so
				// the printout carries both figures.
				printForm = new Print(12, dtpk_thongke_tungay.Text, dgv_thongke, lbl_thongke_tongtien.Text, profitAmountBox.Text, true);
				printForm.ShowDialog();
				return;
			}
			Print rangePrintForm = new Print(12, dtpk_thongke_tungay.Text + StringPool.ReadString(70409) + dtpk_thongke_denngay.Text, dgv_thongke, lbl_thongke_tongtien.Text, profitAmountBox.Text, true);
			rangePrintForm.ShowDialog();
		}

		private void tab4Button_MouseMove(object sender, MouseEventArgs e)
		{
			tab4HoverButton.Show();
			tab4Button.Hide();
		}

		private void tab4HoverButton_Click(object sender, EventArgs e)
		{
			// Same pattern for tab 4. Here the tab 4 control is disabled and tab 2 and tab 3 stay
			// available.
			tabSub.SelectedIndex = 4;
			tab4HoverButton.Enabled = false;
			btnStat1.Enabled = true;
			btnStat2.Enabled = true;
			tab3HoverButton.Enabled = true;
			tab4Button.Hide();
			lblStat1.Show();
			lblStat2.Show();
			tab3Button.Show();
			if (str_quanlybanhang != StringPool.ReadString(1870))
			{
				label12.Enabled = true;
				label15.Show();
			}
			tab4FirstControl.Select();
		}

		private void tab4HoverButton_MouseLeave(object sender, EventArgs e)
		{
			tab4Button.Show();
			tab4HoverButton.Hide();
		}

		private void tab4HoverButton_Paint(object sender, PaintEventArgs e)
		{
			ControlPaint.DrawBorder(e.Graphics, tab4HoverButton.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
		}

		private void printItemListButton_Click(object sender, EventArgs e)
		{
			// itemTable and rowIndex are form fields and are rebuilt here on each click, so
			// earlier contents are discarded. Only the first cell of each row is copied, and a
			// null cell value would throw on ToString.
			itemTable = new DataTable();
			itemTable.Columns.Add(StringPool.ReadString(68792));
			rowIndex = 0;
			bool containsAll;
			while (rowIndex < dgvSelectedLines.RowCount)
			{
				if (dgvSelectedLines.Rows[rowIndex].Selected)
				{
					DataRowCollection rows = itemTable.Rows;
					object[] values = new object[1];
					values[0] = dgvSelectedLines.Rows[rowIndex].Cells[0].Value.ToString();
					rows.Add(values);
				}
				rowIndex++;
			}
			// Marks whether any selected value contains pooled string 68809.
			containsAll = false;
			rowIndex = 0;
			while (rowIndex < itemTable.Rows.Count)
			{
				if (itemTable.Rows[rowIndex][0].ToString().Contains(StringPool.ReadString(68809)))
				{
					containsAll = true;
				}
				rowIndex++;
			}
			// A selection containing that marker, or no selection at all, is replaced by every
			// grid row. Example: 5 rows with 2 selected and no marker prints 2 rows. If one of the
			// selected rows contains the marker, all 5 rows print, and no selection also prints
			// all 5.
			if (containsAll || itemTable.Rows.Count == 0)
			{
				itemTable = new DataTable();
				itemTable.Columns.Add(StringPool.ReadString(68792));
				rowIndex = 0;
				while (rowIndex < dgvSelectedLines.RowCount)
				{
					DataRowCollection newRows = itemTable.Rows;
					object[] newValues = new object[1];
					newValues[0] = dgvSelectedLines.Rows[rowIndex].Cells[0].Value.ToString();
					newRows.Add(newValues);
					rowIndex++;
				}
			}
			// The one-column table goes to Print as a modal dialog.
			Print printForm = new Print(13, itemTable);
			printForm.ShowDialog();
		}

		private void saleEmailCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The field is assigned before the configuration update runs. The column is then shown
			// or hidden to match. The same order is repeated in each check box handler below.
			bool_BanHang_KhacHang_Email = saleEmailCheckBox.Checked;
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
			if (bool_BanHang_KhacHang_Email)
			{
				// customerGrid uses fixed positions, one per check box: 7 email, 8 tax code, 9
				// account number, 10 bank, 11 fax, 12 note. Inserting or reordering columns would
				// make these handlers toggle the wrong column.
				customerGrid.Columns[7].Visible = true;
				return;
			}
			customerGrid.Columns[7].Visible = false;
		}

		private void saleTaxCodeCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			bool_BanHang_KhacHang_MaSoThue = saleTaxCodeCheckBox.Checked;
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
			if (bool_BanHang_KhacHang_MaSoThue)
			{
				customerGrid.Columns[8].Visible = true;
				return;
			}
			customerGrid.Columns[8].Visible = false;
		}

		private void saleAccountNumberCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			bool_BanHang_KhacHang_SoTaiKhoan = saleAccountNumberCheckBox.Checked;
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
			// The account number setting is stored and then controls column 9.
			if (bool_BanHang_KhacHang_SoTaiKhoan) {
                customerGrid.Columns[9].Visible = true;
                return;
            }
            customerGrid.Columns[9].Visible = false;
		}

		private void saleBankCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			bool_BanHang_KhacHang_NganHang = saleBankCheckBox.Checked;
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
			// The bank setting is stored and then controls column 10.
			if (bool_BanHang_KhacHang_NganHang) {
                customerGrid.Columns[10].Visible = true;
                return;
            }
            customerGrid.Columns[10].Visible = false;
		}

		private void saleFaxCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			bool_BanHang_KhacHang_Fax = saleFaxCheckBox.Checked;
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
			// The fax setting is stored and then controls column 11.
			if (bool_BanHang_KhacHang_Fax)
			{
				customerGrid.Columns[11].Visible = true;
				return;
			}
			customerGrid.Columns[11].Visible = false;
		}

		private void saleNoteCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			bool_BanHang_KhacHang_GhiChu = saleNoteCheckBox.Checked;
			// The note setting is stored and then controls column 12, the last of the six partner
			// columns.
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
			if (bool_BanHang_KhacHang_GhiChu)
			{
				customerGrid.Columns[12].Visible = true;
				return;
			}
			customerGrid.Columns[12].Visible = false;
		}

		private void importEmailCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The import handlers mirror the sale ones, using their own bool_NhapHang fields and
			// the same column indices 7 to 12 on ThirdCheckGrid.
			bool_NhapHang_KhacHang_Email = importEmailCheckBox.Checked;
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
			if (bool_NhapHang_KhacHang_Email)
			{
				ThirdCheckGrid.Columns[7].Visible = true;
				return;
			}
			ThirdCheckGrid.Columns[7].Visible = false;
		}

		private void importTaxCodeCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			bool_NhapHang_KhacHang_MaSoThue = importTaxCodeCheckBox.Checked;
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
			// Tax code maps to ThirdCheckGrid column 8.
			if (bool_NhapHang_KhacHang_MaSoThue)
			{
				ThirdCheckGrid.Columns[8].Visible = true;
				return;
			}
			ThirdCheckGrid.Columns[8].Visible = false;
		}

		private void importAccountNumberCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			bool_NhapHang_KhacHang_SoTaiKhoan = importAccountNumberCheckBox.Checked;
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
			// Account number maps to ThirdCheckGrid column 9.
			if (bool_NhapHang_KhacHang_SoTaiKhoan)
			{
				ThirdCheckGrid.Columns[9].Visible = true;
				return;
			}
			ThirdCheckGrid.Columns[9].Visible = false;
		}

		private void importBankCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			bool_NhapHang_KhacHang_NganHang = importBankCheckBox.Checked;
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
			// Bank maps to ThirdCheckGrid column 10.
			if (bool_NhapHang_KhacHang_NganHang) {
                ThirdCheckGrid.Columns[10].Visible = true;
                return;
            }
            ThirdCheckGrid.Columns[10].Visible = false;
		}

		private void importFaxCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			bool_NhapHang_KhacHang_Fax = importFaxCheckBox.Checked;
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
			// Fax maps to ThirdCheckGrid column 11.
			if (bool_NhapHang_KhacHang_Fax)
			{
				ThirdCheckGrid.Columns[11].Visible = true;
				return;
			}
			ThirdCheckGrid.Columns[11].Visible = false;
		}

		private void importNoteCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			bool_NhapHang_KhacHang_GhiChu = importNoteCheckBox.Checked;
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
			// Note maps to ThirdCheckGrid column 12. Each toggle writes the configuration
			// immediately, one update per click.
			if (bool_NhapHang_KhacHang_GhiChu)
			{
				ThirdCheckGrid.Columns[12].Visible = true;
				return;
			}
			ThirdCheckGrid.Columns[12].Visible = false;
		}
	}
}
