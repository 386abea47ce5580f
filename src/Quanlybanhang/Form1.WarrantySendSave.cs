/*
 * Saves a warranty-send ticket built from the rows of itemsGrid, and handles the controls around
 * the warranty list. SaveAndPrintWarranty first checks the grid, the work-date confirmation and
 * the customer. It then opens the connection and checks each row's quantity against
 * HangHoa.SoLuongGiu. After that it builds two text summaries of the rows, inserts one BaoHanh_Gui
 * record, runs one update per row, reloads the result list and offers a print preview. OnSaveClick
 * guards it by rejecting single quotes in ExtraTextBox. The other handlers toggle selection in
 * resultGrid2, switch panels by mode and rerun SearchWarrantyRecords between OpenConnection and
 * CloseConnection. The methods share the rowIndex field as their loop counter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Quanlybanhang
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Each exit taken after OpenConnection closes the connection before it shows its message.
		/// ResetDebtForm is reached only when the whole try block finishes, so a rejected or failed
		/// save leaves the form as it was.
		/// </summary>
		private void SaveAndPrintWarranty()
		{
			string str = "";
			// str is spliced into the HangHoa select and the per-row update, between the fixed
			// query text and the quoted code.
			if (Form1.int_GiaoDienBaoHanh == 0)
			{
				str = "";
			}
			if (this.itemsGrid.Rows.Count == 0)
			{
				ShowMessageDialog("Bạn phải điền số Serial vào danh sách mã Bảo Hành!", "", "", "", "", "", "Không", 450, 147, false);
				return;
			}
			Form1.sta_str_MaKH_BanHang = "";
			// While the working date is being edited, the user must confirm it; choosing the
			// second button returns with nothing saved.
			if (Form1.bool_ChinhSuaNgayLamViec && !ShowMessageDialog("Bạn có chắc muốn chỉnh sửa ngày ghi sổ không?", this.lblWorkDate.Text, "Khi chỉnh sửa ngày ghi sổ, bạn sẽ phải chỉnh sửa lại tất cả dữ liệu có trước ngày này!", "", "", "Sửa ngày", "Xem lại", 450, 200, true))
			{
				return;
			}
			// An empty OriginTextBox means no customer is set. sta_str_MaKH_NhapHang is cleared
			// before the KhachHang_Auto dialog, so an empty value afterwards means the dialog
			// produced no code and the save stops.
			if (this.OriginTextBox.Text == "")
			{
				if (!ShowMessageDialog("Phiếu Bảo Hành này chưa xác định thông tin khách hàng!", "Bạn vui lòng điền thông tin khách hàng hoặc", "", "", "", "Sửa ngày", "Xem lại", 450, 200, true))
				{
					return;
				}
				Form1.sta_str_MaKH_NhapHang = "";
				if (!Form1.bool_ManHinh_NhapHang_KhachHang_Them)
				{
					ShowMessageDialog("Bạn đã sai thông tin khách hàng!", "Số điện thoại - Tên khách hàng đang không trùng khớp trên máy bạn!", "", "", "", "", "Không", 450, 147, false);
					return;
				}
				KhachHang_Auto khachHang_Auto = new KhachHang_Auto(this.DebtAmountTextBox.Text, this.SalePriceTextBox.Text, this.PaidTextBox.Text, true);
				khachHang_Auto.ShowDialog();
				if (Form1.sta_str_MaKH_NhapHang == "")
				{
					ShowMessageDialog("Quá trình thiết lập khách hàng không thành công!", "", "", "", "", "", "Không", 250, 147, false);
					return;
				}
				this.OriginTextBox.Text = Form1.sta_str_MaKH_NhapHang;
			}
			try
			{
				this.dataAccess.OpenConnection();
				// Reloads combo data while the connection is open whenever a customer code is held
				// in sta_str_MaKH_NhapHang.
				if (Form1.sta_str_MaKH_NhapHang != "")
				{
					this.LoadComboData();
				}
				// This is the first pass, and it writes nothing. For each row it looks up
				// SoLuongGiu by the code in column 0 (quotes doubled) and compares it with column
				// 3 after removing commas. For example, "1,200" becomes 1200, and against a stored
				// 1000 the save is refused. A code that is not found also refuses it, so no row is
				// written unless every row passes.
				this.rowIndex = 0;
				while (this.rowIndex < this.itemsGrid.RowCount)
				{
					string[] query = new string[5];
					query[0] = "SELECT CAST(SoLuongGiu AS INTEGER) FROM HangHoa WHERE Ma =";
					query[1] = str;
					query[2] = " '";
					query[3] = this.itemsGrid.Rows[this.rowIndex].Cells[0].Value.ToString().Replace("'", "''");
					query[4] = "'";
					this.resultTable = this.dataAccess.QueryTable(string.Concat(query));
					if (this.resultTable.Rows.Count > 0)
					{
						this.storedValue = Convert.ToInt64(this.resultTable.Rows[0][0].ToString());
						this.enteredValue = Convert.ToInt64(this.itemsGrid.Rows[this.rowIndex].Cells[3].Value.ToString().Replace(",", ""));
						if (this.enteredValue > this.storedValue)
						{
							this.dataAccess.CloseConnection();
							ShowMessageDialog("Hệ thống xóa bỏ phiếu Bảo Hành!", "Số điện thoại khách hàng: " + this.itemsGrid.Rows[this.rowIndex].Cells[0].Value.ToString(), "Lỗi tồn tại: " + this.enteredValue.ToString(), "Lợi nhuận hệ thống: " + this.storedValue.ToString(), "", "", "Xem lại", 500, 250, false);
							return;
						}
					}
					else
					{
						this.dataAccess.CloseConnection();
						ShowMessageDialog("Hệ thống xóa bỏ phiếu Bảo Hành!", "Hệ Thống không tìm thấy dòng mã Bảo Hành: " + this.itemsGrid.Rows[this.rowIndex].Cells[0].Value.ToString(), "", "", "", "", "Không", 370, 147, false);
						return;
					}
					this.rowIndex++;
				}
				// The second pass accumulates two strings. itemName gets, for each row, cells 0 to
				// 3, then "0" plus two separators plus cell 4, then cell 5, a pooled string and
				// the numbers 2, 3 and 4, each followed by the same pooled separator. itemNames
				// appends "-" before cells 0, 1, 2 and 4, so cells A,B,C,E give "-A-B-C-E".
				this.itemName = "";
				this.itemNames = "";
				this.rowIndex = 0;
				while (this.rowIndex < this.itemsGrid.RowCount)
				{
					// The catch only rethrows, so a null cell makes ToString throw, and the outer
					// handler reports the save as failed.
					try
					{
						object[] parts = new object[21];
						parts[0] = this.itemName;
						parts[1] = this.itemsGrid.Rows[this.rowIndex].Cells[0].Value.ToString();
						parts[2] = Resources.StringPool.ReadString(1856);
						parts[3] = this.itemsGrid.Rows[this.rowIndex].Cells[1].Value.ToString();
						parts[4] = Resources.StringPool.ReadString(1856);
						parts[5] = this.itemsGrid.Rows[this.rowIndex].Cells[2].Value.ToString();
						parts[6] = Resources.StringPool.ReadString(1856);
						parts[7] = this.itemsGrid.Rows[this.rowIndex].Cells[3].Value.ToString();
						parts[8] = Resources.StringPool.ReadString(1856);
						parts[9] = "0" + Resources.StringPool.ReadString(1856) + Resources.StringPool.ReadString(1856) + this.itemsGrid.Rows[this.rowIndex].Cells[4].Value.ToString();
						parts[10] = Resources.StringPool.ReadString(1856);
						parts[11] = this.itemsGrid.Rows[this.rowIndex].Cells[5].Value.ToString();
						parts[12] = Resources.StringPool.ReadString(1856);
						parts[13] = Resources.StringPool.ReadString(73104);
						parts[14] = Resources.StringPool.ReadString(1856);
						parts[15] = 2;
						parts[16] = Resources.StringPool.ReadString(1856);
						parts[17] = 3;
						parts[18] = Resources.StringPool.ReadString(1856);
						parts[19] = 4;
						parts[20] = Resources.StringPool.ReadString(1856);
						this.itemName = string.Concat(parts);
						string[] names = new string[9];
						names[0] = this.itemNames;
						names[1] = "-";
						names[2] = this.itemsGrid.Rows[this.rowIndex].Cells[0].Value.ToString();
						names[3] = "-";
						names[4] = this.itemsGrid.Rows[this.rowIndex].Cells[1].Value.ToString();
						names[5] = "-";
						names[6] = this.itemsGrid.Rows[this.rowIndex].Cells[2].Value.ToString();
						names[7] = "-";
						names[8] = this.itemsGrid.Rows[this.rowIndex].Cells[4].Value.ToString();
						this.itemNames = string.Concat(names);
					}
					catch
					{
						throw;
					}
					this.rowIndex++;
				}
				// Trims the final five characters of the accumulated itemName. If itemName had
				// fewer than five characters, Remove would throw into the outer catch.
				this.itemName = this.itemName.Remove(this.itemName.Length - 5);
				// itemNames is stored lowercased and without diacritics.
				this.itemNames = this.RemoveVietnameseDiacritics(this.itemNames).ToLower();
				// The same generated code is used for the insert and for the print dialog.
				this.warrantyCode = this.GenerateTicketCode(true);
				// Both date strings default to now. When the working date is being edited,
				// str_NgayLamViec is pushed into the picker and the picker's value replaces both.
				// values[23] still takes the current clock time.
				DateTime value = DateTime.Now;
				this.currentDate = value.ToString("yyyy-MM-dd");
				value = DateTime.Now;
				this.dateText = value.ToString("yyyy-MM-dd HH:mm:ss");
				if (Form1.bool_ChinhSuaNgayLamViec)
				{
					this.workDatePicker.Text = Form1.str_NgayLamViec;
					value = this.workDatePicker.Value;
					this.currentDate = value.ToString("yyyy-MM-dd");
					value = this.workDatePicker.Value;
					this.dateText = value.ToString("yyyy-MM-dd HH:mm:ss");
				}
				// The insert text is built by concatenation. OriginTextBox, itemName and itemNames
				// have their quotes doubled. ExtraTextBox goes in raw twice and once without
				// diacritics, which relies on OnSaveClick having rejected any quote.
				object[] values = new object[25];
				values[0] = "INSERT INTO BaoHanh_Gui VALUES('";
				values[1] = this.warrantyCode;
				values[2] = Resources.StringPool.ReadString(5551);
				values[3] = this.currentDate;
				values[4] = Resources.StringPool.ReadString(2858);
				values[5] = Form1.static_str_user;
				values[6] = Resources.StringPool.ReadString(2848);
				values[7] = this.loginLevel;
				values[8] = Resources.StringPool.ReadString(82574);
				values[9] = this.OriginTextBox.Text.Replace("'", "''");
				values[10] = Resources.StringPool.ReadString(2853);
				values[11] = this.dateText;
				values[12] = Resources.StringPool.ReadString(2858);
				values[13] = this.itemName.Replace("'", "''");
				values[14] = Resources.StringPool.ReadString(74503);
				values[15] = this.ExtraTextBox.Text;
				values[16] = "','" + Resources.StringPool.ReadString(71904) + "','";
				values[17] = this.ExtraTextBox.Text;
				values[18] = Resources.StringPool.ReadString(1964);
				values[19] = this.RemoveVietnameseDiacritics(this.ExtraTextBox.Text);
				values[20] = "','False','','";
				values[21] = this.itemNames.Replace("'", "''");
				values[22] = Resources.StringPool.ReadString(2858);
				DateTime value2 = DateTime.Now;
				values[23] = value2.ToString("yyyy-MM-dd HH:mm:ss");
				values[24] = Resources.StringPool.ReadString(5471);
				this.sqlQuery = string.Concat(values);
				// If the insert fails, the method returns before any per-row update runs.
				if (!this.dataAccess.ExecuteUpdateRepairOnly(this.sqlQuery))
				{
					this.dataAccess.CloseConnection();
					ShowMessageDialog("Hệ Thống không thể lưu được phiếu Bảo Hành này!", "", "", "", "", "", "Không", 400, 147, false);
					return;
				}
				// This runs only after the ticket row was inserted. Each update uses the column 3
				// quantity parsed as a long, and the column 0 code with quotes doubled. The result
				// of each update is not looked at, so every row gets its update attempted.
				this.rowIndex = 0;
				while (this.rowIndex < this.itemsGrid.RowCount)
				{
					object[] update = new object[7];
					update[0] = Resources.StringPool.ReadString(73910);
					update[1] = str;
					update[2] = "";
					update[3] = Convert.ToInt64(this.itemsGrid.Rows[this.rowIndex].Cells[3].Value.ToString().Replace(",", ""));
					update[4] = Resources.StringPool.ReadString(73780);
					update[5] = this.itemsGrid.Rows[this.rowIndex].Cells[0].Value.ToString().Replace("'", "''");
					update[6] = "'";
					this.sqlQuery = string.Concat(update);
					this.dataAccess.ExecuteUpdateRepairOnly(this.sqlQuery);
					this.rowIndex++;
				}
				// A warranty layout value of 0 reloads the short result list; any other value
				// reloads the full one.
				if (Form1.int_GiaoDienBaoHanh == 0)
				{
					this.LoadShortSelectionResults();
				}
				else
				{
					this.LoadSelectionResults();
				}
				this.dataAccess.CloseConnection();
				// Printing is optional; Print_PhieuBaoHanh receives the new ticket code with mode
				// 3.
				if (ShowMessageDialog("Bạn có muốn xem bản in không?", "", "", "", "", "Xem bản in", "Không", 400, 150, true))
				{
					Print_PhieuBaoHanh print_PhieuBaoHanh = new Print_PhieuBaoHanh(this.warrantyCode, 3);
					print_PhieuBaoHanh.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				// This catches anything thrown after OpenConnection, including FormatException
				// from a non-numeric quantity, and shows the exception message.
				this.dataAccess.CloseConnection();
				ShowMessageDialog("Hệ Thống không thể lưu được phiếu Bảo Hành này!", ex.Message, "", "", "", "", "Không", 400, 147, false);
				return;
			}
			this.ResetDebtForm();
		}

		/// <summary>
		/// Refuses any single quote in ExtraTextBox before saving and puts the focus back on that
		/// box.
		/// </summary>
		private void OnSaveClick(object sender, EventArgs e)
		{
			if (this.ExtraTextBox.Text.Contains("'"))
			{
				ShowMessageDialog("Nội dung không được chứa dấu nháy đơn (')!", "", "", "", "", "", "Không", 450, 147, false);
				this.ExtraTextBox.Focus();
				return;
			}
			this.SaveAndPrintWarranty();
		}

		/// <summary>
		/// isSearching holds the select-all state, and each call flips it. Only rows whose column
		/// 16 is non-empty change: their column 16 value, the checkbox image in column 1 and the
		/// row colours. A row whose cell throws, for example a null value in column 16, is skipped.
		/// </summary>
		private void ToggleSelectAll4(object sender, EventArgs e)
		{
			if (this.isSearching)
			{
				this.isSearching = false;
				this.checkIconLabel.Image = Resources.ImageResources.Unchecked_Checkbox_256;
				this.rowIndex = 0;
				while (this.rowIndex < this.resultGrid2.RowCount)
				{
					try
					{
						if (this.resultGrid2.Rows[this.rowIndex].Cells[16].Value.ToString() != "")
						{
							this.resultGrid2.Rows[this.rowIndex].Cells[16].Value = Resources.StringPool.ReadString(73104);
							this.resultGrid2.Rows[this.rowIndex].Cells[1].Value = Resources.ImageResources.Unchecked_Checkbox_256;
							this.resultGrid2.Rows[this.rowIndex].DefaultCellStyle.BackColor = Color.White;
							this.resultGrid2.Rows[this.rowIndex].DefaultCellStyle.ForeColor = Color.Black;
						}
					}
					catch
					{
					}
					this.rowIndex++;
				}
				return;
			}
			this.isSearching = true;
			this.checkIconLabel.Image = Resources.ImageResources.Checked_Checkbox_256;
			this.rowIndex = 0;
			while (this.rowIndex < this.resultGrid2.RowCount)
			{
				try
				{
					if (this.resultGrid2.Rows[this.rowIndex].Cells[16].Value.ToString() != "")
					{
						this.resultGrid2.Rows[this.rowIndex].Cells[16].Value = Resources.StringPool.ReadString(2031);
						this.resultGrid2.Rows[this.rowIndex].Cells[1].Value = Resources.ImageResources.Checked_Checkbox_256;
						this.resultGrid2.Rows[this.rowIndex].DefaultCellStyle.BackColor = Color.DeepSkyBlue;
						this.resultGrid2.Rows[this.rowIndex].DefaultCellStyle.ForeColor = Color.White;
					}
				}
				catch
				{
				}
				this.rowIndex++;
			}
		}

		/// <summary>
		/// Index 4 shows a warning, snaps the combo back to 0 and shows the import panel. Indexes 1
		/// to 3 show the sales panel. Index 0 or any other index shows the import panel.
		/// </summary>
		private void OnModeChanged(object sender, EventArgs e)
		{
			if (this.modeComboBox.SelectedIndex == 4)
			{
				ShowMessageDialog("Bạn đang chọn chức năng Reset ứng dụng!", "", "", "", "", "", "Không", 400, 147, false);
				this.modeComboBox.SelectedIndex = 0;
				this.importPanel.Show();
				this.salesPanel.Hide();
				return;
			}
			if (this.modeComboBox.SelectedIndex == 1 || this.modeComboBox.SelectedIndex == 2 || this.modeComboBox.SelectedIndex == 3)
			{
				this.importPanel.Hide();
				this.salesPanel.Show();
				return;
			}
			this.importPanel.Show();
			this.salesPanel.Hide();
		}

		/// <summary>
		/// The search needs an open connection, so it is wrapped between open and close.
		/// </summary>
		private void OnRefreshClick3(object sender, EventArgs e)
		{
			this.dataAccess.OpenConnection();
			this.SearchWarrantyRecords();
			this.dataAccess.CloseConnection();
		}

		private void OnSearchFocus(object sender, EventArgs e)
		{
			this.searchTextBox7.Select();
		}

		private void HideSearchHint4(object sender, EventArgs e)
		{
			this.searchHintLabel.Hide();
		}

		/// <summary>
		/// Only the Return key triggers the search; it also sets the search checkbox icon to
		/// checked first.
		/// </summary>
		private void OnSearchKeyDown2(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.searchCheckIconLabel.Image = Resources.ImageResources.Checked_Checkbox_256;
				this.dataAccess.OpenConnection();
				this.SearchWarrantyRecords();
				this.dataAccess.CloseConnection();
			}
		}

		/// <summary>
		/// The hint label comes back only when the search box was left empty.
		/// </summary>
		private void OnSearchTextLeave(object sender, EventArgs e)
		{
			if (this.searchTextBox7.Text == "")
			{
				this.searchHintLabel.Show();
			}
		}

		/// <summary>
		/// Does the same as OnRefreshClick3: it reruns the warranty search inside its own open and
		/// close.
		/// </summary>
		private void OnReloadClick2(object sender, EventArgs e)
		{
			this.dataAccess.OpenConnection();
			this.SearchWarrantyRecords();
			this.dataAccess.CloseConnection();
		}
	}
}
