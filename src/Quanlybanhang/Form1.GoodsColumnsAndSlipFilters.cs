/*
 * Event handlers on the main form that show or hide goods-list columns, switch panels, and start
 * printing and report refreshes. Each column toggle copies its checkbox into a shared
 * bool_HangHoa_* field, runs Update_CauHinh() through dataAccess.ExecuteUpdateWithCount, then sets
 * the matching productGrid column by fixed index; UpdateGoodsColumns applies the same fields back
 * to the boxes and grid. ValidateAndPrintOrder checks the slip, may obtain a code through the
 * KhachHang_Auto dialog via the static sta_str_MaKH_NhapHang field, then opens Print. The report
 * handlers share one dispatch on str_quanlybanhang to pick which refresh routine runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quanlybanhang
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// The field is assigned before Update_CauHinh() is called, so anything that call reads
		/// from it is already the new value; column 3 is a fixed grid position, so reordering
		/// productGrid's columns would break this and UpdateGoodsColumns alike.
		/// </summary>
		private void ToggleUnitColumn(object sender, EventArgs e)
		{
			bool_HangHoa_DonViTinh = this.checkBox02.Checked;
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
			if (bool_HangHoa_DonViTinh)
			{
				this.productGrid.Columns[3].Visible = true;
				return;
			}
			this.productGrid.Columns[3].Visible = false;
		}

		private void ToggleBuyPriceColumn(object sender, EventArgs e)
		{
			// Only with the buy-price permission flag set is the box's state saved and applied;
			// without it column 5 is forced hidden, the box is unchecked and a message is shown,
			// and nothing is saved.
			if (bool_ManHinh_HangHoa_HienThiGiaMua)
			{
				bool_HangHoa_GiaMuaVao = this.checkBox03.Checked;
				dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
				if (bool_HangHoa_GiaMuaVao)
				{
					this.productGrid.Columns[5].Visible = true;
					return;
				}
				this.productGrid.Columns[5].Visible = false;
				// Unchecks the box on the hide path as well, keeping box and column 5 in step.
				this.checkBox03.Checked = false;
				return;
			}
			else
			{
				this.productGrid.Columns[5].Visible = false;
				this.checkBox03.Checked = false;
				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
				return;
			}
		}

		/// <summary>
		/// Same pattern as the unit toggle, for column 6.
		/// </summary>
		private void ToggleSellPrice1Column(object sender, EventArgs e)
		{
			bool_HangHoa_GiaBan1 = this.checkBox04.Checked;
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
			if (bool_HangHoa_GiaBan1)
			{
				this.productGrid.Columns[6].Visible = true;
				return;
			}
			this.productGrid.Columns[6].Visible = false;
		}

		/// <summary>
		/// Same pattern, for column 7.
		/// </summary>
		private void ToggleSellPrice2Column(object sender, EventArgs e)
		{
			bool_HangHoa_GiaBan2 = this.checkBox05.Checked;
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
			if (bool_HangHoa_GiaBan2)
			{
				this.productGrid.Columns[7].Visible = true;
				return;
			}
			this.productGrid.Columns[7].Visible = false;
		}

		/// <summary>
		/// checkBox01, not a higher-numbered box, drives column 8 and bool_HangHoa_GiaBan3.
		/// </summary>
		private void ToggleSellPrice3Column(object sender, EventArgs e)
		{
			bool_HangHoa_GiaBan3 = this.checkBox01.Checked;
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
			if (bool_HangHoa_GiaBan3)
			{
				this.productGrid.Columns[8].Visible = true;
				return;
			}
			this.productGrid.Columns[8].Visible = false;
		}

		/// <summary>
		/// Same pattern, for column 10.
		/// </summary>
		private void ToggleNoteColumn(object sender, EventArgs e)
		{
			bool_HangHoa_GhiChu = this.checkBox_DataGridView_HangHoa_GhiChu.Checked;
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
			if (bool_HangHoa_GhiChu)
			{
				this.productGrid.Columns[10].Visible = true;
				return;
			}
			this.productGrid.Columns[10].Visible = false;
		}

		// The goods list's columns and low-stock threshold as saved, at start (the Toggle*Column boxes save them).
		private void UpdateGoodsColumns()
		{
			this.stockQuantityTextBox.Text = Str_KiemTraSoLuongTonKho;
			this.checkBox02.Checked = bool_HangHoa_DonViTinh;
			// Checked only when the saved choice and the permission flag are both true, e.g. saved
			// true but permission false gives an unchecked box.
			this.checkBox03.Checked = bool_HangHoa_GiaMuaVao && bool_ManHinh_HangHoa_HienThiGiaMua;
			this.checkBox04.Checked = bool_HangHoa_GiaBan1;
			this.checkBox05.Checked = bool_HangHoa_GiaBan2;
			this.checkBox01.Checked = bool_HangHoa_GiaBan3;
			this.checkBox_DataGridView_HangHoa_GhiChu.Checked = bool_HangHoa_GhiChu;
			this.showDescriptionCheckBox.Checked = bool_HangHoa_MoTa;
			// Visibility is copied from the boxes just set rather than from the fields, so column
			// 5 also stays hidden when the permission flag is false.
			this.productGrid.Columns[3].Visible = this.checkBox02.Checked;
			this.productGrid.Columns[5].Visible = this.checkBox03.Checked;
			this.productGrid.Columns[6].Visible = this.checkBox04.Checked;
			this.productGrid.Columns[7].Visible = this.checkBox05.Checked;
			this.productGrid.Columns[8].Visible = this.checkBox01.Checked;
			this.productGrid.Columns[10].Visible = this.checkBox_DataGridView_HangHoa_GhiChu.Checked;
			// Column 11 has no toggle handler here; it follows bool_HangHoa_MoTa through
			// showDescriptionCheckBox.
			this.productGrid.Columns[11].Visible = this.showDescriptionCheckBox.Checked;
		}

		private void PaintFormBorder(object sender, PaintEventArgs e)
		{
			// Draws a one-pixel dim gray line on all four sides of the form's client area.
			ControlPaint.DrawBorder(e.Graphics, base.ClientRectangle, Color.DimGray, 1, ButtonBorderStyle.Solid, Color.DimGray, 1, ButtonBorderStyle.Solid, Color.DimGray, 1, ButtonBorderStyle.Solid, Color.DimGray, 1, ButtonBorderStyle.Solid);
		}

		private void PaintControlBorder2(object sender, PaintEventArgs e)
		{
			// Widths run left, top, right, bottom, so only the top and right edges of panel6 get a
			// line.
			ControlPaint.DrawBorder(e.Graphics, this.panel6.ClientRectangle, Color.DimGray, 0, ButtonBorderStyle.Solid, Color.DimGray, 1, ButtonBorderStyle.Solid, Color.DimGray, 1, ButtonBorderStyle.Solid, Color.DimGray, 0, ButtonBorderStyle.Solid);
		}

		private void HandleGridCellClick(object sender, DataGridViewCellEventArgs e)
		{
			// The connection is opened just around RecalculateTotals and closed right after it, on
			// every cell click.
			dataAccess.OpenConnection();
			this.RecalculateTotals();
			dataAccess.CloseConnection();
		}

		private void SwitchToPanelOnClick(object sender, MouseEventArgs e)
		{
			// panel8 and labelProductExtra swap places; SwitchBackPanel does the reverse.
			this.panel8.Show();
			this.labelProductExtra.Hide();
		}

		private void PaintPanelBorder(object sender, PaintEventArgs e)
		{
			ControlPaint.DrawBorder(e.Graphics, this.panel8.ClientRectangle, Color.WhiteSmoke, ButtonBorderStyle.Solid);
		}

		private void SwitchBackPanel(object sender, EventArgs e)
		{
			this.labelProductExtra.Show();
			this.panel8.Hide();
		}

		private void OpenInventoryScreen(object sender, EventArgs e)
		{
			// Without the inventory permission flag only a message is shown and no screen state
			// changes.
			if (!bool_ManHinh_HangHoa_TonKho)
			{
				ShowMessageDialog(Resources.StringPool.ReadString(67613), "", "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
				return;
			}
			// Selects tab index 2 and disables panel8; the product list label is shown only when
			// the user group equals the pooled string compared below.
			currentMode = 0;
			this.tabGoods.SelectedIndex = 2;
			this.labelProductMainActive.Enabled = true;
			this.panel8.Enabled = false;
			this.labelProductMain.Show();
			this.labelProductExtra.Hide();
			if (static_str_user_nhom == Resources.StringPool.ReadString(6514))
			{
				this.labelProductList.Show();
				this.labelProductListActive.Enabled = true;
			}
		}

		private void ValidateAndPrintOrder()
		{
			// A slip needs a sale code and at least one receipt row; each failed check shows a
			// message, moves focus and stops.
			if (this.SaleCodeTextBox.Text == "")
			{
				ShowMessageDialog(Resources.StringPool.ReadString(91601), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
				this.ReceiptNoTextBox.Focus();
				return;
			}
			if (this.ReceiptGrid.Rows.Count == 0)
			{
				ShowMessageDialog(Resources.StringPool.ReadString(81319), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
				this.textSearchKeyword.Focus();
				return;
			}
			// Cleared so that the later non-empty test is true only when the dialog in this call
			// set a code.
			sta_str_MaKH_NhapHang = "";
			if (bool_ChinhSuaNgayLamViec)
			{
				// When the work date may be edited, the user must confirm it, shown from
				// lblWorkDate, before going on.
				if (!ShowMessageDialog(Resources.StringPool.ReadString(81348), this.lblWorkDate.Text, Resources.StringPool.ReadString(81427), "", "", Resources.StringPool.ReadString(81482), Resources.StringPool.ReadString(67901), 450, 200, true))
				{
					return;
				}
			}
			KhachHang_Auto khachHang_Auto;
			// An empty StockTextBox leads to a confirmation; declining stops the print.
			if (this.StockTextBox.Text == "")
			{
				bool flag = !ShowMessageDialog(Resources.StringPool.ReadString(81489), Resources.StringPool.ReadString(91642), "", "", "", Resources.StringPool.ReadString(81482), Resources.StringPool.ReadString(67901), 450, 200, true);
				if (flag)
				{
					return;
				}
				sta_str_MaKH_NhapHang = "";
				// Without the add permission a message is shown but the method does not return, so
				// it goes on to print with the three-field Print form because StockTextBox is
				// still empty.
				if (!bool_ManHinh_NhapHang_KhachHang_Them)
				{
					ShowMessageDialog(Resources.StringPool.ReadString(81609), Resources.StringPool.ReadString(81686), "", "", "", "", Resources.StringPool.ReadString(2203), 450, 147, false);
				}
				else
				{
					khachHang_Auto = new KhachHang_Auto(this.SaleCodeTextBox.Text, this.QuantityTextBox.Text, this.ExpiryTextBox.Text, true);
					// The dialog reports its result only through the static sta_str_MaKH_NhapHang
					// field, read right after ShowDialog returns; empty means nothing was chosen
					// and printing stops.
					khachHang_Auto.ShowDialog();
					bool flag3 = sta_str_MaKH_NhapHang == "";
					if (flag3)
					{
						ShowMessageDialog(Resources.StringPool.ReadString(72527), "", "", "", "", "", Resources.StringPool.ReadString(2203), 250, 147, false);
						return;
					}
					this.StockTextBox.Text = sta_str_MaKH_NhapHang;
					this.ModelComboBox.Hide();
					this.BrandComboBox.Hide();
					this.GroupComboBox.Hide();
				}
			}
			// Combo data is reloaded only when a code was obtained in this call, inside its own
			// open/close of the connection.
			bool flag5 = sta_str_MaKH_NhapHang != "";
			if (flag5)
			{
				dataAccess.OpenConnection();
				this.LoadComboData();
				dataAccess.CloseConnection();
			}
			// Chooses the Print overload: empty StockTextBox passes the sale code, quantity and
			// expiry texts; otherwise only StockTextBox.
			bool flag7 = this.StockTextBox.Text == "";
			Print print;
			if (flag7)
			{
				print = new Print(this.ReceiptGrid, this.SaleCodeTextBox.Text, this.QuantityTextBox.Text, this.ExpiryTextBox.Text);
				print.ShowDialog();
				return;
			}
			print = new Print(this.ReceiptGrid, this.StockTextBox.Text);
			print.ShowDialog();
		}

		private void OnPrintButtonClick(object sender, EventArgs e)
		{
			this.ValidateAndPrintOrder();
		}

		private void ApplyRoleView(object sender, EventArgs e)
		{
			// Marks everything selected, then refreshes: one pooled value of str_quanlybanhang
			// runs RefreshReport3, either of two others runs RefreshReport, and any other value
			// runs neither.
			selectAllChecked = true;
			this.checkboxLabel.Image = Resources.ImageResources.Checked_Checkbox_256;
			bool flag = str_quanlybanhang == Resources.StringPool.ReadString(1377);
			if (flag)
			{
				this.RefreshReport3();
				return;
			}
			bool flag2 = str_quanlybanhang == Resources.StringPool.ReadString(1867) || str_quanlybanhang == Resources.StringPool.ReadString(1870);
			if (flag2)
			{
				this.RefreshReport();
			}
		}

		private void PrintReport3(object sender, EventArgs e)
		{
			selectAllChecked = true;
			this.checkboxLabel.Image = Resources.ImageResources.Checked_Checkbox_256;
			bool flag = str_quanlybanhang == Resources.StringPool.ReadString(1377);
			if (flag)
			{
				this.RefreshReport3();
			}
			else
			{
				bool flag2 = str_quanlybanhang == Resources.StringPool.ReadString(1867) || str_quanlybanhang == Resources.StringPool.ReadString(1870);
				if (flag2)
				{
					this.RefreshReport();
				}
			}
			// Counts rows whose column 13 equals a pooled string; rowIndex is a field, so the loop
			// leaves it equal to RowCount for any other code that reads it.
			int num = 0;
			rowIndex = 0;
			while (rowIndex < this.ImportOrdersGrid.RowCount)
			{
				try
				{
					// A null cell value throws in ToString, and the empty catch skips that row
					// without counting it.
					bool flag3 = this.ImportOrdersGrid.Rows[rowIndex].Cells[13].Value.ToString() == Resources.StringPool.ReadString(2031);
					if (flag3)
					{
						num++;
					}
				}
				catch
				{
				}
				rowIndex++;
			}
			// With no matching row only a message is shown and Print is not opened.
			bool flag4 = num == 0;
			if (flag4)
			{
				ShowMessageDialog(Resources.StringPool.ReadString(70380), "", "", "", "", "", Resources.StringPool.ReadString(2203), 200, 147, false);
				return;
			}
			Print print;
			// Same picker texts, A and A, give the title A alone; A and B give A, a pooled
			// separator string, then B.
			bool flag6 = this.printFromPicker.Text == this.printToPicker.Text;
			if (flag6)
			{
				print = new Print(3, this.printFromPicker.Text, this.ImportOrdersGrid, this.creditTextBox.Text, this.balanceTextBox.Text, this.amountPaidBox.Text, true, true, this.noteTextBox.Text);
				print.ShowDialog();
			}
			else
			{
				print = new Print(3, this.printFromPicker.Text + Resources.StringPool.ReadString(70409) + this.printToPicker.Text, this.ImportOrdersGrid, this.creditTextBox.Text, this.balanceTextBox.Text, this.amountPaidBox.Text, true, true, this.noteTextBox.Text);
				print.ShowDialog();
			}
		}

		private void FocusSearchBox3(object sender, EventArgs e)
		{
			this.searchTextBox.Select();
		}

		private void HideSuggestionPanel(object sender, EventArgs e)
		{
			// Together with ShowSuggestionPanelIfEmpty this acts as a placeholder on
			// searchTextBox: hidden here, shown again only while the text is empty.
			this.placeholderLabel.Hide();
		}

		private void OnEnterKeyApplyRole(object sender, KeyEventArgs e)
		{
			// Pressing Enter runs the same select-all and refresh dispatch as ApplyRoleView; other
			// keys do nothing.
			bool flag = e.KeyCode == Keys.Return;
			if (flag)
			{
				selectAllChecked = true;
				this.checkboxLabel.Image = Resources.ImageResources.Checked_Checkbox_256;
				bool flag2 = str_quanlybanhang == Resources.StringPool.ReadString(1377);
				if (flag2)
				{
					this.RefreshReport3();
				}
				else
				{
					bool flag3 = str_quanlybanhang == Resources.StringPool.ReadString(1867) || str_quanlybanhang == Resources.StringPool.ReadString(1870);
					if (flag3)
					{
						this.RefreshReport();
					}
				}
			}
		}

		private void ShowSuggestionPanelIfEmpty(object sender, EventArgs e)
		{
			bool flag = this.searchTextBox.Text == "";
			if (flag)
			{
				this.placeholderLabel.Show();
			}
		}

		private void UpdateCategoryPanelVisibility(object sender, EventArgs e)
		{
			// Index 1 or 7 is refused with a message and reset to 0; indices 0 and 2 to 6 show
			// panel01, and any other index, such as 8 or -1 for no selection, shows panel02.
			bool flag = this.comboBox03.SelectedIndex == 1 || this.comboBox03.SelectedIndex == 7;
			if (flag)
			{
				ShowMessageDialog(Resources.StringPool.ReadString(91725), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
				// Assigning SelectedIndex here may raise this handler again if it is wired to the
				// selection change, which then takes the index-0 path.
				this.comboBox03.SelectedIndex = 0;
			}
			else
			{
				bool flag3 = this.comboBox03.SelectedIndex == 0 || this.comboBox03.SelectedIndex == 2 || this.comboBox03.SelectedIndex == 3 || this.comboBox03.SelectedIndex == 4 || this.comboBox03.SelectedIndex == 5 || this.comboBox03.SelectedIndex == 6;
				if (flag3)
				{
					this.panel01.Show();
					this.panel02.Hide();
				}
				else
				{
					this.panel02.Show();
					this.panel01.Hide();
				}
			}
		}

		private void UpdateSecondCategoryPanelVisibility(object sender, EventArgs e)
		{
			// Same rule as for comboBox03, with panel04 in place of panel01 and panel03 in place
			// of panel02.
			bool flag = this.comboBox01.SelectedIndex == 1 || this.comboBox01.SelectedIndex == 7;
			if (flag)
			{
				ShowMessageDialog(Resources.StringPool.ReadString(91725), "", "", "", "", "", Resources.StringPool.ReadString(2203), 400, 147, false);
				this.comboBox01.SelectedIndex = 0;
			}
			else
			{
				bool flag3 = this.comboBox01.SelectedIndex == 0 || this.comboBox01.SelectedIndex == 2 || this.comboBox01.SelectedIndex == 3 || this.comboBox01.SelectedIndex == 4 || this.comboBox01.SelectedIndex == 5 || this.comboBox01.SelectedIndex == 6;
				if (flag3)
				{
					this.panel04.Show();
					this.panel03.Hide();
				}
				else
				{
					this.panel03.Show();
					this.panel04.Hide();
				}
			}
		}

		private void FocusSecondSearchBox2(object sender, EventArgs e)
		{
			this.secondSearchTextBox.Select();
		}

		private void HideSecondSuggestionPanel(object sender, EventArgs e)
		{
			// Placeholder pair for secondSearchTextBox, matching the first search box's pair.
			this.secondSuggestionPanel.Hide();
		}

		private void OnSecondEnterKeyApplyRole(object sender, KeyEventArgs e)
		{
			bool flag = e.KeyCode == Keys.Return;
			if (flag)
			{
				// The second list keeps its own select-all state and icon, and its dispatch runs
				// BuildReport3 or RunReportQuery instead of the first list's routines.
				itemsAllSelected = true;
				this.selectAllItemsIcon.Image = Resources.ImageResources.Checked_Checkbox_256;
				bool flag2 = str_quanlybanhang == Resources.StringPool.ReadString(1377);
				if (flag2)
				{
					this.BuildReport3();
				}
				else
				{
					bool flag3 = str_quanlybanhang == Resources.StringPool.ReadString(1867) || str_quanlybanhang == Resources.StringPool.ReadString(1870);
					if (flag3)
					{
						this.RunReportQuery();
					}
				}
			}
		}

		private void ShowSecondSuggestionPanelIfEmpty(object sender, EventArgs e)
		{
			bool flag = this.secondSearchTextBox.Text == "";
			if (flag)
			{
				this.secondSuggestionPanel.Show();
			}
		}

		private void ApplySecondRoleView(object sender, EventArgs e)
		{
			// Same as OnSecondEnterKeyApplyRole without the key test.
			itemsAllSelected = true;
			this.selectAllItemsIcon.Image = Resources.ImageResources.Checked_Checkbox_256;
			bool flag = str_quanlybanhang == Resources.StringPool.ReadString(1377);
			if (flag)
			{
				this.BuildReport3();
				return;
			}
			bool flag2 = str_quanlybanhang == Resources.StringPool.ReadString(1867) || str_quanlybanhang == Resources.StringPool.ReadString(1870);
			if (flag2)
			{
				this.RunReportQuery();
			}
		}
	}
}
