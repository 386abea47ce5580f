/*
 * Fills productGrid with rows from itemsTable, filtered by the note search box and by the rows
 * selected in dgvSelected, and handles the form's search boxes, hint labels, paired on/off menu
 * labels and report buttons. RefreshResults uses the form fields rowIndex and itemTable as its
 * loop counter and selection list, so both are overwritten on every refresh. Most other handlers
 * either switch a pair of labels, showing one and hiding the other, or pass straight through to a
 * Load*Report method.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Quanlybanhang
{
	public partial class Form1 : Form
	{
		private void RefreshResults()
		{
			// Grid column 9 is shown or hidden on each refresh to follow the current value of
			// bool_CheDoBaohanh.
			if (!bool_CheDoBaohanh)
			{
				productGrid.Columns[9].Visible = false;
			}
			else
			{
				productGrid.Columns[9].Visible = true;
			}
			// The grid is cleared first so that repeated refreshes rebuild it rather than adding
			// rows on top of the previous results.
			productGrid.Rows.Clear();
			bool flag = false;
			// A fresh one-column table receives the first-cell value of every selected dgvSelected
			// row, and the else branch below filters against these values.
			itemTable = new DataTable();
			itemTable.Columns.Add(Resources.StringPool.ReadString(68792));
			rowIndex = 0;
			while (rowIndex < dgvSelected.RowCount)
			{
				if (dgvSelected.Rows[rowIndex].Selected)
				{
					// A selected row whose first cell contains this pool string stops the scan and
					// sets flag, so selection filtering is turned off entirely.
					if (dgvSelected.Rows[rowIndex].Cells[0].Value.ToString().Contains(Resources.StringPool.ReadString(68809)))
					{
						flag = true;
						break;
					}
					itemTable.Rows.Add(dgvSelected.Rows[rowIndex].Cells[0].Value.ToString());
				}
				rowIndex++;
			}
			// With no selection, or with the special entry selected, only the text filter is
			// applied. If the selections are "A" and "B", the else branch runs instead.
			if (flag || itemTable.Rows.Count == 0)
			{
				rowIndex = 0;
				while (rowIndex < itemsTable.Rows.Count)
				{
					// Only the search text is stripped of diacritics and lowercased; column 3 is
					// compared exactly as stored. An empty box matches every row because
					// Contains("") is true.
					if (itemsTable.Rows[rowIndex][3].ToString().Contains(RemoveVietnameseDiacritics(textSearchNote.Text).ToLower()))
					{
						try
						{
							// The grid gets an unchecked checkbox followed by source columns 0, 4,
							// 1, 2 and then 5 to 11, so source column 4 appears in grid column 2.
							productGrid.Rows.Add(false, itemsTable.Rows[rowIndex][0].ToString(), itemsTable.Rows[rowIndex][4].ToString(), itemsTable.Rows[rowIndex][1].ToString(), itemsTable.Rows[rowIndex][2].ToString(), itemsTable.Rows[rowIndex][5].ToString(), itemsTable.Rows[rowIndex][6].ToString(), itemsTable.Rows[rowIndex][7].ToString(), itemsTable.Rows[rowIndex][8].ToString(), itemsTable.Rows[rowIndex][9].ToString(), itemsTable.Rows[rowIndex][10].ToString(), itemsTable.Rows[rowIndex][11].ToString());
						}
						catch
						{
							productGrid.Rows.Add(false, itemsTable.Rows[rowIndex][0].ToString(), itemsTable.Rows[rowIndex][4].ToString(), itemsTable.Rows[rowIndex][1].ToString(), itemsTable.Rows[rowIndex][2].ToString(), itemsTable.Rows[rowIndex][5].ToString(), itemsTable.Rows[rowIndex][6].ToString(), itemsTable.Rows[rowIndex][7].ToString(), itemsTable.Rows[rowIndex][8].ToString(), itemsTable.Rows[rowIndex][9].ToString(), itemsTable.Rows[rowIndex][10].ToString(), itemsTable.Rows[rowIndex][11].ToString());
						}
					}
					rowIndex++;
				}
			}
			else
			{
				// For each selected value in turn, all of itemsTable is scanned, so output is
				// grouped by selection order. Selections "X" then "Y" list every X row before any
				// Y row, and a value selected twice adds its rows twice.
				int j = 0;
				while (j < itemTable.Rows.Count)
				{
					// rowIndex is a shared field, so it has to be reset before each inner scan.
					rowIndex = 0;
					while (rowIndex < itemsTable.Rows.Count)
					{
						if (itemsTable.Rows[rowIndex][3].ToString().Contains(RemoveVietnameseDiacritics(textSearchNote.Text).ToLower()))
						{
							try
							{
								if (itemsTable.Rows[rowIndex][4].ToString() == itemTable.Rows[j][0].ToString())
								{
									productGrid.Rows.Add(false, itemsTable.Rows[rowIndex][0].ToString(), itemsTable.Rows[rowIndex][4].ToString(), itemsTable.Rows[rowIndex][1].ToString(), itemsTable.Rows[rowIndex][2].ToString(), itemsTable.Rows[rowIndex][5].ToString(), itemsTable.Rows[rowIndex][6].ToString(), itemsTable.Rows[rowIndex][7].ToString(), itemsTable.Rows[rowIndex][8].ToString(), itemsTable.Rows[rowIndex][9].ToString(), itemsTable.Rows[rowIndex][10].ToString(), itemsTable.Rows[rowIndex][11].ToString());
								}
							}
							catch
							{
							}
						}
						rowIndex++;
					}
					j++;
				}
			}
			// CurrentRow can be null, for example when the grid is empty; the empty catch absorbs
			// the resulting exception so the refresh still finishes.
			try
			{
				productGrid.ClearSelection();
				productGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Every keystroke triggers a full rescan of itemsTable, and the Enter handler below
		/// repeats the same refresh.
		/// </summary>
		private void OnSearchTextChanged2(object sender, EventArgs e)
		{
			RefreshResults();
		}

		private void OnSearchKeyDown4(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				RefreshResults();
			}
		}

		private void FocusSearchBox4(object sender, EventArgs e)
		{
			textSearchNote.Select();
		}

		private void HideSearchHint3(object sender, EventArgs e)
		{
			labelHintNote.Hide();
		}

		/// <summary>
		/// The hint label comes back only while the box is empty, so it never covers text the user
		/// has typed.
		/// </summary>
		private void ShowSearchHintIfEmpty4(object sender, EventArgs e)
		{
			if (textSearchNote.Text == "")
			{
				labelHintNote.Show();
			}
		}

		private void OnFilterKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				FilterSourceRows();
			}
		}

		private void FocusSearchBox22(object sender, EventArgs e)
		{
			searchTextBox8.Select();
		}

		private void HideSearchHint2(object sender, EventArgs e)
		{
			lblSearchHint2.Hide();
		}

		private void ShowSearchHint2IfEmpty(object sender, EventArgs e)
		{
			if (searchTextBox8.Text == "")
			{
				lblSearchHint2.Show();
			}
		}

		private void FocusSearchBox32(object sender, EventArgs e)
		{
			filterValueTextBox.Select();
		}

		private void HideSearchHint32(object sender, EventArgs e)
		{
			lblSearchHint32.Hide();
		}

		private void ShowSearchHint3IfEmpty(object sender, EventArgs e)
		{
			if (filterValueTextBox.Text == "")
			{
				lblSearchHint32.Show();
			}
		}

		/// <summary>
		/// lblStatusOff and lblStatusOn act as a pair, and each handler shows one and hides the
		/// other.
		/// </summary>
		private void ShowFirstStatusLabel(object sender, MouseEventArgs e)
		{
			lblStatusOff.Show();
			lblStatusOn.Hide();
		}

		private void PaintStatusOnBorder(object sender, PaintEventArgs e)
		{
			PaintLabelBottomBorder(lblStatusOn, sender, e);
		}

		private void RestoreStatusOn(object sender, EventArgs e)
		{
			lblStatusOn.Show();
			lblStatusOff.Hide();
		}

		private void PaintStatusOffBorder(object sender, PaintEventArgs e)
		{
			PaintLabelBorderWithoutBottom(lblStatusOff, sender, e);
		}

		private void ShowSecondPanel2(object sender, MouseEventArgs e)
		{
			lblPanelOn.Show();
			lblPanelOff.Hide();
		}

		private void RestoreSecondPanel(object sender, EventArgs e)
		{
			lblPanelOff.Show();
			lblPanelOn.Hide();
		}

		private void PaintSecondPanelBorder(object sender, PaintEventArgs e)
		{
			ControlPaint.DrawBorder(e.Graphics, lblPanelOn.ClientRectangle, Color.WhiteSmoke, ButtonBorderStyle.Solid);
		}

		private void OpenRevenueStatistics(object sender, EventArgs e)
		{
			// Without this permission flag a message dialog is shown and the method returns before
			// currentMode or any control is changed.
			if (!bool_ManHinh_ThongKe_DoanhThu)
			{
				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
				return;
			}
			currentMode = 0;
			tabSub.SelectedIndex = 0;
			lblPanelOn.Enabled = false;
			btnStat1.Enabled = true;
			btnStat2.Enabled = true;
			lblPanelOff.Hide();
			lblStat1.Show();
			lblStat2.Show();
		}

		private void ShowSalesLayout(object sender, EventArgs e)
		{
			tabEntry.SelectedIndex = 0;
			tabEntry.SelectedIndex = 0;
			lblMenu2.Enabled = true;
			label19.Enabled = false;
			lblDetailOff.Enabled = true;
			lblMenu1.Show();
			label18.Hide();
			lblOptionOneOn.Show();
			btnFirst.Select();
		}

		private void ShowReportLayout(object sender, EventArgs e)
		{
			tabEntry.SelectedIndex = 1;
			tabEntry.SelectedIndex = 1;
			lblMenu2.Enabled = true;
			lblDetailOff.Enabled = false;
			lblMenu1.Show();
			lblOptionOneOn.Hide();
			// label18 is shown and label19 enabled only when str_quanlybanhang differs from this
			// pool string; otherwise both stay in their earlier state.
			if (str_quanlybanhang != Resources.StringPool.ReadString(1870))
			{
				label18.Show();
				label19.Enabled = true;
			}
			btnConfirm.Select();
		}

		private void PaintOptionOneBorder(object sender, PaintEventArgs e)
		{
			ControlPaint.DrawBorder(e.Graphics, label19.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
		}

		private void PaintOptionTwoBorder(object sender, PaintEventArgs e)
		{
			ControlPaint.DrawBorder(e.Graphics, lblDetailOff.ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
		}

		private void SelectOptionOne(object sender, EventArgs e)
		{
			label18.Show();
			label19.Hide();
		}

		private void SelectOptionTwo(object sender, EventArgs e)
		{
			lblOptionOneOn.Show();
			lblDetailOff.Hide();
		}

		private void ShowOptionOneOnClick(object sender, MouseEventArgs e)
		{
			label19.Show();
			label18.Hide();
		}

		private void ShowOptionTwoOnClick(object sender, MouseEventArgs e)
		{
			lblDetailOff.Show();
			lblOptionOneOn.Hide();
		}

		/// <summary>
		/// Each Run* handler simply calls one report loader, so changes to report content belong in
		/// those loaders.
		/// </summary>
		private void RunFirstAction(object sender, EventArgs e)
		{
			LoadSalesReport();
		}

		private void RunSecondAction(object sender, EventArgs e)
		{
			LoadDailyReport();
		}

		private void RunThirdAction(object sender, EventArgs e)
		{
			LoadMonthlyReport();
		}

		private void RunFourthAction(object sender, EventArgs e)
		{
			LoadYearlyReport();
		}

		private void UpdateModePanels(object sender, EventArgs e)
		{
			// Index 0 shows pnlMode1 and index 1 shows pnlMode2; any other index, including -1
			// with no selection, falls through to pnlMode3.
			if (cboMode.SelectedIndex == 0)
			{
				pnlMode3.Hide();
				pnlMode2.Hide();
				pnlMode1.Show();
				return;
			}
			if (cboMode.SelectedIndex == 1)
			{
				pnlMode3.Hide();
				pnlMode2.Show();
				pnlMode1.Hide();
				return;
			}
			pnlMode3.Show();
			pnlMode2.Hide();
			pnlMode1.Hide();
		}

		private void ConfirmEntryText(object sender, EventArgs e)
		{
			// The detailed report is blocked only while txtProductCode is editable and non-empty.
			// A read-only box or an empty box goes straight on to LoadDetailedReport.
			if (!txtProductCode.ReadOnly && txtProductCode.Text != "")
			{
				ShowMessageDialog(Resources.StringPool.ReadString(72527), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
				return;
			}
			LoadDetailedReport();
		}

		private void RunFinalAction(object sender, EventArgs e)
		{
			LoadSummaryReport();
		}
	}
}
