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
		private void LoadRecordByName(object sender, System.EventArgs e)
		{
			try {
				txt_mahang.ReadOnly = true;
				txtEntry.ReadOnly = true;
				txt_tenrutgon.ReadOnly = true;
				txt_dvt.ReadOnly = true;
				txt_mahang.Text = QuaternaryNameCombo.Text;
				rowIndex = 0;
				while ((rowIndex < ProductTable.Rows.Count)) {
					if (ProductTable.Rows[rowIndex][1].ToString() == QuaternaryNameCombo.Text) {
						txt_tenrutgon.Text = ProductTable.Rows[rowIndex][3].ToString();
						txt_dvt.Text = ProductTable.Rows[rowIndex][4].ToString();
						txtEntry.Text = ProductTable.Rows[rowIndex][0].ToString();
						break;
					}
					rowIndex++;
				}
				btnConfirm.Focus();
			} catch (Exception ex) {
			}
		}
		
		private void SelectNameAndShowList(object sender, System.EventArgs e)
		{
			try {
				if (!txt_mahang.ReadOnly) {
					txt_mahang.Focus();
					txt_mahang.SelectAll();
				}
				if (!txt_mahang.ReadOnly) {
					if (QuaternaryNameCombo.Items[0].ToString() != StringPool.ReadString(72041)) {
						QuaternaryNameCombo.DroppedDown = true;
					}
				}
			} catch (Exception ex) {
			}
		}
		
		private void HandleNameComboKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.Down)) {
				QuaternaryNameCombo.Focus();
				QuaternaryNameCombo.SelectedIndex = 0;
			} else if ((e.KeyCode == Keys.Return)) {
				rowIndex = 0;
				
				while ((rowIndex < ProductTable.Rows.Count)) {
					if (ProductTable.Rows[rowIndex][2].ToString().Contains(txt_mahang.Text)) {
						txt_mahang.ReadOnly = true;
						txtEntry.ReadOnly = true;
						txt_tenrutgon.ReadOnly = true;
						txt_dvt.ReadOnly = true;
						txt_mahang.Text = ProductTable.Rows[rowIndex][1].ToString();
						txt_tenrutgon.Text = ProductTable.Rows[rowIndex][3].ToString();
						txt_dvt.Text = ProductTable.Rows[rowIndex][4].ToString();
						txtEntry.Text = ProductTable.Rows[rowIndex][0].ToString();
						QuaternaryNameCombo.DroppedDown = false;
						btnConfirm.Focus();
						return;
					}
					rowIndex++;
				}
				ShowMessageDialog(StringPool.ReadString(98881), "", "", "", "", "", StringPool.ReadString(2203), 300, 147, false);
			}
		}
		
		private void FilterNameList(object sender, System.EventArgs e)
		{
			if ((txt_mahang.ReadOnly == false)) {
				try {
					QuaternaryNameCombo.Items.Clear();
					rowIndex = 0;
					while ((rowIndex < ProductTable.Rows.Count)) {
						
						if (ProductTable.Rows[rowIndex][2].ToString().Contains(RemoveVietnameseDiacritics(txt_mahang.Text).ToLower())) {
							QuaternaryNameCombo.Items.Add(ProductTable.Rows[rowIndex][1].ToString());
						}
						rowIndex++;
					}
					if ((QuaternaryNameCombo.Items.Count == 0)) {
						QuaternaryNameCombo.Items.Add(StringPool.ReadString(72041));
						QuaternaryNameCombo.DroppedDown = false;
					} else {
						FitDropDownWidth(QuaternaryNameCombo);
						QuaternaryNameCombo.DroppedDown = true;
					}
				} catch (Exception ex) {
				}
			}
		}
		
		private void LoadRecordByCode(object sender, System.EventArgs e)
		{
			try {
				txt_mahang.ReadOnly = true;
				txtEntry.ReadOnly = true;
				txt_tenrutgon.ReadOnly = true;
				txt_dvt.ReadOnly = true;
				txtEntry.Text = QuaternaryCodeCombo.Text;
				rowIndex = 0;
				while ((rowIndex < ProductTable.Rows.Count)) {
					if (ProductTable.Rows[rowIndex][0].ToString() == QuaternaryCodeCombo.Text) {
						txt_tenrutgon.Text = ProductTable.Rows[rowIndex][3].ToString();
						txt_dvt.Text = ProductTable.Rows[rowIndex][4].ToString();
						txt_mahang.Text = ProductTable.Rows[rowIndex][1].ToString();
						break;
					}
					rowIndex++;
				}
				btnConfirm.Focus();
			} catch (Exception ex) {
			}
		}
		
		private void SelectCodeAndShowList(object sender, System.EventArgs e)
		{
			try {
				if (!txtEntry.ReadOnly) {
					txtEntry.Focus();
					txtEntry.SelectAll();
				}
				if (!txtEntry.ReadOnly) {
					if (QuaternaryCodeCombo.Items[0].ToString() != StringPool.ReadString(72041)) {
						QuaternaryCodeCombo.DroppedDown = true;
					}
				}
			} catch (Exception ex) {
			}
		}
		
		private void HandleCodeComboKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.Down)) {
				QuaternaryCodeCombo.Focus();
				QuaternaryCodeCombo.SelectedIndex = 0;
			} else if ((e.KeyCode == Keys.Return)) {
				rowIndex = 0;
				while ((rowIndex < CodeTable.Rows.Count)) {
					if (CodeTable.Rows[rowIndex][0].ToString().Contains(txtEntry.Text)) {
						txt_mahang.ReadOnly = true;
						txtEntry.ReadOnly = true;
						txt_tenrutgon.ReadOnly = true;
						txt_dvt.ReadOnly = true;
						txt_mahang.Text = CodeTable.Rows[rowIndex][1].ToString();
						txt_tenrutgon.Text = CodeTable.Rows[rowIndex][2].ToString();
						txt_dvt.Text = CodeTable.Rows[rowIndex][3].ToString();
						txtEntry.Text = CodeTable.Rows[rowIndex][0].ToString();
						QuaternaryCodeCombo.DroppedDown = false;
						btnConfirm.Focus();
						return;
					}
					rowIndex++;
				}
				ShowMessageDialog(StringPool.ReadString(98824), "", "", "", "", "", StringPool.ReadString(2203), 300, 147, false);
			}
		}
		
		private void FilterCodeList(object sender, System.EventArgs e)
		{
			if ((txtEntry.ReadOnly == false)) {
				try {
					QuaternaryCodeCombo.Items.Clear();
					rowIndex = 0;
					while ((rowIndex < CodeTable.Rows.Count)) {
						if (CodeTable.Rows[rowIndex][0].ToString().Contains(txtEntry.Text)) {
							QuaternaryCodeCombo.Items.Add(CodeTable.Rows[rowIndex][0].ToString());
						}
						rowIndex++;
					}
					if ((QuaternaryCodeCombo.Items.Count == 0)) {
						QuaternaryCodeCombo.Items.Add(StringPool.ReadString(72041));
						QuaternaryCodeCombo.DroppedDown = false;
					} else {
						FitDropDownWidth(QuaternaryCodeCombo);
						QuaternaryCodeCombo.DroppedDown = true;
					}
				} catch (Exception ex) {
				}
			}
		}
		
		private void LoadRecordByDetail(object sender, System.EventArgs e)
		{
			try {
				txt_mahang.ReadOnly = true;
				txtEntry.ReadOnly = true;
				txt_tenrutgon.ReadOnly = true;
				txt_dvt.ReadOnly = true;
				txt_tenrutgon.Text = QuaternaryDetailCombo.Text;
				rowIndex = 0;
				while ((rowIndex < ProductTable.Rows.Count)) {
					if (ProductTable.Rows[rowIndex][3].ToString() == QuaternaryDetailCombo.Text) {
						txt_mahang.Text = ProductTable.Rows[rowIndex][1].ToString();
						txt_dvt.Text = ProductTable.Rows[rowIndex][4].ToString();
						txtEntry.Text = ProductTable.Rows[rowIndex][0].ToString();
						break;
					}
					rowIndex++;
				}
				btnConfirm.Focus();
			} catch (Exception ex) {
			}
		}
		
		private void SelectDetailAndShowList(object sender, System.EventArgs e)
		{
			try {
				if (!txt_tenrutgon.ReadOnly) {
					txt_tenrutgon.Focus();
					txt_tenrutgon.SelectAll();
				}
				if (!txt_tenrutgon.ReadOnly) {
					if (QuaternaryDetailCombo.Items[0].ToString() != StringPool.ReadString(72041)) {
						QuaternaryDetailCombo.DroppedDown = true;
					}
				}
			} catch (Exception ex) {
			}
		}
		
		private void HandleDetailComboKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.Down)) {
				QuaternaryDetailCombo.Focus();
				QuaternaryDetailCombo.SelectedIndex = 0;
			} else if ((e.KeyCode == Keys.Return)) {
				try {
					rowIndex = 0;
					while ((rowIndex < ProductTable.Rows.Count)) {
						if (ProductTable.Rows[rowIndex][3].ToString().Contains(txt_tenrutgon.Text)) {
							txt_mahang.ReadOnly = true;
							txtEntry.ReadOnly = true;
							txt_tenrutgon.ReadOnly = true;
							txt_dvt.ReadOnly = true;
							txtEntry.Text = ProductTable.Rows[rowIndex][0].ToString();
							txt_tenrutgon.Text = ProductTable.Rows[rowIndex][3].ToString();
							txt_dvt.Text = ProductTable.Rows[rowIndex][4].ToString();
							txt_mahang.Text = ProductTable.Rows[rowIndex][1].ToString();
							QuaternaryDetailCombo.DroppedDown = false;
							actionButton.Focus();
							return;
						}
						rowIndex++;
					}
					ShowMessageDialog(StringPool.ReadString(98940), "", "", "", "", "", StringPool.ReadString(2203), 300, 147, false);
				} catch (Exception ex) {
				}
			}
		}
		
		private void FilterDetailList(object sender, System.EventArgs e)
		{
			if ((txt_tenrutgon.ReadOnly == false)) {
				try {
					QuaternaryDetailCombo.Items.Clear();
					rowIndex = 0;
					while ((rowIndex < ProductTable.Rows.Count)) {
						if (ProductTable.Rows[rowIndex][3].ToString().Contains(txt_tenrutgon.Text)) {
							QuaternaryDetailCombo.Items.Add(ProductTable.Rows[rowIndex][3].ToString());
						}
						rowIndex++;
					}
					if ((QuaternaryDetailCombo.Items.Count == 0)) {
						QuaternaryDetailCombo.Items.Add(StringPool.ReadString(72041));
						QuaternaryDetailCombo.DroppedDown = false;
					} else {
						FitDropDownWidth(QuaternaryDetailCombo);
						QuaternaryDetailCombo.DroppedDown = true;
					}
				} catch (Exception ex) {
				}
			}
		}
		
		private void ClearFormAndReloadLists(object sender, System.EventArgs e)
		{
			txt_mahang.ReadOnly = true;
			txtEntry.ReadOnly = true;
			txt_tenrutgon.ReadOnly = true;
			txt_dvt.ReadOnly = true;
			QuaternaryCodeCombo.Items.Clear();
			QuaternaryNameCombo.Items.Clear();
			QuaternaryDetailCombo.Items.Clear();
			rowIndex = 0;
			while ((rowIndex < ProductTable.Rows.Count)) {
				QuaternaryCodeCombo.Items.Add(ProductTable.Rows[rowIndex][0].ToString());
				QuaternaryNameCombo.Items.Add(ProductTable.Rows[rowIndex][1].ToString());
				if ((ProductTable.Rows[rowIndex][3].ToString() != "")) {
					QuaternaryDetailCombo.Items.Add(ProductTable.Rows[rowIndex][3].ToString());
				}
				rowIndex++;
			}
			txt_mahang.Text = "";
			txtEntry.Text = "";
			txt_tenrutgon.Text = "";
			txt_dvt.Text = "";
			txt_mahang.ReadOnly = false;
			txtEntry.ReadOnly = false;
			txt_tenrutgon.ReadOnly = false;
			txt_dvt.ReadOnly = false;
			txt_tennhom.Text = "";
			zzzzgridviewtam.Rows.Clear();
			cobo_loaibh.SelectedIndex = -1;
			comment.Text = "";
		}
		
		private void PrintSelectedRows(object sender, System.EventArgs e)
		{
			itemTable = new DataTable();
			DataColumn column = itemTable.Columns.Add(StringPool.ReadString(68792));
			rowIndex = 0;
			while ((rowIndex < dgvSelected.RowCount)) {
				if (dgvSelected.Rows[rowIndex].Selected) {
					DataRow newRow = itemTable.Rows.Add(new string[] {dgvSelected.Rows[rowIndex].Cells[0].Value.ToString()});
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
			if ((bool_check || (itemTable.Rows.Count == 0))) {
				itemTable = new DataTable();
				itemTable.Columns.Add(StringPool.ReadString(68792));
				rowIndex = 0;
				while ((rowIndex < dgvSelected.RowCount)) {
					DataRow newRow = itemTable.Rows.Add(new string[] {dgvSelected.Rows[rowIndex].Cells[0].Value.ToString()});
					rowIndex++;
				}
			}
			static_Str_MKH = "";
			static_int_giamacdinh = int_LoaiKhachHang;
			if ((str_quanlybanhang != StringPool.ReadString(1870))) {
				ChuyenKhachHang Taokhachhang2 = new ChuyenKhachHang(1);
				Taokhachhang2.ShowDialog();
			}
			Print printForm = new Print(15, itemTable, static_Str_MKH, static_int_giamacdinh);
			printForm.ShowDialog();
		}
		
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
		
		private void AllowOnlyNumericKeys(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			System.Windows.Forms.TextBox textBox1 = (System.Windows.Forms.TextBox)sender;
			double number = 0;
			string _with1 = (new char?(e.KeyChar)).ToString();
			int[] arr = new int[]{3, 8, 22, 24};
			foreach (int num in arr) {
				if (e.KeyChar.Equals(Convert.ToChar(num))) {
					return;
				}
			}
			if (_with1 == StringPool.ReadString(1374)) {
				if ((textBox1.Text.IndexOf(StringPool.ReadString(1374)) <= 0)) {
					_with1 += StringPool.ReadString(1377);
				}
			}
			e.Handled = !double.TryParse(_with1.ToString(), out number);
		}
	}
}
