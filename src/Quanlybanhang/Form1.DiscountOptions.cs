/*
 * Event handlers for the sales and import screens of this form. They cover keyboard focus moves,
 * digit-only key filters, and checkbox toggles that show or hide grid columns at fixed indexes.
 * Other handlers work out a percentage discount or tax, and shift panel layout by 65 pixels when
 * discount sections are switched on or off. Each toggle first sets its matching bool_* field, then
 * changes the UI, then runs dataAccess.ExecuteUpdateWithCount(Update_CauHinh()).
 * RecalculateDiscount writes the shared fields discountAmount and orderNumber and reads its inputs
 * from the displayed text boxes.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Net.Configuration;
using System.Net.Mail;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Reporting.WinForms;

namespace Quanlybanhang
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Enter saves the current import item. Shift+Tab moves focus back to one of two text boxes
		/// depending on bool_chinhsuadongia_NhapHang. Plain Tab moves focus to addImportButton. The
		/// Shift+Tab test must come before the plain Tab test because KeyCode is Tab in both cases.
		/// </summary>
		private void HandleNavigationKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				SaveImportItem();
				return;
			}
			if (e.KeyCode == Keys.Tab && e.Modifiers == Keys.Shift)
			{
				// When the flag is false, focus goes to EmailTextBox; when it is true, focus goes
				// to CustomerNameTextBox. Either way the box's text is selected so typing replaces
				// it.
				if (!bool_chinhsuadongia_NhapHang)
				{
					EmailTextBox.Focus();
					EmailTextBox.SelectAll();
					return;
				}
				CustomerNameTextBox.Focus();
				CustomerNameTextBox.SelectAll();
				return;
			}
			else if (e.KeyCode == Keys.Tab)
			{
				addImportButton.Focus();
			}
		}

		/// <summary>
		/// Setting Handled swallows every character except digits and backspace. char.IsDigit
		/// accepts any Unicode decimal digit, not only 0-9.
		/// </summary>
		private void RestrictToDigits(object sender, KeyPressEventArgs e)
		{
			if (!char.IsDigit(e.KeyChar) && e.KeyChar != '\b')
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Only reformats NoteTextBox through FormatCurrencyInput; it reloads nothing else.
		/// </summary>
		private void ReloadData(object sender, EventArgs e)
		{
			FormatCurrencyInput(NoteTextBox);
		}

		/// <summary>
		/// The column is found by position (index 3), not by name, so inserting or reordering
		/// columns in ImportOrdersGrid would toggle a different column. The report toggles use
		/// indexes 3, 4, 7, 11 and 17.
		/// </summary>
		private void ToggleReportEmployeeCodeColumn(object sender, EventArgs e)
		{
			if (cb_BaoCao_MaNhanVien_NhapHang.Checked)
			{
				bool_BaoCao_MaNhanVien_NhapHang = true;
				ImportOrdersGrid.Columns[3].Visible = true;
			}
			else
			{
				bool_BaoCao_MaNhanVien_NhapHang = false;
				ImportOrdersGrid.Columns[3].Visible = false;
			}
			// The settings are written on every change, and the returned row count is ignored.
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		private void ToggleReportVoucherNumberColumn(object sender, EventArgs e)
		{
			if (cb_BaoCao_SoChungTu_NhapHang.Checked)
			{
				bool_BaoCao_SoChungTu_NhapHang = true;
				ImportOrdersGrid.Columns[4].Visible = true;
			}
			else
			{
				bool_BaoCao_SoChungTu_NhapHang = false;
				ImportOrdersGrid.Columns[4].Visible = false;
			}
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		private void ToggleReportUnitColumn(object sender, EventArgs e)
		{
			if (cb_BaoCao_DonViTinh_NhapHang.Checked)
			{
				bool_BaoCao_DonViTinh_NhapHang = true;
				ImportOrdersGrid.Columns[7].Visible = true;
			}
			else
			{
				bool_BaoCao_DonViTinh_NhapHang = false;
				ImportOrdersGrid.Columns[7].Visible = false;
			}
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		private void ToggleReportPromotionColumn(object sender, EventArgs e)
		{
			if (cb_BaoCao_KhuyenMai_NhapHang.Checked)
			{
				bool_BaoCao_KhuyenMai_NhapHang = true;
				ImportOrdersGrid.Columns[11].Visible = true;
			}
			else
			{
				bool_BaoCao_KhuyenMai_NhapHang = false;
				ImportOrdersGrid.Columns[11].Visible = false;
			}
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		private void ToggleReportNoteColumn(object sender, EventArgs e)
		{
			if (cb_BaoCao_GhiChu_NhapHang.Checked)
			{
				bool_BaoCao_GhiChu_NhapHang = true;
				ImportOrdersGrid.Columns[17].Visible = true;
			}
			else
			{
				bool_BaoCao_GhiChu_NhapHang = false;
				ImportOrdersGrid.Columns[17].Visible = false;
			}
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		/// <summary>
		/// These toggles act on orderGrid at indexes 3, 4, 6, 10 and 16. The report grid's last
		/// three indexes are one higher.
		/// </summary>
		private void ToggleRefreshEmployeeCodeColumn(object sender, EventArgs e)
		{
			if (cb_refresh_MaNhanVien.Checked)
			{
				bool_refresh_MaNhanVien = true;
				orderGrid.Columns[3].Visible = true;
			}
			else
			{
				bool_refresh_MaNhanVien = false;
				orderGrid.Columns[3].Visible = false;
			}
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		private void ToggleRefreshVoucherNumberColumn(object sender, EventArgs e)
		{
			if (cb_refresh_SoChungTu.Checked)
			{
				bool_refresh_SoChungTu = true;
				orderGrid.Columns[4].Visible = true;
			}
			else
			{
				bool_refresh_SoChungTu = false;
				orderGrid.Columns[4].Visible = false;
			}
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		private void ToggleRefreshUnitColumn(object sender, EventArgs e)
		{
			if (cb_refresh_DonViTinh.Checked)
			{
				bool_refresh_DonViTinh = true;
				orderGrid.Columns[6].Visible = true;
			}
			else
			{
				bool_refresh_DonViTinh = false;
				orderGrid.Columns[6].Visible = false;
			}
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		private void ToggleRefreshPromotionColumn(object sender, EventArgs e)
		{
			if (cb_refresh_KhuyenMai.Checked)
			{
				bool_refresh_KhuyenMai = true;
				orderGrid.Columns[10].Visible = true;
			}
			else
			{
				bool_refresh_KhuyenMai = false;
				orderGrid.Columns[10].Visible = false;
			}
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		private void ToggleRefreshNoteColumn(object sender, EventArgs e)
		{
			if (cb_refresh_GhiChu.Checked)
			{
				bool_refresh_GhiChu = true;
				orderGrid.Columns[16].Visible = true;
			}
			else
			{
				bool_refresh_GhiChu = false;
				orderGrid.Columns[16].Visible = false;
			}
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		/// <summary>
		/// These act on ImportDetailGrid with the same indexes as orderGrid (3, 4, 6, 10, 16), but
		/// each keeps its own *_NhapHang flag.
		/// </summary>
		private void ToggleImportEmployeeCodeColumn(object sender, EventArgs e)
		{
			if (cb_refresh_MaNhanVien_NhapHang.Checked)
			{
				bool_refresh_MaNhanVien_NhapHang = true;
				ImportDetailGrid.Columns[3].Visible = true;
			}
			else
			{
				bool_refresh_MaNhanVien_NhapHang = false;
				ImportDetailGrid.Columns[3].Visible = false;
			}
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		private void ToggleImportVoucherNumberColumn(object sender, EventArgs e)
		{
			if (cb_refresh_SoChungTu_NhapHang.Checked)
			{
				bool_refresh_SoChungTu_NhapHang = true;
				ImportDetailGrid.Columns[4].Visible = true;
			}
			else
			{
				bool_refresh_SoChungTu_NhapHang = false;
				ImportDetailGrid.Columns[4].Visible = false;
			}
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		private void ToggleImportUnitColumn(object sender, EventArgs e)
		{
			if (cb_refresh_DonViTinh_NhapHang.Checked)
			{
				bool_refresh_DonViTinh_NhapHang = true;
				ImportDetailGrid.Columns[6].Visible = true;
			}
			else
			{
				bool_refresh_DonViTinh_NhapHang = false;
				ImportDetailGrid.Columns[6].Visible = false;
			}
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		private void ToggleImportPromotionColumn(object sender, EventArgs e)
		{
			if (cb_refresh_KhuyenMai_NhapHang.Checked)
			{
				bool_refresh_KhuyenMai_NhapHang = true;
				ImportDetailGrid.Columns[10].Visible = true;
			}
			else
			{
				bool_refresh_KhuyenMai_NhapHang = false;
				ImportDetailGrid.Columns[10].Visible = false;
			}
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		private void ToggleImportNoteColumn(object sender, EventArgs e)
		{
			if (cb_refresh_GhiChu_NhapHang.Checked)
			{
				bool_refresh_GhiChu_NhapHang = true;
				ImportDetailGrid.Columns[16].Visible = true;
			}
			else
			{
				bool_refresh_GhiChu_NhapHang = false;
				ImportDetailGrid.Columns[16].Visible = false;
			}
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		/// <summary>
		/// Enter closes the CategoryComboBox list first, so the recalculation runs against the
		/// committed entry.
		/// </summary>
		private void HandleComboEnterKey(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				CategoryComboBox.DroppedDown = false;
				CalculatePercentAmount();
			}
		}

		private void RestrictDigitsOnlyInput(object sender, KeyPressEventArgs e)
		{
			if (!char.IsDigit(e.KeyChar) && e.KeyChar != '\b')
			{
				e.Handled = true;
			}
		}

		private void ReloadCustomerList(object sender, EventArgs e)
		{
			CalculatePercentAmount();
		}

		private void ReloadCustomerListOnTextChange(object sender, EventArgs e)
		{
			CalculatePercentAmount();
		}

		/// <summary>
		/// Reads a base amount from WarrantyTextBox and a percent from SupplierComboBox, then
		/// writes the discount to ReturnReasonTextBox and the adjusted total to BarcodeTextBox. It
		/// also sets the discountAmount and orderNumber fields. Each stage has its own try block,
		/// so a parse failure in one stage does not skip the next.
		/// </summary>
		private void RecalculateDiscount()
		{
			try
			{
				// The 100 percent cap applies only when DiscountTypeComboBox index 0 is selected;
				// other types accept larger percents. A value that cannot be parsed is ignored
				// here and handled below.
				if (Convert.ToInt64(SupplierComboBox.Text.Replace("%", "")) > 100L && DiscountTypeComboBox.SelectedIndex == 0)
				{
					ShowMessageDialog("Thuế không thể lớn hơn 100 %", "", "", "", "", "", "OK", 450, 147, false);
					SupplierComboBox.Text = "";
				}
			}
			catch
			{
			}
			// This keeps the "%" suffix in place even after the text was cleared, so keys that
			// only allow digits never need to type it.
			if (!SupplierComboBox.Text.Contains("%"))
			{
				SupplierComboBox.Text += "%";
			}
			try
			{
				discountAmount = 0L;
				// Commas are stripped before parsing, and integer division truncates. For example,
				// 1,250,000 at 7% gives 1250000 * 7 / 100 = 87500, and 999 at 7% gives 6993 / 100
				// = 69.
				discountAmount = Convert.ToInt64(WarrantyTextBox.Text.Replace(",", "")) * Convert.ToInt64(SupplierComboBox.Text.Replace("%", "")) / 100;
				ReturnReasonTextBox.Text = FormatAmount(discountAmount.ToString());
			}
			catch
			{
				// If the base or the percent cannot be parsed, both the percent and the discount
				// display are blanked.
				SupplierComboBox.Text = "";
				ReturnReasonTextBox.Text = "";
			}
			try
			{
				try
				{
					// The discount is read back from the displayed text rather than taken from the
					// computed value, so a blanked display counts as 0.
					discountAmount = Convert.ToInt64(ReturnReasonTextBox.Text.Replace(",", ""));
				}
				catch
				{
					discountAmount = 0L;
				}
				// Index 0 subtracts the discount and any other type adds it. With the example
				// above, 1,250,000 - 87,500 gives 1,162,500 in BarcodeTextBox.
				if (DiscountTypeComboBox.SelectedIndex == 0)
				{
					orderNumber = Convert.ToInt64(WarrantyTextBox.Text.Replace(",", "")) - discountAmount;
				}
				else
				{
					orderNumber = Convert.ToInt64(WarrantyTextBox.Text.Replace(",", "")) + discountAmount;
				}
				BarcodeTextBox.Text = FormatAmount(orderNumber.ToString());
			}
			catch
			{
			}
		}

		/// <summary>
		/// Layout is shifted relative to the current positions, so this must run exactly once per
		/// real change of bool_ChietKhau_BanHang. Running it twice with the same flag moves the
		/// controls 130 pixels. When on, CartGrid loses 65 pixels of height and panel8 gains
		/// exactly that amount while moving up by it.
		/// </summary>
		private void ApplySalesPanelLayout()
		{
			if (bool_ChietKhau_BanHang)
			{
				CartGrid.Size = new Size(CartGrid.Size.Width, CartGrid.Size.Height - 65);
				groupBox2.Location = new Point(groupBox2.Location.X, groupBox2.Location.Y - 65);
				AddressTextBox.Location = new Point(AddressTextBox.Location.X, AddressTextBox.Location.Y - 65);
				panel8.Location = new Point(panel8.Location.X, panel8.Location.Y - 65);
				panel8.Size = new Size(panel8.Size.Width, panel8.Size.Height + 65);
			}
			else
			{
				CartGrid.Size = new Size(CartGrid.Size.Width, CartGrid.Size.Height + 65);
				groupBox2.Location = new Point(groupBox2.Location.X, groupBox2.Location.Y + 65);
				AddressTextBox.Location = new Point(AddressTextBox.Location.X, AddressTextBox.Location.Y + 65);
				panel8.Location = new Point(panel8.Location.X, panel8.Location.Y + 65);
				panel8.Size = new Size(panel8.Size.Width, panel8.Size.Height - 65);
			}
		}

		/// <summary>
		/// This mirrors the sales layout for the import screen, with the same relative 65-pixel
		/// shift and the same once-per-change rule for bool_ChietKhau_NhapHang.
		/// </summary>
		private void ApplyImportPanelLayout()
		{
			if (bool_ChietKhau_NhapHang)
			{
				ReceiptGrid.Size = new Size(ReceiptGrid.Size.Width, ReceiptGrid.Size.Height - 65);
				groupBox7.Location = new Point(groupBox7.Location.X, groupBox7.Location.Y - 65);
				PhoneTextBox.Location = new Point(PhoneTextBox.Location.X, PhoneTextBox.Location.Y - 65);
				panel10.Location = new Point(panel10.Location.X, panel10.Location.Y - 65);
				panel10.Size = new Size(panel10.Size.Width, panel10.Size.Height + 65);
			}
			else
			{
				ReceiptGrid.Size = new Size(ReceiptGrid.Size.Width, ReceiptGrid.Size.Height + 65);
				groupBox7.Location = new Point(groupBox7.Location.X, groupBox7.Location.Y + 65);
				PhoneTextBox.Location = new Point(PhoneTextBox.Location.X, PhoneTextBox.Location.Y + 65);
				panel10.Location = new Point(panel10.Location.X, panel10.Location.Y + 65);
				panel10.Size = new Size(panel10.Size.Width, panel10.Size.Height - 65);
			}
		}

		/// <summary>
		/// Totals are recomputed before the layout changes and before the setting is saved.
		/// </summary>
		private void ToggleSalesDiscount(object sender, EventArgs e)
		{
			if (cb_ChietKhau_BanHang.Checked)
			{
				bool_ChietKhau_BanHang = true;
			}
			else
			{
				bool_ChietKhau_BanHang = false;
			}
			UpdateSaleTotals();
			ApplySalesPanelLayout();
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		/// <summary>
		/// Opens the customer list as soon as the event fires, so the choices show without a click
		/// on the arrow.
		/// </summary>
		private void OpenCustomerDropdown(object sender, EventArgs e)
		{
			CategoryComboBox.DroppedDown = true;
		}

		private void ReloadCustomerListOnClick(object sender, EventArgs e)
		{
			CalculatePercentAmount();
		}

		private void RecalculateOnClick(object sender, EventArgs e)
		{
			RecalculateDiscount();
		}

		/// <summary>
		/// Enter closes the SupplierComboBox list before recalculating, as the category handler
		/// does.
		/// </summary>
		private void RecalculateOnEnterKey(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				SupplierComboBox.DroppedDown = false;
				RecalculateDiscount();
			}
		}

		/// <summary>
		/// Same filter as the others. A control using it cannot receive a typed "%".
		/// </summary>
		private void RestrictDiscountInputToDigits(object sender, KeyPressEventArgs e)
		{
			if (!char.IsDigit(e.KeyChar) && e.KeyChar != '\b')
			{
				e.Handled = true;
			}
		}

		private void RecalculateOnTextChange(object sender, EventArgs e)
		{
			RecalculateDiscount();
		}

		private void RecalculateOnValueChange(object sender, EventArgs e)
		{
			RecalculateDiscount();
		}

		/// <summary>
		/// The import counterpart of ToggleSalesDiscount, run in the same order: flag, totals,
		/// layout, save.
		/// </summary>
		private void ToggleImportDiscount(object sender, EventArgs e)
		{
			if (cb_ChietKhau_NhapHang.Checked)
			{
				bool_ChietKhau_NhapHang = true;
			}
			else
			{
				bool_ChietKhau_NhapHang = false;
			}
			UpdateImportTotals();
			ApplyImportPanelLayout();
			dataAccess.ExecuteUpdateWithCount(Update_CauHinh());
		}

		private void OpenDiscountDropdown(object sender, EventArgs e)
		{
			SupplierComboBox.DroppedDown = true;
		}

		/// <summary>
		/// Without the import permission flag, a message is shown and nothing else runs. Otherwise
		/// the import dialog is modal, and groups and lists are reloaded inside one open connection
		/// after it closes, whether or not anything was imported.
		/// </summary>
		private void ImportCustomersFromExcel(object sender, EventArgs e)
		{
			if (!bool_ManHinh_BanHang_KhachHang_Import)
			{
				ShowMessageDialog("Xin cấp quyền để sử dụng chức năng import", "", "", "", "", "", "OK", 450, 147, false);
				return;
			}
			Import_Excel import_Excel = new Import_Excel();
			import_Excel.ShowDialog();
			dataAccess.OpenConnection();
			ReloadSalesGroups();
			ReloadAllLists();
			dataAccess.CloseConnection();
		}
	}
}
