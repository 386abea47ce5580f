/*
 * Event handlers for a product lookup panel on Form1. Three combo boxes (name, code and category)
 * narrow rows of ProductTable or CodeTable as the user types. Enter or a pick from a drop-down
 * copies the matched row into the name, code, category and unit text boxes and makes those boxes
 * read-only. A reset handler refills the lists and makes the boxes editable again, and a print
 * handler collects grid rows into a one-column table for a Print dialog. The table-scanning
 * handlers share the form field rowIndex as their loop counter, so each one sets it to zero before
 * it scans.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Management;
using Excel = Microsoft.Office.Interop.Excel;
using Resources;

namespace Quanlybanhang
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Copies the chosen name, then takes the first ProductTable row whose column 1 equals it
		/// exactly and fills code (column 0), category (column 3) and unit (column 4). If no row
		/// matches, those three boxes keep their previous text but are still locked. Any exception
		/// is swallowed.
		/// </summary>
		private void LoadRecordByName(object sender, System.EventArgs e)
		{
			try {
				txtProductName.ReadOnly = true;
				txtProductCode.ReadOnly = true;
				txtCategory.ReadOnly = true;
				txtUnit.ReadOnly = true;
				txtProductName.Text = cboProductName.Text;
				rowIndex = 0;
				while ((rowIndex < ProductTable.Rows.Count)) {
					if (ProductTable.Rows[rowIndex][1].ToString() == cboProductName.Text) {
						txtCategory.Text = ProductTable.Rows[rowIndex][3].ToString();
						txtUnit.Text = ProductTable.Rows[rowIndex][4].ToString();
						txtProductCode.Text = ProductTable.Rows[rowIndex][0].ToString();
						break;
					}
					rowIndex++;
				}
				btnConfirm.Focus();
			} catch (Exception ex) {
			}
		}
		
		/// <summary>
		/// Does anything only while the name box is editable. It opens the list unless its first
		/// item is the placeholder that FilterNameList adds when nothing matches. An empty list
		/// makes Items[0] throw, and the exception is caught silently, so nothing opens.
		/// </summary>
		private void SelectNameAndShowList(object sender, System.EventArgs e)
		{
			try {
				if (!txtProductName.ReadOnly) {
					txtProductName.Focus();
					txtProductName.SelectAll();
				}
				if (!txtProductName.ReadOnly) {
					if (cboProductName.Items[0].ToString() != StringPool.ReadString(72041)) {
						cboProductName.DroppedDown = true;
					}
				}
			} catch (Exception ex) {
			}
		}
		
		/// <summary>
		/// Down hands the list to SelectFirstMatch along with the placeholder text. Enter fills the
		/// boxes from the first row that matches and moves focus to confirm. If no row matches, it
		/// shows a message dialog. Unlike its siblings, this handler has no try block.
		/// </summary>
		private void HandleNameComboKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.Down)) {
				SelectFirstMatch(cboProductName, StringPool.ReadString(72041));
			} else if ((e.KeyCode == Keys.Return)) {
				rowIndex = 0;
				
				while ((rowIndex < ProductTable.Rows.Count)) {
					// The typed text has Vietnamese diacritics removed and is lowercased before
					// the Contains test on column 2, so a row matches only if column 2 holds text
					// in that same form. Empty input matches the first row, because every string
					// contains "".
					if (ProductTable.Rows[rowIndex][2].ToString().Contains(RemoveVietnameseDiacritics(txtProductName.Text).ToLower())) {
						txtProductName.ReadOnly = true;
						txtProductCode.ReadOnly = true;
						txtCategory.ReadOnly = true;
						txtUnit.ReadOnly = true;
						txtProductName.Text = ProductTable.Rows[rowIndex][1].ToString();
						txtCategory.Text = ProductTable.Rows[rowIndex][3].ToString();
						txtUnit.Text = ProductTable.Rows[rowIndex][4].ToString();
						txtProductCode.Text = ProductTable.Rows[rowIndex][0].ToString();
						cboProductName.DroppedDown = false;
						btnConfirm.Focus();
						return;
					}
					rowIndex++;
				}
				ShowMessageDialog(StringPool.ReadString(98881), "", "", "", "", "", StringPool.ReadString(2203), 300, 147, false);
			}
		}
		
		/// <summary>
		/// Rebuilds the name list from every row whose column 2 contains the normalized text and
		/// adds column 1 for each match. Nothing happens while the box is read-only, which is the
		/// state the Load and Enter handlers leave it in.
		/// </summary>
		private void FilterNameList(object sender, System.EventArgs e)
		{
			if ((txtProductName.ReadOnly == false)) {
				try {
					cboProductName.Items.Clear();
					rowIndex = 0;
					while ((rowIndex < ProductTable.Rows.Count)) {
						
						if (ProductTable.Rows[rowIndex][2].ToString().Contains(RemoveVietnameseDiacritics(txtProductName.Text).ToLower())) {
							cboProductName.Items.Add(ProductTable.Rows[rowIndex][1].ToString());
						}
						rowIndex++;
					}
					// When nothing matches, the placeholder item is added and the list stays
					// closed. SelectNameAndShowList checks for this item before opening the list.
					if ((cboProductName.Items.Count == 0)) {
						cboProductName.Items.Add(StringPool.ReadString(72041));
						cboProductName.DroppedDown = false;
					} else {
						FitDropDownWidth(cboProductName);
						cboProductName.DroppedDown = true;
					}
				} catch (Exception ex) {
				}
			}
		}
		
		/// <summary>
		/// Mirrors LoadRecordByName but matches ProductTable column 0 exactly against the chosen
		/// code, then fills name, category and unit from that row.
		/// </summary>
		private void LoadRecordByCode(object sender, System.EventArgs e)
		{
			try {
				txtProductName.ReadOnly = true;
				txtProductCode.ReadOnly = true;
				txtCategory.ReadOnly = true;
				txtUnit.ReadOnly = true;
				txtProductCode.Text = cboProductCode.Text;
				rowIndex = 0;
				while ((rowIndex < ProductTable.Rows.Count)) {
					if (ProductTable.Rows[rowIndex][0].ToString() == cboProductCode.Text) {
						txtCategory.Text = ProductTable.Rows[rowIndex][3].ToString();
						txtUnit.Text = ProductTable.Rows[rowIndex][4].ToString();
						txtProductName.Text = ProductTable.Rows[rowIndex][1].ToString();
						break;
					}
					rowIndex++;
				}
				btnConfirm.Focus();
			} catch (Exception ex) {
			}
		}
		
		/// <summary>
		/// Same behaviour as SelectNameAndShowList, applied to the code box and cboProductCode.
		/// </summary>
		private void SelectCodeAndShowList(object sender, System.EventArgs e)
		{
			try {
				if (!txtProductCode.ReadOnly) {
					txtProductCode.Focus();
					txtProductCode.SelectAll();
				}
				if (!txtProductCode.ReadOnly) {
					if (cboProductCode.Items[0].ToString() != StringPool.ReadString(72041)) {
						cboProductCode.DroppedDown = true;
					}
				}
			} catch (Exception ex) {
			}
		}
		
		/// <summary>
		/// Enter searches CodeTable, not ProductTable. Its columns are ordered code, name,
		/// category, unit (0 to 3), so the indices here differ from the ProductTable handlers.
		/// </summary>
		private void HandleCodeComboKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.Down)) {
				SelectFirstMatch(cboProductCode, StringPool.ReadString(72041));
			} else if ((e.KeyCode == Keys.Return)) {
				rowIndex = 0;
				while ((rowIndex < CodeTable.Rows.Count)) {
					// The code is matched as a case-sensitive substring with no normalization. For
					// example, typing "12" matches a code "A120" before "12" if "A120" comes first
					// in the table.
					if (CodeTable.Rows[rowIndex][0].ToString().Contains(txtProductCode.Text)) {
						txtProductName.ReadOnly = true;
						txtProductCode.ReadOnly = true;
						txtCategory.ReadOnly = true;
						txtUnit.ReadOnly = true;
						txtProductName.Text = CodeTable.Rows[rowIndex][1].ToString();
						txtCategory.Text = CodeTable.Rows[rowIndex][2].ToString();
						txtUnit.Text = CodeTable.Rows[rowIndex][3].ToString();
						txtProductCode.Text = CodeTable.Rows[rowIndex][0].ToString();
						cboProductCode.DroppedDown = false;
						btnConfirm.Focus();
						return;
					}
					rowIndex++;
				}
				ShowMessageDialog(StringPool.ReadString(98824), "", "", "", "", "", StringPool.ReadString(2203), 300, 147, false);
			}
		}
		
		/// <summary>
		/// Builds the code list from CodeTable column 0 and uses the same substring test as Enter,
		/// so the list and Enter agree on which codes match.
		/// </summary>
		private void FilterCodeList(object sender, System.EventArgs e)
		{
			if ((txtProductCode.ReadOnly == false)) {
				try {
					cboProductCode.Items.Clear();
					rowIndex = 0;
					while ((rowIndex < CodeTable.Rows.Count)) {
						if (CodeTable.Rows[rowIndex][0].ToString().Contains(txtProductCode.Text)) {
							cboProductCode.Items.Add(CodeTable.Rows[rowIndex][0].ToString());
						}
						rowIndex++;
					}
					if ((cboProductCode.Items.Count == 0)) {
						cboProductCode.Items.Add(StringPool.ReadString(72041));
						cboProductCode.DroppedDown = false;
					} else {
						FitDropDownWidth(cboProductCode);
						cboProductCode.DroppedDown = true;
					}
				} catch (Exception ex) {
				}
			}
		}
		
		/// <summary>
		/// Matches category column 3 exactly. Several products can share a category, so the first
		/// product in table order supplies the name, code and unit.
		/// </summary>
		private void LoadRecordByDetail(object sender, System.EventArgs e)
		{
			try {
				txtProductName.ReadOnly = true;
				txtProductCode.ReadOnly = true;
				txtCategory.ReadOnly = true;
				txtUnit.ReadOnly = true;
				txtCategory.Text = cboCategory.Text;
				rowIndex = 0;
				while ((rowIndex < ProductTable.Rows.Count)) {
					if (ProductTable.Rows[rowIndex][3].ToString() == cboCategory.Text) {
						txtProductName.Text = ProductTable.Rows[rowIndex][1].ToString();
						txtUnit.Text = ProductTable.Rows[rowIndex][4].ToString();
						txtProductCode.Text = ProductTable.Rows[rowIndex][0].ToString();
						break;
					}
					rowIndex++;
				}
				btnConfirm.Focus();
			} catch (Exception ex) {
			}
		}
		
		/// <summary>
		/// Same behaviour as SelectNameAndShowList, applied to the category box and cboCategory.
		/// </summary>
		private void SelectDetailAndShowList(object sender, System.EventArgs e)
		{
			try {
				if (!txtCategory.ReadOnly) {
					txtCategory.Focus();
					txtCategory.SelectAll();
				}
				if (!txtCategory.ReadOnly) {
					if (cboCategory.Items[0].ToString() != StringPool.ReadString(72041)) {
						cboCategory.DroppedDown = true;
					}
				}
			} catch (Exception ex) {
			}
		}
		
		/// <summary>
		/// Enter sends focus to salesDebtViewButton, not btnConfirm as the name and code handlers
		/// do. This branch runs inside a try, so a failure in the scan or in the dialog is
		/// swallowed.
		/// </summary>
		private void HandleDetailComboKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.Down)) {
				SelectFirstMatch(cboCategory, StringPool.ReadString(72041));
			} else if ((e.KeyCode == Keys.Return)) {
				try {
					rowIndex = 0;
					while ((rowIndex < ProductTable.Rows.Count)) {
						if (ProductTable.Rows[rowIndex][3].ToString().Contains(txtCategory.Text)) {
							txtProductName.ReadOnly = true;
							txtProductCode.ReadOnly = true;
							txtCategory.ReadOnly = true;
							txtUnit.ReadOnly = true;
							txtProductCode.Text = ProductTable.Rows[rowIndex][0].ToString();
							txtCategory.Text = ProductTable.Rows[rowIndex][3].ToString();
							txtUnit.Text = ProductTable.Rows[rowIndex][4].ToString();
							txtProductName.Text = ProductTable.Rows[rowIndex][1].ToString();
							cboCategory.DroppedDown = false;
							salesDebtViewButton.Focus();
							return;
						}
						rowIndex++;
					}
					ShowMessageDialog(StringPool.ReadString(98940), "", "", "", "", "", StringPool.ReadString(2203), 300, 147, false);
				} catch (Exception ex) {
				}
			}
		}
		
		/// <summary>
		/// Adds one entry for each matching row, not each distinct category. A category shared by
		/// three products therefore appears three times.
		/// </summary>
		private void FilterDetailList(object sender, System.EventArgs e)
		{
			if ((txtCategory.ReadOnly == false)) {
				try {
					cboCategory.Items.Clear();
					rowIndex = 0;
					while ((rowIndex < ProductTable.Rows.Count)) {
						if (ProductTable.Rows[rowIndex][3].ToString().Contains(txtCategory.Text)) {
							cboCategory.Items.Add(ProductTable.Rows[rowIndex][3].ToString());
						}
						rowIndex++;
					}
					if ((cboCategory.Items.Count == 0)) {
						cboCategory.Items.Add(StringPool.ReadString(72041));
						cboCategory.DroppedDown = false;
					} else {
						FitDropDownWidth(cboCategory);
						cboCategory.DroppedDown = true;
					}
				} catch (Exception ex) {
				}
			}
		}
		
		/// <summary>
		/// The boxes are locked first and unlocked only after their texts are cleared. The Filter
		/// handlers act only on editable boxes, so they stay idle through the reset.
		/// </summary>
		private void ClearFormAndReloadLists(object sender, System.EventArgs e)
		{
			txtProductName.ReadOnly = true;
			txtProductCode.ReadOnly = true;
			txtCategory.ReadOnly = true;
			txtUnit.ReadOnly = true;
			cboProductCode.Items.Clear();
			cboProductName.Items.Clear();
			cboCategory.Items.Clear();
			rowIndex = 0;
			while ((rowIndex < ProductTable.Rows.Count)) {
				cboProductCode.Items.Add(ProductTable.Rows[rowIndex][0].ToString());
				cboProductName.Items.Add(ProductTable.Rows[rowIndex][1].ToString());
				// Rows with an empty category are left out of the category list only. The code and
				// name lists take every row, duplicates included.
				if ((ProductTable.Rows[rowIndex][3].ToString() != "")) {
					cboCategory.Items.Add(ProductTable.Rows[rowIndex][3].ToString());
				}
				rowIndex++;
			}
			txtProductName.Text = "";
			txtProductCode.Text = "";
			txtCategory.Text = "";
			txtUnit.Text = "";
			txtProductName.ReadOnly = false;
			txtProductCode.ReadOnly = false;
			txtCategory.ReadOnly = false;
			txtUnit.ReadOnly = false;
			txt_tennhom.Text = "";
			zzzzgridviewtam.Rows.Clear();
			cobo_loaibh.SelectedIndex = -1;
			comment.Text = "";
		}
		
		/// <summary>
		/// Builds itemTable from column 0 of the selected rows of dgvSelected.
		/// </summary>
		private void PrintSelectedRows(object sender, System.EventArgs e)
		{
			itemTable = new DataTable();
			itemTable.Columns.Add(StringPool.ReadString(68792));
			rowIndex = 0;
			while ((rowIndex < dgvSelected.RowCount)) {
				if (dgvSelected.Rows[rowIndex].Selected) {
					itemTable.Rows.Add(new string[] {dgvSelected.Rows[rowIndex].Cells[0].Value.ToString()});
				}
				rowIndex++;
			}
			bool bool_check = false;
			rowIndex = 0;
			while ((rowIndex < itemTable.Rows.Count)) {
				if (itemTable.Rows[rowIndex][0].ToString().Contains(StringPool.ReadString(68809))) {
					bool_check = true;
				}
				rowIndex++;
			}
			// If nothing is selected, or any selected value contains the StringPool 68809 text,
			// the selection is discarded and every row of the grid is used.
			if ((bool_check || (itemTable.Rows.Count == 0))) {
				itemTable = new DataTable();
				itemTable.Columns.Add(StringPool.ReadString(68792));
				rowIndex = 0;
				while ((rowIndex < dgvSelected.RowCount)) {
					itemTable.Rows.Add(new string[] {dgvSelected.Rows[rowIndex].Cells[0].Value.ToString()});
					rowIndex++;
				}
			}
			// Both static fields are set before the optional ChuyenKhachHang dialog and are passed
			// to Print after it closes. ChuyenKhachHang is skipped when str_quanlybanhang equals
			// the StringPool 1870 text.
			static_Str_MKH = "";
			static_int_giamacdinh = int_LoaiKhachHang;
			if ((str_quanlybanhang != StringPool.ReadString(1870))) {
				ChuyenKhachHang Taokhachhang2 = new ChuyenKhachHang(1);
				Taokhachhang2.ShowDialog();
			}
			Print printForm = new Print(15, itemTable, static_Str_MKH, static_int_giamacdinh);
			printForm.ShowDialog();
		}
		
		/// <summary>
		/// Flips the boolean in the current cell of secondSearchResultsGrid. A null or non-boolean
		/// value makes the cast throw, the exception is caught, and the cell is left unchanged.
		/// </summary>
		private void ToggleFirstGridCheckBox(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			try {
				if (!((bool)secondSearchResultsGrid.CurrentCell.Value)) {
					secondSearchResultsGrid.CurrentCell.Value = true;
				} else {
					secondSearchResultsGrid.CurrentCell.Value = false;
				}
			} catch (Exception ex) {
			}
		}
		
		/// <summary>
		/// Same flip applied to the current cell of tabglist_vtdp.
		/// </summary>
		private void ToggleSecondGridCheckBox(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			try {
				if (!((bool)tabglist_vtdp.CurrentCell.Value)) {
					tabglist_vtdp.CurrentCell.Value = true;
				} else {
					tabglist_vtdp.CurrentCell.Value = false;
				}
			} catch (Exception ex) {
			}
		}
		
		/// <summary>
		/// Filters key presses in a TextBox by parsing only the pressed character, not the whole
		/// text. The cast of sender throws if the handler is attached to any other control type.
		/// </summary>
		private void AllowOnlyNumericKeys(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			System.Windows.Forms.TextBox cboSummaryFilter = (System.Windows.Forms.TextBox)sender;
			double number = 0;
			string _with1 = (new char?(e.KeyChar)).ToString();
			// Characters with these four codes return early without setting Handled, so they
			// always reach the box.
			int[] arr = new int[]{3, 8, 22, 24};
			foreach (int num in arr) {
				if (e.KeyChar.Equals(Convert.ToChar(num))) {
					return;
				}
			}
			// When the key equals the StringPool 1374 text and the box text lacks it, or has it
			// only at index 0, the StringPool 1377 text is appended so the pair can pass the parse
			// below.
			if (_with1 == StringPool.ReadString(1374)) {
				if ((cboSummaryFilter.Text.IndexOf(StringPool.ReadString(1374)) <= 0)) {
					_with1 += StringPool.ReadString(1377);
				}
			}
			// A key is suppressed when its string does not parse as a double. For example, "5"
			// parses, so Handled is false and the key is kept, while "a" fails, so Handled is true
			// and the key is dropped.
			e.Handled = !double.TryParse(_with1.ToString(), out number);
		}
	}
}
