/*
 * Code-behind for a warranty update form that keeps a grid of warranty rows, with one row per
 * code, built from the edit fields. Ctrl+G runs SearchWarrantyByCode, which looks the typed code
 * up in the database and then updates the matching grid row or appends a new one. UpdateTotal
 * re-sums column 4 after each grid change. The shared editMode field starts at 0 and moves to 1
 * when rows are added or deleted, or to 6 when check cells are toggled. Once either mode is
 * entered, the other kind of change is refused. Database errors are mostly swallowed, leaving
 * lists empty or partly filled.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Quanlybanhang
{
    public partial class CapNhatBaoHanh : Form
	{
		private void ValidateBeforeSubmit(object sender, EventArgs e)
		{
			// Printing is blocked while the product name contains the pooled marker string; the
			// user is warned and sent back to that field.
			if (productNameTextBox.Text.Contains(Resources.StringPool.ReadString(1627)))
			{
				ShowNotification(Resources.StringPool.ReadString(5140), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
				productNameTextBox.Focus();
			}
			else
			{
				PrintWarrantySlip();
			}
		}

		/// <summary>
		/// Builds the next warranty code: the short date with a pooled substring removed, then a
		/// prefix, then a counter. The counter is the first cell of a query over the current time
		/// plus one. For example, if the query returns 41, defaultStatus becomes 42 and the code
		/// ends in "42". With no rows, or on any query or parse error, a fixed pooled suffix is
		/// used instead.
		/// </summary>
		private string GenerateWarrantyCode(bool useAlternatePrefix)
		{
			string text = string.Format(Resources.StringPool.ReadString(2407), DateTime.Now);
			string text2 = DateTime.Now.ToShortDateString();
			string text3 = "";
			string text4 = Resources.StringPool.ReadString(123272);
			if (useAlternatePrefix)
			{
				text4 = Resources.StringPool.ReadString(70253);
				text3 = Resources.StringPool.ReadString(3352);
			}
			// Reset before the query so defaultStatus is 1 whenever no count is read.
			defaultStatus = 1;
			string text5 = "";
			try
			{
				string[] obj = new string[5]
				{
					Resources.StringPool.ReadString(70273),
					text3,
					Resources.StringPool.ReadString(2364),
					text,
					Resources.StringPool.ReadString(2533)
				};
				text5 = string.Concat(obj);
				queryResult = dataAccess.QueryTable(text5);
				if (queryResult.Rows.Count > 0)
				{
					defaultStatus = Convert.ToInt32(queryResult.Rows[0][0].ToString()) + 1;
					// Every occurrence of the pooled substring is stripped from the date before
					// the prefix and counter are appended.
					text5 = text2.Replace(Resources.StringPool.ReadString(2473), "") + text4 + defaultStatus;
				}
				else
				{
					text5=text2.Replace(Resources.StringPool.ReadString(2473), "") + text4 + Resources.StringPool.ReadString(1867);
				}
			}
			catch
			{
				text5 = text2.Replace(Resources.StringPool.ReadString(2473), "") + text4 + Resources.StringPool.ReadString(1867);
			}
			return text5;
		}

		/// <summary>
		/// Fills the code combo and gridDataTable from one query. The second table column is the
		/// lowercased concatenation of result columns 1 and 2. Both lists are cleared first, so a
		/// failed query leaves them empty or partly filled.
		/// </summary>
		private void LoadWarrantyItems()
		{
			codeComboBox.Items.Clear();
			gridDataTable.Rows.Clear();
			try
			{
				queryResult = dataAccess.QueryTable(Resources.StringPool.ReadString(129317));
				for (int i = 0; i < queryResult.Rows.Count; i++)
				{
					codeComboBox.Items.Add(queryResult.Rows[i][0].ToString());
					gridDataTable.Rows.Add(
					queryResult.Rows[i][0].ToString(),
					queryResult.Rows[i][1].ToString().ToLower() + queryResult.Rows[i][2].ToString().ToLower(),
					queryResult.Rows[i][3].ToString());
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// The pooled entry is always added first, and index 0 is selected, so it is the default
		/// choice even when the query fails.
		/// </summary>
		private void LoadItemNames()
		{
			itemComboBox.Items.Clear();
			itemComboBox.Items.Add(Resources.StringPool.ReadString(66525));
			try
			{
				queryResult = dataAccess.QueryTable(Resources.StringPool.ReadString(6322));
				for (int i = 0; i < queryResult.Rows.Count; i++)
				{
					itemComboBox.Items.Add(queryResult.Rows[i][0].ToString());
				}
			}
			catch
			{
			}
			try
			{
				itemComboBox.SelectedIndex = 0;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Owner-draw handler for combo boxes. An index of -1 only paints the background. Selected
		/// items use the system highlight text brush, and other items use the combo's fore color.
		/// </summary>
		private void OnComboDrawItem(object sender, DrawItemEventArgs e)
		{
			if (sender is ComboBox comboBox)
			{
				e.DrawBackground();
				if (e.Index >= 0)
				{
					StringFormat stringFormat = new StringFormat();
					stringFormat.LineAlignment = StringAlignment.Near;
					stringFormat.Alignment = StringAlignment.Near;
					Brush brush = new SolidBrush(comboBox.ForeColor);
					if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
					{
						brush = SystemBrushes.HighlightText;
					}
					e.Graphics.DrawString(comboBox.Items[e.Index].ToString(), comboBox.Font, brush, e.Bounds, stringFormat);
				}
			}
		}

		/// <summary>
		/// The context menu only opens when the current row is selected. With no current row, the
		/// property access throws and the catch cancels the menu too.
		/// </summary>
		private void OnGridContextMenuOpening(object sender, CancelEventArgs e)
		{
			try
			{
				if (!recordsGrid.CurrentRow.Selected)
				{
					e.Cancel = true;
				}
			}
			catch
			{
				e.Cancel = true;
			}
		}

		private void OnMenuClosingClearSelection(object sender, ToolStripDropDownClosingEventArgs e)
		{
			try
			{
				recordsGrid.ClearSelection();
				recordsGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Deleting counts as a row edit, so editMode moves from 0 to 1. In mode 6 the row is still
		/// removed but the mode is unchanged.
		/// </summary>
		private void OnDeleteRowClick(object sender, EventArgs e)
		{
			recordsGrid.Rows.RemoveAt(recordsGrid.CurrentRow.Index);
			UpdateTotal();
			if (editMode == 0 || editMode == 1)
			{
				editMode = 1;
			}
		}

		/// <summary>
		/// Sums column 4 as Int64 after removing a pooled string from each value. For example, rows
		/// of 1500 and 2500 give "4000", which is passed to FormatMoney. The first value that fails
		/// to parse stops the sum, shows a pooled text in the total box and returns early. It also
		/// unchecks selectAllCheckBox, with a notice, if that box was checked.
		/// </summary>
		private void UpdateTotal()
		{
			totalAmount = 0L;
			for (int i = 0; i < recordsGrid.Rows.Count; i++)
			{
				try
				{
					totalAmount += Convert.ToInt64(recordsGrid.Rows[i].Cells[4].Value.ToString().Replace(Resources.StringPool.ReadString(1765), ""));
				}
				catch
				{
					totalTextBox.Text = Resources.StringPool.ReadString(93486);
					if (selectAllCheckBox.Checked)
					{
						selectAllCheckBox.Checked = false;
						ShowNotification(Resources.StringPool.ReadString(93513), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
					}
					return;
				}
			}
			totalTextBox.Text = FormatMoney(totalAmount.ToString());
		}

		/// <summary>
		/// Clicking a check cell toggles it. The (bool) cast throws on any other cell, and the
		/// catch then copies that row's columns 0–6 into the edit fields. Column 2 goes to both
		/// fallbackTextBox and customerComboBox.
		/// </summary>
		private void OnGridCellClick(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				if (!(bool)recordsGrid.CurrentCell.Value)
				{
					recordsGrid.CurrentCell.Value = true;
					if (recordsGrid.CurrentRow.Cells[4].Value.ToString() == "")
					{
						recordsGrid.CurrentRow.Cells[4].Value = Resources.StringPool.ReadString(1377);
					}
				}
				else
				{
					recordsGrid.CurrentCell.Value = false;
				}
				// Toggling is allowed only in mode 0 or 6. It moves the form to mode 6, removes
				// the grid menu and locks the category, amount and date inputs. In mode 1 the
				// toggle is undone and a notice is shown.
				if (editMode == 0 || editMode == 6)
				{
					editMode = 6;
					recordsGrid.ContextMenuStrip = null;
					categoryComboBox.Enabled = false;
					amountTextBox.ReadOnly = true;
					dateTextBox.ReadOnly = true;
				}
				else
				{
					recordsGrid.CurrentCell.Value = false;
					ShowNotification(Resources.StringPool.ReadString(123531), Resources.StringPool.ReadString(123622), "", "", "", "", Resources.StringPool.ReadString(2203), 450, 167, false);
					return;
				}
				// hasParseError is used here as a "no row matches" flag. It stays true only if no
				// row's column 8 equals the pooled value, and in that case selectAllCheckBox is
				// checked.
				hasParseError = true;
				for (int i = 0; i < recordsGrid.RowCount; i++)
				{
					if (recordsGrid.Rows[i].Cells[8].Value.ToString() == Resources.StringPool.ReadString(73104))
					{
						if (recordsGrid.Rows[i].Cells[4].Value.ToString() == "")
						{
							// Matching rows with an empty column 4 get the same pooled value that
							// SearchWarrantyByCode treats as an empty date.
							recordsGrid.Rows[i].Cells[4].Value = Resources.StringPool.ReadString(1377);
						}
						hasParseError = false;
					}
				}
				if (hasParseError)
				{
					selectAllCheckBox.Checked = true;
				}
				else
				{
					selectAllCheckBox.Checked = false;
				}
			}
			catch
			{
				try
				{
					isDragging = true;
					codeTextBox.Text = recordsGrid.CurrentRow.Cells[0].Value.ToString();
					nameTextBox.Text = recordsGrid.CurrentRow.Cells[1].Value.ToString();
					fallbackTextBox.Text = recordsGrid.CurrentRow.Cells[2].Value.ToString();
					customerComboBox.Text = recordsGrid.CurrentRow.Cells[2].Value.ToString();
					dateTextBox.Text = recordsGrid.CurrentRow.Cells[3].Value.ToString();
					amountTextBox.Text = recordsGrid.CurrentRow.Cells[4].Value.ToString();
					quantityTextBox.Text = recordsGrid.CurrentRow.Cells[5].Value.ToString();
					codeTextBox2.Text = recordsGrid.CurrentRow.Cells[6].Value.ToString();
					isDragging = false;
				}
				catch
				{
				}
			}
			UpdateTotal();
		}

		private void OnGridCellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			try
			{
				// A right click makes the clicked cell current and selects its row, so that
				// OnGridContextMenuOpening lets the menu open. Clicks on headers give index -1 and
				// are ignored by the catch.
				if (e.Button == MouseButtons.Right)
				{
					recordsGrid.CurrentCell = recordsGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
					recordsGrid.Rows[e.RowIndex].Selected = true;
					recordsGrid.Focus();
				}
			}
			catch
			{
			}
		}

		private void OnGridClearSelection(object sender, EventArgs e)
		{
			try
			{
				recordsGrid.ClearSelection();
				recordsGrid.CurrentRow.Selected = false;
			}
			catch
			{
			}
		}

		private void OnItemComboKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				if (customerComboBox.Items.Count == 0)
				{
					fallbackTextBox.Focus();
					fallbackTextBox.SelectAll();
				}
				else
				{
					customerComboBox.Focus();
				}
			}
		}

		private void OnNoteTextKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				codeTextBox2.Focus();
				codeTextBox2.SelectAll();
			}
		}

		private void OnDateTextKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				dateTextBox.Focus();
				dateTextBox.SelectAll();
			}
		}

		private void OnClearCodeClick(object sender, EventArgs e)
		{
			codeTextBox.Text = "";
			codeTextBox.Focus();
			RefreshCodeList();
		}

		private void OnAmountTextKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				amountTextBox.Focus();
				amountTextBox.SelectAll();
			}
		}

		/// <summary>
		/// Only digits and backspace reach the text box, so FormatCurrencyText on leave works on
		/// digit-only input.
		/// </summary>
		private void OnDateTextKeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsDigit(e.KeyChar) && e.KeyChar != '\b')
			{
				e.Handled = true;
			}
		}

		private void OnDateTextLeave(object sender, EventArgs e)
		{
			FormatCurrencyText(dateTextBox);
		}

		private void OnStatusTextKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				quantityTextBox.Focus();
			}
		}

		private void OnAmountTextKeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsDigit(e.KeyChar) && e.KeyChar != '\b')
			{
				e.Handled = true;
			}
		}

		private void OnAmountTextLeave(object sender, EventArgs e)
		{
			FormatCurrencyText(amountTextBox);
		}

		private void OnStatusTextEnterFocusSave(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				saveButton.Select();
			}
		}

		/// <summary>
		/// Ctrl+L prints, Ctrl+T opens the code dropdown and focuses the code box, and Ctrl+G runs
		/// the search. Only message 256 is checked, and every other key returns false, reporting it
		/// as unhandled.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (msg.Msg == 256)
			{
				if (keyData == (Keys.L | Keys.Control))
				{
					PrintWarrantySlip();
					return true;
				}
				if (keyData == (Keys.T | Keys.Control))
				{
					codeComboBox.DroppedDown = true;
					codeTextBox.Focus();
					return true;
				}
				if (keyData == (Keys.G | Keys.Control))
				{
					SearchWarrantyByCode();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Requires a code that exists in the database, where its first column becomes recordNote,
		/// and a date that is neither empty nor the pooled placeholder. Each failed check shows a
		/// notice and returns before the grid changes.
		/// </summary>
		private void SearchWarrantyByCode()
		{
			if (codeTextBox.Text == "")
			{
				ShowNotification(Resources.StringPool.ReadString(123675), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
				codeTextBox.Focus();
				codeTextBox.Select();
				return;
			}
			recordNote = "";
			// Single quotes are doubled before the code is embedded in the query text.
			queryResult = dataAccess.ExecuteQuery(Resources.StringPool.ReadString(93151) + codeTextBox.Text.Replace("'", "''") + Resources.StringPool.ReadString(1627));
			if (queryResult.Rows.Count > 0)
			{
				recordNote = queryResult.Rows[0][0].ToString();
			}
			else
			{
				// The rejected code is kept in formattedTotal so the notice can show it after the
				// box is cleared.
				formattedTotal = codeTextBox.Text;
				codeTextBox.Focus();
				codeTextBox.Text = "";
				ShowNotification(Resources.StringPool.ReadString(93254), formattedTotal, "", "", "", "", Resources.StringPool.ReadString(2203), 350, 147, false);
				return;
			}
			if (dateTextBox.Text == "" || dateTextBox.Text == Resources.StringPool.ReadString(1377))
			{
				ShowNotification(Resources.StringPool.ReadString(80527), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
				dateTextBox.Focus();
				dateTextBox.Select();
				return;
			}
			hasParseError = false;
			// hasParseError marks that a grid row with the same code was found. That row's fields
			// are overwritten, and only the first match is updated.
			for (int i = 0; i < recordsGrid.Rows.Count; i++)
			{
				if (recordsGrid.Rows[i].Cells[0].Value.ToString() == codeTextBox.Text)
				{
					hasParseError = true;
					recordsGrid.Rows[i].Cells[1].Value = nameTextBox.Text;
					if (customerComboBox.Items.Count == 0)
					{
						recordsGrid.Rows[i].Cells[2].Value = fallbackTextBox.Text;
					}
					else
					{
						recordsGrid.Rows[i].Cells[2].Value = customerComboBox.Text;
					}
					// In mode 6, columns 3 and 4 of an existing row keep their values, because
					// those inputs are locked.
					if (editMode != 6)
					{
						recordsGrid.Rows[i].Cells[3].Value = dateTextBox.Text;
						recordsGrid.Rows[i].Cells[4].Value = amountTextBox.Text;
					}
					recordsGrid.Rows[i].Cells[5].Value = quantityTextBox.Text;
					recordsGrid.Rows[i].Cells[6].Value = codeTextBox2.Text;
					break;
				}
			}
			if (!hasParseError)
			{
				// New rows are only appended in mode 0 or 1, which moves the form to mode 1.
				// Column 8 starts false.
				if (editMode == 0 || editMode == 1)
				{
					editMode = 1;
					if (customerComboBox.Items.Count == 0)
					{
						recordsGrid.Rows.Add(
						codeTextBox.Text,
						nameTextBox.Text,
						fallbackTextBox.Text,
						dateTextBox.Text,
						amountTextBox.Text,
						quantityTextBox.Text,
						codeTextBox2.Text,
						recordNote, false);
					}
					else
					{
						recordsGrid.Rows.Add(
						codeTextBox.Text,
						nameTextBox.Text,
						customerComboBox.Text,
						dateTextBox.Text,
						amountTextBox.Text,
						quantityTextBox.Text,
						codeTextBox2.Text,
						recordNote, false);
					}
				}
				else
				{
					ShowNotification(Resources.StringPool.ReadString(129519), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
				}
			}
			// The form is reset and the total recomputed even when the add was refused.
			ResetForm();
			UpdateTotal();
		}
	}
}
